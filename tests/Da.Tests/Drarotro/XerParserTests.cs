using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Da.Tests.DrarotroShared;
using Drarotro;
using Drarotro.Scheduling;
using Microsoft.FSharp.Core;
using Xunit;

namespace Da.Tests.Drarotro
{
    /// <summary>
    /// The other test classes use TwoProjects and Project as their source file and project.
    /// </summary>
    public class XerParserTests
    {
        /// <summary>
        /// The file is expected in the Data folder next to the test assembly.
        /// </summary>
        internal static readonly string TwoProjects = Path.Combine(AppContext.BaseDirectory, "Data", "two-projects.xer");

        static readonly XerParser.Options AllFields = new XerParser.Options(XerParser.CalculatedFieldsToParse.AllCalculatedFields, true, XerParser.CalendarMode.FullCalendarData);

        /// <summary>
        /// Single throws if the code is missing or appears more than once.
        /// </summary>
        internal static ProjectInfo Project(string code) =>
            XerParser.ParseProjectInfos(FSharpValueOption<Encoding>.ValueNone, TwoProjects).ResultValue.normalProjects.Single(p => p.ProjectId == code);

        [Fact]
        public void ListsTheProjectsOfAFile()
        {
            var result = XerParser.ParseProjectInfos(FSharpValueOption<Encoding>.ValueNone, TwoProjects);
            Assert.True(result.IsOk);
            var projects = result.ResultValue.normalProjects;
            Assert.Equal(new[] { "P1", "P2" }, projects.Select(p => p.ProjectId).ToArray());
            Assert.Equal("Project One", projects[0].ProjectName);
            Assert.Equal(new DateTime(2024, 3, 4, 8, 0, 0), projects[0].DataDate.Value);
        }

        [Fact]
        public void ParsesAScheduleThatTheEngineRecalculatesAlike()
        {
            var result = XerParser.ParseSchedule(CancellationToken.None, FSharpValueOption<Encoding>.ValueNone, AllFields, Project("P1"));
            Assert.True(result.IsOk);
            var schedule = result.ResultValue.Schedule;

            Assert.Equal(new[] { "A", "B", "C", "D", "E", "F" }, schedule.Activities.rawArrayUnsafe.Select(a => a.Code).ToArray());
            var e = schedule.Activities.rawArrayUnsafe[4];
            var constraint = Assert.IsType<ActivityConstraint.EarlyDate>(e.ActivityConstraint);
            Assert.IsType<EarlyDateConstraint.StartOnOrAfter>(constraint.Item.Item1);
            // Two working days of 480 minutes.
            Assert.Equal(2 * 480, e.RemainingDuration);
            Assert.Equal(ActivityType.FinishMilestone, schedule.Activities.rawArrayUnsafe[5].ActivityType);
            // C follows B start to start, one day later
            var bc = schedule.Predecessors.rawArrayUnsafe[2].Single();
            // Predecessors are listed by successor position: entry 2 is C, and its predecessor 1
            // is B.
            Assert.Equal((1, RelationshipType.SS, 480), (bc.PredActId, bc.RelationshipType, bc.Lag));
            // F's successor is in the other project
            Assert.Equal("P1", schedule.ProjectInfo.ProjectId);
            // Keyed by activity position: 5 is F.
            Assert.Equal("Y", schedule.ActivitiesWithExternalSuccessors[5].Single().ActivityCode);
            // WBS and activity code
            Assert.Equal("Construction", schedule.WbsNodes.rawArrayUnsafe[schedule.Activities.rawArrayUnsafe[1].WbsId].Name);
            // Node 1, the BUILD node, has node 0 as its parent.
            Assert.Equal(0, schedule.WbsNodes.rawArrayUnsafe[1].ParentId.Value);
            Assert.Equal("SUP", schedule.ActivityCodes.rawArrayUnsafe[0].Values.rawArrayUnsafe[schedule.ActivityCodeAssignments.rawArrayUnsafe[4].rawArrayUnsafe[0]].Code);

            // The calendar: Mon-Fri 8 hours, with Wednesday 6 March off
            var calendar = schedule.Calendars.rawArrayUnsafe[0];
            Assert.Equal(new DateTime(2024, 3, 6), calendar.Exceptions.Single().Date);
            // From Monday 4 to Saturday 9 there are five weekdays, less the Wednesday holiday,
            // which gives 4 × 480 = 1920 minutes.
            Assert.Equal(4 * 480, Calendars.getWorkingMinutesBetween(calendar, new DateTime(2024, 3, 4), new DateTime(2024, 3, 9)));

            // What verifyCalculatedDates checks: the engine gives the dates P6 stored
            var dates = CalculationScheduleModule.Create(schedule).ResultValue.Calculate();
            for (int i = 0; i < 6; i++)
            {
                Assert.Equal(schedule.ActivityCalculatedFields.rawArrayUnsafe[i].Start.Value, dates.StartDates.rawArrayUnsafe[i]);
                Assert.Equal(schedule.ActivityCalculatedFields.rawArrayUnsafe[i].Finish.Value, dates.FinishDates.rawArrayUnsafe[i]);
            }
        }

        [Fact]
        public void AMissingFileOrAFileThatIsNotXerGivesAnError()
        {
            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xer");
            Assert.IsType<XerParser.ParseProjectInfosError.FileNotFound>(XerParser.ParseProjectInfos(FSharpValueOption<Encoding>.ValueNone, missing).ErrorValue);

            var notXer = Path.GetTempFileName();
            try
            {
                File.WriteAllText(notXer, "just some text\r\n");
                // Text without an XER header gives Unknown rather than an exception.
                Assert.IsType<XerParser.ParseProjectInfosError.Unknown>(XerParser.ParseProjectInfos(FSharpValueOption<Encoding>.ValueNone, notXer).ErrorValue);
            }
            finally
            {
                File.Delete(notXer);
            }
        }

        [Fact]
        public void UnreadableCalendarDataNamesTheCalendar()
        {
            var broken = Path.GetTempFileName();
            try
            {
                // Replacing every shift start time with a word makes the calendar data unreadable.
                File.WriteAllText(broken, File.ReadAllText(TwoProjects).Replace("s|08:00", "s|eight"), Encoding.Latin1);
                var info = XerParser.ParseProjectInfos(FSharpValueOption<Encoding>.ValueNone, broken).ResultValue.normalProjects[0];
                var error = XerParser.ParseSchedule(CancellationToken.None, FSharpValueOption<Encoding>.ValueNone, AllFields, info).ErrorValue;
                Assert.Equal("Standard 5 Day", Assert.IsType<XerParser.ParseScheduleError.BadCalendarData>(error).calendarName);
            }
            finally
            {
                File.Delete(broken);
            }
        }
    }
}
