/*
 * Wraps small pieces of logic as F# function objects so they can be passed straight into F# code
 * that expects function values. Each class derives from FSharpFunc and keeps its inputs in public
 * fields set by its constructor; the ones with no inputs expose a single shared Instance. There
 * are four kinds: colour lookups that map an activity index to a display colour, key selectors
 * over geometry and snapshots, timeline helpers that match nodes or build node pointers into the
 * next partitioned dataset, and node-type predicates. A few plain callbacks focus the main window
 * or push calculation progress into the view model.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using UtilFs.Collections;

namespace Da;

public static partial class Program
{
    internal sealed partial class ConstraintColorLookup : FSharpFunc<int, Da.Shared.Color>
    {
        /// <summary>
        /// Checks the constraint cases in a fixed order and returns the colour of the first match,
        /// so the order of these tests decides the colour whenever more than one test could hold.
        /// Anything that is none of the listed kinds falls through to the asap colour.
        /// </summary>
        public override Da.Shared.Color Invoke(int actId)
        {
            // actId is used directly as an index into the raw array, with no range check in this
            // method.
            var constraint = activityConstraints.rawArrayUnsafe[actId];
            if (constraint.IsStartOn)
                return Annotations.ActivityConstraintColors.startOn;
            if (constraint.IsFinishOn)
                return Annotations.ActivityConstraintColors.finishOn;
            if (constraint.IsMandatoryStart)
                return Annotations.ActivityConstraintColors.mandatoryStartOn;
            if (constraint.IsMandatoryFinish)
                return Annotations.ActivityConstraintColors.mandatoryFinishOn;
            // Early-date constraints share one colour rule with the early half of a late-date
            // constraint, so both go through earlyDateColor.
            if (constraint is Drarotro.ActivityConstraint.EarlyDate earlyDate)
                return earlyDateColor(earlyDate.Item.Item1);
            if (constraint is Drarotro.ActivityConstraint.LateDate lateDate)
            {
                // The late-date payload is a pair: Item1 is the late constraint and Item2 is an
                // optional early constraint on the same activity.
                var lateConstraint = lateDate.Item.Item1;
                var earlyConstraint = lateDate.Item.Item2;
                // an additional early constraint takes precedence over the late one
                if (earlyConstraint.IsSome)
                    return earlyDateColor(earlyConstraint.Item);
                // Only FinishOnOrBefore gets the finish colour; every other late-date kind gets
                // the startOnOrBefore colour.
                return lateConstraint is Drarotro.LateDateConstraint.FinishOnOrBefore
                    ? Annotations.ActivityConstraintColors.finishOnOrBefore
                    : Annotations.ActivityConstraintColors.startOnOrBefore;
            }
            if (constraint.IsAsLateAsPossible)
                return Annotations.ActivityConstraintColors.alap;
            return Annotations.ActivityConstraintColors.asap;
        }

        /// <summary>
        /// Splits early-date constraints in two: FinishOnOrAfter maps to the finish colour and
        /// every other early kind maps to startOnOrAfter.
        /// </summary>
        private static Da.Shared.Color earlyDateColor(Drarotro.EarlyDateConstraint earlyConstraint) =>
            earlyConstraint is Drarotro.EarlyDateConstraint.FinishOnOrAfter
                ? Annotations.ActivityConstraintColors.finishOnOrAfter
                : Annotations.ActivityConstraintColors.startOnOrAfter;
    }

    /// <summary>
    /// Colours an activity by its start time in minutes from baseDate, using timeColorer to turn
    /// the resulting date into a colour.
    /// </summary>
    internal sealed class ActivityStartColoring : FSharpFunc<int, Da.Shared.Color>
    {
        public DateTime baseDate;
        public Annotations.TimeColorer timeColorer;
        /// <summary>
        /// Per-activity start offsets in minutes, indexed like activities; read only when the
        /// activity has no actualStartR.
        /// </summary>
        public TypedIndexArray<int> actRemStarts;
        public TypedIndexArray<Drarotro.Scheduling.ActivityInputs> activities;

        internal ActivityStartColoring(DateTime baseDate, Annotations.TimeColorer timeColorer, TypedIndexArray<int> actRemStarts, TypedIndexArray<Drarotro.Scheduling.ActivityInputs> activities)
        {
            this.baseDate = baseDate;
            this.timeColorer = timeColorer;
            this.actRemStarts = actRemStarts;
            this.activities = activities;
        }

        public override Da.Shared.Color Invoke(int actId)
        {
            var activity = activities.rawArrayUnsafe[actId];
            // An actualStartR of int.MaxValue selects the value from actRemStarts instead. For
            // example, actualStartR = int.MaxValue and actRemStarts[actId] = 90 gives start = 90.
            var start = activity.actualStartR < int.MaxValue ? activity.actualStartR : actRemStarts.rawArrayUnsafe[actId];
            // A negative offset returns gray before any date is built, so timeColorer never sees a
            // date before baseDate.
            if (start < 0)
                return Helpers.Colors.gray;
            // Minutes are added to baseDate: with start = 90 and baseDate at midnight, the colour
            // is taken for 01:30 on that day.
            return timeColorer.GetColor(baseDate.AddMinutes(start));
        }
    }

    /// <summary>
    /// Mirrors ActivityStartColoring but reads actualFinishR and actRemFinishes, with the same
    /// int.MaxValue fallback and the same gray for negative values.
    /// </summary>
    internal sealed class ActivityFinishColoring : FSharpFunc<int, Da.Shared.Color>
    {
        public DateTime baseDate;
        public Annotations.TimeColorer timeColorer;
        public TypedIndexArray<int> actRemFinishes;
        public TypedIndexArray<Drarotro.Scheduling.ActivityInputs> activities;

        internal ActivityFinishColoring(DateTime baseDate, Annotations.TimeColorer timeColorer, TypedIndexArray<int> actRemFinishes, TypedIndexArray<Drarotro.Scheduling.ActivityInputs> activities)
        {
            this.baseDate = baseDate;
            this.timeColorer = timeColorer;
            this.actRemFinishes = actRemFinishes;
            this.activities = activities;
        }

        public override Da.Shared.Color Invoke(int actId)
        {
            var activity = activities.rawArrayUnsafe[actId];
            // int.MaxValue in actualFinishR means the finish is taken from actRemFinishes at the
            // same index.
            var finish = activity.actualFinishR < int.MaxValue ? activity.actualFinishR : actRemFinishes.rawArrayUnsafe[actId];
            if (finish < 0)
                return Helpers.Colors.gray;
            return timeColorer.GetColor(baseDate.AddMinutes(finish));
        }
    }

    /// <summary>
    /// Selects the box field of an activity geometry, for use wherever F# code needs a key function
    /// over geometries.
    /// </summary>
    internal sealed class ActivityGeometryId : FSharpFunc<Trees.ActivityGeometry, int>
    {
        internal static readonly ActivityGeometryId Instance = new ActivityGeometryId();

        public override int Invoke(Trees.ActivityGeometry geom) => geom.box;
    }

    /// <summary>
    /// Returns the same box field as ActivityGeometryId.
    /// </summary>
    internal sealed class ActivityGeometryIdSelector : FSharpFunc<Trees.ActivityGeometry, int>
    {
        internal static readonly ActivityGeometryIdSelector Instance = new ActivityGeometryIdSelector();

        public override int Invoke(Trees.ActivityGeometry geom) => geom.box;
    }

    /// <summary>
    /// Captures the vertex data, edge styles, edge visibility flags and the two geometry lookups so
    /// each structure-change batch can be applied with one function call. The fields hold the
    /// arrays and dictionaries passed in, not copies of them.
    /// </summary>
    internal sealed class StructureChangeApplier : FSharpFunc<ScheduleStructure.StructureChangeBatch, Unit>
    {
        public Da.Shared.VertexData[] vertices;
        public Da.Shared.EdgeStyle[] edgeStyles;
        public bool[] edgeVisibility;
        public Dictionary<int, Trees.ActivityGeometry> actGeoLookup;
        public Dictionary<int, Trees.RelationshipGeometry> relGeoLookup;

        internal StructureChangeApplier(Da.Shared.VertexData[] vertices, Da.Shared.EdgeStyle[] edgeStyles, bool[] edgeVisibility, Dictionary<int, Trees.ActivityGeometry> actGeoLookup, Dictionary<int, Trees.RelationshipGeometry> relGeoLookup)
        {
            this.vertices = vertices;
            this.edgeStyles = edgeStyles;
            this.edgeVisibility = edgeVisibility;
            this.actGeoLookup = actGeoLookup;
            this.relGeoLookup = relGeoLookup;
        }

        /// <summary>
        /// Forwards the captured state together with the incoming batch to
        /// applyStructureChangeStyles and has no result of its own.
        /// </summary>
        public override Unit Invoke(ScheduleStructure.StructureChangeBatch batch)
        {
            applyStructureChangeStyles(vertices, edgeStyles, edgeVisibility, actGeoLookup, relGeoLookup, batch);
            // F# unit is represented as null on the C# side, so null is the unit return value
            // here.
            return null;
        }
    }

    /// <summary>
    /// Builds a pointer to a node in the next dataset's timeline, pinned to the dataDate fixed at
    /// construction.
    /// </summary>
    internal sealed class NodePtrAtDataDate : FSharpFunc<TimelineNode, TimelineNodePtr>
    {
        public DelayCalculation.PartitionedDataset nextPartitionedDataset;
        public int dataDate;

        internal NodePtrAtDataDate(DelayCalculation.PartitionedDataset nextPartitionedDataset, int dataDate)
        {
            this.nextPartitionedDataset = nextPartitionedDataset;
            this.dataDate = dataDate;
        }

        /// <summary>
        /// The pointer takes the timeline from nextPartitionedDataset, the id of the given node,
        /// and the stored dataDate; nothing else from the node is used.
        /// </summary>
        public override TimelineNodePtr Invoke(TimelineNode newNode) =>
            new TimelineNodePtr(nextPartitionedDataset._timeline, newNode.id, dataDate);
    }

    /// <summary>
    /// Binds a revision kind so that looking up the revision group node of that kind becomes a
    /// one-argument function over a root node.
    /// </summary>
    internal sealed class RevisionGroupNodeOfKind : FSharpFunc<TimelineNode, FSharpValueOption<TimelineNode>>
    {
        public SyntheticEventKind revisionKind;

        internal RevisionGroupNodeOfKind(SyntheticEventKind revisionKind)
        {
            this.revisionKind = revisionKind;
        }

        /// <summary>
        /// The result is a value option, so a root without a group of this kind gives ValueNone
        /// rather than an exception.
        /// </summary>
        public override FSharpValueOption<TimelineNode> Invoke(TimelineNode revisionRootNode) =>
            TimelineModule.getScheduleRevisionGroupNodeOfKind(revisionKind, revisionRootNode);
    }

    /// <summary>
    /// Lifts a predicate on node types into a predicate on nodes by applying it to node.nodeType.
    /// </summary>
    internal sealed class NodeTypeMatches : FSharpFunc<TimelineNode, bool>
    {
        public FSharpFunc<TimelineNodeType, bool> pred;

        internal NodeTypeMatches(FSharpFunc<TimelineNodeType, bool> pred)
        {
            this.pred = pred;
        }

        public override bool Invoke(TimelineNode node) => pred.Invoke(node.nodeType);
    }

    /// <summary>
    /// Matches timeline-instant nodes whose instant equals props.instant; nodes of any other type
    /// give false.
    /// </summary>
    internal sealed class MatchingTimelineInstant : FSharpFunc<TimelineNode, bool>
    {
        public TimelineInstantProps props;

        internal MatchingTimelineInstant(TimelineInstantProps props)
        {
            this.props = props;
        }

        public override bool Invoke(TimelineNode node) =>
            node.nodeType is TimelineNodeType.TimelineInstant instant && props.instant == instant.Item.instant;
    }

    /// <summary>
    /// Matches nodes whose start and finish instants both equal those of prevPartition. Both bounds
    /// must match, so a node that shares only its start is rejected.
    /// </summary>
    internal sealed class MatchingPartitionNode : FSharpFunc<TimelineNode, bool>
    {
        public SimulationEventPartition prevPartition;

        internal MatchingPartitionNode(SimulationEventPartition prevPartition)
        {
            this.prevPartition = prevPartition;
        }

        public override bool Invoke(TimelineNode node) =>
            prevPartition.start == TimelineModule.getStartInstant(node)
            && prevPartition.finish == TimelineModule.getFinishInstant(node);
    }

    /// <summary>
    /// Finds the engine-event node whose first simulation event has the same detail as the captured
    /// one.
    /// </summary>
    internal sealed class MatchingEngineEventNode : FSharpFunc<TimelineNode, bool>
    {
        public Simulation.SimulationEventDetail detail;
        public TypedIndexArray<Simulation.SimulationEvent> nextSimEvts;

        internal MatchingEngineEventNode(Simulation.SimulationEventDetail detail, TypedIndexArray<Simulation.SimulationEvent> nextSimEvts)
        {
            this.detail = detail;
            this.nextSimEvts = nextSimEvts;
        }

        public override bool Invoke(TimelineNode node)
        {
            // Only engine-event nodes can be compared, because only they carry a simulation
            // partition to index into nextSimEvts.
            if (node.nodeType is TimelineNodeType.EngineEvent engineEvent)
            {
                // Only the first event of the node's partition is compared, so it stands for the
                // whole partition.
                var simEvtIndex = engineEvent.Item.simulationPartition.firstIdx;
                // Uses F# generic equality, which compares union and record values by structure
                // rather than by reference.
                return nextSimEvts.rawArrayUnsafe[simEvtIndex].detail.Equals(detail, LanguagePrimitives.GenericEqualityComparer);
            }
            // Callers must pass engine-event nodes only; any other node type throws here instead
            // of returning false.
            throw new Exception("impossible");
        }
    }

    /// <summary>
    /// Predicate that keeps every node type except timeline periods, and keeps timeline instants
    /// only under a further condition.
    /// </summary>
    internal sealed class NonRootNodeFilter : FSharpFunc<TimelineNodeType, bool>
    {
        internal static readonly NonRootNodeFilter Instance = new NonRootNodeFilter();

        public override bool Invoke(TimelineNodeType nodeType)
        {
            if (nodeType.IsTimelinePeriod)
                return false;
            // An instant passes only when the union tag of its lastSimEvtIdx is not 0.
            if (nodeType is TimelineNodeType.TimelineInstant instant)
                return instant.Item.lastSimEvtIdx.Tag != 0;
            return true;
        }
    }

    /// <summary>
    /// Accepts engine events and duration-adjustment events outright, and accepts improper-progress
    /// actuals events only when the union tag of their phase is 1.
    /// </summary>
    internal sealed class ActualsEventFilter : FSharpFunc<TimelineNodeType, bool>
    {
        internal static readonly ActualsEventFilter Instance = new ActualsEventFilter();

        public override bool Invoke(TimelineNodeType nodeType)
        {
            if (nodeType.IsEngineEvent || nodeType.IsDurationAdjustmentsEvent)
                return true;
            if (nodeType is TimelineNodeType.ImproperProgressActualsEvent actualsEvent)
                return actualsEvent.Item.phase.Tag == 1;
            return false;
        }
    }

    /// <summary>
    /// Accepts exactly the engine-event and duration-adjustment-event node types.
    /// </summary>
    internal sealed class GroupNodeFilter : FSharpFunc<TimelineNodeType, bool>
    {
        internal static readonly GroupNodeFilter Instance = new GroupNodeFilter();

        public override bool Invoke(TimelineNodeType nodeType) =>
            nodeType.IsEngineEvent || nodeType.IsDurationAdjustmentsEvent;
    }

    /// <summary>
    /// Selects node types for the initial phase, restricted to start-kind actuals groups.
    /// </summary>
    internal sealed class InitialPhaseFlaggedFilter : FSharpFunc<TimelineNodeType, bool>
    {
        internal static readonly InitialPhaseFlaggedFilter Instance = new InitialPhaseFlaggedFilter();

        public override bool Invoke(TimelineNodeType nodeType)
        {
            switch (nodeType)
            {
                // Instants count only when they are half-step instants.
                case TimelineNodeType.TimelineInstant instant:
                    return instant.Item.isHalfStep;
                // An actuals group needs both a past-actuals phase and the start kind; a
                // past-actuals group that is not start kind is rejected.
                case TimelineNodeType.ImproperProgressActualsGroup group:
                    return group.Item.phase.IsPastActuals && group.Item.isStartKind;
                // All remaining types pass only if they are schedule revisions or engine events.
                default:
                    return nodeType.IsScheduleRevision || nodeType.IsEngineEvent || nodeType.IsEngineEvent;
            }
        }
    }

    /// <summary>
    /// Same as InitialPhaseFlaggedFilter except that actuals groups must not be start kind, so the
    /// two filters split past-actuals groups between them.
    /// </summary>
    internal sealed class InitialPhaseUnflaggedFilter : FSharpFunc<TimelineNodeType, bool>
    {
        internal static readonly InitialPhaseUnflaggedFilter Instance = new InitialPhaseUnflaggedFilter();

        public override bool Invoke(TimelineNodeType nodeType)
        {
            switch (nodeType)
            {
                case TimelineNodeType.TimelineInstant instant:
                    return instant.Item.isHalfStep;
                case TimelineNodeType.ImproperProgressActualsGroup group:
                    return group.Item.phase.IsPastActuals && !group.Item.isStartKind;
                default:
                    return nodeType.IsScheduleRevision || nodeType.IsEngineEvent || nodeType.IsEngineEvent;
            }
        }
    }

    /// <summary>
    /// Accepts engine events, duration-adjustment events, and actuals groups in the future-actuals
    /// phase of either kind.
    /// </summary>
    internal sealed class FinalPhaseFilter : FSharpFunc<TimelineNodeType, bool>
    {
        internal static readonly FinalPhaseFilter Instance = new FinalPhaseFilter();

        public override bool Invoke(TimelineNodeType nodeType)
        {
            if (nodeType.IsEngineEvent || nodeType.IsDurationAdjustmentsEvent)
                return true;
            if (nodeType is TimelineNodeType.ImproperProgressActualsGroup group)
                return group.Item.phase.IsFutureActuals;
            return false;
        }
    }

    /// <summary>
    /// Like FinalPhaseFilter, but future-actuals groups that are start kind are rejected.
    /// </summary>
    internal sealed class FinalPhaseUnflaggedFilter : FSharpFunc<TimelineNodeType, bool>
    {
        internal static readonly FinalPhaseUnflaggedFilter Instance = new FinalPhaseUnflaggedFilter();

        public override bool Invoke(TimelineNodeType nodeType)
        {
            if (nodeType.IsEngineEvent || nodeType.IsDurationAdjustmentsEvent)
                return true;
            if (nodeType is TimelineNodeType.ImproperProgressActualsGroup group)
                return group.Item.phase.IsFutureActuals && !group.Item.isStartKind;
            return false;
        }
    }

    /// <summary>
    /// Matches actuals-group nodes whose phase equals the captured phase and whose start kind
    /// equals props.isStart; both conditions must hold.
    /// </summary>
    internal sealed class MatchingActualsGroupNode : FSharpFunc<TimelineNode, bool>
    {
        public ImproperProgressActualProps props;
        public Simulation.IrregularActualsPhase phase;

        internal MatchingActualsGroupNode(ImproperProgressActualProps props, Simulation.IrregularActualsPhase phase)
        {
            this.props = props;
            this.phase = phase;
        }

        public override bool Invoke(TimelineNode node) =>
            node.nodeType is TimelineNodeType.ImproperProgressActualsGroup group
            && group.Item.phase.Equals(phase, LanguagePrimitives.GenericEqualityComparer)
            && group.Item.isStartKind == props.isStart;
    }

    /// <summary>
    /// Matches improper-progress actual nodes by activity code. The static string.Equals does an
    /// ordinal comparison and accepts null on either side.
    /// </summary>
    internal sealed class MatchingImproperActualNode : FSharpFunc<TimelineNode, bool>
    {
        public ImproperProgressActualProps props;

        internal MatchingImproperActualNode(ImproperProgressActualProps props)
        {
            this.props = props;
        }

        public override bool Invoke(TimelineNode node) =>
            node.nodeType is TimelineNodeType.ImproperProgressActual actual && string.Equals(props.actCode, actual.Item.actCode);
    }

    /// <summary>
    /// Accepts half-step instants, every past-actuals group regardless of kind, schedule revisions
    /// and engine events; it does not split groups by start kind as the flagged and unflagged
    /// variants do.
    /// </summary>
    internal sealed class InitialPhaseFilter : FSharpFunc<TimelineNodeType, bool>
    {
        internal static readonly InitialPhaseFilter Instance = new InitialPhaseFilter();

        public override bool Invoke(TimelineNodeType nodeType)
        {
            switch (nodeType)
            {
                case TimelineNodeType.TimelineInstant instant:
                    return instant.Item.isHalfStep;
                case TimelineNodeType.ImproperProgressActualsGroup group:
                    return group.Item.phase.IsPastActuals;
                default:
                    return nodeType.IsScheduleRevision || nodeType.IsEngineEvent || nodeType.IsEngineEvent;
            }
        }
    }

    /// <summary>
    /// Same test as ActualsEventFilter: engine and duration-adjustment events, plus actuals events
    /// whose phase tag is 1.
    /// </summary>
    internal sealed class ActualsEventGroupFilter : FSharpFunc<TimelineNodeType, bool>
    {
        internal static readonly ActualsEventGroupFilter Instance = new ActualsEventGroupFilter();

        public override bool Invoke(TimelineNodeType nodeType)
        {
            if (nodeType.IsEngineEvent || nodeType.IsDurationAdjustmentsEvent)
                return true;
            if (nodeType is TimelineNodeType.ImproperProgressActualsEvent actualsEvent)
                return actualsEvent.Item.phase.Tag == 1;
            return false;
        }
    }

    /// <summary>
    /// Node-level predicate that is true only for duration-adjustment-event nodes.
    /// </summary>
    internal sealed class DurationAdjustmentsGroupNode : FSharpFunc<TimelineNode, bool>
    {
        internal static readonly DurationAdjustmentsGroupNode Instance = new DurationAdjustmentsGroupNode();

        public override bool Invoke(TimelineNode node) => node.nodeType.IsDurationAdjustmentsEvent;
    }

    /// <summary>
    /// Matches duration-adjustment nodes by activity code, compared with the static string.Equals.
    /// </summary>
    internal sealed class MatchingDurationAdjustmentNode : FSharpFunc<TimelineNode, bool>
    {
        public DurationAdjustmentProps props;

        internal MatchingDurationAdjustmentNode(DurationAdjustmentProps props)
        {
            this.props = props;
        }

        public override bool Invoke(TimelineNode node) =>
            node.nodeType is TimelineNodeType.DurationAdjustment adjustment && string.Equals(props.actCode, adjustment.Item.actCode);
    }

    /// <summary>
    /// Accepts the same two node types as GroupNodeFilter.
    /// </summary>
    internal sealed class AdjustmentGroupFilter : FSharpFunc<TimelineNodeType, bool>
    {
        internal static readonly AdjustmentGroupFilter Instance = new AdjustmentGroupFilter();

        public override bool Invoke(TimelineNodeType nodeType) =>
            nodeType.IsEngineEvent || nodeType.IsDurationAdjustmentsEvent;
    }

    /// <summary>
    /// Like NodePtrAtDataDate, but the date comes from a previously selected pointer, so the new
    /// pointer keeps that pointer's data date while pointing into the next dataset's timeline.
    /// </summary>
    internal sealed class NodePtrAtPreviousDate : FSharpFunc<TimelineNode, TimelineNodePtr>
    {
        public DelayCalculation.PartitionedDataset nextPartitionedDataset;
        public TimelineNodePtr prevSelectedNodePtr;

        internal NodePtrAtPreviousDate(DelayCalculation.PartitionedDataset nextPartitionedDataset, TimelineNodePtr prevSelectedNodePtr)
        {
            this.nextPartitionedDataset = nextPartitionedDataset;
            this.prevSelectedNodePtr = prevSelectedNodePtr;
        }

        /// <summary>
        /// The timeline and node id come from the next dataset and the new node; only dataDate is
        /// taken from prevSelectedNodePtr.
        /// </summary>
        public override TimelineNodePtr Invoke(TimelineNode newNode) =>
            new TimelineNodePtr(nextPartitionedDataset._timeline, newNode.id, prevSelectedNodePtr.dataDate);
    }

    /// <summary>
    /// Callback that moves keyboard focus back to the main window held by the application context.
    /// </summary>
    internal sealed class MainViewFocuser
    {
        public Types.ApplicationContext appCtx;

        public MainViewFocuser(Types.ApplicationContext appCtx)
        {
            this.appCtx = appCtx;
        }

        internal void Invoke()
        {
            // The window is used through its UIElement type to call Focus; the bool that Focus
            // returns is ignored.
            System.Windows.UIElement mainView = appCtx.mainWindow;
            mainView.Focus();
        }
    }

    /// <summary>
    /// Callback that pushes each calculation progress report into the model's
    /// calculationProgressVM.
    /// </summary>
    internal sealed class ProgressUpdater
    {
        public Model model;

        public ProgressUpdater(Model model)
        {
            this.model = model;
        }

        internal void Invoke(DelayCalculation.CalculationProgress progress)
        {
            model.calculationProgressVM.UpdateProperties(progress);
        }
    }

    /// <summary>
    /// Key selector that maps a snapshot to load to its SnapshotId.
    /// </summary>
    internal sealed class SnapshotIndex : FSharpFunc<DelayCalculation.SnapshotToLoad, int>
    {
        internal static readonly SnapshotIndex Instance = new SnapshotIndex();

        public override int Invoke(DelayCalculation.SnapshotToLoad snap) => snap.SnapshotId;
    }

    /// <summary>
    /// Wraps the activity progress mode deserializer as a function value; an unparsable string
    /// gives the ValueNone that the wrapped call returns.
    /// </summary>
    internal sealed class ActivityProgressModeDeserializer : FSharpFunc<string, FSharpValueOption<Simulation.ActivityProgressMode>>
    {
        internal static readonly ActivityProgressModeDeserializer Instance = new ActivityProgressModeDeserializer();

        public override FSharpValueOption<Simulation.ActivityProgressMode> Invoke(string str) =>
            Serialization.ActivityProgressMode.deserialize(str);
    }

    /// <summary>
    /// Wraps Serialization.Bool.deserialize as a function value, returning its value option
    /// unchanged.
    /// </summary>
    internal sealed class BoolDeserializer : FSharpFunc<string, FSharpValueOption<bool>>
    {
        internal static readonly BoolDeserializer Instance = new BoolDeserializer();

        public override FSharpValueOption<bool> Invoke(string str) => Serialization.Bool.deserialize(str);
    }
}
