namespace h
{
    internal static class SharedDefaults
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly acr<int, int> Range1 = new acr<int, int>(40, 5);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly acr<int, int> Range2 = new acr<int, int>(10, 0);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly acr<int, int> Range3 = new acr<int, int>(100, 1);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly acr<int, int> Range4 = new acr<int, int>(5000, 800);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly acr<int, int> Range5 = new acr<int, int>(35, 10);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly acr<int, int> Range6 = new acr<int, int>(30, 8);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly acr<int, int> Range7 = new acr<int, int>(20, 0);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly acr<int, int> Range8 = new acr<int, int>(30, 0);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly acr<int, int> Range9 = new acr<int, int>(20, 0);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly acr<int, int> Range10 = new acr<int, int>(90, 0);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly int MaxParallelism = 10 * System.Environment.ProcessorCount;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly byte[] NewLineBytes = System.Text.Encoding.UTF8.GetBytes("\r\n");
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly byte[] SpaceBytes = System.Text.Encoding.UTF8.GetBytes(" ");
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int Counter;
    }
}
