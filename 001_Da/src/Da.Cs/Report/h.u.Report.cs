/*
 * Holds a shared TimescaleRange whose start and end are both DateTime.MinValue, set once by the
 * static constructor for use as an empty range.
 */
using System;

#nullable enable

namespace Da.Report.Startup
{
    internal static class Core
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::Da.Shared.TimescaleRange emptyTimescaleRange;

        static Core()
        {
            emptyTimescaleRange = new global::Da.Shared.TimescaleRange(global::System.DateTime.MinValue, global::System.DateTime.MinValue);
        }
    }
}
