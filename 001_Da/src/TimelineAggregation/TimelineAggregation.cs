using System;
using System.Collections;
using System.Collections.Generic;
using UtilFs.Collections;
using Da;
using Da.Shared;

// The TimelineAggregation module: what the partitioned dataset keeps of each
// activity's simulated history, for the timeline and the report.
public static partial class TimelineAggregation
{
    /// For each activity, the intervals and instants of its simulated sub-events, in time order.
    public sealed class TimelineIntervalsAndInstants : IStructuralEquatable
    {
        public TimelineIntervalsAndInstants(TypedIndexArray<Da.Shared.ActivityTimelineInterval[]> activityIntervals,
            TypedIndexArray<Da.Shared.ActivityTimelineInstant[]> activityInstants)
        {
            ActivityIntervals = activityIntervals;
            ActivityInstants = activityInstants;
        }

        public TypedIndexArray<Da.Shared.ActivityTimelineInterval[]> ActivityIntervals { get; }
        public TypedIndexArray<Da.Shared.ActivityTimelineInstant[]> ActivityInstants { get; }

        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
        public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    }

    /// Each activity's intervals of postponement, stall and out-of-sequence progress (from the simulations' interval
    /// events; consecutive intervals of one kind are joined) and its instants of early start and finish (from the
    /// recovery events' early actuals), in time order.
    internal static TimelineIntervalsAndInstants collectTimelineIntervalsAndInstants(int numActivities, Simulation.DiffSimulation[] simulations)
    {
        var intervals = new List<ActivityTimelineInterval>[numActivities];
        var instants = new List<ActivityTimelineInstant>[numActivities];
        for (int actId = 0; actId < numActivities; actId++)
        {
            intervals[actId] = new List<ActivityTimelineInterval>();
            instants[actId] = new List<ActivityTimelineInstant>();
        }
        foreach (Simulation.DiffSimulation simulation in simulations)
        {
            foreach (Simulation.SimulationEvent evt in simulation.events.rawArrayUnsafe)
            {
                switch (evt.detail)
                {
                    case Simulation.SimulationEventDetail.Interval interval:
                        foreach (Simulation.ActivityInterval actInterval in interval.item)
                        {
                            TimelineSubEventType type;
                            switch (actInterval.Status)
                            {
                                case Simulation.IntervalStatus.Postponing: type = TimelineSubEventType.Postponement; break;
                                case Simulation.IntervalStatus.Stalling: type = TimelineSubEventType.Stall; break;
                                case Simulation.IntervalStatus.ExecutingOutOfSequence: type = TimelineSubEventType.OutOfSequenceProgress; break;
                                default: continue;
                            }
                            List<ActivityTimelineInterval> actIntervals = intervals[actInterval.ActivityId];
                            int last = actIntervals.Count - 1;
                            if (last >= 0 && actIntervals[last].Type == type && actIntervals[last].Finish == evt.start)
                            {
                                actIntervals[last] = new ActivityTimelineInterval(actIntervals[last].Start, evt.finish, type);
                            }
                            else
                            {
                                actIntervals.Add(new ActivityTimelineInterval(evt.start, evt.finish, type));
                            }
                        }
                        break;
                    case Simulation.SimulationEventDetail.Recovery recovery:
                        foreach (Simulation.EarlyActual earlyActual in recovery.item.earlyActuals ?? Array.Empty<Simulation.EarlyActual>())
                        {
                            instants[earlyActual.ActivityId].Add(new ActivityTimelineInstant(evt.start,
                                earlyActual.IsStart ? TimelineSubEventType.EarlyStart : TimelineSubEventType.EarlyFinish));
                        }
                        break;
                }
            }
        }
        return new TimelineIntervalsAndInstants(
            new TypedIndexArray<ActivityTimelineInterval[]>(Array.ConvertAll(intervals, list => list.ToArray())),
            new TypedIndexArray<ActivityTimelineInstant[]>(Array.ConvertAll(instants, list => list.ToArray())));
    }

    /// Each calendar version's working intervals from `start` to `finish` (minutes from the base date), computed once per
    /// processed calendar.
    internal static TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>> collectCalendarWorkingIntervals(
        Types.UnifiedCalendars<Drarotro.Scheduling.Calendars.ProcessedCalendar> calendars, int start, int finish)
    {
        var byProcessedCalendar = new Dictionary<int, ReadOnlyMemory<CalendarWorkingInterval>>();
        Types.UnifiedCalendarVersion[] versions = calendars.versions.rawArrayUnsafe;
        var result = new ReadOnlyMemory<CalendarWorkingInterval>[versions.Length];
        for (int versionId = 0; versionId < versions.Length; versionId++)
        {
            int processedId = versions[versionId].processedId;
            if (!byProcessedCalendar.TryGetValue(processedId, out ReadOnlyMemory<CalendarWorkingInterval> workingIntervals))
            {
                workingIntervals = getWorkingIntervals(calendars.processedCalendars.rawArrayUnsafe[processedId], start, finish);
                byProcessedCalendar.Add(processedId, workingIntervals);
            }
            result[versionId] = workingIntervals;
        }
        return new TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>>(result);
    }

    /// The stretches of working time of a calendar between two minutes, clipped to them.
    internal static CalendarWorkingInterval[] getWorkingIntervals(Drarotro.Scheduling.Calendars.ProcessedCalendar calendar, int start, int finish)
    {
        var intervals = new List<CalendarWorkingInterval>();
        int current = calendar.ToRealTimeStart(calendar.ToWorkingTime(start));
        while (current < finish)
        {
            int distance = calendar.GetRealTimeDistanceToNextNonworkingPeriod(current);
            // no more nonworking time in this calendar: the working interval runs to `finish`
            int next = distance == int.MaxValue ? finish : Math.Min(finish, current + distance);
            intervals.Add(new CalendarWorkingInterval(current, next));
            current = calendar.ToRealTimeStart(calendar.ToWorkingTime(next));
        }
        return intervals.ToArray();
    }

    /// The working intervals that overlap a window.
    public static ReadOnlyMemory<CalendarWorkingInterval> windowCalendarWorkingIntervals(int windowStart, int windowFinish,
        ReadOnlyMemory<CalendarWorkingInterval> intervals)
    {
        ReadOnlySpan<CalendarWorkingInterval> span = intervals.Span;
        int first = 0;
        while (first < span.Length && span[first].Finish <= windowStart) first++;
        int last = first;
        while (last < span.Length && span[last].Start < windowFinish) last++;
        return intervals.Slice(first, last - first);
    }

    /// The activity's intervals that overlap a window.
    public static ReadOnlyMemory<ActivityTimelineInterval> windowActivityTimelineIntervals(int windowStart, int windowFinish,
        ActivityTimelineInterval[] intervals)
    {
        int first = 0;
        while (first < intervals.Length && intervals[first].Finish <= windowStart) first++;
        int last = first;
        while (last < intervals.Length && intervals[last].Start < windowFinish) last++;
        return new ReadOnlyMemory<ActivityTimelineInterval>(intervals, first, last - first);
    }

    /// The activity's instants in a window that includes its start and excludes its finish; the first period's window
    /// also takes the instants before it and the last period's the instants after it, so each instant falls in one period.
    public static ReadOnlyMemory<ActivityTimelineInstant> windowActivityTimelineInstants(int windowStart, bool isFirstDiff,
        int windowFinish, bool isLastDiff, ActivityTimelineInstant[] instants)
    {
        int first = 0;
        if (!isFirstDiff)
        {
            while (first < instants.Length && instants[first].Instant < windowStart) first++;
        }
        int last = first;
        while (last < instants.Length && (isLastDiff || instants[last].Instant < windowFinish)) last++;
        return new ReadOnlyMemory<ActivityTimelineInstant>(instants, first, last - first);
    }
}
