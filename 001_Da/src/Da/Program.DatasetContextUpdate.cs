/*
 * These closures each take the loaded dataset and return the next application model together with
 * an Elmish command list. They serve as the dataset-dependent branches of the update loop. Models
 * and dataset records are immutable and rebuilt by copying every constructor argument except the
 * ones being changed. Some steps also mutate objects that the model only references, such as the
 * export view model, the timeline list box and the annotation page cache. The Gantt export flow
 * asks before overwriting files, starts a worker task and turns its outcome into a message. A
 * separate finish step stops the export and may open the folder, and a hide step clears the result
 * and drops the modal. Other steps toggle network legend and annotation visibility, repartition
 * the timeline, and expand or collapse WBS nodes.
 */
using System;
using System.Collections.Generic;
using Elmish;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da;

public static partial class Program
{
  internal sealed partial class DatasetContextUpdate : FSharpFunc<global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>, global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>>
  {
    /// <summary>
    /// Starts a Gantt export in three stages: check for overwrites, confirm, then launch. A failed
    /// directory scan or a declined prompt returns the model unchanged with no commands. Otherwise
    /// the export runs on the thread pool, and the command awaits it. Success becomes a completion
    /// message and an exception becomes an error message. The model itself is returned unchanged
    /// even when the export starts. All visible export state lives on the mutable export view
    /// model.
    /// </summary>
    public override global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>> Invoke(global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState> dataset)
    {
      // ValueNone means the directory could not be scanned, as the next branch shows by reporting
      // DirectoryOverwriteScanFailed. ValueSome carries the number of existing files the export
      // would replace, which may be zero.
      FSharpValueOption<int> numberOfExportFilesToOverwrite = Gantt.getNumberOfExportFilesToOverwrite(dataset.partitioned, dataset.timelineState.selectedTimelineEventPtr, dataset.ganttView.exportVM);
      // True only when the export may go ahead: the scan succeeded and either nothing is
      // overwritten or the user pressed OK.
      bool flag;
      if (numberOfExportFilesToOverwrite.IsNone)
      {
        // Reports the scan failure as a completed result carrying an error, so the view model
        // shows the failure without any export ever having started.
        dataset.ganttView.exportVM.SetResult(global::Da.Types.Cancellable<FSharpValueOption<Gantt.ExportError>>.NewComplete(FSharpValueOption<Gantt.ExportError>.NewValueSome(Gantt.ExportError.DirectoryOverwriteScanFailed)));
        flag = false;
      }
      else if (numberOfExportFilesToOverwrite.Value > 0)
      {
        // Blocks on a modal Warning box until the user answers. Only OK proceeds; Cancel, or
        // closing the box, yields false. For example, a count of 3 puts 3 into the question, and
        // pressing OK sets the flag to true.
        flag = System.Windows.MessageBox.Show(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("That directory contains %P() file(s) that will be overwritten by this export. Proceed?", new object[1]
        {
          (object) numberOfExportFilesToOverwrite.Value
        }, null)), "Warning", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Exclamation) == System.Windows.MessageBoxResult.OK;
      }
      else
        flag = true;
      // A declined prompt or failed scan ends here with the same model and an empty command list,
      // so nothing further is dispatched.
      if (!flag)
        return new Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>(model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>.Empty);
      // Puts the view model into its exporting state before any progress reports or the worker
      // task exist, so the first report arrives for an export already started.
      dataset.ganttView.exportVM.StartExport();
      // A Progress<int> posts each report through the synchronization context captured at
      // construction. Building it here in the update step lets SetExportPercentComplete run on
      // that context rather than on the worker thread.
      IProgress<int> progress = (IProgress<int>) new Progress<int>(new Action<int>(new global::Da.Program.SetExportPercentComplete(dataset).Invoke));
      // Task.Run starts the export immediately on the thread pool, not when the command is later
      // executed. The task's result is the same Cancellable value that the completion message
      // carries.
      var result1 = System.Threading.Tasks.Task.Run(new Func<global::Da.Types.Cancellable<FSharpValueOption<Gantt.ExportError>>>(new global::Da.Program.RunGanttExport(appCtx, model, dataset, progress).Invoke));
      // Cmd.OfAsync.either runs AwaitGanttExport with a unit argument and dispatches one message.
      // The task's result maps through ToGanttExportCompleteMsg, and a thrown exception maps
      // through ToErrorOccurredMsg.
      return new Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>(model, Cmd.OfAsync.either<Unit, global::Da.Types.Cancellable<FSharpValueOption<Gantt.ExportError>>, global::Da.Program.Msg>(new global::Da.Program.AwaitGanttExport(result1), (Unit) null, (FSharpFunc<global::Da.Types.Cancellable<FSharpValueOption<Gantt.ExportError>>, global::Da.Program.Msg>) global::Da.Program.ToGanttExportCompleteMsg.Instance, (FSharpFunc<Exception, global::Da.Program.Msg>) global::Da.Program.ToErrorOccurredMsg.Instance));
    }
  }

  /// <summary>
  /// Closes out a finished export, given the model to return and the export's Cancellable outcome.
  /// </summary>
  [global::System.Serializable]
  internal sealed class FinishGanttExport : FSharpFunc<global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>, global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>>
  {
    /// <summary>
    /// Returned untouched by Invoke; this step changes only the export view model and, possibly,
    /// launches Explorer.
    /// </summary>
    public global::Da.Program.Model model;
    /// <summary>
    /// Outcome of the worker task. A Complete case holds ValueNone on success or ValueSome with the
    /// export error.
    /// </summary>
    public global::Da.Types.Cancellable<FSharpValueOption<Gantt.ExportError>> result;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal FinishGanttExport(global::Da.Program.Model model, global::Da.Types.Cancellable<FSharpValueOption<Gantt.ExportError>> result)
    {
      this.model = model;
      this.result = result;
    }

    /// <summary>
    /// Stops the export on the view model with the captured outcome. Then, if that outcome is a
    /// successful completion and auto-open is set, shows the export directory in Explorer.
    /// </summary>
    public override global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>> Invoke(global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState> dataset)
    {
      // The view model receives every outcome, including error and non-Complete cases, before
      // anything else is inspected.
      dataset.ganttView.exportVM.StopExport(this.result);
      global::Da.Types.Cancellable<FSharpValueOption<Gantt.ExportError>> result = this.result;
      // Only a Complete outcome can lead to opening the folder; any other Cancellable case skips
      // straight to the return.
      if (result is global::Da.Types.Cancellable<FSharpValueOption<Gantt.ExportError>>.Complete complete)
      {
        FSharpValueOption<Gantt.ExportError> item = complete.item;
        // Success is signalled by the absence of an error. For example, Complete(ValueSome
        // DirectoryOverwriteScanFailed) does not open the folder, while Complete(ValueNone) with
        // AutoOpen true does.
        if (item.IsNone && dataset.ganttView.exportVM.AutoOpen)
        {
          // A failure to launch Explorer is swallowed, so it can never turn a finished export into
          // an error or an exception out of the update.
          try
          {
            // The directory is wrapped in double quotes so a path containing spaces reaches
            // Explorer as one argument. For example, C:\My Exports becomes "C:\My Exports".
            System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo("explorer.exe", "\"" + dataset.ganttView.exportVM.ExportDirectory + "\"");
            processStartInfo.UseShellExecute = true;
            // With shell execution, Start may return null when no new process handle is produced.
            // Disposing only releases this handle; the launched window keeps running.
            global::System.Diagnostics.Process process = global::System.Diagnostics.Process.Start(processStartInfo);
            if (process != null)
              process.Dispose();
          }
          catch (global::System.Exception)
          {
          }
        }
      }
      // Same model and no follow-up commands.
      return new Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>(this.model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>.Empty);
    }
  }

  /// <summary>
  /// Dismisses the export modal for the model it captures.
  /// </summary>
  [global::System.Serializable]
  internal sealed class HideGanttExport : FSharpFunc<global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>, global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>>
  {
    public global::Da.Program.Model model;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal HideGanttExport(global::Da.Program.Model model)
    {
      this.model = model;
    }

    public override global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>> Invoke(global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState> dataset)
    {
      // The result is cleared on the shared export view model first, so the dialog's stored
      // outcome does not linger for the next export.
      dataset.ganttView.exportVM.ClearResult();
      // Copies every model field, including the dataset option itself, except modalDisplay, which
      // becomes NoModal. No commands follow.
      return new Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>(new global::Da.Program.Model(this.model.title, this.model.paneStates, this.model.ganttColumns, global::Da.Program.ModalDisplay.NoModal, this.model.dataset, this.model.ganttController, this.model.ganttSelectedActivityDetailsController, this.model.ganttSelectedWbsNodeDetailsController, this.model.ganttPredecessorsController, this.model.ganttSuccessorsController, this.model.ganttSlimController, this.model.ganttScheduleDetailsController, this.model.timelineListBox, this.model.reportTableOfContentsListBox, this.model.screen, this.model.isNetworkScreenEnabled, this.model.openProjectModel, this.model.isShuttingDown, this.model.cancellationSessionManager, this.model.calculationProgressVM, this.model.newVersion), FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>.Empty);
    }
  }

  [global::System.Serializable]
  internal sealed partial class SetNetworkLabelsMode : FSharpFunc<global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>, global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>>
  {
    /// <summary>
    /// Model and requested network labels mode captured for the dataset step.
    /// </summary>
    public global::Da.Program.Model model;
    public global::Da.Shared.LabelsMode mode;

    /// <summary>
    /// The constructor only stores its arguments; nothing happens until the closure is invoked with
    /// a dataset.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal SetNetworkLabelsMode(global::Da.Program.Model model, global::Da.Shared.LabelsMode mode)
    {
      this.model = model;
      this.mode = mode;
    }
  }

  [global::System.Serializable]
  internal sealed class SetLegendPaneExpanded : FSharpFunc<global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>, global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>>
  {
    /// <summary>
    /// Model to rebuild and the requested legend pane state.
    /// </summary>
    public global::Da.Program.Model model;
    public bool isExpanded;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal SetLegendPaneExpanded(global::Da.Program.Model model, bool isExpanded)
    {
      this.model = model;
      this.isExpanded = isExpanded;
    }

    /// <summary>
    /// Replaces only the network view's legend-pane flag, which occupies the first NetworkViewState
    /// slot, as ApplyPartitionScheme's use of isLegendPaneExpanded there shows. The dataset and
    /// model are then rebuilt around that new view, with no commands.
    /// </summary>
    public override global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>> Invoke(global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState> dataset)
    {
      global::Da.Annotations.NetworkViewState networkViewState1 = dataset.networkView;
      // Colors and labels modes, annotations, render inputs and both label caches are passed
      // through as the same references.
      global::Da.Annotations.NetworkViewState networkViewState2 = new global::Da.Annotations.NetworkViewState(this.isExpanded, networkViewState1.colorsMode, networkViewState1.labelsMode, networkViewState1.annotations, networkViewState1.renderInputs, networkViewState1.chainCodeOnlyLabelCache, networkViewState1.chainCodeAndNameLabelCache);
      return new Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>(new global::Da.Program.Model(this.model.title, this.model.paneStates, this.model.ganttColumns, this.model.modalDisplay, FSharpValueOption<global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>>.NewValueSome(new global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, networkViewState2, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind)), this.model.ganttController, this.model.ganttSelectedActivityDetailsController, this.model.ganttSelectedWbsNodeDetailsController, this.model.ganttPredecessorsController, this.model.ganttSuccessorsController, this.model.ganttSlimController, this.model.ganttScheduleDetailsController, this.model.timelineListBox, this.model.reportTableOfContentsListBox, this.model.screen, this.model.isNetworkScreenEnabled, this.model.openProjectModel, this.model.isShuttingDown, this.model.cancellationSessionManager, this.model.calculationProgressVM, this.model.newVersion), FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>.Empty);
    }
  }

  [global::System.Serializable]
  internal sealed partial class SetNetworkColorsMode : FSharpFunc<global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>, global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>>
  {
    /// <summary>
    /// Model and requested network colors mode captured for the dataset step.
    /// </summary>
    public global::Da.Program.Model model;
    public global::Da.Shared.ColorsMode mode;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal SetNetworkColorsMode(global::Da.Program.Model model, global::Da.Shared.ColorsMode mode)
    {
      this.model = model;
      this.mode = mode;
    }
  }

  /// <summary>
  /// Converts a timeline node pointer into the four-part selection payload used by
  /// SelectTimelineNode.
  /// </summary>
  [global::System.Serializable]
  internal sealed class NodePtrToTimelineSelection : FSharpFunc<TimelineNodePtr, ValueTuple<FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>>
  {
    /// <summary>
    /// The projection holds no state, so a single shared instance serves every call.
    /// </summary>
    internal static readonly global::Da.Program.NodePtrToTimelineSelection Instance = new global::Da.Program.NodePtrToTimelineSelection();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal NodePtrToTimelineSelection()
    {
    }

    /// <summary>
    /// For example, a pointer with data date 5 and node id 42 becomes (ValueSome 5, false, 42,
    /// UseStoredOffset). UseStoredOffset pairs with the offset that ApplyPartitionScheme stores
    /// before clearing the list box.
    /// </summary>
    public override ValueTuple<FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode> Invoke(TimelineNodePtr nodePtr)
    {
      return new ValueTuple<FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>(FSharpValueOption<int>.NewValueSome(nodePtr.dataDate), false, nodePtr.nodeId, Controls.SuperListBoxSelectionOffsetMode.UseStoredOffset);
    }
  }

  /// <summary>
  /// Re-partitions the loaded dataset's timeline under a new scheme.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ApplyPartitionScheme : FSharpFunc<global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>, global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>>
  {
    public global::Da.Program.Model model;
    public global::Da.Shared.TimelinePartitionScheme scheme;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ApplyPartitionScheme(global::Da.Program.Model model, global::Da.Shared.TimelinePartitionScheme scheme)
    {
      this.model = model;
      this.scheme = scheme;
    }

    /// <summary>
    /// Re-partitions the simulated data under the new scheme, selects the first period root,
    /// rebuilds the timeline list box, and then asks for the previously selected node to be
    /// reselected in the new timeline. The selection happens through a dispatched message, so it is
    /// handled by a later update after the list box has been refilled.
    /// </summary>
    public override global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>> Invoke(global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState> dataset)
    {
      // Runs synchronously inside the update with CancellationToken.None, so this partitioning
      // cannot be cancelled once begun.
      DelayCalculation.PartitionedDataset partitionedDataset1 = DelayCalculation.partitionDataset(System.Threading.CancellationToken.None, this.model.timelineListBox, this.scheme, dataset.partitioned._simulated);
      // The new timeline must have at least one period root; an empty array throws at index 0.
      TimelineNode timelineNode = partitionedDataset1._timeline.periodRoots.rawArrayUnsafe[0];
      // The default event is the first period root, addressed by its id and start instant.
      TimelineEventPtr eventPtr = TimelineModule.convertToEventPtr(new TimelineNodePtr(partitionedDataset1._timeline, timelineNode.id, TimelineModule.getStartInstant(timelineNode)));
      global::Da.Annotations.TimelineState timelineState1 = dataset.timelineState;
      // The first TimelineState field resets to ValueNone and the event pointer becomes the new
      // default. Instant, target finish, revision sort keys and node details carry over.
      global::Da.Annotations.TimelineState timelineState2 = new global::Da.Annotations.TimelineState(FSharpValueOption<TimelineNodePtr>.ValueNone, eventPtr, timelineState1.instant, timelineState1.targetFinish, timelineState1.revisionSortKeys, timelineState1.nodeDetails);
      global::Da.Annotations.NetworkViewState networkViewState1 = dataset.networkView;
      bool isExpanded = networkViewState1.isLegendPaneExpanded;
      global::Da.Shared.ColorsMode colorsMode = networkViewState1.colorsMode;
      global::Da.Shared.LabelsMode labelsMode = networkViewState1.labelsMode;
      global::Da.Annotations.AnnotationState oldAnnotationState = dataset.networkView.annotations;
      // A fresh Guid as set id marks this annotation state as distinct from the one built for the
      // previous partitioning. Visibility, pages, selected page and the cache reference are kept.
      global::Da.Annotations.AnnotationState annotationState = new global::Da.Annotations.AnnotationState(oldAnnotationState.show, Guid.NewGuid(), oldAnnotationState.pages, oldAnnotationState.selectedPageIdx, oldAnnotationState.cachedSelectedPageByTimelineNode);
      global::Da.Annotations.NetworkViewState networkViewState2 = new global::Da.Annotations.NetworkViewState(isExpanded, colorsMode, labelsMode, annotationState, networkViewState1.renderInputs, networkViewState1.chainCodeOnlyLabelCache, networkViewState1.chainCodeAndNameLabelCache);
      global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState> datasetModel = new global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, partitionedDataset1, timelineState2, dataset.scheduleCache, dataset.reportView, networkViewState2, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
      // The new annotation state shares this same dictionary, passed by reference above. Clearing
      // it through the old dataset therefore also empties the cache the new model sees, dropping
      // page choices keyed by old timeline nodes.
      dataset.networkView.annotations.cachedSelectedPageByTimelineNode.Clear();
      // Collapsed node sets are read from the old timeline, before the list box is cleared, so the
      // user's collapse choices carry over into the rebuilt list.
      CollapsedNodeKeySets<HashSet<int>, HashSet<ValueTuple<int, Simulation.IrregularActualsPhase>>, HashSet<ValueTuple<int, Simulation.IrregularActualsPhase, bool>>, HashSet<int>, HashSet<ValueTuple<int, SyntheticEventKind>>, HashSet<int>> choice = TimelineModule.getCollapsedNodes(dataset.partitioned._timeline);
      // Must precede Clear so the offset is taken from the selection that is about to be removed.
      // The selection later dispatched with UseStoredOffset relies on it.
      this.model.timelineListBox.StoreCurrentSelectionOffset();
      this.model.timelineListBox.Clear();
      // Refills the list box from the new timeline; nodes found in the old collapsed sets start
      // collapsed, and the old revision sort keys order them.
      TimelineModule.addToListBox(this.model.timelineListBox, TimelineModule.IsCollapsedChoice.NewNodesInSetsAreCollapsed(choice), timelineState1.revisionSortKeys, partitionedDataset1._timeline);
      // ValueNone when no node in the new timeline corresponds to the old selection; Map below
      // then also yields ValueNone, and that is what gets dispatched.
      FSharpValueOption<TimelineNodePtr> correspondingNodeInNewTimeline = global::Da.Program.getCorrespondingNodeInNewTimeline<global::Da.Gantt.GanttViewState>(dataset, partitionedDataset1);
      FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>> valueOption = ValueOption.Map<TimelineNodePtr, ValueTuple<FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>>(global::Da.Program.NodePtrToTimelineSelection.Instance, correspondingNodeInNewTimeline);
      // Cmd.OfFunc.result dispatches SelectTimelineNode with the mapped selection as soon as the
      // command runs.
      return new Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>(new global::Da.Program.Model(this.model.title, this.model.paneStates, this.model.ganttColumns, this.model.modalDisplay, FSharpValueOption<global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>>.NewValueSome(datasetModel), this.model.ganttController, this.model.ganttSelectedActivityDetailsController, this.model.ganttSelectedWbsNodeDetailsController, this.model.ganttPredecessorsController, this.model.ganttSuccessorsController, this.model.ganttSlimController, this.model.ganttScheduleDetailsController, this.model.timelineListBox, this.model.reportTableOfContentsListBox, this.model.screen, this.model.isNetworkScreenEnabled, this.model.openProjectModel, this.model.isShuttingDown, this.model.cancellationSessionManager, this.model.calculationProgressVM, this.model.newVersion), Cmd.OfFunc.result<global::Da.Program.Msg>(global::Da.Program.Msg.NewSelectTimelineNode(valueOption)));
    }
  }

  /// <summary>
  /// Turns delay annotations on or off for the view the current screen shows.
  /// </summary>
  [global::System.Serializable]
  internal sealed class SetDelayAnnotationsShown : FSharpFunc<global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>, global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>>
  {
    public global::Da.Types.ApplicationContext appCtx;
    public global::Da.Program.Model model;
    public bool show;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal SetDelayAnnotationsShown(global::Da.Types.ApplicationContext appCtx, global::Da.Program.Model model, bool show)
    {
      this.appCtx = appCtx;
      this.model = model;
      this.show = show;
    }

    /// <summary>
    /// Branches on the union tag of the current screen. Tag 2 rewrites the network view's
    /// annotation visibility. Tag 3 delegates to Gantt.setShowAnnotations, passing the application
    /// database and the dataset id. Any other tag keeps the dataset as it is. The model is always
    /// rebuilt with the resulting dataset and no commands.
    /// </summary>
    public override global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>> Invoke(global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState> dataset)
    {
      global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState> datasetModel;
      switch (this.model.screen.Tag)
      {
        case 2:
          global::Da.Annotations.AnnotationState annotationState1 = dataset.networkView.annotations;
          // Only the show flag changes; set id, pages, selected page and the page cache reference
          // are kept.
          global::Da.Annotations.AnnotationState annotationState2 = new global::Da.Annotations.AnnotationState(this.show, annotationState1.setId, annotationState1.pages, annotationState1.selectedPageIdx, annotationState1.cachedSelectedPageByTimelineNode);
          global::Da.Annotations.NetworkViewState networkViewState = dataset.networkView;
          global::Da.Annotations.NetworkViewState networkViewState1 = new global::Da.Annotations.NetworkViewState(networkViewState.isLegendPaneExpanded, networkViewState.colorsMode, networkViewState.labelsMode, annotationState2, networkViewState.renderInputs, networkViewState.chainCodeOnlyLabelCache, networkViewState.chainCodeAndNameLabelCache);
          datasetModel = new global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, networkViewState1, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
          break;
        case 3:
          // The Gantt view is replaced by whatever setShowAnnotations returns for this flag,
          // dataset id and current Gantt view.
          datasetModel = new global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, Gantt.setShowAnnotations(this.appCtx.database, dataset.id, this.show, dataset.ganttView), dataset.scheduleElementViews, dataset.activityFind);
          break;
        default:
          // An unrelated screen leaves the dataset reference unchanged, though the model is still
          // rebuilt around it below.
          datasetModel = dataset;
          break;
      }
      global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState> dataset2 = datasetModel;
      return new Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>(new global::Da.Program.Model(this.model.title, this.model.paneStates, this.model.ganttColumns, this.model.modalDisplay, FSharpValueOption<global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>>.NewValueSome(dataset2), this.model.ganttController, this.model.ganttSelectedActivityDetailsController, this.model.ganttSelectedWbsNodeDetailsController, this.model.ganttPredecessorsController, this.model.ganttSuccessorsController, this.model.ganttSlimController, this.model.ganttScheduleDetailsController, this.model.timelineListBox, this.model.reportTableOfContentsListBox, this.model.screen, this.model.isNetworkScreenEnabled, this.model.openProjectModel, this.model.isShuttingDown, this.model.cancellationSessionManager, this.model.calculationProgressVM, this.model.newVersion), FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>.Empty);
    }
  }

  /// <summary>
  /// Expands or collapses one WBS node in the dataset's tree view.
  /// </summary>
  [global::System.Serializable]
  internal sealed class UpdateWbsNodeExpansion : FSharpFunc<global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>, global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>>
  {
    public global::Da.Program.Model model;
    public bool isExpanded;
    public int id;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal UpdateWbsNodeExpansion(global::Da.Program.Model model, bool isExpanded, int id)
    {
      this.model = model;
      this.isExpanded = isExpanded;
      this.id = id;
    }

    /// <summary>
    /// Builds a new root WBS node view with the node's expansion set and swaps it into the schedule
    /// element views. If the network is colored by WBS, refreshes the vertex colors. Then returns
    /// the rebuilt model without commands.
    /// </summary>
    public override global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>> Invoke(global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState> dataset)
    {
      // setIsExpanded returns a new root view for node id; the per-node wbsNodeViews collection
      // below is kept as the same reference.
      WbsTrees.WbsNodeView wbsNodeView = WbsTrees.setIsExpanded(this.id, this.isExpanded, dataset.scheduleElementViews.rootWbsNodeView);
      global::Da.Annotations.ScheduleElementViews scheduleElementViews1 = dataset.scheduleElementViews;
      global::Da.Annotations.ScheduleElementViews scheduleElementViews2 = new global::Da.Annotations.ScheduleElementViews(scheduleElementViews1.activityViews, scheduleElementViews1.calendarViews, scheduleElementViews1.constraintViews, scheduleElementViews1.sortedCalendarViews, scheduleElementViews1.wbsNodeViews, wbsNodeView, scheduleElementViews1.timeColorer);
      global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState> dataset1 = new global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, scheduleElementViews2, dataset.activityFind);
      global::Da.Shared.ColorsMode colorsMode = dataset.networkView.colorsMode;
      // F# generic equality is used on the colors mode union; only the Wbs mode depends on the
      // expansion state, so the other modes skip the refresh.
      if (colorsMode.Equals(global::Da.Shared.ColorsMode.Wbs, LanguagePrimitives.GenericEqualityComparer))
        global::Da.Program.refreshNetworkVertexColors(dataset, (FSharpOption<DelayCalculation.PartitionedDataset>) null);
      return new Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>(new global::Da.Program.Model(this.model.title, this.model.paneStates, this.model.ganttColumns, this.model.modalDisplay, FSharpValueOption<global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>>.NewValueSome(dataset1), this.model.ganttController, this.model.ganttSelectedActivityDetailsController, this.model.ganttSelectedWbsNodeDetailsController, this.model.ganttPredecessorsController, this.model.ganttSuccessorsController, this.model.ganttSlimController, this.model.ganttScheduleDetailsController, this.model.timelineListBox, this.model.reportTableOfContentsListBox, this.model.screen, this.model.isNetworkScreenEnabled, this.model.openProjectModel, this.model.isShuttingDown, this.model.cancellationSessionManager, this.model.calculationProgressVM, this.model.newVersion), FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>.Empty);
    }
  }

  /// <summary>
  /// Projects an activity geometry to its box value, shared as a stateless singleton.
  /// </summary>
  [global::System.Serializable]
  internal sealed class BoxOfGeometry : FSharpFunc<Trees.ActivityGeometry, int>
  {
    internal static readonly global::Da.Program.BoxOfGeometry Instance = new global::Da.Program.BoxOfGeometry();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal BoxOfGeometry()
    {
    }

    public override int Invoke(Trees.ActivityGeometry geom)
    {
      return geom.box;
    }
  }

  /// <summary>
  /// Returns its argument unchanged (7 gives 7), for APIs that require a key or mapping function
  /// over ints.
  /// </summary>
  [global::System.Serializable]
  internal sealed class IntIdentity : FSharpFunc<int, int>
  {
    internal static readonly global::Da.Program.IntIdentity Instance = new global::Da.Program.IntIdentity();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal IntIdentity()
    {
    }

    public override int Invoke(int value)
    {
      return value;
    }
  }

  [global::System.Serializable]
  internal sealed partial class SetFindActivation : FSharpFunc<global::Da.Annotations.DatasetModel<global::Da.Gantt.GanttViewState>, global::System.Tuple<global::Da.Program.Model, FSharpList<FSharpFunc<FSharpFunc<global::Da.Program.Msg, Unit>, Unit>>>>
  {
    /// <summary>
    /// Model plus the two flags captured for the find activation step.
    /// </summary>
    public global::Da.Program.Model model;
    public bool openSearchAutomatically;
    public bool isActive;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal SetFindActivation(global::Da.Program.Model model, bool openSearchAutomatically, bool isActive)
    {
      this.model = model;
      this.openSearchAutomatically = openSearchAutomatically;
      this.isActive = isActive;
    }
  }
}
