using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Control.Tasks;

namespace Da;

public static partial class Program
{
    internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
    handleCancelDatasetProcessing(Types.ApplicationContext appCtx, Msg msg, Model model, Unit unitVar)
    {
        RestorationStep step = ((Msg.CancelDatasetProcessing)msg).item;
        var model_ = model;
        return step.IsRestorePrevTitle
                ? new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
                (
                    new Program.Model(
                    ((RestorationStep.RestorePrevTitle)step).item,
                    model_.isSimulating,
                    model_.progressMessages,
                    Program.ModalDisplay.NoModal,
                    model_.currentDataset,
                    model_.timelineGrid,
                    model_.savedGanttWidthRatio,
                    model_.savedGridSplitterPosition,
                    model_.ganttIntervalWidth,
                    model_.barHeightCoordinates,
                    model_.dailyCapacities,
                    model_.selectedSimulationId,
                    model_.backwardPassSettings,
                    model_.simulatingDatasetId,
                    model_.calendarUnit,
                    model_.takenColumns,
                    model_.availableColumns,
                    model_.pastWorkspaces,
                    model_.futureWorkspaces,
                    model_.undoActionNames,
                    model_.redoActionNames),
                    FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty)
                : step.IsRestoreBackwardPassTarget
                    ? model_.currentDataset.IsSome
                        ? restoreBackwardPassTarget(model_,
                            ((RestorationStep.RestoreBackwardPassTarget)step).item1,
                            ((RestorationStep.RestoreBackwardPassTarget)step).item2,
                            model_.currentDataset,
                            null)
                        : new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
                        (
                            new Program.Model(
                                model_.previousTitleBeforeCancellation,
                                model_.isSimulating,
                                model_.progressMessages,
                                Program.ModalDisplay.NoModal,
                                model_.currentDataset,
                                model_.timelineGrid,
                                model_.savedGanttWidthRatio,
                                model_.savedGridSplitterPosition,
                                model_.ganttIntervalWidth,
                                model_.barHeightCoordinates,
                                model_.dailyCapacities,
                                model_.selectedSimulationId,
                                model_.backwardPassSettings,
                                model_.simulatingDatasetId,
                                model_.calendarUnit,
                                model_.takenColumns,
                                model_.availableColumns,
                                model_.pastWorkspaces,
                                model_.futureWorkspaces,
                                model_.undoActionNames,
                                model_.redoActionNames),
                            FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty)
                    : step.IsRestorePreviousDataset
                        ? model_.currentDataset.IsSome
                            ? restorePreviousDataset(model_, model_.currentDataset, null)
                            : new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
                            (
                                new Program.Model(
                                    model_.previousTitleBeforeCancellation,
                                    model_.isSimulating,
                                    model_.progressMessages,
                                    Program.ModalDisplay.NoModal,
                                    model_.currentDataset,
                                    model_.timelineGrid,
                                    model_.savedGanttWidthRatio,
                                    model_.savedGridSplitterPosition,
                                    model_.ganttIntervalWidth,
                                    model_.barHeightCoordinates,
                                    model_.dailyCapacities,
                                    model_.selectedSimulationId,
                                    model_.backwardPassSettings,
                                    model_.simulatingDatasetId,
                                    model_.calendarUnit,
                                    model_.takenColumns,
                                    model_.availableColumns,
                                    model_.pastWorkspaces,
                                    model_.futureWorkspaces,
                                    model_.undoActionNames,
                                    model_.redoActionNames),
                                FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty)
                        : step.IsReloadDataset
                            ? reloadDataset(appCtx, model_, null)
                            : new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
                            (
                                new Program.Model(
                                    model_.previousTitleBeforeCancellation,
                                    model_.isSimulating,
                                    model_.progressMessages,
                                    Program.ModalDisplay.NoModal,
                                    model_.currentDataset,
                                    model_.timelineGrid,
                                    model_.savedGanttWidthRatio,
                                    model_.savedGridSplitterPosition,
                                    model_.ganttIntervalWidth,
                                    model_.barHeightCoordinates,
                                    model_.dailyCapacities,
                                    model_.selectedSimulationId,
                                    model_.backwardPassSettings,
                                    model_.simulatingDatasetId,
                                    model_.calendarUnit,
                                    model_.takenColumns,
                                    model_.availableColumns,
                                    model_.pastWorkspaces,
                                    model_.futureWorkspaces,
                                    model_.undoActionNames,
                                    model_.redoActionNames),
                                FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
    }

    internal static void
    focusOnVertex(Annotations.DatasetModel<Gantt.GanttViewState> dataset, FSharpValueOption<int> vertexId, Unit unitVar0)
    {
        if (vertexId.IsSome)
            dataset.simWithLog.simulation.FocusOnVertex(vertexId.Value);
    }

    internal static void
    focusOnBar(Program.Model model, FSharpValueOption<int> rowId, Unit unitVar0)
    {
        if (rowId.IsSome)
        {
            var rid = rowId.Value;
            model.timelineGrid.FocusOnBar(new Da.Shared.BarFocusArgs(rid, Da.Shared.BarFocusBehavior.FocusOnBar));
        }
    }

    internal static void
    openInExcel<T>(T file)
    {
        ProcessStartInfo psi;
        try
        {
            psi = new ProcessStartInfo("excel.exe", PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, T>(
                    "\"%P()\"",
                    new object[] { file }, null)))
                {
                    UseShellExecute = true
                };
            var proc = Process.Start(psi);
            proc?.Dispose();
        }
        catch (Exception)
        {
            try
            {
                psi = new ProcessStartInfo(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, T>(
                        "\"%P()\"",
                        new object[] { file }, null)))
                    {
                        UseShellExecute = true
                    };
                var proc = Process.Start(psi);
                proc?.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }

    internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
    moveSelectedRowDown(Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, FSharpValueOption<TimelineNodePtr> matchValue, Unit unitVar)
    {
        var v = matchValue.Value;
        Simulation.SimulationPtr simPtr = TimelineModule.convertToSimPtr(dataset.timelineGrid.timelineView.shared, TimelineModule.convertToEventPtr(v));
        Gantt.GanttViewState ganttState = Gantt.moveSelectedRowDown(dataset.simulation, dataset.timelineGrid, simPtr, dataset.timelineViewState, model.timelineGrid, model.dailyCapacities);

        return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(FSharpFunc<Gantt.GanttViewState, Gantt.GanttViewState>.InvokeFast(WbsTrees.isSameObject<Gantt.GanttViewState>(), ganttState, dataset.timelineViewState) ? model : new Program.Model(model.previousTitleBeforeCancellation, model.isSimulating, model.progressMessages, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.activitiesPerPartition, dataset.delaysPerPartition, dataset.timelinePartitionScheme, dataset.simulationParameters, dataset.timelineGrid, dataset.initialTimelineView, dataset.simulation, dataset.timelinePartitions, dataset.simWithLog, ganttState, dataset.lastTimelineDetailsClicked, dataset.activityFindState)), model.timelineGrid, model.savedGanttWidthRatio, model.savedGridSplitterPosition, model.ganttIntervalWidth, model.barHeightCoordinates, model.dailyCapacities, model.selectedSimulationId, model.backwardPassSettings, model.simulatingDatasetId, model.calendarUnit, model.takenColumns, model.availableColumns, model.pastWorkspaces, model.futureWorkspaces, model.undoActionNames, model.redoActionNames), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
    }

    internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
    moveSelectedRowUp(Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, FSharpValueOption<TimelineNodePtr> matchValue, Unit unitVar)
    {
        var v = matchValue.Value;
        Simulation.SimulationPtr simPtr = TimelineModule.convertToSimPtr(dataset.timelineGrid.timelineView.shared, TimelineModule.convertToEventPtr(v));
        Gantt.GanttViewState ganttState = Gantt.moveSelectedRowUp(dataset.simulation, dataset.timelineGrid, simPtr, dataset.timelineViewState, model.timelineGrid, model.dailyCapacities);
        return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(FSharpFunc<Gantt.GanttViewState, Gantt.GanttViewState>.InvokeFast(WbsTrees.isSameObject<Gantt.GanttViewState>(), ganttState, dataset.timelineViewState) ? model : new Program.Model(model.previousTitleBeforeCancellation, model.isSimulating, model.progressMessages, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.activitiesPerPartition, dataset.delaysPerPartition, dataset.timelinePartitionScheme, dataset.simulationParameters, dataset.timelineGrid, dataset.initialTimelineView, dataset.simulation, dataset.timelinePartitions, dataset.simWithLog, ganttState, dataset.lastTimelineDetailsClicked, dataset.activityFindState)), model.timelineGrid, model.savedGanttWidthRatio, model.savedGridSplitterPosition, model.ganttIntervalWidth, model.barHeightCoordinates, model.dailyCapacities, model.selectedSimulationId, model.backwardPassSettings, model.simulatingDatasetId, model.calendarUnit, model.takenColumns, model.availableColumns, model.pastWorkspaces, model.futureWorkspaces, model.undoActionNames, model.redoActionNames), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
    }

    internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
    changeSelectedActivitySubView(Model model, Da.Shared.SelectedActivityDetailsSubView subView, Annotations.DatasetModel<Gantt.GanttViewState> dataset, FSharpValueOption<TimelineNodePtr> matchValue, Unit unitVar)
    {
        var v = matchValue.Value;
        Simulation.SimulationPtr simPtr = TimelineModule.convertToSimPtr(dataset.timelineGrid.timelineView.shared, TimelineModule.convertToEventPtr(v));
        Gantt.GanttViewState ganttState = Gantt.changeSelectedActivitySubView(dataset.simulation, dataset.timelineGrid, simPtr, dataset.timelineViewState, model.dailyCapacities, subView);

        return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(new Program.Model(model.previousTitleBeforeCancellation, model.isSimulating, model.progressMessages, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.activitiesPerPartition, dataset.delaysPerPartition, dataset.timelinePartitionScheme, dataset.simulationParameters, dataset.timelineGrid, dataset.initialTimelineView, dataset.simulation, dataset.timelinePartitions, dataset.simWithLog, ganttState, dataset.lastTimelineDetailsClicked, dataset.activityFindState)), model.timelineGrid, model.savedGanttWidthRatio, model.savedGridSplitterPosition, model.ganttIntervalWidth, model.barHeightCoordinates, model.dailyCapacities, model.selectedSimulationId, model.backwardPassSettings, model.simulatingDatasetId, model.calendarUnit, model.takenColumns, model.availableColumns, model.pastWorkspaces, model.futureWorkspaces, model.undoActionNames, model.redoActionNames), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
    }

    internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
    clearActivityToFind(Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, Unit unitVar)
    {
        if (dataset.activityFindState.findAnotherRequested)
        {
            dataset.simWithLog.simulation.SetHighlightedVertex(FSharpValueOption<int>.ValueNone, true);
            int? matchValue = null;
            model.timelineGrid.SetHighlightedRow(matchValue, true);
        }

        Annotations.ActivityFindState activityFindState = new Annotations.ActivityFindState(dataset.activityFindState.findAnotherRequested, dataset.activityFindState.disableHighlightBecauseSaving, FSharpValueOption<Annotations.ActivityToFind>.ValueNone);

        return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(new Program.Model(model.previousTitleBeforeCancellation, model.isSimulating, model.progressMessages, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.activitiesPerPartition, dataset.delaysPerPartition, dataset.timelinePartitionScheme, dataset.simulationParameters, dataset.timelineGrid, dataset.initialTimelineView, dataset.simulation, dataset.timelinePartitions, dataset.simWithLog, dataset.timelineViewState, dataset.lastTimelineDetailsClicked, activityFindState)), model.timelineGrid, model.savedGanttWidthRatio, model.savedGridSplitterPosition, model.ganttIntervalWidth, model.barHeightCoordinates, model.dailyCapacities, model.selectedSimulationId, model.backwardPassSettings, model.simulatingDatasetId, model.calendarUnit, model.takenColumns, model.availableColumns, model.pastWorkspaces, model.futureWorkspaces, model.undoActionNames, model.redoActionNames), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
    }

    internal static TaskBuilder.Step<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    resimulateForBackwardPassTarget(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, IProgress<DelayCalculation.CalculationProgress> progress, Helpers.CancellationSession cancellationSession, Simulation.SimulationParameters simParams, Da.Shared.TimelinePartitionScheme partitionScheme, Unit _arg4)
    {
        dataset.simulation.Clear();

        return TaskBuilder.Step<Types.Cancellable<DelayCalculation.PartitionedDataset>>.NewReturn(DelayCalculation.resimulationPipeline(cancellationSession.token, progress, appCtx, dataset.simulation, simParams, model.backwardPassSettings, partitionScheme, dataset.timelineGrid.timelineView));
    }

    internal static Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    runBackwardPassTargetResimulation(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, Drarotro.Scheduling.Engine.BackwardPassTarget newTarget, IProgress<DelayCalculation.CalculationProgress> progress, Task ganttStoppingTask, Unit unitVar0)
    {
        return TaskBuilder.run<Types.Cancellable<DelayCalculation.PartitionedDataset>>(
            new kl(appCtx, model, dataset,
                newTarget, progress, ganttStoppingTask));
    }

    internal static Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    startBackwardPassTargetResimulation(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, Drarotro.Scheduling.Engine.BackwardPassTarget newTarget, Unit unitVar0)
    {
        IProgress<DelayCalculation.CalculationProgress> progress = new Progress<DelayCalculation.CalculationProgress>(new ki(model).Invoke);
        var ganttStoppingTask = dataset.timelineViewState.computationToken.StopProcessingRequestsAndClearQueue();

        Func<Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>> action
            = new km(appCtx, model, dataset, newTarget, progress, ganttStoppingTask).Invoke;

        return Task.Run(action);
    }

    internal static TaskBuilder.Step<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    resimulateForNearCriticalThreshold(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, IProgress<DelayCalculation.CalculationProgress> progress, Helpers.CancellationSession cancellationSession, Simulation.SimulationParameters simParams, Da.Shared.TimelinePartitionScheme partitionScheme, Unit _arg6)
    {
        dataset.simulation.Clear();

        return TaskBuilder.Step<Types.Cancellable<DelayCalculation.PartitionedDataset>>.NewReturn(DelayCalculation.resimulationPipeline(cancellationSession.token, progress, appCtx, dataset.simulation, simParams, model.backwardPassSettings, partitionScheme, dataset.timelineGrid.timelineView));
    }

    internal static Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    runNearCriticalResimulation(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, int nearCriticalMaxMinutes, IProgress<DelayCalculation.CalculationProgress> progress, Task ganttStoppingTask, Unit unitVar0)
    {
        return TaskBuilder.run<Types.Cancellable<DelayCalculation.PartitionedDataset>>(
            new kx(appCtx, model, dataset,
                nearCriticalMaxMinutes, progress, ganttStoppingTask));
    }

    internal static Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    startNearCriticalResimulation(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, int nearCriticalMaxMinutes, Unit unitVar0)
    {
        IProgress<DelayCalculation.CalculationProgress> progress = new Progress<DelayCalculation.CalculationProgress>(new ku(model).Invoke);
        var ganttStoppingTask = dataset.timelineViewState.computationToken.StopProcessingRequestsAndClearQueue();

        Func<Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>> action
            = new ky(appCtx, model, dataset, nearCriticalMaxMinutes, progress, ganttStoppingTask).Invoke;

        return Task.Run(action);
    }

    internal static TaskBuilder.Step<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    resimulateForSimulationParameters(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, Simulation.SimulationParameters simParams, IProgress<DelayCalculation.CalculationProgress> progress, Helpers.CancellationSession cancellationSession, Da.Shared.TimelinePartitionScheme partitionScheme, Unit _arg8)
    {
        dataset.simulation.Clear();

        return TaskBuilder.Step<Types.Cancellable<DelayCalculation.PartitionedDataset>>.NewReturn(DelayCalculation.resimulationPipeline(cancellationSession.token, progress, appCtx, dataset.simulation, simParams, model.backwardPassSettings, partitionScheme, dataset.timelineGrid.timelineView));
    }

    internal static Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    runSimulationParametersResimulation(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, Simulation.SimulationParameters simParams, IProgress<DelayCalculation.CalculationProgress> progress, Task ganttStoppingTask, Unit unitVar0)
    {
        return TaskBuilder.run<Types.Cancellable<DelayCalculation.PartitionedDataset>>(
            new li(appCtx, model, dataset,
                simParams, progress, ganttStoppingTask));
    }

    internal static Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>
    startSimulationParametersResimulation(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, Simulation.SimulationParameters simParams, Unit unitVar0)
    {
        IProgress<DelayCalculation.CalculationProgress> progress = new Progress<DelayCalculation.CalculationProgress>(new lf(model).Invoke);
        var ganttStoppingTask = dataset.timelineViewState.computationToken.StopProcessingRequestsAndClearQueue();

        Func<Task<Types.Cancellable<DelayCalculation.PartitionedDataset>>> action
            = new lj(appCtx, model, dataset, simParams, progress, ganttStoppingTask).Invoke;

        return Task.Run(action);
    }
}
