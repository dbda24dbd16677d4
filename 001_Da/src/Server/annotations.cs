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
        internal static FSharpValueOption<TimelineNodePtr> findCorrespondingNode<a>(Annotations.DatasetModel<a> prevDatasetModel, PartitionedDataset nextPartitionedDataset, FSharpValueOption<TimelineNodePtr> matchValue, Unit unitVar)
        {
            TimelineNodePtr ptrToPrevNode = matchValue.Value;

            var prevNode = ptrToPrevNode.Node;
            var periodId = TimelineModule.getPeriodId(prevNode);

            var matchValue2 = prevNode.Kind;
            if (matchValue2.IsTimelineInstant)
            {
                var props_2 = ((TimelineNodeType.TimelineInstant)matchValue2).Item;
                var timelineEventNodesInThatPeriod = nextPartitionedDataset.Timeline.timelineEventNodesByPeriod.rawArrayUnsafe[periodId];
                var pickFirst_1 = UtilFs.Collections.Array.tryFindv<TimelineNode>(new SameTimelineInstant(props_2), timelineEventNodesInThatPeriod.sortedTimelineInstantNodes);
                var node = pickFirst_1.IsSome ? pickFirst_1.Value : pickProgressNodeAtInstant(nextPartitionedDataset.Timeline, ptrToPrevNode.InstantExclusive);

                return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.Timeline, node.Id, ptrToPrevNode.InstantExclusive));
            }
            else
            {
                if (matchValue2.IsProgressInterval)
                {
                    var props_3 = ((TimelineNodeType.ProgressInterval)matchValue2).Item;
                    var timelineEventNodesInThatPeriod_1 = nextPartitionedDataset.Timeline.timelineEventNodesByPeriod.rawArrayUnsafe[periodId].timelineProgressIntervalNodes;
                    var pickFirst_4 = UtilFs.Collections.Array.tryFindv<TimelineNode>(new SamePartitionProgressInterval(props_3.WithinPartition), timelineEventNodesInThatPeriod_1);
                    var node = pickFirst_4.IsSome ? pickFirst_4.Value : pickProgressNodeAtInstant(nextPartitionedDataset.Timeline, ptrToPrevNode.InstantExclusive);

                    return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.Timeline, node.Id, ptrToPrevNode.InstantExclusive));
                }
                else
                {
                    if (matchValue2.IsScheduleRevisedEvent)
                    {
                        var props_4 = ((TimelineNodeType.ScheduleRevisedEvent)matchValue2).Item;
                        return scheduleRevisedEvent(nextPartitionedDataset, periodId, ptrToPrevNode.InstantExclusive, props_4.Revision);
                    }
                    else
                    {
                        if (matchValue2.IsEngineEvent)
                        {
                            var props_5 = ((TimelineNodeType.EngineEvent)matchValue2).Item;
                            var matchValue_1 = prevDatasetModel.PartitionedDataset.Simulation.AllSimulations.rawArrayUnsafe[periodId].SimulationEvents.rawArrayUnsafe[props_5.SimulationEvent.RawIndex].SimulationEventDetail;
                            if (matchValue_1.IsReassignActivityRecordProgressFunctionEvent)
                            {
                                var nextEvents = nextPartitionedDataset.Simulation.AllSimulations.rawArrayUnsafe[periodId].SimulationEvents;
                                var node = ArrayModule.Find<TimelineNode>(new MatchesReassignEvent(matchValue_1, nextEvents), nextPartitionedDataset.Timeline.timelineEventNodesByPeriod.rawArrayUnsafe[periodId].timelineEffectiveReassignActivityProgressEventNodes);
                                return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.Timeline, node.Id, ptrToPrevNode.InstantExclusive));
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
                                if (props_7.IrregularActuals.IsProgressedAfterStatus)
                                {
                                    matchValue_2 = improperProgressActualsEvent(nextPartitionedDataset, periodId, FuncConvert.FromFunc<TimelineBatchId, bool>(u => u.IsActivityUncouplingPeriod));
                                }
                                else
                                {
                                    matchValue_2 = improperProgressActualsEvent(nextPartitionedDataset, periodId, FuncConvert.FromFunc<TimelineBatchId, bool>(u => u.IsActivityBackgroundPeriod));
                                }
                                var clicked_1 = matchValue_2;
                                return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.Timeline, clicked_1.Id, TimelineModule.getStartInstant(clicked_1)));
                            }
                            else
                            {
                                if (matchValue2.IsCreateSyntheticActualsGroupEvent)
                                {
                                    var clicked_1 = improperProgressActualsEvent(nextPartitionedDataset, periodId, FuncConvert.FromFunc<TimelineBatchId, bool>(u => u.IsSyntheticUncouplingPeriod));
                                    return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.Timeline, clicked_1.Id, TimelineModule.getStartInstant(clicked_1)));
                                }
                                else
                                {
                                    if (matchValue2.IsImproperProgressActualsGroup)
                                    {
                                        var props_8 = ((TimelineNodeType.ImproperProgressActualsGroup)matchValue2).Item;
                                        TimelineNode matchValue_3;
                                        if (props_8.IrregularActuals.IsProgressedAfterStatus)
                                        {
                                            if (props_8.Editable)
                                            {
                                                matchValue_3 = improperProgressActualsEvent(nextPartitionedDataset, periodId, FuncConvert.FromFunc<TimelineBatchId, bool>(u => u.IsActivityUncouplingPeriod));
                                            }
                                            else
                                            {
                                                matchValue_3 = improperProgressActualsEvent(nextPartitionedDataset, periodId, FuncConvert.FromFunc<TimelineBatchId, bool>(u => u.IsSyntheticUncouplingPeriod));
                                            }
                                        }
                                        else if (props_8.Editable)
                                        {
                                            matchValue_3 = improperProgressActualsEvent(nextPartitionedDataset, periodId, FuncConvert.FromFunc<TimelineBatchId, bool>(u => u.IsActivityBackgroundPeriod));
                                        }
                                        else
                                        {
                                            matchValue_3 = improperProgressActualsEvent(nextPartitionedDataset, periodId, FuncConvert.FromFunc<TimelineBatchId, bool>(u => u.IsSyntheticBackgroundPeriod));
                                        }

                                        var clicked_2 = matchValue_3;
                                        return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.Timeline, clicked_2.Id, TimelineModule.getStartInstant(clicked_2)));
                                    }
                                    else
                                    {
                                        if (matchValue2.IsImproperProgressActual)
                                        {
                                            var props_9 = ((TimelineNodeType.ImproperProgressActual)matchValue2).Item;
                                            var parentKind = prevNode.Parent.Value.Kind;
                                            Simulation.IrregularActualsPhase irregularActualsPhase;
                                            if (parentKind.IsImproperProgressActualsGroup)
                                            {
                                                irregularActualsPhase = ((TimelineNodeType.ImproperProgressActualsGroup)parentKind).Item.IrregularActuals;
                                            }
                                            else
                                            {
                                                throw new Exception("impossible");
                                            }
                                            var matchValue_4 = SeqModule.TryFind<TimelineNode>(new ImproperProgressActualsGroupWithPhase(props_9, irregularActualsPhase), TimelineModule.traverseExpandedFrontierForward(nextPartitionedDataset.Timeline, true, true, nextPartitionedDataset.Timeline.periodRoots.rawArrayUnsafe[periodId]));
                                            var matchValue_5 = OptionModule.IsSome(matchValue_4) ? SeqModule.TryFind<TimelineNode>(new SameImproperProgressActual(props_9), matchValue_4.Value.Children) : null;
                                            TimelineNode matchValue_7;
                                            if (OptionModule.IsSome(matchValue_5))
                                            {
                                                matchValue_7 = matchValue_5.Value;
                                            }
                                            else if (irregularActualsPhase.IsProgressedAfterStatus)
                                            {
                                                matchValue_7 = improperProgressActualsEvent(nextPartitionedDataset, periodId, FuncConvert.FromFunc<TimelineBatchId, bool>(u => u.IsActivityUncouplingPeriod));
                                            }
                                            else
                                            {
                                                matchValue_7 = improperProgressActualsEvent(nextPartitionedDataset, periodId, FuncConvert.FromFunc<TimelineBatchId, bool>(u => u.IsActivityBackgroundPeriod));
                                            }
                                            var node = matchValue_7;
                                            return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.Timeline, node.Id, TimelineModule.getStartInstant(node)));
                                        }
                                        else
                                        {
                                            if (matchValue2.IsDurationAdjustment)
                                            {
                                                var props_10 = ((TimelineNodeType.DurationAdjustment)matchValue2).Item;
                                                var parent = nextPartitionedDataset.Timeline.periodRoots.rawArrayUnsafe[periodId];
                                                var matchValue_8 = SeqModule.TryFind<TimelineNode>(DurationAdjustmentGroupNode.Instance, TimelineModule.traverseExpandedFrontierForward(nextPartitionedDataset.Timeline, true, true, parent));
                                                var matchValue_9 = OptionModule.IsSome(matchValue_8) ? SeqModule.TryFind<TimelineNode>(new SameDurationAdjustment(props_10), matchValue_8.Value.Children) : null;
                                                TimelineNode matchValue_11;
                                                if (OptionModule.IsSome(matchValue_9))
                                                {
                                                    matchValue_11 = matchValue_9.Value;
                                                }
                                                else
                                                {
                                                    matchValue_11 = improperProgressActualsEvent(nextPartitionedDataset, periodId, FuncConvert.FromFunc<TimelineBatchId, bool>(u => u.IsActivityUncouplingPeriod));
                                                }
                                                var node = matchValue_11;
                                                return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.Timeline, node.Id, TimelineModule.getStartInstant(node)));
                                            }
                                            else
                                            {
                                                if (matchValue2.IsScheduleRevisionGroup)
                                                {
                                                    var props_11 = ((TimelineNodeType.ScheduleRevisionGroup)matchValue2).Item;
                                                    return scheduleRevisionGroup(nextPartitionedDataset, periodId, ptrToPrevNode.InstantExclusive, TimelineModule.tryGetBatchId(prevNode).Value, props_11.ScheduleRevisionGroup);
                                                }
                                                else
                                                {
                                                    if (matchValue2.IsScheduleRevision)
                                                    {
                                                        var props_12 = ((TimelineNodeType.ScheduleRevision)matchValue2).Item;
                                                        var matchValue_12 = ValueOption.Map<TimelineNode, TimelineNodePtr>(new ToNodePtrInNextTimeline(nextPartitionedDataset, ptrToPrevNode), TimelineModule.getScheduleRevisionNodeWithKindAndTarget(props_12.ScheduleRevision, nextPartitionedDataset.Timeline.periodRoots.rawArrayUnsafe[periodId]));
                                                        var batchId = TimelineModule.tryGetBatchId(prevNode).Value;
                                                        var kind = AnnotatedSyntheticEventModule.getKind(props_12.ScheduleRevision);
                                                        if (matchValue_12.IsSome)
                                                        {
                                                            return matchValue_12;
                                                        }
                                                        else
                                                        {
                                                            return scheduleRevisionGroup(nextPartitionedDataset, periodId, ptrToPrevNode.InstantExclusive, batchId, kind);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        var root = nextPartitionedDataset.Timeline.periodRoots.rawArrayUnsafe[periodId];
                                                        return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.Timeline, root.Id, ptrToPrevNode.InstantExclusive));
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

		public static FSharpValueOption<TimelineNodePtr> getCorrespondingNodeInNewTimeline<a>(Annotations.DatasetModel<a> prevDatasetModel, PartitionedDataset nextPartitionedDataset) {
			var matchValue = prevDatasetModel.CalculationState.NodeForScheduleState;
			if (matchValue.IsSome) {
                return findCorrespondingNode<a>(prevDatasetModel, nextPartitionedDataset, matchValue, null);
            }
			else {
				return FSharpValueOption<TimelineNodePtr>.ValueNone;
			}
		}

		public static TimelineNode getNodeFromCurrentInstant<a>(Annotations.DatasetModel<a> datasetModel, int instant) {
			var currentPtr = datasetModel.CalculationState.NodeForScheduleState;
			var lastNode = (currentPtr.IsSome && TimelineModule.containsInstantExclusive(instant, currentPtr.Value.Node))
				? FSharpValueOption<TimelineNode>.NewValueSome(currentPtr.Value.Node)
				: FSharpValueOption<TimelineNode>.ValueNone;
			var timeline = datasetModel.PartitionedDataset.Timeline;
			TimelineNode child;
			if (lastNode.IsSome) {
				child = lastNode.Value;
			} else if (instant == datasetModel.PartitionedDataset.Inputs.ScheduleSnapshots.rawArrayUnsafe[0].StatusTime) {
				child = timeline.timelineEventNodesByPeriod.rawArrayUnsafe[0].timelineScheduleRevisedEventNodes.rawArrayUnsafe[0];
			} else {
				var maybeRevised = TimelineModule.getLastScheduleRevisedEventNodeAtInstant(instant, timeline);
				child = maybeRevised.IsSome ? maybeRevised.Value : pickProgressNodeAtInstant(timeline, instant);
			}
			return TimelineModule.bubbleUpCollapsed(timeline, child);
        }

		public static AnnotationPage emptyPage {
			get {
				return emptyPageValue;
			}
		}

		public static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<a, Unit>, Unit>>> ifDatasetExists<a>(
            FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<a, Unit>, Unit>>>> f,
            Model model) {
			var matchValue = model.datasetModel;
			if (matchValue.IsSome) {
				var datasetModel = matchValue.Value;
				return f.Invoke(datasetModel);
			} else {
				return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<a, Unit>, Unit>>>(
					model,
					FSharpList<FSharpFunc<FSharpFunc<a, Unit>, Unit>>.Empty);
			}
		}

		internal static Task<Types.Cancellable<Tuple<PartitionedDataset, ScheduleInputsOutputsCache>>> tryReanalyze(Types.ApplicationContext appCtx, Model model, DatasetManagement.OpenProjectModel openProjectModel, DatasetManagement.StoredDataset storedDataset, LoadedDataset loadedDataset, Progress<CalculationProgress> progress, Unit unitVar0) {
			return Task.Run<Types.Cancellable<Tuple<PartitionedDataset, ScheduleInputsOutputsCache>>>(() => 
				Annotations.reAnalyseDataset(
					appCtx.Database,
					appCtx.Projects,
					openProjectModel.Project,
					openProjectModel.Entities,
					loadedDataset,
					model.analysisContext,
					progress));
		}

		internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> anchorToActivityEdit(Model model, BackwardPassTarget target, ElementHandle handle, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>> matchValue, Unit unitVar) {
			var didUpdate = matchValue.Value;
			var settings = didUpdate.SimulationConfiguration;
			Annotations.SimulationSettings newSimulationSettings = new Annotations.SimulationSettings(target, handle,
				settings.ForwardBackwardUncoupling, settings.ProportionalStatusHours, settings.ActivityProgressMode,
				settings.ImproperProgressAsRegularProgress, settings.CreateSyntheticActuals, settings.DetailedBuffers);
			var newViewState = Gantt.updateViewStateAfterReanalysis(
				model.viewState,
				didUpdate.PartitionedDataset,
				FSharpValueOption<TimelineEventPtr>.ValueNone,
				didUpdate.ViewState);
			Annotations.DatasetModel<Gantt.GanttViewState> newDatasetModel = new Annotations.DatasetModel<Gantt.GanttViewState>(
				didUpdate.datasetRecordId, didUpdate.datasetFileName, newSimulationSettings, didUpdate.NewScheduleOptions,
				didUpdate.PartitionedDataset, didUpdate.CalculationState, didUpdate.Buffers, didUpdate.TaskFloats,
				didUpdate.AnnotationsPage, newViewState, didUpdate.SimulationsClipboardCache,
				didUpdate.TaskIdToBmpDetailModelHash);
			return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(
				new Model(
					currentTime: model.currentTime,
					viewSettings: model.viewSettings,
					analysisContext: model.analysisContext,
					modalDisplay: ModalDisplay.NoModal,
					datasetModel: FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(newDatasetModel),
					viewState: model.viewState,
					uiToPrintVisible: model.uiToPrintVisible,
					canShowEndingConstraintType: model.canShowEndingConstraintType,
					foreignKeys: model.foreignKeys,
					buffers: model.buffers,
					bufferByPeriod: model.bufferByPeriod,
					bufferConfigurationChanges: model.bufferConfigurationChanges,
					renewals: model.renewals,
					calendarOptions: model.calendarOptions,
					drarotroVersion: model.drarotroVersion,
					drarotroFsVersion: model.drarotroFsVersion,
					drarotroCsVersion: model.drarotroCsVersion,
					sideBarWidth: model.sideBarWidth,
					loadDatasetPage: model.loadDatasetPage,
					reanalysisPage: model.reanalysisPage,
					settingsPage: model.settingsPage),
				FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
		}

		internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> updateActivityProgressModeEdit(Model model, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>> matchValue, Unit unitVar) {
			var didUpdate = matchValue.Value;
			var aP = didUpdate.PartitionedDataset.Simulation.Configuration.ProportionalStatusMinutes;
			var r = aP / 60d;
			var newViewState = Gantt.updateViewStateAfterReanalysis(
				model.viewState,
				didUpdate.PartitionedDataset,
				FSharpValueOption<TimelineEventPtr>.ValueNone,
				didUpdate.ViewState);
			var didUpdate_2 = didUpdate.datasetRecordId;
			var datasetFileName = didUpdate.datasetFileName;
			var settings = didUpdate.SimulationConfiguration;
			Annotations.SimulationSettings newSimulationSettings = new Annotations.SimulationSettings(settings.BackwardPassTarget,
				settings.ActivityHandle, settings.ForwardBackwardUncoupling, r, settings.ActivityProgressMode,
				settings.ImproperProgressAsRegularProgress, settings.CreateSyntheticActuals, settings.DetailedBuffers);
			Annotations.DatasetModel<Gantt.GanttViewState> newDatasetModel = new Annotations.DatasetModel<Gantt.GanttViewState>(
				didUpdate_2, datasetFileName, newSimulationSettings, didUpdate.NewScheduleOptions,
				didUpdate.PartitionedDataset, didUpdate.CalculationState, didUpdate.Buffers, didUpdate.TaskFloats,
				didUpdate.AnnotationsPage, newViewState, didUpdate.SimulationsClipboardCache,
				didUpdate.TaskIdToBmpDetailModelHash);
			return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(
				new Model(
					currentTime: model.currentTime,
					viewSettings: model.viewSettings,
					analysisContext: model.analysisContext,
					modalDisplay: ModalDisplay.NoModal,
					datasetModel: FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(newDatasetModel),
					viewState: model.viewState,
					uiToPrintVisible: model.uiToPrintVisible,
					canShowEndingConstraintType: model.canShowEndingConstraintType,
					foreignKeys: model.foreignKeys,
					buffers: model.buffers,
					bufferByPeriod: model.bufferByPeriod,
					bufferConfigurationChanges: model.bufferConfigurationChanges,
					renewals: model.renewals,
					calendarOptions: model.calendarOptions,
					drarotroVersion: model.drarotroVersion,
					drarotroFsVersion: model.drarotroFsVersion,
					drarotroCsVersion: model.drarotroCsVersion,
					sideBarWidth: model.sideBarWidth,
					loadDatasetPage: model.loadDatasetPage,
					reanalysisPage: model.reanalysisPage,
					settingsPage: model.settingsPage),
				FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
		}

		internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> saveSimulationSettings(Types.ApplicationContext appCtx, Model model, Unit unitVar) {
			var matchValue = model.datasetModel;
			if (matchValue.IsSome) {
				var datasetModel = matchValue.Value;
                Database.tryWriteDatasetSetting(appCtx.Database, datasetModel.datasetRecordId, "activity progress mode (RD changes)",
                    Serialization.ActivityProgressMode.serialize(datasetModel.SimulationConfiguration.ActivityProgressMode));
				var aPE = datasetModel.SimulationConfiguration.ImproperProgressAsRegularProgress;
				Database.tryWriteDatasetSetting(appCtx.Database, datasetModel.datasetRecordId, "treat irregular actuals as progress", aPE ? "true" : "false");
				var cSA = datasetModel.SimulationConfiguration.CreateSyntheticActuals;
				Database.tryWriteDatasetSetting(appCtx.Database, datasetModel.datasetRecordId, "create synthetic actuals", cSA ? "true" : "false");
				return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(
					new Model(
						currentTime: model.currentTime,
						viewSettings: model.viewSettings,
						analysisContext: model.analysisContext,
						modalDisplay: ModalDisplay.NoModal,
						datasetModel: model.datasetModel,
						viewState: model.viewState,
						uiToPrintVisible: model.uiToPrintVisible,
						canShowEndingConstraintType: model.canShowEndingConstraintType,
						foreignKeys: model.foreignKeys,
						buffers: model.buffers,
						bufferByPeriod: model.bufferByPeriod,
						bufferConfigurationChanges: model.bufferConfigurationChanges,
						renewals: model.renewals,
						calendarOptions: model.calendarOptions,
						drarotroVersion: model.drarotroVersion,
						drarotroFsVersion: model.drarotroFsVersion,
						drarotroCsVersion: model.drarotroCsVersion,
						sideBarWidth: model.sideBarWidth,
						loadDatasetPage: model.loadDatasetPage,
						reanalysisPage: model.reanalysisPage,
						settingsPage: model.settingsPage),
					FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
			} else {
				return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(
					new Model(
						currentTime: model.currentTime,
						viewSettings: model.viewSettings,
						analysisContext: model.analysisContext,
						modalDisplay: ModalDisplay.NoModal,
						datasetModel: model.datasetModel,
						viewState: model.viewState,
						uiToPrintVisible: model.uiToPrintVisible,
						canShowEndingConstraintType: model.canShowEndingConstraintType,
						foreignKeys: model.foreignKeys,
						buffers: model.buffers,
						bufferByPeriod: model.bufferByPeriod,
						bufferConfigurationChanges: model.bufferConfigurationChanges,
						renewals: model.renewals,
						calendarOptions: model.calendarOptions,
						drarotroVersion: model.drarotroVersion,
						drarotroFsVersion: model.drarotroFsVersion,
						drarotroCsVersion: model.drarotroCsVersion,
						sideBarWidth: model.sideBarWidth,
						loadDatasetPage: model.loadDatasetPage,
						reanalysisPage: model.reanalysisPage,
						settingsPage: model.settingsPage),
					FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
			}
		}
    }
}
