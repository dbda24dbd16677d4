/*
 * Runs one forward pass over the active activities in topological order. For each activity it
 * turns the dates from computeLogicalDatesSDAProgressOverride into remaining early start and
 * finish dates, applying actual dates, the data date and start or finish constraints, and stores
 * them with a status in the ForwardPassOutput. A backward impulse only changes how shifted
 * activities convert their start. A forward impulse also measures free float against shifted
 * predecessors, snaps zero-float or data-date activities, and writes balancing flags, shifting
 * statuses and the smallest distances to the next change or calendar jump into ImpulseData. After
 * the loop the project finish is derived and optionally handed to ALAP finalization.
 */
using Microsoft.FSharp.Core;
using Drarotro;
using static Drarotro.Scheduling.Calendars;
using System;
using System.Collections.Generic;
using UtilFs.Collections;

namespace Drarotro.Scheduling {
    public static partial class Engine {
        /// <summary>
        /// Preconditions: in forward mode every started, unfinished activity that gets past the
        /// constraint step needs an entry in impulseData.actMinRemainingBeforeStall, because the
        /// Dictionary indexer throws KeyNotFoundException on a missing key. prevActLateFinishes is
        /// indexed by activity id and is read only in forward mode.
        /// </summary>
        public static void forwardPassSDAProgressOverride<T>(
                bool finalizeALAPs,
                ScheduleInputs<T> schedule,
                ForwardPassOutput output, TypedIndexArray<InstantWithStability> prevActLateFinishes,
                Impulse impulse, ImpulseData impulseData) {

            // Bits of the per-activity flag byte that this method tests; the other bits in that
            // byte are not read here.
            const int flagIsConstrained = 4;
            const int flagWasStartedInFuture = 8;
            const int flagWasFinishedInFuture = 16;
            const int flagStableOnFinishMinutes = 32;
            // Relationship bit layout: a relationship counts only when its two top bits, masked
            // with relExistsIgnoredMask, equal exactly int.MinValue, meaning the exists bit is set
            // and the ignored bit is clear. relHasLag is one bit, the type is read from bits 25
            // and 26, and the low bits under relIndexMask index relDrivingDates and remLags.
            const int relExistsIgnoredMask = -1073741824;
            const int relHasLag = 536870912;
            const int relIndexMask = 33554431;
            // Tested against ActShiftingStatus.payload. A nonzero result marks an activity as
            // shifted. In a backward impulse this changes how the activity converts its own start;
            // in a forward impulse it makes the activity a predecessor worth measuring.
            const int remDurShiftedForwardMask = 6;

            // relationship types 0 and 1 drive the start, 2 and 3 drive the finish
            static bool relApplies(int relType, bool actHasActualStart, bool predHasActualStart) {
                // Example: a type 2 relationship always applies, while type 1 stops applying once
                // either side has an actual start. A relationship that does not apply gets
                // int.MaxValue free float and so never limits balancing.
                switch (relType) {
                    case 0: return !actHasActualStart;
                    case 1: return !predHasActualStart && !actHasActualStart;
                    case 2: return true;
                    default: return !predHasActualStart;
                }
            }

            // Recorded on the output next to the dates computed against it.
            var inputDataDate = schedule.dataDate;
            output.inputDataDate = inputDataDate;

            var actEarlyStarts = output.actRemEarlyStarts;
            var actEarlyFinishes = output.actRemEarlyFinishes;
            var actStatuses = output.actStatuses;
            var relDrivingDates = output.relDrivingDates;
            var remLags = schedule.remLags;

            // Emptied at the start of every pass, whatever the impulse.
            output.trueRemFinishesForActivitiesAffectedByP6Bug.Clear();

            bool processBackwardImpulse, processForwardImpulse;
            switch (impulse) {
                case Impulse.None:
                    (processBackwardImpulse, processForwardImpulse) = (false, false);
                    break;
                case Impulse.Backward:
                    (processBackwardImpulse, processForwardImpulse) = (true, false);
                    break;
                case Impulse.Forward:
                    // Only a forward impulse clears this set. With None or Backward its earlier
                    // contents are passed to doALAPFinalizationAlternate unchanged.
                    impulseData.pseudoShiftingALAPActsOutput.Clear();
                    (processBackwardImpulse, processForwardImpulse) = (false, true);
                    break;
                default:
                    // Reached only for an Impulse value outside the three handled cases.
                    throw new Exception("impossible");
            }

            // data about subsequent balancing
            Dictionary<int, int> actIdxToStartAsLateAsPossible = impulseData.actMinRemainingBeforeStall;
            var actIsBalanceable = impulseData.eligibleForFinishImpulseOutput;
            var actIsRemFinishBalanceable = impulseData.actIsBeingPushedOutput;
            var actShiftingStatuses = impulseData.actIsShiftingOutput;
            HashSet<int> actIdxsWithPositiveFreeFloat = impulseData.pseudoShiftingALAPActsOutput;
            List<StableOnFinishMinuteSwitchback> stableOnFinishMinuteSwitchbacksProduced = impulseData.stableOnFinishMinuteSwitchbacks;

            // For the minima, int.MaxValue means no bound was found; they are published only for a
            // forward impulse. For the maxima, int.MinValue means no activity contributed.
            var minUntilNextPotentialIsShiftingChange = int.MaxValue;
            var minUntilNextStartJump = int.MaxValue;
            var minUntilNextFinishJump = int.MaxValue;
            var maxEarly = int.MinValue;
            var maxLate = int.MinValue;

            // Topological order processes each predecessor before its successors. In a forward
            // impulse, the shifting status read for a predecessor below is therefore the one
            // written earlier in this same pass.
            for (var topoIdx = schedule.activeActivityOffset; topoIdx < schedule.topoSortedActivityIds.Length; ++topoIdx) {
                var act = schedule.activities.rawArrayUnsafe[schedule.topoSortedActivityIds[topoIdx]];
                // The sign bit of exists_activityConstraint is the exists flag. Activities without
                // it are skipped and keep whatever output values they already held.
                if ((act.exists_activityConstraint & int.MinValue) == 0) {
                    continue;
                }

                var (shiftedEarliestStart, shiftedEarliestFinish) = computeLogicalDatesSDAProgressOverride<T>(impulse, actShiftingStatuses, schedule, act, output);

                // Both types sit in the low three bits of their packed fields.
                var actType = (Drarotro.ActivityType)(act.predsOffset_activityType & 7);
                var cstrType = (ActivityConstraintType)(act.exists_activityConstraint & 7);
                var cal = schedule.calendars.rawArrayUnsafe[act.calendarId];
                var actRp = act.rd;
                var actFlags = act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes;
                // Only in a backward impulse, an activity whose own status has a shifted bit
                // converts working starts with ToRealTimeFinish instead of ToRealTimeStart.
                var isFinLockActRemShifted = processBackwardImpulse
                                             && (actShiftingStatuses.rawArrayUnsafe[act.id].payload & remDurShiftedForwardMask) != 0;

                // int.MaxValue is the sentinel for no actual date. An actual date sets the
                // matching shifted date to int.MinValue, so any later Math.Max with it simply
                // returns the other operand.
                var hasActualStart = act.actualStartR < int.MaxValue;
                var hasActualFinish = act.actualFinishR < int.MaxValue;
                if (hasActualStart) {
                    shiftedEarliestStart = int.MinValue;
                }
                if (hasActualFinish) {
                    shiftedEarliestFinish = int.MinValue;
                }

                (int, int) remDates;
                if (actType == Drarotro.ActivityType.FinishMilestone) {
                    int milestoneDate;
                    if (hasActualFinish) {
                        // An actual finish flagged as lying in the future is replaced by the
                        // period-start data date. Because shiftedEarliestFinish is int.MinValue
                        // here, the Max returns that date unchanged.
                        var actualFinish = (actFlags & flagWasFinishedInFuture) != 0 ? schedule.periodStartDataDate : act.actualFinishR;
                        milestoneDate = Math.Max(shiftedEarliestFinish, actualFinish);
                    }
                    else {
                        // Without an actual finish, the milestone goes to the later of its shifted
                        // finish and the data date, moved to the next calendar start-or-finish
                        // point.
                        milestoneDate = cal.ShiftToNextStartOrFinish(Math.Max(shiftedEarliestFinish, inputDataDate));
                    }
                    remDates = (milestoneDate, milestoneDate);
                }
                else if (shiftedEarliestFinish >= 0) {
                    // A non-negative shifted finish takes the preconstrained path. A negative one,
                    // such as the int.MinValue set for an actual finish, falls through to
                    // EarlyDatesClosure.
                    remDates = computePreconstrainedTaskRemDatesSDA(inputDataDate, act, shiftedEarliestStart, shiftedEarliestFinish, cal, actRp, isFinLockActRemShifted, null);
                }
                else {
                    remDates = new EarlyDatesClosure<T>(schedule, inputDataDate, shiftedEarliestStart, act, cal, actRp, isFinLockActRemShifted).Invoke(null);
                }

                (int, int) startAtConstraint(int cstrDate) {
                    // Starts the activity at the constraint date, but never before the data date,
                    // and finishes it actRp working minutes later. Example: a constraint date
                    // before the data date behaves like the data date. With actRp 0, the final
                    // Math.Max keeps the finish from falling before the start.
                    var cstrClockStart0 = Math.Max(cstrDate, inputDataDate);
                    var cstrClockStartWorking = cal.ToWorkingTime(cstrClockStart0);
                    int mandShiftedStart;
                    if (isFinLockActRemShifted) {
                        mandShiftedStart = cal.ToRealTimeFinish(cstrClockStartWorking);
                    }
                    else if ((actFlags & flagStableOnFinishMinutes) != 0) {
                        mandShiftedStart = cal.ShiftToNextStartOrFinish(cstrClockStart0);
                    }
                    else {
                        mandShiftedStart = cal.ToRealTimeStart(cstrClockStartWorking);
                    }
                    var cstrWorkingFinish = cal.ToRealTimeFinish(cstrClockStartWorking + actRp);
                    return (mandShiftedStart, Math.Max(mandShiftedStart, cstrWorkingFinish));
                }

                var (actSchedEarlyStart, actSchedEarlyFinish) = remDates;
                // Constraints affect only unstarted activities. The exception is MS and MF, which
                // also override an activity that has already started.
                if ((actFlags & flagIsConstrained) != 0) {
                    var isMandatory = cstrType == ActivityConstraintType.MS || cstrType == ActivityConstraintType.MF;
                    if (!hasActualStart || isMandatory) {
                        // The constraint date is stored above the three type bits. The sign bit,
                        // which is the exists flag, is masked off before shifting.
                        var cstrDate = (act.exists_activityConstraint & int.MaxValue) >> 3;
                        switch (cstrType) {
                            case ActivityConstraintType.MS:
                                (actSchedEarlyStart, actSchedEarlyFinish) = startAtConstraint(cstrDate);
                                break;
                            case ActivityConstraintType.MF:
                                if (actType == Drarotro.ActivityType.FinishMilestone) {
                                    // A finish milestone becomes a single point at the constraint
                                    // date, or the data date if that is later, moved to the next
                                    // calendar start-or-finish. Other activity types get their
                                    // dates from DatesToFinishClosure.
                                    var p = cal.ShiftToNextStartOrFinish(Math.Max(cstrDate, inputDataDate));
                                    (actSchedEarlyStart, actSchedEarlyFinish) = (p, p);
                                }
                                else {
                                    (actSchedEarlyStart, actSchedEarlyFinish) = new DatesToFinishClosure(inputDataDate, act, cal, actRp, isFinLockActRemShifted, cstrDate).Invoke(null);
                                }
                                break;
                            case ActivityConstraintType.SOOA:
                                // Start-on-or-after can only push the start later; an earlier
                                // constraint date leaves the dates unchanged.
                                if (cstrDate > actSchedEarlyStart) {
                                    (actSchedEarlyStart, actSchedEarlyFinish) = startAtConstraint(cstrDate);
                                }
                                break;
                            case ActivityConstraintType.FOOA: {
                                // Finish-on-or-after works backwards: the start is the
                                // constraint's working time minus actRp. Unlike startAtConstraint,
                                // the data date is not applied here.
                                var cstrWorkingFinish = cal.ToWorkingTime(cstrDate);
                                int cstrStart;
                                if (actType == Drarotro.ActivityType.FinishMilestone) {
                                    cstrStart = cal.ShiftToNextStartOrFinish(cstrDate);
                                }
                                else {
                                    var cstrWorkingStart = cstrWorkingFinish - actRp;
                                    // A start that would fall before working time 0 is clamped to
                                    // real time 0.
                                    if (cstrWorkingStart < 0) {
                                        cstrStart = 0;
                                    }
                                    else if (isFinLockActRemShifted) {
                                        cstrStart = cal.ToRealTimeFinish(cstrWorkingStart);
                                    }
                                    else if ((actFlags & flagStableOnFinishMinutes) != 0) {
                                        cstrStart = cal.ToRealTimeFinish(cstrWorkingStart);
                                    }
                                    else {
                                        cstrStart = cal.ToRealTimeStart(cstrWorkingStart);
                                    }
                                }
                                var cstrFinish = Math.Max(cstrStart, cal.ToRealTimeFinish(cstrWorkingFinish));
                                // The constrained dates are used only when they finish later than
                                // the current early finish.
                                if (cstrFinish > actSchedEarlyFinish) {
                                    (actSchedEarlyStart, actSchedEarlyFinish) = (cstrStart, cstrFinish);
                                }
                                break;
                            }
                        }
                    }
                }

                // Balancing runs only for a forward impulse. It decides whether the activity is
                // shifting and which of its sides can be balanced.
                if (processForwardImpulse) {
                    bool isBalancingCandidate;
                    if (hasActualFinish) {
                        isBalancingCandidate = false;
                    }
                    else if (hasActualStart) {
                        // A started activity is a candidate only when its entry in
                        // actMinRemainingBeforeStall is 0.
                        isBalancingCandidate = actIdxToStartAsLateAsPossible[act.id] == 0;
                    }
                    else {
                        isBalancingCandidate = true;
                    }

                    // Predecessor float is measured only for unfinished activities that are not
                    // pinned by an MS or MF constraint.
                    var checkPredecessors = !hasActualFinish
                                            && ((actFlags & flagIsConstrained) == 0
                                                || (cstrType != ActivityConstraintType.MS && cstrType != ActivityConstraintType.MF));

                    // Fixed from the pre-balancing start. snapRemStartToDataDate starts equal to
                    // it but is recomputed after balancing if the dates change.
                    var startsOnDataDate = actSchedEarlyStart == inputDataDate && isBalancingCandidate;
                    var snapRemStartToDataDate = startsOnDataDate;
                    var minFreeFloatStart = int.MaxValue;
                    var minFreeFloatFinish = int.MaxValue;
                    var predRels = Drarotro.Helpers.getActivityPredecessorRelationships<T>(schedule, act);

                    if (checkPredecessors) {
                        for (var j = 0; j < predRels.Length; ++j) {
                            var rel = predRels[j];
                            var relBits = rel.exists_ignored_hasLag_unused_isFinal_relType_id;
                            if ((relBits & relExistsIgnoredMask) != int.MinValue) {
                                continue;
                            }
                            // Only predecessors whose shifting status has a shifted bit are
                            // measured. If none qualify, both float minima stay int.MaxValue.
                            if ((actShiftingStatuses.rawArrayUnsafe[rel.relatedId].payload & remDurShiftedForwardMask) == 0) {
                                continue;
                            }
                            var relIdx = relBits & relIndexMask;
                            var drivingDate = relDrivingDates.rawArrayUnsafe[relIdx];
                            var pred = schedule.activities.rawArrayUnsafe[rel.relatedId];
                            var predCal = schedule.calendars.rawArrayUnsafe[pred.calendarId];
                            var relType = (relBits >> 25) & 3;
                            var applies = relApplies(relType, hasActualStart, pred.actualStartR < int.MaxValue);
                            // Free float is counted in working minutes on the predecessor's
                            // calendar, from the driving date to this activity's start for types 0
                            // and 1, or to its finish for types 2 and 3.
                            var freeFloat = applies
                                ? predCal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, relType <= 1 ? actSchedEarlyStart : actSchedEarlyFinish)
                                : int.MaxValue;

                            // For an applying relationship with a lag, the sign of the remaining
                            // lag decides which jump minimum takes the real-time distance from the
                            // driving date to the predecessor calendar's next nonworking period. A
                            // zero remaining lag records nothing.
                            if ((relBits & relHasLag) != 0 && applies) {
                                var remLag = remLags.rawArrayUnsafe[relIdx];
                                if (remLag > 0) {
                                    minUntilNextFinishJump = Math.Min(minUntilNextFinishJump, predCal.GetRealTimeDistanceToNextNonworkingPeriod(drivingDate));
                                }
                                else if (remLag < 0) {
                                    minUntilNextStartJump = Math.Min(minUntilNextStartJump, predCal.GetRealTimeDistanceToNextNonworkingPeriodForPotentialNegative(drivingDate));
                                }
                            }

                            if (relType <= 1) {
                                minFreeFloatStart = Math.Min(minFreeFloatStart, freeFloat);
                            }
                            else {
                                minFreeFloatFinish = Math.Min(minFreeFloatFinish, freeFloat);
                            }
                        }
                    }

                    // Zero float on either side, or a candidate start on the data date, triggers
                    // snapping.
                    var isZeroFreeFloat = minFreeFloatStart == 0 || minFreeFloatFinish == 0;
                    int balancedStart, balancedFinish;
                    if (isZeroFreeFloat || snapRemStartToDataDate) {
                        // Converts the finish to working time and back as a start-side instant of
                        // that working time. Milestones use this single instant for both dates.
                        var snappedFinish = cal.ToRealTimeStart(cal.ToWorkingTimeUnsafe(actSchedEarlyFinish));
                        if (actType == Drarotro.ActivityType.FinishMilestone) {
                            (balancedStart, balancedFinish) = (snappedFinish, snappedFinish);
                        }
                        else if ((actFlags & flagStableOnFinishMinutes) != 0) {
                            // Clears the stable-on-finish flag on act and logs a switchback with
                            // the data date and activity id. The start is then snapped the same
                            // way as the finish.
                            act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes =
                                (byte)(act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & ~flagStableOnFinishMinutes);
                            stableOnFinishMinuteSwitchbacksProduced.Add(new StableOnFinishMinuteSwitchback(inputDataDate, act.id));
                            (balancedStart, balancedFinish) = (cal.ToRealTimeStart(cal.ToWorkingTimeUnsafe(actSchedEarlyStart)), snappedFinish);
                        }
                        else {
                            (balancedStart, balancedFinish) = (actSchedEarlyStart, snappedFinish);
                        }
                    }
                    else {
                        (balancedStart, balancedFinish) = (actSchedEarlyStart, actSchedEarlyFinish);
                    }

                    // If balancing moved a date, float is measured again against the moved side.
                    // Lags are not revisited in this second loop.
                    var startChanged = actSchedEarlyStart != balancedStart;
                    var finishChanged = actSchedEarlyFinish != balancedFinish;
                    if (finishChanged || startChanged) {
                        // Recomputed from the balanced start, which can now land on the data date.
                        snapRemStartToDataDate = balancedStart == inputDataDate && isBalancingCandidate;
                        if (startChanged) {
                            minFreeFloatStart = int.MaxValue;
                        }
                        if (finishChanged) {
                            minFreeFloatFinish = int.MaxValue;
                        }
                        if (checkPredecessors) {
                            var isMilestone = actType == Drarotro.ActivityType.StartMilestone || actType == Drarotro.ActivityType.FinishMilestone;
                            // Milestones recheck both sides. Afterwards they use one shared
                            // minimum for start and finish.
                            var recheckStart = isMilestone || startChanged;
                            var recheckFinish = isMilestone || finishChanged;
                            for (var j = 0; j < predRels.Length; ++j) {
                                var rel = predRels[j];
                                var relBits = rel.exists_ignored_hasLag_unused_isFinal_relType_id;
                                if ((relBits & relExistsIgnoredMask) != int.MinValue) {
                                    continue;
                                }
                                if ((actShiftingStatuses.rawArrayUnsafe[rel.relatedId].payload & remDurShiftedForwardMask) == 0) {
                                    continue;
                                }
                                var relType = (relBits >> 25) & 3;
                                // Skips relationships whose side of the activity did not move.
                                // Their earlier minimum is kept, because only a changed side was
                                // reset to int.MaxValue.
                                if (relType <= 1 ? !recheckStart : !recheckFinish) {
                                    continue;
                                }
                                var pred = schedule.activities.rawArrayUnsafe[rel.relatedId];
                                if (!relApplies(relType, hasActualStart, pred.actualStartR < int.MaxValue)) {
                                    continue;
                                }
                                var predCal = schedule.calendars.rawArrayUnsafe[pred.calendarId];
                                var freeFloat = predCal.GetWorkingMinutesBetweenForPotentialNegativeStart(
                                    relDrivingDates.rawArrayUnsafe[relBits & relIndexMask],
                                    relType <= 1 ? balancedStart : balancedFinish);
                                if (relType <= 1) {
                                    minFreeFloatStart = Math.Min(minFreeFloatStart, freeFloat);
                                }
                                else {
                                    minFreeFloatFinish = Math.Min(minFreeFloatFinish, freeFloat);
                                }
                            }
                            if (isMilestone) {
                                var minMilestoneFreeFloat = Math.Min(minFreeFloatStart, minFreeFloatFinish);
                                minFreeFloatStart = minMilestoneFreeFloat;
                                minFreeFloatFinish = minMilestoneFreeFloat;
                            }
                        }
                    }

                    var isZeroFreeFloatAfterBalancing = minFreeFloatStart == 0 || minFreeFloatFinish == 0;
                    bool recompRemDurs;
                    // Example: a pre-balancing start and finish that both equal the data date,
                    // with no zero float, give true directly. Otherwise snapping must hold with no
                    // zero float before or after balancing, and the pre-balancing finish must not
                    // be later than last pass's late finish.
                    if (actSchedEarlyFinish == inputDataDate && startsOnDataDate && !isZeroFreeFloat) {
                        recompRemDurs = true;
                    }
                    else if (snapRemStartToDataDate && !isZeroFreeFloatAfterBalancing && !isZeroFreeFloat) {
                        // The comparison uses F# generic ordering on InstantWithStability, with
                        // the early finish wrapped by CreateNoMaxValueStable.
                        recompRemDurs = LanguagePrimitives.HashCompare.GenericLessOrEqualIntrinsic<InstantWithStability>(
                            InstantWithStability.CreateNoMaxValueStable(actSchedEarlyFinish),
                            prevActLateFinishes.rawArrayUnsafe[act.id]);
                    }
                    else {
                        recompRemDurs = false;
                    }

                    var minFreeFloat = Math.Min(minFreeFloatStart, minFreeFloatFinish);
                    // Shifting means zero float on some side, or a candidate start that lands on
                    // the data date.
                    var isShifting = minFreeFloat == 0 || snapRemStartToDataDate;

                    bool startBalanceable, finishBalanceable;
                    // Started non-milestones balance each side separately. Unstarted activities
                    // and milestones balance both sides together when shifting.
                    if (hasActualStart
                        && actType != Drarotro.ActivityType.StartMilestone
                        && actType != Drarotro.ActivityType.FinishMilestone) {
                        startBalanceable = minFreeFloatStart == 0;
                        // The finish also balances when the start does and the balanced dates
                        // coincide, so a zero-length activity moves as one unit.
                        finishBalanceable = minFreeFloatFinish == 0 || (startBalanceable && balancedStart == balancedFinish);
                    }
                    else {
                        startBalanceable = isShifting;
                        finishBalanceable = isShifting;
                    }

                    // These outputs are indexed by activity id. The status's third argument is
                    // always false here.
                    actIsBalanceable.rawArrayUnsafe[act.id] = recompRemDurs;
                    actShiftingStatuses.rawArrayUnsafe[act.id] = new ActShiftingStatus(startBalanceable, finishBalanceable, false);
                    actIsRemFinishBalanceable.rawArrayUnsafe[act.id] = minFreeFloat == 0;
                    // Zero float maps to int.MaxValue, so only positive floats bound the minimum.
                    // Example: an activity with float 0 leaves the minimum alone, while one with
                    // float 45 lowers it to at most 45.
                    minUntilNextPotentialIsShiftingChange = Math.Min(minUntilNextPotentialIsShiftingChange, minFreeFloat == 0 ? int.MaxValue : minFreeFloat);

                    // Jump distances are taken from the balanced dates. Start milestones
                    // contribute only their start and finish milestones only their finish.
                    if (isShifting) {
                        switch (actType) {
                            case Drarotro.ActivityType.StartMilestone:
                                minUntilNextStartJump = Math.Min(minUntilNextStartJump, cal.GetRealTimeDistanceToNextNonworkingPeriod(balancedStart));
                                break;
                            case Drarotro.ActivityType.FinishMilestone:
                                minUntilNextFinishJump = Math.Min(minUntilNextFinishJump, cal.GetRealTimeDistanceToNextNonworkingPeriod(balancedFinish));
                                break;
                            default:
                                minUntilNextStartJump = Math.Min(minUntilNextStartJump, cal.GetRealTimeDistanceToNextNonworkingPeriod(balancedStart));
                                minUntilNextFinishJump = Math.Min(minUntilNextFinishJump, cal.GetRealTimeDistanceToNextNonworkingPeriod(balancedFinish));
                                break;
                        }
                    }

                    (actSchedEarlyStart, actSchedEarlyFinish) = (balancedStart, balancedFinish);
                }

                // Every existing active activity gets both dates and a status, whatever the
                // impulse.
                actEarlyStarts.rawArrayUnsafe[act.id] = actSchedEarlyStart;
                actEarlyFinishes.rawArrayUnsafe[act.id] = actSchedEarlyFinish;
                // Completed activities feed maxLate from their actual finish. All others feed
                // maxEarly from their early finish.
                if (hasActualFinish) {
                    actStatuses.rawArrayUnsafe[act.id] = ActivityStatus.Complete;
                    maxLate = Math.Max(maxLate, act.actualFinishR);
                }
                else {
                    actStatuses.rawArrayUnsafe[act.id] = hasActualStart ? ActivityStatus.InProgress : ActivityStatus.Unstarted;
                    maxEarly = Math.Max(maxEarly, actSchedEarlyFinish);
                }
            }

            // Any unfinished activity decides the finish through maxEarly, even when a completed
            // one finished later. If all activities are complete, maxLate is used, and with none
            // at all the data date is used.
            var projectFinishRaw_ = maxEarly switch { int.MinValue => maxLate switch { int.MinValue => inputDataDate, var early => early }, var early => early };
            output.projectFinish = projectFinishRaw_;
            // Without ALAP finalization, the post-ALAP finish is simply the project finish.
            switch (finalizeALAPs) {
                case false:
                    output.postALAPProjectFinish = output.projectFinish;
                    break;
                case true:
                    doALAPFinalizationAlternate<T>(schedule, processForwardImpulse, actIdxsWithPositiveFreeFloat, output);
                    break;
            }
            // The three minima are published only for a forward impulse; other impulses leave the
            // impulseData values unchanged.
            if (processForwardImpulse) {
                impulseData.minUntilNextPotentialIsShiftingChange = minUntilNextPotentialIsShiftingChange;
                impulseData.minUntilNextStartJump = minUntilNextStartJump;
                impulseData.minUntilNextFinishJump = minUntilNextFinishJump;
                return;
            }
        }
    }
}
