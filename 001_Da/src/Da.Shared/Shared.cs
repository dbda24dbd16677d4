using System;
using System.Collections;

namespace Da.Shared
{
    /// <summary>A colour as the views and the report use it: red, green and blue.</summary>
    [Serializable]
    public readonly struct Color : IEquatable<Color>, IStructuralEquatable
    {
        public readonly byte r;
        public readonly byte g;
        public readonly byte b;

        public Color(byte r, byte g, byte b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public bool Equals(Color other) => r == other.r && g == other.g && b == other.b;

        public override bool Equals(object obj) => obj is Color other && Equals(other);

        public override int GetHashCode() => (r << 16) | (g << 8) | b;

        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);

        public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    }

    /// <summary>How a piece of a label's text is set.</summary>
    public enum TextFragmentEmphasis
    {
        Regular,
        Bold,
        Italic,
        Strong
    }

    /// <summary>A piece of a label's text, with its emphasis; labels compare piece by piece.</summary>
    [Serializable]
    public readonly struct TextFragment : IEquatable<TextFragment>, IComparable<TextFragment>, IComparable
    {
        public readonly string text;
        public readonly TextFragmentEmphasis emphasis;

        public TextFragment(string text, TextFragmentEmphasis emphasis)
        {
            this.text = text;
            this.emphasis = emphasis;
        }

        public bool Equals(TextFragment other) => text == other.text && emphasis == other.emphasis;

        public override bool Equals(object obj) => obj is TextFragment other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(text, emphasis);

        public int CompareTo(TextFragment other)
        {
            int result = string.CompareOrdinal(text, other.text);
            return result != 0 ? result : emphasis.CompareTo(other.emphasis);
        }

        public int CompareTo(object obj) => CompareTo((TextFragment)obj);
    }

    /// <summary>
    /// How far an event pushed the project's finish out and pulled it back, in working days, with the net label shown on
    /// its gauge. Structural comparison, field by field.
    /// </summary>
    [Serializable]
    public readonly struct PushPullSummary : IEquatable<PushPullSummary>, IStructuralEquatable, IComparable, IStructuralComparable
    {
        public readonly double push;
        public readonly double pull;
        public readonly double net;
        public readonly string label;

        public PushPullSummary(double push, double pull, double net, string label)
        {
            this.push = push;
            this.pull = pull;
            this.net = net;
            this.label = label;
        }

        Tuple<double, double, double, string> fields() => Tuple.Create(push, pull, net, label);

        public bool Equals(PushPullSummary other) => Equals(other, StructuralComparisons.StructuralEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is PushPullSummary other && ((IStructuralEquatable)fields()).Equals(other.fields(), comp);
        public override bool Equals(object obj) => obj is PushPullSummary other && Equals(other);
        public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)fields()).GetHashCode(comp);
        public override int GetHashCode() => GetHashCode(StructuralComparisons.StructuralEqualityComparer);
        public int CompareTo(object obj, IComparer comp) => ((IStructuralComparable)fields()).CompareTo(((PushPullSummary)obj).fields(), comp);
        public int CompareTo(object obj) => CompareTo(obj, StructuralComparisons.StructuralComparer);
    }

    /// <summary>How a relationship line is drawn.</summary>
    public enum LinkStyle
    {
        NotActive,
        Inactive,
        NonDriving,
        Driving,
        DrivingCritical,
        Yellow,
        Red
    }

    /// <summary>The kinds of revision between two schedule updates, as the views and the report name them.</summary>
    public enum RevisionKind
    {
        StructureChanged,
        StructureInverted,
        CalendarEdited,
        CalendarReassigned,
        ActivityTypeChanged,
        ConstraintChanged,
        ActualStartImproperlyChanged,
        ActualFinishImproperlyChanged,
        ForecastDurationChanged,
        SuspendResumeChanged,
        ActivityWbsNodeChanged,
        ActivityNameChanged,
        ActivityExternalEarlyStartChanged,
        ActivityExternalPredecessorModified,
        LagChanged,
        WbsNodeAddedOrRemoved,
        WbsNodeNameChanged,
        SchedulingOptionChanged
    }

    /// <summary>What the x axis of the cumulative curve chart shows.</summary>
    public enum CurCumChartXAxisMode
    {
        NoLabels,
        PeriodLabels,
        DateTicks
    }

    /// <summary>How the cumulative curve chart draws its series.</summary>
    public enum CurCumChartSeriesMode
    {
        Simple,
        Sawtooth
    }

    /// <summary>The field the Gantt sorts its activities by.</summary>
    [Serializable]
    public sealed class ActivitySortField : IEquatable<ActivitySortField>, IStructuralEquatable
    {
        public static class Tags
        {
            public const int ActivityId = 0;
            public const int TopoOrdinal = 1;
            public const int RemainingEarlyStart = 2;
            public const int RemainingEarlyFinish = 3;
        }

        ActivitySortField(int tag) { Tag = tag; }

        public int Tag { get; }

        public static ActivitySortField ActivityId { get; } = new(Tags.ActivityId);
        public static ActivitySortField TopoOrdinal { get; } = new(Tags.TopoOrdinal);
        public static ActivitySortField RemainingEarlyStart { get; } = new(Tags.RemainingEarlyStart);
        public static ActivitySortField RemainingEarlyFinish { get; } = new(Tags.RemainingEarlyFinish);

        public bool IsActivityId => Tag == Tags.ActivityId;
        public bool IsTopoOrdinal => Tag == Tags.TopoOrdinal;
        public bool IsRemainingEarlyStart => Tag == Tags.RemainingEarlyStart;
        public bool IsRemainingEarlyFinish => Tag == Tags.RemainingEarlyFinish;

        public bool Equals(ActivitySortField other) => other is not null && Tag == other.Tag;

        public override bool Equals(object obj) => Equals(obj as ActivitySortField);

        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as ActivitySortField);

        public override int GetHashCode() => Tag;

        public int GetHashCode(IEqualityComparer comp) => Tag;
    }

    /// <summary>The kinds of column the Gantt table can show.</summary>
    public enum GanttColumnKind
    {
        Pie,
        Dot,
        OrdinalText,
        Id,
        Name,
        Early,
        Late,
        TotalFloat,
        FreeFloat,
        DurationBar
    }

    /// <summary>A column of the Gantt table: its kind, its width (none = the default width) and whether it is removed.</summary>
    [Serializable]
    public sealed class GanttColumn : IEquatable<GanttColumn>
    {
        public readonly GanttColumnKind kind;
        public readonly double? width;
        public readonly bool isRemoved;

        public GanttColumn(GanttColumnKind kind, double? width, bool isRemoved)
        {
            this.kind = kind;
            this.width = width;
            this.isRemoved = isRemoved;
        }

        public bool Equals(GanttColumn other) => other is not null && kind == other.kind && width == other.width && isRemoved == other.isRemoved;

        public override bool Equals(object obj) => Equals(obj as GanttColumn);

        public override int GetHashCode() => HashCode.Combine(kind, width, isRemoved);
    }

    /// <summary>A screen pane's state: its length when not collapsed (none = the default length) and whether it is collapsed.</summary>
    [Serializable]
    public sealed class ScreenPaneState : IEquatable<ScreenPaneState>
    {
        public readonly double? uncollapsedLength;
        public readonly bool isCollapsed;

        public ScreenPaneState(double? uncollapsedLength, bool isCollapsed)
        {
            this.uncollapsedLength = uncollapsedLength;
            this.isCollapsed = isCollapsed;
        }

        public bool Equals(ScreenPaneState other) => other is not null && uncollapsedLength == other.uncollapsedLength && isCollapsed == other.isCollapsed;

        public override bool Equals(object obj) => Equals(obj as ScreenPaneState);

        public override int GetHashCode() => HashCode.Combine(uncollapsedLength, isCollapsed);
    }

    /// An interval of minutes in which a WBS node or the project is on the driving path.
    public readonly struct CriticalInterval
    {
        public readonly int Start;
        public readonly int Finish;

        public CriticalInterval(int start, int finish)
        {
            Start = start;
            Finish = finish;
        }
    }

    /// How the timeline divides the dataset's periods.
    public enum TimelinePartitionScheme
    {
        Compressed,
        Daily,
        Weekly
    }

    /// Whether a movement of the project finish pushes it later or pulls it earlier.
    public enum PushPullType
    {
        Push,
        Pull
    }

    /// The intervals and instants over which a timeline sub-event pushed or pulled the project finish.
    public sealed class PushPullSequence
    {
        public readonly (Controls.CoordinateInterval, PushPullType)[] intervals;
        public readonly (double, PushPullType)[] points;

        public PushPullSequence((Controls.CoordinateInterval, PushPullType)[] intervals, (double, PushPullType)[] points)
        {
            this.intervals = intervals;
            this.points = points;
        }
    }

    /// A stretch of working time of a calendar, in minutes from the dataset's base date.
    public readonly struct CalendarWorkingInterval
    {
        public readonly int Start;
        public readonly int Finish;

        public CalendarWorkingInterval(int start, int finish)
        {
            Start = start;
            Finish = finish;
        }
    }

    /// A stretch of minutes in which an activity was postponed, stalled or progressed out of sequence.
    public readonly struct ActivityTimelineInterval
    {
        public readonly int Start;
        public readonly int Finish;
        public readonly Da.TimelineSubEventType Type;

        public ActivityTimelineInterval(int start, int finish, Da.TimelineSubEventType type)
        {
            Start = start;
            Finish = finish;
            Type = type;
        }
    }

    /// The minute at which an activity started or finished early.
    public readonly struct ActivityTimelineInstant
    {
        public readonly int Instant;
        public readonly Da.TimelineSubEventType Type;

        public ActivityTimelineInstant(int instant, Da.TimelineSubEventType type)
        {
            Instant = instant;
            Type = type;
        }
    }

    public static class PushPullSummaryModule
    {
        /// No push and no pull.
        public static readonly PushPullSummary empty = new PushPullSummary(0.0, 0.0, 0.0, "");
    }
}
