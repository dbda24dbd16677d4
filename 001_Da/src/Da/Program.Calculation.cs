// The dataset calculation the Program starts when the dataset dialog hands it a loaded dataset
// (Msg.DatasetManagement(External(DatasetLoaded)), Da/Program.Update.cs): DelayCalculation.performCalculationAsync and the
// pieces of its F# task. Its body is the closures of Da/Program.CalculationClosures.cs: RunCalculationAsync (the async) -> calculationTask/RunCalculationTask (the
// task) -> RunInCancellationSession (a cancellation session of the model's manager) -> SaveLoadTimesThenRunPipeline (records the load time and saves the dataset) -> RunInitialPipeline
// (reads the dataset's analysis settings, writing the defaults for those not yet stored, and runs initialPipeline).
using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using CalculationResult = Da.Types.Cancellable<System.Tuple<Da.DelayCalculation.PartitionedDataset, Da.DelayCalculation.ScheduleInputsOutputsCache>>;

namespace Da
{
    public static partial class DelayCalculation
    {
        /// Analyses a loaded dataset with the settings stored for it, on a cancellation session of the model's manager.
        public static FSharpAsync<CalculationResult> performCalculationAsync(Types.ApplicationContext appCtx, Program.Model model,
            DatasetManagement.OpenProjectModel openProjectModel, DatasetManagement.StoredDataset storedDataset, LoadedDataset loadedDataset,
            Progress<CalculationProgress> progress) =>
            new Program.RunCalculationAsync(appCtx, model, openProjectModel, storedDataset, loadedDataset, progress).Invoke(null);
    }

    public static partial class Program
    {
        /// The calculation task (the F# `task { }` of performCalculationAsync).
        internal static Task<CalculationResult> calculationTask(Types.ApplicationContext appCtx, Model model, DatasetManagement.OpenProjectModel openProjectModel,
            DatasetManagement.StoredDataset storedDataset, DelayCalculation.LoadedDataset loadedDataset,
            Progress<DelayCalculation.CalculationProgress> progress, Unit unitVar) =>
            new RunCalculationTask(appCtx, model, openProjectModel, storedDataset, loadedDataset, progress).Invoke();

        /// Async.AwaitTask of the calculation task.
        internal static FSharpAsync<CalculationResult> awaitCalculationTask(Task<CalculationResult> task) => FSharpAsync.AwaitTask(task);

        /// The node id of a snapshot to load (the ids whose last successful load time is set).
        [Serializable]
        internal sealed class gs : FSharpFunc<DelayCalculation.SnapshotToLoad, int>
        {
            /// <summary>
            /// Used by SaveLoadTimesThenRunPipeline to collect the ids passed to
            /// setLastSuccessfulLoadTimes. Snapshots sharing an id collapse to one entry in the
            /// HashSet built there.
            /// </summary>
            public override int Invoke(DelayCalculation.SnapshotToLoad snapshot) => snapshot.SnapshotId;

            /// <summary>
            /// Holds no state, so one shared instance serves every call.
            /// </summary>
            internal static readonly gs Instance = new gs();
        }

        /// A stored "activity progress mode (RD changes)" setting.
        [Serializable]
        internal sealed class DeserializeActivityProgressMode : FSharpFunc<string, FSharpValueOption<Simulation.ActivityProgressMode>>
        {
            /// <summary>
            /// A stored value that does not deserialize counts the same as a missing one.
            /// RunInitialPipeline then writes the default mode back and uses it.
            /// </summary>
            public override FSharpValueOption<Simulation.ActivityProgressMode> Invoke(string str) => Serialization.ActivityProgressMode.deserialize(str);

            internal static readonly DeserializeActivityProgressMode Instance = new DeserializeActivityProgressMode();
        }

        /// A stored "treat irregular actuals as progress" setting.
        [Serializable]
        internal sealed class DeserializeIrregularActualsAsProgress : FSharpFunc<string, FSharpValueOption<bool>>
        {
            /// <summary>
            /// Handled like the progress mode: an unreadable stored value is replaced by the
            /// default, and the default is written back.
            /// </summary>
            public override FSharpValueOption<bool> Invoke(string str) => Serialization.Bool.deserialize(str);

            /// <summary>
            /// Holds no state, so every read of this setting shares one instance.
            /// </summary>
            internal static readonly DeserializeIrregularActualsAsProgress Instance = new DeserializeIrregularActualsAsProgress();
        }
    }
}
