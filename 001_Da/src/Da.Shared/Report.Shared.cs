// The Da.Shared types of the report, as their callers use them
// (Report.Core: ReportDataVM, compileReport's closures; the report export; h.u.Report.cs).
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Da.Shared
{
    /// The dates a timescale shows, from start to finish.
    [Serializable]
    public sealed class TimescaleRange : IEquatable<TimescaleRange>, IStructuralEquatable
    {
        public DateTime start { get; }
        public DateTime finish { get; }

        public TimescaleRange(DateTime start, DateTime finish)
        {
            this.start = start;
            this.finish = finish;
        }

        public bool Equals(TimescaleRange obj) => obj is not null && start == obj.start && finish == obj.finish;
        public override bool Equals(object obj) => obj is TimescaleRange other && Equals(other);
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
        public override int GetHashCode() => HashCode.Combine(start, finish);
        public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    }

    /// The visible part of a period's activity timelines, as fractions (0 to 1) of the period.
    [Serializable]
    public sealed class ActivityTimelineTransform : IEquatable<ActivityTimelineTransform>, IStructuralEquatable
    {
        public double visibleStartFraction { get; }
        public double visibleFinishFraction { get; }

        public ActivityTimelineTransform(double visibleStartFraction, double visibleFinishFraction)
        {
            this.visibleStartFraction = visibleStartFraction;
            this.visibleFinishFraction = visibleFinishFraction;
        }

        /// The whole period.
        public static readonly ActivityTimelineTransform identity = new ActivityTimelineTransform(0.0, 1.0);

        public bool Equals(ActivityTimelineTransform obj) =>
            obj is not null && visibleStartFraction == obj.visibleStartFraction && visibleFinishFraction == obj.visibleFinishFraction;
        public override bool Equals(object obj) => obj is ActivityTimelineTransform other && Equals(other);
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
        public override int GetHashCode() => HashCode.Combine(visibleStartFraction, visibleFinishFraction);
        public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    }

    /// What the tool tip over an activity's timeline shows: the activity and the date under the pointer.
    [Serializable]
    public sealed class ActivityTimelineToolTipData
    {
        public int activity { get; }
        public DateTime date { get; }

        public ActivityTimelineToolTipData(int activity, DateTime date)
        {
            this.activity = activity;
            this.date = date;
        }
    }

    /// One activity's timeline in a period window: the calendar's working time, its intervals and instants, and its
    /// actual start and finish (minutes from the base date).
    [Serializable]
    public sealed class ActivityTimelineData : IEquatable<ActivityTimelineData>, IStructuralEquatable
    {
        public int activity { get; }
        public DateTime baseDate { get; }
        public int windowStart { get; }
        public int windowFinish { get; }
        public ReadOnlyMemory<CalendarWorkingInterval> calendarIntervals { get; }
        public ReadOnlyMemory<ActivityTimelineInterval> activityIntervals { get; }
        public ReadOnlyMemory<ActivityTimelineInstant> activityInstants { get; }
        public int actualStart { get; }
        public int actualFinish { get; }

        public ActivityTimelineData(int activity, DateTime baseDate, int windowStart, int windowFinish,
            ReadOnlyMemory<CalendarWorkingInterval> calendarIntervals, ReadOnlyMemory<ActivityTimelineInterval> activityIntervals,
            ReadOnlyMemory<ActivityTimelineInstant> activityInstants, int actualStart, int actualFinish)
        {
            this.activity = activity;
            this.baseDate = baseDate;
            this.windowStart = windowStart;
            this.windowFinish = windowFinish;
            this.calendarIntervals = calendarIntervals;
            this.activityIntervals = activityIntervals;
            this.activityInstants = activityInstants;
            this.actualStart = actualStart;
            this.actualFinish = actualFinish;
        }

        public bool Equals(ActivityTimelineData obj) =>
            obj is not null && activity == obj.activity && baseDate == obj.baseDate && windowStart == obj.windowStart
            && windowFinish == obj.windowFinish && calendarIntervals.Span.SequenceEqual(obj.calendarIntervals.Span)
            && activityIntervals.Span.SequenceEqual(obj.activityIntervals.Span) && activityInstants.Span.SequenceEqual(obj.activityInstants.Span)
            && actualStart == obj.actualStart && actualFinish == obj.actualFinish;
        public override bool Equals(object obj) => obj is ActivityTimelineData other && Equals(other);
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
        public override int GetHashCode() => HashCode.Combine(activity, baseDate, windowStart, windowFinish, actualStart, actualFinish);
        public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    }

    /// One point of a period's impact chart: the target finish (minutes from the base date) after the simulation
    /// event at that instant, and whether the event is a schedule revision.
    [Serializable]
    public readonly struct ImpactChartSample : IEquatable<ImpactChartSample>
    {
        public readonly int instant;
        public readonly int targetFinish;
        public readonly bool isRevision;

        public ImpactChartSample(int instant, int targetFinish, bool isRevision)
        {
            this.instant = instant;
            this.targetFinish = targetFinish;
            this.isRevision = isRevision;
        }

        public bool Equals(ImpactChartSample other) =>
            instant == other.instant && targetFinish == other.targetFinish && isRevision == other.isRevision;
        public override bool Equals(object obj) => obj is ImpactChartSample other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(instant, targetFinish, isRevision);
    }

    /// How the driving paths changed from one to the next in a period: whether the new one is critical, and the
    /// lengths of the two.
    [Serializable]
    public readonly struct ImpactChartDrivingPathsChange : IEquatable<ImpactChartDrivingPathsChange>
    {
        public readonly bool isCritical;
        public readonly int previousLength;
        public readonly int currentLength;

        public ImpactChartDrivingPathsChange(bool isCritical, int previousLength, int currentLength)
        {
            this.isCritical = isCritical;
            this.previousLength = previousLength;
            this.currentLength = currentLength;
        }

        public bool Equals(ImpactChartDrivingPathsChange other) =>
            isCritical == other.isCritical && previousLength == other.previousLength && currentLength == other.currentLength;
        public override bool Equals(object obj) => obj is ImpactChartDrivingPathsChange other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(isCritical, previousLength, currentLength);
    }

    /// A period's impact chart: the target finish at each event of the period, and the driving path changes.
    [Serializable]
    public sealed class ImpactChartData : IEquatable<ImpactChartData>, IStructuralEquatable
    {
        public int periodStart { get; }
        public int periodFinish { get; }
        public ReadOnlyMemory<ImpactChartSample> samples { get; }
        public ImpactChartDrivingPathsChange[] drivingPathsChanges { get; }

        public ImpactChartData(int periodStart, int periodFinish, ReadOnlyMemory<ImpactChartSample> samples,
            ImpactChartDrivingPathsChange[] drivingPathsChanges)
        {
            this.periodStart = periodStart;
            this.periodFinish = periodFinish;
            this.samples = samples;
            this.drivingPathsChanges = drivingPathsChanges;
        }

        public bool Equals(ImpactChartData obj) =>
            obj is not null && periodStart == obj.periodStart && periodFinish == obj.periodFinish
            && samples.Span.SequenceEqual(obj.samples.Span) && drivingPathsChanges.AsSpan().SequenceEqual(obj.drivingPathsChanges);
        public override bool Equals(object obj) => obj is ImpactChartData other && Equals(other);
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
        public override int GetHashCode() => HashCode.Combine(periodStart, periodFinish, samples.Length, drivingPathsChanges.Length);
        public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    }

    /// A delta of the target finish split in its primary (progress) and secondary (revision) parts, in minutes.
    [Serializable]
    public readonly struct CurDeltaBreakdown : IEquatable<CurDeltaBreakdown>
    {
        public readonly int primary;
        public readonly int secondary;

        public CurDeltaBreakdown(int primary, int secondary)
        {
            this.primary = primary;
            this.secondary = secondary;
        }

        public bool Equals(CurDeltaBreakdown other) => primary == other.primary && secondary == other.secondary;
        public override bool Equals(object obj) => obj is CurDeltaBreakdown other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(primary, secondary);
    }

    /// One period of the project finish chart: the target finish at the period's start and finish (absolute and
    /// relative to the first period's start), the xer's finishes relative to it, the push (positive) and pull
    /// (negative) deltas, the net, and the discrepancy message when the numbers do not agree.
    [Serializable]
    public sealed class ProjectFinishIntervalValues
    {
        public TextFragment[] label { get; }
        public int periodNumber { get; }
        public int periodStart { get; }
        public int periodFinish { get; }
        public int curStart { get; }
        public int curFinish { get; }
        public int? xerCurStart { get; }
        public int? xerCurFinish { get; }
        public CurDeltaBreakdown curPositiveDelta { get; }
        public CurDeltaBreakdown curNegativeDelta { get; }
        public int net { get; }
        public string discrepancyMessage { get; }
        public bool hasError { get; }

        public ProjectFinishIntervalValues(TextFragment[] label, int periodNumber, int periodStart, int periodFinish, int curStart,
            int curFinish, int? xerCurStart, int? xerCurFinish, CurDeltaBreakdown curPositiveDelta, CurDeltaBreakdown curNegativeDelta,
            int net, string discrepancyMessage, bool hasError)
        {
            this.label = label;
            this.periodNumber = periodNumber;
            this.periodStart = periodStart;
            this.periodFinish = periodFinish;
            this.curStart = curStart;
            this.curFinish = curFinish;
            this.xerCurStart = xerCurStart;
            this.xerCurFinish = xerCurFinish;
            this.curPositiveDelta = curPositiveDelta;
            this.curNegativeDelta = curNegativeDelta;
            this.net = net;
            this.discrepancyMessage = discrepancyMessage;
            this.hasError = hasError;
        }
    }

    /// One period of the project remaining duration chart: the summed remaining durations of the (target's) activities
    /// at the period's start, half step and finish, in minutes, and the progress made.
    [Serializable]
    public sealed class ProjectRemDurIntervalValues
    {
        public TextFragment[] label { get; }
        public int periodNumber { get; }
        public long remDurAtStart { get; }
        public long remDurAtHalfStep { get; }
        public long remDurAtFinish { get; }
        public long progressIncreases { get; }
        public long progressDecreases { get; }

        public ProjectRemDurIntervalValues(TextFragment[] label, int periodNumber, long remDurAtStart, long remDurAtHalfStep,
            long remDurAtFinish, long progressIncreases, long progressDecreases)
        {
            this.label = label;
            this.periodNumber = periodNumber;
            this.remDurAtStart = remDurAtStart;
            this.remDurAtHalfStep = remDurAtHalfStep;
            this.remDurAtFinish = remDurAtFinish;
            this.progressIncreases = progressIncreases;
            this.progressDecreases = progressDecreases;
        }
    }
}
