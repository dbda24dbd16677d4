/*
 * Defines the scheduling engine's tagged union types and a remaining-dates closure. A
 * backward-pass target is either the project finish or a numbered activity, with equality, hashing
 * and ordering built from the case and the activity number. A critical-set calculation mode is
 * either normal or carries an array of per-activity shifting flags, compared structurally. The
 * closure works out an activity's remaining start and finish on a processed calendar. In one case
 * it also records, in a dictionary it shares with its caller, any finish that differs from the
 * calendar-shifted logical finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Drarotro.Scheduling
{
  public static partial class Engine
  {
    public abstract partial class BackwardPassTarget : IEquatable<BackwardPassTarget>, IStructuralEquatable, IComparable<BackwardPassTarget>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Orders by case first: the project finish (tag 0) sorts before every Activity (tag 1), and
      /// activities then sort by number. For example, Activity 3 against Activity 7 gives 0 - 1 =
      /// -1. A null argument always sorts below this instance.
      /// </summary>
      public int CompareTo(BackwardPassTarget obj)
      {
        if (obj == null)
          return 1;
        int thisTag = this is Activity ? 1 : 0;
        int objTag = obj is Activity ? 1 : 0;
        if (thisTag != objTag)
          return thisTag - objTag;
        if (this is Activity activity)
        {
          int item = activity.item;
          int otherItem = ((Activity)obj).item;
          // Subtracting two 0/1 comparisons gives -1, 0 or 1, which avoids the overflow that
          // subtracting large item values directly could cause.
          return (item > otherItem ? 1 : 0) - (item < otherItem ? 1 : 0);
        }
        // Both are the project finish case, which has no data, so they tie.
        return 0;
      }

      /// <summary>
      /// The cast throws InvalidCastException for a non-null object of another type; a null
      /// argument falls through to the typed overload and returns 1.
      /// </summary>
      public int CompareTo(object obj) => CompareTo((BackwardPassTarget)obj);

      /// <summary>
      /// The comparer is ignored because only an int is compared.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) => CompareTo((BackwardPassTarget)obj);

      /// <summary>
      /// The project finish hashes to 0. An Activity adds its item to a fixed constant plus 64 (1
      /// shifted left by 6; 1 shifted right by 2 is 0). For example, item 5 gives -1640531527 + 5 +
      /// 64 = -1640531458.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this is Activity activity)
        {
          int hash = 1;
          return -1640531527 + (activity.item + ((hash << 6) + (hash >> 2)));
        }
        return 0;
      }

      public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// The comparer is ignored; equality only ever compares the case and an int.
      /// </summary>
      public bool Equals(BackwardPassTarget obj, IEqualityComparer comp) => Equals(obj);

      public bool Equals(object obj, IEqualityComparer comp)
      {
        BackwardPassTarget other = obj as BackwardPassTarget;
        if (other != null)
          return Equals(other, comp);
        return false;
      }

      /// <summary>
      /// Two targets are equal when they are the same case and, for activities, have the same item,
      /// so any two project-finish instances are equal.
      /// </summary>
      public bool Equals(BackwardPassTarget obj)
      {
        if (obj == null)
          return false;
        int thisTag = this is Activity ? 1 : 0;
        int objTag = obj is Activity ? 1 : 0;
        if (thisTag != objTag)
          return false;
        if (this is Activity activity)
          return activity.item == ((Activity)obj).item;
        return true;
      }

      public sealed override bool Equals(object obj)
      {
        BackwardPassTarget other = obj as BackwardPassTarget;
        if (other != null)
          return Equals(other);
        return false;
      }

      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      internal class _ProjectFinish : BackwardPassTarget
      {
        internal _ProjectFinish()
        {
        }
      }

      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class Activity : BackwardPassTarget
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item;

        /// <summary>
        /// The constructor is internal, so only this assembly can create Activity values.
        /// </summary>
        internal Activity(int item)
        {
          this.item = item;
        }

        public int Item
        {
          get { return item; }
        }
      }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class CriticalSetCalculationMode : IEquatable<CriticalSetCalculationMode>, IStructuralEquatable
    {
      /// <summary>
      /// This is the one shared instance behind Normal. Equals still decides by case, not by
      /// reference.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly CriticalSetCalculationMode _unique_Normal = new _Normal();

      internal CriticalSetCalculationMode()
      {
      }

      /// <summary>The normal approach to scheduling.</summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static CriticalSetCalculationMode Normal
      {
        get { return _unique_Normal; }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNormal
      {
        get { return this is _Normal; }
      }

      public static CriticalSetCalculationMode NewAnalyzeSetAdditionTime(TypedIndexArray<bool> _activityWillBeShifting)
      {
        return new AnalyzeSetAdditionTime(_activityWillBeShifting);
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsAnalyzeSetAdditionTime
      {
        get { return this is AnalyzeSetAdditionTime; }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag
      {
        // Tag is 0 for Normal and 1 for AnalyzeSetAdditionTime, matching the tag tests in Equals.
        get { return this is AnalyzeSetAdditionTime ? 1 : 0; }
      }

      internal object __DebugDisplay()
      {
        // Formats the value with the F# structured %A printer for the debugger display attribute.
        return ExtraTopLevelOperators.PrintFormatToString(
          new PrintfFormat<FSharpFunc<CriticalSetCalculationMode, string>, Unit, string, string>("%+0.8A")).Invoke(this);
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString(
          new PrintfFormat<FSharpFunc<CriticalSetCalculationMode, string>, Unit, string, string>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Normal hashes to 0. The other case mixes the supplied comparer's structural hash of the
      /// flags array with the same constant and offset of 64 used elsewhere.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this is AnalyzeSetAdditionTime analyze)
        {
          int hash = 1;
          return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, analyze._activityWillBeShifting) + ((hash << 6) + (hash >> 2)));
        }
        return 0;
      }

      public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Matches cases by tag, then compares the flag arrays element by element using the supplied
      /// comparer.
      /// </summary>
      public bool Equals(CriticalSetCalculationMode obj, IEqualityComparer comp)
      {
        if (obj == null)
          return false;
        int thisTag = this is AnalyzeSetAdditionTime ? 1 : 0;
        int objTag = obj is AnalyzeSetAdditionTime ? 1 : 0;
        if (thisTag != objTag)
          return false;
        if (this is AnalyzeSetAdditionTime analyze)
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, analyze._activityWillBeShifting, ((AnalyzeSetAdditionTime)obj)._activityWillBeShifting);
        return true;
      }

      public bool Equals(object obj, IEqualityComparer comp)
      {
        CriticalSetCalculationMode other = obj as CriticalSetCalculationMode;
        if (other != null)
          return Equals(other, comp);
        return false;
      }

      public bool Equals(CriticalSetCalculationMode obj)
      {
        if (obj == null)
          return false;
        int thisTag = this is AnalyzeSetAdditionTime ? 1 : 0;
        int objTag = obj is AnalyzeSetAdditionTime ? 1 : 0;
        if (thisTag != objTag)
          return false;
        // Unlike the comparer overload, this one uses F#'s built-in generic equality for the
        // element-wise comparison.
        if (this is AnalyzeSetAdditionTime analyze)
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(analyze._activityWillBeShifting, ((AnalyzeSetAdditionTime)obj)._activityWillBeShifting);
        return true;
      }

      public sealed override bool Equals(object obj)
      {
        CriticalSetCalculationMode other = obj as CriticalSetCalculationMode;
        if (other != null)
          return Equals(other);
        return false;
      }

      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      internal class _Normal : CriticalSetCalculationMode
      {
        internal _Normal()
        {
        }
      }

      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class AnalyzeSetAdditionTime : CriticalSetCalculationMode
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TypedIndexArray<bool> _activityWillBeShifting;

        internal AnalyzeSetAdditionTime(TypedIndexArray<bool> _activityWillBeShifting)
        {
          this._activityWillBeShifting = _activityWillBeShifting;
        }

        public TypedIndexArray<bool> activityWillBeShifting
        {
          get { return _activityWillBeShifting; }
        }
      }
    }

    [Serializable]
    internal sealed class AnalysisRemainingDatesClosure : FSharpFunc<Unit, ValueTuple<int, int>>
    {
      /// <summary>
      /// These public fields are the captured values and are assigned only by the constructor. The
      /// dictionary is shared with the caller, which reads the finishes recorded here.
      /// </summary>
      public int dataDate;
      public int logicalStart;
      public int logicalFinish;
      public ActivityInputs activity;
      public Calendars.ProcessedCalendar calendar;
      public int remDuration;
      public Dictionary<int, int> trueRemFinishesForActivitiesAffectedByP6Bug;

      internal AnalysisRemainingDatesClosure(int dataDate, int logicalStart, int logicalFinish, ActivityInputs activity, Calendars.ProcessedCalendar calendar, int remDuration, Dictionary<int, int> trueRemFinishesForActivitiesAffectedByP6Bug)
      {
        this.dataDate = dataDate;
        this.logicalStart = logicalStart;
        this.logicalFinish = logicalFinish;
        this.activity = activity;
        this.calendar = calendar;
        this.remDuration = remDuration;
        this.trueRemFinishesForActivitiesAffectedByP6Bug = trueRemFinishesForActivitiesAffectedByP6Bug;
      }

      /// <summary>
      /// Converts the logical finish to working time and steps back remDuration working units to
      /// get the latest start. For example, a working finish of 40 with remDuration 16 gives the
      /// real-time start of working time 24.
      /// </summary>
      public override ValueTuple<int, int> Invoke(Unit unitVar)
      {
        int wFinish = calendar.ToWorkingTime(logicalFinish);
        // When the working finish is shorter than the remaining duration, no valid latest start
        // exists, so int.MinValue is used.
        int latestStart = wFinish < remDuration ? int.MinValue : calendar.ToRealTimeStart(wFinish - remDuration);
        // If the logical start is at or past the latest start, or the data date is past it, dates
        // are computed forward from the later of the logical start and the data date.
        if (logicalStart >= latestStart || dataDate > latestStart)
        {
          int wStart = calendar.ToWorkingTime(Math.Max(logicalStart, dataDate));
          int start = calendar.ToRealTimeStartUnsafe(wStart);
          // The finish is never allowed to come before the start; with a remDuration of zero, it
          // collapses onto the start.
          int finish = Math.Max(start, calendar.ToRealTimeFinish(wStart + remDuration));
          // Only when the logical start sits exactly on the latest start is the forward finish
          // checked against the calendar-shifted logical finish; a mismatch is stored under the
          // activity id. Dictionary.Add throws if that id is already present.
          if (logicalStart == latestStart)
          {
            int trueRem = calendar.ShiftToNextStartOrFinish(logicalFinish);
            if (finish != trueRem)
              trueRemFinishesForActivitiesAffectedByP6Bug.Add(activity.id, trueRem);
          }
          return new ValueTuple<int, int>(start, finish);
        }
        // Otherwise the activity is pinned to its latest start, and its finish is the shifted
        // logical finish, kept no earlier than that start.
        int shifted = calendar.ShiftToNextStartOrFinish(logicalFinish);
        return new ValueTuple<int, int>(latestStart, Math.Max(latestStart, shifted));
      }
    }

    [Serializable]
    internal sealed partial class RemainingDatesClosure : FSharpFunc<Unit, ValueTuple<int, int>>
    {
      /// <summary>
      /// Holds the same seven captured values as AnalysisRemainingDatesClosure.
      /// </summary>
      public int dataDate;
      public int logicalStart;
      public int logicalFinish;
      public ActivityInputs activity;
      public Calendars.ProcessedCalendar calendar;
      public int remDuration;
      public Dictionary<int, int> trueRemFinishesForActivitiesAffectedByP6Bug;
    }
  }
}
