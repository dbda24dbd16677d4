/*
 * Runs at the end of each simulation interval and folds what happened in it into the schedule.
 * First it records actual starts and finishes and, when it is time for out-of-band progress, turns
 * each activity's working minutes for the day into a lower remaining duration. If either changed
 * anything, it reschedules and may record a recovery event listing early actuals and out-of-band
 * progress with their criticality. It also notes driving-path changes and then commits the new
 * state. The FSharpRef cells carry the current target finish, driving paths and the two swapped
 * backward-pass outputs from one call to the next, so calls must run in interval order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Drarotro.Scheduling;
using UtilFs.Collections;
using static Drarotro.Scheduling.ScheduleCalculationBuffers;
using static Drarotro.Scheduling.Engine;
using System.Runtime.CompilerServices;

namespace Da
{
    public static partial class Simulation
    {
        internal static void processIntervalFinish(Simulation.SimulationParameters parameters, Customization.CustomizedDiff diff, List<Simulation.SimulationEvent> events, int periodFinish, Drarotro.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs, Drarotro.Scheduling.ScheduleCalculationBuffers engineBuffers, Drarotro.Scheduling.ForwardPassOutput forwardPassOutput, Dictionary<int, int> normalFinishesByAct, Dictionary<int, int> actMinRemainingBeforeStall, UtilFs.Collections.TypedIndexArray<int> lastFinishMinInPeriodByCalId, Dictionary<int, Simulation.ActProgressInfo> actProgressInfos, Dictionary<int, int> actDailyTotalWorkingMin, Dictionary<int, int> actDailyOutOfSequenceProgress, FSharpFunc<Drarotro.Scheduling.ForwardPassOutput, int> getTargetFinish, List<int> startingActivities, List<int> finishingActivities, HashSet<ValueTuple<int, int>> startingEarlyActivities, HashSet<ValueTuple<int, int>> finishingEarlyActivities, List<Simulation.EarlyActual> earlyActuals, List<Simulation.OutOfBandActivityProgress> outOfBandProgresses, List<Simulation.OutOfBandDurationConsumptionInstant> outOfBandProgressInstants, List<int[]> drivingPaths, List<Simulation.DrivingPathsInterval> drivingPathsSequence, List<ValueTuple<int, int, bool>> actOutOfBandProgressRecoveryBuffer, FSharpRef<Drarotro.Scheduling.BackwardPassOutput> backwardPassOutputA, FSharpRef<Drarotro.Scheduling.BackwardPassOutput> backwardPassOutputB, FSharpRef<int> maxProjectFinish, FSharpRef<int> currTargetFinish, FSharpRef<int> currDrivingPaths, FSharpRef<int> currDrivingPathsFirstEvtIdx, int intervalFinish, bool isOutOfBandProgressTime)
        {
            // The early start and finish sets are reused between intervals, so they are emptied
            // here. Below, only applyActualsAtIntervalFinish fills them, as (activity id, actual
            // minute) pairs.
            startingEarlyActivities.Clear();
            finishingEarlyActivities.Clear();
            var hasStartsOrFinishes = (startingActivities.Count > 0) ? true : (finishingActivities.Count > 0);
            if (hasStartsOrFinishes)
            {
                // This must run before the reschedule below, so that the engine sees the new
                // actuals and the early sets are filled when the early actuals are built.
                applyActualsAtIntervalFinish(scheduleInputs, forwardPassOutput, actDailyOutOfSequenceProgress, startingActivities, finishingActivities, startingEarlyActivities, finishingEarlyActivities, intervalFinish, null);
            }

            // Holds (activity id, consumed minutes, fully out of sequence) for each activity whose
            // remaining duration is lowered in this call. It is later turned into
            // OutOfBandActivityProgress records once criticality is known.
            actOutOfBandProgressRecoveryBuffer.Clear();
            bool hasOutOfBandProgress = false;
            // Daily minutes only become duration changes on out-of-band progress intervals. On
            // other intervals both daily maps keep accumulating, because they are cleared only
            // inside this branch.
            if (isOutOfBandProgressTime && actDailyTotalWorkingMin.Count > 0)
            {
                Dictionary<int, int>.Enumerator dailyWorkingMinEnumerator = actDailyTotalWorkingMin.GetEnumerator();
                try
                {
                    while (dailyWorkingMinEnumerator.MoveNext())
                    {
                        KeyValuePair<int, int> keyValuePair = dailyWorkingMinEnumerator.Current;
                        int dailyWorkingMin = keyValuePair.Value;
                        // Activities that did no work in the day are skipped, so their remaining
                        // duration stays as it is.
                        if (dailyWorkingMin > 0)
                        {
                            // Held by ref, so the writes to rd and the flag byte below change the
                            // schedule inputs in place.
                            ref Drarotro.Scheduling.ActivityInputs activityInputs = ref scheduleInputs.activities.rawArrayUnsafe[keyValuePair.Key];
                            // Yields an option. A missing entry counts as zero out-of-sequence
                            // minutes.
                            var outOfSequenceProgressOpt = UtilFs.General.__neced109b72586d28fcac4bd5(actDailyOutOfSequenceProgress, keyValuePair.Key);
                            int outOfSequenceProgress;
                            if (outOfSequenceProgressOpt.IsSome)
                            {
                                outOfSequenceProgress = outOfSequenceProgressOpt.Value;
                            }
                            else
                            {
                                outOfSequenceProgress = 0;
                            }

                            // True when all of the day's working minutes came from out-of-sequence
                            // progress. For example, 60 daily minutes with 60 out of sequence
                            // gives true, and 60 with 45 gives false.
                            var isFullyOutOfSequence = outOfSequenceProgress == dailyWorkingMin;
                            // Gets a ref into the dictionary's own storage, or a null ref when the
                            // activity has no progress info. The cumulativeWorkingMin write below
                            // therefore updates the stored entry directly.
                            ref ActProgressInfo progressInfo = ref CollectionsMarshal.GetValueRefOrNullRef<int, ActProgressInfo>(actProgressInfos, keyValuePair.Key);
                            int newRemainingDuration;
                            // Without progress info, only out-of-sequence minutes lower the
                            // duration, and never below the diff's remaining duration. Example: rd
                            // 100, out of sequence 30, floor 80 gives 70, which is raised to 80.
                            if (Unsafe.IsNullRef<ActProgressInfo>(ref progressInfo))
                            {
                                if (outOfSequenceProgress > 0)
                                {
                                    var reducedDuration = activityInputs.rd - outOfSequenceProgress;
                                    var minRemainingDuration = diff.after.activityRemainingDuration.rawArrayUnsafe[keyValuePair.Key];
                                    if (reducedDuration < minRemainingDuration)
                                    {
                                        newRemainingDuration = minRemainingDuration;
                                    }
                                    else
                                    {
                                        newRemainingDuration = reducedDuration;
                                    }
                                }
                                else
                                {
                                    // With no progress info and no out-of-sequence minutes,
                                    // newRemainingDuration equals rd, so the check below finds no
                                    // change and nothing is recorded.
                                    newRemainingDuration = activityInputs.rd;
                                }
                            }
                            else
                            {
                                // With progress info, consumption comes from the running total of
                                // working minutes times progressRatio. Example: total 200 plus 60
                                // daily is 260, and a ratio of 0.25 gives 65 consumed minutes.
                                var cumulativeWorkingMin = progressInfo.cumulativeWorkingMin + dailyWorkingMin;
                                var consumedDuration = progressInfo.progressRatio * cumulativeWorkingMin;
                                progressInfo.cumulativeWorkingMin = cumulativeWorkingMin;
                                var minRemainingDuration = diff.after.activityRemainingDuration.rawArrayUnsafe[keyValuePair.Key];
                                // Once the interval reaches the activity's last working finish
                                // minute, the duration goes straight to the floor from the diff,
                                // whatever the projection says.
                                if (intervalFinish >= progressInfo.lastWorkingFinishMin)
                                {
                                    newRemainingDuration = minRemainingDuration;
                                }
                                else
                                {
                                    // Continuing the example, startingRemDur 120 minus 65 rounds
                                    // to 55. With a floor of 40, the result stays 55.
                                    var projectedDuration = (int)Math.Round(progressInfo.startingRemDur - consumedDuration);
                                    if (projectedDuration < minRemainingDuration)
                                    {
                                        newRemainingDuration = minRemainingDuration;
                                    }
                                    else
                                    {
                                        newRemainingDuration = projectedDuration;
                                    }
                                }
                            }

                            if (activityInputs.rd != newRemainingDuration)
                            {
                                // The minutes this change takes off rd. If rd was 90 and the new
                                // value is 55, consumedMin is 35. It is narrowed to short in the
                                // records below.
                                var consumedMin = activityInputs.rd - newRemainingDuration;
                                actOutOfBandProgressRecoveryBuffer.Add(new ValueTuple<int, int, bool>(keyValuePair.Key,
                                    consumedMin, isFullyOutOfSequence));
                                activityInputs.rd = newRemainingDuration;
                                // True only when the activity reaches zero remaining duration and
                                // all of the day's minutes were out of sequence.
                                var isCompletedOutOfSequence = (newRemainingDuration == 0) ? isFullyOutOfSequence : false;
                                // Sets the bit with value 32 when isCompletedOutOfSequence is true
                                // and clears it otherwise. 223 is every bit of the byte except
                                // that one, and the other bits are kept either way.
                                activityInputs.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes = (byte)(isCompletedOutOfSequence
                                    ? activityInputs.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes | 32
                                    : activityInputs.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes &
                                      223);
                                // Every duration change is also kept as a timestamped instant in
                                // outOfBandProgressInstants, which this method never clears.
                                outOfBandProgressInstants.Add(new Simulation.OutOfBandDurationConsumptionInstant(
                                    intervalFinish, keyValuePair.Key, (short)consumedMin, isFullyOutOfSequence));
                                hasOutOfBandProgress = true;
                            }
                        }
                    }
                }
                finally
                {
                    dailyWorkingMinEnumerator.Dispose();
                }

                // Both daily maps are emptied only after the enumeration ends, so the dictionary
                // is never changed while it is being enumerated.
                actDailyTotalWorkingMin.Clear();
                actDailyOutOfSequenceProgress.Clear();
            }

            // The reschedule and all the work after it happen only when actuals or duration
            // changes were applied in this call.
            if (hasStartsOrFinishes || hasOutOfBandProgress)
            {
                // The new backward pass goes into B, so A still holds the previous schedule's
                // output. Criticality below reads A, and the driving-path comparison compares A
                // with B.
                Drarotro.Scheduling.Engine.schedule<Types.UnifiedCalendarVersion>(parameters.target, scheduleInputs, engineBuffers, forwardPassOutput,
                    backwardPassOutputB.contents);
                UpdateMaxProjectFinish(maxProjectFinish, forwardPassOutput);
                // The target finish of the new schedule, compared below with currTargetFinish,
                // which still holds the previous value at this point.
                var targetFinish = getTargetFinish.Invoke(forwardPassOutput);
                // These two lists are reusable buffers. They are cleared here and later copied to
                // arrays, so the stored event does not share them.
                earlyActuals.Clear();
                outOfBandProgresses.Clear();
                HashSet<ValueTuple<int, int>>.Enumerator earlyActivityEnumerator = startingEarlyActivities.GetEnumerator();
                try
                {
                    while (earlyActivityEnumerator.MoveNext())
                    {
                        var startingEarly = earlyActivityEnumerator.Current;
                        int actualStart = startingEarly.Item2;
                        int actId = startingEarly.Item1;
                        Drarotro.Scheduling.ActivityInputs startingActivityInputs =
                            scheduleInputs.activities.rawArrayUnsafe[actId];
                        // Starts are skipped for activities whose low three type bits equal 2.
                        if ((startingActivityInputs.predsOffset_activityType & 7) != 2)
                        {
                            // An early start counts as critical only when the target finish moved
                            // earlier. In that case either bit 1 of the previous weak criticality
                            // is set, or bit 2 is set and the start check selected by the
                            // constraint code (low three bits, cases 3 and 4 handled separately)
                            // holds. The constraint minute compared here is the constraint field
                            // with its sign bit cleared and shifted right by three.
                            var isCritical = (targetFinish >= currTargetFinish.contents) ? false : (
                                ((backwardPassOutputA.contents.actWeakCriticality.rawArrayUnsafe[actId].data & 1) ==
                                 1) ? true : ((backwardPassOutputA.contents.actWeakCriticality.rawArrayUnsafe[actId].data &
                                                    2) == 2 && (((startingActivityInputs.exists_activityConstraint & 7) - 3) switch
                                                    {
                                                        0 => forwardPassOutput.actRemEarlyStarts.rawArrayUnsafe[actId] < Math.Max(
                                                                forwardPassOutput.actLogicalEarlyStarts.rawArrayUnsafe[actId],
                                                                ((startingActivityInputs.exists_activityConstraint &
                                                                  2147483647) >> 3)),
                                                        1 => (forwardPassOutput.actRemEarlyStarts.rawArrayUnsafe[actId] <
                                                              forwardPassOutput.actLogicalEarlyStarts.rawArrayUnsafe[actId])
                                                            ? true
                                                            : (forwardPassOutput.actRemEarlyFinishes.rawArrayUnsafe[actId] < ((startingActivityInputs.exists_activityConstraint & 2147483647) >> 3)),
                                                        _ => forwardPassOutput.actRemEarlyStarts.rawArrayUnsafe[actId] < forwardPassOutput.actLogicalEarlyStarts.rawArrayUnsafe[actId],
                                                    })));

                            // The working minutes on the activity's own calendar between the
                            // interval finish and the actual start, measured in that argument
                            // order.
                            var earlyWorkingMin = scheduleInputs.calendars.rawArrayUnsafe[startingActivityInputs.calendarId]
                                .GetWorkingMinutesBetweenUnsafe(intervalFinish, actualStart);
                            earlyActuals.Add(new Simulation.EarlyActual(actId, actualStart, earlyWorkingMin, true, false, isCritical));
                        }
                    }
                }
                finally
                {
                    earlyActivityEnumerator.Dispose();
                }

                earlyActivityEnumerator = finishingEarlyActivities.GetEnumerator();
                try
                {
                    while (earlyActivityEnumerator.MoveNext())
                    {
                        var finishingEarly = earlyActivityEnumerator.Current;
                        int actualFinish = finishingEarly.Item2;
                        int actId = finishingEarly.Item1;
                        Drarotro.Scheduling.ActivityInputs finishingActivityInputs =
                            scheduleInputs.activities.rawArrayUnsafe[actId];
                        // Finishes are skipped for activities whose low three type bits equal 1.
                        if ((finishingActivityInputs.predsOffset_activityType & 7) != 1)
                        {
                            // For early finishes, only bit 2 of the previous weak criticality is
                            // checked, and only when the target finish moved earlier.
                            var isCritical = (targetFinish >= currTargetFinish.contents) ? false : ((backwardPassOutputA.contents
                                .actWeakCriticality.rawArrayUnsafe[actId].data & 2) == 2);
                            var earlyWorkingMin = scheduleInputs.calendars.rawArrayUnsafe[finishingActivityInputs.calendarId]
                                .GetWorkingMinutesBetweenUnsafe(intervalFinish, actualFinish);
                            // True when the activity has no entry in actMinRemainingBeforeStall,
                            // the map that finishing activities are removed from at the end of
                            // this method.
                            var wasNotStarted = !actMinRemainingBeforeStall.ContainsKey(actId);
                            earlyActuals.Add(new Simulation.EarlyActual(actId, actualFinish, earlyWorkingMin, false, wasNotStarted,
                                isCritical));
                        }
                    }
                }
                finally
                {
                    earlyActivityEnumerator.Dispose();
                }

                List<ValueTuple<int, int, bool>>.Enumerator recoveryEnumerator =
                    actOutOfBandProgressRecoveryBuffer.GetEnumerator();
                try
                {
                    while (recoveryEnumerator.MoveNext())
                    {
                        var recovery = recoveryEnumerator.Current;
                        var consumedMin = recovery.Item2;
                        var isFullyOutOfSequence = recovery.Item3;
                        int actId = recovery.Item1;
                        // Out-of-band progress uses the same criticality rule as early finishes.
                        var isCritical = (targetFinish >= currTargetFinish.contents) ? false : ((backwardPassOutputA.contents
                            .actWeakCriticality.rawArrayUnsafe[actId].data & 2) == 2);
                        outOfBandProgresses.Add(new Simulation.OutOfBandActivityProgress(actId, (short)consumedMin,
                            isCritical, isFullyOutOfSequence));
                    }
                }
                finally
                {
                    recoveryEnumerator.Dispose();
                }

                // An event is recorded only when something is left to report. Activities skipped
                // by type and actuals that were not early produce no records.
                if (earlyActuals.Count > 0 || outOfBandProgresses.Count > 0)
                {
                    // The event takes the next index in the list, and its start and finish are
                    // both the interval finish.
                    var eventIndex = events.Count;
                    var eventStart = intervalFinish;
                    var eventFinish = intervalFinish;
                    // A negative value means the target finish moved earlier. For example, 5000
                    // after 5200 gives -200.
                    var targetFinishDelta = targetFinish - currTargetFinish.contents;
                    // An empty list becomes a new empty array rather than a copy.
                    var progressArray = (outOfBandProgresses.Count != 0)
                        ? outOfBandProgresses.ToArray()
                        : (new Simulation.OutOfBandActivityProgress[0]);
                    var earlyActualArray = (earlyActuals.Count != 0) ? earlyActuals.ToArray() : (new Simulation.EarlyActual[0]);
                    var simulationEvent = new Simulation.SimulationEvent(eventIndex, eventStart, eventFinish,
                        targetFinishDelta, Simulation.SimulationEventDetail.NewRecovery(new Simulation.RecoveryDetails(progressArray,
                            earlyActualArray)));
                    events.Add(simulationEvent);
                    // Driving paths are rebuilt and indexed only when the new backward pass
                    // changes them compared with the previous one.
                    if (!areDrivingPathsEquivalent<Types.UnifiedCalendarVersion>(backwardPassOutputA.contents,
                        backwardPassOutputB.contents, scheduleInputs))
                    {
                        int[] newDrivingPaths =
                            getDrivingPaths<Types.UnifiedCalendarVersion>(scheduleInputs, backwardPassOutputB.contents);
                        // Identical path sets share one id. A new set is appended, and its id is
                        // its position in drivingPaths, which is the count before the add.
                        var cachedDrivingPathsId = tryGetCachedDrivingPathsId(drivingPaths, newDrivingPaths,
                            scheduleInputs);
                        int drivingPathsId;
                        if (cachedDrivingPathsId.IsSome)
                        {
                            drivingPathsId = cachedDrivingPathsId.Value;
                        }
                        else
                        {
                            var newDrivingPathsId = drivingPaths.Count;
                            drivingPaths.Add(newDrivingPaths);
                            drivingPathsId = newDrivingPathsId;
                        }

                        // Closes the interval for the paths that were current until now. It ends
                        // at the event before this one, and the new paths begin at this event's
                        // index.
                        var interval = createDrivingPathsInterval(currDrivingPaths.contents,
                            currDrivingPathsFirstEvtIdx.contents, simulationEvent.idx - 1);
                        drivingPathsSequence.Add(interval);
                        currDrivingPaths.contents = drivingPathsId;
                        currDrivingPathsFirstEvtIdx.contents = simulationEvent.idx;
                    }
                }

                // The swap makes A the newest backward pass for the next call, and B the buffer
                // the next schedule run overwrites.
                var backwardPassOutput = backwardPassOutputA.contents;
                backwardPassOutputA.contents = backwardPassOutputB.contents;
                backwardPassOutputB.contents = backwardPassOutput;
                // Updated only after the criticality checks above, which compare against the
                // previous target finish.
                currTargetFinish.contents = targetFinish;
                List<int>.Enumerator activityEnumerator;
                if (startingActivities.Count > 0)
                {
                    activityEnumerator = startingActivities.GetEnumerator();
                    try
                    {
                        while (activityEnumerator.MoveNext())
                        {
                            // Execution state is set up after the reschedule, for each starting
                            // activity, using the interval finish as the start minute.
                            startActivityExecution(parameters, diff, periodFinish, scheduleInputs, normalFinishesByAct,
                                actMinRemainingBeforeStall, lastFinishMinInPeriodByCalId, actProgressInfos,
                                intervalFinish, activityEnumerator.Current);
                        }
                    }
                    finally
                    {
                        activityEnumerator.Dispose();
                    }
                }

                activityEnumerator = finishingActivities.GetEnumerator();
                try
                {
                    while (activityEnumerator.MoveNext())
                    {
                        int key = activityEnumerator.Current;
                        // A finishing activity is expected in actMinRemainingBeforeStall, unless
                        // the diff lists it with actual start revisions. Otherwise the state is
                        // inconsistent and an exception is thrown. Removing the entry is what
                        // makes a later finish of the same activity count as wasNotStarted.
                        if (!actMinRemainingBeforeStall.Remove(key) && !diff.actsWithActualStartRevisions.Contains(key))
                        {
                            throw new Exception("finishing act wasn't in actMinRemainingBeforeStall");
                        }
                    }
                }
                finally
                {
                    activityEnumerator.Dispose();
                }
            }
        }
    }
}
