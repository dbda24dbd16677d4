/*
 * Holds the issue and error records that ScheduleMerge produces, plus a tagged error type for
 * merge failures. Each record takes its values once through the constructor and exposes them
 * through get-only properties. Equality and hashing are structural and go through FSharp.Core's
 * generic equality and hash helpers. mergeIssues is also fully ordered: by path, then severity,
 * then issue type, then message. Sorting a list of issues therefore groups them by path.
 * MergeScheduleError tells its cases apart by an integer tag, and each argument-free case shown
 * has one shared instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Da
{
    public static partial class ScheduleMerge
    {
        /// <summary>
        /// Convenient container for keeping track of issues.
        /// </summary>
        /// <param name="path"> File or folder path </param>
        /// <param name="severity"> Severity of the issue </param>
        /// <param name="issue"> Type of issue </param>
        /// <param name="msg"> Custom message for the flag </param>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class mergeIssues : IComparable, IComparable<mergeIssues>, IEquatable<mergeIssues>, IStructuralComparable, IStructuralEquatable
        {
            /// <summary>
            /// Backing field for path. DebuggerBrowsable Never hides it from debugger windows, so
            /// the value appears once, through its property; the other three fields follow the same
            /// pattern.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _path;

            /// <summary>
            /// This field is ordered and hashed through the Severity type's own comparer-taking
            /// overloads, so whether one severity sorts before another is decided by that type, not
            /// here.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Severity _severity;

            /// <summary>
            /// This field is the third sort key. CompareTo reaches it only when both path and
            /// severity tie.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal issueType _issue;

            /// <summary>
            /// This field is the last sort key. It decides the order only when path, severity and
            /// issue are all equal.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _msg;

            /// <summary>
            /// DynamicDependency keeps this type's fields and properties alive when trimming
            /// removes unreferenced members. Reflection-based readers, such as the %+A formatting
            /// in ToString, can then still find them whenever this constructor is kept.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(mergeIssues))]
            public mergeIssues(string path, Severity severity, issueType issue, string msg)
            {
                // Arguments are stored as given, without null or range checks. A null path or msg
                // is accepted; ordinal comparison sorts it first, string.Equals matches it only to
                // another null, and the hash treats it as 0.
                this._path = path;
                this._severity = severity;
                this._issue = issue;
                this._msg = msg;
            }

            /// <summary>
            /// CompilationMapping marks this property as record field 0. FSharp.Core reflection
            /// uses that index for field order, and indexes 0 to 3 follow the constructor's
            /// argument order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string path
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._path;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Severity severity
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._severity;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public issueType issue
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._issue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public string msg
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._msg;
                }
            }

            public override string ToString()
            {
                // Formats the record with FSharp.Core's printf using the %+A structured format, so
                // the text lists the record's fields with their values rather than only the type
                // name.
                return PrintFormatToString<FSharpFunc<mergeIssues, string>>(new PrintfFormat<FSharpFunc<mergeIssues, string>, Unit, string, string>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders issues by path first, then severity, then issue type, then message, returning
            /// at the first key that differs. For example, paths "a/x" and "a/y" give a negative
            /// result at once, and neither severity nor message is looked at.
            /// </summary>
            public int CompareTo(mergeIssues obj)
            {
                // The null branches place null before every instance. A non-null instance compared
                // with a null obj returns 1, and two nulls compare as 0.
                if ((this) != null)
                {
                    if ((obj) != null)
                    {
                        int num;
                        IComparer _gcmp = LanguagePrimitives.GenericComparer;
                        // The comparison is ordinal, by UTF-16 code units, and ignores culture. So
                        // "B" sorts before "a", because 'B' is 0x42 and 'a' is 0x61, and a null
                        // path sorts before any non-null path.
                        num = string.CompareOrdinal(this._path, obj._path);
                        if (num < 0)
                        {
                            return num;
                        }
                        else
                        {
                            if (num > 0)
                            {
                                return num;
                            }
                            else
                            {
                                _gcmp = LanguagePrimitives.GenericComparer;
                                int num2;
                                // Reached only when the paths are equal under ordinal comparison.
                                // Severity ordering comes from the Severity type's CompareTo with
                                // FSharp.Core's generic comparer.
                                Severity x = this._severity;
                                Severity y = obj._severity;
                                num2 = (x).CompareTo(y, _gcmp);
                                if (num2 < 0)
                                {
                                    return num2;
                                }
                                else
                                {
                                    if (num2 > 0)
                                    {
                                        return num2;
                                    }
                                    else
                                    {
                                        _gcmp = LanguagePrimitives.GenericComparer;
                                        int num3;
                                        issueType x2 = this._issue;
                                        issueType y2 = obj._issue;
                                        num3 = (x2).CompareTo(y2, _gcmp);
                                        if (num3 < 0)
                                        {
                                            return num3;
                                        }
                                        else
                                        {
                                            if (num3 > 0)
                                            {
                                                return num3;
                                            }
                                            else
                                            {
                                                _gcmp = LanguagePrimitives.GenericComparer;
                                                // Final tie-break on the message, again ordinal.
                                                // Zero here means all four keys match, which agrees
                                                // with Equals, since that also compares strings
                                                // ordinally.
                                                return string.CompareOrdinal(this._msg, obj._msg);
                                            }
                                        }
                                    }
                                }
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
                    if ((obj) != null)
                    {
                        return - 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            /// <summary>
            /// Casts obj to mergeIssues and delegates. A null obj casts to null and yields 1; an
            /// object of any other type throws InvalidCastException at the cast.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((mergeIssues)obj);
            }

            /// <summary>Compares this instance and another specified <see cref="ScheduleMerge.mergeIssues" /> object and indicates whether this instance precedes, follows, or appears in the same position in the sort order as the specified object.</summary>
            /// <param name="obj">The  <see cref="ScheduleMerge.mergeIssues" /> object to compare.</param>
            /// <param name="comp">The comparer to use for structural comparison.</param>
            /// <returns>A negative integer if this instance precedes <c>obj</c>, zero if both occupy the same position, a positive integer if this instance follows <c>obj</c>.</returns>
            public int CompareTo(object obj, IComparer comp)
            {
                // The cast happens before any null check. A null obj passes through as null and
                // reaches the branches returning 1 or 0; any other type throws
                // InvalidCastException.
                mergeIssues other = (mergeIssues)obj;
                if ((this) != null)
                {
                    if (((mergeIssues)obj) != null)
                    {
                        int num;
                        // Same key order as the typed CompareTo. The difference is that the
                        // caller's comparer, not the generic one, is handed down to the severity
                        // and issue comparisons.
                        num = string.CompareOrdinal(this._path, other._path);
                        if (num < 0)
                        {
                            return num;
                        }
                        else
                        {
                            if (num > 0)
                            {
                                return num;
                            }
                            else
                            {
                                int num2;
                                Severity x = this._severity;
                                Severity y = other._severity;
                                // comp is passed through so that structural comparison of a
                                // containing collection decides how the severity values order.
                                num2 = (x).CompareTo(y, comp);
                                if (num2 < 0)
                                {
                                    return num2;
                                }
                                else
                                {
                                    if (num2 > 0)
                                    {
                                        return num2;
                                    }
                                    else
                                    {
                                        int num3;
                                        issueType x2 = this._issue;
                                        issueType y2 = other._issue;
                                        // Also compared with comp, and only once path and severity
                                        // both tie.
                                        num3 = (x2).CompareTo(y2, comp);
                                        if (num3 < 0)
                                        {
                                            return num3;
                                        }
                                        else
                                        {
                                            if (num3 > 0)
                                            {
                                                return num3;
                                            }
                                            else
                                            {
                                                return string.CompareOrdinal(this._msg, other._msg);
                                            }
                                        }
                                    }
                                }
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
                    if (((mergeIssues)obj) != null)
                    {
                        return - 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            /// <summary>Tests whether this instance is equal to another specified object using referential or structural equality, depending on the types involved. Using referential equality for reference types and structural equality for value types and F# record, union and tuple types.</summary>
            /// <param name="obj">The object to compare.</param>
            /// <returns>
            /// <c>true</c> if the objects are equal, <c>false</c> otherwise.
            /// </returns>
            public bool Equals(mergeIssues obj)
            {
                // Equality checks all four fields, in the same order that CompareTo uses as keys.
                // Two issues are equal exactly when CompareTo would reach the message and find it
                // equal.
                if ((this) != null)
                {
                    if (((mergeIssues)obj) != null)
                    {
                        // The && chain stops at the first differing field. string.Equals is
                        // ordinal and case-sensitive, so paths differing only in case count as
                        // different issues.
                        return string.Equals(this._path, obj._path) && (this._severity).Equals(obj._severity) && (this._issue).Equals(obj._issue) && string.Equals(this._msg, obj._msg);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // With this null, the result is true only when obj is also null.
                    return !(((mergeIssues)obj) != null);
                }
            }

            /// <summary>
            /// The comparer reaches only severity and issue. The two strings are still compared
            /// ordinally, whatever comp is passed.
            /// </summary>
            public bool Equals(mergeIssues obj, IEqualityComparer comp)
            {
                if ((this) != null)
                {
                    if ((obj) != null)
                    {
                        return string.Equals(this._path, obj._path) && (this._severity).Equals(obj._severity, comp) && (this._issue).Equals(obj._issue, comp) && string.Equals(this._msg, obj._msg);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return !((obj) != null);
                }
            }

            /// <summary>Tests whether this instance is equal to another using the supplied equality comparer specified object using referential or structural equality, depending on the comparer.</summary>
            /// <param name="obj">The object to compare.</param>
            /// <param name="comp">The comparer to use for structural equality.</param>
            /// <returns>
            /// <c>true</c> if the objects are equal, <c>false</c> otherwise.
            /// </returns>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                // The as cast turns null, or an object of another type, into null, which yields
                // false instead of throwing.
                mergeIssues other = obj as mergeIssues;
                if (other != null)
                {
                    return this.Equals(other, comp);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Routes object equality to the typed overload, so collections such as HashSet and
            /// Dictionary match issues by field values.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                mergeIssues other = obj as mergeIssues;
                if (other != null)
                {
                    return this.Equals(other);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Mixes each field's hash into an accumulator in reverse field order: msg first, then
            /// issue, severity, and path last. Each step computes -1640531527 + (fieldHash + (num
            /// &lt;&lt; 6) + (num &gt;&gt; 2)), so a field's effect depends on its position and
            /// swapped values hash differently.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if ((this) != null)
                {
                    int num = 0;
                    // Starting from num = 0, the shifts add nothing, so after this step num is
                    // -1640531527 + msgHash. A null msg gives -1640531527.
                    num = -1640531527 + ((this._msg == null ? 0 : this._msg.GetHashCode()) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + ((this._issue).GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + ((this._severity).GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    // Path is hashed with string.GetHashCode, which is consistent with the ordinal
                    // string.Equals used in Equals, so equal issues hash alike.
                    num = -1640531527 + ((this._path == null ? 0 : this._path.GetHashCode()) + ((num << 6) + (num >> 2)));
                    return num;
                }
                else
                {
                    // With this null, 0 is returned, matching the 0 that CompareTo returns for two
                    // nulls.
                    return 0;
                }
            }

            public sealed override int GetHashCode()
            {
                // The parameterless hash uses FSharp.Core's default generic equality comparer for
                // the severity and issue parts.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Groups a list of MergeError values with an optional file path, project id and table
        /// name. Unlike mergeIssues, it has equality and hashing but no CompareTo, so it cannot be
        /// sorted through IComparable.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class FileErrorCollection : IEquatable<FileErrorCollection>, IStructuralEquatable
        {
            /// <summary>
            /// FSharpOption fields: FSharp.Core represents None as null, so an absent file path,
            /// project id or table name is held here as a null reference.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> _filePath;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<int> _projectId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> _tableName;
            /// <summary>
            /// The list reference passed to the constructor is stored as is. Anyone holding that
            /// list sees and causes the same changes as this record.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal List<MergeError> _errors;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FileErrorCollection))]
            public FileErrorCollection(FSharpOption<string> filePath, FSharpOption<int> projectId, FSharpOption<string> tableName, List<MergeError> errors)
            {
                // Any of the three options may be None, and no check ties them to each other or to
                // the error list.
                this._filePath = filePath;
                this._projectId = projectId;
                this._tableName = tableName;
                this._errors = errors;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FSharpOption<string> FilePath
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._filePath;
                }
            }


            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpOption<int> ProjectId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._projectId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public FSharpOption<string> TableName
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._tableName;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public List<MergeError> Errors
            {
                [DebuggerNonUserCode]
                get
                {
                    // Returns the stored List itself, so a caller adding errors through this
                    // property changes the record's contents, its equality with other records and
                    // its hash.
                    return this._errors;
                }
            }

            public override string ToString()
            {
                return PrintFormatToString<FSharpFunc<FileErrorCollection, string>>(new PrintfFormat<FSharpFunc<FileErrorCollection, string>, Unit, string, string>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Tests whether this instance is equal to another using the supplied equality comparer specified object using referential or structural equality, depending on the comparer.
            /// </summary>
            /// <param name="obj">The object to compare.</param>
            /// <param name="comp">The comparer to use for structural equality.</param>
            /// <returns>
            /// <c>true</c> if the objects are equal, <c>false</c> otherwise.
            /// </returns>
            public bool Equals(FileErrorCollection obj, IEqualityComparer comp)
            {
                if ((this) != null)
                {
                    if ((obj) != null)
                    {
                        // Fields are compared in declaration order: file path, project id, table
                        // name, then errors. The chain returns false at the first mismatch, so the
                        // error list is reached only when all three options agree.
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this._filePath, obj._filePath))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, this._projectId, obj._projectId))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this._tableName, obj._tableName))
                                {
                                    // The comparer is passed into FSharp.Core's generic equality,
                                    // which decides how the two error lists are matched.
                                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<List<MergeError>>(comp, this._errors, obj._errors);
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
                    // With this null, the result is true only when obj is also null.
                    return !((obj) != null);
                }
            }

            public bool Equals(FileErrorCollection obj)
            {
                if ((this) != null)
                {
                    if ((obj) != null)
                    {
                        // Uses FSharp.Core's default generic equality instead of a supplied
                        // comparer. The field order and early exits match the comparer overload
                        // above.
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this._filePath, obj._filePath))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(this._projectId, obj._projectId))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this._tableName, obj._tableName))
                                {
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<List<MergeError>>(this._errors, obj._errors);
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
                    return !((obj) != null);
                }
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // The type pattern rejects null and other types without throwing, then delegates
                // with the given comparer.
                return (obj is FileErrorCollection other) && this.Equals(other, comp);
            }

            /// <summary>
            /// Tests whether this instance is equal to another specified object using referential or structural equality, depending on the types involved. Using referential equality for reference types and structural equality for value types and F# record, union and tuple types.
            /// </summary>
            /// <param name="obj">The object to compare.</param>
            /// <returns>
            /// <c>true</c> if the objects are equal, <c>false</c> otherwise.
            /// </returns>
            public sealed override bool Equals(object obj)
            {
                // The override forwards to the typed Equals, so hashed collections match these
                // records by field values.
                return (obj is FileErrorCollection other) && this.Equals(other);
            }

            /// <summary>
            /// Combines the field hashes in reverse order, from errors to filePath, using the same
            /// step as mergeIssues. Equal records yield equal hashes because each part goes through
            /// FSharp.Core's generic hash with the same comparer.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if ((this) != null)
                {
                    int num = 0;
                    // The error list is hashed first, so it passes through the most mixing steps
                    // before the file path is added last.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<List<MergeError>>(comp, this._errors) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this._tableName) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, this._projectId) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this._filePath) + ((num << 6) + (num >> 2)));
                    return num;
                }
                else
                {
                    return 0;
                }
            }

            public sealed override int GetHashCode()
            {
                // The parameterless hash uses FSharp.Core's default generic equality comparer, in
                // line with the parameterless Equals.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Records, for one path and table, the compared column names and the kinds of field
        /// mismatch found. It supports equality and hashing but not ordering.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class TableFieldComparisonResult : IEquatable<TableFieldComparisonResult>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _path;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _tableName;
            /// <summary>
            /// Equality and hashing compare this array through FSharp.Core's generic helpers, which
            /// treat arrays structurally, element by element. Two results built from different
            /// arrays with the same names are equal.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string[] _columns;
            /// <summary>
            /// The list reference is stored as passed. Later changes to it through the mismatchType
            /// property show up in equality and hashing.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal List<FieldMismatchType> _mismatchType;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TableFieldComparisonResult))]
            public TableFieldComparisonResult(string path, string tableName, string[] columns, List<FieldMismatchType> mismatchType)
            {
                this._path = path;
                this._tableName = tableName;
                this._columns = columns;
                this._mismatchType = mismatchType;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string path
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._path;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string tableName
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._tableName;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string[] columns
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._columns;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public List<FieldMismatchType> mismatchType
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._mismatchType;
                }
            }

            public override string ToString()
            {
                return PrintFormatToString<FSharpFunc<TableFieldComparisonResult, string>>(new PrintfFormat<FSharpFunc<TableFieldComparisonResult, string>, Unit, string, string>("%+A")).Invoke(this);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                if ((this) != null)
                {
                    int num = 0;
                    // Hashes in reverse field order: mismatch list, columns, table name, then
                    // path. Each step uses the same shift-and-add mixing as the other records.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<List<FieldMismatchType>>(comp, this._mismatchType) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string[]>(comp, this._columns) + ((num << 6) + (num >> 2)));
                    // Null strings add 0 instead of throwing, so a record with a null table name
                    // can still be hashed.
                    num = -1640531527 + ((this._tableName == null ? 0 : this._tableName.GetHashCode()) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + ((this._path == null ? 0 : this._path.GetHashCode()) + ((num << 6) + (num >> 2)));
                    return num;
                }
                else
                {
                    return 0;
                }
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(TableFieldComparisonResult obj, IEqualityComparer comp)
            {
                if ((this) != null)
                {
                    if ((obj) != null)
                    {
                        // The two strings are compared ordinally first, and the array and list are
                        // reached only when path and table name match.
                        return string.Equals(this._path, obj._path)
                            && string.Equals(this._tableName, obj._tableName)
                            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string[]>(comp, this._columns, obj._columns)
                            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<List<FieldMismatchType>>(comp, this._mismatchType, obj._mismatchType);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // With this null, the result is true only when obj is also null.
                    return !((obj) != null);
                }
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return (obj is TableFieldComparisonResult other) && this.Equals(other, comp);
            }

            public bool Equals(TableFieldComparisonResult obj)
            {
                if ((this) != null)
                {
                    if ((obj) != null)
                    {
                        // Same order and short-circuiting as the comparer overload, but through
                        // FSharp.Core's default generic equality.
                        return string.Equals(this._path, obj._path)
                            && string.Equals(this._tableName, obj._tableName)
                            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string[]>(this._columns, obj._columns)
                            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<List<FieldMismatchType>>(this._mismatchType, obj._mismatchType);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return !((obj) != null);
                }
            }

            public sealed override bool Equals(object obj)
            {
                return (obj is TableFieldComparisonResult other) && this.Equals(other);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public partial class MergeScheduleError : IEquatable<MergeScheduleError>, IStructuralEquatable
        {
            /// <summary>
            /// Case number that identifies which error case this instance is. The Is... properties
            /// test it, so it must stay fixed once set.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// Each argument-free case is created once here and shared, with tags 0 through 6 in
            /// the order listed. Two values of the same case are therefore the same object.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly MergeScheduleError _unique_InputFileNotFound = new MergeScheduleError(0);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly MergeScheduleError _unique_InputFileOpenUnknown = new MergeScheduleError(1);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly MergeScheduleError _unique_OutputFileCreateUnknown = new MergeScheduleError(2);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly MergeScheduleError _unique_InvalidHeaderLine = new MergeScheduleError(3);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly MergeScheduleError _unique_TableMissing = new MergeScheduleError(4);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly MergeScheduleError _unique_FieldMismatch = new MergeScheduleError(5);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly MergeScheduleError _unique_ExternalTasksFound = new MergeScheduleError(6);

            /// <summary>
            /// The constructor is internal, so code outside the assembly gets instances through the
            /// static case properties. That keeps the one-shared-instance-per-case pattern.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(MergeScheduleError))]
            [DebuggerNonUserCode]
            internal MergeScheduleError(int _tag)
            {
                this._tag = _tag;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static MergeScheduleError InputFileNotFound
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                [DebuggerNonUserCode]
                get
                {
                    // Returns the shared tag-0 instance. Every read yields the same object, so
                    // even a reference comparison finds two InputFileNotFound values equal.
                    return MergeScheduleError._unique_InputFileNotFound;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsInputFileNotFound
            {
                [DebuggerNonUserCode]
                get
                {
                    // Tests the case by comparing Tag with 0, the tag given to
                    // _unique_InputFileNotFound. The result is true for that shared instance and
                    // for any other instance built with tag 0.
                    return this.Tag == 0;
                }
            }
        }
    }
}
