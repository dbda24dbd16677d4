/*
 * Bridges F# asynchronous dataset operations to UI messages: each operation is wrapped in an
 * FSharpAsync or Task, and its outcome is mapped to a Msg. Opening a stored dataset goes through
 * openStoredDatasetDebouncer into SaveThenOpenStoredDataset, which waits on the save debouncer
 * before loading. After a dataset load, MarkNewSnapshot is called per snapshot index to seed the
 * unaligned-activity dictionary, and CollectUnalignedActivities then fills it and packages it with
 * the model's analysis set name.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Control.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Da.Cs;

namespace Da
{
    public static partial class DatasetManagement
    {
        internal static Msg ErrorOccurred(Exception exn) =>
            Msg.NewExternal(ExternalMsg.NewErrorOccurred(exn));

        internal static FSharpAsync<OpenProjectModel> AddBrowsedPathsAsync(ValueTuple<string, PathType>[] paths, OpenProjectModel model) =>
            AwaitAddedPaths(addFilesAndFolders(paths, model));

        internal static FSharpAsync<OpenProjectModel> AddDroppedPathsAsync(ValueTuple<string, PathType>[] paths, OpenProjectModel model) =>
            AwaitDroppedPaths(addFilesAndFolders(paths, model));

        internal static Msg PathsAdded(OpenProjectModel m) =>
            Msg.NewOperationCompleted(m, true);

        internal static bool HasId(int id, StoredDataset dataset) =>
            dataset.listBoxId == id;

        internal static async Task<OpenProjectModel> SaveThenOpenStoredDataset(OpenProjectModel model, int idx, CancellationToken ct)
        {
            // Waits for whatever saveDatasetDebouncer is processing under this dataset's id, so
            // the load step starts only after that work for the same key has finished.
            await saveDatasetDebouncer.ProcessingForKey(model.storedDatasets[idx].id);
            // loadStoredDatasetStep is wrapped as a Unit-to-Step function because TaskBuilder.run
            // expects a delayed step, not a task.
            return await FSharp.Control.Tasks.TaskBuilder.run(FuncConvert.FromFunc<Unit, FSharp.Control.Tasks.TaskBuilder.Step<OpenProjectModel>>(_ => loadStoredDatasetStep(model, idx, ct, null)));
        }

        internal static async Task<FSharpOption<OpenProjectModel>> OpenStoredDataset(OpenProjectModel model, int idx)
        {
            var result = await openStoredDatasetDebouncer.TryExecute(ct => SaveThenOpenStoredDataset(model, idx, ct));
            // Only a fresh debouncer result becomes Some; any other result returns null, which F#
            // reads as None.
            return result.IsFresh ? FSharpOption<OpenProjectModel>.Some(result.Value) : null;
        }

        internal static FSharpAsync<FSharpOption<OpenProjectModel>> OpenStoredDatasetAsync(OpenProjectModel model, int idx) =>
            AwaitOpened(StartOpenStoredDataset(model, idx, null));

        internal static Msg OpenCompletedOrCanceled(FSharpOption<OpenProjectModel> item) =>
            Msg.NewOperationCompletedOrCanceled(item);

        internal static FSharpAsync<int> ArchiveStoredDatasetAsync(Types.ApplicationContext appCtx, OpenProjectModel model, int idx) =>
            AwaitArchived(Persistence.archiveStoredDataset(appCtx.dataDir, idx, model));

        internal static Msg RemoveCompleted(int item) =>
            Msg.NewRemoveStoredDatasetCompleted(item);

        /// <summary>
        /// The cancellation token is ignored, so a save cannot be cancelled once started.
        /// </summary>
        internal static Task<Unit> SaveStoredDataset(StoredDataset newStoredDataset, CancellationToken _) =>
            Persistence.saveStoredDataset(newStoredDataset);

        internal static FSharpAsync<OpenProjectModel> RefreshAllXersAsync(OpenProjectModel model) =>
            AwaitRefreshed(refreshAllXers(model));

        internal static Msg Refreshed(OpenProjectModel m) =>
            Msg.NewOperationCompleted(m, false);

        internal static Task<FSharpResult<DelayCalculation.LoadedDataset, DelayCalculation.LoadFailureInfo>> StartLoadDatasetAsync(Types.ApplicationContext appCtx, DelayCalculation.SnapshotToLoad[] snapshotsToLoad) =>
            Task.Run(() => DelayCalculation.loadDataset(appCtx, CancellationToken.None, snapshotsToLoad));

        internal static Msg LoadSucceeded(DelayCalculation.LoadedDataset item) =>
            Msg.NewLoadDatasetSucceeded(item);

        internal static Msg LoadFailed(DelayCalculation.LoadFailureInfo item) =>
            Msg.NewLoadDatasetFailed(item);

        internal static int GetSnapshotId(OpenedSnapshot snapshot) =>
            snapshot.nodeId;

        internal static void MarkNewSnapshot(DelayCalculation.LoadedDataset loadedDataset, HashSet<int> newSnapshots, Dictionary<int, int[]> newSchedulesWithUnalignedActivities, int i)
        {
            var snapshot = loadedDataset.snapshots[i];
            // The dictionary is keyed by snapshot index, not snapshot id. For example, index 2
            // holding snapshot id 7, with 7 in newSnapshots, adds {2: []}. Dictionary.Add throws
            // if index 2 is already present.
            if (newSnapshots.Contains(snapshot.SnapshotId))
                newSchedulesWithUnalignedActivities.Add(i, Array.Empty<int>());
        }

        internal static Tuple<StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>> CollectUnalignedActivities(
            OpenProjectModel model,
            DelayCalculation.LoadedDataset loadedDataset,
            StoredDataset storedDataset,
            Dictionary<int, int[]> newSchedulesWithUnalignedActivities)
        {
            // Gets the same dictionary seeded by MarkNewSnapshot, and that same instance is
            // returned in the tuple.
            getUnalignedActivities(loadedDataset, newSchedulesWithUnalignedActivities);
            return Tuple.Create(storedDataset, model.analysisSetName, loadedDataset, newSchedulesWithUnalignedActivities);
        }
    }
}
