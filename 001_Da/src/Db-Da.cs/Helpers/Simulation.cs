/*
 * Simulates a schedule over a reporting period as a chain of intervals. Each interval runs from
 * the current data date to the earliest of several candidate event instants. Each loop pass
 * applies a forward impulse and records any finish jump, sorts activities into postponing,
 * stalling, normally executing and out-of-sequence sets, and picks the next event instant. It then
 * consumes working minutes, reschedules at that instant, records interval, start-jump and
 * driving-path events, and hands the result to processIntervalFinish. All state is held in
 * caller-owned collections and FSharpRef cells that are changed in place. Two backward-pass
 * outputs are double-buffered by swapping them after each scheduling step.
 */
namespace Da;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Core;
using Drarotro.Scheduling;
using UtilFs;
using UtilFs.Collections;
using static Drarotro.Scheduling.Engine;
using static Types;
using ActivityIndex = System.Int32;
using Instant = System.Int32;
using ElapsedWorkingMinutes = System.Int32;
using MinuteInPeriod = System.Int32;

public static partial class Simulation
{

    /// <summary>
    /// Changes the caller's scheduleInputs (dataDate, rd, actuals and flag bytes), dictionaries,
    /// lists and ref cells in place. It returns only once an event instant reaches periodFinish;
    /// otherwise it throws HungSimulation or the token's cancellation exception. The state lists,
    /// jump lists, activityIntervals and the starting and finishing lists are cleared before each
    /// refill, so whatever they hold on entry is discarded. events, drivingPaths,
    /// drivingPathsSequence and consumptionIntervals only grow. actRemStartsCopy's length sets how
    /// many activities the finish-jump scan covers, so it must not exceed actRemEarlyStarts.
    /// </summary>
    internal static void SimulateIntervals(CancellationToken token,
                             FSharpFunc<double, Unit> reportFraction,
                             SimulationParameters parameters,
                             Customization.CustomizedDiff diff,
                             List<SimulationEvent> events,
                             Instant periodStart,
                             Instant periodFinish,
                             double periodInvLength,
                             int baseDateDayOffset,
                             int periodReportingUnit,
                             ScheduleInputs<UnifiedCalendarVersion> scheduleInputs,
                             ScheduleCalculationBuffers engineBuffers,
                             ForwardPassOutput forwardPassOutput,
                             ActivityIndex[] activitiesToRemove,
                             List<ActivityStartedEvent> syntheticActualStarts,
                             List<ActivityFinishedEvent> syntheticActualFinishes,
                             Queue<ActivityStartedEvent> upcomingActualStarts,
                             Queue<ActivityFinishedEvent> upcomingActualFinishes,
                             Dictionary<ActivityIndex, Instant> normalFinishesByAct,
                             Dictionary<ActivityIndex, ElapsedWorkingMinutes> actMinRemainingBeforeStall,
                             TypedIndexArray<ElapsedWorkingMinutes> workingMinInIntervalByCalId,
                             TypedIndexArray<MinuteInPeriod> lastFinishMinInPeriodByCalId,
                             Dictionary<ActivityIndex, ActProgressInfo> actProgressInfos,
                             Dictionary<ActivityIndex, ElapsedWorkingMinutes> actDailyTotalWorkingMin,
                             Dictionary<ActivityIndex, ElapsedWorkingMinutes> actDailyOutOfSequenceProgress,
                             TypedIndexArray<bool> actWasEligibleForFinishImpulse,
                             TypedIndexArray<bool> actIsBeingPushed,
                             TypedIndexArray<ActShiftingStatus> actIsShifting,
                             HashSet<ActivityIndex> pseudoShiftingALAPActs,
                             ImpulseData impulseData,
                             FSharpFunc<ForwardPassOutput, Instant> getTargetFinish,

                             // Interim buffers
                             Instant[] actRemStartsCopy,
                             List<ActivityIndex> normallyExecutingActivities,
                             List<ActivityIndex> outOfSequenceExecutingActivities,
                             List<ActivityIndex> postponingActivities,
                             List<ActivityIndex> stallingActivities,
                             HashSet<ActivityIndex> activeActivities,
                             List<ActivityIndex> startingActivities,
                             List<ActivityIndex> finishingActivities,
                             HashSet<(ActivityIndex, Instant)> startingEarlyActivities,
                             HashSet<(ActivityIndex, Instant)> finishingEarlyActivities,
                             List<ActivityIndex> executingActivitiesWithFinishJump,
                             HashSet<ActivityIndex> activitiesIgnoringStartJump,
                             List<StartJump> startJumps,
                             List<FinishJump> finishJumps,
                             List<ActivityInterval> activityIntervals,
                             List<EarlyActual> earlyActuals,
                             List<OutOfBandActivityProgress> outOfBandProgresses,
                             List<DurationConsumptionInterval> consumptionIntervals,
                             List<OutOfBandDurationConsumptionInstant> outOfBandProgressInstants,
                             List<int[]> drivingPaths,
                             List<DrivingPathsInterval> drivingPathsSequence,
                             List<(int, int, bool)> actOutOfBandProgressRecoveryBuffer,

                             FSharpRef<BackwardPassOutput> backwardPassOutputA,
                             FSharpRef<BackwardPassOutput> backwardPassOutputB,
                             FSharpRef<Instant> maxProjectFinish,
                             FSharpRef<Instant> currTargetFinish,
                             FSharpRef<Instant> nextFutureRemStart,
                             FSharpRef<bool> isCriticalShiftingActivity,
                             FSharpRef<int> currDrivingPaths,
                             FSharpRef<int> currDrivingPathsFirstEvtIdx,
                             FSharpRef<int> numSamples,
                             FSharpRef<Instant> nextReportingMin,
                             int intervalStart)
    {
        // Loop invariants:
        // 1. intervalStart is the dataDate
        // 2. backwardPassOutputA contains the backward pass for the interval starting at intervalStart unless it's stale
        // 3. currTargetFinish is the target finish for the interval starting at intervalStart unless it's stale
        // 4. currDrivingPaths is the driving paths index for the interval starting at intervalStart unless it's stale

        while (true)
        {
            // numSamples is a ref cell, so it counts loop passes across calls; its low three bits
            // gate the cancellation check at the bottom of the loop.
            numSamples.contents++;

            // Snapshot of the early starts before scheduleWithImpulse overwrites
            // forwardPassOutput; the finish-jump scan below needs the pre-impulse starts to find
            // activities that were due at intervalStart.
            Array.Copy(forwardPassOutput.actRemEarlyStarts.rawArrayUnsafe, actRemStartsCopy, actRemStartsCopy.Length);
            // The new results are read from forwardPassOutput and backwardPassOutputB right after
            // this call, while backwardPassOutputA still holds the pass for intervalStart
            // (invariant 2) and supplies the late finishes passed in here.
            scheduleWithImpulse(Impulse.Forward,
                                impulseData,
                                parameters.target,
                                scheduleInputs,
                                engineBuffers,
                                forwardPassOutput,
                                backwardPassOutputB.contents,
                                backwardPassOutputA.contents.actRemLateFinishes);
            // The same update follows every later rescheduling in this loop, so maxProjectFinish
            // is fed each new forward pass.
            UpdateMaxProjectFinish(maxProjectFinish, forwardPassOutput);

            // Compared below with currTargetFinish, the target finish at intervalStart, to tell
            // whether the impulse pushed the finish later.
            Instant targetFinish = getTargetFinish.Invoke(forwardPassOutput);

            // A is the pass before the impulse and B the pass after it; a difference means the
            // driving paths changed, so the current driving-path run must be closed and a new one
            // opened.
            if (!areDrivingPathsEquivalent(backwardPassOutputA.contents, backwardPassOutputB.contents, scheduleInputs))
            {
                var newDrivingPaths = getDrivingPaths(scheduleInputs, backwardPassOutputB.contents);
                // drivingPaths keeps each distinct path set once, so an id is simply its index in
                // that list and a set seen before reuses its old id.
                var drivingPathsId = tryGetCachedDrivingPathsId(drivingPaths, newDrivingPaths, scheduleInputs);
                int newDrivingPathsId;
                if (drivingPathsId.IsNone)
                {
                    // Count taken before Add is the index the new entry gets; with 3 cached sets
                    // the new one gets id 3.
                    newDrivingPathsId = drivingPaths.Count;
                    drivingPaths.Add(newDrivingPaths);
                }
                else
                {
                    newDrivingPathsId = drivingPathsId.Value;
                }

                // Closes the current run at the last event recorded so far. With 12 events and a
                // run starting at event 5, the run covers events 5 to 11 and the next run starts
                // at event 12, the next one to be added.
                drivingPathsSequence.Add(
                    createDrivingPathsInterval(currDrivingPaths.contents,
                                               currDrivingPathsFirstEvtIdx.contents,
                                               events.Count - 1));
                currDrivingPaths.contents = newDrivingPathsId;
                currDrivingPathsFirstEvtIdx.contents = events.Count;
            }

            // Handle finish jumps
            if (targetFinish > currTargetFinish.contents)
            {
                finishJumps.Clear();
                var actStatuses = forwardPassOutput.actStatuses;
                var activityInputs = scheduleInputs.activities;
                for (int idxOrigIdx = 0; idxOrigIdx < actRemStartsCopy.Length; idxOrigIdx++)
                {
                    ActivityIndex actIdx = idxOrigIdx;
                    ActivityInputs act = activityInputs.rawArrayUnsafe[(int)actIdx];
                    // Considers only activities whose pre-impulse early start was exactly
                    // intervalStart, that are marked eligible, and whose exists_activityConstraint
                    // has its top bit set.
                    if (actRemStartsCopy[idxOrigIdx] != intervalStart
                        || !actWasEligibleForFinishImpulse.rawArrayUnsafe[(int)actIdx]
                        || (act.exists_activityConstraint & int.MinValue) == 0)
                    {
                        continue;
                    }
                    // Activities in any other status add no finish jump.
                    switch (actStatuses.rawArrayUnsafe[(int)actIdx])
                    {
                        case ActivityStatus.Unstarted:
                            // The floats come from A, the pass before the impulse, while the
                            // weak-criticality bits come from B, the pass after it.
                            bool isFree = backwardPassOutputA.contents.actStartTotalFloats.rawArrayUnsafe[(int)actIdx] <= 0;
                            bool hasDrivingOutgoingRels = backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[(int)actIdx] <= 0;
                            if (isFree || hasDrivingOutgoingRels)
                            {
                                var wc = backwardPassOutputB.contents.actWeakCriticality.rawArrayUnsafe[(int)actIdx];
                                // A jump is recorded when a free activity has bit 0x01 set or a
                                // driving one has bit 0x02 set. For example, isFree with wc.data
                                // 0x01 records a jump. isFree alone with only 0x02 set is
                                // jump-free and is skipped.
                                bool isJumpFree = !((isFree && (wc.data & 0x01) == 0x01)
                                    || (hasDrivingOutgoingRels && (wc.data & 0x02) == 0x02));
                                if (!isJumpFree)
                                {
                                    finishJumps.Add(new FinishJump(actIdx, true, isJumpFree));
                                }
                            }
                            break;
                        case ActivityStatus.InProgress:
                            // Only in-progress activities with no minutes left before stalling
                            // qualify; the dictionary indexer throws if such an activity has no
                            // entry.
                            if (actMinRemainingBeforeStall[(int)actIdx] == 0)
                            {
                                bool isDriving = backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[(int)actIdx] <= 0;
                                if (isDriving)
                                {
                                    var wc = backwardPassOutputB.contents.actWeakCriticality.rawArrayUnsafe[(int)actIdx];
                                    bool isJumpFree = !((wc.data & 0x02) == 0x02);
                                    if (!isJumpFree)
                                    {
                                        finishJumps.Add(new FinishJump(actIdx, false, isJumpFree));
                                    }
                                }
                            }
                            break;
                    }
                }
                if (finishJumps.Count > 0)
                {
                    // A zero-width event at intervalStart whose duration is the amount the target
                    // finish moved.
                    events.Add(
                        new SimulationEvent(
                            events.Count,
                            intervalStart,
                            intervalStart,
                            targetFinish - currTargetFinish.contents,
                            SimulationEventDetail.NewFinishJumps(finishJumps.ToArray())));
                }
            }
            else if (!areDrivingPathsEquivalent(backwardPassOutputA.contents, backwardPassOutputB.contents, scheduleInputs))
            // Only generate a jump event to notate that #driving paths changed
            {
                // This zero-duration event gets index events.Count, the index where the new
                // driving-path run was just set to start, so the run opens with this marker event.
                events.Add(
                    new SimulationEvent(
                        events.Count,
                        intervalStart,
                        intervalStart,
                        0,
                        SimulationEventDetail.NewFinishJumps(Array.Empty<FinishJump>())));
            }

            // Swap the two bw passes
            (backwardPassOutputA.contents, backwardPassOutputB.contents) = (backwardPassOutputB.contents, backwardPassOutputA.contents);
            // After the swap A holds the pass just computed for intervalStart, so with this
            // assignment invariants 2 and 3 hold again and B is free for the next computation.
            currTargetFinish.contents = targetFinish;

            // Set states

            normallyExecutingActivities.Clear();
            // The state sets are rebuilt from scratch each pass from the post-impulse forward
            // pass.
            outOfSequenceExecutingActivities.Clear();
            postponingActivities.Clear();
            stallingActivities.Clear();
            activeActivities.Clear();
            // MaxValue stands for no future remaining start; it stays so if no activity qualifies
            // below.
            nextFutureRemStart.contents = Instant.MaxValue;

            var activities = scheduleInputs.activities;
            // Classification is by the post-impulse early start relative to intervalStart;
            // activities whose early start is before intervalStart match neither branch and are
            // left out of all sets.
            for (int idx = 0; idx < forwardPassOutput.actRemEarlyStarts.rawArrayUnsafe.Length; idx++)
            {
                ActivityIndex actIdx = idx;
                ActivityInputs act = activities.rawArrayUnsafe[(int)actIdx];
                // Same top-bit filter as the finish-jump scan.
                if ((act.exists_activityConstraint & int.MinValue) == 0)
                {
                    continue;
                }
                var fwStart = forwardPassOutput.actRemEarlyStarts.rawArrayUnsafe[(int)actIdx];
                if (fwStart == intervalStart)
                {
                    // Activity has started as normally, as out-of-sequence, as postponing or it's not started
                    if (actIsBeingPushed.rawArrayUnsafe[(int)actIdx])
                    {
                        // A pushed activity counts only as out-of-sequence, and only while in
                        // progress with work left. It is never put in activeActivities, so it
                        // cannot be released as finishing further down.
                        if (act.actualStartR < Instant.MaxValue
                            && !(act.actualFinishR < Instant.MaxValue)
                            && actMinRemainingBeforeStall[(int)actIdx] > 0)
                        {
                            outOfSequenceExecutingActivities.Add(actIdx);
                        }
                    }
                    else
                    {
                        // An unpushed activity due now postpones if it has no actual start. If it
                        // started but has not finished, it stalls or executes normally. An
                        // actually finished one joins no set.
                        if (act.actualStartR >= Instant.MaxValue)
                        {
                            postponingActivities.Add(actIdx);
                            activeActivities.Add(actIdx);
                        }
                        else if (act.actualFinishR >= Instant.MaxValue)
                        {
                            // Zero minutes left before stalling means it sits at its start without
                            // progressing.
                            if (actMinRemainingBeforeStall[(int)actIdx] == 0)
                            {
                                stallingActivities.Add(actIdx);
                            }
                            else
                            {
                                normallyExecutingActivities.Add(actIdx);
                            }
                            activeActivities.Add(actIdx);
                        }
                    }
                }
                else if (fwStart > intervalStart)
                {
                    // An in-progress activity whose remaining work starts later still progresses
                    // in this interval, either normally or out of sequence.
                    if (act.actualStartR < Instant.MaxValue
                        && !(act.actualFinishR < Instant.MaxValue)
                        && actMinRemainingBeforeStall[(int)actIdx] > 0)
                    {
                        // in non-working time the remaining work of an activity in progress starts at its next working
                        // minute: with no working time before it, it executes as it would at that minute
                        if (!actIsBeingPushed.rawArrayUnsafe[(int)actIdx]
                            && scheduleInputs.calendars.rawArrayUnsafe[act.calendarId].GetWorkingMinutesBetween(intervalStart, fwStart) == 0)
                        {
                            normallyExecutingActivities.Add(actIdx);
                            activeActivities.Add(actIdx);
                        }
                        else
                        {
                            outOfSequenceExecutingActivities.Add(actIdx);
                        }
                    }
                    var shiftStatus = actIsShifting.rawArrayUnsafe[(int)actIdx];
                    // Only activities with neither bit of 0x06 set in their shifting payload, or
                    // those listed as pseudo-shifting ALAP, can bring the next event forward to
                    // their future remaining start.
                    if ((shiftStatus.payload & 0x06) == 0 || pseudoShiftingALAPActs.Contains(actIdx))
                    {
                        nextFutureRemStart.contents = Math.Min(nextFutureRemStart.contents, fwStart);
                    }
                }
            }

            // shiftingEventStart
            Instant shiftingEventStart = impulseData.minUntilNextPotentialIsShiftingChange < int.MaxValue
                    ? intervalStart + impulseData.minUntilNextPotentialIsShiftingChange
                    : int.MaxValue;

            // jumpEventStart
            Instant jumpEvtStart = impulseData.minUntilNextStartJump < int.MaxValue
                    ? intervalStart + impulseData.minUntilNextStartJump
                    : int.MaxValue;
            // Like the shifting and start-jump candidates above, impulseData gives offsets from
            // intervalStart, and MaxValue means no such event. The queue heads below are masked
            // with int.MaxValue to drop the top bit of their word. Only a queue's head is
            // examined, so later entries become candidates only after the earlier ones are
            // dequeued at their instant.
            Instant finishJumpEvtStart = impulseData.minUntilNextFinishJump < int.MaxValue
                    ? intervalStart + impulseData.minUntilNextFinishJump
                    : int.MaxValue;

            // actDelayEventStart
            int nextActStart = upcomingActualStarts.Count > 0
                                ? upcomingActualStarts.Peek().word & int.MaxValue
                                : int.MaxValue;

            // actDelayEventStart
            int nextActFinish = upcomingActualFinishes.Count > 0
                                ? upcomingActualFinishes.Peek().word & int.MaxValue
                                : int.MaxValue;

            // actFinishEventStart
            int minNormalRemaining = normallyExecutingActivities.Aggregate(int.MaxValue, (minSoFar, nextAct) => Math.Min(minSoFar, actMinRemainingBeforeStall[nextAct]));
            // Aggregate seeded with int.MaxValue gives MaxValue for an empty list. With 90 and 30
            // minutes left the minimum is 30, so the finish event falls at intervalStart + 30.
            int minOutOfSequenceRemaining = outOfSequenceExecutingActivities.Aggregate(int.MaxValue, (minSoFar, nextAct) => Math.Min(minSoFar, actMinRemainingBeforeStall[nextAct]));
            int minRemaining = Math.Min(minNormalRemaining, minOutOfSequenceRemaining);
            // Passing MaxValue straight through avoids overflowing intervalStart + minRemaining.
            Instant actFinishEventStart = minRemaining == int.MaxValue
                    ? Instant.MaxValue
                    : intervalStart + minRemaining;

            // criticalityEventStart
            isCriticalShiftingActivity.contents = false;
            // Floats are taken from A, which now holds the pass for intervalStart.
            var startFloats = backwardPassOutputA.contents.actStartTotalFloats;
            var finishFloats = backwardPassOutputA.contents.actFinishTotalFloats;
            // The scan stops at the first critical shifting activity found.
            for (int idx = 0; idx < actIsShifting.rawArrayUnsafe.Length && !isCriticalShiftingActivity.contents; idx++)
            {
                ActivityInputs act = scheduleInputs.activities.rawArrayUnsafe[idx];
                // Critical means a non-positive finish float on an unfinished activity, or a
                // non-positive start float on an unstarted one.
                bool isCritical = (finishFloats.rawArrayUnsafe[idx] <= 0 && !(act.actualFinishR < Instant.MaxValue))
                                  || (startFloats.rawArrayUnsafe[idx] <= 0 && act.actualStartR >= Instant.MaxValue);
                if (isCritical
                    && (actIsShifting.rawArrayUnsafe[idx].payload & 0x06) != 0
                    && !pseudoShiftingALAPActs.Contains(idx))
                {
                    isCriticalShiftingActivity.contents = true;
                }
            }

            Instant criticalityEventStart;
            if (isCriticalShiftingActivity.contents)
            {
                // With a critical shifting activity present there is no criticality event
                // candidate.
                criticalityEventStart = int.MaxValue;
            }
            else
            {
                int minFloatLeft = int.MaxValue;
                foreach (ActivityIndex actIdx in postponingActivities)
                {
                    int totalFloat = Math.Min(backwardPassOutputA.contents.actStartTotalFloats.rawArrayUnsafe[actIdx],
                                              backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[actIdx]);
                    // Floats above nearCriticalMax count down to that threshold, others down to
                    // zero. With nearCriticalMax 480, a float of 500 gives an event in 20 minutes
                    // and a float of 300 gives one in 300 minutes.
                    int floatLeft = totalFloat > parameters.nearCriticalMax ? totalFloat - parameters.nearCriticalMax : totalFloat;
                    minFloatLeft = Math.Min(minFloatLeft, floatLeft);
                }
                foreach (ActivityIndex actIdx in stallingActivities)
                {
                    int totalFloat = backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[actIdx];
                    int floatLeft = totalFloat > parameters.nearCriticalMax ? totalFloat - parameters.nearCriticalMax : totalFloat;
                    minFloatLeft = Math.Min(minFloatLeft, floatLeft);
                }
                // Addition wraps on overflow. With no postponing or stalling activities
                // minFloatLeft stays int.MaxValue, the sum goes negative, and the candidate
                // becomes int.MaxValue.
                int candidate = unchecked(intervalStart + minFloatLeft);
                criticalityEventStart = candidate < 0 ? int.MaxValue : candidate;
            }

            // dayEndEventStart
            Instant dayEndEventStart = outOfSequenceExecutingActivities.Count > 0 || actDailyOutOfSequenceProgress.Count > 0
                    ? ((intervalStart + baseDateDayOffset) / 1440 + 1) * 1440 - baseDateDayOffset
                    : int.MaxValue;

            // eventStart
            Instant impulseEvtStart = General.min10(shiftingEventStart,
                                                    jumpEvtStart,
                                                    finishJumpEvtStart,
                                                    nextActStart,
                                                    nextActFinish,
                                                    actFinishEventStart,
                                                    periodFinish,
                                                    criticalityEventStart,
                                                    nextFutureRemStart.contents,
                                                    dayEndEventStart);
            // The day-end candidate is the next multiple of 1440 strictly after intervalStart,
            // measured from baseDateDayOffset. With intervalStart 2000 and offset 300, 2300 / 1440
            // is 1, so it is 2 * 1440 - 300 = 2580. It exists only while out-of-sequence work runs
            // or is tallied. The event instant is taken from the ten candidates by General.min10;
            // if it is not strictly after intervalStart the loop could never advance, so the
            // simulation is declared hung.
            if (impulseEvtStart <= intervalStart)
            {
                throw new HungSimulation();
            }

            // If normal or out-of-sequence activities finish, try to release them

            Instant potentialFinish = jumpEvtStart;
            {
                // potentialFinish starts at the start-jump candidate and is moved to
                // impulseEvtStart when a normal activity runs out of duration there. Either way,
                // the finish handling below runs only when it equals impulseEvtStart.
                executingActivitiesWithFinishJump.Clear();
                if (normallyExecutingActivities.Count > 0 || outOfSequenceExecutingActivities.Count > 0)
                {
                    // Working minutes per calendar are computed once for the whole interval and
                    // shared by every activity on that calendar.
                    for (int calIdx = 0; calIdx < scheduleInputs.calendars.rawArrayUnsafe.Length; calIdx++)
                    {
                        workingMinInIntervalByCalId.rawArrayUnsafe[calIdx] =
                            scheduleInputs.calendars.rawArrayUnsafe[calIdx].GetWorkingMinutesBetween(intervalStart, impulseEvtStart);
                    }

                    foreach (ActivityIndex nextAct in normallyExecutingActivities)
                    {
                        // A ref local, so the rd decrement below is written back into
                        // scheduleInputs.
                        ref ActivityInputs act = ref scheduleInputs.activities.rawArrayUnsafe[(int)nextAct];
                        var calId = act.calendarId;

                        int durationAvailable = workingMinInIntervalByCalId.rawArrayUnsafe[(int)calId];

                        var prevAIBS = actMinRemainingBeforeStall[(int)nextAct];
                        // Consumption is capped by what remains before stalling. For example, with
                        // 120 minutes left and 480 available, 120 are consumed and the remainder
                        // becomes 0.
                        var newAIBS = durationAvailable >= prevAIBS ? prevAIBS : durationAvailable;
                        actMinRemainingBeforeStall[(int)nextAct] = prevAIBS - newAIBS;

                        // Only normally executing activities reduce rd; out-of-sequence progress
                        // is tallied separately below.
                        var newActRD = act.rd - newAIBS;
                        act.rd = newActRD;
                        if (newActRD == 0)
                        {
                            var cal = scheduleInputs.calendars.rawArrayUnsafe[(int)act.calendarId];
                            // Flagged for a finish jump when rd is used up and the calendar
                            // reports no real-time distance from the event instant to its next
                            // nonworking period.
                            if (cal.GetRealTimeDistanceToNextNonworkingPeriodUnsafe(impulseEvtStart) <= 0)
                            {
                                executingActivitiesWithFinishJump.Add(nextAct);
                                potentialFinish = impulseEvtStart;
                            }
                        }

                        // The daily total grows by all available working minutes, not by the
                        // consumed ones. In the example above it rises by 480, not 120.
                        if (actDailyTotalWorkingMin.TryGetValue(nextAct, out var actDurForDay))
                        {
                            actDailyTotalWorkingMin[nextAct] = actDurForDay + durationAvailable;
                        }
                        else
                        {
                            actDailyTotalWorkingMin.Add(nextAct, durationAvailable);
                        }
                    }

                    foreach (ActivityIndex nextAct in outOfSequenceExecutingActivities)
                    {
                        // A by-value copy is enough here because out-of-sequence activities only
                        // read their inputs.
                        ActivityInputs act = scheduleInputs.activities.rawArrayUnsafe[(int)nextAct];
                        var calId = act.calendarId;

                        int durationAvailable = workingMinInIntervalByCalId.rawArrayUnsafe[(int)calId];

                        var prevAIBS = actMinRemainingBeforeStall[(int)nextAct];
                        var newAIBS = durationAvailable >= prevAIBS ? prevAIBS : durationAvailable;
                        actMinRemainingBeforeStall[(int)nextAct] = prevAIBS - newAIBS;

                        if (actDailyTotalWorkingMin.TryGetValue(nextAct, out var actDurForDay))
                        {
                            actDailyTotalWorkingMin[nextAct] = actDurForDay + durationAvailable;
                        }
                        else
                        {
                            actDailyTotalWorkingMin.Add(nextAct, durationAvailable);
                        }

                        // Out-of-sequence progress grows by the minutes actually consumed.
                        if (actDailyOutOfSequenceProgress.TryGetValue(nextAct, out var actDurOOSForDay))
                        {
                            actDailyOutOfSequenceProgress[nextAct] = actDurOOSForDay + newAIBS;
                        }
                        else
                        {
                            actDailyOutOfSequenceProgress.Add(nextAct, newAIBS);
                        }
                    }
                }

                // Then set the vars related to it and record start/finish jumps
                scheduleInputs.dataDate = impulseEvtStart;

                // dataDate has just moved to the event instant, so every rescheduling below runs
                // from there. Because impulseEvtStart is no later than either queue head, the
                // heads equal to it are exactly the actuals due now.
                startingActivities.Clear();
                finishingActivities.Clear();
                while (upcomingActualStarts.Count > 0 && (upcomingActualStarts.Peek().word & int.MaxValue) == impulseEvtStart)
                {
                    startingActivities.Add(upcomingActualStarts.Dequeue().actId);
                }
                while (upcomingActualFinishes.Count > 0 && (upcomingActualFinishes.Peek().word & int.MaxValue) == impulseEvtStart)
                {
                    finishingActivities.Add(upcomingActualFinishes.Dequeue().actId);
                }

                // When an activity finished at this instant, or the start-jump candidate was hit,
                // a forward pass with a backward impulse runs first, then a separate backward
                // pass; otherwise one full schedule is enough.
                if (impulseEvtStart == potentialFinish)
                {
                    foreach (ActivityIndex actIdx in executingActivitiesWithFinishJump)
                    {
                        // Sets the first two shifting flags and keeps bit 0 of the old payload.
                        actIsShifting.rawArrayUnsafe[(int)actIdx] = new ActShiftingStatus(true, true, (actIsShifting.rawArrayUnsafe[(int)actIdx].payload & 1) != 0);
                    }
                    // The forward pass runs first because the flag loop below depends on its new
                    // early finishes. The flags are set before backwardPass is handed
                    // scheduleInputs.
                    forwardPassWithImpulse(Impulse.Backward,
                                           impulseData,
                                           scheduleInputs,
                                           engineBuffers,
                                           forwardPassOutput,
                                           backwardPassOutputA.contents.actRemLateFinishes);
                    foreach (ActivityIndex actIdx in finishingActivities)
                    {
                        // Only active activities whose new early finish is the event instant get
                        // bit 0x20; the bit is cleared again once they are marked finished further
                        // down.
                        if (activeActivities.Contains(actIdx)
                            && forwardPassOutput.actRemEarlyFinishes.rawArrayUnsafe[(int)actIdx] == impulseEvtStart)
                        {
                            ref var act = ref scheduleInputs.activities.rawArrayUnsafe[(int)actIdx];
                            act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes |= (byte)0x20;
                        }
                    }
                    backwardPass(parameters.target,
                                 scheduleInputs,
                                 engineBuffers,
                                 Impulse.Backward,
                                 impulseData,
                                 forwardPassOutput,
                                 backwardPassOutputB.contents);

                }
                else
                {
                    // Writes the new backward pass into B, leaving A as the pass for
                    // intervalStart.
                    schedule(parameters.target, scheduleInputs, engineBuffers, forwardPassOutput, backwardPassOutputB.contents);
                }
                UpdateMaxProjectFinish(maxProjectFinish, forwardPassOutput);

                targetFinish = getTargetFinish.Invoke(forwardPassOutput);
                // The change in target finish over the interval; it is zero or negative when the
                // interval did not push the finish out.
                var intervalDuration = targetFinish - currTargetFinish.contents;

                activityIntervals.Clear();

                foreach (ActivityIndex actIdx in postponingActivities)
                {
                    // Criticality is the smaller of start and finish float from A, the pass at
                    // intervalStart. Zero is Critical, up to nearCriticalMax is NearCritical, and
                    // above is NonCritical. A negative float is not zero and is at most
                    // nearCriticalMax, so it lands in NearCritical.
                    var criticality = backwardPassOutputA.contents.actStartTotalFloats.rawArrayUnsafe[(int)actIdx] < backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[(int)actIdx]
                                    ? backwardPassOutputA.contents.actStartTotalFloats.rawArrayUnsafe[(int)actIdx]
                                    : (int)backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[(int)actIdx];
                    activityIntervals.Add(
                        new ActivityInterval(actIdx,
                                             IntervalStatus.Postponing,
                                             criticality == 0
                                             ? Criticality.Critical
                                             : criticality <= parameters.nearCriticalMax
                                               ? Criticality.NearCritical
                                               : Criticality.NonCritical));
                }

                foreach (ActivityIndex actIdx in stallingActivities)
                {
                    // Stalling activities use only their finish float.
                    var criticality = backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[(int)actIdx];
                    activityIntervals.Add(
                        new ActivityInterval(actIdx,
                                             IntervalStatus.Stalling,
                                             criticality == 0
                                             ? Criticality.Critical
                                             : criticality <= parameters.nearCriticalMax
                                               ? Criticality.NearCritical
                                               : Criticality.NonCritical));
                }

                foreach (ActivityIndex actIdx in normallyExecutingActivities)
                {
                    var criticality = backwardPassOutputA.contents.actStartTotalFloats.rawArrayUnsafe[(int)actIdx] < backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[(int)actIdx]
                                    ? backwardPassOutputA.contents.actStartTotalFloats.rawArrayUnsafe[(int)actIdx]
                                    : (int)backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[(int)actIdx];
                    activityIntervals.Add(
                        new ActivityInterval(actIdx,
                                             IntervalStatus.ExecutingNormally,
                                             criticality == 0
                                             ? Criticality.Critical
                                             : criticality <= parameters.nearCriticalMax
                                               ? Criticality.NearCritical
                                               : Criticality.NonCritical));
                }

                // Out-of-sequence work is always reported as NonCritical.
                foreach (ActivityIndex actIdx in outOfSequenceExecutingActivities)
                {
                    activityIntervals.Add(
                        new ActivityInterval(actIdx,
                                             IntervalStatus.ExecutingOutOfSequence,
                                             Criticality.NonCritical));
                }

                // The event id is events.Count before the Add, and the event spans intervalStart
                // to impulseEvtStart.
                var el = new SimulationEvent(events.Count, intervalStart, impulseEvtStart, intervalDuration, SimulationEventDetail.NewInterval(activityIntervals.ToArray()));
                events.Add(el);

                if (areDrivingPathsEquivalent(backwardPassOutputA.contents, backwardPassOutputB.contents, scheduleInputs))
                {
                    // Then no new event is added, but intervalStart has been moved forward
                }
                else
                {
                    // The run is closed at el.idx - 1, so this interval event becomes the first
                    // event of the new driving-path run.
                    var newDrivingPaths = getDrivingPaths(scheduleInputs, backwardPassOutputB.contents);
                    var drivingPathsId = tryGetCachedDrivingPathsId(drivingPaths, newDrivingPaths, scheduleInputs);
                    int newDrivingPathsId;
                    if (drivingPathsId.IsNone)
                    {
                        newDrivingPathsId = drivingPaths.Count;
                        drivingPaths.Add(newDrivingPaths);
                    }
                    else
                    {
                        newDrivingPathsId = drivingPathsId.Value;
                    }
                    drivingPathsSequence.Add(
                        createDrivingPathsInterval(currDrivingPaths.contents,
                                                   currDrivingPathsFirstEvtIdx.contents,
                                                   el.idx - 1));
                    currDrivingPaths.contents = newDrivingPathsId;
                    currDrivingPathsFirstEvtIdx.contents = el.idx;
                }
            }

            // Swap the two bw passes
            (backwardPassOutputA.contents, backwardPassOutputB.contents) = (backwardPassOutputB.contents, backwardPassOutputA.contents);
            // After this swap A holds the pass at impulseEvtStart, which the start-jump checks
            // below use as the "before" state.
            currTargetFinish.contents = targetFinish;

            // Handle input changes
            for (int idx = 0; idx < activitiesToRemove.Length; idx++)
            {
                // An activity to remove whose new forward pass starts or finishes it at the event
                // instant receives a synthetic actual. It is also appended to the starting or
                // finishing list, so the later handling and processIntervalFinish treat it like a
                // queued actual.
                int actIdx = (int)activitiesToRemove[idx];
                ActivityInputs act = scheduleInputs.activities.rawArrayUnsafe[actIdx];
                if (act.actualStartR >= Instant.MaxValue && forwardPassOutput.actRemEarlyStarts.rawArrayUnsafe[actIdx] == impulseEvtStart)
                {
                    startingActivities.Add((ActivityIndex)actIdx);
                    syntheticActualStarts.Add(new ActivityStartedEvent((ActivityIndex)actIdx, impulseEvtStart, false));
                }

                if (act.actualFinishR >= Instant.MaxValue && forwardPassOutput.actRemEarlyFinishes.rawArrayUnsafe[actIdx] == impulseEvtStart)
                {
                    finishingActivities.Add((ActivityIndex)actIdx);
                    syntheticActualFinishes.Add(new ActivityFinishedEvent((ActivityIndex)actIdx, impulseEvtStart, false));
                }
            }

            // Runs only when the finish-jump branch was taken above, and turns the activities
            // flagged there into actual finishes.
            if (impulseEvtStart == potentialFinish)
            {
                activitiesIgnoringStartJump.Clear();

                foreach (ActivityIndex actIdx in finishingActivities)
                {
                    if (activeActivities.Contains(actIdx)
                        && forwardPassOutput.actRemEarlyFinishes.rawArrayUnsafe[(int)actIdx] == impulseEvtStart)
                    {
                        // Activities finished here are excluded from the start jumps recorded
                        // below.
                        activitiesIgnoringStartJump.Add(actIdx);

                        ref var act = ref scheduleInputs.activities.rawArrayUnsafe[(int)actIdx];
                        // An actual start is filled in if missing, so a finished activity always
                        // carries both actuals.
                        if (act.actualStartR >= Instant.MaxValue)
                        {
                            act.actualStartR = impulseEvtStart;
                        }

                        act.actualFinishR = impulseEvtStart;
                        act.rd = 0;
                        act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes &= unchecked((byte)~0x20);
                    }
                }

                // A full reschedule so the new actual finishes are reflected in B before start
                // jumps are judged.
                schedule(parameters.target, scheduleInputs, engineBuffers, forwardPassOutput, backwardPassOutputB.contents);
                UpdateMaxProjectFinish(maxProjectFinish, forwardPassOutput);

                targetFinish = getTargetFinish.Invoke(forwardPassOutput);

                // True means the driving paths did not change.
                var notCritShiftingAnyway = areDrivingPathsEquivalent(backwardPassOutputA.contents, backwardPassOutputB.contents, scheduleInputs);
                if (!notCritShiftingAnyway)
                {
                    var newDrivingPaths = getDrivingPaths(scheduleInputs, backwardPassOutputB.contents);
                    var drivingPathsId = tryGetCachedDrivingPathsId(drivingPaths, newDrivingPaths, scheduleInputs);
                    int newDrivingPathsId;
                    if (drivingPathsId.IsNone)
                    {
                        newDrivingPathsId = drivingPaths.Count;
                        drivingPaths.Add(newDrivingPaths);
                    }
                    else
                    {
                        newDrivingPathsId = drivingPathsId.Value;
                    }

                    drivingPathsSequence.Add(
                        createDrivingPathsInterval(currDrivingPaths.contents,
                                                   currDrivingPathsFirstEvtIdx.contents,
                                                   events.Count - 1));
                    currDrivingPaths.contents = newDrivingPathsId;
                    currDrivingPathsFirstEvtIdx.contents = events.Count;
                }

                // Handle start jumps
                if (targetFinish > currTargetFinish.contents)
                {
                    // Start jumps are recorded only when the reschedule pushed the target finish
                    // later.
                    startJumps.Clear();

                    foreach (ActivityIndex actIdx in postponingActivities)
                    {
                        bool isFree = backwardPassOutputA.contents.actStartTotalFloats.rawArrayUnsafe[(int)actIdx] <= 0;
                        bool hasDrivingOutgoingRels = backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[(int)actIdx] <= 0;
                        if (isFree || hasDrivingOutgoingRels)
                        {
                            var wc = backwardPassOutputB.contents.actWeakCriticality.rawArrayUnsafe[(int)actIdx];
                            bool isJumpFree = !((isFree && (wc.data & 0x01) == 0x01)
                                            || (hasDrivingOutgoingRels && (wc.data & 0x02) == 0x02));
                            if (!isJumpFree)
                            {
                                startJumps.Add(new StartJump(actIdx, true, isJumpFree));
                            }
                        }
                    }

                    foreach (ActivityIndex actIdx in stallingActivities)
                    {
                        ActivityInputs act = scheduleInputs.activities.rawArrayUnsafe[(int)actIdx];
                        bool isActualFinished = act.actualFinishR < Instant.MaxValue;
                        // A stalling activity is free if unfinished with non-positive finish
                        // float.
                        bool isFree = !isActualFinished && backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[(int)actIdx] <= 0;

                        // It has driving outgoing relationships if it is actually finished later
                        // than A's late finish; the comparison wraps the actual finish as
                        // InstantWithStability and uses F# generic greater-than.
                        bool hasDrivingOutgoingRels = isActualFinished
                            && LanguagePrimitives.HashCompare.GenericGreaterThanIntrinsic(
                                   InstantWithStability.CreateNoMaxValueStable(act.actualFinishR),
                                   backwardPassOutputA.contents.actRemLateFinishes.rawArrayUnsafe[(int)actIdx]);

                        if (isFree || hasDrivingOutgoingRels)
                        {
                            var wc = backwardPassOutputB.contents.actWeakCriticality.rawArrayUnsafe[(int)actIdx];
                            // Stalling activities check only bit 0x02 of their weak criticality.
                            if ((wc.data & 0x02) == 0x02)
                            {
                                startJumps.Add(new StartJump(actIdx, false, false));
                            }
                        }
                    }

                    foreach (ActivityIndex actIdx in executingActivitiesWithFinishJump)
                    {
                        ActivityInputs act = scheduleInputs.activities.rawArrayUnsafe[(int)actIdx];
                        // Activities just finished above are skipped through
                        // activitiesIgnoringStartJump even though their rd is now 0.
                        if (act.rd == 0
                            && backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[(int)actIdx] <= 0
                            && !activitiesIgnoringStartJump.Contains(actIdx))
                        {
                            var wc = backwardPassOutputB.contents.actWeakCriticality.rawArrayUnsafe[(int)actIdx];
                            bool isJumpFree = !((wc.data & 0x02) == 0x02);
                            if (!isJumpFree)
                            {
                                startJumps.Add(new StartJump(actIdx, false, isJumpFree));
                            }
                        }
                    }

                    if (startJumps.Count > 0)
                    {
                        // A zero-width event at the event instant whose duration is the second
                        // rise in target finish.
                        events.Add(
                            new SimulationEvent(
                                events.Count,
                                impulseEvtStart,
                                impulseEvtStart,
                                targetFinish - currTargetFinish.contents,
                                SimulationEventDetail.NewStartJumps(startJumps.ToArray())));
                    }
                }
                else if (!notCritShiftingAnyway)
                // Only generate a jump event to notate that #driving paths changed
                {
                    // A zero-duration marker event placed where the new driving-path run was set
                    // to start.
                    events.Add(
                        new SimulationEvent(
                            events.Count,
                            impulseEvtStart,
                            impulseEvtStart,
                            0,
                            SimulationEventDetail.NewStartJumps(Array.Empty<StartJump>())));
                }

                // Swap the two bw passes
                (backwardPassOutputA.contents, backwardPassOutputB.contents) = (backwardPassOutputB.contents, backwardPassOutputA.contents);
                // Restores invariants 2 and 3 for impulseEvtStart before processIntervalFinish
                // runs.
                currTargetFinish.contents = targetFinish;
            }

            // The final argument is true when the event instant is the day boundary or the period
            // finish.
            processIntervalFinish(
                parameters, diff, events, periodFinish, scheduleInputs, engineBuffers, forwardPassOutput,
                normalFinishesByAct, actMinRemainingBeforeStall, lastFinishMinInPeriodByCalId,
                actProgressInfos, actDailyTotalWorkingMin, actDailyOutOfSequenceProgress,
                getTargetFinish, startingActivities, finishingActivities, startingEarlyActivities,
                finishingEarlyActivities, earlyActuals, outOfBandProgresses, outOfBandProgressInstants,
                drivingPaths, drivingPathsSequence, actOutOfBandProgressRecoveryBuffer, backwardPassOutputA,
                backwardPassOutputB, maxProjectFinish, currTargetFinish, currDrivingPaths, currDrivingPathsFirstEvtIdx,
                impulseEvtStart, impulseEvtStart == dayEndEventStart || impulseEvtStart == periodFinish);

            if (normallyExecutingActivities.Count > 0)
            {
                // Only normally executing activities are recorded as consuming duration over the
                // interval.
                consumptionIntervals.Add(new DurationConsumptionInterval(intervalStart, impulseEvtStart, normallyExecutingActivities.ToArray()));
            }

            // Notify updated interval

            if (impulseEvtStart >= nextReportingMin.contents)
            {
                // Reports the elapsed fraction of the period. With periodStart 0, periodInvLength
                // 0.0001 and impulseEvtStart 2500, the fraction is 0.25.
                reportFraction.Invoke((double)(impulseEvtStart - periodStart) * periodInvLength);
                while (impulseEvtStart >= nextReportingMin.contents)
                {
                    // Advances past every reporting threshold the event crossed. With
                    // nextReportingMin 2000, unit 1000 and event 2500, it becomes 3000. The unit
                    // must be positive or this loop never ends.
                    nextReportingMin.contents += periodReportingUnit;
                }
            }

            if (impulseEvtStart >= periodFinish)
            {
                // The break comes after recording and reporting, so the interval that reaches
                // periodFinish is still fully processed.
                break;
            }

            if ((numSamples.contents & 7) == 0)
            {
                // Checks for cancellation only on every eighth sample.
                token.ThrowIfCancellationRequested();
            }

            // The event instant becomes the next data date, which keeps invariant 1.
            intervalStart = impulseEvtStart;
        }
    }
}
