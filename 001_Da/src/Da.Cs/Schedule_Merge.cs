/*
 * Defines the immutable key and record types that the schedule-merge code uses to look up and
 * describe merged schedule data. There is a WBS lookup key, a full task key with seven fields and
 * a short task key of project and task id. ConstituentEntry names one source project and its XER
 * path, and MergedProjectInfo ties a merged project's id, name and data date to a list of those
 * entries. The key types and ConstituentEntry decide equality field by field and, where ordering
 * is shown, compare fields in declaration order, so they can act as dictionary or map keys and be
 * sorted. Values are set only through constructors and never change afterwards, and the types
 * share no state. TaskLookupFullKey hands part of its ordering and all of its hashing to
 * ScheduleMerge module functions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class ScheduleMerge
    {
        public sealed partial class WbsLookupKey : IEquatable<WbsLookupKey>, IStructuralEquatable, IComparable<WbsLookupKey>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Structural-equality entry point. A null argument or one of another type yields false
            /// instead of throwing. Any WbsLookupKey goes, with the same comparer, to the typed
            /// Equals(WbsLookupKey, IEqualityComparer) overload.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                var x = this;
                WbsLookupKey right = obj as WbsLookupKey;
                if (right != null)
                {
                    return x.Equals(right, comp);
                }

                return false;
            }

            /// <summary>
            /// Checks seven fields in a fixed order: path, project id, lineage id, original WBS id,
            /// short name, WBS name and parent id. It stops at the first mismatch, and each nested
            /// false return means exactly one field differed. Strings are compared with
            /// string.Equals, which is ordinal and case-sensitive and treats two nulls as equal. A
            /// null argument gives false.
            /// </summary>
            public bool Equals(WbsLookupKey obj)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj != null)
                {
                    if (string.Equals(_path, obj._path))
                    {
                        if (_projId == obj._projId)
                        {
                            if (_lineageId == obj._lineageId)
                            {
                                if (_origWbsId == obj._origWbsId)
                                {
                                    if (string.Equals(_shortName, obj._shortName))
                                    {
                                        if (string.Equals(_wbsName, obj._wbsName))
                                        {
                                            return _parentId == obj._parentId;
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

                    return false;
                }

                return false;
            }

            /// <summary>
            /// Object-level equality routes through the typed Equals above, so it uses the same
            /// seven fields; null or a non-WbsLookupKey gives false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                WbsLookupKey right = obj as WbsLookupKey;
                if (right != null)
                {
                    return Equals(right);
                }

                return false;
            }
        }

        /// <summary>
        /// Immutable seven-field key for a task, taken from a source path, project, task, WBS,
        /// lineage, task code and calendar id. The RecordType and numbered Field attributes from
        /// FSharp.Core let F# code see it as a record whose fields follow the 0–6 order. Because of
        /// Serializable, the fields must stay serializable types.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class TaskLookupFullKey : IEquatable<TaskLookupFullKey>, IStructuralEquatable, IComparable<TaskLookupFullKey>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Read-only view of the source path, the first field used in both ordering and
            /// equality.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string path
            {
                [DebuggerNonUserCode]
                get
                {
                    return _path;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int projectId
            {
                [DebuggerNonUserCode]
                get
                {
                    return _projectId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public int taskId
            {
                [DebuggerNonUserCode]
                get
                {
                    return _taskId;
                }
            }

            /// <summary>
            /// WBS id is part of equality, but the typed CompareTo never reads it directly; it is
            /// left to the module comparison helper.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public int wbsId
            {
                [DebuggerNonUserCode]
                get
                {
                    return _wbsId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public int lineageId
            {
                [DebuggerNonUserCode]
                get
                {
                    return _lineageId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public string taskCode
            {
                [DebuggerNonUserCode]
                get
                {
                    return _taskCode;
                }
            }

            /// <summary>
            /// Calendar id is the last field checked by equality, so two keys that differ only here
            /// are still unequal.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public int clndrId
            {
                [DebuggerNonUserCode]
                get
                {
                    return _clndrId;
                }
            }

            /// <summary>
            /// Backing fields are readonly and set only by the constructor.
            /// DebuggerBrowsable(Never) hides them so the debugger shows the properties instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _path;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _projectId;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _taskId;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _wbsId;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _lineageId;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _taskCode;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _clndrId;

            /// <summary>
            /// DynamicDependency tells the trimmer to keep every field and property of this type,
            /// which the reflection-based %+A formatting in ToString relies on. The constructor
            /// stores its arguments as given with no null checks, so path or taskCode may be null;
            /// the equality and ordering code handles that case.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TaskLookupFullKey))]
            public TaskLookupFullKey(string path, int projectId, int taskId, int wbsId, int lineageId, string taskCode, int clndrId)
            {
                this._path = path;
                this._projectId = projectId;
                this._taskId = taskId;
                this._wbsId = wbsId;
                this._lineageId = lineageId;
                this._taskCode = taskCode;
                this._clndrId = clndrId;
            }

            /// <summary>
            /// Renders the record through FSharp.Core's "%+A" structured formatter, which lists the
            /// fields by name; the text is meant for display, not parsing.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<TaskLookupFullKey, string>, Unit, string, string, TaskLookupFullKey>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders keys by path, then project id, then task id. Ties and a positive task-id
            /// result are passed to a module helper.
            /// </summary>
            public int CompareTo(TaskLookupFullKey obj)
            {
                if (this == null)
                {
                    if (obj != null)
                    {
                        return -1;
                    }

                    return 0;
                }

                if (obj != null)
                {
                    // CompareOrdinal sorts a null path before any non-null one and compares
                    // strings by character code. Only the sign of its result matters, and the
                    // value is returned unchanged, so it may be larger than 1 in magnitude.
                    var num = string.CompareOrdinal(_path, ((TaskLookupFullKey)obj)._path);
                    if (num < 0)
                    {
                        var result = num;
                        return result;
                    }
                    if (num > 0)
                    {
                        var result2 = num;
                        return result2;
                    }
                    var num2 = _projectId;
                    var num3 = ((TaskLookupFullKey)obj)._projectId;
                    // The ternary difference always yields -1, 0 or 1 and cannot overflow. For
                    // example, int.MinValue against 1 gives 0 - 1 = -1, whereas plain subtraction
                    // would wrap to a positive number.
                    var num4 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                    if (num4 < 0)
                    {
                        var result3 = num4;
                        return result3;
                    }
                    if (num4 > 0)
                    {
                        var result4 = num4;
                        return result4;
                    }
                    num3 = _taskId;
                    var num5 = ((TaskLookupFullKey)obj)._taskId;
                    // The variables num2 and num3 are reused here for the task ids. Only a
                    // negative task-id result returns at once; 0 or 1 falls through to the helper.
                    num2 = ((num3 > num5) ? 1 : 0) - ((num3 < num5) ? 1 : 0);
                    if (num2 < 0)
                    {
                        var result5 = num2;
                        return result5;
                    }

                    // compareTaskLookupFullKey receives both keys and the task-id result, which at
                    // this point is 0 or 1. The final ordering for these cases comes from that
                    // call.
                    return ScheduleMerge.compareTaskLookupFullKey(this, (TaskLookupFullKey)obj, num2, null);
                }

                // Any non-null key sorts after null.
                return 1;
            }

            /// <summary>
            /// The cast throws InvalidCastException for an object of another type. A null argument
            /// casts fine and, by the typed overload, gives 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((TaskLookupFullKey)obj);
            }

            /// <summary>
            /// Structural comparison repeats the typed ordering step by step: path, project id,
            /// task id, then a module helper. It also throws InvalidCastException when obj is not a
            /// TaskLookupFullKey.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (TaskLookupFullKey)obj;
                if (this == null)
                {
                    if ((TaskLookupFullKey)obj != null)
                    {
                        return -1;
                    }

                    return 0;
                }

                if ((TaskLookupFullKey)obj != null)
                {
                    var num = string.CompareOrdinal(_path, other._path);
                    if (num < 0)
                    {
                        var result = num;
                        return result;
                    }
                    if (num > 0)
                    {
                        var result2 = num;
                        return result2;
                    }
                    var num2 = _projectId;
                    var num3 = other._projectId;
                    var num4 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                    if (num4 < 0)
                    {
                        var result3 = num4;
                        return result3;
                    }
                    if (num4 > 0)
                    {
                        var result4 = num4;
                        return result4;
                    }
                    num3 = _taskId;
                    var num5 = other._taskId;
                    num2 = ((num3 > num5) ? 1 : 0) - ((num3 < num5) ? 1 : 0);
                    if (num2 < 0)
                    {
                        var result5 = num2;
                        return result5;
                    }

                    // Ties and a positive task-id result are resolved by
                    // compareTaskLookupFullKeyWithComparer, which gets both keys and the 0-or-1
                    // task-id result.
                    return ScheduleMerge.compareTaskLookupFullKeyWithComparer(this, other, num2, null);
                }

                return 1;
            }

            /// <summary>
            /// The hash value comes entirely from hashTaskLookupFullKey applied to this key.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                return ScheduleMerge.hashTaskLookupFullKey(this, null);
            }

            /// <summary>
            /// The parameterless hash passes F#'s generic equality comparer to the structural
            /// overload, so both hash entry points give the same value.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Structural equality checks the same seven fields in the same order as the typed
            /// Equals below. It stops at the first difference and compares strings ordinally, with
            /// two nulls counting as equal.
            /// </summary>
            public bool Equals(TaskLookupFullKey obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj != null)
                {
                    if (string.Equals(_path, obj._path))
                    {
                        if (_projectId == obj._projectId)
                        {
                            if (_taskId == obj._taskId)
                            {
                                if (_wbsId == obj._wbsId)
                                {
                                    if (_lineageId == obj._lineageId)
                                    {
                                        if (string.Equals(_taskCode, obj._taskCode))
                                        {
                                            return _clndrId == obj._clndrId;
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

                    return false;
                }

                return false;
            }

            /// <summary>
            /// Returns false for null or a non-TaskLookupFullKey; otherwise it defers to the
            /// comparer-taking typed overload.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                var x = this;
                TaskLookupFullKey right = obj as TaskLookupFullKey;
                if (right != null)
                {
                    return x.Equals(right, comp);
                }

                return false;
            }

            /// <summary>
            /// Plain typed equality matches on all seven fields, from path through calendar id, so
            /// keys that differ in any one of them are unequal.
            /// </summary>
            public bool Equals(TaskLookupFullKey obj)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj != null)
                {
                    if (string.Equals(_path, obj._path))
                    {
                        if (_projectId == obj._projectId)
                        {
                            if (_taskId == obj._taskId)
                            {
                                if (_wbsId == obj._wbsId)
                                {
                                    if (_lineageId == obj._lineageId)
                                    {
                                        if (string.Equals(_taskCode, obj._taskCode))
                                        {
                                            return _clndrId == obj._clndrId;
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

                    return false;
                }

                return false;
            }

            /// <summary>
            /// Object override routes to the typed Equals, keeping object-level equality identical
            /// to field-by-field equality.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                TaskLookupFullKey right = obj as TaskLookupFullKey;
                if (right != null)
                {
                    return Equals(right);
                }

                return false;
            }
        }

        /// <summary>
        /// Two-field key of project id and task id, a shorter alternative to TaskLookupFullKey.
        /// Equality, ordering and hashing all use exactly these two ints.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class TaskLookupKey : IEquatable<TaskLookupKey>, IStructuralEquatable, IComparable<TaskLookupKey>, IComparable, IStructuralComparable
        {
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int projectId
            {
                [DebuggerNonUserCode]
                get
                {
                    return _projectId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int taskId
            {
                [DebuggerNonUserCode]
                get
                {
                    return _taskId;
                }
            }

            /// <summary>
            /// Readonly backing fields, hidden from the debugger and set once in the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _projectId;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _taskId;

            /// <summary>
            /// DynamicDependency keeps both fields and properties through trimming for the
            /// reflection-based formatter. Any int pair is accepted, including negative or zero
            /// ids.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TaskLookupKey))]
            public TaskLookupKey(int projectId, int taskId)
            {
                this._projectId = projectId;
                this._taskId = taskId;
            }

            /// <summary>
            /// Formats the pair through FSharp.Core's "%+A" structured formatter, showing both
            /// field names and values.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<TaskLookupKey, string>, Unit, string, string, TaskLookupKey>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Lexicographic order: project id first, then task id. For example, (1, 9) sorts
            /// before (2, 0) because 1 &lt; 2 decides it, while (2, 0) sorts before (2, 3) on task
            /// id.
            /// </summary>
            public int CompareTo(TaskLookupKey obj)
            {
                if (this == null)
                {
                    if (obj != null)
                    {
                        return -1;
                    }

                    return 0;
                }

                if (obj != null)
                {
                    var num = _projectId;
                    var num2 = ((TaskLookupKey)obj)._projectId;
                    var num3 = ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
                    if (num3 < 0)
                    {
                        var result = num3;
                        return result;
                    }
                    if (num3 > 0)
                    {
                        var result2 = num3;
                        return result2;
                    }
                    num = _taskId;
                    num2 = ((TaskLookupKey)obj)._taskId;
                    // Project ids are equal here, so the task-id sign alone is the answer, again
                    // as -1, 0 or 1.
                    return ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
                }

                return 1;
            }

            /// <summary>
            /// Throws InvalidCastException for other types; a null argument returns 1 through the
            /// typed overload.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((TaskLookupKey)obj);
            }

            /// <summary>
            /// Gives the same ordering as the typed CompareTo: project id, then task id, with
            /// results limited to -1, 0 or 1 and non-null sorting after null.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (TaskLookupKey)obj;
                if (this == null)
                {
                    if ((TaskLookupKey)obj != null)
                    {
                        return -1;
                    }

                    return 0;
                }

                if ((TaskLookupKey)obj != null)
                {
                    var num = _projectId;
                    var num2 = other._projectId;
                    var num3 = ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
                    if (num3 < 0)
                    {
                        var result = num3;
                        return result;
                    }
                    if (num3 > 0)
                    {
                        var result2 = num3;
                        return result2;
                    }
                    num = _taskId;
                    num2 = other._taskId;
                    return ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
                }

                return 1;
            }

            /// <summary>
            /// Mixes the two ints in two rounds, task id first and project id second. Each round
            /// adds a fixed constant, the field value, the running value shifted left by 6 and the
            /// running value arithmetically shifted right by 2. For example, task id 5 makes the
            /// first round give -1640531527 + 5 = -1640531522, which the second round then folds
            /// into project id. Swapped values such as (1, 2) and (2, 1) go through different
            /// rounds, so they generally hash differently.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                var num = 0;
                var num2 = -1640531527;
                var num3 = _taskId;
                // The running value starts at 0, so the shift terms add nothing in this first
                // round. In C#'s default unchecked context, any sum past the int range wraps
                // around instead of throwing.
                num = num2 + (num3 + ((num << 6) + (num >> 2)));
                var num4 = -1640531527;
                num3 = _projectId;
                // Equal pairs produce equal hashes, because the hash reads exactly the fields that
                // equality compares.
                return num4 + (num3 + ((num << 6) + (num >> 2)));
            }

            /// <summary>
            /// Hashes with F#'s generic equality comparer, so it matches the structural overload.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equal only when both project id and task id match; a null argument gives false.
            /// </summary>
            public bool Equals(TaskLookupKey obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj != null)
                {
                    if (_projectId == obj._projectId)
                    {
                        return _taskId == obj._taskId;
                    }

                    return false;
                }

                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                var x = this;
                TaskLookupKey right = obj as TaskLookupKey;
                if (right != null)
                {
                    return x.Equals(right, comp);
                }

                return false;
            }

            /// <summary>
            /// Typed equality with the same two-field rule as the comparer overload.
            /// </summary>
            public bool Equals(TaskLookupKey obj)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj != null)
                {
                    if (_projectId == obj._projectId)
                    {
                        return _taskId == obj._taskId;
                    }

                    return false;
                }

                return false;
            }

            /// <summary>
            /// Object-level equality delegates to the typed Equals; other types and null give
            /// false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                TaskLookupKey right = obj as TaskLookupKey;
                if (right != null)
                {
                    return Equals(right);
                }

                return false;
            }
        }

        /// <summary>
        /// Immutable record naming one source project that went into a merge: its original id,
        /// original name and XER path. All three fields are strings, and equality, ordering and
        /// hashing all take them into account.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ConstituentEntry : IEquatable<ConstituentEntry>, IStructuralEquatable, IComparable<ConstituentEntry>, IComparable, IStructuralComparable
        {
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string OriginalProjectId
            {
                [DebuggerNonUserCode]
                get
                {
                    return _originalProjectId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string OriginalProjectName
            {
                [DebuggerNonUserCode]
                get
                {
                    return _originalProjectName;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string XERPath
            {
                [DebuggerNonUserCode]
                get
                {
                    return _xerPath;
                }
            }

            /// <summary>
            /// Readonly, debugger-hidden backing fields, set once by the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _originalProjectId;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _originalProjectName;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _xerPath;

            /// <summary>
            /// The constructor accepts null for any of the three strings. Equality treats two nulls
            /// as equal, and the hash maps null to 0.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ConstituentEntry))]
            public ConstituentEntry(string originalProjectId, string originalProjectName, string xERPath)
            {
                this._originalProjectId = originalProjectId;
                this._originalProjectName = originalProjectName;
                this._xerPath = xERPath;
            }

            /// <summary>
            /// Uses FSharp.Core's "%+A" structured formatter to list the three fields by name.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ConstituentEntry, string>, Unit, string, string, ConstituentEntry>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by original project id, then original name, then XER path, all by ordinal
            /// character codes. Null sorts before any non-null string in each field.
            /// </summary>
            public int CompareTo(ConstituentEntry obj)
            {
                if (this == null)
                {
                    if (obj != null)
                    {
                        return -1;
                    }

                    return 0;
                }

                if (obj != null)
                {
                    var num = string.CompareOrdinal(_originalProjectId, ((ConstituentEntry)obj)._originalProjectId);
                    if (num < 0)
                    {
                        var result = num;
                        return result;
                    }
                    if (num > 0)
                    {
                        var result2 = num;
                        return result2;
                    }
                    var num2 = string.CompareOrdinal(_originalProjectName, ((ConstituentEntry)obj)._originalProjectName);
                    if (num2 < 0)
                    {
                        var result3 = num2;
                        return result3;
                    }
                    if (num2 > 0)
                    {
                        var result4 = num2;
                        return result4;
                    }
                    // Id and name tie here, so the XER path's ordinal result is returned as is,
                    // and its magnitude may exceed 1.
                    return string.CompareOrdinal(_xerPath, ((ConstituentEntry)obj)._xerPath);
                }

                return 1;
            }

            /// <summary>
            /// Throws InvalidCastException for non-ConstituentEntry objects; a null argument
            /// returns 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((ConstituentEntry)obj);
            }

            /// <summary>
            /// Structural comparison in the same order as the typed overload: id, then name, then
            /// XER path.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (ConstituentEntry)obj;
                if (this == null)
                {
                    if ((ConstituentEntry)obj != null)
                    {
                        return -1;
                    }

                    return 0;
                }

                if ((ConstituentEntry)obj != null)
                {
                    var num = string.CompareOrdinal(_originalProjectId, other._originalProjectId);
                    if (num < 0)
                    {
                        var result = num;
                        return result;
                    }
                    if (num > 0)
                    {
                        var result2 = num;
                        return result2;
                    }
                    var num2 = string.CompareOrdinal(_originalProjectName, other._originalProjectName);
                    if (num2 < 0)
                    {
                        var result3 = num2;
                        return result3;
                    }
                    if (num2 > 0)
                    {
                        var result4 = num2;
                        return result4;
                    }

                    return string.CompareOrdinal(_xerPath, other._xerPath);
                }

                return 1;
            }

            /// <summary>
            /// Combines the three string hashes in the reverse of comparison order: XER path, then
            /// name, then id. Each round uses the same constant-plus-shifts mixing as
            /// TaskLookupKey. Because string.GetHashCode is randomized per process in modern .NET,
            /// these values can change between runs and should not be stored.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                var num = 0;
                // A null string contributes 0, so an entry with all three fields null hashes
                // without throwing; its first round gives -1640531527.
                var xerPathHash = _xerPath == null ? 0 : _xerPath.GetHashCode();
                num = -1640531527 + (xerPathHash + ((num << 6) + (num >> 2)));
                var projectNameHash = _originalProjectName == null ? 0 : _originalProjectName.GetHashCode();
                num = -1640531527 + (projectNameHash + ((num << 6) + (num >> 2)));
                var projectIdHash = _originalProjectId == null ? 0 : _originalProjectId.GetHashCode();
                // Equal entries hash the same, because equality and hashing read the same three
                // fields and ordinal string equality matches string hashing.
                return -1640531527 + (projectIdHash + ((num << 6) + (num >> 2)));
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equal only when id, name and XER path all match ordinally, with two nulls counting
            /// as equal; a null argument gives false.
            /// </summary>
            public bool Equals(ConstituentEntry obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj != null)
                {
                    if (string.Equals(_originalProjectId, obj._originalProjectId))
                    {
                        if (string.Equals(_originalProjectName, obj._originalProjectName))
                        {
                            return string.Equals(_xerPath, obj._xerPath);
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            /// <summary>
            /// Returns false for null or another type; otherwise it defers to the comparer-taking
            /// typed Equals.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                var x = this;
                ConstituentEntry right = obj as ConstituentEntry;
                if (right != null)
                {
                    return x.Equals(right, comp);
                }

                return false;
            }

            /// <summary>
            /// Same three-field ordinal check as the comparer overload.
            /// </summary>
            public bool Equals(ConstituentEntry obj)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj != null)
                {
                    if (string.Equals(_originalProjectId, obj._originalProjectId))
                    {
                        if (string.Equals(_originalProjectName, obj._originalProjectName))
                        {
                            return string.Equals(_xerPath, obj._xerPath);
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            /// <summary>
            /// Object-level equality routes to the typed Equals, so Dictionary and HashSet use the
            /// three-field rule.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                ConstituentEntry right = obj as ConstituentEntry;
                if (right != null)
                {
                    return Equals(right);
                }

                return false;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed partial class MergedProjectInfo : IEquatable<MergedProjectInfo>, IStructuralEquatable, IComparable<MergedProjectInfo>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Id of the merged project as a whole, as distinct from each constituent's
            /// OriginalProjectId.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string ProjectId
            {
                [DebuggerNonUserCode]
                get
                {
                    return _projectId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string ProjectName
            {
                [DebuggerNonUserCode]
                get
                {
                    return _projectName;
                }
            }

            /// <summary>
            /// Data date of the merged project; the shown code stores it as given, with no check
            /// against the constituents.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public DateTime DataDate
            {
                [DebuggerNonUserCode]
                get
                {
                    return _dataDate;
                }
            }

            /// <summary>
            /// F# list of the source projects that make up this merge. The list is immutable, so
            /// sharing the reference is enough.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public FSharpList<ConstituentEntry> Constituents
            {
                [DebuggerNonUserCode]
                get
                {
                    return _constituents;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _projectId;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _projectName;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly DateTime _dataDate;

            /// <summary>
            /// Readonly, debugger-hidden backing fields, set only by the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<ConstituentEntry> _constituents;

            /// <summary>
            /// Stores the four values as given; the constituents list may be empty, and nothing
            /// checks for duplicate entries.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(MergedProjectInfo))]
            public MergedProjectInfo(string projectId, string projectName, DateTime dataDate, FSharpList<ConstituentEntry> constituents)
            {
                this._projectId = projectId;
                this._projectName = projectName;
                this._dataDate = dataDate;
                this._constituents = constituents;
            }
        }
    }
}
