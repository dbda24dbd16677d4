using Da;
using Da.Shared;
using Drarotro;
using Drarotro.Scheduling;
using UtilFs.Collections;
using Xunit;

namespace Da.Tests.Da
{
    public class BaseRulesTests
    {
        /// <summary>
        /// Wraps the given values, in order, as a TypedIndexArray.
        /// </summary>
        static TypedIndexArray<T> Tia<T>(params T[] values) => new TypedIndexArray<T>(values);

        [Fact]
        public void LinkStylesFollowActivityAndDrivingFlags()
        {
            // Relationship 0: a task (0) driving a task (1) finish to start; relationship 1 from a start milestone (2).
            var activities = Tia(new ActivityInputs(0, 0, (int)ActivityType.TaskDependent, -1, 0, 0, int.MaxValue, int.MaxValue, 0),
                new ActivityInputs(1, 0, (int)ActivityType.TaskDependent, -1, 0, 0, int.MaxValue, int.MaxValue, 0),
                new ActivityInputs(2, 0, (int)ActivityType.StartMilestone, -1, 0, 0, int.MaxValue, int.MaxValue, 0));
            // Tasks 0 and 1 get only the last flag and the start milestone only the third. The
            // expected styles below follow which end of the predecessor that flag marks.
            var finishDriven = new WeakCriticality(false, false, false, true);
            var startDriven = new WeakCriticality(false, false, true, false);
            var criticality = Tia(finishDriven, finishDriven, startDriven);

            // Only one relationship is styled: relationship 0, from `pred` to activity 1, with
            // one-element active and driving arrays.
            LinkStyle Style(bool active, bool driving, RelationshipType type, int pred) =>
                Helpers.getLinkStyle(activities, Tia(active), Tia(driving), criticality, 0, type, pred, 1);

            // An inactive link is NotActive even when it is driving.
            Assert.Equal(LinkStyle.NotActive, Style(false, true, RelationshipType.FS, 0));
            // An active link that does not drive is Inactive, whatever its type.
            Assert.Equal(LinkStyle.Inactive, Style(true, false, RelationshipType.FS, 0));
            // A driving FS link from a task whose finish flag is set is Red.
            Assert.Equal(LinkStyle.Red, Style(true, true, RelationshipType.FS, 0));
            // The same task's start flag is clear, so a driving SS link from it is only Yellow.
            Assert.Equal(LinkStyle.Yellow, Style(true, true, RelationshipType.SS, 0));
            // From a start milestone a finish-to-start link is a start-to-start one: its start drives it.
            Assert.Equal(LinkStyle.Red, Style(true, true, RelationshipType.FS, 2));
        }

        [Fact]
        public void WorkingDurationsReadInMinutesHoursOrDays()
        {
            // 8 hours a day. Worked values: 45 minutes stay minutes, 90 minutes are 1.5 hours, and
            // -960 minutes are -16 hours, which is -2 days of 8 hours.
            var factors = new TimeConversionFactors(8, 40, 172, 2000);
            Assert.Equal("45 wm", Helpers.getWorkingDurationString(factors, 45));
            Assert.Equal("1.5 wh", Helpers.getWorkingDurationString(factors, 90));
            Assert.Equal("-2 wd", Helpers.getWorkingDurationString(factors, -960));
        }

        [Fact]
        public void EncodingsAreFoundByCodePageAndName()
        {
            // Code page 1252 is the first entry of Types.encodings.
            Assert.Equal(0, Types.tryGetEncodingIdxByCodePage(1252).Value);
            Assert.Equal("Windows-1251", Types.encodings[Types.tryGetEncodingIdxByName("Windows-1251").Value].name);
            // An unknown code page gives None rather than throwing.
            Assert.True(Types.tryGetEncodingIdxByCodePage(424242).IsNone);
        }

        [Fact]
        public void SyntheticEventKindsMapToTheSharedRevisionKinds()
        {
            // Each synthetic kind maps to the shared kind of the same name.
            Assert.Equal(RevisionKind.StructureChanged, SyntheticEventKindModule.toSharedEnum(SyntheticEventKind.StructureChangedKind));
            Assert.Equal(RevisionKind.LagChanged, SyntheticEventKindModule.toSharedEnum(SyntheticEventKind.LagChangedKind));
            Assert.Equal(RevisionKind.SchedulingOptionChanged, SyntheticEventKindModule.toSharedEnum(SyntheticEventKind.SchedulingOptionChangedKind));
        }
    }
}
