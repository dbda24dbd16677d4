using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Da
{
    public static partial class XerCatalog
    {
        /// <summary>Counts <paramref name="numFiles"/> more files scanned and reports the scan's progress (0 to 90 %).</summary>
        internal static void updateScanProgress(IProgress<int> progress, string[] files, double totalFiles, FSharpRef<int> filesProcessed, int numFiles)
        {
            int processed;
            lock (filesProcessed)
            {
                filesProcessed.contents = filesProcessed.contents + numFiles;
                processed = filesProcessed.contents;
            }

            progress.Report((int)(90.0 * processed / totalFiles));
        }

        /// <summary>Counts <paramref name="numFiles"/> more files catalogued and reports the export's progress (0 to 80 %).</summary>
        internal static void updateExportProgress(IProgress<int> progress, string[] files, double totalFiles, FSharpRef<int> filesProcessed, int numFiles)
        {
            int processed;
            lock (filesProcessed)
            {
                filesProcessed.contents = filesProcessed.contents + numFiles;
                processed = filesProcessed.contents;
            }

            progress.Report((int)(80.0 * processed / totalFiles));
        }

        static object cellDate(Drarotro.XerParsingHelpers.ParsedDateTime date) =>
            date.HasValidDateTime ? date.DateTime : date.HasError ? "error" : null;

        /// <summary>
        /// Writes the catalogue workbook to <paramref name="exportPath"/>: a sheet "Catalog" with one row per project of
        /// each file (its file, id, name, data date, planned start, current finish, must-finish-by, number of activities,
        /// its last activities, the finish of each selected activity and its external projects), and a row with the
        /// error of each file that could not be read. Files in sub-folders are named by their path from
        /// <paramref name="rootDir"/>; the others by <paramref name="fileNames"/>.
        /// </summary>
        internal static void exportCatalogWorkbook<TError>(CancellationToken token, bool anyFileInSubDirectory, bool isDatabase, string[] fileNames, string rootDir,
            string[] selectedActivityIds, (string, FSharpResult<Drarotro.XerCatalogParser.FileCatalog, TError>)[] results, string exportPath)
        {
            using var package = new ExcelPackage();
            ExcelWorksheet ws = package.Workbook.Worksheets.Add("Catalog");
            var headers = new List<string> { isDatabase ? "Database" : "File", "Project ID", "Project Name", "Data Date", "Planned Start", "Current Finish", "Must Finish By",
                "# Activities", "Last Activity ID", "Last Activity Name", "Last Activity Finish" };
            foreach (string id in selectedActivityIds)
                headers.Add(id + " Finish");
            headers.Add("External Projects");
            for (int c = 0; c < headers.Count; c++)
                ws.Cells[1, c + 1].Value = headers[c];
            ExcelRange headerRange = ws.Cells[1, 1, 1, headers.Count];
            headerRange.Style.Font.Bold = true;
            headerRange.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            headerRange.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(217, 217, 217));

            int row = 2;
            for (int i = 0; i < results.Length; i++)
            {
                token.ThrowIfCancellationRequested();
                (string file, FSharpResult<Drarotro.XerCatalogParser.FileCatalog, TError> result) = results[i];
                string fileName = anyFileInSubDirectory ? Path.GetRelativePath(rootDir, file) : fileNames[i];
                if (result.IsError)
                {
                    ws.Cells[row, 1].Value = fileName;
                    ws.Cells[row, 2].Value = "could not be read: " + result.ErrorValue;
                    ws.Cells[row, 2].Style.Font.Color.SetColor(System.Drawing.Color.Red);
                    row++;
                    continue;
                }

                foreach (Drarotro.XerCatalogParser.CatalogProject project in result.ResultValue.projects)
                {
                    if (project.IsExternalStub)
                        continue;
                    int col = 1;
                    ws.Cells[row, col++].Value = fileName;
                    ws.Cells[row, col++].Value = project.ProjectId;
                    ws.Cells[row, col++].Value = UtilFs.ValueOption.getOrElse("", project.ProjectName);
                    ws.Cells[row, col++].Value = cellDate(project.DataDate);
                    ws.Cells[row, col++].Value = cellDate(project.PlannedStart);
                    ws.Cells[row, col++].Value = cellDate(project.CurrentFinish);
                    ws.Cells[row, col++].Value = cellDate(project.MustFinishBy);
                    ws.Cells[row, col++].Value = project.NumActivities;
                    if (project.LastActivities.IsOk)
                    {
                        Drarotro.XerCatalogParser.CatalogLastActivityInfo[] lastActs = project.LastActivities.ResultValue;
                        ws.Cells[row, col++].Value = string.Join(", ", lastActs.Select(a => LastActivityIdGetter.Instance.Invoke(a)));
                        ws.Cells[row, col++].Value = string.Join(", ", lastActs.Select(a => a.actName));
                        ws.Cells[row, col++].Value = lastActs.Length > 0 ? lastActs[0].date : null;
                    }
                    else
                    {
                        ws.Cells[row, col].Value = "cycle detected";
                        ws.Cells[row, col].Style.Font.Color.SetColor(System.Drawing.Color.Red);
                        col += 3;
                    }

                    foreach (Drarotro.XerCatalogParser.SelectedActivityDate selected in project.SelectedActivityDates)
                        ws.Cells[row, col++].Value = selected.nameOrNull == null ? null : cellDate(selected.date);
                    ws.Cells[row, col].Value = string.Join(", ", project.Externals.Select(e => e.projId + " (" + e.numExternalRelationships + ")"));
                    row++;
                }

                if (result.ResultValue.numFailedProjects > 0)
                {
                    ws.Cells[row, 1].Value = fileName;
                    ws.Cells[row, 2].Value = result.ResultValue.numFailedProjects + " project(s) could not be read";
                    ws.Cells[row, 2].Style.Font.Color.SetColor(System.Drawing.Color.Red);
                    row++;
                }
            }

            foreach (int c in new[] { 4, 5, 6, 7, 11 })
                ws.Column(c).Style.Numberformat.Format = "dd-MMM-yy";
            for (int c = 12; c < 12 + selectedActivityIds.Length; c++)
                ws.Column(c).Style.Numberformat.Format = "dd-MMM-yy";
            ws.Column(1).Width = 30;
            ws.Column(2).Width = 16;
            ws.Column(3).Width = 40;
            ws.View.FreezePanes(2, 1);
            token.ThrowIfCancellationRequested();
            package.SaveAs(new FileInfo(exportPath));
        }

        /// <summary>The rows of the milestones table: a milestone's id, name and number of projects.</summary>
        internal sealed class MilestoneTableDataSource : Controls.ISuperGridBoxDataSource
        {
            readonly Drarotro.Cs.ActivityStringsSortedList sortedStringsList;
            readonly Controls.SuperGridBoxCell[] cells = new Controls.SuperGridBoxCell[3];

            internal MilestoneTableDataSource(Drarotro.Cs.ActivityStringsSortedList sortedStringsList)
            {
                this.sortedStringsList = sortedStringsList;
            }

            public IReadOnlyList<Controls.SuperGridBoxCell> GetCells(int rowId)
            {
                cells[0] = new Controls.SuperGridBoxCell(0, sortedStringsList.AllocateActivityId(rowId));
                cells[1] = new Controls.SuperGridBoxCell(1, sortedStringsList.GetName(rowId));
                cells[2] = new Controls.SuperGridBoxCell(2, sortedStringsList.GetNumProjects(rowId).ToString("N0"));
                return cells;
            }
        }

        public partial class ExportXerCatalogVM
        {
            public ExportXerCatalogVM(int encodingIdx)
            {
                @this = new FSharpRef<ExportXerCatalogVM>(this);
                this.encodingIdx = encodingIdx;
                ev = new FSharpEvent<System.ComponentModel.PropertyChangedEventHandler, System.ComponentModel.PropertyChangedEventArgs>();
                closeRequestedEvent = new FSharpDelegateEvent<Action<bool>>();
                browseXerDirCommand = new BrowseXerDirCommand { vm = this, ev = new FSharpEvent<EventHandler, EventArgs>() };
                browseExportPathCommand = new BrowseExportPathCommand { vm = this, ev = new FSharpEvent<EventHandler, EventArgs>() };
                proceedCommand = new ProceedCommand { vm = this, ev = new FSharpEvent<EventHandler, EventArgs>() };
                cancelCommand = new CancelCommand { vm = this, ev = new FSharpEvent<EventHandler, EventArgs>() };
                enterIdCommand = new EnterIdCommand { vm = this, ev = new FSharpEvent<EventHandler, EventArgs>() };
                removeIdCommand = new RemoveIdCommand { vm = this, ev = new FSharpEvent<EventHandler, EventArgs>() };
                removeAllIdsCommand = new RemoveAllIdsCommand { vm = this, ev = new FSharpEvent<EventHandler, EventArgs>() };
                selectIdFromTableCommand = new SelectIdFromTableCommand { vm = this, ev = new FSharpEvent<EventHandler, EventArgs>() };
                cancellationManager = new Helpers.CancellationSessionManager();
                currentStep = 2;
                xerDirectory = "";
                exportPath = "";
                autoOpen = true;
                enteredActivityId = "";
                selectedActivityIds = new ObservableCollection<string>();
                selectedActivityIdIndex = -1;
                milestoneTableController = new Controls.SuperGridBoxController();
                resultMessage = "";
                pendingOperation = FSharpValueOption<Task>.ValueNone;
                sortedActivityStringsList = FSharpValueOption<Drarotro.Cs.ActivityStringsSortedList>.ValueNone;
                milestonesTableSearchProvider = FSharpValueOption<Controls.ISuperSearchBoxProvider>.ValueNone;
                fileEncodings = new Dictionary<string, System.Text.Encoding>();
            }

            /// <summary>
            /// Step 2 scans the .xers folder for the milestones of its projects and shows them (step 3); step 3 creates
            /// the catalogue workbook, then opens it when asked.
            /// </summary>
            internal async Task proceed()
            {
                ExportXerCatalogVM vm = this;
                vm.updateIsBusy(true);
                vm.updateSuccessMessage("");
                vm.updatePercentComplete(0);
                try
                {
                    using Helpers.CancellationSession session = cancellationManager.StartCancellationSession();
                    CancellationToken token = session.token;
                    IProgress<int> progress = new Progress<int>(new ScanProgressHandler { @this = vm }.Invoke);
                    if (currentStep == 3)
                    {
                        var job = new ExportCatalogJob
                        {
                            @this = vm, token = token, progress = new Progress<int>(new ExportProgressHandler { @this = vm }.Invoke),
                            includeSubDirectories = includeSubDirectories, exportPath = exportPath, selectedActivityIds = selectedActivityIds.ToArray(),
                            xerDirectory = xerDirectory, xerDirectoryDirectory = xerDirectory
                        };
                        Task<(Drarotro.Cs.ActivityStringsSortedList, int)> task = Task.Run(job.Invoke, token);
                        pendingOperation = FSharpValueOption<Task>.NewValueSome(task);
                        (Drarotro.Cs.ActivityStringsSortedList sortedList, int numProjects) = await task;
                        vm.updateStep2MilestonesTable(numProjects, sortedList, FSharpValueOption<List<(string, System.Text.Encoding)>>.ValueNone);
                        vm.updateSuccessMessage("The catalog has been saved to " + exportPath);
                        if (autoOpen)
                            Process.Start(new ProcessStartInfo(exportPath) { UseShellExecute = true });
                    }
                    else
                    {
                        var job = new ScanXersJob { @this = vm, token = token, progress = progress };
                        Task<(Drarotro.Cs.ActivityStringsSortedList, int, List<(string, System.Text.Encoding)>)> task = Task.Run(job.Invoke, token);
                        pendingOperation = FSharpValueOption<Task>.NewValueSome(task);
                        (Drarotro.Cs.ActivityStringsSortedList sortedList, int numProjects, List<(string, System.Text.Encoding)> encodings) = await task;
                        vm.updateStep2MilestonesTable(numProjects, sortedList, FSharpValueOption<List<(string, System.Text.Encoding)>>.NewValueSome(encodings));
                        vm.updateStep(3);
                    }
                }
                catch (ErrorMessageException e)
                {
                    vm.updateErrorMessage(e.Data0);
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                    vm.updateErrorMessage("Export failed for an unknown reason; please contact Belrovel.");
                }
                finally
                {
                    pendingOperation = FSharpValueOption<Task>.ValueNone;
                    vm.updatePercentComplete(0);
                    vm.updateIsBusy(false);
                }

                if (exitRequested)
                    closeRequestedEvent.Trigger(new object[] { true });
                else if (overallCloseRequested)
                    closeRequestedEvent.Trigger(new object[] { false });
            }
        }

        public partial class BrowseXerDirCommand
        {
            public event EventHandler CanExecuteChanged { add => ev.Publish.AddHandler(value); remove => ev.Publish.RemoveHandler(value); }

            public bool CanExecute(object param) => !vm.isBusy;

            public void Execute(object param)
            {
                var dialog = new Microsoft.Win32.OpenFolderDialog();
                if (Directory.Exists(vm.XerDirectory))
                    dialog.InitialDirectory = vm.XerDirectory;
                if (dialog.ShowDialog() == true)
                    vm.XerDirectory = dialog.FolderName;
            }
        }

        public partial class BrowseExportPathCommand
        {
            public event EventHandler CanExecuteChanged { add => ev.Publish.AddHandler(value); remove => ev.Publish.RemoveHandler(value); }

            public bool CanExecute(object param) => !vm.isBusy;
        }

        public partial class ProceedCommand
        {
            public event EventHandler CanExecuteChanged { add => ev.Publish.AddHandler(value); remove => ev.Publish.RemoveHandler(value); }

            public bool CanExecute(object param) => !vm.isBusy && vm.CanProceed;

            public void Execute(object param) => _ = vm.proceed();
        }

        public partial class CancelCommand
        {
            public event EventHandler CanExecuteChanged { add => ev.Publish.AddHandler(value); remove => ev.Publish.RemoveHandler(value); }

            public bool CanExecute(object param) => vm.isBusy;

            public void Execute(object param) => vm.Cancel();
        }

        public partial class EnterIdCommand
        {
            public event EventHandler CanExecuteChanged { add => ev.Publish.AddHandler(value); remove => ev.Publish.RemoveHandler(value); }

            public bool CanExecute(object param) => !vm.isBusy;

            public void Execute(object param) => vm.EnterId();
        }

        public partial class RemoveIdCommand
        {
            public event EventHandler CanExecuteChanged { add => ev.Publish.AddHandler(value); remove => ev.Publish.RemoveHandler(value); }

            public bool CanExecute(object param) => !vm.isBusy;

            public void Execute(object param) => vm.RemoveId();
        }

        public partial class RemoveAllIdsCommand
        {
            public event EventHandler CanExecuteChanged { add => ev.Publish.AddHandler(value); remove => ev.Publish.RemoveHandler(value); }

            public bool CanExecute(object param) => !vm.isBusy;

            public void Execute(object param) => vm.RemoveAllIds();
        }

        public partial class SelectIdFromTableCommand
        {
            public event EventHandler CanExecuteChanged { add => ev.Publish.AddHandler(value); remove => ev.Publish.RemoveHandler(value); }

            public bool CanExecute(object param) => !vm.isBusy;

            public void Execute(object param) => vm.SelectIdFromTable();
        }
    }
}
