using System;
using System.Collections.Generic;
using Drarotro.Scheduling;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using static Drarotro.Scheduling.Engine;

namespace Da
{
    // Functions of the simulation's interval loop (SimulateIntervals, processIntervalFinish) that its chunks call: the engine runs with an impulse, the driving paths of a backward pass, and the handling of
    // actual starts and finishes at the end of an interval.
    public static partial class Simulation
    {
        /// raises the maximum project finish seen so far to the forward pass's project finish
        internal static void UpdateMaxProjectFinish(FSharpRef<int> maxProjectFinish, ForwardPassOutput forwardPassOutput)
        {
            // The comparison is strict, so an equal finish leaves the value as is. The ref keeps
            // the maximum across calls.
            if (forwardPassOutput.projectFinish > maxProjectFinish.contents)
            {
                maxProjectFinish.contents = forwardPassOutput.projectFinish;
            }
        }

        /// the forward pass of the inputs' forward pass mode, under an impulse: the forward impulse records in
        /// `impulseData` when activities next shift or jump; the backward impulse keeps the shifting activities on
        /// their finishes. P6's forward pass knows no impulse.
        internal static void forwardPassWithImpulse<T>(Impulse impulse, ImpulseData impulseData, ScheduleInputs<T> scheduleInputs,
            ScheduleCalculationBuffers engineBuffers, ForwardPassOutput forwardPassOutput, TypedIndexArray<InstantWithStability> prevActLateFinishes)
        {
            // Every mode other than SDA takes the P6 pass, which is given neither the impulse, its
            // data nor the previous late finishes.
            if (scheduleInputs.currentForwardPassMode.Tag != ForwardPassMode.Tags.SDA)
            {
                forwardPassP6(false, scheduleInputs, forwardPassOutput);
            }
            else if (scheduleInputs.useProgressOverride)
            {
                forwardPassSDAProgressOverride(false, scheduleInputs, forwardPassOutput, prevActLateFinishes, impulse, impulseData);
            }
            else
            {
                forwardPassSDARetainedLogic(false, scheduleInputs, engineBuffers, forwardPassOutput, prevActLateFinishes, impulse, impulseData);
            }
        }

        /// `Engine.schedule` under an impulse: the forward pass, then the backward pass towards the target
        internal static void scheduleWithImpulse<T>(Impulse impulse, ImpulseData impulseData, BackwardPassTarget target, ScheduleInputs<T> scheduleInputs,
            ScheduleCalculationBuffers engineBuffers, ForwardPassOutput forwardPassOutput, BackwardPassOutput backwardPassOutput,
            TypedIndexArray<InstantWithStability> prevActLateFinishes)
        {
            // The backward pass reads forwardPassOutput, so the forward pass must run first.
            forwardPassWithImpulse(impulse, impulseData, scheduleInputs, engineBuffers, forwardPassOutput, prevActLateFinishes);
            backwardPass(target, scheduleInputs, engineBuffers, impulse, impulseData, forwardPassOutput, backwardPassOutput);
        }

        /// whether an activity drives the target in a backward pass: it exists and has no float left on its start
        /// (not yet started) or on its finish (not yet finished)
        static bool isOnDrivingPath<T>(ScheduleInputs<T> scheduleInputs, BackwardPassOutput backwardPassOutput, int actId)
        {
            ActivityInputs act = scheduleInputs.activities.rawArrayUnsafe[actId];
            // The top bit of exists_activityConstraint marks an existing activity. int.MaxValue in
            // an actual start or finish means none is recorded yet. Negative float also counts as
            // driving.
            return (act.exists_activityConstraint & int.MinValue) != 0
                && ((backwardPassOutput.actFinishTotalFloats.rawArrayUnsafe[actId] <= 0 && act.actualFinishR == int.MaxValue)
                    || (backwardPassOutput.actStartTotalFloats.rawArrayUnsafe[actId] <= 0 && act.actualStartR == int.MaxValue));
        }

        /// the activities on the driving paths of a backward pass, in topological order
        internal static int[] getDrivingPaths<T>(ScheduleInputs<T> scheduleInputs, BackwardPassOutput backwardPassOutput)
        {
            var drivingActs = new List<int>();
            int[] topoSortedActivityIds = scheduleInputs.topoSortedActivityIds;
            // Topological entries before activeActivityOffset are skipped. Walking in topological
            // order keeps equal sets as equal arrays, which the cache lookup's sequence comparison
            // depends on.
            for (int i = scheduleInputs.activeActivityOffset; i < topoSortedActivityIds.Length; i++)
            {
                int actId = topoSortedActivityIds[i];
                if (isOnDrivingPath(scheduleInputs, backwardPassOutput, actId))
                {
                    drivingActs.Add(actId);
                }
            }
            return drivingActs.ToArray();
        }

        /// whether two backward passes put the same activities on the driving paths
        internal static bool areDrivingPathsEquivalent<T>(BackwardPassOutput backwardPassOutputA, BackwardPassOutput backwardPassOutputB, ScheduleInputs<T> scheduleInputs)
        {
            int[] topoSortedActivityIds = scheduleInputs.topoSortedActivityIds;
            for (int i = scheduleInputs.activeActivityOffset; i < topoSortedActivityIds.Length; i++)
            {
                int actId = topoSortedActivityIds[i];
                // The comparison is per activity, so no arrays are built. It agrees with comparing
                // two getDrivingPaths results because both walk the same order.
                if (isOnDrivingPath(scheduleInputs, backwardPassOutputA, actId) != isOnDrivingPath(scheduleInputs, backwardPassOutputB, actId))
                {
                    return false;
                }
            }
            return true;
        }

        /// the id of driving paths already met that hold the same activities, most recent first
        internal static FSharpValueOption<int> tryGetCachedDrivingPathsId<T>(List<int[]> drivingPaths, int[] newDrivingPaths, ScheduleInputs<T> scheduleInputs)
        {
            // The scan runs from the newest entry, so the latest matching id wins. An empty list
            // yields none.
            for (int id = drivingPaths.Count - 1; id >= 0; id--)
            {
                // The comparison is element by element, so order matters. This holds because
                // getDrivingPaths always returns topological order.
                if (drivingPaths[id].AsSpan().SequenceEqual(newDrivingPaths))
                {
                    return FSharpValueOption<int>.NewValueSome(id);
                }
            }
            return FSharpValueOption<int>.ValueNone;
        }

        /// the events `firstEvtIdx`..`lastEvtIdx` under the driving paths `paths`; an index before the first event is none
        internal static DrivingPathsInterval createDrivingPathsInterval(int paths, int firstEvtIdx, int lastEvtIdx) =>
            new DrivingPathsInterval(paths,
                firstEvtIdx >= 0 ? FSharpValueOption<int>.NewValueSome(firstEvtIdx) : FSharpValueOption<int>.ValueNone,
                lastEvtIdx >= 0 ? FSharpValueOption<int>.NewValueSome(lastEvtIdx) : FSharpValueOption<int>.ValueNone);

        /// An activity starts at `intervalFinish`: it executes until it has consumed the duration it progressed in the
        /// period (its remaining duration down to the after snapshot's; with capped reductions, no more than the working
        /// time left in the period), then stalls. Records that amount, the instant it would finish executing normally,
        /// and the rate at which out-of-sequence execution consumes it by the last working minute of the period.
        internal static void startActivityExecution(SimulationParameters parameters, Customization.CustomizedDiff diff, int periodFinish,
            ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs, Dictionary<int, int> normalFinishesByAct,
            Dictionary<int, int> actMinRemainingBeforeStall, TypedIndexArray<int> lastFinishMinInPeriodByCalId,
            Dictionary<int, ActProgressInfo> actProgressInfos, int intervalFinish, int actId)
        {
            ActivityInputs act = scheduleInputs.activities.rawArrayUnsafe[actId];
            var calendar = scheduleInputs.calendars.rawArrayUnsafe[act.calendarId];
            int minRemainingDuration = diff.after.activityRemainingDuration.rawArrayUnsafe[actId];
            // Progress is never negative. If rd is already at or below the after snapshot's value,
            // nothing is consumed.
            int progress = act.rd > minRemainingDuration ? act.rd - minRemainingDuration : 0;
            int workingMinLeftInPeriod = calendar.GetWorkingMinutesBetween(intervalFinish, periodFinish);
            // For example, with rd 600 and an after value of 120, progress is 480. With 300
            // working minutes left in the period, capped mode cuts it to 300.
            if (parameters.progressMode.IsCappedRDReductions && progress > workingMinLeftInPeriod)
            {
                progress = workingMinLeftInPeriod;
            }
            actMinRemainingBeforeStall[actId] = progress;
            // The finish is counted in working time on the activity's calendar, then mapped back
            // to real time.
            normalFinishesByAct[actId] = calendar.ToRealTimeFinish(calendar.ToWorkingTime(intervalFinish) + progress);

            int lastWorkingFinishMin = lastFinishMinInPeriodByCalId.rawArrayUnsafe[act.calendarId];
            int workingMinToLastFinish = calendar.GetWorkingMinutesBetween(intervalFinish, lastWorkingFinishMin);
            // With no working minutes before the last finish minute, the ratio is 1.0, which
            // avoids a division by zero. For example, 240 minutes of progress over 480 working
            // minutes gives 0.5.
            double progressRatio = workingMinToLastFinish > 0 ? (double)progress / workingMinToLastFinish : 1.0;
            actProgressInfos[actId] = new ActProgressInfo(progressRatio, act.rd, 0, lastWorkingFinishMin);
        }

        /// Sets the actual starts and finishes that happen at `intervalFinish` on the inputs, and records the ones that
        /// came before the forward pass forecast them, with that forecast. An activity that finishes after executing out
        /// of sequence that day stays on its finish minute.
        internal static void applyActualsAtIntervalFinish(ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs, ForwardPassOutput forwardPassOutput,
            Dictionary<int, int> actDailyOutOfSequenceProgress, List<int> startingActivities, List<int> finishingActivities,
            HashSet<ValueTuple<int, int>> startingEarlyActivities, HashSet<ValueTuple<int, int>> finishingEarlyActivities,
            int intervalFinish, Unit unitVar)
        {
            foreach (int actId in startingActivities)
            {
                // This is a ref into the inputs array, so the writes below change the schedule
                // inputs themselves.
                ref ActivityInputs act = ref scheduleInputs.activities.rawArrayUnsafe[actId];
                int forecastStart = forwardPassOutput.actRemEarlyStarts.rawArrayUnsafe[actId];
                // Only a forecast later than intervalFinish counts as early; an equal forecast is
                // not recorded.
                if (forecastStart > intervalFinish)
                {
                    startingEarlyActivities.Add((actId, forecastStart));
                }
                // An actual start that is already set is kept.
                if (act.actualStartR == int.MaxValue)
                {
                    act.actualStartR = intervalFinish;
                }
            }

            foreach (int actId in finishingActivities)
            {
                ref ActivityInputs act = ref scheduleInputs.activities.rawArrayUnsafe[actId];
                int forecastFinish = forwardPassOutput.actRemEarlyFinishes.rawArrayUnsafe[actId];
                if (forecastFinish > intervalFinish)
                {
                    finishingEarlyActivities.Add((actId, forecastFinish));
                }
                // An activity already finished keeps its actuals. It is still recorded above if
                // its forecast was later.
                if (act.actualFinishR == int.MaxValue)
                {
                    // A finish with no recorded start gets its start at the same instant.
                    if (act.actualStartR == int.MaxValue)
                    {
                        act.actualStartR = intervalFinish;
                    }
                    act.actualFinishR = intervalFinish;
                    act.rd = 0;
                    bool wasOutOfSequence = actDailyOutOfSequenceProgress.TryGetValue(actId, out int outOfSequenceProgress) && outOfSequenceProgress > 0;
                    // Bit 0x20 is set when that day's out-of-sequence progress is positive and
                    // cleared otherwise; the other flag bits are kept.
                    act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes = (byte)(wasOutOfSequence
                        ? act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes | 0x20
                        : act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & ~0x20);
                }
            }
        }
    }
}
