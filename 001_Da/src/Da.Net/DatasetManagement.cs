/*
 * Defines immutable record classes for an opened dataset tree and for per-node statistics.
 * OpenedFolder holds child nodes through the IOpenedDatasetNode interface. Both OpenedFolder and
 * OpenedXerFile implement that interface, so folders can hold folders and XER files. Each
 * OpenedXerFile carries an array of OpenedSnapshot values, and OpenedSnapshot does not implement
 * the interface, so snapshots sit inside files rather than directly in folders. Each type compares
 * and hashes all its fields by content, following F# record conventions, so whole subtrees compare
 * by value. NodeStats adds ordering: it checks the active snapshot count first and passes ties to
 * DatasetManagement.CompareNodeStatsFields.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

using Da.Shared;

namespace Da {
public static partial class DatasetManagement {
    /// <summary>
    /// One snapshot inside an opened XER file, with a node id, project info and two optional
    /// timestamps. All four fields are readonly and set only by the constructor, so an instance
    /// never changes after it is built.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class OpenedSnapshot : IEquatable<DatasetManagement.OpenedSnapshot>, System.Collections.IStructuralEquatable {
        /// <summary>
        /// Backing fields are hidden from the debugger, so inspecting an instance shows only the
        /// read-only properties below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _nodeId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Types.ProjectInfoSDA _projectInfo;
        /// <summary>
        /// A value option: ValueNone means no time is recorded, and being a struct it adds no
        /// separate heap object per snapshot.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<DateTime> _lastSuccessfulLoadTime;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<DateTime> _rdaConversionTime;

        /// <summary>
        /// The CompilationMapping index gives the field's position in the record, matching the
        /// constructor's parameter order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int nodeId {
            // Marked as non-user code so the debugger steps over these trivial getters.
            [DebuggerNonUserCode]
            get {
                return _nodeId;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Types.ProjectInfoSDA projectInfo {
            [DebuggerNonUserCode]
            get {
                return _projectInfo;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpValueOption<DateTime> lastSuccessfulLoadTime {
            [DebuggerNonUserCode]
            get {
                return _lastSuccessfulLoadTime;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpValueOption<DateTime> rdaConversionTime {
            [DebuggerNonUserCode]
            get {
                return _rdaConversionTime;
            }
        }

        /// <summary>
        /// DynamicDependency tells the IL trimmer to keep every field and property of this type,
        /// which reflection-based printing such as the %+A format in ToString relies on.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OpenedSnapshot))]
        public OpenedSnapshot(int nodeId, Types.ProjectInfoSDA projectInfo, FSharpValueOption<DateTime> lastSuccessfulLoadTime, FSharpValueOption<DateTime> rdaConversionTime) : base()
        {
            // Values are stored exactly as passed, with no checks.
            this._nodeId = nodeId;
            this._projectInfo = projectInfo;
            this._lastSuccessfulLoadTime = lastSuccessfulLoadTime;
            this._rdaConversionTime = rdaConversionTime;
        }

        /// <summary>
        /// Uses F# structured formatting with %+A, which lists each field by name and prints nested
        /// values too.
        /// </summary>
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DatasetManagement.OpenedSnapshot, string>>(new PrintfFormat<FSharpFunc<DatasetManagement.OpenedSnapshot, string>, Unit, string, string, DatasetManagement.OpenedSnapshot>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Folds the field hashes from the last field back to the first. At each step the running
        /// value is shifted left by 6 and right by 2, both shifts and the field's hash are added,
        /// and then the fixed constant is added. Sums wrap on overflow under C#'s default unchecked
        /// arithmetic. Example: the first step starts from num = 0, so a conversion-time hash of 5
        /// gives -1640531527 + 5 = -1640531522, which then feeds the next step.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if (this != null) {
                var num = 0;
                // The comparer is handed to the value option, so it also reaches the DateTime
                // inside.
                num = -1640531527 + (this._rdaConversionTime.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this._lastSuccessfulLoadTime.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this._projectInfo.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                // nodeId is mixed in last and contributes its raw int value as its hash.
                num = -1640531527 + (this._nodeId + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }
        /// <summary>
        /// Uses F#'s generic equality comparer so this hash agrees with the Equals overloads below.
        /// Instances that are equal always hash alike.
        /// </summary>
        public sealed override int GetHashCode() {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Compares the fields in declaration order and stops at the first mismatch, starting with
        /// the cheap int nodeId. projectInfo and both timestamps are compared with the supplied
        /// comparer. A null argument gives false.
        /// </summary>
        public bool Equals(OpenedSnapshot obj, System.Collections.IEqualityComparer comp) {
            if (this != null) {
                if (obj != null) {
                    if (this._nodeId == obj._nodeId) {
                        var thisInfo = this._projectInfo;
                        var otherInfo = obj._projectInfo;
                        if (thisInfo.Equals(otherInfo, comp)) {
                            var thisLoadTime = this._lastSuccessfulLoadTime;
                            var otherLoadTime = obj._lastSuccessfulLoadTime;
                            if (thisLoadTime.Equals((object)otherLoadTime, comp)) {
                                var thisConversionTime = this._rdaConversionTime;
                                var otherConversionTime = obj._rdaConversionTime;
                                return thisConversionTime.Equals((object)otherConversionTime, comp);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return (OpenedSnapshot)obj == null;
        }
        /// <summary>
        /// Entry point for structural comparers: any object that is not an OpenedSnapshot,
        /// including null, counts as unequal rather than raising an error.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            var other = obj as DatasetManagement.OpenedSnapshot;
            if (other != null) {
                return Equals(other, comp);
            }
            return false;
        }
        /// <summary>
        /// Same field order as the comparer overload. projectInfo uses its own Equals, and the two
        /// timestamps go through F# generic equality.
        /// </summary>
        public bool Equals(OpenedSnapshot obj) {
            if (this != null) {
                if (obj != null) {
                    if (this._nodeId == obj._nodeId) {
                        if (this._projectInfo.Equals(obj._projectInfo)) {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<DateTime>>(this._lastSuccessfulLoadTime, obj._lastSuccessfulLoadTime)) {
                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<DateTime>>(this._rdaConversionTime, obj._rdaConversionTime);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return(OpenedSnapshot)obj == null;
        }
        /// <summary>
        /// Overrides object equality so that hashed collections treat snapshots with equal fields
        /// as the same key, consistent with GetHashCode.
        /// </summary>
        public sealed override bool Equals(object obj) { 
            var other = obj as DatasetManagement.OpenedSnapshot;
            if (other != null) {
                return Equals(other);
            }
            return false;
        }
    }

    /// <summary>
    /// An opened XER file node holding its id, a path, a display path and the snapshots belonging
    /// to it. The snapshots array is stored by reference, so replacing its elements after
    /// construction changes what Equals and GetHashCode report.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class OpenedXerFile : IEquatable<DatasetManagement.OpenedXerFile>, System.Collections.IStructuralEquatable, IOpenedDatasetNode {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _nodeId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string _path;
        /// <summary>
        /// displayPath is separate from path, and both take part in equality and hashing, so the
        /// same path with a different displayPath counts as a different node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string _displayPath;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DatasetManagement.OpenedSnapshot[] _snapshots;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int nodeId {
            [DebuggerNonUserCode]
            get {
                return _nodeId;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string path {
            [DebuggerNonUserCode]
            get {
                return _path;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string displayPath {
            [DebuggerNonUserCode]
            get {
                return _displayPath;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public DatasetManagement.OpenedSnapshot[] snapshots {
            [DebuggerNonUserCode]
            get {
                return _snapshots;
            }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OpenedXerFile))]
        public OpenedXerFile(
          int nodeId, 
          string path, 
          string displayPath, 
          DatasetManagement.OpenedSnapshot[] snapshots) : base() {
            this._nodeId = nodeId;
            this._path = path;
            this._displayPath = displayPath;
            this._snapshots = snapshots;
        }

        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DatasetManagement.OpenedXerFile, string>>(new PrintfFormat<FSharpFunc<DatasetManagement.OpenedXerFile, string>, Unit, string, string, DatasetManagement.OpenedXerFile>("%+A")).Invoke(this);
        }

        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if (this != null) {
                var num = 0;
                // F# generic hashing reads the array's elements, so two distinct arrays holding
                // equal snapshots hash alike. On the following lines, a null string hashes as 0.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DatasetManagement.OpenedSnapshot[]>(comp, this._snapshots) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((this._displayPath == null ? 0 : this._displayPath.GetHashCode()) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((this._path == null ? 0 : this._path.GetHashCode()) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this._nodeId + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Checks nodeId, then path and displayPath with ordinal String.Equals, where two nulls
        /// count as equal. It then compares the snapshot arrays by length and element with the
        /// comparer, so each OpenedSnapshot's Equals(object, comp) is applied.
        /// </summary>
        public bool Equals(OpenedXerFile obj, System.Collections.IEqualityComparer comp) {
            if (this != null) {
                if (obj != null) {
                    if (this._nodeId == obj._nodeId) {
                        if (String.Equals(this._path, obj._path)) {
                            if (String.Equals(this._displayPath, obj._displayPath)) {
                                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DatasetManagement.OpenedSnapshot[]>(comp, this._snapshots, obj._snapshots);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return (OpenedXerFile)obj == null;
        }
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            var other = obj as DatasetManagement.OpenedXerFile;
            if (other != null) {
                return Equals(other, comp);
            }
            return false;
        }
        /// <summary>
        /// Explicit interface implementation: the node id is visible as Id only when the value is
        /// seen as an IOpenedDatasetNode, for example as an entry in a folder's children.
        /// </summary>
        int IOpenedDatasetNode.Id {
            get {
                return _nodeId;
            }
        }
        /// <summary>
        /// Mirrors the comparer overload, but uses F# generic equality for the snapshot array,
        /// which still compares by length and element rather than by reference.
        /// </summary>
        public bool Equals(OpenedXerFile obj) {
            if (this != null) {
                if (obj != null) {
                    if (this._nodeId == obj._nodeId) {
                        if (String.Equals(this._path, obj._path)) {
                            if (String.Equals(this._displayPath, obj._displayPath)) {
                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DatasetManagement.OpenedSnapshot[]>(this._snapshots, obj._snapshots);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return (OpenedXerFile)obj == null;
        }
        /// <summary>
        /// Any object that is not an OpenedXerFile is unequal, even a folder with the same nodeId.
        /// </summary>
        public sealed override bool Equals(object obj) {
            var other = obj as DatasetManagement.OpenedXerFile;
            if (other != null) {
                return Equals(other);
            }
            return false;
        }
    }

    /// <summary>
    /// A folder node whose children are IOpenedDatasetNode values, so they can be further folders
    /// or XER files. Equality and hashing descend through the whole subtree, so their cost grows
    /// with the number of nodes beneath the folder.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class OpenedFolder : IEquatable<DatasetManagement.OpenedFolder>, System.Collections.IStructuralEquatable, IOpenedDatasetNode {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _nodeId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string _normalizedPath;
        /// <summary>
        /// Both normalizedPath and displayPath take part in equality and hashing, so two folders
        /// differing only in displayPath are unequal.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string _displayPath;
        /// <summary>
        /// Children are compared through their runtime types' Equals, so an OpenedFolder and an
        /// OpenedXerFile at the same position never match.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IOpenedDatasetNode[] _children;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int nodeId {
            [DebuggerNonUserCode]
            get {
                return _nodeId;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string normalizedPath {
            [DebuggerNonUserCode]
            get {
                return _normalizedPath;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string displayPath {
            [DebuggerNonUserCode]
            get {
                return _displayPath;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public IOpenedDatasetNode[] children {
            [DebuggerNonUserCode]
            get {
                return _children;
            }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OpenedFolder))]
        public OpenedFolder(
          int nodeId, 
          string normalizedPath, 
          string displayPath, 
          IOpenedDatasetNode[] children) : base() {
            this._nodeId = nodeId;
            this._normalizedPath = normalizedPath;
            this._displayPath = displayPath;
            // The children array is kept by reference, and hashes are computed from its current
            // contents on every call. Fill it completely before building the folder, and leave it
            // unchanged while the folder is used as a key.
            this._children = children;
        }

        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DatasetManagement.OpenedFolder, string>>(new PrintfFormat<FSharpFunc<DatasetManagement.OpenedFolder, string>, Unit, string, string, DatasetManagement.OpenedFolder>("%+A")).Invoke(this);
        }

        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if (this != null) {
                var num = 0;
                // Hashing the children array hashes each child in turn, and for nested folders
                // this repeats down the tree.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IOpenedDatasetNode[]>(comp, this._children) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((this._displayPath == null ? 0 : this._displayPath.GetHashCode()) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((this._normalizedPath == null ? 0 : this._normalizedPath.GetHashCode()) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this._nodeId + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }

        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Checks nodeId, normalizedPath and displayPath first, so the possibly deep recursive
        /// check on children runs only when those cheap fields already match.
        /// </summary>
        public bool Equals(OpenedFolder obj, System.Collections.IEqualityComparer comp) {
            if (this != null) {
                if (obj != null) {
                    if (this._nodeId == obj._nodeId) {
                        if (String.Equals(this._normalizedPath, obj._normalizedPath)) {
                            if (String.Equals(this._displayPath, obj._displayPath)) {
                                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IOpenedDatasetNode[]>(comp, this._children, obj._children);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return (OpenedFolder)obj == null;
        }

        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            var other = obj as DatasetManagement.OpenedFolder;
            if (other != null) {
                return Equals(other, comp);
            }
            return false;
        }

        /// <summary>
        /// Returns the folder's own nodeId, so a parent's children array can treat folders and XER
        /// files alike through IOpenedDatasetNode.
        /// </summary>
        int Da.Shared.IOpenedDatasetNode.Id {
            get {
                return _nodeId;
            }
        }

        /// <summary>
        /// Same order as the comparer overload. The children comparison uses F# generic equality,
        /// which checks array length and then each child's Equals.
        /// </summary>
        public bool Equals(OpenedFolder obj) {
            if (this != null) {
                if (obj != null) {
                    if (this._nodeId == obj._nodeId) {
                        if (String.Equals(this._normalizedPath, obj._normalizedPath)) {
                            if (String.Equals(this._displayPath, obj._displayPath)) {
                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IOpenedDatasetNode[]>(this._children, obj._children);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return(OpenedFolder)obj == null;
        }

        /// <summary>
        /// Anything that is not an OpenedFolder, including an OpenedXerFile with the same nodeId,
        /// is unequal.
        /// </summary>
        public sealed override bool Equals(object obj) {
            var other = obj as DatasetManagement.OpenedFolder;
            if (other != null) {
                return Equals(other);
            }
            return false;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class NodeStats : IEquatable<DatasetManagement.NodeStats>, System.Collections.IStructuralEquatable, IComparable<DatasetManagement.NodeStats>, IComparable, System.Collections.IStructuralComparable {
        /// <summary>
        /// Three int counts, two F# immutable sets of ints and a suggested name. The sets compare
        /// and hash by their elements, whatever order the elements were added in.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _numActiveSnapshots;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _numActiveNodesWithStorageErrors;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _numActiveSnapshotsWithDataErrors;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpSet<int> _snapshotsWithDuplicateDataDates;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpSet<int> _removableNodes;
        /// <summary>
        /// May be null, in which case GetHashCode uses 0 for it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string _nameSuggestion;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int numActiveSnapshots {
            [DebuggerNonUserCode]
            get {
                return _numActiveSnapshots;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int numActiveNodesWithStorageErrors {
            [DebuggerNonUserCode]
            get {
                return _numActiveNodesWithStorageErrors;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int numActiveSnapshotsWithDataErrors {
            [DebuggerNonUserCode]
            get {
                return _numActiveSnapshotsWithDataErrors;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpSet<int> snapshotsWithDuplicateDataDates {
            [DebuggerNonUserCode]
            get {
                return _snapshotsWithDuplicateDataDates;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpSet<int> removableNodes {
            [DebuggerNonUserCode]
            get {
                return _removableNodes;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public string nameSuggestion {
            [DebuggerNonUserCode]
            get {
                return _nameSuggestion;
            }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodeStats))]
        public NodeStats(
          int numActiveSnapshots, 
          int numActiveNodesWithStorageErrors, 
          int numActiveSnapshotsWithDataErrors, 
          FSharpSet<int> snapshotsWithDuplicateDataDates, 
          FSharpSet<int> removableNodes, 
          string nameSuggestion) : base() {
            // Stored as passed with no range checks, so negative counts or null sets are not
            // rejected here.
            this._numActiveSnapshots = numActiveSnapshots;
            this._numActiveNodesWithStorageErrors = numActiveNodesWithStorageErrors;
            this._numActiveSnapshotsWithDataErrors = numActiveSnapshotsWithDataErrors;
            this._snapshotsWithDuplicateDataDates = snapshotsWithDuplicateDataDates;
            this._removableNodes = removableNodes;
            this._nameSuggestion = nameSuggestion;
        }

        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DatasetManagement.NodeStats, string>>(new PrintfFormat<FSharpFunc<DatasetManagement.NodeStats, string>, Unit, string, string, DatasetManagement.NodeStats>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by numActiveSnapshots first and returns any nonzero result as is. Example: 3
        /// active against 5 returns a negative value without looking at the other fields, while 4
        /// against 4 falls through to the tie-break. A non-null instance sorts after null.
        /// </summary>
        public int CompareTo(DatasetManagement.NodeStats obj) {
            if (this != null) {
                if (obj != null) {
                    var result = Operators.Compare(this._numActiveSnapshots, obj._numActiveSnapshots);
                    if (result < 0) {
                        return result;
                    }
                    if (result > 0) {
                        return result;
                    }
                    // Reached only when both active snapshot counts are equal, and the remaining
                    // ordering is decided by CompareNodeStatsFields.
                    return DatasetManagement.CompareNodeStatsFields(this, obj, null);
                }
                return 1;
            }
            if (obj != null) {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Casts directly, so a non-NodeStats argument throws InvalidCastException. A null argument
        /// casts to null and yields 1.
        /// </summary>
        public int CompareTo(object obj) {
            return CompareTo((DatasetManagement.NodeStats)obj);
        }
        /// <summary>
        /// Same ordering as CompareTo(NodeStats), but the supplied comparer is passed on to
        /// CompareNodeStatsFieldsWith for the tie-break.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp) {
            var other = (DatasetManagement.NodeStats)obj;
            if (this != null) {
                if (other != null) {
                    var result = Operators.Compare(this._numActiveSnapshots, other._numActiveSnapshots);
                    if (result < 0) {
                        return result;
                    }
                    if (result > 0) {
                        return result;
                    }
                    return DatasetManagement.CompareNodeStatsFieldsWith(comp, this, other, null);
                }
                return 1;
            }
            if (other != null) {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Same fold as the other records, here over six fields from nameSuggestion back to
        /// numActiveSnapshots. The two sets hash by content through the comparer, so equal sets
        /// built in different orders hash alike.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if (this != null) {
                var num = 0;
                num = -1640531527 + ((this._nameSuggestion == null ? 0 : this._nameSuggestion.GetHashCode()) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, this._removableNodes) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, this._snapshotsWithDuplicateDataDates) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this._numActiveSnapshotsWithDataErrors + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this._numActiveNodesWithStorageErrors + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this._numActiveSnapshots + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }

        /// <summary>
        /// Delegates to the comparer overload with F#'s generic equality comparer, so the plain
        /// hash matches the structural one.
        /// </summary>
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
    }

}
}
