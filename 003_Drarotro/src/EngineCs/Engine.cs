/*
 * Computes the logical early start and early finish that one activity's predecessor relationships
 * impose, in two variants: one that keeps retained-logic state and one driven by an impulse and
 * per-activity shifting status. Both walk the activity's contiguous run of packed predecessor
 * records. For each live record they derive a driving date from the ancestor's remaining early
 * dates or actual dates and write it, with an active flag, into per-relationship output arrays.
 * They then fold it into the activity's start or finish bound. Both read the ancestors' entries in
 * the output arrays, so those must be filled before the call, and both overwrite the activity's
 * retained-ancestor flags and logical dates.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Core;
using static Drarotro.Scheduling.Calendars;
using UtilFs.Collections;

namespace Drarotro.Scheduling;

public static partial class Engine
{
    /// <summary>
    /// Retained-logic variant: besides driving dates it records the lag still remaining after
    /// progress in remLags. A relationship counts as active when its ancestor is unfinished, its
    /// date lies past the data date, or the ancestor itself had a retained predecessor of the
    /// matching kind.
    /// </summary>
    internal static (Int32, Int32) computeLogicalDatesP6RetainedLogic<TActivityIn>(
        ScheduleInputs<TActivityIn> schedule, ActivityInputs activity, ForwardPassOutput output)
    {
        // The low 25 bits of the packed word index the per-relationship arrays: lags,
        // relDrivingDates, relDrivingDateIsActive and remLags.
        const Int32 relIdMask = 0x1FFFFFF;
        // Masking keeps the top two bits, and equality with Int32.MinValue accepts only records
        // with the top bit set and the next bit clear.
        const Int32 existsIgnoredMask = unchecked((Int32)0xC0000000);
        const Int32 hasLagFlag = 1 << 29;
        const Int32 isFinalFlag = 1 << 27;
        const Int32 activityTypeMask = 7;
        const Int32 hasSuspensionFlag = 1;
        const Int32 hasExternalEarlyStartFlag = 2;

        // Int32.MinValue is the neutral start for Math.Max, so a side with no driving relationship
        // stays at Int32.MinValue.
        Int32 earlyStartMinutes = Int32.MinValue, earlyFinishMinutes = Int32.MinValue;
        Boolean hasStartPred = false, hasFinishPred = false;
        Int32 dataDateMinutes = output.inputDataDate;
        TypedIndexArray<Int32> remLags = schedule.remLags;
        TypedIndexArray<Int32> relationshipDrivingDates = output.relDrivingDates;
        TypedIndexArray<ActivityRetainedAncestorFlags> actRetainedAncestorFlags = output.actRetainedAncestorFlags;
        TypedIndexArray<Boolean> relDrivingDateIsActive = output.relDrivingDateIsActive;

        // The upper bits give the offset of the first predecessor record and the low three bits
        // the activity type; a negative offset means the loop body never runs.
        Int32 i = activity.predsOffset_activityType >> 3;
        Boolean hasMore = i >= 0;
        while (hasMore)
        {
            RelationshipInputs rawRelationship = schedule.predecessorRelationships.rawArrayUnsafe[i];
            Int32 packed = rawRelationship.exists_ignored_hasLag_unused_isFinal_relType_id;
            Int32 j = packed & relIdMask;
            if ((packed & existsIgnoredMask) == Int32.MinValue)
            {
                Int32 relatedAncestorId = rawRelationship.relatedId;
                ActivityInputs relatedAncestor = schedule.activities.rawArrayUnsafe[relatedAncestorId];
                ActivityType relatedActivityType = (ActivityType)(relatedAncestor.predsOffset_activityType & activityTypeMask);
                // Bits 25 and 26 of the packed word give the relationship type.
                RelationshipType predRelType = (RelationshipType)((packed >> 25) & 3);
                // A milestone ancestor has a single date, so the relationship is rewritten to read
                // that date. A start milestone's FS becomes SS and FF becomes SF; a finish
                // milestone's SS becomes FS and SF becomes FF.
                RelationshipType predRelTypeForActivityType = (relatedActivityType, predRelType) switch
                {
                    (ActivityType.StartMilestone, RelationshipType.FS) => RelationshipType.SS,
                    (ActivityType.StartMilestone, RelationshipType.FF) => RelationshipType.SF,
                    (ActivityType.FinishMilestone, RelationshipType.SS) => RelationshipType.FS,
                    (ActivityType.FinishMilestone, RelationshipType.SF) => RelationshipType.FF,
                    _ => predRelType,
                };

                Int32 drivingDate;
                Boolean isActive;
                Int32 usedRemLag;
                if (predRelTypeForActivityType is RelationshipType.FS or RelationshipType.FF)
                {
                    Int32 remEarlyFinish = output.actRemEarlyFinishes.rawArrayUnsafe[relatedAncestorId];
                    if ((packed & hasLagFlag) != 0)
                    {
                        ProcessedCalendar relatedCalendar = schedule.calendars.rawArrayUnsafe[relatedAncestor.calendarId];
                        Int32 lag = schedule.lags.rawArrayUnsafe[j];
                        // The remaining lag is zero when both activities have an actual finish,
                        // which counts as set when it is below Int32.MaxValue. If the ancestor
                        // finished by the data date, the working minutes already elapsed since its
                        // finish are subtracted, floored at zero: lag 480 with 300 elapsed gives
                        // 180. Otherwise the full lag applies.
                        usedRemLag =
                            relatedAncestor.actualFinishR < Int32.MaxValue && activity.actualFinishR < Int32.MaxValue ? 0 :
                            relatedAncestor.actualFinishR <= dataDateMinutes ? Math.Max(lag - relatedCalendar.GetWorkingMinutesBetween(relatedAncestor.actualFinishR, dataDateMinutes), 0) :
                            lag;
                        // With no remaining lag the ancestor's remaining early finish drives as
                        // is; otherwise the lag is applied on the ancestor's calendar from the
                        // later of that date and the data date.
                        drivingDate = usedRemLag == 0
                            ? remEarlyFinish
                            : applyLag(Math.Max(remEarlyFinish, dataDateMinutes), usedRemLag, relatedCalendar);
                        // Activity propagates: an unfinished ancestor, a lagged date past the data
                        // date, or an ancestor that had a retained finish predecessor keeps this
                        // relationship active.
                        isActive = relatedAncestor.actualFinishR >= Int32.MaxValue || drivingDate > dataDateMinutes
                            || actRetainedAncestorFlags.rawArrayUnsafe[relatedAncestorId].HasRetainedFinishPred;
                    }
                    else
                    {
                        drivingDate = remEarlyFinish;
                        isActive = relatedAncestor.actualFinishR >= Int32.MaxValue
                            || actRetainedAncestorFlags.rawArrayUnsafe[relatedAncestorId].HasRetainedFinishPred;
                        usedRemLag = 0;
                    }
                }
                else if (predRelTypeForActivityType == RelationshipType.SS && schedule.ignoreRetainedLogicForStartToStart && relatedAncestor.actualStartR < Int32.MaxValue)
                {
                    // Reached only for a start-to-start relationship when
                    // ignoreRetainedLogicForStartToStart is set and the ancestor has an actual
                    // start; here the ancestor's actual start drives rather than its remaining
                    // early start.
                    if ((packed & hasLagFlag) != 0)
                    {
                        ProcessedCalendar relatedCalendar = schedule.calendars.rawArrayUnsafe[relatedAncestor.calendarId];
                        Int32 lag = schedule.lags.rawArrayUnsafe[j];
                        // The full lag is applied from the earlier of the data date and the actual
                        // start, and the result is active only when it falls after the data date.
                        // usedRemLag is computed separately and only feeds remLags.
                        drivingDate = applyLag(Math.Min(dataDateMinutes, relatedAncestor.actualStartR), lag, relatedCalendar);
                        isActive = drivingDate > dataDateMinutes;
                        usedRemLag =
                            activity.actualFinishR < Int32.MaxValue && relatedAncestor.actualStartR < Int32.MaxValue ? 0 :
                            relatedAncestor.actualStartR <= dataDateMinutes ? Math.Max(lag - relatedCalendar.GetWorkingMinutesBetween(relatedAncestor.actualStartR, dataDateMinutes), 0) :
                            lag;
                    }
                    else
                    {
                        // Without a lag the driving date is at or before the data date, so it is
                        // never active.
                        drivingDate = Math.Min(dataDateMinutes, relatedAncestor.actualStartR);
                        isActive = false;
                        usedRemLag = 0;
                    }
                }
                else
                {
                    // Covers SF, and SS when the branch above did not match; the ancestor's
                    // remaining early start drives, and the remaining-lag rule measures elapsed
                    // time from the actual start.
                    Int32 remEarlyStart = output.actRemEarlyStarts.rawArrayUnsafe[relatedAncestorId];
                    if ((packed & hasLagFlag) != 0)
                    {
                        ProcessedCalendar relatedCalendar = schedule.calendars.rawArrayUnsafe[relatedAncestor.calendarId];
                        Int32 lag = schedule.lags.rawArrayUnsafe[j];
                        usedRemLag =
                            activity.actualFinishR < Int32.MaxValue && relatedAncestor.actualStartR < Int32.MaxValue ? 0 :
                            relatedAncestor.actualStartR <= dataDateMinutes ? Math.Max(lag - relatedCalendar.GetWorkingMinutesBetween(relatedAncestor.actualStartR, dataDateMinutes), 0) :
                            lag;
                        drivingDate = usedRemLag == 0
                            ? remEarlyStart
                            : applyLag(Math.Max(remEarlyStart, dataDateMinutes), usedRemLag, relatedCalendar);
                        isActive = relatedAncestor.actualFinishR >= Int32.MaxValue || drivingDate > dataDateMinutes
                            || actRetainedAncestorFlags.rawArrayUnsafe[relatedAncestorId].HasRetainedStartPred;
                    }
                    else
                    {
                        drivingDate = remEarlyStart;
                        isActive = relatedAncestor.actualFinishR >= Int32.MaxValue
                            || actRetainedAncestorFlags.rawArrayUnsafe[relatedAncestorId].HasRetainedStartPred;
                        usedRemLag = 0;
                    }
                }

                // Every visited relationship index gets all three outputs written, so the arrays
                // hold values for this pass only.
                relationshipDrivingDates.rawArrayUnsafe[j] = drivingDate;
                relDrivingDateIsActive.rawArrayUnsafe[j] = isActive;
                remLags.rawArrayUnsafe[j] = usedRemLag;
                // FS and SS bound the start and the rest bound the finish, each by maximum: FS
                // driving 600 and SS driving 720 give an early start of 720.
                switch (predRelTypeForActivityType)
                {
                    case RelationshipType.FS or RelationshipType.SS:
                        earlyStartMinutes = Math.Max(earlyStartMinutes, drivingDate);
                        hasStartPred = hasStartPred || isActive;
                        break;
                    default:
                        earlyFinishMinutes = Math.Max(earlyFinishMinutes, drivingDate);
                        hasFinishPred = hasFinishPred || isActive;
                        break;
                }
            }
            else
            {
                // Records that fail the exists/ignored test are cleared so no earlier value
                // survives.
                relationshipDrivingDates.rawArrayUnsafe[j] = Int32.MinValue;
                relDrivingDateIsActive.rawArrayUnsafe[j] = false;
                remLags.rawArrayUnsafe[j] = 0;
            }
            i = i + 1;
            // The isFinal bit marks the last record of this activity's run.
            hasMore = (packed & isFinalFlag) == 0;
        }

        // An external early start raises the start bound and makes it count as a start predecessor
        // only when it lies after the data date.
        if ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & hasExternalEarlyStartFlag) != 0)
        {
            Int32 externalEarlyStartDate = schedule.activityExternalEarlyStarts[activity.id].Date;
            earlyStartMinutes = Math.Max(earlyStartMinutes, externalEarlyStartDate);
            hasStartPred = hasStartPred || externalEarlyStartDate > dataDateMinutes;
        }

        // The second item of the suspend/resume pair is used as the resume date and constrains the
        // start like the external early start.
        if ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & hasSuspensionFlag) != 0)
        {
            Int32 resumeDate = schedule.activitySuspendResumeDates[activity.id].Item2;
            earlyStartMinutes = Math.Max(earlyStartMinutes, resumeDate);
            hasStartPred = hasStartPred || resumeDate > dataDateMinutes;
        }

        Boolean hasRetainedPred = hasStartPred || hasFinishPred;
        // The flags byte gets value 2 when a start-side relationship was active and 1 when any
        // was, so descendants read them through HasRetainedStartPred and HasRetainedFinishPred.
        actRetainedAncestorFlags.rawArrayUnsafe[activity.id] = new ActivityRetainedAncestorFlags(
            (Byte)((hasStartPred ? 2 : 0) | (hasRetainedPred ? 1 : 0)));

        (Int32 earlyStartMinutesInt, Int32 earlyFinishMinutesInt) = (ActivityType)(activity.predsOffset_activityType & activityTypeMask) switch
        {
            ActivityType.StartMilestone => (Math.Max(earlyStartMinutes, earlyFinishMinutes), Int32.MinValue),
            ActivityType.FinishMilestone => (Int32.MinValue, Math.Max(earlyStartMinutes, earlyFinishMinutes)),
            _ => (earlyStartMinutes, earlyFinishMinutes)
        };
        // Milestones keep one date: a start milestone with bounds 500 and 650 stores 650 as start
        // and Int32.MinValue as finish; a finish milestone does the mirror image.
        output.actLogicalEarlyStarts.rawArrayUnsafe[activity.id] = earlyStartMinutesInt;
        output.actLogicalEarlyFinishes.rawArrayUnsafe[activity.id] = earlyFinishMinutesInt;
        return (earlyStartMinutesInt, earlyFinishMinutesInt);
    }

    /// <summary>
    /// Progress-override variant: it walks the same records but keeps no remaining lag and no
    /// retained state. A started ancestor's actual start drives start-side relationships, and the
    /// impulse chooses how lags are applied from ancestors shifted by the data date.
    /// </summary>
    internal static (Int32, Int32) computeLogicalDatesSDAProgressOverride<TActivityIn>(
        Impulse impulse, TypedIndexArray<ActShiftingStatus> actImpulse,
        ScheduleInputs<TActivityIn> schedule, ActivityInputs activity, ForwardPassOutput output)
    {
        const Int32 relIdMask = 0x1FFFFFF;
        const Int32 existsIgnoredMask = unchecked((Int32)0xC0000000);
        const Int32 hasLagFlag = 1 << 29;
        const Int32 isFinalFlag = 1 << 27;
        const Int32 activityTypeMask = 7;
        const Int32 hasSuspensionFlag = 1;
        const Int32 hasExternalEarlyStartFlag = 2;
        // Bit 3 of the ancestor's status word, used to replace its actual start by
        // periodStartDataDate.
        const Int32 wasStartedInFutureFlag = 8;
        // Any of bits 1 and 2 in an ancestor's shifting payload selects the endpoint-aware lag
        // functions under a matching impulse.
        const Int32 shiftedByDataDateMask = 6;

        // The activity's retained flags are reset to this default value, so descendants see no
        // retained predecessors.
        ActivityRetainedAncestorFlags retainedLogicFlagsEmpty = default;
        Int32 earlyStartMinutes = Int32.MinValue, earlyFinishMinutes = Int32.MinValue;
        Int32 dataDateMinutes = output.inputDataDate;
        TypedIndexArray<Int32> relationshipDrivingDates = output.relDrivingDates;
        TypedIndexArray<ActivityRetainedAncestorFlags> actRetainedAncestorFlags = output.actRetainedAncestorFlags;
        TypedIndexArray<Boolean> relDrivingDateIsActive = output.relDrivingDateIsActive;

        Int32 i = activity.predsOffset_activityType >> 3;
        Boolean hasMore = i >= 0;
        while (hasMore)
        {
            RelationshipInputs rawRelationship = schedule.predecessorRelationships.rawArrayUnsafe[i];
            Int32 packed = rawRelationship.exists_ignored_hasLag_unused_isFinal_relType_id;
            Int32 j = packed & relIdMask;
            if ((packed & existsIgnoredMask) == Int32.MinValue)
            {
                Int32 relatedAncestorId = rawRelationship.relatedId;
                ActivityInputs relatedAncestor = schedule.activities.rawArrayUnsafe[relatedAncestorId];
                ActivityType relatedActivityType = (ActivityType)(relatedAncestor.predsOffset_activityType & activityTypeMask);
                RelationshipType predRelType = (RelationshipType)((packed >> 25) & 3);
                RelationshipType predRelTypeForActivityType = (relatedActivityType, predRelType) switch
                {
                    (ActivityType.StartMilestone, RelationshipType.FS) => RelationshipType.SS,
                    (ActivityType.StartMilestone, RelationshipType.FF) => RelationshipType.SF,
                    (ActivityType.FinishMilestone, RelationshipType.SS) => RelationshipType.FS,
                    (ActivityType.FinishMilestone, RelationshipType.SF) => RelationshipType.FF,
                    _ => predRelType,
                };

                Int32 drivingDate;
                Boolean isActive;
                if (predRelTypeForActivityType is RelationshipType.FS or RelationshipType.FF)
                {
                    Int32 remEarlyFinish = output.actRemEarlyFinishes.rawArrayUnsafe[relatedAncestorId];
                    if ((packed & hasLagFlag) != 0)
                    {
                        Int32 lag = schedule.lags.rawArrayUnsafe[j];
                        ProcessedCalendar relatedCalendar = schedule.calendars.rawArrayUnsafe[relatedAncestor.calendarId];
                        // Only ActFinish or ActStart impulses with the ancestor's shifted bits set
                        // use the endpoint variants; every other case applies the lag plainly from
                        // the remaining early finish, without flooring it at the data date.
                        drivingDate = impulse switch
                        {
                            Impulse.ActFinish when (actImpulse.rawArrayUnsafe[relatedAncestorId].payload & shiftedByDataDateMask) != 0 =>
                                applyLagWithFinishEndpoint(remEarlyFinish, lag, relatedCalendar),
                            Impulse.ActStart when (actImpulse.rawArrayUnsafe[relatedAncestorId].payload & shiftedByDataDateMask) != 0 =>
                                applyLagWithStartEndpoint(remEarlyFinish, lag, relatedCalendar),
                            _ => applyLag(remEarlyFinish, lag, relatedCalendar)
                        };
                        // No retained-flag term here: activity depends only on the ancestor being
                        // unfinished or the date passing the data date.
                        isActive = relatedAncestor.actualFinishR >= Int32.MaxValue || drivingDate > dataDateMinutes;
                    }
                    else
                    {
                        drivingDate = remEarlyFinish;
                        isActive = relatedAncestor.actualFinishR >= Int32.MaxValue;
                    }
                }
                else if (relatedAncestor.actualStartR < Int32.MaxValue)
                {
                    // Applies to every start-side type (SS and SF) once the ancestor has an actual
                    // start; a start flagged as in the future is replaced by periodStartDataDate.
                    Int32 relatedStart =
                        (relatedAncestor.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & wasStartedInFutureFlag) != 0
                            ? schedule.periodStartDataDate
                            : relatedAncestor.actualStartR;
                    if ((packed & hasLagFlag) != 0)
                    {
                        // The full lag is applied on the ancestor's calendar, and the relationship
                        // is active only if the result passes the data date.
                        drivingDate = applyLag(relatedStart, schedule.lags.rawArrayUnsafe[j], schedule.calendars.rawArrayUnsafe[relatedAncestor.calendarId]);
                        isActive = drivingDate > dataDateMinutes;
                    }
                    else
                    {
                        drivingDate = relatedStart;
                        isActive = false;
                    }
                }
                else
                {
                    // An ancestor with no actual start is still pending, so its start-side
                    // relationships are always active.
                    Int32 remEarlyStart = output.actRemEarlyStarts.rawArrayUnsafe[relatedAncestorId];
                    if ((packed & hasLagFlag) != 0)
                    {
                        Int32 lag = schedule.lags.rawArrayUnsafe[j];
                        ProcessedCalendar relatedCalendar = schedule.calendars.rawArrayUnsafe[relatedAncestor.calendarId];
                        drivingDate = impulse switch
                        {
                            Impulse.ActFinish when (actImpulse.rawArrayUnsafe[relatedAncestorId].payload & shiftedByDataDateMask) != 0 =>
                                applyLagWithFinishEndpoint(remEarlyStart, lag, relatedCalendar),
                            Impulse.ActStart when (actImpulse.rawArrayUnsafe[relatedAncestorId].payload & shiftedByDataDateMask) != 0 =>
                                applyLagWithStartEndpoint(remEarlyStart, lag, relatedCalendar),
                            _ => applyLag(remEarlyStart, lag, relatedCalendar)
                        };
                        isActive = true;
                    }
                    else
                    {
                        drivingDate = remEarlyStart;
                        isActive = true;
                    }
                }

                // Unlike the retained-logic variant, remLags is not written here.
                relationshipDrivingDates.rawArrayUnsafe[j] = drivingDate;
                relDrivingDateIsActive.rawArrayUnsafe[j] = isActive;
                switch (predRelTypeForActivityType)
                {
                    case RelationshipType.FS or RelationshipType.SS:
                        earlyStartMinutes = Math.Max(earlyStartMinutes, drivingDate);
                        break;
                    default:
                        earlyFinishMinutes = Math.Max(earlyFinishMinutes, drivingDate);
                        break;
                }
            }
            else
            {
                relationshipDrivingDates.rawArrayUnsafe[j] = Int32.MinValue;
                relDrivingDateIsActive.rawArrayUnsafe[j] = false;
            }
            i = i + 1;
            hasMore = (packed & isFinalFlag) == 0;
        }

        // External early start and resume date raise the start bound only; no start-predecessor
        // flag is kept in this variant.
        if ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & hasExternalEarlyStartFlag) != 0)
        {
            Int32 externalEarlyStartDate = schedule.activityExternalEarlyStarts[activity.id].Date;
            earlyStartMinutes = Math.Max(earlyStartMinutes, externalEarlyStartDate);
        }

        if ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & hasSuspensionFlag) != 0)
        {
            Int32 resumeDate = schedule.activitySuspendResumeDates[activity.id].Item2;
            earlyStartMinutes = Math.Max(earlyStartMinutes, resumeDate);
        }

        // Writing the default flags keeps descendants processed by the retained-logic variant from
        // inheriting stale retained state.
        actRetainedAncestorFlags.rawArrayUnsafe[activity.id] = retainedLogicFlagsEmpty;
        (Int32 earlyStartMinutesInt, Int32 earlyFinishMinutesInt) = (ActivityType)(activity.predsOffset_activityType & activityTypeMask) switch
        {
            ActivityType.StartMilestone => (Math.Max(earlyStartMinutes, earlyFinishMinutes), Int32.MinValue),
            ActivityType.FinishMilestone => (Int32.MinValue, Math.Max(earlyStartMinutes, earlyFinishMinutes)),
            _ => (earlyStartMinutes, earlyFinishMinutes)
        };
        // Stores the same milestone-collapsed pair as the retained-logic variant.
        output.actLogicalEarlyStarts.rawArrayUnsafe[activity.id] = earlyStartMinutesInt;
        output.actLogicalEarlyFinishes.rawArrayUnsafe[activity.id] = earlyFinishMinutesInt;
        return (earlyStartMinutesInt, earlyFinishMinutesInt);
    }
}
