/*
 * Computes the late start and late finish of an activity's remaining work on a processed calendar.
 * The start is first found by moving back the remaining duration, in working time, from the
 * logical finish. If the data date or the logical start falls later, the work is placed from that
 * point instead. The finish is never earlier than the start or the calendar-shifted logical
 * finish.
 */
using System;
using Microsoft.FSharp.Core;

#nullable disable
namespace Drarotro.Scheduling
{
    public static partial class Engine
    {
        internal static ValueTuple<int, int> computeLateRemDates(int dataDate, ActivityInputs activity, Calendars.ProcessedCalendar calendar, int remDuration, bool hasBackwardImpulse, int inputLogicalStart, int inputLogicalFinish, Unit unitVar)
        {
            int item;
            int calFin = calendar.ToWorkingTime(inputLogicalFinish);
            int tmpValue = calFin - remDuration;
            int earlyE;
            // If the remaining duration is longer than the working time before the finish,
            // int.MinValue marks that no start exists, so the comparison below always places the
            // work from the earliest allowed start.
            if (tmpValue < 0)
            {
                earlyE = int.MinValue;
            }
            else if (hasBackwardImpulse)
            {
                earlyE = calendar.ToRealTimeFinish(tmpValue);
            }
            else if ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x20) != 0)
            {
                earlyE = calendar.ToRealTimeFinish(tmpValue);
            }
            else
            {
                // The start is taken as a real-time start boundary only when there is no backward
                // impulse and bit 0x20 is clear.
                earlyE = calendar.ToRealTimeStart(tmpValue);
            }
            item = earlyE;
            calFin = calendar.ShiftToNextStartOrFinish(inputLogicalFinish);
            int startMin;
            // The earliest allowed start is the later of the logical start and the data date.
            if (inputLogicalStart < dataDate)
            {
                startMin = dataDate;
            }
            else
            {
                startMin = inputLogicalStart;
            }
            tmpValue = startMin;
            // For example, if the back-computed start is 100 and the data date is 120, the work is
            // placed from 120, and the finish is the working time at 120 plus remDuration,
            // converted back to real time.
            if (tmpValue > item)
            {
                int calSplitStart = calendar.ToWorkingTime(tmpValue);
                int startMin_ = hasBackwardImpulse ? calendar.ToRealTimeFinish(calSplitStart) : ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x20) != 0 ? calendar.ShiftToNextStartOrFinish(tmpValue) : calendar.ToRealTimeStart(calSplitStart));
                int tmpValue_ = calendar.ToRealTimeFinish(calSplitStart + remDuration);
                int finMin = Math.Max(startMin_, tmpValue_);
                int id = startMin_;
                int id0 = Math.Max(finMin, calFin);
                return new ValueTuple<int, int>(id, id0);
            }
            // Otherwise the back-computed start stands, and the finish is the shifted logical
            // finish unless the start lies later.
            int x = item;
            int y = Math.Max(x, calFin);
            return new ValueTuple<int, int>(x, y);
        }
    }
}
