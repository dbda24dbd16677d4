// What the Program module's update closures call (Da/Program.fs.cs, Da/Program.DatasetContextUpdate.cs,
// Da/Program.ReportAndGanttClosures.cs): the find's focus, the Gantt export (its writer and its overwrite count), the network's WBS
// recolouring and the report export's run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using OfficeOpenXml;
using Da.Shared;
using UpdateResult = System.Tuple<Da.Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>;
using MsgCommands = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Da
{
    public static partial class Program
    {
        /// SetIsFindActive (its twin: SetFindActivation, Da/Program.DatasetContextUpdate.cs): the model and the find's new switches.
        internal sealed partial class SearchActivationUpdate
        {
            public Program.Model model;
            public bool openSearchAutomatically;
            public bool isActive;

            internal SearchActivationUpdate(Program.Model model, bool openSearchAutomatically, bool isActive)
            {
                this.model = model;
                this.openSearchAutomatically = openSearchAutomatically;
                this.isActive = isActive;
            }
        }

        /// The network vertex and the Gantt row of the activity to find at the node's period (none when the activity
        /// is not drawn, or has no row).
        static (ScheduleStructure.StructureModel structure, FSharpValueOption<int> vertexId, FSharpValueOption<int> rowId) locateFoundActivity(
            Annotations.DatasetModel<Gantt.GanttViewState> dataset, TimelineNodePtr node, Annotations.ActivityToFind activity)
        {
            int period = TimelineModule.convertToEventPtr(node).period;
            FSharpValueOption<ScheduleStructure.VisualStructure> visual = dataset.partitioned.analyzed.structures.rawArrayUnsafe[period].visual;
            var structure = new ScheduleStructure.StructureModel(visual.IsSome
                ? FSharpOption<ScheduleStructure.VisualStructure>.Some(visual.Item)
                : FSharpOption<ScheduleStructure.VisualStructure>.None);
            FSharpValueOption<int> vertexId = FSharpValueOption<int>.ValueNone;
            FSharpValueOption<int> rowId = FSharpValueOption<int>.ValueNone;
            if (activity.activityId.IsSome)
            {
                int actId = activity.activityId.Item;
                if (visual.IsSome && TimelineDetails.activityGeometries(visual.Item.tree).TryGetValue(actId, out var geometry))
                    vertexId = FSharpValueOption<int>.NewValueSome(VertexIdOfGeometry.Instance.Invoke(geometry));
                int row = Array.FindIndex(dataset.ganttView.rows, r => r is Gantt.GanttRowData.ActivityRow a && a.Item1 == actId);
                if (row >= 0)
                    rowId = FSharpValueOption<int>.NewValueSome(IdentityOfId.Instance.Invoke(row));
            }
            return (structure, vertexId, rowId);
        }

        /// The find turned on with an activity to find (SearchActivationUpdate): the activity's vertex and row are
        /// highlighted and the screen shown brings it into view.
        internal static void focusFoundActivity(Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset,
            TimelineNodePtr node, Annotations.ActivityToFind activity, Unit unitVar)
        {
            var (structure, vertexId, rowId) = locateFoundActivity(dataset, node, activity);
            dataset.networkView.view.SetHighlightedVertex(vertexId, false);
            model.ganttController.SetHighlightedRow(rowId.IsSome ? rowId.Item : (int?)null, false);
            new FocusGraphElement(model, dataset, structure, vertexId, rowId).Invoke();
        }

        /// SetActivityToFind while a timeline node is selected (StartActivityUpdate): the element becomes the activity
        /// to find; while the find is on it is highlighted, and brought into view when asked to.
        internal static UpdateResult startActivityAt(Program.Model model, bool focusOnActivity, Annotations.DatasetModel<Gantt.GanttViewState> dataset,
            TimelineNodePtr node, ElementHandle handle, Unit unitVar)
        {
            FSharpValueOption<int> activityId = dataset.scheduleElementViews.activityViews.GetActivityView(handle).id;
            var activity = new Annotations.ActivityToFind(handle, activityId);
            if (dataset.activityFind.isActive)
            {
                if (focusOnActivity)
                    focusFoundActivity(model, dataset, node, activity, null);
                else
                {
                    var (_, vertexId, rowId) = locateFoundActivity(dataset, node, activity);
                    dataset.networkView.view.SetHighlightedVertex(vertexId, false);
                    model.ganttController.SetHighlightedRow(rowId.IsSome ? rowId.Item : (int?)null, false);
                }
            }
            var findState = new Annotations.ActivityFindState(dataset.activityFind.isActive, dataset.activityFind.openFindSearchAutomatically,
                FSharpValueOption<Annotations.ActivityToFind>.NewValueSome(activity));
            var updated = new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings,
                dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView,
                dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, findState);
            return new UpdateResult(withDataset(model, updated), MsgCommands.Empty);
        }

        /// Async.AwaitTask of the resimulation for a new backward pass target (ReanalysisAsync).
        internal static FSharpAsync<Types.Cancellable<DelayCalculation.PartitionedDataset>> awaitReanalysis(Task<Types.Cancellable<DelayCalculation.PartitionedDataset>> task) =>
            FSharpAsync.AwaitTask(task);

        /// The schedule's inputs and outputs at the selected event, computed from the dataset's cache (nothing to give
        /// back: disposing of them does nothing).
        static DelayCalculation.CachedScheduleInputsAndOutputs checkOutInputsOutputs(DelayCalculation.ScheduleInputsOutputsCache cache,
            DelayCalculation.PartitionedDataset partitioned, Simulation.SimulationPtr simPtr)
        {
            var inputs = cache.createInputsAtSimPtr(partitioned.customized, simPtr);
            return new DelayCalculation.CachedScheduleInputsAndOutputs
            {
                inputs = inputs,
                outputs = cache.createUpdatedOutputs(partitioned.customized, simPtr.simulation, inputs),
                onDispose = FuncConvert.FromAction<DelayCalculation.CachedScheduleInputsAndOutputs>(_ => { })
            };
        }

        /// The network's vertices recoloured for its colours mode at the selected event (UpdateWbsNodeExpansion: a WBS node expanded or
        /// collapsed while the network is coloured by WBS), on the given analysis or the dataset's; nothing when the
        /// period's network is not drawn.
        internal static void refreshNetworkVertexColors(Annotations.DatasetModel<Gantt.GanttViewState> dataset, FSharpOption<DelayCalculation.PartitionedDataset> partitionedOverride)
        {
            DelayCalculation.PartitionedDataset partitioned = FSharpOption<DelayCalculation.PartitionedDataset>.get_IsSome(partitionedOverride)
                ? partitionedOverride.Value
                : dataset.partitioned;
            TimelineEventPtr eventPtr = dataset.timelineState.selectedTimelineEventPtr;
            FSharpValueOption<ScheduleStructure.VisualStructure> visual = partitioned.analyzed.structures.rawArrayUnsafe[eventPtr.period].visual;
            if (visual.IsNone)
                return;
            Simulation.SimulationPtr simPtr = TimelineModule.convertToSimPtr(partitioned.simulated.simulations, eventPtr);
            using var inputsOutputs = checkOutInputsOutputs(dataset.scheduleCache, partitioned, simPtr);
            updateVertexColors(dataset.unifiedSchedule, dataset.networkView, dataset.scheduleElementViews, visual.Item, inputsOutputs);
        }

        /// The Gantt export's run (DatasetContextUpdate): its workbooks written in the export folder, canceled through a
        /// cancellation session.
        internal sealed partial class RunGanttExport
        {
            internal Types.Cancellable<FSharpValueOption<Gantt.ExportError>> Invoke()
            {
                using Helpers.CancellationSession session = model.cancellationSessionManager.StartCancellationSession();
                FSharpValueOption<Gantt.ExportError> result = Gantt.export(session.token, progress, dataset.partitioned,
                    dataset.timelineState.selectedTimelineEventPtr, dataset.ganttView, dataset.scheduleElementViews);
                if (session.token.IsCancellationRequested)
                    return Types.Cancellable<FSharpValueOption<Gantt.ExportError>>.Canceled;
                return Types.Cancellable<FSharpValueOption<Gantt.ExportError>>.NewComplete(result);
            }
        }

        /// The longest-path fragments the report's longest-path sheets show (the period workbooks' sheet shows 10 paths:
        /// Da.Report.Export/Main.Workbooks.cs).
        const int maxLongestPathFragments = 10;

        /// The report export's run (Da/Program.ReportAndGanttClosures.cs StartReportExport): the report exported as the export screen sets it
        /// (one consolidated workbook, or separated workbooks in a directory), canceled through a cancellation session.
        internal sealed partial class ReportExportContext
        {
            internal Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>> Invoke()
            {
                Da.Report.Core.ExportVM vm = dataset.reportView.exportVM;
                Da.Report.Export.Main.ExportMode mode = vm.IsInConsolidatedMode
                    ? Da.Report.Export.Main.ExportMode.NewConsolidated(vm.ConsolidatedPath)
                    : Da.Report.Export.Main.ExportMode.NewSeparated(vm.SeparatedDirectory);
                using Helpers.CancellationSession session = model.cancellationSessionManager.StartCancellationSession();
                return Da.Report.Export.Main.export(dispatcher, session.token, new ReportExportProgress(progress), appCtx.database,
                    dataset.id, dataset.partitioned, dataset.partitioned.simulated.simulationParameters.nearCriticalMax > 0,
                    dataset.scheduleCache, dpiScale, dataset.reportView, maxLongestPathFragments, vm.EnableMacros,
                    vm.IncludeProjectOverviewRevisions, vm.IncludeProjectOverviewLongestPaths, vm.IncludeIntermediateLongestPaths,
                    exportPrefix, mode);
            }
        }
    }

    public static partial class Gantt
    {
        /// A snapshot the Gantt export writes: the schedule at a point of a period, and the workbook's name.
        sealed class ExportSnapshot
        {
            public TimelineEventPtr eventPtr;
            public Simulation.SimulationPtr simPtr;
            public string fileName;
        }

        /// The snapshots an export writes: the selected event's, or one per period (at its start and/or at its half
        /// step: its progress played, its revisions not yet), each named after the project and its data date.
        static List<ExportSnapshot> exportSnapshots(DelayCalculation.PartitionedDataset partitioned, TimelineEventPtr selected, ExportVM vm)
        {
            DateTime baseDate = partitioned.unified.schedule.projectStart;
            var simulations = partitioned.simulated.simulations.rawArrayUnsafe;
            string name(Simulation.DiffSimulation sim, int dataDate, string suffix) =>
                string.Join("_", $"{sim.diff.before.xerProject.ProjectName} - Gantt (DD = {baseDate.AddMinutes(dataDate):dd-MMM-yy HH.mm}){suffix}.xlsx"
                    .Split(Path.GetInvalidFileNameChars()));
            var snapshots = new List<ExportSnapshot>();
            if (vm.ExportMode == ExportMode.SelectedNode)
            {
                var sim = simulations[selected.period];
                snapshots.Add(new ExportSnapshot
                {
                    eventPtr = selected,
                    simPtr = TimelineModule.convertToSimPtr(partitioned.simulated.simulations, selected),
                    fileName = name(sim, selected.dataDate, "")
                });
                return snapshots;
            }
            for (int period = 0; period < simulations.Length; period++)
            {
                var sim = simulations[period];
                var eventPtr = new TimelineEventPtr(partitioned.timeline, period, 0, sim.diff.before.dataDate);
                if (vm.ExportStartOfPeriod)
                    snapshots.Add(new ExportSnapshot
                    {
                        eventPtr = eventPtr,
                        simPtr = new Simulation.SimulationPtr(sim, FSharpValueOption<int>.ValueNone, 0),
                        fileName = name(sim, sim.diff.before.dataDate, " - Period Start")
                    });
                if (vm.ExportHalfStep)
                    snapshots.Add(new ExportSnapshot
                    {
                        eventPtr = eventPtr,
                        simPtr = new Simulation.SimulationPtr(sim, FSharpValueOption<int>.NewValueSome(sim.halfStepIdx), 0),
                        fileName = name(sim, sim.diff.after.dataDate, " - Half Step")
                    });
            }
            return snapshots;
        }

        /// How many of the workbooks the export would write stand in its folder already (DatasetContextUpdate warns
        /// before overwriting them); none when the folder cannot be read.
        public static FSharpValueOption<int> getNumberOfExportFilesToOverwrite(DelayCalculation.PartitionedDataset partitioned,
            TimelineEventPtr selected, ExportVM vm)
        {
            try
            {
                if (!Directory.Exists(vm.ExportDirectory))
                    return FSharpValueOption<int>.NewValueSome(0);
                int count = 0;
                foreach (var snapshot in exportSnapshots(partitioned, selected, vm))
                    if (File.Exists(Path.Combine(vm.ExportDirectory, snapshot.fileName)))
                        count++;
                return FSharpValueOption<int>.NewValueSome(count);
            }
            catch (Exception)
            {
                return FSharpValueOption<int>.ValueNone;
            }
        }

        /// Writes the export's workbooks: for each snapshot, its Gantt rows (the view's sort, grouping and filters) as a
        /// worksheet: WBS rows with their code and name, activity rows with their id, name, remaining early start and
        /// finish, and total float in hours. Reports the percentage done; stops when canceled.
        internal static FSharpValueOption<ExportError> export(System.Threading.CancellationToken token, IProgress<int> progress,
            DelayCalculation.PartitionedDataset partitioned, TimelineEventPtr selected, GanttViewState gvs, Annotations.ScheduleElementViews views)
        {
            ExportVM vm = gvs.exportVM;
            try
            {
                Directory.CreateDirectory(vm.ExportDirectory);
            }
            catch (Exception)
            {
                return FSharpValueOption<ExportError>.NewValueSome(ExportError.CouldNotCreateDirectory);
            }
            try
            {
                var unified = partitioned.unified;
                var network = unified.schedule.revisionData;
                DateTime baseDate = unified.schedule.projectStart;
                var cache = new DelayCalculation.ScheduleInputsOutputsCache(unified.schedule);
                var snapshots = exportSnapshots(partitioned, selected, vm);
                progress.Report(0);
                for (int i = 0; i < snapshots.Count; i++)
                {
                    if (token.IsCancellationRequested)
                        return FSharpValueOption<ExportError>.ValueNone;
                    var snapshot = snapshots[i];
                    var inputs = cache.createInputsAtSimPtr(partitioned.customized, snapshot.simPtr);
                    var outputs = cache.createUpdatedOutputs(partitioned.customized, snapshot.simPtr.simulation, inputs);
                    GanttRowData[] rows = computeRows(partitioned, snapshot.eventPtr, gvs.options);
                    using var package = new ExcelPackage();
                    ExcelWorksheet ws = package.Workbook.Worksheets.Add("Gantt");
                    string[] headers = { "Activity ID", "Activity Name", "Start", "Finish", "Total Float (h)" };
                    for (int c = 0; c < headers.Length; c++)
                        ws.Cells[1, c + 1].Value = headers[c];
                    ws.Row(1).Style.Font.Bold = true;
                    int r = 2;
                    foreach (GanttRowData row in rows)
                    {
                        if (row is GanttRowData.ActivityRow activityRow)
                        {
                            int actId = activityRow.Item1;
                            ws.Cells[r, 1].Value = network._activityCodes.rawArrayUnsafe[actId];
                            ws.Cells[r, 2].Value = network._strings.rawArrayUnsafe[inputs.activityNames.rawArrayUnsafe[actId]];
                            ws.Cells[r, 3].Value = baseDate.AddMinutes(outputs.forwardPass.actRemEarlyStarts.rawArrayUnsafe[actId]);
                            ws.Cells[r, 4].Value = baseDate.AddMinutes(outputs.forwardPass.actRemEarlyFinishes.rawArrayUnsafe[actId]);
                            ws.Cells[r, 5].Value = Math.Min(outputs.backwardPass.actStartTotalFloats.rawArrayUnsafe[actId],
                                outputs.backwardPass.actFinishTotalFloats.rawArrayUnsafe[actId]) / 60.0;
                        }
                        else if (row is GanttRowData.WbsRow wbsRow)
                        {
                            var node = views.wbsNodeViews.rawArrayUnsafe[wbsRow.Item];
                            ws.Cells[r, 1].Value = node.code;
                            ws.Cells[r, 2].Value = node.node.name;
                            ws.Row(r).Style.Font.Bold = true;
                        }
                        r++;
                    }
                    ws.Cells[2, 3, Math.Max(2, r - 1), 4].Style.Numberformat.Format = "dd-mmm-yy hh:mm";
                    double[] widths = { 16, 48, 18, 18, 16 };
                    for (int c = 0; c < widths.Length; c++)
                        ws.Column(c + 1).Width = widths[c];
                    package.SaveAs(new FileInfo(Path.Combine(vm.ExportDirectory, snapshot.fileName)));
                    progress.Report((i + 1) * 100 / snapshots.Count);
                }
                return FSharpValueOption<ExportError>.ValueNone;
            }
            catch (Exception exn)
            {
                Framework.Log.Error(exn, "Gantt export failed: {Message}", exn.Message);
                return FSharpValueOption<ExportError>.NewValueSome(ExportError.Unknown);
            }
        }
    }
}
