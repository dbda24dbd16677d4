// The Invoke of the Program module's update closures (their fields stand in Da/Program.GanttSetters.cs and
// Da/Program.DatasetContextUpdate.cs), after the messages they serve (the F# closures are numbered in the update's order),
// the twin of SetFindActivation in Da/Program.fs.cs (SearchActivationUpdate, another vocabulary) and the dataset model's fields.
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using UpdateResult = System.Tuple<Da.Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>;
using MsgCommands = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Da
{
    public static partial class Program
    {
        /// The model with another dataset model (the record copy every update closure writes out).
        static Model withDataset(Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset) =>
            new Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay,
                FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(dataset), model.ganttController,
                model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController,
                model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox,
                model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown,
                model.cancellationSessionManager, model.calculationProgressVM, model.newVersion);

        /// <summary>
        /// The dataset record copied with only the network view replaced; every other field is
        /// carried over as it stands.
        /// </summary>
        static Annotations.DatasetModel<Gantt.GanttViewState> withNetworkView(Annotations.DatasetModel<Gantt.GanttViewState> d, Annotations.NetworkViewState network) =>
            new Annotations.DatasetModel<Gantt.GanttViewState>(d.id, d.name, d.simulationSettings, d.unifiedSchedule, d.partitioned,
                d.timelineState, d.scheduleCache, d.reportView, network, d.ganttView, d.scheduleElementViews, d.activityFind);

        /// UpdateGanttStructure (the Gantt control asks for its rows again): hands the Gantt view state's rows to the controller,
        /// with their bars at the selected event.
        internal sealed partial class DatasetModelUpdate
        {
            /// <summary>
            /// Only the Gantt controller is fed here: the model comes back unchanged and no command
            /// follows.
            /// </summary>
            public override UpdateResult Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                Gantt.GanttRowData[] rows = dataset.ganttView.rows;
                // The bars are computed from the same rows array that is handed over, so they line
                // up with those rows, and they are placed at the timeline's selected event.
                model.ganttController.SetRows(rows, Gantt.computeRowBars(dataset.partitioned, dataset.timelineState.selectedTimelineEventPtr, rows));
                return new UpdateResult(model, MsgCommands.Empty);
            }
        }

        /// A change of the Gantt's toolbar (lock, sort, group, filter): its update, then UpdateGanttStructure (DispatchUpdateGanttStructure) hands the
        /// rows it recomputed to the Gantt controller.
        static UpdateResult thenUpdateGanttStructure(UpdateResult result) =>
            new UpdateResult(result.Item1, ListModule.Append(result.Item2, Elmish.Cmd.OfFunc.attempt(DispatchUpdateGanttStructure.Instance, null, ExceptionToErrorMsg.Instance)));

        /// SetLabelsMode: the network view's labels mode.
        internal sealed partial class SetNetworkLabelsMode
        {
            public override UpdateResult Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                Annotations.NetworkViewState n = dataset.networkView;
                // Only the labels mode changes; the label caches are kept as they are.
                var network = new Annotations.NetworkViewState(n.isLegendPaneExpanded, n.colorsMode, mode, n.annotations, n.renderInputs, n.chainCodeOnlyLabelCache, n.chainCodeAndNameLabelCache);
                return new UpdateResult(withDataset(model, withNetworkView(dataset, network)), MsgCommands.Empty);
            }
        }

        /// SetColorsMode: the network view's colours mode.
        internal sealed partial class SetNetworkColorsMode
        {
            public override UpdateResult Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                Annotations.NetworkViewState n = dataset.networkView;
                // Only the colours mode changes; the legend state, the annotations, the render
                // inputs and the label caches are kept.
                var network = new Annotations.NetworkViewState(n.isLegendPaneExpanded, mode, n.labelsMode, n.annotations, n.renderInputs, n.chainCodeOnlyLabelCache, n.chainCodeAndNameLabelCache);
                return new UpdateResult(withDataset(model, withNetworkView(dataset, network)), MsgCommands.Empty);
            }
        }

        /// SetIsFindActive: turning the find off clears the Gantt's highlighted row; the find state keeps the activity sought.
        internal sealed partial class SetFindActivation
        {
            public override UpdateResult Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                // The highlight is cleared only when the find goes from active to inactive.
                // Turning it off while already off, or leaving it on, leaves the Gantt as it is.
                if (dataset.activityFind.isActive && !isActive)
                {
                    model.ganttController.SetHighlightedRow(default(int?), true);
                }
                // The active flag and the automatic-open flag come from the message; the activity
                // sought is carried over, so it is still there when the find is turned on again.
                var findState = new Annotations.ActivityFindState(isActive, openSearchAutomatically, dataset.activityFind.activity);
                var updated = new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings,
                    dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView,
                    dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, findState);
                // Every dataset field but the find state is carried over, and no command follows.
                return new UpdateResult(withDataset(model, updated), MsgCommands.Empty);
            }
        }
    }
}
