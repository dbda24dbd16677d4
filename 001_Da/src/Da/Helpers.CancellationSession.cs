using System;

namespace Da
{
    public static partial class Helpers
    {
        public partial class CancellationSession
        {
            /// <summary>Ends the session: runs what its manager gave it to run then.</summary>
            void IDisposable.Dispose() => onDispose.Invoke(null);
        }
    }
}
