using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Da.Shared;
using MsgCmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Da;

// What the update's closure files call: the timeline neighbours, the reanalysis follow-up, the Gantt focus, the log
// tasks and the selected node handlers.
public static partial class Program
{
	// getTwoPrevNodes (Da.Cs/DaProgram.cs): the two visible selectable nodes before the selected one.
	internal sealed partial class TimelineNodeLookup<TItem>
	{
		/// <summary>
		/// Asks for the two nodes before the current one.
		/// </summary>
		public override TimelineNode[] Invoke(TimelineNodePtr current) => TimelineModule.tryGetPrevVisibleSelectableNodes(2, current);
	}

	// getTwoNextNodes (Da.Cs/DaProgram.cs): the two visible selectable nodes after the selected one.
	internal sealed partial class TimelineNodeLookupAlt<TItem>
	{
		/// <summary>
		/// Asks for the two nodes after the current one.
		/// </summary>
		public override TimelineNode[] Invoke(TimelineNodePtr current) => TimelineModule.tryGetNextVisibleSelectableNodes(2, current);
	}

	// Update cases 63/64 (ReanalysisCompletedAfterTargetChanged, ReanalysisCompletedAfterNearCriticalEdit): the dataset
	// reanalysed with the settings it was edited with (the target, the near-critical maximum), through applyReanalysis
	// (Da/Program.AnnotationPages.cs): the Gantt's rows filtered again on the new analysis, the timeline refilled and its node selected.
	static Tuple<Model, MsgCmd> gotoFilteredActivitiesAfterAnalysis(Types.ApplicationContext appCtx, Model model,
		DelayCalculation.PartitionedDataset partitioned, Annotations.DatasetModel<Gantt.GanttViewState> dataset) =>
		applyReanalysis(appCtx, model, partitioned, dataset, dataset.simulationSettings);

	// ShowGanttScreen (Da/Program.Update.ScreenClosures.cs) while a timeline node is selected: brings the activity's Gantt row into
	// view (ScrollToRow) or zooms to its bar (ZoomToBar); whether the time-now scroll resets: when the activity has no row.
	internal static bool focusActivityOnGantt(Model model, ActivityFocusBehavior focusBehavior, FSharpValueOption<int> actId,
		Annotations.DatasetModel<Gantt.GanttViewState> dataset, TimelineNodePtr nodePtr, Unit unitVar)
	{
		Gantt.GanttRowData[] rows = dataset.ganttView.rows;
		// An activity row is matched on its activity id; with no id the index is -1.
		int rowId = actId.IsSome ? Array.FindIndex(rows, row => row is Gantt.GanttRowData.ActivityRow a && a.Item1 == actId.Item) : -1;
		// True here means the caller resets the time-now scroll, because there is no row to focus.
		if (rowId < 0)
			return true;
		model.ganttController.FocusOnBar(new BarFocusArgs(rowId,
			focusBehavior.Tag == ActivityFocusBehavior.Tags.ZoomToBar ? BarFocusBehavior.ZoomToBar : BarFocusBehavior.FocusOnBar));
		// False means the row was focused and the scroll is kept.
		return false;
	}

	// The log closures of Da/Program.Update.ScreenClosures.cs (FlushLogsAsync, CloseLogAsync: the task and its Async).
	internal static Task<int> flushLogsWork(Types.ApplicationContext appCtx, Unit unitVar) => Task.Run(new FlushLogsAction(appCtx).Invoke);

	internal static FSharpAsync<int> delayFlushLogs(Task<int> task) => FSharpAsync.AwaitTask(task);

	internal static Task<Unit> closeLogWork(Types.ApplicationContext appCtx, Unit unitVar) => FSharp.Control.Tasks.TaskBuilder.run(new CloseLogStep(appCtx));

	internal static FSharpAsync<Unit> delayCloseLog(Task<Unit> task) => FSharpAsync.AwaitTask(task);

	// ExceptionFilter (Da/Program.Update.ScreenClosures.cs): an exception of the log's tasks is logged and handled.
	internal static bool onException(Exception exn)
	{
		// Returning true marks the exception as handled, so it is logged and not rethrown.
		Framework.Log.Error(exn, "Program: {Message}", exn.Message);
		return true;
	}
}

/// The application's log as Da/Program.Update.ScreenClosures.cs reads it (`appCtx.log`): Serilog's shared logger.
public sealed class ApplicationLog
{
	/// <summary>
	/// One shared instance: every context's log is this object.
	/// </summary>
	public static ApplicationLog Instance { get; } = new ApplicationLog();

	/// Serilog's sinks write as they go: nothing waits to be flushed.
	public void FlushLogs() { }

	/// Closes the shared logger (flushing it), waiting at most timeoutMs.
	public Task Close(int timeoutMs) => Task.Run(Serilog.Log.CloseAndFlush).WaitAsync(TimeSpan.FromMilliseconds(timeoutMs));
}

public static class ApplicationLogExtensions
{
	extension(Types.ApplicationContext appCtx)
	{
		// The context itself is not read; every ApplicationContext returns the same log.
		public ApplicationLog log => ApplicationLog.Instance;
	}
}

public static partial class Program
{
	// Da/Program.ReportAndGanttClosures.cs (FinishReportExport): opens an exported workbook with the program the shell associates with it.
	internal static void shellExecute(string path) =>
		System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(path) { UseShellExecute = true });

	// Da/Program.ReportAndGanttClosures.cs (SelectGanttRow, GanttSelectRow while a timeline node is selected): the Gantt selects the row.
	internal static Tuple<Model, MsgCmd> highlightActivity(Model model, FSharpValueOption<int> rowId,
		Annotations.DatasetModel<Gantt.GanttViewState> dataset, FSharpValueOption<TimelineNodePtr> selectedNode, Unit unitVar)
	{
		// ValueNone is passed to the controller as a null row.
		model.ganttController.SelectRow(rowId.IsSome ? rowId.Item : (int?)null);
		return Tuple.Create(model, MsgCmd.Empty);
	}

	// runOnSelectedNode(Secondary) (Da/Program.AnnotationPages.cs, which nothing calls): the selected node selected again, through
	// SelectTimelineNode (the secondary one asks the list box for the focus).
	static Tuple<Model, MsgCmd> handleSelectedNode(Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, FSharpValueOption<TimelineNodePtr> selectedNode, Unit unitVar) =>
		Tuple.Create(model, Elmish.Cmd.OfFunc.result(Msg.NewSelectTimelineNode(FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>>.NewValueSome(toNodeSelection(selectedNode.Item)))));

	static Tuple<Model, MsgCmd> handleSelectedNodeSecondary(Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, FSharpValueOption<TimelineNodePtr> selectedNode, Unit unitVar)
	{
		// selectedNode must be ValueSome, because Item is read without a check.
		var selection = toNodeSelection(selectedNode.Item);
		// Item2 is the focus flag of the node selection. The tuple is a local value copy, so only
		// this message asks the list box for the focus.
		selection.Item2 = true;
		return Tuple.Create(model, Elmish.Cmd.OfFunc.result(Msg.NewSelectTimelineNode(FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>>.NewValueSome(selection))));
	}
}

