using System;
using System.Collections;

namespace Da;

/// <summary>The kind of a synthetic event (a revision found between two schedule updates), by its tag.</summary>
[Serializable]
public sealed class SyntheticEventKind : IEquatable<SyntheticEventKind>, IStructuralEquatable, IComparable<SyntheticEventKind>, IComparable, IStructuralComparable
{
    SyntheticEventKind(int tag) { Tag = tag; }

    public int Tag { get; }

    public static readonly SyntheticEventKind StructureChangedKind = new SyntheticEventKind(0);
    public static readonly SyntheticEventKind StructureInvertedKind = new SyntheticEventKind(1);
    public static readonly SyntheticEventKind CalendarEditedKind = new SyntheticEventKind(2);
    public static readonly SyntheticEventKind CalendarReassignedKind = new SyntheticEventKind(3);
    public static readonly SyntheticEventKind ActivityTypeChangedKind = new SyntheticEventKind(4);
    public static readonly SyntheticEventKind ConstraintChangedKind = new SyntheticEventKind(5);
    public static readonly SyntheticEventKind ActualStartImproperlyChangedKind = new SyntheticEventKind(6);
    public static readonly SyntheticEventKind ActualFinishImproperlyChangedKind = new SyntheticEventKind(7);
    public static readonly SyntheticEventKind ForecastDurationChangedKind = new SyntheticEventKind(8);
    public static readonly SyntheticEventKind SuspendResumeChangedKind = new SyntheticEventKind(9);
    public static readonly SyntheticEventKind ActivityWbsNodeChangedKind = new SyntheticEventKind(10);
    public static readonly SyntheticEventKind ActivityNameChangedKind = new SyntheticEventKind(11);
    public static readonly SyntheticEventKind ActivityExternalEarlyStartChangedKind = new SyntheticEventKind(12);
    public static readonly SyntheticEventKind ActivityExternalPredecessorModifiedKind = new SyntheticEventKind(13);
    public static readonly SyntheticEventKind LagChangedKind = new SyntheticEventKind(14);
    public static readonly SyntheticEventKind WbsNodeAddedOrRemovedKind = new SyntheticEventKind(15);
    public static readonly SyntheticEventKind WbsNodeNameChangedKind = new SyntheticEventKind(16);
    public static readonly SyntheticEventKind SchedulingOptionChangedKind = new SyntheticEventKind(17);

    public bool Equals(SyntheticEventKind other) => other != null && Tag == other.Tag;
    public override bool Equals(object obj) => Equals(obj as SyntheticEventKind);
    public override int GetHashCode() => Tag;
    public int CompareTo(SyntheticEventKind other) => other == null ? 1 : Tag.CompareTo(other.Tag);
    public int CompareTo(object obj) => CompareTo(obj as SyntheticEventKind);
    public int CompareTo(object obj, IComparer comp) => CompareTo(obj);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public int GetHashCode(IEqualityComparer comp) => Tag;
}
