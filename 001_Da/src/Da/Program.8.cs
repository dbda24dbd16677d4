using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TimelineNodeSelection = System.ValueTuple<Microsoft.FSharp.Core.FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>;
using MsgCmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Da {

public static partial class Program {
    static Tuple<Model, MsgCmd> applyAnalysisSettings(Types.ApplicationContext appCtx, Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
        var simParams = dataset.Partitioned.Simulation.Parameters with {
            ActivityProgressMode = dataset.SimulationSettings.PendingSettings.ActivityProgressMode,
            TreatIrregularActualsAsProgress = dataset.SimulationSettings.PendingSettings.TreatIrregularActualsAsProgress,
            UseSyntheticActuals = dataset.SimulationSettings.PendingSettings.UseSyntheticActuals
        };
        Database.tryWriteDatasetSetting(appCtx.DatabaseMetadata, dataset.DatasetId, "activity progress mode (RD changes)", Serialization.ActivityProgressMode.serialize(simParams.ActivityProgressMode));
        Database.tryWriteDatasetSetting(appCtx.DatabaseMetadata, dataset.DatasetId, "treat irregular actuals as progress", simParams.TreatIrregularActualsAsProgress ? "true" : "false");
        Database.tryWriteDatasetSetting(appCtx.DatabaseMetadata, dataset.DatasetId, "create synthetic actuals", simParams.UseSyntheticActuals ? "true" : "false");
        return Tuple.Create(
            model with { ModalDisplay = ModalDisplay.CalculationProgress },
            Elmish.Cmd.OfAsync.either<Unit, Types.Cancellable<DelayCalculation.PartitionedDataset>, Msg>(
                FuncConvert.FromFunc<Unit, FSharpAsync<Types.Cancellable<DelayCalculation.PartitionedDataset>>>(x => awaitReanalysisTask(startReanalysisTask(appCtx, model, dataset, simParams, x))),
                null,
                FuncConvert.FromFunc<Types.Cancellable<DelayCalculation.PartitionedDataset>, Msg>(toReanalysisMsg),
                FuncConvert.FromFunc<Exception, Msg>(Msg.NewErrorOccurred)));
    }

    static Msg toReanalysisMsg(Types.Cancellable<DelayCalculation.PartitionedDataset> partitioned) {
        if (partitioned is Types.Cancellable<DelayCalculation.PartitionedDataset>.Complete complete) {
            return Msg.NewReanalysisCompletedAfterAnalysisSettingsUpdated(complete.Item);
        }
        return Msg.NewCancelDatasetProcessing(RestorationStep.RestoreAnalysisSettings);
    }

    static TimelineNodeSelection toNodeSelection(TimelineNodePtr nodePtr) {
        return new TimelineNodeSelection(FSharpValueOption<int>.NewValueSome(nodePtr.Instant), false, nodePtr.NodeId, Controls.SuperListBoxSelectionOffsetMode.PreserveStoredOffset);
    }

    static Tuple<Model, MsgCmd> applyReanalysisResult(Types.ApplicationContext appCtx, Model model, DelayCalculation.PartitionedDataset partitioned, Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
        var simulationSettings = dataset.SimulationSettings with {
            ActivityProgressMode = dataset.SimulationSettings.PendingSettings.ActivityProgressMode,
            TreatIrregularActualsAsProgress = dataset.SimulationSettings.PendingSettings.TreatIrregularActualsAsProgress,
            UseSyntheticActuals = dataset.SimulationSettings.PendingSettings.UseSyntheticActuals
        };
        var correspondingNode = getCorrespondingNodeInNewTimeline(dataset, partitioned);

        TimelineEventPtr firstEventPtr() {
            var firstRoot = partitioned.Timeline.periodRoots.rawArrayUnsafe[0];
            return TimelineModule.convertToEventPtr(new TimelineNodePtr(partitioned.Timeline, firstRoot.Id, TimelineModule.getStartInstant(firstRoot)));
        }

        var timelineState = dataset.TimelineState with {
            SelectedNode = FSharpValueOption<TimelineNodePtr>.ValueNone,
            CurrentEvent = firstEventPtr(),
            Details = Annotations.TimelineNodeDetailsModule.empty
        };
        var currentEvent = correspondingNode.IsSome
            ? TimelineModule.convertToEventPtr(correspondingNode.Value)
            : firstEventPtr();
        var ganttViewState = Gantt.updateViewStateAfterReanalysis(model.GanttChart, partitioned, FSharpValueOption<TimelineEventPtr>.NewValueSome(currentEvent), dataset.GanttViewState);
        var networkView = dataset.NetworkView with {
            AnnotationState = dataset.NetworkView.AnnotationState with { Revision = Guid.NewGuid() }
        };
        var compiledReport = Da.Report.Core.compileReport(appCtx.DatabaseMetadata, dataset.Cache, dataset.DatasetId, dataset.Name, FSharpValueOption<Da.Report.Core.ReportDataVM>.NewValueSome(dataset.Report.ViewModel), partitioned);
        var report = compiledReport with { UserSettings = dataset.Report.UserSettings, UserNotes = dataset.Report.UserNotes };
        var newDataset = dataset with {
            SimulationSettings = simulationSettings,
            Partitioned = partitioned,
            TimelineState = timelineState,
            Report = report,
            NetworkView = networkView,
            GanttViewState = ganttViewState
        };
        dataset.NetworkView.AnnotationState.PageByNode.Clear();
        var collapsedNodes = TimelineModule.getCollapsedNodes(dataset.Partitioned.Timeline);
        model.TimelineListBox.StoreCurrentSelectionOffset();
        model.TimelineListBox.Clear();
        TimelineModule.addToListBox(model.TimelineListBox, TimelineModule.IsCollapsedChoice.NewNodesInSetsAreCollapsed(collapsedNodes), timelineState.DisplayOptions, partitioned.Timeline);
        var selection = ValueOption.Map(FuncConvert.FromFunc<TimelineNodePtr, TimelineNodeSelection>(toNodeSelection), correspondingNode);
        return Tuple.Create(
            model with {
                ModalDisplay = ModalDisplay.NoModal,
                Dataset = FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(newDataset)
            },
            Elmish.Cmd.OfFunc.result(Msg.NewSelectTimelineNode(selection)));
    }

    internal static Tuple<Model, MsgCmd> updateAnnotationPages(Model model, Da.Shared.AnnotationPage[] annotationPages, Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
        var currentPage = UtilFs.ValueOption.getOrElse(0, ValueOption.Bind(
            FuncConvert.FromFunc<TimelineNodePtr, FSharpValueOption<int>>(nodePtr => UtilFs.General.tryGetValue(dataset.NetworkView.AnnotationState.PageByNode, nodePtr.NodeId)),
            dataset.TimelineState.SelectedNode));
        var annotationState = dataset.NetworkView.AnnotationState with { Pages = annotationPages, CurrentPage = currentPage };
        var newDataset = dataset with { NetworkView = dataset.NetworkView with { AnnotationState = annotationState } };
        return Tuple.Create(
            model with { Dataset = FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(newDataset) },
            MsgCmd.Empty);
    }

    static Tuple<Model, MsgCmd> runOnSelectedNode(Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
        var selectedNode = dataset.TimelineState.SelectedNode;
        if (selectedNode.IsSome) {
            return handleSelectedNode(model, dataset, selectedNode, null);
        }
        return Tuple.Create(model, MsgCmd.Empty);
    }

    static Tuple<Model, MsgCmd> runOnSelectedNodeSecondary(Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
        var selectedNode = dataset.TimelineState.SelectedNode;
        if (selectedNode.IsSome) {
            return handleSelectedNodeSecondary(model, dataset, selectedNode, null);
        }
        return Tuple.Create(model, MsgCmd.Empty);
    }
}

}
