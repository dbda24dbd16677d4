/*
 * Defines two data shapes inside the Customization module: a two-case value union,
 * SyntheticEventSlot, and CustomizedDiff, an immutable record that bundles an id, two schedule
 * snapshots, a structure value, several arrays of activity events, an integer array, synthetic
 * batches and two sets of activity ids. The union keeps its case in an integer tag next to a
 * single item field. Every ordering, hashing and equality method reads that tag first and looks at
 * the item only for the case that carries one. CustomizedDiff only stores and exposes what its
 * constructor is given. Both types format themselves through FSharp.Core's structured printing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Customization
    {
        /// <summary>
        /// A value-type union with two cases chosen by _tag: 0 carries a SyntheticEvent in item,
        /// and 1 (RemDurationUpdates) carries nothing and leaves item null. Because it is a struct,
        /// default(SyntheticEventSlot) has tag 0 and a null item.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        [Struct]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public struct SyntheticEventSlot : IEquatable<Customization.SyntheticEventSlot>, IComparable, IComparable<Customization.SyntheticEventSlot>, IStructuralEquatable, IStructuralComparable
        {
            /// <summary>
            /// Payload for case 0 only; values built by the internal constructor keep it null.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent item;

            /// <summary>
            /// Case selector, 0 for the SyntheticEvent case and 1 for RemDurationUpdates;
            /// CompareTo, GetHashCode and Equals all branch on it before touching item.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _tag;

            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            public static Customization.SyntheticEventSlot NewSyntheticEvent(SyntheticEvent item)
            {
                // Starting from default leaves _tag at 0, which is what marks the result as the
                // SyntheticEvent case, so no explicit tag assignment is needed.
                Customization.SyntheticEventSlot result = default(Customization.SyntheticEventSlot);
                result.item = item;
                return result;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsSyntheticEvent
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._tag == 0;
                }
            }

            /// <summary>
            /// Builds a fresh tag-1 value on every read; since equality compares only tags for this
            /// case, every such value equals every other.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static Customization.SyntheticEventSlot RemDurationUpdates
            {
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                get
                {
                    return new Customization.SyntheticEventSlot(1);
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsRemDurationUpdates
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._tag == 1;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public SyntheticEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }

            /// <summary>
            /// Sets only the tag and clears item, for the case that carries no payload; within this
            /// type the only caller passes 1.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEventSlot))]
            [DebuggerNonUserCode]
            internal SyntheticEventSlot(int _tag)
            {
                this.item = null;
                this._tag = _tag;
            }

            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                // Formats with FSharp.Core's structured printer using the %+0.8A pattern; the
                // DebuggerDisplay attribute on the struct calls this to render values in the
                // debugger.
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SyntheticEventSlot, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._tag;
                }
            }

            public override string ToString()
            {
                // Uses the %+A structured format, so the text shows the case name and, for case 0,
                // the printed item.
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SyntheticEventSlot, string>, Unit, string, string, SyntheticEventSlot>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by tag first, so every SyntheticEvent value sorts before RemDurationUpdates:
            /// comparing tag 0 with tag 1 returns 0 - 1 = -1. Within case 0 the items decide, using
            /// FSharp.Core's generic comparer. Two RemDurationUpdates values compare as 0.
            /// </summary>
            public int CompareTo(Customization.SyntheticEventSlot obj)
            {
                int tag = this._tag;
                int tag2 = obj._tag;
                if (tag != tag2)
                {
                    return tag - tag2;
                }
                if (this.Tag == 0)
                {
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    SyntheticEvent syntheticEvent = this.item;
                    SyntheticEvent syntheticEvent2 = obj.item;
                    return syntheticEvent.CompareTo(syntheticEvent2, genericComparer);
                }
                return 0;
            }

            /// <summary>
            /// Unboxes obj directly, so a boxed value of another type throws InvalidCastException
            /// and null throws NullReferenceException instead of returning a sign.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((Customization.SyntheticEventSlot)obj);
            }

            /// <summary>
            /// Same ordering as the typed overload, but passes the caller's comparer down to the
            /// item comparison instead of the generic one; the same unboxing rule applies to obj.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                Customization.SyntheticEventSlot syntheticEventSlot = (Customization.SyntheticEventSlot)obj;
                int tag = this._tag;
                int tag2 = syntheticEventSlot._tag;
                if (tag != tag2)
                {
                    return tag - tag2;
                }
                if (this.Tag == 0)
                {
                    SyntheticEvent syntheticEvent = this.item;
                    SyntheticEvent syntheticEvent2 = syntheticEventSlot.item;
                    return syntheticEvent.CompareTo(syntheticEvent2, comp);
                }
                return 0;
            }

            /// <summary>
            /// Case 1 hashes to its tag, 1. Case 0 adds the fixed constant -1640531527 to the
            /// item's hash. Because num is zero, the shift terms add nothing: an item hash of 10
            /// gives -1640531517.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                if (this.Tag != 0)
                {
                    return this._tag;
                }
                num = 0;
                return -1640531527 + (this.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            }

            /// <summary>
            /// Delegates to the comparer overload with FSharp.Core's generic equality comparer,
            /// which keeps this hash consistent with Equals(object, IEqualityComparer) when that
            /// same comparer is used.
            /// </summary>
            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Unequal tags mean different cases and return false at once. In case 0 the items are
            /// compared with the given comparer; case 1 values are equal whenever their tags match.
            /// </summary>
            public bool Equals(Customization.SyntheticEventSlot obj, IEqualityComparer comp)
            {
                int tag = this._tag;
                int tag2 = obj._tag;
                if (tag != tag2)
                {
                    return false;
                }
                if (this.Tag == 0)
                {
                    SyntheticEvent syntheticEvent = this.item;
                    SyntheticEvent syntheticEvent2 = obj.item;
                    return syntheticEvent.Equals(syntheticEvent2, comp);
                }
                return true;
            }

            /// <summary>
            /// Any argument that is not a SyntheticEventSlot, including null, returns false instead
            /// of throwing.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (obj is Customization.SyntheticEventSlot)
                {
                    Customization.SyntheticEventSlot obj2 = (Customization.SyntheticEventSlot)obj;
                    return this.Equals(obj2, comp);
                }
                return false;
            }

            /// <summary>
            /// Same tag check as the comparer overload, but in case 0 it calls the item's own
            /// Equals with no comparer.
            /// </summary>
            public bool Equals(Customization.SyntheticEventSlot obj)
            {
                int tag = this._tag;
                int tag2 = obj._tag;
                if (tag != tag2)
                {
                    return false;
                }
                if (this.Tag == 0)
                {
                    return this.item.Equals(obj.item);
                }
                return true;
            }

            /// <summary>
            /// Boxed entry point that applies the same type test as the comparer overload and then
            /// forwards to the typed Equals.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is Customization.SyntheticEventSlot)
                {
                    return this.Equals((Customization.SyntheticEventSlot)obj);
                }
                return false;
            }
        }

        [Serializable]
        [ReferenceEquality]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed partial class CustomizedDiff
        {
            /// <summary>
            /// CustomizedDiff is marked ReferenceEquality, so two instances are equal only when
            /// they are the same object, whatever their contents. Each readonly field below is set
            /// once in the constructor and read through a property of the same name without Field.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int idField;

            /// <summary>
            /// The two snapshots are stored as given; nothing here checks how they relate to each
            /// other.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Types.ScheduleSnapshot beforeField;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Types.ScheduleSnapshot afterField;

            /// <summary>
            /// Structure value for the before side only; the record has no matching field for the
            /// after side.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ScheduleStructure.TreeifiedScheduleWithVisual beforeStructureField;

            /// <summary>
            /// readonly stops reassignment of these array fields, not writes into the arrays, so
            /// elements can still change through any reference the caller kept.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ActivityStartedEvent[] actualStartsField;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ActivityFinishedEvent[] actualFinishesField;

            /// <summary>
            /// Irregular events are held in four separate arrays: starts and finishes, each split
            /// into past and future.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ActivityIrregularStartEvent[] irregularPastActualStartsField;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ActivityIrregularFinishEvent[] irregularPastActualFinishesField;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ActivityIrregularStartEvent[] irregularFutureActualStartsField;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ActivityIrregularFinishEvent[] irregularFutureActualFinishesField;

            /// <summary>
            /// Plain int array; the record neither sorts nor checks its values.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int[] inProgressActsAtPeriodStartField;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly SyntheticBatch[] syntheticBatchesField;

            /// <summary>
            /// Two mutable HashSet&lt;int&gt; instances shared with whoever built the record, so
            /// items added elsewhere show up through these properties.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly HashSet<int> actsWithActualStartRevisionsField;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly HashSet<int> actsWithActualFinishRevisionsField;

            /// <summary>
            /// Each property returns its backing field directly, so the array and set properties
            /// hand out the stored instances rather than copies.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int id
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.idField;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Types.ScheduleSnapshot before
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.beforeField;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public Types.ScheduleSnapshot after
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.afterField;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public ScheduleStructure.TreeifiedScheduleWithVisual beforeStructure
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.beforeStructureField;
                }
            }

            /// <summary>
            /// The returned array is the same instance the constructor received; writing to it
            /// changes what every holder of this record sees.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public ActivityStartedEvent[] actualStarts
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.actualStartsField;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public ActivityFinishedEvent[] actualFinishes
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.actualFinishesField;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public ActivityIrregularStartEvent[] irregularPastActualStarts
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.irregularPastActualStartsField;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public ActivityIrregularFinishEvent[] irregularPastActualFinishes
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.irregularPastActualFinishesField;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public ActivityIrregularStartEvent[] irregularFutureActualStarts
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.irregularFutureActualStartsField;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 9)]
            public ActivityIrregularFinishEvent[] irregularFutureActualFinishes
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.irregularFutureActualFinishesField;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 10)]
            public int[] inProgressActsAtPeriodStart
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.inProgressActsAtPeriodStartField;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 11)]
            public SyntheticBatch[] syntheticBatches
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.syntheticBatchesField;
                }
            }

            /// <summary>
            /// Returned set is the stored instance; Add or Remove calls on it affect this record.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 12)]
            public HashSet<int> actsWithActualStartRevisions
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.actsWithActualStartRevisionsField;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 13)]
            public HashSet<int> actsWithActualFinishRevisions
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.actsWithActualFinishRevisionsField;
                }
            }

            /// <summary>
            /// Stores each argument as is, in parameter order matching field indexes 0 to 13. No
            /// argument is validated, copied or null-checked, so nulls pass through to the
            /// properties, and arrays and sets stay shared with the caller.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CustomizedDiff))]
            public CustomizedDiff(int id, Types.ScheduleSnapshot before, Types.ScheduleSnapshot after, ScheduleStructure.TreeifiedScheduleWithVisual beforeStructure, ActivityStartedEvent[] actualStarts, ActivityFinishedEvent[] actualFinishes, ActivityIrregularStartEvent[] irregularPastActualStarts, ActivityIrregularFinishEvent[] irregularPastActualFinishes, ActivityIrregularStartEvent[] irregularFutureActualStarts, ActivityIrregularFinishEvent[] irregularFutureActualFinishes, int[] inProgressActsAtPeriodStart, SyntheticBatch[] syntheticBatches, HashSet<int> actsWithActualStartRevisions, HashSet<int> actsWithActualFinishRevisions)
            {
                this.idField = id;
                this.beforeField = before;
                this.afterField = after;
                this.beforeStructureField = beforeStructure;
                this.actualStartsField = actualStarts;
                this.actualFinishesField = actualFinishes;
                this.irregularPastActualStartsField = irregularPastActualStarts;
                this.irregularPastActualFinishesField = irregularPastActualFinishes;
                this.irregularFutureActualStartsField = irregularFutureActualStarts;
                this.irregularFutureActualFinishesField = irregularFutureActualFinishes;
                this.inProgressActsAtPeriodStartField = inProgressActsAtPeriodStart;
                this.syntheticBatchesField = syntheticBatches;
                this.actsWithActualStartRevisionsField = actsWithActualStartRevisions;
                this.actsWithActualFinishRevisionsField = actsWithActualFinishRevisions;
            }

            /// <summary>
            /// Prints the whole record with the %+A structured format, which lists fields by name;
            /// it does not use the debugger pattern that SyntheticEventSlot uses.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<CustomizedDiff, string>, Unit, string, string, CustomizedDiff>("%+A")).Invoke(this);
            }
        }
    }
}
