/*
 * Defines immutable value records for merging schedules. SubProjectEntry ties one project snapshot
 * to a source path, project id, name and data date. SubProjectInfo groups an F# list of those
 * entries under an integer lineage id. MergedProjectInfo holds a project id, name, data date and a
 * list of ConstituentEntry values. OutputMergedXer pairs an output path with a list of
 * MergedProjectInfo. The records compare, hash and test equality by value, field by field in a
 * fixed order, and nested F# lists compare element by element, so ordering and equality reach into
 * the contained entries.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Control;

namespace Da
{
    public static partial class ScheduleMerge
    {
        /// <summary>
        /// Value record for one project snapshot. Two entries are equal only when path, project id,
        /// name and data date all match, and they sort by those four fields in that order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed class SubProjectEntry : IEquatable<SubProjectEntry>, System.Collections.IStructuralEquatable, IComparable<SubProjectEntry>, IComparable, System.Collections.IStructuralComparable
        {
            /* `SubProjectEntry` type with arguments `xerPath`, `projectId`, `projectName`, `dataDate` */
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string xerPath;
            /// <summary>
            /// DebuggerBrowsable(Never) hides the raw fields in the debugger, so the read-only
            /// properties below are what a debugger shows for the record.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string projectId;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string projectName;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal DateTime dataDate;

            /// <summary>
            /// Tells the trimmer to keep every field and property of this type whenever the
            /// constructor is kept, so reflection-based code such as the %+A printer in ToString
            /// still finds them after trimming.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SubProjectEntry))]
            public SubProjectEntry(string xERPath, string projectId, string projectName, DateTime dataDate)
            {
                // The values are set once here and the type exposes no setters, so from outside
                // the assembly a record keeps its constructed values and its hash does not change
                // while it sits in a hashed collection.
                xerPath = xERPath;
                this.projectId = projectId;
                this.projectName = projectName;
                // The date is stored with its Kind, but DateTime.Compare and DateTime.Equals look
                // only at ticks, so a Utc and a Local value with the same tick count count as the
                // same data date in this record.
                this.dataDate = dataDate;
            }

            /// <summary>
            /// CompilationMapping with index 0 marks this property as the record's first field. F#
            /// reflection and the structured printer use these indexes to list fields in
            /// declaration order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string XERPath
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return xerPath;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string ProjectId
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return projectId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string ProjectName
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return projectName;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public DateTime DataDate
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return dataDate;
                }
            }

            /// <summary>
            /// Builds the text with F#'s structured %+A formatter, which lays the record out with
            /// its field names and values instead of giving only the type name.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SubProjectEntry, string>>(new PrintfFormat<FSharpFunc<SubProjectEntry, string>, Unit, string, string, SubProjectEntry>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders lexicographically by path, then project id, then name, each compared by
            /// ordinal character codes, and finally by data date. The first field that differs
            /// decides. For example, paths "a.xer" and "b.xer" give a negative result at once,
            /// whatever the ids or dates.
            /// </summary>
            public int CompareTo(SubProjectEntry obj) // CompareTo
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int c;
                        System.Collections.IComparer compArg = LanguagePrimitives.GenericComparer;
                        // string.CompareOrdinal can return any negative or positive integer, not
                        // only -1 or 1, so callers must test only the sign. A null path sorts
                        // before any non-null path, and two null paths compare equal.
                        c = string.CompareOrdinal(xerPath, obj.xerPath);
                        if (c < 0)
                        {
                            return c; /* -1 */
                        }
                        else
                        {
                            if (c > 0)
                            {
                                return c; /* 1 */
                            }
                            else
                            {
                                compArg = LanguagePrimitives.GenericComparer;
                                // This runs only when the paths are equal. The project id then
                                // becomes the next key, with the same ordinal rules and null
                                // handling.
                                int c_1 = string.CompareOrdinal(projectId, obj.projectId);
                                if (c_1 < 0)
                                {
                                    return c_1; /* -1 */
                                }
                                else
                                {
                                    if (c_1 > 0)
                                    {
                                        return c_1; /* 1 */
                                    }
                                    else
                                    {
                                        compArg = LanguagePrimitives.GenericComparer;
                                        // This runs when both path and id match. The name decides
                                        // next, so two snapshots of one project from one file
                                        // differ here only if their names differ.
                                        int c_2 = string.CompareOrdinal(projectName, obj.projectName);
                                        if (c_2 < 0)
                                        {
                                            return c_2; /* -1 */
                                        }
                                        else
                                        {
                                            if (c_2 > 0)
                                            {
                                                return c_2; /* 1 */
                                            }
                                            else
                                            {
                                                compArg = LanguagePrimitives.GenericComparer;
                                                // All three strings match here, so the data date
                                                // breaks the tie. DateTime.Compare orders by ticks,
                                                // so the earlier snapshot of the same project in the
                                                // same file sorts first.
                                                return DateTime.Compare(dataDate, obj.dataDate);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A non-null entry sorts after null. The branch below mirrors this, so
                        // null sorts before any entry and ordering stays antisymmetric.
                        return 1;
                    }
                }
                else
                {
                    if (obj != null)
                    {
                        return -1; /* -1 */
                    }
                    else
                    {
                        return 0; /* 0 */
                    }
                }
            }

            /// <summary>
            /// Casts without a type check. An argument of another type throws InvalidCastException,
            /// while null passes through and sorts before this entry.
            /// </summary>
            public int CompareTo(object obj) // System.IComparable.CompareTo
            {
                return CompareTo((SubProjectEntry)obj);
            }

            /// <summary>
            /// Gives the same field order and results as the typed CompareTo. The supplied comparer
            /// is never consulted, because all four fields are strings or a DateTime and are
            /// compared directly.
            /// </summary>
            public int CompareTo(object obj, System.Collections.IComparer comp) // System.Collections.IStructuralComparable.CompareTo
            {
                // The cast throws InvalidCastException for an object of another type before any
                // field is compared.
                SubProjectEntry other = (SubProjectEntry)obj;
                if (this != null)
                {
                    if ((SubProjectEntry)obj != null)
                    {
                        int c = string.CompareOrdinal(xerPath, other.xerPath);
                        if (c < 0)
                        {
                            return c; /* -1 */
                        }
                        else
                        {
                            if (c > 0)
                            {
                                return c; /* 1 */
                            }
                            else
                            {
                                int c_1 = string.CompareOrdinal(projectId, other.projectId);
                                if (c_1 < 0)
                                {
                                    return c_1; /* -1 */
                                }
                                else
                                {
                                    if (c_1 > 0)
                                    {
                                        return c_1; /* 1 */
                                    }
                                    else
                                    {
                                        int c_2 = string.CompareOrdinal(projectName, other.projectName);
                                        if (c_2 < 0)
                                        {
                                            return c_2; /* -1 */
                                        }
                                        else
                                        {
                                            if (c_2 > 0)
                                            {
                                                return c_2; /* 1 */
                                            }
                                            else
                                            {
                                                // Path, id and name are all equal, so the tick count
                                                // of the data date gives the final answer, and 0
                                                // means the two entries are fully equal.
                                                return DateTime.Compare(dataDate, other.dataDate);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A null argument places this entry after it, consistent with the typed
                        // overload.
                        return 1;
                    }
                }
                else
                {
                    if ((SubProjectEntry)obj != null)
                    {
                        return -1; /* -1 */
                    }
                    else
                    {
                        return 0; /* 0 */
                    }
                }
            }

            /// <summary>
            /// Folds the four fields into one int. It starts with the data date and ends with the
            /// path, and each step adds the constant, the field's hash and acc &lt;&lt; 6 plus acc
            /// &gt;&gt; 2. Only the DateTime hash goes through comp. The strings use their own
            /// GetHashCode, and a null string adds 0.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp) // System.Collections.IStructuralEquatable.GetHashCode
            {
                if (this != null)
                {
                    // Worked first step: acc is 0, so both shift terms are 0 and acc becomes the
                    // constant plus the date hash. Sums wrap on overflow in C#'s default unchecked
                    // arithmetic instead of throwing.
                    int acc = 0;
                    acc = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, dataDate)) + ((acc << 6) + (acc >> 2));
                    acc = (-1640531527 + ((projectName!=null)? (((object)projectName).GetHashCode()) : 0)) + ((acc << 6) + (acc >> 2));
                    acc = (-1640531527 + ((projectId!=null)? (((object)projectId).GetHashCode()) : 0)) + ((acc << 6) + (acc >> 2));
                    // Earlier fields have been shifted and mixed by each later step, so moving the
                    // same values into different fields generally gives a different hash.
                    acc = (-1640531527 + ((xerPath!=null)? (((object)xerPath).GetHashCode()) : 0)) + ((acc << 6) + (acc >> 2));
                    return acc;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Passes F#'s generic equality comparer. Equal records then hash the same, because
            /// Equals compares exactly the four fields mixed here.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares path, id and name with ordinal string.Equals, where null equals only null,
            /// and compares the date by ticks. It stops at the first mismatch. The comp argument is
            /// not used.
            /// </summary>
            public bool Equals(SubProjectEntry obj, System.Collections.IEqualityComparer comp) // System.Collections.IStructuralEquatable.Equals
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(xerPath, obj.xerPath))
                        {
                            if (string.Equals(projectId, obj.projectId))
                            {
                                if (string.Equals(projectName, obj.projectName))
                                {
                                    return DateTime.Equals(dataDate, obj.dataDate);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Reached only when this reference is null. The result is true only when the
                    // argument is null too.
                    return !(obj != null);
                }
            }

            /// <summary>
            /// The as-cast yields null both for null and for objects of another type, so both
            /// return false and comparing against a different record type never throws.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp) // System.Collections.IStructuralEquatable.Equals
            {
                SubProjectEntry other = obj as SubProjectEntry;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Uses the same field checks and short-circuit order as the structural overload,
            /// without a comparer argument.
            /// </summary>
            public bool Equals(SubProjectEntry obj) // System.IEquatable`1.Equals
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(xerPath, obj.xerPath))
                        {
                            if (string.Equals(projectId, obj.projectId))
                            {
                                if (string.Equals(projectName, obj.projectName))
                                {
                                    return DateTime.Equals(dataDate, obj.dataDate);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return !(obj != null);
                }
            }

            /// <summary>
            /// Routes through the as-cast to the typed Equals. Null or a foreign object reaches it
            /// as null and gives false.
            /// </summary>
            public sealed override bool Equals(object obj) // System.Object.Equals
            {
                return Equals(obj as SubProjectEntry);
            }
        }

        /// <summary>Tracks all snapshots (revisions) of a constituent project</summary>
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed partial class SubProjectInfo : IEquatable<SubProjectInfo>, System.Collections.IStructuralEquatable, IComparable<SubProjectInfo>, IComparable, System.Collections.IStructuralComparable
        {
            /* `SubProjectInfo` type with arguments `lineageId`, `snapshots` */
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int _lineageId;
            /// <summary>
            /// The snapshot list is an immutable F# list. Its order matters, because equality and
            /// ordering compare lists position by position, so the same entries in a different
            /// order make a different record.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpList<SubProjectEntry> _snapshots;

            /// <summary>
            /// Keeps this record's fields and properties through trimming, as on SubProjectEntry,
            /// so reflection-based formatting still sees them.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SubProjectInfo))]
            public SubProjectInfo(int lineageId, FSharpList<SubProjectEntry> snapshots)
            {
                // The list is stored by reference. F# lists are immutable, so the caller cannot
                // change this record's snapshots later through the list it passed in.
                _lineageId = lineageId;
                _snapshots = snapshots;
            }

            /// <summary>
            /// Marks the lineage id as record field 0 and the snapshot list below as field 1. This
            /// is the order the structured printer uses.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int LineageId
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _lineageId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpList<SubProjectEntry> Snapshots
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _snapshots;
                }
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SubProjectInfo, string>>(new PrintfFormat<FSharpFunc<SubProjectInfo, string>, Unit, string, string, SubProjectInfo>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by lineage id first and then by the snapshot lists. Records with different
            /// ids never reach the list comparison.
            /// </summary>
            public int CompareTo(SubProjectInfo obj) // CompareTo
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int c;
                        System.Collections.IComparer compArg = LanguagePrimitives.GenericComparer;
                        int i1 = _lineageId;
                        int i2 = obj._lineageId;
                        // Produces exactly -1, 0 or 1 without subtracting, so it cannot overflow.
                        // For i1 = 5 and i2 = 9 it gives 0 - 1 = -1, while i1 - i2 would overflow
                        // for int.MinValue and 1.
                        c = (i1 > i2 ? 1 : 0) - (i1 < i2 ? 1 : 0);
                        if (c < 0)
                        {
                            return c; /* -1 */
                        }
                        else
                        {
                            if (c > 0)
                            {
                                return c; /* 1 */
                            }
                            else
                            {
                                compArg = LanguagePrimitives.GenericComparer;
                                // The ids match, so the snapshot lists decide. FSharpList compares
                                // element by element with the given comparer, and a list that is a
                                // prefix of the other sorts first; for example, [a] sorts before
                                // [a; b].
                                return _snapshots.CompareTo((object)(obj._snapshots), compArg);
                            }
                        }
                    }
                    else
                    {
                        // A non-null record sorts after null, and the branch below puts null
                        // before any record.
                        return 1;
                    }
                }
                else
                {
                    if (obj != null)
                    {
                        return -1; /* -1 */
                    }
                    else
                    {
                        return 0; /* 0 */
                    }
                }
            }

            /// <summary>
            /// Casts without a check, so an argument of another type throws InvalidCastException.
            /// </summary>
            public int CompareTo(object obj) // System.IComparable.CompareTo
            {
                return CompareTo((SubProjectInfo)obj);
            }

            /// <summary>
            /// Same order as the typed CompareTo, but the caller's comparer, not the generic one,
            /// is passed down to compare the list elements.
            /// </summary>
            public int CompareTo(object obj, System.Collections.IComparer comp) // System.Collections.IStructuralComparable.CompareTo
            {
                SubProjectInfo other = (SubProjectInfo)obj;
                if (this != null)
                {
                    if ((SubProjectInfo)obj != null)
                    {
                        int c;
                        int i1 = _lineageId;
                        int i2 = other._lineageId;
                        c = (i1 > i2 ? 1 : 0) - (i1 < i2 ? 1 : 0);
                        if (c < 0)
                        {
                            return c; /* -1 */
                        }
                        else
                        {
                            if (c > 0)
                            {
                                return c; /* 1 */
                            }
                            else
                            {
                                // The lineage ids are equal, so the list comparison decides, using
                                // the caller's comparer for each pair of SubProjectEntry values.
                                return _snapshots.CompareTo((object)(other._snapshots), comp);
                            }
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if ((SubProjectInfo)obj != null)
                    {
                        return -1; /* -1 */
                    }
                    else
                    {
                        return 0; /* 0 */
                    }
                }
            }

            /// <summary>
            /// Mixes the snapshot list's structural hash, taken through comp, and then the lineage
            /// id. Because acc starts at 0, the first step is just the constant plus the list hash.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp) // System.Collections.IStructuralEquatable.GetHashCode
            {
                if (this != null)
                {
                    int acc = 0;
                    acc = (-1640531527 + (_snapshots.GetHashCode(comp))) + ((acc << 6) + (acc >> 2));
                    // The int is added as its own value rather than through a hash call, and the
                    // earlier list hash is shifted into acc alongside it.
                    acc = (-1640531527 + (_lineageId)) + ((acc << 6) + (acc >> 2));
                    return acc;
                }
                else
                {
                    return 0;
                }
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// The int id is checked first, so the structural list comparison runs only when the
            /// ids match. The lists are then compared element by element with comp.
            /// </summary>
            public bool Equals(SubProjectInfo obj, System.Collections.IEqualityComparer comp) // System.Collections.IStructuralEquatable.Equals
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (_lineageId == obj._lineageId)
                        {
                            return _snapshots.Equals((object)(obj._snapshots), comp);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // When this reference is null, the result is true only for a null argument.
                    return !(obj != null);
                }
            }
        }

        /// <summary>Per-snapshot info for the merged output</summary>
        public sealed partial class MergedProjectInfo : IEquatable<MergedProjectInfo>, System.Collections.IStructuralEquatable, IComparable<MergedProjectInfo>, IComparable, System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Formats the record with F#'s %+A structured printer, including its nested
            /// constituent list.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MergedProjectInfo, string>>(new PrintfFormat<FSharpFunc<MergedProjectInfo, string>, Unit, string, string, MergedProjectInfo>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by project id, then name, both ordinal, then data date, and last by the
            /// constituent list. No path takes part, so equal ids sort together wherever they came
            /// from.
            /// </summary>
            public int CompareTo(MergedProjectInfo obj) // CompareTo
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int c;
                        System.Collections.IComparer compArg = LanguagePrimitives.GenericComparer;
                        // CompareOrdinal's result can be any negative or positive value, so only
                        // its sign carries meaning. A null id sorts before any non-null one.
                        c = string.CompareOrdinal(_projectId, obj._projectId);
                        if (c < 0)
                        {
                            return c; /* -1 */
                        }
                        else
                        {
                            if (c > 0)
                            {
                                return c; /* 1 */
                            }
                            else
                            {
                                compArg = LanguagePrimitives.GenericComparer;
                                int c_1 = string.CompareOrdinal(_projectName, obj._projectName);
                                if (c_1 < 0)
                                {
                                    return c_1; /* -1 */
                                }
                                else
                                {
                                    if (c_1 > 0)
                                    {
                                        return c_1; /* 1 */
                                    }
                                    else
                                    {
                                        compArg = LanguagePrimitives.GenericComparer;
                                        // Unlike SubProjectEntry, the date here is a middle key.
                                        // Two records with the same id, name and date still differ
                                        // if their constituent lists differ.
                                        int c_2 = DateTime.Compare(_dataDate, obj._dataDate);
                                        if (c_2 < 0)
                                        {
                                            return c_2; /* -1 */
                                        }
                                        else
                                        {
                                            if (c_2 > 0)
                                            {
                                                return c_2; /* 1 */
                                            }
                                            else
                                            {
                                                compArg = LanguagePrimitives.GenericComparer;
                                                // The constituent lists break the final tie element
                                                // by element with the generic comparer, and a
                                                // shorter list that is a prefix of the other sorts
                                                // first.
                                                return _constituents.CompareTo((object)(obj._constituents), compArg);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Non-null sorts after null, and the else branch puts null first, so the
                        // ordering stays antisymmetric.
                        return 1;
                    }
                }
                else
                {
                    if (obj != null)
                    {
                        return -1; /* -1 */
                    }
                    else
                    {
                        return 0; /* 0 */
                    }
                }
            }

            /// <summary>
            /// Casts without a check, so an argument of another type throws InvalidCastException,
            /// while null sorts before this record.
            /// </summary>
            public int CompareTo(object obj) // System.IComparable.CompareTo
            {
                return CompareTo((MergedProjectInfo)obj);
            }

            /// <summary>
            /// Same key order as the typed CompareTo. The caller's comparer reaches only the
            /// constituent list, because the strings and date are compared directly.
            /// </summary>
            public int CompareTo(object obj, System.Collections.IComparer comp) // System.Collections.IStructuralComparable.CompareTo
            {
                MergedProjectInfo other = (MergedProjectInfo)obj;
                if (this != null)
                {
                    if ((MergedProjectInfo)obj != null)
                    {
                        int c = string.CompareOrdinal(_projectId, other._projectId);
                        if (c < 0)
                        {
                            return c; /* -1 */
                        }
                        else
                        {
                            if (c > 0)
                            {
                                return c; /* 1 */
                            }
                            else
                            {
                                int c_1 = string.CompareOrdinal(_projectName, other._projectName);
                                if (c_1 < 0)
                                {
                                    return c_1; /* -1 */
                                }
                                else
                                {
                                    if (c_1 > 0)
                                    {
                                        return c_1; /* 1 */
                                    }
                                    else
                                    {
                                        int c_2 = DateTime.Compare(_dataDate, other._dataDate);
                                        if (c_2 < 0)
                                        {
                                            return c_2; /* -1 */
                                        }
                                        else
                                        {
                                            if (c_2 > 0)
                                            {
                                                return c_2; /* 1 */
                                            }
                                            else
                                            {
                                                // With id, name and date equal, the constituent
                                                // lists decide, using the caller's comparer for
                                                // their elements.
                                                return _constituents.CompareTo((object)(other._constituents), comp);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A null argument places this record after it.
                        return 1;
                    }
                }
                else
                {
                    if ((MergedProjectInfo)obj != null)
                    {
                        return -1; /* -1 */
                    }
                    else
                    {
                        return 0; /* 0 */
                    }
                }
            }

            /// <summary>
            /// Mixes the fields from last to first: the constituent list hash via comp, the date
            /// via comp, then the name and the id with their own string hashes, where a null string
            /// contributes 0.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp) // System.Collections.IStructuralEquatable.GetHashCode
            {
                if (this != null)
                {
                    int acc = 0;
                    // First step: acc is 0, so acc becomes the constant plus the list hash. The
                    // three later steps shift that value further, each by acc << 6 plus acc >> 2.
                    acc = (-1640531527 + (_constituents.GetHashCode(comp))) + ((acc << 6) + (acc >> 2));
                    acc = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, _dataDate)) + ((acc << 6) + (acc >> 2));
                    acc = (-1640531527 + ((_projectName!=null)? (((object)_projectName).GetHashCode()) : 0)) + ((acc << 6) + (acc >> 2));
                    acc = (-1640531527 + ((_projectId!=null)? (((object)_projectId).GetHashCode()) : 0)) + ((acc << 6) + (acc >> 2));
                    return acc;
                }
                else
                {
                    return 0;
                }
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Checks id, name and date first, so the constituent lists are compared, structurally
            /// with comp, only when all three already match.
            /// </summary>
            public bool Equals(MergedProjectInfo obj, System.Collections.IEqualityComparer comp) // System.Collections.IStructuralEquatable.Equals
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(_projectId, obj._projectId))
                        {
                            if (string.Equals(_projectName, obj._projectName))
                            {
                                if (DateTime.Equals(_dataDate, obj._dataDate))
                                {
                                    return _constituents.Equals((object)(obj._constituents), comp);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return !(obj != null);
                }
            }

            /// <summary>
            /// Null and objects of another type both fail the as-cast and return false, so a
            /// foreign argument never throws.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp) // System.Collections.IStructuralEquatable.Equals
            {
                MergedProjectInfo other = obj as MergedProjectInfo;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Uses the same field checks as the comparer overload, but compares the constituent
            /// lists with F#'s generic equality in its equivalence-relation form instead of a
            /// supplied comparer.
            /// </summary>
            public bool Equals(MergedProjectInfo obj) // System.IEquatable`1.Equals
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(_projectId, obj._projectId))
                        {
                            if (string.Equals(_projectName, obj._projectName))
                            {
                                if (DateTime.Equals(_dataDate, obj._dataDate))
                                {
                                    // Generic equality walks both lists in step. Lists of
                                    // different lengths are unequal, and matching elements must be
                                    // equal position by position.
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<ConstituentEntry>>(_constituents, obj._constituents);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return !(obj != null);
                }
            }

            /// <summary>
            /// Routes through the as-cast to the typed Equals, so null or another type gives false.
            /// </summary>
            public sealed override bool Equals(object obj) // System.Object.Equals
            {
                return Equals(obj as MergedProjectInfo);
            }
        }

        /// <summary>
        /// Describes one merged output file: its path and the list of per-snapshot
        /// MergedProjectInfo records written into it. Equality and ordering look at the path first
        /// and then at that list.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed class OutputMergedXer : IEquatable<OutputMergedXer>, System.Collections.IStructuralEquatable, IComparable<OutputMergedXer>, IComparable, System.Collections.IStructuralComparable
        {
            /* `OutputMergedXer` type with arguments `xerPath`, `projectSnapshots` */
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string xerPath;
            /// <summary>
            /// The snapshot list is an immutable F# list whose element order affects equality,
            /// ordering and the hash.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpList<MergedProjectInfo> projectSnapshots;

            /// <summary>
            /// Keeps this record's fields and properties through trimming so the %+A printer and F#
            /// reflection can still read them.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutputMergedXer))]
            public OutputMergedXer(string xerPath, FSharpList<MergedProjectInfo> projectSnapshots)
            {
                // The list is kept by reference, and because F# lists are immutable the record's
                // content is fixed once constructed.
                this.xerPath = xerPath;
                this.projectSnapshots = projectSnapshots;
            }

            /// <summary>
            /// Record field 0 is the output path and field 1, below, is the snapshot list. These
            /// indexes set the field order that F# reflection reports.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string XerPath
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return xerPath;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpList<MergedProjectInfo> ProjectSnapshots
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return projectSnapshots;
                }
            }

            /// <summary>
            /// Prints the path and the full nested list of merged snapshot records with the %+A
            /// structured formatter.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<OutputMergedXer, string>>(new PrintfFormat<FSharpFunc<OutputMergedXer, string>, Unit, string, string, OutputMergedXer>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by output path, ordinal, and then by the snapshot list. Two outputs with the
            /// same path sort by their MergedProjectInfo elements, compared in turn.
            /// </summary>
            public int CompareTo(OutputMergedXer obj) // CompareTo
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int c;
                        System.Collections.IComparer compArg = LanguagePrimitives.GenericComparer;
                        // A null path sorts before any non-null path, and only the sign of the
                        // result is meaningful.
                        c = string.CompareOrdinal(xerPath, obj.xerPath);
                        if (c < 0)
                        {
                            return c; /* -1 */
                        }
                        else
                        {
                            if (c > 0)
                            {
                                return c; /* 1 */
                            }
                            else
                            {
                                compArg = LanguagePrimitives.GenericComparer;
                                // The paths match, so FSharpList compares the snapshots element by
                                // element with the generic comparer, and a prefix list sorts
                                // first.
                                return projectSnapshots.CompareTo((object)(obj.projectSnapshots), compArg);
                            }
                        }
                    }
                    else
                    {
                        // Non-null sorts after null, and the else branch puts null before any
                        // record.
                        return 1;
                    }
                }
                else
                {
                    if (obj != null)
                    {
                        return -1; /* -1 */
                    }
                    else
                    {
                        return 0; /* 0 */
                    }
                }
            }

            /// <summary>
            /// Casts without a check, so an argument of another type throws InvalidCastException.
            /// </summary>
            public int CompareTo(object obj) // System.IComparable.CompareTo
            {
                return CompareTo((OutputMergedXer)obj);
            }

            /// <summary>
            /// Same order as the typed CompareTo, with the caller's comparer passed down to the
            /// list elements.
            /// </summary>
            public int CompareTo(object obj, System.Collections.IComparer comp) // System.Collections.IStructuralComparable.CompareTo
            {
                OutputMergedXer other = (OutputMergedXer)obj;
                if (this != null)
                {
                    if ((OutputMergedXer)obj != null)
                    {
                        int c = string.CompareOrdinal(xerPath, other.xerPath);
                        if (c < 0)
                        {
                            return c; /* -1 */
                        }
                        else
                        {
                            if (c > 0)
                            {
                                return c; /* 1 */
                            }
                            else
                            {
                                // With equal paths the list decides, and each MergedProjectInfo
                                // pair is compared with the supplied comparer.
                                return projectSnapshots.CompareTo((object)(other.projectSnapshots), comp);
                            }
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if ((OutputMergedXer)obj != null)
                    {
                        return -1; /* -1 */
                    }
                    else
                    {
                        return 0; /* 0 */
                    }
                }
            }

            /// <summary>
            /// Mixes the snapshot list hash through comp first and the path's own string hash last.
            /// A null path adds 0 to the constant.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp) // System.Collections.IStructuralEquatable.GetHashCode
            {
                if (this != null)
                {
                    int acc = 0;
                    // With acc at 0, this step yields the constant plus the list hash. The next
                    // step shifts that into the path's contribution, with overflow wrapping
                    // silently.
                    acc = (-1640531527 + (projectSnapshots.GetHashCode(comp))) + ((acc << 6) + (acc >> 2));
                    acc = (-1640531527 + ((xerPath!=null)? (((object)xerPath).GetHashCode()) : 0)) + ((acc << 6) + (acc >> 2));
                    return acc;
                }
                else
                {
                    return 0;
                }
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// The ordinal path check runs first, and the snapshot lists are compared structurally
            /// with comp only when the paths are equal.
            /// </summary>
            public bool Equals(OutputMergedXer obj, System.Collections.IEqualityComparer comp) // System.Collections.IStructuralEquatable.Equals
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(xerPath, obj.xerPath))
                        {
                            return projectSnapshots.Equals((object)(obj.projectSnapshots), comp);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return !(obj != null);
                }
            }

            /// <summary>
            /// Returns false for null and for any object that is not an OutputMergedXer, instead of
            /// throwing.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp) // System.Collections.IStructuralEquatable.Equals
            {
                OutputMergedXer other = obj as OutputMergedXer;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Uses the same checks as the comparer overload, but compares the lists with F#'s
            /// generic equality in its equivalence-relation form.
            /// </summary>
            public bool Equals(OutputMergedXer obj) // System.IEquatable`1.Equals
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(xerPath, obj.xerPath))
                        {
                            // Lists of different lengths are unequal. Otherwise each
                            // MergedProjectInfo pair must be equal position by position.
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<MergedProjectInfo>>(projectSnapshots, obj.projectSnapshots);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return !(obj != null);
                }
            }

            /// <summary>
            /// Uses an as-cast, so null or an object of another type reaches the typed Equals as
            /// null and yields false.
            /// </summary>
            public sealed override bool Equals(object obj) // System.Object.Equals
            {
                return Equals(obj as OutputMergedXer);
            }
        }
    }
}
