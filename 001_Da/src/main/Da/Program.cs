using System;
using Elmish.WPF;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Program
    {
        internal static FSharpValueOption<Msg> selectNetworkNode(object param, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state)
        {
            var model = state.Item1;
            if (param is Shared.NodeClickParameters click && model.modal.Equals(ModalDisplay.NoModal))
                return FSharpValueOption<Msg>.NewValueSome(Msg.NewSelectNetworkNode(click.clickType, click.nodeId));
            return FSharpValueOption<Msg>.ValueNone;
        }

        internal static FSharpValueOption<Msg> goToGanttActivity(object param, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state)
        {
            var model = state.Item1;
            if (param is FSharpValueOption<int> activityId && model.modal.Equals(ModalDisplay.NoModal))
            {
                var mapped = ValueOption.Map(FSharpFunc<int, int>.FromConverter(id => id * 1), activityId);
                return FSharpValueOption<Msg>.NewValueSome(Msg.NewGoToGanttActivity(mapped, Shared.ActivityFocusBehavior.ZoomToBar));
            }
            return FSharpValueOption<Msg>.ValueNone;
        }

        internal static bool isWbsColors(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.network.colorsMode.Equals(Shared.ColorsMode.WbsColors);

        internal static bool isCalendarColors(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.network.colorsMode.Equals(Shared.ColorsMode.CalendarColors);

        internal static bool isConstraintColors(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.network.colorsMode.Equals(Shared.ColorsMode.ConstraintColors);

        internal static bool isDateColors(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state)
        {
            var dataset = state.Item2;
            return dataset.network.colorsMode.Equals(Shared.ColorsMode.StartDateColors)
                || dataset.network.colorsMode.Equals(Shared.ColorsMode.FinishDateColors);
        }

        internal static bool showDelayAnnotations(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state)
        {
            var model = state.Item1;
            var dataset = state.Item2;
            if (model.screen.Equals(Shared.Screen.Network))
                return dataset.network.annotations.showDelayAnnotations;
            if (model.screen.Equals(Shared.Screen.Gantt))
                return dataset.gantt.showDelayAnnotations;
            return false;
        }

        internal static Msg setShowDelayAnnotations(bool show, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state)
        {
            var model = state.Item1;
            if (model.screen.Equals(Shared.Screen.Network) || model.screen.Equals(Shared.Screen.Gantt))
                return Msg.NewSetShowDelayAnnotations(show);
            return Msg.NoOp;
        }

        internal static Msg toggleDelayAnnotations(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state)
        {
            var model = state.Item1;
            var dataset = state.Item2;
            if (model.screen.Equals(Shared.Screen.Network))
                return Msg.NewSetShowDelayAnnotations(!dataset.network.annotations.showDelayAnnotations);
            if (model.screen.Equals(Shared.Screen.Gantt))
                return Msg.NewSetShowDelayAnnotations(!dataset.gantt.showDelayAnnotations);
            return Msg.NoOp;
        }

        internal static FSharpValueOption<Shared.AnnotationPage[]> annotationPages(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            FSharpValueOption<Shared.AnnotationPage[]>.NewValueSome(state.Item2.network.annotations.pages);

        internal static Msg setAnnotationPages(FSharpValueOption<Shared.AnnotationPage[]> pages, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            pages.IsSome ? Msg.NewSetAnnotationPages(pages.Item) : Msg.NoOp;

        internal static int annotationPageIndex(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.network.annotations.pageIndex;

        internal static int annotationPageNumber(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.network.annotations.pageIndex + 1;

        internal static Shared.AnnotationPage currentAnnotationPage(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state)
        {
            var annotations = state.Item2.network.annotations;
            if (0 <= annotations.pageIndex && annotations.pageIndex < annotations.pages.Length)
                return annotations.pages[annotations.pageIndex];
            return emptyAnnotationPage;
        }

        internal static Msg prevAnnotationPage(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.PrevAnnotationPage;

        internal static Msg nextAnnotationPage(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.NextAnnotationPage;

        internal static Shared.ElementHandle targetActivityView(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.analysis.targetActivityView;

        internal static Msg setTargetActivityView(Shared.ElementHandle handle, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.NewSetTargetActivityView(handle);

        internal static bool isEditingNearCritical(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.analysis.isEditingNearCritical;

        internal static double nearCritical(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.analysis.nearCritical;

        internal static Msg editNearCritical(double num, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.NewEditNearCritical(num);

        internal static Msg startNearCriticalEdit(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.StartNearCriticalEdit;

        internal static Msg cancelNearCriticalEdit(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.CancelNearCriticalEdit;

        internal static Msg submitNearCriticalEdit(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.SubmitNearCriticalEdit;

        internal static Msg clearNearCritical(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.ClearNearCritical;

        internal static Annotations.SimulationSettingsVM simulationSettings(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.analysis.simulationSettings;

        internal static Msg openAnalysisSettings(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.OpenAnalysisSettings;

        internal static Msg updateAnalysisSettings(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.UpdateAnalysisSettings;

        internal static Msg closeAnalysisSettings(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.CloseAnalysisSettings;

        internal static WbsTrees.WbsNodeView[] wbsRoots(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            new WbsTrees.WbsNodeView[] { state.Item2.project.wbsRoot };

        internal static int wbsNodeId(WbsTrees.WbsNodeView node) =>
            node.id;

        internal static FSharpList<Binding<Tuple<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, WbsTrees.WbsNodeView>, Msg>> wbsNodeSubBindings(Unit _) =>
            wbsNodeBindings<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>>();

        internal static Annotations.ActivityConstraintView[] activityConstraints(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.project.constraints;

        internal static Types.CalendarView[] calendars(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.project.calendars;
    }
}
