using System;
using System.Collections.Generic;
using Drarotro;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using Xunit;

namespace Da.Tests.DrarotroShared
{
    public class EqualityTests
    {
        /// <summary>
        /// One shared empty date value fills every optional date field in these fixtures.
        /// </summary>
        static readonly FSharpValueOption<DateTime> None = FSharpValueOption<DateTime>.ValueNone;

        /// <summary>
        /// The second id is offset by 100 so it never equals the index, e.g. index 2 gives 102.
        /// </summary>
        static Activity MakeActivity(int id, string code) =>
            new Activity(id, 100 + id, 0, 0, code, "Activity " + code, ActivityType.TaskDependent, ActivityConstraint.AsSoonAsPossible,
                PercentCompleteType.Duration, 480, 480, 0.0, None, None, None, None, None, None, None, (None, None), None);

        /// <summary>Three activities in a chain A -> B -> C; the lag of B -> C is given.</summary>
        internal static Schedule MakeSchedule(int lagOfSecondRelationship)
        {
            var activities = new[] { MakeActivity(0, "A"), MakeActivity(1, "B"), MakeActivity(2, "C") };
            var ab = new Relationship(0, 0, 1, RelationshipType.FS, 0);
            // The lag of B -> C is the only input that varies between schedules.
            var bc = new Relationship(1, 1, 2, RelationshipType.SS, lagOfSecondRelationship);
            var calculated = new ActivityCalculatedFields[3];
            var calculatedDates = new ActivityCalculatedStartAndFinishDates[3];
            // Every activity gets identical calculated fields and dates, so these can never be the
            // source of a difference.
            for (int i = 0; i < 3; i++)
            {
                calculated[i] = new ActivityCalculatedFields(None, None, None, None, FSharpValueOption<int>.ValueNone, FSharpValueOption<int>.ValueNone, FSharpValueOption<bool>.ValueNone);
                calculatedDates[i] = new ActivityCalculatedStartAndFinishDates(new DateTime(2024, 3, 4), new DateTime(2024, 3, 5));
            }
            var projectInfo = new ProjectInfo(1, "file.xer", System.Text.Encoding.UTF8, "P1", "Project 1", FSharpValueOption<DateTime>.NewValueSome(new DateTime(2024, 3, 4)),
                FSharpValueOption<DateTime>.NewValueSome(new DateTime(2024, 3, 4)), None, None, None, FSharpValueOption<int>.NewValueSome(0), CriticalPathType.LongestPath, false, false);
            // Predecessor lists are indexed by the later activity (C holds bc) and successor lists
            // by the earlier one (B holds bc). Both lists share the same relationship instances.
            return new Schedule(projectInfo, new ScheduleStatistics(3, 2), new TypedIndexArray<Activity>(activities),
                new TypedIndexArray<ActivityCalculatedFields>(calculated), new TypedIndexArray<ActivityCalculatedStartAndFinishDates>(calculatedDates),
                new TypedIndexArray<int>(new int[3]),
                new TypedIndexArray<Relationship[]>(new[] { new Relationship[0], new[] { ab }, new[] { bc } }),
                new TypedIndexArray<Relationship[]>(new[] { new[] { ab }, new[] { bc }, new Relationship[0] }),
                new Dictionary<int, ExternalRelationship[]>(), new Dictionary<int, ExternalRelationship[]>(),
                new TypedIndexArray<Calendar>(new[] { CalendarsTests.FiveDayCalendar() }),
                new TypedIndexArray<WbsNode>(new[] { new WbsNode(0, 1, FSharpValueOption<int>.ValueNone, "P1", "Project 1", 0) }), 0,
                TypedIndexArray<ActivityCode>.Empty, new TypedIndexArray<TypedIndexArray<int>>(new[] { TypedIndexArray<int>.Empty, TypedIndexArray<int>.Empty, TypedIndexArray<int>.Empty }),
                new SchedulingOptions(ProgressedSchedulingMode.RetainedLogic, LagCalendarMode.PredActivity, StartToStartLagMode.EarlyStart, true));
        }

        [Fact]
        public void SchedulesThatDifferInOneRelationshipAreNotEqual()
        {
            // Two schedules built by separate calls must compare equal, so the comparison does not
            // depend on object identity.
            Assert.True(Equality.areSchedulesEqual(MakeSchedule(60), MakeSchedule(60)).IsEqual);

            var result = Equality.areSchedulesEqual(MakeSchedule(60), MakeSchedule(120));
            Assert.True(result.IsNotEqual);
            // The lag difference must be reported in a message that names predecessors.
            Assert.Contains("predecessors", ((Equality.EqualityResult.NotEqual)result).Item);
        }
    }
}
