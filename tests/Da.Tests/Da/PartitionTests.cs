using System;
using Drarotro.Scheduling;
using UtilFs.Collections;
using Xunit;
using static Da.Simulation;

namespace Da.Tests.Da
{
    // The partition stage's rules on a period's simulation events: how the schemes cut the events into timeline
    // partitions, the target finish stats of a partition, and the activities' timeline intervals and instants.
    public class PartitionTests
    {
        /// <summary>
        /// Event times and changes are in minutes, so one day is 1440 of them.
        /// </summary>
        const int Day = 1440;
        static readonly DateTime Monday = new DateTime(2020, 1, 6);

        /// <summary>
        /// Only the events vary between tests; every other constructor argument is the same fixed
        /// filler.
        /// </summary>
        static DiffSimulation Sim(params SimulationEvent[] events) =>
            new DiffSimulation(null, null, null, new TypedIndexArray<SimulationEvent>(events), 0, 0, null, default, null, null, null, null,
                null, -1, -1, -1, -1, -1, -1, -1, -1, 10 * Day, -1, 10 * Day, 0, 0, 0, 0, null, null, null);

        /// <summary>
        /// One critical stalling interval for the given activity, as the whole detail of an
        /// interval event.
        /// </summary>
        static SimulationEventDetail Stalling(int actId) =>
            SimulationEventDetail.NewInterval(new[] { new ActivityInterval(actId, IntervalStatus.Stalling, Criticality.Critical) });

        // a two-day stall pushing 600 minutes, a jump pulling 100 at its end, then a forward pass mode change and one more day
        static DiffSimulation TwoDaysThenModeChange() => Sim(
            new SimulationEvent(0, 0, 2 * Day, 600, Stalling(0)),
            new SimulationEvent(1, 2 * Day, 2 * Day, -100, SimulationEventDetail.NewFinishJumps(new[] { new FinishJump(0, false, false) })),
            new SimulationEvent(2, 2 * Day, 2 * Day, 50, new SimulationEventDetail.ForwardPassModeChangedTo(ForwardPassMode.SDA)),
            new SimulationEvent(3, 2 * Day, 3 * Day, 0, Stalling(0)));

        [Fact]
        public void CompressedKeepsEachProgressRunWholeAndStandAloneEventsApart()
        {
            // The stall and the jump at its end make one progress run (0 to 2880, events 0 to 1).
            // The mode change and the last stall each stand alone, even though all three share
            // 2880.
            Assert.Equal(new[]
            {
                new SimulationEventPartition(0, 2 * Day, 0, 1),
                new SimulationEventPartition(2 * Day, 2 * Day, 2, 2),
                new SimulationEventPartition(2 * Day, 3 * Day, 3, 3),
            }, TimelineModule.partitionSimulationCompressed(TwoDaysThenModeChange()));
        }

        [Fact]
        public void DailyCutsProgressAtMidnightAndWeeklyAtMonday()
        {
            DiffSimulation sim = TwoDaysThenModeChange();
            // The daily cut splits the two-day stall at 1440. The first day holds only event 0.
            // The second day holds event 0 again, plus event 1, which falls at its end.
            Assert.Equal(new[]
            {
                new SimulationEventPartition(0, Day, 0, 0),
                new SimulationEventPartition(Day, 2 * Day, 0, 1),
                new SimulationEventPartition(2 * Day, 2 * Day, 2, 2),
                new SimulationEventPartition(2 * Day, 3 * Day, 3, 3),
            }, TimelineModule.partitionSimulationDaily(Monday, sim));
            // 2020-01-06 is a Monday and the three days end before the next one, so the weekly cut
            // adds no cut and matches the compressed one.
            Assert.Equal(TimelineModule.partitionSimulationCompressed(sim), TimelineModule.partitionSimulationWeekly(Monday, sim));
        }

        [Fact]
        public void StatsShareACutIntervalAndCountAStandAloneChangeAsProgress()
        {
            DiffSimulation sim = TwoDaysThenModeChange();
            SimulationEventPartition[] days = TimelineModule.partitionSimulationDaily(Monday, sim);
            // the rule of TimelineModule.targetFinishStats: a cut interval counts its overlap with the partition,
            // with the sign of its change
            Assert.Equal(new TargetFinishStats(5, Day, 0, 0, 0, Day), TimelineModule.compileTargetFinishStats(sim, 5, days[0]));
            // On day 1 the stall again overlaps 1440. The jump's change of -100 shows as 100 and
            // takes the last field to 1340.
            Assert.Equal(new TargetFinishStats(5, Day, 0, 100, 0, Day - 100), TimelineModule.compileTargetFinishStats(sim, 5, days[1]));
            // The mode change is instantaneous, yet its 50 counts as progress in full.
            Assert.Equal(new TargetFinishStats(5, 50, 0, 0, 0, 50), TimelineModule.compileTargetFinishStats(sim, 5, days[2]));
        }

        [Fact]
        public void IntervalsOfOneKindJoinAndEarlyActualsBecomeInstants()
        {
            // Activity 1 stalls across two events, while activity 0 executes normally and then has
            // an early actual in a recovery event.
            DiffSimulation sim = Sim(
                new SimulationEvent(0, 0, Day, 0, Stalling(1)),
                new SimulationEvent(1, Day, 2 * Day, 0, SimulationEventDetail.NewInterval(new[]
                {
                    new ActivityInterval(1, IntervalStatus.Stalling, Criticality.Critical),
                    new ActivityInterval(0, IntervalStatus.ExecutingNormally, Criticality.Critical),
                })),
                new SimulationEvent(2, 2 * Day, 2 * Day, 0, SimulationEventDetail.NewRecovery(new RecoveryDetails(
                    Array.Empty<OutOfBandActivityProgress>(), new[] { new EarlyActual(0, 3 * Day, 0, true, false, true) }))));

            // The first argument sizes the per-activity arrays for ids 0 and 1.
            global::TimelineAggregation.TimelineIntervalsAndInstants result =
                global::TimelineAggregation.collectTimelineIntervalsAndInstants(2, new[] { sim });

            // Normal execution gives no timeline interval.
            Assert.Empty(result.ActivityIntervals.rawArrayUnsafe[0]);
            // The two stalling events of activity 1 are adjacent and of one kind, so they join
            // into one interval from 0 to 2880.
            Assert.Equal(new[] { new Shared.ActivityTimelineInterval(0, 2 * Day, TimelineSubEventType.Stall) },
                result.ActivityIntervals.rawArrayUnsafe[1]);
            // The early start instant takes the recovery event's time (2880), not the 4320 held in
            // the early actual.
            Assert.Equal(new[] { new Shared.ActivityTimelineInstant(2 * Day, TimelineSubEventType.EarlyStart) },
                result.ActivityInstants.rawArrayUnsafe[0]);
        }
    }
}
