/*
 * Defines immutable record-style values for a parsed catalog of XER files. A FileCatalog holds the
 * CatalogProject entries read from the files and a count of the projects that failed to parse.
 * Each CatalogProject carries its identifiers, dates, activity results, SelectedActivityDate
 * values and ExternalProjectInfo values. CatalogExternalRelationship describes one relationship by
 * two activity indexes, a type and two optional dates. Every type compares field by field. The
 * hand-written hashes fold each field into a running value using a fixed constant and shifts.
 * ToString prints each value with F# "%+A" formatting.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Drarotro
{
    public static partial class XerCatalogParser
    {
        public readonly partial struct ExternalProjectInfo : IEquatable<ExternalProjectInfo>, IStructuralEquatable, IComparable<ExternalProjectInfo>, IComparable, IStructuralComparable {
            /// <summary>
            /// Non-ExternalProjectInfo arguments, including null, give false; a match is copied
            /// into a local and passed to the comparer-taking overload.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
                if (obj is ExternalProjectInfo a) {
                    var obj2 = this;
                    return obj2.Equals(a, comp);
                }
                return false;
            }
            /// <summary>
            /// The checks run in a fixed order: project id, then stub flag, then relationship
            /// count. Each check is a short-circuit, so a mismatch stops the comparison early.
            /// string.Equals(string, string) is ordinal and treats two nulls as equal.
            /// </summary>
            public bool Equals(ExternalProjectInfo obj) {
                if (string.Equals(this._projId, obj._projId)) {
                    if (this._projIsStub == obj._projIsStub) {
                        return this._numExternalRelationships == obj._numExternalRelationships;
                    }
                    return false;
                }
                return false;
            }
            /// <summary>
            /// Unboxes a matching struct and reuses the typed Equals; any other object or null
            /// gives false.
            /// </summary>
            public override bool Equals(object? obj) {
                if (obj is ExternalProjectInfo a) {
                    return Equals(a);
                }
                return false;
            }
        }

        public readonly struct SelectedActivityDate : IEquatable<SelectedActivityDate>, IStructuralEquatable
        {
            /// <summary>
            /// May be null, and two null names count as equal.
            /// </summary>
            internal readonly string? _nameOrNull;
            internal readonly XerParsingHelpers.ParsedDateTime _date;
            public string? nameOrNull
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._nameOrNull;
                }
            }
            public XerParsingHelpers.ParsedDateTime date
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._date;
                }
            }
            /// <summary>
            /// Keeps this type's fields and properties from being trimmed whenever this constructor
            /// is kept, which the reflection-based "%+A" printing in ToString relies on.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SelectedActivityDate))]
            public SelectedActivityDate(string? nameOrNull, XerParsingHelpers.ParsedDateTime date)
            {
                this._nameOrNull = nameOrNull;
                this._date = date;
            }
            public override string ToString()
            {
                // "%+A" prints every field by name, so renaming a field changes this output.
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SelectedActivityDate, string>, Unit, string, string, SelectedActivityDate>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Starts from 0 and folds in the date hash, then the name hash. Each step is constant
            /// + fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2), so the field order changes the
            /// result. With a date hash d, the first step yields -1640531527 + d. That value's
            /// shifts then feed the step for the name. The comparer argument is not used.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                var num = 0;
                var self = this;
                num = -1640531527 +
                    (self._date.GetHashCode() +
                    ((num << 6) + (num >> 2)));
                var num2 = -1640531527;
                var name = self._nameOrNull;
                // A null name contributes 0 here, so a null name and a name whose hash is 0 fold
                // in the same way.
                num = num2 +
                    ((
                        (name == null) ?
                        0 :
                        name.GetHashCode()) +
                    ((num << 6) + (num >> 2)));
                return num;
            }
            /// <summary>
            /// Routes through the comparer overload with F#'s generic equality comparer; that
            /// overload ignores it, so both give the same value.
            /// </summary>
            public override int GetHashCode()
            {
                var comp = LanguagePrimitives.GenericEqualityComparer;
                return GetHashCode(comp);
            }
            public bool Equals(SelectedActivityDate obj, System.Collections.IEqualityComparer comp)
            {
                if (!string.Equals(_nameOrNull, obj._nameOrNull))
                    return false;
                return _date.@long == obj._date.@long;
            }
            /// <summary>
            /// Non-SelectedActivityDate arguments, including null, give false, whatever comparer is
            /// supplied.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                if (obj is SelectedActivityDate a)
                {
                    var obj2 = this;
                    return obj2.Equals(a, comp);
                }
                return false;
            }
            public bool Equals(SelectedActivityDate obj)
            {
                if (!string.Equals(this._nameOrNull, obj._nameOrNull))
                    return false;
                var a = this._date;
                var b = obj._date;
                return a.@long == b.@long;
            }
            /// <summary>
            /// Unboxes a matching struct and defers to the typed Equals; other objects and null
            /// give false.
            /// </summary>
            public override bool Equals(object? obj)
            {
                if (obj is SelectedActivityDate a)
                {
                    return Equals(a);
                }
                return false;
            }
        }

        /// <summary>
        /// Result of cataloguing: the parsed projects plus the number of projects that could not be
        /// read. Equality and hashing cover both fields, so two catalogs match only when their
        /// project arrays match element by element and in the same order.
        /// </summary>
        public sealed class FileCatalog : IEquatable<FileCatalog>, IStructuralEquatable
        {
            /// <summary>
            /// The array is stored by reference, not copied. Changing its elements later changes
            /// this catalog's equality and hash.
            /// </summary>
            internal readonly CatalogProject[] _projects;
            internal readonly int _numFailedProjects;
            public CatalogProject[] projects
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._projects;
                }
            }
            public int numFailedProjects
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._numFailedProjects;
                }
            }
            /// <summary>
            /// Preserves fields and properties for trimming alongside the constructor, as the "%+A"
            /// printing reads them by reflection.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FileCatalog))]
            public FileCatalog(CatalogProject[] projects, int numFailedProjects)
            {
                this._projects = projects;
                this._numFailedProjects = numFailedProjects;
            }
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<FileCatalog, string>, Unit, string, string, FileCatalog>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Folds the failure count first, then the array hash, from a start of 0. For
            /// numFailedProjects = 2 the first step gives -1640531527 + 2 + 0 = -1640531525. The
            /// second step adds the array hash to the shifts of that value.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                var num = 0;
                var self = this;
                if (self != null)
                {
                    num = -1640531527 +
                        (self._numFailedProjects +
                        ((num << 6) + (num >> 2)));
                    // F#'s generic hashing walks the array's elements, so the result depends on
                    // each project's own hash.
                    num = -1640531527 +
                        (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
                        self._projects) +
                        ((num << 6) + (num >> 2)));
                }
                return num;
            }
            public sealed override int GetHashCode()
            {
                var comp = LanguagePrimitives.GenericEqualityComparer;
                return GetHashCode(comp);
            }
            /// <summary>
            /// A null argument gives false. Otherwise the project arrays are compared with the
            /// supplied comparer before the failure counts. The cheaper integer check comes last,
            /// so the array walk always runs for non-null arguments.
            /// </summary>
            public bool Equals(FileCatalog obj, IEqualityComparer comp)
            {
                var self = this;
                if (self != null)
                {
                    if (obj != null)
                    {
                        // F# generic equality compares the arrays element by element, so distinct
                        // but equal-content arrays count as equal.
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp,
                            self._projects,
                            obj._projects))
                        {
                            return self._numFailedProjects ==
                                obj._numFailedProjects;
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }
            /// <summary>
            /// Casts with "as", so null and objects of other types both fall through to false.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                var self = this;
                var a = obj as FileCatalog;
                if (a != null)
                {
                    return self.Equals(a, comp);
                }
                return false;
            }
            /// <summary>
            /// Same field order as the comparer overload, but it uses F#'s equivalence-relation
            /// equality for the array instead of a supplied comparer.
            /// </summary>
            public bool Equals(FileCatalog obj)
            {
                var self = this;
                if (self != null)
                {
                    if (obj != null)
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(self._projects,
                            obj._projects))
                        {
                            return self._numFailedProjects ==
                                obj._numFailedProjects;
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }
            /// <summary>
            /// Sealed override that defers to the typed Equals; null or a foreign type yields
            /// false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                var self = this;
                var a = obj as FileCatalog;
                if (a != null)
                {
                    return self.Equals(a);
                }
                return false;
            }
        }

        /// <summary>
        /// One project found in an XER file, with its identity, schedule dates, activity summary
        /// and references to external projects. Hashing and most of the equality test are handed to
        /// XerCatalogParser helpers, so this class only screens nulls and the numeric id.
        /// </summary>
        public sealed class CatalogProject : IEquatable<CatalogProject>, IStructuralEquatable
        {
            /// <summary>
            /// The comparer-taking Equals compares this first, as a cheap reject before the full
            /// field comparison.
            /// </summary>
            internal readonly int xerId;
            internal readonly string containingFile;
            internal readonly string projectId;
            /// <summary>
            /// Held as a value option, so a project without a name carries ValueNone rather than
            /// null.
            /// </summary>
            internal readonly FSharpValueOption<string> projectName;
            internal readonly XerParsingHelpers.ParsedDateTime dataDate;
            internal readonly XerParsingHelpers.ParsedDateTime rawDataDate;
            internal readonly XerParsingHelpers.ParsedDateTime plannedStart;
            internal readonly XerParsingHelpers.ParsedDateTime currentFinish;
            internal readonly XerParsingHelpers.ParsedDateTime mustFinishBy;
            /// <summary>
            /// Goes with origProjectId, which is also optional and may be ValueNone.
            /// </summary>
            internal readonly bool isExternalStub;
            internal readonly FSharpValueOption<string> origProjectId;
            internal readonly int numActivities;
            /// <summary>
            /// Either an array of last-activity entries or a LastActivitiesError, so a failure is
            /// kept per project instead of dropping the project.
            /// </summary>
            internal readonly FSharpResult<CatalogLastActivityInfo[], LastActivitiesError> lastActivities;
            /// <summary>
            /// Both arrays are kept by reference as passed in. Later changes to their elements are
            /// visible through this project and affect its equality and hash.
            /// </summary>
            internal readonly SelectedActivityDate[] selectedActivityDates;
            internal readonly ExternalProjectInfo[] externals;
            /// <summary>
            /// Optional creation timestamp, as a plain DateTime rather than a ParsedDateTime.
            /// </summary>
            internal readonly FSharpValueOption<DateTime> createDate;
            public int XerId
            {
                [DebuggerNonUserCode]
                get
                {
                    return xerId;
                }
            }
            public string ContainingFile
            {
                [DebuggerNonUserCode]
                get
                {
                    return containingFile;
                }
            }
            public string ProjectId
            {
                [DebuggerNonUserCode]
                get
                {
                    return projectId;
                }
            }
            public FSharpValueOption<string> ProjectName
            {
                [DebuggerNonUserCode]
                get
                {
                    return projectName;
                }
            }
            public XerParsingHelpers.ParsedDateTime DataDate
            {
                [DebuggerNonUserCode]
                get
                {
                    return dataDate;
                }
            }
            public XerParsingHelpers.ParsedDateTime RawDataDate
            {
                [DebuggerNonUserCode]
                get
                {
                    return rawDataDate;
                }
            }
            public XerParsingHelpers.ParsedDateTime PlannedStart
            {
                [DebuggerNonUserCode]
                get
                {
                    return plannedStart;
                }
            }
            public XerParsingHelpers.ParsedDateTime CurrentFinish
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.currentFinish;
                }
            }
            public XerParsingHelpers.ParsedDateTime MustFinishBy
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.mustFinishBy;
                }
            }
            public bool IsExternalStub
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.isExternalStub;
                }
            }
            public FSharpValueOption<string> OrigProjectId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.origProjectId;
                }
            }
            public int NumActivities
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.numActivities;
                }
            }
            public FSharpResult<CatalogLastActivityInfo[], LastActivitiesError> LastActivities
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.lastActivities;
                }
            }
            public SelectedActivityDate[] SelectedActivityDates
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.selectedActivityDates;
                }
            }
            public ExternalProjectInfo[] Externals
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.externals;
                }
            }
            public FSharpValueOption<DateTime> CreateDate
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.createDate;
                }
            }
            /// <summary>
            /// Assigns every argument directly, with no validation or copying. Null strings or
            /// arrays are stored as given.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CatalogProject))]
            public CatalogProject(int xerId, string containingFile, string projectId,
                FSharpValueOption<string> projectName,
                XerParsingHelpers.ParsedDateTime dataDate, XerParsingHelpers.ParsedDateTime rawDataDate,
                XerParsingHelpers.ParsedDateTime plannedStart, XerParsingHelpers.ParsedDateTime currentFinish,
                XerParsingHelpers.ParsedDateTime mustFinishBy, bool isExternalStub,
                FSharpValueOption<string> origProjectId, int numActivities,
                FSharpResult<CatalogLastActivityInfo[], LastActivitiesError> lastActivities,
                SelectedActivityDate[] selectedActivityDates,
                ExternalProjectInfo[] externals,
                FSharpValueOption<DateTime> createDate)
            {
                this.xerId = xerId;
                this.containingFile = containingFile;
                this.projectId = projectId;
                this.projectName = projectName;
                this.dataDate = dataDate;
                this.rawDataDate = rawDataDate;
                this.plannedStart = plannedStart;
                this.currentFinish = currentFinish;
                this.mustFinishBy = mustFinishBy;
                this.isExternalStub = isExternalStub;
                this.origProjectId = origProjectId;
                this.numActivities = numActivities;
                this.lastActivities = lastActivities;
                this.selectedActivityDates = selectedActivityDates;
                this.externals = externals;
                this.createDate = createDate;
            }
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<CatalogProject, string>, Unit, string, string, CatalogProject>("%+A")).Invoke(this);
            }
            /// <summary>
            /// The null check cannot fail for an instance call. The hash comes from
            /// XerCatalogParser.hashCatalogProject with the supplied comparer.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return XerCatalogParser.hashCatalogProject(comp, this, null);
                }
                return 0;
            }
            /// <summary>
            /// Uses F#'s generic equality comparer so the plain hash agrees with the comparer-based
            /// one.
            /// </summary>
            public sealed override int GetHashCode()
            {
                var comp = LanguagePrimitives.GenericEqualityComparer;
                return GetHashCode(comp);
            }
            /// <summary>
            /// A null argument gives false. Differing xerId values reject at once. Only equal ids
            /// go on to equalsCatalogProjectAfterXerId, which receives the comparer.
            /// </summary>
            public bool Equals(CatalogProject obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (this.xerId ==
                            obj.xerId)
                        {
                            return XerCatalogParser.equalsCatalogProjectAfterXerId(this, obj, comp, null);
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }
            /// <summary>
            /// Returns false for null and non-CatalogProject objects, otherwise forwards to the
            /// comparer overload.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                var a = obj as CatalogProject;
                if (a != null)
                {
                    var obj2 = this;
                    return obj2.Equals(a, comp);
                }
                return false;
            }
            /// <summary>
            /// Hands the whole comparison, including a null argument, to
            /// XerCatalogParser.equalsCatalogProject. Unlike the comparer overload, there is no
            /// xerId pre-check here.
            /// </summary>
            public bool Equals(CatalogProject obj)
            {
                if (this != null)
                {
                    return XerCatalogParser.equalsCatalogProject(this, obj,
                        null);
                }
                return obj == null;
            }
            /// <summary>
            /// Casts with "as", so null and other types give false before the typed Equals is
            /// reached.
            /// </summary>
            public sealed override bool Equals(object? obj)
            {
                var a = obj as CatalogProject;
                if (a != null)
                {
                    var obj2 = this;
                    return obj2.Equals(a);
                }
                return false;
            }
        }

        public readonly partial struct CatalogExternalRelationship : IEquatable<CatalogExternalRelationship>, IStructuralEquatable, IComparable<CatalogExternalRelationship>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Together with _relatedActIdIndex, an integer index rather than an id string; both
            /// are stored unchecked.
            /// </summary>
            internal readonly int _actIdIndex;
            internal readonly int _relatedActIdIndex;
            internal readonly RelationshipType _relType;
            /// <summary>
            /// Both dates are value options, so a relationship may carry neither, one or both.
            /// </summary>
            internal readonly FSharpValueOption<DateTime> _relEarlyFinish;
            internal readonly FSharpValueOption<DateTime> _relLateStart;
            public int actIdIndex
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._actIdIndex;
                }
            }
            public int relatedActIdIndex
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._relatedActIdIndex;
                }
            }
            public RelationshipType relType
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._relType;
                }
            }
            public FSharpValueOption<DateTime> relEarlyFinish
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._relEarlyFinish;
                }
            }
            public FSharpValueOption<DateTime> relLateStart
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._relLateStart;
                }
            }
            /// <summary>
            /// Keeps the fields and properties alive under trimming together with this constructor,
            /// for the reflection-based printing below.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CatalogExternalRelationship))]
            public CatalogExternalRelationship(
                int actIdIndex, int relatedActIdIndex, RelationshipType relType,
                FSharpValueOption<DateTime> relEarlyFinish, FSharpValueOption<DateTime> relLateStart)
            {
                this._actIdIndex = actIdIndex;
                this._relatedActIdIndex = relatedActIdIndex;
                this._relType = relType;
                this._relEarlyFinish = relEarlyFinish;
                this._relLateStart = relLateStart;
            }
            /// <summary>
            /// Prints all five fields by name through F# "%+A" formatting, including the optional
            /// dates as ValueSome or ValueNone.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<CatalogExternalRelationship, string>, Unit, string, string, CatalogExternalRelationship>("%+A")).Invoke(this);
            }
        }
    }
}
