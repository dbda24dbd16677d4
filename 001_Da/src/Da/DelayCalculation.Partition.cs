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
    // The last stage of the pipeline, which no chunk of the first commit holds: the timeline of the simulated periods
    // (TimelineModule's chunks show its shape: Cs/Timeline.cs, the node types, _bin/Da/TimelineModule.cs's partitioning
    // by scheme, Da/Da/Timeline.cs's target finish stats and improper actuals / duration adjustments nodes), each
    // activity's timeline intervals and instants, and each calendar version's working intervals.
    public static partial class DelayCalculation
    {
        /// Builds the timeline of the simulated periods (partitioned by `scheme`), the activities' timeline intervals and
        /// instants and the calendar versions' working intervals. The list box is kept by the timeline, which the program
        /// fills afterwards (TimelineModule.addToListBox).
        public static PartitionedDataset partitionDataset(CancellationToken token, Controls.SuperListBoxController listBox,
            TimelinePartitionScheme scheme, SimulatedDataset dataset)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            UnifiedDataset unified = dataset.unified;
            DateTime baseDate = unified.schedule.projectStart;
            Simulation.DiffSimulation[] sims = dataset.simulations.rawArrayUnsafe;

            var nodesLookup = new List<TimelineNode>();
            var periodRoots = new TimelineNode[sims.Length];
            var eventNodesByPeriod = new PeriodTimelineEventNodes[sims.Length];
            int maxPushPullSize = 0;
            for (int periodId = 0; periodId < sims.Length; periodId++)
            {
                token.ThrowIfCancellationRequested();
                Simulation.DiffSimulation sim = sims[periodId];
                SimulationEventPartition[] partitions = scheme switch
                {
                    TimelinePartitionScheme.Daily => partitionSimulationDaily(baseDate, sim),
                    TimelinePartitionScheme.Weekly => partitionSimulationWeekly(baseDate, sim),
                    _ => partitionSimulationCompressed(sim),
                };
                TargetFinishStats[] stats = new TargetFinishStats[partitions.Length];
                int targetFinish = sim.initialTargetFinish;
                for (int i = 0; i < partitions.Length; i++)
                {
                    stats[i] = compileTargetFinishStats(sim, targetFinish, partitions[i]);
                    targetFinish += stats[i].net;
                }
                (periodRoots[periodId], eventNodesByPeriod[periodId]) =
                    makePeriodNodes(unified, baseDate, nodesLookup, periodId, sim, partitions, stats);
                TargetFinishStats periodStats = ((TimelineNodeType.TimelinePeriod)periodRoots[periodId].nodeType).Item.targetFinishStats;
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
            int start = int.MaxValue;
            int finish = 0;
            foreach (Simulation.DiffSimulation sim in sims)
            {
                (int periodStart, int periodFinish) = periodSpan(sim);
                start = Math.Min(start, periodStart);
                finish = Math.Max(finish, periodFinish);
            }
            foreach (Types.ScheduleSnapshot snapshot in unified.snapshots.rawArrayUnsafe)
            {
                start = Math.Min(start, snapshot.dataDate);
                finish = Math.Max(finish, snapshot.dataDate);
            }
            return (Math.Max(0, start == int.MaxValue ? 0 : start), finish);
        }

        /// The minutes a period's simulation covers: its events', or else its diff's data dates.
        static (int, int) periodSpan(Simulation.DiffSimulation sim)
        {
            Simulation.SimulationEvent[] events = sim.events.rawArrayUnsafe;
            return events.Length > 0
                ? (events[0].start, events[events.Length - 1].finish)
                : (sim.diff.before.dataDate, sim.diff.after.dataDate);
        }

        /// Revisions, forward pass mode changes, irregular actuals and duration adjustments stand alone in the timeline;
        /// the other events (jumps, recoveries, intervals) are progress.
        static bool isProgressEvent(Simulation.SimulationEvent evt) => evt.detail.Tag <= 3;

        /// One partition per stand-alone event and one per run of progress events (a run also breaks at the half step).
        internal static SimulationEventPartition[] partitionSimulationCompressed(Simulation.DiffSimulation sim) =>
            partitionSimulation(sim, null);

        /// As compressed, with the progress runs cut at midnights.
        internal static SimulationEventPartition[] partitionSimulationDaily(DateTime baseDate, Simulation.DiffSimulation sim) =>
            partitionSimulation(sim, instant =>
            {
                DateTime date = baseDate.AddMinutes(instant);
                return (int)(date.Date.AddDays(1) - baseDate).TotalMinutes;
            });

        /// As compressed, with the progress runs cut at the starts of the weeks (Mondays at midnight).
        internal static SimulationEventPartition[] partitionSimulationWeekly(DateTime baseDate, Simulation.DiffSimulation sim) =>
            partitionSimulation(sim, instant =>
            {
                DateTime date = baseDate.AddMinutes(instant);
                int daysToMonday = ((int)DayOfWeek.Monday - (int)date.DayOfWeek + 7) % 7;
                return (int)(date.Date.AddDays(daysToMonday == 0 ? 7 : daysToMonday) - baseDate).TotalMinutes;
            });

        /// `nextBoundary` gives the first cut after an instant; none for the compressed scheme.
        static SimulationEventPartition[] partitionSimulation(Simulation.DiffSimulation sim, Func<int, int> nextBoundary)
        {
            Simulation.SimulationEvent[] events = sim.events.rawArrayUnsafe;
            var partitions = new List<SimulationEventPartition>();
            int idx = 0;
            while (idx < events.Length)
            {
                if (!isProgressEvent(events[idx]))
                {
                    partitions.Add(new SimulationEventPartition(events[idx].start, events[idx].finish, idx, idx));
                    idx++;
                    continue;
                }
                int last = idx;
                while (last + 1 < events.Length && isProgressEvent(events[last + 1]) && last + 1 != sim.halfStepIdx)
                {
                    last++;
                }
                int runStart = events[idx].start;
                int runFinish = events[last].finish;
                if (nextBoundary == null || runStart == runFinish)
                {
                    partitions.Add(new SimulationEventPartition(runStart, runFinish, idx, last));
                }
                else
                {
                    int windowStart = runStart;
                    while (windowStart < runFinish)
                    {
                        int windowFinish = Math.Min(nextBoundary(windowStart), runFinish);
                        bool isLastWindow = windowFinish == runFinish;
                        int firstIdx = -1;
                        int lastIdx = -1;
                        for (int evtIdx = idx; evtIdx <= last; evtIdx++)
                        {
                            Simulation.SimulationEvent evt = events[evtIdx];
                            bool inWindow = evt.start < evt.finish
                                ? evt.start < windowFinish && evt.finish > windowStart
                                : evt.start >= windowStart && (evt.start < windowFinish || (isLastWindow && evt.start == windowFinish));
                            if (inWindow)
                            {
                                if (firstIdx < 0) firstIdx = evtIdx;
                                lastIdx = evtIdx;
                            }
                        }
                        if (firstIdx >= 0)
                        {
                            partitions.Add(new SimulationEventPartition(windowStart, windowFinish, firstIdx, lastIdx));
                        }
                        windowStart = windowFinish;
                    }
                }
                idx = last + 1;
            }
            return partitions.ToArray();
        }

        /// Pushes and pulls of the target finish over a partition of progress events; an interval event that the partition
        /// cuts counts for the part of it inside the partition.
        internal static TargetFinishStats targetFinishStats(Simulation.DiffSimulation simulation, int initialTargetFinish,
            SimulationEventPartition partition)
        {
            Simulation.SimulationEvent[] events = simulation.events.rawArrayUnsafe;
            int push = 0;
            int pull = 0;
            int net = 0;
            for (int evtIdx = partition.firstIdx; evtIdx <= partition.lastIdx; evtIdx++)
            {
                Simulation.SimulationEvent evt = events[evtIdx];
                int change = evt.targetFinishDelta;
                if (evt.start < evt.finish && (evt.start < partition.start || evt.finish > partition.finish))
                {
                    // the share of the change up to the overlap's finish less the share up to its start, so that the parts of
                    // an event over consecutive partitions add up to its change
                    long length = evt.finish - evt.start;
                    long upToStart = Math.Max(partition.start, evt.start) - evt.start;
                    long upToFinish = Math.Min(partition.finish, evt.finish) - evt.start;
                    change = (int)(evt.targetFinishDelta * upToFinish / length - evt.targetFinishDelta * upToStart / length);
                }
                if (change >= 0)
                {
                    push += change;
                }
                else
                {
                    pull -= change;
                }
                net += change;
            }
            return new TargetFinishStats(initialTargetFinish, push, 0, pull, 0, net);
        }

        /// The stats of a partition, from the target finish at its start: a revision batch's smoothed push and pull are
        /// synthetic; a stand-alone event's change and a run of progress are progress.
        internal static TargetFinishStats compileTargetFinishStats(Simulation.DiffSimulation simulation, int initialTargetFinish,
            SimulationEventPartition partition)
        {
            Simulation.SimulationEvent firstEvent = simulation.events.rawArrayUnsafe[partition.firstIdx];
            switch (firstEvent.detail)
            {
                case Simulation.SimulationEventDetail.Revision revision:
                    Simulation.ScheduleRevisionBatch batch = revision.item;
                    return new TargetFinishStats(initialTargetFinish, 0, batch.targetFinishPush, 0, Math.Abs(batch.targetFinishPull),
                        firstEvent.targetFinishDelta);
                case Simulation.SimulationEventDetail.ForwardPassModeChangedTo:
                case Simulation.SimulationEventDetail.IrregularActuals:
                case Simulation.SimulationEventDetail.DurationAdjustments:
                    return new TargetFinishStats(initialTargetFinish, Math.Max(firstEvent.targetFinishDelta, 0), 0,
                        Math.Abs(Math.Min(firstEvent.targetFinishDelta, 0)), 0, firstEvent.targetFinishDelta);
                default:
                    return targetFinishStats(simulation, initialTargetFinish, partition);
            }
        }

        /// The push and pull of the stats in minutes, with the net change in days as the gauge's label.
        static PushPullSummary toPushPullSummary(TargetFinishStats stats) =>
            new PushPullSummary(stats.TotalPush, stats.TotalPull, stats.net, (Math.Abs(stats.net) / 1440d).ToString("0.#") + "d");

        static TimelineNodeDescription describe(params TextFragment[] fragments) =>
            new TimelineNodeDescription(fragments, null, fragments);

        static TextFragment[] dateRangeFragments(DateTime baseDate, int start, int finish, string format)
        {
            DateTime startDate = baseDate.AddMinutes(start);
            DateTime finishDate = baseDate.AddMinutes(finish);
            return new[]
            {
                new TextFragment(startDate.ToString(format), TextFragmentEmphasis.Regular),
                new TextFragment(" to ", TextFragmentEmphasis.Italic),
                new TextFragment(finishDate.ToString(format), TextFragmentEmphasis.Regular),
            };
        }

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
            var node = new TimelineNode(nodesLookup.Count, nodeType, parent, siblingIndex, children);
            nodesLookup.Add(node);
            return node;
        }

        /// Takes the next id for a group's column header row, which the list box shows above the group's children; the
        /// lookup answers it with the group.
        static int addColumnHeaderId(List<TimelineNode> nodesLookup, TimelineNode group)
        {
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
            var periodPartition = new SimulationEventPartition(periodStart, periodFinish, 0, events.Length - 1);
            int push = 0, syntheticPush = 0, pull = 0, syntheticPull = 0, net = 0;
            foreach (TargetFinishStats s in stats)
            {
                push += s.progressPush;
                syntheticPush += s.syntheticPush;
                pull += s.progressPull;
                syntheticPull += s.syntheticPull;
                net += s.net;
            }
            var periodStats = new TargetFinishStats(sim.initialTargetFinish, push, syntheticPush, pull, syntheticPull, net);
            TextFragment[] periodFragments = dateRangeFragments(baseDate, sim.diff.before.dataDate, sim.diff.after.dataDate, "d MMM \\'yy");
            var periodProps = new TimelinePeriodProps(periodId, periodId + 1, baseDate.AddMinutes(sim.diff.before.dataDate),
                baseDate.AddMinutes(sim.diff.after.dataDate), describe(periodFragments), periodPartition, periodStats,
                toPushPullSummary(periodStats));
            var rootChildren = new List<TimelineNode>();
            TimelineNode root = addNode(nodesLookup, TimelineNodeType.NewTimelinePeriod(periodProps), FSharpValueOption<TimelineNode>.ValueNone,
                0, rootChildren);
            FSharpValueOption<TimelineNode> rootParent = FSharpValueOption<TimelineNode>.NewValueSome(root);

            var instants = new List<TimelineNode>();
            var progress = new List<TimelineNode>();
            var revision = new List<TimelineNode>();
            var engine = new List<TimelineNode>();
            var noChildren = new List<TimelineNode>();

            void addInstant(int instant, FSharpValueOption<int> lastSimEvtIdx, bool isHalfStep, int targetFinish, string title)
            {
                var props = new TimelineInstantProps(rootChildren.Count, instant, lastSimEvtIdx, isHalfStep,
                    new TargetFinishStats(targetFinish, 0, 0, 0, 0, 0), describe(new TextFragment(title, TextFragmentEmphasis.Bold)));
                TimelineNode node = addNode(nodesLookup, TimelineNodeType.NewTimelineInstant(props), rootParent, rootChildren.Count, noChildren);
                rootChildren.Add(node);
                instants.Add(node);
            }

            addInstant(periodStart, FSharpValueOption<int>.ValueNone, false, sim.initialTargetFinish, "Period Start");
            for (int i = 0; i < partitions.Length; i++)
            {
                SimulationEventPartition partition = partitions[i];
                if (partition.firstIdx == sim.halfStepIdx && (i == 0 || partitions[i - 1].lastIdx < sim.halfStepIdx))
                {
                    addInstant(partition.start, FSharpValueOption<int>.NewValueSome(sim.halfStepIdx), true, sim.halfStepTargetFinish,
                        "Period Half-Step");
                }
                TimelineNode node = makeEventNode(unified, baseDate, nodesLookup, rootParent, rootChildren.Count, periodId, sim,
                    partition, stats[i]);
                rootChildren.Add(node);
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
            Simulation.SimulationEvent firstEvent = sim.events.rawArrayUnsafe[partition.firstIdx];
            PushPullSummary summary = toPushPullSummary(stats);
            var children = new List<TimelineNode>();
            switch (firstEvent.detail)
            {
                case Simulation.SimulationEventDetail.Revision revisionDetail:
                {
                    Simulation.ScheduleRevisionBatch batch = revisionDetail.item;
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
                        int groupId = nodesLookup.Count;
                        var groupProps = new ScheduleRevisionGroupProps(groupId + 1, kind, counts[kind], describe(fragments));
                        TimelineNode group = addNode(nodesLookup, TimelineNodeType.NewScheduleRevisionGroup(groupProps),
                            FSharpValueOption<TimelineNode>.NewValueSome(node), children.Count, new List<TimelineNode>());
                        addColumnHeaderId(nodesLookup, group);
                        children.Add(group);
                    }
                    return node;
                }
                case Simulation.SimulationEventDetail.ForwardPassModeChangedTo modeChanged:
                {
                    ForwardPassMode newMode = modeChanged.item;
                    string title = newMode.Tag == ForwardPassMode.Tags.SDA ? "Scheduling Mode: P6 → SDA" : "Scheduling Mode: SDA → P6";
                    var props = new EngineEventProps(timelineEventIdx, newMode, describe(new TextFragment(title, TextFragmentEmphasis.Bold)),
                        partition, stats, summary);
                    return addNode(nodesLookup, TimelineNodeType.NewEngineEvent(props), parent, timelineEventIdx, children);
                }
                case Simulation.SimulationEventDetail.IrregularActuals actualsDetail:
                    return makeImproperProgressActualsEvent(unified, nodesLookup, parent, timelineEventIdx, periodId, sim, partition,
                        stats, summary, actualsDetail.item);
                case Simulation.SimulationEventDetail.DurationAdjustments adjustmentsDetail:
                    return makeDurationAdjustmentsEvent(unified, nodesLookup, parent, timelineEventIdx, periodId, sim, partition,
                        stats, summary, adjustmentsDetail.item);
                default:
                {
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

        static string activityCode(UnifiedDataset unified, int actId) => unified.schedule.revisionData.gft.rawArrayUnsafe[actId];

        static string activityName(UnifiedDataset unified, Types.ScheduleSnapshot snapshot, int actId) =>
            unified.schedule.revisionData.gfv.rawArrayUnsafe[snapshot.activityName.rawArrayUnsafe[actId]];

        /// An irregular actuals event, with a group of its actual starts and one of its actual finishes.
        static TimelineNode makeImproperProgressActualsEvent(UnifiedDataset unified, List<TimelineNode> nodesLookup,
            FSharpValueOption<TimelineNode> parent, int timelineEventIdx, int periodId, Simulation.DiffSimulation sim,
            SimulationEventPartition partition, TargetFinishStats stats, PushPullSummary summary, Simulation.IrregularActuals actuals)
        {
            Types.ScheduleSnapshot before = sim.diff.before;
            int numActuals = actuals.actualStarts.Length + actuals.actualFinishes.Length;
            string repr = actuals.phase.IsFutureActuals ? "Future" : "Past";
            var children = new List<TimelineNode>();
            var props = new ImproperProgressActualsProps(timelineEventIdx, periodId, actuals.phase, numActuals,
                describe(new TextFragment($"{repr} Actual Date Adjustments", TextFragmentEmphasis.Strong),
                    new TextFragment($" ({numActuals})", TextFragmentEmphasis.Regular)),
                partition, stats, summary);
            TimelineNode node = addNode(nodesLookup, TimelineNodeType.NewImproperProgressActualsEvent(props), parent, timelineEventIdx, children);

            void addGroup(bool isStart, IReadOnlyList<ImproperProgressActualProps> actualProps)
            {
                if (actualProps.Count == 0)
                {
                    return;
                }
                var groupChildren = new List<TimelineNode>();
                var groupProps = new ImproperProgressActualsGroupProps(nodesLookup.Count + 1, periodId, actuals.phase, isStart,
                    actualProps.Count,
                    describe(new TextFragment(isStart ? "Actual Starts" : "Actual Finishes", TextFragmentEmphasis.Strong),
                        new TextFragment($" ({actualProps.Count})", TextFragmentEmphasis.Regular)));
                TimelineNode group = addNode(nodesLookup, TimelineNodeType.NewImproperProgressActualsGroup(groupProps),
                    FSharpValueOption<TimelineNode>.NewValueSome(node), children.Count, groupChildren);
                addColumnHeaderId(nodesLookup, group);
                foreach (ImproperProgressActualProps actual in actualProps)
                {
                    groupChildren.Add(addNode(nodesLookup, TimelineNodeType.NewImproperProgressActual(actual),
                        FSharpValueOption<TimelineNode>.NewValueSome(group), groupChildren.Count, new List<TimelineNode>()));
                }
                children.Add(group);
            }

            var starts = new List<ImproperProgressActualProps>();
            foreach (Simulation.IrregularActualStart start in actuals.actualStarts)
            {
                ActivityIrregularStartEvent evt = start.startEvent;
                starts.Add(new ImproperProgressActualProps(true, evt.actId, evt.beforeActualStart, evt.trueBeforeActualStart,
                    evt.afterActualStart, activityCode(unified, evt.actId), activityName(unified, before, evt.actId), start.beforeFloat,
                    start.afterFloat, start.hasImpact));
            }
            addGroup(true, starts);
            var finishes = new List<ImproperProgressActualProps>();
            foreach (Simulation.IrregularActualFinish finish in actuals.actualFinishes)
            {
                ActivityIrregularFinishEvent evt = finish.finishEvent;
                finishes.Add(new ImproperProgressActualProps(false, evt.actId, evt.beforeActualFinish, evt.trueBeforeActualFinish,
                    evt.afterActualFinish, activityCode(unified, evt.actId), activityName(unified, before, evt.actId), finish.beforeFloat,
                    finish.afterFloat, finish.hasImpact));
            }
            addGroup(false, finishes);
            return node;
        }

        /// A remaining duration adjustments event, with one child per adjusted activity.
        static TimelineNode makeDurationAdjustmentsEvent(UnifiedDataset unified, List<TimelineNode> nodesLookup,
            FSharpValueOption<TimelineNode> parent, int timelineEventIdx, int periodId, Simulation.DiffSimulation sim,
            SimulationEventPartition partition, TargetFinishStats stats, PushPullSummary summary, Simulation.DurationAdjustment[] adjustments)
        {
            Types.ScheduleSnapshot before = sim.diff.before;
            var children = new List<TimelineNode>();
            var props = new DurationAdjustmentsProps(timelineEventIdx, nodesLookup.Count + 1, periodId, adjustments.Length,
                describe(new TextFragment("Remaining Duration Adjustments", TextFragmentEmphasis.Strong),
                    new TextFragment($" ({adjustments.Length})", TextFragmentEmphasis.Regular)),
                partition, stats, summary);
            TimelineNode node = addNode(nodesLookup, TimelineNodeType.NewDurationAdjustmentsEvent(props), parent, timelineEventIdx, children);
            addColumnHeaderId(nodesLookup, node);
            foreach (Simulation.DurationAdjustment adjustment in adjustments)
            {
                var adjustmentProps = new DurationAdjustmentProps(adjustment.actId, adjustment.beforeRemainingDuration,
                    adjustment.afterRemainingDuration, activityCode(unified, adjustment.actId), activityName(unified, before, adjustment.actId),
                    adjustment.beforeFloat, adjustment.afterFloat, adjustment.hasImpact);
                children.Add(addNode(nodesLookup, TimelineNodeType.NewDurationAdjustment(adjustmentProps),
                    FSharpValueOption<TimelineNode>.NewValueSome(node), children.Count, new List<TimelineNode>()));
            }
            return node;
        }
    }
}
