/*
 * Defines three immutable records that hold a dataset's persisted form. The first holds
 * descriptive info: an identifier, notes, a code page, two dates and two version triples. The
 * second holds a snapshot of one project's state, and the third is the dataset itself, which ties
 * root and nested folders to arrays of snapshots grouped under a string. Each record takes all its
 * values in the constructor and exposes them through read-only properties, and instances compare
 * and hash by value over every field. The IsMissing flags report absent required values after
 * loading and are left out of JSON.
 */
using Microsoft.FSharp.Core;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
namespace Da
{
    public static partial class DatasetManagement
    {
        public static partial class Persistence
        {
            public sealed partial class SerializedDatasetInfo : IEquatable<SerializedDatasetInfo>, IStructuralEquatable
            {
                /// <summary>
                /// The CompilationMapping indexes 0 to 6 give F# reflection the field order, which
                /// matches the constructor's parameter order. The JSON key in each attribute
                /// differs from the property name, so serialized output uses the attribute's key
                /// rather than id, name and the other property names.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0)]
                [JsonProperty("ChangeIdentifier")] // the key saveStoredDataset writes
                public Guid? id => ChangeIdentifier;

                [CompilationMapping(SourceConstructFlags.Field, 1)]
                [JsonProperty("Notes")] // the key saveStoredDataset writes
                public string name => Notes;

                [CompilationMapping(SourceConstructFlags.Field, 2)]
                [JsonProperty("CodePage")] // the key saveStoredDataset writes
                public int? encodingCodePage => CodePage;

                [CompilationMapping(SourceConstructFlags.Field, 3)]
                [JsonProperty("DateCreated")] // the key saveStoredDataset writes
                public DateTime? firstLoad => DateCreated;

                [CompilationMapping(SourceConstructFlags.Field, 4)]
                [JsonProperty("DateUpdated")] // the key saveStoredDataset writes
                public DateTime? lastLoad => DateUpdated;

                /// <summary>
                /// Tuple&lt;int, int, int&gt; is a reference type and may be null. Both equality
                /// paths compare its three items by value, so two separately built (1, 2, 3)
                /// triples count as equal.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 5)]
                [JsonProperty("DataAnalysisImportMetadata")] // the key saveStoredDataset writes
                public Tuple<int, int, int> createdVersion => DataAnalysisImportMetadata;

                [CompilationMapping(SourceConstructFlags.Field, 6)]
                [JsonProperty("AnalysisChainImportMetadata")] // the key saveStoredDataset writes
                public Tuple<int, int, int> migratedVersion => AnalysisChainImportMetadata;

                /// <summary>
                /// DynamicDependency keeps every field and property of this type when the app is
                /// trimmed, so reflection-based JSON handling and %A printing can still find them.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SerializedDatasetInfo))]
                public SerializedDatasetInfo(Guid? id, string name, int? encodingCodePage, DateTime? firstLoad, DateTime? lastLoad, Tuple<int, int, int> createdVersion, Tuple<int, int, int> migratedVersion)
                {
                    // Arguments are stored as given, with no validation. Nulls are accepted here
                    // and only reported later by IsMissingRequiredData.
                    ChangeIdentifier = id;
                    Notes = name;
                    CodePage = encodingCodePage;
                    DateCreated = firstLoad;
                    DateUpdated = lastLoad;
                    DataAnalysisImportMetadata = createdVersion;
                    AnalysisChainImportMetadata = migratedVersion;
                }

                public override string ToString()
                {
                    // Uses F#'s structured %+A formatter, which builds the text from the record's
                    // fields via reflection rather than from a hand-written layout.
                    return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SerializedDatasetInfo, string>, Unit, string, string, SerializedDatasetInfo>("%+A")).Invoke(this);
                }

                public int GetHashCode(IEqualityComparer comp)
                {
                    if (this == null)
                    {
                        return 0;
                    }

                    // Fields are folded in reverse declaration order, so ChangeIdentifier is mixed
                    // in last. Each step adds a fixed constant, the field hash, and (num << 6) +
                    // (num >> 2). For example, if num is 4, the shift part is 256 + 1 = 257. In
                    // C#'s default unchecked context these sums wrap rather than throw.
                    int num = 0;
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, AnalysisChainImportMetadata) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, DataAnalysisImportMetadata) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, DateUpdated) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, DateCreated) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, CodePage) + ((num << 6) + (num >> 2)));
                    // Notes is hashed with string.GetHashCode and ignores comp, while a null Notes
                    // contributes 0. On .NET, string hashes vary between processes, so this result
                    // must not be stored or compared across runs.
                    string text = Notes;
                    num = -1640531527 + (((text != null) ? text.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                    return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ChangeIdentifier) + ((num << 6) + (num >> 2)));
                }

                public sealed override int GetHashCode()
                {
                    // Delegates to the comparer overload with F#'s default generic equality
                    // comparer, which keeps hashing consistent with the structural Equals
                    // overloads.
                    return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }

                public bool Equals(SerializedDatasetInfo obj, IEqualityComparer comp)
                {
                    // A null obj skips the field checks and reaches the final return, which yields
                    // false because this is never null there.
                    if (!(this == null ? true : obj == null))
                    {
                        string text = Notes;
                        string other = obj.Notes;
                        // ChangeIdentifier and Notes are checked first. string.Equals is ordinal
                        // and case-sensitive, and it treats two null Notes as equal.
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ChangeIdentifier, obj.ChangeIdentifier) && string.Equals(text, other))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, CodePage, obj.CodePage))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, DateCreated, obj.DateCreated))
                                {
                                    // The remaining fields are compared in declaration order
                                    // through comp, stopping at the first mismatch.
                                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, DateUpdated, obj.DateUpdated)
                                        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, DataAnalysisImportMetadata, obj.DataAnalysisImportMetadata)
                                        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, AnalysisChainImportMetadata, obj.AnalysisChainImportMetadata);
                                }
                            }
                        }

                        return false;
                    }

                    return this == null == (obj == null);
                }

                public bool Equals(object obj, IEqualityComparer comp)
                {
                    // A null argument, or an object of any other type, fails the cast and returns
                    // false without touching fields.
                    SerializedDatasetInfo other = obj as SerializedDatasetInfo;
                    if (other != null)
                    {
                        return Equals(other, comp);
                    }

                    return false;
                }

                /// <summary>
                /// JsonIgnore keeps this computed flag out of serialized output, so it is never
                /// written or read back as a key.
                /// </summary>
                [JsonIgnore]
                public bool IsMissingRequiredData
                {
                    get
                    {
                        // The four required values are ChangeIdentifier, Notes, DateCreated and
                        // DateUpdated, while CodePage and both version triples are optional. For
                        // example, if all four are set but CodePage is null, the flag is false. If
                        // the id is null, it is true regardless of the rest.
                        if (ChangeIdentifier.HasValue && Notes != null)
                        {
                            DateTime? obj = DateCreated;

                            if (obj != null && DateUpdated.HasValue)
                            {
                                return false;
                            }
                        }

                        return true;
                    }
                }

                /// <summary>
                /// This overload uses no comparer. The nullable == lifted operators treat two nulls
                /// as equal and a null against any value as unequal.
                /// </summary>
                public bool Equals(SerializedDatasetInfo obj)
                {
                    if (!(this == null ? true : obj == null))
                    {
                        string text = Notes;
                        string other = obj.Notes;
                        Guid? x = ChangeIdentifier;
                        Guid? y = obj.ChangeIdentifier;
                        if (!(x != y ? true : !string.Equals(text, other)))
                        {
                            int? x2 = CodePage;
                            int? y2 = obj.CodePage;
                            if (!(x2 != y2 ? true : false))
                            {
                                DateTime? x3 = DateCreated;
                                DateTime? y3 = obj.DateCreated;
                                if (!(x3 != y3 ? true : false))
                                {
                                    DateTime? x4 = DateUpdated;
                                    DateTime? y4 = obj.DateUpdated;
                                    if (!(x4 != y4 ? true : false))
                                    {
                                        Tuple<int, int, int> x5 = DataAnalysisImportMetadata;
                                        Tuple<int, int, int> y5 = obj.DataAnalysisImportMetadata;
                                        // ER equality compares the version triples item by item,
                                        // and two null triples are equal.
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(x5, y5))
                                        {
                                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(AnalysisChainImportMetadata, obj.AnalysisChainImportMetadata);
                                        }
                                    }
                                }
                            }
                        }

                        return false;
                    }

                    return this == null == (obj == null);
                }

                /// <summary>
                /// Equals(object) routes through the typed overload, so plain .NET collections use
                /// the same field-by-field rules as IEquatable callers.
                /// </summary>
                public sealed override bool Equals(object obj)
                {
                    SerializedDatasetInfo other = obj as SerializedDatasetInfo;
                    if (other != null)
                    {
                        return Equals(other);
                    }

                    return false;
                }
            }

            /// <summary>
            /// Unlike the info record, this one carries no JSON attributes. It adds the
            /// Serializable marker and the F# record mapping.
            /// </summary>
            [Serializable]
            [CompilationMapping(SourceConstructFlags.RecordType)]
            public sealed class SerializedSnapshot : IEquatable<SerializedSnapshot>, IStructuralEquatable
            {
                /// <summary>
                /// These fields are assigned only in the constructor. The properties below expose
                /// them read-only, and equality and hashing read the fields directly.
                /// </summary>
                internal string _projectId;
                internal string _projectName;
                internal DateTime? _dataDate;
                internal bool? _isActive;
                internal DateTime? _lastSuccessfulLoadTime;
                internal DateTime? _rdaConversionTime;

                [CompilationMapping(SourceConstructFlags.Field, 0)]
                public string projectId => _projectId;

                [CompilationMapping(SourceConstructFlags.Field, 1)]
                public string projectName => _projectName;

                [CompilationMapping(SourceConstructFlags.Field, 2)]
                public DateTime? dataDate => _dataDate;

                [CompilationMapping(SourceConstructFlags.Field, 3)]
                public bool? isActive => _isActive;

                [CompilationMapping(SourceConstructFlags.Field, 4)]
                public DateTime? lastSuccessfulLoadTime => _lastSuccessfulLoadTime;

                [CompilationMapping(SourceConstructFlags.Field, 5)]
                public DateTime? rdaConversionTime => _rdaConversionTime;

                /// <summary>
                /// Keeps all members through trimming, for the same reflection-based JSON and
                /// printing needs as the info record's constructor.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SerializedSnapshot))]
                public SerializedSnapshot(string projectId, string projectName, DateTime? dataDate, bool? isActive, DateTime? lastSuccessfulLoadTime, DateTime? rdaConversionTime)
                {
                    // The values are stored unchecked, so null ids or names are allowed and
                    // IsMissingData reports them.
                    _projectId = projectId;
                    _projectName = projectName;
                    _dataDate = dataDate;
                    _isActive = isActive;
                    _lastSuccessfulLoadTime = lastSuccessfulLoadTime;
                    _rdaConversionTime = rdaConversionTime;
                }

                public override string ToString()
                {
                    // Uses F# structured formatting for debugging output, driven by reflection
                    // over the record's fields.
                    return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SerializedSnapshot, string>, Unit, string, string, SerializedSnapshot>("%+A")).Invoke(this);
                }

                public int GetHashCode(IEqualityComparer comp)
                {
                    if (this == null)
                    {
                        return 0;
                    }

                    int num = 0;
                    // The same shift-and-add fold as the info record, taking fields last to first,
                    // so _projectId enters the final step.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _rdaConversionTime) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _lastSuccessfulLoadTime) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _isActive) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _dataDate) + ((num << 6) + (num >> 2)));
                    // Both string fields hash with string.GetHashCode, ignoring comp, and a null
                    // contributes 0.
                    string text = _projectName;
                    num = -1640531527 + (((text != null) ? text.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                    string text2 = _projectId;
                    return -1640531527 + (((text2 != null) ? text2.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                }

                public sealed override int GetHashCode()
                {
                    // Uses F#'s default generic comparer so the hash agrees with
                    // Equals(SerializedSnapshot).
                    return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }

                public bool Equals(SerializedSnapshot obj, IEqualityComparer comp)
                {
                    // A null argument falls through to the last return and gives false.
                    if (!(this == null ? true : obj == null))
                    {
                        string text = _projectId;
                        string other = obj._projectId;
                        string text2 = _projectName;
                        string other2 = obj._projectName;
                        // Project id and name are compared ordinally first, then the four nullable
                        // values through comp, stopping at the first difference.
                        if (string.Equals(text, other) && string.Equals(text2, other2))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _dataDate, obj._dataDate))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _isActive, obj._isActive))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _lastSuccessfulLoadTime, obj._lastSuccessfulLoadTime))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _rdaConversionTime, obj._rdaConversionTime))
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }

                        return false;
                    }

                    return this == null == (obj == null);
                }

                public bool Equals(object obj, IEqualityComparer comp)
                {
                    // A failed cast, including for null, returns false instead of throwing.
                    SerializedSnapshot other = obj as SerializedSnapshot;
                    if (other != null)
                    {
                        return Equals(other, comp);
                    }

                    return false;
                }

                [JsonIgnore]
                public bool IsMissingData
                {
                    get
                    {
                        // The required values are _projectId, _projectName, _dataDate and
                        // _isActive, and the two timestamps are optional. For example, _isActive
                        // set to false still counts as present because only HasValue is tested.
                        if (_projectId != null && _projectName != null && _dataDate.HasValue)
                        {
                            bool? obj = _isActive;

                            if (obj.HasValue)
                            {
                                return false;
                            }
                        }

                        return true;
                    }
                }

                public bool Equals(SerializedSnapshot obj)
                {
                    if (!(this == null ? true : obj == null))
                    {
                        string text = _projectId;
                        string other = obj._projectId;
                        string text2 = _projectName;
                        string other2 = obj._projectName;
                        if (string.Equals(text, other) && string.Equals(text2, other2))
                        {
                            DateTime? x = _dataDate;
                            DateTime? y = obj._dataDate;
                            // The lifted == on nullables makes null equal null and unequal to any
                            // value. The same rule applies to each later comparison.
                            if (!(x != y ? true : false))
                            {
                                bool? x2 = _isActive;
                                bool? y2 = obj._isActive;
                                if (!(x2 != y2 ? true : false))
                                {
                                    DateTime? x3 = _lastSuccessfulLoadTime;
                                    DateTime? y3 = obj._lastSuccessfulLoadTime;
                                    if (!(x3 != y3 ? true : false))
                                    {
                                        DateTime? x4 = _rdaConversionTime;
                                        DateTime? y4 = obj._rdaConversionTime;
                                        if (!(x4 != y4 ? true : false))
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }

                        return false;
                    }

                    return this == null == (obj == null);
                }

                public sealed override bool Equals(object obj)
                {
                    // Funnels object equality into the typed overload, so dictionary and set
                    // lookups match snapshots by field values.
                    SerializedSnapshot other = obj as SerializedSnapshot;
                    if (other != null)
                    {
                        return Equals(other);
                    }

                    return false;
                }
            }

            [Serializable]
            [CompilationMapping(SourceConstructFlags.RecordType)]
            public sealed partial class SerializedDataset : IEquatable<SerializedDataset>, IStructuralEquatable
            {
                /// <summary>
                /// The nullable id lets a dataset exist before an identifier is assigned.
                /// </summary>
                internal Guid? _id;
                internal string[] _rootFolders;
                /// <summary>
                /// Each entry pairs a string with its snapshots. The nested form adds a nullable
                /// bool between them.
                /// </summary>
                internal ValueTuple<string, SerializedSnapshot[]>[] _rootXerFiles;
                internal ValueTuple<string, bool?, SerializedSnapshot[]>[] _nestedXerFiles;
                internal bool _alignActivities;
                internal string[] _inactiveNestedFolders;

                [CompilationMapping(SourceConstructFlags.Field, 0)]
                public Guid? id => _id;

                [CompilationMapping(SourceConstructFlags.Field, 1)]
                public string[] rootFolders => _rootFolders;

                [CompilationMapping(SourceConstructFlags.Field, 2)]
                public ValueTuple<string, SerializedSnapshot[]>[] rootXerFiles => _rootXerFiles;

                [CompilationMapping(SourceConstructFlags.Field, 3)]
                public ValueTuple<string, bool?, SerializedSnapshot[]>[] nestedXerFiles => _nestedXerFiles;

                [CompilationMapping(SourceConstructFlags.Field, 4)]
                public bool alignActivities => _alignActivities;

                [CompilationMapping(SourceConstructFlags.Field, 5)]
                public string[] inactiveNestedFolders => _inactiveNestedFolders;

                /// <summary>
                /// Preserves all members under trimming so reflection over the record keeps
                /// working.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SerializedDataset))]
                public SerializedDataset(Guid? id, string[] rootFolders, ValueTuple<string, SerializedSnapshot[]>[] rootXerFiles, ValueTuple<string, bool?, SerializedSnapshot[]>[] nestedXerFiles, bool alignActivities, string[] inactiveNestedFolders)
                {
                    // The arrays are stored by reference. If a caller later changes an array it
                    // passed in, this record's contents, equality and hash change too.
                    _id = id;
                    _rootFolders = rootFolders;
                    _rootXerFiles = rootXerFiles;
                    _nestedXerFiles = nestedXerFiles;
                    _alignActivities = alignActivities;
                    _inactiveNestedFolders = inactiveNestedFolders;
                }

                public override string ToString()
                {
                    // Debug text comes from F#'s %+A structured formatter, which walks the
                    // record's fields and nested arrays.
                    return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SerializedDataset, string>, Unit, string, string, SerializedDataset>("%+A")).Invoke(this);
                }

                public int GetHashCode(IEqualityComparer comp)
                {
                    if (this == null)
                    {
                        return 0;
                    }

                    int num = 0;
                    // Arrays and tuple arrays are hashed with F# generic hashing, which works from
                    // element values rather than array identity. _alignActivities contributes 1 or
                    // 0, and _id enters last.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _inactiveNestedFolders) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + ((_alignActivities ? 1 : 0) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _nestedXerFiles) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _rootXerFiles) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _rootFolders) + ((num << 6) + (num >> 2)));
                    return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _id) + ((num << 6) + (num >> 2)));
                }

                public sealed override int GetHashCode()
                {
                    // Uses the default generic comparer so the hash matches structural equality
                    // over the arrays.
                    return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }

                public bool Equals(SerializedDataset obj, IEqualityComparer comp)
                {
                    if (!(this == null ? true : obj == null))
                    {
                        Guid? x = _id;
                        Guid? y = obj._id;
                        // _id is compared with the lifted == and does not use comp. Two null ids
                        // count as equal.
                        if (!(x != y ? true : false))
                        {
                            // F# generic equality compares arrays element by element. This makes
                            // two separately loaded datasets with the same folders and nested
                            // snapshots equal, while arrays of different lengths are unequal.
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _rootFolders, obj._rootFolders))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _rootXerFiles, obj._rootXerFiles))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _nestedXerFiles, obj._nestedXerFiles))
                                    {
                                        bool flag = _alignActivities;
                                        bool flag2 = obj._alignActivities;
                                        // The plain bools are compared directly, before the final
                                        // array check.
                                        if (flag == flag2)
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _inactiveNestedFolders, obj._inactiveNestedFolders))
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        return false;
                    }

                    // Reached only when obj is null, and it then returns false.
                    return this == null == (obj == null);
                }

                public bool Equals(object obj, IEqualityComparer comp)
                {
                    // Non-dataset objects and null return false, while matches go through the
                    // comparer-aware overload.
                    SerializedDataset other = obj as SerializedDataset;
                    if (other != null)
                    {
                        return Equals(other, comp);
                    }

                    return false;
                }
            }
        }
    }
}
