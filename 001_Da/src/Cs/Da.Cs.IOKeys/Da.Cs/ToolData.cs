/*
 * Holds four values (a column header node id, a revision kind, a revision count and a description)
 * and gives them value semantics. Equality, hashing and ordering all read the same four fields, so
 * two instances with equal fields compare equal, hash alike and sort next to each other. The
 * overloads that take an IEqualityComparer or IComparer pass it down to the kind and the
 * description, while the two ints are compared directly. Ordering is lexicographic: node id first,
 * then kind, then count, then description. IsSortable and Discriminant read only the kind.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Da
{
    /// <summary>
    /// Marked as a record type through CompilationMapping, and the CompilationMapping indices on
    /// the properties below fix the field order 0 to 3 that the F# library uses when it formats or
    /// reflects over the record.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ScheduleRevisionGroupProps : IEquatable<ScheduleRevisionGroupProps>, IStructuralEquatable, IComparable<ScheduleRevisionGroupProps>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Each backing field is readonly and assigned only in the constructor, and the properties
        /// only return it, so none of these fields can change after construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _columnHeaderNodeId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly SyntheticEventKind _revisionKind;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _numRevisions;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TimelineNodeDescription _description;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int columnHeaderNodeId
        {
            [DebuggerNonUserCode]
            get
            {
                return _columnHeaderNodeId;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public SyntheticEventKind revisionKind
        {
            [DebuggerNonUserCode]
            get
            {
                return _revisionKind;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int numRevisions
        {
            [DebuggerNonUserCode]
            get
            {
                return _numRevisions;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public TimelineNodeDescription description
        {
            [DebuggerNonUserCode]
            get
            {
                return _description;
            }
        }

        /// <summary>
        /// DynamicDependency tells the .NET trimmer to keep every public and non-public field and
        /// property of this type. The reflection-based "%+A" printing in ToString reads them at run
        /// time.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(
            System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
            | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
            | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
            | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(ScheduleRevisionGroupProps))]
        public ScheduleRevisionGroupProps(int columnHeaderNodeId, SyntheticEventKind revisionKind, int numRevisions, TimelineNodeDescription description)
        {
            // Stores the arguments exactly as given, with no range or consistency checks, so a
            // negative count or node id is kept as is.
            _columnHeaderNodeId = columnHeaderNodeId;
            _revisionKind = revisionKind;
            _numRevisions = numRevisions;
            _description = description;
        }

        public override string ToString()
        {
            // Uses the F# "%+A" structured format, which prints the record with its field names
            // and values.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ScheduleRevisionGroupProps, string>>(
                new PrintfFormat<FSharpFunc<ScheduleRevisionGroupProps, string>, Unit, string, string, ScheduleRevisionGroupProps>("%+A")
                ).Invoke(this);
        }

        /// <summary>
        /// Orders by node id, then kind, then count, then description, and returns at the first
        /// field that differs. For example, node ids 3 and 5 give -1 at once, whatever the other
        /// fields hold.
        /// </summary>
        public int CompareTo(ScheduleRevisionGroupProps obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = 0;
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    int num2 = _columnHeaderNodeId;
                    int num3 = obj._columnHeaderNodeId;
                    // Builds the sign from two comparisons rather than by subtracting. For 3
                    // against 5 this gives 0 - 1 = -1, and int.MinValue against 1 still gives -1,
                    // where a subtraction would overflow.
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
                    SyntheticEventKind syntheticEventKind = _revisionKind;
                    SyntheticEventKind obj2 = obj._revisionKind;
                    // The kind decides its own ordering, using F#'s generic comparer for anything
                    // nested inside it.
                    num2 = syntheticEventKind.CompareTo(obj2, genericComparer);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    genericComparer = LanguagePrimitives.GenericComparer;
                    int num4 = _numRevisions;
                    int num5 = obj._numRevisions;
                    num3 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    genericComparer = LanguagePrimitives.GenericComparer;
                    TimelineNodeDescription timelineNodeDescription = _description;
                    TimelineNodeDescription obj3 = obj._description;
                    return timelineNodeDescription.CompareTo(obj3, genericComparer);
                }
                // A null argument sorts before any instance, so a non-null this compared with null
                // returns 1. The branches below return -1 and 0 for the mirrored cases.
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// The cast succeeds for null, which then sorts first. Any object that is not a
        /// ScheduleRevisionGroupProps throws InvalidCastException instead of returning a result.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((ScheduleRevisionGroupProps)obj);
        }

        /// <summary>
        /// Follows the same field order and null rules as the typed CompareTo, but hands the
        /// caller's comparer to the kind and the description instead of the generic one.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ScheduleRevisionGroupProps obj2 = (ScheduleRevisionGroupProps)obj;
            if (this != null)
            {
                if ((ScheduleRevisionGroupProps)obj != null)
                {
                    int num = 0;
                    int num2 = _columnHeaderNodeId;
                    int num3 = obj2._columnHeaderNodeId;
                    num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    SyntheticEventKind syntheticEventKind = _revisionKind;
                    SyntheticEventKind obj3 = obj2._revisionKind;
                    num2 = syntheticEventKind.CompareTo(obj3, comp);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    int num4 = _numRevisions;
                    int num5 = obj2._numRevisions;
                    num3 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    TimelineNodeDescription timelineNodeDescription = _description;
                    TimelineNodeDescription obj4 = obj2._description;
                    return timelineNodeDescription.CompareTo(obj4, comp);
                }
                return 1;
            }
            if ((ScheduleRevisionGroupProps)obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Combines the fields in the reverse of their declared order: description, count, kind,
        /// then node id. Each step computes the fixed constant plus the field's hash plus (num
        /// &lt;&lt; 6) plus (num &gt;&gt; 2), which mixes the running value into the next one.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                int num2 = -1640531527;
                TimelineNodeDescription timelineNodeDescription = _description;
                // num starts at 0, so this first step is just the constant plus the description's
                // hash. If that hash were 10, num would become -1640531517, and the next step
                // would add the count and the shifted value of that result.
                num = num2 + (timelineNodeDescription.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (_numRevisions + ((num << 6) + (num >> 2)));
                int num3 = -1640531527;
                SyntheticEventKind syntheticEventKind = _revisionKind;
                num = num3 + (syntheticEventKind.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (_columnHeaderNodeId + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            // Uses F#'s generic equality comparer, so the default hash agrees with the default
            // Equals, which compares the same four fields.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Checks the cheap int fields before the kind, and the kind before the description, and
        /// stops at the first mismatch. A null argument is never equal to an instance.
        /// </summary>
        public bool Equals(ScheduleRevisionGroupProps obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (_columnHeaderNodeId == obj._columnHeaderNodeId)
                    {
                        SyntheticEventKind syntheticEventKind = _revisionKind;
                        SyntheticEventKind x = obj._revisionKind;
                        if (syntheticEventKind.Equals(x, comp))
                        {
                            if (_numRevisions == obj._numRevisions)
                            {
                                TimelineNodeDescription timelineNodeDescription = _description;
                                TimelineNodeDescription y = obj._description;
                                return timelineNodeDescription.Equals(y, comp);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // Any argument that is null or of another type fails the as-cast and gives false
            // without using comp.
            ScheduleRevisionGroupProps scheduleRevisionGroupProps = obj as ScheduleRevisionGroupProps;
            if (scheduleRevisionGroupProps != null)
            {
                return Equals(scheduleRevisionGroupProps, comp);
            }
            return false;
        }

        /// <summary>
        /// Only the kind decides this. The union tags 1, 15, 16 and 17 return false, and every
        /// other tag returns true.
        /// </summary>
        public bool IsSortable
        {
            get
            {
                SyntheticEventKind syntheticEventKind = _revisionKind;
                switch (syntheticEventKind.Tag)
                {
                    case 1:
                    case 15:
                    case 16:
                    case 17:
                        return false;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Converts the kind to the shared enum through SyntheticEventKindModule.toSharedEnum, so
        /// callers outside this module can switch on it.
        /// </summary>
        public Da.Shared.RevisionKind Discriminant => SyntheticEventKindModule.toSharedEnum(_revisionKind);

        /// <summary>
        /// Has the same field order and short-circuiting as the comparer overload, but uses each
        /// field's own Equals. That keeps it consistent with GetHashCode() and with the HashSet or
        /// Dictionary lookups that rely on both.
        /// </summary>
        public bool Equals(ScheduleRevisionGroupProps obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (_columnHeaderNodeId == obj._columnHeaderNodeId)
                    {
                        SyntheticEventKind syntheticEventKind = _revisionKind;
                        if (syntheticEventKind.Equals(obj._revisionKind))
                        {
                            if (_numRevisions == obj._numRevisions)
                            {
                                TimelineNodeDescription timelineNodeDescription = _description;
                                return timelineNodeDescription.Equals(obj._description);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        public sealed override bool Equals(object obj)
        {
            // Routes to the typed Equals when the object is this type. Null or any other type
            // returns false.
            ScheduleRevisionGroupProps scheduleRevisionGroupProps = obj as ScheduleRevisionGroupProps;
            if (scheduleRevisionGroupProps != null)
            {
                return Equals(scheduleRevisionGroupProps);
            }
            return false;
        }
    }
}
