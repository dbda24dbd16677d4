using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Da.Shared;
using Elmish;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Newtonsoft.Json.Linq;
using Step = FSharp.Control.Tasks.TaskBuilder;
using UpdateResult = System.Tuple<Da.DatasetManagement.OpenProjectModel, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>;

namespace Da
{
    // What `DatasetManagement.update` and its closures (Da.Cs/Dendrogram, DaCs.Shared, rust-bridge-dotnet) call: the
    // model's busy and tree updates, the stored sets' persistence, the load of a chosen set and the obfuscation.
    public static partial class DatasetManagement
    {
        /// <summary>
        /// An update result with an empty command list: the model changes and no effect runs.
        /// </summary>
        static UpdateResult noCmd(OpenProjectModel model) => new UpdateResult(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);

        /// <summary>
        /// OpenProjectModel is built positionally. A field added to it has to be passed through
        /// here and through every other full copy in this file, or it is silently lost.
        /// </summary>
        static OpenProjectModel withBusy(OpenProjectModel m, bool isBusy, FSharpOption<string> processingMessage) =>
            new OpenProjectModel(m.database, m.rootNodes, m.inactiveNodes, m.nextNodeId, m.alignActivities, m.storageErrors, m.dataErrors, m.hasNameBeenEdited, m.analysisSetName, isBusy, m.isQuickLoadRequested, processingMessage, m.nodeStats, m.storedDatasets, m.selectedStoredDatasetIdx, m.storedDatasetsListBoxController, m.storedDatasetsSearchProvider, m.loadedDataset, m.unalignedActivityItems, m.rdaConversionItems, m.xerCatalogModel, m.xerCatalogEncodingIdx, m.scheduleMergeViewModel, m.scheduleMergeEncodingIdx, m.currentEncodingIdx, m.defaultEncodingIdx);

        /// <summary>
        /// Every tree change goes through here, so the node statistics never lag behind rootNodes,
        /// inactiveNodes or the two error maps.
        /// </summary>
        static OpenProjectModel withTree(OpenProjectModel m, IOpenedDatasetNode[] rootNodes, FSharpSet<int> inactiveNodes, FSharpMap<int, Tuple<string, string>> storageErrors, FSharpMap<int, Tuple<string, string>> dataErrors)
        {
            // The suggested name replaces analysisSetName only while hasNameBeenEdited is false,
            // so a name the user typed survives any later tree change.
            var stats = getNodeStats(rootNodes, inactiveNodes, storageErrors, dataErrors);
            return new OpenProjectModel(m.database, rootNodes, inactiveNodes, m.nextNodeId, m.alignActivities, storageErrors, dataErrors, m.hasNameBeenEdited, !m.hasNameBeenEdited ? stats.nameSuggestion : m.analysisSetName, m.isBusy, m.isQuickLoadRequested, m.processingMessage, stats, m.storedDatasets, m.selectedStoredDatasetIdx, m.storedDatasetsListBoxController, m.storedDatasetsSearchProvider, m.loadedDataset, m.unalignedActivityItems, m.rdaConversionItems, m.xerCatalogModel, m.xerCatalogEncodingIdx, m.scheduleMergeViewModel, m.scheduleMergeEncodingIdx, m.currentEncodingIdx, m.defaultEncodingIdx);
        }

        /// The messages `update` takes while the dialog is busy: the ends of running operations, their errors and the close.
        internal static bool isBusyMsg(Msg msg) =>
            msg.IsLoadDialogCompletedOrCanceled || msg.IsCancelDialog || msg.IsBrowseForFilesCompleted || msg.IsBrowseForFolderCompleted
            || msg.IsRemoveStoredDatasetCompleted || msg.IsLoadDatasetSucceeded || msg.IsLoadDatasetFailed || msg.IsShowUnalignedActivitiesDialog
            || msg.IsShowRdaConversionDialog || msg.IsObfuscateDatasetCompleted || msg.IsOperationCompleted || msg.IsOperationCompletedOrCanceled
            || msg.IsExternal;

        /// The stored sets are read (LoadDialog): they fill the stored sets' list and its search; a superseded read changes nothing.
        internal static UpdateResult onLoadDialogCompletedOrCanceled(Msg msg, OpenProjectModel model, Unit unitVar)
        {
            // None means the read was superseded or canceled; the current model is then kept as it
            // is.
            var loaded = ((Msg.LoadDialogCompletedOrCanceled)msg).item;
            // None means the read was superseded or canceled; the current model is then kept as it
            // is.
            if (loaded == null) return noCmd(model);
            var m = loaded.Value;
            // The loaded model replaces the current one entirely. The search provider and the list
            // box controller are mutable objects that are updated in place, not copied.
            m.storedDatasetsSearchProvider.storedDatasets = m.storedDatasets;
            // Cleared before refilling, so the list never holds entries of an earlier read next to
            // the new ones.
            m.storedDatasetsListBoxController.Clear();
            m.storedDatasetsListBoxController.AddRange(m.storedDatasets.Select(ToSuperListBoxItem.Instance.Invoke));
            // The read was the busy operation, so its end clears the busy state and its message.
            return noCmd(withBusy(m, false, null));
        }

        /// Saves the tree of the open stored set (debounced per set), when a stored set is open.
        internal static void saveDatasetIfNeeded(OpenProjectModel newModel)
        {
            // With no stored set open there is nothing to save.
            if (newModel.selectedStoredDatasetIdx == null) return;
            var dataset = newModel.storedDatasets[newModel.selectedStoredDatasetIdx.Value];
            // Keyed by dataset.id, so saves of different stored sets do not hold each other back.
            // The closure takes the model as it is at this call.
            saveDatasetDebouncer.TryExecute(new SaveDatasetClosure(newModel, dataset).Invoke, dataset.id);
        }

        /// Includes or excludes one snapshot of the analysis set.
        public static OpenProjectModel setSnapshotIsActive(int snapshotId, bool isActive, OpenProjectModel model) =>
            withTree(model, model.rootNodes, isActive ? model.inactiveNodes.Remove(snapshotId) : model.inactiveNodes.Add(snapshotId), model.storageErrors, model.dataErrors);

        /// Includes or excludes a folder or XER file with every snapshot under it.
        public static OpenProjectModel setNodeIsActive(int nodeId, bool isActive, OpenProjectModel model)
        {
            // A HashSet, because a folder's descendants could otherwise be listed twice across
            // roots. An id that is in no tree gives an empty set, and then only the statistics are
            // recomputed.
            var ids = new HashSet<int>();
            foreach (var root in model.rootNodes) collectNodeAndDescendantIds(nodeId, false, root, ids);
            var inactive = model.inactiveNodes;
            // FSharpSet's Add of a present id and Remove of an absent one change nothing, so
            // repeating the same state is harmless.
            foreach (var id in ids) inactive = isActive ? inactive.Remove(id) : inactive.Add(id);
            return withTree(model, model.rootNodes, inactive, model.storageErrors, model.dataErrors);
        }

        /// <summary>
        /// under is true from the matching node downwards. A node's subtree therefore always
        /// includes all folders, files and snapshots below it, and never its siblings.
        /// </summary>
        static void collectNodeAndDescendantIds(int nodeId, bool under, IOpenedDatasetNode node, HashSet<int> ids)
        {
            // Snapshots are not compared with nodeId. A snapshot id matches nothing here, which
            // setSnapshotIsActive covers.
            under = under || node.Id == nodeId;
            if (under) ids.Add(node.Id);
            // Snapshots are not compared with nodeId. A snapshot id matches nothing here, which
            // setSnapshotIsActive covers.
            if (node is OpenedFolder folder)
                foreach (var child in folder.children) collectNodeAndDescendantIds(nodeId, under, child, ids);
            else if (node is OpenedXerFile file && under)
                foreach (var snapshot in file.snapshots) ids.Add(snapshot.nodeId);
        }

        /// A new analysis set: no tree, no stored set selected, the default encoding.
        internal static OpenProjectModel clearDataset(OpenProjectModel m)
        {
            // The controller can be null here. Clearing its selection keeps the list box in step
            // with the selected index, which is set to none below.
            m.storedDatasetsListBoxController?.Select(null, default);
            var empty = MapModule.Empty<int, Tuple<string, string>>();
            // The two error maps share one empty immutable map. nextNodeId is carried over, not
            // reset.
            return new OpenProjectModel(m.database, new IOpenedDatasetNode[0], SetModule.Empty<int>(), m.nextNodeId, m.alignActivities, empty, empty, m.hasNameBeenEdited, !m.hasNameBeenEdited ? newAnalysisSetStats.nameSuggestion : m.analysisSetName, m.isBusy, m.isQuickLoadRequested, m.processingMessage, newAnalysisSetStats, m.storedDatasets, null, m.storedDatasetsListBoxController, m.storedDatasetsSearchProvider, m.loadedDataset, m.unalignedActivityItems, m.rdaConversionItems, m.xerCatalogModel, m.xerCatalogEncodingIdx, m.scheduleMergeViewModel, m.scheduleMergeEncodingIdx, m.currentEncodingIdx, m.defaultEncodingIdx);
        }

        // The tasks of the update's closures and their F# async wrappers.
        internal static Task<FSharpOption<OpenProjectModel>> StartLoadDatasets(Types.ApplicationContext appCtx, OpenProjectModel model, Unit unitVar) =>
            Step.run(new LoadDatasetsDebouncedStep(appCtx, model));
        internal static FSharpAsync<FSharpOption<OpenProjectModel>> AwaitLoadedDatasets(Task<FSharpOption<OpenProjectModel>> task) => FSharpAsync.AwaitTask(task);
        internal static Step.Step<Unit> AwaitSaveDatasetStep(Task saveDatasetProcessing, Unit unitVar)
        {
            // A finished save is not suspended on. GetResult rethrows its exception right here, or
            // the step returns at once.
            var awt = saveDatasetProcessing.GetAwaiter();
            if (awt.IsCompleted) { awt.GetResult(); return Step.Step<Unit>.NewReturn(null); }
            // Otherwise the step suspends on the awaiter and resumes in AwaitContinuation.
            return Step.Step<Unit>.NewAwait(awt, new AwaitContinuation(awt));
        }
        internal static Task<Unit> StartSaveDatasets(Task saveStoredDatasetProcessing, Task saveDatasetProcessing, Unit unitVar) =>
            Step.run(new SaveDatasetsStep(saveStoredDatasetProcessing, saveDatasetProcessing));
        internal static FSharpAsync<Unit> AwaitSavedDatasets(Task<Unit> task) => FSharpAsync.AwaitTask(task);
        internal static FSharpAsync<FSharpOption<string[]>> AwaitBrowsedFiles(Task<FSharpOption<string[]>> task) => FSharpAsync.AwaitTask(task);
        internal static FSharpAsync<FSharpOption<string>> AwaitBrowsedFolder(Task<FSharpOption<string>> task) => FSharpAsync.AwaitTask(task);
        internal static FSharpAsync<OpenProjectModel> AwaitAddedFilesAndFolders(Task<OpenProjectModel> task) => FSharpAsync.AwaitTask(task);
        internal static FSharpAsync<OpenProjectModel> AwaitAddedPaths(Task<OpenProjectModel> task) => FSharpAsync.AwaitTask(task);
        internal static FSharpAsync<OpenProjectModel> AwaitDroppedPaths(Task<OpenProjectModel> task) => FSharpAsync.AwaitTask(task);
        internal static FSharpAsync<OpenProjectModel> AwaitRefreshed(Task<OpenProjectModel> task) => FSharpAsync.AwaitTask(task);
        internal static FSharpAsync<FSharpOption<OpenProjectModel>> AwaitOpened(Task<FSharpOption<OpenProjectModel>> task) => FSharpAsync.AwaitTask(task);
        internal static FSharpAsync<int> AwaitArchived(Task<int> task) => FSharpAsync.AwaitTask(task);
        internal static Task<FSharpOption<OpenProjectModel>> StartOpenStoredDataset(OpenProjectModel model, int idx, Unit unitVar) => OpenStoredDataset(model, idx);

        /// The file and folder pickers, on the WPF thread.
        internal static Task<FSharpOption<string[]>> browseForFiles() =>
            System.Windows.Application.Current.Dispatcher.InvokeAsync(() => pickXerFiles(null)).Task;
        /// <summary>
        /// A canceled picker gives null, which becomes None.
        /// </summary>
        internal static Task<FSharpOption<string>> browseForFolder() =>
            System.Windows.Application.Current.Dispatcher.InvokeAsync(() => { var folder = UtilFs.Util.pickFolder(null); return folder == null ? null : FSharpOption<string>.Some(folder); }).Task;

        // The load of a chosen set (LoadDatasetSucceeded): the set is saved as a stored set, then the new snapshots are
        // checked for activities not aligned on the hour.
        internal static Task<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>> RunDatasetLoad(Types.ApplicationContext appCtx, OpenProjectModel model, DelayCalculation.LoadedDataset loadedDataset, Unit unitVar) =>
            Step.run(new StartDatasetLoad(appCtx, model, loadedDataset));
        internal static FSharpAsync<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>> AwaitLoadedDataset(Task<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>> task) => FSharpAsync.AwaitTask(task);
        internal static Step.Step<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>> ResumeSaveDatasetThenProcessSnapshots(Types.ApplicationContext appCtx, OpenProjectModel model, DelayCalculation.LoadedDataset loadedDataset, HashSet<int> newSnapshots, Unit unitVar) =>
            SaveDatasetThenProcessSnapshots(appCtx, model, loadedDataset, newSnapshots, unitVar);
        /// <summary>
        /// The saving comes before the snapshot step. t.Result rethrows a failed save, so
        /// ProcessSnapshotsStep never runs after one. Unwrap flattens the nested task, so the
        /// returned task ends only when the snapshot step ends.
        /// </summary>
        internal static Step.Step<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>> SaveDatasetThenProcessSnapshots(Types.ApplicationContext appCtx, OpenProjectModel model, DelayCalculation.LoadedDataset loadedDataset, HashSet<int> newSnapshots, Unit unitVar) =>
            Step.Step<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>>.NewReturnFrom(
                Persistence.createOrPromoteCurrentDataset(appCtx.dataDir, model).ContinueWith(
                    t => Step.run(FuncConvert.FromFunc((Unit _) => new ProcessSnapshotsStep(model, loadedDataset, newSnapshots).Invoke(t.Result)))).Unwrap());
        internal static FSharpAsync<OpenProjectModel> AwaitMergedDataErrors(Task<OpenProjectModel> task) => FSharpAsync.AwaitTask(task);
        /// <summary>
        /// Task.Run keeps the file reading and writing off the WPF thread.
        /// </summary>
        internal static Task<Tuple<string, int>> StartObfuscateFiles(string[] files, string outputDir, Unit unitVar) => Task.Run(new ObfuscateFilesJob(files, outputDir).Invoke);
        internal static FSharpAsync<Tuple<string, int>> AwaitObfuscatedFiles(Task<Tuple<string, int>> task) => FSharpAsync.AwaitTask(task);

        internal sealed partial class ProcessSnapshotsStep
        {
            internal OpenProjectModel model;
            internal DelayCalculation.LoadedDataset loadedDataset;
            internal HashSet<int> newSnapshots;
            internal ProcessSnapshotsStep(OpenProjectModel model, DelayCalculation.LoadedDataset loadedDataset, HashSet<int> newSnapshots)
            {
                this.model = model; this.loadedDataset = loadedDataset; this.newSnapshots = newSnapshots;
            }
        }

        internal static class GetOpenedSnapshotId
        {
            internal static readonly FSharpFunc<OpenedSnapshot, int> Instance = FuncConvert.FromFunc<OpenedSnapshot, int>(GetSnapshotId);
        }

        /// <summary>
        /// Handles one snapshot index by calling MarkNewSnapshot, and returns an already completed
        /// step.
        /// </summary>
        internal sealed class amp : FSharpFunc<int, Step.Step<Unit>>
        {
            readonly DelayCalculation.LoadedDataset loadedDataset; readonly HashSet<int> newSnapshots; readonly Dictionary<int, int[]> unaligned;
            internal amp(DelayCalculation.LoadedDataset loadedDataset, HashSet<int> newSnapshots, Dictionary<int, int[]> unaligned)
            {
                this.loadedDataset = loadedDataset; this.newSnapshots = newSnapshots; this.unaligned = unaligned;
            }
            public override Step.Step<Unit> Invoke(int i) { MarkNewSnapshot(loadedDataset, newSnapshots, unaligned, i); return Step.Step<Unit>.NewReturn(null); }
        }

        /// <summary>
        /// The collection runs synchronously, and its result is returned as a completed step.
        /// </summary>
        internal sealed class CollectUnalignedActivitiesStep : FSharpFunc<Unit, Step.Step<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>>>
        {
            readonly OpenProjectModel model; readonly DelayCalculation.LoadedDataset loadedDataset; readonly StoredDataset dataset; readonly Dictionary<int, int[]> unaligned;
            internal CollectUnalignedActivitiesStep(OpenProjectModel model, DelayCalculation.LoadedDataset loadedDataset, StoredDataset dataset, Dictionary<int, int[]> unaligned)
            {
                this.model = model; this.loadedDataset = loadedDataset; this.dataset = dataset; this.unaligned = unaligned;
            }
            public override Step.Step<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>> Invoke(Unit _) =>
                Step.Step<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>>.NewReturn(CollectUnalignedActivities(model, loadedDataset, dataset, unaligned));
        }

        /// For each new snapshot after the first (the keys), the indices of its unaligned activities, which the dialog
        /// lists: those whose actual start, actual finish or remaining duration is not on a whole hour. The first
        /// snapshot, where the analysis starts, is not checked. Aligning (the unify stage, when the user chooses it)
        /// moves each such actual date to its nearest whole hour (halves up) and the remaining duration up to whole
        /// hours, and records the activity with the minutes each of the three had where it changed.
        internal static void getUnalignedActivities(DelayCalculation.LoadedDataset loadedDataset, Dictionary<int, int[]> newSchedulesWithUnalignedActivities)
        {
            // The loop iterates over a copy of the keys, so it can assign into the dictionary it
            // reads them from.
            foreach (var i in newSchedulesWithUnalignedActivities.Keys.ToArray())
            {
                // Keys are indices into loadedDataset.schedules. The stored values are positions
                // in this raw activity array.
                var activities = loadedDataset.schedules[i].Item2.Activities.rawArrayUnsafe;
                var unaligned = new List<int>();
                for (int a = 0; a < activities.Length; a++)
                {
                    if (DelayCalculation.isUnaligned(activities[a]))
                        unaligned.Add(a);
                }
                // A snapshot with no unaligned activities keeps its key, with an empty array.
                newSchedulesWithUnalignedActivities[i] = unaligned.ToArray();
            }
        }

        /// Writes an obfuscated copy of each XER file into the output folder, under the name of the file's folder (the
        /// sensitive names of all files are gathered first), and each file that failed with its error into
        /// obfuscation-log.txt there; gives the number of files that failed.
        internal static int obfuscateFiles(string outputDir, string[] files)
        {
            // One set for all files. Every file is gathered before any copy is written, so each
            // copy is written with the names found in all of them.
            var set = ObfuscationByteStringsSet.Create();
            var failed = new Dictionary<string, string>();
            // A file that fails here is left out of the write pass. Its gather error is the one
            // logged.
            foreach (var file in files)
                if (Drarotro.XerObfuscator.gatherSensitiveByteStrings(CancellationToken.None, set.calendarName, set.taskCode, set.taskName, set.wbsShortName, set.wbsName, file) is { IsError: true } gathered)
                    failed[file] = gathered.ErrorValue.ToString();
            // The copy goes into a folder named after its source's parent folder. For example,
            // …\Site A\x.xer is written to outputDir\Site A\x.xer. CreateDirectory does nothing
            // when that folder exists.
            foreach (var file in files)
                if (!failed.ContainsKey(file) && Drarotro.XerObfuscator.obfuscateSchedule(CancellationToken.None, set.calendarName, set.taskCode, set.taskName, set.wbsShortName, set.wbsName, file,
                        Path.Combine(Directory.CreateDirectory(Path.Combine(outputDir, Path.GetFileName(Path.GetDirectoryName(file)))).FullName, Path.GetFileName(file))) is { IsError: true } written)
                    failed[file] = written.ErrorValue.ToString();
            // The log is written only when something failed, and it replaces any log already
            // there.
            if (failed.Count > 0)
                File.WriteAllLines(Path.Combine(outputDir, "obfuscation-log.txt"), failed.Select(f => f.Key + ": " + f.Value));
            return failed.Count;
        }

        public static partial class Persistence
        {
            /// The stored analysis sets (the `dataset_<id>` folders under the data folder).
            public static Task<OpenProjectModel> loadOpenProjectModel(Types.ApplicationContext appCtx, OpenProjectModel m) => Task.Run(() =>
            {
                // Runs off the calling thread. Only storedDatasets changes; the tree and the
                // selection stay as they were.
                var stored = loadAllStoredDatasets(appCtx.dataDir);
                return new OpenProjectModel(m.database, m.rootNodes, m.inactiveNodes, m.nextNodeId, m.alignActivities, m.storageErrors, m.dataErrors, m.hasNameBeenEdited, m.analysisSetName, m.isBusy, m.isQuickLoadRequested, m.processingMessage, m.nodeStats, stored, m.selectedStoredDatasetIdx, m.storedDatasetsListBoxController, m.storedDatasetsSearchProvider, m.loadedDataset, m.unalignedActivityItems, m.rdaConversionItems, m.xerCatalogModel, m.xerCatalogEncodingIdx, m.scheduleMergeViewModel, m.scheduleMergeEncodingIdx, m.currentEncodingIdx, m.defaultEncodingIdx);
            });

            /// Opens a stored set: its root folders and XER files are imported again (as `saveDataset` wrote them), then
            /// the folders, files and snapshots it had excluded are excluded.
            public static async Task<OpenProjectModel> loadStoredDataset(int storedDatasetIdx, CancellationToken ct, OpenProjectModel model)
            {
                var dataset = model.storedDatasets[storedDatasetIdx];
                var file = Path.Combine(dataset.path, UiGlobals.savedDatasetFileName);
                // The stored set starts from an empty tree, so nodes of the previously open set
                // never mix in.
                var cleared = clearDataset(model);
                // hasNameBeenEdited is set to true so the stored name is not replaced by
                // withTree's suggestion as nodes are added. The stored set's own encoding becomes
                // current.
                var m = new OpenProjectModel(cleared.database, cleared.rootNodes, cleared.inactiveNodes, cleared.nextNodeId, cleared.alignActivities, cleared.storageErrors, cleared.dataErrors, true, dataset.name, cleared.isBusy, cleared.isQuickLoadRequested, cleared.processingMessage, cleared.nodeStats, cleared.storedDatasets, FSharpOption<int>.Some(storedDatasetIdx), cleared.storedDatasetsListBoxController, cleared.storedDatasetsSearchProvider, cleared.loadedDataset, cleared.unalignedActivityItems, cleared.rdaConversionItems, cleared.xerCatalogModel, cleared.xerCatalogEncodingIdx, cleared.scheduleMergeViewModel, cleared.scheduleMergeEncodingIdx, dataset.encodingIdx, cleared.defaultEncodingIdx);
                // A stored set with no saved tree opens empty, but it is still named and selected.
                if (!File.Exists(file)) return m;
                // RootFolders holds paths. RootXerFiles holds (path, snapshots) in Item1/Item2.
                // NestedXerFiles holds (path, active, snapshots) in Item1/Item2/Item3. Each
                // snapshot has isActive and projectId.
                var json = JObject.Parse(await File.ReadAllTextAsync(file, ct));
                var paths = json["RootFolders"].Select(p => ((string)p, PathType.Unknown))
                    .Concat(json["RootXerFiles"].Select(x => ((string)x["Item1"], PathType.Unknown))).ToArray();
                m = await addFilesAndFolders(paths, m);
                var inactivePaths = new HashSet<string>(json["InactiveFolders"].Select(p => (string)p));
                // Only an explicit false excludes a file; a missing or null flag leaves it active.
                foreach (var x in json["NestedXerFiles"]) if ((bool?)x["Item2"] == false) inactivePaths.Add((string)x["Item1"]);
                var inactiveSnapshots = new HashSet<(string, string)>();
                // Snapshots are matched by (file path, project id), since snapshot node ids are
                // assigned afresh by the import.
                foreach (var x in json["RootXerFiles"].Select(x => (x["Item1"], x["Item2"])).Concat(json["NestedXerFiles"].Select(x => (x["Item1"], x["Item3"]))))
                    foreach (var s in x.Item2) if ((bool?)s["isActive"] == false) inactiveSnapshots.Add(((string)x.Item1, (string)s["projectId"]));
                var inactive = new List<int>();
                void collect(IOpenedDatasetNode node)
                {
                    // Folders match by normalizedPath and files by path, with ordinal,
                    // case-sensitive string comparison.
                    if (node is OpenedFolder f) { if (inactivePaths.Contains(f.normalizedPath)) inactive.Add(f.nodeId); foreach (var c in f.children) collect(c); }
                    else if (node is OpenedXerFile x)
                    {
                        if (inactivePaths.Contains(x.path)) inactive.Add(x.nodeId);
                        foreach (var s in x.snapshots) if (inactiveSnapshots.Contains((x.path, s.projectInfo.ProjectId))) inactive.Add(s.nodeId);
                    }
                }
                foreach (var root in m.rootNodes) collect(root);
                // An id can be a folder, a file or a snapshot. setNodeIsActive covers the first
                // two with their subtrees, and setSnapshotIsActive covers the third. Each call
                // recomputes the statistics.
                foreach (var id in inactive) m = setSnapshotIsActive(id, false, setNodeIsActive(id, false, m));
                return m;
            }

            /// Saves the analysis set about to be loaded: the open stored set, renamed and re-dated, or a new stored
            /// set in a new `dataset_<id>` folder under the data folder; gives it and the model that lists it.
            public static async Task<ValueTuple<StoredDataset, OpenProjectModel>> createOrPromoteCurrentDataset(string persistenceRoot, OpenProjectModel m)
            {
                // Local time. A new set gets this same value as both its first and its latest
                // load.
                var now = DateTime.Now;
                StoredDataset dataset;
                // The clone keeps the array of the model passed in unchanged.
                var datasets = (StoredDataset[])m.storedDatasets.Clone();
                int idx;
                if (m.selectedStoredDatasetIdx != null)
                {
                    idx = m.selectedStoredDatasetIdx.Value;
                    var d = datasets[idx];
                    // A promoted set keeps its id, folder, first load and versions. Its encoding,
                    // name and last load are taken from now.
                    dataset = new StoredDataset(d.id, d.listBoxId, d.path, m.currentEncodingIdx, m.analysisSetName, d.firstLoad, now, d.createdVersion, d.migratedVersion);
                    datasets[idx] = dataset;
                }
                else
                {
                    // A new Guid gives each new set a folder name that no other set uses.
                    var id = Guid.NewGuid();
                    var path = Directory.CreateDirectory(Path.Combine(persistenceRoot, $"dataset_{id}")).FullName;
                    // One past the highest listBoxId, so that ids 0 and 3 give 4; the first set
                    // gets 0.
                    var listBoxId = datasets.Length == 0 ? 0 : datasets.Max(d => d.listBoxId) + 1;
                    dataset = new StoredDataset(id, listBoxId, path, m.currentEncodingIdx, m.analysisSetName, now, now, new Tuple<int, int, int>(0, 0, 0), new Tuple<int, int, int>(0, 0, 0));
                    idx = datasets.Length;
                    datasets = datasets.Append(dataset).ToArray();
                }
                var newModel = new OpenProjectModel(m.database, m.rootNodes, m.inactiveNodes, m.nextNodeId, m.alignActivities, m.storageErrors, m.dataErrors, m.hasNameBeenEdited, m.analysisSetName, m.isBusy, m.isQuickLoadRequested, m.processingMessage, m.nodeStats, datasets, FSharpOption<int>.Some(idx), m.storedDatasetsListBoxController, m.storedDatasetsSearchProvider, m.loadedDataset, m.unalignedActivityItems, m.rdaConversionItems, m.xerCatalogModel, m.xerCatalogEncodingIdx, m.scheduleMergeViewModel, m.scheduleMergeEncodingIdx, m.currentEncodingIdx, m.defaultEncodingIdx);
                // The set's entry is written before its tree. If either write throws, nothing is
                // returned, but a folder made above stays on disk.
                await saveStoredDataset(dataset);
                await saveDataset(dataset, newModel);
                return (dataset, newModel);
            }

            /// Removes a stored set from the list: its folder moves into `__archive__` under the data folder; gives its index.
            public static Task<int> archiveStoredDataset(string persistenceRoot, int idx, OpenProjectModel model) => Task.Run(() =>
            {
                // A folder already gone is not an error: idx is still returned, so the caller
                // drops the entry from the list. MoveTo throws if the archive already holds a
                // folder of that name.
                var dir = new DirectoryInfo(model.storedDatasets[idx].path);
                if (dir.Exists)
                {
                    var archive = Directory.CreateDirectory(Path.Combine(persistenceRoot, "__archive__"));
                    dir.MoveTo(Path.Combine(archive.FullName, dir.Name));
                }
                return idx;
            });
        }

        public partial class Msg
        {
            internal partial class SetShouldAlignActivitiesProxy
            {
                internal SetShouldAlignActivities _obj;
            }
        }
    }
}
