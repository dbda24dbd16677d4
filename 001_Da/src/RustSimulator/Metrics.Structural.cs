using System.Collections;

namespace Da
{
    // The timeline records also compare, hash and equal as F# records do, with a comparer: their callers use those forms.

    public sealed partial record TargetFinishStats : IStructuralEquatable, IStructuralComparable
    {
        public int CompareTo(object obj, IComparer comp) => CompareTo((TargetFinishStats)obj);
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as TargetFinishStats);
        public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    }

    public readonly partial record struct SimulationEventPartition : IStructuralEquatable, IStructuralComparable
    {
        public int CompareTo(object obj, IComparer comp) => CompareTo((SimulationEventPartition)obj);
        public bool Equals(object obj, IEqualityComparer comp) => obj is SimulationEventPartition other && Equals(other);
        public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    }

    public readonly partial record struct TimelineNodeDescription : IStructuralEquatable, IStructuralComparable
    {
        public int CompareTo(object obj, IComparer comp) => CompareTo((TimelineNodeDescription)obj);
        public bool Equals(object obj, IEqualityComparer comp) => obj is TimelineNodeDescription other && Equals(other);
        public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    }
}
