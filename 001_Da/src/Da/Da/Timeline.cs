namespace Da;

using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using Da.Shared;

public static partial class TimelineModule {

    public static TimelineEventPtr convertToEventPtr(TimelineNodePtr nodePtr) {
        var node = nodePtr.Node;
        // if node is period, return period's first event
        if (node.Type is TimelineNodeType.TimelinePeriod period) {
            var periodProps = period.Item;
            var timeline = nodePtr.Timeline;
            var partitionIdx = nodePtr.PartitionIdx;
            var periodNodes = timeline.timelineEventNodesByPeriod.rawArrayUnsafe[periodProps.PeriodId].TimelineNodes.rawArrayUnsafe;
            var eventIdx = Array.FindIndex(periodNodes, periodNode => isPartitionEvent(partitionIdx, periodNode));
            if (eventIdx < 0) eventIdx = 0;
            return new TimelineEventPtr(timeline, periodProps.PeriodId, eventIdx, nodePtr.PartitionIdx);
        }
        return new TimelineEventPtr(nodePtr.Timeline, getPeriodId(node), getLastEventIdx(node), nodePtr.PartitionIdx);
    }

    public static Simulation.SimulationPtr convertToSimPtr(TypedIndexArray<Simulation.DiffSimulation> simulations, TimelineEventPtr evtPtr) {
        var simulation = simulations.rawArrayUnsafe[evtPtr.PeriodId];
        var periodNodes = evtPtr.Timeline.timelineEventNodesByPeriod.rawArrayUnsafe[evtPtr.PeriodId].TimelineNodes;
        var nodeType = periodNodes.rawArrayUnsafe[evtPtr.EventIdx].Type;
        FSharpValueOption<int> revEventIdx;
        switch (nodeType) {
            case TimelineNodeType.TimelineInstant instant:
                revEventIdx = instant.Item.RevEventIdx;
                break;
            case TimelineNodeType.ProgressInterval interval:
                revEventIdx = FSharpValueOption<int>.NewValueSome(interval.Item.Partition.StartEventIndex);
                break;
            case TimelineNodeType.ScheduleRevisedEvent revised:
                revEventIdx = FSharpValueOption<int>.NewValueSome(revised.Item.Partition.StartEventIndex);
                break;
            case TimelineNodeType.EngineEvent engine:
                revEventIdx = FSharpValueOption<int>.NewValueSome(engine.Item.Partition.StartEventIndex);
                break;
            case TimelineNodeType.ImproperProgressActualsEvent actuals:
                revEventIdx = FSharpValueOption<int>.NewValueSome(actuals.Item.Partition.StartEventIndex);
                break;
            case TimelineNodeType.DurationAdjustmentsEvent adjustments:
                revEventIdx = FSharpValueOption<int>.NewValueSome(adjustments.Item.Partition.StartEventIndex);
                break;
            default:
                throw new Exception("impossible");
        }
        return new Simulation.SimulationPtr(simulation, revEventIdx, evtPtr.PartitionIdx);
    }

    public static SyntheticEventKind[] revisionKindOrder {
        get { return revisionKindOrderValues; }
    }

    internal static TargetFinishStats targetFinishStats(Simulation.DiffSimulation simulation,
                                                        int initialTargetFinish,
                                                        SimulationEventPartition partition) {
        int positive = 0;
        int negative = 0;
        for (int eventIdx = partition.StartEventIndex; eventIdx <= partition.EndEventIndex; eventIdx++) {
            var simEvent = simulation.Events.rawArrayUnsafe[eventIdx];
            int change;
            switch (simEvent.Detail.Tag) {
                case Simulation.SimulationEventDetail.Tags.ProgressDate:
                case Simulation.SimulationEventDetail.Tags.PeriodEquivalence:
                case Simulation.SimulationEventDetail.Tags.ImproperProgress: {
                    change = simEvent.DayLengthChange;
                    break;
                }
                case Simulation.SimulationEventDetail.Tags.ActualDateCorrections: {
                    var overlapStart = Math.Max(partition.StartDay, simEvent.StartDay);
                    var overlapEnd = Math.Min(partition.EndDay, simEvent.EndDay);
                    change = Math.Sign(simEvent.DayLengthChange) * (overlapEnd - overlapStart);
                    break;
                }
                case Simulation.SimulationEventDetail.Tags.Revision:
                case Simulation.SimulationEventDetail.Tags.EngineCrash:
                case Simulation.SimulationEventDetail.Tags.DurationAdjustment:
                case Simulation.SimulationEventDetail.Tags.InitialSchedule:
                    throw new Exception("impossible");
                default: {
                    change = simEvent.DayLengthChange;
                    break;
                }
            }
            if (change >= 0) {
                positive = positive + change;
            } else {
                negative = negative - change;
            }
        }
        return new TargetFinishStats(initialTargetFinish, positive, 0, negative, 0, positive - negative);
    }

    internal static TargetFinishStats compileTargetFinishStats(Simulation.DiffSimulation simulation,
                                                               int initialTargetFinish,
                                                               SimulationEventPartition partition) {
        var firstEvent = simulation.Events.rawArrayUnsafe[partition.StartEventIndex];
        var detail = firstEvent.Detail;
        switch (detail.Tag) {
            case Simulation.SimulationEventDetail.Tags.Revision: {
                var batch = ((Simulation.SimulationEventDetail.Revision)detail).Item;
                return new TargetFinishStats(initialTargetFinish, 0, batch.PositiveSmoothed, 0, batch.NegativeSmoothed, firstEvent.DayLengthChange);
            }
            case Simulation.SimulationEventDetail.Tags.EngineCrash:
            case Simulation.SimulationEventDetail.Tags.DurationAdjustment:
            case Simulation.SimulationEventDetail.Tags.InitialSchedule:
                return new TargetFinishStats(
                    initialTargetFinish,
                    Math.Max(firstEvent.DayLengthChange, 0),
                    0,
                    Math.Abs(Math.Min(firstEvent.DayLengthChange, 0)),
                    0,
                    firstEvent.DayLengthChange);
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
        var childrenNodes = new List<TimelineNode>();
        var repr = actuals.Kind.IsFuture ? "Future" : "Past";
        var description = new TextFragment[] {
            new TextFragment($"{repr} Actual Date Adjustments", TextFragmentEmphasis.Strong),
            new TextFragment($" ({actuals.Starts.Length + actuals.Finishes.Length})", TextFragmentEmphasis.None)
        };
        var improperProgressActualsProps = new ImproperProgressActualsProps(
            timelineEventIdx,
            periodId,
            actuals.Kind,
            actuals.Starts.Length + actuals.Finishes.Length,
            new TimelineNodeDescription(description, null, description),
            partition,
            stats,
            toFullNetworkStats(stats));
        timelineNodeId.contents = timelineNodeId.contents + 1;
        var thisActualSection = new TimelineNode(
            timelineNodeId.contents,
            TimelineNodeType.NewImproperProgressActualsEvent(improperProgressActualsProps),
            FSharpValueOption<TimelineNode>.NewValueSome(parentNode),
            siblingIdx,
            childrenNodes);

        if (actuals.Starts.Length > 0) {
            var startsChildrenNodes = new List<TimelineNode>();
            var startsDescription = new TextFragment[] {
                new TextFragment("Actual Starts", TextFragmentEmphasis.Strong),
                new TextFragment($" ({actuals.Starts.Length})", TextFragmentEmphasis.None)
            };
            timelineNodeId.contents = timelineNodeId.contents + 1;
            var startsGroupId = timelineNodeId.contents;
            timelineNodeId.contents = timelineNodeId.contents + 1;
            var startsGroupProps = new ImproperProgressActualsGroupProps(
                timelineNodeId.contents,
                periodId,
                actuals.Kind,
                true,
                actuals.Starts.Length,
                new TimelineNodeDescription(startsDescription, null, startsDescription));
            var startsGroupNode = new TimelineNode(
                startsGroupId,
                TimelineNodeType.NewImproperProgressActualsGroup(startsGroupProps),
                FSharpValueOption<TimelineNode>.NewValueSome(thisActualSection),
                childrenNodes.Count,
                startsChildrenNodes);
            foreach (var start in actuals.Starts) {
                var taskId = start.Ptr.Task;
                var taskCode = unifiedSchedule.revisionData.CodeCache.rawArrayUnsafe[taskId];
                var taskName = unifiedSchedule.revisionData.NameCache.rawArrayUnsafe[periodBeforeSnapshot.TaskNameCache.rawArrayUnsafe[taskId]];
                var improperActual = new ImproperProgressActualProps(
                    true,
                    taskId,
                    start.Ptr.Day,
                    start.Ptr.Started,
                    start.Ptr.Finished,
                    taskCode,
                    taskName,
                    start.ActualDate,
                    start.PreviousPlannedDate,
                    start.NewPlannedDate);
                timelineNodeId.contents = timelineNodeId.contents + 1;
                startsChildrenNodes.Add(new TimelineNode(
                    timelineNodeId.contents,
                    TimelineNodeType.NewImproperProgressActual(improperActual),
                    FSharpValueOption<TimelineNode>.NewValueSome(startsGroupNode),
                    startsChildrenNodes.Count,
                    emptyReadOnlyList));
            }
            childrenNodes.Add(startsGroupNode);
        }
        if (actuals.Finishes.Length > 0) {
            var finishesChildrenNodes = new List<TimelineNode>();
            var finishesDescription = new TextFragment[] {
                new TextFragment("Actual Finishes", TextFragmentEmphasis.Strong),
                new TextFragment($" ({actuals.Finishes.Length})", TextFragmentEmphasis.None)
            };
            timelineNodeId.contents = timelineNodeId.contents + 1;
            var finishesGroupId = timelineNodeId.contents;
            timelineNodeId.contents = timelineNodeId.contents + 1;
            var finishesGroupProps = new ImproperProgressActualsGroupProps(
                timelineNodeId.contents,
                periodId,
                actuals.Kind,
                false,
                actuals.Finishes.Length,
                new TimelineNodeDescription(finishesDescription, null, finishesDescription));
            var finishesGroupNode = new TimelineNode(
                finishesGroupId,
                TimelineNodeType.NewImproperProgressActualsGroup(finishesGroupProps),
                FSharpValueOption<TimelineNode>.NewValueSome(thisActualSection),
                childrenNodes.Count,
                finishesChildrenNodes);
            foreach (var finish in actuals.Finishes) {
                var taskId = finish.Ptr.Task;
                var taskCode = unifiedSchedule.revisionData.CodeCache.rawArrayUnsafe[taskId];
                var taskName = unifiedSchedule.revisionData.NameCache.rawArrayUnsafe[periodBeforeSnapshot.TaskNameCache.rawArrayUnsafe[taskId]];
                var improperActual = new ImproperProgressActualProps(
                    false,
                    taskId,
                    finish.Ptr.Day,
                    finish.Ptr.Started,
                    finish.Ptr.Finished,
                    taskCode,
                    taskName,
                    finish.ActualDate,
                    finish.PreviousPlannedDate,
                    finish.NewPlannedDate);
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
        var childrenNodes = new List<TimelineNode>();
        timelineNodeId.contents = timelineNodeId.contents + 1;
        var nodeId = timelineNodeId.contents;
        var description = new TextFragment[] {
            new TextFragment("Remaining Duration Adjustments", TextFragmentEmphasis.Strong),
            new TextFragment($" ({adjustments.Length})", TextFragmentEmphasis.None)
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
        var thisActualSection = new TimelineNode(
            nodeId,
            TimelineNodeType.NewDurationAdjustmentsEvent(durationAdjustmentsProps),
            FSharpValueOption<TimelineNode>.NewValueSome(parentNode),
            siblingIdx,
            childrenNodes);
        for (int adjIdx = 0; adjIdx < adjustments.Length; adjIdx++) {
            var adjustment = adjustments[adjIdx];
            var taskId = adjustment.TaskId;
            var taskCode = unifiedSchedule.revisionData.CodeCache.rawArrayUnsafe[taskId];
            var taskName = unifiedSchedule.revisionData.NameCache.rawArrayUnsafe[periodBeforeSnapshot.TaskNameCache.rawArrayUnsafe[taskId]];
            var adjustmentProps = new DurationAdjustmentProps(
                taskId,
                adjustment.NewRemainingDuration,
                adjustment.OldRemainingDuration,
                taskCode,
                taskName,
                adjustment.HasAdjusted,
                adjustment.ClampedSetRD,
                adjustment.ClampedStoredRD);
            timelineNodeId.contents = timelineNodeId.contents + 1;
            childrenNodes.Add(new TimelineNode(
                timelineNodeId.contents,
                TimelineNodeType.NewDurationAdjustment(adjustmentProps),
                FSharpValueOption<TimelineNode>.NewValueSome(thisActualSection),
                childrenNodes.Count,
                emptyReadOnlyList));
        }
        return thisActualSection;
    }

    public static RevisionKeyDirection getDefaultKeyDirection(RevisionKey key) {
        switch (key.Tag) {
            case RevisionKey.Tags.FinishEquality:
            case RevisionKey.Tags.FinishMagnitude:
            case RevisionKey.Tags.FinishCompliant:
            case RevisionKey.Tags.FinishOrder:
            case RevisionKey.Tags.ProgressLocationAfterFinishOfMinute:
            case RevisionKey.Tags.ProgressLocationAfterFinishOfThirdPrecisionDecimalPlace:
            case RevisionKey.Tags.ProgressLocationWithinFinishOfThirdPrecisionDecimalPlace:
                return RevisionKeyDirection.Descending;
            default:
                return RevisionKeyDirection.Ascending;
        }
    }
}
