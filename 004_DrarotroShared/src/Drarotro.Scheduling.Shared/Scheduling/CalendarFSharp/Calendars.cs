/*
 * Converts between real-time minutes and working-time minutes for scheduling calendars. A calendar
 * has seven standard shift lists, indexed by DayOfWeek with Sunday at 0, and a date-sorted list of
 * exceptions that replace a single day's shifts. ProcessedCalendar keeps lookup arrays
 * (UncompressedCalendar) measured in minutes from a base DateTime and grows them on demand through
 * EnsureDomainRealTime and EnsureDomainWorkingTime. A grown set replaces the old one with a
 * compare-exchange, so each reader takes one snapshot. Inputs before the base are answered by
 * day-by-day walks that use exceptions from the front of a span (forward) or the back (backward).
 * ProcessedCalendarCache shares one ProcessedCalendar among structurally equal calendars, and
 * vector helpers fill integer runs.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Numerics;
using System.Threading;
using Microsoft.FSharp.Core;

namespace Drarotro.Scheduling
{
  public static partial class Calendars
  {
    /// <summary>
    /// Mixes one more value into a running hash: the old hash shifted left 6 and right 2, plus the
    /// value, plus a fixed constant. For example, CombineHash(0, 5) is -1640531527 + 5 =
    /// -1640531522. Every multi-field hash in this class feeds its fields through here one at a
    /// time, so the order of the calls changes the result.
    /// </summary>
    internal static int CombineHash(int hash, int value) => -1640531527 + (value + ((hash << 6) + (hash >> 2)));

    /// <summary>
    /// A compressed representation of the processed values for a single calendar.
    /// </summary>
    public sealed class CompressedCalendar : IEquatable<CompressedCalendar>, IStructuralEquatable
    {
      /// <summary>
      /// Eight memory regions that the constructor takes as given and never copies or validates.
      /// The public to… and shiftToNextStartOrFinish… properties below return these same regions.
      /// </summary>
      internal ReadOnlyMemory<int> workingTimeIndex;
      internal ReadOnlyMemory<byte> workingTimeTemplates;
      internal ReadOnlyMemory<int> realTimeStartIndex;
      internal ReadOnlyMemory<int> realTimeStartCumulativeGaps;
      internal ReadOnlyMemory<byte> realTimeStartTemplates;
      internal ReadOnlyMemory<int> shiftIndex;
      internal ReadOnlyMemory<int> shiftGapFinishes;
      internal ReadOnlyMemory<byte> shiftTemplates;

      public ReadOnlyMemory<int> toWorkingTimeIndex => workingTimeIndex;
      public ReadOnlyMemory<byte> toWorkingTimeTemplates => workingTimeTemplates;
      public ReadOnlyMemory<int> toRealTimeStartIndex => realTimeStartIndex;
      public ReadOnlyMemory<int> toRealTimeStartCumulativeGaps => realTimeStartCumulativeGaps;
      public ReadOnlyMemory<byte> toRealTimeStartTemplates => realTimeStartTemplates;
      public ReadOnlyMemory<int> shiftToNextStartOrFinishIndex => shiftIndex;
      public ReadOnlyMemory<int> shiftToNextStartOrFinishGapFinishes => shiftGapFinishes;
      public ReadOnlyMemory<byte> shiftToNextStartOrFinishTemplates => shiftTemplates;

      public CompressedCalendar(ReadOnlyMemory<int> toWorkingTimeIndex, ReadOnlyMemory<byte> toWorkingTimeTemplates,
        ReadOnlyMemory<int> toRealTimeStartIndex, ReadOnlyMemory<int> toRealTimeStartCumulativeGaps,
        ReadOnlyMemory<byte> toRealTimeStartTemplates, ReadOnlyMemory<int> shiftToNextStartOrFinishIndex,
        ReadOnlyMemory<int> shiftToNextStartOrFinishGapFinishes, ReadOnlyMemory<byte> shiftToNextStartOrFinishTemplates)
      {
        workingTimeIndex = toWorkingTimeIndex;
        workingTimeTemplates = toWorkingTimeTemplates;
        realTimeStartIndex = toRealTimeStartIndex;
        realTimeStartCumulativeGaps = toRealTimeStartCumulativeGaps;
        realTimeStartTemplates = toRealTimeStartTemplates;
        shiftIndex = shiftToNextStartOrFinishIndex;
        shiftGapFinishes = shiftToNextStartOrFinishGapFinishes;
        shiftTemplates = shiftToNextStartOrFinishTemplates;
      }

      /// <summary>
      /// Delegates to HashCompressedCalendar so that the comparer-taking overload and the
      /// parameterless override agree. The parameterless override uses F#'s generic equality
      /// comparer.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) => HashCompressedCalendar(comp, this);

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// The comparer overload hands the field-by-field work to EqualsCompressedCalendar, which
      /// uses the supplied comparer. A null argument yields false instead of throwing.
      /// </summary>
      public bool Equals(CompressedCalendar obj, IEqualityComparer comp)
      {
        if (obj == null) return false;
        return EqualsCompressedCalendar(this, obj, comp);
      }

      public bool Equals(object obj, IEqualityComparer comp) =>
        obj is CompressedCalendar other && Equals(other, comp);

      public bool Equals(CompressedCalendar obj)
      {
        if (obj == null) return false;
        // Uses ReadOnlyMemory's own Equals on each pair. That method matches regions over the same
        // backing storage with the same start and length, not regions whose elements are equal.
        // The check stops at the first field pair that differs.
        return workingTimeIndex.Equals(obj.workingTimeIndex)
          && workingTimeTemplates.Equals(obj.workingTimeTemplates)
          && realTimeStartIndex.Equals(obj.realTimeStartIndex)
          && realTimeStartCumulativeGaps.Equals(obj.realTimeStartCumulativeGaps)
          && realTimeStartTemplates.Equals(obj.realTimeStartTemplates)
          && shiftIndex.Equals(obj.shiftIndex)
          && shiftGapFinishes.Equals(obj.shiftGapFinishes)
          && shiftTemplates.Equals(obj.shiftTemplates);
      }

      public override bool Equals(object obj) => obj is CompressedCalendar other && Equals(other);
    }

    /// <summary>
    /// Hashes the eight regions in reverse declaration order, from shiftTemplates to
    /// workingTimeIndex. Each region is hashed through the supplied comparer and folded in with
    /// CombineHash.
    /// </summary>
    internal static int HashCompressedCalendar(IEqualityComparer comp, CompressedCalendar calendar)
    {
      int hash = 0;
      hash = CombineHash(hash, comp.GetHashCode(calendar.shiftTemplates));
      hash = CombineHash(hash, comp.GetHashCode(calendar.shiftGapFinishes));
      hash = CombineHash(hash, comp.GetHashCode(calendar.shiftIndex));
      hash = CombineHash(hash, comp.GetHashCode(calendar.realTimeStartTemplates));
      hash = CombineHash(hash, comp.GetHashCode(calendar.realTimeStartCumulativeGaps));
      hash = CombineHash(hash, comp.GetHashCode(calendar.realTimeStartIndex));
      hash = CombineHash(hash, comp.GetHashCode(calendar.workingTimeTemplates));
      hash = CombineHash(hash, comp.GetHashCode(calendar.workingTimeIndex));
      return hash;
    }

    /// <summary>
    /// Holds the four expanded lookup arrays for one calendar. Each array is indexed by a minute
    /// offset from the base time. The arrays are shared with the caller, so writing to an array
    /// someone else holds changes this calendar too.
    /// </summary>
    public sealed class UncompressedCalendar : IEquatable<UncompressedCalendar>, IStructuralEquatable,
      IComparable<UncompressedCalendar>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// toWorkingTime and the distance and shift arrays are indexed by real minute, and
      /// toRealTimeStart is indexed by working minute. ProcessedCalendar checks bounds against
      /// toWorkingTime's length for real minutes and toRealTimeStart's length for working minutes.
      /// </summary>
      internal int[] workingTimes;
      internal int[] realTimeStarts;
      internal int[] shiftTargets;
      internal int[] realTimeDistances;

      public int[] toWorkingTime => workingTimes;
      public int[] toRealTimeStart => realTimeStarts;
      public int[] shiftToNextStartOrFinish => shiftTargets;
      public int[] realTimeDistanceToNextNonworkingPeriod => realTimeDistances;

      public UncompressedCalendar(int[] toWorkingTime, int[] toRealTimeStart, int[] shiftToNextStartOrFinish,
        int[] realTimeDistanceToNextNonworkingPeriod)
      {
        workingTimes = toWorkingTime;
        realTimeStarts = toRealTimeStart;
        shiftTargets = shiftToNextStartOrFinish;
        realTimeDistances = realTimeDistanceToNextNonworkingPeriod;
      }

      public int CompareTo(UncompressedCalendar obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

      public int CompareTo(object obj) => CompareTo((UncompressedCalendar)obj);

      /// <summary>
      /// Orders lexicographically: workingTimes first, then realTimeStarts, shiftTargets and
      /// realTimeDistances. Each later pair is compared only when all earlier pairs tie. A null
      /// other sorts before this instance (result 1). An object of another type fails at the cast
      /// with InvalidCastException.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        UncompressedCalendar other = (UncompressedCalendar)obj;
        if (other == null) return 1;
        int result = comp.Compare(workingTimes, other.workingTimes);
        if (result != 0) return result;
        result = comp.Compare(realTimeStarts, other.realTimeStarts);
        if (result != 0) return result;
        result = comp.Compare(shiftTargets, other.shiftTargets);
        if (result != 0) return result;
        return comp.Compare(realTimeDistances, other.realTimeDistances);
      }

      /// <summary>
      /// Folds the four arrays in reverse order through CombineHash, starting from 0. Each array's
      /// hash comes from the supplied comparer.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        hash = CombineHash(hash, comp.GetHashCode(realTimeDistances));
        hash = CombineHash(hash, comp.GetHashCode(shiftTargets));
        hash = CombineHash(hash, comp.GetHashCode(realTimeStarts));
        hash = CombineHash(hash, comp.GetHashCode(workingTimes));
        return hash;
      }

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Compares the four arrays through the supplied comparer and stops at the first array pair
      /// that differs. A null argument gives false.
      /// </summary>
      public bool Equals(UncompressedCalendar obj, IEqualityComparer comp)
      {
        if (obj == null) return false;
        return comp.Equals(workingTimes, obj.workingTimes)
          && comp.Equals(realTimeStarts, obj.realTimeStarts)
          && comp.Equals(shiftTargets, obj.shiftTargets)
          && comp.Equals(realTimeDistances, obj.realTimeDistances);
      }

      public bool Equals(object obj, IEqualityComparer comp) =>
        obj is UncompressedCalendar other && Equals(other, comp);

      /// <summary>
      /// Uses F#'s GenericEqualityERComparer, which compares arrays element by element. Two
      /// calendars built from separate but identical arrays are therefore equal.
      /// </summary>
      public bool Equals(UncompressedCalendar obj) =>
        obj != null && Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

      public override bool Equals(object obj) => obj is UncompressedCalendar other && Equals(other);
    }

    /// <summary>
    /// A closed three-case union: no nonworking time, uncompressed buffers, or compressed buffers.
    /// Instances can only come from the static members, because the constructors are internal.
    /// NoNonworkingTime always returns one shared instance.
    /// </summary>
    public abstract class ProcessedFormat : IEquatable<ProcessedFormat>, IStructuralEquatable
    {
      internal static readonly ProcessedFormat noNonworkingTimeInstance = new NoNonworkingTimeCase();

      internal ProcessedFormat()
      {
      }

      public static ProcessedFormat NoNonworkingTime => noNonworkingTimeInstance;

      public bool IsNoNonworkingTime => this is NoNonworkingTimeCase;

      public static ProcessedFormat NewUncompressed(UncompressedCalendar item) => new Uncompressed(item);

      public bool IsUncompressed => this is Uncompressed;

      public static ProcessedFormat NewCompressed(CompressedCalendar item) => new Compressed(item);

      public bool IsCompressed => this is Compressed;

      /// <summary>
      /// Tag values: 0 for NoNonworkingTime, 1 for Uncompressed, 2 for Compressed. Equality
      /// compares these first, so cases never match across kinds.
      /// </summary>
      public int Tag => this is Compressed ? 2 : this is Uncompressed ? 1 : 0;

      /// <summary>
      /// Mixes the case tag (1 or 2) with the wrapped calendar's hash. The payload-free
      /// NoNonworkingTime case hashes to its tag, 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this is Uncompressed uncompressed) return CombineHash(1, uncompressed.item.GetHashCode(comp));
        if (this is Compressed compressed) return CombineHash(2, compressed.item.GetHashCode(comp));
        return Tag;
      }

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      public bool Equals(ProcessedFormat obj, IEqualityComparer comp)
      {
        // Once the tags match, obj is known to be the same subclass, so the casts below cannot
        // fail. Two NoNonworkingTime values fall through to true.
        if (obj == null || Tag != obj.Tag) return false;
        if (this is Uncompressed uncompressed) return uncompressed.item.Equals(((Uncompressed)obj).item, comp);
        if (this is Compressed compressed) return compressed.item.Equals(((Compressed)obj).item, comp);
        return true;
      }

      public bool Equals(object obj, IEqualityComparer comp) => obj is ProcessedFormat other && Equals(other, comp);

      public bool Equals(ProcessedFormat obj)
      {
        if (obj == null || Tag != obj.Tag) return false;
        if (this is Uncompressed uncompressed) return uncompressed.item.Equals(((Uncompressed)obj).item);
        if (this is Compressed compressed) return compressed.item.Equals(((Compressed)obj).item);
        return true;
      }

      public override bool Equals(object obj) => obj is ProcessedFormat other && Equals(other);

      internal class NoNonworkingTimeCase : ProcessedFormat
      {
        internal NoNonworkingTimeCase()
        {
        }
      }

      public class Uncompressed : ProcessedFormat
      {
        internal readonly UncompressedCalendar item;

        internal Uncompressed(UncompressedCalendar item)
        {
          this.item = item;
        }

        public UncompressedCalendar Item => item;
      }

      public class Compressed : ProcessedFormat
      {
        internal readonly CompressedCalendar item;

        internal Compressed(CompressedCalendar item)
        {
          this.item = item;
        }

        public CompressedCalendar Item => item;
      }
    }

    /// <summary>
    /// Grows the buffers of an Uncompressed format until they cover requestedMaxRealTimeMinute. The
    /// result is wrapped in a new Uncompressed instance, and the input is not modified.
    /// NoNonworkingTime has nothing to extend and comes back as the shared instance.
    /// </summary>
    internal static ProcessedFormat extend(Calendar calendar, int requestedMaxRealTimeMinute, DateTime baseDateTime, ProcessedFormat format)
    {
      if (format is ProcessedFormat.Uncompressed uncompressed)
        return ProcessedFormat.NewUncompressed(extendUncompressed(calendar, requestedMaxRealTimeMinute, baseDateTime, uncompressed.Item));
      if (format is ProcessedFormat.Compressed)
        throw new Exception("not implemented");
      return ProcessedFormat.NoNonworkingTime;
    }

    internal static int toWorkingTime(UncompressedCalendar uncompressedData, int input) =>
      uncompressedData.toWorkingTime[input];

    internal static int toRealTimeStart(UncompressedCalendar uncompressedData, int input) =>
      uncompressedData.toRealTimeStart[input];

    /// <summary>
    /// Working time input means after input working minutes. The result is one past the real minute
    /// where the last of those minutes starts. For example, if working minute 4 starts at real
    /// minute 9, then toRealTimeFinish(5) = 10. Input 0 gives 0 without reading the array.
    /// </summary>
    internal static int toRealTimeFinish(UncompressedCalendar uncompressedData, int input)
    {
      if (input == 0) return 0;
      return uncompressedData.toRealTimeStart[input - 1] + 1;
    }

    internal static int shiftToNextStartOrFinish(UncompressedCalendar uncompressedData, int input) =>
      uncompressedData.shiftToNextStartOrFinish[input];

    internal static int getRealTimeDistanceToNextNonworkingPeriod(UncompressedCalendar uncompressedData, int input) =>
      uncompressedData.realTimeDistanceToNextNonworkingPeriod[input];

    /// <summary>
    /// Appends, in order, one WorkShift per working stretch that starts before finish, and never
    /// clears output first. Each stretch starts at the first working minute at or after the current
    /// point, found by round-tripping through toWorkingTime and toRealTimeStart. The stretch ends
    /// at the next nonworking period or at finish, whichever comes first. The buffers must cover
    /// every real index touched, up to finish.
    /// </summary>
    internal static void getWorkingIntervalsBetween(UncompressedCalendar uncompressedData, int start, int finish, List<WorkShift> output)
    {
      int current = uncompressedData.toRealTimeStart[uncompressedData.toWorkingTime[start]];
      while (current < finish)
      {
        int nextRel = uncompressedData.realTimeDistanceToNextNonworkingPeriod[current];
        // No more nonworking time in this calendar: the working interval runs from `current` to `finish`
        int next = nextRel == int.MaxValue ? finish : Math.Min(finish, current + nextRel);
        output.Add(new WorkShift(current, next));
        // Jumps past the nonworking gap at next to the start of the following working minute. When
        // that minute lies at or after finish, the loop stops.
        current = uncompressedData.toRealTimeStart[uncompressedData.toWorkingTime[next]];
      }
    }

    public static DateTime minToDateTime(DateTime baseDateTime, int realTimeMin) => baseDateTime.AddMinutes((double)realTimeMin);

    /// <summary>
    /// Casting TotalMinutes to int truncates toward zero, so seconds are dropped. For example, 90.5
    /// minutes gives 90, and -90.5 minutes gives -90, which rounds earlier times up toward the
    /// base.
    /// </summary>
    public static int dateTimeToMin(DateTime baseDateTime, DateTime dt)
    {
      TimeSpan diff = dt - baseDateTime;
      return (int)diff.TotalMinutes;
    }

    /// <summary>
    /// Same computation as dateTimeToMin. A dt before baseDateTime yields a negative count,
    /// truncated toward zero.
    /// </summary>
    public static int dateTimeToMinForPotentialNegative(DateTime baseDateTime, DateTime dt)
    {
      TimeSpan diff = dt - baseDateTime;
      return (int)diff.TotalMinutes;
    }

    /// <summary>
    /// Walks forward one day at a time from currDay, which should be a midnight, and returns
    /// currOffset plus the start of the first shift on the first day that has any. An exception
    /// applies only when it is the head of remExceptions and its date equals the current day. This
    /// means the span must be sorted by date and must not start before currDay. If no day ever has
    /// a shift, the loop never returns.
    /// </summary>
    internal static int getNextWorkingMinOffset(Span<CalendarException> remExceptions, WorkShift[][] standardShifts,
      DateTime currDay, int currOffset)
    {
      while (true)
      {
        bool isThereAnException = remExceptions.Length > 0 && remExceptions[0].date == currDay;
        WorkShift[] relevantShifts = isThereAnException ? remExceptions[0].shifts : standardShifts[(int)currDay.DayOfWeek];
        if (relevantShifts.Length > 0)
          return currOffset + relevantShifts[0].start;

        if (isThereAnException) remExceptions = remExceptions.Slice(1);
        currDay = currDay.AddDays(1.0);
        // Each skipped day moves the offset forward by a full 1440-minute day.
        currOffset = currOffset + 1440;
      }
    }

    /// <summary>
    /// Returns the minute offset, from currOffset at currDay's midnight, where the next nonworking
    /// period begins. If inNonworkingPeriod is true, the minute before currDay was already
    /// nonworking, so a gap at the start of the day continues that period instead of starting a new
    /// one. For example, if inNonworkingPeriod is true and a day's only shift is [480,1020], the
    /// result is currOffset + 1020.
    /// </summary>
    internal static int getNextNonworkingPeriodOffsetIfNot24HrCal(Span<CalendarException> remExceptions, WorkShift[][] standardShifts,
      DateTime currDay, int currOffset, bool inNonworkingPeriod)
    {
      while (true)
      {
        bool isThereAnException = remExceptions.Length > 0 && remExceptions[0].date == currDay;
        WorkShift[] relevantShifts = isThereAnException ? remExceptions[0].shifts : standardShifts[(int)currDay.DayOfWeek];
        if (relevantShifts.Length == 0)
        {
          // A day without shifts extends a nonworking period that is already running
          if (!inNonworkingPeriod) return currOffset;
        }
        else if (relevantShifts.Length == 1)
        {
          WorkShift shift = relevantShifts[0];
          // If the day's not entirely nonworking, return the offset of the start of the day
          if (!inNonworkingPeriod && shift.start > 0) return currOffset;
          // The gap after a shift that ends before midnight is the next nonworking period. For
          // example, a single shift [0,600] on the following day gives 1440 + 600 = 2040.
          if (shift.finish < 1440) return currOffset + shift.finish;
          // The shift runs to midnight, so the search goes on with the next day
          inNonworkingPeriod = false;
        }
        else
        {
          // With two or more shifts, the first shift's finish is always followed by a gap. So the
          // search ends on this day, at the day's start or at that finish.
          if (!inNonworkingPeriod && relevantShifts[0].start > 0) return currOffset;
          return currOffset + relevantShifts[0].finish;
        }

        if (isThereAnException) remExceptions = remExceptions.Slice(1);
        currDay = currDay.AddDays(1.0);
        currOffset = currOffset + 1440;
      }
    }

    /// <summary>
    /// Returns minutes from currDay's midnight to the next nonworking period, or int.MaxValue if
    /// there is none. The fast path applies only when every standard day is one 1440-minute shift.
    /// In that case only exceptions can hold nonworking time, so the function scans exceptions
    /// instead of walking days.
    /// </summary>
    internal static int getNextNonworkingPeriodOffset(Span<CalendarException> remExceptions, WorkShift[][] standardShifts,
      DateTime currDay, bool prevMinWasNonworking)
    {
      if (standardShifts == null) throw new ArgumentNullException("array");

      // First, check whether or not every standard day is a single 24-hour shift
      bool isNot24HourCal = false;
      int i = 0;
      while (!isNot24HourCal && i < standardShifts.Length)
      {
        WorkShift[] shifts = standardShifts[i];
        // Any day with zero or several shifts, or whose one shift is shorter than 1440 minutes,
        // sends the calendar to the day-by-day walk.
        isNot24HourCal = shifts.Length != 1 || shifts[0].finish - shifts[0].start != 1440;

        i = i + 1;
      }

      if (isNot24HourCal)
        return getNextNonworkingPeriodOffsetIfNot24HrCal(remExceptions, standardShifts, currDay, 0, prevMinWasNonworking);

      // Every standard day is worked around the clock, so only the exceptions can make nonworking time
      int? currOption = null;

      // A running nonworking period survives past midnight only if currDay itself is an exception.
      // Otherwise currDay is a full standard working day and the period ends at that midnight.
      bool nonworkingSinceStartOfDay =
        prevMinWasNonworking && remExceptions.Length > 0 && remExceptions[0].date == currDay;

      i = 0;
      while (i < remExceptions.Length && !currOption.HasValue)
      {
        CalendarException exn = remExceptions[i];
        WorkShift[] shifts = exn.shifts;
        if (shifts.Length == 0)
        {
          // An empty array means no shifts happen on this day.  If a nonworking period is already running,
          // it is carried over; otherwise the period starts at the start of the exception.
          if (!nonworkingSinceStartOfDay)
            currOption = (int)(exn.date - currDay).TotalMinutes;
        }
        else if (shifts.Length == 1)
        {
          // Example: currDay is a Monday, no nonworking period is running, and the first exception
          // is Wednesday with the single shift [0,720]. The start is not after 0, and the finish
          // 720 is below 1440, so the result is 2 × 1440 + 720 = 3600.
          if (!nonworkingSinceStartOfDay && shifts[0].start > 0) currOption = (int)(exn.date - currDay).TotalMinutes;
          else if (shifts[0].finish < 1440) currOption = (int)(exn.date - currDay).TotalMinutes + shifts[0].finish;
        }
        else if (!nonworkingSinceStartOfDay && shifts[0].start > 0)
          currOption = (int)(exn.date - currDay).TotalMinutes;
        else
          currOption = (int)(exn.date - currDay).TotalMinutes + shifts[0].finish;

        // The nonworking period only carries on if this exception has no shifts and the next exception is the following day
        nonworkingSinceStartOfDay = nonworkingSinceStartOfDay && shifts.Length == 0 &&
          i < remExceptions.Length - 1 && remExceptions[i + 1].date == exn.date.AddDays(1.0);

        i = i + 1;
      }

      // If no exception made a nonworking period, there is none
      return currOption ?? int.MaxValue;
    }

    /// <summary>
    /// Like getNextNonworkingPeriodOffset, but starts at an arbitrary minute of the day rather than
    /// at midnight. The result is counted from currDateTime itself. Today's shifts come from a
    /// matching head exception or the weekday default. Any later search receives the exceptions
    /// after today's.
    /// </summary>
    internal static int getNextNonworkingPeriodOffsetPartial(Span<CalendarException> remExceptions, WorkShift[][] standardShifts,
      DateTime currDateTime, bool prevMinWasNonworking)
    {
      DateTime currDate = currDateTime.Date;
      bool isThereAnException = remExceptions.Length > 0 && remExceptions[0].date == currDate;
      WorkShift[] todayShifts = isThereAnException ? remExceptions[0].shifts : standardShifts[(int)currDate.DayOfWeek];
      Span<CalendarException> nextBaseArray = isThereAnException ? remExceptions.Slice(1) : remExceptions;

      // Whole minutes since midnight; seconds are truncated.
      int currMin = (int)(currDateTime - currDate).TotalMinutes;
      if (todayShifts.Length == 0)
        return addMinutesLeftInDay(getNextNonworkingPeriodOffset(nextBaseArray, standardShifts, currDate.AddDays(1.0), true), currMin);

      // If a shift today finishes after now, return the time left until it finishes
      int relevantIdx = Array.FindIndex(todayShifts, shift => shift.finish > currMin);
      // The first shift that finishes after now ends the working stretch now belongs to, or the
      // next one if now falls in a gap. Its finish is where the next nonworking period begins. For
      // example, at 600 with shift [480,720], the result is 120.
      if (relevantIdx >= 0)
        return todayShifts[relevantIdx].finish - currMin;

      // Otherwise, continue the search from the next midnight
      return addMinutesLeftInDay(getNextNonworkingPeriodOffset(nextBaseArray, standardShifts, currDate.AddDays(1.0),
        todayShifts[todayShifts.Length - 1].finish < 1440), currMin);
    }

    /// <summary>
    /// Converts an offset from the next midnight into one from currMin by adding the minutes left
    /// in today. For example, with currMin 1000 and an offset of 600, the result is 600 + 440 =
    /// 1040. int.MaxValue, meaning there is no nonworking period, passes through unchanged instead
    /// of overflowing.
    /// </summary>
    private static int addMinutesLeftInDay(int offsetFromNextMidnight, int currMin) =>
      offsetFromNextMidnight == int.MaxValue ? int.MaxValue : offsetFromNextMidnight + (1440 - currMin);

    /// <summary>
    /// Finds the real time at which working minute number remMinutes begins, counting from
    /// currDay's midnight, with the first working minute numbered 0. For example, with remMinutes
    /// 100 and shifts [480,720]: 100 − 240 = −140, and 720 − 140 = 580, so the result is 08:00 +
    /// 100 minutes. A count that exactly uses up a day (240 here) leaves 0 and moves on to the next
    /// day's first shift start. remMinutes must not be negative.
    /// </summary>
    internal static DateTime getStartForwardInternal(Span<CalendarException> remExceptions, WorkShift[][] standardShifts,
      DateTime currDay, int remMinutes)
    {
      while (true)
      {
        bool isThereAnException = remExceptions.Length > 0 && remExceptions[0].date == currDay;
        WorkShift[] relevantShifts = isThereAnException ? remExceptions[0].shifts : standardShifts[(int)currDay.DayOfWeek];
        int currMin = remMinutes;
        int currIdx = 0;
        while (currMin >= 0 && currIdx < relevantShifts.Length)
        {
          currMin = currMin - (relevantShifts[currIdx].finish - relevantShifts[currIdx].start);
          currIdx = currIdx + 1;
        }

        // currMin is negative here, so the target lies inside the last shift subtracted, that many
        // minutes before its finish.
        if (currMin < 0) return currDay.AddMinutes((double)(relevantShifts[currIdx - 1].finish + currMin));

        if (isThereAnException) remExceptions = remExceptions.Slice(1);
        currDay = currDay.AddDays(1.0);
        remMinutes = currMin;
      }
    }

    /// <summary>
    /// Skips exceptions dated before day. The walk starts from the first exception whose date is on
    /// or after day. Shift offsets are added to day as given.
    /// </summary>
    public static DateTime getStartForward(Calendar calendar, DateTime day, int numMinutes)
    {
      int startIdx = Array.FindIndex(calendar.exceptions, exn => exn.date >= day);
      Span<CalendarException> relevantExceptions = startIdx >= 0
        ? new Span<CalendarException>(calendar.exceptions).Slice(startIdx)
        : Span<CalendarException>.Empty;
      return getStartForwardInternal(relevantExceptions, calendar.workShifts, day, numMinutes);
    }

    /// <summary>
    /// Walks backward from the end of currDay, using exceptions from the end of the span. It
    /// returns the real time that lies remMinutes working minutes before. For example, with
    /// remMinutes 100 and shifts [480,720]: 100 − 240 = −140, and 480 + 140 = 620. When a count
    /// exactly uses up a shift, the result lands on that shift's start. The walk expects a positive
    /// remMinutes.
    /// </summary>
    internal static DateTime getStartBackwardInternal(Span<CalendarException> remExceptions, WorkShift[][] standardShifts,
      DateTime currDay, int remMinutes)
    {
      while (true)
      {
        bool isThereAnException = remExceptions.Length > 0 && remExceptions[remExceptions.Length - 1].date == currDay;
        WorkShift[] relevantShifts = isThereAnException
          ? remExceptions[remExceptions.Length - 1].shifts
          : standardShifts[(int)currDay.DayOfWeek];
        int currMin = remMinutes;
        int currIdx = relevantShifts.Length - 1;
        while (currMin > 0 && currIdx >= 0)
        {
          currMin = currMin - (relevantShifts[currIdx].finish - relevantShifts[currIdx].start);
          currIdx = currIdx - 1;
        }

        // currIdx is one below the shift that made the count non-positive. The result is that
        // shift's start moved forward by the overshoot.
        if (currMin <= 0) return currDay.AddMinutes((double)(relevantShifts[currIdx + 1].start - currMin));

        if (isThereAnException) remExceptions = remExceptions.Slice(0, remExceptions.Length - 1);
        currDay = currDay.AddDays(-1.0);
        remMinutes = currMin;
      }
    }

    /// <summary>
    /// Keeps only exceptions dated strictly before dateTime. When dateTime is not a midnight, this
    /// includes dateTime's own date. At exactly midnight, dateTime's date is excluded and the walk
    /// begins with the whole previous day.
    /// </summary>
    public static DateTime getStartBackward(Calendar calendar, DateTime dateTime, int numMinutes)
    {
      int endIdx = Array.FindLastIndex(calendar.exceptions, exn => exn.date < dateTime);
      Span<CalendarException> relevantExceptions = endIdx >= 0
        ? new Span<CalendarException>(calendar.exceptions).Slice(0, endIdx + 1)
        : Span<CalendarException>.Empty;
      if (dateTime == dateTime.Date) return getStartBackwardInternal(relevantExceptions, calendar.workShifts, dateTime.AddDays(-1.0), numMinutes);

      bool isThereAnException = relevantExceptions.Length > 0 && relevantExceptions[relevantExceptions.Length - 1].date == dateTime.Date;
      WorkShift[] dayOfShifts = isThereAnException
        ? relevantExceptions[relevantExceptions.Length - 1].shifts
        : calendar.workShifts[(int)dateTime.DayOfWeek];
      // Minutes since midnight at dateTime, ignoring seconds. Only the part of each shift before
      // this point counts toward the total.
      int remainingMin = 60 * dateTime.Hour + dateTime.Minute;
      int relevantMinutes = numMinutes;
      int i = dayOfShifts.Length - 1;
      while (relevantMinutes > 0 && i >= 0)
      {
        WorkShift shift = dayOfShifts[i];
        // Shifts that start at or after the cut are skipped but still move i down. This keeps i +
        // 1 pointing at the shift that finished the count. For example, at 10:00 (600) with shift
        // [480,720] and numMinutes 60: 60 − (600 − 480) = −60, and 480 + 60 = 540, which is 09:00.
        if (shift.start < remainingMin)
          relevantMinutes = relevantMinutes - (Math.Min(shift.finish, remainingMin) - shift.start);
        i = i - 1;
      }

      if (relevantMinutes <= 0) return dateTime.Date.AddMinutes((double)(dayOfShifts[i + 1].start - relevantMinutes));

      // If dateTime's own day was an exception, it is removed so that the walk over earlier days
      // does not match it again.
      Span<CalendarException> yesterdayExceptions = isThereAnException
        ? relevantExceptions.Slice(0, relevantExceptions.Length - 1)
        : relevantExceptions;
      return getStartBackwardInternal(yesterdayExceptions, calendar.workShifts, dateTime.Date.AddDays(-1.0), relevantMinutes);
    }

    /// <summary>
    /// Same backward walk as getStartBackwardInternal, but with &gt;= and &lt; at the shift
    /// boundaries. A count that exactly uses up a day carries 0 into the previous day and lands on
    /// the finish of an earlier shift. For example, with 240 and shifts [480,720] on both days, the
    /// start version returns 480 today, while this version returns 720 on the previous working day.
    /// A remMinutes of 0 gives the finish of the latest shift on or before currDay.
    /// </summary>
    internal static DateTime getFinishBackwardInternal(Span<CalendarException> remExceptions, WorkShift[][] standardShifts,
      DateTime currDay, int remMinutes)
    {
      while (true)
      {
        bool isThereAnException = remExceptions.Length > 0 && remExceptions[remExceptions.Length - 1].date == currDay;
        WorkShift[] relevantShifts = isThereAnException
          ? remExceptions[remExceptions.Length - 1].shifts
          : standardShifts[(int)currDay.DayOfWeek];
        int currMin = remMinutes;
        int currIdx = relevantShifts.Length - 1;
        while (currMin >= 0 && currIdx >= 0)
        {
          currMin = currMin - (relevantShifts[currIdx].finish - relevantShifts[currIdx].start);
          currIdx = currIdx - 1;
        }

        // currMin is negative, so subtracting it moves the result forward from the start of shift
        // currIdx + 1.
        if (currMin < 0) return currDay.AddMinutes((double)(relevantShifts[currIdx + 1].start - currMin));

        if (isThereAnException) remExceptions = remExceptions.Slice(0, remExceptions.Length - 1);
        currDay = currDay.AddDays(-1.0);
        remMinutes = currMin;
      }
    }

    /// <summary>
    /// Finish-side counterpart of getStartBackward, with the same exception filter and midnight
    /// handling. Reaching exactly zero inside dateTime's day does not stop the search here: the
    /// walk carries on to earlier shifts and picks the earlier finish boundary.
    /// </summary>
    public static DateTime getFinishBackward(Calendar calendar, DateTime dateTime, int numMinutes)
    {
      int endIdx = Array.FindLastIndex(calendar.exceptions, exn => exn.date < dateTime);
      Span<CalendarException> relevantExceptions = endIdx >= 0
        ? new Span<CalendarException>(calendar.exceptions).Slice(0, endIdx + 1)
        : Span<CalendarException>.Empty;
      if (dateTime == dateTime.Date) return getFinishBackwardInternal(relevantExceptions, calendar.workShifts, dateTime.AddDays(-1.0), numMinutes);

      bool isThereAnException = relevantExceptions.Length > 0 && relevantExceptions[relevantExceptions.Length - 1].date == dateTime.Date;
      WorkShift[] dayOfShifts = isThereAnException
        ? relevantExceptions[relevantExceptions.Length - 1].shifts
        : calendar.workShifts[(int)dateTime.DayOfWeek];
      int remainingMin = 60 * dateTime.Hour + dateTime.Minute;
      int relevantMinutes = numMinutes;
      int i = dayOfShifts.Length - 1;
      while (relevantMinutes >= 0 && i >= 0)
      {
        WorkShift shift = dayOfShifts[i];
        if (shift.start < remainingMin)
          relevantMinutes = relevantMinutes - (Math.Min(shift.finish, remainingMin) - shift.start);
        i = i - 1;
      }

      if (relevantMinutes < 0) return dateTime.Date.AddMinutes((double)(dayOfShifts[i + 1].start - relevantMinutes));

      Span<CalendarException> yesterdayExceptions = isThereAnException
        ? relevantExceptions.Slice(0, relevantExceptions.Length - 1)
        : relevantExceptions;
      return getFinishBackwardInternal(yesterdayExceptions, calendar.workShifts, dateTime.Date.AddDays(-1.0), relevantMinutes);
    }

    /// <summary>
    /// Output of <see cref="getCalendarIntervalShifts" />.
    /// </summary>
    /// <param name="shifts">The shifts that the calendar contains, in order from earliest to latest.</param>
    /// <param name="numDaysInInterval">The number of calendar days, including non-work days,
    /// that this shift array represents.</param>
    /// <param name="nextExceptionIdx">The next exception index in the calendar to start calculating from if we wanted to
    /// extend this shift array.</param>
    public struct GetCalendarIntervalShiftsOutput : IEquatable<GetCalendarIntervalShiftsOutput>, IStructuralEquatable
    {
      /// <summary>
      /// Backing fields for the three read-only properties below. Equality and hashing compare
      /// these fields.
      /// </summary>
      internal IReadOnlyList<WorkShift> shiftList;
      internal int dayCount;
      internal int exceptionIndex;

      public readonly IReadOnlyList<WorkShift> shifts => shiftList;
      public readonly int numDaysInInterval => dayCount;
      public readonly int nextExceptionIdx => exceptionIndex;

      public GetCalendarIntervalShiftsOutput(IReadOnlyList<WorkShift> shifts, int numDaysInInterval, int nextExceptionIdx)
      {
        shiftList = shifts;
        dayCount = numDaysInInterval;
        exceptionIndex = nextExceptionIdx;
      }

      /// <summary>
      /// Folds the exception index, then the day count, then the shift list's comparer hash.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        hash = CombineHash(hash, exceptionIndex);
        hash = CombineHash(hash, dayCount);
        hash = CombineHash(hash, comp.GetHashCode(shiftList));
        return hash;
      }

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      public bool Equals(GetCalendarIntervalShiftsOutput obj, IEqualityComparer comp) =>
        comp.Equals(shiftList, obj.shiftList) && dayCount == obj.dayCount && exceptionIndex == obj.exceptionIndex;

      public bool Equals(object obj, IEqualityComparer comp) =>
        obj is GetCalendarIntervalShiftsOutput other && Equals(other, comp);

      public bool Equals(GetCalendarIntervalShiftsOutput obj) =>
        LanguagePrimitives.GenericEqualityERComparer.Equals(shiftList, obj.shiftList)
          && dayCount == obj.dayCount && exceptionIndex == obj.exceptionIndex;

      public override bool Equals(object obj) => obj is GetCalendarIntervalShiftsOutput other && Equals(other);
    }

    /// <summary>
    /// Lays out every shift from firstDay through lastDay inclusive as one list. Each shift is
    /// offset by 1440 minutes per day from firstDay's midnight. For example, Monday to Wednesday
    /// gives 3 days with offsets 0, 1440 and 2880. Exceptions are read in date order, at most one
    /// per day, and they replace that day's standard shifts.
    /// </summary>
    public static GetCalendarIntervalShiftsOutput getCalendarIntervalShifts(Calendar calendar, DateTime firstDay, DateTime lastDay)
    {
      int numShiftsPerDay = 2;
      // The capacity guesses two shifts a day. lastDay must not be before firstDay, because a
      // negative capacity throws. Equal days give capacity 0 and still produce one day.
      List<WorkShift> shifts = new List<WorkShift>(numShiftsPerDay * (int)(lastDay - firstDay).TotalDays);
      CalendarException[] exceptions = calendar.exceptions;
      WorkShift[][] standardShifts = calendar.workShifts;
      int firstExceptionIdx = Array.FindIndex(exceptions, exn => exn.date >= firstDay);
      // int.MaxValue marks that no exception falls on or after firstDay. That value is what
      // callers receive as nextExceptionIdx in that case.
      int nextExceptionIdx = firstExceptionIdx >= 0 ? firstExceptionIdx : int.MaxValue;
      int nextExceptionOffset = nextExceptionIdx < exceptions.Length
        ? (int)(exceptions[nextExceptionIdx].date - firstDay).TotalDays
        : int.MaxValue;

      // Generate appropriate shifts for each full or partial day in the calendar interval
      int nextMinOffset = 0;
      int numDaysInInterval = (int)(lastDay - firstDay).TotalDays + 1;
      for (int dayOffset = 0; dayOffset < numDaysInInterval; dayOffset++)
      {
        // nextExceptionOffset counts whole days from firstDay to the pending exception's date. The
        // exception applies only on the day whose offset matches exactly.
        WorkShift[] relevantShifts = dayOffset == nextExceptionOffset
          ? calendar.exceptions[nextExceptionIdx].shifts
          : standardShifts[(int)firstDay.AddDays((double)dayOffset).DayOfWeek];
        foreach (WorkShift shift in relevantShifts)
          shifts.Add(new WorkShift(nextMinOffset + shift.start, nextMinOffset + shift.finish));

        nextMinOffset = nextMinOffset + 1440;

        // Advance to the next exception if necessary
        if (dayOffset == nextExceptionOffset)
        {
          nextExceptionIdx = nextExceptionIdx + 1;
          nextExceptionOffset = nextExceptionIdx < exceptions.Length
            ? (int)(exceptions[nextExceptionIdx].date - firstDay).TotalDays
            : int.MaxValue;
        }
      }

      return new GetCalendarIntervalShiftsOutput(shifts, numDaysInInterval, nextExceptionIdx);
    }

    /// <summary>
    /// Writes value into array[start .. start+length−1]: whole vectors first, then a scalar tail.
    /// For example, with a vector width of 8, start 3 and length 20, vectors go at 3 and 11
    /// (covering 3 to 18), and the tail writes 19 to 22. A length of 0 writes nothing. The range
    /// must fit inside the array, or the copy or store throws.
    /// </summary>
    public static void fillSubarray(int[] array, int start, int length, int value)
    {
      int vectorSize = Vector<int>.Count;
      Vector<int> storeAsVector = new Vector<int>(value);
      int i = start;
      while (i <= start + length - vectorSize)
      {
        storeAsVector.CopyTo(array, i);
        i = i + vectorSize;
      }

      while (i < start + length)
      {
        array[i] = value;
        i = i + 1;
      }
    }

    /// <summary>
    /// fillIncreasingSubarray adds this vector to a broadcast start value. For the vector writes to
    /// match the scalar tail, lane k must hold k.
    /// </summary>
    internal static Vector<int> increasingVector => App.VectorIndexTables.AscendingIndexVector;

    internal static int[] IncreasingArray => App.VectorIndexTables.AscendingBuffer;

    /// <summary>
    /// fillDecreasingSubarray adds this vector to a broadcast start value. For its writes to match
    /// the scalar tail, lane k must hold −k.
    /// </summary>
    internal static Vector<int> decreasingVector => App.VectorIndexTables.NegativeIndexVector;

    internal static int[] DecreasingArray => App.VectorIndexTables.NegatedBuffer;

    /// <summary>
    /// Fills a subarray of <paramref name="array" /> with <paramref name="length" /> integers
    /// starting at <paramref name="startingValue" /> and increasing by 1 for each element.
    /// </summary>
    public static void fillIncreasingSubarray(int[] array, int start, int length, int startingValue)
    {
      int vectorSize = Vector<int>.Count;
      // After each store, every lane moves forward by the vector width, so the next chunk
      // continues the sequence. For example, with width 4, start 0, length 6 and startingValue 10,
      // the vector stores 10 to 13, and the tail writes 14 and 15.
      Vector<int> movingVectorDelta = new Vector<int>(Vector<int>.Count);
      Vector<int> storeAsVector = new Vector<int>(startingValue) + increasingVector;
      int i = start;
      while (i <= start + length - vectorSize)
      {
        storeAsVector.CopyTo(array, i);
        storeAsVector = storeAsVector + movingVectorDelta;
        i = i + vectorSize;
      }

      while (i < start + length)
      {
        // The tail computes each value from its distance to start, so it gives the same results as
        // the vector steps.
        array[i] = startingValue + (i - start);
        i = i + 1;
      }
    }

    /// <summary>
    /// Fills a subarray of <paramref name="array" /> with <paramref name="length" /> integers
    /// starting at <paramref name="startingValue" /> and decreasing by 1 for each element.
    /// </summary>
    public static void fillDecreasingSubarray(int[] array, int start, int length, int startingValue)
    {
      int vectorSize = Vector<int>.Count;
      // Every lane moves back by the vector width per chunk, mirroring fillIncreasingSubarray with
      // descending values.
      Vector<int> movingVectorDelta = new Vector<int>(-1 * Vector<int>.Count);
      Vector<int> storeAsVector = new Vector<int>(startingValue) + decreasingVector;
      int i = start;
      while (i <= start + length - vectorSize)
      {
        storeAsVector.CopyTo(array, i);
        storeAsVector = storeAsVector + movingVectorDelta;
        i = i + vectorSize;
      }

      while (i < start + length)
      {
        array[i] = startingValue - (i - start);
        i = i + 1;
      }
    }

    /// <summary>
    /// Pairs a value with whether it came from a nonworking minute. The pair supports F# structural
    /// equality, hashing and comparison.
    /// </summary>
    public struct FillState : IEquatable<FillState>, IStructuralEquatable, IComparable<FillState>, IComparable, IStructuralComparable
    {
      internal int valueSeen;
      internal bool wasNonworking;

      public readonly int lastSeenValue => valueSeen;
      public readonly bool lastSeenValueWasNonworking => wasNonworking;

      public FillState(int lastSeenValue, bool lastSeenValueWasNonworking)
      {
        valueSeen = lastSeenValue;
        wasNonworking = lastSeenValueWasNonworking;
      }

      public int CompareTo(FillState obj)
      {
        // Orders by value, then by the flag, with false before true. The comparer argument of the
        // structural overload is ignored.
        int result = valueSeen.CompareTo(obj.valueSeen);
        if (result != 0) return result;
        return wasNonworking.CompareTo(obj.wasNonworking);
      }

      public int CompareTo(object obj) => CompareTo((FillState)obj);

      public int CompareTo(object obj, IComparer comp) => CompareTo((FillState)obj);

      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        hash = CombineHash(hash, wasNonworking ? 1 : 0);
        hash = CombineHash(hash, valueSeen);
        return hash;
      }

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      public bool Equals(FillState obj, IEqualityComparer comp) => Equals(obj);

      public bool Equals(object obj, IEqualityComparer comp) => obj is FillState other && Equals(other, comp);

      public bool Equals(FillState obj) => valueSeen == obj.valueSeen && wasNonworking == obj.wasNonworking;

      public override bool Equals(object obj) => obj is FillState other && Equals(other);
    }

    public partial class ProcessedCalendar
    {
      /// <summary>
      /// buffers is replaced as a whole, never edited in place. Each reader copies it into a local
      /// once per call, so every array index in that call comes from one consistent set.
      /// </summary>
      internal int id;
      internal Calendar calendar;
      internal DateTime baseDateTime;
      internal UncompressedCalendar buffers;

      public ProcessedCalendar(int id, Calendar calendar, int initialDomainMaxRealTime, DateTime baseDateTime)
      {
        this.id = id;
        this.calendar = calendar;
        this.baseDateTime = baseDateTime;
        // The initial buffers are built to cover initialDomainMaxRealTime. Later calls grow them
        // as needed.
        buffers = initializeUncompressed(calendar, initialDomainMaxRealTime, baseDateTime);
      }

      /// <summary>
      /// Grows the buffers so that real minute maxValue can be indexed. The new set is built from
      /// one snapshot, then published with compare-exchange until the field holds buffers that are
      /// long enough. On a successful swap, the call returns the old short set, so the loop runs
      /// once more and then sees the new one. If another thread swapped in a set that is still too
      /// short, that set is replaced in turn. The loop ends only once the extended buffers reach
      /// past maxValue.
      /// </summary>
      public void EnsureDomainRealTime(int maxValue)
      {
        UncompressedCalendar buffersReal = buffers;
        if (maxValue >= buffersReal.toWorkingTime.Length)
        {
          UncompressedCalendar extendedUncompressed = extendUncompressed(calendar, maxValue, baseDateTime, buffersReal);
          UncompressedCalendar otherBuffersReal = buffersReal;
          while (maxValue >= otherBuffersReal.toWorkingTime.Length)
            otherBuffersReal = Interlocked.CompareExchange(ref buffers, extendedUncompressed, otherBuffersReal);
        }
      }

      /// <summary>
      /// Grows the working-minute range to cover index maxValue. It takes the working minutes still
      /// missing, finds where they end by walking forward from the end of the real-minute domain,
      /// and extends real time to that point. For example, with 100 real-time starts, 500 real
      /// minutes and a maxValue of 120, it looks for 21 working minutes after real minute 500.
      /// </summary>
      public void EnsureDomainWorkingTime(int maxValue)
      {
        UncompressedCalendar buffersReal = buffers;
        if (maxValue >= buffersReal.toRealTimeStart.Length)
        {
          int numWorkMinutesNeeded = maxValue - buffersReal.toRealTimeStart.Length + 1;
          DateTime neededDateTime = getStartForward(calendar,
                                                    baseDateTime.AddMinutes((double)buffersReal.toWorkingTime.Length),
                                                    numWorkMinutesNeeded);
          EnsureDomainRealTime((int)(neededDateTime - baseDateTime).TotalMinutes);
        }
      }

      public int ToWorkingTime(int input)
      {
        EnsureDomainRealTime(input);
        UncompressedCalendar buffersReal = buffers;
        return buffersReal.toWorkingTime[input];
      }

      /// <summary>
      /// Inputs before the base are not stored in the buffers. They are counted directly as minus
      /// the working minutes from the input's time up to baseDateTime, so −120 gives −120 when
      /// those minutes are all working.
      /// </summary>
      public int ToWorkingTimeForPotentialNegative(int input)
      {
        if (input >= 0)
        {
          EnsureDomainRealTime(input);
          UncompressedCalendar buffersReal = buffers;
          return buffersReal.toWorkingTime[input];
        }
        return -getWorkingMinutesBetween(calendar, baseDateTime.AddMinutes((double)input), baseDateTime);
      }

      public int ToRealTimeStart(int input)
      {
        EnsureDomainWorkingTime(input);
        UncompressedCalendar buffersReal = buffers;
        return buffersReal.toRealTimeStart[input];
      }

      public int ToRealTimeStartForPotentialNegative(int input)
      {
        if (input >= 0)
        {
          EnsureDomainWorkingTime(input);
          UncompressedCalendar buffersReal = buffers;
          return buffersReal.toRealTimeStart[input];
        }
        // A negative working index means −input working minutes before the base. The backward walk
        // finds that time, and it is converted back into truncated minutes from the base.
        return (int)(getStartBackward(calendar, baseDateTime, -input) - baseDateTime).TotalMinutes;
      }

      /// <summary>
      /// Uses the same rule as the static toRealTimeFinish, after making sure that index input − 1
      /// exists.
      /// </summary>
      public int ToRealTimeFinish(int input)
      {
        EnsureDomainWorkingTime(input);
        UncompressedCalendar buffersReal = buffers;
        if (input == 0) return 0;
        return buffersReal.toRealTimeStart[input - 1] + 1;
      }

      public int ToRealTimeFinishForPotentialNegative(int input)
      {
        if (input >= 0)
        {
          EnsureDomainWorkingTime(input);
          UncompressedCalendar buffersReal = buffers;
          if (input == 0) return 0;
          return buffersReal.toRealTimeStart[input - 1] + 1;
        }
        // Uses the finish-side backward walk, so a count landing on a boundary resolves to the
        // earlier shift's finish.
        return (int)(getFinishBackward(calendar, baseDateTime, -input) - baseDateTime).TotalMinutes;
      }

      public int ShiftToNextStartOrFinish(int input)
      {
        EnsureDomainRealTime(input);
        UncompressedCalendar buffersReal = buffers;
        return buffersReal.shiftToNextStartOrFinish[input];
      }

      public int GetRealTimeDistanceToNextNonworkingPeriod(int input)
      {
        EnsureDomainRealTime(input);
        UncompressedCalendar buffersReal = buffers;
        return buffersReal.realTimeDistanceToNextNonworkingPeriod[input];
      }

      public int GetRealTimeDistanceToNextNonworkingPeriodForPotentialNegative(int input)
      {
        if (input >= 0)
        {
          EnsureDomainRealTime(input);
          UncompressedCalendar buffersReal = buffers;
          return buffersReal.realTimeDistanceToNextNonworkingPeriod[input];
        }
        // Before the base there are no buffers. The input is turned into a DateTime, exceptions
        // before its date are dropped, and the partial-day search runs from there.
        DateTime inputDateTime = baseDateTime.AddMinutes((double)input);
        int startIdx = Array.FindIndex(calendar.exceptions, exn => exn.date >= inputDateTime.Date);
        Span<CalendarException> relevantExceptions = startIdx >= 0
          ? new Span<CalendarException>(calendar.exceptions).Slice(startIdx)
          : Span<CalendarException>.Empty;
        return getNextNonworkingPeriodOffsetPartial(relevantExceptions, calendar.workShifts, inputDateTime, true);
      }

      // Unsafe versions of the above functions.
      // Precondition: the corresponding this.EnsureDomainRealTime(this.ToWorkingTime())s have already been called
      public int ToWorkingTimeUnsafe(int input)
      {
        UncompressedCalendar buffersReal = buffers;
        return buffersReal.toWorkingTime[input];
      }

      public int ToRealTimeStartUnsafe(int input)
      {
        UncompressedCalendar buffersReal = buffers;
        return buffersReal.toRealTimeStart[input];
      }

      public int ToRealTimeFinishUnsafe(int input)
      {
        UncompressedCalendar buffersReal = buffers;
        if (input == 0) return 0;
        return buffersReal.toRealTimeStart[input - 1] + 1;
      }

      public int ShiftToNextStartOrFinishUnsafe(int input)
      {
        UncompressedCalendar buffersReal = buffers;
        return buffersReal.shiftToNextStartOrFinish[input];
      }

      public int GetRealTimeDistanceToNextNonworkingPeriodUnsafe(int input)
      {
        UncompressedCalendar buffersReal = buffers;
        return buffersReal.realTimeDistanceToNextNonworkingPeriod[input];
      }

      /// <summary>
      /// Difference of two cumulative working counts from one buffer snapshot. If finish is before
      /// start, the result is negative.
      /// </summary>
      public int GetWorkingMinutesBetween(int start, int finish)
      {
        EnsureDomainRealTime(Math.Max(start, finish));
        UncompressedCalendar buffersReal = buffers;
        return buffersReal.toWorkingTime[finish] - buffersReal.toWorkingTime[start];
      }

      /// <summary>
      /// finish must not be negative. When start is before the base, the working minutes up to the
      /// base are added to finish's count from the base. buffers is re-read after the extension.
      /// </summary>
      public int GetWorkingMinutesBetweenForPotentialNegativeStart(int start, int finish)
      {
        EnsureDomainRealTime(Math.Max(start, finish));
        if (start >= 0)
        {
          UncompressedCalendar buffersReal = buffers;
          return buffersReal.toWorkingTime[finish] - buffersReal.toWorkingTime[start];
        }
        int minBefore = getWorkingMinutesBetween(calendar, baseDateTime.AddMinutes((double)start), baseDateTime);
        UncompressedCalendar buffersAfter = buffers;
        return minBefore + buffersAfter.toWorkingTime[finish];
      }

      public int GetWorkingMinutesBetweenUnsafe(int start, int finish)
      {
        UncompressedCalendar buffersReal = buffers;
        return buffersReal.toWorkingTime[finish] - buffersReal.toWorkingTime[start];
      }
    }

    /// <summary>
    /// Shares one ProcessedCalendar per structurally equal Calendar, all using one base date. Ids
    /// come from a shared counter and start at 1.
    /// </summary>
    public class ProcessedCalendarCache
    {
      internal DateTime baseDate;
      internal ConcurrentDictionary<Calendar, Lazy<ProcessedCalendar>> cache;
      internal int nextProcessedCalendarId;

      public ProcessedCalendarCache(DateTime baseDate)
      {
        this.baseDate = baseDate;
        cache = new ConcurrentDictionary<Calendar, Lazy<ProcessedCalendar>>(new CalendarEqualityComparer { owner = this });
      }

      public ProcessedCalendar GetProcessedCalendar(Calendar calendar, int initialDomainMaxRealTime)
      {
        Lazy<ProcessedCalendar> newCalendar = new Lazy<ProcessedCalendar>(() =>
        {
          int id = Interlocked.Increment(ref nextProcessedCalendarId);
          return new ProcessedCalendar(id, calendar, initialDomainMaxRealTime, baseDate);
        });

        // GetOrAdd may create a Lazy that is then discarded under a race. Only the stored Lazy's
        // Value runs, so each key is built once and consumes one id.
        ProcessedCalendar newValue = cache.GetOrAdd(calendar, newCalendar).Value;
        // The cached instance may have been built for a smaller domain, possibly by a different
        // caller, so it is extended to this caller's request.
        newValue.EnsureDomainRealTime(initialDomainMaxRealTime);
        return newValue;
      }

      // Helpers
      internal bool areShiftsEqual(WorkShift[] shifts1, WorkShift[] shifts2)
      {
        // Compares position by position, so shift order matters: the same shifts in a different
        // order are not equal.
        if (shifts1.Length != shifts2.Length) return false;
        bool equal = true;
        for (int i = 0; i < shifts1.Length; i++)
        {
          WorkShift shift1 = shifts1[i];
          WorkShift shift2 = shifts2[i];
          if (shift1.start != shift2.start || shift1.finish != shift2.finish) equal = false;
        }
        return equal;
      }
    }

    /// <summary>
    /// Treats calendars as equal when they have the same seven standard shift lists and the same
    /// dated exceptions in the same order. Both calendars must have at least seven workShifts
    /// entries.
    /// </summary>
    internal sealed class CalendarEqualityComparer : IEqualityComparer<Calendar>
    {
      public ProcessedCalendarCache owner;

      bool IEqualityComparer<Calendar>.Equals(Calendar cal1, Calendar cal2)
      {
        // Differing exception counts rule out equality before any shifts are compared.
        if (cal1.exceptions.Length != cal2.exceptions.Length) return false;

        // First, verify the standard shifts are equivalent
        bool allEqual = true;
        for (int dayIdx = 0; dayIdx < 7; dayIdx++)
          allEqual = allEqual && owner.areShiftsEqual(cal1.workShifts[dayIdx], cal2.workShifts[dayIdx]);

        // Next, verify the exceptions lists are equivalent
        for (int exceptionIdx = 0; allEqual && exceptionIdx < cal1.exceptions.Length; exceptionIdx++)
        {
          CalendarException exn1 = cal1.exceptions[exceptionIdx];
          CalendarException exn2 = cal2.exceptions[exceptionIdx];
          if (exn1.date != exn2.date || !owner.areShiftsEqual(exn1.shifts, exn2.shifts)) allEqual = false;
        }

        return allEqual;
      }

      int IEqualityComparer<Calendar>.GetHashCode(Calendar cal)
      {
        // The hash uses the exception count and the standard shifts. Exception dates and exception
        // shifts are not hashed. Calendars that match under Equals always share this hash, and
        // those differing only in exception contents are told apart by Equals.
        int hashCode = cal.exceptions.Length;

        // Hash the standard shifts
        for (int dayIdx = 0; dayIdx < 7; dayIdx++)
        {
          WorkShift[] shifts = cal.workShifts[dayIdx];
          int minOffset = 1440 * dayIdx;
          for (int i = 0; i < shifts.Length; i++)
          {
            WorkShift shift = shifts[i];
            // Offsetting each shift by its day's start (1440 × dayIdx) keeps the same shift on
            // different weekdays from hashing the same way. Each value is folded in with a
            // multiplier of 31.
            hashCode = 31 * hashCode + (minOffset + shift.start);
            hashCode = 31 * hashCode + (minOffset + shift.finish);
          }
        }
        return hashCode;
      }
    }
  }
}
