/*
 * Elmish-style update handlers for the partial Program class, plus small task and exception
 * helpers. Each handler takes the current model, the open dataset and a matched value option, and
 * returns a model paired with a command list. Callers must pass ValueSome, because `.Value` is
 * read directly. A node click in the visual schedule tree becomes a FindActivity,
 * SetTargetActivityView or SelectActivity message, and the model comes back unchanged. Annotation
 * cycling rebuilds the dataset and model around a new selected page index and keeps a
 * per-timeline-node page cache in step.
 */
using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da {
    public static partial class Program {
        /// <summary>
        /// Assumes nodeId indexes the tree's raw node array; an out-of-range id fails on the array
        /// access.
        /// </summary>
        internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> handleNodeClick(Program.Model model, int nodeId,
                                                   Da.Shared.NodeClickType clickType,
                                                   Annotations.DatasetModel<Gantt.GanttViewState> dataset,
                                                   FSharpValueOption<ScheduleStructure.VisualStructure> matchValue, Unit unitVar) {
            ScheduleStructure.VisualStructure visualStructure = matchValue.Value;
            Trees.TreeNode node = visualStructure.tree.nodes.rawArrayUnsafe[nodeId];
            // Nodes that resolve to no activity fall through to an empty command, so the click has
            // no effect.
            FSharpValueOption<int> activityId = nodeActivityId(node.nodeType);

            FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>> cmd;
            if (activityId.IsNone) {
                cmd = FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty;
            } else if (clickType.Tag == Da.Shared.NodeClickType.Tags.DoubleClick) {
                var findArgs = new Da.Shared.FindActivityArgs(new int?(activityId.Value));
                findArgs.FocusOnActivity = true;
                cmd = Elmish.Cmd.OfFunc.result<Msg>(Msg.NewFindActivity(findArgs));
            } else if (clickType.Tag == Da.Shared.NodeClickType.Tags.SetAsTarget) {
                // The value option itself is handed to GetActivityElementHandle, which resolves it
                // to the handle carried by the message.
                cmd = Elmish.Cmd.OfFunc.result<Msg>(Msg.NewSetTargetActivityView(dataset.scheduleElementViews.activityViews.GetActivityElementHandle(activityId)));
            } else {
                // Any other click type selects the activity without moving focus.
                var selectArgs = new Da.Shared.SelectActivityArgs(new int?(activityId.Value));
                selectArgs.FocusOnActivity = false;
                cmd = Elmish.Cmd.OfFunc.result<Msg>(Msg.NewSelectActivity(selectArgs));
            }
            return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(model, cmd);

            // Maps a node to its activity: an Activity node yields its item, and a SimpleChain
            // yields the activityId of its last entry. For a three-entry chain, that is
            // item[2].activityId. A Root node throws, because it is treated as never clickable,
            // and every other node type yields ValueNone.
            static FSharpValueOption<int> nodeActivityId(Trees.NodeType nodeType) {
                if (nodeType is Trees.NodeType.Activity activity)
                    return FSharpValueOption<int>.NewValueSome(activity.item);
                if (nodeType is Trees.NodeType.SimpleChain chain)
                    return FSharpValueOption<int>.NewValueSome(chain.item[chain.item.Length - 1].activityId);
                if (nodeType.Tag == Trees.NodeType.Tags.Root)
                    throw new Exception("impossible!");
                return FSharpValueOption<int>.ValueNone;
            }
        }

        /// <summary>
        /// Steps the selected annotation page one back, wrapping from the first page to the last.
        /// </summary>
        internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> cycleAnnotationBackward(Program.Model model,
                                                   Annotations.DatasetModel<Gantt.GanttViewState> dataset,
                                                   FSharpValueOption<TimelineNodePtr> matchValue, Unit unitVar) {
            TimelineNodePtr nodePtr = matchValue.Value;
            Annotations.AnnotationState annotation = dataset.networkView.annotations;
            // With 4 pages, index 0 wraps to 3 and index 2 goes to 1.
            int marker = annotation.selectedPageIdx - 1 < 0 ? annotation.pages.Length - 1 : annotation.selectedPageIdx - 1;
            var updated = new Annotations.AnnotationState(annotation.show, annotation.setId, annotation.pages, marker, annotation.cachedSelectedPageByTimelineNode);
            // Page 0 is the default, so its entry is removed instead of stored. Any other page is
            // recorded under the timeline node's id, so that node can later be matched back to its
            // page.
            if (marker == 0) {
                if (updated.cachedSelectedPageByTimelineNode.ContainsKey(nodePtr.nodeId))
                    updated.cachedSelectedPageByTimelineNode.Remove(nodePtr.nodeId);
            } else {
                // The cache is changed in place through the dictionary held by the new annotation
                // state.
                updated.cachedSelectedPageByTimelineNode[nodePtr.nodeId] = marker;
            }
            Annotations.NetworkViewState network = dataset.networkView;
            // Only networkView.annotations differs from the incoming dataset. Every other field is
            // passed through in constructor order, so a new dataset or network-view field must be
            // added here and in cycleAnnotationForward.
            var dataset_2 = new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView,
                                                                               new Annotations.NetworkViewState(network.isLegendPaneExpanded, network.colorsMode, network.labelsMode, updated, network.renderInputs, network.chainCodeOnlyLabelCache, network.chainCodeAndNameLabelCache),
                                                                               dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
            // Every model field is carried over except the dataset, which is rewrapped in
            // ValueSome. No command follows.
            return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(dataset_2), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
        }

        /// <summary>
        /// Mirror of cycleAnnotationBackward, stepping one page forward and wrapping from the last
        /// page to the first.
        /// </summary>
        internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> cycleAnnotationForward(Program.Model model,
                                                   Annotations.DatasetModel<Gantt.GanttViewState> dataset,
                                                   FSharpValueOption<TimelineNodePtr> matchValue, Unit unitVar) {
            TimelineNodePtr nodePtr = matchValue.Value;
            Annotations.AnnotationState annotation = dataset.networkView.annotations;
            // With 4 pages, index 3 wraps to 0 and index 1 goes to 2. An empty pages array makes
            // the integer modulo throw DivideByZeroException.
            int marker = (annotation.selectedPageIdx + 1) % annotation.pages.Length;
            var updated = new Annotations.AnnotationState(annotation.show, annotation.setId, annotation.pages, marker, annotation.cachedSelectedPageByTimelineNode);
            if (marker == 0) {
                if (updated.cachedSelectedPageByTimelineNode.ContainsKey(nodePtr.nodeId))
                    updated.cachedSelectedPageByTimelineNode.Remove(nodePtr.nodeId);
            } else {
                updated.cachedSelectedPageByTimelineNode[nodePtr.nodeId] = marker;
            }
            Annotations.NetworkViewState network = dataset.networkView;
            var dataset_2 = new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView,
                                                                               new Annotations.NetworkViewState(network.isLegendPaneExpanded, network.colorsMode, network.labelsMode, updated, network.renderInputs, network.chainCodeOnlyLabelCache, network.chainCodeAndNameLabelCache),
                                                                               dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
            return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(dataset_2), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
        }

        internal static Task<int> runInBackground(Types.ApplicationContext appCtx, Unit unitVar0) {
            // Runs FlushLogsAction's Invoke on the thread pool, and the task's result is the int
            // it returns.
            return Task.Run<int>(new Func<int>(new Program.FlushLogsAction(appCtx).Invoke));
        }

        internal static Task<Unit> runTask(Types.ApplicationContext appCtx, Unit unitVar0) {
            // Turns the CloseLogStep state machine into a Task through TaskBuilder.run, completing
            // with unit.
            return FSharp.Control.Tasks.TaskBuilder.run<Unit>(new Program.CloseLogStep(appCtx));
        }

        /// <summary>
        /// Returns true for a HungSimulation, or for an AggregateException with any such exception
        /// among its inner exceptions. The search recurses through nested aggregates to any depth,
        /// so Aggregate(Aggregate(HungSimulation)) yields true. Any other exception yields false.
        /// </summary>
        internal static bool isHungSimulation(Exception exn) {
            // Wraps this same method as an F# function so SeqModule.Exists can apply it to each
            // inner exception.
            FSharpFunc<Exception, bool> ok = FuncConvert.FromFunc<Exception, bool>(isHungSimulation);

            return ((exn is Simulation.HungSimulation)
                       ? true
                       : ((exn is AggregateException)
                              ? Microsoft.FSharp.Collections.SeqModule.Exists(ok, ((AggregateException)exn).InnerExceptions)
                              : false));
        }
    }
}
