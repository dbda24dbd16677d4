// The helpers the schedule-merge dialog (ScheduleMergeVM and its commands) calls.
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace UtilFs
{
    public static class Util
    {
        /// <summary>Shows the folder dialog starting at <paramref name="initialDirectory"/>; gives the chosen folder, or null when cancelled.
        /// Called by the browse commands of the merge dialog.</summary>
        public static string pickFolder(string initialDirectory)
        {
            var dialog = new Microsoft.Win32.OpenFolderDialog { InitialDirectory = initialDirectory ?? string.Empty };
            return dialog.ShowDialog() == true ? dialog.FolderName : null;
        }

        /// <summary>F#'s <c>ignore</c>: drops a value (the Proceed command drops the task of its run).</summary>
        public static Unit ignore<T>(T value) => null;
    }
}

namespace UtilFsWpf
{
    public static class Util
    {
        /// <summary>Whether MS Excel is registered on this computer (the Open-Excel command's last resort).</summary>
        public static bool microsoftExcelIsInstalled()
        {
#pragma warning disable CA1416
            using var key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Excel.Application");
#pragma warning restore CA1416
            return key != null;
        }
    }
}

namespace Da
{
    /// <summary>Debug output of caught exceptions (the merge dialog's Proceed).</summary>
    internal static class SuspendedDebug
    {
        internal static void printStackTrace(Exception ex) => Debug.WriteLine(ex.ToString());
    }

    /// <summary>Reporting of failures to the log (the merge dialog's Proceed).</summary>
    internal static class Comms
    {
        internal static void logCriticalError(string message, FSharpOption<string> details, FSharpOption<Exception> exception)
        {
            if (exception != null)
                Framework.Log.Error(exception.Value, "{Message} {Details}", message, details?.Value);
            else
                Framework.Log.Logger.Fatal("{Message} {Details}", message, details?.Value);
        }
    }
}
