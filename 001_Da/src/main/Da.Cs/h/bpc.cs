/*
 * Orders, hashes and tests equality of schedule change event records, always key by key. Each
 * method compares one field pair and returns the first nonzero result, moving on to the next field
 * only on a tie. Int and enum fields become -1, 0 or 1 through two relational tests, and booleans
 * are subtracted as 0/1 values. Nested values (arrays, value options, constraints) go through F#
 * structural comparison, using either the F# generic comparer or a comparer passed in. Methods
 * ending in With take that comparer, or an untyped object next to a typed copy, and otherwise keep
 * their plain partner's field order. The external early-start ordering is split in two: the
 * date-and-identity method delegates to the relationship method, and its hash and two equality
 * methods cover the same nine fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Da;
using Da.ScheduleStructure;

namespace EventComparison
{
  /// <summary>
  /// Holds no state: every member is a static function of its event arguments, so the methods need
  /// no setup and can be called in any order.
  /// </summary>
  static class StructureEventComparison
  {
    /// <summary>
    /// Orders two structure-inverted events by ProjId, then the Batches arrays, then EndDate, then
    /// LastLogDate. A null obj sorts below any instance, so the method returns 1 for it; ths is
    /// dereferenced without a test and must be non-null.
    /// </summary>
    internal static int CompareStructureInverted(StructureInvertedEvent ths, StructureInvertedEvent obj, Unit unitVar)
    {
      if(obj != null)
      {
        int num;
        int projId = ths.ProjId;
        int projId2 = obj.ProjId;
        // Gives the sign of the difference without subtracting: ProjId 7 against 4 gives 1 - 0 =
        // 1, 4 against 7 gives 0 - 1 = -1, and equal ids give 0. A plain projId - projId2 could
        // overflow and flip the sign, for example int.MinValue against 1.
        num = ((projId > projId2) ? 1 : 0) - ((projId < projId2) ? 1 : 0);
        // These two tests return any nonzero result at once, so later fields only break ties; the
        // same pattern follows every key in this file.
        if(num < 0)
          return num;
        if(num > 0)
          return num;
        // The batch arrays are compared by F# structural comparison under the generic comparer, so
        // the ordering of the StructureChangeBatch elements decides; the local projId is reused to
        // hold that result.
        projId = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<StructureChangeBatch[]>(LanguagePrimitives.GenericComparer, ths.Batches, obj.Batches);
        if(projId < 0)
          return projId;
        if(projId > 0)
          return projId;
        // EndDate is reached only when ProjId and both batch arrays tie.
        int endDate = ths.EndDate;
        int endDate2 = obj.EndDate;
        projId2 = ((endDate > endDate2) ? 1 : 0) - ((endDate < endDate2) ? 1 : 0);
        if(projId2 < 0)
          return projId2;
        if(projId2 > 0)
          return projId2;
        endDate = ths.LastLogDate;
        endDate2 = obj.LastLogDate;
        // This is the last tie-breaker, so 0 here means all four fields match.
        return ((endDate > endDate2) ? 1 : 0) - ((endDate < endDate2) ? 1 : 0);
      }
      // A non-null ths against a null obj.
      return 1;
    }
    /// <summary>
    /// Uses the same key order as CompareStructureInverted, but the Batches step uses the supplied
    /// comp. Only obj is tested for null while every field is read from objTemp, so objTemp must
    /// refer to the same instance, already typed, and must be non-null whenever obj is.
    /// </summary>
    internal static int CompareStructureInvertedWith(IComparer comp, StructureInvertedEvent ths, object obj, StructureInvertedEvent objTemp, Unit unitVar)
    {
      if(obj != null)
      {
        int num;
        int projId = ths.ProjId;
        int projId2 = objTemp.ProjId;
        num = ((projId > projId2) ? 1 : 0) - ((projId < projId2) ? 1 : 0);
        if(num < 0)
          return num;
        if(num > 0)
          return num;
        // Passing comp instead of the generic comparer lets the caller's comparer govern the
        // element-by-element comparison of the batch arrays.
        projId = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<StructureChangeBatch[]>(comp, ths.Batches, objTemp.Batches);
        if(projId < 0)
          return projId;
        if(projId > 0)
          return projId;
        int endDate = ths.EndDate;
        int endDate2 = objTemp.EndDate;
        projId2 = ((endDate > endDate2) ? 1 : 0) - ((endDate < endDate2) ? 1 : 0);
        if(projId2 < 0)
          return projId2;
        if(projId2 > 0)
          return projId2;
        endDate = ths.LastLogDate;
        endDate2 = objTemp.LastLogDate;
        return ((endDate > endDate2) ? 1 : 0) - ((endDate < endDate2) ? 1 : 0);
      }
      // A null obj puts ths after it, as in the plain method.
      return 1;
    }
    /// <summary>
    /// Orders calendar-edited events by CalendarObjectId, then ProjectDefaultCalendarObjectId, then
    /// ProjId, then Date. There is no null test here, so both arguments must be non-null.
    /// </summary>
    internal static int CompareCalendarEdited(CalendarEditedEvent ths, CalendarEditedEvent obj, Unit unitVar)
    {
      int num;
      int calendarObjectId = ths.CalendarObjectId;
      int calendarObjectId2 = obj.CalendarObjectId;
      num = ((calendarObjectId > calendarObjectId2) ? 1 : 0) - ((calendarObjectId < calendarObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      // Reached only when CalendarObjectId ties; the same local pair is reused for each int key.
      calendarObjectId = ths.ProjectDefaultCalendarObjectId;
      calendarObjectId2 = obj.ProjectDefaultCalendarObjectId;
      // The second key gets its own local num2, but a nonzero value is still returned at once, so
      // which local holds it does not matter.
      int num2 = ((calendarObjectId > calendarObjectId2) ? 1 : 0) - ((calendarObjectId < calendarObjectId2) ? 1 : 0);
      if(num2 < 0)
        return num2;
      if(num2 > 0)
        return num2;
      calendarObjectId = ths.ProjId;
      calendarObjectId2 = obj.ProjId;
      num = ((calendarObjectId > calendarObjectId2) ? 1 : 0) - ((calendarObjectId < calendarObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      calendarObjectId = ths.Date;
      calendarObjectId2 = obj.Date;
      // Example: with equal calendar, default-calendar and project ids, Date 10 against 12 gives 0
      // - 1 = -1, so the earlier dated event sorts first.
      return ((calendarObjectId > calendarObjectId2) ? 1 : 0) - ((calendarObjectId < calendarObjectId2) ? 1 : 0);
    }
    /// <summary>
    /// Repeats CompareCalendarEdited field for field. All four keys are ints, so no comparer is
    /// taken, and the result matches the plain method for the same pair.
    /// </summary>
    internal static int CompareCalendarEditedWith(CalendarEditedEvent ths, CalendarEditedEvent objTemp, Unit unitVar)
    {
      int num;
      int calendarObjectId = ths.CalendarObjectId;
      int calendarObjectId2 = objTemp.CalendarObjectId;
      num = ((calendarObjectId > calendarObjectId2) ? 1 : 0) - ((calendarObjectId < calendarObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      calendarObjectId = ths.ProjectDefaultCalendarObjectId;
      calendarObjectId2 = objTemp.ProjectDefaultCalendarObjectId;
      int num2 = ((calendarObjectId > calendarObjectId2) ? 1 : 0) - ((calendarObjectId < calendarObjectId2) ? 1 : 0);
      if(num2 < 0)
        return num2;
      if(num2 > 0)
        return num2;
      calendarObjectId = ths.ProjId;
      calendarObjectId2 = objTemp.ProjId;
      num = ((calendarObjectId > calendarObjectId2) ? 1 : 0) - ((calendarObjectId < calendarObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      calendarObjectId = ths.Date;
      calendarObjectId2 = objTemp.Date;
      return ((calendarObjectId > calendarObjectId2) ? 1 : 0) - ((calendarObjectId < calendarObjectId2) ? 1 : 0);
    }
    /// <summary>
    /// Orders activity-type changes by ActivityObjectId, then ProjId, then OldActivityType, then
    /// NewActivityType; obj is not null-tested.
    /// </summary>
    internal static int CompareActivityTypeChanged(ActivityTypeChangedEvent ths, ActivityTypeChangedEvent obj, Unit unitVar)
    {
      int num;
      int activityObjectId = ths.ActivityObjectId;
      int activityObjectId2 = obj.ActivityObjectId;
      num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      // ProjId is the second key here, after the activity id, whereas the structure and
      // synthetic-batch comparisons start from the project.
      activityObjectId = ths.ProjId;
      activityObjectId2 = obj.ProjId;
      num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      Drarotro.ActivityType oldActivityType = ths.OldActivityType;
      Drarotro.ActivityType activityType = obj.OldActivityType;
      // The enum values are cast to int, so they order by their numeric underlying values;
      // changing the numbers behind Drarotro.ActivityType members changes how these events sort.
      activityObjectId = (((int)oldActivityType > (int)activityType) ? 1 : 0) - (((int)oldActivityType < (int)activityType) ? 1 : 0);
      if(activityObjectId < 0)
        return activityObjectId;
      if(activityObjectId > 0)
        return activityObjectId;
      oldActivityType = ths.NewActivityType;
      activityType = obj.NewActivityType;
      return (((int)oldActivityType > (int)activityType) ? 1 : 0) - (((int)oldActivityType < (int)activityType) ? 1 : 0);
    }
    /// <summary>
    /// Uses the same keys and order as CompareActivityTypeChanged; with only ints and an enum,
    /// there is nothing for a comparer to govern.
    /// </summary>
    internal static int CompareActivityTypeChangedWith(ActivityTypeChangedEvent ths, ActivityTypeChangedEvent objTemp, Unit unitVar)
    {
      int num;
      int activityObjectId = ths.ActivityObjectId;
      int activityObjectId2 = objTemp.ActivityObjectId;
      num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      activityObjectId = ths.ProjId;
      activityObjectId2 = objTemp.ProjId;
      num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      Drarotro.ActivityType oldActivityType = ths.OldActivityType;
      Drarotro.ActivityType activityType = objTemp.OldActivityType;
      activityObjectId = (((int)oldActivityType > (int)activityType) ? 1 : 0) - (((int)oldActivityType < (int)activityType) ? 1 : 0);
      if(activityObjectId < 0)
        return activityObjectId;
      if(activityObjectId > 0)
        return activityObjectId;
      oldActivityType = ths.NewActivityType;
      activityType = objTemp.NewActivityType;
      return (((int)oldActivityType > (int)activityType) ? 1 : 0) - (((int)oldActivityType < (int)activityType) ? 1 : 0);
    }
    /// <summary>
    /// Orders constraint changes by OldConstraint first, then ActivityObjectId, then NewConstraint,
    /// then ProjId. Changes on different activities are therefore ordered by their old constraints
    /// before their activity ids are looked at.
    /// </summary>
    internal static int CompareConstraintChanged(ConstraintChangedEvent ths, ConstraintChangedEvent obj, Unit unitVar)
    {
      int num;
      IComparer genericComparer = LanguagePrimitives.GenericComparer;
      Drarotro.ActivityConstraint oldConstraint = ths.OldConstraint;
      Drarotro.ActivityConstraint newConstraint = obj.OldConstraint;
      // ActivityConstraint supplies its own CompareTo taking an IComparer, which decides how two
      // constraints order; the F# generic comparer is passed here.
      num = oldConstraint.CompareTo(newConstraint, genericComparer);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      genericComparer = LanguagePrimitives.GenericComparer;
      int activityObjectId = ths.ActivityObjectId;
      int activityObjectId2 = obj.ActivityObjectId;
      int num2 = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num2 < 0)
        return num2;
      if(num2 > 0)
        return num2;
      genericComparer = LanguagePrimitives.GenericComparer;
      oldConstraint = ths.NewConstraint;
      newConstraint = obj.NewConstraint;
      activityObjectId = oldConstraint.CompareTo(newConstraint, genericComparer);
      if(activityObjectId < 0)
        return activityObjectId;
      if(activityObjectId > 0)
        return activityObjectId;
      genericComparer = LanguagePrimitives.GenericComparer;
      activityObjectId = ths.ProjId;
      activityObjectId2 = obj.ProjId;
      // 0 here means all four keys tie.
      return ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
    }
    /// <summary>
    /// Comparer-taking form of CompareConstraintChanged, with the same key order. A positive n is
    /// returned as is before any field is read; zero or a negative n does not stop the comparison,
    /// and the result then comes from the fields alone.
    /// </summary>
    internal static int CompareConstraintChangedWith(IComparer comp, ConstraintChangedEvent ths, ConstraintChangedEvent objTemp, int n, Unit unitVar)
    {
      if(n > 0)
        return n;
      int num;
      Drarotro.ActivityConstraint oldConstraint = ths.OldConstraint;
      Drarotro.ActivityConstraint newConstraint = objTemp.OldConstraint;
      // comp is handed to the constraint's CompareTo here and again for NewConstraint, so the
      // caller's comparer governs both nested comparisons.
      num = oldConstraint.CompareTo(newConstraint, comp);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      int activityObjectId = ths.ActivityObjectId;
      int activityObjectId2 = objTemp.ActivityObjectId;
      int num2 = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num2 < 0)
        return num2;
      if(num2 > 0)
        return num2;
      oldConstraint = ths.NewConstraint;
      newConstraint = objTemp.NewConstraint;
      activityObjectId = oldConstraint.CompareTo(newConstraint, comp);
      if(activityObjectId < 0)
        return activityObjectId;
      if(activityObjectId > 0)
        return activityObjectId;
      // ProjId is the last key for constraint changes, so events from different projects
      // interleave whenever their constraint or activity keys differ.
      activityObjectId = ths.ProjId;
      activityObjectId2 = objTemp.ProjId;
      return ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
    }
    /// <summary>
    /// Orders improperly changed actual finishes by ActivityObjectId, then ProjId, then the old
    /// actual finish time, then the new one. obj is dereferenced without a null test.
    /// </summary>
    internal static int CompareActualFinishChanged(ActualFinishImproperlyChangedEvent ths, ActualFinishImproperlyChangedEvent obj, Unit unitVar)
    {
      int num;
      IComparer genericComparer = LanguagePrimitives.GenericComparer;
      int activityObjectId = ths.ActivityObjectId;
      int activityObjectId2 = obj.ActivityObjectId;
      num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      genericComparer = LanguagePrimitives.GenericComparer;
      activityObjectId = ths.ProjId;
      activityObjectId2 = obj.ProjId;
      num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      genericComparer = LanguagePrimitives.GenericComparer;
      FSharpValueOption<int> oldActualFinishTime = ths.OldActualFinishTime;
      FSharpValueOption<int> newActualFinishTime = obj.OldActualFinishTime;
      // FSharpValueOption is a struct, so an absent finish time is a value rather than null, and
      // the option's structural CompareTo orders it against present times.
      activityObjectId = oldActualFinishTime.CompareTo(newActualFinishTime, genericComparer);
      if(activityObjectId < 0)
        return activityObjectId;
      if(activityObjectId > 0)
        return activityObjectId;
      genericComparer = LanguagePrimitives.GenericComparer;
      oldActualFinishTime = ths.NewActualFinishTime;
      newActualFinishTime = obj.NewActualFinishTime;
      // The last key's result is returned as produced by the option comparison.
      return oldActualFinishTime.CompareTo(newActualFinishTime, genericComparer);
    }
    /// <summary>
    /// Comparer-taking form: the untyped obj is checked for null and objTemp is read for every
    /// field. It keeps the same four keys and passes comp to both option comparisons.
    /// </summary>
    internal static int CompareActualFinishChangedWith(IComparer comp, ActualFinishImproperlyChangedEvent ths, object obj, ActualFinishImproperlyChangedEvent objTemp, Unit unitVar)
    {
      if(obj != null)
      {
        int num;
        int activityObjectId = ths.ActivityObjectId;
        int activityObjectId2 = objTemp.ActivityObjectId;
        num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
        if(num < 0)
          return num;
        if(num > 0)
          return num;
        activityObjectId = ths.ProjId;
        activityObjectId2 = objTemp.ProjId;
        num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
        if(num < 0)
          return num;
        if(num > 0)
          return num;
        FSharpValueOption<int> oldActualFinishTime = ths.OldActualFinishTime;
        FSharpValueOption<int> newActualFinishTime = objTemp.OldActualFinishTime;
        activityObjectId = oldActualFinishTime.CompareTo(newActualFinishTime, comp);
        if(activityObjectId < 0)
          return activityObjectId;
        if(activityObjectId > 0)
          return activityObjectId;
        oldActualFinishTime = ths.NewActualFinishTime;
        newActualFinishTime = objTemp.NewActualFinishTime;
        return oldActualFinishTime.CompareTo(newActualFinishTime, comp);
      }
      // A null obj sorts before ths.
      return 1;
    }
    /// <summary>
    /// Orders forecast-duration changes by ActivityObjectId, then ProjId, then OldDurationInMins,
    /// then NewDurationInMins, each an int compared by sign without subtracting.
    /// </summary>
    internal static int CompareForecastDurationChanged(ForecastDurationChangedEvent ths, ForecastDurationChangedEvent obj, Unit unitVar)
    {
      int num;
      int activityObjectId = ths.ActivityObjectId;
      int activityObjectId2 = obj.ActivityObjectId;
      num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      activityObjectId = ths.ProjId;
      activityObjectId2 = obj.ProjId;
      num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      activityObjectId = ths.OldDurationInMins;
      activityObjectId2 = obj.OldDurationInMins;
      int num2 = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num2 < 0)
        return num2;
      if(num2 > 0)
        return num2;
      activityObjectId = ths.NewDurationInMins;
      activityObjectId2 = obj.NewDurationInMins;
      // Example: with the same activity and project and old durations both 480, new durations 600
      // against 540 give 1 - 0 = 1, so the larger new duration sorts later.
      return ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
    }
    /// <summary>
    /// Uses the same key sequence as CompareForecastDurationChanged and takes no comparer; objTemp
    /// must be non-null.
    /// </summary>
    internal static int CompareForecastDurationChangedWith(ForecastDurationChangedEvent ths, ForecastDurationChangedEvent objTemp, Unit unitVar)
    {
      int num;
      int activityObjectId = ths.ActivityObjectId;
      int activityObjectId2 = objTemp.ActivityObjectId;
      num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      activityObjectId = ths.ProjId;
      activityObjectId2 = objTemp.ProjId;
      num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      activityObjectId = ths.OldDurationInMins;
      activityObjectId2 = objTemp.OldDurationInMins;
      int num2 = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num2 < 0)
        return num2;
      if(num2 > 0)
        return num2;
      activityObjectId = ths.NewDurationInMins;
      activityObjectId2 = objTemp.NewDurationInMins;
      return ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
    }
    /// <summary>
    /// Orders suspend/resume changes where all four keys are int value options: ActivityObjectId,
    /// ProjId, OldSuspendResumeIndex and NewSuspendResumeIndex, each compared through the option's
    /// CompareTo with the generic comparer.
    /// </summary>
    internal static int CompareSuspendResumeChanged(SuspendResumeChangedEvent ths, SuspendResumeChangedEvent obj, Unit unitVar)
    {
      int num;
      IComparer genericComparer = LanguagePrimitives.GenericComparer;
      FSharpValueOption<int> activityObjectId = ths.ActivityObjectId;
      FSharpValueOption<int> projId = obj.ActivityObjectId;
      // Absent and present ids both take part in the ordering, so events without an activity id
      // still get a place among those with one.
      num = activityObjectId.CompareTo(projId, genericComparer);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      genericComparer = LanguagePrimitives.GenericComparer;
      activityObjectId = ths.ProjId;
      projId = obj.ProjId;
      int num2 = activityObjectId.CompareTo(projId, genericComparer);
      if(num2 < 0)
        return num2;
      if(num2 > 0)
        return num2;
      genericComparer = LanguagePrimitives.GenericComparer;
      activityObjectId = ths.OldSuspendResumeIndex;
      projId = obj.OldSuspendResumeIndex;
      int num3 = activityObjectId.CompareTo(projId, genericComparer);
      if(num3 < 0)
        return num3;
      if(num3 > 0)
        return num3;
      genericComparer = LanguagePrimitives.GenericComparer;
      activityObjectId = ths.NewSuspendResumeIndex;
      projId = obj.NewSuspendResumeIndex;
      // 0 means all four optional values tie, which includes matching fields that are both absent.
      return activityObjectId.CompareTo(projId, genericComparer);
    }
    /// <summary>
    /// Comparer-taking form with the same four keys. As in CompareConstraintChangedWith, a positive
    /// n is returned unchanged before any field is read; otherwise every option comparison uses
    /// comp.
    /// </summary>
    internal static int CompareSuspendResumeChangedWith(IComparer comp, SuspendResumeChangedEvent ths, SuspendResumeChangedEvent objTemp, int n, Unit unitVar)
    {
      if(n > 0)
        return n;
      int num;
      FSharpValueOption<int> activityObjectId = ths.ActivityObjectId;
      FSharpValueOption<int> projId = objTemp.ActivityObjectId;
      num = activityObjectId.CompareTo(projId, comp);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      activityObjectId = ths.ProjId;
      projId = objTemp.ProjId;
      int num2 = activityObjectId.CompareTo(projId, comp);
      if(num2 < 0)
        return num2;
      if(num2 > 0)
        return num2;
      activityObjectId = ths.OldSuspendResumeIndex;
      projId = objTemp.OldSuspendResumeIndex;
      int num3 = activityObjectId.CompareTo(projId, comp);
      if(num3 < 0)
        return num3;
      if(num3 > 0)
        return num3;
      activityObjectId = ths.NewSuspendResumeIndex;
      projId = objTemp.NewSuspendResumeIndex;
      return activityObjectId.CompareTo(projId, comp);
    }
    /// <summary>
    /// Compares only the relationship part of two external early-start events:
    /// ExternalActivityObjectId, the OldExternalRelationships array, the
    /// OldExternalRelationshipsDrivingValues array, then the old and new active flags.
    /// CompareExternalEarlyStartChanged calls it last, after its own keys tie, so on its own it
    /// ignores ProjId, the dates and ActivityObjectId.
    /// </summary>
    internal static int CompareExternalEarlyStartRelationships(ActivityExternalEarlyStartChangedEvent ths, ActivityExternalEarlyStartChangedEvent obj, Unit unitVar)
    {
      int num;
      IComparer genericComparer = LanguagePrimitives.GenericComparer;
      FSharpValueOption<int> activityObjectId = ths.ExternalActivityObjectId;
      FSharpValueOption<int> projId = obj.ExternalActivityObjectId;
      num = activityObjectId.CompareTo(projId, genericComparer);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      // Both arrays go through F# structural comparison with the generic comparer, so the ordering
      // of their element types decides.
      int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExternalRelationshipChange[]>(LanguagePrimitives.GenericComparer, ths.OldExternalRelationships, obj.OldExternalRelationships);
      if(num2 < 0)
        return num2;
      if(num2 > 0)
        return num2;
      int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Types.ExternalRelationshipWithDrivingDate[]>(LanguagePrimitives.GenericComparer, ths.OldExternalRelationshipsDrivingValues, obj.OldExternalRelationshipsDrivingValues);
      if(num3 < 0)
        return num3;
      if(num3 > 0)
        return num3;
      genericComparer = LanguagePrimitives.GenericComparer;
      bool oldAreExternalRelationshipsActive = ths.OldAreExternalRelationshipsActive;
      bool newAreExternalRelationshipsActive = obj.OldAreExternalRelationshipsActive;
      int num4;
      // Booleans compare as 0 and 1: true against false gives 1 and false against true gives -1,
      // so inactive sorts before active.
      num4 = ((oldAreExternalRelationshipsActive ? 1 : 0) - (newAreExternalRelationshipsActive ? 1 : 0));
      if(num4 < 0)
        return num4;
      if(num4 > 0)
        return num4;
      genericComparer = LanguagePrimitives.GenericComparer;
      oldAreExternalRelationshipsActive = ths.NewAreExternalRelationshipsActive;
      newAreExternalRelationshipsActive = obj.NewAreExternalRelationshipsActive;
      // The new active flag is the final key of the relationship part and, through delegation, of
      // the whole early-start ordering.
      return ((oldAreExternalRelationshipsActive ? 1 : 0) - (newAreExternalRelationshipsActive ? 1 : 0));
    }
    /// <summary>
    /// Full ordering of external early-start events: ProjId, then the old and new external dates,
    /// then ActivityObjectId. Only when all of these tie are the relationship fields compared,
    /// through CompareExternalEarlyStartRelationships. Neither argument is tested for null.
    /// </summary>
    internal static int CompareExternalEarlyStartChanged(ActivityExternalEarlyStartChangedEvent ths, ActivityExternalEarlyStartChangedEvent obj, Unit unitVar)
    {
      int num;
      IComparer genericComparer = LanguagePrimitives.GenericComparer;
      int projId = ths.ProjId;
      int projId2 = obj.ProjId;
      num = ((projId > projId2) ? 1 : 0) - ((projId < projId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      genericComparer = LanguagePrimitives.GenericComparer;
      FSharpValueOption<Drarotro.Scheduling.ExternalEarlyStartDate> oldExternalDate = ths.OldExternalDate;
      FSharpValueOption<Drarotro.Scheduling.ExternalEarlyStartDate> newExternalDate = obj.OldExternalDate;
      // External dates are optional, so the option's CompareTo orders an absent date against a
      // present one and, when both are present, compares the ExternalEarlyStartDate values through
      // the generic comparer.
      projId = oldExternalDate.CompareTo(newExternalDate, genericComparer);
      if(projId < 0)
        return projId;
      if(projId > 0)
        return projId;
      genericComparer = LanguagePrimitives.GenericComparer;
      oldExternalDate = ths.NewExternalDate;
      newExternalDate = obj.NewExternalDate;
      // The local projId2 is reused for the date result; its name has no bearing on what it holds
      // here.
      projId2 = oldExternalDate.CompareTo(newExternalDate, genericComparer);
      if(projId2 < 0)
        return projId2;
      if(projId2 > 0)
        return projId2;
      genericComparer = LanguagePrimitives.GenericComparer;
      FSharpValueOption<int> activityObjectId = ths.ActivityObjectId;
      FSharpValueOption<int> projId3 = obj.ActivityObjectId;
      int num2 = activityObjectId.CompareTo(projId3, genericComparer);
      if(num2 < 0)
        return num2;
      if(num2 > 0)
        return num2;
      // On a full tie of the keys above, the result is whatever the relationship comparison
      // returns, so changing that method's key order changes this ordering too.
      return CompareExternalEarlyStartRelationships(ths, obj, null);
    }
    /// <summary>
    /// Comparer-taking twin of CompareExternalEarlyStartRelationships with the same five keys. comp
    /// is used for the optional external id and both arrays, while the two flags remain plain 0/1
    /// differences.
    /// </summary>
    internal static int CompareExternalEarlyStartRelationshipsWith(IComparer comp, ActivityExternalEarlyStartChangedEvent ths, ActivityExternalEarlyStartChangedEvent objTemp, Unit unitVar)
    {
      int num;
      FSharpValueOption<int> activityObjectId = ths.ExternalActivityObjectId;
      FSharpValueOption<int> projId = objTemp.ExternalActivityObjectId;
      num = activityObjectId.CompareTo(projId, comp);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExternalRelationshipChange[]>(comp, ths.OldExternalRelationships, objTemp.OldExternalRelationships);
      if(num2 < 0)
        return num2;
      if(num2 > 0)
        return num2;
      int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Types.ExternalRelationshipWithDrivingDate[]>(comp, ths.OldExternalRelationshipsDrivingValues, objTemp.OldExternalRelationshipsDrivingValues);
      if(num3 < 0)
        return num3;
      if(num3 > 0)
        return num3;
      int num4;
      bool oldAreExternalRelationshipsActive = ths.OldAreExternalRelationshipsActive;
      bool newAreExternalRelationshipsActive = objTemp.OldAreExternalRelationshipsActive;
      num4 = ((oldAreExternalRelationshipsActive ? 1 : 0) - (newAreExternalRelationshipsActive ? 1 : 0));
      if(num4 < 0)
        return num4;
      if(num4 > 0)
        return num4;
      oldAreExternalRelationshipsActive = ths.NewAreExternalRelationshipsActive;
      newAreExternalRelationshipsActive = objTemp.NewAreExternalRelationshipsActive;
      return (oldAreExternalRelationshipsActive ? 1 : 0) - (newAreExternalRelationshipsActive ? 1 : 0);
    }
    /// <summary>
    /// Comparer-taking twin of CompareExternalEarlyStartChanged. It threads comp through the date
    /// and id options and into CompareExternalEarlyStartRelationshipsWith, so one comparer governs
    /// every nested comparison of the full ordering.
    /// </summary>
    internal static int CompareExternalEarlyStartChangedWith(IComparer comp, ActivityExternalEarlyStartChangedEvent ths, ActivityExternalEarlyStartChangedEvent objTemp, Unit unitVar)
    {
      int num;
      int projId = ths.ProjId;
      int projId2 = objTemp.ProjId;
      num = ((projId > projId2) ? 1 : 0) - ((projId < projId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      FSharpValueOption<Drarotro.Scheduling.ExternalEarlyStartDate> oldExternalDate = ths.OldExternalDate;
      FSharpValueOption<Drarotro.Scheduling.ExternalEarlyStartDate> newExternalDate = objTemp.OldExternalDate;
      projId = oldExternalDate.CompareTo(newExternalDate, comp);
      if(projId < 0)
        return projId;
      if(projId > 0)
        return projId;
      oldExternalDate = ths.NewExternalDate;
      newExternalDate = objTemp.NewExternalDate;
      projId2 = oldExternalDate.CompareTo(newExternalDate, comp);
      if(projId2 < 0)
        return projId2;
      if(projId2 > 0)
        return projId2;
      FSharpValueOption<int> activityObjectId = ths.ActivityObjectId;
      FSharpValueOption<int> projId3 = objTemp.ActivityObjectId;
      int num2 = activityObjectId.CompareTo(projId3, comp);
      if(num2 < 0)
        return num2;
      if(num2 > 0)
        return num2;
      // Passes comp on, keeping the relationship tie-break under the same comparer as the keys
      // above.
      return CompareExternalEarlyStartRelationshipsWith(comp, ths, objTemp, null);
    }
    /// <summary>
    /// Hashes an external early-start event over the same nine fields that
    /// EqualsExternalEarlyStartChangedWith tests, so fields ignored by that equality never affect
    /// the hash. Starting from 0, each step folds one field hash into the running value as constant
    /// + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)). Fields are taken in the reverse of the
    /// equality order, ending with ProjId.
    /// </summary>
    internal static int HashExternalEarlyStartChanged(IEqualityComparer comp, ActivityExternalEarlyStartChangedEvent ths, Unit unitVar)
    {
      int num = 0;
      // First step: num is 0, so the shifts add nothing, and NewAreExternalRelationshipsActive
      // true gives -1640531527 + 1 = -1640531526, false gives -1640531527. In C#'s default
      // unchecked context, later additions and left shifts that overflow wrap around instead of
      // throwing, and >> on an int keeps the sign.
      num = -1640531527 + ((ths.NewAreExternalRelationshipsActive ? 1 : 0) + ((num << 6) + (num >> 2)));
      num = -1640531527 + ((ths.OldAreExternalRelationshipsActive ? 1 : 0) + ((num << 6) + (num >> 2)));
      // Array hashes come from F# structural hashing with comp, so the array contents, not their
      // reference identity, feed the result.
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Da.Types.ExternalRelationshipWithDrivingDate[]>(comp, ths.OldExternalRelationshipsDrivingValues) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExternalRelationshipChange[]>(comp, ths.OldExternalRelationships) + ((num << 6) + (num >> 2)));
      int num2;
      // num2 only holds the same constant before each option's hash; the mixing step itself is
      // unchanged.
      num2 = -1640531527;
      FSharpValueOption<int> activityObjectId = ths.ExternalActivityObjectId;
      // Value options hash through their own GetHashCode(comp), which handles both the absent case
      // and a present id.
      num = num2 + (activityObjectId.GetHashCode(comp) + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      activityObjectId = ths.ActivityObjectId;
      num = num2 + (activityObjectId.GetHashCode(comp) + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      FSharpValueOption<Drarotro.Scheduling.ExternalEarlyStartDate> externalDate = ths.NewExternalDate;
      num = num2 + (externalDate.GetHashCode(comp) + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      externalDate = ths.OldExternalDate;
      num = num2 + (externalDate.GetHashCode(comp) + ((num << 6) + (num >> 2)));
      // ProjId is an int and enters the mix directly as its own value; the value after this step
      // is the hash.
      num = -1640531527 + (ths.ProjId + ((num << 6) + (num >> 2)));
      return num;
    }
    /// <summary>
    /// Comparer-based equality over nine fields, tested in the order ProjId, old and new external
    /// dates, ActivityObjectId, ExternalActivityObjectId, the two old arrays, then the two active
    /// flags. It fails at the first mismatch, and neither argument is null-tested.
    /// </summary>
    internal static bool EqualsExternalEarlyStartChangedWith(ActivityExternalEarlyStartChangedEvent ths, ActivityExternalEarlyStartChangedEvent obj, IEqualityComparer comp, Unit unitVar)
    {
      FSharpValueOption<Drarotro.Scheduling.ExternalEarlyStartDate> oldExternalDate = ths.OldExternalDate;
      FSharpValueOption<Drarotro.Scheduling.ExternalEarlyStartDate> newExternalDate = obj.OldExternalDate;
      // The cheap int test on ProjId runs first, and && skips the option comparison when the
      // projects differ.
      if(ths.ProjId == obj.ProjId && oldExternalDate.Equals(newExternalDate, comp))
      {
        oldExternalDate = ths.NewExternalDate;
        newExternalDate = obj.NewExternalDate;
        if(oldExternalDate.Equals(newExternalDate, comp))
        {
          FSharpValueOption<int> activityObjectId = ths.ActivityObjectId;
          FSharpValueOption<int> projId = obj.ActivityObjectId;
          if(activityObjectId.Equals(projId, comp))
          {
            activityObjectId = ths.ExternalActivityObjectId;
            projId = obj.ExternalActivityObjectId;
            if(activityObjectId.Equals(projId, comp))
            {
              // The arrays are compared structurally with comp, element by element, not by
              // reference.
              if(LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExternalRelationshipChange[]>(comp, ths.OldExternalRelationships, obj.OldExternalRelationships))
              {
                if(LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Da.Types.ExternalRelationshipWithDrivingDate[]>(comp, ths.OldExternalRelationshipsDrivingValues, obj.OldExternalRelationshipsDrivingValues))
                {
                  // Once every earlier field has matched, the result of this last flag test is the
                  // method's result.
                  if(ths.OldAreExternalRelationshipsActive == obj.OldAreExternalRelationshipsActive)
                    return ths.NewAreExternalRelationshipsActive == obj.NewAreExternalRelationshipsActive;
                  return false;
                }
                return false;
              }
              return false;
            }
            return false;
          }
          return false;
        }
        return false;
      }
      return false;
    }
    /// <summary>
    /// Equality without a supplied comparer, over the same nine fields in the same order as
    /// EqualsExternalEarlyStartChangedWith, but a null obj gives false instead of being
    /// dereferenced. Each field goes through F#'s ER generic equality, the equivalence-relation
    /// form of structural equality under which a floating-point NaN equals itself.
    /// </summary>
    internal static bool EqualsExternalEarlyStartChanged(ActivityExternalEarlyStartChangedEvent ths, ActivityExternalEarlyStartChangedEvent obj, Unit unitVar)
    {
      if(obj != null)
      {
        if(ths.ProjId == obj.ProjId)
        {
          // Two absent dates count as equal; present dates are compared by their own structural
          // equality.
          if(LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<Drarotro.Scheduling.ExternalEarlyStartDate>>(ths.OldExternalDate, obj.OldExternalDate))
          {
            if(LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<Drarotro.Scheduling.ExternalEarlyStartDate>>(ths.NewExternalDate, obj.NewExternalDate))
            {
              if(LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<int>>(ths.ActivityObjectId, obj.ActivityObjectId))
              {
                if(LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<int>>(ths.ExternalActivityObjectId, obj.ExternalActivityObjectId))
                {
                  if(LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ExternalRelationshipChange[]>(ths.OldExternalRelationships, obj.OldExternalRelationships))
                  {
                    if(LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Da.Types.ExternalRelationshipWithDrivingDate[]>(ths.OldExternalRelationshipsDrivingValues, obj.OldExternalRelationshipsDrivingValues))
                    {
                      if(ths.OldAreExternalRelationshipsActive == obj.OldAreExternalRelationshipsActive)
                        return ths.NewAreExternalRelationshipsActive == obj.NewAreExternalRelationshipsActive;
                      return false;
                    }
                    return false;
                  }
                  return false;
                }
                return false;
              }
              return false;
            }
            return false;
          }
          return false;
        }
        return false;
      }
      // A null obj is never equal to ths.
      return false;
    }
    /// <summary>
    /// Orders lag changes by ActivityObjectId, then ProjId, then OldLagInMins, then NewLagInMins;
    /// obj must be non-null.
    /// </summary>
    internal static int CompareLagChanged(LagChangedEvent ths, LagChangedEvent obj, Unit unitVar)
    {
      int num;
      int activityObjectId = ths.ActivityObjectId;
      int activityObjectId2 = obj.ActivityObjectId;
      num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      activityObjectId = ths.ProjId;
      activityObjectId2 = obj.ProjId;
      num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      activityObjectId = ths.OldLagInMins;
      activityObjectId2 = obj.OldLagInMins;
      int num2 = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num2 < 0)
        return num2;
      if(num2 > 0)
        return num2;
      activityObjectId = ths.NewLagInMins;
      activityObjectId2 = obj.NewLagInMins;
      // Example: new lags of -60 against 30 give 0 - 1 = -1, so negative lags sort first like any
      // int.
      return ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
    }
    /// <summary>
    /// Uses the same four int keys in the same order as CompareLagChanged and takes no comparer.
    /// </summary>
    internal static int CompareLagChangedWith(LagChangedEvent ths, LagChangedEvent objTemp, Unit unitVar)
    {
      int num;
      int activityObjectId = ths.ActivityObjectId;
      int activityObjectId2 = objTemp.ActivityObjectId;
      num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      activityObjectId = ths.ProjId;
      activityObjectId2 = objTemp.ProjId;
      num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num < 0)
        return num;
      if(num > 0)
        return num;
      activityObjectId = ths.OldLagInMins;
      activityObjectId2 = objTemp.OldLagInMins;
      int num2 = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      if(num2 < 0)
        return num2;
      if(num2 > 0)
        return num2;
      activityObjectId = ths.NewLagInMins;
      activityObjectId2 = objTemp.NewLagInMins;
      return ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
    }
    /// <summary>
    /// Orders events that toggle whether external relationships are active by the old flag first,
    /// then the new flag, then ActivityObjectId and ProjId. Events with the same transition
    /// therefore sit together before activities are told apart. A null obj sorts below ths.
    /// </summary>
    internal static int CompareRelationshipsActiveChanged(AreExternalRelationshipsActiveChangedEvent ths, AreExternalRelationshipsActiveChangedEvent obj, Unit unitVar)
    {
      if(obj != null)
      {
        int num;
        bool oldAreExternalRelationshipsActive = ths.OldAreExternalRelationshipsActive;
        bool areExternalRelationshipsActive = obj.OldAreExternalRelationshipsActive;
        // false against true gives 0 - 1 = -1, and true against false gives 1.
        num = ((oldAreExternalRelationshipsActive ? 1 : 0) - (areExternalRelationshipsActive ? 1 : 0));
        if(num < 0)
          return num;
        if(num > 0)
          return num;
        oldAreExternalRelationshipsActive = ths.NewAreExternalRelationshipsActive;
        areExternalRelationshipsActive = obj.NewAreExternalRelationshipsActive;
        int num2 = ((oldAreExternalRelationshipsActive ? 1 : 0) - (areExternalRelationshipsActive ? 1 : 0));
        if(num2 < 0)
          return num2;
        if(num2 > 0)
          return num2;
        int activityObjectId = ths.ActivityObjectId;
        int activityObjectId2 = obj.ActivityObjectId;
        int num3 = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
        if(num3 < 0)
          return num3;
        if(num3 > 0)
          return num3;
        activityObjectId = ths.ProjId;
        activityObjectId2 = obj.ProjId;
        return ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      }
      return 1;
    }
    /// <summary>
    /// The untyped obj is only null-tested; the fields come from objTemp, which must refer to the
    /// same non-null instance. Key order matches CompareRelationshipsActiveChanged.
    /// </summary>
    internal static int CompareRelationshipsActiveChangedWith(AreExternalRelationshipsActiveChangedEvent ths, object obj, AreExternalRelationshipsActiveChangedEvent objTemp, Unit unitVar)
    {
      if(obj != null)
      {
        int num;
        bool oldAreExternalRelationshipsActive = ths.OldAreExternalRelationshipsActive;
        bool areExternalRelationshipsActive = objTemp.OldAreExternalRelationshipsActive;
        num = ((oldAreExternalRelationshipsActive ? 1 : 0) - (areExternalRelationshipsActive ? 1 : 0));
        if(num < 0)
          return num;
        if(num > 0)
          return num;
        oldAreExternalRelationshipsActive = ths.NewAreExternalRelationshipsActive;
        areExternalRelationshipsActive = objTemp.NewAreExternalRelationshipsActive;
        int num2 = ((oldAreExternalRelationshipsActive ? 1 : 0) - (areExternalRelationshipsActive ? 1 : 0));
        if(num2 < 0)
          return num2;
        if(num2 > 0)
          return num2;
        int activityObjectId = ths.ActivityObjectId;
        int activityObjectId2 = objTemp.ActivityObjectId;
        int num3 = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
        if(num3 < 0)
          return num3;
        if(num3 > 0)
          return num3;
        activityObjectId = ths.ProjId;
        activityObjectId2 = objTemp.ProjId;
        return ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
      }
      return 1;
    }
    /// <summary>
    /// Orders synthetic batches by ProjId, then Date, then the Synthetic flag, then the Logs array;
    /// a null obj sorts below ths.
    /// </summary>
    internal static int CompareSyntheticBatch(SyntheticBatch ths, SyntheticBatch obj, Unit unitVar)
    {
      if(obj != null)
      {
        int num;
        int activityObjectId = ths.ProjId;
        int activityObjectId2 = obj.ProjId;
        num = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
        if(num < 0)
          return num;
        if(num > 0)
          return num;
        activityObjectId = ths.Date;
        activityObjectId2 = obj.Date;
        int num2 = ((activityObjectId > activityObjectId2) ? 1 : 0) - ((activityObjectId < activityObjectId2) ? 1 : 0);
        if(num2 < 0)
          return num2;
        if(num2 > 0)
          return num2;
        bool synthetic = ths.Synthetic;
        bool synthetic2 = obj.Synthetic;
        // With equal project and date, a non-synthetic batch (0) sorts before a synthetic one (1).
        activityObjectId = ((synthetic ? 1 : 0) - (synthetic2 ? 1 : 0));
        if(activityObjectId < 0)
          return activityObjectId;
        if(activityObjectId > 0)
          return activityObjectId;
        // Logs decide only when the three scalar keys tie; they are compared structurally with the
        // generic comparer, and the result is returned directly whatever its sign.
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<SyntheticEvent[]>(LanguagePrimitives.GenericComparer, ths.Logs, obj.Logs);
      }
      // A null obj: ths is greater.
      return 1;
    }
  }
}
