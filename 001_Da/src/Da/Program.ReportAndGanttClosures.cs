/*
 * Implements update-step handlers as F# function objects: each captures the current Model plus its
 * arguments in public fields set by the constructor, and its Invoke takes the loaded dataset and
 * returns the next Model with an Elmish command list. Report export runs in two steps.
 * StartReportExport checks for overwrites, marks the export view model as running, and starts the
 * export on the thread pool with a command that turns its result or exception into a Msg.
 * FinishReportExport takes that result, stops the export and may open the output. The Gantt
 * handlers either delegate to Program helpers when a timeline node is selected or rebuild Model
 * with a new Gantt view state.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Da.Shared;

using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace Da
{
    public static partial class Program
    {
        /// <summary>
        /// Stateless mapper that turns an exception into an ErrorOccurred message;
        /// StartReportExport passes it as the error handler of the export command.
        /// </summary>
        [Serializable]
        internal sealed class ReportExportErrorMsg : FSharpFunc<Exception, Msg>
        {
            internal ReportExportErrorMsg()
            {
            }

            /// <summary>
            /// Wraps the exception unchanged, so the message carries the original exception object.
            /// </summary>
            public override Msg Invoke(Exception Item)
                => Msg.NewErrorOccurred(Item);

            /// <summary>
            /// One shared instance is enough because the class has no fields.
            /// </summary>
            internal static readonly ReportExportErrorMsg Instance = new ReportExportErrorMsg();
        }

        /// <summary>
        /// Starts a report export for the given dataset after asking the user about overwriting
        /// existing output.
        /// </summary>
        [Serializable]
        internal sealed class StartReportExport : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
        {
            /// <summary>
            /// Passed to ReportExportContext, which does the export work on a pool thread.
            /// </summary>
            public Types.ApplicationContext appCtx;
            /// <summary>
            /// Returned unchanged on every path; export state lives in the exportVM object, not in
            /// Model.
            /// </summary>
            public Model model;

            internal StartReportExport(Types.ApplicationContext appCtx, Model model)
            {
                this.appCtx = appCtx;
                this.model = model;
            }

            /// <summary>
            /// Returns the model with no commands when the user declines or the overwrite scan
            /// fails, otherwise the model with a single command that awaits the background export.
            /// </summary>
            public override Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                //Warn the user if the selected directory already contains project overview files, which will be overwritten
                FSharpValueOption<string> exportPrefix =
                    dataset.reportView.exportVM.UseExportPrefix ? FSharpValueOption<string>.NewValueSome(dataset.reportView.exportVM.ExportPrefix) : FSharpValueOption<string>.ValueNone;

                // In consolidated mode the export writes the single file at ConsolidatedPath, so
                // only that path is checked.
                if (dataset.reportView.exportVM.IsInConsolidatedMode)
                {
                    // The prompt is shown only when the file exists; with no file, proceed is true
                    // without asking.
                    var proceed = !File.Exists(dataset.reportView.exportVM.ConsolidatedPath) || MessageBox.Show("That output path already exists. Overwrite?",
                                            "Warning", MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK;

                    // Declining returns before StartExport, so the view model never enters its
                    // running state.
                    if (!proceed)
                        return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
                }
                else
                {
                    //A check to see if any of the contents of the export directory needs to be overwritten by the export procedure
                    var filesOverwritable = Da.Report.Export.Main.getNumberOfFilesToOverwriteInSeparatedMode(dataset.reportView, exportPrefix, dataset.reportView.exportVM.SeparatedDirectory);

                    // No count means the directory could not be scanned; the failure is recorded
                    // on the view model as a completed result carrying
                    // DirectoryOverwriteScanFailed instead of starting the export.
                    if (filesOverwritable.IsNone)
                    {
                        // SetResult is used directly here because no background task exists to
                        // deliver a result through FinishReportExport.
                        dataset.reportView.exportVM.SetResult(Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>>.NewComplete(
                            FSharpValueOption<Da.Report.Core.ExportError>.NewValueSome(Da.Report.Core.ExportError.DirectoryOverwriteScanFailed)));

                        return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
                    }

                    // Number of existing files in SeparatedDirectory that the export, with this
                    // prefix, would replace.
                    var numberOfFilesOverwritable = filesOverwritable.Value;

                    // Zero existing files skips the prompt; for example a count of 3 shows "That
                    // directory contains 3 file(s) that will be overwritten by this export.
                    // Proceed?".
                    if (numberOfFilesOverwritable > 0)
                    {
                        var proceed = MessageBox.Show($"That directory contains { numberOfFilesOverwritable } file(s) that will be overwritten by this export. Proceed?",
                                                "Warning", MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK;

                        // Cancel leaves the view model untouched and issues no command.
                        if (!proceed)
                            return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
                    }
                }


                // Marked as started before the task is launched, so progress reports from the task
                // reach an export that is already running.
                dataset.reportView.exportVM.StartExport();

                // Progress<int> captures the synchronization context of the thread that creates
                // it, so each percentage is delivered to ReportPercentSetter on this UI thread
                // rather than on the pool thread.
                IProgress<int> ipr = new Progress<int>(new ReportPercentSetter(dataset).Invoke);
                // Read here on the UI thread: Dispatcher.CurrentDispatcher called from the pool
                // thread would give that thread's own dispatcher, not the UI one.
                var dis = Dispatcher.CurrentDispatcher;
                // The main window's DPI is read now because WPF objects can only be accessed from
                // their owning thread, and the export runs elsewhere.
                var dpi = VisualTreeHelper.GetDpi(Application.Current.MainWindow);

                // The export itself runs on the thread pool and yields either Canceled or
                // Complete, with an optional ExportError inside Complete.
                var ss = Task.Run(new Func<Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>>>(
                    new ReportExportContext(appCtx, model, dataset, exportPrefix, ipr, dis, dpi).Invoke));

                // Cmd.OfAsync.either calls AwaitExportTask with a unit argument (null in compiled
                // F#), maps a returned result through ExportCompleteMsg and a thrown exception
                // through ReportExportErrorMsg.
                return Tuple.Create<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(model,
                    Elmish.Cmd.OfAsync.either<Microsoft.FSharp.Core.Unit, Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>>, Msg>(
                        new AwaitExportTask(ss), null, ExportCompleteMsg.Instance, ReportExportErrorMsg.Instance));
            }
        }

        /// <summary>
        /// Handles the result of a finished export: closes the export on the view model and, on
        /// success with AutoOpen set, opens the produced file.
        /// </summary>
        [Serializable]
        internal sealed class FinishReportExport : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
        {
            /// <summary>
            /// Returned unchanged; this step only affects the export view model and the shell.
            /// </summary>
            public Model model;
            /// <summary>
            /// Either Canceled or Complete; Complete holds ValueNone on success or ValueSome with
            /// the export error.
            /// </summary>
            public Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>> result;

            internal FinishReportExport(Model model, Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>> result)
            {
                this.model = model;
                this.result = result;
            }

            /// <summary>
            /// StopExport receives every result, including a cancellation, before anything else is
            /// decided.
            /// </summary>
            public override Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                // Called first so the view model leaves its running state even if opening the
                // output below fails.
                dataset.reportView.exportVM.StopExport(result);

                // A canceled export gets no further handling.
                if (result is Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>>._Canceled)
                {
                }
                else
                {
                    // Anything not Canceled is treated as Complete; the cast would throw
                    // InvalidCastException for any other case.
                    var outcome = ((Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>>.Complete)result).item;

                    // Tag 0 of an F# ValueOption is ValueNone, meaning no ExportError, so output
                    // is opened only after a successful export.
                    if (outcome.Tag == 0 && dataset.reportView.exportVM.AutoOpen)
                    {
                        // Consolidated mode produced one file, which is opened directly by its
                        // path.
                        if (dataset.reportView.exportVM.IsInConsolidatedMode)
                        {
                            shellExecute(dataset.reportView.exportVM.ConsolidatedPath);
                        }
                        else
                        {
                            // Failures from computing the path or from shellExecute are discarded
                            // here, so a failed auto-open still returns the model normally.
                            try
                            {
                                // Same rule as in StartReportExport: ValueSome of ExportPrefix
                                // only when UseExportPrefix is set, so both use the same prefix
                                // for the same settings.
                                var exportPrefix = dataset.reportView.exportVM.UseExportPrefix ?
                                    FSharpValueOption<string>.NewValueSome(dataset.reportView.exportVM.ExportPrefix) : FSharpValueOption<string>.ValueNone;
                                // The overview file name depends on the prefix and the
                                // EnableMacros setting, and is resolved inside SeparatedDirectory.
                                var path = Path.Combine(dataset.reportView.exportVM.SeparatedDirectory, Da.Report.Export.Main.projectOverviewFileName(exportPrefix, dataset.reportView.exportVM.EnableMacros));

                                shellExecute(path);
                            }
                            catch (Exception)
                            { }
                        }
                    }
                }

                // No follow-up command; the export flow ends here.
                return Tuple.Create<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(model,
                    FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            }
        }

        /// <summary>
        /// Closes the export dialog: clears the stored export result and removes the modal from the
        /// model.
        /// </summary>
        [Serializable]
        internal sealed class HideReportExport : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
        {
            /// <summary>
            /// Source for every Model field copied into the new model.
            /// </summary>
            public Model model;

            internal HideReportExport(Model model)
            {
                this.model = model;
            }

            /// <summary>
            /// The view model result is cleared before the modal is hidden, so a later dialog does
            /// not show the previous outcome.
            /// </summary>
            public override Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                dataset.reportView.exportVM.ClearResult();

                // Model is rebuilt positionally with only modalDisplay changed to NoModal; adding
                // a field to Model means updating this argument list and the similar ones below.
                return Tuple.Create<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(
                    new Model(model.title, model.paneStates, model.ganttColumns, ModalDisplay.NoModal, model.dataset, model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController,
                        model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen,
                        model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion),
                    FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            }
        }

        /// <summary>
        /// Stateless selector from an activity geometry to its box value.
        /// </summary>
        [Serializable]
        internal sealed class ActivityIdOfGeometry : FSharpFunc<Trees.ActivityGeometry, int>
        {
            internal ActivityIdOfGeometry()
            {
            }

            /// <summary>
            /// Returns the geometry's box field as an int without further lookup.
            /// </summary>
            public override int Invoke(Trees.ActivityGeometry geom)
                => geom.box;

            /// <summary>
            /// Single shared instance, since the selector holds no state.
            /// </summary>
            internal static readonly ActivityIdOfGeometry Instance = new ActivityIdOfGeometry();
        }

        /// <summary>
        /// Highlights a Gantt row for the current timeline selection.
        /// </summary>
        [Serializable]
        internal sealed class SelectGanttRow : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
        {
            /// <summary>
            /// Returned unchanged when no timeline node is selected.
            /// </summary>
            public Model model;
            /// <summary>
            /// Passed through as given, ValueNone included; this class does no checking on it.
            /// </summary>
            public FSharpValueOption<int> rowId;

            internal SelectGanttRow(Model model, FSharpValueOption<int> rowId)
            {
                this.model = model;
                this.rowId = rowId;
            }

            /// <summary>
            /// With no selected timeline node nothing is highlighted and no commands are issued;
            /// otherwise highlightActivity produces the model and commands.
            /// </summary>
            public override Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                // Selected timeline node, handed on to the helper so it works against the same
                // selection.
                var tipn = dataset.timelineState.selectedNode;

                if (tipn.IsNone)
                    return Tuple.Create<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(model,
                        FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
                else
                    return Program.highlightActivity(model, rowId, dataset, tipn, null);
            }
        }

        /// <summary>
        /// Moves the Gantt row selection one row down for the current timeline selection.
        /// </summary>
        [Serializable]
        internal sealed class MoveGanttSelectionDown : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
        {
            /// <summary>
            /// Returned unchanged when no timeline node is selected.
            /// </summary>
            public Model model;

            internal MoveGanttSelectionDown(Model model)
            {
                this.model = model;
            }

            /// <summary>
            /// Same guard as SelectGanttRow; the row movement itself is done by
            /// moveSelectedRowDown.
            /// </summary>
            public override Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                var tipn = dataset.timelineState.selectedNode;

                if (tipn.IsNone)
                    return Tuple.Create<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(model,
                        FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
                else
                    return Program.moveSelectedRowDown(model, dataset, tipn, null);
            }
        }

        /// <summary>
        /// Moves the Gantt row selection one row up for the current timeline selection.
        /// </summary>
        [Serializable]
        internal sealed class MoveGanttSelectionUp : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
        {
            /// <summary>
            /// Returned unchanged when no timeline node is selected.
            /// </summary>
            public Model model;

            internal MoveGanttSelectionUp(Model model)
            {
                this.model = model;
            }

            /// <summary>
            /// Same guard as MoveGanttSelectionDown, delegating to moveSelectedRowUp instead.
            /// </summary>
            public override Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                var tipn = dataset.timelineState.selectedNode;

                if (tipn.IsNone)
                    return Tuple.Create<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(model,
                        FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
                else
                    return Program.moveSelectedRowUp(model, dataset, tipn, null);
            }
        }

        /// <summary>
        /// Switches which sub-view of the selected activity's details is shown.
        /// </summary>
        [Serializable]
        internal sealed class SetSelectedActivityDetailsSubView : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
        {
            /// <summary>
            /// Returned unchanged when no timeline node is selected.
            /// </summary>
            public Model model;
            /// <summary>
            /// Target sub-view, passed on to changeSelectedActivitySubView.
            /// </summary>
            public Da.Shared.SelectedActivityDetailsSubView subView;

            internal SetSelectedActivityDetailsSubView(Model model, Da.Shared.SelectedActivityDetailsSubView subView)
            {
                this.model = model;
                this.subView = subView;
            }

            /// <summary>
            /// No selected timeline node means no change; otherwise the helper computes the new
            /// model and commands.
            /// </summary>
            public override Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                var tipn = dataset.timelineState.selectedNode;

                if (tipn.IsNone)
                    return Tuple.Create<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(model,
                        FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
                else
                    return Program.changeSelectedActivitySubView(model, subView, dataset, tipn, null);
            }
        }

        /// <summary>
        /// Locks or unlocks the Gantt view's filter, sort and grouping for the selected timeline
        /// event.
        /// </summary>
        [Serializable]
        internal sealed class SetLockFilterSortGroup : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
        {
            /// <summary>
            /// Copied field by field into the rebuilt Model.
            /// </summary>
            public Model model;
            public bool @lock;

            internal SetLockFilterSortGroup(Model model, bool @lock)
            {
                this.model = model;
                this.@lock = @lock;
            }

            /// <summary>
            /// Computes a new Gantt view state, then rebuilds the dataset and model around it;
            /// unlike the sort handlers it does not use the database.
            /// </summary>
            public override Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                // The new state is derived from the partitioned data, the selected timeline event
                // pointer and the current ganttView.
                var x = Gantt.setLockFilterSortGroup(dataset.partitioned, dataset.timelineState.selectedTimelineEventPtr, @lock, dataset.ganttView);

                // Only ganttView (the tenth DatasetModel argument) changes; the dataset is stored
                // back as ValueSome, and modalDisplay keeps its current value.
                return Tuple.Create<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(
                    new Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(
                        new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, x, dataset.scheduleElementViews, dataset.activityFind)),
                        model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox,
                        model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion),
                    FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            }
        }

        /// <summary>
        /// Changes the field the Gantt activities are sorted by.
        /// </summary>
        [Serializable]
        internal sealed class SetSortField : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
        {
            /// <summary>
            /// Supplies the database handed to Gantt.setSortField.
            /// </summary>
            public Types.ApplicationContext appCtx;
            /// <summary>
            /// Copied field by field into the rebuilt Model.
            /// </summary>
            public Model model;
            /// <summary>
            /// New sort field for the Gantt view.
            /// </summary>
            public Da.Shared.ActivitySortField field;

            internal SetSortField(Types.ApplicationContext appCtx, Model model, Da.Shared.ActivitySortField field)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.field = field;
            }

            /// <summary>
            /// Same rebuild pattern as SetLockFilterSortGroup, with the new state coming from
            /// Gantt.setSortField.
            /// </summary>
            public override Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                // Unlike the lock handler, this call also receives the database and the dataset
                // id.
                var gvs = Gantt.setSortField(appCtx.database, dataset.id, dataset.partitioned, dataset.timelineState.selectedTimelineEventPtr, field, dataset.ganttView);

                // The result replaces ganttView only; every other dataset and model field is
                // carried over by position.
                return Tuple.Create<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(
                    new Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(
                        new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, gvs, dataset.scheduleElementViews, dataset.activityFind)),
                        model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox,
                        model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion),
                    FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            }
        }

        /// <summary>
        /// Switches the Gantt sort between ascending and descending.
        /// </summary>
        [Serializable]
        internal sealed class SetSortFieldIsAscending : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
        {
            /// <summary>
            /// Supplies the database handed to Gantt.setSortFieldIsAscending.
            /// </summary>
            public Types.ApplicationContext appCtx;
            /// <summary>
            /// Copied field by field into the rebuilt Model.
            /// </summary>
            public Model model;
            /// <summary>
            /// True for ascending order, false for descending.
            /// </summary>
            public bool isAscending;

            internal SetSortFieldIsAscending(Types.ApplicationContext appCtx, Model model, bool isAscending)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.isAscending = isAscending;
            }

            /// <summary>
            /// Mirrors SetSortField, changing the direction instead of the field.
            /// </summary>
            public override Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                // Takes the same database, dataset id and selection pointer as SetSortField.
                var gvs = Gantt.setSortFieldIsAscending(appCtx.database, dataset.id, dataset.partitioned, dataset.timelineState.selectedTimelineEventPtr, isAscending, dataset.ganttView);

                // Only ganttView changes in the rebuilt dataset; the model keeps its other fields.
                return Tuple.Create<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(
                    new Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(
                        new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, gvs, dataset.scheduleElementViews, dataset.activityFind)),
                        model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox,
                        model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion),
                    FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            }
        }

        [Serializable]
        internal sealed partial class SetIsGroupedByWbs : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
        {
            /// <summary>
            /// Application context captured with the other arguments of this handler.
            /// </summary>
            public Types.ApplicationContext appCtx;
            /// <summary>
            /// Model captured when the handler is created.
            /// </summary>
            public Model model;
            /// <summary>
            /// Whether the Gantt view should be grouped by WBS.
            /// </summary>
            public bool isGrouped;

            /// <summary>
            /// Stores its arguments only; the class is declared partial and its Invoke is not part
            /// of this declaration.
            /// </summary>
            internal SetIsGroupedByWbs(Types.ApplicationContext appCtx, Model model, bool isGrouped)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.isGrouped = isGrouped;
            }
        }
    }
}
