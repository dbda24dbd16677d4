using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Drarotro.Scheduling;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using Da.Shared;

namespace Da
{
    // The last stage of the pipeline: the timeline of the simulated periods
    // (TimelineModule's chunks show its shape and do part of the job: Da/TimelineModule.Closures.cs's partitioning by scheme
    // with the stats of the partitions (PartitionSimulationWithStats), Da/Da/Timeline.cs's target finish stats and improper actuals / duration
    // adjustments nodes, the push pull summary), each activity's timeline intervals and instants, and each calendar
    // version's working intervals.
    public static partial class DelayCalculation
    {
        /// Builds the timeline of the simulated periods (partitioned by `scheme`), the activities' timeline intervals and
        /// instants and the calendar versions' working intervals. The list box is kept by the timeline, which the program
        /// fills afterwards (TimelineModule.addToListBox).
        public static PartitionedDataset partitionDataset(CancellationToken token, Controls.SuperListBoxController listBox,
            TimelinePartitionScheme scheme, SimulatedDataset dataset)
        {
            // The elapsed time is stored in the PartitionedDataset.
            Stopwatch stopwatch = Stopwatch.StartNew();
            UnifiedDataset unified = dataset.unified;
            // All minute offsets in the simulations count from this date.
            DateTime baseDate = unified.schedule.projectStart;
            Simulation.DiffSimulation[] sims = dataset.simulations.rawArrayUnsafe;

            // A node's id is its index here. The lookup is shared by every period, so ids are
            // unique across the whole timeline.
            var nodesLookup = new List<TimelineNode>();
            var periodRoots = new TimelineNode[sims.Length];
            var eventNodesByPeriod = new PeriodTimelineEventNodes[sims.Length];
            int maxPushPullSize = 0;
            for (int periodId = 0; periodId < sims.Length; periodId++)
            {
                token.ThrowIfCancellationRequested();
                Simulation.DiffSimulation sim = sims[periodId];
                // the period's partitions by scheme and their stats, each from the target finish the ones before left
                (SimulationEventPartition[] partitions, TargetFinishStats[] stats, _) = new TimelineModule.PartitionSimulationWithStats(scheme, baseDate).Invoke(sim);
                (periodRoots[periodId], eventNodesByPeriod[periodId]) =
                    makePeriodNodes(unified, baseDate, nodesLookup, periodId, sim, partitions, stats);
                // The period's totals are read back from the root's props, where makePeriodNodes
                // summed them.
                TargetFinishStats periodStats = ((TimelineNodeType.TimelinePeriod)periodRoots[periodId].nodeType).Item.targetFinishStats;
                // This is the largest total push or pull of any period. For example, periods with
                // push 40 / pull 15 and push 10 / pull 55 give 55.
                maxPushPullSize = Math.Max(maxPushPullSize, Math.Max(periodStats.TotalPush, periodStats.TotalPull));
            }
            var timeline = new Timeline
            {
                timelineEventNodesByPeriod = new TypedIndexArray<PeriodTimelineEventNodes>(eventNodesByPeriod),
                periodRoots = new TypedIndexArray<TimelineNode>(periodRoots),
                partitionScheme = scheme,
                nodesLookup = new TypedIndexArray<TimelineNode>(nodesLookup.ToArray()),
                maxPushPullSize = maxPushPullSize,
                listBox = listBox,
                id = Guid.NewGuid(),
            };

            // This is the only cancellation check after the period loop.
            token.ThrowIfCancellationRequested();
            TimelineAggregation.TimelineIntervalsAndInstants intervalsAndInstants =
                TimelineAggregation.collectTimelineIntervalsAndInstants(unified.schedule.revisionData.numActivities, sims);

            (int spanStart, int spanFinish) = datasetSpan(unified, sims);
            TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>> calendarWorkingIntervals =
                TimelineAggregation.collectCalendarWorkingIntervals(unified.schedule.Definitions, spanStart, spanFinish);

            return new PartitionedDataset(dataset, dataset.customized, dataset.analyzed, dataset.diffed, unified, timeline,
                intervalsAndInstants, calendarWorkingIntervals, stopwatch.Elapsed);
        }

        /// The minutes the periods cover: from the first period's start to the last period's finish (never before the
        /// base date, where the calendars begin).
        static (int, int) datasetSpan(UnifiedDataset unified, Simulation.DiffSimulation[] sims)
        {
            // int.MaxValue marks "no start seen yet". Finish starts at 0.
            int start = int.MaxValue;
            int finish = 0;
            foreach (Simulation.DiffSimulation sim in sims)
            {
                (int periodStart, int periodFinish) = periodSpan(sim);
                start = Math.Min(start, periodStart);
                finish = Math.Max(finish, periodFinish);
            }
            // Every snapshot's data date also widens the span, even where no period events lie.
            foreach (Types.ScheduleSnapshot snapshot in unified.snapshots.rawArrayUnsafe)
            {
                start = Math.Min(start, snapshot.dataDate);
                finish = Math.Max(finish, snapshot.dataDate);
            }
            // With no periods and no snapshots, start falls back to 0. A start before the base
            // date is raised to 0, so −30 becomes 0.
            return (Math.Max(0, start == int.MaxValue ? 0 : start), finish);
        }

        /// The minutes a period's simulation covers: its events', or else its diff's data dates.
        static (int, int) periodSpan(Simulation.DiffSimulation sim)
        {
            Simulation.SimulationEvent[] events = sim.events.rawArrayUnsafe;
            // The span runs from the first event's start to the last event's finish. A period
            // without events spans its diff's two data dates.
            return events.Length > 0
                ? (events[0].start, events[events.Length - 1].finish)
                : (sim.diff.before.dataDate, sim.diff.after.dataDate);
        }

        /// <summary>
        /// The same fragments are passed as the first and third arguments, with null between them.
        /// </summary>
        static TimelineNodeDescription describe(params TextFragment[] fragments) =>
            new TimelineNodeDescription(fragments, null, fragments);

        static TextFragment[] dateRangeFragments(DateTime baseDate, int start, int finish, string format)
        {
            // Offsets are minutes, so a start of 1440 is one day after the base date.
            DateTime startDate = baseDate.AddMinutes(start);
            DateTime finishDate = baseDate.AddMinutes(finish);
            return new[]
            {
                new TextFragment(startDate.ToString(format), TextFragmentEmphasis.Regular),
                new TextFragment(" to ", TextFragmentEmphasis.Italic),
                new TextFragment(finishDate.ToString(format), TextFragmentEmphasis.Regular),
            };
        }

        /// <summary>
        /// The title is keyed by the union case's Tag. Every tag from 17 upward reads "Scheduling
        /// Options Revised".
        /// </summary>
        static string revisionKindTitle(SyntheticEventKind kind) => kind.Tag switch
        {
            0 => "Network Revised",
            1 => "Network Revised with Inversion",
            2 => "Calendar Definitions Revised",
            3 => "Calendar Assignments Revised",
            4 => "Activity Types Revised",
            5 => "Constraints Revised",
            6 => "Actual Starts Overwritten",
            7 => "Actual Finishes Overwritten",
            8 => "Remaining Durations Revised",
            9 => "Suspend/Resume Dates Revised",
            10 => "WBS Assignments Revised",
            11 => "Activities Renamed",
            12 => "External Early Starts Updated",
            13 => "External Predecessors Modified",
            14 => "Lags Revised",
            15 => "WBS Revised",
            16 => "WBS Nodes Renamed",
            _ => "Scheduling Options Revised",
        };

        /// Adds a node under the next id; `children` is filled by the caller after.
        static TimelineNode addNode(List<TimelineNode> nodesLookup, TimelineNodeType nodeType, FSharpValueOption<TimelineNode> parent,
            int siblingIndex, List<TimelineNode> children)
        {
            // The new id is the lookup's count, so the id always equals the node's index in the
            // lookup.
            var node = new TimelineNode(nodesLookup.Count, nodeType, parent, siblingIndex, children);
            nodesLookup.Add(node);
            return node;
        }

        /// Enters the nodes TimelineModule made under ids after the lookup's last (up to `lastId`) in the lookup: each node
        /// under its id, and a group's (or a duration adjustments event's) column header row under the header's id.
        static TimelineNode addNodes(List<TimelineNode> nodesLookup, FSharpRef<int> lastId, TimelineNode node)
        {
            // The lookup is padded with nulls so every id up to lastId can be assigned by index.
            while (nodesLookup.Count <= lastId.contents)
            {
                nodesLookup.Add(null);
            }
            foreach (TimelineNode n in TimelineModule.iterateNodesDepthFirst(node))
            {
                // Each node is written at its own id, filling the padded slots.
                nodesLookup[n.id] = n;
                switch (n.nodeType)
                {
                    // A column header id maps to the node that owns the header, not to a separate
                    // node.
                    case TimelineNodeType.ImproperProgressActualsGroup group: nodesLookup[group.Item.columnHeaderNodeId] = n; break;
                    case TimelineNodeType.DurationAdjustmentsEvent adjustments: nodesLookup[adjustments.Item.columnHeaderNodeId] = n; break;
                }
            }
            return node;
        }

        /// Takes the next id for a group's column header row, which the list box shows above the group's children; the
        /// lookup answers it with the group.
        static int addColumnHeaderId(List<TimelineNode> nodesLookup, TimelineNode group)
        {
            // The group is added a second time, so the header takes the id right after the
            // group's. ScheduleRevisionGroupProps relies on this as groupId + 1, so nothing may be
            // added to the lookup between the two calls.
            nodesLookup.Add(group);
            return nodesLookup.Count - 1;
        }

        /// A period's root node, with its event nodes as children in time order (the period start instant, then one node
        /// per partition, with the half step instant before the partition where it falls).
        static (TimelineNode, PeriodTimelineEventNodes) makePeriodNodes(UnifiedDataset unified, DateTime baseDate,
            List<TimelineNode> nodesLookup, int periodId, Simulation.DiffSimulation sim, SimulationEventPartition[] partitions,
            TargetFinishStats[] stats)
        {
            Simulation.SimulationEvent[] events = sim.events.rawArrayUnsafe;
            (int periodStart, int periodFinish) = periodSpan(sim);
            // This partition covers every event index. With no events its last index is −1.
            var periodPartition = new SimulationEventPartition(periodStart, periodFinish, 0, events.Length - 1);
            int push = 0, syntheticPush = 0, pull = 0, syntheticPull = 0, net = 0;
            // Period totals are the sums over the partitions. For example, pushes of 5 and 3 give
            // 8. The target finish is the period's initial one.
            foreach (TargetFinishStats s in stats)
            {
                push += s.progressPush;
                syntheticPush += s.syntheticPush;
                pull += s.progressPull;
                syntheticPull += s.syntheticPull;
                net += s.net;
            }
            var periodStats = new TargetFinishStats(sim.initialTargetFinish, push, syntheticPush, pull, syntheticPull, net);
            // The period is labelled by its diff's data dates, not by periodSpan.
            TextFragment[] periodFragments = dateRangeFragments(baseDate, sim.diff.before.dataDate, sim.diff.after.dataDate, "d MMM \\'yy");
            var periodProps = new TimelinePeriodProps(periodId, periodId + 1, baseDate.AddMinutes(sim.diff.before.dataDate),
                baseDate.AddMinutes(sim.diff.after.dataDate), describe(periodFragments), periodPartition, periodStats,
                TimelineModule.toFullNetworkStats(periodStats));
            var rootChildren = new List<TimelineNode>();
            TimelineNode root = addNode(nodesLookup, TimelineNodeType.NewTimelinePeriod(periodProps), FSharpValueOption<TimelineNode>.ValueNone,
                0, rootChildren);
            FSharpValueOption<TimelineNode> rootParent = FSharpValueOption<TimelineNode>.NewValueSome(root);

            var instants = new List<TimelineNode>();
            var progress = new List<TimelineNode>();
            var revision = new List<TimelineNode>();
            var engine = new List<TimelineNode>();
            // One empty list is shared by every instant node, so adding to it would give all
            // instants that child.
            var noChildren = new List<TimelineNode>();

            void addInstant(int instant, FSharpValueOption<int> lastSimEvtIdx, bool isHalfStep, int targetFinish, string title)
            {
                // An instant's index is its position among the root's children, counting the event
                // nodes before it.
                var props = new TimelineInstantProps(rootChildren.Count, instant, lastSimEvtIdx, isHalfStep,
                    new TargetFinishStats(targetFinish, 0, 0, 0, 0, 0), describe(new TextFragment(title, TextFragmentEmphasis.Bold)));
                TimelineNode node = addNode(nodesLookup, TimelineNodeType.NewTimelineInstant(props), rootParent, rootChildren.Count, noChildren);
                rootChildren.Add(node);
                instants.Add(node);
            }

            // The Period Start instant is always the root's first child, with no last event index.
            addInstant(periodStart, FSharpValueOption<int>.ValueNone, false, sim.initialTargetFinish, "Period Start");
            for (int i = 0; i < partitions.Length; i++)
            {
                SimulationEventPartition partition = partitions[i];
                // The half-step instant goes just before the partition starting at halfStepIdx,
                // and only once. If no partition starts there, no half-step instant is added.
                if (partition.firstIdx == sim.halfStepIdx && (i == 0 || partitions[i - 1].lastIdx < sim.halfStepIdx))
                {
                    addInstant(partition.start, FSharpValueOption<int>.NewValueSome(sim.halfStepIdx), true, sim.halfStepTargetFinish,
                        "Period Half-Step");
                }
                // An event node's index counts the instants placed before it.
                TimelineNode node = makeEventNode(unified, baseDate, nodesLookup, rootParent, rootChildren.Count, periodId, sim,
                    partition, stats[i]);
                rootChildren.Add(node);
                // Only these three node types are collected here. Other event nodes appear only in
                // rootChildren.
                switch (node.nodeType)
                {
                    case TimelineNodeType.ProgressInterval: progress.Add(node); break;
                    case TimelineNodeType.ScheduleRevisedEvent: revision.Add(node); break;
                    case TimelineNodeType.EngineEvent: engine.Add(node); break;
                }
            }
            var eventNodes = new PeriodTimelineEventNodes(new TypedIndexArray<TimelineNode>(rootChildren.ToArray()), instants.ToArray(),
                progress.ToArray(), revision.ToArray(), engine.ToArray());
            return (root, eventNodes);
        }

        /// The node of a partition, by the kind of its first event.
        static TimelineNode makeEventNode(UnifiedDataset unified, DateTime baseDate, List<TimelineNode> nodesLookup,
            FSharpValueOption<TimelineNode> parent, int timelineEventIdx, int periodId, Simulation.DiffSimulation sim,
            SimulationEventPartition partition, TargetFinishStats stats)
        {
            // A partition's node type is chosen by its first event, so the partition must hold at
            // least one event.
            Simulation.SimulationEvent firstEvent = sim.events.rawArrayUnsafe[partition.firstIdx];
            PushPullSummary summary = TimelineModule.toFullNetworkStats(stats);
            var children = new List<TimelineNode>();
            switch (firstEvent.detail)
            {
                case Simulation.SimulationEventDetail.Revision revisionDetail:
                {
                    Simulation.ScheduleRevisionBatch batch = revisionDetail.item;
                    // A null list of annotated events counts as empty: the title shows "(0)" and
                    // no groups are made.
                    AnnotatedSyntheticEvent[] revisions = batch.annotatedEvents ?? Array.Empty<AnnotatedSyntheticEvent>();
                    var props = new ScheduleRevisedEventProps(timelineEventIdx, batch.inputBatch.id, revisions.Length,
                        describe(new TextFragment("Schedule Revised", TextFragmentEmphasis.Bold),
                            new TextFragment($" ({revisions.Length})", TextFragmentEmphasis.Regular)),
                        partition, stats, summary);
                    TimelineNode node = addNode(nodesLookup, TimelineNodeType.NewScheduleRevisedEvent(props), parent, timelineEventIdx, children);
                    // one group per kind of revision, in the order the kinds first appear in the batch
                    var kinds = new List<SyntheticEventKind>();
                    var counts = new Dictionary<SyntheticEventKind, int>();
                    foreach (AnnotatedSyntheticEvent revision in revisions)
                    {
                        SyntheticEventKind kind = AnnotatedSyntheticEventModule.getKind(revision);
                        if (counts.TryGetValue(kind, out int count))
                        {
                            counts[kind] = count + 1;
                        }
                        else
                        {
                            kinds.Add(kind);
                            counts[kind] = 1;
                        }
                    }
                    foreach (SyntheticEventKind kind in kinds)
                    {
                        TextFragment[] fragments =
                        {
                            new TextFragment(revisionKindTitle(kind), TextFragmentEmphasis.Bold),
                            new TextFragment($" ({counts[kind]})", TextFragmentEmphasis.Regular),
                        };
                        // This is the id addNode is about to assign to the group.
                        int groupId = nodesLookup.Count;
                        var groupProps = new ScheduleRevisionGroupProps(groupId + 1, kind, counts[kind], describe(fragments));
                        TimelineNode group = addNode(nodesLookup, TimelineNodeType.NewScheduleRevisionGroup(groupProps),
                            FSharpValueOption<TimelineNode>.NewValueSome(node), children.Count, new List<TimelineNode>());
                        // The header id must be taken before the revision nodes are added.
                        // Otherwise groupId + 1 would belong to a revision.
                        addColumnHeaderId(nodesLookup, group);
                        addRevisionNodes(unified, nodesLookup, sim, group, revisions);
                        children.Add(group);
                    }
                    return node;
                }
                case Simulation.SimulationEventDetail.ForwardPassModeChangedTo modeChanged:
                {
                    ForwardPassMode newMode = modeChanged.item;
                    // Any mode other than SDA is labelled as a change to P6.
                    string title = newMode.Tag == ForwardPassMode.Tags.SDA ? "Scheduling Mode: P6 → SDA" : "Scheduling Mode: SDA → P6";
                    var props = new EngineEventProps(timelineEventIdx, newMode, describe(new TextFragment(title, TextFragmentEmphasis.Bold)),
                        partition, stats, summary);
                    return addNode(nodesLookup, TimelineNodeType.NewEngineEvent(props), parent, timelineEventIdx, children);
                }
                case Simulation.SimulationEventDetail.IrregularActuals actualsDetail:
                {
                    // TimelineModule receives the last id in use through this ref. addNodes then
                    // fills the lookup up to whatever value it holds afterwards.
                    var lastId = new FSharpRef<int>(nodesLookup.Count - 1);
                    // parent.Item requires parent to be set. makePeriodNodes always passes the
                    // root.
                    return addNodes(nodesLookup, lastId, TimelineModule.makeImproperProgressActualsEvent(unified.schedule,
                        h.TimelineStatics.EmptyTimelineNodes, lastId, timelineEventIdx, periodId, partition, stats, parent.Item,
                        timelineEventIdx, sim.diff.before, sim.diff.after, actualsDetail.item));
                }
                case Simulation.SimulationEventDetail.DurationAdjustments adjustmentsDetail:
                {
                    var lastId = new FSharpRef<int>(nodesLookup.Count - 1);
                    return addNodes(nodesLookup, lastId, TimelineModule.makeDurationAdjustmentsEvent(unified.schedule,
                        h.TimelineStatics.EmptyTimelineNodes, lastId, timelineEventIdx, periodId, partition, stats, parent.Item,
                        timelineEventIdx, sim.diff.before, sim.diff.after, adjustmentsDetail.item));
                }
                default:
                {
                    // A partition with equal start and finish shows a single date and time instead
                    // of a range.
                    bool isInstant = partition.start == partition.finish;
                    TextFragment[] fragments = isInstant
                        ? new[] { new TextFragment(baseDate.AddMinutes(partition.start).ToString("d MMM \\'yy HH:mm"), TextFragmentEmphasis.Regular) }
                        : dateRangeFragments(baseDate, partition.start, partition.finish, "d MMM \\'yy HH:mm");
                    var props = new ProgressIntervalProps(timelineEventIdx,
                        isInstant ? TimelineEventDurationType.Instant : TimelineEventDurationType.Interval, describe(fragments),
                        partition, stats, summary);
                    return addNode(nodesLookup, TimelineNodeType.NewProgressInterval(props), parent, timelineEventIdx, children);
                }
            }
        }
    }
}
