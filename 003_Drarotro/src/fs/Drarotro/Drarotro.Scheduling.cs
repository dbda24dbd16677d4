/*
 * Computes remaining early start and finish dates for each active activity in a forward pass and
 * can then push unstarted ALAP activities later. forwardPassP6 walks the activities from
 * activeActivityOffset, gets logical dates from one of two helpers, converts them into task or
 * milestone dates through the activity's calendar, and optionally applies an MS, MF, SOOA or FOOA
 * constraint. It writes the dates and a status into the shared ForwardPassOutput arrays and
 * derives projectFinish from them. doALAPFinalizationAlternate must run after those arrays and
 * projectFinish are filled, because it reads successor dates and relationship driving dates from
 * the same output object. The SDA and RetainedLogic methods are alternative date rules that add a
 * backward-impulse flag and a period-start data date.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace Drarotro.Scheduling {
  public static partial class Engine {
    /// <summary>
    /// Shifts each unstarted ALAP activity later by the smallest slack it has, in working minutes,
    /// to any counted successor relationship and to the project finish. Dates are updated in place
    /// in the output arrays. The latest shifted finish becomes postALAPProjectFinish, while
    /// output.projectFinish keeps its forward-pass value. When isForwardImpulse is true, the id of
    /// each shifted activity is added to pseudoShiftingActsOutput.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
    internal static void doALAPFinalizationAlternate<a>(ScheduleInputs<a> schedule, bool isForwardImpulse, System.Collections.Generic.HashSet<int> pseudoShiftingActsOutput, ForwardPassOutput output) {
      // Local running maximum; it starts at the forward-pass finish and only grows as shifted
      // finishes exceed it.
      int projectFinish = output.projectFinish;
      UtilFs.Collections.TypedIndexArray<int> actRemEarlyStarts = output.actRemEarlyStarts;
      UtilFs.Collections.TypedIndexArray<int> actRemEarlyFinishes = output.actRemEarlyFinishes;
      UtilFs.Collections.TypedIndexArray<int> relDrivingDates = output.relDrivingDates;
      int index = schedule.activeActivityOffset;
      int lastIndex = schedule.topoSortedActivityIds.Length - 1;
      // The range is inclusive from activeActivityOffset to the last sorted id; activities before
      // the offset are never visited.
      if (lastIndex >= index) {
        do {
          UtilFs.Collections.TypedIndexArray<ActivityInputs> activities = schedule.activities;
          ActivityInputs activity = activities.rawArrayUnsafe[schedule.topoSortedActivityIds[index]];
          // The low three bits of exists_activityConstraint hold the constraint type. An
          // actualStartR of int.MaxValue means no actual start, so only unstarted ALAP activities
          // are shifted.
          if ((ActivityConstraintType)(activity.exists_activityConstraint & 7) == ActivityConstraintType.ALAP && !(activity.actualStartR < int.MaxValue)) {
            UtilFs.Collections.TypedIndexArray<Calendars.ProcessedCalendar> calendars = schedule.calendars;
            Calendars.ProcessedCalendar calendar = calendars.rawArrayUnsafe[activity.calendarId];
            // Both floats start at int.MaxValue, so an activity with no counted successors is
            // limited only by floatToProjectFinish.
            int startDrivenFloat = int.MaxValue;
            int finishDrivenFloat = int.MaxValue;
            // A negative succsOffset means the activity has no successor entries; otherwise its
            // entries are contiguous from that offset.
            bool hasMoreSuccessors = activity.succsOffset >= 0;
            int relIndex = activity.succsOffset;
            while (hasMoreSuccessors) {
              RelationshipInputs relationship = schedule.successorRelationships[relIndex];
              // Bits 25–26 of the packed field hold the relationship type and the low 25 bits hold
              // the index into relDrivingDates.
              Drarotro.RelationshipType relType = (Drarotro.RelationshipType)(relationship.exists_ignored_hasLag_unused_isFinal_relType_id >> 25 & 3);
              // The mask keeps bits 31 and 30, so the relationship counts only when bit 31 is set
              // and bit 30 is clear.
              if ((relationship.exists_ignored_hasLag_unused_isFinal_relType_id & -1073741824) == int.MinValue) {
                int successorDate;
                // FS and SS relationships compare against the successor's remaining early start;
                // every other type compares against its early finish.
                switch (relType) {
                  case Drarotro.RelationshipType.FS:
                  case Drarotro.RelationshipType.SS:
                    successorDate = actRemEarlyStarts.rawArrayUnsafe[relationship.relatedId];
                    break;
                  default:
                    successorDate = actRemEarlyFinishes.rawArrayUnsafe[relationship.relatedId];
                    break;
                }
                switch (relType) {
                  case Drarotro.RelationshipType.FS:
                  case Drarotro.RelationshipType.FF: {
                      // Gap is the working time, on this activity's calendar, from the
                      // relationship's driving date to the successor date. FS and FF gaps limit
                      // how far the finish can move; SS and SF gaps feed startDrivenFloat.
                      int gap = calendar.GetWorkingMinutesBetweenForPotentialNegativeStart(relDrivingDates.rawArrayUnsafe[relationship.exists_ignored_hasLag_unused_isFinal_relType_id & 33554431], successorDate);
                      finishDrivenFloat = (finishDrivenFloat < gap) ? finishDrivenFloat : gap;
                      break;
                    }
                  default: {
                      int gap = calendar.GetWorkingMinutesBetweenForPotentialNegativeStart(relDrivingDates.rawArrayUnsafe[relationship.exists_ignored_hasLag_unused_isFinal_relType_id & 33554431], successorDate);
                      startDrivenFloat = (startDrivenFloat < gap) ? startDrivenFloat : gap;
                      break;
                    }
                }
              }
              relIndex++;
              // Bit 27 marks the last successor entry. It is tested even for relationships that
              // were skipped above, so the loop always stops at the marked entry.
              hasMoreSuccessors = (relationship.exists_ignored_hasLag_unused_isFinal_relType_id & 134217728) == 0;
            }
            // Slack to the project finish uses output.projectFinish rather than the growing local
            // projectFinish, so earlier shifts in this loop do not widen later activities' slack.
            int floatToProjectFinish = calendar.GetWorkingMinutesBetween(actRemEarlyFinishes.rawArrayUnsafe[activity.id], output.projectFinish);
            int totalShift;
            if (activity.actualStartR < int.MaxValue) {
              totalShift = (finishDrivenFloat < floatToProjectFinish) ? finishDrivenFloat : floatToProjectFinish;
            }
            else {
              // Example: startDrivenFloat 120, finishDrivenFloat 60 and floatToProjectFinish 90
              // give relationshipFloat 60 and totalShift 60.
              int relationshipFloat = (startDrivenFloat < finishDrivenFloat) ? startDrivenFloat : finishDrivenFloat;
              totalShift = (relationshipFloat < floatToProjectFinish) ? relationshipFloat : floatToProjectFinish;
            }
            // A zero or negative slack leaves the activity's dates and the output set untouched.
            if (totalShift > 0) {
              ValueTuple<int, int> shiftedDates;
              switch ((Drarotro.ActivityType)(activity.predsOffset_activityType & 7)) {
                case Drarotro.ActivityType.StartMilestone: {
                    // The date is moved in working time and converted back. A start milestone maps
                    // through ToRealTimeStart and a finish milestone through ToRealTimeFinish, and
                    // both dates get the same value.
                    int milestoneDate = calendar.ToRealTimeStart(calendar.ToWorkingTime(actRemEarlyStarts.rawArrayUnsafe[activity.id]) + totalShift);
                    shiftedDates = new ValueTuple<int, int>(milestoneDate, milestoneDate);
                    break;
                  }
                case Drarotro.ActivityType.FinishMilestone: {
                    int milestoneDate = calendar.ToRealTimeFinish(calendar.ToWorkingTime(actRemEarlyFinishes.rawArrayUnsafe[activity.id]) + totalShift);
                    shiftedDates = new ValueTuple<int, int>(milestoneDate, milestoneDate);
                    break;
                  }
                default: {
                    int shiftedStart = calendar.ToRealTimeStart(calendar.ToWorkingTime(actRemEarlyStarts.rawArrayUnsafe[activity.id]) + totalShift);
                    int shiftedFinish = calendar.ToRealTimeFinish(calendar.ToWorkingTime(actRemEarlyFinishes.rawArrayUnsafe[activity.id]) + totalShift);
                    // The finish is clamped to be no earlier than the shifted start, which keeps
                    // start <= finish after the calendar conversion.
                    shiftedDates = new ValueTuple<int, int>(shiftedStart, (shiftedStart < shiftedFinish) ? shiftedFinish : shiftedStart);
                    break;
                  }
              }
              int newStart = shiftedDates.Item1;
              int newFinish = shiftedDates.Item2;
              projectFinish = (projectFinish < newFinish) ? newFinish : projectFinish;
              actRemEarlyStarts.rawArrayUnsafe[activity.id] = newStart;
              actRemEarlyFinishes.rawArrayUnsafe[activity.id] = newFinish;
              if (isForwardImpulse) {
                pseudoShiftingActsOutput.Add(activity.id);
              }
            }
          }
          index++;
        } while (index != lastIndex + 1);
      }
      // postALAPProjectFinish is written even when no activity was visited, and then equals
      // output.projectFinish.
      output.postALAPProjectFinish = projectFinish;
    }

    /// <summary>
    /// Returns P6-rule remaining dates for one activity. A finish milestone is handled inline: with
    /// an actual finish it takes max(logicalFinish, min(dataDate, actualFinish)); without one it
    /// takes the logical finish raised to the data date and shifted on the calendar. Every other
    /// type is delegated to RemainingDatesClosure, which is invoked once with a null unit argument.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1, 1, 1 })]
    internal static ValueTuple<int, int> forwardPassComputePreconstrainedRemDatesP6(int dataDate, int logicalStart, int logicalFinish, ActivityInputs activity, Drarotro.ActivityType activityType, Calendars.ProcessedCalendar calendar, int remDuration, System.Collections.Generic.Dictionary<int, int> trueRemFinishesForActivitiesAffectedByP6Bug) {
      if (activityType == Drarotro.ActivityType.FinishMilestone) {
        int milestoneDate;
        if (activity.actualFinishR < int.MaxValue) {
          int actualFinish = activity.actualFinishR;
          // Example: dataDate 1000, actual finish 800 and logicalFinish 700 give finishBound 800
          // and a milestone date of 800.
          int finishBound = (dataDate < actualFinish) ? dataDate : actualFinish;
          milestoneDate = (logicalFinish < finishBound) ? finishBound : logicalFinish;
        }
        else {
          milestoneDate = calendar.ShiftToNextStartOrFinish((logicalFinish < dataDate) ? dataDate : logicalFinish);
        }
        return new ValueTuple<int, int>(milestoneDate, milestoneDate);
      }
      FSharpFunc<Unit, ValueTuple<int, int>> computeDates = new RemainingDatesClosure(dataDate, logicalStart, logicalFinish, activity, calendar, remDuration, trueRemFinishesForActivitiesAffectedByP6Bug);
      return computeDates.Invoke(null);
    }

    /// <summary>
    /// Computes remaining dates under the SDA rules. Finish milestones and finished tasks are
    /// resolved inline. Other tasks go to LateDatesClosure when logicalFinish is non-negative and
    /// to EarlyDatesClosure otherwise, and each closure is invoked once with null.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 })]
    internal static ValueTuple<int, int> forwardPassComputePreconstrainedRemDatesSDA<a>(ScheduleInputs<a> schedule, int dataDate, int logicalStart, int logicalFinish, ActivityInputs activity, Drarotro.ActivityType activityType, Calendars.ProcessedCalendar calendar, int remDuration, bool hasBackwardImpulse) {
      if (activityType == Drarotro.ActivityType.FinishMilestone) {
        int milestoneDate;
        if (activity.actualFinishR < int.MaxValue) {
          // When flag bit 0x10 is set, the schedule's periodStartDataDate replaces the recorded
          // actual finish.
          int actualFinish = ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x10) != 0) ? schedule.periodStartDataDate : activity.actualFinishR;
          milestoneDate = (logicalFinish < actualFinish) ? actualFinish : logicalFinish;
        }
        else {
          milestoneDate = calendar.ShiftToNextStartOrFinish((logicalFinish < dataDate) ? dataDate : logicalFinish);
        }
        return new ValueTuple<int, int>(milestoneDate, milestoneDate);
      }
      FSharpFunc<Unit, ValueTuple<int, int>> computeDates;
      // A negative logicalFinish selects EarlyDatesClosure, which is given only the logical start.
      if (logicalFinish >= 0) {
        if (activity.actualFinishR < int.MaxValue) {
          // Flag bit 8 substitutes periodStartDataDate for the actual start, as bit 0x10 does for
          // the finish.
          int actualStart = ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 8) != 0) ? schedule.periodStartDataDate : activity.actualStartR;
          int actualFinish = ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x10) != 0) ? schedule.periodStartDataDate : activity.actualFinishR;
          // Example: logicalStart 50, logicalFinish 40, actualStart 60 and actualFinish 30 give
          // remStart 60 and remFinish 50, the latest of the two logical dates and the actual
          // finish.
          int remStart = (logicalStart < actualStart) ? actualStart : logicalStart;
          int latestLogicalDate = (logicalStart < logicalFinish) ? logicalFinish : logicalStart;
          int remFinish = (latestLogicalDate < actualFinish) ? actualFinish : latestLogicalDate;
          return new ValueTuple<int, int>(remStart, remFinish);
        }
        computeDates = new LateDatesClosure(dataDate, logicalStart, logicalFinish, activity, calendar, remDuration, hasBackwardImpulse);
        return computeDates.Invoke(null);
      }
      computeDates = new EarlyDatesClosure<a>(schedule, dataDate, logicalStart, activity, calendar, remDuration, hasBackwardImpulse);
      return computeDates.Invoke(null);
    }

    /// <summary>
    /// Applies the activity's constraint to already computed remaining dates. MS always overrides
    /// them, while SOOA and FOOA override only when they would move the date later. MF is delegated
    /// to DatesToFinishClosure except for finish milestones, and every other type returns remStart
    /// and remFinish unchanged. The constraint date sits in bits 3–30 of exists_activityConstraint.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 })]
    public static ValueTuple<int, int> forwardPassComputeConstrainedRemDatesRetainedLogic(int dataDate, ActivityInputs activity, Drarotro.ActivityType activityType, ActivityConstraintType constraintType, Calendars.ProcessedCalendar calendar, int remDuration, int remStart, int remFinish, bool hasBackwardImpulse) {
      switch (constraintType) {
        case ActivityConstraintType.MS: {
            int constraintDate = (activity.exists_activityConstraint & int.MaxValue) >> 3;
            // The mandatory start is never earlier than the data date. Example: constraint 500
            // with dataDate 700 starts from 700.
            int startDate = (constraintDate < dataDate) ? dataDate : constraintDate;
            int startWorkingTime = calendar.ToWorkingTime(startDate);
            // With a backward impulse the start maps through ToRealTimeFinish. Otherwise flag bit
            // 0x20 uses ShiftToNextStartOrFinish and the default is ToRealTimeStart.
            int constrainedStart = hasBackwardImpulse ? calendar.ToRealTimeFinish(startWorkingTime) : (((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x20) != 0) ? calendar.ShiftToNextStartOrFinish(startDate) : calendar.ToRealTimeStart(startWorkingTime));
            // The finish adds the remaining duration in working time to the unshifted start
            // working time and is then clamped to be no earlier than the start.
            int durationFinish = calendar.ToRealTimeFinish(startWorkingTime + remDuration);
            int constrainedFinish = (constrainedStart < durationFinish) ? durationFinish : constrainedStart;
            return new ValueTuple<int, int>(constrainedStart, constrainedFinish);
          }
        case ActivityConstraintType.MF: {
            int constraintDate = (activity.exists_activityConstraint & int.MaxValue) >> 3;
            if (activityType == Drarotro.ActivityType.FinishMilestone) {
              int milestoneDate = calendar.ShiftToNextStartOrFinish((constraintDate < dataDate) ? dataDate : constraintDate);
              return new ValueTuple<int, int>(milestoneDate, milestoneDate);
            }
            FSharpFunc<Unit, ValueTuple<int, int>> computeDates = new DatesToFinishClosure(dataDate, activity, calendar, remDuration, hasBackwardImpulse, constraintDate);
            return computeDates.Invoke(null);
          }
        case ActivityConstraintType.SOOA: {
            int constraintDate = (activity.exists_activityConstraint & int.MaxValue) >> 3;
            // A constraint date at or before remStart leaves the dates as they are.
            if (constraintDate > remStart) {
              int startDate = (constraintDate < dataDate) ? dataDate : constraintDate;
              int startWorkingTime = calendar.ToWorkingTime(startDate);
              int constrainedStart = hasBackwardImpulse ? calendar.ToRealTimeFinish(startWorkingTime) : (((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x20) != 0) ? calendar.ShiftToNextStartOrFinish(startDate) : calendar.ToRealTimeStart(startWorkingTime));
              int durationFinish = calendar.ToRealTimeFinish(startWorkingTime + remDuration);
              int constrainedFinish = (constrainedStart < durationFinish) ? durationFinish : constrainedStart;
              return new ValueTuple<int, int>(constrainedStart, constrainedFinish);
            }
            return new ValueTuple<int, int>(remStart, remFinish);
          }
        case ActivityConstraintType.FOOA: {
            int constraintDate = (activity.exists_activityConstraint & int.MaxValue) >> 3;
            // Unlike the start constraints, FOOA uses the constraint date as given and does not
            // raise it to the data date.
            int finishWorkingTime = calendar.ToWorkingTime(constraintDate);
            int constrainedStart;
            if (activityType == Drarotro.ActivityType.FinishMilestone) {
              constrainedStart = calendar.ShiftToNextStartOrFinish(constraintDate);
            }
            else {
              // The start is the finish minus the remaining duration in working time. A negative
              // result is clamped to real time 0 before conversion.
              int startWorkingTime = finishWorkingTime - remDuration;
              constrainedStart = (startWorkingTime < 0) ? 0 : (hasBackwardImpulse ? calendar.ToRealTimeFinish(startWorkingTime) : (((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x20) != 0) ? calendar.ToRealTimeFinish(startWorkingTime) : calendar.ToRealTimeStart(startWorkingTime)));
            }
            int durationFinish = calendar.ToRealTimeFinish(finishWorkingTime);
            int constrainedFinish = (constrainedStart < durationFinish) ? durationFinish : constrainedStart;
            // The constraint is applied only when it pushes the finish later than remFinish.
            if (constrainedFinish > remFinish) {
              return new ValueTuple<int, int>(constrainedStart, constrainedFinish);
            }
            return new ValueTuple<int, int>(remStart, remFinish);
          }
        default:
          return new ValueTuple<int, int>(remStart, remFinish);
      }
    }

    /// <summary>
    /// Shared empty set passed to doALAPFinalizationAlternate when isForwardImpulse is false, so
    /// nothing is added to it on that path.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static System.Collections.Generic.HashSet<int> emptyActIdsSet { get; } = new System.Collections.Generic.HashSet<int>();

    /// <summary>
    /// Places a task between a late start, derived backward from the logical finish, and an early
    /// start of max(logical start, data date). If the logical start or the data date is at or past
    /// the late start, the task runs from the early start for its remaining duration. Otherwise it
    /// sits at the late start and ends at the shifted logical finish.
    /// </summary>
    internal static ValueTuple<int, int> computePreconstrainedTaskRemDatesP6(int dataDate, System.Collections.Generic.Dictionary<int, int> trueRemFinishesForActivitiesAffectedByP6Bug, ActivityInputs activity, Calendars.ProcessedCalendar calendar, int remDuration, int inputLogicalStart, int inputLogicalFinish, Unit unitVar) {
      int logicalFinishWorkingTime = calendar.ToWorkingTime(inputLogicalFinish);
      // When the logical finish in working time is shorter than the remaining duration, the late
      // start becomes int.MinValue and the early branch is always taken. Example: finish working
      // time 500 with duration 120 gives a late start at working time 380.
      int lateStart = (logicalFinishWorkingTime < remDuration) ? int.MinValue : calendar.ToRealTimeStart(logicalFinishWorkingTime - remDuration);
      if (inputLogicalStart >= lateStart || dataDate > lateStart) {
        int startWorkingTime = calendar.ToWorkingTime((inputLogicalStart < dataDate) ? dataDate : inputLogicalStart);
        int remStart = calendar.ToRealTimeStartUnsafe(startWorkingTime);
        int durationFinish = calendar.ToRealTimeFinish(startWorkingTime + remDuration);
        int remFinish = (remStart < durationFinish) ? durationFinish : remStart;
        // When the logical start is exactly the late start, the shifted logical finish is recorded
        // for this activity whenever it differs from the duration-based finish. Dictionary.Add
        // throws if the id is already present, so the dictionary must be cleared before each pass.
        if (inputLogicalStart == lateStart) {
          int trueRemFinish = calendar.ShiftToNextStartOrFinish(inputLogicalFinish);
          if (remFinish != trueRemFinish) {
            trueRemFinishesForActivitiesAffectedByP6Bug.Add(activity.id, trueRemFinish);
          }
        }
        return new ValueTuple<int, int>(remStart, remFinish);
      }
      int shiftedFinish = calendar.ShiftToNextStartOrFinish(inputLogicalFinish);
      // The finish is clamped to be no earlier than the late start.
      return new ValueTuple<int, int>(lateStart, (lateStart < shiftedFinish) ? shiftedFinish : lateStart);
    }

    /// <summary>
    /// Runs the P6 forward pass over the active activities and stores remaining early dates, a
    /// status for each visited activity, the project finish and, when finalizeALAPs is true, the
    /// ALAP-adjusted finish. It clears trueRemFinishesForActivitiesAffectedByP6Bug first because
    /// computePreconstrainedTaskRemDatesP6 adds entries to it with Dictionary.Add.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1, 1 })]
    public static void forwardPassP6<a>(bool finalizeALAPs, ScheduleInputs<a> schedule, ForwardPassOutput output) {
      int dataDate = schedule.dataDate;
      output.inputDataDate = dataDate;
      UtilFs.Collections.TypedIndexArray<int> actRemEarlyStarts = output.actRemEarlyStarts;
      UtilFs.Collections.TypedIndexArray<int> actRemEarlyFinishes = output.actRemEarlyFinishes;
      UtilFs.Collections.TypedIndexArray<ActivityStatus> actStatuses = output.actStatuses;
      System.Collections.Generic.Dictionary<int, int> trueRemFinishesForActivitiesAffectedByP6Bug = output.trueRemFinishesForActivitiesAffectedByP6Bug;
      trueRemFinishesForActivitiesAffectedByP6Bug.Clear();
      // Finishes of open activities and of complete activities are tracked separately so that open
      // work takes priority when the project finish is chosen.
      int openProjectFinish = int.MinValue;
      int doneProjectFinish = int.MinValue;
      int index = schedule.activeActivityOffset;
      int lastIndex = schedule.topoSortedActivityIds.Length - 1;
      if (lastIndex >= index) {
        do {
          UtilFs.Collections.TypedIndexArray<ActivityInputs> activities = schedule.activities;
          ActivityInputs activity = activities.rawArrayUnsafe[schedule.topoSortedActivityIds[index]];
          // Bit 31 of exists_activityConstraint must be set. Activities without it keep whatever
          // the output arrays already held, and they count toward neither finish.
          if ((activity.exists_activityConstraint & int.MinValue) != 0) {
            // useProgressOverride selects which helper supplies the logical start and finish.
            ValueTuple<int, int> logicalDates = schedule.useProgressOverride ? computeLogicalDatesP6ProgressOverride<a>(schedule, activity, output) : computeLogicalDatesP6RetainedLogic<a>(schedule, activity, output);
            int logicalStart = logicalDates.Item1;
            int logicalFinish = logicalDates.Item2;
            Drarotro.ActivityType activityType = (Drarotro.ActivityType)(activity.predsOffset_activityType & 7);
            UtilFs.Collections.TypedIndexArray<Calendars.ProcessedCalendar> calendars = schedule.calendars;
            Calendars.ProcessedCalendar calendar = calendars.rawArrayUnsafe[activity.calendarId];
            int remDuration = activity.rd;
            int remStart;
            int remFinish;
            if (schedule.useProgressOverride) {
              // Under progress override, a started activity keeps remStart at int.MinValue unless
              // flag bit 2 is set and its external early start is explicit. A finished activity
              // gets int.MinValue as remFinish.
              if (activity.actualStartR < int.MaxValue) {
                remStart = int.MinValue;
                if ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 2) != 0) {
                  ExternalEarlyStartDate externalEarlyStart = schedule.activityExternalEarlyStarts[activity.id];
                  if (externalEarlyStart.IsExplicit) {
                    remStart = externalEarlyStart.Date;
                  }
                }
              }
              else {
                remStart = logicalStart;
              }
              remFinish = (activity.actualFinishR < int.MaxValue) ? int.MinValue : logicalFinish;
            }
            else {
              remStart = logicalStart;
              remFinish = logicalFinish;
            }
            // This duplicates the milestone rule of forwardPassComputePreconstrainedRemDatesP6,
            // but applied to remFinish after the progress-override adjustment.
            if (activityType == Drarotro.ActivityType.FinishMilestone) {
              int milestoneDate;
              if (activity.actualFinishR < int.MaxValue) {
                int actualFinish = activity.actualFinishR;
                int finishBound = (dataDate < actualFinish) ? dataDate : actualFinish;
                milestoneDate = (remFinish < finishBound) ? finishBound : remFinish;
              }
              else {
                milestoneDate = calendar.ShiftToNextStartOrFinish((remFinish < dataDate) ? dataDate : remFinish);
              }
              remStart = milestoneDate;
              remFinish = milestoneDate;
            }
            else {
              ValueTuple<int, int> taskDates = forwardPassComputePreconstrainedRemDatesP6(dataDate, remStart, remFinish, activity, activityType, calendar, remDuration, trueRemFinishesForActivitiesAffectedByP6Bug);
              remStart = taskDates.Item1;
              remFinish = taskDates.Item2;
            }
            // Constraints are applied only when flag bit 4 is set and the activity has no actual
            // start. Unlike the RetainedLogic variant, there is no backward-impulse branch here,
            // and MF passes false to DatesToFinishClosure.
            if ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 4) != 0 && !(activity.actualStartR < int.MaxValue)) {
              switch ((ActivityConstraintType)(activity.exists_activityConstraint & 7)) {
                case ActivityConstraintType.MS: {
                    int constraintDate = (activity.exists_activityConstraint & int.MaxValue) >> 3;
                    int startDate = (constraintDate < dataDate) ? dataDate : constraintDate;
                    int startWorkingTime = calendar.ToWorkingTime(startDate);
                    int constrainedStart = ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x20) != 0) ? calendar.ShiftToNextStartOrFinish(startDate) : calendar.ToRealTimeStart(startWorkingTime);
                    int durationFinish = calendar.ToRealTimeFinish(startWorkingTime + remDuration);
                    remStart = constrainedStart;
                    remFinish = (constrainedStart < durationFinish) ? durationFinish : constrainedStart;
                    break;
                  }
                case ActivityConstraintType.MF: {
                    int constraintDate = (activity.exists_activityConstraint & int.MaxValue) >> 3;
                    if (activityType == Drarotro.ActivityType.FinishMilestone) {
                      int milestoneDate = calendar.ShiftToNextStartOrFinish((constraintDate < dataDate) ? dataDate : constraintDate);
                      remStart = milestoneDate;
                      remFinish = milestoneDate;
                    }
                    else {
                      ValueTuple<int, int> constrainedDates = new DatesToFinishClosure(dataDate, activity, calendar, remDuration, false, constraintDate).Invoke(null);
                      remStart = constrainedDates.Item1;
                      remFinish = constrainedDates.Item2;
                    }
                    break;
                  }
                case ActivityConstraintType.SOOA: {
                    int constraintDate = (activity.exists_activityConstraint & int.MaxValue) >> 3;
                    // SOOA takes effect only when its date is later than the current remaining
                    // start.
                    if (constraintDate > remStart) {
                      int startDate = (constraintDate < dataDate) ? dataDate : constraintDate;
                      int startWorkingTime = calendar.ToWorkingTime(startDate);
                      int constrainedStart = ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x20) != 0) ? calendar.ShiftToNextStartOrFinish(startDate) : calendar.ToRealTimeStart(startWorkingTime);
                      int durationFinish = calendar.ToRealTimeFinish(startWorkingTime + remDuration);
                      remStart = constrainedStart;
                      remFinish = (constrainedStart < durationFinish) ? durationFinish : constrainedStart;
                    }
                    break;
                  }
                case ActivityConstraintType.FOOA: {
                    int constraintDate = (activity.exists_activityConstraint & int.MaxValue) >> 3;
                    int finishWorkingTime = calendar.ToWorkingTime(constraintDate);
                    int constrainedStart;
                    if (activityType == Drarotro.ActivityType.FinishMilestone) {
                      constrainedStart = calendar.ShiftToNextStartOrFinish(constraintDate);
                    }
                    else {
                      int startWorkingTime = finishWorkingTime - remDuration;
                      // A negative start working time is clamped to real time 0. Flag bit 0x20
                      // maps the start through ToRealTimeFinish instead of ToRealTimeStart.
                      constrainedStart = (startWorkingTime < 0) ? 0 : (((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x20) != 0) ? calendar.ToRealTimeFinish(startWorkingTime) : calendar.ToRealTimeStart(startWorkingTime));
                    }
                    int durationFinish = calendar.ToRealTimeFinish(finishWorkingTime);
                    int constrainedFinish = (constrainedStart < durationFinish) ? durationFinish : constrainedStart;
                    if (constrainedFinish > remFinish) {
                      remStart = constrainedStart;
                      remFinish = constrainedFinish;
                    }
                    break;
                  }
                default:
                  break;
              }
            }
            actRemEarlyStarts.rawArrayUnsafe[activity.id] = remStart;
            actRemEarlyFinishes.rawArrayUnsafe[activity.id] = remFinish;
            // Status follows the actual dates: an actual finish means Complete, an actual start
            // alone means InProgress, and neither means Unstarted.
            if (activity.actualFinishR < int.MaxValue) {
              actStatuses.rawArrayUnsafe[activity.id] = ActivityStatus.Complete;
              doneProjectFinish = (doneProjectFinish < activity.actualFinishR) ? activity.actualFinishR : doneProjectFinish;
            }
            else {
              actStatuses.rawArrayUnsafe[activity.id] = (activity.actualStartR < int.MaxValue) ? ActivityStatus.InProgress : ActivityStatus.Unstarted;
              openProjectFinish = (openProjectFinish < remFinish) ? remFinish : openProjectFinish;
            }
          }
          index++;
        } while (index != lastIndex + 1);
      }
      ForwardPassOutput forwardPassOutput = output;
      int projectFinish;
      // Priority is the latest open remaining finish, then the latest actual finish of complete
      // activities, then the data date when nothing was visited.
      projectFinish = ((openProjectFinish != int.MinValue) ? openProjectFinish : ((doneProjectFinish != int.MinValue) ? doneProjectFinish : dataDate));
      forwardPassOutput.projectFinish = projectFinish;
      if (finalizeALAPs) {
        // The forward-impulse flag is false here, so the shared empty set is passed and no ids are
        // recorded.
        Engine.doALAPFinalizationAlternate(schedule, false, Engine.emptyActIdsSet, output);
      }
      else {
        // Without ALAP finalization, the post-ALAP finish simply mirrors the forward-pass finish.
        output.postALAPProjectFinish = output.projectFinish;
      }
    }

    /// <summary>
    /// Uses SDA rules to choose between an early start of max(logicalStart, dataDate) and a late
    /// start derived from the logical finish minus the remaining duration. If the early start is
    /// later, the task runs from it for its duration. Either way the finish is raised to at least
    /// the calendar-shifted logical finish.
    /// </summary>
    internal static ValueTuple<int, int> computePreconstrainedTaskRemDatesSDA(int dataDate, ActivityInputs activity, int logicalStart, int logicalFinish, Calendars.ProcessedCalendar calendar, int remDuration, bool hasBackwardImpulse, Unit unitVar) {
      int logicalFinishWorkingTime = calendar.ToWorkingTime(logicalFinish);
      int lateStartWorkingTime = logicalFinishWorkingTime - remDuration;
      // A negative late-start working time gives int.MinValue, which forces the early branch.
      // Otherwise the backward impulse or flag bit 0x20 maps the late start through
      // ToRealTimeFinish, and the default is ToRealTimeStart.
      int lateStart = (lateStartWorkingTime < 0) ? int.MinValue : (hasBackwardImpulse ? calendar.ToRealTimeFinish(lateStartWorkingTime) : (((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x20) != 0) ? calendar.ToRealTimeFinish(lateStartWorkingTime) : calendar.ToRealTimeStart(lateStartWorkingTime)));
      int shiftedFinish = calendar.ShiftToNextStartOrFinish(logicalFinish);
      int earlyStart = (logicalStart < dataDate) ? dataDate : logicalStart;
      // Example: an early start of 900 against a late start of 800 takes this branch. If the
      // duration-based finish is 1000 and the shifted logical finish is 1100, the result is (start
      // from 900, 1100).
      if (earlyStart > lateStart) {
        int startWorkingTime = calendar.ToWorkingTime(earlyStart);
        int remStart = hasBackwardImpulse ? calendar.ToRealTimeFinish(startWorkingTime) : (((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x20) != 0) ? calendar.ShiftToNextStartOrFinish(earlyStart) : calendar.ToRealTimeStart(startWorkingTime));
        int durationFinish = calendar.ToRealTimeFinish(startWorkingTime + remDuration);
        int remFinish = (remStart < durationFinish) ? durationFinish : remStart;
        return new ValueTuple<int, int>(remStart, (remFinish < shiftedFinish) ? shiftedFinish : remFinish);
      }
      // When the early start is at or before the late start, the task is placed at the late start,
      // and its finish is no earlier than the shifted logical finish.
      return new ValueTuple<int, int>(lateStart, (lateStart < shiftedFinish) ? shiftedFinish : lateStart);
    }
  }
}
