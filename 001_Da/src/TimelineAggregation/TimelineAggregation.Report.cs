// ActivityProgressStats, which the report's progress tables name (Report.Core's CreateProgressTableEntry),
// and the function that works it out from an activity's timeline.
using System;
using System.Collections;
using Da.Shared;

public static partial class TimelineAggregation
{
    /// How much of a period window an activity, while in progress, stood idle (stalled) or suspended, and how much it
    /// progressed out of sequence, in working minutes of its calendar.
    [Serializable]
    public sealed class ActivityProgressStats : IEquatable<ActivityProgressStats>, IStructuralEquatable
    {
        public int idleMinutes { get; }
        public int suspendedMinutes { get; }
        public int outOfSequenceMinutes { get; }

        public ActivityProgressStats(int idleMinutes, int suspendedMinutes, int outOfSequenceMinutes)
        {
            this.idleMinutes = idleMinutes;
            this.suspendedMinutes = suspendedMinutes;
            this.outOfSequenceMinutes = outOfSequenceMinutes;
        }

        public bool Equals(ActivityProgressStats obj) =>
            obj is not null && idleMinutes == obj.idleMinutes && suspendedMinutes == obj.suspendedMinutes
            && outOfSequenceMinutes == obj.outOfSequenceMinutes;
        public override bool Equals(object obj) => obj is ActivityProgressStats other && Equals(other);
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
        public override int GetHashCode() => HashCode.Combine(idleMinutes, suspendedMinutes, outOfSequenceMinutes);
        public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    }

    /// The working minutes of [start, finish) that fall in the window.
    static int workingMinutesInWindow(int windowStart, int windowFinish, Drarotro.Scheduling.Calendars.ProcessedCalendar calendar, int start, int finish)
    {
        int from = Math.Max(start, windowStart);
        int to = Math.Min(finish, windowFinish);
        return from < to ? calendar.GetWorkingMinutesBetween(from, to) : 0;
    }

    /// An activity's stats in a window: its stalls (idle), its suspension (suspend to resume, if any) and its
    /// out-of-sequence progress.
    public static ActivityProgressStats activityProgressStats(int windowStart, int windowFinish,
        Drarotro.Scheduling.Calendars.ProcessedCalendar calendar, ReadOnlySpan<ActivityTimelineInterval> intervals,
        Microsoft.FSharp.Core.FSharpValueOption<ValueTuple<int, int>> suspendResume)
    {
        int idle = 0, outOfSequence = 0;
        foreach (ActivityTimelineInterval interval in intervals)
        {
            if (interval.Type == Da.TimelineSubEventType.Stall)
            {
                idle += workingMinutesInWindow(windowStart, windowFinish, calendar, interval.Start, interval.Finish);
            }
            else if (interval.Type == Da.TimelineSubEventType.OutOfSequenceProgress)
            {
                outOfSequence += workingMinutesInWindow(windowStart, windowFinish, calendar, interval.Start, interval.Finish);
            }
        }
        int suspended = suspendResume.IsSome
            ? workingMinutesInWindow(windowStart, windowFinish, calendar, suspendResume.Value.Item1, suspendResume.Value.Item2)
            : 0;
        return new ActivityProgressStats(idle, suspended, outOfSequence);
    }
}
