/*
 * Defines immutable F# record types for project info, unified calendars and their versions, a
 * container holding calendar, version and processed-calendar arrays, and tree nodes with parent
 * and child links. Each record copies its constructor arguments into internal fields and exposes
 * them through read-only properties, so an instance's fields do not change after construction.
 * Equality has two paths per type: the IEquatable and object overloads use F# ER generic equality,
 * while the IStructuralEquatable overloads pass a caller-supplied comparer down into nested
 * values. Parameterless GetHashCode forwards to the comparer overload with F#'s
 * GenericEqualityComparer, so any field added to Equals must also be added to the hash.
 */
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Types
    {
        #nullable disable warnings
        #pragma warning disable

        public sealed partial class ProjectInfoSDA : global::System.IEquatable<global::Da.Types.ProjectInfoSDA>, global::System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Renders the record with F# structured "%+A" formatting, which walks nested records
            /// and collections too, so the text grows with the amount of contained data.
            /// </summary>
            public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Types.ProjectInfoSDA, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Types.ProjectInfoSDA, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Da.Types.ProjectInfoSDA>("%+A")).Invoke(this);

            /// <summary>
            /// Hashing is delegated entirely to Types.hashProjectInfo with the given comparer; it
            /// must stay consistent with equalsProjectInfo so that values equal under a comparer
            /// also hash equally.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    return global::Da.Types.hashProjectInfo(comp, this, null);
                }
                return 0;
            }

            /// <summary>
            /// The parameterless hash runs the same hashProjectInfo path with
            /// GenericEqualityComparer, which is what Dictionary and HashSet keys end up using.
            /// </summary>
            public override sealed int GetHashCode() => GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Comparer-aware equality: a non-null argument is handed to Types.equalsProjectInfo
            /// together with comp, so the comparer decides how nested values match; a null argument
            /// yields false.
            /// </summary>
            public bool Equals(global::Da.Types.ProjectInfoSDA obj, global::System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return global::Da.Types.equalsProjectInfo(this, obj, comp, null);
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Non-generic IStructuralEquatable entry; anything that is not a ProjectInfoSDA, null
            /// included, is unequal without reaching the typed overload.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) => obj is global::Da.Types.ProjectInfoSDA b ? Equals(b, comp) : false;

            /// <summary>
            /// Comparer-free equality, reached through IEquatable and Equals(object), and therefore
            /// the path used by hashed collections.
            /// </summary>
            public bool Equals(global::Da.Types.ProjectInfoSDA obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Checks run in a fixed order and stop at the first mismatch: _xerId, the
                        // containing file, the encoding, project id and project name, and only
                        // then equalsProjectInfoAfterName for the rest. Strings use static
                        // string.Equals, which is ordinal and treats two nulls as equal; the
                        // encoding goes through F# ER equality. Example: two records with the same
                        // _xerId but different _containingFile return false without the encoding
                        // ever being compared.
                        if (_xerId == obj._xerId ? string.Equals(_containingFile, obj._containingFile) ? global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Text.Encoding>(_fileEncoding, obj._fileEncoding) ? string.Equals(_projectId, obj._projectId) ? string.Equals(_projectName, obj._projectName) ? global::Da.Types.equalsProjectInfoAfterName(this, obj, null) : false : false : false : false : false)
                        {
                            return true;
                        }

                        return false;
                    }
                    return false;
                }

                return !(obj != null);
            }

            /// <summary>
            /// Object overload for general .NET callers; a different type or null gives false, so
            /// it agrees with the typed overload.
            /// </summary>
            public override sealed bool Equals(object obj) => obj is global::Da.Types.ProjectInfoSDA b ? Equals(b) : false;
        }

        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed partial class UnifiedCalendarVersion : global::System.IEquatable<global::Da.Types.UnifiedCalendarVersion>, global::System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// DebuggerBrowsable.Never hides each backing field so the debugger lists only the
            /// matching public properties.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int _id;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int _calId;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int _processedId;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string _verName;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string _calName;

            /// <summary>
            /// Held as given; both Equals overloads compare it through its own Equals methods, and
            /// the comparer overload passes comp on to it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Drarotro.TimeConversionFactors _conversionFactors;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int _firstProject;

            /// <summary>
            /// Each property returns its field directly; the CompilationMapping index (none, then 1
            /// to 6) records the field's position in the record, matching the constructor's
            /// parameter order.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public int id => this._id;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public int calId => this._calId;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public int processedId => this._processedId;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public string verName => this._verName;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public string calName => this._calName;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Drarotro.TimeConversionFactors conversionFactors => this._conversionFactors;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public int firstProject => this._firstProject;

            /// <summary>
            /// Stores all seven values without validation, so null names and any int values are
            /// accepted. DynamicDependency keeps this type's fields and properties from being
            /// trimmed, which reflection-based printing such as "%+A" relies on.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.Types.UnifiedCalendarVersion))]
            public UnifiedCalendarVersion(int id, int calId, int processedId, string verName, string calName, global::Drarotro.TimeConversionFactors conversionFactors, int firstProject)
            {
                this._id = id;
                this._calId = calId;
                this._processedId = processedId;
                this._verName = verName;
                this._calName = calName;
                this._conversionFactors = conversionFactors;
                this._firstProject = firstProject;
            }

            /// <summary>
            /// Same "%+A" structured formatting as the other records, listing every field including
            /// conversionFactors.
            /// </summary>
            public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Types.UnifiedCalendarVersion, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Types.UnifiedCalendarVersion, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Da.Types.UnifiedCalendarVersion>("%+A")).Invoke(this);

            /// <summary>
            /// Hashing goes through Types.hashUnifiedCalendarVersion with the given comparer; any
            /// change to the seven fields compared below has to be reflected there to keep equal
            /// values hashing equally.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    return global::Da.Types.hashUnifiedCalendarVersion(comp, this, null);
                }
                return 0;
            }

            /// <summary>
            /// Routes the parameterless hash through the comparer overload with
            /// GenericEqualityComparer, so both hash entry points share one function.
            /// </summary>
            public override sealed int GetHashCode() => GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(global::Da.Types.UnifiedCalendarVersion obj, global::System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Fields are compared in declaration order and the chain stops at the
                        // first difference: ints by value, the two names ordinally with null
                        // matching null, conversionFactors through its Equals(object, comparer)
                        // overload with comp, and firstProject last. Example: two versions
                        // differing only in firstProject pass six checks and fail the seventh.
                        if (this._id == obj._id ? this._calId == obj._calId ? this._processedId == obj._processedId ? string.Equals(this._verName, obj._verName) ? string.Equals(this._calName, obj._calName) ? _conversionFactors.Equals((object)obj._conversionFactors, comp) ? this._firstProject == obj._firstProject : false : false : false : false : false : false)
                        {
                            return true;
                        }

                        return false;
                    }
                    return false;
                }

                return !(obj != null);
            }

            /// <summary>
            /// Non-generic comparer entry; non-matching types and null are unequal.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) => obj is global::Da.Types.UnifiedCalendarVersion b ? Equals(b, comp) : false;

            public bool Equals(global::Da.Types.UnifiedCalendarVersion obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Same field order as the comparer overload; the one difference is that
                        // conversionFactors uses its comparer-free Equals, so the two overloads
                        // can disagree only where that type's own two Equals methods disagree.
                        if (_id == obj._id ? _calId == obj._calId ? _processedId == obj._processedId ? string.Equals(_verName, obj._verName) ? string.Equals(_calName, obj._calName) ? _conversionFactors.Equals(obj._conversionFactors) ? _firstProject == obj._firstProject : false : false : false : false : false : false)
                        {
                            return true;
                        }

                        return false;
                    }
                    return false;
                }

                return !(obj != null);
            }

            /// <summary>
            /// Object overload delegating to the typed comparer-free Equals; null or another type
            /// gives false.
            /// </summary>
            public override sealed bool Equals(object obj) => obj is global::Da.Types.UnifiedCalendarVersion b ? Equals(b) : false;
        }

        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed partial class UnifiedCalendar : global::System.IEquatable<global::Da.Types.UnifiedCalendar>, global::System.Collections.IStructuralEquatable
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int _id;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Drarotro.CalendarType _calType;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string _name;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool _sharesNameWithOtherCalType;

            /// <summary>
            /// The only collection field; both equality and hashing reach into it through F#
            /// generic equality, so their result depends on how TypedIndexArray compares and hashes
            /// its ints.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::UtilFs.Collections.TypedIndexArray<int> _versions;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public int id => this._id;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Drarotro.CalendarType calType => this._calType;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public string name => this._name;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool sharesNameWithOtherCalType => this._sharesNameWithOtherCalType;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::UtilFs.Collections.TypedIndexArray<int> versions => this._versions;

            /// <summary>
            /// Stores the five values as given, with no validation of ids, names or the versions
            /// array.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.Types.UnifiedCalendar))]
            public UnifiedCalendar(int id, global::Drarotro.CalendarType calType, string name, bool sharesNameWithOtherCalType, global::UtilFs.Collections.TypedIndexArray<int> versions)
            {
                this._id = id;
                this._calType = calType;
                this._name = name;
                this._sharesNameWithOtherCalType = sharesNameWithOtherCalType;
                this._versions = versions;
            }

            /// <summary>
            /// Structured "%+A" output covering all five fields, including every element printed
            /// from the versions array.
            /// </summary>
            public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Types.UnifiedCalendar, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Types.UnifiedCalendar, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Da.Types.UnifiedCalendar>("%+A")).Invoke(this);

            /// <summary>
            /// Folds the five fields into one int in reverse declaration order, versions first and
            /// id last, each step computing num = -1640531527 + fieldHash + (num &lt;&lt; 6) + (num
            /// &gt;&gt; 2); arithmetic wraps silently in C#'s default unchecked context, and
            /// &gt;&gt; on int is an arithmetic shift that keeps the sign.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    // Seed of 0, so on the first step both shift terms contribute nothing.
                    int num = 0;

                    // Worked example: with num = 0 this step gives -1640531527 + hash(versions).
                    // The array hash comes from F# generic hashing with comp, so the comparer also
                    // controls how its elements hash.
                    num = -1640531527 + global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<int>>(comp, _versions) + ((num << 6) + (num >> 2));
                    // The bool contributes 1 or 0 before the earlier result is shifted in, so
                    // flipping it changes the hash.
                    num = -1640531527 + (_sharesNameWithOtherCalType ? 1 : 0) + ((num << 6) + (num >> 2));
                    // A null name contributes 0. Non-null names use string.GetHashCode rather than
                    // comp; on .NET Core that value differs between process runs, so these hashes
                    // are not stable across processes and must not be persisted.
                    num = -1640531527 + (_name == null ? 0 : _name.GetHashCode()) + ((num << 6) + (num >> 2));
                    // The enum contributes its underlying int value directly.
                    num = -1640531527 + (int)_calType + ((num << 6) + (num >> 2));

                    // id is mixed in last with the same formula; for instance, if the earlier
                    // steps left num = 0, the result would be -1640531527 + id.
                    return -1640531527 + _id + (num << 6) + (num >> 2);
                }
                return 0;
            }

            /// <summary>
            /// Parameterless hash via GenericEqualityComparer, sharing the comparer overload's
            /// folding.
            /// </summary>
            public override sealed int GetHashCode() => GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(global::Da.Types.UnifiedCalendar obj, global::System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Compares id, calType, name (ordinal, null-safe), the shared-name flag,
                        // then versions with comp, stopping at the first mismatch; these are
                        // exactly the five fields hashed above, which keeps equal calendars
                        // hashing equally.
                        if (_id == obj._id ? _calType == obj._calType ? string.Equals(_name, obj._name) ? _sharesNameWithOtherCalType == obj._sharesNameWithOtherCalType ? global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<int>>(comp, _versions, obj._versions) : false : false : false : false)
                        {
                            return true;
                        }

                        return false;
                    }
                    return false;
                }

                return !(obj != null);
            }

            /// <summary>
            /// Non-generic comparer entry; non-calendars and null are unequal.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) => obj is global::Da.Types.UnifiedCalendar b ? Equals(b, comp) : false;

            public bool Equals(global::Da.Types.UnifiedCalendar obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Same field order as the comparer overload, but versions goes through F#
                        // ER equality with no comparer, the variant that IEquatable callers such
                        // as Dictionary use.
                        if (_id == obj._id ? _calType == obj._calType ? string.Equals(_name, obj._name) ? _sharesNameWithOtherCalType == obj._sharesNameWithOtherCalType ? global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::UtilFs.Collections.TypedIndexArray<int>>(_versions, obj._versions) : false : false : false : false)
                        {
                            return true;
                        }

                        return false;
                    }
                    return false;
                }

                return !(obj != null);
            }

            /// <summary>
            /// Object overload delegating to the typed comparer-free Equals.
            /// </summary>
            public override sealed bool Equals(object obj) => obj is global::Da.Types.UnifiedCalendar b ? Equals(b) : false;
        }

        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed partial class UnifiedCalendars<TProcessedCalendar> : global::System.IEquatable<global::Da.Types.UnifiedCalendars<TProcessedCalendar>>, global::System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Holds the calendars, their versions and the processed calendars; this record itself
            /// does not check that ids or counts across the three arrays agree.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendar> _calendars;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendarVersion> _versions;

            /// <summary>
            /// TProcessedCalendar has no constraints, so equality and hashing of this array fall
            /// back on F# generic equality for whatever type the caller supplies.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::UtilFs.Collections.TypedIndexArray<TProcessedCalendar> _processedCalendars;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendar> calendars => this._calendars;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendarVersion> versions => this._versions;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::UtilFs.Collections.TypedIndexArray<TProcessedCalendar> processedCalendars => this._processedCalendars;

            /// <summary>
            /// Stores the three arrays as given. DynamicDependency names the open generic type
            /// UnifiedCalendars&lt;&gt; so its fields and properties survive trimming for
            /// reflection-based printing.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.Types.UnifiedCalendars<>))]
            public UnifiedCalendars(global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendar> calendars, global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendarVersion> versions, global::UtilFs.Collections.TypedIndexArray<TProcessedCalendar> processedCalendars)
            {
                this._calendars = calendars;
                this._versions = versions;
                this._processedCalendars = processedCalendars;
            }

            /// <summary>
            /// Structured "%+A" output of all three arrays, including each nested calendar and
            /// version record.
            /// </summary>
            public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Types.UnifiedCalendars<TProcessedCalendar>, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Types.UnifiedCalendars<TProcessedCalendar>, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Da.Types.UnifiedCalendars<TProcessedCalendar>>("%+A")).Invoke(this);

            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;

                    // Hash order is processedCalendars, then versions, then calendars, each step
                    // computing arrayHash + (num << 6) + (num >> 2) + -1640531527. The constant is
                    // added last here rather than first, but wrapped int addition gives the same
                    // result in any order.
                    num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<TProcessedCalendar>>(comp, _processedCalendars) + ((num << 6) + (num >> 2)) + -1640531527;
                    num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendarVersion>>(comp, _versions) + ((num << 6) + (num >> 2)) + -1640531527;

                    // calendars is folded in last and its result returned directly, with all three
                    // array hashes taken through comp.
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendar>>(comp, _calendars) + ((num << 6) + (num >> 2)) + -1640531527;
                }
                return 0;
            }

            /// <summary>
            /// Parameterless hash through GenericEqualityComparer, sharing the folding above.
            /// </summary>
            public override sealed int GetHashCode() => GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(global::Da.Types.UnifiedCalendars<TProcessedCalendar> obj, global::System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Compares calendars, then versions, then processedCalendars with comp,
                        // stopping at the first unequal array; these are the same three fields the
                        // hash covers.
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendar>>(comp, _calendars, obj._calendars) ? global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendarVersion>>(comp, _versions, obj._versions) ? global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<TProcessedCalendar>>(comp, _processedCalendars, obj._processedCalendars) : false : false)
                        {
                            return true;
                        }

                        return false;
                    }
                    return false;
                }

                return !(obj != null);
            }

            /// <summary>
            /// Non-generic comparer entry; another type or null gives false.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) => obj is global::Da.Types.UnifiedCalendars<TProcessedCalendar> b ? Equals(b, comp) : false;

            public bool Equals(global::Da.Types.UnifiedCalendars<TProcessedCalendar> obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Comparer-free variant: the same three arrays in the same order, each
                        // through F# ER generic equality.
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendar>>(_calendars, obj._calendars) ? global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendarVersion>>(_versions, obj._versions) ? global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::UtilFs.Collections.TypedIndexArray<TProcessedCalendar>>(_processedCalendars, obj._processedCalendars) : false : false)
                        {
                            return true;
                        }

                        return false;
                    }
                    return false;
                }

                return !(obj != null);
            }

            /// <summary>
            /// Object overload delegating to the typed comparer-free Equals.
            /// </summary>
            public override sealed bool Equals(object obj) => obj is global::Da.Types.UnifiedCalendars<TProcessedCalendar> b ? Equals(b) : false;
        }

        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed partial class UnifiedWbsNode : global::System.IEquatable<global::Da.Types.UnifiedWbsNode>, global::System.Collections.IStructuralEquatable
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int _id;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string _code;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string _fullCode;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int _initialName;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int _depth;

            /// <summary>
            /// A value option, so a node without a parent holds ValueNone instead of a null
            /// reference.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Types.UnifiedWbsNode> _parent;

            /// <summary>
            /// Typed as IReadOnlyList, so code holding a node cannot add or remove children through
            /// this field; the interface alone does not stop whoever created the list from changing
            /// it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::System.Collections.Generic.IReadOnlyList<global::Da.Types.UnifiedWbsNode> _children;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public int id => this._id;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public string code => this._code;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public string fullCode => this._fullCode;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            [global::System.Diagnostics.DebuggerNonUserCode]
public int initialName => this._initialName;

[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
[global::System.Diagnostics.DebuggerNonUserCode]
public int depth => this._depth;

/// <summary>
/// Returns the stored option unchanged: ValueSome with the parent node, or ValueNone. If that
/// parent's children list includes this node, the two links form a cycle, so code that follows both
/// parent and children must track visited nodes to avoid looping.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
[global::System.Diagnostics.DebuggerNonUserCode]
public global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Types.UnifiedWbsNode> parent => this._parent;

/// <summary>
/// Returns the stored list itself, so repeated reads give the same instance and see any change its
/// owner makes.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
[global::System.Diagnostics.DebuggerNonUserCode]
public global::System.Collections.Generic.IReadOnlyList<global::Da.Types.UnifiedWbsNode> children => this._children;
}
}
}
