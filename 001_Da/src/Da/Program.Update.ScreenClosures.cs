/*
 * Closures used by the Elmish update loop and the Elmish.WPF bindings of the WPF app. Most classes
 * capture their inputs in public fields set by the constructor, and their Invoke does the work.
 * The screen and revision-key closures take the current dataset and return a rebuilt Model paired
 * with an Elmish command list: either a screen switch that queues a SetActivityToFind message, or
 * new revision sort keys plus a re-sort of the timeline list box. The log closures build flush and
 * close work and map its completion to FlushLogsCompleted or ShutDown messages. The generic Wbs
 * closures read fields from (item, WbsNodeView) pairs, and those with no captured state share one
 * static Instance created in the static constructor.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Elmish;
using Elmish.WPF;
using Controls;
using static Drarotro.Scheduling.Calendars;
using static WbsTrees;
using static Da.Gantt;
using static Da.DelayCalculation;
using Da.Shared;
using static Da.Types;
using static Da.TimelineModule;
using static Da.Annotations;
using F = Da.TimelineModule;

namespace Da;

public static partial class Program
{
	internal sealed partial class ShowNetworkScreen : FSharpFunc<DatasetModel<GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>>
	{
		/// <summary>
		/// Switches to the Network screen only when the captured model allows it. Otherwise the
		/// update leaves state untouched: it returns the same model instance and an empty command
		/// list.
		/// </summary>
		public override Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> Invoke(DatasetModel<GanttViewState> dataset)
		{
			// The flag is read from the captured model, not from the dataset passed in, so a
			// dataset change alone does not affect this decision.
			if (model.isNetworkScreenEnabled)
			{
				ElementHandle activityElementHandle = dataset.scheduleElementViews.activityViews.GetActivityElementHandle(actId);
				// Model is rebuilt through its full constructor with every field copied except
				// screen, so the argument order must match the constructor exactly. The
				// SetActivityToFind message is always sent with true here, unlike the Gantt path,
				// which computes that flag.
				return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(new Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, model.dataset, model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, Screen.Network, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), Cmd.OfFunc.result(Msg.NewSetActivityToFind(FSharpValueOption<ElementHandle>.NewValueSome(activityElementHandle), true)));
			}
			else
			{
				// The message box is modal and blocks the UI thread until it is dismissed. The
				// update then returns the unchanged model.
				MessageBoxResult messageBoxResult = MessageBox.Show("The Network screen is currently unavailable for schedules of this size.");
				return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
			}
		}
	}

	/// <summary>
	/// Deferred action that focuses a Gantt bar through the controller held by the captured model.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	internal sealed class FocusOnBarAction
	{
		public Model model;

		/// <summary>
		/// When this is ValueNone, Invoke does nothing at all.
		/// </summary>
		public FSharpValueOption<int> rowId;

		public BarFocusBehavior behavior;

		public FocusOnBarAction(Model model, FSharpValueOption<int> rowId, BarFocusBehavior behavior)
		{
			this.model = model;
			this.rowId = rowId;
			this.behavior = behavior;
		}

		/// <summary>
		/// Wraps rowId and behavior into BarFocusArgs only when a row id is present.
		/// </summary>
		internal void Invoke()
		{
			if (rowId.IsSome)
			{
				model.ganttController.FocusOnBar(new BarFocusArgs(rowId.Value, behavior));
			}
		}
	}

	/// <summary>
	/// Update step that switches to the Gantt screen and asks for the captured activity to be
	/// found. Along the way it decides whether the time-now scroll should be reset.
	/// </summary>
	[Serializable]
	internal sealed class ShowGanttScreen : FSharpFunc<DatasetModel<GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>>
	{
		public Model model;

		public ActivityFocusBehavior focusBehavior;

		public FSharpValueOption<int> actId;

		/// <summary>
		/// The reset flag comes from three cases. With no selected timeline node it is false. With
		/// a selected node and a ScrollToRow or ZoomToBar behavior it is whatever
		/// focusActivityOnGantt returns. With a selected node and any other behavior tag it is
		/// true.
		/// </summary>
		public override Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> Invoke(DatasetModel<GanttViewState> dataset)
		{
			FSharpValueOption<TimelineNodePtr> focusedNodePtr = dataset.timelineState.selectedNode;
			bool shouldResetTimeNowScroll;
			if (focusedNodePtr.IsSome)
			{
				// Example: a selected node with a behavior tag other than the two listed falls to
				// default and yields true, so SetActivityToFind requests the reset.
				switch (focusBehavior.Tag)
				{
					case ActivityFocusBehavior.Tags.ScrollToRow:
					case ActivityFocusBehavior.Tags.ZoomToBar:
						// focusActivityOnGantt receives the unwrapped node pointer, which is safe
						// to read because of the IsSome check above. It is called for its side
						// effects on the Gantt as well as for its result.
						shouldResetTimeNowScroll = focusActivityOnGantt(model, focusBehavior, actId, dataset, focusedNodePtr.Value, null);
						break;
					default:
						shouldResetTimeNowScroll = true;
						break;
				}
			}
			else
			{
				shouldResetTimeNowScroll = false;
			}
			// The handle is looked up even when actId is ValueNone; the option is passed through
			// unchanged to GetActivityElementHandle.
			ElementHandle activityElementHandle = dataset.scheduleElementViews.activityViews.GetActivityElementHandle(actId);
			// Every Model field is copied except screen, which becomes Gantt. The single command
			// dispatches SetActivityToFind carrying the handle and the computed flag.
			return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(new Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, model.dataset, model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, Screen.Gantt, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), Cmd.OfFunc.result(Msg.NewSetActivityToFind(FSharpValueOption<ElementHandle>.NewValueSome(activityElementHandle), shouldResetTimeNowScroll)));
		}

		[DebuggerNonUserCode]
		internal ShowGanttScreen(Model model, ActivityFocusBehavior focusBehavior, FSharpValueOption<int> actId)
			: base()
		{
			this.model = model;
			this.focusBehavior = focusBehavior;
			this.actId = actId;
		}
	}

	/// <summary>
	/// Update step that replaces one revision sort key, selected by kind and key number, and
	/// re-sorts the timeline list accordingly.
	/// </summary>
	[Serializable]
	internal sealed class UpdateRevisionKey : FSharpFunc<DatasetModel<GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>>
	{
		public Model model;

		public SyntheticEventKind kind;

		public int keyNum;

		public RevisionKey key;

		/// <summary>
		/// The new RevisionSortKeys are computed first. TimelineState and then DatasetModel are
		/// rebuilt with only revisionSortKeys changed, and all other fields are carried over as
		/// they are.
		/// </summary>
		public override Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> Invoke(DatasetModel<GanttViewState> dataset)
		{
			RevisionSortKeys keys = F.updateRevisionKey(kind, keyNum, key, dataset.timelineState.revisionSortKeys);
			Guid datasetId = dataset.id;
			string filePath = dataset.name;
			SimulationSettings simulationSettings = dataset.simulationSettings;
			UnifiedSchedule<ProcessedCalendar> unifiedSchedule = dataset.unifiedSchedule;
			PartitionedDataset partitionedData = dataset.partitioned;
			TimelineState timelineState = dataset.timelineState;
			DatasetModel<GanttViewState> updatedDataset;
			// Constructor argument order must match DatasetModel and TimelineState exactly,
			// because every field is passed positionally.
			updatedDataset = new DatasetModel<GanttViewState>(datasetId, filePath, simulationSettings, unifiedSchedule, partitionedData, new TimelineState(timelineState.selectedNode, timelineState.selectedTimelineEventPtr, timelineState.instant, timelineState.targetFinish, keys, timelineState.nodeDetails), dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
			// Re-sorting happens as a side effect on the captured list box, using the new keys and
			// the unchanged partitioned timeline. The list order is therefore updated before the
			// new model is returned.
			F.sortRevisionKind(model.timelineListBox, kind, keys, dataset.partitioned.timeline);
			// The rebuilt dataset is stored as ValueSome, so this replaces any previous dataset in
			// the model. The screen stays the same and no command follows.
			return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(new Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<DatasetModel<GanttViewState>>.NewValueSome(updatedDataset), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
		}

		[DebuggerNonUserCode]
		internal UpdateRevisionKey(Model model, SyntheticEventKind kind, int keyNum, RevisionKey key)
			: base()
		{
			this.model = model;
			this.kind = kind;
			this.keyNum = keyNum;
			this.key = key;
		}
	}

	/// <summary>
	/// Same flow as UpdateRevisionKey, but it changes the sort direction of one key instead of the
	/// key itself.
	/// </summary>
	[Serializable]
	internal sealed class UpdateRevisionKeyDirection : FSharpFunc<DatasetModel<GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>>
	{
		public Model model;

		public SyntheticEventKind kind;

		public int keyNum;

		public RevisionKeyDirection keyDir;

		/// <summary>
		/// updateRevisionKeyDirection produces the keys; the rest mirrors UpdateRevisionKey,
		/// including the list box re-sort and the empty command list.
		/// </summary>
		public override Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> Invoke(DatasetModel<GanttViewState> dataset)
		{
			RevisionSortKeys keys = F.updateRevisionKeyDirection(kind, keyNum, keyDir, dataset.timelineState.revisionSortKeys);
			Guid datasetId = dataset.id;
			string filePath = dataset.name;
			SimulationSettings simulationSettings = dataset.simulationSettings;
			UnifiedSchedule<ProcessedCalendar> unifiedSchedule = dataset.unifiedSchedule;
			PartitionedDataset partitionedData = dataset.partitioned;
			TimelineState timelineState = dataset.timelineState;
			DatasetModel<GanttViewState> updatedDataset;
			updatedDataset = new DatasetModel<GanttViewState>(datasetId, filePath, simulationSettings, unifiedSchedule, partitionedData, new TimelineState(timelineState.selectedNode, timelineState.selectedTimelineEventPtr, timelineState.instant, timelineState.targetFinish, keys, timelineState.nodeDetails), dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
			// The list box is re-sorted with the new direction before the model is rebuilt.
			F.sortRevisionKind(model.timelineListBox, kind, keys, dataset.partitioned.timeline);
			return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(new Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<DatasetModel<GanttViewState>>.NewValueSome(updatedDataset), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
		}

		[DebuggerNonUserCode]
		internal UpdateRevisionKeyDirection(Model model, SyntheticEventKind kind, int keyNum, RevisionKeyDirection keyDir)
			: base()
		{
			this.model = model;
			this.kind = kind;
			this.keyNum = keyNum;
			this.keyDir = keyDir;
		}
	}

	/// <summary>
	/// Synchronous log flush bound to a captured application context.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	internal sealed class FlushLogsAction
	{
		public ApplicationContext appCtx;

		public FlushLogsAction(ApplicationContext appCtx)
		{
			this.appCtx = appCtx;
		}

		/// <summary>
		/// Returns 0 after flushing so the work has an int result that can be mapped to a message.
		/// </summary>
		internal int Invoke()
		{
			appCtx.log.FlushLogs();
			return 0;
		}
	}

	/// <summary>
	/// Builds the async flush work on each call by passing flushLogsWork to delayFlushLogs. Nothing
	/// runs until the returned async is started.
	/// </summary>
	[Serializable]
	internal sealed class FlushLogsAsync : FSharpFunc<Unit, FSharpAsync<int>>
	{
		public ApplicationContext appCtx;

		public override FSharpAsync<int> Invoke(Unit x)
		{
			return delayFlushLogs(flushLogsWork(appCtx, x));
		}

		[DebuggerNonUserCode]
		internal FlushLogsAsync(ApplicationContext appCtx)
			: base()
		{
			this.appCtx = appCtx;
		}
	}

	/// <summary>
	/// Ignores the int produced by the flush work and always yields FlushLogsCompleted.
	/// </summary>
	[Serializable]
	internal sealed class FlushLogsCompletedMsg : FSharpFunc<int, Msg>
	{
		/// <summary>
		/// One shared instance, created in the static constructor, because the closure holds no
		/// state.
		/// </summary>
		internal static readonly FlushLogsCompletedMsg Instance;

		public override Msg Invoke(int _arg2)
		{
			return Msg.FlushLogsCompleted;
		}

		[DebuggerNonUserCode]
		internal FlushLogsCompletedMsg()
			: base()
		{
		}

		static FlushLogsCompletedMsg()
		{
			Instance = new FlushLogsCompletedMsg();
		}
	}

	/// <summary>
	/// Continuation for the log close when the close task was not yet finished at the first check.
	/// </summary>
	[Serializable]
	internal sealed class CloseLogContinuation : FSharpFunc<Unit, FSharp.Control.Tasks.TaskBuilder.Step<Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TaskAwaiter awt;

		public override FSharp.Control.Tasks.TaskBuilder.Step<Unit> Invoke(Unit unitVar0)
		{
			// GetResult rethrows any exception from the close task, so failures propagate instead
			// of being lost.
			awt.GetResult();
			return FSharp.Control.Tasks.TaskBuilder.Step<Unit>.NewReturn(null);
		}

		[DebuggerNonUserCode]
		internal CloseLogContinuation(TaskAwaiter awt)
			: base()
		{
			this.awt = awt;
		}
	}

	/// <summary>
	/// First step of the task that closes the log, with the value 5000 passed to Close.
	/// </summary>
	[Serializable]
	internal sealed class CloseLogStep : FSharpFunc<Unit, FSharp.Control.Tasks.TaskBuilder.Step<Unit>>
	{
		public ApplicationContext appCtx;

		public override FSharp.Control.Tasks.TaskBuilder.Step<Unit> Invoke(Unit unitVar)
		{
			// The awaiter is checked before any suspension, so a close that has already finished
			// completes without scheduling a continuation.
			TaskAwaiter awaiter = appCtx.log.Close(5000).GetAwaiter();
			if (awaiter.IsCompleted)
			{
				// On the synchronous path GetResult surfaces any exception immediately, and then
				// the step returns.
				awaiter.GetResult();
				return FSharp.Control.Tasks.TaskBuilder.Step<Unit>.NewReturn(null);
			}
			// Otherwise an Await step hands the awaiter and a CloseLogContinuation to the task
			// builder, which resumes through that continuation once the task completes.
			return FSharp.Control.Tasks.TaskBuilder.Step<Unit>.NewAwait(awaiter, new CloseLogContinuation(awaiter));
		}

		[DebuggerNonUserCode]
		internal CloseLogStep(ApplicationContext appCtx)
			: base()
		{
			this.appCtx = appCtx;
		}
	}

	/// <summary>
	/// Builds the async close work on each call by passing closeLogWork to delayCloseLog, in the
	/// same way as FlushLogsAsync.
	/// </summary>
	[Serializable]
	internal sealed class CloseLogAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public ApplicationContext appCtx;

		public override FSharpAsync<Unit> Invoke(Unit x)
		{
			return delayCloseLog(closeLogWork(appCtx, x));
		}

		[DebuggerNonUserCode]
		internal CloseLogAsync(ApplicationContext appCtx)
			: base()
		{
			this.appCtx = appCtx;
		}
	}

	/// <summary>
	/// Maps unit completion to the ShutDown message.
	/// </summary>
	[Serializable]
	internal sealed class ShutDownMsg : FSharpFunc<Unit, Msg>
	{
		internal static readonly ShutDownMsg Instance;

		public override Msg Invoke(Unit _arg3)
		{
			return Msg.ShutDown;
		}

		[DebuggerNonUserCode]
		internal ShutDownMsg()
			: base()
		{
		}

		static ShutDownMsg()
		{
			Instance = new ShutDownMsg();
		}
	}

	/// <summary>
	/// Passes an exception to onException and returns its boolean result unchanged.
	/// </summary>
	[Serializable]
	internal sealed class ExceptionFilter : FSharpFunc<Exception, bool>
	{
		internal static readonly ExceptionFilter Instance;

		public override bool Invoke(Exception exn)
		{
			return onException(exn);
		}

		[DebuggerNonUserCode]
		internal ExceptionFilter()
			: base()
		{
		}

		static ExceptionFilter()
		{
			Instance = new ExceptionFilter();
		}
	}

	/// <summary>
	/// Turns a message into a command that dispatches that message directly through
	/// Cmd.OfFunc.result.
	/// </summary>
	[Serializable]
	internal sealed class ResultCmd : FSharpFunc<Msg, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>
	{
		internal static readonly ResultCmd Instance;

		public override FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>> Invoke(Msg msg)
		{
			return Cmd.OfFunc.result(msg);
		}

		[DebuggerNonUserCode]
		internal ResultCmd()
			: base()
		{
		}

		static ResultCmd()
		{
			Instance = new ResultCmd();
		}
	}

	[Serializable]
	internal sealed partial class TimelineNodeLookup<TItem> : FSharpFunc<TimelineNodePtr, TimelineNode[]>
	{
		/// <summary>
		/// List box and dataset captured for the lookup that maps a timeline node pointer to an
		/// array of nodes.
		/// </summary>
		public SuperListBoxController listBox;

		public DatasetModel<TItem> datasetModel;

		[DebuggerNonUserCode]
		internal TimelineNodeLookup(SuperListBoxController listBox, DatasetModel<TItem> datasetModel)
			: base()
		{
			this.listBox = listBox;
			this.datasetModel = datasetModel;
		}
	}

	[Serializable]
	internal sealed partial class TimelineNodeLookupAlt<TItem> : FSharpFunc<TimelineNodePtr, TimelineNode[]>
	{
		/// <summary>
		/// Same captured pair as TimelineNodeLookup, for a second lookup with the same signature.
		/// </summary>
		public SuperListBoxController listBox;

		public DatasetModel<TItem> datasetModel;

		[DebuggerNonUserCode]
		internal TimelineNodeLookupAlt(SuperListBoxController listBox, DatasetModel<TItem> datasetModel)
			: base()
		{
			this.listBox = listBox;
			this.datasetModel = datasetModel;
		}
	}

	/// <summary>
	/// Returns the node's code string and ignores the paired item.
	/// </summary>
	[Serializable]
	internal sealed class WbsNodeFilter<TItem> : FSharpFunc<Tuple<TItem, WbsNodeView>, string>
	{
		internal static readonly WbsNodeFilter<TItem> Instance;

		public override string Invoke(Tuple<TItem, WbsNodeView> tupledArg)
		{
			TItem item = tupledArg.Item1;
			WbsNodeView item2 = tupledArg.Item2;
			return item2.code;
		}

		[DebuggerNonUserCode]
		internal WbsNodeFilter()
			: base()
		{
		}

		static WbsNodeFilter()
		{
			Instance = new WbsNodeFilter<TItem>();
		}
	}

	/// <summary>
	/// Reads the node's current expansion flag.
	/// </summary>
	[Serializable]
	internal sealed class WbsNodeIsExpanded<TItem> : FSharpFunc<Tuple<TItem, WbsNodeView>, bool>
	{
		internal static readonly WbsNodeIsExpanded<TItem> Instance;

		public override bool Invoke(Tuple<TItem, WbsNodeView> tupledArg)
		{
			TItem item = tupledArg.Item1;
			WbsNodeView item2 = tupledArg.Item2;
			return item2.isExpanded;
		}

		[DebuggerNonUserCode]
		internal WbsNodeIsExpanded()
			: base()
		{
		}

		static WbsNodeIsExpanded()
		{
			Instance = new WbsNodeIsExpanded<TItem>();
		}
	}

	/// <summary>
	/// Two-argument closure that builds a SetNodeExpansion message from the node id and the
	/// requested flag. The current state of the node is not consulted.
	/// </summary>
	[Serializable]
	internal sealed class SetWbsNodeExpansion<TItem> : OptimizedClosures.FSharpFunc<bool, Tuple<TItem, WbsNodeView>, Msg>
	{
		internal static readonly SetWbsNodeExpansion<TItem> Instance;

		public override Msg Invoke(bool isExpanded, Tuple<TItem, WbsNodeView> tupledArg)
		{
			TItem item = tupledArg.Item1;
			WbsNodeView item2 = tupledArg.Item2;
			return Msg.NewSetNodeExpansion(item2.id, isExpanded);
		}

		[DebuggerNonUserCode]
		internal SetWbsNodeExpansion()
			: base()
		{
		}

		static SetWbsNodeExpansion()
		{
			Instance = new SetWbsNodeExpansion<TItem>();
		}
	}

	/// <summary>
	/// Builds a SetNodeExpansion message with the opposite of the current flag. Example: a node
	/// with id 7 that is expanded gives SetNodeExpansion(7, false).
	/// </summary>
	[Serializable]
	internal sealed class ToggleWbsNodeExpansion<TItem> : FSharpFunc<Tuple<TItem, WbsNodeView>, Msg>
	{
		internal static readonly ToggleWbsNodeExpansion<TItem> Instance;

		public override Msg Invoke(Tuple<TItem, WbsNodeView> tupledArg)
		{
			TItem item = tupledArg.Item1;
			WbsNodeView item2 = tupledArg.Item2;
			return Msg.NewSetNodeExpansion(item2.id, !item2.isExpanded);
		}

		[DebuggerNonUserCode]
		internal ToggleWbsNodeExpansion()
			: base()
		{
		}

		static ToggleWbsNodeExpansion()
		{
			Instance = new ToggleWbsNodeExpansion<TItem>();
		}
	}

	/// <summary>
	/// Returns the view model stored on the node.
	/// </summary>
	[Serializable]
	internal sealed class WbsNodeViewModelOf<TItem> : FSharpFunc<Tuple<TItem, WbsNodeView>, WbsNodeViewModel>
	{
		internal static readonly WbsNodeViewModelOf<TItem> Instance;

		public override WbsNodeViewModel Invoke(Tuple<TItem, WbsNodeView> tupledArg)
		{
			TItem item = tupledArg.Item1;
			WbsNodeView item2 = tupledArg.Item2;
			return item2.viewModel;
		}

		[DebuggerNonUserCode]
		internal WbsNodeViewModelOf()
			: base()
		{
		}

		static WbsNodeViewModelOf()
		{
			Instance = new WbsNodeViewModelOf<TItem>();
		}
	}

	/// <summary>
	/// Returns the node's child list unchanged, so an empty list means a leaf.
	/// </summary>
	[Serializable]
	internal sealed class WbsNodeChildren<TItem> : FSharpFunc<Tuple<TItem, WbsNodeView>, FSharpList<WbsNodeView>>
	{
		internal static readonly WbsNodeChildren<TItem> Instance;

		public override FSharpList<WbsNodeView> Invoke(Tuple<TItem, WbsNodeView> tupledArg)
		{
			TItem item = tupledArg.Item1;
			WbsNodeView item2 = tupledArg.Item2;
			return item2.children;
		}

		[DebuggerNonUserCode]
		internal WbsNodeChildren()
			: base()
		{
		}

		static WbsNodeChildren()
		{
			Instance = new WbsNodeChildren<TItem>();
		}
	}

	/// <summary>
	/// Keeps the item from the first pair and attaches the second node. Example: ((a, parent),
	/// child) gives (a, child), so the result carries the same item as the input pair.
	/// </summary>
	[Serializable]
	internal sealed class PairWithWbsNode<TItem> : FSharpFunc<Tuple<Tuple<TItem, WbsNodeView>, WbsNodeView>, Tuple<TItem, WbsNodeView>>
	{
		internal static readonly PairWithWbsNode<TItem> Instance;

		public override Tuple<TItem, WbsNodeView> Invoke(Tuple<Tuple<TItem, WbsNodeView>, WbsNodeView> tupledArg)
		{
			Tuple<TItem, WbsNodeView> item = tupledArg.Item1;
			WbsNodeView item2 = tupledArg.Item2;
			return new Tuple<TItem, WbsNodeView>(item.Item1, item2);
		}

		[DebuggerNonUserCode]
		internal PairWithWbsNode()
			: base()
		{
		}

		static PairWithWbsNode()
		{
			Instance = new PairWithWbsNode<TItem>();
		}
	}

	/// <summary>
	/// Returns the node id.
	/// </summary>
	[Serializable]
	internal sealed class WbsNodeId<TItem> : FSharpFunc<Tuple<TItem, WbsNodeView>, int>
	{
		internal static readonly WbsNodeId<TItem> Instance;

		public override int Invoke(Tuple<TItem, WbsNodeView> tupledArg)
		{
			TItem item = tupledArg.Item1;
			WbsNodeView item2 = tupledArg.Item2;
			return item2.id;
		}

		[DebuggerNonUserCode]
		internal WbsNodeId()
			: base()
		{
		}

		static WbsNodeId()
		{
			Instance = new WbsNodeId<TItem>();
		}
	}

	/// <summary>
	/// Drops the int index and passes the message through.
	/// </summary>
	[Serializable]
	internal sealed class IndexedMsg : FSharpFunc<Tuple<int, Msg>, Msg>
	{
		internal static readonly IndexedMsg Instance;

		public override Msg Invoke(Tuple<int, Msg> tupledArg)
		{
			return tupledArg.Item2;
		}

		[DebuggerNonUserCode]
		internal IndexedMsg()
			: base()
		{
		}

		static IndexedMsg()
		{
			Instance = new IndexedMsg();
		}
	}

	/// <summary>
	/// Calls wbsNodeBindings on every invocation, so each call builds a fresh binding list.
	/// </summary>
	[Serializable]
	internal sealed class WbsNodeBindings<TItem> : FSharpFunc<Unit, FSharpList<Binding<Tuple<TItem, WbsNodeView>, Msg>>>
	{
		internal static readonly WbsNodeBindings<TItem> Instance;

		public override FSharpList<Binding<Tuple<TItem, WbsNodeView>, Msg>> Invoke(Unit b)
		{
			return wbsNodeBindings<TItem>();
		}

		[DebuggerNonUserCode]
		internal WbsNodeBindings()
			: base()
		{
		}

		static WbsNodeBindings()
		{
			Instance = new WbsNodeBindings<TItem>();
		}
	}

	/// <summary>
	/// Returns the node's depth field.
	/// </summary>
	[Serializable]
	internal sealed class WbsNodeGlobalFocusIndex<TItem> : FSharpFunc<Tuple<TItem, WbsNodeView>, int>
	{
		internal static readonly WbsNodeGlobalFocusIndex<TItem> Instance;

		public override int Invoke(Tuple<TItem, WbsNodeView> tupledArg)
		{
			TItem item = tupledArg.Item1;
			WbsNodeView item2 = tupledArg.Item2;
			return item2.depth;
		}

		[DebuggerNonUserCode]
		internal WbsNodeGlobalFocusIndex()
			: base()
		{
		}

		static WbsNodeGlobalFocusIndex()
		{
			Instance = new WbsNodeGlobalFocusIndex<TItem>();
		}
	}

	/// <summary>
	/// Returns networkRevisedKeyLabels whatever the input is, so every caller gets the same labels.
	/// </summary>
	[Serializable]
	internal sealed class NetworkRevisedKeyLabelsGetter<TFirst, TSecond> : FSharpFunc<Tuple<Tuple<TFirst, TSecond>, RevisionSortKeys>, string[]>
	{
		internal static readonly NetworkRevisedKeyLabelsGetter<TFirst, TSecond> Instance;

		public override string[] Invoke(Tuple<Tuple<TFirst, TSecond>, RevisionSortKeys> _arg1)
		{
			return networkRevisedKeyLabels;
		}

		[DebuggerNonUserCode]
		internal NetworkRevisedKeyLabelsGetter()
			: base()
		{
		}

		static NetworkRevisedKeyLabelsGetter()
		{
			Instance = new NetworkRevisedKeyLabelsGetter<TFirst, TSecond>();
		}
	}

	/// <summary>
	/// Checks whether a key equals the first component of networkRevised1 in the captured sort
	/// keys.
	/// </summary>
	[Serializable]
	internal sealed class IsPrimaryRevisionKey : FSharpFunc<RevisionKey, bool>
	{
		public RevisionSortKeys r;

		public override bool Invoke(RevisionKey key)
		{
			RevisionKey item;
			(item, _) = r.networkRevised1;
			// Uses F# generic equality, so keys that compare structurally equal match. The second
			// component of the tuple is not compared.
			return key.Equals(item, LanguagePrimitives.GenericEqualityComparer);
		}

		[DebuggerNonUserCode]
		internal IsPrimaryRevisionKey(RevisionSortKeys r)
			: base()
		{
			this.r = r;
		}
	}
}
