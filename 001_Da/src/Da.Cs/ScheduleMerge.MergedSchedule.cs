/*
 * Defines the error values and the result record for merging schedules: a tagged union of merge
 * failures, an exception that carries per-file error collections, and a record holding the merged
 * project data. Union cases are told apart by an integer Tag. Each case without data is returned
 * from one stored static value, while Unknown (tag 7) wraps an Exception and is the only case
 * whose equality and hash look at a payload. The exception compares and hashes by its list of
 * FileErrorCollection values and prints itself through F# %A formatting. The record exposes
 * read-only properties over its fields, and holds each kind of table as a list of keyed strings
 * paired with one extra string.
 */
namespace Da
{
    using System;
    using System.Runtime;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using Microsoft.Win32;
    using Da;
    using System.Text.Json;
    using Microsoft.FSharp.Reflection;
    using System.Collections.Generic;
    using OfficeOpenXml;
    using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
    using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;
    using System.Diagnostics;
    using System.Collections;
    using System.Linq.Expressions;

    public static partial class ScheduleMerge
    {
        public partial class MergeScheduleError : IEquatable<MergeScheduleError>, IStructuralEquatable
        {
            /// <summary>
            /// Union case carrying an Exception. Its constructor passes 7 to the base, and 7 is the
            /// Tag value that IsUnknown, Equals and GetHashCode test for.
            /// </summary>
            [Serializable, DebuggerTypeProxy(typeof(MergeScheduleError.UnknownDebugView)), DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Unknown : MergeScheduleError
            {
                /// <summary>
                /// Hidden from the debugger's field view, where UnknownDebugView shows it as Item
                /// instead. It is internal so the base type's equality and hash members can read it
                /// directly after a cast.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Exception item;

                /// <summary>
                /// Keeps MergeScheduleError's fields and properties from being trimmed away, since
                /// reflection-based printing such as %A reads them at run time.
                /// </summary>
                [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(MergeScheduleError))]
                [DebuggerNonUserCode]
                internal Unknown(Exception item) : base(7)
                {
                    // The exception is stored as given. No null check is made, so Item can be
                    // null.
                    this.item = item;
                }

                /// <summary>
                /// Maps this value to field 0 of union case 7, which is how F# reflection and %A
                /// printing find it.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 7, 0), DebuggerNonUserCode]
                public Exception Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Proxy the debugger shows in place of an Unknown value, chosen by the
            /// DebuggerTypeProxy attribute on that class. It exposes only the wrapped exception.
            /// </summary>
            internal class UnknownDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal MergeScheduleError.Unknown _obj;

                [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(MergeScheduleError))]
                [DebuggerNonUserCode]
                public UnknownDebugView(MergeScheduleError.Unknown obj)
                {
                    // Holds the instance being inspected, which the debugger passes to this
                    // constructor.
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 7, 0), DebuggerNonUserCode]
                public Exception Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // Reads the internal field directly, so the view does not depend on
                        // Unknown's own property.
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Returns one stored static instance for this dataless case, so every use shares the
            /// same object. Equality still goes by Tag, not by identity.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public static MergeScheduleError InputFileOpenUnknown
            {
                [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                get
                {
                    return ScheduleMerge.MergeScheduleError._unique_InputFileOpenUnknown;
                }
            }

            /// <summary>
            /// Each case test compares Tag with a fixed number. The numbers 1 to 7 pair in order
            /// with the case properties and the Unknown factory.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsInputFileOpenUnknown
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 1;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public static MergeScheduleError OutputFileCreateUnknown
            {
                [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 2)]
                get
                {
                    return ScheduleMerge.MergeScheduleError._unique_OutputFileCreateUnknown;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsOutputFileCreateUnknown
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 2;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public static MergeScheduleError InvalidHeaderLine
            {
                [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 3)]
                get
                {
                    return ScheduleMerge.MergeScheduleError._unique_InvalidHeaderLine;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsInvalidHeaderLine
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 3;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public static MergeScheduleError TableMissing
            {
                [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 4)]
                get
                {
                    return ScheduleMerge.MergeScheduleError._unique_TableMissing;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsTableMissing
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 4;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public static MergeScheduleError FieldMismatch
            {
                [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 5)]
                get
                {
                    return ScheduleMerge.MergeScheduleError._unique_FieldMismatch;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsFieldMismatch
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 5;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public static MergeScheduleError ExternalTasksFound
            {
                [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 6)]
                get
                {
                    return ScheduleMerge.MergeScheduleError._unique_ExternalTasksFound;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsExternalTasksFound
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 6;
                }
            }

            /// <summary>
            /// Unknown needs a new object for each exception, so it is built by this factory rather
            /// than served from a stored instance like the dataless cases.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
            [DebuggerNonUserCode]
            public static MergeScheduleError NewUnknown(Exception item)
            {
                return new MergeScheduleError.Unknown(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsUnknown
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 7;
                }
            }

            /// <summary>
            /// Read by every Is... property and by Equals and GetHashCode. It holds the int passed
            /// to the base constructor, which is 7 for Unknown.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._tag;
                }
            }

            /// <summary>
            /// Builds the text for the DebuggerDisplay attribute on Unknown using F# printf %A
            /// structured formatting. The format string carries 0.8 flags that ToString's plain %+A
            /// does not.
            /// </summary>
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return PrintFormatToString<FSharpFunc<MergeScheduleError, string>>(new PrintfFormat<FSharpFunc<ScheduleMerge.MergeScheduleError, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Prints the value with F# %A, so a case shows by its name plus any payload, for
            /// example Unknown together with its exception.
            /// </summary>
            public override string ToString()
            {
                return PrintFormatToString<FSharpFunc<MergeScheduleError, string>>(new PrintfFormat<FSharpFunc<ScheduleMerge.MergeScheduleError, string>, Unit, string, string, ScheduleMerge.MergeScheduleError>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Hash used by structural comparisons that supply their own comparer, which is then
            /// passed on to the payload hash.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    // Only Unknown mixes a payload into its hash. Every other case returns its
                    // tag, so two values of the same dataless case hash alike, as Equals requires.
                    if (this.Tag == 7)
                    {
                        MergeScheduleError.Unknown unknown = (MergeScheduleError.Unknown)(object)this;
                        num = 7;
                        // Worked example: num starts at 7, so (7 << 6) + (7 >> 2) = 448 + 1 = 449.
                        // The result is -1640531527 plus the exception's hash plus 449, wrapping
                        // on overflow under default unchecked int arithmetic.
                        num = -1640531527 + (GenericHashWithComparerIntrinsic<Exception>(comp, unknown.item) + ((num << 6) + (num >> 2)));
                        return num;
                    }
                    return this._tag;
                }
                return 0;
            }

            /// <summary>
            /// Sealed override that delegates to the comparer overload with the F# generic equality
            /// comparer, so plain .NET hashing agrees with structural hashing.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Two values are equal when their tags match and, for tag 7 only, when the wrapped
            /// exceptions are equal under comp. A null argument gives false.
            /// </summary>
            public bool Equals(MergeScheduleError obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num = this._tag;
                        MergeScheduleError mergeScheduleError = obj;
                        int tag = mergeScheduleError._tag;
                        if (num == tag)
                        {
                            // For any tag other than 7 no payload is compared, so matching tags
                            // alone decide equality.
                            if (this.Tag == 7)
                            {
                                MergeScheduleError.Unknown unknown = (MergeScheduleError.Unknown)(object)this;
                                MergeScheduleError.Unknown other = (MergeScheduleError.Unknown)(object)obj;
                                return GenericEqualityWithComparerIntrinsic<Exception>(comp, unknown.item, other.item);
                            }
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// Accepts any object. Anything that is not a MergeScheduleError, including null,
            /// counts as unequal.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                MergeScheduleError mergeScheduleError = obj as MergeScheduleError;
                if (mergeScheduleError != null)
                {
                    return this.Equals(mergeScheduleError, comp);
                }
                return false;
            }

            /// <summary>
            /// IEquatable form, with the same tag test as the comparer overload. The Unknown
            /// payloads are compared with F# equivalence-relation equality instead of a supplied
            /// comparer.
            /// </summary>
            public bool Equals(MergeScheduleError obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num = this._tag;
                        MergeScheduleError mergeScheduleError = obj;
                        int tag = mergeScheduleError._tag;
                        if (num == tag)
                        {
                            if (this.Tag == 7)
                            {
                                MergeScheduleError.Unknown unknown = (MergeScheduleError.Unknown)(object)this;
                                MergeScheduleError.Unknown other = (MergeScheduleError.Unknown)(object)obj;
                                return GenericEqualityERIntrinsic<Exception>(unknown.item, other.item);
                            }
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// Routes object equality to the typed overload. Because the override is sealed,
            /// subclasses such as Unknown cannot change it.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                MergeScheduleError mergeScheduleError = obj as MergeScheduleError;
                if (mergeScheduleError != null)
                {
                    return this.Equals(mergeScheduleError);
                }
                return false;
            }
        }

        /// <summary>
        /// F# exception type whose single field is a list of FileErrorCollection values. Equality,
        /// hashing and Message all work from that list.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Exception)]
        internal class MergeScheduleErrorException : Exception, IStructuralEquatable
        {
            /// <summary>
            /// The only state that Equals and GetHashCode use. Two instances holding equal lists
            /// compare equal even if they are different exception objects.
            /// </summary>
            internal FSharpList<FileErrorCollection> _data0;

            internal MergeScheduleErrorException(FSharpList<FileErrorCollection> data0)
            {
                this._data0 = data0;
            }

            /// <summary>
            /// Parameterless constructor that leaves _data0 at its default of null.
            /// </summary>
            internal MergeScheduleErrorException()
            {
            }

            protected MergeScheduleErrorException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            internal FSharpList<FileErrorCollection> Data0
            {
                get
                {
                    return this._data0;
                }
            }

            /// <summary>
            /// Rebuilt from the %A printout of the whole exception on every read, so it shows the
            /// Data0 list rather than any fixed text.
            /// </summary>
            public override string Message
            {
                get
                {
                    return PrintFormatToString<FSharpFunc<MergeScheduleErrorException, string>>(new PrintfFormat<FSharpFunc<ScheduleMerge.MergeScheduleErrorException, string>, Unit, string, string, ScheduleMerge.MergeScheduleErrorException>("%+A")).Invoke(this);
                }
            }

            /// <summary>
            /// Structural hash of the payload list under the given comparer.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    // num is 0, so (0 << 6) + (0 >> 2) adds nothing and the hash is -1640531527
                    // plus the list's structural hash under comp.
                    num = -1640531527 + (((MergeScheduleErrorException)this).Data0.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }

            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equal when the other exception is also this type and the two Data0 lists are equal
            /// under comp. Other Exception types or null give false.
            /// </summary>
            internal bool Equals(Exception obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (obj is MergeScheduleErrorException)
                        {
                            return ((MergeScheduleErrorException)this).Data0.Equals(((MergeScheduleErrorException)obj).Data0, comp);
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// Objects that are not exceptions give false before the typed comparison runs.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                System.Exception exception = obj as System.Exception;
                if (exception != null)
                {
                    return this.Equals(exception, comp);
                }
                return false;
            }

            /// <summary>
            /// Same rule as the comparer overload, but it compares the two lists with F#
            /// equivalence-relation equality.
            /// </summary>
            internal bool Equals(Exception obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (obj is MergeScheduleErrorException)
                        {
                            return GenericEqualityERIntrinsic<FSharpList<FileErrorCollection>>(((MergeScheduleErrorException)this).Data0, ((MergeScheduleErrorException)obj).Data0);
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// Overridden together with GetHashCode, so exceptions with equal Data0 lists also hash
            /// alike in dictionaries and sets.
            /// </summary>
            public override bool Equals(object obj)
            {
                System.Exception exception = obj as System.Exception;
                if (exception != null)
                {
                    return this.Equals(exception);
                }
                return false;
            }
        }

        [Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed partial class mergedSchedule : IEquatable<mergedSchedule>, IStructuralEquatable
        {
            /// <summary>
            /// These fields back the read-only properties below. The CompilationMapping indexes 0
            /// to 11 give the record's field order, which F# reflection and printing follow.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _projectIdString;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _projectShortNameString;

            /// <summary>
            /// Numeric project id kept alongside the two string fields above. No code here checks
            /// that the three agree.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _projectId;

            /// <summary>
            /// Plain DateTime. Its Kind and time zone are whatever the creator of the record set.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DateTime _dataDate;

            /// <summary>
            /// Immutable F# list, and an empty list is a valid value.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpList<ConstituentEntry> _constituents;

            /// <summary>
            /// Each table field pairs a mutable List of (key, string) entries with one further
            /// string. The tuple cannot be replaced through the record, but anyone holding it can
            /// still change the List inside.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tuple<List<Tuple<ProjLookupKey, string>>, string> _projects;

            /// <summary>
            /// Same shape as _projects, keyed by SOLookupKey.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tuple<List<Tuple<SOLookupKey, string>>, string> _schedopRec;

            /// <summary>
            /// Same shape as _projects, keyed by TaskLookupFullKey.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tuple<List<Tuple<TaskLookupFullKey, string>>, string> _tasks;

            /// <summary>
            /// Same shape as _projects, keyed by CalendarFullLookupKey.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tuple<List<Tuple<CalendarFullLookupKey, string>>, string> _calendars;

            /// <summary>
            /// Same shape as _projects, keyed by PredLookupKey.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tuple<List<Tuple<PredLookupKey, string>>, string> _preds;

            /// <summary>
            /// Same shape as _projects, keyed by WbsLookupKey.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tuple<List<Tuple<WbsLookupKey, string>>, string> _wbs;

            /// <summary>
            /// Plain array of error collections, which the errors property hands out as the same
            /// array object.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FileErrorCollection[] _errors;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string projectIdString
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._projectIdString;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string projectShortNameString
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._projectShortNameString;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public int projectId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._projectId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public DateTime dataDate
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._dataDate;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public FSharpList<ConstituentEntry> constituents
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._constituents;
                }
            }

            /// <summary>
            /// Returns the tuple object the field holds, so changes made to its List through this
            /// property are seen by every other holder of the record.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public Tuple<List<Tuple<ProjLookupKey, string>>, string> projects
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._projects;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public Tuple<List<Tuple<SOLookupKey, string>>, string> schedopRec
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._schedopRec;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public Tuple<List<Tuple<TaskLookupFullKey, string>>, string> tasks
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._tasks;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public Tuple<List<Tuple<CalendarFullLookupKey, string>>, string> calendars
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._calendars;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 9)]
            public Tuple<List<Tuple<PredLookupKey, string>>, string> preds
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._preds;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 10)]
            public Tuple<List<Tuple<WbsLookupKey, string>>, string> wbs
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._wbs;
                }
            }

            /// <summary>
            /// Returns the stored array itself rather than a copy, so writing to its elements
            /// changes the record's contents.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 11)]
            public FileErrorCollection[] errors
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._errors;
                }
            }
        }
    }
}
