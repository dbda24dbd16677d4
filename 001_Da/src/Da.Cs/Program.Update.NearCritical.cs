/*
 * Handles edits to the near-critical threshold in an Elmish update loop, where each update
 * function rebuilds the immutable Model and dataset with changed simulation settings and returns a
 * command list. Submitting an edit converts the hours value to whole minutes and compares it with
 * the minutes used by the last simulation. Only when they differ does it show the calculation
 * progress modal and start an asynchronous re-simulation through ioHandler. That path reports
 * progress to the model's progress view model, waits for the Gantt controller to stop processing,
 * and runs the resimulation pipeline on the thread pool under a cancellation session.
 */
using static Da.Annotations;
using static Da.DelayCalculation;
using Elmish;
using Elmish.WPF;
using FSharp.Control.Tasks;
using static Da.Gantt;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using System;
using System.IO;
using System.Threading.Tasks;
using Da.Shared;
using static Da.Helpers;
using static Da.Types;
using MsgCmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Da
{
    public static partial class Program
    {
        /// <summary>
        /// Copies every Model field unchanged except the modal display and the dataset, which is
        /// wrapped as ValueSome; the arguments are positional, so their order must match the Model
        /// constructor.
        /// </summary>
        private static Model withEditedDataset(Model model, ModalDisplay modalDisplay, Annotations.DatasetModel<GanttViewState> dataset) =>
            new Model(
                model.title,
                model.paneStates,
                model.ganttColumns,
                modalDisplay,
                FSharpValueOption<Annotations.DatasetModel<GanttViewState>>.NewValueSome(dataset),
                model.ganttController,
                model.ganttSelectedActivityDetailsController,
                model.ganttSelectedWbsNodeDetailsController,
                model.ganttPredecessorsController,
                model.ganttSuccessorsController,
                model.ganttSlimController,
                model.ganttScheduleDetailsController,
                model.timelineListBox,
                model.reportTableOfContentsListBox,
                model.screen,
                model.isNetworkScreenEnabled,
                model.openProjectModel,
                model.isShuttingDown,
                model.cancellationSessionManager,
                model.calculationProgressVM,
                model.newVersion);

        /// <summary>
        /// Returns a copy of the dataset in which only the simulation settings are replaced; all
        /// other fields are passed through as they are.
        /// </summary>
        private static Annotations.DatasetModel<GanttViewState> withSettings(Annotations.DatasetModel<GanttViewState> dataset, SimulationSettings settings) =>
            new Annotations.DatasetModel<GanttViewState>(
                dataset.id,
                dataset.name,
                settings,
                dataset.unifiedSchedule,
                dataset.partitioned,
                dataset.timelineState,
                dataset.scheduleCache,
                dataset.reportView,
                dataset.networkView,
                dataset.ganttView,
                dataset.scheduleElementViews,
                dataset.activityFind);

        /// <summary>
        /// Restores the near-critical threshold that was used by the last analysis of the dataset.
        /// </summary>
        public static Tuple<Model, MsgCmd> update_restoreNearCriticalMax(Model model, Annotations.DatasetModel<GanttViewState> dataset)
        {
            // The last simulation stored the threshold in minutes (reanalyseWithNearCriticalMax
            // passes minutes into it), so dividing by 60 gives hours, e.g. 90 minutes becomes 1.5
            // hours.
            var restoredNearCriticalThreshold =
                dataset.partitioned.simulated.simulationParameters.nearCriticalMax / 60.0;

            var settings = dataset.simulationSettings;

            // Writes the restored hours back and passes false in the editing-flag position, so
            // editing mode ends with the previous value.
            var restoredDataset =
                withSettings(
                    dataset,
                    new SimulationSettings(
                        settings.target,
                        settings.targetHandle,
                        false,
                        restoredNearCriticalThreshold,
                        settings.activityProgressMode,
                        settings.treatIrregularActualsAsProgress,
                        settings.createSyntheticActuals,
                        settings.settingsVM));

            // Keeps the current modal and issues no command, because the restored value already
            // matches the last analysis.
            return Tuple.Create(
                withEditedDataset(model, model.modalDisplay, restoredDataset),
                MsgCmd.Empty);
        }

        /// <summary>
        /// Logic to execute a <see cref="Msg.NearCriticalEditCompleted"/> message.
        /// </summary>
        public static Tuple<Model, MsgCmd> update_nearcriticalEditCompleted(ApplicationContext appCtx, Model model, Annotations.DatasetModel<GanttViewState> dataset)
        {
            // Converts hours to minutes and rounds up, e.g. 1.01 hours gives 60.6 and then 61
            // minutes.
            var originalNearCriticalMaxMinutes =
                (int)Math.Ceiling(dataset.simulationSettings.nearCriticalMaxHours * 60.0);

            // Clamps negative input to zero, e.g. -0.5 hours gives -30 minutes, which becomes 0.
            var nearCriticalMaxMinutes = originalNearCriticalMaxMinutes < 0
                                        ? 0
                                        : originalNearCriticalMaxMinutes;

            // Converts the whole minutes back to hours so the stored setting snaps to a minute
            // boundary, e.g. 61 minutes is stored as about 1.0167 hours.
            var newNearCriticalThreshold =
                (double)nearCriticalMaxMinutes / 60.0;

            var settings = dataset.simulationSettings;

            // The normalized threshold is stored and editing mode is turned off whether or not a
            // re-simulation follows.
            var newDataset =
               withSettings(
                   dataset,
                   new SimulationSettings(
                       settings.target,
                       settings.targetHandle,
                       false,
                       newNearCriticalThreshold,
                       settings.activityProgressMode,
                       settings.treatIrregularActualsAsProgress,
                       settings.createSyntheticActuals,
                       settings.settingsVM));

            // If the near-critical max hasn't changed, we don't need to run the simulation again.

            if (nearCriticalMaxMinutes == dataset.partitioned.simulated.simulationParameters.nearCriticalMax)
            {
                // The minute value equals the one from the last simulation, so only the settings
                // are updated and the current modal stays open.
                return Tuple.Create(
                    withEditedDataset(model, model.modalDisplay, newDataset),
                    MsgCmd.Empty);
            }

            else
            {
                // Switches the modal to calculation progress, then builds an async command whose
                // arguments are the task-producing function, the unit input (null in C#), the
                // success mapper and the exception mapper. The original dataset is passed to
                // ioHandler; the new threshold travels separately as nearCriticalMaxMinutes.
                return Tuple.Create(
                    withEditedDataset(model, ModalDisplay.CalculationProgress, newDataset),

                    Elmish.Cmd.OfAsync.either<Unit, Cancellable<PartitionedDataset>, Msg>(

                        FuncConvert.FromFunc<Unit, FSharpAsync<Cancellable<PartitionedDataset>>>(_arg4 =>
                            FSharpAsync.AwaitTask(ioHandler(appCtx, model, dataset, nearCriticalMaxMinutes))),

                        null,

                        FuncConvert.FromFunc<Cancellable<PartitionedDataset>, Msg>(partitioned =>
                        {
                            // A cancelled run maps to a CancelDatasetProcessing message tagged
                            // with the RestoreNearCriticalMax restoration step. Otherwise the
                            // result is treated as the Complete case, and its dataset is sent on
                            // in the completion message.
                            if (partitioned.IsCanceled)
                                return Msg
                                    .NewCancelDatasetProcessing(RestorationStep.RestoreNearCriticalMax);
                            else
                                return Msg
                                    .NewReanalysisCompletedAfterNearCriticalEdit(((Cancellable<PartitionedDataset>.Complete)partitioned).Item);
                        }),

                        FuncConvert.FromFunc<Exception, Msg>(exn =>
                            Msg
                                .NewErrorOccurred(exn))
                    ));
            }
        }

        /// <summary>
        /// Clears the near-critical threshold and submits the edit.
        /// </summary>
        public static Tuple<Model, MsgCmd> update_clearNearCriticalThreshold(Model model, Annotations.DatasetModel<GanttViewState> dataset)
        {
            // Sets the threshold to 0.0 hours and leaves the editing flag as it is; every other
            // setting is copied.
            var settings = dataset.simulationSettings;

            var clearedDataset =
                withSettings(
                    dataset,
                    new SimulationSettings(
                        settings.target,
                        settings.targetHandle,
                        settings.isEditingNearCritical,
                        0.0,
                        settings.activityProgressMode,
                        settings.treatIrregularActualsAsProgress,
                        settings.createSyntheticActuals,
                        settings.settingsVM));

            // Queues a SubmitNearCriticalEdit message so the cleared value is submitted right
            // after this update.
            return Tuple.Create(
                withEditedDataset(model, model.modalDisplay, clearedDataset),
                Elmish.Cmd.OfFunc.result<Msg>(Msg.SubmitNearCriticalEdit));
        }

        /// <summary>
        /// Opens the analysis options with a fresh view model of the dataset's simulation settings.
        /// </summary>
        public static Tuple<Model, MsgCmd> update_openAnalysisOptions(ApplicationContext appCtx, Model model, Annotations.DatasetModel<GanttViewState> dataset)
        {
            // Copies all current settings and replaces only the settings view model.
            var settings = dataset.simulationSettings;

            // The new view model is built from the application database and the dataset's current
            // progress options, so the dialog starts from the stored settings rather than from an
            // earlier view model.
            var newSettings =
                new SimulationSettings(
                    settings.target,
                    settings.targetHandle,
                    settings.isEditingNearCritical,
                    settings.nearCriticalMaxHours,
                    settings.activityProgressMode,
                    settings.treatIrregularActualsAsProgress,
                    settings.createSyntheticActuals,
                    new SimulationSettingsVM(
                        appCtx.database,
                        dataset.simulationSettings.activityProgressMode,
                        dataset.simulationSettings.treatIrregularActualsAsProgress,
                        dataset.simulationSettings.createSyntheticActuals));

            // Stores the settings with the new view model and opens the analysis options modal; no
            // command is issued.
            return Tuple.Create(
                withEditedDataset(model, ModalDisplay.AnalysisOptions, withSettings(dataset, newSettings)),
                MsgCmd.Empty);
        }

        /// <summary>
        /// Re-runs the analysis of a dataset with a new near-critical maximum, reporting progress to the model.
        /// </summary>
        public static Task<Cancellable<DelayCalculation.PartitionedDataset>> ioHandler(
            ApplicationContext appCtx,
            Model model,
            Annotations.DatasetModel<GanttViewState> dataset,
            int nearCriticalMaxMinutes)
        {
            // Forwards each progress report to the model's progress view model.
            void updateProgressProperties(DelayCalculation.CalculationProgress progress) =>
                model.calculationProgressVM.UpdateProperties(progress);

            // Progress<T> posts callbacks to the synchronization context current when it is
            // constructed, which here is before Task.Run moves the work to the thread pool.
            var progress = new System.Progress<DelayCalculation.CalculationProgress>(updateProgressProperties);

            // Asks the Gantt controller to stop processing; the returned task is awaited inside
            // the background work before the pipeline starts.
            var ganttStoppingTask = model.ganttSelectedActivityDetailsController.WaitForGanttToStopProcessing();

            // Runs the re-analysis on the thread pool; the returned task is what the Elmish
            // command awaits.
            return Task.Run(() =>
                reanalyseWithNearCriticalMax(appCtx, model, dataset, nearCriticalMaxMinutes, progress, ganttStoppingTask));
        }

        public static async Task<Cancellable<DelayCalculation.PartitionedDataset>> reanalyseWithNearCriticalMax(
            ApplicationContext appCtx,
            Model model,
            Annotations.DatasetModel<GanttViewState> dataset,
            int nearCriticalMaxMinutes,
            System.IProgress<DelayCalculation.CalculationProgress> progress,
            Task ganttStoppingTask)
        {
            // The session supplies the cancellation token and is disposed when the pipeline
            // returns or throws.
            using (var cancellationSession = model.cancellationSessionManager.StartCancellationSession())
            {
                // The target comes from the last simulation's parameters, not from the current
                // settings; the threshold is in minutes and the progress options come from the
                // current settings.
                var simParams =
                    new Simulation.SimulationParameters(
                        dataset.partitioned.simulated.simulationParameters.target,
                        nearCriticalMaxMinutes,
                        dataset.simulationSettings.activityProgressMode,
                        dataset.simulationSettings.treatIrregularActualsAsProgress,
                        dataset.simulationSettings.createSyntheticActuals);

                // Reuses the partition scheme of the existing timeline, so the resimulation keeps
                // the same partitioning.
                var partitionScheme = dataset.partitioned.timeline.partitionScheme;

                // Waits for the Gantt controller to finish; ConfigureAwait(false) lets the
                // continuation run without returning to a captured context.
                await ganttStoppingTask.ConfigureAwait(false);

                // Runs the resimulation pipeline with the session token, the progress sink, the
                // existing partitioned data and the timeline list box; its Cancellable result is
                // returned as the task's result.
                return DelayCalculation.resimulationPipeline(cancellationSession.token, progress, appCtx, dataset.partitioned, simParams, model.timelineListBox, partitionScheme);
            }
        }

        /// <summary>
        /// Works like reanalyseWithNearCriticalMax, except the caller supplies complete simulation
        /// parameters instead of a minute value.
        /// </summary>
        public static async Task<Cancellable<DelayCalculation.PartitionedDataset>> analyseDataset(
            ApplicationContext appCtx,
            Model model,
            Annotations.DatasetModel<GanttViewState> dataset,
            Simulation.SimulationParameters simParams,
            System.IProgress<DelayCalculation.CalculationProgress> progress,
            Task ganttStoppingTask)
        {
            // Opens a cancellation session whose token the pipeline observes; the session is
            // disposed when this block exits.
            using (var cancellationSession = model.cancellationSessionManager.StartCancellationSession())
            {
                // Reuses the partition scheme of the existing timeline.
                var partitionScheme = dataset.partitioned.timeline.partitionScheme;

                await ganttStoppingTask.ConfigureAwait(false);

                // Starts only after the Gantt controller has stopped, and returns the pipeline's
                // Cancellable result.
                return DelayCalculation.resimulationPipeline(cancellationSession.token, progress, appCtx, dataset.partitioned, simParams, model.timelineListBox, partitionScheme);
            }
        }
    }
}
