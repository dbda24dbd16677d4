using System;
using Drarotro;
using Drarotro.Scheduling;
using Microsoft.FSharp.Core;
using Xunit;

namespace Da.Tests.DrarotroShared
{
    /// <summary>
    /// Calendar tests count time in minutes from BaseDate.
    /// </summary>
    public class CalendarsTests
    {
        // Monday 2024-03-04, midnight: real-time minute 0 of the processed calendar.
        static readonly DateTime BaseDate = new DateTime(2024, 3, 4);
        // Wednesday 2024-03-13 is a holiday.
        static readonly DateTime Holiday = new DateTime(2024, 3, 13);

        /// <summary>
        /// Two 4-hour shifts, in minutes from midnight: 480 to 720 and 780 to 1020, with lunch from
        /// 12:00 to 13:00.
        /// </summary>
        static readonly WorkShift[] Weekday = { new WorkShift(8 * 60, 12 * 60), new WorkShift(13 * 60, 17 * 60) };

        /// <summary>
        /// Index 0 and index 6 of the week hold no shift; exceptions replace the week's shifts on
        /// their date.
        /// </summary>
        internal static Calendar FiveDayCalendar(params CalendarException[] exceptions) =>
            new Calendar(0, CalendarType.Base, FSharpValueOption<int>.ValueNone, true, "5d", new TimeConversionFactors(8, 40, 172, 2000),
                new[] { new WorkShift[0], Weekday, Weekday, Weekday, Weekday, Weekday, new WorkShift[0] }, exceptions);

        /// <summary>
        /// Negative for instants before BaseDate.
        /// </summary>
        static int Min(DateTime dt) => Calendars.dateTimeToMin(BaseDate, dt);

        [Fact]
        public void WorkingMinutesAcrossAWeekendAndAHoliday()
        {
            var calendar = FiveDayCalendar(new CalendarException(Holiday, new WorkShift[0]));
            // A small domain, so that the questions below make the calendar extend itself.
            var processed = new Calendars.ProcessedCalendar(1, calendar, 60, BaseDate);

            // Friday 8 March 15:00 to Thursday 14 March 10:00: Fri 2h, Mon 8h, Tue 8h, Wed (holiday) 0h, Thu 2h.
            var from = new DateTime(2024, 3, 8, 15, 0, 0);
            var to = new DateTime(2024, 3, 14, 10, 0, 0);
            // 2 + 8 + 8 + 0 + 2 = 20 hours. The processed calendar and the plain calendar must
            // give the same 1200 minutes.
            Assert.Equal(20 * 60, processed.GetWorkingMinutesBetween(Min(from), Min(to)));
            Assert.Equal(20 * 60, Calendars.getWorkingMinutesBetween(calendar, from, to));

            // The lunch break and the night do not count.
            Assert.Equal(60, processed.GetWorkingMinutesBetween(Min(new DateTime(2024, 3, 4, 11, 30, 0)), Min(new DateTime(2024, 3, 4, 13, 30, 0))));
        }

        [Fact]
        public void WorkingTimeConvertsBackToDates()
        {
            var calendar = FiveDayCalendar(new CalendarException(Holiday, new WorkShift[0]));
            var processed = new Calendars.ProcessedCalendar(1, calendar, 1440, BaseDate);

            // Tuesday 12 March 16:00 is working minute: 6 days of 8h (Mon 4 to Mon 11) plus 7h.
            int working = processed.ToWorkingTime(Min(new DateTime(2024, 3, 12, 16, 0, 0)));
            // 6 × 480 + 420 = 3300.
            Assert.Equal(6 * 480 + 7 * 60, working);
            Assert.Equal(new DateTime(2024, 3, 12, 16, 0, 0), Calendars.minToDateTime(BaseDate, processed.ToRealTimeStart(working)));

            // Two more working hours start after the holiday, on Thursday 14 March at 09:00, and finish there at 10:00.
            Assert.Equal(new DateTime(2024, 3, 14, 9, 0, 0), Calendars.minToDateTime(BaseDate, processed.ToRealTimeStart(working + 120)));
            // 180 working minutes from Tuesday 16:00: one hour to 17:00, nothing on Wednesday,
            // then 08:00 to 10:00 on Thursday.
            Assert.Equal(new DateTime(2024, 3, 14, 10, 0, 0), Calendars.minToDateTime(BaseDate, processed.ToRealTimeFinish(working + 180)));
            // A finish at the end of a day's work stays on that day, a start goes to the next working period.
            Assert.Equal(new DateTime(2024, 3, 12, 17, 0, 0), Calendars.minToDateTime(BaseDate, processed.ToRealTimeFinish(working + 60)));
            // The holiday is skipped, so the next working period starts on Thursday.
            Assert.Equal(new DateTime(2024, 3, 14, 8, 0, 0), Calendars.minToDateTime(BaseDate, processed.ToRealTimeStart(working + 60)));

            // The same date from the calendar alone.
            Assert.Equal(new DateTime(2024, 3, 14, 9, 0, 0), Calendars.getStartForward(calendar, new DateTime(2024, 3, 12), 8 * 60 + 60));
        }

        [Fact]
        public void InstantsSnapToWorkingPeriods()
        {
            var calendar = FiveDayCalendar(new CalendarException(Holiday, new WorkShift[0]));
            var processed = new Calendars.ProcessedCalendar(1, calendar, 1440, BaseDate);

            // Saturday moves to Monday's start; the finish of Friday's work stays; working time stays.
            Assert.Equal(Min(new DateTime(2024, 3, 11, 8, 0, 0)), processed.ShiftToNextStartOrFinish(Min(new DateTime(2024, 3, 9, 10, 0, 0))));
            Assert.Equal(Min(new DateTime(2024, 3, 8, 17, 0, 0)), processed.ShiftToNextStartOrFinish(Min(new DateTime(2024, 3, 8, 17, 0, 0))));
            Assert.Equal(Min(new DateTime(2024, 3, 8, 9, 5, 0)), processed.ShiftToNextStartOrFinish(Min(new DateTime(2024, 3, 8, 9, 5, 0))));

            // From 10:00 the lunch break is 2 hours away; from 12:30, the next break starts after the afternoon, at 17:00.
            Assert.Equal(120, processed.GetRealTimeDistanceToNextNonworkingPeriod(Min(new DateTime(2024, 3, 5, 10, 0, 0))));
            // The distance is in real time, so the rest of the lunch break counts: 12:30 to 17:00
            // is 270 minutes.
            Assert.Equal(270, processed.GetRealTimeDistanceToNextNonworkingPeriod(Min(new DateTime(2024, 3, 5, 12, 30, 0))));
        }

        [Fact]
        public void TimeBeforeTheBaseDateCountsBackwards()
        {
            var calendar = FiveDayCalendar();
            var processed = new Calendars.ProcessedCalendar(1, calendar, 1440, BaseDate);

            // Friday 1 March 16:00 to Monday 4 March 09:00: one hour on Friday, one on Monday.
            int friday = Min(new DateTime(2024, 3, 1, 16, 0, 0));
            // The start falls before BaseDate, so these calls use the ForPotentialNegative forms.
            Assert.Equal(2 * 60, processed.GetWorkingMinutesBetweenForPotentialNegativeStart(friday, Min(new DateTime(2024, 3, 4, 9, 0, 0))));
            Assert.Equal(-60, processed.ToWorkingTimeForPotentialNegative(friday));
            // Working time before BaseDate is negative and converts back to the same instant.
            Assert.Equal(friday, processed.ToRealTimeStartForPotentialNegative(-60));
            // Friday afternoon's four hours start at 13:00; as a finish, the same working time ends the morning, at 12:00.
            Assert.Equal(Min(new DateTime(2024, 3, 1, 13, 0, 0)), processed.ToRealTimeStartForPotentialNegative(-240));
            Assert.Equal(Min(new DateTime(2024, 3, 1, 12, 0, 0)), processed.ToRealTimeFinishForPotentialNegative(-240));
            // From Friday 18:00, after the day's work, the next break is Monday's lunch: 66 hours away, as a week later.
            Assert.Equal(66 * 60, processed.GetRealTimeDistanceToNextNonworkingPeriodForPotentialNegative(Min(new DateTime(2024, 3, 1, 18, 0, 0))));
            Assert.Equal(66 * 60, processed.GetRealTimeDistanceToNextNonworkingPeriod(Min(new DateTime(2024, 3, 8, 18, 0, 0))));
        }

        [Fact]
        public void RoundTheClockCalendarHasNoNonworkingPeriod()
        {
            var allDay = new[] { new WorkShift(0, 1440) };
            var calendar = new Calendar(1, CalendarType.Base, FSharpValueOption<int>.ValueNone, false, "24h", new TimeConversionFactors(24, 168, 720, 8760),
                new[] { allDay, allDay, allDay, allDay, allDay, allDay, allDay }, new CalendarException[0]);
            var processed = new Calendars.ProcessedCalendar(1, calendar, 1440, BaseDate);

            // With no nonworking time, the distance is int.MaxValue.
            Assert.Equal(int.MaxValue, processed.GetRealTimeDistanceToNextNonworkingPeriod(100));
            Assert.Equal(3 * 1440, processed.GetWorkingMinutesBetween(0, 3 * 1440));
            // With all time working, working and real minutes are the same.
            Assert.Equal(5000, processed.ToRealTimeStart(5000));
        }
    }
}
