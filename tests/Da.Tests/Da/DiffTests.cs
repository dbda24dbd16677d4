using System;
using System.Collections.Generic;
using Drarotro;
using Drarotro.Scheduling;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using Xunit;

namespace Da.Tests.Da
{
    public class DiffTests
    {
        /// <summary>
        /// int.MaxValue is the "no value" marker in the int columns, e.g. an actual start of None
        /// means the activity has not started.
        /// </summary>
        const int None = int.MaxValue;

        static TypedIndexArray<T> Of<T>(params T[] items) => new TypedIndexArray<T>(items);

        // A snapshot of three activities and one relationship (0 -> 2); everything but existence, actual starts and
        // the data date is the same in every snapshot.
        static Types.ScheduleSnapshot Snapshot(int projectId, int dataDate, bool[] activityExists, int[] actualStarts, bool relationshipExists) =>
            new Types.ScheduleSnapshot(projectId, null, Guid.Empty, dataDate, FSharpValueOption<int>.ValueNone,
                Of(true), Of(0), Of(new Types.UnifiedCalendarVersion[] { null }),
                Of(activityExists), Of(0, 0, 0), Of(ActivityType.TaskDependent, ActivityType.TaskDependent, ActivityType.TaskDependent),
                Of(ActivityConstraint.AsSoonAsPossible, ActivityConstraint.AsSoonAsPossible, ActivityConstraint.AsSoonAsPossible),
                Of(None, None, None), Of(4800, 4800, 4800), Of(4800, 4800, 4800), Of(0.0, 0.0, 0.0),
                Of(actualStarts), Of(None, None, None), Of(0, 0, 0), Of(10, 11, 12),
                new Dictionary<int, ValueTuple<int, int>>(), new Dictionary<int, ExternalEarlyStartDate>(),
                new Dictionary<int, int>(), Array.Empty<int>(),
                Of(relationshipExists), Of(0),
                new Dictionary<int, Types.ExternalRelationshipWithDrivingDate[]>(), new Dictionary<int, Types.ExternalRelationshipWithDrivingDate[]>(),
                Array.Empty<int>(), false, false, StartToStartLagMode.EarlyStart, ProgressedSchedulingMode.RetainedLogic,
                Array.Empty<int>(), Array.Empty<AlignedActivityEntry<int, FSharpValueOption<int>, FSharpValueOption<int>, FSharpValueOption<int>>>(),
                Of(100, 101, 102), Of(None, None, None));

        /// <summary>
        /// Shared by every snapshot here. Relationship 0 only counts where a snapshot's single
        /// relationshipExists flag is true, so it is absent in Before and present in After.
        /// </summary>
        static readonly TypedIndexArray<Types.UnifiedRel> Relationships = Of(new Types.UnifiedRel(0, 0, 2, RelationshipType.FS));

        // Period from 1000 to 2000: activity 0 starts at 1500, activity 1 gets an actual start dated 500 (before the
        // previous data date), and activity 2 appears with a relationship from activity 0.
        static readonly Types.ScheduleSnapshot Before = Snapshot(0, 1000, new[] { true, true, false }, new[] { None, None, None }, false);
        /// <summary>
        /// The actual starts are judged against the two data dates. 1500 lies between 1000 and
        /// 2000; 500 lies before 1000.
        /// </summary>
        static readonly Types.ScheduleSnapshot After = Snapshot(1, 2000, new[] { true, true, true }, new[] { 1500, 500, None }, true);

        [Fact]
        public void ActualStartsInThePeriodAreProgressAndEarlierOnesAreIrregularPastStarts()
        {
            // The 7 is only carried through to diff.id. The false flag keeps irregular actual
            // starts apart from progress; the next test sets it to true.
            DiffedSnapshots diff = DelayCalculation.diffSnapshots(false, Relationships, 7, Before, After);

            Assert.Equal(7, diff.id);
            Assert.Equal(new[] { new ActivityStartedEvent(0, 1500, false) }, diff.actualStarts);
            // Activity 1's start of 500 is earlier than Before's data date of 1000. It is reported
            // here rather than among the actual starts.
            Assert.Equal(new[] { new ActivityIrregularStartEvent(1, None, None, 500) }, diff.irregularPastActualStarts);
            Assert.Empty(diff.irregularFutureActualStarts);
            Assert.Empty(diff.actualStartImproperlyChangedEvents);
            Assert.Empty(diff.lagChangedEvents);

            // Activity 2 exists only in After, so it forms one added fragnet. Its relationship
            // comes from activity 0, which already existed, so it is an external predecessor
            // rather than an internal relationship.
            var batch = Assert.Single(diff.structureChangeBatches);
            var fragnet = Assert.Single(batch.addedFragnets);
            Assert.Equal(new[] { 2 }, fragnet.activities);
            Assert.Equal(new[] { 0 }, fragnet.externalPredRelationships);
            Assert.Empty(fragnet.internalRelationships);
            Assert.Empty(batch.removedFragnets);
            Assert.Empty(batch.addedSingleRelationships);
        }

        [Fact]
        public void IrregularActualsTreatedAsProgressStartAtTheNearestEndOfThePeriod()
        {
            DiffedSnapshots diff = DelayCalculation.diffSnapshots(true, Relationships, 0, Before, After);

            // With the flag on, 500 is moved to 1000, the period end nearest to it, and the
            // event's flag is true. Assert.Equal compares in order, so 1000 is expected ahead of
            // 1500.
            Assert.Equal(new[] { new ActivityStartedEvent(1, 1000, true), new ActivityStartedEvent(0, 1500, false) }, diff.actualStarts);
            Assert.Empty(diff.irregularPastActualStarts);
        }

        [Fact]
        public void ARecordedActualStartThatChangesIsAnImproperChange()
        {
            // Activity 0's recorded start moves from 1500 to 1400. Activity 1 keeps 500, and
            // existence is unchanged.
            var later = Snapshot(2, 3000, new[] { true, true, true }, new[] { 1400, 500, None }, true);

            DiffedSnapshots diff = DelayCalculation.diffSnapshots(false, Relationships, 1, After, later);

            // A start that was already recorded and then changes is neither a new start nor a
            // structure change. Activity 1's unchanged 500 raises nothing again.
            Assert.Empty(diff.actualStarts);
            Assert.Empty(diff.irregularPastActualStarts);
            Assert.Empty(diff.structureChangeBatches);
            var changed = Assert.Single(diff.actualStartImproperlyChangedEvents);
            Assert.Equal(0, changed.actId);
            Assert.Equal(FSharpValueOption<int>.NewValueSome(1400), changed.afterActualStart);
        }
    }
}
