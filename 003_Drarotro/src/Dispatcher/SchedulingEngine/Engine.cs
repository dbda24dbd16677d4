using System;
using static Drarotro.Scheduling.Calendars;
using UtilFs.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Drarotro.Scheduling
{
    public static partial class Engine
    {
        /// <summary>
        /// Computes the late dates for an activity from its logical late start and finish.
        /// </summary>
        internal static ValueTuple<InstantWithStability, InstantWithStability> refineActivityLateDates(ActivityInputs activity, ProcessedCalendar calendar, InstantWithStability logicalStart, InstantWithStability logicalFinish, Unit unitVar)
        {
            if ((activity.predsOffset_activityType & 7) == 2)
            {
                /* Pure loes - late dates are tied to late early dates (if they exist) */
                // Get minimum (earlier) logical date
                var minLE = (logicalStart < logicalFinish) ? logicalStart : logicalFinish;
                // Get minimum (earlier) logical date and remove any real-time offsets that might be present, as a canonical date
                int instantLE = minLE.Instant;
                int workingLE = calendar.ToWorkingTime(instantLE);
                if (minLE.IsStable)
                {
                    var realTimeMinWorkingDate = calendar.ToRealTimeStartUnsafe(workingLE) == instantLE
                    ? InstantWithStability.CreateNoMaxValue(instantLE, true)
                    : InstantWithStability.CreateNoMaxValue(calendar.ToRealTimeFinishUnsafe(workingLE), true);
                    return new ValueTuple<InstantWithStability, InstantWithStability>(realTimeMinWorkingDate, realTimeMinWorkingDate);
                }
                else
                {
                    var projectFinishCanonical = InstantWithStability.CreateNoMaxValue(calendar.ToRealTimeFinishUnsafe(workingLE), true);
                    var realTimeMinWorkingDate = (minLE < projectFinishCanonical) ? minLE : projectFinishCanonical;
                    return new ValueTuple<InstantWithStability, InstantWithStability>(realTimeMinWorkingDate, realTimeMinWorkingDate);
                }
            }
            else if (activity.rd == 0 || (activity.predsOffset_activityType & 7) == 1)
            {
                /* Finish Milestones or ASAP activities (rd == 0) have both late start and late finish indistinctly */
                // Get minimum (earlier) logical date
                var minLE = (logicalStart < logicalFinish) ? logicalStart : logicalFinish;
                // Get minimum (earlier) logical date and remove any real-time offsets that might be present, as a canonical date
                int instantLE = minLE.Instant;
                int workingLE = calendar.ToWorkingTime(instantLE);
                if (minLE.IsStable)
                {
                    var realTimeMinWorkingDate = calendar.ToRealTimeStartUnsafe(workingLE) == instantLE
                    ? InstantWithStability.CreateNoMaxValue(instantLE, true)
                    : InstantWithStability.CreateNoMaxValue(calendar.ToRealTimeFinishUnsafe(workingLE), (activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 32) != 0); // Canonical
                    return new ValueTuple<InstantWithStability, InstantWithStability>(realTimeMinWorkingDate, realTimeMinWorkingDate);
                }
                else
                {
                    var projectFinishCanonical = InstantWithStability.CreateNoMaxValue(calendar.ToRealTimeFinishUnsafe(workingLE), (activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 32) != 0);
                    var realTimeMinWorkingDate = (minLE < projectFinishCanonical) ? minLE : projectFinishCanonical;
                    return new ValueTuple<InstantWithStability, InstantWithStability>(realTimeMinWorkingDate, realTimeMinWorkingDate);
                }
            }
            else
                return computeDatesFromLogicalDates(activity, calendar, logicalStart, logicalFinish, null);
        }

        internal static ValueTuple<InstantWithStability, InstantWithStability> computeActivityLateDates(ActivityInputs activity, ProcessedCalendar calendar, ValueTuple<InstantWithStability, InstantWithStability> logicalLateDates)
        {
            var logicalF = logicalLateDates.Item1;
            var logicalS = logicalLateDates.Item2;

            if (logicalF.IsMaxValue && logicalS.IsMaxValue)
                return new ValueTuple<InstantWithStability, InstantWithStability>(InstantWithStability.MaxValue, InstantWithStability.MaxValue);
            else if (activity.actualFinishR < Int32.MaxValue) // Estamos a assumir que "actualFinishR = remLateFinish = remLateStart"
            {
                /*min*/ var m = ((logicalF < logicalS) ? logicalF : logicalS);
                return new ValueTuple<InstantWithStability, InstantWithStability>(m, m);
            }
            else
                return refineActivityLateDates(activity, calendar, logicalF, logicalS, null);
        }


        #region pseudoShiftLateActivity
        /// <summary>
        /// Shifts an activity's remaining late start and finish by the given working minutes and extends the project's post-ALAP finish accordingly
        /// </summary>
        internal static void pseudoShiftLateActivity(bool isForwardImpulse, HashSet<int> pseudoShiftingActsOutput, ForwardPassOutput forwardOutput, ActivityInputs activity, TypedIndexArray<int> actRemStarts, TypedIndexArray<int> actRemFinishes, ProcessedCalendar calendar, int minToShift, Unit unitVar)
        {
            ValueTuple<int, int> nLate;
            switch (activity.predsOffset_activityType & 7)
            {
                case 1:
                    {
                        int shifted = calendar.ToRealTimeStart(calendar.ToWorkingTime(actRemStarts.rawArrayUnsafe[activity.id]) + minToShift);
                        nLate = (shifted, shifted);
                        break;
                    }
                case 2:
                    {
                        int shifted = calendar.ToRealTimeFinish(calendar.ToWorkingTime(actRemFinishes.rawArrayUnsafe[activity.id]) + minToShift);
                        nLate = (shifted, shifted);
                        break;
                    }
                default:
                    {
                        int ls = calendar.ToRealTimeStart(calendar.ToWorkingTime(actRemStarts.rawArrayUnsafe[activity.id]) + minToShift);
                        int lf = calendar.ToRealTimeFinish(calendar.ToWorkingTime(actRemFinishes.rawArrayUnsafe[activity.id]) + minToShift);
                        nLate = (ls, (ls < lf) ? lf : ls);
                        break;
                    }
            }

            var (eLuate, lLuate) = nLate;

            // Update project's post-ALAP finish
            var eLufinish = (forwardOutput.postALAPProjectFinish < lLuate) ? lLuate : forwardOutput.postALAPProjectFinish;

            actRemStarts.rawArrayUnsafe[activity.id] = eLuate;
            actRemFinishes.rawArrayUnsafe[activity.id] = lLuate;

            forwardOutput.postALAPProjectFinish = eLufinish;

            if (isForwardImpulse) { _ = pseudoShiftingActsOutput.Add(activity.id); } // Only required for Forward Impulses
        }
        #endregion

        internal static ValueTuple<InstantWithStability, InstantWithStability> computeRemainingEarlyDates(ForwardPassOutput forwardOutput, ActivityInputs activity, ProcessedCalendar calendar, int remStart, Unit unitVar)
        {
            /* For Pure LOEs - early date remains equal to syntehtic logical dates */
            if ((activity.predsOffset_activityType & 7) == 2)
            {
                var remFinishLOE = InstantWithStability.CreateNoMaxValue(forwardOutput.actRemEarlyFinishes.rawArrayUnsafe[activity.id], true);
                return new ValueTuple<InstantWithStability, InstantWithStability>(remFinishLOE, remFinishLOE);
            }
            else if (activity.rd == 0 || (activity.predsOffset_activityType & 7) == 1)
            {
                bool stableOnStart = ((calendar.ToRealTimeStartUnsafe(calendar.ToWorkingTime(remStart)) == remStart)
                        || ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 32) != 0));
                var remFinish = InstantWithStability.CreateNoMaxValue(remStart, stableOnStart);
                return new ValueTuple<InstantWithStability, InstantWithStability>(remFinish, remFinish);
            }
            else
            {  /* In general, early finish remains equal to late start. At degenerated "negative float" scenarios, when imposed constraints are significantly later than back calculated dates,
                      forward and backward pass may cross over and the early date can actualy go beyond it's activity associated late start date */
                bool stableOnStart = ((calendar.ToRealTimeStartUnsafe(calendar.ToWorkingTime(remStart)) == remStart)
                       || ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 32) != 0));

                var remStartI = InstantWithStability.CreateNoMaxValue(remStart, stableOnStart);
                var remFinishI = InstantWithStability.CreateNoMaxValue(forwardOutput.actRemEarlyFinishes.rawArrayUnsafe[activity.id], stableOnStart);
                return new ValueTuple<InstantWithStability, InstantWithStability>(remStartI, remFinishI);
            }
        }
    }
}
