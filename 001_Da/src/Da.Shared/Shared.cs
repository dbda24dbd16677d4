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
}
