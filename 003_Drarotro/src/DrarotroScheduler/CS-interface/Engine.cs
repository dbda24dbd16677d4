/*
 * Works out how much of a predecessor relationship's lag is still outstanding at the data date,
 * and runs one forward-pass step that turns an activity's predecessor relationships into logical
 * early start and finish dates. computeLogicalDatesP6ProgressOverride walks the activity's run of
 * predecessor records and writes each relationship's driving date, active flag and remaining lag
 * into shared output and schedule arrays. It then folds the start-driving and finish-driving dates
 * into two maxima and hands them to coerceAndStoreLogicalDates, which adjusts milestones and
 * stores the pair. A date at int.MaxValue counts as no actual date throughout.
 */
using System;
using Microsoft.FSharp.Core;

namespace Drarotro.Scheduling
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Engine
  {
    [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1, 1, 1 })]
    public static int computeRemainingLag(int dataDate, Drarotro.RelationshipType relType, bool relExists, int lag, Calendars.ProcessedCalendar predCalendar, int predActualStart, int predActualFinish, bool succIsFinished)
    {
      // Zero lag or a missing relationship leaves nothing outstanding. Otherwise lag already spent
      // in working minutes on the predecessor calendar is subtracted, floored at 0. For example, a
      // lag of 480 with the predecessor finished 300 working minutes before the data date leaves
      // 180. A predecessor date after the data date keeps the whole lag.
      return lag != 0 && relExists
        ? relType switch
        {
          Drarotro.RelationshipType.FF or Drarotro.RelationshipType.FS =>
            predActualFinish < int.MaxValue && succIsFinished
              ? 0
              : predActualFinish > dataDate
                ? lag
                : Math.Max(lag - predCalendar.GetWorkingMinutesBetween(predActualFinish, dataDate), 0),
          Drarotro.RelationshipType.SF or Drarotro.RelationshipType.SS =>
            predActualStart < int.MaxValue && succIsFinished
              ? 0
              : predActualStart > dataDate
                ? lag
                : Math.Max(lag - predCalendar.GetWorkingMinutesBetween(predActualStart, dataDate), 0),
          _ =>
            throw Operators.Failure("impossible"),
        }
        : 0;
    }

    [CompilationArgumentCounts(new int[] { 1, 1, 1 })]
    public static int computeRemainingLagWithInputs<T>(ScheduleInputs<T> schedule, ActivityInputs activity, RelationshipInputs predRelationship)
    {
      // Runs the full calculation only when the top bit of the packed word is set, bit 30 is clear
      // and bit 29 (the hasLag bit) is set; any other case gives 0.
      return (predRelationship.exists_ignored_hasLag_unused_isFinal_relType_id & -1073741824) is int.MinValue && (predRelationship.exists_ignored_hasLag_unused_isFinal_relType_id & 536870912) is not 0
        ? computeRemainingLagForRelationship(schedule, activity, predRelationship, null)
        : 0;
    }

    internal static int computeRemainingLagForRelationship<T>(ScheduleInputs<T> schedule, ActivityInputs activity, RelationshipInputs predRelationship, Unit unitVar)
    {
      int predId = predRelationship.relatedId;
      // The low 25 bits of the packed word are the relationship id, which indexes the lag table.
      int lag = schedule.lags.rawArrayUnsafe[(predRelationship.exists_ignored_hasLag_unused_isFinal_relType_id & 33554431) * 1];
      ActivityInputs predActivity = schedule.activities.rawArrayUnsafe[predId];
      Calendars.ProcessedCalendar predCalendar = schedule.calendars.rawArrayUnsafe[predActivity.calendarId];
      // Bits 25 and 26 hold the relationship type.
      RelationshipType relType = (RelationshipType)((predRelationship.exists_ignored_hasLag_unused_isFinal_relType_id >> 25) & 3);
      if (relType == RelationshipType.FS)
      {
        // Both sides finished means no lag remains.
        if (activity.actualFinishR < int.MaxValue && predActivity.actualFinishR < int.MaxValue)
        {
          return 0;
        }
        if (predActivity.actualFinishR <= schedule.dataDate)
        {
          int remaining = lag - predCalendar.GetWorkingMinutesBetween(predActivity.actualFinishR, schedule.dataDate);
          return remaining > 0 ? remaining : 0;
        }
        return lag;
      }
      // Every type other than FS is handled by computeRemainingLagForOtherRelType.
      return computeRemainingLagForOtherRelType(schedule, activity, lag, predActivity, predCalendar, relType, null);
    }

    [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
    internal static (int, int) coerceAndStoreLogicalDates(ForwardPassOutput output, ActivityInputs activity, int logicalStart, int logicalFinish)
    {
      int item;
      int item2;
      // The low three bits of the packed field hold the activity type.
      switch ((ActivityType)(activity.predsOffset_activityType & 7))
      {
        case ActivityType.StartMilestone:
        {
          // A start milestone takes the later of the two dates as its start and has no finish. For
          // example, start 100 and finish 200 give (200, int.MinValue).
          item = ((logicalStart >= logicalFinish) ? logicalStart : logicalFinish);
          item2 = int.MinValue;
          break;
        }
        case ActivityType.FinishMilestone:
        {
          item = int.MinValue;
          item2 = ((logicalStart >= logicalFinish) ? logicalStart : logicalFinish);
          break;
        }
        default:
        {
          item = logicalStart;
          item2 = logicalFinish;
          break;
        }
      }
      // These writes are what later readers see, so callers must use the returned pair and the
      // stored values interchangeably.
      output.actLogicalEarlyStarts.rawArrayUnsafe[activity.id] = item;
      output.actLogicalEarlyFinishes.rawArrayUnsafe[activity.id] = item2;
      return (item, item2);
    }

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    internal static Drarotro.RelationshipType correctRelTypeForPredType(ActivityType predActType, RelationshipType relType)
    {
      // A milestone has one date, so the side of the predecessor that a relationship refers to is
      // moved onto that date. A start milestone turns FS into SS and FF into SF; a finish
      // milestone turns SS into FS and SF into FF.
      switch (predActType)
      {
        case ActivityType.StartMilestone:
        {
          switch (relType)
          {
            case RelationshipType.FS:
            {
              return RelationshipType.SS;
            }
            case RelationshipType.FF:
            {
              return RelationshipType.SF;
            }
            default:
            {
              return relType;
            }
          }
        }
        case ActivityType.FinishMilestone:
        {
          switch (relType)
          {
            case RelationshipType.SS:
            {
              return RelationshipType.FS;
            }
            case RelationshipType.SF:
            {
              return RelationshipType.FF;
            }
            default:
            {
              return relType;
            }
          }
        }
        default:
        {
          return relType;
        }
      }
    }

    [CompilationArgumentCounts(new int[] { 1, 1, 1 })]
    internal static (int, int) computeLogicalDatesP6ProgressOverride<T>(ScheduleInputs<T> schedule, ActivityInputs activity, ForwardPassOutput output)
    {
      ActivityRetainedAncestorFlags zero = default(ActivityRetainedAncestorFlags);
      // num collects start-driving dates and num2 collects finish-driving dates. int.MinValue
      // means no driver yet.
      int num = int.MinValue;
      int num2 = int.MinValue;
      int inputDataDate = output.inputDataDate;
      // The bits above the type bits are the index of the activity's first predecessor record. A
      // negative index means the activity has none, so the loop is skipped.
      int relIndex = (activity.predsOffset_activityType >> 3) * 1;
      bool hasMore = relIndex >= 0;
      while (hasMore)
      {
        RelationshipInputs relationshipInputs = schedule.predecessorRelationships.rawArrayUnsafe[relIndex];
        int relId = (relationshipInputs.exists_ignored_hasLag_unused_isFinal_relType_id & 33554431) * 1;
        // Records that do not have the top bit set with bit 30 clear are reset, so stale driving
        // data is not left in the output arrays.
        if ((relationshipInputs.exists_ignored_hasLag_unused_isFinal_relType_id & -1073741824) != int.MinValue)
        {
          output.relDrivingDates.rawArrayUnsafe[relId] = int.MinValue;
          output.relDrivingDateIsActive.rawArrayUnsafe[relId] = false;
          schedule.remLags.rawArrayUnsafe[relId] = 0;
        }
        else
        {
          int relatedId = relationshipInputs.relatedId;
          ActivityInputs activityInputs = schedule.activities.rawArrayUnsafe[relatedId];
          bool hasLag = (relationshipInputs.exists_ignored_hasLag_unused_isFinal_relType_id & 536870912) != 0;
          // The relationship type is corrected for a milestone predecessor before it chooses which
          // predecessor date drives.
          Drarotro.RelationshipType relType = correctRelTypeForPredType(
            (ActivityType)(activityInputs.predsOffset_activityType & 7),
            (RelationshipType)((relationshipInputs.exists_ignored_hasLag_unused_isFinal_relType_id >> 25) & 3));
          int drivingDate;
          bool isActive;
          int remainingLag;
          if (relType == RelationshipType.FS || relType == RelationshipType.FF)
          {
            // Finish-based relationships are driven by the predecessor's remaining early finish.
            int predFinish = output.actRemEarlyFinishes.rawArrayUnsafe[relatedId];
            if (hasLag)
            {
              Calendars.ProcessedCalendar calendar = schedule.calendars.rawArrayUnsafe[activityInputs.calendarId];
              int lag = schedule.lags.rawArrayUnsafe[relId];
              // applyLag shifts the predecessor's date by the lag, using the predecessor's
              // calendar.
              drivingDate = applyLag(predFinish, lag, calendar);
              if (activityInputs.actualFinishR < int.MaxValue && activity.actualFinishR < int.MaxValue)
              {
                remainingLag = 0;
              }
              else if (activityInputs.actualFinishR <= inputDataDate)
              {
                remainingLag = Math.Max(lag - calendar.GetWorkingMinutesBetween(activityInputs.actualFinishR, inputDataDate), 0);
              }
              else
              {
                remainingLag = lag;
              }
              // The relationship stays active while the predecessor is unfinished or while the
              // lagged date is still after the data date.
              isActive = activityInputs.actualFinishR >= int.MaxValue || drivingDate > inputDataDate;
            }
            else
            {
              drivingDate = predFinish;
              isActive = activityInputs.actualFinishR >= int.MaxValue;
              remainingLag = 0;
            }
          }
          else if (hasLag)
          {
            Calendars.ProcessedCalendar calendar = schedule.calendars.rawArrayUnsafe[activityInputs.calendarId];
            int lag = schedule.lags.rawArrayUnsafe[relId];
            // For a started predecessor, the start used is its actual start, but no later than the
            // data date.
            int predStart = activityInputs.actualStartR < int.MaxValue
              ? Math.Min(inputDataDate, activityInputs.actualStartR)
              : output.actRemEarlyStarts.rawArrayUnsafe[relatedId];
            drivingDate = applyLag(predStart, lag, calendar);
            if (activity.actualFinishR < int.MaxValue && activityInputs.actualStartR < int.MaxValue)
            {
              remainingLag = 0;
            }
            else if (activityInputs.actualStartR <= inputDataDate)
            {
              remainingLag = Math.Max(lag - calendar.GetWorkingMinutesBetween(activityInputs.actualStartR, inputDataDate), 0);
            }
            else
            {
              remainingLag = lag;
            }
            isActive = activityInputs.actualStartR >= int.MaxValue || drivingDate > inputDataDate;
          }
          else if (activityInputs.actualStartR < int.MaxValue)
          {
            // A started predecessor with no lag drives from its clamped actual start and is no
            // longer active.
            drivingDate = Math.Min(inputDataDate, activityInputs.actualStartR);
            isActive = false;
            remainingLag = 0;
          }
          else
          {
            drivingDate = output.actRemEarlyStarts.rawArrayUnsafe[relatedId];
            isActive = true;
            remainingLag = 0;
          }

          output.relDrivingDates.rawArrayUnsafe[relId] = drivingDate;
          output.relDrivingDateIsActive.rawArrayUnsafe[relId] = isActive;
          schedule.remLags.rawArrayUnsafe[relId] = remainingLag;
          // FS and SS feed the start maximum; FF and SF feed the finish maximum.
          switch (relType)
          {
            case RelationshipType.FS:
            case RelationshipType.SS:
            {
              num = ((num >= drivingDate) ? num : drivingDate);
              break;
            }
            default:
            {
              num2 = ((num2 >= drivingDate) ? num2 : drivingDate);
              break;
            }
          }
        }

        relIndex = relIndex + 1;
        // Bit 27 marks a predecessor run's last record. The loop steps through consecutive records
        // until it finds that bit.
        hasMore = (relationshipInputs.exists_ignored_hasLag_unused_isFinal_relType_id & 134217728) == 0;
      }

      // Flag bit 2 raises the start to at least the external early start.
      if ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 2) != 0)
      {
        int date = schedule.activityExternalEarlyStarts[activity.id].Date;
        num = ((num >= date) ? num : date);
      }
      // Flag bit 1 raises the start to at least the suspension's resume date.
      if ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 1) != 0)
      {
        int resumeDate = schedule.activitySuspendResumeDates[activity.id].Item2;
        num = ((num >= resumeDate) ? num : resumeDate);
      }

      // The ancestor flags are cleared before the dates are coerced and stored.
      output.actRetainedAncestorFlags.rawArrayUnsafe[activity.id] = zero;
      return coerceAndStoreLogicalDates(output, activity, num, num2);
    }
  }
}
