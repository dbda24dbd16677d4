/*
 * Translates between the timeline's three kinds of pointer (node, event and simulation) and works
 * out how far simulation events push or pull a target finish. It also builds node subtrees for
 * improper progress actuals and remaining duration adjustments, and picks a default sort direction
 * for revision keys. The two subtree builders share a mutable id counter (an FSharpRef<int>) with
 * their caller. Each builder increments the counter before every id it takes, so ids across the
 * tree are unique and follow creation order. Every lookup here indexes raw arrays directly by
 * period, event or activity id, so those ids must already be in range.
 */
namespace Da;

using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using Da.Shared;

public static partial class TimelineModule {

    /// <summary>
    /// For a period node, the result points at the first event node in that period for which
    /// isPartitionEvent accepts the pointer's dataDate. For any other node, the period and event
    /// index come from getPeriodId and getLastEventIdx on the node itself. The dataDate is carried
    /// into the result unchanged in both cases.
    /// </summary>
    public static TimelineEventPtr convertToEventPtr(TimelineNodePtr nodePtr) {
        var node = nodePtr.Node;
        // if node is period, return period's first event
        if (node.nodeType is TimelineNodeType.TimelinePeriod period) {
            var periodProps = period.Item;
            var timeline = nodePtr.timeline;
            var partitionIdx = nodePtr.dataDate;
            var periodNodes = timeline.timelineEventNodesByPeriod.rawArrayUnsafe[periodProps.periodId].all.rawArrayUnsafe;
            // Array.FindIndex returns -1 when no event matches, so the next line falls back to the
            // period's first event rather than building a pointer with a negative index.
            var eventIdx = Array.FindIndex(periodNodes, periodNode => isPartitionEvent(partitionIdx, periodNode));
            if (eventIdx < 0) eventIdx = 0;
            return new TimelineEventPtr(timeline, periodProps.periodId, eventIdx, nodePtr.dataDate);
        }
        return new TimelineEventPtr(nodePtr.timeline, getPeriodId(node), getLastEventIdx(node), nodePtr.dataDate);
    }

    /// <summary>
    /// Both the simulation and the event node list are indexed by evtPtr.period, so the simulations
    /// array must be aligned with timeline period ids. Instants pass through their own
    /// lastSimEvtIdx, which is already a value option and may be none. The five partition-backed
    /// node types all point at the first simulation event of their partition. Any other node type
    /// throws.
    /// </summary>
    public static Simulation.SimulationPtr convertToSimPtr(TypedIndexArray<Simulation.DiffSimulation> simulations, TimelineEventPtr evtPtr) {
        var simulation = simulations.rawArrayUnsafe[evtPtr.period];
        var periodNodes = evtPtr.timeline.timelineEventNodesByPeriod.rawArrayUnsafe[evtPtr.period].all;
        var nodeType = periodNodes.rawArrayUnsafe[evtPtr.eventIdx].nodeType;
        FSharpValueOption<int> revEventIdx;
        switch (nodeType) {
            case TimelineNodeType.TimelineInstant instant:
                revEventIdx = instant.Item.lastSimEvtIdx;
                break;
            case TimelineNodeType.ProgressInterval interval:
                revEventIdx = FSharpValueOption<int>.NewValueSome(interval.Item.simulationPartition.firstIdx);
                break;
            case TimelineNodeType.ScheduleRevisedEvent revised:
                revEventIdx = FSharpValueOption<int>.NewValueSome(revised.Item.simulationPartition.firstIdx);
                break;
            case TimelineNodeType.EngineEvent engine:
                revEventIdx = FSharpValueOption<int>.NewValueSome(engine.Item.simulationPartition.firstIdx);
                break;
            case TimelineNodeType.ImproperProgressActualsEvent actuals:
                revEventIdx = FSharpValueOption<int>.NewValueSome(actuals.Item.simulationPartition.firstIdx);
                break;
            case TimelineNodeType.DurationAdjustmentsEvent adjustments:
                revEventIdx = FSharpValueOption<int>.NewValueSome(adjustments.Item.simulationPartition.firstIdx);
                break;
            default:
                throw new Exception("impossible");
        }
        return new Simulation.SimulationPtr(simulation, revEventIdx, evtPtr.dataDate);
    }

    public static SyntheticEventKind[] revisionKindOrder {
        get { return h.TimelineStatics.SyntheticEventKinds; }
    }

    /// <summary>
    /// Walks the partition's events from firstIdx to lastIdx inclusive and splits their target
    /// finish changes into a gained total and a lost total. Jump, recovery and unrecognised tags
    /// contribute their whole targetFinishDelta. Interval events contribute the sign of their delta
    /// times the length of their overlap with the partition window. For example, with partition
    /// start 10 and finish 20, and an event spanning 15 to 30 with delta -3, the overlap runs 15 to
    /// 20, so change is -5 and negative grows by 5. If firstIdx is greater than lastIdx, all counts
    /// stay 0.
    /// </summary>
    internal static TargetFinishStats targetFinishStats(Simulation.DiffSimulation simulation,
                                                        int initialTargetFinish,
                                                        SimulationEventPartition partition) {
        int positive = 0;
        int negative = 0;
        for (int eventIdx = partition.firstIdx; eventIdx <= partition.lastIdx; eventIdx++) {
            var simEvent = simulation.events.rawArrayUnsafe[eventIdx];
            int change;
            switch (simEvent.detail.Tag) {
                case 0: // StartJumps
                case 1: // FinishJumps
                case 2: { // Recovery
                    change = simEvent.targetFinishDelta;
                    break;
                }
                case 3: { // Interval
                    var overlapStart = Math.Max(partition.start, simEvent.start);
                    var overlapEnd = Math.Min(partition.finish, simEvent.finish);
                    change = Math.Sign(simEvent.targetFinishDelta) * (overlapEnd - overlapStart);
                    break;
                }
                // These synthetic tags are only handled by compileTargetFinishStats, and only when
                // they are the first event of a partition. Meeting one inside this loop throws.
                case 4: // Revision
                case 5: // ForwardPassModeChangedTo
                case 7: // DurationAdjustments
                case 6: // IrregularActuals
                    throw new Exception("impossible");
                default: {
                    change = simEvent.targetFinishDelta;
                    break;
                }
            }
            // A zero change is added to positive, so it leaves both totals unchanged.
            if (change >= 0) {
                positive = positive + change;
            } else {
                negative = negative - change;
            }
        }
        // The third and fifth slots are always 0 on this path; only the Revision branch of
        // compileTargetFinishStats fills them. The last slot is the net change, positive minus
        // negative.
        return new TargetFinishStats(initialTargetFinish, positive, 0, negative, 0, positive - negative);
    }

    /// <summary>
    /// Dispatches on the tag of the partition's first event only. A Revision event takes its push
    /// and pull totals from the revision batch, and its net change is the event's own delta. Any
    /// other tag is summed event by event through targetFinishStats.
    /// </summary>
    internal static TargetFinishStats compileTargetFinishStats(Simulation.DiffSimulation simulation,
                                                               int initialTargetFinish,
                                                               SimulationEventPartition partition) {
        var firstEvent = simulation.events.rawArrayUnsafe[partition.firstIdx];
        var detail = firstEvent.detail;
        switch (detail.Tag) {
            case 4: { // Revision
                var batch = ((Simulation.SimulationEventDetail.Revision)detail).Item;
                return new TargetFinishStats(initialTargetFinish, 0, batch.targetFinishPush, 0, batch.targetFinishPull, firstEvent.targetFinishDelta);
            }
            // The single event's delta is split by sign. For example, a delta of -4 gives 0 in the
            // second slot, 4 in the fourth and -4 as the net; a delta of 6 gives 6, 0 and 6.
            case 5: // ForwardPassModeChangedTo
            case 7: // DurationAdjustments
            case 6: // IrregularActuals
                return new TargetFinishStats(
                    initialTargetFinish,
                    Math.Max(firstEvent.targetFinishDelta, 0),
                    0,
                    Math.Abs(Math.Min(firstEvent.targetFinishDelta, 0)),
                    0,
                    firstEvent.targetFinishDelta);
            default:
                return targetFinishStats(simulation, initialTargetFinish, partition);
        }
    }

    /// Represents single synthetic event
    internal static TimelineNode makeImproperProgressActualsEvent<TRevisionData, TPeriodAfter>(
        Types.UnifiedSchedule<TRevisionData> unifiedSchedule,
        IReadOnlyList<TimelineNode> emptyReadOnlyList,
        FSharpRef<int> timelineNodeId,
        int timelineEventIdx,
        int periodId,
        SimulationEventPartition partition,
        TargetFinishStats stats,
        TimelineNode parentNode,
        int siblingIdx,
        Types.ScheduleSnapshot periodBeforeSnapshot,
        TPeriodAfter periodAfterSnapshot,
        Simulation.IrregularActuals actuals) {
        // Builds a section node under parentNode at position siblingIdx. Under it go up to two
        // group nodes, starts then finishes, each holding one leaf per actual. A group is created
        // only when its array is non-empty. The section's count is starts plus finishes. Each
        // group takes two ids: one for the node and the next for its props. For example, with the
        // counter at 10, two starts and one finish, the section gets 11, the starts group node 12
        // and its props 13, and the starts get 14 and 15. The finishes group node then gets 16 and
        // its props 17, the finish gets 18, and the counter ends at 18.
        var childrenNodes = new List<TimelineNode>();
        // Any phase other than future actuals is labelled "Past".
        var repr = actuals.phase.IsFutureActuals ? "Future" : "Past";
        var description = new TextFragment[] {
            new TextFragment($"{repr} Actual Date Adjustments", TextFragmentEmphasis.Strong),
            new TextFragment($" ({actuals.actualStarts.Length + actuals.actualFinishes.Length})", TextFragmentEmphasis.Regular)
        };
        var improperProgressActualsProps = new ImproperProgressActualsProps(
            timelineEventIdx,
            periodId,
            actuals.phase,
            actuals.actualStarts.Length + actuals.actualFinishes.Length,
            new TimelineNodeDescription(description, null, description),
            partition,
            stats,
            toFullNetworkStats(stats));
        timelineNodeId.contents = timelineNodeId.contents + 1;
        // The node is created while its children list is still empty. Later Adds to childrenNodes
        // fill it in, and this order lets the group nodes name the section as their parent.
        var thisActualSection = new TimelineNode(
            timelineNodeId.contents,
            TimelineNodeType.NewImproperProgressActualsEvent(improperProgressActualsProps),
            FSharpValueOption<TimelineNode>.NewValueSome(parentNode),
            siblingIdx,
            childrenNodes);

        if (actuals.actualStarts.Length > 0) {
            var startsChildrenNodes = new List<TimelineNode>();
            var startsDescription = new TextFragment[] {
                new TextFragment("Actual Starts", TextFragmentEmphasis.Strong),
                new TextFragment($" ({actuals.actualStarts.Length})", TextFragmentEmphasis.Regular)
            };
            timelineNodeId.contents = timelineNodeId.contents + 1;
            var startsGroupId = timelineNodeId.contents;
            timelineNodeId.contents = timelineNodeId.contents + 1;
            var startsGroupProps = new ImproperProgressActualsGroupProps(
                timelineNodeId.contents,
                periodId,
                actuals.phase,
                true,
                actuals.actualStarts.Length,
                new TimelineNodeDescription(startsDescription, null, startsDescription));
            // The sibling index is the number of groups already added, so the starts group is
            // always 0.
            var startsGroupNode = new TimelineNode(
                startsGroupId,
                TimelineNodeType.NewImproperProgressActualsGroup(startsGroupProps),
                FSharpValueOption<TimelineNode>.NewValueSome(thisActualSection),
                childrenNodes.Count,
                startsChildrenNodes);
            foreach (var start in actuals.actualStarts) {
                var taskId = start.startEvent.actId;
                var taskCode = unifiedSchedule.revisionData._activityCodes.rawArrayUnsafe[taskId];
                // The activity code comes straight from the revision data by task id. The name is
                // found in two steps: the before-period snapshot maps the task id to a string
                // index, and that index is read from the shared string table.
                var taskName = unifiedSchedule.revisionData._strings.rawArrayUnsafe[periodBeforeSnapshot.activityName.rawArrayUnsafe[taskId]];
                var improperActual = new ImproperProgressActualProps(
                    true,
                    taskId,
                    start.startEvent.beforeActualStart,
                    start.startEvent.trueBeforeActualStart,
                    start.startEvent.afterActualStart,
                    taskCode,
                    taskName,
                    start.beforeFloat,
                    start.afterFloat,
                    start.hasImpact);
                timelineNodeId.contents = timelineNodeId.contents + 1;
                // Leaf nodes all share the caller's emptyReadOnlyList as their children. Their
                // sibling index is their position in the group.
                startsChildrenNodes.Add(new TimelineNode(
                    timelineNodeId.contents,
                    TimelineNodeType.NewImproperProgressActual(improperActual),
                    FSharpValueOption<TimelineNode>.NewValueSome(startsGroupNode),
                    startsChildrenNodes.Count,
                    emptyReadOnlyList));
            }
            childrenNodes.Add(startsGroupNode);
        }
        if (actuals.actualFinishes.Length > 0) {
            var finishesChildrenNodes = new List<TimelineNode>();
            var finishesDescription = new TextFragment[] {
                new TextFragment("Actual Finishes", TextFragmentEmphasis.Strong),
                new TextFragment($" ({actuals.actualFinishes.Length})", TextFragmentEmphasis.Regular)
            };
            timelineNodeId.contents = timelineNodeId.contents + 1;
            var finishesGroupId = timelineNodeId.contents;
            timelineNodeId.contents = timelineNodeId.contents + 1;
            var finishesGroupProps = new ImproperProgressActualsGroupProps(
                timelineNodeId.contents,
                periodId,
                actuals.phase,
                false,
                actuals.actualFinishes.Length,
                new TimelineNodeDescription(finishesDescription, null, finishesDescription));
            // The finishes group gets sibling index 1 when a starts group was added before it,
            // otherwise 0.
            var finishesGroupNode = new TimelineNode(
                finishesGroupId,
                TimelineNodeType.NewImproperProgressActualsGroup(finishesGroupProps),
                FSharpValueOption<TimelineNode>.NewValueSome(thisActualSection),
                childrenNodes.Count,
                finishesChildrenNodes);
            foreach (var finish in actuals.actualFinishes) {
                var taskId = finish.finishEvent.actId;
                var taskCode = unifiedSchedule.revisionData._activityCodes.rawArrayUnsafe[taskId];
                var taskName = unifiedSchedule.revisionData._strings.rawArrayUnsafe[periodBeforeSnapshot.activityName.rawArrayUnsafe[taskId]];
                var improperActual = new ImproperProgressActualProps(
                    false,
                    taskId,
                    finish.finishEvent.beforeActualFinish,
                    finish.finishEvent.trueBeforeActualFinish,
                    finish.finishEvent.afterActualFinish,
                    taskCode,
                    taskName,
                    finish.beforeFloat,
                    finish.afterFloat,
                    finish.hasImpact);
                timelineNodeId.contents = timelineNodeId.contents + 1;
                finishesChildrenNodes.Add(new TimelineNode(
                    timelineNodeId.contents,
                    TimelineNodeType.NewImproperProgressActual(improperActual),
                    FSharpValueOption<TimelineNode>.NewValueSome(finishesGroupNode),
                    finishesChildrenNodes.Count,
                    emptyReadOnlyList));
            }
            childrenNodes.Add(finishesGroupNode);
        }
        return thisActualSection;
    }

    /// Represents single synthetic event
    internal static TimelineNode makeDurationAdjustmentsEvent<TRevisionData, TPeriodAfter>(
        Types.UnifiedSchedule<TRevisionData> unifiedSchedule,
        IReadOnlyList<TimelineNode> emptyReadOnlyList,
        FSharpRef<int> timelineNodeId,
        int timelineEventIdx,
        int periodId,
        SimulationEventPartition partition,
        TargetFinishStats stats,
        TimelineNode parentNode,
        int siblingIdx,
        Types.ScheduleSnapshot periodBeforeSnapshot,
        TPeriodAfter periodAfterSnapshot,
        Simulation.DurationAdjustment[] adjustments) {
        // Builds one section node with one leaf per adjustment directly beneath it, with no
        // grouping. The section is created even when adjustments is empty. The node takes one id
        // and its props the next, then each leaf takes one more. For example, with the counter at
        // 5 and three adjustments, the node gets 6, the props 7 and the leaves 8, 9 and 10.
        var childrenNodes = new List<TimelineNode>();
        timelineNodeId.contents = timelineNodeId.contents + 1;
        var nodeId = timelineNodeId.contents;
        var description = new TextFragment[] {
            new TextFragment("Remaining Duration Adjustments", TextFragmentEmphasis.Strong),
            new TextFragment($" ({adjustments.Length})", TextFragmentEmphasis.Regular)
        };
        timelineNodeId.contents = timelineNodeId.contents + 1;
        var durationAdjustmentsProps = new DurationAdjustmentsProps(
            timelineEventIdx,
            timelineNodeId.contents,
            periodId,
            adjustments.Length,
            new TimelineNodeDescription(description, null, description),
            partition,
            stats,
            toFullNetworkStats(stats));
        // The node is created before its leaves, which refer back to it as their parent;
        // childrenNodes is filled afterwards through the same list reference.
        var thisActualSection = new TimelineNode(
            nodeId,
            TimelineNodeType.NewDurationAdjustmentsEvent(durationAdjustmentsProps),
            FSharpValueOption<TimelineNode>.NewValueSome(parentNode),
            siblingIdx,
            childrenNodes);
        for (int adjIdx = 0; adjIdx < adjustments.Length; adjIdx++) {
            var adjustment = adjustments[adjIdx];
            var taskId = adjustment.actId;
            var taskCode = unifiedSchedule.revisionData._activityCodes.rawArrayUnsafe[taskId];
            var taskName = unifiedSchedule.revisionData._strings.rawArrayUnsafe[periodBeforeSnapshot.activityName.rawArrayUnsafe[taskId]];
            var adjustmentProps = new DurationAdjustmentProps(
                taskId,
                adjustment.beforeRemainingDuration,
                adjustment.afterRemainingDuration,
                taskCode,
                taskName,
                adjustment.beforeFloat,
                adjustment.afterFloat,
                adjustment.hasImpact);
            timelineNodeId.contents = timelineNodeId.contents + 1;
            // A leaf's sibling index equals its position in adjustments, because the list grows by
            // one per loop pass.
            childrenNodes.Add(new TimelineNode(
                timelineNodeId.contents,
                TimelineNodeType.NewDurationAdjustment(adjustmentProps),
                FSharpValueOption<TimelineNode>.NewValueSome(thisActualSection),
                childrenNodes.Count,
                emptyReadOnlyList));
        }
        return thisActualSection;
    }

    /// <summary>
    /// Counts of added and removed activities and relationships, Delta, DeltaAbsValue and
    /// NumActivitiesOnCalendarAfter sort descending by default. Every other key sorts ascending.
    /// </summary>
    public static RevisionKeyDirection getDefaultKeyDirection(RevisionKey key) {
        switch (key.Tag) {
            case RevisionKey.Tags.NumAddedActivities:
            case RevisionKey.Tags.NumRemovedActivities:
            case RevisionKey.Tags.NumAddedRelationships:
            case RevisionKey.Tags.NumRemovedRelationships:
            case RevisionKey.Tags.Delta:
            case RevisionKey.Tags.DeltaAbsValue:
            case RevisionKey.Tags.NumActivitiesOnCalendarAfter:
                return RevisionKeyDirection.Descending;
            default:
                return RevisionKeyDirection.Ascending;
        }
    }
}
