/*
 * Drives the load of a stored dataset as a chain of task-builder steps, and turns the results of
 * background work into Msg values. StartDatasetLoad gathers the ids of snapshots that never loaded
 * successfully and waits on the shared save debouncer's Processing task. It then calls
 * SaveDatasetThenProcessSnapshots, either at once or later through a resume closure.
 * ProcessSnapshotsStep walks the snapshot indices from 1 and then collects unaligned activities
 * into an int-keyed dictionary, and DatasetLoadResultToMsg decides which message follows a
 * finished load. The generic closures each read one field or flag from a tuple whose first item
 * holds the model and whose second item is a snapshot or node.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Da.Shared;
using FSharp.Control.Tasks;
using TaskBuilder = FSharp.Control.Tasks.TaskBuilder;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;


namespace Da;

/// <summary>
/// Contains all functionality related to loading datasets and different forms of disk management.
/// </summary>
public static partial class DatasetManagement
{
    internal sealed partial class ProcessSnapshotsStep : FSharpFunc<ValueTuple<DatasetManagement.StoredDataset, DatasetManagement.OpenProjectModel>, TaskBuilder.Step<Tuple<DatasetManagement.StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>>>
    {
        /// <summary>
        /// Takes only the stored dataset from the argument tuple; the model, loaded dataset and
        /// new-snapshot set come from the surrounding class state. TaskBuilder.combine runs the
        /// whole loop first and only then the collecting step, so that step sees every entry the
        /// loop body left in the dictionary.
        /// </summary>
        public override TaskBuilder.Step<Tuple<DatasetManagement.StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>> Invoke(ValueTuple<DatasetManagement.StoredDataset, DatasetManagement.OpenProjectModel> _arg8)
        {
            var dataset = _arg8.Item1;
            // This is a fresh dictionary for each invocation. The same instance goes to both the
            // loop body and CollectUnalignedActivitiesStep, so the two share state rather than
            // passing results back.
            var unalignedActivities = new Dictionary<int, int[]>();
            var snapshots = loadedDataset.snapshots;
            // The range starts at 1, so index 0 is never visited. With 4 snapshots the body runs
            // for indices 1, 2 and 3. With 1 or 0 snapshots the range (1..0 or 1..-1) is empty,
            // the body never runs, and control goes straight to the collecting step.
            return TaskBuilder.combine(
                TaskBuilder.forLoop(
                    Operators.OperatorIntrinsics.RangeInt32(1, 1, snapshots.Length - 1),
                    new DatasetManagement.amp(loadedDataset, newSnapshots, unalignedActivities)),
                new DatasetManagement.CollectUnalignedActivitiesStep(model, loadedDataset, dataset, unalignedActivities));
        }
    }

    /// <summary>
    /// Continuation for a step that suspended on an awaiter. Once the awaited task finishes, it
    /// resumes through ResumeSaveDatasetThenProcessSnapshots and carries everything that call needs
    /// in its fields.
    /// </summary>
    [Serializable]
    internal sealed class ResumeLoadAfterSave : FSharpFunc<Unit, TaskBuilder.Step<Tuple<DatasetManagement.StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>>>
    {
        public Types.ApplicationContext appCtx;

        public DatasetManagement.OpenProjectModel model;

        public DelayCalculation.LoadedDataset loadedDataset;

        public HashSet<int> newSnapshots;

        /// <summary>
        /// The awaiter the builder suspended on; it is kept so its outcome can be read when the
        /// continuation runs.
        /// </summary>
        public TaskAwaiter awt;

        internal ResumeLoadAfterSave(Types.ApplicationContext appCtx, DatasetManagement.OpenProjectModel model, DelayCalculation.LoadedDataset loadedDataset, HashSet<int> newSnapshots, TaskAwaiter awt)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.loadedDataset = loadedDataset;
            this.newSnapshots = newSnapshots;
            this.awt = awt;
        }

        public override TaskBuilder.Step<Tuple<DatasetManagement.StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>> Invoke(Unit unitVar0)
        {
            // GetResult must run first, because it rethrows any exception or cancellation of the
            // awaited task. Without it a failed wait would be ignored and processing would
            // continue.
            awt.GetResult();
            return DatasetManagement.ResumeSaveDatasetThenProcessSnapshots(appCtx, model, loadedDataset, newSnapshots, null);
        }
    }

    /// <summary>
    /// Continuation built by StartDatasetLoad when the debouncer's task is still running. On resume
    /// it makes the same SaveDatasetThenProcessSnapshots call as StartDatasetLoad's synchronous
    /// path, so both paths reach the same point with the same arguments.
    /// </summary>
    [Serializable]
    internal sealed class ResumeReloadAfterSave : FSharpFunc<Unit, TaskBuilder.Step<Tuple<DatasetManagement.StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>>>
    {
        public Types.ApplicationContext appCtx;

        public DatasetManagement.OpenProjectModel model;

        public DelayCalculation.LoadedDataset loadedDataset;

        public HashSet<int> newSnapshots;

        public TaskAwaiter awt;

        internal ResumeReloadAfterSave(Types.ApplicationContext appCtx, DatasetManagement.OpenProjectModel model, DelayCalculation.LoadedDataset loadedDataset, HashSet<int> newSnapshots, TaskAwaiter awt)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.loadedDataset = loadedDataset;
            this.newSnapshots = newSnapshots;
            this.awt = awt;
        }

        public override TaskBuilder.Step<Tuple<DatasetManagement.StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>> Invoke(Unit unitVar0)
        {
            // Rethrows a failure of the debouncer's Processing task before any saving or snapshot
            // processing starts.
            awt.GetResult();
            return DatasetManagement.SaveDatasetThenProcessSnapshots(appCtx, model, loadedDataset, newSnapshots, null);
        }
    }

    /// <summary>
    /// First step of a dataset load. It computes which snapshots to treat as new and makes sure any
    /// pending debounced save has finished before the dataset is saved and processed.
    /// </summary>
    [Serializable]
    internal sealed class StartDatasetLoad : FSharpFunc<Unit, TaskBuilder.Step<Tuple<DatasetManagement.StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>>>
    {
        public Types.ApplicationContext appCtx;

        public DatasetManagement.OpenProjectModel model;

        public DelayCalculation.LoadedDataset loadedDataset;

        internal StartDatasetLoad(Types.ApplicationContext appCtx, DatasetManagement.OpenProjectModel model, DelayCalculation.LoadedDataset loadedDataset)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.loadedDataset = loadedDataset;
        }

        public override TaskBuilder.Step<Tuple<DatasetManagement.StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>> Invoke(Unit unitVar)
        {
            // Snapshots without a successful load are mapped to their ids. Putting them in a
            // HashSet collapses duplicate ids, and an empty result simply gives an empty set.
            var failedSnapshots = DatasetManagement.getSnapshotsWithNoSuccessfulLoad(model);
            var newSnapshots = new HashSet<int>(SeqModule.Map(DatasetManagement.GetOpenedSnapshotId.Instance, failedSnapshots));
            // saveStoredDatasetDebouncer is static and shared by every caller. Waiting on its
            // Processing task orders this load after any save already under way.
            var awaiter = DatasetManagement.saveStoredDatasetDebouncer.Processing.GetAwaiter();
            // Fast path: when the save has already finished, GetResult surfaces a failure and the
            // load continues synchronously without allocating a continuation.
            if (awaiter.IsCompleted)
            {
                awaiter.GetResult();
                return DatasetManagement.SaveDatasetThenProcessSnapshots(appCtx, model, loadedDataset, newSnapshots, null);
            }

            // Otherwise an Await step is returned. The builder resumes ResumeReloadAfterSave when
            // the awaiter completes, passing it the same arguments the fast path would have used.
            return TaskBuilder.Step<Tuple<DatasetManagement.StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>>.NewAwait(
                awaiter,
                new ResumeReloadAfterSave(appCtx, model, loadedDataset, newSnapshots, awaiter));
        }
    }

    /// <summary>
    /// Predicate over the unaligned-activities dictionary. An entry counts only when its array has
    /// at least one element, so keys mapped to empty arrays are ignored. A null array would throw.
    /// </summary>
    [Serializable]
    internal sealed class HasUnalignedActivities : FSharpFunc<KeyValuePair<int, int[]>, bool>
    {
        internal HasUnalignedActivities()
        {
        }

        public override bool Invoke(KeyValuePair<int, int[]> kvp)
        {
            return kvp.Value.Length > 0;
        }

        internal static readonly HasUnalignedActivities Instance = new HasUnalignedActivities();
    }

    /// <summary>
    /// Chooses the message that follows a finished load, in a fixed priority order: first the
    /// unaligned-activities dialog, then the RDA conversion dialog, and otherwise the external
    /// DatasetLoaded message.
    /// </summary>
    [Serializable]
    internal sealed class DatasetLoadResultToMsg : FSharpFunc<Tuple<DatasetManagement.StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>, DatasetManagement.Msg>
    {
        internal DatasetLoadResultToMsg()
        {
        }

        public override DatasetManagement.Msg Invoke(Tuple<DatasetManagement.StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>> tupledArg)
        {
            var dataset = tupledArg.Item1;
            var toast = tupledArg.Item2;
            var loaded = tupledArg.Item3;
            var unalignedActivities = tupledArg.Item4;
            // Any single non-empty entry is enough. For example, {3: [], 5: [12]} shows the
            // dialog, while {3: []} or an empty dictionary falls through to the next check.
            if (SeqModule.Exists(HasUnalignedActivities.Instance, unalignedActivities))
            {
                return DatasetManagement.Msg.NewShowUnalignedActivitiesDialog(dataset, toast, loaded, unalignedActivities);
            }

            // This is reached only when there are no unaligned activities. A non-empty
            // rdaActivityCounts array opens the conversion dialog, whose message does not carry
            // the dictionary.
            if (loaded.rdaActivityCounts.Length > 0)
            {
                return DatasetManagement.Msg.NewShowRdaConversionDialog(dataset, toast, loaded);
            }

            // With neither condition met, the dataset, the toast text and the loaded data are
            // reported outward as loaded.
            return DatasetManagement.Msg.NewExternal(DatasetManagement.ExternalMsg.NewDatasetLoaded(dataset, toast, loaded));
        }

        internal static readonly DatasetLoadResultToMsg Instance = new DatasetLoadResultToMsg();
    }

    /// <summary>
    /// Wraps RunDatasetLoad in an async computation through AwaitLoadedDataset, passing the unit
    /// argument straight through. The work starts only when the returned async is run.
    /// </summary>
    [Serializable]
    internal sealed class LoadDatasetAsync : FSharpFunc<Unit, FSharpAsync<Tuple<DatasetManagement.StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>>>
    {
        public Types.ApplicationContext appCtx;

        public DatasetManagement.OpenProjectModel model;

        public DelayCalculation.LoadedDataset loadedDataset;

        internal LoadDatasetAsync(Types.ApplicationContext appCtx, DatasetManagement.OpenProjectModel model, DelayCalculation.LoadedDataset loadedDataset)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.loadedDataset = loadedDataset;
        }

        public override FSharpAsync<Tuple<DatasetManagement.StoredDataset, string, DelayCalculation.LoadedDataset, Dictionary<int, int[]>>> Invoke(Unit x)
        {
            return DatasetManagement.AwaitLoadedDataset(DatasetManagement.RunDatasetLoad(appCtx, model, loadedDataset, x));
        }
    }

    /// <summary>
    /// Reports a failed load as the external ErrorOccurred message; the merge and file jobs below
    /// map exceptions the same way.
    /// </summary>
    [Serializable]
    internal sealed class DatasetLoadErrorToMsg : FSharpFunc<Exception, DatasetManagement.Msg>
    {
        internal DatasetLoadErrorToMsg()
        {
        }

        public override DatasetManagement.Msg Invoke(Exception exn)
        {
            return DatasetManagement.Msg.NewExternal(DatasetManagement.ExternalMsg.NewErrorOccurred(exn));
        }

        internal static readonly DatasetLoadErrorToMsg Instance = new DatasetLoadErrorToMsg();
    }

    /// <summary>
    /// Deferred job that merges the failures from loadFailureInfo into the captured model. The
    /// merged model is produced through AwaitMergedDataErrors.
    /// </summary>
    [Serializable]
    internal sealed class MergeDataErrorsAsync : FSharpFunc<Unit, FSharpAsync<DatasetManagement.OpenProjectModel>>
    {
        public DatasetManagement.OpenProjectModel model;

        public DelayCalculation.LoadFailureInfo loadFailureInfo;

        internal MergeDataErrorsAsync(DatasetManagement.OpenProjectModel model, DelayCalculation.LoadFailureInfo loadFailureInfo)
        {
            this.model = model;
            this.loadFailureInfo = loadFailureInfo;
        }

        public override FSharpAsync<DatasetManagement.OpenProjectModel> Invoke(Unit x)
        {
            // Only the failures list of loadFailureInfo is used; the rest of that value is ignored
            // here.
            return DatasetManagement.AwaitMergedDataErrors(DatasetManagement.mergeDataErrors(loadFailureInfo.failures, model));
        }
    }

    /// <summary>
    /// Wraps the merged model in OperationCompleted with the flag set to true.
    /// </summary>
    [Serializable]
    internal sealed class MergeCompletedToMsg : FSharpFunc<DatasetManagement.OpenProjectModel, DatasetManagement.Msg>
    {
        internal MergeCompletedToMsg()
        {
        }

        public override DatasetManagement.Msg Invoke(DatasetManagement.OpenProjectModel m)
        {
            return DatasetManagement.Msg.NewOperationCompleted(m, true);
        }

        internal static readonly MergeCompletedToMsg Instance = new MergeCompletedToMsg();
    }

    [Serializable]
    internal sealed class MergeErrorToMsg : FSharpFunc<Exception, DatasetManagement.Msg>
    {
        internal MergeErrorToMsg()
        {
        }

        public override DatasetManagement.Msg Invoke(Exception exn)
        {
            return DatasetManagement.Msg.NewExternal(DatasetManagement.ExternalMsg.NewErrorOccurred(exn));
        }

        internal static readonly MergeErrorToMsg Instance = new MergeErrorToMsg();
    }

    /// <summary>
    /// Maps an (index, other) pair to the SnapshotId of the snapshot at that index in
    /// loadedDataset.snapshots. The second item is ignored, and the index must lie inside the
    /// snapshots collection.
    /// </summary>
    [Serializable]
    internal sealed class SnapshotIdAtIndex : FSharpFunc<ValueTuple<int, int>, int>
    {
        public DelayCalculation.LoadedDataset loadedDataset;

        internal SnapshotIdAtIndex(DelayCalculation.LoadedDataset loadedDataset)
        {
            this.loadedDataset = loadedDataset;
        }

        public override int Invoke(ValueTuple<int, int> _arg4)
        {
            var index = _arg4.Item1;
            var snapshots = loadedDataset.snapshots;
            return snapshots[index].SnapshotId;
        }
    }

    /// <summary>
    /// Click handler closure for the export XER catalog dialog. True dispatches CancelDialog; false
    /// dispatches CloseExportXerCatalogDialog.
    /// </summary>
    [Serializable]
    internal sealed class CloseExportXerCatalogHandler
    {
        public FSharpFunc<DatasetManagement.Msg, Unit> dispatch;

        public CloseExportXerCatalogHandler(FSharpFunc<DatasetManagement.Msg, Unit> dispatch)
        {
            this.dispatch = dispatch;
        }

        /// <summary>
        /// Exactly one message is dispatched for each call, chosen only by the flag.
        /// </summary>
        internal void Invoke(bool closeEntireDialog)
        {
            var msg = closeEntireDialog
                ? DatasetManagement.Msg.CancelDialog
                : DatasetManagement.Msg.CloseExportXerCatalogDialog;
            dispatch.Invoke(msg);
        }
    }

    /// <summary>
    /// Same pattern as the export handler, but for the schedule merge dialog. True cancels the
    /// whole dialog; false sends CloseScheduleMergeDialog.
    /// </summary>
    [Serializable]
    internal sealed class CloseScheduleMergeHandler
    {
        public FSharpFunc<DatasetManagement.Msg, Unit> dispatch;

        public CloseScheduleMergeHandler(FSharpFunc<DatasetManagement.Msg, Unit> dispatch)
        {
            this.dispatch = dispatch;
        }

        internal void Invoke(bool closeEntireDialog)
        {
            var msg = closeEntireDialog
                ? DatasetManagement.Msg.CancelDialog
                : DatasetManagement.Msg.CloseScheduleMergeDialog;
            dispatch.Invoke(msg);
        }
    }

    [Serializable]
    internal sealed class ObfuscateFilesJob
    {
        public string[] files;

        public string outputDir;

        public ObfuscateFilesJob(string[] files, string outputDir)
        {
            this.files = files;
            this.outputDir = outputDir;
        }

        internal Tuple<string, int> Invoke()
        {
            return new Tuple<string, int>(outputDir, DatasetManagement.obfuscateFiles(outputDir, files));
        }
    }

    [Serializable]
    internal sealed class ObfuscateFilesAsync : FSharpFunc<Unit, FSharpAsync<Tuple<string, int>>>
    {
        public string[] files;

        public string outputDir;

        internal ObfuscateFilesAsync(string[] files, string outputDir)
        {
            this.files = files;
            this.outputDir = outputDir;
        }

        public override FSharpAsync<Tuple<string, int>> Invoke(Unit x)
        {
            return DatasetManagement.AwaitObfuscatedFiles(DatasetManagement.StartObfuscateFiles(files, outputDir, x));
        }
    }

    /// <summary>
    /// Unpacks the (outputDir, int) tuple from the job into the two arguments of the completion
    /// message.
    /// </summary>
    [Serializable]
    internal sealed class ObfuscateCompletedToMsg : FSharpFunc<Tuple<string, int>, DatasetManagement.Msg>
    {
        internal ObfuscateCompletedToMsg()
        {
        }

        public override DatasetManagement.Msg Invoke(Tuple<string, int> tupledArg)
        {
            return DatasetManagement.Msg.NewObfuscateDatasetCompleted(tupledArg.Item1, tupledArg.Item2);
        }

        internal static readonly ObfuscateCompletedToMsg Instance = new ObfuscateCompletedToMsg();
    }

    [Serializable]
    internal sealed class ObfuscateErrorToMsg : FSharpFunc<Exception, DatasetManagement.Msg>
    {
        internal ObfuscateErrorToMsg()
        {
        }

        public override DatasetManagement.Msg Invoke(Exception exn)
        {
            return DatasetManagement.Msg.NewExternal(DatasetManagement.ExternalMsg.NewErrorOccurred(exn));
        }

        internal static readonly ObfuscateErrorToMsg Instance = new ObfuscateErrorToMsg();
    }

    /// <summary>
    /// Returns the snapshot's nodeId. The T item of the nested tuple and the model are not read.
    /// </summary>
    [Serializable]
    internal sealed class SnapshotId<T> : FSharpFunc<Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot>, int>
    {
        internal SnapshotId()
        {
        }

        public override int Invoke(Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot> tupledArg)
        {
            var snapshot = tupledArg.Item2;
            return snapshot.nodeId;
        }

        internal static readonly SnapshotId<T> Instance = new SnapshotId<T>();
    }

    /// <summary>
    /// True when the snapshot's nodeId is in the model's nodeStats.removableNodes set.
    /// </summary>
    [Serializable]
    internal sealed class SnapshotIsSelected<T> : FSharpFunc<Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot>, bool>
    {
        internal SnapshotIsSelected()
        {
        }

        public override bool Invoke(Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot> tupledArg)
        {
            var snapshot = tupledArg.Item2;
            var model = tupledArg.Item1.Item2;
            return model.nodeStats.removableNodes.Contains(snapshot.nodeId);
        }

        internal static readonly SnapshotIsSelected<T> Instance = new SnapshotIsSelected<T>();
    }

    /// <summary>
    /// True unless the snapshot's nodeId is in the model's inactiveNodes, so a node missing from
    /// that set counts as included.
    /// </summary>
    [Serializable]
    internal sealed class SnapshotIsNotExcluded<T> : FSharpFunc<Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot>, bool>
    {
        internal SnapshotIsNotExcluded()
        {
        }

        public override bool Invoke(Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot> tupledArg)
        {
            var snapshot = tupledArg.Item2;
            var model = tupledArg.Item1.Item2;
            return !model.inactiveNodes.Contains(snapshot.nodeId);
        }

        internal static readonly SnapshotIsNotExcluded<T> Instance = new SnapshotIsNotExcluded<T>();
    }

    /// <summary>
    /// Two-argument closure. The bool comes first, so it can be supplied separately from the tuple,
    /// and only the snapshot's nodeId from the tuple goes into the message.
    /// </summary>
    [Serializable]
    internal sealed class SetSnapshotIsActive<T> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot>, DatasetManagement.Msg>
    {
        internal SetSnapshotIsActive()
        {
        }

        public override DatasetManagement.Msg Invoke(bool isIncluded, Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot> tupledArg)
        {
            var snapshot = tupledArg.Item2;
            return DatasetManagement.Msg.NewSetSnapshotIsActive(snapshot.nodeId, isIncluded);
        }

        internal static readonly SetSnapshotIsActive<T> Instance = new SetSnapshotIsActive<T>();
    }

    /// <summary>
    /// True when the snapshot's nodeId is among nodeStats.snapshotsWithDuplicateDataDates.
    /// </summary>
    [Serializable]
    internal sealed class SnapshotIsChecked<T> : FSharpFunc<Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot>, bool>
    {
        internal SnapshotIsChecked()
        {
        }

        public override bool Invoke(Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot> tupledArg)
        {
            var snapshot = tupledArg.Item2;
            var model = tupledArg.Item1.Item2;
            return model.nodeStats.snapshotsWithDuplicateDataDates.Contains(snapshot.nodeId);
        }

        internal static readonly SnapshotIsChecked<T> Instance = new SnapshotIsChecked<T>();
    }

    /// <summary>
    /// Returns the snapshot's projectInfo unchanged; the model is not consulted.
    /// </summary>
    [Serializable]
    internal sealed class SnapshotProjectInfo<T> : FSharpFunc<Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot>, Types.ProjectInfoSDA>
    {
        internal SnapshotProjectInfo()
        {
        }

        public override Types.ProjectInfoSDA Invoke(Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot> tupledArg)
        {
            var snapshot = tupledArg.Item2;
            return snapshot.projectInfo;
        }

        internal static readonly SnapshotProjectInfo<T> Instance = new SnapshotProjectInfo<T>();
    }

    /// <summary>
    /// Looks up the nodeId in both storageErrors and dataErrors and combines the two lookups with
    /// UtilFs.Option.orElse. It returns None (null) when the combined result is None, and otherwise
    /// the first item of the found pair.
    /// </summary>
    [Serializable]
    internal sealed class SnapshotProjectId<T> : FSharpFunc<Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot>, FSharpOption<string>>
    {
        internal SnapshotProjectId()
        {
        }

        public override FSharpOption<string> Invoke(Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot> tupledArg)
        {
            var snapshot = tupledArg.Item2;
            var model = tupledArg.Item1.Item2;
            var primary = model.storageErrors.TryFind(snapshot.nodeId);
            var found = UtilFs.Option.orElse(model.dataErrors.TryFind(snapshot.nodeId), primary);
            if (found == null)
            {
                return null;
            }

            return FSharpOption<string>.Some(found.Value.Item1);
        }

        internal static readonly SnapshotProjectId<T> Instance = new SnapshotProjectId<T>();
    }

    /// <summary>
    /// Same lookup as SnapshotProjectId, but it returns the second item of the found pair instead
    /// of the first.
    /// </summary>
    [Serializable]
    internal sealed class SnapshotProjectName<T> : FSharpFunc<Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot>, FSharpOption<string>>
    {
        internal SnapshotProjectName()
        {
        }

        public override FSharpOption<string> Invoke(Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, DatasetManagement.OpenedSnapshot> tupledArg)
        {
            var snapshot = tupledArg.Item2;
            var model = tupledArg.Item1.Item2;
            var primary = model.storageErrors.TryFind(snapshot.nodeId);
            var found = UtilFs.Option.orElse(model.dataErrors.TryFind(snapshot.nodeId), primary);
            if (found == null)
            {
                return null;
            }

            return FSharpOption<string>.Some(found.Value.Item2);
        }

        internal static readonly SnapshotProjectName<T> Instance = new SnapshotProjectName<T>();
    }

    /// <summary>
    /// Returns Id from any IOpenedDatasetNode, so it works for node kinds other than
    /// OpenedSnapshot.
    /// </summary>
    [Serializable]
    internal sealed class DatasetNodeId<T> : FSharpFunc<Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, IOpenedDatasetNode>, int>
    {
        internal DatasetNodeId()
        {
        }

        public override int Invoke(Tuple<Tuple<T, DatasetManagement.OpenProjectModel>, IOpenedDatasetNode> tupledArg)
        {
            var node = tupledArg.Item2;
            return node.Id;
        }

        internal static readonly DatasetNodeId<T> Instance = new DatasetNodeId<T>();
    }
}
