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
