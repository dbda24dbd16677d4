/*
 * Defines four immutable event records about schedule changes: a structure change batch tied to a
 * project, a set of batches inverted between two structure ids, a calendar edit with version and
 * processed ids before and after, and an activity moved between calendars. Each record takes all
 * its values in the constructor and exposes them through read-only properties over debugger-hidden
 * backing fields. Equality, hashing and ordering are structural: events match when every field
 * matches, and ordering walks the fields in declaration order, returning at the first difference.
 * ToString hands the event to F# structured printing, and the mapping attributes let F# reflection
 * treat each type as a record with numbered fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da;


/// <summary>
/// Small event indicating that an activity structure was changed by some operation.
/// </summary>
/// <param name="sourceProject">The project that triggered the change</param>
/// <param name="batch">Containing the changes</param>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class StructureChangedEvent : IEquatable<StructureChangedEvent>, IStructuralEquatable
, IComparable<StructureChangedEvent>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Backing fields are set once in the constructor and hidden from the debugger view, so a
    /// debugger shows only the properties below.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _sourceProject;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ScheduleStructure.StructureChangeBatch _batch;

    /// <summary>
    /// The Field index gives this property's position among the record fields, 0 here and 1 for
    /// batch, which is the order F# reflection and the printed text follow.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int sourceProject
    {
        [DebuggerNonUserCode]
        get
        {
            return this._sourceProject;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public ScheduleStructure.StructureChangeBatch batch
    {
        [DebuggerNonUserCode]
        get
        {
            return this._batch;
        }
    }

    /// <summary>
    /// DynamicDependency keeps this type's fields and properties from being trimmed away, because
    /// the reflection-based printing in ToString reads them at run time.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(StructureChangedEvent))]
    public StructureChangedEvent(int sourceProject, ScheduleStructure.StructureChangeBatch batch)
    {
        this._sourceProject = sourceProject;
        this._batch = batch;
    }

    public override string ToString()
    {
        // The %+A format renders the record through F# structured printing, listing each field
        // with its value in Field order.
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<
            FSharpFunc<StructureChangedEvent, string>
            , Unit, string, string, StructureChangedEvent>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by sourceProject first and consults the batch only when the projects tie; a null
    /// argument sorts before this instance, so the result is 1.
    /// </summary>
    public int CompareTo(StructureChangedEvent obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int num;
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                int num2 = _sourceProject;
                int num3 = obj._sourceProject;
                // Gives the sign of the difference without subtracting: 7 against 3 gives 1 - 0 =
                // 1, and int.MaxValue against -1 still gives 1, where num2 - num3 would wrap to a
                // negative value.
                num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                genericComparer = LanguagePrimitives.GenericComparer;
                ScheduleStructure.StructureChangeBatch structureChangeBatch = _batch;
                ScheduleStructure.StructureChangeBatch obj2 = obj._batch;
                // Ties on project are settled by the batch's comparer-aware CompareTo, which is
                // handed F#'s generic comparer.
                return structureChangeBatch.CompareTo((object?) obj2, genericComparer);
            }

            return 1;
        }

        if (obj != null)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Casts to the record type, so a null argument follows the null rule of the typed overload,
    /// while an object of another type throws InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((StructureChangedEvent)obj);
    }

    /// <summary>
    /// Same field order as the typed overload, but the caller's comparer is passed on to the batch
    /// comparison instead of F#'s generic comparer.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        StructureChangedEvent structureChangedEvent = (StructureChangedEvent)obj;
        if (this != null)
        {
            if ((StructureChangedEvent)obj != null)
            {
                int num;
                int num2 = _sourceProject;
                int num3 = structureChangedEvent._sourceProject;
                num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                ScheduleStructure.StructureChangeBatch structureChangeBatch = _batch;
                ScheduleStructure.StructureChangeBatch obj2 = structureChangedEvent._batch;
                return structureChangeBatch.CompareTo((object?) obj2, comp);
            }

            return 1;
        }

        if ((StructureChangedEvent)obj != null)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Folds the fields into a running value: each step adds the field's hash, the current value
    /// shifted left by 6 plus shifted right by 2, and a fixed constant. Fields go in reverse
    /// declaration order, so the batch is mixed first and sourceProject last; with num starting at
    /// 0, the first step yields the constant plus the batch hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            int num = 0;
            num = -1640531527 + (_batch.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_sourceProject + ((num << 6) + (num >> 2)));
            return num;
        }

        return 0;
    }

    /// <summary>
    /// Delegates to the comparer overload with F#'s generic equality comparer, so the default hash
    /// is the comparer-aware hash under that comparer.
    /// </summary>
    public override sealed int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Project ids are compared as plain ints first; only when they match is the batch check run,
    /// with the caller's comparer. A null argument is never equal.
    /// </summary>
    public bool Equals(StructureChangedEvent obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (_sourceProject == obj._sourceProject)
                {
                    ScheduleStructure.StructureChangeBatch structureChangeBatch = _batch;
                    ScheduleStructure.StructureChangeBatch obj2 = obj._batch;
                    return structureChangeBatch.Equals(obj2, comp);
                }

                return false;
            }

            return false;
        }

        return !(obj != null);
    }

    /// <summary>
    /// Same checks and order as the comparer overload, except that the batch is compared with its
    /// own Equals.
    /// </summary>
    public bool Equals(StructureChangedEvent obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (_sourceProject == obj._sourceProject)
                {
                    return _batch.Equals(obj._batch);
                }

                return false;
            }

            return false;
        }

        return !(obj != null);
    }

    /// <summary>
    /// The as-cast turns null or an object of another type into false instead of throwing, unlike
    /// the CompareTo(object) overloads.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        StructureChangedEvent structureChangedEvent = obj as StructureChangedEvent;
        if (structureChangedEvent != null)
        {
            return Equals(structureChangedEvent, comp);
        }

        return false;
    }

    /// <summary>
    /// Null and other types give false; a matching type goes to the typed Equals, which checks
    /// sourceProject and then the batch.
    /// </summary>
    public override sealed bool Equals(object obj)
    {
        StructureChangedEvent structureChangedEvent = obj as StructureChangedEvent;
        if (structureChangedEvent != null)
        {
            return Equals(structureChangedEvent);
        }

        return false;
    }
}

/// <summary>
/// Small event indicating that a new structure was inverted by some operation.
/// </summary>
/// <param name="sourceProject">The project that triggered the change</param>
/// <param name="batches">Batches that were reverted</param>
/// <param name="beforeStructure">Structure id before the changes</param>
/// <param name="afterStructure">Structure id after the changes</param>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class StructureInvertedEvent : IEquatable<StructureInvertedEvent>, IStructuralEquatable
, IComparable<StructureInvertedEvent>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Fields are set once by the constructor and hidden from the debugger; the properties expose
    /// them as record fields 0 to 3.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _sourceProject;

    /// <summary>
    /// The array is stored and returned as the same reference, not copied, so changing its elements
    /// later also changes this event's equality, ordering and hash.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ScheduleStructure.StructureChangeBatch[] _batches;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _beforeStructure;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _afterStructure;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int sourceProject
    {
        [DebuggerNonUserCode]
        get
        {
            return this._sourceProject;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public ScheduleStructure.StructureChangeBatch[] batches
    {
        [DebuggerNonUserCode]
        get
        {
            return this._batches;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int beforeStructure
    {
        [DebuggerNonUserCode]
        get
        {
            return this._beforeStructure;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int afterStructure
    {
        [DebuggerNonUserCode]
        get
        {
            return this._afterStructure;
        }
    }

    /// <summary>
    /// DynamicDependency keeps fields and properties from being trimmed, since ToString's
    /// structured printing reads them through reflection.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(StructureInvertedEvent))]
    public StructureInvertedEvent(int sourceProject, ScheduleStructure.StructureChangeBatch[] batches, int beforeStructure, int afterStructure)
    {
        this._sourceProject = sourceProject;
        this._batches = batches;
        this._beforeStructure = beforeStructure;
        this._afterStructure = afterStructure;
    }

    public override string ToString()
    {
        // Prints all four fields by name, including the contents of the batches array, through F#
        // structured formatting.
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<
            FSharpFunc<StructureInvertedEvent, string>
            , Unit, string, string, StructureInvertedEvent>("%+A")).Invoke(this);
    }

    /// <summary>
    /// A non-null argument goes to CompareFields with F#'s generic comparer; a null argument sorts
    /// first, giving 1.
    /// </summary>
    public int CompareTo(StructureInvertedEvent obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                return CompareFields(obj, LanguagePrimitives.GenericComparer);
            }

            return 1;
        }

        if (obj != null)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// The cast sends null through the null rule of the typed overload and throws
    /// InvalidCastException for an object of another type.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((StructureInvertedEvent)obj);
    }

    /// <summary>
    /// The caller's comparer reaches CompareFields, where it is used only for the batches array;
    /// the three int fields compare the same either way.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        StructureInvertedEvent structureInvertedEvent = (StructureInvertedEvent)obj;
        if (this != null)
        {
            if (structureInvertedEvent != null)
            {
                return CompareFields(structureInvertedEvent, comp);
            }

            return 1;
        }

        if ((StructureInvertedEvent)obj != null)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Shared ordering for both CompareTo overloads: sourceProject, then batches, then
    /// beforeStructure, then afterStructure, returning at the first nonzero result. For example,
    /// two events equal in project and batches with beforeStructure 4 and 9 give -1 without reading
    /// afterStructure.
    /// </summary>
    private int CompareFields(StructureInvertedEvent other, IComparer comp)
    {
        int num;
        int num2 = _sourceProject;
        int num3 = other._sourceProject;
        num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
        if (num < 0)
        {
            return num;
        }

        if (num > 0)
        {
            return num;
        }

        // FSharp.Core compares the two arrays structurally, with comp applied to the elements,
        // rather than comparing the array references.
        num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, _batches, other._batches);
        if (num < 0)
        {
            return num;
        }

        if (num > 0)
        {
            return num;
        }

        // The same sign-of-difference form as for sourceProject, which avoids the overflow that
        // subtracting two extreme ints would cause.
        num2 = _beforeStructure;
        num3 = other._beforeStructure;
        num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
        if (num < 0)
        {
            return num;
        }

        if (num > 0)
        {
            return num;
        }

        num2 = _afterStructure;
        num3 = other._afterStructure;
        return ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
    }

    /// <summary>
    /// Four mixing steps in reverse field order: afterStructure first, then beforeStructure, then
    /// the batches array's hash under comp, with sourceProject last. The array's hash comes from
    /// FSharp.Core's structural hashing of its contents rather than from its reference.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            int num = 0;
            num = -1640531527 + (_afterStructure + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_beforeStructure + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _batches) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_sourceProject + ((num << 6) + (num >> 2)));
            return num;
        }

        return 0;
    }

    public override sealed int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Fields are checked in declaration order and the method stops at the first mismatch; the
    /// arrays are compared element by element through the caller's comparer.
    /// </summary>
    public bool Equals(StructureInvertedEvent obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (_sourceProject == obj._sourceProject)
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _batches, obj._batches))
                    {
                        if (_beforeStructure == obj._beforeStructure)
                        {
                            return _afterStructure == obj._afterStructure;
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        return !(obj != null);
    }

    /// <summary>
    /// Same order of checks as the comparer overload, but the arrays are compared with
    /// FSharp.Core's ER structural equality instead of a caller comparer.
    /// </summary>
    public bool Equals(StructureInvertedEvent obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (_sourceProject == obj._sourceProject)
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_batches, obj._batches))
                    {
                        if (_beforeStructure == obj._beforeStructure)
                        {
                            return _afterStructure == obj._afterStructure;
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        return !(obj != null);
    }

    /// <summary>
    /// Null and other types give false rather than throwing; a matching type goes to the
    /// comparer-aware typed Equals.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        StructureInvertedEvent structureInvertedEvent = obj as StructureInvertedEvent;
        if (structureInvertedEvent != null)
        {
            return Equals(structureInvertedEvent, comp);
        }

        return false;
    }

    /// <summary>
    /// Null and other types give false; a matching type is checked field by field by the typed
    /// Equals.
    /// </summary>
    public override sealed bool Equals(object obj)
    {
        StructureInvertedEvent structureInvertedEvent = obj as StructureInvertedEvent;
        if (structureInvertedEvent != null)
        {
            return Equals(structureInvertedEvent);
        }

        return false;
    }
}

/// <summary>
/// Generated when a calendar is edited.
/// </summary>
/// <param name="beforeVersionId">The version prior to the change.</param>
/// <param name="beforeProcessedId">The lastSequenceId before the edit.</param>
/// <param name="afterVersionId">The version after the change if it suceeded.</param>
/// <param name="afterProcessedId">The lastSequenceId after the change if it suceeded.</param>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class CalendarEditedEvent : IEquatable<CalendarEditedEvent>, IStructuralEquatable
, IComparable<CalendarEditedEvent>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Five int fields; ordering, equality and hashing treat them as plain integers, so the
    /// comparer arguments of the overloads below never change an outcome for this type.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _calId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _beforeVersionId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _beforeProcessedId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _afterVersionId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _afterProcessedId;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int calId
    {
        [DebuggerNonUserCode]
        get
        {
            return this._calId;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int beforeVersionId
    {
        [DebuggerNonUserCode]
        get
        {
            return this._beforeVersionId;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int beforeProcessedId
    {
        [DebuggerNonUserCode]
        get
        {
            return this._beforeProcessedId;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int afterVersionId
    {
        [DebuggerNonUserCode]
        get
        {
            return this._afterVersionId;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public int afterProcessedId
    {
        [DebuggerNonUserCode]
        get
        {
            return this._afterProcessedId;
        }
    }

    /// <summary>
    /// Arguments are stored in the same order as Field indices 0 to 4; since all five are ints,
    /// swapping the before and after ids at a call site is not caught here.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CalendarEditedEvent))]
    public CalendarEditedEvent(int calId, int beforeVersionId, int beforeProcessedId, int afterVersionId, int afterProcessedId)
    {
        this._calId = calId;
        this._beforeVersionId = beforeVersionId;
        this._beforeProcessedId = beforeProcessedId;
        this._afterVersionId = afterVersionId;
        this._afterProcessedId = afterProcessedId;
    }

    public override string ToString()
    {
        // Prints the calendar id and the four version and processed ids by name through F#
        // structured formatting.
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<
            FSharpFunc<CalendarEditedEvent, string>
            , Unit, string, string, CalendarEditedEvent>("%+A")).Invoke(this);
    }

    /// <summary>
    /// calId decides first; only when the calendar ids tie does CompareRemaining walk the version
    /// and processed ids. A null argument sorts first, giving 1.
    /// </summary>
    public int CompareTo(CalendarEditedEvent obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int num;
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                int num2 = _calId;
                int num3 = obj._calId;
                num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                return CompareRemaining(obj);
            }

            return 1;
        }

        if (obj != null)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// The cast sends null through the null rule above and throws InvalidCastException for an
    /// object of another type.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((CalendarEditedEvent)obj);
    }

    /// <summary>
    /// Every field is an int, so this gives the same result as the typed CompareTo for the same
    /// pair of events.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        CalendarEditedEvent calendarEditedEvent = (CalendarEditedEvent)obj;
        if (this != null)
        {
            if ((CalendarEditedEvent)obj != null)
            {
                int num;
                int num2 = _calId;
                int num3 = calendarEditedEvent._calId;
                num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                return CompareRemaining(calendarEditedEvent);
            }

            return 1;
        }

        if ((CalendarEditedEvent)obj != null)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Lexicographic order over beforeVersionId, beforeProcessedId, afterVersionId and
    /// afterProcessedId, shared by both CompareTo overloads. Example: two edits of one calendar
    /// with before versions 5 and 5 and before processed ids 12 and 10 return 1 at the second
    /// field.
    /// </summary>
    private int CompareRemaining(CalendarEditedEvent other)
    {
        int num;
        int num2 = _beforeVersionId;
        int num3 = other._beforeVersionId;
        num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
        if (num < 0)
        {
            return num;
        }

        if (num > 0)
        {
            return num;
        }

        num2 = _beforeProcessedId;
        num3 = other._beforeProcessedId;
        num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
        if (num < 0)
        {
            return num;
        }

        if (num > 0)
        {
            return num;
        }

        num2 = _afterVersionId;
        num3 = other._afterVersionId;
        num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
        if (num < 0)
        {
            return num;
        }

        if (num > 0)
        {
            return num;
        }

        num2 = _afterProcessedId;
        num3 = other._afterProcessedId;
        return ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
    }

    /// <summary>
    /// Mixes the five ints in reverse order, afterProcessedId first and calId last, with the same
    /// shift-and-constant step as the other events; with num at 0, the first step yields the
    /// constant plus afterProcessedId.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            int num = 0;
            num = -1640531527 + (_afterProcessedId + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_afterVersionId + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_beforeProcessedId + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_beforeVersionId + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_calId + ((num << 6) + (num >> 2)));
            return num;
        }

        return 0;
    }

    public override sealed int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks the five ints in field order and exits on the first mismatch, so two edits that
    /// differ only in afterProcessedId are unequal.
    /// </summary>
    public bool Equals(CalendarEditedEvent obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (_calId == obj._calId)
                {
                    if (_beforeVersionId == obj._beforeVersionId)
                    {
                        if (_beforeProcessedId == obj._beforeProcessedId)
                        {
                            if (_afterVersionId == obj._afterVersionId)
                            {
                                return _afterProcessedId == obj._afterProcessedId;
                            }

                            return false;
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        return !(obj != null);
    }

    /// <summary>
    /// Gives the same result as the comparer overload for any pair, since no field depends on a
    /// comparer.
    /// </summary>
    public bool Equals(CalendarEditedEvent obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (_calId == obj._calId)
                {
                    if (_beforeVersionId == obj._beforeVersionId)
                    {
                        if (_beforeProcessedId == obj._beforeProcessedId)
                        {
                            if (_afterVersionId == obj._afterVersionId)
                            {
                                return _afterProcessedId == obj._afterProcessedId;
                            }

                            return false;
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        return !(obj != null);
    }

    /// <summary>
    /// Null and other types give false; a matching type goes to the typed comparer overload.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        CalendarEditedEvent calendarEditedEvent = obj as CalendarEditedEvent;
        if (calendarEditedEvent != null)
        {
            return Equals(calendarEditedEvent, comp);
        }

        return false;
    }

    /// <summary>
    /// Null and other types give false instead of throwing; a matching type is checked integer by
    /// integer.
    /// </summary>
    public override sealed bool Equals(object obj)
    {
        CalendarEditedEvent calendarEditedEvent = obj as CalendarEditedEvent;
        if (calendarEditedEvent != null)
        {
            return Equals(calendarEditedEvent);
        }

        return false;
    }
}

/// <summary>
/// Indicates an activity is associated to a new calendar.
/// </summary>
/// <param name="actId">Drarotro activity id.</param>
/// <param name="beforeCal">Previous calendar id.</param>
/// <param name="afterCal">Calendar id after the change.</param>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ActivityCalendarReassignedEvent : IEquatable<ActivityCalendarReassignedEvent>, IStructuralEquatable
, IComparable<ActivityCalendarReassignedEvent>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Three int fields, each set once by the constructor and hidden from the debugger behind its
    /// read-only property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _actId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _beforeCal;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _afterCal;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int actId
    {
        [DebuggerNonUserCode]
        get
        {
            return this._actId;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int beforeCal
    {
        [DebuggerNonUserCode]
        get
        {
            return this._beforeCal;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int afterCal
    {
        [DebuggerNonUserCode]
        get
        {
            return this._afterCal;
        }
    }

    /// <summary>
    /// Arguments are stored in Field order 0 to 2; beforeCal and afterCal are both ints, so passing
    /// them in the wrong order is not detected here.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ActivityCalendarReassignedEvent))]
    public ActivityCalendarReassignedEvent(int actId, int beforeCal, int afterCal)
    {
        this._actId = actId;
        this._beforeCal = beforeCal;
        this._afterCal = afterCal;
    }

    public override string ToString()
    {
        // Prints actId, beforeCal and afterCal by name through F# structured formatting.
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<
            FSharpFunc<ActivityCalendarReassignedEvent, string>
            , Unit, string, string, ActivityCalendarReassignedEvent>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by actId, then beforeCal, then afterCal. For actId 3 against 3 and beforeCal 1
    /// against 2 the result is -1, and afterCal is not read; a null argument gives 1.
    /// </summary>
    public int CompareTo(ActivityCalendarReassignedEvent obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int num;
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                int num2 = _actId;
                int num3 = obj._actId;
                num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                genericComparer = LanguagePrimitives.GenericComparer;
                num2 = _beforeCal;
                num3 = obj._beforeCal;
                num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                genericComparer = LanguagePrimitives.GenericComparer;
                num2 = _afterCal;
                num3 = obj._afterCal;
                return ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
            }

            return 1;
        }

        if (obj != null)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// The cast sends null through the null rule above and throws InvalidCastException for an
    /// object of another type.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((ActivityCalendarReassignedEvent)obj);
    }

    /// <summary>
    /// All three fields are ints, so the result matches the typed CompareTo for the same pair
    /// regardless of comp.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        ActivityCalendarReassignedEvent activityCalendarReassignedEvent = (ActivityCalendarReassignedEvent)obj;
        if (this != null)
        {
            if ((ActivityCalendarReassignedEvent)obj != null)
            {
                int num;
                int num2 = _actId;
                int num3 = activityCalendarReassignedEvent._actId;
                num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                num2 = _beforeCal;
                num3 = activityCalendarReassignedEvent._beforeCal;
                num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                num2 = _afterCal;
                num3 = activityCalendarReassignedEvent._afterCal;
                return ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
            }

            return 1;
        }

        if ((ActivityCalendarReassignedEvent)obj != null)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Mixes afterCal, then beforeCal, then actId with the shift-and-constant step used by the
    /// other events; with num at 0, the first step yields the constant plus afterCal.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            int num = 0;
            num = -1640531527 + (_afterCal + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_beforeCal + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_actId + ((num << 6) + (num >> 2)));
            return num;
        }

        return 0;
    }

    public override sealed int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares actId, beforeCal and afterCal in that order and stops at the first mismatch; a null
    /// argument is never equal.
    /// </summary>
    public bool Equals(ActivityCalendarReassignedEvent obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (_actId == obj._actId)
                {
                    if (_beforeCal == obj._beforeCal)
                    {
                        return _afterCal == obj._afterCal;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        return !(obj != null);
    }

    /// <summary>
    /// Same result as the comparer overload for any pair, since every field is a plain int.
    /// </summary>
    public bool Equals(ActivityCalendarReassignedEvent obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (_actId == obj._actId)
                {
                    if (_beforeCal == obj._beforeCal)
                    {
                        return _afterCal == obj._afterCal;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        return !(obj != null);
    }

    /// <summary>
    /// Null and other types give false; a matching type goes to the typed comparer overload.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        ActivityCalendarReassignedEvent activityCalendarReassignedEvent = obj as ActivityCalendarReassignedEvent;
        if (activityCalendarReassignedEvent != null)
        {
            return Equals(activityCalendarReassignedEvent, comp);
        }

        return false;
    }

    /// <summary>
    /// Null and other types give false instead of throwing; a matching type is compared field by
    /// field.
    /// </summary>
    public override sealed bool Equals(object obj)
    {
        ActivityCalendarReassignedEvent activityCalendarReassignedEvent = obj as ActivityCalendarReassignedEvent;
        if (activityCalendarReassignedEvent != null)
        {
            return Equals(activityCalendarReassignedEvent);
        }

        return false;
    }
}
