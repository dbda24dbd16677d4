// The Program module: what Da.Cs/Program.cs and Server/annotations.cs call: the resimulation in a session, the node
// corresponding to the selected one, the current instant, the Gantt row moves and the network view's controller.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FSharp.Control.Tasks;
using Microsoft.FSharp.Core;
using Da.Shared;

namespace Da
{
    public static partial class Program
    {
        /// The resimulation tasks of Da.Cs/Program.cs (nearCriticalMax, simulation parameters; the closures kx and li; twins:
        /// reanalyseWithNearCriticalMax/analyseDataset of Da.Cs/Program.Update.NearCritical.cs, SimulationStep of Da/Program.fs.cs): in a
        /// cancellation session, once the Gantt has stopped, runs the resimulation step with the session and the dataset's
        /// partition scheme.
        internal static async Task<Types.Cancellable<DelayCalculation.PartitionedDataset>> resimulateInSession(Model model,
            Annotations.DatasetModel<Gantt.GanttViewState> dataset, Task ganttStoppingTask,
            Func<Helpers.CancellationSession, Da.Shared.TimelinePartitionScheme, TaskBuilder.Step<Types.Cancellable<DelayCalculation.PartitionedDataset>>> resimulate)
        {
            // The using block spans both awaits. The session is disposed only once the
            // resimulation's task has completed or thrown, not when the method first yields.
            using (var cancellationSession = model.cancellationSessionManager.StartCancellationSession())
            {
                // Read before waiting on the Gantt, so the scheme comes from the dataset as it was
                // passed in.
                var partitionScheme = dataset.partitioned.timeline.partitionScheme;
                // The code after this await may run off the caller's synchronization context,
                // which includes the resimulation step.
                await ganttStoppingTask.ConfigureAwait(false);
                // The closure captures the session and the scheme. TaskBuilder.run starts the step
                // that resimulate builds from them.
                return await TaskBuilder.run(FuncConvert.FromFunc<Unit, TaskBuilder.Step<Types.Cancellable<DelayCalculation.PartitionedDataset>>>(
                    _ => resimulate(cancellationSession, partitionScheme)));
            }
        }
    }

    public static partial class Program
    {
        // findCorrespondingNode's predicates (Server/annotations.cs): the node of the next dataset's timeline that stands
        // for the selected node of the previous one.

        /// The period's instant node at the same instant (its start or its half-step).
        [Serializable]
        internal sealed class SameTimelineInstant : FSharpFunc<TimelineNode, bool>
        {
            public TimelineInstantProps props;

            internal SameTimelineInstant(TimelineInstantProps props) => this.props = props;

            /// <summary>
            /// An equal instant is not enough: the half-step flag must match too. Any other node
            /// type gives false.
            /// </summary>
            public override bool Invoke(TimelineNode node) =>
                node.nodeType is TimelineNodeType.TimelineInstant instant
                && instant.Item.instant == props.instant && instant.Item.isHalfStep == props.isHalfStep;
        }

        /// The progress interval over the same span.
        [Serializable]
        internal sealed class SamePartitionProgressInterval : FSharpFunc<TimelineNode, bool>
        {
            public SimulationEventPartition partition;

            internal SamePartitionProgressInterval(SimulationEventPartition partition) => this.partition = partition;

            /// <summary>
            /// Both the start and the finish of the simulation partition must match. Any other node
            /// type gives false.
            /// </summary>
            public override bool Invoke(TimelineNode node) =>
                node.nodeType is TimelineNodeType.ProgressInterval progress
                && progress.Item.simulationPartition.start == partition.start && progress.Item.simulationPartition.finish == partition.finish;
        }

        /// The engine event whose simulation event (the first of its partition) is the same scheduling-mode change.
        [Serializable]
        internal sealed class MatchesReassignEvent : FSharpFunc<TimelineNode, bool>
        {
            public Simulation.SimulationEventDetail detail;
            public UtilFs.Collections.TypedIndexArray<Simulation.SimulationEvent> nextEvents;

            internal MatchesReassignEvent(Simulation.SimulationEventDetail detail, UtilFs.Collections.TypedIndexArray<Simulation.SimulationEvent> nextEvents)
            {
                this.detail = detail;
                this.nextEvents = nextEvents;
            }

            /// <summary>
            /// firstIdx must index nextEvents' raw array, because an index outside it throws
            /// IndexOutOfRangeException. The comparison uses the detail's Equals.
            /// </summary>
            public override bool Invoke(TimelineNode node) =>
                node.nodeType is TimelineNodeType.EngineEvent engine
                && nextEvents.rawArrayUnsafe[engine.Item.simulationPartition.firstIdx].detail.Equals(detail);
        }

        /// The actual-dates event of the phase (findNodeAfterPeriod's predicate).
        [Serializable]
        internal sealed class ActualsEventInPhase : FSharpFunc<TimelineNodeType, bool>
        {
            public Simulation.IrregularActualsPhase phase;

            internal ActualsEventInPhase(Simulation.IrregularActualsPhase phase) => this.phase = phase;

            public override bool Invoke(TimelineNodeType nodeType) =>
                nodeType is TimelineNodeType.ImproperProgressActualsEvent actuals && actuals.Item.phase.Equals(phase);
        }

        /// The remaining-duration adjustments event (findNodeAfterPeriod's predicate).
        [Serializable]
        internal sealed class DurationAdjustmentsEventType : FSharpFunc<TimelineNodeType, bool>
        {
            /// <summary>
            /// One shared instance is enough, because the predicate holds no state.
            /// </summary>
            internal static readonly DurationAdjustmentsEventType Instance = new DurationAdjustmentsEventType();

            public override bool Invoke(TimelineNodeType nodeType) => nodeType.IsDurationAdjustmentsEvent;
        }

        /// The group of actual starts (or finishes, as the actual is) of the phase.
        [Serializable]
        internal sealed class ImproperProgressActualsGroupWithPhase : FSharpFunc<TimelineNode, bool>
        {
            public ImproperProgressActualProps actual;
            public Simulation.IrregularActualsPhase phase;

            internal ImproperProgressActualsGroupWithPhase(ImproperProgressActualProps actual, Simulation.IrregularActualsPhase phase)
            {
                this.actual = actual;
                this.phase = phase;
            }

            /// <summary>
            /// The phase and the start or finish kind must both match.
            /// </summary>
            public override bool Invoke(TimelineNode node) =>
                node.nodeType is TimelineNodeType.ImproperProgressActualsGroup group
                && group.Item.phase.Equals(phase) && group.Item.isStartKind == actual.isStart;
        }

        /// The actual date of the same activity (start or finish).
        [Serializable]
        internal sealed class SameImproperProgressActual : FSharpFunc<TimelineNode, bool>
        {
            public ImproperProgressActualProps actual;

            internal SameImproperProgressActual(ImproperProgressActualProps actual) => this.actual = actual;

            /// <summary>
            /// Compares only the activity id and the start or finish kind. The phase is not
            /// compared.
            /// </summary>
            public override bool Invoke(TimelineNode node) =>
                node.nodeType is TimelineNodeType.ImproperProgressActual other
                && other.Item.actId == actual.actId && other.Item.isStart == actual.isStart;
        }

        /// The remaining-duration adjustments event (the adjustments' parent).
        [Serializable]
        internal sealed class DurationAdjustmentGroupNode : FSharpFunc<TimelineNode, bool>
        {
            /// <summary>
            /// Stateless, so one shared instance is used.
            /// </summary>
            internal static readonly DurationAdjustmentGroupNode Instance = new DurationAdjustmentGroupNode();

            public override bool Invoke(TimelineNode node) => node.nodeType.IsDurationAdjustmentsEvent;
        }

        /// The adjustment of the same activity's remaining duration.
        [Serializable]
        internal sealed class SameDurationAdjustment : FSharpFunc<TimelineNode, bool>
        {
            public DurationAdjustmentProps adjustment;

            internal SameDurationAdjustment(DurationAdjustmentProps adjustment) => this.adjustment = adjustment;

            /// <summary>
            /// Compares only the activity id.
            /// </summary>
            public override bool Invoke(TimelineNode node) =>
                node.nodeType is TimelineNodeType.DurationAdjustment other && other.Item.actId == adjustment.actId;
        }

        // The timeline's current instant, as the instant commands of root Program.cs (setCurrentInstant,
        // moveCurrentInstant) read it.

        /// The selected node's instant as a date (the timeline's start when no node is selected).
        internal static DateTime selectedInstantAsDateTime<a>(Annotations.DatasetModel<a> d) =>
            d.unifiedSchedule.projectStart.AddMinutes(d.timelineState.selectedNode.IsSome
                ? d.timelineState.selectedNode.Value.dataDate
                : TimelineModule.getStartInstant(d.partitioned.timeline.periodRoots.rawArrayUnsafe[0]));

        /// The instants the current instant can take: from the first period's start to the last period's finish.
        internal static (int Start, int Finish) currentInstantBounds<a>(Annotations.DatasetModel<a> d)
        {
            // periodRoots must not be empty, because roots[0] and the last root are read. With a
            // single root, both bounds come from that one period.
            var roots = d.partitioned.timeline.periodRoots.rawArrayUnsafe;
            return (TimelineModule.getStartInstant(roots[0]), TimelineModule.getFinishInstant(roots[roots.Length - 1]));
        }
    }

    public static partial class Gantt
    {
        /// Selects the row below the selected one (the first row when none is), through the Gantt's controller: its
        /// SelectedRowChanged brings the selected activity's panes along (GanttSelectRow). The same view state when there is
        /// no row below.
        public static GanttViewState moveSelectedRowDown(DelayCalculation.ScheduleInputsOutputsCache cache,
            DelayCalculation.PartitionedDataset partitioned, Simulation.SimulationPtr simPtr, GanttViewState gvs,
            Da.Views.GanttController controller, Da.Views.GanttSlimController slimController) =>
            selectRowAt(gvs, controller, gvs.selectedRow.IsSome ? gvs.selectedRow.Value + 1 : 0);

        /// Selects the row above the selected one (the last row when none is); the same view state when there is none above.
        public static GanttViewState moveSelectedRowUp(DelayCalculation.ScheduleInputsOutputsCache cache,
            DelayCalculation.PartitionedDataset partitioned, Simulation.SimulationPtr simPtr, GanttViewState gvs,
            Da.Views.GanttController controller, Da.Views.GanttSlimController slimController) =>
            selectRowAt(gvs, controller, gvs.selectedRow.IsSome ? gvs.selectedRow.Value - 1 : gvs.rows.Length - 1);

        static GanttViewState selectRowAt(GanttViewState gvs, Da.Views.GanttController controller, int rowId)
        {
            // Out-of-range targets return gvs unchanged and leave the controller alone. For
            // example, moving up from row 0 gives -1, and moving down from the last row gives
            // rows.Length. With no rows, both moves return gvs.
            if (rowId < 0 || rowId >= gvs.rows.Length)
                return gvs;
            // The controller is told first, then a new state is built in which only selectedRow
            // differs from gvs.
            controller.SelectRow(rowId);
            return new GanttViewState(gvs.options, gvs.isLocked, gvs.showAnnotations, gvs.showExceptionLines, gvs.rows,
                FSharpValueOption<int>.NewValueSome(rowId), gvs.exportVM);
        }

        /// Shows another sub view of the selected activity's details pane. The view state holds no sub view (the pane
        /// keeps it); the slim Gantt beside the relationship tables is emptied: the relationship table of the sub view
        /// shown fills it again (RelationshipsTableManager.UpdateGanttSlimControlRows).
        public static GanttViewState changeSelectedActivitySubView(DelayCalculation.ScheduleInputsOutputsCache cache,
            DelayCalculation.PartitionedDataset partitioned, Simulation.SimulationPtr simPtr, GanttViewState gvs,
            Da.Views.GanttSlimController slimController, Da.Shared.SelectedActivityDetailsSubView subView)
        {
            slimController.ClearRows();
            return gvs;
        }
    }

    public static partial class DelayCalculation
    {
        public partial class ScheduleInputsOutputsCache
        {
            /// Forgets the cached inputs and outputs (the dataset is about to be resimulated: they would be stale); the
            /// unused instances stay pooled and the checked-out ones stay out.
            public void Clear()
            {
                // Each cache is cleared together with its recency record, so no recency entry
                // outlives the entry it tracks.
                inputsCache.Clear();
                inputsCacheRecency.Clear();
                outputsCache.Clear();
                outputsCacheRecency.Clear();
                wbsOutputsCache.Clear();
                wbsOutputsCacheRecency.Clear();
            }
        }
    }
}

namespace Da.Views
{
    /// What the program drives in the network view: the vertex to bring into view and the highlighted vertex (the found
    /// activity's), held like the Gantt's controller, without a WPF type.
    public class NetworkController
    {
        /// <summary>
        /// Raised after every setter call, even when the value does not change. It carries no
        /// arguments, so listeners read the properties.
        /// </summary>
        public event Action Changed;

        public FSharpValueOption<int> FocusedVertex { get; private set; }
        public FSharpValueOption<int> HighlightedVertex { get; private set; }

        public void FocusOnVertex(int vertexId)
        {
            // The highlight is left as it is.
            FocusedVertex = FSharpValueOption<int>.NewValueSome(vertexId);
            Changed?.Invoke();
        }

        /// Highlights a vertex (none removes the highlight); the view brings it into view when asked to.
        public void SetHighlightedVertex(FSharpValueOption<int> vertexId, bool bringIntoView)
        {
            HighlightedVertex = vertexId;
            // With ValueNone, or when bringIntoView is false, FocusedVertex keeps its previous
            // value.
            if (vertexId.IsSome && bringIntoView)
                FocusedVertex = vertexId;
            Changed?.Invoke();
        }
    }
}

namespace Da
{
    public static class NetworkViewStateExtensions
    {
        /// <summary>
        /// Entries live only as long as their render inputs object. Keys compare by reference, so
        /// equal but distinct render inputs each get their own controller.
        /// </summary>
        static readonly ConditionalWeakTable<Da.Shared.NetworkRenderInputs, Da.Views.NetworkController> controllers = new();

        extension(Annotations.NetworkViewState network)
        {
            /// The network view's controller: one per drawn network (its render inputs, which the state's copies share).
            public Da.Views.NetworkController view => controllers.GetValue(network.renderInputs, _ => new Da.Views.NetworkController());
        }
    }
}

namespace Da.Shared
{
    /// The parameter of the views' set-current-instant command: the instant, and whether it stays within the selected
    /// node's interval.
    [Serializable]
    public sealed class SetCurrentInstantParameter
    {
        public int instant { get; set; }
        public bool restrictedToCurrentInterval { get; set; }
    }

    /// The unit the move-current-instant command steps by.
    public enum MoveCurrentInstantUnit
    {
        /// <summary>
        /// No explicit values are given, so declaration order sets them: Day is 0, Hour 1, Minute
        /// 2. Reordering changes the stored numbers.
        /// </summary>
        Day,
        Hour,
        Minute
    }

    /// The parameter of the views' move-current-instant command: a step of one unit backward or forward, and whether the
    /// instant stays within the selected node's interval.
    [Serializable]
    public sealed class MoveCurrentInstantParameter
    {
        /// <summary>
        /// True steps one unit back and false steps one unit forward.
        /// </summary>
        public bool goBackward { get; set; }
        public MoveCurrentInstantUnit unit { get; set; }
        public bool restrictedToCurrentInterval { get; set; }
    }
}
