using System;
using System.Linq;
using Da.Shared;
using Xunit;

namespace Da.Tests.Da
{
    // The timeline of an analysed dataset (TimelineModule): its period roots with the target finish stats the pipeline found,
    // and the sort keys of the revision groups.
    public class TimelineTests
    {
        [Fact]
        public void EachPeriodHasARootWithTheDelayOfItsPeriod()
        {
            var partitioned = DelayAnalysisTests.AnalyzeThreeWeeks();
            // Target finish stats are minutes from the project start.
            DateTime dateOf(int minute) => partitioned.unified.schedule.projectStart.AddMinutes(minute);
            TimelineNode[] roots = partitioned.timeline.periodRoots.rawArrayUnsafe;

            Assert.Equal(2, roots.Length);
            // period 0: B's longer remaining duration, a schedule revision, pushes the finish by 2 working days
            TargetFinishStats growth = TimelineModule.getTargetFinishStats(roots[0]);
            Assert.Equal(new DateTime(2024, 3, 22, 16, 0, 0), dateOf(growth.initial));
            Assert.Equal(new DateTime(2024, 3, 26, 16, 0, 0), dateOf(growth.Final));
            // All of the net change is a synthetic push, meaning schedule revision, not progress.
            Assert.Equal(growth.net, growth.syntheticPush);
            TimelineNode revised = Assert.Single(roots[0].childNodes, node => node.nodeType.IsScheduleRevisedEvent);
            // The root's net equals its single revised event's net, the period's only source of
            // delay.
            Assert.Equal(growth.net, TimelineModule.getTargetFinishStats(revised).net);
            // period 1: progress as planned, no delay
            TargetFinishStats asPlanned = TimelineModule.getTargetFinishStats(roots[1]);
            // Periods chain: a period's initial target finish is the previous period's final.
            Assert.Equal(growth.Final, asPlanned.initial);
            Assert.Equal(0, asPlanned.TotalPush + asPlanned.TotalPull);
        }

        static readonly (RevisionKey, RevisionKeyDirection) FloatBefore = (RevisionKey.FloatBefore, RevisionKeyDirection.Ascending);
        static readonly (RevisionKey, RevisionKeyDirection) FloatAfter = (RevisionKey.FloatAfter, RevisionKeyDirection.Ascending);
        static readonly (RevisionKey, RevisionKeyDirection) ActivityId = (RevisionKey.ActivityId, RevisionKeyDirection.Ascending);

        [Fact]
        public void ANewSortKeyTakesItsDefaultDirectionAndAnEquivalentKeyKeepsTheOneItReplaces()
        {
            // every group sorts by the float before; the remaining duration revisions by the float before, after, activity id
            var k = Enumerable.Repeat(FloatBefore, 14).Append(FloatBefore).Append(FloatAfter).Append(ActivityId)
                .Concat(Enumerable.Repeat(FloatBefore, 13)).ToArray();
            var keys = new TimelineModule.RevisionSortKeys(k[0], k[1], k[2], k[3], k[4], k[5], k[6], k[7], k[8], k[9], k[10], k[11], k[12], k[13], k[14],
                k[15], k[16], k[17], k[18], k[19], k[20], k[21], k[22], k[23], k[24], k[25], k[26], k[27], k[28], k[29]);
            SyntheticEventKind kind = SyntheticEventKind.ForecastDurationChangedKind;

            // a key not in the list goes in first, descending as counts and changes sort, and the last key drops out
            var byChange = TimelineModule.updateRevisionKey(kind, 1, RevisionKey.DeltaAbsValue, keys);
            Assert.Equal(new[] { (RevisionKey.DeltaAbsValue, RevisionKeyDirection.Descending), FloatBefore, FloatAfter },
                TimelineModule.getKeyArray(kind, byChange));
            // the signed change stands for the absolute one, in its place and with its direction
            var ascending = TimelineModule.updateRevisionKeyDirection(kind, 1, RevisionKeyDirection.Ascending, byChange);
            // Putting Delta in slot 3 removes the equivalent DeltaAbsValue from slot 1, and the
            // later keys move up.
            var bySignedChange = TimelineModule.updateRevisionKey(kind, 3, RevisionKey.Delta, ascending);
            Assert.Equal(new[] { FloatBefore, FloatAfter, (RevisionKey.Delta, RevisionKeyDirection.Ascending) },
                TimelineModule.getKeyArray(kind, bySignedChange));
            // the other groups' keys stay
            Assert.Equal(TimelineModule.getKeyArray(SyntheticEventKind.LagChangedKind, keys),
                TimelineModule.getKeyArray(SyntheticEventKind.LagChangedKind, bySignedChange));
        }
    }
}
