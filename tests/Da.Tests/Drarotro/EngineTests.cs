using System;
using System.Collections.Generic;
using System.Linq;
using Da.Tests.DrarotroShared;
using Drarotro;
using Drarotro.Scheduling;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using Xunit;

namespace Da.Tests.Drarotro
{
    /// <summary>
    /// Engine tests build schedules directly, on the five-day calendar from CalendarsTests, and
    /// compare the engine's dates with worked-out dates.
    /// </summary>
    public class EngineTests
    {
        static readonly FSharpValueOption<DateTime> None = FSharpValueOption<DateTime>.ValueNone;
        static FSharpValueOption<DateTime> Some(DateTime d) => FSharpValueOption<DateTime>.NewValueSome(d);
        /// <summary>
        /// Working minutes in one 8-hour day of the five-day calendar.
        /// </summary>
        const int Day = 480;

        /// <summary>
        /// Unless given, the constraint is as soon as possible and every date, the actual start
        /// included, is none.
        /// </summary>
        static Activity Act(int id, string code, int remaining, ActivityType type = ActivityType.TaskDependent, ActivityConstraint constraint = null,
            FSharpValueOption<DateTime> actualStart = default) =>
            new Activity(id, 100 + id, 0, 0, code, code, type, constraint ?? ActivityConstraint.AsSoonAsPossible, PercentCompleteType.Duration,
                remaining, remaining, 0.0, None, None, actualStart, None, None, None, None, (None, None), None);

        /// <summary>A schedule on the 5-day calendar (8h a day) with its data date on Monday 4 March 2024, 08:00.</summary>
        internal static Schedule MakeSchedule(Activity[] activities, params Relationship[] relationships) =>
            MakeSchedule(ProgressedSchedulingMode.RetainedLogic, activities, relationships);

        /// <summary>
        /// Predecessor and successor lists are built in the order of the activities and matched on
        /// Id, so each activity's id must equal its position in the array.
        /// </summary>
        internal static Schedule MakeSchedule(ProgressedSchedulingMode progressMode, Activity[] activities, params Relationship[] relationships)
        {
            var preds = activities.Select(a => relationships.Where(r => r.SuccActId == a.Id).ToArray()).ToArray();
            var succs = activities.Select(a => relationships.Where(r => r.PredActId == a.Id).ToArray()).ToArray();
            // The data date, Monday 4 March 08:00, is passed in two places.
            var projectInfo = new ProjectInfo(1, "test.xer", System.Text.Encoding.UTF8, "P1", "Project 1", Some(new DateTime(2024, 3, 4, 8, 0, 0)),
                Some(new DateTime(2024, 3, 4, 8, 0, 0)), None, None, None, FSharpValueOption<int>.NewValueSome(0), CriticalPathType.NewTotalFloatMinutesAtMost(0), false, false);
            return new Schedule(projectInfo, new ScheduleStatistics(activities.Length, relationships.Length), new TypedIndexArray<Activity>(activities),
                new TypedIndexArray<ActivityCalculatedFields>(new ActivityCalculatedFields[activities.Length]),
                new TypedIndexArray<ActivityCalculatedStartAndFinishDates>(new ActivityCalculatedStartAndFinishDates[activities.Length]),
                new TypedIndexArray<int>(new int[activities.Length]), new TypedIndexArray<Relationship[]>(preds), new TypedIndexArray<Relationship[]>(succs),
                new Dictionary<int, ExternalRelationship[]>(), new Dictionary<int, ExternalRelationship[]>(),
                new TypedIndexArray<Calendar>(new[] { CalendarsTests.FiveDayCalendar() }), TypedIndexArray<WbsNode>.Empty, 0,
                TypedIndexArray<ActivityCode>.Empty, new TypedIndexArray<TypedIndexArray<int>>(new TypedIndexArray<int>[activities.Length]),
                new SchedulingOptions(progressMode, LagCalendarMode.PredActivity, StartToStartLagMode.EarlyStart, true));
        }

        /// <summary>
        /// Always a date in March 2024, on the hour.
        /// </summary>
        static DateTime D(int day, int hour) => new DateTime(2024, 3, day, hour, 0, 0);

        [Fact]
        public void CalculatesEarlyDatesAndFloats()
        {
            // E may not start before Monday 11 March 08:00, although its predecessors let it start
            // on Friday 8 March.
            var startOnOrAfter = ActivityConstraint.NewEarlyDate((EarlyDateConstraint.NewStartOnOrAfter(D(11, 8)), FSharpValueOption<LateDateConstraint>.ValueNone));
            var schedule = MakeSchedule(new[]
                {
                    Act(0, "A", Day, actualStart: Some(D(1, 8))), // in progress: one day left at the data date
                    Act(1, "B", 3 * Day),
                    Act(2, "C", Day),
                    Act(3, "D", Day),
                    Act(4, "E", 2 * Day, constraint: startOnOrAfter),
                    Act(5, "F", 0, ActivityType.FinishMilestone),
                },
                new Relationship(0, 0, 1, RelationshipType.FS, 0),
                new Relationship(1, 1, 2, RelationshipType.SS, Day),
                new Relationship(2, 1, 3, RelationshipType.FF, 0),
                new Relationship(3, 2, 4, RelationshipType.FS, 0),
                new Relationship(4, 3, 4, RelationshipType.FS, 0),
                new Relationship(5, 4, 5, RelationshipType.FS, 0));

            // Create checks the schedule first and can return an error, as in
            // SchedulesThatCannotBeCalculatedAreRefused.
            var created = CalculationScheduleModule.Create(schedule);
            Assert.True(created.IsOk);
            var calculation = created.ResultValue;
            var dates = calculation.Calculate();

            // Dates are listed in activity order, which is also the order of StartDates and
            // FinishDates.
            var expected = new[]
            {
                (D(1, 8), D(4, 17)),   // A: its actual start; the remaining day is Monday
                (D(5, 8), D(7, 17)),   // B: after A, Tuesday to Thursday
                (D(6, 8), D(6, 17)),   // C: one working day after B starts
                (D(7, 8), D(7, 17)),   // D: finishes with B
                (D(11, 8), D(12, 17)), // E: held by its start-on-or-after constraint
                (D(12, 17), D(12, 17)),// F: when E finishes
            };
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i].Item1, dates.StartDates.rawArrayUnsafe[i]);
                Assert.Equal(expected[i].Item2, dates.FinishDates.rawArrayUnsafe[i]);
            }

            // E and F make the project's finish: no float. D could finish on Friday instead: one day.
            var floats = calculation.backwardPassOutput.actFinishTotalFloats.rawArrayUnsafe;
            // Float arrays are indexed by the engine's own ids. IndexOf turns a schedule position
            // into that id through actInputsIdToScheduleId.
            int IdOf(int scheduleId) => Array.IndexOf(calculation.actInputsIdToScheduleId, scheduleId);
            Assert.Equal(0, floats[IdOf(4)]);
            Assert.Equal(0, floats[IdOf(5)]);
            // D finishes Thursday 7 March, but E cannot start until Monday 11, so D has Friday to
            // spare: 480 minutes.
            Assert.Equal(Day, floats[IdOf(3)]);
        }

        [Fact]
        public void OutOfSequenceProgressWaitsUnderRetainedLogicAndNotUnderProgressOverride()
        {
            // B started before its predecessor A finished; both are in progress at the data date.
            DateTime Finish(ProgressedSchedulingMode mode)
            {
                // A has two days left at the data date, so it finishes Tuesday 5 at 17:00. Under
                // retained logic B waits for that and does its day on Wednesday 6. Under progress
                // override B works on Monday 4.
                var schedule = MakeSchedule(mode, new[] { Act(0, "A", 2 * Day, actualStart: Some(D(1, 8))), Act(1, "B", Day, actualStart: Some(D(1, 13))) },
                    new Relationship(0, 0, 1, RelationshipType.FS, 0));
                return CalculationScheduleModule.Create(schedule).ResultValue.Calculate().FinishDates.rawArrayUnsafe[1];
            }

            Assert.Equal(D(6, 17), Finish(ProgressedSchedulingMode.RetainedLogic));
            Assert.Equal(D(4, 17), Finish(ProgressedSchedulingMode.ProgressOverride));
        }

        [Fact]
        public void SchedulesThatCannotBeCalculatedAreRefused()
        {
            // A loop of relationships
            var schedule = MakeSchedule(new[] { Act(0, "A", Day), Act(1, "B", Day), Act(2, "C", Day) },
                new Relationship(0, 0, 1, RelationshipType.FS, 0),
                new Relationship(1, 1, 2, RelationshipType.FS, 0),
                new Relationship(2, 2, 1, RelationshipType.SS, 0));
            // B→C (FS) and C→B (SS) form the loop; A only leads into it.
            var created = CalculationScheduleModule.Create(schedule);
            Assert.True(created.IsError);
            var cycle = Assert.IsType<CalculationScheduleModule.CreationError.CycleDetected>(created.ErrorValue);
            // Only the activities on the loop are reported, in the order B, C.
            Assert.Equal(new[] { "B", "C" }, cycle.Item.Select(a => a.Code).ToArray());

            // A schedule read without its calendars' work weeks
            var options = new XerParser.Options(XerParser.CalculatedFieldsToParse.NoCalculatedFields, true, XerParser.CalendarMode.NoCalendarData);
            // Read with NoCalendarData, the schedule lacks the work weeks that Create needs, so it
            // is refused.
            var parsed = XerParser.ParseSchedule(System.Threading.CancellationToken.None, FSharpValueOption<System.Text.Encoding>.ValueNone, options, XerParserTests.Project("P1"));
            Assert.True(CalculationScheduleModule.Create(parsed.ResultValue.Schedule).ErrorValue.IsScheduleParsedWithoutFullCalendarDataMode);
        }
    }
}
