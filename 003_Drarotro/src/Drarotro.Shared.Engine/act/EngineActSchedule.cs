/*
 * Computes (start, finish) date pairs for one activity as deferred functions of Unit. Each class
 * captures a data date, logical bounds, the activity's inputs, a ProcessedCalendar and
 * remDuration, and its Invoke returns the pair in real time. An activity whose actualFinishR is
 * below int.MaxValue gets dates clamped from its actual dates. Other activities are placed by
 * converting a point to working time, adding or subtracting remDuration, and converting back.
 * ImpulseDataModule exposes a shared empty ImpulseData value.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Drarotro.Scheduling;

public static partial class Engine
{
    internal sealed partial class RemainingDatesClosure : FSharpFunc<Unit, ValueTuple<int, int>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal RemainingDatesClosure(int dataDate, int logicalStart, int logicalFinish, ActivityInputs activity, Calendars.ProcessedCalendar calendar, int remDuration, Dictionary<int, int> trueRemFinishesForActivitiesAffectedByP6Bug)
        {
            this.dataDate = dataDate;
            this.logicalStart = logicalStart;
            this.logicalFinish = logicalFinish;
            this.activity = activity;
            this.calendar = calendar;
            this.remDuration = remDuration;
            this.trueRemFinishesForActivitiesAffectedByP6Bug = trueRemFinishesForActivitiesAffectedByP6Bug;
        }

        /// <summary>
        /// Picks one of four paths, chosen by whether logicalFinish is non-negative and whether
        /// actualFinishR is below int.MaxValue. A non-negative logicalFinish without an actual
        /// finish is handed to AnalysisRemainingDatesClosure, which gets the same captured values.
        /// </summary>
        public override ValueTuple<int, int> Invoke(Unit unitVar)
        {
            if (logicalFinish >= 0)
            {
                if (activity.actualFinishR < int.MaxValue)
                {
                    int num = activity.actualStartR;
                    // Both actual dates are capped at dataDate and then raised to at least the
                    // later of logicalStart and logicalFinish. For example, dataDate 100, actual
                    // 80/120 and logical 50/90 give num2 80, num3 100 and num4 90, so the result
                    // is (90, 100).
                    int num2 = ((dataDate < num) ? dataDate : num);
                    int num3 = ((dataDate < (num = activity.actualFinishR)) ? dataDate : num);
                    int num4 = ((logicalStart < logicalFinish) ? logicalFinish : logicalStart);
                    return new ValueTuple<int, int>((num4 < num2) ? num2 : num4, (num4 < num3) ? num3 : num4);
                }
                return new AnalysisRemainingDatesClosure(dataDate, logicalStart, logicalFinish, activity, calendar, remDuration, trueRemFinishesForActivitiesAffectedByP6Bug).Invoke((Unit)null);
            }
            if (activity.actualFinishR < int.MaxValue)
            {
                int num6;
                if (logicalStart >= (num6 = ((dataDate < activity.actualStartR) ? dataDate : activity.actualStartR)))
                {
                    num6 = logicalStart;
                }

                return new ValueTuple<int, int>(num6, (logicalStart < (num6 = ((dataDate < activity.actualFinishR) ? dataDate : activity.actualFinishR))) ? num6 : logicalStart);
            }
            // The start is the later of logicalStart and dataDate. The finish is remDuration
            // working units after it and is raised to the start if the conversion lands earlier.
            int num7 = calendar.ToWorkingTime((logicalStart < dataDate) ? dataDate : logicalStart);
            int num8 = calendar.ToRealTimeStartUnsafe(num7);
            int num9 = calendar.ToRealTimeFinish(num7 + remDuration);
            return new ValueTuple<int, int>(num8, (num8 < num9) ? num9 : num8);
        }
    }

    [global::System.Serializable]
    internal sealed class LateDatesClosure : FSharpFunc<Unit, ValueTuple<int, int>>
    {
        public int dataDate;

        public int logicalStart;

        public int logicalFinish;

        public ActivityInputs activity;

        public Calendars.ProcessedCalendar calendar;

        public int remDuration;

        public bool hasBackwardImpulse;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal LateDatesClosure(int dataDate, int logicalStart, int logicalFinish, ActivityInputs activity, Calendars.ProcessedCalendar calendar, int remDuration, bool hasBackwardImpulse)
        {
            this.dataDate = dataDate;
            this.logicalStart = logicalStart;
            this.logicalFinish = logicalFinish;
            this.activity = activity;
            this.calendar = calendar;
            this.remDuration = remDuration;
            this.hasBackwardImpulse = hasBackwardImpulse;
        }

        /// <summary>
        /// Schedules backward from logicalFinish. If the start that this implies comes before the
        /// later of logicalStart and dataDate, it schedules forward from that point instead.
        /// </summary>
        public override ValueTuple<int, int> Invoke(Unit unitVar)
        {
            int num = calendar.ToWorkingTime(logicalFinish);
            int num2 = num - remDuration;
            int num3 = ((num2 >= 0) ? ((hasBackwardImpulse ? calendar.ToRealTimeFinish(num2) : (((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x20) != 0) ? calendar.ToRealTimeFinish(num2) : calendar.ToRealTimeStart(num2)))) : int.MinValue);
            // num is reused here. It now holds logicalFinish shifted by the calendar, and it
            // serves as a lower bound for the finish in both returns.
            num = calendar.ShiftToNextStartOrFinish(logicalFinish);
            int num4 = ((logicalStart < dataDate) ? dataDate : logicalStart);
            if (num4 > num3)
            {
                int num5 = calendar.ToWorkingTime(num4);
                int num6 = (hasBackwardImpulse ? calendar.ToRealTimeFinish(num5) : (((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x20) != 0) ? calendar.ShiftToNextStartOrFinish(num4) : calendar.ToRealTimeStart(num5)));
                int num7 = calendar.ToRealTimeFinish(num5 + remDuration);
                int num8 = ((num6 < num7) ? num7 : num6);
                int item = num6;
                // The finish is the largest of the start, the forward finish and the shifted
                // logicalFinish, so moving forward never pulls it before that bound.
                int item2 = ((num8 < num) ? num : num8);
                return new ValueTuple<int, int>(item, item2);
            }
            int num9 = ((num3 < num) ? num : num3);
            return new ValueTuple<int, int>(num3, num9);
        }
    }

    [global::System.Serializable]
    internal sealed class EarlyDatesClosure<T> : FSharpFunc<Unit, ValueTuple<int, int>>
    {
        public ScheduleInputs<T> schedule;

        public int dataDate;

        public int logicalStart;

        public ActivityInputs activity;

        public Calendars.ProcessedCalendar calendar;

        public int remDuration;

        public bool hasBackwardImpulse;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EarlyDatesClosure(ScheduleInputs<T> schedule, int dataDate, int logicalStart, ActivityInputs activity, Calendars.ProcessedCalendar calendar, int remDuration, bool hasBackwardImpulse)
        {
            this.schedule = schedule;
            this.dataDate = dataDate;
            this.logicalStart = logicalStart;
            this.activity = activity;
            this.calendar = calendar;
            this.remDuration = remDuration;
            this.hasBackwardImpulse = hasBackwardImpulse;
        }

        public override ValueTuple<int, int> Invoke(Unit unitVar)
        {
            int num;
            int num2;
            int num3;
            // For a finished activity, bit 0x08 replaces actualStartR with
            // schedule.periodStartDataDate and bit 0x10 replaces actualFinishR with it. Each
            // result is then raised to at least logicalStart.
            if (activity.actualFinishR < int.MaxValue)
            {
                int num4 = ((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x08) != 0) ? schedule.periodStartDataDate : activity.actualStartR;
                int num5 = schedule.periodStartDataDate;
                int num6 = (((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x10) == 0) ? activity.actualFinishR : num5);
                int item = ((logicalStart < num4) ? num4 : logicalStart);
                int num7 = ((logicalStart < num6) ? num6 : logicalStart);
                return new ValueTuple<int, int>(item, num7);
            }
            // The forward placement starts at the later of logicalStart and dataDate. The finish
            // is remDuration working units later and is never returned earlier than the start.
            int num8 = ((logicalStart < dataDate) ? dataDate : logicalStart);
            num = calendar.ToWorkingTime(num8);
            // The start conversion follows the same hasBackwardImpulse / bit 0x20 choice as the
            // other classes, but uses the Unsafe variants of the calendar calls.
            num2 = (hasBackwardImpulse ? calendar.ToRealTimeFinishUnsafe(num) : (((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x20) != 0) ? calendar.ShiftToNextStartOrFinish(num8) : calendar.ToRealTimeStartUnsafe(num)));
            num3 = calendar.ToRealTimeFinish(num + remDuration);
            int num9 = ((num3 < num2) ? num2 : num3);
            return new ValueTuple<int, int>(num2, num9);
        }
    }

    [global::System.Serializable]
    internal sealed class DatesToFinishClosure : FSharpFunc<Unit, ValueTuple<int, int>>
    {
        public int dataDate;

        public ActivityInputs activity;

        public Calendars.ProcessedCalendar calendar;

        public int remDuration;

        public bool hasBackwardImpulse;

        public int date;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DatesToFinishClosure(int dataDate, ActivityInputs activity, Calendars.ProcessedCalendar calendar, int remDuration, bool hasBackwardImpulse, int date)
        {
            this.dataDate = dataDate;
            this.activity = activity;
            this.calendar = calendar;
            this.remDuration = remDuration;
            this.hasBackwardImpulse = hasBackwardImpulse;
            this.date = date;
        }

        /// <summary>
        /// Works backward from date. The start falls back to a forward placement from dataDate when
        /// it would come before dataDate.
        /// </summary>
        public override ValueTuple<int, int> Invoke(Unit unitVar)
        {
            int num = calendar.ToWorkingTime(date);
            int num2 = num - remDuration;
            // When remDuration reaches before working time zero, the fallback dataDate - 1
            // guarantees that the check below takes the forward branch.
            int num3 = ((num2 >= 0) ? ((hasBackwardImpulse ? calendar.ToRealTimeFinish(num2) : (((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x20) != 0) ? calendar.ToRealTimeFinish(num2) : calendar.ToRealTimeStart(num2)))) : (dataDate - 1));
            // For example, if date is at working 300 and remDuration is 100, the start is placed
            // at working 200. When dataDate lies after that start's real time, the activity is
            // rescheduled from dataDate.
            if (dataDate > num3)
            {
                int num4 = calendar.ToWorkingTime(dataDate);
                int num5 = (hasBackwardImpulse ? calendar.ToRealTimeFinish(num4) : (((activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & 0x20) != 0) ? calendar.ShiftToNextStartOrFinish(dataDate) : calendar.ToRealTimeStart(num4)));
                int num6 = num5;
                int num7 = calendar.ToRealTimeFinish(num4 + remDuration);
                int item = ((num5 < num7) ? num7 : num5);
                return new ValueTuple<int, int>(num6, item);
            }
            // num is reassigned to the real-time finish of date, and the returned finish is the
            // later of that and the backward start.
            int num8 = ((num3 < (num = calendar.ToRealTimeFinish(num))) ? num : num3);
            return new ValueTuple<int, int>(num3, num8);
        }
    }

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class ImpulseDataModule
    {
        /// <summary>
        /// Reads EngineDefaults.emptyImpulseData on every access. It returns whatever instance that
        /// field holds rather than building a new one.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static ImpulseData empty => global::Drarotro.Scheduling.Internal.EngineDefaults.emptyImpulseData;
    }
}
