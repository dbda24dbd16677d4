using System;
using System.Collections;
using System.Collections.Generic;

namespace Drarotro.Scheduling
{
  public static partial class Calendars
  {
    internal static bool EqualsCompressedCalendar(CompressedCalendar c1, CompressedCalendar c2, IEqualityComparer comp) =>
      c1.workingTimeIndex.Span.SequenceEqual(c2.workingTimeIndex.Span)
      && c1.workingTimeTemplates.Span.SequenceEqual(c2.workingTimeTemplates.Span)
      && c1.realTimeStartIndex.Span.SequenceEqual(c2.realTimeStartIndex.Span)
      && c1.realTimeStartCumulativeGaps.Span.SequenceEqual(c2.realTimeStartCumulativeGaps.Span)
      && c1.realTimeStartTemplates.Span.SequenceEqual(c2.realTimeStartTemplates.Span)
      && c1.shiftIndex.Span.SequenceEqual(c2.shiftIndex.Span)
      && c1.shiftGapFinishes.Span.SequenceEqual(c2.shiftGapFinishes.Span)
      && c1.shiftTemplates.Span.SequenceEqual(c2.shiftTemplates.Span);

    /// <summary>The number of working minutes of the calendar in [start, finish).</summary>
    public static int getWorkingMinutesBetween(Calendar calendar, DateTime start, DateTime finish)
    {
      DateTime firstDay = start.Date;
      int startOffset = (int)(start - firstDay).TotalMinutes;
      int finishOffset = (int)(finish - firstDay).TotalMinutes;
      int minutes = 0;
      foreach (WorkShift shift in getCalendarIntervalShifts(calendar, firstDay, finish.Date).shifts)
        minutes = minutes + Math.Max(0, Math.Min(shift.finish, finishOffset) - Math.Max(shift.start, startOffset));
      return minutes;
    }

    /// <summary>
    /// Processes the calendar for the real-time minutes [0, N) after <paramref name="baseDateTime"/>, where N is at least
    /// <paramref name="domainMaxRealTime"/> + 1 and ends at a midnight:
    /// <list type="bullet">
    /// <item>toWorkingTime[m]: the working minutes in [0, m);</item>
    /// <item>toRealTimeStart[w]: the real-time minute at which working minute w (from 0) starts, for each working minute in [0, N);</item>
    /// <item>shiftToNextStartOrFinish[m]: m if it is working time or the finish of a working period, else the start of the next working period;</item>
    /// <item>realTimeDistanceToNextNonworkingPeriod[m]: the minutes from m to the start of the next nonworking period that starts
    /// after m (int.MaxValue when there is none).</item>
    /// </list>
    /// </summary>
    internal static UncompressedCalendar initializeUncompressed(Calendar calendar, int domainMaxRealTime, DateTime baseDateTime)
    {
      DateTime firstDay = baseDateTime.Date;
      int baseOffset = (int)(baseDateTime - firstDay).TotalMinutes;
      int numDays = (baseOffset + Math.Max(domainMaxRealTime, 0)) / 1440 + 1;
      int domainLength = numDays * 1440 - baseOffset;

      // The working periods of the domain, relative to the base, with touching periods joined
      List<WorkShift> periods = new List<WorkShift>();
      foreach (WorkShift shift in getCalendarIntervalShifts(calendar, firstDay, firstDay.AddDays((double)(numDays - 1))).shifts)
      {
        int start = Math.Max(shift.start - baseOffset, 0);
        int finish = shift.finish - baseOffset;
        if (finish <= start) continue;
        if (periods.Count > 0 && periods[periods.Count - 1].finish >= start)
          periods[periods.Count - 1] = new WorkShift(periods[periods.Count - 1].start, Math.Max(finish, periods[periods.Count - 1].finish));
        else
          periods.Add(new WorkShift(start, finish));
      }

      int numWorkingMinutes = 0;
      foreach (WorkShift period in periods)
        numWorkingMinutes = numWorkingMinutes + (period.finish - period.start);

      int[] toWorkingTime = new int[domainLength];
      int[] toRealTimeStart = new int[numWorkingMinutes];
      int[] shiftTargets = new int[domainLength];
      int[] distances = new int[domainLength];

      // What lies beyond the domain, looked up only when the last periods need it
      DateTime domainEnd = baseDateTime.AddMinutes((double)domainLength);
      int startIdx = Array.FindIndex(calendar.exceptions, exn => exn.date >= domainEnd);
      Span<CalendarException> laterExceptions = startIdx >= 0
        ? new Span<CalendarException>(calendar.exceptions).Slice(startIdx)
        : Span<CalendarException>.Empty;
      bool hasLaterWork = Array.Exists(calendar.workShifts, shifts => shifts.Length > 0)
        || Array.Exists(calendar.exceptions, exn => exn.date >= domainEnd && exn.shifts.Length > 0);
      int nextStartAfterDomain = hasLaterWork
        ? domainLength + (int)(getStartForward(calendar, domainEnd, 0) - domainEnd).TotalMinutes
        : int.MaxValue;

      // Where a working period ends: within the domain, or beyond it when it runs up to the domain's end
      long endOfWorkingPeriod(int finish, Span<CalendarException> later) => finish < domainLength
        ? finish
        : (long)domainLength + getNextNonworkingPeriodOffset(later, calendar.workShifts, domainEnd, false);

      int workedSoFar = 0;
      int position = 0;
      for (int i = 0; i <= periods.Count; i++)
      {
        bool isLast = i == periods.Count;
        int start = isLast ? domainLength : periods[i].start;

        // The nonworking gap [position, start): no working time passes, a milestone moves to the next start, and the next
        // nonworking period starts when the following working period finishes.
        if (start > position)
        {
          int nextStart = isLast ? nextStartAfterDomain : start;
          long nextFinish = isLast
            ? (long)domainLength + getNextNonworkingPeriodOffset(laterExceptions, calendar.workShifts, domainEnd, true)
            : endOfWorkingPeriod(periods[i].finish, laterExceptions);
          fillSubarray(toWorkingTime, position, start - position, workedSoFar);
          fillSubarray(shiftTargets, position, start - position, nextStart);
          for (int m = position; m < start; m++)
            distances[m] = (int)Math.Min(int.MaxValue, nextFinish - m);
          // The finish instant of the working period before the gap stays where it is
          if (i > 0)
            shiftTargets[position] = position;
        }
        if (isLast) break;

        // The working period [start, finish)
        int finish = periods[i].finish;
        long periodEnd = endOfWorkingPeriod(finish, laterExceptions);
        fillIncreasingSubarray(toWorkingTime, start, finish - start, workedSoFar);
        fillIncreasingSubarray(toRealTimeStart, workedSoFar, finish - start, start);
        fillIncreasingSubarray(shiftTargets, start, finish - start, start);
        for (int m = start; m < finish; m++)
          distances[m] = (int)Math.Min(int.MaxValue, periodEnd - m);
        workedSoFar = workedSoFar + (finish - start);
        position = finish;
      }

      return new UncompressedCalendar(toWorkingTime, toRealTimeStart, shiftTargets, distances);
    }

    /// <summary>
    /// Processes the calendar for a domain that takes in <paramref name="requestedMaxRealTimeMinute"/>, at least twice the
    /// current domain so that repeated extensions stay cheap.
    /// </summary>
    internal static UncompressedCalendar extendUncompressed(Calendar calendar, int requestedMaxRealTimeMinute, DateTime baseDateTime, UncompressedCalendar current)
    {
      int doubled = (int)Math.Min(int.MaxValue / 2, 2L * current.toWorkingTime.Length);
      return initializeUncompressed(calendar, Math.Max(requestedMaxRealTimeMinute, doubled), baseDateTime);
    }
  }
}
