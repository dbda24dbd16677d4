// The rest of the Gantt's export types: the ExportError cases and equality,
// the export dialog's view model (ExportVM, read and driven by the program) and its browse command.
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Input;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Gantt
    {
        public partial class ExportError
        {
            public static ExportError CouldNotCreateDirectory => _unique_CouldNotCreateDirectory;
            public static ExportError DirectoryOverwriteScanFailed => _unique_DirectoryOverwriteScanFailed;
            public static ExportError Unknown => _unique_Unknown;

            public int Tag => _tag;
            public bool IsCouldNotCreateDirectory => _tag == 0;
            public bool IsDirectoryOverwriteScanFailed => _tag == 1;
            public bool IsUnknown => _tag == 3;

            public bool Equals(ExportError obj) => obj is not null && _tag == obj._tag;
            public override bool Equals(object obj) => Equals(obj as ExportError);
            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as ExportError);
            public override int GetHashCode() => _tag;
            public int GetHashCode(IEqualityComparer comp) => _tag;
        }

        /// The Gantt export dialog: where to export, whether to open the folder afterwards, what the selected timeline node
        /// is (shown in the dialog), the progress and the result of the last export.
        public partial class ExportVM : INotifyPropertyChanged
        {
            private string exportDirectory;
            private bool autoOpen;
            private bool isSelectedNodeFromProgress;
            private int selectedNodePeriodNumber;
            private string selectedNodeDataDate = "";
            private int percentComplete;
            private bool isExporting;
            private FSharpValueOption<Types.Cancellable<FSharpValueOption<ExportError>>> result;

            public ExportVM(string exportDirectory, bool autoOpen)
            {
                this.exportDirectory = exportDirectory;
                this.autoOpen = autoOpen;
                BrowseCommand = new BrowseExportPathCommand(this);
            }

            public event PropertyChangedEventHandler PropertyChanged;

            public BrowseExportPathCommand BrowseCommand { get; }

            public string ExportDirectory { get => exportDirectory; set => set(ref exportDirectory, value, nameof(ExportDirectory)); }
            public bool AutoOpen { get => autoOpen; set => set(ref autoOpen, value, nameof(AutoOpen)); }
            public bool IsSelectedNodeFromProgress { get => isSelectedNodeFromProgress; set => set(ref isSelectedNodeFromProgress, value, nameof(IsSelectedNodeFromProgress)); }
            public int SelectedNodePeriodNumber { get => selectedNodePeriodNumber; set => set(ref selectedNodePeriodNumber, value, nameof(SelectedNodePeriodNumber)); }
            public string SelectedNodeDataDate { get => selectedNodeDataDate; set => set(ref selectedNodeDataDate, value, nameof(SelectedNodeDataDate)); }
            public int PercentComplete { get => percentComplete; set => set(ref percentComplete, value, nameof(PercentComplete)); }
            public bool IsExporting => isExporting;
            public FSharpValueOption<Types.Cancellable<FSharpValueOption<ExportError>>> Result => result;

            /// An export can start when none runs and the directory is given.
            public bool CanExport => !isExporting && !string.IsNullOrWhiteSpace(exportDirectory);

            public void StartExport()
            {
                result = FSharpValueOption<Types.Cancellable<FSharpValueOption<ExportError>>>.ValueNone;
                percentComplete = 0;
                isExporting = true;
                notify(nameof(Result), nameof(PercentComplete), nameof(IsExporting), nameof(CanExport));
            }

            public void StopExport(Types.Cancellable<FSharpValueOption<ExportError>> exportResult)
            {
                isExporting = false;
                SetResult(exportResult);
                notify(nameof(IsExporting), nameof(CanExport));
            }

            public void SetResult(Types.Cancellable<FSharpValueOption<ExportError>> exportResult)
            {
                result = FSharpValueOption<Types.Cancellable<FSharpValueOption<ExportError>>>.NewValueSome(exportResult);
                notify(nameof(Result));
            }

            public void ClearResult()
            {
                result = FSharpValueOption<Types.Cancellable<FSharpValueOption<ExportError>>>.ValueNone;
                notify(nameof(Result));
            }

            private void set<T>(ref T field, T value, string name)
            {
                if (Equals(field, value))
                    return;
                field = value;
                notify(name, nameof(CanExport));
            }

            private void notify(params string[] names)
            {
                foreach (var name in names)
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        public partial class BrowseExportPathCommand
        {
            internal BrowseExportPathCommand(ExportVM vm)
            {
                this.vm = vm;
                ev = new Microsoft.FSharp.Control.FSharpEvent<EventHandler, EventArgs>();
            }

            event EventHandler ICommand.CanExecuteChanged
            {
                add => ev.Publish.AddHandler(value);
                remove => ev.Publish.RemoveHandler(value);
            }

            bool ICommand.CanExecute(object param) => true;

            /// Asks for the export folder, starting at the current one when it exists.
            void ICommand.Execute(object param)
            {
                using var dialog = new System.Windows.Forms.FolderBrowserDialog();
                if (!string.IsNullOrEmpty(vm.ExportDirectory) && Directory.Exists(vm.ExportDirectory))
                    dialog.SelectedPath = vm.ExportDirectory;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    vm.ExportDirectory = dialog.SelectedPath;
            }
        }
    }
}
