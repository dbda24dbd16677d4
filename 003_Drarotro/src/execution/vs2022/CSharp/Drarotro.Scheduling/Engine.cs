/*
 * Computes per-activity dates for the forward pass and resets per-activity results before the
 * backward pass. computeLogicalDatesSDARetainedLogic walks one activity's predecessor
 * relationships. For each it derives a driving date and an active flag and stores both per
 * relationship. It then folds them into the activity's logical early start and finish and its
 * retained-ancestor flags. Because it reads predecessors' entries in the same output arrays,
 * predecessors must be processed before their successors. computeDatesFromLogicalDates turns
 * logical start and finish instants into calendar-snapped dates that are rd working units apart.
 */
using static Drarotro.Scheduling.Calendars;
using Microsoft.FSharp.Core;
using System;
using UtilFs.Collections;

namespace Drarotro.Scheduling
{
    public static partial class Engine
    {
        /// <summary>
        /// Returns (logical early start, logical early finish) and also writes them to
        /// output.actLogicalEarlyStarts and actLogicalEarlyFinishes. A side stays int.MinValue when
        /// nothing feeds it. Predecessors' actRemEarlyStarts, actRemEarlyFinishes,
        /// actLogicalEarlyStarts and actRetainedAncestorFlags must already be filled.
        /// </summary>
        internal static ValueTuple<int, int> computeLogicalDatesSDARetainedLogic<T>(Impulse impulse, TypedIndexArray<ActShiftingStatus> actImpulse, ScheduleInputs<T> schedule, ActivityInputs activity, ForwardPassOutput output)
        {
            // Running maxima of driving dates. FS and SS feed the start side, and FF and SF feed
            // the finish side, judged after milestone remapping. int.MinValue is neutral for
            // Math.Max, so an activity with no live predecessors keeps it.
            int maxSuccScope = int.MinValue;
            int maxFinSuccScope = int.MinValue;
            // These become true when any contributing driving date is flagged active, and they are
            // folded into this activity's ActivityRetainedAncestorFlags.
            bool hasRetStartPred = false;
            bool hasRetFinishPred = false;
            int dataDate = output.inputDataDate;
            TypedIndexArray<int> remLagsArray = schedule.remLags;
            TypedIndexArray<int> relDrivingDateArray = output.relDrivingDates;
            TypedIndexArray<ActivityRetainedAncestorFlags> actFlagsArray = output.actRetainedAncestorFlags;
            TypedIndexArray<bool> relDriveIsActiveArray = output.relDrivingDateIsActive;
            TypedIndexArray<int> actLogicalEarlyStartArray = output.actLogicalEarlyStarts;

            // True only when the predecessor's actImpulse payload shares a bit with statusMask.
            // When requireFinishEndpoint is set, date must also equal one less than the real-time
            // finish of the working unit after ToWorkingTime(date).
            bool isShifting(int predId, int date, ProcessedCalendar calendar, int statusMask, bool requireFinishEndpoint)
            {
                if ((actImpulse.rawArrayUnsafe[predId].payload & statusMask) == 0)
                {
                    return false;
                }
                return !requireFinishEndpoint || calendar.ToRealTimeFinish(calendar.ToWorkingTime(date) + 1) - 1 == date;
            }

            // Forward impulse uses applyLagWithFinishEndpoint and Backward uses
            // applyLagWithStartEndpoint, but only for a predecessor that isShifting accepts.
            int applyImpulseLag(int predId, int date, int lag, ProcessedCalendar calendar, int statusMask, bool requireFinishEndpoint)
            {
                switch (impulse)
                {
                    case Impulse.Forward:
                        if (isShifting(predId, date, calendar, statusMask, requireFinishEndpoint))
                        {
                            return applyLagWithFinishEndpoint(date, lag, calendar);
                        }
                        break;
                    case Impulse.Backward:
                        if (isShifting(predId, date, calendar, statusMask, requireFinishEndpoint))
                        {
                            return applyLagWithStartEndpoint(date, lag, calendar);
                        }
                        break;
                }
                // Reached for any other impulse value, or when isShifting rejects the predecessor.
                return applyLag(date, lag, calendar);
            }

            int actualStartOf(ActivityInputs act)
            {
                // Flag bit 8 replaces the actual start with schedule.periodStartDataDate.
                // actualFinishOf does the same with bit 16.
                return (act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 8) != 0 ? schedule.periodStartDataDate : act.actualStartR;
            }

            int actualFinishOf(ActivityInputs act)
            {
                return (act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 16) != 0 ? schedule.periodStartDataDate : act.actualFinishR;
            }

            // Returns (driving date, active) for one relationship. remLags are applied from
            // remaining early dates through applyImpulseLag, while schedule.lags are applied from
            // actual dates through plain applyLag.
            ValueTuple<int, bool> computeDrivingDate(RelationshipInputs rel, int relId, RelationshipType relType, int predId, ActivityInputs predAct)
            {
                // Bit 29 of the packed relationship word. Without it the predecessor's date is
                // returned unlagged.
                bool hasLag = (rel.exists_ignored_hasLag_unused_isFinal_relType_id & 536870912) != 0;
                switch (relType)
                {
                    case RelationshipType.FS:
                    case RelationshipType.FF:
                        {
                            int finishOfPred = output.actRemEarlyFinishes.rawArrayUnsafe[predId];
                            if (!hasLag)
                            {
                                // int.MaxValue in actualFinishR means the predecessor has not
                                // finished. An unfinished predecessor is always active, and a
                                // finished one inherits its own retained-finish flag.
                                bool finishActive = predAct.actualFinishR < int.MaxValue ? actFlagsArray.rawArrayUnsafe[predId].HasRetainedFinishPred : true;
                                return new ValueTuple<int, bool>(finishOfPred, finishActive);
                            }
                            ProcessedCalendar finishCalendar = schedule.calendars.rawArrayUnsafe[predAct.calendarId];
                            int finishLag = remLagsArray.rawArrayUnsafe[relId];
                            if (predAct.actualFinishR >= int.MaxValue)
                            {
                                // Unfinished predecessor with a lag: status mask 2 and no endpoint
                                // check, always active.
                                return new ValueTuple<int, bool>(applyImpulseLag(predId, finishOfPred, finishLag, finishCalendar, 2, false), true);
                            }
                            int succScope = applyImpulseLag(predId, finishOfPred, finishLag, finishCalendar, 2, true);
                            // While this activity is still unfinished, the driving date is also
                            // kept at or after the predecessor's actual finish plus the full lag.
                            // For example, a lagged remaining date of 40 and a date of 45 from the
                            // actual finish give 45.
                            if (activity.actualFinishR >= int.MaxValue)
                            {
                                int fromActualFinish = applyLag(actualFinishOf(predAct), schedule.lags.rawArrayUnsafe[relId], finishCalendar);
                                succScope = Math.Max(fromActualFinish, succScope);
                            }
                            // Active when the date falls after the data date, or when the
                            // predecessor itself has a retained finish predecessor.
                            return new ValueTuple<int, bool>(succScope, succScope > dataDate || actFlagsArray.rawArrayUnsafe[predId].HasRetainedFinishPred);
                        }
                    case RelationshipType.SS:
                        // This shortcut applies only when ignoreRetainedLogicForStartToStart is
                        // set and the predecessor has started. It then drives from the actual
                        // start alone.
                        if (schedule.ignoreRetainedLogicForStartToStart && predAct.actualStartR < int.MaxValue)
                        {
                            if (hasLag)
                            {
                                ProcessedCalendar ssCalendar = schedule.calendars.rawArrayUnsafe[predAct.calendarId];
                                int ssDate = applyLag(actualStartOf(predAct), schedule.lags.rawArrayUnsafe[relId], ssCalendar);
                                return new ValueTuple<int, bool>(ssDate, ssDate > dataDate);
                            }
                            // An unlagged actual start never counts as active.
                            return new ValueTuple<int, bool>(actualStartOf(predAct), false);
                        }
                        // SS without the shortcut, and every SF, continue into the start-based
                        // logic below.
                        break;
                }

                int startOfPred = output.actRemEarlyStarts.rawArrayUnsafe[predId];
                // Started but not finished, using the int.MaxValue sentinels.
                bool predInProgress = predAct.actualStartR < int.MaxValue && predAct.actualFinishR >= int.MaxValue;
                if (!hasLag)
                {
                    if (predInProgress)
                    {
                        int logicalStartOfPred = actLogicalEarlyStartArray.rawArrayUnsafe[predId];
                        // Without a lag, an in-progress predecessor drives from the later of its
                        // actual start and its own logical early start.
                        return new ValueTuple<int, bool>(Math.Max(actualStartOf(predAct), logicalStartOfPred), actFlagsArray.rawArrayUnsafe[predId].HasRetainedStartPred);
                    }
                    // Unstarted predecessors are always active. Started ones, which here are
                    // finished, inherit the retained-start flag.
                    bool startActive = predAct.actualStartR < int.MaxValue ? actFlagsArray.rawArrayUnsafe[predId].HasRetainedStartPred : true;
                    return new ValueTuple<int, bool>(startOfPred, startActive);
                }

                int startLag = remLagsArray.rawArrayUnsafe[relId];
                ProcessedCalendar startCalendar = schedule.calendars.rawArrayUnsafe[predAct.calendarId];
                if (predInProgress)
                {
                    int logicalStartOfPred = actLogicalEarlyStartArray.rawArrayUnsafe[predId];
                    int fromActualStart = applyLag(actualStartOf(predAct), schedule.lags.rawArrayUnsafe[relId], startCalendar);
                    // int.MinValue marks a predecessor with no logical start. It is kept so
                    // Math.Max picks the actual-start value.
                    int fromLogicalStart = logicalStartOfPred == int.MinValue ? int.MinValue : applyImpulseLag(predId, logicalStartOfPred, startLag, startCalendar, 1, true);
                    int scope = Math.Max(fromActualStart, fromLogicalStart);
                    return new ValueTuple<int, bool>(scope, scope > dataDate || actFlagsArray.rawArrayUnsafe[predId].HasRetainedStartPred);
                }
                if (predAct.actualStartR >= int.MaxValue)
                {
                    // Unstarted predecessor: status mask 4, no endpoint check, always active.
                    return new ValueTuple<int, bool>(applyImpulseLag(predId, startOfPred, startLag, startCalendar, 4, false), true);
                }
                // Finished predecessor: mask 4 with the endpoint check. It is then floored by the
                // actual start plus the full lag while this activity is unfinished.
                int startScope = applyImpulseLag(predId, startOfPred, startLag, startCalendar, 4, true);
                if (activity.actualFinishR >= int.MaxValue)
                {
                    int fromActualStart = applyLag(actualStartOf(predAct), schedule.lags.rawArrayUnsafe[relId], startCalendar);
                    startScope = Math.Max(fromActualStart, startScope);
                }
                return new ValueTuple<int, bool>(startScope, startScope > dataDate || actFlagsArray.rawArrayUnsafe[predId].HasRetainedStartPred);
            }

            // The predecessor list begins at predsOffset_activityType shifted right by 3, and the
            // low 3 bits hold the activity type. A negative offset skips the loop entirely.
            int predIdx = activity.predsOffset_activityType >> 3;
            bool hasMorePreds = predIdx >= 0;
            while (hasMorePreds)
            {
                RelationshipInputs rel = schedule.predecessorRelationships.rawArrayUnsafe[predIdx];
                // The low 25 bits are the relationship id. For example, the word 0x80000005 gives
                // relId 5.
                int relId = rel.exists_ignored_hasLag_unused_isFinal_relType_id & 33554431;
                // Only words with bit 31 set and bit 30 clear are evaluated. Any other word
                // records int.MinValue and inactive, so it cannot raise either maximum.
                if ((rel.exists_ignored_hasLag_unused_isFinal_relType_id & -1073741824) != int.MinValue)
                {
                    relDrivingDateArray.rawArrayUnsafe[relId] = int.MinValue;
                    relDriveIsActiveArray.rawArrayUnsafe[relId] = false;
                }
                else
                {
                    int predId = rel.relatedId;
                    ActivityInputs predAct = schedule.activities.rawArrayUnsafe[predId];
                    ActivityType predType = (ActivityType)(predAct.predsOffset_activityType & 7);
                    // Bits 25 and 26 hold the relationship type.
                    RelationshipType relationshipType = (RelationshipType)(rel.exists_ignored_hasLag_unused_isFinal_relType_id >> 25 & 3);

                    // A milestone has one real endpoint, so links on a start milestone's finish
                    // move to its start (FS to SS, FF to SF). A finish milestone's start links
                    // move to its finish (SS to FS, SF to FF).
                    RelationshipType PDM_relType = relationshipType;
                    if (predType == ActivityType.StartMilestone)
                    {
                        if (relationshipType == RelationshipType.FS)
                        {
                            PDM_relType = RelationshipType.SS;
                        }
                        else if (relationshipType == RelationshipType.FF)
                        {
                            PDM_relType = RelationshipType.SF;
                        }
                    }
                    else if (predType == ActivityType.FinishMilestone)
                    {
                        if (relationshipType == RelationshipType.SS)
                        {
                            PDM_relType = RelationshipType.FS;
                        }
                        else if (relationshipType == RelationshipType.SF)
                        {
                            PDM_relType = RelationshipType.FF;
                        }
                    }

                    ValueTuple<int, bool> drivingDate = computeDrivingDate(rel, relId, PDM_relType, predId, predAct);
                    int date = drivingDate.Item1;
                    bool isActive = drivingDate.Item2;
                    relDrivingDateArray.rawArrayUnsafe[relId] = date;
                    relDriveIsActiveArray.rawArrayUnsafe[relId] = isActive;

                    // Start-side types raise the start maximum, and the remaining types raise the
                    // finish maximum.
                    if (PDM_relType == RelationshipType.FS || PDM_relType == RelationshipType.SS)
                    {
                        maxSuccScope = Math.Max(maxSuccScope, date);
                        hasRetStartPred = hasRetStartPred || isActive;
                    }
                    else
                    {
                        maxFinSuccScope = Math.Max(maxFinSuccScope, date);
                        hasRetFinishPred = hasRetFinishPred || isActive;
                    }
                }
                predIdx++;
                // Bit 27 marks the last relationship of this activity's run. The word is still
                // read even when the relationship was skipped above.
                hasMorePreds = (rel.exists_ignored_hasLag_unused_isFinal_relType_id & 134217728) == 0;
            }

            var t = activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes;
            // Flag bit 2 adds the external early start as another start-side driver. It counts as
            // active only when it falls after the data date.
            if ((t & 2) != 0)
            {
                ExternalEarlyStartDate externalEarlyStartDate = schedule.activityExternalEarlyStarts[activity.id];
                int externalStart = externalEarlyStartDate.Date;
                maxSuccScope = Math.Max(maxSuccScope, externalStart);
                hasRetStartPred = hasRetStartPred || externalStart > dataDate;
            }
            // Flag bit 1 adds the resume date of a suspension in the same way.
            if ((t & 1) != 0)
            {
                ValueTuple<int, int> suspendResume = schedule.activitySuspendResumeDates[activity.id];
                int resumeDate = suspendResume.Item2;
                maxSuccScope = Math.Max(maxSuccScope, resumeDate);
                hasRetStartPred = hasRetStartPred || resumeDate > dataDate;
            }

            int actIdx = activity.id;
            bool hasAnyRetPred = hasRetStartPred || hasRetFinishPred;
            // Bit value 2 records a retained start predecessor, and bit value 1 records any
            // retained predecessor. These are the flags that successors read back through
            // actFlagsArray.
            actFlagsArray.rawArrayUnsafe[actIdx] = new ActivityRetainedAncestorFlags((byte)((hasRetStartPred ? 2 : 0) | (hasAnyRetPred ? 1 : 0)));

            ValueTuple<int, int> logicalDates;
            // A milestone collapses both maxima onto its single endpoint. For example, for a start
            // milestone, maxima of 100 and 120 give (120, int.MinValue).
            switch ((ActivityType)(activity.predsOffset_activityType & 7))
            {
                case ActivityType.StartMilestone:
                    logicalDates = new ValueTuple<int, int>(Math.Max(maxSuccScope, maxFinSuccScope), int.MinValue);
                    break;
                case ActivityType.FinishMilestone:
                    logicalDates = new ValueTuple<int, int>(int.MinValue, Math.Max(maxSuccScope, maxFinSuccScope));
                    break;
                default:
                    logicalDates = new ValueTuple<int, int>(maxSuccScope, maxFinSuccScope);
                    break;
            }
            output.actLogicalEarlyStarts.rawArrayUnsafe[activity.id] = logicalDates.Item1;
            output.actLogicalEarlyFinishes.rawArrayUnsafe[activity.id] = logicalDates.Item2;
            return logicalDates;
        }

        /// <summary>
        /// Resets an activity's backward-pass results to neutral values, which are int.MaxValue
        /// floats, MaxValue instants, false and default. It also resets each of its successor
        /// relationships to int.MaxValue float and not driving.
        /// </summary>
        internal static void backwardPassClearActivityOutput<T>(ScheduleInputs<T> schedule, ActivityInputs activity, BackwardPassOutput output)
        {
            int actIdx = activity.id;
            output.actStartTotalFloats.rawArrayUnsafe[actIdx] = int.MaxValue;
            output.actFinishTotalFloats.rawArrayUnsafe[actIdx] = int.MaxValue;
            output.actRemLateStarts.rawArrayUnsafe[actIdx] = InstantWithStability.MaxValue;
            output.actRemLateFinishes.rawArrayUnsafe[actIdx] = InstantWithStability.MaxValue;
            output.actLogicalLateStarts.rawArrayUnsafe[actIdx] = InstantWithStability.MaxValue;
            output.actTotalFloatDrivenByProjectFinish.rawArrayUnsafe[actIdx] = false;
            output.actStartWeakCriticalityCutoff.rawArrayUnsafe[actIdx] = int.MaxValue;
            output.actWeakCriticality.rawArrayUnsafe[actIdx] = default(WeakCriticality);
            Span<RelationshipInputs> span = Drarotro.Helpers.getActivitySuccessorRelationships<T>(schedule, activity);
            for (int num = 0; num < span.Length; num++)
            {
                RelationshipInputs succ = span[num];
                int relId = succ.exists_ignored_hasLag_unused_isFinal_relType_id & 33554431;
                output.relTotalFloat.rawArrayUnsafe[relId] = int.MaxValue;
                output.relIsDriving.rawArrayUnsafe[relId] = false;
            }
        }

        /// <summary>
        /// A stable logical instant is kept when it equals the real-time start of workingTime.
        /// Otherwise it moves to that unit's real-time finish with stableWhenSnapped. An unstable
        /// instant yields the earlier of itself and that snapped finish.
        /// </summary>
        private static InstantWithStability snapToWorkingInstant(ProcessedCalendar calendar, InstantWithStability logical, int workingTime, bool stableWhenSnapped)
        {
            int instant = logical.Instant;
            if (logical.IsStable)
            {
                return calendar.ToRealTimeStartUnsafe(workingTime) == instant
                    ? InstantWithStability.CreateNoMaxValue(instant, true)
                    : InstantWithStability.CreateNoMaxValue(calendar.ToRealTimeFinishUnsafe(workingTime), stableWhenSnapped);
            }
            InstantWithStability snapped = InstantWithStability.CreateNoMaxValue(calendar.ToRealTimeFinishUnsafe(workingTime), stableWhenSnapped);
            return earlierOf(logical, snapped);
        }

        /// <summary>
        /// Ordering uses F# generic comparison of InstantWithStability. When neither value is
        /// strictly less, second is returned.
        /// </summary>
        private static InstantWithStability earlierOf(InstantWithStability first, InstantWithStability second)
        {
            return LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<InstantWithStability>(first, second) ? first : second;
        }

        /// <summary>
        /// Derives candidate dates from each logical date, each projected rd working units away. It
        /// then keeps the earlier start and the earlier finish. For example, with rd 3, a start
        /// working time of 10 and a finish working time of 20, the start candidates sit at working
        /// times 10 and 17 and the finish candidates at 13 and 20.
        /// </summary>
        internal static ValueTuple<InstantWithStability, InstantWithStability> computeDatesFromBothLogicalDates(ActivityInputs activity, ProcessedCalendar calendar, InstantWithStability logicalStart, InstantWithStability logicalFinish, Unit unitVar)
        {
            bool stableOnFinishMinutes = (activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 32) != 0;
            int startWorkingTime = calendar.ToWorkingTime(logicalStart.Instant);
            int finishWorkingTime = calendar.ToWorkingTime(logicalFinish.Instant);

            InstantWithStability start = snapToWorkingInstant(calendar, logicalStart, startWorkingTime, stableOnFinishMinutes);
            // The projected finish inherits the snapped start's stability. A stable start takes
            // the real-time start of the target unit, and an unstable one takes its real-time
            // finish.
            InstantWithStability finishFromStart = start.IsStable
                ? InstantWithStability.CreateNoMaxValue(calendar.ToRealTimeStart(startWorkingTime + activity.rd), true)
                : InstantWithStability.CreateNoMaxValue(calendar.ToRealTimeFinish(startWorkingTime + activity.rd), false);

            // The finish is always snapped with stableWhenSnapped true, whereas the start uses
            // flag bit 32.
            InstantWithStability finish = snapToWorkingInstant(calendar, logicalFinish, finishWorkingTime, true);
            InstantWithStability startFromFinish = finish.IsStable
                ? InstantWithStability.CreateNoMaxValue(calendar.ToRealTimeStart(finishWorkingTime - activity.rd), true)
                : InstantWithStability.CreateNoMaxValue(calendar.ToRealTimeFinish(finishWorkingTime - activity.rd), false);

            return new ValueTuple<InstantWithStability, InstantWithStability>(earlierOf(start, startFromFinish), earlierOf(finishFromStart, finish));
        }

        internal static ValueTuple<InstantWithStability, InstantWithStability> computeDatesFromLogicalDates(ActivityInputs activity, ProcessedCalendar calendar, InstantWithStability logicalStart, InstantWithStability logicalFinish, Unit unitVar)
        {
            // A logical start at MaxValue means only the finish is known, so the start is
            // projected back rd working units from the snapped finish.
            if (logicalStart.IsMaxValue)
            {
                int finishWorkingTime = calendar.ToWorkingTime(logicalFinish.Instant);
                InstantWithStability finish = snapToWorkingInstant(calendar, logicalFinish, finishWorkingTime, true);
                InstantWithStability start = finish.IsStable
                    ? InstantWithStability.CreateNoMaxValue(calendar.ToRealTimeStart(finishWorkingTime - activity.rd), true)
                    : InstantWithStability.CreateNoMaxValue(calendar.ToRealTimeFinish(finishWorkingTime - activity.rd), false);
                return new ValueTuple<InstantWithStability, InstantWithStability>(start, finish);
            }
            // A logical finish at MaxValue means only the start is known, so the finish is
            // projected forward rd units from it.
            if (logicalFinish.IsMaxValue)
            {
                bool stableOnFinishMinutes = (activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 32) != 0;
                int startWorkingTime = calendar.ToWorkingTime(logicalStart.Instant);
                InstantWithStability start = snapToWorkingInstant(calendar, logicalStart, startWorkingTime, stableOnFinishMinutes);
                InstantWithStability finish = start.IsStable
                    ? InstantWithStability.CreateNoMaxValue(calendar.ToRealTimeStart(startWorkingTime + activity.rd), true)
                    : InstantWithStability.CreateNoMaxValue(calendar.ToRealTimeFinish(startWorkingTime + activity.rd), false);
                return new ValueTuple<InstantWithStability, InstantWithStability>(start, finish);
            }
            // Both dates are known, so the earlier-of combination applies.
            return computeDatesFromBothLogicalDates(activity, calendar, logicalStart, logicalFinish, null);
        }
    }
}
