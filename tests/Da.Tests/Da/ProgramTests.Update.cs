using System;
using System.Collections.Generic;
using System.Linq;
using Controls;
using Da.Shared;
using Microsoft.FSharp.Core;
using Xunit;
using static Da.Gantt;
using static Da.Program;

namespace Da.Tests.Da
{
    /// The WPF-free rules the Program's update closures rest on (the update itself takes the application context, which
    /// holds a WPF Window, and is not run here).
    public class ProgramUpdateTests
    {
        /// <summary>
        /// Only the dataset, the Gantt controller and the timeline list box vary; the other
        /// arguments are fixed.
        /// </summary>
        static Model ModelOf(Annotations.DatasetModel<GanttViewState> dataset, Views.GanttController ganttController, SuperListBoxController timelineListBox) =>
            new Model("Belrovel Delay Analyzer", null, new GanttColumn[0], ModalDisplay.NoModal,
                FSharpValueOption<Annotations.DatasetModel<GanttViewState>>.NewValueSome(dataset), ganttController, null, null, null, null, null,
                null, timelineListBox, null, Screen.Gantt, true, FSharpValueOption<DatasetManagement.OpenProjectModel>.ValueNone, false, null, null,
                FSharpValueOption<string>.ValueNone);

        /// The three weeks analysed, with the Gantt's rows at the start of period 1 grouped by WBS and filtered to the
        /// unstarted activities (B and C).
        static Annotations.DatasetModel<GanttViewState> UnstartedActivitiesDataset(DelayCalculation.PartitionedDataset partitioned)
        {
            // Period index 1, whose start is the Gantt's snapshot here.
            var period1 = new TimelineEventPtr(partitioned.timeline, 1, 0, 0);
            var options = new FilterGroupSortOptions(ActivitySortField.ActivityId, true, true, true, false,
                new ReadOnlyHashSet<BuiltInActivityFilter>(new HashSet<BuiltInActivityFilter> { BuiltInActivityFilter.Unstarted }));
            var gvs = new GanttViewState(options, false, false, false, computeRows(partitioned, period1, options), FSharpValueOption<int>.ValueNone, null);
            return new Annotations.DatasetModel<GanttViewState>(Guid.NewGuid(), "three weeks", null, partitioned.unified.schedule, partitioned,
                createTimelineState(TimelineModule.convertToEventPtr(new TimelineNodePtr(partitioned.timeline, 0, 0))),
                new DelayCalculation.ScheduleInputsOutputsCache(partitioned.unified.schedule), null,
                createNetworkViewState(partitioned.analyzed.structures.rawArrayUnsafe), gvs, createScheduleElementViews(partitioned), null);
        }

        /// GoToReportSection: the report loads the section asked for and the table of contents selects it; the rest of
        /// the report is kept.
        [Fact]
        public void GoingToAReportSectionLoadsAndSelectsIt()
        {
            var tableOfContents = new SuperListBoxController();
            // A report with section 0 loaded, which the check on the original report relies on.
            var report = new Report.Core.ReportData(null, default, 0, default, null, null, null);

            var updated = Report.Core.goToSection(tableOfContents, report, 2);

            Assert.Equal(2, updated.loadedSection);
            Assert.Equal(2, tableOfContents.SelectedId);
            // goToSection returns a new report; the one passed in keeps section 0.
            Assert.Equal(0, report.loadedSection);
        }

        /// The report set: its table of contents lists its sections in order, each row's id the section's index, the
        /// loaded section selected.
        [Fact]
        public void TheTableOfContentsListsTheCompiledReportsSections()
        {
            var report = ReportTests.CompileReport(DelayAnalysisTests.AnalyzeThreeWeeks());
            var tableOfContents = new SuperListBoxController();

            Report.Core.fillTableOfContents(tableOfContents, report);

            var items = Report.Core.tableOfContentsItems(report);
            // The overview comes first, then one section per period, so a row's id equals its
            // section index.
            Assert.Equal(new[] { "Project Overview", "Period 1", "Period 2" }, items.Select(item => item.DataContext));
            Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, tableOfContents.Count).Select(tableOfContents.GetIdAt));
            Assert.Equal(0, tableOfContents.SelectedId);
        }

        /// A chart mode chosen in the report is the one the report is compiled with again.
        [Fact]
        public void AChosenChartModeIsKeptWhenTheReportIsCompiledAgain()
        {
            var partitioned = DelayAnalysisTests.AnalyzeThreeWeeks();
            var cache = new DelayCalculation.ScheduleInputsOutputsCache(partitioned.unified.schedule);
            var datasetId = Guid.NewGuid();
            // Chart modes are stored in the database, so a fresh compile with no view model
            // (ValueNone) has to read them back.
            GanttTests.withDatabase(database =>
            {
                Report.Core.ReportData compile() => Report.Core.compileReport(database, cache, datasetId, "P1",
                    FSharpValueOption<Report.Core.ReportDataVM>.ValueNone, partitioned);
                // The series mode is saved first; its returned report is the one the axis mode
                // update takes.
                Report.Core.updateProjectRemDurChartXAxisMode(database, CurCumChartXAxisMode.PeriodLabels,
                    Report.Core.updateProjectFinishChartSeriesMode(database, CurCumChartSeriesMode.Sawtooth, compile()));

                var again = compile();

                Assert.Equal(CurCumChartSeriesMode.Sawtooth, again.overview.ProjectFinishChartSeriesMode);
                Assert.Equal(CurCumChartXAxisMode.PeriodLabels, again.overview.ProjectRemDurChartXAxisMode);
            });
        }

        /// SelectTimelineNode: the selected node's details fill the details pane (period 1's revision of B's remaining
        /// duration).
        [Fact]
        public void SelectingATimelineNodeFillsItsDetails()
        {
            var partitioned = DelayAnalysisTests.AnalyzeThreeWeeks();
            var dataset = UnstartedActivitiesDataset(partitioned);
            // Single fails unless exactly one distinct node is B's revision in period id 0.
            TimelineNode revision = partitioned.timeline.nodesLookup.rawArrayUnsafe.Distinct().Single(node =>
                node.nodeType is TimelineNodeType.ScheduleRevision r && r.item.Code == "B" && TimelineModule.getPeriodId(node) == 0);
            // The third field is the id of the node to select.
            var selection = (FSharpValueOption<int>.NewValueSome(0), false, revision.id, SuperListBoxSelectionOffsetMode.NoViewportTracking);

            var selected = selectTimelineNode(ModelOf(dataset, new Views.GanttController(), new SuperListBoxController()),
                FSharpValueOption<(FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode)>.NewValueSome(selection), dataset, null);

            var details = Assert.IsType<RemainingDurationRevisedDetails>(selected.timelineState.nodeDetails);
            // Period id 0 is shown as period number 1.
            Assert.Equal(1, details.periodNum);
            // B's remaining duration grew by 16 hours.
            Assert.Equal(16.0, details.changeHours);
        }

        /// After a filter, UpdateGanttStructure hands the filtered rows to the Gantt controller; collapsing all hides the
        /// activity rows under their WBS nodes, expanding all shows them again.
        [Fact]
        public void TheGanttControllerGetsTheFilteredRowsAndCollapsesAndExpandsThem()
        {
            var dataset = UnstartedActivitiesDataset(DelayAnalysisTests.AnalyzeThreeWeeks());
            var controller = new Views.GanttController();
            var model = ModelOf(dataset, controller, new SuperListBoxController());
            bool[] shown() => Enumerable.Range(0, controller.Rows.Count).Select(controller.IsRowShown).ToArray();

            // Running the dataset update hands the filtered rows to the controller.
            new DatasetModelUpdate(model).Invoke(dataset);
            Assert.Equal(dataset.ganttView.rows, controller.Rows);
            // Activity A is filtered out as started, leaving the WBS row and B and C.
            Assert.Equal(3, controller.Rows.Count); // WBS P1, B, C

            new GanttCollapseAll(model).Invoke(dataset);
            // Collapsing all leaves only the WBS row shown.
            Assert.Equal(new[] { true, false, false }, shown());
            new GanttExpandAll(model).Invoke(dataset);
            Assert.Equal(new[] { true, true, true }, shown());
        }
    }
}
