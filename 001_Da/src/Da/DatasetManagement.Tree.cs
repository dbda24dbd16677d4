using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Da.Shared;
using Drarotro;
using FSharp.Control.Tasks;
using Microsoft.Collections.Extensions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    // What the dataset dialog's tree, refresh and import logic calls, as its
    // callers (`Da/Results`, `Da.Cs/DatasetManagement.cs`, `DatasetManagement.fs.cs`, `Da.Cs/Raiz`, `Dbup`).
    public static partial class DatasetManagement
    {
        /// How a path to import is known: not at all (a path the user picked), or as the file or folder it was when
        /// stored (a stored set's path that may have gone missing since).
        [Serializable]
        public sealed partial class PathType
        {
            internal readonly int _tag;

            /// <summary>
            /// One shared instance per case, so a case's tag is always 0, 1 or 2 as `Tag` gives.
            /// </summary>
            internal static readonly PathType _unique_Unknown = new PathType(0);
            internal static readonly PathType _unique_KnownAsFile = new PathType(1);
            internal static readonly PathType _unique_KnownAsFolder = new PathType(2);

            internal PathType(int tag) { _tag = tag; }

            public static PathType Unknown => _unique_Unknown;
            public static PathType KnownAsFile => _unique_KnownAsFile;
            public static PathType KnownAsFolder => _unique_KnownAsFolder;

            public int Tag => _tag;
            public bool IsUnknown => _tag == 0;
            public bool IsKnownAsFile => _tag == 1;
            public bool IsKnownAsFolder => _tag == 2;
        }

        /// One step of `ImportPaths`' loop: imports one path (an XER file, or a folder with its XER files) into the tree.
        internal sealed partial class ImportPathStep
        {
            /// <summary>
            /// Shared refs: every step reads and advances the same counter and replaces the same
            /// root array.
            /// </summary>
            public readonly FSharpRef<int> nextNodeId;
            public readonly HashSet<int> movedNodeIds;
            public readonly List<int> sepIndicesBuffer;
            public readonly List<Tuple<int, string>> xersToRefresh;
            public readonly List<Tuple<int, Tuple<string, string>>> storageErrorsToAdd;
            public readonly FSharpRef<IOpenedDatasetNode[]> rootNodes;

            internal ImportPathStep(FSharpRef<int> nextNodeId, HashSet<int> movedNodeIds, List<int> sepIndicesBuffer,
                List<Tuple<int, string>> xersToRefresh, List<Tuple<int, Tuple<string, string>>> storageErrorsToAdd,
                FSharpRef<IOpenedDatasetNode[]> rootNodes)
            {
                this.nextNodeId = nextNodeId;
                this.movedNodeIds = movedNodeIds;
                this.sepIndicesBuffer = sepIndicesBuffer;
                this.xersToRefresh = xersToRefresh;
                this.storageErrorsToAdd = storageErrorsToAdd;
                this.rootNodes = rootNodes;
            }
        }

        /// Imports a folder once its XER files are listed: adds the folder's node (moving the open root nodes under it
        /// into it), then each file's node; the files to read are those not moved in (moved ones keep their snapshots).
        [Serializable]
        internal sealed class ImportFolderFiles : FSharpFunc<string[], TaskBuilder.Step<Unit>>
        {
            public readonly FSharpRef<int> nextNodeId;
            public readonly HashSet<int> movedNodeIds;
            public readonly List<int> sepIndicesBuffer;
            public readonly List<Tuple<int, string>> xersToRefresh;
            public readonly FSharpRef<IOpenedDatasetNode[]> rootNodes;
            public readonly string path;

            internal ImportFolderFiles(FSharpRef<int> nextNodeId, HashSet<int> movedNodeIds, List<int> sepIndicesBuffer,
                List<Tuple<int, string>> xersToRefresh, FSharpRef<IOpenedDatasetNode[]> rootNodes, string path)
            {
                this.nextNodeId = nextNodeId;
                this.movedNodeIds = movedNodeIds;
                this.sepIndicesBuffer = sepIndicesBuffer;
                this.xersToRefresh = xersToRefresh;
                this.rootNodes = rootNodes;
                this.path = path;
            }

            public override TaskBuilder.Step<Unit> Invoke(string[] files)
            {
                // The folder's node goes in first, so the files inserted below land inside it, and
                // `movedNodeIds` is filled before any file is checked against it.
                rootNodes.contents = makeMoveNodes(movedNodeIds, sepIndicesBuffer, nextNodeId, path).Invoke(rootNodes.contents).Item2;
                foreach (var file in files)
                {
                    // Files go in one by one, each against the root nodes the previous insert gave
                    // back.
                    var added = rootPathInserter(sepIndicesBuffer, nextNodeId, file).Invoke(rootNodes.contents);
                    // A file already in the tree as a moved node keeps its id; a match here means
                    // its snapshots are already held, so it is not read again.
                    if (!movedNodeIds.Contains(added.Item1))
                        xersToRefresh.Add(new Tuple<int, string>(added.Item1, file));
                    rootNodes.contents = added.Item2;
                }
                return FSharp.Control.Tasks.ContextSensitive.task.Zero();
            }
        }

        /// Adds the folder `path` to the root nodes; gives the folder's node id and the new root nodes. Inside an open
        /// root folder it becomes a sub-folder there; else it becomes a root folder, and the root nodes under it are
        /// moved into it (their ids, with their descendants', go to `movedNodeIds`).
        internal static Tuple<int, IOpenedDatasetNode[]> moveNodes(HashSet<int> movedNodeIds, List<int> sepIndicesBuffer, FSharpRef<int> nextNodeId, string path, IOpenedDatasetNode[] nodes)
        {
            string normalizedPath = normalize(path);
            var containing = ArrayModule.TryFindIndex(new FolderPathMatcher(normalizedPath), nodes);
            if (containing != null)
            {
                int index = containing.Value;
                var folder = (OpenedFolder)nodes[index];
                // Equal length with a matching prefix means the path is the open folder itself, so
                // nothing is added.
                if (folder.normalizedPath.Length == normalizedPath.Length)
                    return new Tuple<int, IOpenedDatasetNode[]>(folder.nodeId, nodes);
                // Separators are collected from the last character of the containing folder's path
                // on, so the first segment counted is the first one below it.
                collectSeparatorIndices(sepIndicesBuffer, normalizedPath, folder.normalizedPath.Length - 1, true);
                // Stays -1 unless `addFolderPath` sets it.
                var folderNodeId = new FSharpRef<int>(-1);
                var updated = addFolderPath(nextNodeId, folderNodeId, folder, normalizedPath, sepIndicesBuffer, 0);
                // The same folder instance back means nothing changed, so the array is kept rather
                // than copied.
                if (ReferenceEquals(folder, updated))
                    return new Tuple<int, IOpenedDatasetNode[]>(folderNodeId.contents, nodes);
                return new Tuple<int, IOpenedDatasetNode[]>(folderNodeId.contents, replaceArrayElement(index, updated, nodes));
            }
            // The new folder takes its id before any folders made for moved nodes, so its id is
            // lower than theirs.
            int id = nextNodeId.contents;
            nextNodeId.contents = id + 1;
            var newFolder = new OpenedFolder(id, normalizedPath, normalizedPath.TrimEnd(separatorChars), new IOpenedDatasetNode[0]);
            var remaining = new List<IOpenedDatasetNode>();
            foreach (var node in nodes)
            {
                string nodePath = node is OpenedFolder f ? f.normalizedPath : ((OpenedXerFile)node).path;
                // Every root node whose path starts with the folder's path belongs under it and
                // moves in; the rest stay roots in their order.
                if (nodePath.StartsWith(normalizedPath))
                {
                    // Ids are recorded with their descendants' before insertion, so the caller can
                    // skip re-reading those files.
                    collectRemovedIds(movedNodeIds, node);
                    collectSeparatorIndices(sepIndicesBuffer, nodePath, normalizedPath.Length - 1, node is OpenedFolder);
                    newFolder = insertMovedNode(nextNodeId, newFolder, node, nodePath, sepIndicesBuffer, 0);
                }
                else
                    remaining.Add(node);
            }
            // The new folder is placed among the remaining roots by `NodeComparerA`, not appended.
            return new Tuple<int, IOpenedDatasetNode[]>(id, insertIntoOrderedArray<IOpenedDatasetNode>(NodeComparerA.Instance, newFolder, remaining.ToArray()));
        }

        /// Puts a moved node (a former root node) into `folder` at its path below it, under the folders between
        /// (found or made), named by its last path segment; it keeps its id and contents.
        static OpenedFolder insertMovedNode(FSharpRef<int> nextNodeId, OpenedFolder folder, IOpenedDatasetNode node, string nodePath, IReadOnlyList<int> sepIndices, int startSepNum)
        {
            // While two or more separators remain from `startSepNum`, the text between them names
            // a folder between; the last separator marks the node's own name. With separator
            // indices [4, 6, 8] for "C:\a\b\c\f.xer", steps 0 and 1 give "b" and "c", and the node
            // goes in as "f.xer".
            if (startSepNum < sepIndices.Count - 1)
            {
                int start = sepIndices[startSepNum] + 1;
                var name = nodePath.AsSpan().Slice(start, sepIndices[startSepNum + 1] - start);
                var index = tryFindIndexOfFolderWithDisplayPath(name, folder.children);
                if (index != null)
                {
                    var child = (OpenedFolder)folder.children[index.Value];
                    var updated = insertMovedNode(nextNodeId, child, node, nodePath, sepIndices, startSepNum + 1);
                    // Folders are rebuilt along the path with the updated child; their ids and
                    // paths stay.
                    return new OpenedFolder(folder.nodeId, folder.normalizedPath, folder.displayPath, replaceArrayElement(index.Value, (IOpenedDatasetNode)updated, folder.children));
                }
                // No sub-folder of that name: the rest of the chain is built by
                // `FolderChainBuilder` from this segment on, given the renamed node.
                var chain = new FolderChainBuilder(nextNodeId, nodePath).Invoke(sepIndices, startSepNum, renamedMovedNode(node, nodePath, sepIndices));
                return new OpenedFolder(folder.nodeId, folder.normalizedPath, folder.displayPath, insertIntoOrderedArray<IOpenedDatasetNode>(NodeComparerA.Instance, chain, folder.children));
            }
            return new OpenedFolder(folder.nodeId, folder.normalizedPath, folder.displayPath,
                insertIntoOrderedArray<IOpenedDatasetNode>(NodeComparerA.Instance, renamedMovedNode(node, nodePath, sepIndices), folder.children));
        }

        /// A moved node with its last path segment as display path.
        static IOpenedDatasetNode renamedMovedNode(IOpenedDatasetNode node, string nodePath, IReadOnlyList<int> sepIndices)
        {
            // Trailing separators are trimmed so a folder's name carries none.
            string name = nodePath.Substring(sepIndices[sepIndices.Count - 1] + 1).TrimEnd(separatorChars);
            return node is OpenedFolder f
                ? new OpenedFolder(f.nodeId, f.normalizedPath, name, f.children)
                : (IOpenedDatasetNode)new OpenedXerFile(((OpenedXerFile)node).nodeId, nodePath, name, ((OpenedXerFile)node).snapshots);
        }

        /// The XER files in the folder and its sub-folders, in path order.
        internal static string[] findFiles(string path)
        {
            // Case-insensitive matching takes ".XER" as well; unreadable folders are skipped
            // instead of failing the whole search.
            var options = new EnumerationOptions { RecurseSubdirectories = true, MatchCasing = MatchCasing.CaseInsensitive, IgnoreInaccessible = true };
            var files = Directory.GetFiles(path, "*.xer", options);
            // Ordinal sort gives the same order whatever the culture or the order the file system
            // lists them in.
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        /// A new XER file node (no snapshots yet: the refresh reads them) with the next node id.
        internal static OpenedXerFile createOpenedXerFile(FSharpRef<int> nextNodeId, string path, string displayPath)
        {
            // Ids are handed out from the shared counter, one per node, so nodes made anywhere in
            // an import never share an id.
            int id = nextNodeId.contents;
            nextNodeId.contents = id + 1;
            return new OpenedXerFile(id, path, displayPath, new OpenedSnapshot[0]);
        }

        /// The common prefix of the strings ("" for none).
        internal static string getCommonPrefix(IReadOnlyList<string> strs) => strs.Count == 0 ? "" : longestCommonPrefix(strs, null);

        /// The order of a file's snapshots: by project id, then by the project's id in the file.
        internal static int compareProjectInfos(Types.ProjectInfoSDA a, Types.ProjectInfoSDA b)
        {
            // Ordinal, so the order does not depend on the culture.
            int c = string.CompareOrdinal(a.ProjectId, b.ProjectId);
            return c != 0 ? c : a.XerId.CompareTo(b.XerId);
        }

        [Serializable]
        internal sealed class ProjectInfoComparer : OptimizedClosures.FSharpFunc<Types.ProjectInfoSDA, Types.ProjectInfoSDA, int>
        {
            internal static readonly ProjectInfoComparer Instance = new ProjectInfoComparer();
            public override int Invoke(Types.ProjectInfoSDA a, Types.ProjectInfoSDA b) => compareProjectInfos(a, b);
        }

        /// The snapshots of a data date that more than one active snapshot has.
        [Serializable]
        internal sealed class SnapshotsOfDataDate : FSharpFunc<KeyValuePair<DateTime, IReadOnlyCollection<int>>, IEnumerable<int>>
        {
            internal static readonly SnapshotsOfDataDate Instance = new SnapshotsOfDataDate();
            /// <summary>
            /// Dates held by just one snapshot give nothing; only shared dates are reported.
            /// </summary>
            public override IEnumerable<int> Invoke(KeyValuePair<DateTime, IReadOnlyCollection<int>> pair) =>
                pair.Value.Count > 1 ? pair.Value : Enumerable.Empty<int>();
        }

        /// The last character of a name prefix to keep (not a space, '_', '-' or '/').
        [Serializable]
        internal sealed class PrefixTrimPredicate : FSharpFunc<char, bool>
        {
            internal static readonly PrefixTrimPredicate Instance = new PrefixTrimPredicate();
            /// <summary>
            /// True for a character to keep: trimming stops at the first one that is not a space,
            /// '_', '-' or '/'.
            /// </summary>
            public override bool Invoke(char c) => !(char.IsWhiteSpace(c) || c == '_' || c == '-' || c == '/');
        }

        /// A snapshot name that can name the set when the names have no common prefix.
        [Serializable]
        internal sealed class FallbackNamePredicate : FSharpFunc<string, bool>
        {
            internal static readonly FallbackNamePredicate Instance = new FallbackNamePredicate();
            public override bool Invoke(string name) => !string.IsNullOrWhiteSpace(name);
        }

        /// The projects of a file that have no data date.
        [Serializable]
        internal sealed class MissingDataDateChooser : FSharpFunc<ProjectInfo, FSharpValueOption<ProjectInfo>>
        {
            internal static readonly MissingDataDateChooser Instance = new MissingDataDateChooser();
            public override FSharpValueOption<ProjectInfo> Invoke(ProjectInfo info) =>
                info.DataDate.IsNone ? FSharpValueOption<ProjectInfo>.NewValueSome(info) : FSharpValueOption<ProjectInfo>.ValueNone;
        }

        /// The XER file node that holds a snapshot (the snapshots to reload are grouped by their file).
        [Serializable]
        internal sealed class SnapshotSourceFileId : FSharpFunc<DelayCalculation.SnapshotToLoad, int>
        {
            public readonly IOpenedDatasetNode[] rootNodes;
            internal SnapshotSourceFileId(IOpenedDatasetNode[] rootNodes) { this.rootNodes = rootNodes; }

            /// <summary>
            /// Roots are searched in order; the first file holding the snapshot wins.
            /// </summary>
            public override int Invoke(DelayCalculation.SnapshotToLoad snapshot)
            {
                foreach (var root in rootNodes)
                {
                    int id = fileIdOf(snapshot.SnapshotId, root);
                    if (id >= 0) return id;
                }
                // -1 when no file holds the snapshot; ids found are never negative, as the `>= 0`
                // checks rely on.
                return -1;
            }

            static int fileIdOf(int snapshotId, IOpenedDatasetNode node)
            {
                if (node is OpenedXerFile file)
                    return Array.Exists(file.snapshots, s => s.nodeId == snapshotId) ? file.nodeId : -1;
                foreach (var child in ((OpenedFolder)node).children)
                {
                    int id = fileIdOf(snapshotId, child);
                    if (id >= 0) return id;
                }
                return -1;
            }
        }

        /// Reads the projects of the XER files (node id, path) and merges them into the tree: each file's snapshots
        /// are matched with its fresh projects (new ones get node ids), and the errors are updated.
        [Serializable]
        internal sealed class RefreshXerFilesTask : FSharpFunc<Unit, TaskBuilder.Step<OpenProjectModel>>
        {
            public readonly IReadOnlyCollection<Tuple<int, string>> xerFiles;
            public readonly OpenProjectModel projectModel;

            internal RefreshXerFilesTask(IReadOnlyCollection<Tuple<int, string>> xerFiles, OpenProjectModel projectModel)
            {
                this.xerFiles = xerFiles;
                this.projectModel = projectModel;
            }

            public override TaskBuilder.Step<OpenProjectModel> Invoke(Unit unitVar) =>
                TaskBuilder.Step<OpenProjectModel>.NewReturnFrom(Task.Run(() => refresh(xerFiles, projectModel)));

            static OpenProjectModel refresh(IReadOnlyCollection<Tuple<int, string>> xerFiles, OpenProjectModel projectModel)
            {
                // All files are read with the model's current encoding.
                var encoding = FSharpValueOption<Encoding>.NewValueSome(Types.encodings[projectModel.currentEncodingIdx].encoding);
                var parseResults = new Dictionary<int, FSharpResult<XerFileProjects, XerParser.ParseProjectInfosError>>();
                Parallel.ForEach(xerFiles, file =>
                {
                    var result = XerParser.ParseProjectInfos(encoding, file.Item2);
                    // The dictionary is not safe for parallel writes, hence the lock; a node id
                    // listed twice keeps whichever result came last.
                    lock (parseResults) parseResults[file.Item1] = result;
                });
                var snapshotsToRemove = new List<int>();
                var errorsToRemove = new List<int>();
                var storageErrorsToAdd = new List<Tuple<int, Tuple<string, string>>>();
                var mergeBuffer = new List<OpenedSnapshot>();
                var tempNodeStack = new Stack<IOpenedDatasetNode>();
                // Starts from the model's counter, so new snapshot ids follow those already given.
                var nextNodeId = new FSharpRef<int>(projectModel.nextNodeId);
                var rootNodes = Array.ConvertAll(projectModel.rootNodes, node =>
                    refreshNode(projectModel, parseResults, snapshotsToRemove, errorsToRemove, storageErrorsToAdd, mergeBuffer, tempNodeStack, nextNodeId, node));
                var storageErrors = projectModel.storageErrors;
                var dataErrors = projectModel.dataErrors;
                var inactiveNodes = projectModel.inactiveNodes;
                // Removed snapshots lose their errors along with the errors marked for removal.
                foreach (var id in errorsToRemove.Concat(snapshotsToRemove))
                {
                    storageErrors = storageErrors.Remove(id);
                    dataErrors = dataErrors.Remove(id);
                }
                // Only removed snapshots leave the inactive set; nodes whose errors were cleared
                // keep their state.
                foreach (var id in snapshotsToRemove) inactiveNodes = inactiveNodes.Remove(id);
                // Added after the removals, so a fresh error on an id just cleared stays.
                foreach (var error in storageErrorsToAdd) storageErrors = storageErrors.Add(error.Item1, error.Item2);
                var nodeStats = getNodeStats(rootNodes, inactiveNodes, storageErrors, dataErrors);
                var m = projectModel;
                // The name suggestion replaces the set's name only while the user has not edited
                // it.
                return new OpenProjectModel(m.database, rootNodes, inactiveNodes, nextNodeId.contents, m.alignActivities, storageErrors, dataErrors,
                    m.hasNameBeenEdited, m.hasNameBeenEdited ? m.analysisSetName : nodeStats.nameSuggestion, m.isBusy, m.isQuickLoadRequested,
                    m.processingMessage, nodeStats, m.storedDatasets, m.selectedStoredDatasetIdx, m.storedDatasetsListBoxController,
                    m.storedDatasetsSearchProvider, m.loadedDataset, m.unalignedActivityItems, m.rdaConversionItems, m.xerCatalogModel,
                    m.xerCatalogEncodingIdx, m.scheduleMergeViewModel, m.scheduleMergeEncodingIdx, m.currentEncodingIdx, m.defaultEncodingIdx);
            }
        }

        /// Merges the sensitive strings of the sets into one, the two halves on parallel tasks while CPUs remain.
        internal static ObfuscationByteStringsSet merge(ObfuscationByteStringsSet[] sets, int numCpus)
        {
            // A single set is returned as is, not copied.
            if (sets.Length == 1) return sets[0];
            // With one CPU, or just two sets, splitting gains nothing, so they are added in
            // sequence.
            if (numCpus <= 1 || sets.Length == 2)
            {
                var merged = ObfuscationByteStringsSet.Create();
                foreach (var set in sets) merged.Add(set);
                return merged;
            }
            // The first half runs on the thread pool while the second runs on this thread;
            // `Result` then waits for the first.
            var first = Task.Run(new MergeFirstHalf(sets, numCpus).Invoke);
            var second = new MergeSecondHalf(sets, numCpus).Invoke();
            var result = first.Result;
            // The second half's strings are added into the first half's set, which is returned.
            result.Add(second);
            return result;
        }

        /// The StoredDataset comparison's last fields (after lastLoad): the versions it was created and migrated with.
        internal static int compareStoredDatasetVersions(StoredDataset @this, StoredDataset obj, Unit unitVar)
        {
            // Created version decides first; migrated version only breaks ties.
            int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, @this.createdVersion, obj.createdVersion);
            return c != 0 ? c : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, @this.migratedVersion, obj.migratedVersion);
        }

        internal static int compareStoredDatasetVersionsStructural(StoredDataset @this, StoredDataset obj, Unit unitVar) => compareStoredDatasetVersions(@this, obj, unitVar);

        /// The snapshot with the id in a node (tryGetSnapshot's search).
        [Serializable]
        internal sealed class ago : FSharpFunc<IOpenedDatasetNode, FSharpValueOption<OpenedSnapshot>>
        {
            public readonly int id;
            internal ago(int id) { this.id = id; }

            /// <summary>
            /// Depth-first; the first snapshot found with the id is returned.
            /// </summary>
            public override FSharpValueOption<OpenedSnapshot> Invoke(IOpenedDatasetNode node)
            {
                if (node is OpenedXerFile file)
                {
                    foreach (var snapshot in file.snapshots)
                        if (snapshot.nodeId == id) return FSharpValueOption<OpenedSnapshot>.NewValueSome(snapshot);
                    return FSharpValueOption<OpenedSnapshot>.ValueNone;
                }
                foreach (var child in ((OpenedFolder)node).children)
                {
                    var found = Invoke(child);
                    if (found.IsSome) return found;
                }
                return FSharpValueOption<OpenedSnapshot>.ValueNone;
            }
        }

        [Serializable]
        internal sealed class SnapshotOptionIdentity : FSharpFunc<FSharpValueOption<OpenedSnapshot>, FSharpValueOption<OpenedSnapshot>>
        {
            internal static readonly SnapshotOptionIdentity Instance = new SnapshotOptionIdentity();
            public override FSharpValueOption<OpenedSnapshot> Invoke(FSharpValueOption<OpenedSnapshot> x) => x;
        }

        /// The visit of `collectNodeStats` (collectNodeStats) for the children of a folder.
        [Serializable]
        internal sealed class CollectChildNodeStats<TStorageError, TDataError> : OptimizedClosures.FSharpFunc<bool, IOpenedDatasetNode, bool>
        {
            readonly FSharpSet<int> inactiveIds;
            readonly FSharpMap<int, TStorageError> storageErrors;
            readonly FSharpMap<int, TDataError> dataErrors;
            readonly MultiValueDictionary<DateTime, int> activeIdsByDataDate;
            readonly List<string> snapshotNames;
            readonly List<int> removableNodes;
            readonly FSharpRef<int> numActiveSnapshots, numActiveNodesWithStorageErrors, numActiveSnapshotsWithDataErrors;

            internal CollectChildNodeStats(FSharpSet<int> inactiveIds, FSharpMap<int, TStorageError> storageErrors, FSharpMap<int, TDataError> dataErrors,
                MultiValueDictionary<DateTime, int> activeIdsByDataDate, List<string> snapshotNames, List<int> removableNodes,
                FSharpRef<int> numActiveSnapshots, FSharpRef<int> numActiveNodesWithStorageErrors, FSharpRef<int> numActiveSnapshotsWithDataErrors)
            {
                this.inactiveIds = inactiveIds;
                this.storageErrors = storageErrors;
                this.dataErrors = dataErrors;
                this.activeIdsByDataDate = activeIdsByDataDate;
                this.snapshotNames = snapshotNames;
                this.removableNodes = removableNodes;
                this.numActiveSnapshots = numActiveSnapshots;
                this.numActiveNodesWithStorageErrors = numActiveNodesWithStorageErrors;
                this.numActiveSnapshotsWithDataErrors = numActiveSnapshotsWithDataErrors;
            }

            /// <summary>
            /// `isRoot` is passed through as given.
            /// </summary>
            public override bool Invoke(bool isRoot, IOpenedDatasetNode node) =>
                collectNodeStats(inactiveIds, storageErrors, dataErrors, activeIdsByDataDate, snapshotNames, removableNodes,
                    numActiveSnapshots, numActiveNodesWithStorageErrors, numActiveSnapshotsWithDataErrors, isRoot, node);
        }

        [Serializable]
        internal sealed class IsRemovableChild : FSharpFunc<bool, bool>
        {
            internal static readonly IsRemovableChild Instance = new IsRemovableChild();
            /// <summary>
            /// Identity, used as the test of whether a child was reported removable.
            /// </summary>
            public override bool Invoke(bool removable) => removable;
        }
    }
}

namespace Framework
{
    public static class Extensions
    {
        /// Counts one use of a feature: logs it as a usage event named by the counter.
        public static void IncrementCounter(this Serilog.ILogger logger, string counterName) =>
            logger.Information("Usage counter {CounterName} incremented", counterName);
    }
}
