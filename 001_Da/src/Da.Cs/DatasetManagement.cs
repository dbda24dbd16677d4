/*
 * Keeps an immutable tree of opened dataset nodes in OpenProjectModel.rootNodes, where folders
 * hold folders and XER files, and XER files hold snapshots. Edits build new node arrays instead of
 * changing existing ones. They return a new OpenProjectModel that carries over every other field;
 * where the inactive set or error maps change, node stats are recomputed, and so is the suggested
 * analysis set name unless the name was edited. New node ids come from a shared FSharpRef counter
 * that callers pass through addFolderPath and moveNodes. The collect* helpers walk the tree depth
 * first into buffers owned by the caller, and each public get* method seeds them from every root;
 * in the load and path queries an inactive node prunes its whole subtree. Imports, refreshes and
 * error merging run as tasks built from ImportPaths, RefreshAllXers and HandleSnapshotErrors.
 */
using FSharp.Control.Tasks;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Da.Shared;
using static UtilFs.General;

namespace Da
{
    public static partial class DatasetManagement
    {
        /// <summary>
        /// Inserts the folder for normalizedPath under folder, one path segment per level of
        /// recursion starting at segment startSepNum. It returns folder itself when nothing was
        /// added, so callers can detect no change by reference. Segment k runs from sepIndices[k]+1
        /// to the next separator, and the last segment stops one character before the end of
        /// normalizedPath: for "/x/y/" with sepIndices [0, 2], startSepNum 0 names "x" and
        /// startSepNum 1 names "y". folderNodeId receives the id of the target folder, whether it
        /// already existed or is new, and nextNodeId supplies the ids of new folders.
        /// </summary>
        internal static OpenedFolder addFolderPath(FSharpRef<int> nextNodeId, FSharpRef<int> folderNodeId, OpenedFolder folder, string normalizedPath, IReadOnlyList<int> sepIndices, int startSepNum)
        {
            // Not yet at the final segment, so this level descends into a matching intermediate
            // folder or creates the missing chain.
            if (startSepNum < sepIndices.Count - 1) {
                var startName = sepIndices[startSepNum] + 1;
                var span = normalizedPath.AsSpan();
                var name = span.Slice(startName, sepIndices[startSepNum + 1] - startName);
                var mbIndex = tryFindIndexOfFolderWithDisplayPath(name, folder.children);
                if (mbIndex != null) {
                    var index = mbIndex.Value;
                    var child = (OpenedFolder)folder.children[index];
                    var newChild = addFolderPath(nextNodeId, folderNodeId, child, normalizedPath, sepIndices, startSepNum + 1);
                    // This is reference equality: the recursion hands back the same child when the
                    // target already existed, so this level also returns its own folder and copies
                    // no arrays.
                    if (FSharpFunc<OpenedFolder, OpenedFolder>.InvokeFast(isSameObject<OpenedFolder>(), child, newChild)) {
                        return folder;
                    }
                    else {
                        // The array is copied before the slot is replaced, so the children array
                        // shared with the old folder is left unchanged.
                        var newChildren = ArrayModule.Copy(folder.children);
                        newChildren[index] = newChild;
                        return new OpenedFolder(folder.nodeId, folder.normalizedPath, folder.displayPath, newChildren);
                    }
                }
                else {
                    // No folder matches this segment, so the target and every missing folder above
                    // it must be created. The target is built first from the last segment: for
                    // "/x/y/" with sepIndices [0, 2], sepNum is 2 and the substring starts at 3
                    // with length 5-2-2=1, giving "y".
                    var sepNum = sepIndices[sepIndices.Count - 1];
                    var path = normalizedPath.Substring(sepNum + 1, normalizedPath.Length - sepNum - 2);
                    var id = nextNodeId.contents;
                    nextNodeId.contents += 1;
                    var newChild = new OpenedFolder(id, normalizedPath, path, new IOpenedDatasetNode[0]);
                    // folderNodeId is set here to the deepest new folder; the chain builder below
                    // is not given folderNodeId.
                    folderNodeId.contents = newChild.nodeId;
                    // FolderChainBuilder gets the segment position and the new target folder and
                    // returns the node to insert at this level. Siblings stay ordered by
                    // NodeComparerA.
                    var newNode = new FolderChainBuilder(nextNodeId, normalizedPath).Invoke(sepIndices, startSepNum, newChild);
                    return new OpenedFolder(folder.nodeId, folder.normalizedPath, folder.displayPath, insertIntoOrderedArray<IOpenedDatasetNode>(NodeComparerA.Instance, newNode, folder.children));
                }
            }
            else {
                // Final segment: the name runs from just after the last listed separator to one
                // character before the end of normalizedPath.
                var startName_1 = sepIndices[startSepNum] + 1;
                var span_1 = normalizedPath.AsSpan();
                var name_1 = span_1.Slice(startName_1, normalizedPath.Length - startName_1 - 1);
                // An existing folder with this name is reused: no id is used up, and folder is
                // returned unchanged so the levels above keep their nodes too.
                var mbIndex_1 = tryPickFolderWithDisplayPath(name_1, folder.children);
                if (mbIndex_1 != null) {
                    folderNodeId.contents = mbIndex_1.Value.nodeId;
                    return folder;
                }
                else {
                    // A new leaf folder takes the next id, is named by the final segment, and is
                    // placed among its siblings by NodeComparerB.
                    var id_1 = nextNodeId.contents;
                    nextNodeId.contents += 1;
                    var nameStr = name_1.ToString();
                    var newNode_2 = new OpenedFolder(id_1, normalizedPath, nameStr, new IOpenedDatasetNode[0]);
                    folderNodeId.contents = newNode_2.nodeId;
                    var newChildren = insertIntoOrderedArray<IOpenedDatasetNode>(NodeComparerB.Instance, newNode_2, folder.children);
                    return new OpenedFolder(folder.nodeId, folder.normalizedPath, folder.displayPath, newChildren);
                }
            }
        }

        /// <summary>
        /// Adapts moveNodes to an F# function over a node array. movedNodeIds, sepIndicesBuffer and
        /// nextNodeId are shared by every call of the returned function, so anything moveNodes
        /// writes to them persists from one call to the next.
        /// </summary>
        internal static FSharpFunc<IOpenedDatasetNode[], Tuple<int, IOpenedDatasetNode[]>> makeMoveNodes(HashSet<int> movedNodeIds, List<int> sepIndicesBuffer, FSharpRef<int> nextNodeId, string path)
        {
            return FuncConvert.FromFunc<IOpenedDatasetNode[], Tuple<int, IOpenedDatasetNode[]>>(
                nodes => moveNodes(movedNodeIds, sepIndicesBuffer, nextNodeId, path, nodes));
        }

        /// <summary>
        /// Runs findFiles on the thread pool so the caller can await the file list.
        /// </summary>
        internal static Task<string[]> findFilesAsync(string path)
        {
            return Task.Run<string[]>(() => findFiles(path));
        }

        /// <summary>
        /// Builds the import as an ImportPaths state machine over the paths and model, and starts
        /// it through TaskBuilder.run. The task yields the updated model.
        /// </summary>
        public static Task<OpenProjectModel> addFilesAndFolders((string, PathType)[] paths, OpenProjectModel projectModel)
        {
            return TaskBuilder.run<OpenProjectModel>(
                new ImportPaths(paths, projectModel));
        }

        /// <summary>
        /// Adds the id of node and of everything beneath it. For a folder that is its own id plus,
        /// recursively, its children's ids; for an XER file it is its own id plus every snapshot
        /// id. Any other node type throws.
        /// </summary>
        internal static void collectRemovedIds(HashSet<int> removedIds, IOpenedDatasetNode node)
        {
            if (node is OpenedFolder) {
                var folder = (OpenedFolder)node;
                removedIds.Add(folder.nodeId);
                var childNodes = folder.children;
                for (var i = 0; i < childNodes.Length; i++) {
                    collectRemovedIds(removedIds, childNodes[i]);
                }
            }
            else if (node is OpenedXerFile) {
                var xer = (OpenedXerFile)node;
                removedIds.Add(xer.nodeId);
                var snapshots = xer.snapshots;
                for (var i = 0; i < snapshots.Length; i++) {
                    removedIds.Add(snapshots[i].nodeId);
                }
            }
            else {
                throw new Exception("impossible");
            }
        }

        /// <summary>
        /// Removes the node with the given id together with its subtree. It then drops the removed
        /// ids from inactiveNodes, storageErrors and dataErrors so that no entries remain for ids
        /// that are gone.
        /// </summary>
        public static OpenProjectModel removeNode(int id, OpenProjectModel projectModel)
        {
            var removedIds = new HashSet<int>();
            IOpenedDatasetNode[] newChildren;
            // The roots are checked first because a root can be removed by index and its ids
            // collected directly.
            var mbIndex = ArrayModule.TryFindIndex<IOpenedDatasetNode>(
                FuncConvert.FromFunc<IOpenedDatasetNode, bool>(node => node.Id == id), projectModel.rootNodes);
            if (mbIndex != null) {
                var index = mbIndex.Value;
                collectRemovedIds(removedIds, projectModel.rootNodes[index]);
                newChildren = removeAt<IOpenedDatasetNode>(index, projectModel.rootNodes);
            }
            else {
                // Otherwise RemoveNode searches below the roots. It is handed removedIds, which
                // the filters below read after this call returns.
                newChildren = choosev<IOpenedDatasetNode, IOpenedDatasetNode>(
                    new RemoveNode(id, removedIds),
                    projectModel.rootNodes);
            }
            // Each of the three filters keeps only ids that are not in removedIds. conversions
            // comes from storageErrors and loads comes from dataErrors.
            var inactiveIds = SetModule.Filter<int>(FuncConvert.FromFunc<int, bool>(nodeId => !(removedIds.Contains(nodeId))), projectModel.inactiveNodes);
            var conversions = MapModule.Filter<int, Tuple<string, string>>(FuncConvert.FromFunc<int, Tuple<string, string>, bool>((key, _) => {
                return !(removedIds.Contains(key));
            }), projectModel.storageErrors);
            var loads = MapModule.Filter<int, Tuple<string, string>>(FuncConvert.FromFunc<int, Tuple<string, string>, bool>((key, _) => {
                return !(removedIds.Contains(key));
            }), projectModel.dataErrors);
            // Stats are recomputed from the trimmed tree and maps. The suggested name replaces
            // analysisSetName only while hasNameBeenEdited is false.
            var newStats = getNodeStats(newChildren, inactiveIds, conversions, loads);
            return new OpenProjectModel(
            projectModel.database, newChildren, inactiveIds, projectModel.nextNodeId, projectModel.alignActivities, conversions, loads, projectModel.hasNameBeenEdited, !projectModel.hasNameBeenEdited ? newStats.nameSuggestion : projectModel.analysisSetName, projectModel.isBusy, projectModel.isQuickLoadRequested, projectModel.processingMessage, newStats, projectModel.storedDatasets, projectModel.selectedStoredDatasetIdx, projectModel.storedDatasetsListBoxController, projectModel.storedDatasetsSearchProvider, projectModel.loadedDataset, projectModel.unalignedActivityItems, projectModel.rdaConversionItems, projectModel.xerCatalogModel, projectModel.xerCatalogEncodingIdx, projectModel.scheduleMergeViewModel, projectModel.scheduleMergeEncodingIdx, projectModel.currentEncodingIdx, projectModel.defaultEncodingIdx);
        }

        /// <summary>
        /// Gathers snapshot ids only; folder and XER file ids are never added.
        /// </summary>
        internal static void collectSnapshotIds(List<int> snapshots, IOpenedDatasetNode node)
        {
            if (node is OpenedFolder) {
                var folder = (OpenedFolder)node;
                var arr = folder.children;
                for (var i = 0; i < arr.Length; i++) {
                    collectSnapshotIds(snapshots, arr[i]);
                }
            }
            else if (node is OpenedXerFile) {
                var xer = (OpenedXerFile)node;
                var arr = xer.snapshots;
                for (var i = 0; i < arr.Length; i++) {
                    snapshots.Add(arr[i].nodeId);
                }
            }
            else {
                throw new Exception("impossible");
            }
        }

        /// <summary>
        /// Acts on snapshots but replaces the whole inactive set. true empties it, which also
        /// reactivates any inactive folders or files. false makes it exactly the set of all
        /// snapshot ids, which also drops any folder and file entries. The error maps are kept,
        /// while stats and the suggested name are recomputed as in removeNode.
        /// </summary>
        public static OpenProjectModel setAllSnapshotsAreActive(
        bool areActive, OpenProjectModel projectModel)
        {
            var snapshotIds = new List<int>();
            var arr = projectModel.rootNodes;
            for (var i = 0; i < arr.Length; i++) {
                collectSnapshotIds(snapshotIds, arr[i]);
            }
            // For example, with snapshots 3 and 4 and folder 1 inactive, false yields {3, 4}, so
            // folder 1 becomes active.
            var inactiveIds = areActive ? SetModule.Empty<int>() : new FSharpSet<int>(snapshotIds);
            var newStats = getNodeStats(projectModel.rootNodes, inactiveIds, projectModel.storageErrors, projectModel.dataErrors);
            return new OpenProjectModel(
            projectModel.database, projectModel.rootNodes, inactiveIds, projectModel.nextNodeId, projectModel.alignActivities, projectModel.storageErrors, projectModel.dataErrors, projectModel.hasNameBeenEdited, !projectModel.hasNameBeenEdited ? newStats.nameSuggestion : projectModel.analysisSetName, projectModel.isBusy, projectModel.isQuickLoadRequested, projectModel.processingMessage, newStats, projectModel.storedDatasets, projectModel.selectedStoredDatasetIdx, projectModel.storedDatasetsListBoxController, projectModel.storedDatasetsSearchProvider, projectModel.loadedDataset, projectModel.unalignedActivityItems, projectModel.rdaConversionItems, projectModel.xerCatalogModel, projectModel.xerCatalogEncodingIdx, projectModel.scheduleMergeViewModel, projectModel.scheduleMergeEncodingIdx, projectModel.currentEncodingIdx, projectModel.defaultEncodingIdx);
        }

        /// <summary>
        /// Records a (nodeId, path) pair for every XER file in the subtree. inactiveNodes is not
        /// consulted, so inactive files are included.
        /// </summary>
        internal static void collectXersToRefresh(List<Tuple<int, string>> xersToRefresh, IOpenedDatasetNode node)
        {
            if (node is OpenedFolder) {
                var folder = (OpenedFolder)node;
                var arr = folder.children;
                for (var i = 0; i < arr.Length; i++) {
                    collectXersToRefresh(xersToRefresh, arr[i]);
                }
            }
            else if (node is OpenedXerFile) {
                var xer = (OpenedXerFile)node;
                xersToRefresh.Add(new Tuple<int, string>(xer.nodeId, xer.path));
            }
            else {
                throw new Exception("impossible");
            }
        }

        /// <summary>
        /// Runs RefreshAllXers over the given model as a task.
        /// </summary>
        public static Task<OpenProjectModel> refreshAllXers(OpenProjectModel projectModel)
        {
            return TaskBuilder.run<OpenProjectModel>(
                new RefreshAllXers(projectModel));
        }

        /// <summary>
        /// An inactive folder or XER file cuts off its whole subtree, so snapshots below it are
        /// skipped even when they are not listed as inactive themselves. Each remaining active
        /// snapshot is added in depth-first order, with a flag telling whether its
        /// rdaConversionTime is set.
        /// </summary>
        internal static void collectSnapshotsToLoad(OpenProjectModel projectModel, List<DelayCalculation.SnapshotToLoad> output, IOpenedDatasetNode node)
        {
            if (node is OpenedFolder) {
                var folder = (OpenedFolder)node;
                if (projectModel.inactiveNodes.Contains(folder.nodeId)) {
                    return;
                }
                else {
                    var arr = folder.children;
                    for (var i = 0; i < arr.Length; i++) {
                        collectSnapshotsToLoad(projectModel, output, arr[i]);
                    }
                }
            }
            else if (node is OpenedXerFile) {
                var xer = (OpenedXerFile)node;
                if (projectModel.inactiveNodes.Contains(xer.nodeId)) {
                    return;
                }
                else {
                    var arr = xer.snapshots;
                    for (var i = 0; i < arr.Length; i++) {
                        var snapshot = arr[i];
                        if (!projectModel.inactiveNodes.Contains(snapshot.nodeId)) {
                            output.Add(
                            new DelayCalculation.SnapshotToLoad(snapshot.nodeId, snapshot.projectInfo, snapshot.rdaConversionTime.IsSome));
                        }
                    }
                }
            }
            else {
                throw new Exception("impossible");
            }
        }

        /// <summary>
        /// The result follows the order of rootNodes, each visited depth first.
        /// </summary>
        public static DelayCalculation.SnapshotToLoad[] getSnapshotsToLoad(
        OpenProjectModel projectModel)
        {
            var output = new List<DelayCalculation.SnapshotToLoad>();
            var arr = projectModel.rootNodes;
            for (var i = 0; i < arr.Length; i++) {
                collectSnapshotsToLoad(projectModel, output, arr[i]);
            }
            return output.ToArray();
        }

        /// <summary>
        /// Prunes the tree the same way as collectSnapshotsToLoad but yields XER file paths. A file
        /// that is active is listed even when all its snapshots are inactive.
        /// </summary>
        internal static void collectActiveFilePaths(OpenProjectModel projectModel, List<string> output, IOpenedDatasetNode node)
        {
            if (node is OpenedFolder) {
                var folder = (OpenedFolder)node;
                if (projectModel.inactiveNodes.Contains(folder.nodeId)) {
                    return;
                }
                else {
                    var arr = folder.children;
                    for (var i = 0; i < arr.Length; i++) {
                        collectActiveFilePaths(projectModel, output, arr[i]);
                    }
                }
            }
            else if (node is OpenedXerFile) {
                var xer = (OpenedXerFile)node;
                if (projectModel.inactiveNodes.Contains(xer.nodeId)) {
                    return;
                }
                else {
                    output.Add(xer.path);
                }
            }
            else {
                throw new Exception("impossible");
            }
        }

        /// <summary>
        /// The paths are in root order, each root visited depth first.
        /// </summary>
        public static string[] getActiveFilePaths(OpenProjectModel projectModel)
        {
            var output = new List<string>();
            var arr = projectModel.rootNodes;
            for (var i = 0; i < arr.Length; i++) {
                collectActiveFilePaths(projectModel, output, arr[i]);
            }
            return output.ToArray();
        }

        /// <summary>
        /// Wraps HandleSnapshotErrors in a task; each entry pairs a snapshot that was to be loaded
        /// with its LoadFailure.
        /// </summary>
        public static Task<OpenProjectModel> mergeDataErrors(Tuple<DelayCalculation.SnapshotToLoad, DelayCalculation.LoadFailure>[] snapshotErrors, OpenProjectModel projectModel)
        {
            return TaskBuilder.run<OpenProjectModel>(
                new HandleSnapshotErrors(snapshotErrors, projectModel));
        }

        /// <summary>
        /// Returns node with rdaConversionTime set on each snapshot whose id is in snapshotNodeIds.
        /// Every folder is rebuilt with a new children array, but an XER file with no matching
        /// snapshot is returned as the same object. For a file with snapshots 5 and 6 and the set
        /// {6}, the scan stops at 6 and a new file is built in which only snapshot 6 is replaced.
        /// </summary>
        internal static IOpenedDatasetNode withRdaConversionTime(HashSet<int> snapshotNodeIds, FSharpValueOption<DateTime> rdaConversionTime, IOpenedDatasetNode node)
        {
            if (node is OpenedFolder) {
                var folder = (OpenedFolder)node;
                var array = folder.children;
                // Null children throw ArgumentNullException naming "array" rather than failing on
                // the length read.
                if (array == null) {
                    throw new ArgumentNullException("array");
                }
                else {
                    var destinationArray = new IOpenedDatasetNode[array.Length];
                    for (var i = 0; i < destinationArray.Length; i++) {
                        destinationArray[i] = withRdaConversionTime(snapshotNodeIds, rdaConversionTime, array[i]);
                    }
                    return new OpenedFolder(folder.nodeId, folder.normalizedPath, folder.displayPath, destinationArray);
                }
            }
            else if (node is OpenedXerFile) {
                var xer = (OpenedXerFile)node;
                var arr = xer.snapshots;
                if (arr == null) {
                    throw new ArgumentNullException("array");
                }
                else {
                    // This scan exits early: flag becomes true at the first snapshot found in the
                    // set, and j only bounds the loop.
                    var flag = false;
                    var j = 0;
                    while (!flag && j < arr.Length) {
                        var snap = arr[j];
                        flag = snapshotNodeIds.Contains(snap.nodeId);
                        j = j + 1;
                    }
                    if (flag) {
                        var arr_1 = xer.snapshots;
                        if (arr_1 == null) {
                            throw new ArgumentNullException("array");
                        }
                        else {
                            var destinationArray_1 = new OpenedSnapshot[arr_1.Length];
                            for (var i = 0; i < destinationArray_1.Length; i++) {
                                var value = arr_1[i];
                                // Snapshots not in the set are kept by reference; a matching one
                                // keeps its lastSuccessfulLoadTime and gets only the new
                                // conversion time.
                                destinationArray_1[i] = snapshotNodeIds.Contains(value.nodeId) ? new OpenedSnapshot(value.nodeId, value.projectInfo, value.lastSuccessfulLoadTime, rdaConversionTime) : value;
                            }
                            return new OpenedXerFile(xer.nodeId, xer.path, xer.displayPath, destinationArray_1);
                        }
                    }
                    else {
                        return xer;
                    }
                }
            }
            else {
                throw new Exception("impossible");
            }
        }

        /// <summary>
        /// Applies withRdaConversionTime to each root. The inactive set, error maps, nodeStats and
        /// analysisSetName are carried over as they are, without recomputation.
        /// </summary>
        public static OpenProjectModel setRdaConversionTimes(
        HashSet<int> snapshotNodeIds, FSharpValueOption<DateTime> rdaConversionTime, OpenProjectModel projectModel)
        {
            var arr = projectModel.rootNodes;
            if (arr == null) {
                throw new ArgumentNullException("array");
            }
            else {
                var destinationArray = new IOpenedDatasetNode[arr.Length];
                for (var i = 0; i < destinationArray.Length; i++) {
                    destinationArray[i] = withRdaConversionTime(snapshotNodeIds, rdaConversionTime, arr[i]);
                }
                return new OpenProjectModel(
                projectModel.database, destinationArray, projectModel.inactiveNodes, projectModel.nextNodeId, projectModel.alignActivities, projectModel.storageErrors, projectModel.dataErrors, projectModel.hasNameBeenEdited, projectModel.analysisSetName, projectModel.isBusy, projectModel.isQuickLoadRequested, projectModel.processingMessage, projectModel.nodeStats, projectModel.storedDatasets, projectModel.selectedStoredDatasetIdx, projectModel.storedDatasetsListBoxController, projectModel.storedDatasetsSearchProvider, projectModel.loadedDataset, projectModel.unalignedActivityItems, projectModel.rdaConversionItems, projectModel.xerCatalogModel, projectModel.xerCatalogEncodingIdx, projectModel.scheduleMergeViewModel, projectModel.scheduleMergeEncodingIdx, projectModel.currentEncodingIdx, projectModel.defaultEncodingIdx);
            }
        }

        /// <summary>
        /// Has the same shape as withRdaConversionTime, but it sets lastSuccessfulLoadTime and
        /// keeps each snapshot's rdaConversionTime.
        /// </summary>
        internal static IOpenedDatasetNode withLastSuccessfulLoadTime(HashSet<int> snapshotNodeIds, FSharpValueOption<DateTime> lastSuccessfulLoadTime, IOpenedDatasetNode node)
        {
            if (node is OpenedFolder) {
                var folder = (OpenedFolder)node;
                var array = folder.children;
                if (array == null) {
                    throw new ArgumentNullException("array");
                }
                else {
                    var destinationArray = new IOpenedDatasetNode[array.Length];
                    for (var i = 0; i < destinationArray.Length; i++) {
                        destinationArray[i] = withLastSuccessfulLoadTime(snapshotNodeIds, lastSuccessfulLoadTime, array[i]);
                    }
                    return new OpenedFolder(folder.nodeId, folder.normalizedPath, folder.displayPath, destinationArray);
                }
            }
            else if (node is OpenedXerFile) {
                var xer = (OpenedXerFile)node;
                var arr = xer.snapshots;
                if (arr == null) {
                    throw new ArgumentNullException("array");
                }
                else {
                    // As in withRdaConversionTime, the scan only decides whether this file needs
                    // rebuilding; a file with no match is returned as the same object.
                    var flag = false;
                    var j = 0;
                    while (!flag && j < arr.Length) {
                        var snap = arr[j];
                        flag = snapshotNodeIds.Contains(snap.nodeId);
                        j = j + 1;
                    }
                    if (flag) {
                        var arr_1 = xer.snapshots;
                        if (arr_1 == null) {
                            throw new ArgumentNullException("array");
                        }
                        else {
                            var destinationArray_1 = new OpenedSnapshot[arr_1.Length];
                            for (var i = 0; i < destinationArray_1.Length; i++) {
                                var value = arr_1[i];
                                // Only snapshots in the set are rebuilt; the rest keep their
                                // identity.
                                destinationArray_1[i] = snapshotNodeIds.Contains(value.nodeId) ? new OpenedSnapshot(value.nodeId, value.projectInfo, lastSuccessfulLoadTime, value.rdaConversionTime) : value;
                            }
                            return new OpenedXerFile(xer.nodeId, xer.path, xer.displayPath, destinationArray_1);
                        }
                    }
                    else {
                        return xer;
                    }
                }
            }
            else {
                throw new Exception("impossible");
            }
        }

        /// <summary>
        /// Works the same way as setRdaConversionTimes but for lastSuccessfulLoadTime. Passing
        /// ValueNone clears the time on the listed snapshots, and nodeStats is not recomputed.
        /// </summary>
        public static OpenProjectModel setLastSuccessfulLoadTimes(HashSet<int> snapshotNodeIds, FSharpValueOption<DateTime> lastSuccessfulLoadTime,
        OpenProjectModel projectModel)
        {
            var arr = projectModel.rootNodes;
            if (arr == null) {
                throw new ArgumentNullException("array");
            }
            else {
                var destinationArray = new IOpenedDatasetNode[arr.Length];
                for (var i = 0; i < destinationArray.Length; i++) {
                    destinationArray[i] = withLastSuccessfulLoadTime(snapshotNodeIds, lastSuccessfulLoadTime, arr[i]);
                }
                return new OpenProjectModel(
                projectModel.database, destinationArray, projectModel.inactiveNodes, projectModel.nextNodeId, projectModel.alignActivities, projectModel.storageErrors, projectModel.dataErrors, projectModel.hasNameBeenEdited, projectModel.analysisSetName, projectModel.isBusy, projectModel.isQuickLoadRequested, projectModel.processingMessage, projectModel.nodeStats, projectModel.storedDatasets, projectModel.selectedStoredDatasetIdx, projectModel.storedDatasetsListBoxController, projectModel.storedDatasetsSearchProvider, projectModel.loadedDataset, projectModel.unalignedActivityItems, projectModel.rdaConversionItems, projectModel.xerCatalogModel, projectModel.xerCatalogEncodingIdx, projectModel.scheduleMergeViewModel, projectModel.scheduleMergeEncodingIdx, projectModel.currentEncodingIdx, projectModel.defaultEncodingIdx);
            }
        }

        /// <summary>
        /// Adds every snapshot whose lastSuccessfulLoadTime is none. inactiveNodes is not
        /// consulted, so inactive snapshots are included.
        /// </summary>
        internal static void collectSnapshotsWithNoSuccessfulLoad(List<OpenedSnapshot> output, IOpenedDatasetNode node)
        {
            if (node is OpenedFolder) {
                var folder = (OpenedFolder)node;
                var arr = folder.children;
                for (var i = 0; i < arr.Length; i++) {
                    collectSnapshotsWithNoSuccessfulLoad(output, arr[i]);
                }
            }
            else if (node is OpenedXerFile) {
                var xer = (OpenedXerFile)node;
                var arr = xer.snapshots;
                for (var i = 0; i < arr.Length; i++) {
                    var snapshot = arr[i];
                    if (snapshot.lastSuccessfulLoadTime.IsNone) {
                        output.Add(snapshot);
                    }
                }
            }
            else {
                throw new Exception("impossible");
            }
        }

        /// <summary>
        /// Returns the List itself rather than an array; a new list is built on each call.
        /// </summary>
        public static List<OpenedSnapshot> getSnapshotsWithNoSuccessfulLoad(
        OpenProjectModel projectModel)
        {
            var output = new List<OpenedSnapshot>();
            var arr = projectModel.rootNodes;
            for (var i = 0; i < arr.Length; i++) {
                collectSnapshotsWithNoSuccessfulLoad(output, arr[i]);
            }
            return output;
        }
    }
}
