// Members the Program's update closures (Da/Program.Selection.cs, Da/Program.GanttSetters.cs, Da/Program.ReportAndGanttClosures.cs) call,
// as their call sites use them: the F# inner functions (selectTimelineNode, selectActivityInGantt: the timeline node and activity selections; awaitReportExportTask, awaitGanttExportTask:
// Async.AwaitTask of the export tasks), the report's section and chart-mode updates and its table of contents, and the
// Gantt controller's expand/collapse-all requests.
using System;
using System.Linq;
using System.Threading.Tasks;
using Controls;
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TimelineNodeSelection = System.ValueTuple<Microsoft.FSharp.Core.FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>;
using UpdateResult = System.Tuple<Da.Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>;
using MsgCommands = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Da
{
    public static partial class Program
    {
        /// SelectTimelineNode (the node, the instant within it, whether the list box takes the focus, how it scrolls):
        /// selects the node in the timeline list box and makes it, at that instant (its start when none is given), the
        /// timeline's selected node and event, with the node's details; unless they are locked, the Gantt's rows follow the event.
        internal static Annotations.DatasetModel<Gantt.GanttViewState> selectTimelineNode(Model model, FSharpValueOption<TimelineNodeSelection> props,
            Annotations.DatasetModel<Gantt.GanttViewState> dataset, Unit unitVar)
        {
            // props must be ValueSome, because Value of a ValueNone throws. The tuple holds the
            // instant, whether the list box takes the focus, the node id and the scroll mode.
            var (instant, requestFocus, nodeId, offsetMode) = props.Value;
            Timeline timeline = dataset.partitioned.timeline;
            // The node id indexes the raw node array without a check, so it must be a valid id of
            // this timeline.
            TimelineNode node = timeline.nodesLookup.rawArrayUnsafe[nodeId];
            model.timelineListBox.Select(nodeId, offsetMode, requestFocus);
            // With no instant given, the node's start instant is used.
            var nodePtr = new TimelineNodePtr(timeline, nodeId, instant.IsSome ? instant.Value : TimelineModule.getStartInstant(node));
            TimelineEventPtr eventPtr = TimelineModule.convertToEventPtr(nodePtr);
            Annotations.TimelineState t = dataset.timelineState;
            // The visual of the node's period, taken from its diff before the structure. When
            // present, its rendering is used in place of the network view's render inputs.
            var visual = dataset.partitioned.customized.diffs.rawArrayUnsafe[TimelineModule.getPeriodId(node)].beforeStructure.visual;
            // The checked-out inputs and outputs are disposed when the method returns, so they are
            // held only while the node details are built.
            using var inputsOutputs = checkOutInputsOutputs(dataset.scheduleCache, dataset.partitioned, TimelineModule.convertToSimPtr(dataset.partitioned.simulated.simulations, eventPtr));
            ITimelineNodeDetails nodeDetails = TimelineDetails.getForNode(dataset.scheduleCache, dataset.scheduleElementViews, dataset.partitioned, inputsOutputs,
                dataset.networkView.annotations.setId, visual.IsSome ? visual.Item.rendering : dataset.networkView.renderInputs, nodePtr);
            // Only the selected node, the event and the details change; the instant, the target
            // finish and the revision sort keys are carried over.
            var timelineState = new Annotations.TimelineState(FSharpValueOption<TimelineNodePtr>.NewValueSome(nodePtr), eventPtr, t.instant, t.targetFinish, t.revisionSortKeys, nodeDetails);
            // A locked Gantt keeps the rows it showed for the previous event.
            Gantt.GanttViewState gantt = dataset.ganttView.isLocked
                ? dataset.ganttView
                : Gantt.updateViewStateAfterReanalysis(model.ganttController, dataset.partitioned, FSharpValueOption<TimelineEventPtr>.NewValueSome(eventPtr), dataset.ganttView);
            return new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule,
                dataset.partitioned, timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, gantt,
                dataset.scheduleElementViews, dataset.activityFind);
        }

        /// SelectActivity while a timeline node is selected: selects the activity's row in the Gantt (bringing its bar
        /// into view when asked to focus on it).
        internal static UpdateResult selectActivityInGantt(Model model, SelectActivityArgs args, Annotations.DatasetModel<Gantt.GanttViewState> dataset,
            FSharpValueOption<TimelineNodePtr> selectedNode, Unit unitVar)
        {
            Gantt.GanttRowData[] rows = dataset.ganttView.rows;
            // An activity row is matched on its activity id; with no id the index is -1.
            int rowId = args.ActivityId.HasValue
                ? Array.FindIndex(rows, row => row is Gantt.GanttRowData.ActivityRow a && a.Item1 == args.ActivityId.Value)
                : -1;
            // When the activity has no row in the Gantt, or no id was given, the model comes back
            // unchanged with no command.
            if (rowId < 0)
                return new UpdateResult(model, MsgCommands.Empty);
            // The bar is focused at once, while the row selection goes back through the update as
            // GanttSelectRow.
            if (args.FocusOnActivity)
                model.ganttController.FocusOnBar(new BarFocusArgs(rowId, BarFocusBehavior.FocusOnBar));
            return new UpdateResult(model, Elmish.Cmd.OfFunc.result(Msg.NewGanttSelectRow(FSharpValueOption<int>.NewValueSome(rowId))));
        }

        /// Async.AwaitTask of the report export.
        internal static FSharpAsync<Types.Cancellable<FSharpValueOption<Report.Core.ExportError>>> awaitReportExportTask(Task<Types.Cancellable<FSharpValueOption<Report.Core.ExportError>>> task) =>
            FSharpAsync.AwaitTask(task);

        /// Async.AwaitTask of the Gantt export.
        internal static FSharpAsync<Types.Cancellable<FSharpValueOption<Gantt.ExportError>>> awaitGanttExportTask(Task<Types.Cancellable<FSharpValueOption<Gantt.ExportError>>> task) =>
            FSharpAsync.AwaitTask(task);
    }

}

namespace Da.Report
{
        public static partial class Core
        {
            /// GoToReportSection: loads a section of the report (the table of contents selects it).
            public static ReportData goToSection(SuperListBoxController tableOfContents, ReportData report, int sectionId)
            {
                // The row is selected without tracking the viewport and without taking the focus.
                tableOfContents.Select(sectionId, SuperListBoxSelectionOffsetMode.NoViewportTracking, false);
                // Only the loaded section changes; the overview, periods, sections and view models
                // are carried over.
                return new ReportData(report.overview, report.periods, sectionId, report.sections, report.storedTimelineAdjustments, report.vm, report.exportVM);
            }

            /// The rows of the report's table of contents: one per section (row id = section index), named "Project Overview"
            /// or "Period <number>".
            public static SuperListBoxItem[] tableOfContentsItems(ReportData report) =>
                report.sections.rawArrayUnsafe.Select((section, id) => new SuperListBoxItem(id,
                    section is LoadedReportSection.Period period ? $"Period {report.periods.rawArrayUnsafe[period.Item].periodNumber}" : "Project Overview",
                    -1, 0, true, false, false, false, false)).ToArray();

            /// The report is set: its table of contents shows its sections, the loaded one selected.
            public static void fillTableOfContents(SuperListBoxController tableOfContents, ReportData report)
            {
                // The list box is cleared first so that a second fill does not double the rows.
                tableOfContents.Clear();
                tableOfContents.AddRange(tableOfContentsItems(report));
                // Row ids are section indices, so the loaded section selects its own row. This
                // happens after AddRange so that the row exists.
                tableOfContents.Select(report.loadedSection, SuperListBoxSelectionOffsetMode.NoViewportTracking, false);
            }

            /// <summary>
            /// A copy of the report with the overview's four chart modes replaced; the compression
            /// chart's x-axis mode and every other overview field are carried over.
            /// </summary>
            static ReportData withOverview(ReportData report, ProjectOverviewData o,
                CurCumChartSeriesMode finishSeries, CurCumChartXAxisMode finishXAxis, CurCumChartSeriesMode remDurSeries, CurCumChartXAxisMode remDurXAxis) =>
                new ReportData(new ProjectOverviewData(o.ProjectName, o.PeriodErrors, o.TargetActivityId, o.FirstPeriodIndex, o.LastPeriodIndex,
                        o.NearCriticalThreshold, o.StartDate, o.FinishDate, o.NumPeriodsWithErrors, o.NumResourceDependentActivities, o.NumActivities,
                        o.NumUnalignedActivities, o.PeriodCount, o.NumXerDateErrors, o.ProjectFinishIntervals, o.ProjectRemDurIntervals,
                        finishSeries, finishXAxis, remDurSeries, remDurXAxis, o.ProjectCompressionChartXAxisMode),
                    report.periods, report.loadedSection, report.sections, report.storedTimelineAdjustments, report.vm, report.exportVM);

            // The chart modes: the choice is stored as a global setting (which compileReport reads) and shown at once in the
            // overview.
            public static ReportData updateProjectFinishChartSeriesMode(Types.DatabaseMetadata database, CurCumChartSeriesMode mode, ReportData report)
            {
                // The result of the write is not looked at: the overview takes the new mode either
                // way.
                Database.tryWriteGlobalSetting(database, ReportProjectFinishChartSeriesMode, Serialization.CurCumChartSeriesMode.serialize(mode));
                var o = report.overview;
                return withOverview(report, o, mode, o.ProjectFinishChartXAxisMode, o.ProjectRemDurChartSeriesMode, o.ProjectRemDurChartXAxisMode);
            }

            public static ReportData updateProjectFinishChartXAxisMode(Types.DatabaseMetadata database, CurCumChartXAxisMode mode, ReportData report)
            {
                // As above, but only the finish chart's x-axis mode changes.
                Database.tryWriteGlobalSetting(database, ReportProjectFinishChartXAxisMode, Serialization.CurCumChartXAxisMode.serialize(mode));
                var o = report.overview;
                return withOverview(report, o, o.ProjectFinishChartSeriesMode, mode, o.ProjectRemDurChartSeriesMode, o.ProjectRemDurChartXAxisMode);
            }

            public static ReportData updateProjectRemDurChartSeriesMode(Types.DatabaseMetadata database, CurCumChartSeriesMode mode, ReportData report)
            {
                // Only the remaining-duration chart's series mode changes.
                Database.tryWriteGlobalSetting(database, ReportProjectRemDurChartSeriesMode, Serialization.CurCumChartSeriesMode.serialize(mode));
                var o = report.overview;
                return withOverview(report, o, o.ProjectFinishChartSeriesMode, o.ProjectFinishChartXAxisMode, mode, o.ProjectRemDurChartXAxisMode);
            }

            public static ReportData updateProjectRemDurChartXAxisMode(Types.DatabaseMetadata database, CurCumChartXAxisMode mode, ReportData report)
            {
                // Only the remaining-duration chart's x-axis mode changes.
                Database.tryWriteGlobalSetting(database, ReportProjectRemDurChartXAxisMode, Serialization.CurCumChartXAxisMode.serialize(mode));
                var o = report.overview;
                return withOverview(report, o, o.ProjectFinishChartSeriesMode, o.ProjectFinishChartXAxisMode, o.ProjectRemDurChartSeriesMode, mode);
            }
        }
}

namespace Da.Views
{
    public partial class GanttController
    {
        /// Raised when the toolbar asks to expand (true) or collapse (false) every WBS group of the Gantt; the program
        /// dispatches GanttExpandAll or GanttCollapseAll.
        public event Action<bool> ExpandAllRequested;

        /// <summary>
        /// False until CollapseAll, so the Gantt starts with every group expanded.
        /// </summary>
        private bool isCollapsed;

        /// Whether the row is shown: while every WBS group is collapsed, the activity rows under WBS nodes are not.
        public bool IsRowShown(int rowId) => !isCollapsed || !(Rows[rowId] is Gantt.GanttRowData.ActivityRow row && row.Item2.IsSome);

        /// GanttExpandAll (when no modal is shown): every WBS group shows its activities; the control redraws when asked.
        public void ExpandAll(bool redraw) { isCollapsed = false; if (redraw) Changed?.Invoke(); }

        /// GanttCollapseAll (when no modal is shown): every WBS group hides its activities; the control redraws when asked.
        public void CollapseAll(bool redraw) { isCollapsed = true; if (redraw) Changed?.Invoke(); }
    }
}
