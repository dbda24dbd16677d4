/*
 * Computes each activity's remaining start and finish dates in one pass over
 * topoSortedActivityIds, starting at activeActivityOffset. When the impulse is Forward, the pass
 * also records which activities move together with the dates that drive them, and how far time may
 * advance before one of those facts changes. Each activity takes logical dates from
 * computeLogicalDatesSDARetainedLogic, adjusts them for progress and constraints, and writes them
 * to output arrays that later activities read as predecessor data. After the loop the project
 * finish is derived, ALAP finalization runs if requested, and the Forward-only distances are
 * stored on impulseData.
 */
using System;

namespace Drarotro.Scheduling
{
    public static partial class Engine
    {
        /// <summary>
        /// Fills output and impulseData in place and returns nothing. prevActLateFinishes is read
        /// only in the Forward branch, where it decides whether an undriven activity at the data
        /// date still counts as part of a potential shifting chain.
        /// </summary>
        public static void forwardPassSDARetainedLogic<a>(
            bool finalizeALAPs,
            ScheduleInputs<a> schedule,
            ScheduleCalculationBuffers buffers,
            ForwardPassOutput output,
            UtilFs.Collections.TypedIndexArray<InstantWithStability> prevActLateFinishes,
            Impulse impulse,
            ImpulseData impulseData
        )
        {
            // The data date is the floor for unstarted work: milestone dates, the MS start and the
            // SOOA start are raised to at least this value.
            int dataDate = schedule.dataDate;

            // The data date is stored on the output so that later consumers know which date these
            // results were computed against.
            output.inputDataDate = dataDate;

            // These arrays are written for each live activity at the end of its iteration.
            // actRemEarlyFinishes is also read for predecessors that were handled earlier in the
            // same loop.
            UtilFs.Collections.TypedIndexArray<int> actRemEarlyStarts = output.actRemEarlyStarts;
            UtilFs.Collections.TypedIndexArray<int> actRemEarlyFinishes = output.actRemEarlyFinishes;

            UtilFs.Collections.TypedIndexArray<ActivityStatus> actStatuses = output.actStatuses;
            // These driving dates are indexed by relationship id (the low 25 bits of the
            // relationship flags), not by activity id.
            UtilFs.Collections.TypedIndexArray<int> drivingDates = output.relDrivingDates;
            // Logical early starts are read for started predecessors on SS and SF links.
            // Mandatory-constrained activities have their entry overwritten with int.MinValue
            // further down.
            UtilFs.Collections.TypedIndexArray<int> actLogicalEarlyStarts = output.actLogicalEarlyStarts;
            UtilFs.Collections.TypedIndexArray<int> remLags = schedule.remLags;
            // The list is emptied at the start of every call, so entries from an earlier pass
            // never carry over.
            output.trueRemFinishesForActivitiesAffectedByP6Bug.Clear();

            // The impulse sets two switches. Backward lets an activity align its start to a finish
            // time. Forward turns on the recording of shifting data. None turns both off.
            bool forward_noBack;
            bool forward_recordForward;
            switch (impulse)
            {
                case Impulse.None:
                    forward_noBack = false;
                    forward_recordForward = false;
                    break;
                case Impulse.Backward:
                    forward_noBack = true;
                    forward_recordForward = false;
                    break;
                case Impulse.Forward:
                    // The set of previous chain members is cleared only for a Forward pass. On
                    // other impulses it keeps its earlier contents and is still handed to ALAP
                    // finalization.
                    impulseData.pseudoShiftingALAPActsOutput.Clear();
                    forward_noBack = false;
                    forward_recordForward = true;
                    break;
                default:
                    // Any enum value outside the three handled cases is treated as corrupt input
                    // and aborts the pass.
                    throw new Exception("impossible");
            }

            // These aliases point at the impulseData arrays themselves, so writes through them
            // update impulseData directly. actOldTF is indexed by activity id and decides whether
            // an in-progress activity can still shift.
            var actOldTF = impulseData.actMinRemainingBeforeStall;
            var inPotentialShiftingChain = impulseData.eligibleForFinishImpulseOutput;
            var inPotentialShiftingChainBeforeDataDate = impulseData.actIsBeingPushedOutput;
            var actShiftingStatuses = impulseData.actIsShiftingOutput;
            var wasInPotentialShiftingChain = impulseData.pseudoShiftingALAPActsOutput;
            var stableOnFinishMinuteSwitchbacks = impulseData.stableOnFinishMinuteSwitchbacks;
            // The three running minima start at int.MaxValue. Each candidate distance can only
            // lower them. If nothing qualifies they stay at int.MaxValue, and that value is what
            // gets stored.
            int pos_minUntilNextPotentialIsShiftingChange = int.MaxValue;
            int pos_minUntilNextStartJump = int.MaxValue;
            int pos_minUntilNextFinishJump = int.MaxValue;
            int maxRemainingFinish = int.MinValue; // latest finish among activities that are not complete
            // Both trackers start at int.MinValue, which acts as a "nothing seen" marker when the
            // project finish is chosen after the loop.
            int latestCompletedFinish = int.MinValue;

            // Predecessor data read below (early dates, statuses, logical starts) comes from
            // entries this loop already wrote only when each predecessor appears before its
            // successors in topoSortedActivityIds. Otherwise the arrays still hold their previous
            // contents.
            for (int job = schedule.activeActivityOffset; job < schedule.topoSortedActivityIds.Length; ++job)
            {
                // The topo-sorted list holds indices into the activities array, so it sets the
                // visiting order without moving the activity records.
                var act = schedule.activities.rawArrayUnsafe[schedule.topoSortedActivityIds[job]];

                // The top bit of exists_activityConstraint marks a live activity. When it is
                // clear, nothing is written for this activity, so its output entries keep whatever
                // they held before.
                if ((act.exists_activityConstraint & int.MinValue) == 0)
                {
                    // zombie, proceed w/o doing anything
                }
                else
                {
                    // periodStartDataDate replaces actual dates for activities whose start or
                    // finish flag (bit 8 or 16) is set.
                    var start = schedule.periodStartDataDate;

                    (var act_start, var act_finish) = computeLogicalDatesSDARetainedLogic(impulse, actShiftingStatuses, schedule, act, output);

                    // The low 3 bits of predsOffset_activityType give the activity type. The low 3
                    // bits of exists_activityConstraint give the constraint type, and the bits
                    // above them (excluding the top bit) hold the constraint date.
                    var act_type = (Drarotro.ActivityType)(act.predsOffset_activityType & 7);
                    var act_constraint_type = (ActivityConstraintType)(act.exists_activityConstraint & 7);
                    var act_cal = schedule.calendars.rawArrayUnsafe[act.calendarId];
                    var act_rd = act.rd;
                    var act_flags = act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes;
                    var act_alignToFinish = forward_noBack && (actShiftingStatuses.rawArrayUnsafe[act.id].payload & 6) != 0;

                    int start_tf;
                    int finish_tf;

                    // int.MaxValue in actualFinishR and actualStartR means the activity has no
                    // actual finish or start. The same sentinel decides the Complete, InProgress
                    // and Unstarted statuses at the end of the loop.
                    if (act_type == Drarotro.ActivityType.FinishMilestone)
                    {
                        int milestone_date;
                        if (act.actualFinishR != int.MaxValue)
                        {
                            // Worked example for a finished milestone with flag 16 clear:
                            // actualFinishR 500 and logical finish 480 give d = 500, so the
                            // milestone date is 500. A logical finish later than d wins instead.
                            var d = (act_flags & 16) != 0 ? start : act.actualFinishR;
                            if (act_finish < d)
                                milestone_date = d;
                            else
                                milestone_date = act_finish;
                        }
                        else
                        {
                            // An unfinished milestone is never placed before the data date. With
                            // act_finish 90 and dataDate 100, the value 100 is passed on and then
                            // moved by the calendar to its next start or finish instant.
                            milestone_date = act_cal.ShiftToNextStartOrFinish(act_finish < dataDate ? dataDate : act_finish);
                        }

                        // A milestone has one date, so its start and its finish are the same
                        // value.
                        start_tf = milestone_date;
                        finish_tf = milestone_date;
                    }
                    else if (act_finish >= 0)
                    {
                        // A non-negative logical finish takes this branch. Negative finishes are
                        // handled by EarlyDatesClosure below.
                        if (act.actualFinishR != int.MaxValue)
                        {
                            var start_pred = (act_flags & 8) != 0 ? start : act.actualStartR;
                            var finish_pred = (act_flags & 16) != 0 ? start : act.actualFinishR;

                            // A completed task is pushed no earlier than its logical dates, and
                            // its finish is never before its logical start. For example, logical
                            // start 100, logical finish 80, actual start 50 and actual finish 70
                            // give start_tf = 100 and finish_tf = 100.
                            var latest_logical = act_start < act_finish ? act_finish : act_start;
                            start_tf = act_start < start_pred ? start_pred : act_start;
                            finish_tf = latest_logical < finish_pred ? finish_pred : latest_logical;
                        }
                        else
                        {
                            (start_tf, finish_tf) = computePreconstrainedTaskRemDatesSDA(dataDate, act, act_start, act_finish, act_cal, act_rd, act_alignToFinish, null);
                        }
                    }
                    else
                    {
                        (start_tf, finish_tf) = new EarlyDatesClosure<a>(schedule, dataDate, act_start, act, act_cal, act_rd, act_alignToFinish).Invoke(null);
                    }

                    // Constraint handling runs only when flag 4 is set. Before this step, start_tf
                    // and finish_tf already hold the dates driven by logic and progress.
                    if ((act_flags & 4) != 0)
                    {
                        // MS and MF are the mandatory types. They override logic, and they apply
                        // even to started activities. Every other constraint type is ignored once
                        // the activity has an actual start.
                        bool is_mandatory = act_constraint_type == ActivityConstraintType.MS || act_constraint_type == ActivityConstraintType.MF;

                        if (act.actualStartR == int.MaxValue || is_mandatory)
                        {
                            // The top bit is masked off and the 3 type bits are shifted out,
                            // leaving the constraint date. For example, a date of 1000 with type 2
                            // is stored as 8002 when the top bit is clear.
                            var act_cons_date = (act.exists_activityConstraint & int.MaxValue) >> 3;

                            int start_c;
                            int finish_c;

                            switch (act_constraint_type)
                            {
                                case ActivityConstraintType.MS:
                                    {
                                        // The mandatory start is raised to the data date. The
                                        // start instant then depends on whether the activity
                                        // aligns to finish, whether flag 32 is set, or neither.
                                        // The finish is the start's working time plus the
                                        // remaining duration rd, and it is never earlier than the
                                        // start.
                                        var cons_start = act_cons_date < dataDate ? dataDate : act_cons_date;
                                        var cons_start_wt = act_cal.ToWorkingTime(cons_start);
                                        start_c = act_alignToFinish
                                            ? act_cal.ToRealTimeFinish(cons_start_wt)
                                            : (act_flags & 32) != 0
                                            ? act_cal.ShiftToNextStartOrFinish(cons_start)
                                            : act_cal.ToRealTimeStart(cons_start_wt);
                                        var cons_finish = act_cal.ToRealTimeFinish(cons_start_wt + act_rd);
                                        finish_c = start_c < cons_finish ? cons_finish : start_c;
                                        break;
                                    }
                                case ActivityConstraintType.MF:
                                    {
                                        // A finish milestone pinned by MF sits on the constraint
                                        // date, raised to the data date. Other activity types get
                                        // their dates from DatesToFinishClosure.
                                        if (act_type == Drarotro.ActivityType.FinishMilestone)
                                        {
                                            var milestone_date = act_cal.ShiftToNextStartOrFinish(act_cons_date < dataDate ? dataDate : act_cons_date);
                                            start_c = milestone_date;
                                            finish_c = milestone_date;
                                        }
                                        else
                                        {
                                            (start_c, finish_c) = new DatesToFinishClosure(dataDate, act, act_cal, act_rd, act_alignToFinish, act_cons_date).Invoke(null);
                                        }
                                        break;
                                    }
                                case ActivityConstraintType.SOOA:
                                    {
                                        // SOOA only ever pushes the activity later. A constraint
                                        // date on or before start_tf leaves the logic-driven dates
                                        // unchanged.
                                        if (act_cons_date > start_tf)
                                        {
                                            var cons_start = act_cons_date < dataDate ? dataDate : act_cons_date;
                                            var cons_start_wt = act_cal.ToWorkingTime(cons_start);
                                            start_c = act_alignToFinish
                                                ? act_cal.ToRealTimeFinish(cons_start_wt)
                                                : (act_flags & 32) != 0
                                                ? act_cal.ShiftToNextStartOrFinish(cons_start)
                                                : act_cal.ToRealTimeStart(cons_start_wt);
                                            var cons_finish = act_cal.ToRealTimeFinish(cons_start_wt + act_rd);
                                            finish_c = start_c < cons_finish ? cons_finish : start_c;
                                        }
                                        else
                                        {
                                            start_c = start_tf;
                                            finish_c = finish_tf;
                                        }
                                        break;
                                    }
                                case ActivityConstraintType.FOOA:
                                    {
                                        // The FOOA start is found by stepping back the remaining
                                        // duration from the constraint finish, measured in working
                                        // time.
                                        var cons_finish_wt = act_cal.ToWorkingTime(act_cons_date);
                                        int cons_start;
                                        if (act_type == Drarotro.ActivityType.FinishMilestone)
                                        {
                                            cons_start = act_cal.ShiftToNextStartOrFinish(act_cons_date);
                                        }
                                        else
                                        {
                                            var cons_start_wt = cons_finish_wt - act_rd;
                                            // If the backward step goes before working-time zero,
                                            // the start is clamped to 0. For example, a constraint
                                            // working finish of 30 with rd 50 gives -20, so
                                            // cons_start becomes 0.
                                            if (cons_start_wt < 0)
                                                cons_start = 0;
                                            else if (act_alignToFinish || (act_flags & 32) != 0)
                                                cons_start = act_cal.ToRealTimeFinish(cons_start_wt);
                                            else
                                                cons_start = act_cal.ToRealTimeStart(cons_start_wt);
                                        }

                                        var cons_finish_rt = act_cal.ToRealTimeFinish(cons_finish_wt);
                                        // The finish is never earlier than the start that was just
                                        // derived.
                                        var cons_finish = cons_start < cons_finish_rt ? cons_finish_rt : cons_start;

                                        // FOOA also only pushes later. It replaces both dates only
                                        // when the derived finish falls after the logic-driven
                                        // finish.
                                        if (cons_finish > finish_tf)
                                        {
                                            start_c = cons_start;
                                            finish_c = cons_finish;
                                        }
                                        else
                                        {
                                            start_c = start_tf;
                                            finish_c = finish_tf;
                                        }
                                        break;
                                    }
                                default:
                                    // Any other constraint type leaves the logic-driven dates as
                                    // they are.
                                    start_c = start_tf;
                                    finish_c = finish_tf;
                                    break;
                            }

                            // A mandatory constraint erases the logical early start and finish by
                            // writing int.MinValue. A completed activity then keeps its actual
                            // dates, with the bit 8 and bit 16 substitutions. Otherwise the
                            // constraint dates replace the logical ones.
                            if (is_mandatory)
                            {
                                actLogicalEarlyStarts.rawArrayUnsafe[act.id] = int.MinValue;

                                output.actLogicalEarlyFinishes.rawArrayUnsafe[act.id] = int.MinValue;

                                if (act.actualFinishR != int.MaxValue)
                                {
                                    start_tf = (act_flags & 8) != 0 ? schedule.periodStartDataDate : act.actualStartR;
                                    finish_tf = (act_flags & 16) != 0 ? schedule.periodStartDataDate : act.actualFinishR;
                                }
                                else
                                {
                                    start_tf = start_c;
                                    finish_tf = finish_c;
                                }
                            }
                            else
                            {
                                start_tf = start_c;
                                finish_tf = finish_c;
                            }
                        }
                        // else see start and finish computed above
                    }
                    else
                    {
                        // see start and finish computed above
                    }

                    if (forward_recordForward)
                    {
                        // Completed activities cannot shift. In-progress ones can shift only when
                        // their actOldTF entry is zero. Unstarted ones can always shift.
                        bool act_canShift =
                            act.actualFinishR != int.MaxValue ? false
                            : act.actualStartR != int.MaxValue ? actOldTF[act.id] == 0
                            : true;

                        // Mandatory MS or MF constraints cut the activity off from its
                        // predecessors, so no predecessor shifts are measured for it.
                        bool act_followsLogic = (act_flags & 4) == 0 || !(act_constraint_type == ActivityConstraintType.MS || act_constraint_type == ActivityConstraintType.MF);

                        // Starting exactly on the data date counts as potential shifting even when
                        // no predecessor drives the activity.
                        bool startsAtDataDate = start_tf == dataDate && act_canShift;
                        bool potentiallyShiftingAtDataDate = startsAtDataDate;

                        // Each minimum starts at int.MaxValue, which means "not driven". A value
                        // of 0 means a predecessor lands exactly on this date.
                        int min_logical_start_shift = int.MaxValue;
                        int min_start_shift = int.MaxValue;
                        int min_finish_shift = int.MaxValue;

                        // The first loop measures, for each live relationship, the gap between its
                        // driving date and this activity's start or finish. FS and SS links feed
                        // the start minima. FF and SF links feed the finish minimum.
                        var preds = Drarotro.Helpers.getActivityPredecessorRelationships(schedule, act);

                        if (act_followsLogic)
                        {
                            for (int k = 0; k < preds.Length; ++k)
                            {
                                var rel = preds[k];
                                var rel_flags = rel.exists_ignored_hasLag_unused_isFinal_relType_id;

                                // skip relationships that do not exist or are ignored
                                if ((rel_flags & -1073741824) != int.MinValue)
                                    continue;

                                var predStatus = actShiftingStatuses.rawArrayUnsafe[rel.relatedId];
                                // The low 25 bits give the relationship id used to index driving
                                // dates and remaining lags. Bits 25-26 give the raw relationship
                                // type, which is then adjusted for milestone predecessors.
                                var rel_id = rel_flags & 33554431;
                                var drivingDate = drivingDates.rawArrayUnsafe[rel_id];
                                var predAct = schedule.activities.rawArrayUnsafe[rel.relatedId];
                                var pred_cal = schedule.calendars.rawArrayUnsafe[predAct.calendarId];
                                var predType = (Drarotro.ActivityType)(predAct.predsOffset_activityType & 7);
                                var predRelType = effectiveRelationshipType(predType, (Drarotro.RelationshipType)(rel_flags >> 25 & 3));

                                bool isShifting;
                                int shift;
                                int logical_start_shift;

                                switch (predRelType)
                                {
                                    case Drarotro.RelationshipType.FS:
                                        // FS counts only while bit 2 of the predecessor status is
                                        // set. Otherwise the link is marked as not shifting, with
                                        // an infinite shift.
                                        if ((predStatus.payload & 2) == 0)
                                        {
                                            isShifting = false;
                                            shift = int.MaxValue;
                                            logical_start_shift = int.MaxValue;
                                        }
                                        else if (predAct.actualFinishR != int.MaxValue)
                                        {
                                            // For a completed predecessor with a lag, diff
                                            // compares the driving date stepped back by the lag
                                            // against the predecessor's recorded finish. The link
                                            // counts as shifting only when diff is 0, and diff is
                                            // added to the working-minute gap.
                                            var rel_lag = remLags.rawArrayUnsafe[rel_id];
                                            if (rel_lag != 0)
                                            {
                                                var pred_finish = actRemEarlyFinishes.rawArrayUnsafe[rel.relatedId];
                                                var diff = pred_cal.ToRealTimeStart(pred_cal.ToWorkingTimeForPotentialNegative(drivingDate) - rel_lag) - pred_finish;
                                                isShifting = diff == 0;
                                                shift = diff + pred_cal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, start_tf);
                                                logical_start_shift = act_start == int.MinValue ? int.MaxValue : diff + pred_cal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, act_start);
                                            }
                                            else
                                            {
                                                // With no lag, the shift is the plain real-time gap.
                                                // For example, start_tf 200 and driving date 200
                                                // give a shift of 0, so this activity is driven.
                                                isShifting = true;
                                                shift = start_tf - drivingDate;
                                                logical_start_shift = act_start == int.MinValue ? int.MaxValue : act_start - drivingDate;
                                            }
                                        }
                                        else
                                        {
                                            isShifting = true;
                                            // For an unfinished predecessor, the gap is counted in
                                            // working minutes of the predecessor's calendar. A
                                            // result of 0 means the driving date and start_tf are
                                            // the same working instant.
                                            shift = pred_cal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, start_tf);
                                            logical_start_shift = act_start == int.MinValue ? int.MaxValue : pred_cal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, act_start);
                                        }
                                        break;

                                    case Drarotro.RelationshipType.SS:
                                        // When ignoreRetainedLogicForStartToStart is set, a
                                        // started predecessor never drives through an SS link.
                                        if (schedule.ignoreRetainedLogicForStartToStart && predAct.actualStartR != int.MaxValue)
                                        {
                                            isShifting = false;
                                            shift = int.MaxValue;
                                            logical_start_shift = int.MaxValue;
                                        }
                                        else if (predAct.actualStartR != int.MaxValue)
                                        {
                                            // A started predecessor drives through SS only while
                                            // bit 1 of its status is set. The gap is measured from
                                            // its logical early start, not from the driving date.
                                            if ((predStatus.payload & 1) != 0)
                                            {
                                                var pred_start = actLogicalEarlyStarts.rawArrayUnsafe[rel.relatedId];
                                                var rel_lag = remLags.rawArrayUnsafe[rel_id];
                                                if (rel_lag != 0)
                                                {
                                                    var diff = pred_cal.ToRealTimeStart(pred_cal.ToWorkingTimeForPotentialNegative(drivingDate) - rel_lag) - pred_start;
                                                    isShifting = diff == 0;
                                                    shift = diff + pred_cal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, start_tf);
                                                    logical_start_shift = act_start == int.MinValue ? int.MaxValue : diff + pred_cal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, act_start);
                                                }
                                                else
                                                {
                                                    isShifting = true;
                                                    shift = start_tf - pred_start;
                                                    logical_start_shift = act_start == int.MinValue ? int.MaxValue : act_start - pred_start;
                                                }
                                            }
                                            else
                                            {
                                                isShifting = false;
                                                shift = int.MaxValue;
                                                logical_start_shift = int.MaxValue;
                                            }
                                        }
                                        else if ((predStatus.payload & 4) != 0)
                                        {
                                            isShifting = true;
                                            shift = pred_cal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, start_tf);
                                            logical_start_shift = act_start == int.MinValue ? int.MaxValue : pred_cal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, act_start);
                                        }
                                        else
                                        {
                                            isShifting = false;
                                            shift = int.MaxValue;
                                            logical_start_shift = int.MaxValue;
                                        }
                                        break;

                                    case Drarotro.RelationshipType.FF:
                                        // FF and SF links never affect the logical start, so their
                                        // logical shift stays infinite.
                                        logical_start_shift = int.MaxValue;
                                        if ((predStatus.payload & 2) == 0)
                                        {
                                            isShifting = false;
                                            shift = int.MaxValue;
                                        }
                                        else if (predAct.actualFinishR != int.MaxValue)
                                        {
                                            var rel_lag = remLags.rawArrayUnsafe[rel_id];
                                            if (rel_lag != 0)
                                            {
                                                // This mirrors the FS lag case, but the gap is
                                                // measured to finish_tf because FF drives the
                                                // finish.
                                                var pred_finish = actRemEarlyFinishes.rawArrayUnsafe[rel.relatedId];
                                                var diff = pred_cal.ToRealTimeStart(pred_cal.ToWorkingTimeForPotentialNegative(drivingDate) - rel_lag) - pred_finish;
                                                isShifting = diff == 0;
                                                shift = diff + pred_cal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, finish_tf);
                                            }
                                            else
                                            {
                                                isShifting = true;
                                                shift = finish_tf - drivingDate;
                                            }
                                        }
                                        else
                                        {
                                            isShifting = true;
                                            shift = pred_cal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, finish_tf);
                                        }
                                        break;

                                    // The default branch covers SF. A started predecessor's
                                    // logical start drives the finish, and an unstarted one drives
                                    // it while bit 4 of its status is set.
                                    default:
                                        logical_start_shift = int.MaxValue;
                                        if (predAct.actualStartR != int.MaxValue)
                                        {
                                            if ((predStatus.payload & 1) != 0)
                                            {
                                                var pred_start = actLogicalEarlyStarts.rawArrayUnsafe[rel.relatedId];
                                                var rel_lag = remLags.rawArrayUnsafe[rel_id];
                                                if (rel_lag != 0)
                                                {
                                                    var diff = pred_cal.ToRealTimeStart(pred_cal.ToWorkingTimeForPotentialNegative(drivingDate) - rel_lag) - pred_start;
                                                    isShifting = diff == 0;
                                                    // Unlike the other lag branches, this gap uses
                                                    // GetWorkingMinutesBetween rather than the
                                                    // ForPotentialNegative variant.
                                                    shift = diff + pred_cal.GetWorkingMinutesBetween(drivingDate, finish_tf);
                                                }
                                                else
                                                {
                                                    isShifting = true;
                                                    shift = finish_tf - pred_start;
                                                }
                                            }
                                            else
                                            {
                                                isShifting = false;
                                                shift = int.MaxValue;
                                            }
                                        }
                                        else if ((predStatus.payload & 4) != 0)
                                        {
                                            isShifting = true;
                                            shift = pred_cal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, finish_tf);
                                        }
                                        else
                                        {
                                            isShifting = false;
                                            shift = int.MaxValue;
                                        }
                                        break;
                                }

                                // For a shifting relationship with bit 29 set and a non-zero lag,
                                // the time to the predecessor calendar's next nonworking period
                                // caps the matching jump. A positive lag limits the finish jump,
                                // and a negative lag limits the start jump.
                                if ((rel_flags & 536870912) != 0 && isShifting)
                                {
                                    var lag = remLags.rawArrayUnsafe[rel_id];
                                    if (lag != 0)
                                    {
                                        if (lag > 0)
                                        {
                                            var dist = pred_cal.GetRealTimeDistanceToNextNonworkingPeriod(drivingDate);
                                            pos_minUntilNextFinishJump = pos_minUntilNextFinishJump < dist ? pos_minUntilNextFinishJump : dist;
                                        }
                                        else
                                        {
                                            var dist = pred_cal.GetRealTimeDistanceToNextNonworkingPeriodForPotentialNegative(drivingDate);
                                            pos_minUntilNextStartJump = pos_minUntilNextStartJump < dist ? pos_minUntilNextStartJump : dist;
                                        }
                                    }
                                }

                                // FS and SS shifts lower the start minima, including the logical
                                // start. FF and SF shifts lower the finish minimum only.
                                switch (predRelType)
                                {
                                    case Drarotro.RelationshipType.FS:
                                    case Drarotro.RelationshipType.SS:
                                        min_start_shift = min_start_shift < shift ? min_start_shift : shift;
                                        min_logical_start_shift = min_logical_start_shift < logical_start_shift ? min_logical_start_shift : logical_start_shift;
                                        break;
                                    default:
                                        min_finish_shift = min_finish_shift < shift ? min_finish_shift : shift;
                                        break;
                                }
                            }
                        }

                        // This records whether the dates as computed before snapping were already
                        // driven. Later checks use it to keep driven activities out of the
                        // potential chain.
                        bool wasDriven = min_start_shift == 0 || min_finish_shift == 0;

                        int new_start = start_tf;
                        int new_finish = finish_tf;

                        // Only unfinished activities that are driven, or that could shift at the
                        // data date, have their finish snapped. This converts the finish to
                        // working time and back to a real-time start instant.
                        if (act.actualFinishR == int.MaxValue && (min_start_shift == 0 || min_finish_shift == 0 || potentiallyShiftingAtDataDate))
                        {
                            var snapped_finish = act_cal.ToRealTimeStart(act_cal.ToWorkingTimeUnsafe(finish_tf));

                            if (act_type == Drarotro.ActivityType.FinishMilestone)
                            {
                                // A finish milestone's single date becomes the snapped finish.
                                new_start = snapped_finish;
                                new_finish = snapped_finish;
                            }
                            else if ((act_flags & 32) != 0)
                            {
                                // Masking with 223 clears bit 32. A switchback stamped with the
                                // data date and the activity id is added, and the start is snapped
                                // the same way as the finish.
                                act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes = (byte)(act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 223);
                                stableOnFinishMinuteSwitchbacks.Add(new StableOnFinishMinuteSwitchback(dataDate, act.id));
                                new_start = act_cal.ToRealTimeStart(act_cal.ToWorkingTimeUnsafe(start_tf));
                                new_finish = snapped_finish;
                            }
                            else
                            {
                                new_finish = snapped_finish;
                            }
                        }

                        bool startChanged = start_tf != new_start;
                        bool finishChanged = finish_tf != new_finish;

                        // If snapping moved a date, the shifts measured against the old value are
                        // stale. They are reset and then recomputed against the new dates, and the
                        // potential-at-data-date flag is re-evaluated against the new start.
                        if (finishChanged || startChanged)
                        {
                            potentiallyShiftingAtDataDate = new_start == dataDate && act_canShift;

                            if (startChanged)
                                min_start_shift = int.MaxValue;

                            if (finishChanged)
                                min_finish_shift = int.MaxValue;

                            if (act_followsLogic)
                            {
                                bool isMilestone = act_type == Drarotro.ActivityType.StartMilestone || act_type == Drarotro.ActivityType.FinishMilestone;
                                // For milestones, both sides are always recomputed because their
                                // start and finish are the same date. Otherwise only the side that
                                // moved is recomputed.
                                bool recomputeStart = isMilestone || startChanged;
                                bool recomputeFinish = isMilestone || finishChanged;

                                for (int k = 0; k < preds.Length; ++k)
                                {
                                    var rel = preds[k];
                                    var rel_flags = rel.exists_ignored_hasLag_unused_isFinal_relType_id;

                                    if ((rel_flags & -1073741824) != int.MinValue)
                                        continue;

                                    var predAct = schedule.activities.rawArrayUnsafe[rel.relatedId];
                                    var predType = (Drarotro.ActivityType)(predAct.predsOffset_activityType & 7);
                                    var predRelType = effectiveRelationshipType(predType, (Drarotro.RelationshipType)(rel_flags >> 25 & 3));

                                    // This second loop uses the same status bits and lag handling
                                    // as the first one. It measures against target, the new start
                                    // or finish, and does not touch the logical start minimum or
                                    // the jump distances.
                                    bool drivesStart = predRelType == Drarotro.RelationshipType.FS || predRelType == Drarotro.RelationshipType.SS;

                                    if (drivesStart ? !recomputeStart : !recomputeFinish)
                                        continue;

                                    var pred_cal = schedule.calendars.rawArrayUnsafe[predAct.calendarId];
                                    var rel_id = rel_flags & 33554431;
                                    var drivingDate = drivingDates.rawArrayUnsafe[rel_id];
                                    var predStatus = actShiftingStatuses.rawArrayUnsafe[rel.relatedId];
                                    var target = drivesStart ? new_start : new_finish;

                                    int shift;

                                    if (predRelType == Drarotro.RelationshipType.FS || predRelType == Drarotro.RelationshipType.FF)
                                    {
                                        if ((predStatus.payload & 2) == 0)
                                        {
                                            shift = int.MaxValue;
                                        }
                                        else if (predAct.actualFinishR != int.MaxValue)
                                        {
                                            var rel_lag = remLags.rawArrayUnsafe[rel_id];
                                            if (rel_lag != 0)
                                            {
                                                var pred_finish = actRemEarlyFinishes.rawArrayUnsafe[rel.relatedId];
                                                shift = pred_cal.ToRealTimeStart(pred_cal.ToWorkingTimeForPotentialNegative(drivingDate) - rel_lag) - pred_finish + pred_cal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, target);
                                            }
                                            else
                                            {
                                                shift = target - drivingDate;
                                            }
                                        }
                                        else
                                        {
                                            shift = pred_cal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, target);
                                        }
                                    }
                                    else
                                    {
                                        if (predAct.actualStartR != int.MaxValue)
                                        {
                                            // A started predecessor on SS is skipped here when
                                            // ignoreRetainedLogicForStartToStart is set. On SF
                                            // that setting has no effect.
                                            bool retainedLogicApplies = predRelType == Drarotro.RelationshipType.SS ? !schedule.ignoreRetainedLogicForStartToStart : true;

                                            if ((predStatus.payload & 1) != 0 && retainedLogicApplies)
                                            {
                                                var pred_start = actLogicalEarlyStarts.rawArrayUnsafe[rel.relatedId];
                                                var rel_lag = remLags.rawArrayUnsafe[rel_id];
                                                if (rel_lag != 0)
                                                    shift = pred_cal.ToRealTimeStart(pred_cal.ToWorkingTimeForPotentialNegative(drivingDate) - rel_lag) - pred_start + pred_cal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, target);
                                                else
                                                    shift = target - pred_start;
                                            }
                                            else
                                            {
                                                shift = int.MaxValue;
                                            }
                                        }
                                        else if ((predStatus.payload & 4) != 0)
                                        {
                                            shift = pred_cal.GetWorkingMinutesBetweenForPotentialNegativeStart(drivingDate, target);
                                        }
                                        else
                                        {
                                            shift = int.MaxValue;
                                        }
                                    }

                                    if (drivesStart)
                                        min_start_shift = min_start_shift < shift ? min_start_shift : shift;
                                    else
                                        min_finish_shift = min_finish_shift < shift ? min_finish_shift : shift;
                                }

                                // A milestone is driven if either side is driven. For example,
                                // shifts of 0 on the start and 7 on the finish set both to 0.
                                if (isMilestone)
                                {
                                    var min_shift_both = min_start_shift < min_finish_shift ? min_start_shift : min_finish_shift;

                                    min_start_shift = min_shift_both;
                                    min_finish_shift = min_shift_both;
                                }
                            }
                        }

                        // Driven status is taken again after any recompute, so it may differ from
                        // wasDriven.
                        bool isDriven = min_start_shift == 0 || min_finish_shift == 0;

                        bool isInPotentialShiftingChain;
                        // An activity that starts and finishes on the data date, undriven before
                        // snapping, always joins the chain. An undriven activity that could shift
                        // at the data date joins only if its new finish is no later than its
                        // previous late finish, using the generic F# ordering of
                        // InstantWithStability.
                        if (finish_tf == dataDate && startsAtDataDate && !wasDriven)
                        {
                            isInPotentialShiftingChain = true;
                        }
                        else if (potentiallyShiftingAtDataDate && !isDriven && !wasDriven)
                        {
                            var actNewLateFinish = InstantWithStability.CreateNoMaxValueStable(finish_tf);
                            isInPotentialShiftingChain = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericLessOrEqualIntrinsic(actNewLateFinish, prevActLateFinishes.rawArrayUnsafe[act.id]);
                        }
                        else
                        {
                            isInPotentialShiftingChain = false;
                        }

                        // The activity moves with its driver if either side has a zero shift, or
                        // if it could shift at the data date.
                        int min_shift = min_start_shift < min_finish_shift ? min_start_shift : min_finish_shift;
                        bool shiftsWithDriver = min_shift == 0 || potentiallyShiftingAtDataDate;

                        bool startShifting;
                        bool finishShifting;
                        // A completed non-milestone reports each side separately. Its finish also
                        // shifts when the start shifts and the two dates coincide. For example,
                        // start shift 0, finish shift 5 and equal new dates give both flags true.
                        if (act.actualFinishR != int.MaxValue && !(act_type == Drarotro.ActivityType.StartMilestone || act_type == Drarotro.ActivityType.FinishMilestone))
                        {
                            startShifting = min_start_shift == 0;
                            finishShifting = min_finish_shift == 0 || (startShifting && new_start == new_finish);
                        }
                        else
                        {
                            startShifting = shiftsWithDriver;
                            finishShifting = shiftsWithDriver;
                        }

                        bool logicalStartDriven = min_logical_start_shift == 0;

                        // These writes set the statuses that successors read later in this loop
                        // and that the next call reads as the previous status.
                        inPotentialShiftingChain.rawArrayUnsafe[act.id] = isInPotentialShiftingChain;
                        actShiftingStatuses.rawArrayUnsafe[act.id] = new ActShiftingStatus(startShifting, finishShifting, logicalStartDriven);
                        inPotentialShiftingChainBeforeDataDate.rawArrayUnsafe[act.id] = min_shift == 0;

                        {
                            // The next potential change is the smallest non-zero gap. Zero is
                            // mapped to int.MaxValue so that driven links are not counted. For
                            // example, min_shift 0 and logical shift 15 give a candidate of 15.
                            var tmp = min_shift == 0 ? int.MaxValue : min_shift;
                            var tmp2 = min_logical_start_shift == 0 ? int.MaxValue : min_logical_start_shift;
                            var tmp3 = tmp < tmp2 ? tmp : tmp2;

                            pos_minUntilNextPotentialIsShiftingChange = pos_minUntilNextPotentialIsShiftingChange < tmp3
                                ? pos_minUntilNextPotentialIsShiftingChange
                                : tmp3;
                        }

                        // A started activity whose logical start is driven also caps the next
                        // change by its own calendar's distance from that logical start to the
                        // next nonworking period, but only when that distance is positive.
                        if (logicalStartDriven && act.actualStartR != int.MaxValue)
                        {
                            var dist = act_cal.GetRealTimeDistanceToNextNonworkingPeriod(act_start);
                            if (dist > 0)
                            {
                                pos_minUntilNextPotentialIsShiftingChange = pos_minUntilNextPotentialIsShiftingChange < dist
                                    ? pos_minUntilNextPotentialIsShiftingChange
                                    : dist;
                            }
                        }

                        // For unfinished activities that move with their driver, each date lowers
                        // its jump minimum by the distance to its next nonworking period. Start
                        // milestones limit only the start jump, and finish milestones limit only
                        // the finish jump.
                        if (shiftsWithDriver && act.actualFinishR == int.MaxValue)
                        {
                            switch (act_type)
                            {
                                case Drarotro.ActivityType.StartMilestone:
                                    {
                                        var dist = act_cal.GetRealTimeDistanceToNextNonworkingPeriod(new_start);
                                        pos_minUntilNextStartJump = pos_minUntilNextStartJump < dist ? pos_minUntilNextStartJump : dist;
                                        break;
                                    }
                                case Drarotro.ActivityType.FinishMilestone:
                                    {
                                        var dist = act_cal.GetRealTimeDistanceToNextNonworkingPeriod(new_finish);
                                        pos_minUntilNextFinishJump = pos_minUntilNextFinishJump < dist ? pos_minUntilNextFinishJump : dist;
                                        break;
                                    }
                                default:
                                    {
                                        var dist = act_cal.GetRealTimeDistanceToNextNonworkingPeriod(new_start);
                                        pos_minUntilNextStartJump = pos_minUntilNextStartJump < dist ? pos_minUntilNextStartJump : dist;

                                        var dist2 = act_cal.GetRealTimeDistanceToNextNonworkingPeriod(new_finish);
                                        pos_minUntilNextFinishJump = pos_minUntilNextFinishJump < dist2 ? pos_minUntilNextFinishJump : dist2;
                                        break;
                                    }
                            }
                        }

                        // The snapped dates become the dates that are stored below.
                        start_tf = new_start;
                        finish_tf = new_finish;
                    } // end if forward_recordForward

                    // These remaining early dates are written for every live activity on every
                    // impulse, and successors later in the loop read them.
                    actRemEarlyStarts.rawArrayUnsafe[act.id] = start_tf;
                    actRemEarlyFinishes.rawArrayUnsafe[act.id] = finish_tf;

                    // Completed activities feed latestCompletedFinish using their actual finish.
                    // All others feed maxRemainingFinish using their computed finish.
                    if (act.actualFinishR != int.MaxValue)
                    {
                        actStatuses.rawArrayUnsafe[act.id] = ActivityStatus.Complete;
                        if (latestCompletedFinish < act.actualFinishR)
                            latestCompletedFinish = act.actualFinishR;
                    }
                    else
                    {
                        actStatuses.rawArrayUnsafe[act.id] = act.actualStartR == int.MaxValue ? ActivityStatus.Unstarted : ActivityStatus.InProgress;

                        if (maxRemainingFinish < finish_tf)
                            maxRemainingFinish = finish_tf;
                    }
                }
            } // end for job across acts

            // The project finish prefers the latest remaining finish, then the latest actual
            // finish, then the data date. For example, if every live activity is complete, with
            // latest actual finish 900, the project finish is 900. With no live activities it is
            // the data date.
            output.projectFinish = maxRemainingFinish != int.MinValue ? maxRemainingFinish : (latestCompletedFinish != int.MinValue ? latestCompletedFinish : dataDate);

            // Without ALAP finalization, the post-ALAP finish equals the plain project finish.
            // With it, finalization receives the previous chain set and whether this pass recorded
            // forward data.
            if (finalizeALAPs)
                doALAPFinalizationSDARetainedLogic(schedule, forward_recordForward, wasInPotentialShiftingChain, buffers, output);
            else
                output.postALAPProjectFinish = output.projectFinish;

            // The minima are published only for a Forward pass. Other impulses leave the stored
            // values unchanged.
            if (forward_recordForward)
            {
                impulseData.minUntilNextPotentialIsShiftingChange = pos_minUntilNextPotentialIsShiftingChange;
                impulseData.minUntilNextStartJump = pos_minUntilNextStartJump;
                impulseData.minUntilNextFinishJump = pos_minUntilNextFinishJump;
            }

            // A milestone predecessor has one date, so a link from it is re-typed to the side that
            // matches that date. For example, FS from a start milestone acts as SS, and SS into a
            // finish-milestone predecessor acts as FS. All other combinations are returned
            // unchanged.
            static Drarotro.RelationshipType effectiveRelationshipType(Drarotro.ActivityType predType, Drarotro.RelationshipType relType)
            {
                if (predType == Drarotro.ActivityType.StartMilestone)
                {
                    if (relType == Drarotro.RelationshipType.FS)
                        return Drarotro.RelationshipType.SS;
                    if (relType == Drarotro.RelationshipType.FF)
                        return Drarotro.RelationshipType.SF;
                }
                else if (predType == Drarotro.ActivityType.FinishMilestone)
                {
                    if (relType == Drarotro.RelationshipType.SS)
                        return Drarotro.RelationshipType.FS;
                    if (relType == Drarotro.RelationshipType.SF)
                        return Drarotro.RelationshipType.FF;
                }

                return relType;
            }
        }
    }
}
