/*
 * Defines the value types used when merging schedules, each comparing, ordering and hashing by its
 * field values rather than by reference. FindLineagesResult compares its six fields with F#
 * generic equality and hashing. MergeProjectInfo and MergeLineage order lexicographically: first
 * an ordinal string comparison of the file path, then an integer id, then a third field.
 * ScheduleMergeMode is a two-case value whose Auto and Manual instances are shared singletons told
 * apart only by an integer tag. The hash methods fold fields in with the same shift-and-add mixing
 * step, starting from zero.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da
{
    public static partial class ScheduleMerge
    {
        public sealed partial class FindLineagesResult : IEquatable<FindLineagesResult>, IStructuralEquatable
        {
            /// <summary>
            /// Folds the six fields into one hash, starting from num = 0 and taking _reportPath
            /// first and _projectsByDataDate last. Each step computes -1640531527 + (fieldHash +
            /// (num &lt;&lt; 6) + (num &gt;&gt; 2)), so field order matters and swapping two field
            /// values usually changes the hash. The comparer is passed to every field hash, so
            /// nested collections are hashed under the same comparer that Equals(obj, comp) would
            /// use.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    num = -1640531527
                        + (GenericHashWithComparerIntrinsic(comp, _reportPath) + (num << 6) + (num >> 2));
                    num = -1640531527
                        + (GenericHashWithComparerIntrinsic(comp, _catalogsWithFailures) + (num << 6) + (num >> 2));
                    num = -1640531527
                        + (GenericHashWithComparerIntrinsic(comp, _parseFailures) + (num << 6) + (num >> 2));
                    num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, _errors) + (num << 6) + (num >> 2));
                    num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, _lineages) + (num << 6) + (num >> 2));
                    return -1640531527 + (GenericHashWithComparerIntrinsic(comp, _projectsByDataDate) + (num << 6) + (num >> 2));
                }
                return 0;
            }

            /// <summary>
            /// Uses GenericEqualityComparer so the parameterless hash matches the comparer
            /// overload, which keeps dictionary and set lookups consistent with Equals.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(GenericEqualityComparer);

            /// <summary>
            /// Compares the fields in the reverse of the hash order and stops at the first
            /// mismatch, so a cheap difference in _projectsByDataDate ends the check before the
            /// other collections are walked. A non-null instance never equals null, and two nulls
            /// count as equal.
            /// </summary>
            public bool Equals(FindLineagesResult obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return GenericEqualityWithComparerIntrinsic(comp, _projectsByDataDate, obj._projectsByDataDate)
                            && GenericEqualityWithComparerIntrinsic(comp, _lineages, obj._lineages)
                            && GenericEqualityWithComparerIntrinsic(comp, _errors, obj._errors)
                            && GenericEqualityWithComparerIntrinsic(comp, _parseFailures, obj._parseFailures)
                            && GenericEqualityWithComparerIntrinsic(comp, _catalogsWithFailures, obj._catalogsWithFailures)
                            && GenericEqualityWithComparerIntrinsic(comp, _reportPath, obj._reportPath);
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Any argument that is not a FindLineagesResult, null included, gives false instead of
            /// an exception.
            /// </summary>
            public bool Equals(
                object obj,
                IEqualityComparer comp)
            {
                FindLineagesResult findLineagesResult = obj as FindLineagesResult;
                if (findLineagesResult != null)
                    return this.Equals(findLineagesResult, comp);
                return false;
            }

            /// <summary>
            /// Uses equivalence-relation equality, under which NaN equals itself inside nested
            /// values, so this overload stays reflexive as IEquatable and hashed collections
            /// require; field order and short-circuiting match the comparer overload.
            /// </summary>
            public bool Equals(FindLineagesResult obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return GenericEqualityERIntrinsic(_projectsByDataDate, obj._projectsByDataDate)
                            && GenericEqualityERIntrinsic(_lineages, obj._lineages)
                            && GenericEqualityERIntrinsic(_errors, obj._errors)
                            && GenericEqualityERIntrinsic(_parseFailures, obj._parseFailures)
                            && GenericEqualityERIntrinsic(_catalogsWithFailures, obj._catalogsWithFailures)
                            && GenericEqualityERIntrinsic(_reportPath, obj._reportPath);
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Routes through the typed Equals, so object.Equals and IEquatable give the same
            /// answer; a null or foreign-typed argument yields false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                FindLineagesResult obj1 = obj as FindLineagesResult;
                if (obj1 != null)
                    return this.Equals(obj1);
                return false;
            }
        }

        /// <summary>
        /// Immutable record of a containing file, a lineageId and an xerId; the fields are set only
        /// in the constructor, so equality, ordering and hash stay stable once an instance is
        /// stored in a set or used as a key.
        /// </summary>
        [Serializable]
        public sealed class MergeProjectInfo
            : IEquatable<MergeProjectInfo>,
              IStructuralEquatable,
              IComparable<MergeProjectInfo>,
              IComparable,
              IStructuralComparable
        {
            internal readonly string _containingFile;

            internal readonly int _lineageId;

            internal readonly int _xerId;

            public string containingFile => this._containingFile;

            public int lineageId => this._lineageId;

            public int xerId => this._xerId;

            /// <summary>
            /// DynamicDependency keeps the fields and properties from being trimmed, which the
            /// reflection-based %+A printing in ToString reads.
            /// </summary>
            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
                | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(MergeProjectInfo))]
            public MergeProjectInfo(string containingFile, int lineageId, int xerId)
            {
                this._containingFile = containingFile;
                this._lineageId = lineageId;
                this._xerId = xerId;
            }

            /// <summary>
            /// Builds a new F# %+A format object on each call and prints the record in F#
            /// structured form.
            /// </summary>
            public override string ToString() =>
                PrintFormatToString(new PrintfFormat<FSharpFunc<MergeProjectInfo, string>,
                    Unit, string, string, MergeProjectInfo>("%+A")).Invoke(this);

            /// <summary>
            /// Orders lexicographically by containingFile (ordinal), then lineageId, then xerId.
            /// Example: ("a.xer", 1, 9) against ("a.xer", 2, 0) has equal files, then 1 &lt; 2, so
            /// the result is -1 and xerId is never consulted. A null instance sorts before any
            /// non-null one.
            /// </summary>
            public int CompareTo(MergeProjectInfo obj)
            {
                if (this != null)
                {

                    if (obj != null)
                    {
                        int res0;
                        // CompareOrdinal compares char codes, so "B" sorts before "a", and a null
                        // string sorts before any non-null one. Its magnitude can exceed 1, so
                        // callers must test only the sign.
                        res0 = string.CompareOrdinal(_containingFile, obj._containingFile);

                        if (res0 < 0) return res0;

                        if (res0 > 0) return res0;
                        {
                            int res1;
                            int i = _lineageId;
                            int i1 = obj._lineageId;
                            // Evaluates to -1, 0 or 1 without subtracting, because a plain i - i1
                            // would overflow for values such as int.MinValue against 1 and return
                            // the wrong sign.
                            res1 = (i > i1 ? 1 : 0) - (i < i1 ? 1 : 0);
                            if (res1 < 0) return res1;
                            if (res1 > 0) return res1;
                            {
                                i = _xerId;
                                i1 = obj._xerId;
                                return (i > i1 ? 1 : 0) - (i < i1 ? 1 : 0);
                            }
                        }

                    }
                    else
                        return 1;
                }
                else if (obj != null)
                    return -1;
                else
                    return 0;
            }

            /// <summary>
            /// The direct cast throws InvalidCastException for a value of another type, while null
            /// casts to null and makes a non-null instance return 1.
            /// </summary>
            public int CompareTo(
                object obj)
            {
                return this.CompareTo((MergeProjectInfo)obj);
            }

            /// <summary>
            /// The IComparer argument is unused; the ordering is the same as the typed CompareTo,
            /// so structural comparison agrees with ordinary sorting.
            /// </summary>
            public int CompareTo(
                object obj,
                IComparer comp)
            {
                MergeProjectInfo mergeProjectInfo = (MergeProjectInfo)obj;
                if (this != null)
                {
                    if ((MergeProjectInfo)obj != null)
                    {
                        int num1 = string.CompareOrdinal(this._containingFile, mergeProjectInfo._containingFile);
                        if (num1 < 0)
                            return num1;
                        if (num1 > 0)
                            return num1;
                        int num3 = this._lineageId;
                        int num4 = mergeProjectInfo._lineageId;
                        int num5 = (num3 > num4 ? 1 : 0) - (num3 < num4 ? 1 : 0);
                        if (num5 < 0)
                            return num5;
                        if (num5 > 0)
                            return num5;
                        int num6 = this._xerId;
                        int num7 = mergeProjectInfo._xerId;
                        return (num6 > num7 ? 1 : 0) - (num6 < num7 ? 1 : 0);
                    }
                    return 1;
                }
                if ((MergeProjectInfo)obj != null)
                    return -1;
                return 0;
            }

            /// <summary>
            /// Hashes xerId first, then lineageId, then the file path, ignoring the comparer.
            /// Example: with xerId = 3 the first step gives -1640531527 + 3 = -1640531524, which is
            /// then shifted into the next step. A null path adds 0. String hashes in .NET Core vary
            /// between processes, so these values must not be persisted.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    num = -1640531527 + (this._xerId + 0 + (num << 6) + (num >> 2));
                    num = -1640531527 + (this._lineageId + 0 + (num << 6) + (num >> 2));
                    return -1640531527 + (((object)this._containingFile != null ? this._containingFile.GetHashCode() : 0) + (num << 6) + (num >> 2));
                }
                return 0;
            }

            public sealed override int GetHashCode() => GetHashCode(GenericEqualityComparer);

            /// <summary>
            /// string.Equals here is ordinal, matching the CompareOrdinal used in CompareTo, so
            /// values that are equal also compare as 0. The comparer argument is unused.
            /// </summary>
            public bool Equals(MergeProjectInfo obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(this._containingFile, obj._containingFile))
                        {
                            if (this._lineageId == obj._lineageId)
                                return this._xerId == obj._xerId;
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Returns false for null or any other type; otherwise it defers to the typed comparer
            /// overload.
            /// </summary>
            public bool Equals(
                object obj,
                IEqualityComparer comp)
            {
                MergeProjectInfo mergeProjectInfo = this;
                MergeProjectInfo obj1 = obj as MergeProjectInfo;
                if (obj1 != null)
                    return mergeProjectInfo.Equals(obj1, comp);
                return false;
            }

            /// <summary>
            /// Same field-by-field check as the comparer overload, checking the path first and the
            /// integer ids only when the paths match.
            /// </summary>
            public bool Equals(MergeProjectInfo obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(this._containingFile, obj._containingFile))
                        {
                            if (this._lineageId == obj._lineageId)
                                return this._xerId == obj._xerId;
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            public sealed override bool Equals(object obj)
            {
                MergeProjectInfo x = obj as MergeProjectInfo;
                if (x != null)
                    return this.Equals(x);
                return false;
            }
        }

        /// <summary>
        /// Two-case value where tag 0 is Auto and tag 1 is Manual. The constructor is internal and
        /// the only instances built are the two static singletons, so outside code obtains values
        /// through the Auto and Manual properties.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public sealed class ScheduleMergeMode
            : IEquatable<ScheduleMergeMode>,
              IStructuralEquatable,
              IComparable<ScheduleMergeMode>,
              IComparable,
              IStructuralComparable
        {
            internal readonly int _tag;
            /// <summary>
            /// Created once when the type is initialized; every read of Auto or Manual returns the
            /// same object.
            /// </summary>
            internal static readonly ScheduleMergeMode _unique_Auto = new(0);
            internal static readonly ScheduleMergeMode _unique_Manual = new (1);

            /// <summary>
            /// Supplies the text the DebuggerDisplay attribute shows, through F# structured
            /// printing.
            /// </summary>
            [SpecialName]
            internal object __DebugDisplay() =>
                PrintFormatToString(new PrintfFormat<FSharpFunc<ScheduleMergeMode, string>,
                    Unit, string, string, string>("%+0.8A")).Invoke(this);

            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
                | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes
                | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(ScheduleMergeMode))]
            [DebuggerNonUserCode]
            internal ScheduleMergeMode(int _tag) => this._tag = _tag;

            /// <summary>
            /// Returns the shared tag-0 instance each time rather than allocating a new one.
            /// </summary>
            public static ScheduleMergeMode Auto
            {
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                get => _unique_Auto;
            }

            /// Returns true if this value was constructed using the <c>Auto</c> case.
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsAuto => Tag == 0;

            public static ScheduleMergeMode Manual
            {
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                get => _unique_Manual;
            }

            /// <summary>
            /// True only for the tag-1 instance.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsManual => Tag == 1;

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag => _tag;

            public override string ToString() =>
                PrintFormatToString(new PrintfFormat<FSharpFunc<ScheduleMergeMode, string>,
                    Unit, string, string, ScheduleMergeMode>("%+A")).Invoke(this);

            /// <summary>
            /// Orders by tag, so Auto (0) sorts before Manual (1). With only tags 0 and 1 in use,
            /// the difference num - tag is -1, 0 or 1. A null instance sorts first.
            /// </summary>
            public int CompareTo(ScheduleMergeMode obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num = this._tag;
                        int tag = obj._tag;
                        if (num == tag)
                            return 0;
                        return num - tag;
                    }
                    return 1;
                }
                if (obj != null)
                    return -1;
                return 0;
            }

            /// <summary>
            /// The direct cast throws for a non-ScheduleMergeMode argument; null gives 1 for a
            /// non-null instance.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((ScheduleMergeMode)obj);
            }

            /// <summary>
            /// The IComparer is unused, and the tag ordering is identical to the typed CompareTo.
            /// </summary>
            public int CompareTo(
                object obj,
                IComparer comp)
            {
                ScheduleMergeMode scheduleMergeMode = (ScheduleMergeMode)obj;
                if (this != null)
                {
                    if ((ScheduleMergeMode)obj != null)
                    {
                        int num1 = this._tag;
                        int num2 = scheduleMergeMode._tag;
                        if (num1 == num2)
                            return 0;
                        return num1 - num2;
                    }
                    return 1;
                }
                if ((ScheduleMergeMode)obj != null)
                    return -1;
                return 0;
            }

            /// <summary>
            /// The hash is the tag itself, 0 for Auto and 1 for Manual, so it is consistent with
            /// tag-based equality.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                    return this._tag;
                return 0;
            }

            public sealed override int GetHashCode() => GetHashCode(GenericEqualityComparer);

            /// <summary>
            /// Compares only tags, so equality does not depend on the two values being the same
            /// shared object.
            /// </summary>
            public bool Equals(ScheduleMergeMode obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num = this._tag;
                        int tag = obj._tag;
                        return num == tag;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Returns false when the argument is null or of another type, without throwing.
            /// </summary>
            public bool Equals(
                object obj,
                IEqualityComparer comp)
            {
                ScheduleMergeMode scheduleMergeMode = this;
                ScheduleMergeMode obj1 = obj as ScheduleMergeMode;
                if (obj1 != null)
                    return scheduleMergeMode.Equals(obj1, comp);
                return false;
            }

            /// <summary>
            /// Same tag check as the comparer overload; two nulls are equal and null never equals a
            /// non-null value.
            /// </summary>
            public bool Equals(ScheduleMergeMode obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int tag1 = this._tag;
                        int tag2 = obj._tag;
                        return tag1 == tag2;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Defers to the typed Equals after a safe-cast test, so a foreign-typed argument
            /// yields false.
            /// </summary>
            public sealed override bool Equals(
                object obj)
            {
                ScheduleMergeMode x = obj as ScheduleMergeMode;
                if (x != null)
                    return this.Equals(x);
                return false;
            }
        }

        [Serializable]
        public sealed partial class MergeLineage
            : IEquatable<MergeLineage>,
              IStructuralEquatable,
              IComparable<MergeLineage>,
              IComparable,
              IStructuralComparable
        {
            /// <summary>
            /// Path of the lineage entry; CompareTo and Equals compare it ordinally before any
            /// other field.
            /// </summary>
            internal readonly string _path;

            internal readonly int _xerId;

            /// <summary>
            /// Compared and equated through DateTime, which looks only at ticks, so two values with
            /// the same ticks but different Kind count as equal.
            /// </summary>
            internal readonly DateTime _dataDate;

            public string path => this._path;

            public int xerId => this._xerId;

            public DateTime dataDate => this._dataDate;

            /// <summary>
            /// Keeps members from trimming so the reflective %+A printing in ToString can read
            /// them.
            /// </summary>
            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
                | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(MergeLineage))]
            public MergeLineage(string path, int xerId, DateTime dataDate)
            {
                this._path = path;
                this._xerId = xerId;
                this._dataDate = dataDate;
            }

            public override string ToString() =>
                PrintFormatToString(new PrintfFormat<FSharpFunc<MergeLineage, string>,
                    Unit, string, string, MergeLineage>("%+A")).Invoke(this);

            /// <summary>
            /// Orders by path (ordinal), then xerId, then dataDate, so entries for the same path
            /// and id sort with the earlier data date first. A null instance sorts before any
            /// non-null one.
            /// </summary>
            public int CompareTo(MergeLineage obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int res0;
                        res0 = string.CompareOrdinal(_path, obj._path);

                        if (res0 < 0) return res0;

                        if (res0 > 0) return res0;
                        {
                            int res1;
                            var i = _xerId;
                            var i1 = obj._xerId;
                            // Yields -1, 0 or 1 without the overflow that subtracting extreme ints
                            // could cause.
                            res1 = (i > i1 ? 1 : 0) - (i < i1 ? 1 : 0);
                            if (res1 < 0) return res1;
                            if (res1 > 0) return res1;
                            {
                                return DateTime.Compare(_dataDate, obj._dataDate);
                            }
                        }

                    }
                    else
                        return 1;
                }
                else if (obj != null)
                    return -1;
                else
                    return 0;
            }

            /// <summary>
            /// Casts directly, so an argument of another type throws InvalidCastException.
            /// </summary>
            public int CompareTo(
                object obj)
            {
                return this.CompareTo((MergeLineage)obj);
            }

            /// <summary>
            /// Ignores the comparer and applies the same path, xerId, dataDate order as the typed
            /// CompareTo.
            /// </summary>
            public int CompareTo(
                Object obj,
                IComparer comp)
            {
                MergeLineage mergeLineage = (MergeLineage)obj;
                if (this != null)
                {
                    if ((MergeLineage)obj != null)
                    {
                        int num1 = string.CompareOrdinal(this._path, mergeLineage._path);
                        if (num1 < 0)
                            return num1;
                        if (num1 > 0)
                            return num1;
                        int num3 = this._xerId;
                        int num4 = mergeLineage._xerId;
                        int num5 = (num3 > num4 ? 1 : 0) - (num3 < num4 ? 1 : 0);
                        if (num5 < 0)
                            return num5;
                        if (num5 > 0)
                            return num5;
                        return DateTime.Compare(this._dataDate, mergeLineage._dataDate);
                    }
                    return 1;
                }
                if ((MergeLineage)obj != null)
                    return -1;
                return 0;
            }

            /// <summary>
            /// Mixes dataDate first through the comparer-aware generic hash, then xerId, then the
            /// path's string hash, using the same step as the other types. A null path adds 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, _dataDate) + (num << 6) + (num >> 2));
                    num = -1640531527 + (_xerId + (num << 6) + (num >> 2));
                    return -1640531527 +
                           (((object) _path != null ? _path.GetHashCode() : 0) +
                               (num << 6) + (num >> 2));
                }
                return 0;
            }

            public sealed override int GetHashCode() => GetHashCode(GenericEqualityComparer);

            /// <summary>
            /// Checks path ordinally, then xerId, then dataDate by ticks, returning false at the
            /// first mismatch. This matches the CompareTo ordering, so equal values compare as 0.
            /// The comparer argument is not used.
            /// </summary>
            public bool Equals(MergeLineage obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (!string.Equals(_path, obj._path))
                        {
                            return false;
                        }

                        if (_xerId != obj._xerId)
                        {
                            return false;
                        }

                        return DateTime.Equals(_dataDate, obj._dataDate);
                    }
                    return false;
                }
                return !(obj != null);
            }
        }
    }
}
