/*
 * Opens the latest merged output through the shell and falls back to broader targets each time a
 * launch throws. The order is the output file, then its folder, then the view model's OutputDir,
 * then a plain Excel start. Only when all four attempts fail does the user see an error box. The
 * command is enabled by OutputFile_IsAvailable.
 */
using System;
using System.Windows.Input;
using static System.Windows.Visibility;
using Microsoft.FSharp.Collections;
using System.Diagnostics;
using System.Windows;

namespace Da
{
    public static partial class DatasetManagement
    {
        /// <summary>Open the most recent merged result in MS Excel or compatible.</summary>
        public class OpenExcelCommand : ICommand
        {
            public OpenExcelCommand(ScheduleMergeVM vm) { this.vm = vm; }

            internal ScheduleMergeVM vm;
            internal Microsoft.FSharp.Control.FSharpEvent<EventHandler, EventArgs> ev;

            public event EventHandler CanExecuteChanged
            {
                add => CommandManager.RequerySuggested += value;
                remove => CommandManager.RequerySuggested -= value;
            }

            public bool CanExecute(object _unused) { return vm.OutputFile_IsAvailable; }

            public void Execute(object _unused)
            {
                // Execute does nothing while the view model reports a cancellable run, even though
                // CanExecute checks only OutputFile_IsAvailable.
                if (!vm.CanCancel)
                {
                    try
                    {
                        // UseShellExecute = true lets the operating system open the file with its
                        // associated program rather than run it as an executable; modern .NET
                        // defaults this to false.
                        var proc = Process.Start(new ProcessStartInfo(vm.OutputFile.FullName) { UseShellExecute = true });
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            // Reached when opening the file throws, for example when no program is
                            // associated with it or the file is gone; opening the directory shows
                            // it in the file manager instead.
                            var proc = Process.Start(new ProcessStartInfo(vm.OutputFile.DirectoryName) { UseShellExecute = true });
                        }
                        catch (Exception e2)
                        {
                            try
                            {
                                var proc = Process.Start(new ProcessStartInfo(vm.OutputDir) { UseShellExecute = true });
                            }
                            catch (Exception e3)
                            {
                                try
                                {
                                    // The return value is discarded, so only an exception thrown
                                    // here or by the Excel start reaches the error box.
                                    UtilFsWpf.Util.microsoftExcelIsInstalled();
                                    var proc = Process.Start(@"excel.exe");
                                }
                                catch (Exception e4)
                                {
                                    MessageBox.Show(
                                        $@"Unable to open target output folder or the output-most file in the output folder, and also unable to start MS Excel.",
                                        "Failure",
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Error
                                    );
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
