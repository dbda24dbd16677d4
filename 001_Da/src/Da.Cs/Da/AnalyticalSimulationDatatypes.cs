/*
 * Four read-only value types record timing events for one activity each; all values are set once
 * in the constructor and never change. The first two types pack a time and a one-bit flag into a
 * single int beside the activity id. The other two hold the activity id plus three plain int time
 * values. Each type orders, compares for equality and hashes on exactly the ints it stores, so it
 * can serve as a dictionary key or be sorted. It also implements the F# structural interfaces, so
 * F# generic comparison and hashing get the same results. The types share no state and need no
 * call order.
 */
using System;
using Microsoft.FSharp.Core;

namespace Da;

/// <summary>
/// Start event stored as two ints: the activity id, and one packed word with the start time in bits
/// 0–30 and the irregular-event flag in bit 31.
/// </summary>
[Serializable, Microsoft.FSharp.Core.StructAttribute(), Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
public readonly struct ActivityStartedEvent : IEquatable<ActivityStartedEvent>, System.Collections.IStructuralEquatable, IComparable<ActivityStartedEvent>, System.IComparable, System.Collections.IStructuralComparable
{
    /// <summary>
    /// Activity id; the first key for both ordering and equality.
    /// </summary>
    internal readonly int actIdValue;

    /// <summary>
    /// Packed word whose raw signed value is what comparison, equality and hashing use, so the flag
    /// and the time are never compared separately.
    /// </summary>
    internal readonly int wordValue;

    /// <summary>
    /// Marks the stored fields as F# field 0 and field 1, so F# reflection and structural printing
    /// see the raw packed word rather than the decoded time.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    internal int _actId
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
            return this.actIdValue;
        }
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    internal int word
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
            return this.wordValue;
        }
    }

    /// <summary>
    /// Orders by actId, then by the raw signed word. Because the flag sits in the sign bit, an
    /// irregular event sorts before any regular one with the same actId. For example, with actId 2,
    /// regular start 3 gives word 3 and irregular start 100 gives word -2147483548, so the
    /// irregular one compares lower. Each step turns two boolean tests into -1, 0 or 1 instead of
    /// subtracting, so extreme values cannot overflow.
    /// </summary>
    public int CompareTo(ActivityStartedEvent obj)
    {
        int result;
        int left = this.actIdValue;
        int right = obj.actIdValue;
        result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.wordValue;
        right = obj.wordValue;
        return (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
    }

    /// <summary>
    /// Unboxes obj directly. An object of another type throws InvalidCastException and null throws
    /// NullReferenceException, whereas Equals(object) returns false in those cases.
    /// </summary>
    public int CompareTo(object obj)
    {
        return this.CompareTo((ActivityStartedEvent)obj);
    }

    /// <summary>
    /// Gives the same ordering as the typed CompareTo; comp is not consulted because both fields
    /// are plain ints.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        ActivityStartedEvent other = ((ActivityStartedEvent)obj);
        int result;
        int left = this.actIdValue;
        int right = other.actIdValue;
        result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.wordValue;
        right = other.wordValue;
        return (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
    }

    /// <summary>
    /// Folds the packed word first and actId last into a running value, using a fixed additive
    /// constant and shift mixing; comp is unused. Equal events always hash alike because the hash
    /// reads only the two fields that equality tests.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        int hash = 0;
        hash = -1640531527 + this.wordValue + ((hash << 6) + (hash >> 2));
        hash = -1640531527 + this.actIdValue + ((hash << 6) + (hash >> 2));
        return hash;
    }

    /// <summary>
    /// Fetches the F# generic comparer only to pass it through; the result depends on the fields
    /// alone.
    /// </summary>
    public override int GetHashCode()
    {
        System.Collections.IEqualityComparer equalityComparer = LanguagePrimitives.GenericEqualityComparer;
        return this.GetHashCode(equalityComparer);
    }

    /// <summary>
    /// Returns false for null or any other type instead of throwing.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        if (obj is ActivityStartedEvent)
        {
            ActivityStartedEvent other = ((ActivityStartedEvent)obj);
            return this.Equals(other, comp);
        }
        return false;
    }

    /// <summary>
    /// Equal only when actId and the whole packed word match, so two events with the same time but
    /// different flags are unequal.
    /// </summary>
    public bool Equals(ActivityStartedEvent obj, System.Collections.IEqualityComparer comp)
    {
        if (this.actIdValue == obj.actIdValue)
        {
            return this.wordValue == obj.wordValue;
        }
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj is ActivityStartedEvent)
        {
            ActivityStartedEvent other = ((ActivityStartedEvent)obj);
            return this.Equals(other);
        }
        return false;
    }

    /// <summary>
    /// Sets the flag by OR-ing in int.MinValue, i.e. bit 31. The value round-trips only for
    /// actualStart from 0 to int.MaxValue. For example, 10 with the flag gives word -2147483638,
    /// which reads back as 10 and true. A negative actualStart already has bit 31 set, so it reads
    /// back with the flag on and a different time.
    /// </summary>
    public ActivityStartedEvent(int actId, int actualStart, bool isFromIrregularEvent)
    {
        this.actIdValue = actId;
        this.wordValue = (isFromIrregularEvent ? int.MinValue : 0) | actualStart;
    }

    public int actId
    {
        get
        {
            return this.actIdValue;
        }
    }

    /// <summary>
    /// Clears bit 31 with the int.MaxValue mask to recover the stored time.
    /// </summary>
    public int actualStart
    {
        get
        {
            return this.wordValue & 2147483647;
        }
    }

    /// <summary>
    /// True exactly when bit 31 is set, that is, when the packed word is negative.
    /// </summary>
    public bool isFromIrregularEvent
    {
        get
        {
            return !(((this.wordValue & int.MinValue) == 0));
        }
    }

    /// <summary>
    /// Prints actId and the masked time but leaves out the flag, so two unequal events can print
    /// identically.
    /// </summary>
    public override string ToString()
    {
        return PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, Tuple<int, int>>("act %P(), as = %P()", new object[] { this.actIdValue, this.wordValue & 2147483647 }, null));
    }

    /// <summary>
    /// Same test as the comparer overload. This is the IEquatable path, which lets generic
    /// collections compare without boxing.
    /// </summary>
    public bool Equals(ActivityStartedEvent obj)
    {
        if (this.actIdValue == obj.actIdValue)
        {
            return this.wordValue == obj.wordValue;
        }
        return false;
    }
}

/// <summary>
/// Finish counterpart of the start event, with the finish time in bits 0–30 and the flag in bit 31.
/// Its layout, ordering, hashing and equality rules are the same as the start event's.
/// </summary>
[Serializable, Microsoft.FSharp.Core.StructAttribute(), Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
public readonly struct ActivityFinishedEvent : IEquatable<ActivityFinishedEvent>, System.Collections.IStructuralEquatable, IComparable<ActivityFinishedEvent>, System.IComparable, System.Collections.IStructuralComparable
{
    internal readonly int actIdValue;

    /// <summary>
    /// Packed word (flag in the sign bit, finish time below it); its raw value is what ordering and
    /// equality use.
    /// </summary>
    internal readonly int wordValue;

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    internal int _actId
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
            return this.actIdValue;
        }
    }

    /// <summary>
    /// Internal raw view of the packed word, mapped as F# field 1.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    internal int word
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
            return this.wordValue;
        }
    }

    /// <summary>
    /// Orders by actId, then by the signed packed word. For example, with actId 4, a regular finish
    /// at 0 has word 0 and an irregular finish at 0 has word int.MinValue, so the irregular one
    /// compares lower. The -1/0/1 form avoids subtraction overflow.
    /// </summary>
    public int CompareTo(ActivityFinishedEvent obj)
    {
        int result;
        int left = this.actIdValue;
        int right = obj.actIdValue;
        result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.wordValue;
        right = obj.wordValue;
        return (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
    }

    /// <summary>
    /// Unboxing cast: another type throws InvalidCastException, and null throws
    /// NullReferenceException.
    /// </summary>
    public int CompareTo(object obj)
    {
        return this.CompareTo((ActivityFinishedEvent)obj);
    }

    /// <summary>
    /// Same ordering as the typed overload; comp plays no part.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        ActivityFinishedEvent other = ((ActivityFinishedEvent)obj);
        int result;
        int left = this.actIdValue;
        int right = other.actIdValue;
        result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.wordValue;
        right = other.wordValue;
        return (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
    }

    /// <summary>
    /// Mixes the packed word first and actId last; comp is ignored, so the hash matches the
    /// field-only equality.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        int hash = 0;
        hash = -1640531527 + this.wordValue + ((hash << 6) + (hash >> 2));
        hash = -1640531527 + this.actIdValue + ((hash << 6) + (hash >> 2));
        return hash;
    }

    public override int GetHashCode()
    {
        System.Collections.IEqualityComparer equalityComparer = LanguagePrimitives.GenericEqualityComparer;
        return this.GetHashCode(equalityComparer);
    }

    /// <summary>
    /// Any non-matching type, null included, gives false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        if (obj is ActivityFinishedEvent)
        {
            ActivityFinishedEvent other = ((ActivityFinishedEvent)obj);
            return this.Equals(other, comp);
        }
        return false;
    }

    /// <summary>
    /// The whole packed word must match, so the flag takes part in equality even though ToString
    /// does not show it.
    /// </summary>
    public bool Equals(ActivityFinishedEvent obj, System.Collections.IEqualityComparer comp)
    {
        if (this.actIdValue == obj.actIdValue)
        {
            return this.wordValue == obj.wordValue;
        }
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj is ActivityFinishedEvent)
        {
            ActivityFinishedEvent other = ((ActivityFinishedEvent)obj);
            return this.Equals(other);
        }
        return false;
    }

    /// <summary>
    /// The flag goes into bit 31 via int.MinValue. For example, actualFinish 7 gives word 7 without
    /// the flag and -2147483641 with it. Only values from 0 to int.MaxValue round-trip; a negative
    /// finish time would read back with the flag set.
    /// </summary>
    public ActivityFinishedEvent(int actId, int actualFinish, bool isFromIrregularEvent)
    {
        this.actIdValue = actId;
        this.wordValue = (isFromIrregularEvent ? int.MinValue : 0) | actualFinish;
    }

    public int actId
    {
        get
        {
            return this.actIdValue;
        }
    }

    public int actualFinish
    {
        get
        {
            // Masks off the flag bit to return the time alone.
            return this.wordValue & 2147483647;
        }
    }

    public bool isFromIrregularEvent
    {
        get
        {
            // Reads the sign bit as the flag.
            return !(((this.wordValue & int.MinValue) == 0));
        }
    }

    /// <summary>
    /// Shows actId and the masked finish time only; the flag is not printed.
    /// </summary>
    public override string ToString()
    {
        return PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, Tuple<int, int>>("act %P(), af = %P()", new object[] { this.actIdValue, this.wordValue & 2147483647 }, null));
    }

    /// <summary>
    /// IEquatable path with the same two-field test.
    /// </summary>
    public bool Equals(ActivityFinishedEvent obj)
    {
        if (this.actIdValue == obj.actIdValue)
        {
            return this.wordValue == obj.wordValue;
        }
        return false;
    }
}

/// <summary>
/// Record of four public ints for an irregular start: the activity id and three start-time values.
/// Nothing is packed, and every field takes part in ordering, equality and hashing.
/// </summary>
[Serializable, Microsoft.FSharp.Core.StructAttribute(), Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public readonly struct ActivityIrregularStartEvent : IEquatable<ActivityIrregularStartEvent>, System.Collections.IStructuralEquatable, IComparable<ActivityIrregularStartEvent>, System.IComparable, System.Collections.IStructuralComparable
{
    /// <summary>
    /// Backing fields are hidden from the debugger; the properties below show the same values under
    /// their plain names.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int actIdValue;

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int trueBeforeActualStartValue;

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int beforeActualStartValue;

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int afterActualStartValue;

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int actId
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
            return this.actIdValue;
        }
    }

    /// <summary>
    /// F# field index 1; this position sets its rank in comparison, after actId and before the
    /// other two values.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int trueBeforeActualStart
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
            return this.trueBeforeActualStartValue;
        }
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public int beforeActualStart
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
            return this.beforeActualStartValue;
        }
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public int afterActualStart
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
            return this.afterActualStartValue;
        }
    }

    /// <summary>
    /// The DynamicDependency keeps all fields and properties of this type from being trimmed
    /// whenever the constructor is kept, because the %+A formatting in ToString reads them through
    /// reflection. The arguments are stored as given, with no check on how the three times relate.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ActivityIrregularStartEvent))]
    public ActivityIrregularStartEvent(int actId, int trueBeforeActualStart, int beforeActualStart, int afterActualStart)
    {
        this.actIdValue = actId;
        this.trueBeforeActualStartValue = trueBeforeActualStart;
        this.beforeActualStartValue = beforeActualStart;
        this.afterActualStartValue = afterActualStart;
    }

    /// <summary>
    /// %+A formats the record through F# structured printing, listing each field by name.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ActivityIrregularStartEvent, string>, Unit, string, string, ActivityIrregularStartEvent>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Lexicographic order over actId, trueBeforeActualStart, beforeActualStart, afterActualStart;
    /// the first field that differs decides. For example, (1,5,9,9) against (1,6,0,0) returns -1
    /// from the second field, and the later fields are never read.
    /// </summary>
    public int CompareTo(ActivityIrregularStartEvent obj)
    {
        int left = this.actIdValue;
        int right = obj.actIdValue;
        int result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.trueBeforeActualStartValue;
        right = obj.trueBeforeActualStartValue;
        result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.beforeActualStartValue;
        right = obj.beforeActualStartValue;
        result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.afterActualStartValue;
        right = obj.afterActualStartValue;
        return (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
    }

    /// <summary>
    /// Unboxing cast: another type throws InvalidCastException, and null throws
    /// NullReferenceException.
    /// </summary>
    public int CompareTo(object obj)
    {
        return this.CompareTo((ActivityIrregularStartEvent)obj);
    }

    /// <summary>
    /// Same four-field lexicographic order as the typed overload; comp is not used.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        ActivityIrregularStartEvent other = ((ActivityIrregularStartEvent)obj);
        int result;
        int left = this.actIdValue;
        int right = other.actIdValue;
        result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.trueBeforeActualStartValue;
        right = other.trueBeforeActualStartValue;
        result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.beforeActualStartValue;
        right = other.beforeActualStartValue;
        result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.afterActualStartValue;
        right = other.afterActualStartValue;
        return (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
    }

    /// <summary>
    /// Folds the fields in reverse declaration order, so actId is mixed last; comp is unused and
    /// the hash covers exactly the four fields that equality checks.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        int hash = 0;
        hash = -1640531527 + this.afterActualStartValue + ((hash << 6) + (hash >> 2));
        hash = -1640531527 + this.beforeActualStartValue + ((hash << 6) + (hash >> 2));
        hash = -1640531527 + this.trueBeforeActualStartValue + ((hash << 6) + (hash >> 2));
        hash = -1640531527 + this.actIdValue + ((hash << 6) + (hash >> 2));
        return hash;
    }

    public override int GetHashCode()
    {
        System.Collections.IEqualityComparer equalityComparer = LanguagePrimitives.GenericEqualityComparer;
        return this.GetHashCode(equalityComparer);
    }

    /// <summary>
    /// Non-matching types and null return false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        if (obj is ActivityIrregularStartEvent)
        {
            ActivityIrregularStartEvent other = ((ActivityIrregularStartEvent)obj);
            return this.Equals(other, comp);
        }
        return false;
    }

    /// <summary>
    /// All four fields must match; the nested tests stop at the first mismatch.
    /// </summary>
    public bool Equals(ActivityIrregularStartEvent obj, System.Collections.IEqualityComparer comp)
    {
        if (this.actIdValue == obj.actIdValue)
        {
            if (this.trueBeforeActualStartValue == obj.trueBeforeActualStartValue)
            {
                if (this.beforeActualStartValue == obj.beforeActualStartValue)
                {
                    return this.afterActualStartValue == obj.afterActualStartValue;
                }
                return false;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// IEquatable path used by generic collections; it uses the same four-field test.
    /// </summary>
    public bool Equals(ActivityIrregularStartEvent obj)
    {
        if (this.actIdValue == obj.actIdValue)
        {
            if (this.trueBeforeActualStartValue == obj.trueBeforeActualStartValue)
            {
                if (this.beforeActualStartValue == obj.beforeActualStartValue)
                {
                    return this.afterActualStartValue == obj.afterActualStartValue;
                }
                return false;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Type test first, so null or a foreign type yields false rather than an exception.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is ActivityIrregularStartEvent)
        {
            ActivityIrregularStartEvent other = ((ActivityIrregularStartEvent)obj);
            return this.Equals(other);
        }
        return false;
    }
}

/// <summary>
/// Finish counterpart of the irregular start record: the same four-int shape and the same rules,
/// applied to finish-time values.
/// </summary>
[Serializable, Microsoft.FSharp.Core.StructAttribute(), Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public readonly struct ActivityIrregularFinishEvent : IEquatable<ActivityIrregularFinishEvent>, System.Collections.IStructuralEquatable, IComparable<ActivityIrregularFinishEvent>, System.IComparable, System.Collections.IStructuralComparable
{
    /// <summary>
    /// Debugger-hidden backing fields; the public properties carry the same values.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int actIdValue;

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int trueBeforeActualFinishValue;

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int beforeActualFinishValue;

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int afterActualFinishValue;

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int actId
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
            return this.actIdValue;
        }
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int trueBeforeActualFinish
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
            return this.trueBeforeActualFinishValue;
        }
    }

    /// <summary>
    /// F# field index 2; it ranks third in comparison.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public int beforeActualFinish
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
            return this.beforeActualFinishValue;
        }
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public int afterActualFinish
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
            return this.afterActualFinishValue;
        }
    }

    /// <summary>
    /// Keeps all fields and properties through trimming for the reflection-based %+A printing; the
    /// constructor stores all four values unchecked.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ActivityIrregularFinishEvent))]
    public ActivityIrregularFinishEvent(int actId, int trueBeforeActualFinish, int beforeActualFinish, int afterActualFinish)
    {
        this.actIdValue = actId;
        this.trueBeforeActualFinishValue = trueBeforeActualFinish;
        this.beforeActualFinishValue = beforeActualFinish;
        this.afterActualFinishValue = afterActualFinish;
    }

    /// <summary>
    /// Prints the record with field names through F# structured formatting.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ActivityIrregularFinishEvent, string>, Unit, string, string, ActivityIrregularFinishEvent>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Compares actId, trueBeforeActualFinish, beforeActualFinish, then afterActualFinish. For
    /// example, (3,0,0,8) against (3,0,0,2) ties on the first three fields and returns 1 from the
    /// last.
    /// </summary>
    public int CompareTo(ActivityIrregularFinishEvent obj)
    {
        int left = this.actIdValue;
        int right = obj.actIdValue;
        int result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.trueBeforeActualFinishValue;
        right = obj.trueBeforeActualFinishValue;
        result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.beforeActualFinishValue;
        right = obj.beforeActualFinishValue;
        result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.afterActualFinishValue;
        right = obj.afterActualFinishValue;
        return (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
    }

    /// <summary>
    /// Cast unboxes obj; a wrong type or null throws instead of returning a value.
    /// </summary>
    public int CompareTo(object obj)
    {
        return this.CompareTo((ActivityIrregularFinishEvent)obj);
    }

    /// <summary>
    /// Identical ordering to the typed overload; comp is ignored.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        ActivityIrregularFinishEvent other = ((ActivityIrregularFinishEvent)obj);
        int result;
        int left = this.actIdValue;
        int right = other.actIdValue;
        result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.trueBeforeActualFinishValue;
        right = other.trueBeforeActualFinishValue;
        result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.beforeActualFinishValue;
        right = other.beforeActualFinishValue;
        result = (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        if (result < 0)
        {
            return result;
        }
        if (result > 0)
        {
            return result;
        }
        left = this.afterActualFinishValue;
        right = other.afterActualFinishValue;
        return (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
    }

    /// <summary>
    /// Mixes afterActualFinish first and actId last; equal records always produce equal hashes.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        int hash = 0;
        hash = -1640531527 + this.afterActualFinishValue + ((hash << 6) + (hash >> 2));
        hash = -1640531527 + this.beforeActualFinishValue + ((hash << 6) + (hash >> 2));
        hash = -1640531527 + this.trueBeforeActualFinishValue + ((hash << 6) + (hash >> 2));
        hash = -1640531527 + this.actIdValue + ((hash << 6) + (hash >> 2));
        return hash;
    }

    public override int GetHashCode()
    {
        System.Collections.IEqualityComparer equalityComparer = LanguagePrimitives.GenericEqualityComparer;
        return this.GetHashCode(equalityComparer);
    }

    /// <summary>
    /// Returns false for null or another type.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        if (obj is ActivityIrregularFinishEvent)
        {
            ActivityIrregularFinishEvent other = ((ActivityIrregularFinishEvent)obj);
            return this.Equals(other, comp);
        }
        return false;
    }

    /// <summary>
    /// True only when all four fields match, checked in declaration order.
    /// </summary>
    public bool Equals(ActivityIrregularFinishEvent obj, System.Collections.IEqualityComparer comp)
    {
        if (this.actIdValue == obj.actIdValue)
        {
            if (this.trueBeforeActualFinishValue == obj.trueBeforeActualFinishValue)
            {
                if (this.beforeActualFinishValue == obj.beforeActualFinishValue)
                {
                    return this.afterActualFinishValue == obj.afterActualFinishValue;
                }
                return false;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Typed IEquatable check with the same four-field rule.
    /// </summary>
    public bool Equals(ActivityIrregularFinishEvent obj)
    {
        if (this.actIdValue == obj.actIdValue)
        {
            if (this.trueBeforeActualFinishValue == obj.trueBeforeActualFinishValue)
            {
                if (this.beforeActualFinishValue == obj.beforeActualFinishValue)
                {
                    return this.afterActualFinishValue == obj.afterActualFinishValue;
                }
                return false;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Tests the type before unboxing, so mismatched input yields false.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is ActivityIrregularFinishEvent)
        {
            ActivityIrregularFinishEvent other = ((ActivityIrregularFinishEvent)obj);
            return this.Equals(other);
        }
        return false;
    }
}
