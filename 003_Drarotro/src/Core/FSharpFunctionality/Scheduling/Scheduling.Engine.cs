/*
 * Computes the backward-pass results for one predecessor activity by walking its successor
 * relationships. For each relationship it writes the relationship float and driving flag, and it
 * folds the successors' late dates into a logic late start and a logic late finish. For an
 * unstarted ALAP activity it may first move the early dates later. It then turns those bounds into
 * the activity's late dates, total floats and weak-criticality flags. The forward-pass output must
 * already hold early dates and driving dates, and successors' late dates must already be in the
 * backward output. The shift helper moves early dates forward in working time, and the last method
 * derives a late-date pair from an activity's remaining start.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
namespace Drarotro.Scheduling
{
  public static partial class Engine
  {
    /// <summary>
    /// Reads and writes the shared forward and backward output arrays in place, indexed by activity
    /// id or by relationship index. When targetActivityId is set to another activity, project
    /// finish does not bound the late dates. When it is set to this activity, the work after the
    /// successor loop and the ALAP shift is handed to db. When it is empty, project finish caps the
    /// late dates and the finish float.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]{1, 1, 1, 1, 1})]
    internal static void backwardPassProcessActivityP6RetainedLogic<T>(FSharpValueOption<int> targetActivityId, ScheduleInputs<T> schedule, ForwardPassOutput forwardOutput, BackwardPassOutput backwardOutput, ActivityInputs activity)
    {
      // These are aliases of arrays owned by the pass outputs, so each write below updates the
      // shared results that later activities read.
      UtilFs.Collections.TypedIndexArray<int> remEarlyStarts = forwardOutput.actRemEarlyStarts;
      UtilFs.Collections.TypedIndexArray<int> remEarlyFinishes = forwardOutput.actRemEarlyFinishes;
      UtilFs.Collections.TypedIndexArray<InstantWithStability> remLateStarts = backwardOutput.actRemLateStarts;
      UtilFs.Collections.TypedIndexArray<InstantWithStability> remLateFinishes = backwardOutput.actRemLateFinishes;
      UtilFs.Collections.TypedIndexArray<bool> relDrivingDateIsActive = forwardOutput.relDrivingDateIsActive;
      UtilFs.Collections.TypedIndexArray<bool> actTotalFloatDrivenByProjectFinish = backwardOutput.actTotalFloatDrivenByProjectFinish;
      UtilFs.Collections.TypedIndexArray<int> actStartTotalFloats = backwardOutput.actStartTotalFloats;
      UtilFs.Collections.TypedIndexArray<int> actFinishTotalFloats = backwardOutput.actFinishTotalFloats;
      UtilFs.Collections.TypedIndexArray<WeakCriticality> actWeakCriticality = backwardOutput.actWeakCriticality;
      UtilFs.Collections.TypedIndexArray<bool> relIsDriving = backwardOutput.relIsDriving;
      UtilFs.Collections.TypedIndexArray<int> relTotalFloat = backwardOutput.relTotalFloat;
      UtilFs.Collections.TypedIndexArray<int> relDrivingDates = forwardOutput.relDrivingDates;
      UtilFs.Collections.TypedIndexArray<int> remLags = schedule.remLags;
      // Maps a successor id to a finish value that replaces its stored early finish for
      // finish-side relationships.
      global::System.Collections.Generic.Dictionary<int, int> trueRemFinishesForActivitiesAffectedByP6Bug = forwardOutput.trueRemFinishesForActivitiesAffectedByP6Bug;
      // The predecessor's calendar is used for lag arithmetic and all float minutes. The
      // successor's own calendar is used only for its critical date and for the driving test.
      Calendars.ProcessedCalendar predActCalendar = schedule.calendars.rawArrayUnsafe[activity.calendarId];
      // MaxValue means the activity has no successor bound yet. If no relationship of the matching
      // kind is found, it stays unbounded.
      InstantWithStability ptrLogLateStart = InstantWithStability.MaxValue;
      InstantWithStability ptrLogLateFinish = InstantWithStability.MaxValue;
      // The non-Tmp flags record that a relationship reaches a critical successor. The Tmp
      // variants also require relDrivingDateIsActive for that relationship.
      var hasTotalFloatDrivenByStrongLogic = false;
      var hasTotalFloatDrivenByStrongLogicTmp = false;
      var hasTotalFloatDrivenBySelfOrStrongPtr = false;
      var hasTotalFloatDrivenBySelfOrStrongPtrTmp = false;
      // These hold the smallest free working minutes over start-side and finish-side
      // relationships. They are used only to limit the ALAP shift, and they stay at int.MaxValue
      // when no relationship of that kind exists.
      var startTotalFloatInMinutes = int.MaxValue;
      var finishTotalFloatInMinutes = int.MaxValue;
      // A negative offset means there are no successor rows, so the loop is skipped. Otherwise the
      // rows are consecutive from succsOffset and end at the row flagged as last.
      var hasMoreSuccessors = activity.succsOffset >= 0;
      var relIndex = activity.succsOffset;
      while (hasMoreSuccessors)
      {
        RelationshipInputs relationship = schedule.successorRelationships[relIndex];
        // The low 25 bits give the relationship index, which is used for every per-relationship
        // array (lags, floats, driving flags and dates).
        var idx = relationship.exists_ignored_hasLag_unused_isFinal_relType_id & 0x01FFFFFF;
        // The masked value equals int.MinValue only when bit 31 is set and bit 30 is clear. Any
        // other row gets unbounded float and is marked not driving.
        if ((relationship.exists_ignored_hasLag_unused_isFinal_relType_id & unchecked((int)0xC0000000)) == int.MinValue)
        {
          var successorId = relationship.relatedId;
          var successorActivity = schedule.activities.rawArrayUnsafe[successorId];
          var succActivityConstraintType = (ActivityConstraintType)(successorActivity.exists_activityConstraint & 7);
          // A successor with an MS or MF constraint is skipped, so it puts no bound on this
          // activity and its relationship float is unbounded.
          if (succActivityConstraintType == ActivityConstraintType.MS || succActivityConstraintType == ActivityConstraintType.MF)
          {
            relTotalFloat.rawArrayUnsafe[idx] = int.MaxValue;
            relIsDriving.rawArrayUnsafe[idx] = false;
          }
          else
          {
            var succCalendar = schedule.calendars.rawArrayUnsafe[successorActivity.calendarId];
            // A start milestone has only a start, so its finish-side links are moved to the start
            // side: FS becomes SS and FF becomes SF. A finish milestone maps the other way. The
            // later switch routes FS/FF to the late finish and SS/SF to the late start.
            var predActType = (global::Drarotro.ActivityType)(activity.predsOffset_activityType & 7);
            var relType = (global::Drarotro.RelationshipType)((relationship.exists_ignored_hasLag_unused_isFinal_relType_id >> 25) & 3);
            global::Drarotro.RelationshipType relType2;
            switch (predActType)
            {
              case global::Drarotro.ActivityType.StartMilestone:
                if (relType == global::Drarotro.RelationshipType.FS)
                  relType2 = global::Drarotro.RelationshipType.SS;
                else if (relType == global::Drarotro.RelationshipType.FF)
                  relType2 = global::Drarotro.RelationshipType.SF;
                else
                  relType2 = relType;
                break;
              case global::Drarotro.ActivityType.FinishMilestone:
                if (relType == global::Drarotro.RelationshipType.SS)
                  relType2 = global::Drarotro.RelationshipType.FS;
                else if (relType == global::Drarotro.RelationshipType.SF)
                  relType2 = global::Drarotro.RelationshipType.FF;
                else
                  relType2 = relType;
                break;
              default:
                relType2 = relType;
                break;
            }
            // The successor counts as critical when either of the two low bits of its
            // weak-criticality data is set.
            var succActWSW = actWeakCriticality.rawArrayUnsafe[successorId];
            var succActIsCritical = (succActWSW.data & 3) != 0;
            ValueTuple<int, InstantWithStability, int> matchValue;
            // FS and SS compare against the successor's start dates. FF and SF compare against its
            // finish dates.
            switch (relType2)
            {
              case global::Drarotro.RelationshipType.FS:
              case global::Drarotro.RelationshipType.SS:
              {
                var succMinRemEarlyStart = remEarlyStarts.rawArrayUnsafe[successorId];
                // Round-trips the early start through working time and back as a finish-side
                // instant. For non-critical successors it uses int.MaxValue, so
                // drivesCriticalSuccessor stays false unless relDrivingDate is also int.MaxValue.
                var succCriticalEarlyDate = succActIsCritical
                  ? succCalendar.ToRealTimeFinishUnsafe(succCalendar.ToWorkingTimeUnsafe(succMinRemEarlyStart))
                  : int.MaxValue;
                matchValue = (succMinRemEarlyStart, remLateStarts.rawArrayUnsafe[successorId], succCriticalEarlyDate);
                break;
              }
              default:
              {
                var succMinRemEarlyFinish = remEarlyFinishes.rawArrayUnsafe[successorId];
                var succCriticalEarlyDate = succActIsCritical
                  ? succCalendar.ToRealTimeFinishUnsafe(succCalendar.ToWorkingTimeUnsafe(succMinRemEarlyFinish))
                  : int.MaxValue;
                // When the dictionary holds the successor, the stored true finish replaces the
                // early finish.
                FSharpValueOption<int> retainedLogicFinish = UtilFs.General.__neced109b72586d28fcac4bd5<int, int>(trueRemFinishesForActivitiesAffectedByP6Bug, successorId);
                if (retainedLogicFinish.IsSome)
                {
                  var trueRemFinish = retainedLogicFinish.Item;
                  InstantWithStability succActRLS = InstantWithStability.CreateNoMaxValue(trueRemFinish, true);
                  InstantWithStability succMaxRemLateFinish = remLateFinishes.rawArrayUnsafe[successorId];
                  // Takes the later of the stable true finish and the stored late finish, so the
                  // late date is never before the replacement finish.
                  InstantWithStability instantWithStability = LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<InstantWithStability>(succActRLS, succMaxRemLateFinish) ? succMaxRemLateFinish : succActRLS;
                  matchValue = (trueRemFinish, instantWithStability, succCriticalEarlyDate);
                }
                else
                {
                  matchValue = (succMinRemEarlyFinish, remLateFinishes.rawArrayUnsafe[successorId], succCriticalEarlyDate);
                }
                break;
              }
            }
            var succEarlyDate = matchValue.Item1;
            InstantWithStability succLateDate = matchValue.Item2;
            var succCriticalEarlyDate1 = matchValue.Item3;
            InstantWithStability lagAdjustedLateDate;
            // Bit 29 marks a relationship that carries a lag. Without it, the successor date is
            // used unchanged.
            if ((relationship.exists_ignored_hasLag_unused_isFinal_relType_id & 0x20000000) != 0)
            {
              var remLag = remLags.rawArrayUnsafe[idx];
              // A zero lag or an unbounded late date needs no conversion. This also keeps MaxValue
              // from entering calendar arithmetic.
              if (remLag == 0 || succLateDate.IsMaxValue)
              {
                lagAdjustedLateDate = succLateDate;
              }
              else
              {
                // The lag is subtracted in the predecessor's working time. For example, a late
                // date at working minute 1000 with a lag of 60 gives 940, and a lag of -60 gives
                // 1060.
                var remLateStart = predActCalendar.ToWorkingTime(succLateDate.Instant);
                if (remLag < 0)
                {
                  // For a negative lag, the result keeps start-side conversion and stability only
                  // when the stable late date sits exactly on a working-start instant. Otherwise
                  // it becomes an unstable finish-side instant.
                  if (succLateDate.IsStable && predActCalendar.ToRealTimeStartUnsafe(remLateStart) == succLateDate.Instant)
                  {
                    lagAdjustedLateDate = InstantWithStability.CreateNoMaxValue(
                      predActCalendar.ToRealTimeStart(remLateStart - remLag), true);
                  }
                  else
                  {
                    lagAdjustedLateDate = InstantWithStability.CreateNoMaxValue(
                      predActCalendar.ToRealTimeFinish(remLateStart - remLag), false);
                  }
                }
                else if (succLateDate.IsStable)
                {
                  // A stable late date with a positive lag stays stable and is converted back as a
                  // start-side instant.
                  lagAdjustedLateDate = InstantWithStability.CreateNoMaxValue(
                    predActCalendar.ToRealTimeStart(remLateStart - remLag), true);
                }
                else
                {
                  // An unstable date is converted as a finish-side instant. It is marked stable
                  // only when the original instant is not already a finish-side instant of that
                  // working minute.
                  lagAdjustedLateDate = InstantWithStability.CreateNoMaxValue(
                    predActCalendar.ToRealTimeFinish(remLateStart - remLag),
                    predActCalendar.ToRealTimeFinishUnsafe(remLateStart) != succLateDate.Instant);
                }
              }
            }
            else
            {
              lagAdjustedLateDate = succLateDate;
            }
            // A relationship is driving when the successor calendar counts zero or negative
            // working minutes from its driving date to the successor's early date.
            var relDrivingDate = relDrivingDates.rawArrayUnsafe[idx];
            relIsDriving.rawArrayUnsafe[idx] = succCalendar.GetWorkingMinutesBetweenForPotentialNegativeStart(
              relDrivingDate, succEarlyDate) <= 0;
            // The FS/FF arm tightens the late-finish bound and the finish-side float. The SS/SF
            // arms tighten the late-start bound and the start-side float.
            switch (relType2)
            {
              case global::Drarotro.RelationshipType.FS:
              case global::Drarotro.RelationshipType.FF:
              {
                InstantWithStability logicLateFinish = ptrLogLateFinish;
                // The bound is kept as the minimum of all lag-adjusted late dates, by the generic
                // ordering of InstantWithStability.
                ptrLogLateFinish = LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<InstantWithStability>(logicLateFinish, lagAdjustedLateDate)
                  ? logicLateFinish : lagAdjustedLateDate;
                // Free minutes use the unadjusted successor early date, while relationship float
                // uses the unadjusted successor late date. Both are counted on the predecessor
                // calendar.
                var freeMinutes = predActCalendar.GetWorkingMinutesBetweenForPotentialNegativeStart(
                  relDrivingDate, succEarlyDate);
                var relFloat = succLateDate.IsMaxValue ? int.MaxValue :
                  predActCalendar.GetWorkingMinutesBetweenForPotentialNegativeStart(relDrivingDate, succLateDate.Instant);
                finishTotalFloatInMinutes = finishTotalFloatInMinutes < freeMinutes ? finishTotalFloatInMinutes : freeMinutes;
                // The relationship reaches a critical successor when its driving date is no
                // earlier than that successor's critical date.
                var drivesCriticalSuccessor = relDrivingDate >= succCriticalEarlyDate1;
                hasTotalFloatDrivenBySelfOrStrongPtr = hasTotalFloatDrivenBySelfOrStrongPtr || drivesCriticalSuccessor;
                hasTotalFloatDrivenBySelfOrStrongPtrTmp = hasTotalFloatDrivenBySelfOrStrongPtrTmp
                  || (drivesCriticalSuccessor && relDrivingDateIsActive.rawArrayUnsafe[idx]);
                relTotalFloat.rawArrayUnsafe[idx] = relFloat;
                break;
              }
              // When the schedule ignores retained logic for SS and this activity has an actual
              // start, the SS link puts no bound on it and gets unbounded float.
              case global::Drarotro.RelationshipType.SS when schedule.ignoreRetainedLogicForStartToStart && activity.actualStartR < int.MaxValue:
                relTotalFloat.rawArrayUnsafe[idx] = int.MaxValue;
                break;
              default:
              {
                InstantWithStability logicLateStart = ptrLogLateStart;
                ptrLogLateStart = LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<InstantWithStability>(logicLateStart, lagAdjustedLateDate)
                  ? logicLateStart : lagAdjustedLateDate;
                var freeMinutes = predActCalendar.GetWorkingMinutesBetweenForPotentialNegativeStart(
                  relDrivingDate, succEarlyDate);
                var relFloat = succLateDate.IsMaxValue ? int.MaxValue :
                  predActCalendar.GetWorkingMinutesBetweenForPotentialNegativeStart(relDrivingDate, succLateDate.Instant);
                // This is the start-side counterpart of the finish arm. It updates only the
                // start-side bound, free minutes and flags.
                startTotalFloatInMinutes = startTotalFloatInMinutes < freeMinutes ? startTotalFloatInMinutes : freeMinutes;
                var drivesCriticalSuccessor = relDrivingDate >= succCriticalEarlyDate1;
                hasTotalFloatDrivenByStrongLogic = hasTotalFloatDrivenByStrongLogic || drivesCriticalSuccessor;
                hasTotalFloatDrivenByStrongLogicTmp = hasTotalFloatDrivenByStrongLogicTmp
                  || (drivesCriticalSuccessor && relDrivingDateIsActive.rawArrayUnsafe[idx]);
                relTotalFloat.rawArrayUnsafe[idx] = relFloat;
                break;
              }
            }
          }
        }
        else
        {
          // Rows that fail the bit-31/bit-30 test are reset here so that stale float or driving
          // values from earlier passes do not remain.
          relTotalFloat.rawArrayUnsafe[idx] = int.MaxValue;
          relIsDriving.rawArrayUnsafe[idx] = false;
        }
        relIndex = relIndex + 1;
        // Bit 27 marks the last successor row for this activity, and the loop stops after
        // processing it.
        hasMoreSuccessors = (relationship.exists_ignored_hasLag_unused_isFinal_relType_id & 0x08000000) == 0;
      }
      // The logic late start is stored before any project-finish bound is applied.
      backwardOutput.actLogicalLateStarts.rawArrayUnsafe[activity.id] = ptrLogLateStart;

      // Only an ALAP activity without an actual start (actualStartR below int.MaxValue means
      // started) is moved later.
      if ((ActivityConstraintType)(activity.exists_activityConstraint & 7) == ActivityConstraintType.ALAP
        && !(activity.actualStartR < int.MaxValue))
      {
        // The shift is limited by the working minutes left before project finish and by the
        // smallest free minutes on either side. For example, 480 minutes to project finish with
        // logic free minutes of 300 gives a shift of 300.
        var projectFinishRShift = predActCalendar.GetWorkingMinutesBetween(
          remEarlyFinishes.rawArrayUnsafe[activity.id], forwardOutput.projectFinish);
        var logicShift = startTotalFloatInMinutes < finishTotalFloatInMinutes ? startTotalFloatInMinutes : finishTotalFloatInMinutes;
        var minToShift = logicShift < projectFinishRShift ? logicShift : projectFinishRShift;
        if (minToShift > 0)
        {
          // Passing false means the shift only rewrites the early dates and postALAPProjectFinish.
          // The set argument is not changed.
          forwardPassShiftActivityOpenendingly(false, emptyActIdsSet, forwardOutput, activity, remEarlyStarts, remEarlyFinishes, predActCalendar, minToShift, null);
        }
      }
      // The early dates are read after the optional shift, so the floats below are measured from
      // the moved dates.
      var actRemEarlyStart = remEarlyStarts.rawArrayUnsafe[activity.id];
      var actRemEarlyFinish = remEarlyFinishes.rawArrayUnsafe[activity.id];
      ValueTuple<InstantWithStability, InstantWithStability> lateDates;
      if (targetActivityId.IsSome)
      {
        var targetActivityId1 = targetActivityId.Item;
        // For the target activity, the remaining work is done by db and nothing further is written
        // here.
        if (targetActivityId1 == activity.id)
        {
          db(forwardOutput, activity, remLateStarts, remLateFinishes,
            actTotalFloatDrivenByProjectFinish, actStartTotalFloats, actFinishTotalFloats, actWeakCriticality,
            predActCalendar, actRemEarlyStart, null);
          return;
        }
        // For a targeted run on another activity, the late dates come from logic only, so project
        // finish never drives the float.
        actTotalFloatDrivenByProjectFinish.rawArrayUnsafe[activity.id] = false;
        actWeakCriticality.rawArrayUnsafe[activity.id] = new WeakCriticality(
          hasTotalFloatDrivenByStrongLogic, hasTotalFloatDrivenBySelfOrStrongPtr,
          hasTotalFloatDrivenByStrongLogicTmp, hasTotalFloatDrivenBySelfOrStrongPtrTmp);

        ValueTuple<InstantWithStability, InstantWithStability> matchValue;
        // A start milestone takes the earlier of its two logic bounds as its late start and leaves
        // the finish unbounded. A finish milestone does the reverse, and other activities keep
        // both bounds.
        switch ((global::Drarotro.ActivityType)(activity.predsOffset_activityType & 7))
        {
          case global::Drarotro.ActivityType.StartMilestone:
            matchValue = (
              LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<InstantWithStability>(ptrLogLateStart, ptrLogLateFinish)
              ? ptrLogLateStart : ptrLogLateFinish, InstantWithStability.MaxValue);
            break;
          case global::Drarotro.ActivityType.FinishMilestone:
            matchValue = (InstantWithStability.MaxValue,
              LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<InstantWithStability>(ptrLogLateStart, ptrLogLateFinish)
              ? ptrLogLateStart : ptrLogLateFinish);
            break;
          default:
            matchValue = (ptrLogLateStart, ptrLogLateFinish);
            break;
        }
        // computeActivityLateDates turns the bound pair into the stored late start and late
        // finish. The floats are working minutes on the predecessor calendar, and an unbounded
        // date gives int.MaxValue.
        lateDates = computeActivityLateDates(activity, predActCalendar, matchValue);
        InstantWithStability predActMaxRemLateStart = lateDates.Item1;
        InstantWithStability predActMaxRemLateFinish = lateDates.Item2;
        remLateStarts.rawArrayUnsafe[activity.id] = predActMaxRemLateStart;
        remLateFinishes.rawArrayUnsafe[activity.id] = predActMaxRemLateFinish;
        actStartTotalFloats.rawArrayUnsafe[activity.id] = predActMaxRemLateStart.IsMaxValue ? int.MaxValue :
          predActCalendar.GetWorkingMinutesBetween(actRemEarlyStart, predActMaxRemLateStart.Instant);
        actFinishTotalFloats.rawArrayUnsafe[activity.id] = predActMaxRemLateFinish.IsMaxValue ? int.MaxValue :
          predActCalendar.GetWorkingMinutesBetween(actRemEarlyFinish, predActMaxRemLateFinish.Instant);
        return;
      }
      // The working minutes left before project finish cap the finish float and decide whether
      // project finish drives the float.
      var remProjFinishEd = predActCalendar.GetWorkingMinutesBetween(actRemEarlyFinish, forwardOutput.projectFinish);
      var finishesAtProjectFinish = actRemEarlyFinish == forwardOutput.projectFinish;
      // An activity finishing exactly at project finish is counted as driving a critical successor
      // in both the plain and Tmp flags.
      actWeakCriticality.rawArrayUnsafe[activity.id] = new WeakCriticality(
        hasTotalFloatDrivenByStrongLogic, hasTotalFloatDrivenBySelfOrStrongPtr || finishesAtProjectFinish,
        hasTotalFloatDrivenByStrongLogicTmp, hasTotalFloatDrivenBySelfOrStrongPtrTmp || finishesAtProjectFinish);
      // Project finish becomes a stable upper bound, which is combined with the logic bounds
      // below.
      InstantWithStability projectFinishLate = InstantWithStability.CreateNoMaxValue(forwardOutput.projectFinish, true);
      ValueTuple<InstantWithStability, InstantWithStability> projectMatchValue;
      switch ((global::Drarotro.ActivityType)(activity.predsOffset_activityType & 7))
      {
        case global::Drarotro.ActivityType.StartMilestone:
        {
          // For milestones the project bound is folded into the single used side, as the earlier
          // of the logic late start, project finish and the logic late finish.
          InstantWithStability startBound = LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<InstantWithStability>(ptrLogLateStart, projectFinishLate)
            ? ptrLogLateStart : projectFinishLate;
          projectMatchValue = (
            LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<InstantWithStability>(startBound, ptrLogLateFinish)
            ? startBound : ptrLogLateFinish, InstantWithStability.MaxValue);
          break;
        }
        case global::Drarotro.ActivityType.FinishMilestone:
        {
          InstantWithStability finishBound = LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<InstantWithStability>(ptrLogLateStart, projectFinishLate)
            ? ptrLogLateStart : projectFinishLate;
          projectMatchValue = (InstantWithStability.MaxValue,
            LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<InstantWithStability>(finishBound, ptrLogLateFinish)
            ? finishBound : ptrLogLateFinish);
          break;
        }
        default:
          // For ordinary activities only the late finish is capped by project finish, and the late
          // start keeps its logic bound.
          projectMatchValue = (ptrLogLateStart,
            LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<InstantWithStability>(projectFinishLate, ptrLogLateFinish)
            ? projectFinishLate : ptrLogLateFinish);
          break;
      }
      lateDates = computeActivityLateDates(activity, predActCalendar, projectMatchValue);
      InstantWithStability remLateStart1 = lateDates.Item1;
      InstantWithStability remLateFinish1 = lateDates.Item2;
      remLateStarts.rawArrayUnsafe[activity.id] = remLateStart1;
      remLateFinishes.rawArrayUnsafe[activity.id] = remLateFinish1;
      var startTotalFloat = remLateStart1.IsMaxValue ? int.MaxValue :
        predActCalendar.GetWorkingMinutesBetween(actRemEarlyStart, remLateStart1.Instant);
      var finishTotalFloat = remLateFinish1.IsMaxValue ? int.MaxValue :
        predActCalendar.GetWorkingMinutesBetween(actRemEarlyFinish, remLateFinish1.Instant);
      // The finish float is capped by the distance to project finish. For example, a finish float
      // of 900 with 480 minutes to project finish stores 480.
      var boundedFinishTotalFloat = remProjFinishEd < finishTotalFloat ? remProjFinishEd : finishTotalFloat;
      actStartTotalFloats.rawArrayUnsafe[activity.id] = startTotalFloat;
      actFinishTotalFloats.rawArrayUnsafe[activity.id] = boundedFinishTotalFloat;
      // This is true when the project-finish distance is no more than the smaller float. For
      // example, start float 600 and bounded finish float 480 with distance 480 gives true.
      actTotalFloatDrivenByProjectFinish.rawArrayUnsafe[activity.id] =
        remProjFinishEd <= (startTotalFloat < boundedFinishTotalFloat ? startTotalFloat : boundedFinishTotalFloat);
    }
    
    /// <summary>
    /// Moves an activity's early start and finish later by minToShift working minutes on its
    /// calendar. It writes the new dates into the given arrays, raises postALAPProjectFinish to
    /// cover the new finish, and adds the activity id to the set when isForwardImpulse is true.
    /// </summary>
    internal static void forwardPassShiftActivityOpenendingly(bool isForwardImpulse, 
                                                              HashSet<int> pseudoShiftingActsOutput, 
                                                              ForwardPassOutput forwardOutput, 
                                                              ActivityInputs activity, 
                                                              UtilFs.Collections.TypedIndexArray<int> actRemStarts, 
                                                              UtilFs.Collections.TypedIndexArray<int> actRemFinishes, 
                                                              Calendars.ProcessedCalendar calendar, 
                                                              int minToShift, Unit unitVar)
    {
      ValueTuple<int, int> matchValue;
      // A start milestone moves its start and uses it for both dates, and a finish milestone does
      // the same with its finish. Other activities move both dates, with the finish clamped so it
      // is never before the start.
      switch ((global::Drarotro.ActivityType)(activity.predsOffset_activityType & 7))
      {
        case global::Drarotro.ActivityType.StartMilestone:
        {
          int shiftedStart = calendar.ToRealTimeStart(calendar.ToWorkingTime(actRemStarts.rawArrayUnsafe[activity.id]) + minToShift);
          matchValue = (shiftedStart, shiftedStart);
          break;
        }
        case global::Drarotro.ActivityType.FinishMilestone:
        {
          int shiftedFinish = calendar.ToRealTimeFinish(calendar.ToWorkingTime(actRemFinishes.rawArrayUnsafe[activity.id]) + minToShift);
          matchValue = (shiftedFinish, shiftedFinish);
          break;
        }
        default:
        {
          int shiftedStart = calendar.ToRealTimeStart(calendar.ToWorkingTime(actRemStarts.rawArrayUnsafe[activity.id]) + minToShift);
          int shiftedFinish = calendar.ToRealTimeFinish(calendar.ToWorkingTime(actRemFinishes.rawArrayUnsafe[activity.id]) + minToShift);
          matchValue = (shiftedStart, shiftedStart < shiftedFinish ? shiftedFinish : shiftedStart);
          break;
        }
      }
      var newRemStart = matchValue.Item1;
      var newRemFinish = matchValue.Item2;
      // postALAPProjectFinish only grows, becoming the later of its current value and the new
      // finish.
      forwardOutput.postALAPProjectFinish = (forwardOutput.postALAPProjectFinish < newRemFinish
        ? newRemFinish : forwardOutput.postALAPProjectFinish);
      actRemStarts.rawArrayUnsafe[activity.id] = newRemStart;
      actRemFinishes.rawArrayUnsafe[activity.id] = newRemFinish;
      if (isForwardImpulse)
      {
        bool _ = pseudoShiftingActsOutput.Add(activity.id);
      }
    }
    
    /// <summary>
    /// Builds a late start and late finish pair from remStart and the stored early finish.
    /// </summary>
    internal static ValueTuple<InstantWithStability, InstantWithStability> 
      getPredecessorActivityRemainingLateDates(ForwardPassOutput forwardOutput, ActivityInputs activity, 
      Calendars.ProcessedCalendar calendar, int remStart, Unit unitVar)
    {
      // A finish milestone uses its early finish for both dates, marked stable.
      if ((global::Drarotro.ActivityType)(activity.predsOffset_activityType & 7) == global::Drarotro.ActivityType.FinishMilestone)
      {
        InstantWithStability instantWithStability = InstantWithStability.CreateNoMaxValue(
          forwardOutput.actRemEarlyFinishes.rawArrayUnsafe[activity.id], true);
        
        return new ValueTuple<InstantWithStability, InstantWithStability>(instantWithStability, 
          instantWithStability);
      }
      // remStart is stable when converting it to working time and back as a start-side instant
      // gives the same value, or when flag bit 5 (mask 32) is set.
      var isStable = calendar.ToRealTimeStartUnsafe(calendar.ToWorkingTime(remStart)) == remStart
        || (activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 32) != 0;
      // When rd is zero or the activity is a start milestone, both dates equal remStart.
      if (activity.rd == 0 || (global::Drarotro.ActivityType)(activity.predsOffset_activityType & 7) == global::Drarotro.ActivityType.StartMilestone)
      {
        InstantWithStability instantWithStability = InstantWithStability.CreateNoMaxValue(remStart, isStable);
        
        return new ValueTuple<InstantWithStability, InstantWithStability>(instantWithStability, 
          instantWithStability);
      }
      // Otherwise the late start is remStart and the late finish is the stored early finish, and
      // both carry the same stability flag.
      InstantWithStability remStartWithStability = InstantWithStability.CreateNoMaxValue(remStart, isStable);
      return new ValueTuple<InstantWithStability, InstantWithStability>(remStartWithStability, 
        InstantWithStability.CreateNoMaxValue(
          forwardOutput.actRemEarlyFinishes.rawArrayUnsafe[activity.id], isStable));
    }
  }
  
}
