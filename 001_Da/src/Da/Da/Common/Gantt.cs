/*
 * Defines Gantt chart data types. ActivityColumnKind is a union-like struct: each static case
 * property builds a value carrying an integer tag, and each Is property tests that tag.
 * GanttWbsActivityUnificationTree is an immutable record. It takes seven row and index tables
 * through its constructor, exposes them through getters, and tests equality field by field in
 * declaration order. WbsNodeStructureInfo gets text, ordering, hashing and equality members that
 * all work from its four int fields dce, dcf, dcg and dch. Because of that, CompareTo returns 0
 * exactly when Equals returns true, and equal values produce equal hashes.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Gantt
    {
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Size = 1, CharSet = CharSet.Auto)]
        [Struct]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public readonly partial struct ActivityColumnKind
        : IEquatable<Gantt.ActivityColumnKind>, IComparable<Gantt.ActivityColumnKind>,
          IComparable, IStructuralEquatable, IStructuralComparable
        {
            /// <summary>
            /// Case tag read by the Is properties through Tag. Each static case property below
            /// passes a different number, so the number alone identifies the case of a value.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// Id case, built with tag 0. It is hidden from the debugger member list so that
            /// inspecting a value doesn't show every case as a property.
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Gantt.ActivityColumnKind Id
            {
                // Marks this getter as union case 0. Keep the index equal to the tag passed below,
                // so case metadata and runtime tags name the same case.
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                [DebuggerNonUserCodeAttribute]
                get
                {
                    // Builds a fresh value on each access. Values from repeated calls carry the
                    // same tag and so pass the same Is check.
                    return new ActivityColumnKind(0);
                }
            }
            /// <summary>
            /// Checks if this is Id case
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public bool IsId
            {
                [DebuggerNonUserCodeAttribute]
                get
                {
                    // True only for values built by Id, which is the one case property that passes
                    // 0.
                    return Tag == 0;
                }
            }
            /// <summary>
            /// Name case, tag 1. The number passed in the getter must stay equal to the one IsName
            /// tests, or Name values would stop matching their own check.
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Gantt.ActivityColumnKind Name
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return new ActivityColumnKind(1);
                }
            }
            /// <summary>
            /// Checks if this is Name case
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public bool IsName
            {
                [DebuggerNonUserCodeAttribute]
                get
                {
                    // Matches only values built by Name, because no other case property passes 1.
                    return Tag == 1;
                }
            }
            /// <summary>
            /// RemDuration case, tag 2. Case numbers here run upward without gaps, so a new case
            /// needs an unused number and a matching Is check.
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Gantt.ActivityColumnKind RemDuration
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return new ActivityColumnKind(2);
                }
            }
            /// <summary>
            /// Checks if this is RemDuration case
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public bool IsRemDuration
            {
                [DebuggerNonUserCodeAttribute]
                get
                {
                    // Tag 2 is produced only by RemDuration among the cases shown.
                    return Tag == 2;
                }
            }
            /// <summary>
            /// RemEarlyStart case, tag 3. It pairs with IsRemEarlyStart just below.
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Gantt.ActivityColumnKind RemEarlyStart
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return new ActivityColumnKind(3);
                }
            }
            /// <summary>
            /// Checks if this is RemEarlyStart case
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsRemEarlyStart
            {
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return Tag == 3;
                }
            }
            /// <summary>
            /// RemEarlyFinish case, tag 4. The getter and its Is check must use the same number.
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Gantt.ActivityColumnKind RemEarlyFinish
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return new ActivityColumnKind(4);
                }
            }
            /// <summary>
            /// Checks if this is RemEarlyFinish case
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsRemEarlyFinish
            {
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return Tag == 4;
                }
            }
            /// <summary>
            /// RemLateStart case, tag 5.
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Gantt.ActivityColumnKind RemLateStart
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return new ActivityColumnKind(5);
                }
            }
            /// <summary>
            /// Checks if this is RemLateStart case
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsRemLateStart
            {
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return Tag == 5;
                }
            }
            /// <summary>
            /// RemLateFinish case, tag 6.
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Gantt.ActivityColumnKind RemLateFinish
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return new ActivityColumnKind(6);
                }
            }
            /// <summary>
            /// Checks if this is RemLateFinish case
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsRemLateFinish
            {
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return Tag == 6;
                }
            }
            /// <summary>
            /// TotalStartFloat case, tag 7.
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Gantt.ActivityColumnKind TotalStartFloat
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return new ActivityColumnKind(7);
                }
            }
            /// <summary>
            /// Checks if this is TotalStartFloat case
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTotalStartFloat
            {
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return Tag == 7;
                }
            }
            /// <summary>
            /// TotalFinishFloat case, tag 8.
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Gantt.ActivityColumnKind TotalFinishFloat
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return new ActivityColumnKind(8);
                }
            }
            /// <summary>
            /// Checks if this is TotalFinishFloat case
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTotalFinishFloat
            {
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return Tag == 8;
                }
            }
            /// <summary>
            /// TotalFloat case, tag 9. Changing any tag number here would reorder or merge cases
            /// for every check that reads Tag.
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Gantt.ActivityColumnKind TotalFloat
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return new ActivityColumnKind(9);
                }
            }
            /// <summary>
            /// Checks if this is TotalFloat case
            /// </summary>
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTotalFloat
            {
                [DebuggerNonUserCodeAttribute]
                get
                {
                    return Tag == 9;
                }
            }
            [DebuggerNonUserCodeAttribute]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Gantt.ActivityColumnKind OnLongestPath
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
                [DebuggerNonUserCodeAttribute]
                get
                {
                    // OnLongestPath uses tag 10, the highest number among these cases. A new case
                    // must take a number no other getter uses.
                    return new ActivityColumnKind(10);
                }
            }
        }

        /// <summary>
        /// Immutable record of row and WBS lookup tables. Two instances are equal when all seven
        /// fields compare equal, even if they are different objects, so equality checks content
        /// rather than identity.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class GanttWbsActivityUnificationTree
        : IEquatable<Gantt.GanttWbsActivityUnificationTree>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly UtilFs.Collections.TypedIndexArray<Gantt.ActivityOrWbsNode> _rowDirectory;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly UtilFs.Collections.TypedIndexArray<int> _wbsRowLookup;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly UtilFs.Collections.TypedIndexArray<bool> _fadeWhenExpandedInfo;

            /// <summary>
            /// Readonly only fixes the array reference. The getter hands out this same array, so
            /// element writes by any holder change what this tree reports and how it compares.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int[] _flattenedNodeActivityBuffers;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Gantt.WbsNodeStructureInfo[] _wbsNodeStructure;

            /// <summary>
            /// A plain int array exposed directly. As with the other array field, element writes
            /// through the getter reach this instance.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int[] _flattenedActivityRowIds;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly UtilFs.Collections.TypedIndexArray<System.ValueTuple<int,
            int>> _activityRowSegments;

            /// <summary>
            /// Record field index 0. The Field indices 0 to 6 follow the constructor parameter
            /// order, and record printing lists the fields in that order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public UtilFs.Collections.TypedIndexArray<Gantt.ActivityOrWbsNode> rowDirectory
            {
                [DebuggerNonUserCode()]
                get
                {
                    return _rowDirectory;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public UtilFs.Collections.TypedIndexArray<int> wbsRowLookup
            {
                [DebuggerNonUserCode()]
                get
                {
                    return _wbsRowLookup;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public UtilFs.Collections.TypedIndexArray<bool> fadeWhenExpandedInfo
            {
                [DebuggerNonUserCode()]
                get
                {
                    return _fadeWhenExpandedInfo;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public int[] flattenedNodeActivityBuffers
            {
                [DebuggerNonUserCode()]
                get
                {
                    return _flattenedNodeActivityBuffers;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public Gantt.WbsNodeStructureInfo[] wbsNodeStructure
            {
                [DebuggerNonUserCode()]
                get
                {
                    return _wbsNodeStructure;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public int[] flattenedActivityRowIds
            {
                [DebuggerNonUserCode()]
                get
                {
                    return _flattenedActivityRowIds;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public UtilFs.Collections.TypedIndexArray<System.ValueTuple<int,
            int>> activityRowSegments
            {
                [DebuggerNonUserCode()]
                get
                {
                    return _activityRowSegments;
                }
            }

            /// <summary>
            /// Stores each argument as given. The int[] and WbsNodeStructureInfo[] arrays are kept
            /// by reference, so later changes the caller makes to them show through this tree. The
            /// DynamicDependency attribute keeps this type's fields and properties from being
            /// trimmed when the constructor is kept, which reflection-based "%+A" printing relies
            /// on.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
                                    DynamicallyAccessedMemberTypes.NonPublicFields |
                                    DynamicallyAccessedMemberTypes.PublicProperties |
                                    DynamicallyAccessedMemberTypes.NonPublicProperties,
                                typeof(global::Da.Gantt.GanttWbsActivityUnificationTree))]
            public GanttWbsActivityUnificationTree(
            UtilFs.Collections.TypedIndexArray<Gantt.ActivityOrWbsNode> rowDirectory,
            UtilFs.Collections.TypedIndexArray<int> wbsRowLookup,
            UtilFs.Collections.TypedIndexArray<bool> fadeWhenExpandedInfo,
            int[] flattenedNodeActivityBuffers,
            Gantt.WbsNodeStructureInfo[] wbsNodeStructure, int[] flattenedActivityRowIds,
            UtilFs.Collections.TypedIndexArray<System.ValueTuple<int,
            int>> activityRowSegments)
            {
                // No argument is validated. Nulls and tables of mismatched lengths are accepted,
                // and any failure shows only where a later member uses them.
                this._rowDirectory = rowDirectory;
                this._wbsRowLookup = wbsRowLookup;
                this._fadeWhenExpandedInfo = fadeWhenExpandedInfo;
                this._flattenedNodeActivityBuffers = flattenedNodeActivityBuffers;
                this._wbsNodeStructure = wbsNodeStructure;
                this._flattenedActivityRowIds = flattenedActivityRowIds;
                this._activityRowSegments = activityRowSegments;
            }

            /// <summary>
            /// Renders the record with F# "%+A" structured formatting, giving each field with its
            /// name. For large tables this text can be long.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Gantt.GanttWbsActivityUnificationTree,
                string>>(new PrintfFormat<FSharpFunc<Gantt.GanttWbsActivityUnificationTree,
                string>, Unit, string, string, Gantt.GanttWbsActivityUnificationTree >
                                                            ("%+A")).Invoke(this);
            }

            /// <summary>
            /// On the non-null branch, passes comp, this instance and null to hashUnificationTree
            /// and returns its result. Any change to which fields Equals compares should be
            /// mirrored there so equal trees keep equal hashes.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                return this == null ? 0 : hashUnificationTree(comp, this, null);
            }

            /// <summary>
            /// Uses the F# generic equality comparer so the parameterless hash pairs with the
            /// parameterless Equals overrides.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Comparer-based equality. On the non-null branch a null obj gives false. Otherwise
            /// the fields are compared through comp in declaration order, and &amp;&amp; stops at
            /// the first mismatch. Example: if _rowDirectory differs, the other six fields are
            /// never compared.
            /// </summary>
            public bool Equals(Gantt.GanttWbsActivityUnificationTree obj,
            IEqualityComparer comp)
            {
                return this == null
                    ? obj == null
                    : !(obj == null) &&
                               LanguagePrimitives.HashCompare
                                                 .GenericEqualityWithComparerIntrinsic<UtilFs.Collections
                                                 .TypedIndexArray<Gantt.ActivityOrWbsNode>>
                                                (comp, this._rowDirectory, obj._rowDirectory) &&
                               LanguagePrimitives.HashCompare
                                                 .GenericEqualityWithComparerIntrinsic<UtilFs.Collections
                                                 .TypedIndexArray<int>>
                                                (comp, this._wbsRowLookup, obj._wbsRowLookup) &&
                               LanguagePrimitives.HashCompare
                                                 .GenericEqualityWithComparerIntrinsic<UtilFs.Collections
                                                 .TypedIndexArray<bool>>
                                                (comp, this._fadeWhenExpandedInfo, obj._fadeWhenExpandedInfo) &&
                               LanguagePrimitives.HashCompare
                                                 .GenericEqualityWithComparerIntrinsic<int[]>
                                                (comp, this._flattenedNodeActivityBuffers, obj._flattenedNodeActivityBuffers) &&
                               LanguagePrimitives.HashCompare
                                                 .GenericEqualityWithComparerIntrinsic<global::Da.Gantt.WbsNodeStructureInfo[]>
                                                (comp, this._wbsNodeStructure, obj._wbsNodeStructure) &&
                               LanguagePrimitives.HashCompare
                                                 .GenericEqualityWithComparerIntrinsic<int[]>
                                                (comp, this._flattenedActivityRowIds, obj._flattenedActivityRowIds) &&
                               LanguagePrimitives.HashCompare
                                                 .GenericEqualityWithComparerIntrinsic<UtilFs.Collections
                                                 .TypedIndexArray<System.ValueTuple<int,
                                                 int>>>(comp, this._activityRowSegments, obj._activityRowSegments);
            }

            /// <summary>
            /// Returns false for null or any other type, because the is test fails before the cast
            /// is reached.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is Gantt.GanttWbsActivityUnificationTree && this
                    .Equals((Gantt.GanttWbsActivityUnificationTree)obj,
                    comp);
            }

            /// <summary>
            /// Same field-by-field check as the comparer overload, but using F#
            /// equivalence-relation equality. In that mode NaN equals itself inside compared
            /// values, so equality stays reflexive.
            /// </summary>
            public bool Equals(Gantt.GanttWbsActivityUnificationTree obj)
            {
                return this == null
                    ? obj == null
                    : !(obj == null) &&
                               LanguagePrimitives.HashCompare
                                                 .GenericEqualityERIntrinsic<UtilFs.Collections
                                                 .TypedIndexArray<Gantt.ActivityOrWbsNode>>
                                                (this._rowDirectory, obj._rowDirectory) &&
                               LanguagePrimitives.HashCompare
                                                 .GenericEqualityERIntrinsic<UtilFs.Collections
                                                 .TypedIndexArray<int>>
                                                (this._wbsRowLookup, obj._wbsRowLookup) &&
                               LanguagePrimitives.HashCompare
                                                 .GenericEqualityERIntrinsic<UtilFs.Collections
                                                 .TypedIndexArray<bool>>(this._fadeWhenExpandedInfo,
                                                obj._fadeWhenExpandedInfo) &&
                               LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int[]>
                                                (this._flattenedNodeActivityBuffers, obj._flattenedNodeActivityBuffers) &&
                               LanguagePrimitives.HashCompare
                                                 .GenericEqualityERIntrinsic<global::Da.Gantt.WbsNodeStructureInfo[]>
                                                (this._wbsNodeStructure, obj._wbsNodeStructure) &&
                               LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int[]>
                                                (this._flattenedActivityRowIds, obj._flattenedActivityRowIds) &&
                               LanguagePrimitives.HashCompare
                                                 .GenericEqualityERIntrinsic<UtilFs.Collections
                                                 .TypedIndexArray<System.ValueTuple<int,
                                                 int>>>(this._activityRowSegments, obj._activityRowSegments);
            }

            /// <summary>
            /// Object override. It forwards to the typed Equals only when obj is this record type,
            /// so values of other types, and null, are never equal.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                return obj is Gantt.GanttWbsActivityUnificationTree && this
                    .Equals((Gantt.GanttWbsActivityUnificationTree)obj);
            }
        }

        public readonly partial struct WbsNodeStructureInfo
        : IEquatable<Gantt.WbsNodeStructureInfo>, IComparable<Gantt.WbsNodeStructureInfo>,
          IComparable, IStructuralEquatable, IStructuralComparable
        {
            /// <summary>
            /// Renders the struct with F# "%+A" formatting, listing its fields by name.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators
                                  .PrintFormatToString<FSharpFunc<Gantt.WbsNodeStructureInfo,
                                  string>>(new PrintfFormat<FSharpFunc<Gantt.WbsNodeStructureInfo,
                                                             string>, Unit, string, string,
                                                             Gantt.WbsNodeStructureInfo >
                                                             ("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders values by dce first, then dcf, then dcg, then dch. Example: a = (dce 1, dcf
            /// 5) and b = (dce 1, dcf 3) tie on dce, then dcf gives 5 &gt; 3, so 1 is returned and
            /// dcg and dch are never read.
            /// </summary>
            public int CompareTo(Gantt.WbsNodeStructureInfo obj)
            {
                // num holds the sign of the current field comparison and is overwritten for each
                // field.
                var num = 0;
                var x = this.dce;
                var y = obj.dce;
                // (x > y) minus (x < y) yields only -1, 0 or 1 and cannot overflow. Plain x - y
                // would wrap, for example int.MaxValue - (-1).
                num = (x > y ? 1 : 0) - (x < y ? 1 : 0);
                // Any nonzero sign settles the order at once. Only a tie moves on to the next
                // field.
                if(num < 0)
                {
                    return num;
                }
                else if(num > 0)
                {
                    return num;
                }
                // dcf breaks ties on dce.
                x = this.dcf;
                y = obj.dcf;
                num = (x > y ? 1 : 0) - (x < y ? 1 : 0);
                if(num < 0)
                {
                    return num;
                }
                else if(num > 0)
                {
                    return num;
                }
                // dcg is the third key, reached only when dce and dcf both tie.
                x = this.dcg;
                y = obj.dcg;
                num = (x > y ? 1 : 0) - (x < y ? 1 : 0);
                if(num < 0)
                {
                    return num;
                }
                else if(num > 0)
                {
                    return num;
                }
                // dch is the last key and its sign is returned directly. A result of 0 here means
                // all four fields match, which is exactly when Equals is true.
                x = this.dch;
                y = obj.dch;
                return (x > y ? 1 : 0) - (x < y ? 1 : 0);
            }

            /// <summary>
            /// Non-generic ordering by unboxing obj. A null or a boxed value of another type throws
            /// instead of returning an order.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((Gantt.WbsNodeStructureInfo)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                // The unboxing cast throws InvalidCastException for other types and
                // NullReferenceException for null. Past this point the same four-key order as the
                // typed CompareTo applies, so sorting through either interface gives the same
                // sequence.
                var objj = (Gantt.WbsNodeStructureInfo)obj;
                var num = 0;
                int x = this.dce;
                var y = objj.dce;
                num = (x > y ? 1 : 0) - (x < y ? 1 : 0);
                if(num < 0)
                {
                    return num;
                }
                else if(num > 0)
                {
                    return num;
                }
                x = this.dcf;
                y = objj.dcf;
                num = (x > y ? 1 : 0) - (x < y ? 1 : 0);
                if(num < 0)
                {
                    return num;
                }
                else if(num > 0)
                {
                    return num;
                }
                x = this.dcg;
                y = objj.dcg;
                num = (x > y ? 1 : 0) - (x < y ? 1 : 0);
                if(num < 0)
                {
                    return num;
                }
                else if(num > 0)
                {
                    return num;
                }
                x = this.dch;
                y = objj.dch;
                return (x > y ? 1 : 0) - (x < y ? 1 : 0);
            }

            /// <summary>
            /// Folds the four fields into one int in reverse order: dch, dcg, dcf, then dce. Each
            /// step adds the constant, the next field, the previous value shifted left by 6 and the
            /// previous value shifted right by 2. Example: the first step starts from x = 0, so
            /// with dch = 7 it gives -1640531527 + 7 = -1640531520. Arithmetic wraps silently in
            /// the default unchecked context.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                // The seed is a fixed 0, so the result depends only on the four fields. Values
                // that Equals reports equal therefore hash equal.
                var x = 0;
                // x >> 2 on an int is an arithmetic shift, so a negative intermediate stays
                // negative in the shifted part.
                x = -1640531527 + (this.dch + ((x << 6) + (x >> 2)));
                x = -1640531527 + (this.dcg + ((x << 6) + (x >> 2)));
                x = -1640531527 + (this.dcf + ((x << 6) + (x >> 2)));
                // dce enters last, so it is mixed in only once. Earlier fields are shifted through
                // every later step.
                x = -1640531527 + (this.dce + ((x << 6) + (x >> 2)));
                return x;
            }

            /// <summary>
            /// Delegates to the comparer overload, so both hash members return the same number for
            /// a given value.
            /// </summary>
            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares the same four ints that CompareTo uses, so this is true exactly when
            /// CompareTo returns 0.
            /// </summary>
            public bool Equals(Gantt.WbsNodeStructureInfo obj, IEqualityComparer comp)
            {
                return this.dce == obj.dce && this.dcf == obj.dcf &&
                       this.dcg == obj.dcg && this.dch == obj.dch;
            }

            /// <summary>
            /// Returns false for null or any non-WbsNodeStructureInfo value, since the is test
            /// fails before unboxing.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is Gantt.WbsNodeStructureInfo && this
                    .Equals((Gantt.WbsNodeStructureInfo)obj, comp);
            }

            /// <summary>
            /// Typed equality with no boxing. It checks all four fields and stops at the first that
            /// differs.
            /// </summary>
            public bool Equals(Gantt.WbsNodeStructureInfo obj)
            {
                return this.dce == obj.dce && this.dcf == obj.dcf &&
                       this.dcg == obj.dcg && this.dch == obj.dch;
            }

            /// <summary>
            /// Object override. It unboxes obj only after the type test succeeds, then uses the
            /// typed four-field check.
            /// </summary>
            public override bool Equals(object obj)
            {
                return obj is Gantt.WbsNodeStructureInfo &&
                       this.Equals((Gantt.WbsNodeStructureInfo)obj);
            }
        }
    }
}
