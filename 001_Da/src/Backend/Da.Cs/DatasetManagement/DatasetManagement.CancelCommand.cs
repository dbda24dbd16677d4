/*
 * Asks a running merge to stop through the view model's CancellationTokenSource, then tells the
 * user that stopping may lag behind the current step. The command is enabled by the view model's
 * CanCancel flag, which WPF re-queries through CommandManager.RequerySuggested.
 */
using System;
using System.Windows;
using System.Windows.Input;
namespace Da
{
    public static partial class DatasetManagement
    {
        /// <summary>Stop a merging run that is currently in progress.</summary>
        public class CancelCommand : ICommand
        {
            public CancelCommand(ScheduleMergeVM vm) { this.vm = vm; }

            internal ScheduleMergeVM vm;
            internal Microsoft.FSharp.Control.FSharpEvent<EventHandler, EventArgs> ev;

            public event EventHandler CanExecuteChanged
            {
                add => CommandManager.RequerySuggested += value;
                remove => CommandManager.RequerySuggested -= value;
            }

            public bool CanExecute(object _unused) { return vm.CanCancel; }

            public void Execute(object _unused)
            {
                // The null-conditional call does nothing when no source is set; ProceedCommand
                // sets one before each run and clears it to null afterwards. Cancel only signals
                // the token, so work stops only where Proceed checks it.
                vm.CancellationToken?.Cancel();
                MessageBox.Show(
                    "Cancelling (it might take a while for ongoing steps to be complete).",
                    "Cancelling merge",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information
                );
            }
        }
    }
}
