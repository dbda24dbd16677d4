/*
 * Dataset update steps for an Elmish-style loop, each returning the new model with a command list.
 * Applying analysis settings writes three settings to the database, shows the calculation-progress
 * modal and starts an async reanalysis. That reanalysis ends either in a completion message or in
 * a cancellation that restores the analysis settings. On completion, applyReanalysisResult builds
 * SimulationSettings from the settings view model and hands them to applyReanalysis, which
 * rebuilds the dataset and refills the timeline and table-of-contents list boxes.
 * updateAnnotationPages swaps in new annotation pages, and the runOnSelectedNode helpers forward
 * work only when a timeline node is selected.
 */
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TimelineNodeSelection = System.ValueTuple<Microsoft.FSharp.Core.FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>;
using MsgCmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Da {

public static partial class Program {
    /// <summary>
    /// Target and nearCriticalMax come from the parameters the current partition was simulated
    /// with, but the three progress options come from the pending settings view model, so only
    /// those three change here.
    /// </summary>
    static Tuple<Model, MsgCmd> applyAnalysisSettings(Types.ApplicationContext appCtx, Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
        var parameters = dataset.partitioned.simulated.simulationParameters;
        var pendingSettings = dataset.simulationSettings.settingsVM;
        var simParams = new Simulation.SimulationParameters(parameters.target, parameters.nearCriticalMax,
            pendingSettings.ActivityProgressMode,
            pendingSettings.TreatIrregularActualsAsProgress,
            pendingSettings.UseSyntheticActuals);
        // Each option is saved under its own key before analysis starts, with the booleans stored
        // as the strings "true" or "false".
        Database.tryWriteDatasetSetting(appCtx.database, dataset.id, "activity progress mode (RD changes)", Serialization.ActivityProgressMode.serialize(simParams.progressMode));
        Database.tryWriteDatasetSetting(appCtx.database, dataset.id, "treat irregular actuals as progress", simParams.treatIrregularActualsAsProgress ? "true" : "false");
        Database.tryWriteDatasetSetting(appCtx.database, dataset.id, "create synthetic actuals", simParams.createSyntheticActuals ? "true" : "false");
        // The modal switches at once while the async work runs. That work first waits for the
        // Gantt controller to stop processing and reports progress into
        // model.calculationProgressVM. The null is the unit argument. A result goes through
        // toReanalysisMsg and an exception becomes ErrorOccurred.
        return Tuple.Create(
            withEditedDataset(model, ModalDisplay.CalculationProgress, dataset),
            Elmish.Cmd.OfAsync.either<Unit, Types.Cancellable<DelayCalculation.PartitionedDataset>, Msg>(
                FuncConvert.FromFunc<Unit, FSharpAsync<Types.Cancellable<DelayCalculation.PartitionedDataset>>>(x => FSharpAsync.AwaitTask(analyseDataset(appCtx, model, dataset, simParams, new System.Progress<DelayCalculation.CalculationProgress>(model.calculationProgressVM.UpdateProperties), model.ganttSelectedActivityDetailsController.WaitForGanttToStopProcessing()))),
                null,
                FuncConvert.FromFunc<Types.Cancellable<DelayCalculation.PartitionedDataset>, Msg>(toReanalysisMsg),
                FuncConvert.FromFunc<Exception, Msg>(Msg.NewErrorOccurred)));
    }

    /// <summary>
    /// A Complete result carries the reanalysed partition. Any other case is treated as cancelled
    /// and asks for the analysis settings to be restored.
    /// </summary>
    static Msg toReanalysisMsg(Types.Cancellable<DelayCalculation.PartitionedDataset> partitioned) {
        if (partitioned is Types.Cancellable<DelayCalculation.PartitionedDataset>.Complete complete) {
            return Msg.NewReanalysisCompletedAfterAnalysisSettingsUpdated(complete.Item);
        }
        return Msg.NewCancelDatasetProcessing(RestorationStep.RestoreAnalysisSettings);
    }

    /// <summary>
    /// Pairs the node's data date, as a present value, with its node id, and tells the list box to
    /// reuse the offset stored before it was cleared.
    /// </summary>
    static TimelineNodeSelection toNodeSelection(TimelineNodePtr nodePtr) {
        return new TimelineNodeSelection(FSharpValueOption<int>.NewValueSome(nodePtr.dataDate), false, nodePtr.nodeId, Controls.SuperListBoxSelectionOffsetMode.UseStoredOffset);
    }

    /// <summary>
    /// Target, target handle and near-critical fields are copied from the existing settings, while
    /// the three progress options come from the view model that was just applied.
    /// </summary>
    static Tuple<Model, MsgCmd> applyReanalysisResult(Types.ApplicationContext appCtx, Model model, DelayCalculation.PartitionedDataset partitioned, Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
        var settings = dataset.simulationSettings;
        var simulationSettings = new Annotations.SimulationSettings(settings.target, settings.targetHandle, settings.isEditingNearCritical, settings.nearCriticalMaxHours,
            settings.settingsVM.ActivityProgressMode,
            settings.settingsVM.TreatIrregularActualsAsProgress,
            settings.settingsVM.UseSyntheticActuals, settings.settingsVM);
        return applyReanalysis(appCtx, model, partitioned, dataset, simulationSettings);
    }

    // The dataset reanalysed (partitioned) with the given settings: the timeline refilled, the node that corresponds to the
    // one selected selected again, the Gantt, the report and the annotations renewed (applyReanalysisResult and, with the
    // dataset's own settings, gotoFilteredActivitiesAfterAnalysis).
    static Tuple<Model, MsgCmd> applyReanalysis(Types.ApplicationContext appCtx, Model model, DelayCalculation.PartitionedDataset partitioned, Annotations.DatasetModel<Gantt.GanttViewState> dataset, Annotations.SimulationSettings simulationSettings) {
        // ValueNone when no node in the new timeline corresponds to the previous selection.
        var correspondingNode = getCorrespondingNodeInNewTimeline(dataset, partitioned);

        // Reads element 0 of periodRoots with no length check, so the new timeline must have at
        // least one period root.
        TimelineEventPtr firstEventPtr() {
            var firstRoot = partitioned.timeline.periodRoots.rawArrayUnsafe[0];
            return TimelineModule.convertToEventPtr(new TimelineNodePtr(partitioned.timeline, firstRoot.id, TimelineModule.getStartInstant(firstRoot)));
        }

        // The selected node and node details are reset here, while instant, target finish and
        // revision sort keys carry over. The selection comes back later through the
        // SelectTimelineNode command.
        var t = dataset.timelineState;
        var timelineState = new Annotations.TimelineState(FSharpValueOption<TimelineNodePtr>.ValueNone, firstEventPtr(), t.instant, t.targetFinish, t.revisionSortKeys,
            Annotations.TimelineNodeDetailsModule.noNodeDetails);
        // The Gantt view is updated for the corresponding node's event, or for the first event
        // when no node corresponds.
        var currentEvent = correspondingNode.IsSome
            ? TimelineModule.convertToEventPtr(correspondingNode.Item)
            : firstEventPtr();
        var ganttViewState = Gantt.updateViewStateAfterReanalysis(model.ganttController, partitioned, FSharpValueOption<TimelineEventPtr>.NewValueSome(currentEvent), dataset.ganttView);
        var n = dataset.networkView;
        var a = n.annotations;
        // The annotation state gets a new Guid as its set id, while its pages, selected page index
        // and page cache carry over unchanged.
        var networkView = new Annotations.NetworkViewState(n.isLegendPaneExpanded, n.colorsMode, n.labelsMode,
            new Annotations.AnnotationState(a.show, Guid.NewGuid(), a.pages, a.selectedPageIdx, a.cachedSelectedPageByTimelineNode), n.renderInputs, n.chainCodeOnlyLabelCache, n.chainCodeAndNameLabelCache);
        // The report is compiled from the new partition, passing the current report view model in.
        var report = Da.Report.Core.compileReport(appCtx.database, dataset.scheduleCache, dataset.id, dataset.name, FSharpValueOption<Da.Report.Core.ReportDataVM>.NewValueSome(dataset.reportView.vm), partitioned);
        var newDataset = new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, simulationSettings, dataset.unifiedSchedule,
            partitioned, timelineState, dataset.scheduleCache, report, networkView, ganttViewState, dataset.scheduleElementViews, dataset.activityFind);
        // This dictionary is the same instance the new network view holds, so clearing it also
        // empties the new dataset's cache. Its keys are node ids from the timeline being replaced.
        dataset.networkView.annotations.cachedSelectedPageByTimelineNode.Clear();
        // Collapsed nodes are read from the old timeline, so that nodes in those sets stay
        // collapsed when the new timeline is added to the list box.
        var collapsedNodes = TimelineModule.getCollapsedNodes(dataset.partitioned.timeline);
        // The offset must be stored before Clear so that UseStoredOffset in toNodeSelection can
        // restore it.
        model.timelineListBox.StoreCurrentSelectionOffset();
        model.timelineListBox.Clear();
        TimelineModule.addToListBox(model.timelineListBox, TimelineModule.IsCollapsedChoice.NewNodesInSetsAreCollapsed(collapsedNodes), timelineState.revisionSortKeys, partitioned.timeline);
        Da.Report.Core.fillTableOfContents(model.reportTableOfContentsListBox, report);
        // Stays ValueNone when no node corresponds, and the SelectTimelineNode message is sent
        // either way.
        var selection = ValueOption.Map(FuncConvert.FromFunc<TimelineNodePtr, TimelineNodeSelection>(toNodeSelection), correspondingNode);
        return Tuple.Create(
            withEditedDataset(model, ModalDisplay.NoModal, newDataset),
            Elmish.Cmd.OfFunc.result(Msg.NewSelectTimelineNode(selection)));
    }

    /// <summary>
    /// The page index is taken from the cache for the selected node's id, for example node 42
    /// cached at page 3 gives 3. It falls back to 0 when no node is selected or nothing is cached.
    /// </summary>
    internal static Tuple<Model, MsgCmd> updateAnnotationPages(Model model, Da.Shared.AnnotationPage[] annotationPages, Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
        var currentPage = UtilFs.ValueOption.getOrElse(0, ValueOption.Bind(
            FuncConvert.FromFunc<TimelineNodePtr, FSharpValueOption<int>>(nodePtr => dataset.networkView.annotations.cachedSelectedPageByTimelineNode.TryGetValue(nodePtr.nodeId, out var page) ? FSharpValueOption<int>.NewValueSome(page) : FSharpValueOption<int>.ValueNone),
            dataset.timelineState.selectedNode));
        var n = dataset.networkView;
        var a = n.annotations;
        // Unlike applyReanalysis, this keeps the existing set id.
        var annotationState = new Annotations.AnnotationState(a.show, a.setId, annotationPages, currentPage, a.cachedSelectedPageByTimelineNode);
        var newDataset = new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView,
            new Annotations.NetworkViewState(n.isLegendPaneExpanded, n.colorsMode, n.labelsMode, annotationState, n.renderInputs, n.chainCodeOnlyLabelCache, n.chainCodeAndNameLabelCache), dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
        // The current modal display is kept and no command is issued.
        return Tuple.Create(
            withEditedDataset(model, model.modalDisplay, newDataset),
            MsgCmd.Empty);
    }

    /// <summary>
    /// Calls handleSelectedNode with a null last argument only when a node is selected. Otherwise
    /// the model comes back unchanged with an empty command.
    /// </summary>
    static Tuple<Model, MsgCmd> runOnSelectedNode(Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
        var selectedNode = dataset.timelineState.selectedNode;
        if (selectedNode.IsSome) {
            return handleSelectedNode(model, dataset, selectedNode, null);
        }
        return Tuple.Create(model, MsgCmd.Empty);
    }

    /// <summary>
    /// Same as runOnSelectedNode, but routes to handleSelectedNodeSecondary.
    /// </summary>
    static Tuple<Model, MsgCmd> runOnSelectedNodeSecondary(Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
        var selectedNode = dataset.timelineState.selectedNode;
        if (selectedNode.IsSome) {
            return handleSelectedNodeSecondary(model, dataset, selectedNode, null);
        }
        return Tuple.Create(model, MsgCmd.Empty);
    }
}

}
