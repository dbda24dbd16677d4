/*
 * Message handlers and background resimulation helpers that work on an immutable Model. Each
 * handler builds a new Model, and where needed a new DatasetModel, field by field, swaps in only
 * the changed field, and returns it with an empty command list unless it hands off to another edit
 * handler. Resimulation has three layers. A start method creates the progress reporter and the
 * gantt-stopping task on the calling thread and then calls Task.Run. A run method wraps the work
 * in a session or TaskBuilder step. A resimulate method clears the dataset's shared schedule cache
 * and then calls DelayCalculation.resimulationPipeline. The focus, find-clearing and Excel helpers
 * act directly on controllers, views or external processes.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Control.Tasks;

namespace Da;

public static partial class Program
{
    /// <summary>
    /// Chooses what to restore from the RestorationStep carried by the message. RestorePrevTitle
    /// puts back the stored title. RestoreBackwardPassTarget and RestoreNearCriticalMax delegate to
    /// an edit handler when a dataset is loaded. RestoreAnalysisSettings delegates to
    /// saveSimulationSettings. Every other path copies the model with the modal closed and issues
    /// no commands.
    /// </summary>
    internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
    handleCancelDatasetProcessing(Types.ApplicationContext appCtx, Msg msg, Model model, Unit unitVar)
    {
        // The cast requires msg to be a CancelDatasetProcessing case; any other Msg case throws
        // InvalidCastException here.
        RestorationStep step = ((Msg.CancelDatasetProcessing)msg).item;
        var model_ = model;
        // The cases are tested in order. RestorePrevTitle rebuilds the model with the step's
        // stored title in the title slot and ModalDisplay.NoModal, and keeps every other field.
        return step.IsRestorePrevTitle
                ? new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
                (
                    new Program.Model(
                    ((RestorationStep.RestorePrevTitle)step).item,
                    model_.paneStates,
                    model_.ganttColumns,
                    Program.ModalDisplay.NoModal,
                    model_.dataset,
                    model_.ganttController,
                    model_.ganttSelectedActivityDetailsController,
                    model_.ganttSelectedWbsNodeDetailsController,
                    model_.ganttPredecessorsController,
                    model_.ganttSuccessorsController,
                    model_.ganttSlimController,
                    model_.ganttScheduleDetailsController,
                    model_.timelineListBox,
                    model_.reportTableOfContentsListBox,
                    model_.screen,
                    model_.isNetworkScreenEnabled,
                    model_.openProjectModel,
                    model_.isShuttingDown,
                    model_.cancellationSessionManager,
                    model_.calculationProgressVM,
                    model_.newVersion),
                    FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty)
                : step.IsRestoreBackwardPassTarget
                    ? model_.dataset.IsSome
                        ? anchorToActivityEdit(model_,
                            ((RestorationStep.RestoreBackwardPassTarget)step).item1,
                            ((RestorationStep.RestoreBackwardPassTarget)step).item2,
                            model_.dataset,
                            null)
                        : new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
                        (
                            new Program.Model(
                                model_.title,
                                model_.paneStates,
                                model_.ganttColumns,
                                Program.ModalDisplay.NoModal,
                                model_.dataset,
                                model_.ganttController,
                                model_.ganttSelectedActivityDetailsController,
                                model_.ganttSelectedWbsNodeDetailsController,
                                model_.ganttPredecessorsController,
                                model_.ganttSuccessorsController,
                                model_.ganttSlimController,
                                model_.ganttScheduleDetailsController,
                                model_.timelineListBox,
                                model_.reportTableOfContentsListBox,
                                model_.screen,
                                model_.isNetworkScreenEnabled,
                                model_.openProjectModel,
                                model_.isShuttingDown,
                                model_.cancellationSessionManager,
                                model_.calculationProgressVM,
                                model_.newVersion),
                            FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty)
                    : step.IsRestoreNearCriticalMax
                        ? model_.dataset.IsSome
                            ? updateActivityProgressModeEdit(model_, model_.dataset, null)
                            : new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
                            (
                                new Program.Model(
                                    model_.title,
                                    model_.paneStates,
                                    model_.ganttColumns,
                                    Program.ModalDisplay.NoModal,
                                    model_.dataset,
                                    model_.ganttController,
                                    model_.ganttSelectedActivityDetailsController,
                                    model_.ganttSelectedWbsNodeDetailsController,
                                    model_.ganttPredecessorsController,
                                    model_.ganttSuccessorsController,
                                    model_.ganttSlimController,
                                    model_.ganttScheduleDetailsController,
                                    model_.timelineListBox,
                                    model_.reportTableOfContentsListBox,
                                    model_.screen,
                                    model_.isNetworkScreenEnabled,
                                    model_.openProjectModel,
                                    model_.isShuttingDown,
                                    model_.cancellationSessionManager,
                                    model_.calculationProgressVM,
                                    model_.newVersion),
                                FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty)
                        : step.IsRestoreAnalysisSettings
                            ? saveSimulationSettings(appCtx, model_, null)
                            : new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
                            (
                                new Program.Model(
                                    model_.title,
                                    model_.paneStates,
                                    model_.ganttColumns,
                                    Program.ModalDisplay.NoModal,
                                    model_.dataset,
                                    model_.ganttController,
                                    model_.ganttSelectedActivityDetailsController,
                                    model_.ganttSelectedWbsNodeDetailsController,
                                    model_.ganttPredecessorsController,
                                    model_.ganttSuccessorsController,
                                    model_.ganttSlimController,
                                    model_.ganttScheduleDetailsController,
                                    model_.timelineListBox,
                                    model_.reportTableOfContentsListBox,
                                    model_.screen,
                                    model_.isNetworkScreenEnabled,
                                    model_.openProjectModel,
                                    model_.isShuttingDown,
                                    model_.cancellationSessionManager,
                                    model_.calculationProgressVM,
                                    model_.newVersion),
                                FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
    }

    /// <summary>
    /// Does nothing when vertexId is ValueNone, so callers can pass an optional selection without
    /// checking it first.
    /// </summary>
    internal static void
    focusOnVertex(Annotations.DatasetModel<Gantt.GanttViewState> dataset, FSharpValueOption<int> vertexId, Unit unitVar0)
    {
        if (vertexId.IsSome)
            dataset.networkView.view.FocusOnVertex(vertexId.Value);
    }

    /// <summary>
    /// Scrolls the gantt to a row only when rowId holds a value; ValueNone leaves the gantt
    /// untouched.
    /// </summary>
    internal static void
    focusOnBar(Program.Model model, FSharpValueOption<int> rowId, Unit unitVar0)
    {
        if (rowId.IsSome)
        {
            var rid = rowId.Value;
            // BarFocusBehavior.FocusOnBar picks the focus mode used for the row. The row id is
            // passed through unchanged.
            model.ganttController.FocusOnBar(new Da.Shared.BarFocusArgs(rid, Da.Shared.BarFocusBehavior.FocusOnBar));
        }
    }

    /// <summary>
    /// Tries to open the file in Excel and falls back to the shell's default handler. Every failure
    /// is swallowed, so the caller gets no signal that nothing opened.
    /// </summary>
    internal static void
    openInExcel<T>(T file)
    {
        ProcessStartInfo psi;
        try
        {
            // The F# format "\"%P()\"" fills its single placeholder from the object array, so the
            // file's text is wrapped in double quotes. This keeps a path with spaces as one
            // argument to excel.exe.
            psi = new ProcessStartInfo("excel.exe", PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, T>(
                    "\"%P()\"",
                    new object[] { file }, null)))
                {
                    // Shell execute lets Windows resolve excel.exe through its registered
                    // application paths rather than only the working directory and PATH.
                    UseShellExecute = true
                };
            var proc = Process.Start(psi);
            // Process.Start can return null when no new process is created, hence the
            // null-conditional call. Dispose only releases the handle and leaves Excel running.
            proc?.Dispose();
        }
        catch (Exception)
        {
            // Reached when the first start throws, for example when excel.exe cannot be resolved.
            // The quoted path itself becomes the file name, so the shell opens it with whatever
            // application is associated with the file type.
            try
            {
                psi = new ProcessStartInfo(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, T>(
                        "\"%P()\"",
                        new object[] { file }, null)))
                    {
                        UseShellExecute = true
                    };
                var proc = Process.Start(psi);
                // Errors from this second attempt are ignored by the empty catch below.
                proc?.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Moves the selected gantt row down for the simulation that the timeline selection points at.
    /// The original model instance is returned when the gantt logic reports no change.
    /// </summary>
    internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
    moveSelectedRowDown(Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, FSharpValueOption<TimelineNodePtr> matchValue, Unit unitVar)
    {
        // Precondition: matchValue must hold a timeline node. Reading Value on ValueNone throws.
        var v = matchValue.Value;
        // Turns the timeline node into an event pointer and then into a pointer into the dataset's
        // simulations list. That pointer tells the gantt logic which simulation's rows to move.
        Simulation.SimulationPtr simPtr = TimelineModule.convertToSimPtr(dataset.partitioned.simulated.simulations, TimelineModule.convertToEventPtr(v));
        // Gantt.moveSelectedRowDown receives both gantt controllers along with the cache and the
        // current view state. It returns the view state to keep.
        Gantt.GanttViewState ganttState = Gantt.moveSelectedRowDown(dataset.scheduleCache, dataset.partitioned, simPtr, dataset.ganttView, model.ganttController, model.ganttSlimController);

        // isSameObject compares references. If the gantt returns the very same view-state object,
        // the unchanged model is returned; otherwise the model is rebuilt with a new DatasetModel
        // whose only new field is ganttView.
        return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(FSharpFunc<Gantt.GanttViewState, Gantt.GanttViewState>.InvokeFast(UtilFs.General.isSameObject<Gantt.GanttViewState>(), ganttState, dataset.ganttView) ? model : new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, ganttState, dataset.scheduleElementViews, dataset.activityFind)), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
    }

    /// <summary>
    /// Mirror of moveSelectedRowDown that moves the selected row up. It has the same ValueSome
    /// precondition and the same no-change shortcut.
    /// </summary>
    internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
    moveSelectedRowUp(Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, FSharpValueOption<TimelineNodePtr> matchValue, Unit unitVar)
    {
        var v = matchValue.Value;
        Simulation.SimulationPtr simPtr = TimelineModule.convertToSimPtr(dataset.partitioned.simulated.simulations, TimelineModule.convertToEventPtr(v));
        Gantt.GanttViewState ganttState = Gantt.moveSelectedRowUp(dataset.scheduleCache, dataset.partitioned, simPtr, dataset.ganttView, model.ganttController, model.ganttSlimController);
        // A reference-identical gantt state means nothing moved and the original model is kept.
        // Any new state object forces a rebuilt model and dataset.
        return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(FSharpFunc<Gantt.GanttViewState, Gantt.GanttViewState>.InvokeFast(UtilFs.General.isSameObject<Gantt.GanttViewState>(), ganttState, dataset.ganttView) ? model : new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, ganttState, dataset.scheduleElementViews, dataset.activityFind)), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
    }

    /// <summary>
    /// Switches the details sub-view shown for the selected activity in the simulation chosen by
    /// the timeline selection. Unlike the row moves, it always rebuilds the model even if the gantt
    /// returns the same state.
    /// </summary>
    internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
    changeSelectedActivitySubView(Model model, Da.Shared.SelectedActivityDetailsSubView subView, Annotations.DatasetModel<Gantt.GanttViewState> dataset, FSharpValueOption<TimelineNodePtr> matchValue, Unit unitVar)
    {
        // matchValue must be ValueSome here as well; ValueNone makes Value throw.
        var v = matchValue.Value;
        Simulation.SimulationPtr simPtr = TimelineModule.convertToSimPtr(dataset.partitioned.simulated.simulations, TimelineModule.convertToEventPtr(v));
        // This call takes only the slim gantt controller, not the main one, plus the requested
        // sub-view.
        Gantt.GanttViewState ganttState = Gantt.changeSelectedActivitySubView(dataset.scheduleCache, dataset.partitioned, simPtr, dataset.ganttView, model.ganttSlimController, subView);

        return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, ganttState, dataset.scheduleElementViews, dataset.activityFind)), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
    }

    /// <summary>
    /// Clears the pending find target while keeping the find panel's active and auto-open flags as
    /// they were.
    /// </summary>
    internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
    clearActivityToFind(Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, Unit unitVar)
    {
        // Highlights are removed only while find is active. When find is inactive, the views are
        // left alone but the stored target is still cleared below.
        if (dataset.activityFind.isActive)
        {
            // ValueNone clears the network view's highlighted vertex.
            dataset.networkView.view.SetHighlightedVertex(FSharpValueOption<int>.ValueNone, true);
            int? matchValue = null;
            // A null row id clears the gantt's highlighted row. The same true flag is passed as
            // for the network view.
            model.ganttController.SetHighlightedRow(matchValue, true);
        }

        // Copies isActive and openFindSearchAutomatically unchanged and sets the activity to find
        // to ValueNone.
        Annotations.ActivityFindState activityFindState = new Annotations.ActivityFindState(dataset.activityFind.isActive, dataset.activityFind.openFindSearchAutomatically, FSharpValueOption<Annotations.ActivityToFind>.ValueNone);

        // Only the activityFind field of the dataset changes; ganttView and all model fields are
        // carried over as they are.
        return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, activityFindState)), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
    }

    /// <summary>
    /// Resimulation body used for a backward-pass-target change. It empties the schedule cache and
    /// then runs the resimulation pipeline with the session's cancellation token.
    /// </summary>
    internal static TaskBuilder.Step<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    resimulateForBackwardPassTarget(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, IProgress<DelayCalculation.CalculationProgress> progress, Helpers.CancellationSession cancellationSession, Simulation.SimulationParameters simParams, Da.Shared.TimelinePartitionScheme partitionScheme, Unit _arg4)
    {
        // scheduleCache is a mutable object shared with the current model's dataset, so this clear
        // also empties the cache the live views read from. It happens before the pipeline builds
        // new results.
        dataset.scheduleCache.Clear();

        // resimulationPipeline returns its Cancellable result directly, so the pipeline runs to
        // completion inside this step. NewReturn only wraps that finished value as the step's
        // result.
        return TaskBuilder.Step<Types.Cancellable<DelayCalculation.PartitionedDataset>>.NewReturn(DelayCalculation.resimulationPipeline(cancellationSession.token, progress, appCtx, dataset.partitioned, simParams, model.timelineListBox, partitionScheme));
    }

    /// <summary>
    /// Builds a SimulationStep from the inputs and drives it with TaskBuilder.run. The returned
    /// Task completes with the cancellable partitioned dataset.
    /// </summary>
    internal static Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    runBackwardPassTargetResimulation(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, Drarotro.Scheduling.Engine.BackwardPassTarget newTarget, IProgress<DelayCalculation.CalculationProgress> progress, Task ganttStoppingTask, Unit unitVar0)
    {
        return TaskBuilder.run<Types.Cancellable<DelayCalculation.PartitionedDataset>>(
            new SimulationStep(appCtx, model, dataset,
                newTarget, progress, ganttStoppingTask));
    }

    /// <summary>
    /// Starts a backward-pass-target resimulation on the thread pool. The progress reporter and the
    /// gantt-stopping task are created on the calling thread and handed to the background work.
    /// </summary>
    internal static Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    startBackwardPassTargetResimulation(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, Drarotro.Scheduling.Engine.BackwardPassTarget newTarget, Unit unitVar0)
    {
        // Progress captures the SynchronizationContext that is current at construction, so reports
        // from the worker are posted back to the calling thread. For that reason it must be
        // created here, before Task.Run.
        IProgress<DelayCalculation.CalculationProgress> progress = new Progress<DelayCalculation.CalculationProgress>(new CalculationProgressReporter(model).Invoke);
        // The wait task is obtained on the calling thread and passed in, so the background work
        // can wait for the gantt to finish processing before it recomputes.
        var ganttStoppingTask = model.ganttSelectedActivityDetailsController.WaitForGanttToStopProcessing();

        // The work item is ReanalysisTaskFactory.Invoke, built from the same arguments, rather
        // than a lambda as in the other start methods.
        Func<Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>> action
            = new ReanalysisTaskFactory(appCtx, model, dataset, newTarget, progress, ganttStoppingTask).Invoke;

        return Task.Run(action);
    }

    /// <summary>
    /// Resimulation body used for a near-critical threshold change. It clears the shared schedule
    /// cache first, then runs the pipeline synchronously with the given parameters and partition
    /// scheme.
    /// </summary>
    internal static TaskBuilder.Step<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    resimulateForNearCriticalThreshold(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, IProgress<DelayCalculation.CalculationProgress> progress, Helpers.CancellationSession cancellationSession, Simulation.SimulationParameters simParams, Da.Shared.TimelinePartitionScheme partitionScheme, Unit _arg6)
    {
        // Cached schedules belong to the dataset that the current model still holds, and this
        // clear empties them for every holder of that dataset.
        dataset.scheduleCache.Clear();

        return TaskBuilder.Step<Types.Cancellable<DelayCalculation.PartitionedDataset>>.NewReturn(DelayCalculation.resimulationPipeline(cancellationSession.token, progress, appCtx, dataset.partitioned, simParams, model.timelineListBox, partitionScheme));
    }

    /// <summary>
    /// Runs the near-critical resimulation inside resimulateInSession. That call supplies the
    /// cancellation session and partition scheme to the callback and receives the gantt-stopping
    /// task.
    /// </summary>
    internal static Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    runNearCriticalResimulation(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, int nearCriticalMaxMinutes, IProgress<DelayCalculation.CalculationProgress> progress, Task ganttStoppingTask, Unit unitVar0)
    {
        // The new parameters keep the current target from the simulated parameters and put
        // nearCriticalMaxMinutes in the threshold slot. The progress mode and both actuals flags
        // come from the dataset's settings. For example, 480 yields the old target with 480 as the
        // threshold.
        return resimulateInSession(model, dataset, ganttStoppingTask, (cancellationSession, partitionScheme) =>
            resimulateForNearCriticalThreshold(appCtx, model, dataset, progress, cancellationSession,
                new Simulation.SimulationParameters(dataset.partitioned.simulated.simulationParameters.target, nearCriticalMaxMinutes,
                    dataset.simulationSettings.activityProgressMode, dataset.simulationSettings.treatIrregularActualsAsProgress,
                    dataset.simulationSettings.createSyntheticActuals), partitionScheme, null));
    }

    /// <summary>
    /// Starts a near-critical resimulation on the thread pool. The reporter and the gantt wait are
    /// set up on the calling thread, the same way as in the backward-pass start.
    /// </summary>
    internal static Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    startNearCriticalResimulation(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, int nearCriticalMaxMinutes, Unit unitVar0)
    {
        // Created before Task.Run so that progress callbacks run on the calling thread's context.
        IProgress<DelayCalculation.CalculationProgress> progress = new Progress<DelayCalculation.CalculationProgress>(new CalculationProgressReporter(model).Invoke);
        var ganttStoppingTask = model.ganttSelectedActivityDetailsController.WaitForGanttToStopProcessing();

        // The lambda captures the calling-thread objects and calls runNearCriticalResimulation
        // once the pool schedules it.
        Func<Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>> action
            = () => runNearCriticalResimulation(appCtx, model, dataset, nearCriticalMaxMinutes, progress, ganttStoppingTask, null);

        return Task.Run(action);
    }

    /// <summary>
    /// Resimulation body used when the full parameter set is supplied. It clears the shared
    /// schedule cache and then runs the pipeline with simParams as given.
    /// </summary>
    internal static TaskBuilder.Step<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    resimulateForSimulationParameters(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, Simulation.SimulationParameters simParams, IProgress<DelayCalculation.CalculationProgress> progress, Helpers.CancellationSession cancellationSession, Da.Shared.TimelinePartitionScheme partitionScheme, Unit _arg8)
    {
        // Same shared-cache clear as the other resimulate methods; it takes effect before the
        // pipeline starts.
        dataset.scheduleCache.Clear();

        return TaskBuilder.Step<Types.Cancellable<DelayCalculation.PartitionedDataset>>.NewReturn(DelayCalculation.resimulationPipeline(cancellationSession.token, progress, appCtx, dataset.partitioned, simParams, model.timelineListBox, partitionScheme));
    }

    /// <summary>
    /// Runs a full-parameter resimulation through resimulateInSession. Unlike the near-critical
    /// path, it passes simParams through without rebuilding them from the dataset's settings.
    /// </summary>
    internal static Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    runSimulationParametersResimulation(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, Simulation.SimulationParameters simParams, IProgress<DelayCalculation.CalculationProgress> progress, Task ganttStoppingTask, Unit unitVar0)
    {
        return resimulateInSession(model, dataset, ganttStoppingTask, (cancellationSession, partitionScheme) =>
            resimulateForSimulationParameters(appCtx, model, dataset, simParams, progress, cancellationSession, partitionScheme, null));
    }

    /// <summary>
    /// Starts a full-parameter resimulation on the thread pool. The progress reporter and the gantt
    /// wait are created on the calling thread first.
    /// </summary>
    internal static Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    startSimulationParametersResimulation(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, Simulation.SimulationParameters simParams, Unit unitVar0)
    {
        // Constructing Progress here binds its callbacks to the calling thread's synchronization
        // context.
        IProgress<DelayCalculation.CalculationProgress> progress = new Progress<DelayCalculation.CalculationProgress>(new CalculationProgressReporter(model).Invoke);
        // The gantt wait task is created before the work is queued, so the background run can wait
        // on it.
        var ganttStoppingTask = model.ganttSelectedActivityDetailsController.WaitForGanttToStopProcessing();

        Func<Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>> action
            = () => runSimulationParametersResimulation(appCtx, model, dataset, simParams, progress, ganttStoppingTask, null);

        // Task.Run unwraps the inner task returned by the lambda, so the caller awaits the whole
        // resimulation rather than just its scheduling.
        return Task.Run(action);
    }
}
