/*
 * Lets the user pick an input folder and passes it to the view model; the command is enabled only
 * while StartButtonStartsNew holds. CanExecuteChanged forwards to CommandManager.RequerySuggested,
 * so WPF re-queries CanExecute whenever it suggests a requery.
 */
using System;
using System.IO;
using System.Windows.Input;

namespace Da
{
    public static partial class DatasetManagement
    {
        /// <summary>A command to browse for an input folder.</summary>
        public class BrowseInputDirCommand : ICommand
        {
            public BrowseInputDirCommand(ScheduleMergeVM vm) { this.vm = vm; }

            internal ScheduleMergeVM vm;
            internal Microsoft.FSharp.Control.FSharpEvent<EventHandler, EventArgs> ev;

            public event EventHandler CanExecuteChanged
            {
                add => CommandManager.RequerySuggested += value;

                remove => CommandManager.RequerySuggested -= value;
            }

            public bool CanExecute(object _unused)
            {
                return vm.StartButtonStartsNew;
            }

            public void Execute(object _unused)
            {
                var x = UtilFs.Util.pickFolder(vm.InputDir);

                // A cancelled picker or a blank result stops here, before DirectoryInfo would be
                // built from an empty or whitespace path.
                if (string.IsNullOrWhiteSpace(x)) { return; }

                var dirInfo = new DirectoryInfo(x);

                vm.BrowseDirectory(dirInfo, onlyDirectory: false);
            }
        }
    }
}
