using System;
using System.Collections;

/// <summary>An activity the unify stage aligned on whole hours, with the minutes its actual start, actual finish and remaining
/// duration had where they changed (the types file names it in the global namespace).</summary>
[Serializable]
public sealed class AlignedActivityEntry<T1, T2, T3, T4> : IEquatable<AlignedActivityEntry<T1, T2, T3, T4>>, IStructuralEquatable
{
    public readonly T1 Item1;
    public readonly T2 Item2;
    public readonly T3 Item3;
    public readonly T4 Item4;

    public AlignedActivityEntry(T1 item1, T2 item2, T3 item3, T4 item4)
    {
        Item1 = item1;
        Item2 = item2;
        Item3 = item3;
        Item4 = item4;
    }

    /// <summary>
    /// Equality and hashing go through a Tuple of all four items, so entries with equal items are
    /// equal and hash alike under the same comparer.
    /// </summary>
    Tuple<T1, T2, T3, T4> fields() => Tuple.Create(Item1, Item2, Item3, Item4);

    /// <summary>
    /// A null argument is never equal; otherwise items are compared structurally, so array items
    /// compare by content.
    /// </summary>
    public bool Equals(AlignedActivityEntry<T1, T2, T3, T4> obj) => obj != null && Equals(obj, StructuralComparisons.StructuralEqualityComparer);
    public bool Equals(object obj, IEqualityComparer comp) => obj is AlignedActivityEntry<T1, T2, T3, T4> other && ((IStructuralEquatable)fields()).Equals(other.fields(), comp);
    public override bool Equals(object obj) => Equals(obj as AlignedActivityEntry<T1, T2, T3, T4>);
    public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)fields()).GetHashCode(comp);
    public override int GetHashCode() => GetHashCode(StructuralComparisons.StructuralEqualityComparer);
}
