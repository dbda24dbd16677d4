using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da {
    public static partial class Program {
        internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> handleNodeClick(Program.Model model, int nodeId,
                                                   Da.Shared.NodeClickType clickType,
                                                   Annotations.DatasetModel<Gantt.GanttViewState> dataset,
                                                   FSharpValueOption<ScheduleStructure.VisualStructure> matchValue, Unit unitVar) {
            ScheduleStructure.VisualStructure visualStructure = matchValue.Value;
            Trees.TreeNode node = visualStructure.fzb.gbc.rawArrayUnsafe[nodeId];
            FSharpValueOption<int> activityId = nodeActivityId(node.gak);

            FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>> cmd;
            if (activityId.IsNone) {
                cmd = FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty;
            } else if (clickType.Tag == Da.Shared.NodeClickType.Tags.DoubleClick) {
                var findArgs = new Da.Shared.FindActivityArgs(new int?(activityId.Value));
                findArgs.FocusOnActivity = true;
                cmd = Elmish.Cmd.OfFunc.result<Msg>(Msg.NewFindActivity(findArgs));
            } else if (clickType.Tag == Da.Shared.NodeClickType.Tags.SetAsTarget) {
                cmd = Elmish.Cmd.OfFunc.result<Msg>(Msg.NewSetTargetActivityView(dataset.scheduleElementViews.dwn.GetActivityElementHandle(activityId)));
            } else {
                var selectArgs = new Da.Shared.SelectActivityArgs(new int?(activityId.Value));
                selectArgs.FocusOnActivity = false;
                cmd = Elmish.Cmd.OfFunc.result<Msg>(Msg.NewSelectActivity(selectArgs));
            }
            return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(model, cmd);

            static FSharpValueOption<int> nodeActivityId(Trees.NodeType nodeType) {
                if (nodeType is Trees.NodeType.Activity activity)
                    return FSharpValueOption<int>.NewValueSome(activity.item);
                if (nodeType is Trees.NodeType.SimpleChain chain)
                    return FSharpValueOption<int>.NewValueSome(chain.item[chain.item.Length - 1].gad);
                if (nodeType.Tag == Trees.NodeType.Tags.Root)
                    throw new Exception("impossible!");
                return FSharpValueOption<int>.ValueNone;
            }
        }

        internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> cycleAnnotationBackward(Program.Model model,
                                                   Annotations.DatasetModel<Gantt.GanttViewState> dataset,
                                                   FSharpValueOption<TimelineNodePtr> matchValue, Unit unitVar) {
            TimelineNodePtr nodePtr = matchValue.Value;
            Annotations.AnnotationState annotation = dataset.networkView.dwa;
            int marker = annotation.dvv - 1 < 0 ? annotation.dvu.Length - 1 : annotation.dvv - 1;
            var updated = new Annotations.AnnotationState(annotation.dvs, annotation.dvt, annotation.dvu, marker, annotation.dvw);
            if (marker == 0) {
                if (updated.dvw.ContainsKey(nodePtr.bzn))
                    updated.dvw.Remove(nodePtr.bzn);
            } else {
                updated.dvw[nodePtr.bzn] = marker;
            }
            Annotations.NetworkViewState network = dataset.networkView;
            var dataset_2 = new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView,
                                                                               new Annotations.NetworkViewState(network.dvx, network.dvy, network.dvz, updated, network.dwb, network.dwc, network.dwd),
                                                                               dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
            return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(dataset_2), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
        }

        internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> cycleAnnotationForward(Program.Model model,
                                                   Annotations.DatasetModel<Gantt.GanttViewState> dataset,
                                                   FSharpValueOption<TimelineNodePtr> matchValue, Unit unitVar) {
            TimelineNodePtr nodePtr = matchValue.Value;
            Annotations.AnnotationState annotation = dataset.networkView.dwa;
            int marker = (annotation.dvv + 1) % annotation.dvu.Length;
            var updated = new Annotations.AnnotationState(annotation.dvs, annotation.dvt, annotation.dvu, marker, annotation.dvw);
            if (marker == 0) {
                if (updated.dvw.ContainsKey(nodePtr.bzn))
                    updated.dvw.Remove(nodePtr.bzn);
            } else {
                updated.dvw[nodePtr.bzn] = marker;
            }
            Annotations.NetworkViewState network = dataset.networkView;
            var dataset_2 = new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView,
                                                                               new Annotations.NetworkViewState(network.dvx, network.dvy, network.dvz, updated, network.dwb, network.dwc, network.dwd),
                                                                               dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
            return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(dataset_2), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
        }

        internal static Task<int> runInBackground(Types.ApplicationContext appCtx, Unit unitVar0) {
            return Task.Run<int>(new Func<int>(new Program.me(appCtx).Invoke));
        }

        internal static Task<Unit> runTask(Types.ApplicationContext appCtx, Unit unitVar0) {
            return FSharp.Control.Tasks.TaskBuilder.run<Unit>(new Program.mj(appCtx));
        }

        internal static bool isHungSimulation(Exception exn) {
            FSharpFunc<Exception, bool> ok = Program.mm.cgq;

            return ((exn is Simulation.HungSimulation)
                       ? true
                       : ((exn is AggregateException)
                              ? Microsoft.FSharp.Collections.SeqModule.Exists(ok, ((AggregateException)exn).InnerExceptions)
                              : false));
        }
    }
}
