/*
 * Starts a merge run, enabled by the view model's CanRun. Execute launches process without
 * awaiting it. process stores a fresh CancellationTokenSource on the view model, where
 * CancelCommand can reach it, awaits the long-running Proceed and then clears the source. A
 * returned result is reported with its elapsed time and output location, unless shutdown after the
 * run was requested.
 */
using Microsoft.FSharp.Core;
using UtilFs;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using static System.Windows.MessageBoxButton;
using static System.Windows.MessageBoxImage;

namespace Da
{
    public static partial class DatasetManagement
    {
        public class ProceedCommand : ICommand
        {
            public ProceedCommand(ScheduleMergeVM vm) { this.vm = vm; }

            internal ScheduleMergeVM vm;
            internal Microsoft.FSharp.Control.FSharpEvent<EventHandler, EventArgs> ev;

            public event EventHandler CanExecuteChanged
            {
                add => CommandManager.RequerySuggested += value;
                remove => CommandManager.RequerySuggested -= value;
            }

            public bool CanExecute(object _unused) { return vm.CanRun; }

            public void Execute(object _unused)
            {
                // The task is passed to Util.ignore rather than awaited, so Execute returns at
                // once while the run continues.
                var _ = Util.ignore(process());
            }

            async Task<Unit> process()
            {
                vm.CancellationToken = new CancellationTokenSource();
                var res = await vm.Proceed(vm.CancellationToken.Token); // NOTE: long-running call
                // Clearing the source makes CancelCommand's Cancel a no-op, and the next run gets
                // a new source.
                vm.CancellationToken = null;
                if (res.IsSome)
                {
                    // The colons are quoted literals in a custom TimeSpan format, so 1 h 5 min 9 s
                    // prints as 01:05:09; any whole days are not shown.
                    var time = res.Value.elapsed.ToString("hh':'mm':'ss");
                    var fileNameOnly = Path.GetFileName(res.Value.outputFile.Value.FullName);

                    if (vm.PostRunShutdownComputer)
                    {
#pragma warning disable CA1416
                        // shutdown /s /t 0 powers the machine off with no delay, so no completion
                        // message is shown on this path.
                        Process.Start(
new ProcessStartInfo("Shutdown", "/s /t 0")
{
    CreateNoWindow = true,
    UseShellExecute = false
});
#pragma warning restore CA1416
                    }
                    else
                    {
                        MessageBox.Show(
$@"File {fileNameOnly} has been saved in this directory:

{Path.GetDirectoryName(res.Value.outputFile.Value.FullName)}

... in {time}",
"Completed",
OK,
Information
);
                    }
                }
                // null is the C# value of F#'s unit.
                return null;
            }
        }
    }
}
