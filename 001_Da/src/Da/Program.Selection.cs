/*
 * Holds the F# function objects that the update loop applies to the loaded dataset for selection,
 * search, report navigation, chart-mode changes and report export. Each dataset handler receives
 * the current DatasetModel and returns an UpdateResult: a new Model paired with a list of commands
 * to run afterwards. Model and DatasetModel are rebuilt by passing every field to their
 * constructors, with only the changed fields swapped in. The captured Model, arguments and dataset
 * are stored in public fields when the object is built and are read later in Invoke. The export
 * helpers wrap progress reporting, awaiting the export task, and turning its result into a
 * message.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MsgCommand = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;
using UpdateResult = System.Tuple<Da.Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>;

namespace Da
{
    public static partial class Program
    {
        internal sealed partial class SelectTimelineNodeUpdate : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, UpdateResult>
        {
            /// <summary>
            /// When props holds a value, the work goes to selectTimelineNode. Otherwise the
            /// timeline selection is cleared by hand: the list box gets no index, the timeline
            /// cursor moves to the start of the first period root, and the annotation pages are
            /// emptied.
            /// </summary>
            public override UpdateResult Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                // Set on both branches; it becomes the dataset of the new Model built after the
                // if.
                Annotations.DatasetModel<Gantt.GanttViewState> updated;
                if (props.IsSome)
                {
                    updated = Program.selectTimelineNode(model, props, dataset, null);
                }
                else
                {
                    // Passes a null index rather than a row, using NoViewportTracking as the
                    // offset mode.
                    model.timelineListBox.Select(default(int?), Controls.SuperListBoxSelectionOffsetMode.NoViewportTracking, true);

                    // Reads element 0 of the period roots with no length check, so this branch
                    // needs the partitioned timeline to hold at least one period root.
                    TimelineNode firstRoot = dataset.partitioned._timeline.periodRoots.rawArrayUnsafe[0];
                    // Builds a node pointer to the first root at its start instant, then converts
                    // it to the event pointer that becomes the timeline's current event.
                    TimelineEventPtr startEvent = TimelineModule.convertToEventPtr(new TimelineNodePtr(dataset.partitioned._timeline, firstRoot.id, TimelineModule.getStartInstant(firstRoot)));
                    // The selected node is ValueNone and both DateTime fields are MinValue. The
                    // revision sort keys carry over from the old state, and node details are reset
                    // to noNodeDetails.
                    Annotations.TimelineState timeline = new Annotations.TimelineState(FSharpValueOption<TimelineNodePtr>.ValueNone, startEvent, DateTime.MinValue, DateTime.MinValue, dataset.timelineState.revisionSortKeys, Annotations.TimelineNodeDetailsModule.noNodeDetails);

                    Annotations.NetworkViewState network = dataset.networkView;
                    // Keeps the show flag, set id and the per-timeline-node page cache. The page
                    // array becomes empty and the page index becomes -1, so no page is selected.
                    Annotations.AnnotationState annotations = new Annotations.AnnotationState(network.annotations.show, network.annotations.setId, Array.Empty<Da.Shared.AnnotationPage>(), -1, network.annotations.cachedSelectedPageByTimelineNode);
                    // Every network view field is copied except annotations, which is replaced by
                    // the reset state built above.
                    Annotations.NetworkViewState resetNetwork = new Annotations.NetworkViewState(network.isLegendPaneExpanded, network.colorsMode, network.labelsMode, annotations, network.renderInputs, network.chainCodeOnlyLabelCache, network.chainCodeAndNameLabelCache);

                    // Copies the dataset with only the timeline state and network view replaced;
                    // the Gantt, report and schedule data stay the same.
                    updated = new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, timeline, dataset.scheduleCache, dataset.reportView, resetNetwork, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
                }

                // The Model constructor is positional, so fields must stay in declaration order.
                // Only the dataset slot changes here, to ValueSome(updated).
                Program.Model newModel = new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(updated), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion);
                // Both branches emit no follow-up commands. Any further work comes from whatever
                // selectTimelineNode does inside its own call.
                return new UpdateResult(newModel, FSharpList<MsgCommand>.Empty);
            }
        }

        /// <summary>
        /// An F# function that returns its int argument unchanged. It has no state, so the single
        /// Instance can be shared.
        /// </summary>
        [Serializable]
        internal sealed class IdentityId : FSharpFunc<int, int>
        {
            internal static readonly IdentityId Instance = new IdentityId();

            internal IdentityId()
            {
            }

            public override int Invoke(int id)
            {
                return id;
            }
        }

        /// <summary>
        /// An F# function that maps an ActivityGeometry to its box field. It has no state and is
        /// shared through Instance.
        /// </summary>
        [Serializable]
        internal sealed class GeometryActivityId : FSharpFunc<Trees.ActivityGeometry, int>
        {
            internal static readonly GeometryActivityId Instance = new GeometryActivityId();

            internal GeometryActivityId()
            {
            }

            public override int Invoke(Trees.ActivityGeometry geom)
            {
                return geom.box;
            }
        }

        /// <summary>
        /// Captures a dataset and an optional vertex id so that Invoke can later call focusOnVertex
        /// with them, passing null as the third argument.
        /// </summary>
        [Serializable]
        internal sealed class VertexSelection
        {
            public Annotations.DatasetModel<Gantt.GanttViewState> dataset;
            /// <summary>
            /// ValueNone is passed through to focusOnVertex as is; this class does not check it.
            /// </summary>
            public FSharpValueOption<int> vertexId;

            public VertexSelection(Annotations.DatasetModel<Gantt.GanttViewState> dataset, FSharpValueOption<int> vertexId)
            {
                this.dataset = dataset;
                this.vertexId = vertexId;
            }

            internal void Invoke()
            {
                Program.focusOnVertex(dataset, vertexId, null);
            }
        }

        /// <summary>
        /// Captures a Model and an optional row id so that Invoke can later call focusOnBar with
        /// them, passing null as the third argument.
        /// </summary>
        [Serializable]
        internal sealed class RowSelection
        {
            public Program.Model model;
            public FSharpValueOption<int> rowId;

            public RowSelection(Program.Model model, FSharpValueOption<int> rowId)
            {
                this.model = model;
                this.rowId = rowId;
            }

            internal void Invoke()
            {
                Program.focusOnBar(model, rowId, null);
            }
        }

        /// <summary>
        /// Handles an activity selection request. It only acts when the dataset's timeline has a
        /// selected node.
        /// </summary>
        [Serializable]
        internal sealed class SelectActivity : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, UpdateResult>
        {
            public Program.Model model;
            public Da.Shared.SelectActivityArgs args;

            internal SelectActivity(Program.Model model, Da.Shared.SelectActivityArgs args)
            {
                this.model = model;
                this.args = args;
            }

            /// <summary>
            /// With a selected node, the model, args, dataset and that node go to
            /// selectActivityInGantt, which builds the whole result. With none, the request is
            /// dropped.
            /// </summary>
            public override UpdateResult Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                FSharpValueOption<TimelineNodePtr> selectedNode = dataset.timelineState.selectedNode;
                if (selectedNode.IsSome)
                {
                    return Program.selectActivityInGantt(model, args, dataset, selectedNode, null);
                }

                // No timeline node is selected, so the captured Model is returned unchanged with
                // no commands.
                return new UpdateResult(model, FSharpList<MsgCommand>.Empty);
            }
        }

        /// <summary>
        /// Maps an activity id to its element handle by wrapping the id in ValueSome and asking the
        /// captured dataset's activity views.
        /// </summary>
        [Serializable]
        internal sealed class ActivityHandleLookup : FSharpFunc<int, Da.Shared.ElementHandle>
        {
            public Annotations.DatasetModel<Gantt.GanttViewState> dataset;

            internal ActivityHandleLookup(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                this.dataset = dataset;
            }

            public override Da.Shared.ElementHandle Invoke(int actId)
            {
                return dataset.scheduleElementViews.activityViews.GetActivityElementHandle(FSharpValueOption<int>.NewValueSome(actId));
            }
        }

        /// <summary>
        /// Converts a find request into a SetActivityToFind message. It leaves the Model as it is
        /// and lets the message do the work.
        /// </summary>
        [Serializable]
        internal sealed class FindActivity : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, UpdateResult>
        {
            public Program.Model model;
            public Da.Shared.FindActivityArgs args;

            internal FindActivity(Program.Model model, Da.Shared.FindActivityArgs args)
            {
                this.model = model;
                this.args = args;
            }

            /// <summary>
            /// The handle is computed here and carried in the message, not stored in the Model
            /// directly.
            /// </summary>
            public override UpdateResult Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                // args.ActivityId is a nullable int, turned into a ValueOption before mapping. If
                // it is null the result is ValueNone and the lookup never runs. If it is 42, the
                // result is ValueSome of the handle returned for ValueSome 42.
                FSharpValueOption<Da.Shared.ElementHandle> handle = ValueOption.Map<int, Da.Shared.ElementHandle>(new ActivityHandleLookup(dataset), ValueOption.OfNullable<int>(args.ActivityId));
                // Cmd.OfFunc.result wraps the message in a command that dispatches it, so the
                // model change happens in a later update pass. The model returned here is the
                // original one.
                return new UpdateResult(model, Elmish.Cmd.OfFunc.result<Program.Msg>(Program.Msg.NewSetActivityToFind(handle, args.FocusOnActivity)));
            }
        }

        /// <summary>
        /// Moves the report view to a section chosen by id and stores the report data this produces
        /// in a new Model.
        /// </summary>
        [Serializable]
        internal sealed class GoToSection : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, UpdateResult>
        {
            public Program.Model model;
            public int sectionId;

            internal GoToSection(Program.Model model, int sectionId)
            {
                this.model = model;
                this.sectionId = sectionId;
            }

            public override UpdateResult Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                // goToSection takes the table-of-contents list box from the Model, plus the
                // current report view and the section id. Its returned ReportData replaces the old
                // report view.
                Da.Report.Core.ReportData report = Da.Report.Core.goToSection(model.reportTableOfContentsListBox, dataset.reportView, sectionId);
                // Copies the dataset with only reportView replaced by the report returned above.
                Annotations.DatasetModel<Gantt.GanttViewState> updated = new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, report, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
                // Only the dataset slot of the Model changes. No commands follow.
                Program.Model newModel = new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(updated), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion);
                return new UpdateResult(newModel, FSharpList<MsgCommand>.Empty);
            }
        }

        /// <summary>
        /// Changes the series mode of the project finish chart and stores the resulting report
        /// data. The next three classes follow the same pattern for the other chart and axis
        /// settings.
        /// </summary>
        [Serializable]
        internal sealed class UpdateFinishChartSeriesMode : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, UpdateResult>
        {
            /// <summary>
            /// Captured so that Invoke can pass its database to the report update.
            /// </summary>
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public Da.Shared.CurCumChartSeriesMode mode;

            internal UpdateFinishChartSeriesMode(Types.ApplicationContext appCtx, Program.Model model, Da.Shared.CurCumChartSeriesMode mode)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.mode = mode;
            }

            public override UpdateResult Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                // The report update gets the application database, the new series mode and the
                // current report view, and returns the report data that replaces the old one.
                Da.Report.Core.ReportData report = Da.Report.Core.updateProjectFinishChartSeriesMode(appCtx.database, mode, dataset.reportView);
                // Only the report view changes in the dataset copy; the timeline, network and
                // Gantt state carry over.
                Annotations.DatasetModel<Gantt.GanttViewState> updated = new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, report, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
                Program.Model newModel = new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(updated), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion);
                return new UpdateResult(newModel, FSharpList<MsgCommand>.Empty);
            }
        }

        /// <summary>
        /// Same pattern as the series-mode update, but it changes the x-axis mode of the project
        /// finish chart.
        /// </summary>
        [Serializable]
        internal sealed class UpdateFinishChartXAxisMode : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, UpdateResult>
        {
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public Da.Shared.CurCumChartXAxisMode mode;

            internal UpdateFinishChartXAxisMode(Types.ApplicationContext appCtx, Program.Model model, Da.Shared.CurCumChartXAxisMode mode)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.mode = mode;
            }

            public override UpdateResult Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                // Calls updateProjectFinishChartXAxisMode with the database, the new axis mode and
                // the current report view.
                Da.Report.Core.ReportData report = Da.Report.Core.updateProjectFinishChartXAxisMode(appCtx.database, mode, dataset.reportView);
                Annotations.DatasetModel<Gantt.GanttViewState> updated = new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, report, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
                Program.Model newModel = new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(updated), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion);
                return new UpdateResult(newModel, FSharpList<MsgCommand>.Empty);
            }
        }

        /// <summary>
        /// Same pattern, applied to the series mode of the remaining-duration chart.
        /// </summary>
        [Serializable]
        internal sealed class UpdateRemDurChartSeriesMode : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, UpdateResult>
        {
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public Da.Shared.CurCumChartSeriesMode mode;

            internal UpdateRemDurChartSeriesMode(Types.ApplicationContext appCtx, Program.Model model, Da.Shared.CurCumChartSeriesMode mode)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.mode = mode;
            }

            public override UpdateResult Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                // Calls updateProjectRemDurChartSeriesMode with the database, the new series mode
                // and the current report view.
                Da.Report.Core.ReportData report = Da.Report.Core.updateProjectRemDurChartSeriesMode(appCtx.database, mode, dataset.reportView);
                Annotations.DatasetModel<Gantt.GanttViewState> updated = new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, report, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
                Program.Model newModel = new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(updated), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion);
                return new UpdateResult(newModel, FSharpList<MsgCommand>.Empty);
            }
        }

        /// <summary>
        /// Same pattern, applied to the x-axis mode of the remaining-duration chart.
        /// </summary>
        [Serializable]
        internal sealed class UpdateRemDurChartXAxisMode : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, UpdateResult>
        {
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public Da.Shared.CurCumChartXAxisMode mode;

            internal UpdateRemDurChartXAxisMode(Types.ApplicationContext appCtx, Program.Model model, Da.Shared.CurCumChartXAxisMode mode)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.mode = mode;
            }

            public override UpdateResult Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                // Calls updateProjectRemDurChartXAxisMode with the database, the new axis mode and
                // the current report view.
                Da.Report.Core.ReportData report = Da.Report.Core.updateProjectRemDurChartXAxisMode(appCtx.database, mode, dataset.reportView);
                Annotations.DatasetModel<Gantt.GanttViewState> updated = new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, report, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
                Program.Model newModel = new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(updated), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion);
                return new UpdateResult(newModel, FSharpList<MsgCommand>.Empty);
            }
        }

        /// <summary>
        /// Opens the report export dialog by setting the Model's modal display.
        /// </summary>
        [Serializable]
        internal sealed class ShowReportExport : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, UpdateResult>
        {
            public Program.Model model;

            internal ShowReportExport(Program.Model model)
            {
                this.model = model;
            }

            /// <summary>
            /// The dataset argument goes unused. The Model keeps its own dataset field and only
            /// modalDisplay changes.
            /// </summary>
            public override UpdateResult Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                // Every field but modalDisplay is copied; modalDisplay becomes ReportExport. No
                // commands are emitted, so any export work starts elsewhere.
                Program.Model newModel = new Program.Model(model.title, model.paneStates, model.ganttColumns, Program.ModalDisplay.ReportExport, model.dataset, model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion);
                return new UpdateResult(newModel, FSharpList<MsgCommand>.Empty);
            }
        }

        /// <summary>
        /// Captures a dataset so that a progress percentage can later be written into its report
        /// export view model.
        /// </summary>
        [Serializable]
        internal sealed class ReportPercentSetter
        {
            public Annotations.DatasetModel<Gantt.GanttViewState> dataset;

            public ReportPercentSetter(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                this.dataset = dataset;
            }

            /// <summary>
            /// Stores the value in exportVM.PercentComplete exactly as given, with no clamping or
            /// range check.
            /// </summary>
            internal void Invoke(int percent)
            {
                dataset.reportView.exportVM.PercentComplete = percent;
            }
        }

        /// <summary>
        /// Wraps an IProgress&lt;int&gt; as an F# function so that F# code can report export
        /// progress through it.
        /// </summary>
        [Serializable]
        internal sealed class ProgressReporter : FSharpFunc<int, Unit>
        {
            public IProgress<int> progress;

            internal ProgressReporter(IProgress<int> progress)
            {
                this.progress = progress;
            }

            public override Unit Invoke(int percent)
            {
                // Forwards the percentage unchanged to the captured progress object.
                progress.Report(percent);
                // Returning null is how the F# unit value is represented at runtime in C#.
                return null;
            }
        }

        [Serializable]
        internal sealed partial class ReportExportContext
        {
            /// <summary>
            /// Holds everything the report export needs: the application context and Model, the
            /// dataset being exported, and the progress, dispatcher and DPI values set in the
            /// constructor.
            /// </summary>
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public Annotations.DatasetModel<Gantt.GanttViewState> dataset;
            /// <summary>
            /// Optional text for the export; ValueNone means none was supplied.
            /// </summary>
            public FSharpValueOption<string> exportPrefix;
            public IProgress<int> progress;
            /// <summary>
            /// The WPF Dispatcher kept with the export context.
            /// </summary>
            public Dispatcher dispatcher;
            /// <summary>
            /// The display DPI scale kept with the export context.
            /// </summary>
            public DpiScale dpiScale;

            public ReportExportContext(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, FSharpValueOption<string> exportPrefix, IProgress<int> progress, Dispatcher dispatcher, DpiScale dpiScale)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.dataset = dataset;
                this.exportPrefix = exportPrefix;
                this.progress = progress;
                this.dispatcher = dispatcher;
                this.dpiScale = dpiScale;
            }
        }

        /// <summary>
        /// Delays the wait on the export task until the async workflow calls the function with
        /// unit.
        /// </summary>
        [Serializable]
        internal sealed class AwaitExportTask : FSharpFunc<Unit, FSharpAsync<Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>>>>
        {
            public Task<Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>>> task;

            internal AwaitExportTask(Task<Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>>> task)
            {
                this.task = task;
            }

            /// <summary>
            /// Ignores its unit argument and gives the captured task to awaitReportExportTask,
            /// which returns an FSharpAsync for the cancellable export result.
            /// </summary>
            public override FSharpAsync<Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>>> Invoke(Unit x)
            {
                return Program.awaitReportExportTask(task);
            }
        }

        /// <summary>
        /// Converts a finished export result, whether cancelled or ended with or without an
        /// ExportError, into an OnReportExportComplete message. It has no state and is shared
        /// through Instance.
        /// </summary>
        [Serializable]
        internal sealed class ExportCompleteMsg : FSharpFunc<Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>>, Program.Msg>
        {
            internal static readonly ExportCompleteMsg Instance = new ExportCompleteMsg();

            internal ExportCompleteMsg()
            {
            }

            public override Program.Msg Invoke(Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>> result)
            {
                // The result is placed in the message unchanged; it is not inspected here.
                return Program.Msg.NewOnReportExportComplete(result);
            }
        }
    }
}
