using System;
using System.Collections;

namespace Da
{
    // F# anonymous records: the generic parameters follow the field names in alphabetical order, and equality,
    // hashing and comparison are structural over the fields in that order.

    [Serializable]
    public sealed class Fields1<T1> : IEquatable<Fields1<T1>>, IStructuralEquatable, IComparable, IStructuralComparable
    {
        public readonly T1 name;

        public Fields1(T1 name)
        {
            this.name = name;
        }

        Tuple<T1> fields() => Tuple.Create(name);

        public bool Equals(Fields1<T1> obj) => obj != null && Equals(obj, StructuralComparisons.StructuralEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is Fields1<T1> other && ((IStructuralEquatable)fields()).Equals(other.fields(), comp);
        public override bool Equals(object obj) => Equals(obj as Fields1<T1>);
        public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)fields()).GetHashCode(comp);
        public override int GetHashCode() => GetHashCode(StructuralComparisons.StructuralEqualityComparer);
        public int CompareTo(object obj) => CompareTo(obj, StructuralComparisons.StructuralComparer);
        public int CompareTo(object obj, IComparer comp) => ((IStructuralComparable)fields()).CompareTo(((Fields1<T1>)obj).fields(), comp);
    }

    [Serializable]
    public sealed class Fields2<T1, T2> : IEquatable<Fields2<T1, T2>>, IStructuralEquatable, IComparable, IStructuralComparable
    {
        public readonly T1 code;
        public readonly T2 name;

        public Fields2(T1 code, T2 name)
        {
            this.code = code;
            this.name = name;
        }

        Tuple<T1, T2> fields() => Tuple.Create(code, name);

        public bool Equals(Fields2<T1, T2> obj) => obj != null && Equals(obj, StructuralComparisons.StructuralEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is Fields2<T1, T2> other && ((IStructuralEquatable)fields()).Equals(other.fields(), comp);
        public override bool Equals(object obj) => Equals(obj as Fields2<T1, T2>);
        public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)fields()).GetHashCode(comp);
        public override int GetHashCode() => GetHashCode(StructuralComparisons.StructuralEqualityComparer);
        public int CompareTo(object obj) => CompareTo(obj, StructuralComparisons.StructuralComparer);
        public int CompareTo(object obj, IComparer comp) => ((IStructuralComparable)fields()).CompareTo(((Fields2<T1, T2>)obj).fields(), comp);
    }

    [Serializable]
    public sealed class Fields4<T1, T2, T3, T4> : IEquatable<Fields4<T1, T2, T3, T4>>, IStructuralEquatable, IComparable, IStructuralComparable
    {
        public readonly T1 numAddedActs;
        public readonly T2 numAddedRels;
        public readonly T3 numRemovedActs;
        public readonly T4 numRemovedRels;

        public Fields4(T1 numAddedActs, T2 numAddedRels, T3 numRemovedActs, T4 numRemovedRels)
        {
            this.numAddedActs = numAddedActs;
            this.numAddedRels = numAddedRels;
            this.numRemovedActs = numRemovedActs;
            this.numRemovedRels = numRemovedRels;
        }

        Tuple<T1, T2, T3, T4> fields() => Tuple.Create(numAddedActs, numAddedRels, numRemovedActs, numRemovedRels);

        public bool Equals(Fields4<T1, T2, T3, T4> obj) => obj != null && Equals(obj, StructuralComparisons.StructuralEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is Fields4<T1, T2, T3, T4> other && ((IStructuralEquatable)fields()).Equals(other.fields(), comp);
        public override bool Equals(object obj) => Equals(obj as Fields4<T1, T2, T3, T4>);
        public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)fields()).GetHashCode(comp);
        public override int GetHashCode() => GetHashCode(StructuralComparisons.StructuralEqualityComparer);
        public int CompareTo(object obj) => CompareTo(obj, StructuralComparisons.StructuralComparer);
        public int CompareTo(object obj, IComparer comp) => ((IStructuralComparable)fields()).CompareTo(((Fields4<T1, T2, T3, T4>)obj).fields(), comp);
    }

    [Serializable]
    public sealed class Fields5<T1, T2, T3, T4, T5> : IEquatable<Fields5<T1, T2, T3, T4, T5>>, IStructuralEquatable, IComparable, IStructuralComparable
    {
        public readonly T1 predCode;
        public readonly T2 predName;
        public readonly T3 relType;
        public readonly T4 succCode;
        public readonly T5 succName;

        public Fields5(T1 predCode, T2 predName, T3 relType, T4 succCode, T5 succName)
        {
            this.predCode = predCode;
            this.predName = predName;
            this.relType = relType;
            this.succCode = succCode;
            this.succName = succName;
        }

        Tuple<T1, T2, T3, T4, T5> fields() => Tuple.Create(predCode, predName, relType, succCode, succName);

        public bool Equals(Fields5<T1, T2, T3, T4, T5> obj) => obj != null && Equals(obj, StructuralComparisons.StructuralEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is Fields5<T1, T2, T3, T4, T5> other && ((IStructuralEquatable)fields()).Equals(other.fields(), comp);
        public override bool Equals(object obj) => Equals(obj as Fields5<T1, T2, T3, T4, T5>);
        public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)fields()).GetHashCode(comp);
        public override int GetHashCode() => GetHashCode(StructuralComparisons.StructuralEqualityComparer);
        public int CompareTo(object obj) => CompareTo(obj, StructuralComparisons.StructuralComparer);
        public int CompareTo(object obj, IComparer comp) => ((IStructuralComparable)fields()).CompareTo(((Fields5<T1, T2, T3, T4, T5>)obj).fields(), comp);
    }

    [Serializable]
    public sealed class Fields7<T1, T2, T3, T4, T5, T6, T7> : IEquatable<Fields7<T1, T2, T3, T4, T5, T6, T7>>, IStructuralEquatable, IComparable, IStructuralComparable
    {
        public readonly T1 code;
        public readonly T2 name;
        public readonly T3 predCode;
        public readonly T4 predName;
        public readonly T5 relType;
        public readonly T6 succCode;
        public readonly T7 succName;

        public Fields7(T1 code, T2 name, T3 predCode, T4 predName, T5 relType, T6 succCode, T7 succName)
        {
            this.code = code;
            this.name = name;
            this.predCode = predCode;
            this.predName = predName;
            this.relType = relType;
            this.succCode = succCode;
            this.succName = succName;
        }

        Tuple<T1, T2, T3, T4, T5, T6, T7> fields() => Tuple.Create(code, name, predCode, predName, relType, succCode, succName);

        public bool Equals(Fields7<T1, T2, T3, T4, T5, T6, T7> obj) => obj != null && Equals(obj, StructuralComparisons.StructuralEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is Fields7<T1, T2, T3, T4, T5, T6, T7> other && ((IStructuralEquatable)fields()).Equals(other.fields(), comp);
        public override bool Equals(object obj) => Equals(obj as Fields7<T1, T2, T3, T4, T5, T6, T7>);
        public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)fields()).GetHashCode(comp);
        public override int GetHashCode() => GetHashCode(StructuralComparisons.StructuralEqualityComparer);
        public int CompareTo(object obj) => CompareTo(obj, StructuralComparisons.StructuralComparer);
        public int CompareTo(object obj, IComparer comp) => ((IStructuralComparable)fields()).CompareTo(((Fields7<T1, T2, T3, T4, T5, T6, T7>)obj).fields(), comp);
    }

    [Serializable]
    public sealed class EventTriple<T1, T2, T3> : IEquatable<EventTriple<T1, T2, T3>>, IStructuralEquatable, IComparable, IStructuralComparable
    {
        public readonly T1 afterFloat;
        public readonly T2 beforeFloat;
        public readonly T3 @event;

        public EventTriple(T1 afterFloat, T2 beforeFloat, T3 @event)
        {
            this.afterFloat = afterFloat;
            this.beforeFloat = beforeFloat;
            this.@event = @event;
        }

        Tuple<T1, T2, T3> fields() => Tuple.Create(afterFloat, beforeFloat, @event);

        public bool Equals(EventTriple<T1, T2, T3> obj) => obj != null && Equals(obj, StructuralComparisons.StructuralEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is EventTriple<T1, T2, T3> other && ((IStructuralEquatable)fields()).Equals(other.fields(), comp);
        public override bool Equals(object obj) => Equals(obj as EventTriple<T1, T2, T3>);
        public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)fields()).GetHashCode(comp);
        public override int GetHashCode() => GetHashCode(StructuralComparisons.StructuralEqualityComparer);
        public int CompareTo(object obj) => CompareTo(obj, StructuralComparisons.StructuralComparer);
        public int CompareTo(object obj, IComparer comp) => ((IStructuralComparable)fields()).CompareTo(((EventTriple<T1, T2, T3>)obj).fields(), comp);
    }

    [Serializable]
    public sealed class SecondaryEventTriple<T1, T2, T3> : IEquatable<SecondaryEventTriple<T1, T2, T3>>, IStructuralEquatable, IComparable, IStructuralComparable
    {
        public readonly T1 afterFloat;
        public readonly T2 beforeFloat;
        public readonly T3 @event;

        public SecondaryEventTriple(T1 afterFloat, T2 beforeFloat, T3 @event)
        {
            this.afterFloat = afterFloat;
            this.beforeFloat = beforeFloat;
            this.@event = @event;
        }

        Tuple<T1, T2, T3> fields() => Tuple.Create(afterFloat, beforeFloat, @event);

        public bool Equals(SecondaryEventTriple<T1, T2, T3> obj) => obj != null && Equals(obj, StructuralComparisons.StructuralEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is SecondaryEventTriple<T1, T2, T3> other && ((IStructuralEquatable)fields()).Equals(other.fields(), comp);
        public override bool Equals(object obj) => Equals(obj as SecondaryEventTriple<T1, T2, T3>);
        public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)fields()).GetHashCode(comp);
        public override int GetHashCode() => GetHashCode(StructuralComparisons.StructuralEqualityComparer);
        public int CompareTo(object obj) => CompareTo(obj, StructuralComparisons.StructuralComparer);
        public int CompareTo(object obj, IComparer comp) => ((IStructuralComparable)fields()).CompareTo(((SecondaryEventTriple<T1, T2, T3>)obj).fields(), comp);
    }

    [Serializable]
    public sealed class EventPair<T1, T2> : IEquatable<EventPair<T1, T2>>, IStructuralEquatable, IComparable, IStructuralComparable
    {
        public readonly T1 @event;
        public readonly T2 numActivitiesAfter;

        public EventPair(T1 @event, T2 numActivitiesAfter)
        {
            this.@event = @event;
            this.numActivitiesAfter = numActivitiesAfter;
        }

        Tuple<T1, T2> fields() => Tuple.Create(@event, numActivitiesAfter);

        public bool Equals(EventPair<T1, T2> obj) => obj != null && Equals(obj, StructuralComparisons.StructuralEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is EventPair<T1, T2> other && ((IStructuralEquatable)fields()).Equals(other.fields(), comp);
        public override bool Equals(object obj) => Equals(obj as EventPair<T1, T2>);
        public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)fields()).GetHashCode(comp);
        public override int GetHashCode() => GetHashCode(StructuralComparisons.StructuralEqualityComparer);
        public int CompareTo(object obj) => CompareTo(obj, StructuralComparisons.StructuralComparer);
        public int CompareTo(object obj, IComparer comp) => ((IStructuralComparable)fields()).CompareTo(((EventPair<T1, T2>)obj).fields(), comp);
    }

    [Serializable]
    public sealed class OldNew<T1, T2> : IEquatable<OldNew<T1, T2>>, IStructuralEquatable, IComparable, IStructuralComparable
    {
        public readonly T1 after;
        public readonly T2 before;

        public OldNew(T1 after, T2 before)
        {
            this.after = after;
            this.before = before;
        }

        Tuple<T1, T2> fields() => Tuple.Create(after, before);

        public bool Equals(OldNew<T1, T2> obj) => obj != null && Equals(obj, StructuralComparisons.StructuralEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is OldNew<T1, T2> other && ((IStructuralEquatable)fields()).Equals(other.fields(), comp);
        public override bool Equals(object obj) => Equals(obj as OldNew<T1, T2>);
        public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)fields()).GetHashCode(comp);
        public override int GetHashCode() => GetHashCode(StructuralComparisons.StructuralEqualityComparer);
        public int CompareTo(object obj) => CompareTo(obj, StructuralComparisons.StructuralComparer);
        public int CompareTo(object obj, IComparer comp) => ((IStructuralComparable)fields()).CompareTo(((OldNew<T1, T2>)obj).fields(), comp);
    }

}
