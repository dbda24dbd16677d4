/*
 * Maps the selected node of a timeline onto the timeline of a newly analysed dataset, picks a node
 * for a given instant, and holds several model-update steps for editing and saving simulation
 * settings. findCorrespondingNode reads the kind of the previously selected node and looks for the
 * same kind of node, in the same period index, in the next PartitionedDataset. When no exact match
 * exists it falls back to a related node such as a progress node, a phase event or the period
 * root. The update helpers rebuild an immutable Model and DatasetModel by copying every field and
 * replacing only a few. They return that Model paired with an empty command list.
 */
using static Da.DelayCalculation;
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Drarotro.Scheduling.Engine;
using System;
using System.Threading.Tasks;

namespace Da
{
    public static partial class Program
    {
        /// <summary>
        /// Precondition: matchValue must be ValueSome; getCorrespondingNodeInNewTimeline only calls
        /// this after checking IsSome. The chain of branches tests the previous node's type in a
        /// fixed order and each branch returns. The returned pointer always refers to
        /// nextPartitionedDataset.timeline. Some branches keep the old data date and others use the
        /// matched node's start instant.
        /// </summary>
        internal static FSharpValueOption<TimelineNodePtr> findCorrespondingNode<a>(Annotations.DatasetModel<a> prevDatasetModel, PartitionedDataset nextPartitionedDataset, FSharpValueOption<TimelineNodePtr> matchValue, Unit unitVar)
        {
            TimelineNodePtr ptrToPrevNode = matchValue.Value;

            var prevNode = ptrToPrevNode.Node;
            // The period index comes from the old node but is used unchecked to index the new
            // timeline's and simulation's per-period arrays, so both datasets must have at least
            // that many periods.
            var periodId = TimelineModule.getPeriodId(prevNode);

            var matchValue2 = prevNode.nodeType;
            // Instant nodes are matched on the instant properties within the same period. If none
            // match, the progress node at the old data date stands in, so a selection always
            // survives.
            if (matchValue2.IsTimelineInstant)
            {
                var props_2 = ((TimelineNodeType.TimelineInstant)matchValue2).Item;
                var timelineEventNodesInThatPeriod = nextPartitionedDataset.timeline.timelineEventNodesByPeriod.rawArrayUnsafe[periodId];
                var pickFirst_1 = UtilFs.Option.toValueOption(ArrayModule.TryFind<TimelineNode>(new SameTimelineInstant(props_2), timelineEventNodesInThatPeriod.instants));
                // The fallback is looked up by the previous pointer's dataDate, which is also kept
                // as the new pointer's data date below.
                var node = pickFirst_1.IsSome ? pickFirst_1.Value : pickProgressNodeAtInstant(nextPartitionedDataset.timeline, ptrToPrevNode.dataDate);

                return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.timeline, node.id, ptrToPrevNode.dataDate));
            }
            else
            {
                // Progress intervals are matched by simulation partition rather than by instant,
                // using only the period's progress node list.
                if (matchValue2.IsProgressInterval)
                {
                    var props_3 = ((TimelineNodeType.ProgressInterval)matchValue2).Item;
                    var timelineEventNodesInThatPeriod_1 = nextPartitionedDataset.timeline.timelineEventNodesByPeriod.rawArrayUnsafe[periodId].progress;
                    var pickFirst_4 = UtilFs.Option.toValueOption(ArrayModule.TryFind<TimelineNode>(new SamePartitionProgressInterval(props_3.simulationPartition), timelineEventNodesInThatPeriod_1));
                    var node = pickFirst_4.IsSome ? pickFirst_4.Value : pickProgressNodeAtInstant(nextPartitionedDataset.timeline, ptrToPrevNode.dataDate);

                    return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.timeline, node.id, ptrToPrevNode.dataDate));
                }
                else
                {
                    // Schedule-revised events are resolved by selectPeriodNode from the period,
                    // the old data date and the event's batch id.
                    if (matchValue2.IsScheduleRevisedEvent)
                    {
                        var props_4 = ((TimelineNodeType.ScheduleRevisedEvent)matchValue2).Item;
                        return selectPeriodNode(nextPartitionedDataset, periodId, ptrToPrevNode.dataDate, props_4.batchId);
                    }
                    else
                    {
                        if (matchValue2.IsEngineEvent)
                        {
                            var props_5 = ((TimelineNodeType.EngineEvent)matchValue2).Item;
                            // The detail of the first simulation event in the node's partition is
                            // read from the previous dataset, because the engine node itself only
                            // carries the partition range.
                            var matchValue_1 = prevDatasetModel.partitioned.simulated.simulations.rawArrayUnsafe[periodId].events.rawArrayUnsafe[props_5.simulationPartition.firstIdx].detail;
                            // Only a ForwardPassModeChangedTo detail is handled; any other engine
                            // event detail is treated as unreachable and throws.
                            if (matchValue_1 is Simulation.SimulationEventDetail.ForwardPassModeChangedTo)
                            {
                                var nextEvents = nextPartitionedDataset.simulated.simulations.rawArrayUnsafe[periodId].events;
                                // ArrayModule.Find throws KeyNotFoundException if no engine node
                                // in the new period matches, so this branch never falls back.
                                var node = ArrayModule.Find<TimelineNode>(new MatchesReassignEvent(matchValue_1, nextEvents), nextPartitionedDataset.timeline.timelineEventNodesByPeriod.rawArrayUnsafe[periodId].engine);
                                return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.timeline, node.id, ptrToPrevNode.dataDate));
                            }
                            else
                            {
                                throw new Exception("impossible");
                            }
                        }
                        else
                        {
                            if (matchValue2.IsImproperProgressActualsEvent)
                            {
                                var props_7 = ((TimelineNodeType.ImproperProgressActualsEvent)matchValue2).Item;
                                TimelineNode matchValue_2;
                                // The phase of the old event decides which actuals event is looked
                                // up after the period. From here on the pointer's data date is the
                                // found node's start instant, not the old dataDate.
                                if (props_7.phase.IsFutureActuals)
                                {
                                    matchValue_2 = findNodeAfterPeriod(nextPartitionedDataset, periodId, new ActualsEventInPhase(Simulation.IrregularActualsPhase.FutureActuals));
                                }
                                else
                                {
                                    matchValue_2 = findNodeAfterPeriod(nextPartitionedDataset, periodId, new ActualsEventInPhase(Simulation.IrregularActualsPhase.PastActuals));
                                }
                                var clicked_1 = matchValue_2;
                                return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.timeline, clicked_1.id, TimelineModule.getStartInstant(clicked_1)));
                            }
                            else
                            {
                                if (matchValue2.IsDurationAdjustmentsEvent)
                                {
                                    // Duration adjustment events map to the duration adjustments
                                    // event found after the period, with no phase to distinguish.
                                    var clicked_1 = findNodeAfterPeriod(nextPartitionedDataset, periodId, DurationAdjustmentsEventType.Instance);
                                    return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.timeline, clicked_1.id, TimelineModule.getStartInstant(clicked_1)));
                                }
                                else
                                {
                                    // Groups are resolved through their parent. For example, a
                                    // FutureActuals group whose parent is an improper actuals
                                    // event maps to the FutureActuals event. A group under any
                                    // other parent, in either phase, maps to the duration
                                    // adjustments event. The parent is read with .Value, so a
                                    // group node must always have a parent.
                                    if (matchValue2.IsImproperProgressActualsGroup)
                                    {
                                        var props_8 = ((TimelineNodeType.ImproperProgressActualsGroup)matchValue2).Item;
                                        TimelineNode matchValue_3;
                                        if (props_8.phase.IsFutureActuals)
                                        {
                                            if (prevNode.parentNode.Value.nodeType.IsImproperProgressActualsEvent)
                                            {
                                                matchValue_3 = findNodeAfterPeriod(nextPartitionedDataset, periodId, new ActualsEventInPhase(Simulation.IrregularActualsPhase.FutureActuals));
                                            }
                                            else
                                            {
                                                matchValue_3 = findNodeAfterPeriod(nextPartitionedDataset, periodId, DurationAdjustmentsEventType.Instance);
                                            }
                                        }
                                        else if (prevNode.parentNode.Value.nodeType.IsImproperProgressActualsEvent)
                                        {
                                            matchValue_3 = findNodeAfterPeriod(nextPartitionedDataset, periodId, new ActualsEventInPhase(Simulation.IrregularActualsPhase.PastActuals));
                                        }
                                        else
                                        {
                                            matchValue_3 = findNodeAfterPeriod(nextPartitionedDataset, periodId, DurationAdjustmentsEventType.Instance);
                                        }

                                        var clicked_2 = matchValue_3;
                                        return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.timeline, clicked_2.id, TimelineModule.getStartInstant(clicked_2)));
                                    }
                                    else
                                    {
                                        if (matchValue2.IsImproperProgressActual)
                                        {
                                            var props_9 = ((TimelineNodeType.ImproperProgressActual)matchValue2).Item;
                                            // Only an ImproperProgressActualsGroup parent is
                                            // accepted; its phase is needed to find the matching
                                            // group in the new timeline.
                                            var parentKind = prevNode.parentNode.Value.nodeType;
                                            Simulation.IrregularActualsPhase irregularActualsPhase;
                                            if (parentKind.IsImproperProgressActualsGroup)
                                            {
                                                irregularActualsPhase = ((TimelineNodeType.ImproperProgressActualsGroup)parentKind).Item.phase;
                                            }
                                            else
                                            {
                                                throw new Exception("impossible");
                                            }
                                            // The new period's expanded frontier is walked forward
                                            // from the period root to find a group with the same
                                            // actual and phase, then its children are searched for
                                            // the same actual.
                                            var matchValue_4 = SeqModule.TryFind<TimelineNode>(new ImproperProgressActualsGroupWithPhase(props_9, irregularActualsPhase), TimelineModule.traverseExpandedFrontierForward(nextPartitionedDataset.timeline, true, true, nextPartitionedDataset.timeline.periodRoots.rawArrayUnsafe[periodId]));
                                            // null is the F# None value for FSharpOption, so a
                                            // missing group gives a missing child without
                                            // searching.
                                            var matchValue_5 = OptionModule.IsSome(matchValue_4) ? SeqModule.TryFind<TimelineNode>(new SameImproperProgressActual(props_9), matchValue_4.Value.childNodes) : null;
                                            TimelineNode matchValue_7;
                                            // If the exact child is absent, the selection moves to
                                            // the actuals event of the same phase after the
                                            // period.
                                            if (OptionModule.IsSome(matchValue_5))
                                            {
                                                matchValue_7 = matchValue_5.Value;
                                            }
                                            else if (irregularActualsPhase.IsFutureActuals)
                                            {
                                                matchValue_7 = findNodeAfterPeriod(nextPartitionedDataset, periodId, new ActualsEventInPhase(Simulation.IrregularActualsPhase.FutureActuals));
                                            }
                                            else
                                            {
                                                matchValue_7 = findNodeAfterPeriod(nextPartitionedDataset, periodId, new ActualsEventInPhase(Simulation.IrregularActualsPhase.PastActuals));
                                            }
                                            var node = matchValue_7;
                                            return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.timeline, node.id, TimelineModule.getStartInstant(node)));
                                        }
                                        else
                                        {
                                            if (matchValue2.IsDurationAdjustment)
                                            {
                                                var props_10 = ((TimelineNodeType.DurationAdjustment)matchValue2).Item;
                                                // Same two-step search as for single actuals: find a
                                                // duration adjustment group on the expanded
                                                // frontier, then the matching child.
                                                var parent = nextPartitionedDataset.timeline.periodRoots.rawArrayUnsafe[periodId];
                                                var matchValue_8 = SeqModule.TryFind<TimelineNode>(DurationAdjustmentGroupNode.Instance, TimelineModule.traverseExpandedFrontierForward(nextPartitionedDataset.timeline, true, true, parent));
                                                var matchValue_9 = OptionModule.IsSome(matchValue_8) ? SeqModule.TryFind<TimelineNode>(new SameDurationAdjustment(props_10), matchValue_8.Value.childNodes) : null;
                                                TimelineNode matchValue_11;
                                                if (OptionModule.IsSome(matchValue_9))
                                                {
                                                    matchValue_11 = matchValue_9.Value;
                                                }
                                                else
                                                {
                                                    // The fallback here is the FutureActuals event, not
                                                    // the duration adjustments event used for the group
                                                    // branches above.
                                                    matchValue_11 = findNodeAfterPeriod(nextPartitionedDataset, periodId, new ActualsEventInPhase(Simulation.IrregularActualsPhase.FutureActuals));
                                                }
                                                var node = matchValue_11;
                                                return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.timeline, node.id, TimelineModule.getStartInstant(node)));
                                            }
                                            else
                                            {
                                                if (matchValue2.IsScheduleRevisionGroup)
                                                {
                                                    var props_11 = ((TimelineNodeType.ScheduleRevisionGroup)matchValue2).Item;
                                                    // A revision group is resolved by selectRevisionNode
                                                    // with the old node's synthetic batch id, read with
                                                    // .Value so the node must carry one, and the group's
                                                    // revision kind.
                                                    return selectRevisionNode(nextPartitionedDataset, periodId, ptrToPrevNode.dataDate, prevNode.tryGetSyntheticBatchId().Value, props_11.revisionKind);
                                                }
                                                else
                                                {
                                                    if (matchValue2.IsScheduleRevision)
                                                    {
                                                        var props_12 = ((TimelineNodeType.ScheduleRevision)matchValue2).Item;
                                                        // First tries a direct lookup of a revision node
                                                        // with the same kind and target under the new period
                                                        // root, wrapped into a pointer with the old data
                                                        // date.
                                                        var matchValue_12 = ValueOption.Map<TimelineNode, TimelineNodePtr>(new MakeTimelineNodePtr(nextPartitionedDataset, ptrToPrevNode.dataDate), TimelineModule.getScheduleRevisionNodeWithKindAndTarget(props_12.revision, nextPartitionedDataset.timeline.periodRoots.rawArrayUnsafe[periodId]));
                                                        // Batch id and kind are computed before the direct
                                                        // result is checked, so the old node must carry a
                                                        // synthetic batch id even when the direct lookup
                                                        // succeeds.
                                                        var batchId = prevNode.tryGetSyntheticBatchId().Value;
                                                        var kind = AnnotatedSyntheticEventModule.getKind(props_12.revision);
                                                        if (matchValue_12.IsSome)
                                                        {
                                                            return matchValue_12;
                                                        }
                                                        else
                                                        {
                                                            // Without a direct match the revision is treated
                                                            // like its group and selected by batch id and kind.
                                                            return selectRevisionNode(nextPartitionedDataset, periodId, ptrToPrevNode.dataDate, batchId, kind);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Every node type not tested above maps to the root
                                                        // of the same period, keeping the old data date.
                                                        var root = nextPartitionedDataset.timeline.periodRoots.rawArrayUnsafe[periodId];
                                                        return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.timeline, root.id, ptrToPrevNode.dataDate));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Called after reanalysis to carry the user's selection over to the new timeline. With no
		/// selected node it returns ValueNone and does not touch nextPartitionedDataset.
		/// </summary>
		public static FSharpValueOption<TimelineNodePtr> getCorrespondingNodeInNewTimeline<a>(Annotations.DatasetModel<a> prevDatasetModel, PartitionedDataset nextPartitionedDataset) {
			var matchValue = prevDatasetModel.timelineState.selectedNode;
			if (matchValue.IsSome) {
                return findCorrespondingNode<a>(prevDatasetModel, nextPartitionedDataset, matchValue, null);
            }
			else {
				return FSharpValueOption<TimelineNodePtr>.ValueNone;
			}
		}

		/// <summary>
		/// Picks the node to select for an instant in three steps: keep the current selection if
		/// its range contains the instant, per containsInstantExclusive; otherwise use the first
		/// revision node of period 0 when the instant is the start of period 0; otherwise use the
		/// last schedule-revised event at the instant, or else the progress node there. For
		/// example, with nothing selected and instant equal to period 0's start, revision[0] of
		/// period 0 is chosen. The chosen node goes through TimelineModule.bubbleUpCollapsed before
		/// being returned.
		/// </summary>
		public static TimelineNode getNodeFromCurrentInstant<a>(Annotations.DatasetModel<a> datasetModel, int instant) {
			var currentPtr = datasetModel.timelineState.selectedNode;
			var lastNode = (currentPtr.IsSome && TimelineModule.containsInstantExclusive(instant, currentPtr.Value.Node))
				? FSharpValueOption<TimelineNode>.NewValueSome(currentPtr.Value.Node)
				: FSharpValueOption<TimelineNode>.ValueNone;
			var timeline = datasetModel.partitioned.timeline;
			TimelineNode child;
			if (lastNode.IsSome) {
				child = lastNode.Value;
			} else if (instant == TimelineModule.getStartInstant(timeline.periodRoots.rawArrayUnsafe[0])) {
				child = timeline.timelineEventNodesByPeriod.rawArrayUnsafe[0].revision[0];
			} else {
				var maybeRevised = TimelineModule.getLastScheduleRevisedEventNodeAtInstant(instant, timeline);
				child = maybeRevised.IsSome ? maybeRevised.Value : pickProgressNodeAtInstant(timeline, instant);
			}
			return TimelineModule.bubbleUpCollapsed(timeline, child);
        }

		/// <summary>
		/// Returns the shared emptyAnnotationPageValue on every read rather than building a new
		/// page.
		/// </summary>
		public static AnnotationPage emptyPage {
			get {
				return emptyAnnotationPageValue;
			}
		}

		/// <summary>
		/// Runs f only when a dataset is loaded. With no dataset it returns the model unchanged and
		/// an empty command list, so callers can write updates that assume a DatasetModel.
		/// </summary>
		public static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<a, Unit>, Unit>>> ifDatasetExists<a>(
            FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<a, Unit>, Unit>>>> f,
            Model model) {
			var matchValue = model.dataset;
			if (matchValue.IsSome) {
				var datasetModel = matchValue.Value;
				return f.Invoke(datasetModel);
			} else {
				return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<a, Unit>, Unit>>>(
					model,
					FSharpList<FSharpFunc<FSharpFunc<a, Unit>, Unit>>.Empty);
			}
		}

		/// <summary>
		/// Wraps calculationTask in Task.Run, so the calculation starts on the thread pool and the
		/// caller gets a Task to await. The Cancellable result carries the new partitioned dataset
		/// and schedule cache.
		/// </summary>
		internal static Task<Types.Cancellable<Tuple<PartitionedDataset, ScheduleInputsOutputsCache>>> tryReanalyze(Types.ApplicationContext appCtx, Model model, DatasetManagement.OpenProjectModel openProjectModel, DatasetManagement.StoredDataset storedDataset, LoadedDataset loadedDataset, Progress<CalculationProgress> progress, Unit unitVar0) {
			return Task.Run<Types.Cancellable<Tuple<PartitionedDataset, ScheduleInputsOutputsCache>>>(() => 
				calculationTask(appCtx, model, openProjectModel, storedDataset, loadedDataset, progress, null));
		}

		/// <summary>
		/// Precondition: matchValue must be ValueSome; its DatasetModel is read with .Value. Sets a
		/// new backward-pass target and element handle in the simulation settings and recomputes
		/// the Gantt view state. It closes any modal. The partitioned dataset is left as it is, so
		/// no reanalysis is started here.
		/// </summary>
		internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> anchorToActivityEdit(Model model, BackwardPassTarget target, ElementHandle handle, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>> matchValue, Unit unitVar) {
			var didUpdate = matchValue.Value;
			var settings = didUpdate.simulationSettings;
			// SimulationSettings is rebuilt whole: only target and targetHandle change, and every
			// other argument is copied from the current settings in constructor order.
			Annotations.SimulationSettings newSimulationSettings = new Annotations.SimulationSettings(target, handle,
				settings.isEditingNearCritical, settings.nearCriticalMaxHours, settings.activityProgressMode,
				settings.treatIrregularActualsAsProgress, settings.createSyntheticActuals, settings.settingsVM);
			// The view state is rebuilt from the current partitioned dataset with no event pointer
			// (ValueNone).
			var newViewState = Gantt.updateViewStateAfterReanalysis(
				model.ganttController,
				didUpdate.partitioned,
				FSharpValueOption<TimelineEventPtr>.ValueNone,
				didUpdate.ganttView);
			// All DatasetModel fields are copied except simulationSettings and ganttView. The
			// argument order must follow the constructor, since a swap of same-typed fields would
			// still compile.
			Annotations.DatasetModel<Gantt.GanttViewState> newDatasetModel = new Annotations.DatasetModel<Gantt.GanttViewState>(
				didUpdate.id, didUpdate.name, newSimulationSettings, didUpdate.unifiedSchedule,
				didUpdate.partitioned, didUpdate.timelineState, didUpdate.scheduleCache, didUpdate.reportView,
				didUpdate.networkView, newViewState, didUpdate.scheduleElementViews,
				didUpdate.activityFind);
			// Model is copied field by field with named arguments; only modalDisplay is set to
			// NoModal and dataset to the new DatasetModel.
			return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(
				new Model(
					title: model.title,
					paneStates: model.paneStates,
					ganttColumns: model.ganttColumns,
					modalDisplay: ModalDisplay.NoModal,
					dataset: FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(newDatasetModel),
					ganttController: model.ganttController,
					ganttSelectedActivityDetailsController: model.ganttSelectedActivityDetailsController,
					ganttSelectedWbsNodeDetailsController: model.ganttSelectedWbsNodeDetailsController,
					ganttPredecessorsController: model.ganttPredecessorsController,
					ganttSuccessorsController: model.ganttSuccessorsController,
					ganttSlimController: model.ganttSlimController,
					ganttScheduleDetailsController: model.ganttScheduleDetailsController,
					timelineListBox: model.timelineListBox,
					reportTableOfContentsListBox: model.reportTableOfContentsListBox,
					screen: model.screen,
					isNetworkScreenEnabled: model.isNetworkScreenEnabled,
					openProjectModel: model.openProjectModel,
					isShuttingDown: model.isShuttingDown,
					cancellationSessionManager: model.cancellationSessionManager,
					calculationProgressVM: model.calculationProgressVM,
					newVersion: model.newVersion),
				FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
		}

		/// <summary>
		/// Precondition: matchValue must be ValueSome. The settings field changed here is
		/// nearCriticalMaxHours; activityProgressMode is copied over unchanged. The new value is
		/// taken from the simulation parameters of the partitioned dataset.
		/// </summary>
		internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> updateActivityProgressModeEdit(Model model, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>> matchValue, Unit unitVar) {
			var didUpdate = matchValue.Value;
			var aP = didUpdate.partitioned.simulated.simulationParameters.nearCriticalMax;
			// nearCriticalMax is divided by the double 60, so the result is fractional. For
			// example, 480 gives 8.0 and 90 gives 1.5.
			var r = aP / 60d;
			var newViewState = Gantt.updateViewStateAfterReanalysis(
				model.ganttController,
				didUpdate.partitioned,
				FSharpValueOption<TimelineEventPtr>.ValueNone,
				didUpdate.ganttView);
			var didUpdate_2 = didUpdate.id;
			var datasetFileName = didUpdate.name;
			var settings = didUpdate.simulationSettings;
			// Only the fourth argument, the near-critical hours, differs from the current
			// settings; target, handle, editing flag, progress mode, actuals flags and the view
			// model are passed through.
			Annotations.SimulationSettings newSimulationSettings = new Annotations.SimulationSettings(settings.target,
				settings.targetHandle, settings.isEditingNearCritical, r, settings.activityProgressMode,
				settings.treatIrregularActualsAsProgress, settings.createSyntheticActuals, settings.settingsVM);
			// Same field-by-field copy as in anchorToActivityEdit, replacing simulationSettings
			// and ganttView and keeping the same partitioned dataset and timeline state.
			Annotations.DatasetModel<Gantt.GanttViewState> newDatasetModel = new Annotations.DatasetModel<Gantt.GanttViewState>(
				didUpdate_2, datasetFileName, newSimulationSettings, didUpdate.unifiedSchedule,
				didUpdate.partitioned, didUpdate.timelineState, didUpdate.scheduleCache, didUpdate.reportView,
				didUpdate.networkView, newViewState, didUpdate.scheduleElementViews,
				didUpdate.activityFind);
			return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(
				new Model(
					title: model.title,
					paneStates: model.paneStates,
					ganttColumns: model.ganttColumns,
					modalDisplay: ModalDisplay.NoModal,
					dataset: FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(newDatasetModel),
					ganttController: model.ganttController,
					ganttSelectedActivityDetailsController: model.ganttSelectedActivityDetailsController,
					ganttSelectedWbsNodeDetailsController: model.ganttSelectedWbsNodeDetailsController,
					ganttPredecessorsController: model.ganttPredecessorsController,
					ganttSuccessorsController: model.ganttSuccessorsController,
					ganttSlimController: model.ganttSlimController,
					ganttScheduleDetailsController: model.ganttScheduleDetailsController,
					timelineListBox: model.timelineListBox,
					reportTableOfContentsListBox: model.reportTableOfContentsListBox,
					screen: model.screen,
					isNetworkScreenEnabled: model.isNetworkScreenEnabled,
					openProjectModel: model.openProjectModel,
					isShuttingDown: model.isShuttingDown,
					cancellationSessionManager: model.cancellationSessionManager,
					calculationProgressVM: model.calculationProgressVM,
					newVersion: model.newVersion),
				FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
		}

		/// <summary>
		/// Writes three dataset settings to the database when a dataset is loaded, then closes the
		/// modal. With no dataset nothing is written, but the modal is closed all the same. The
		/// model's dataset is not changed in either case.
		/// </summary>
		internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> saveSimulationSettings(Types.ApplicationContext appCtx, Model model, Unit unitVar) {
			var matchValue = model.dataset;
			if (matchValue.IsSome) {
				var datasetModel = matchValue.Value;
                // The progress mode is stored through its serializer under a fixed key string;
                // reading it back needs the same key and the matching deserializer.
                Database.tryWriteDatasetSetting(appCtx.database, datasetModel.id, "activity progress mode (RD changes)",
                    Serialization.ActivityProgressMode.serialize(datasetModel.simulationSettings.activityProgressMode));
				var aPE = datasetModel.simulationSettings.treatIrregularActualsAsProgress;
				// Boolean settings are stored as the lowercase strings "true" and "false".
				Database.tryWriteDatasetSetting(appCtx.database, datasetModel.id, "treat irregular actuals as progress", aPE ? "true" : "false");
				var cSA = datasetModel.simulationSettings.createSyntheticActuals;
				Database.tryWriteDatasetSetting(appCtx.database, datasetModel.id, "create synthetic actuals", cSA ? "true" : "false");
				// Returns a copy of the model with only modalDisplay changed to NoModal and no
				// commands.
				return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(
					new Model(
						title: model.title,
						paneStates: model.paneStates,
						ganttColumns: model.ganttColumns,
						modalDisplay: ModalDisplay.NoModal,
						dataset: model.dataset,
						ganttController: model.ganttController,
						ganttSelectedActivityDetailsController: model.ganttSelectedActivityDetailsController,
						ganttSelectedWbsNodeDetailsController: model.ganttSelectedWbsNodeDetailsController,
						ganttPredecessorsController: model.ganttPredecessorsController,
						ganttSuccessorsController: model.ganttSuccessorsController,
						ganttSlimController: model.ganttSlimController,
						ganttScheduleDetailsController: model.ganttScheduleDetailsController,
						timelineListBox: model.timelineListBox,
						reportTableOfContentsListBox: model.reportTableOfContentsListBox,
						screen: model.screen,
						isNetworkScreenEnabled: model.isNetworkScreenEnabled,
						openProjectModel: model.openProjectModel,
						isShuttingDown: model.isShuttingDown,
						cancellationSessionManager: model.cancellationSessionManager,
						calculationProgressVM: model.calculationProgressVM,
						newVersion: model.newVersion),
					FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
			} else {
				// Identical result to the branch above, since only the database writes depend on a
				// dataset being present.
				return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(
					new Model(
						title: model.title,
						paneStates: model.paneStates,
						ganttColumns: model.ganttColumns,
						modalDisplay: ModalDisplay.NoModal,
						dataset: model.dataset,
						ganttController: model.ganttController,
						ganttSelectedActivityDetailsController: model.ganttSelectedActivityDetailsController,
						ganttSelectedWbsNodeDetailsController: model.ganttSelectedWbsNodeDetailsController,
						ganttPredecessorsController: model.ganttPredecessorsController,
						ganttSuccessorsController: model.ganttSuccessorsController,
						ganttSlimController: model.ganttSlimController,
						ganttScheduleDetailsController: model.ganttScheduleDetailsController,
						timelineListBox: model.timelineListBox,
						reportTableOfContentsListBox: model.reportTableOfContentsListBox,
						screen: model.screen,
						isNetworkScreenEnabled: model.isNetworkScreenEnabled,
						openProjectModel: model.openProjectModel,
						isShuttingDown: model.isShuttingDown,
						cancellationSessionManager: model.cancellationSessionManager,
						calculationProgressVM: model.calculationProgressVM,
						newVersion: model.newVersion),
					FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
			}
		}
    }
}
