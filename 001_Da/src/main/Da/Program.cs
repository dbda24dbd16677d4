/*
 * Turns the Elmish.WPF view state (a pair of the app Model and a dataset model holding Gantt view
 * state) into values the view reads and Msg values it dispatches. Getters read fields from the
 * dataset's network view, Gantt view, simulation settings or schedule element views. Setters and
 * commands turn view input into Msg cases and return Msg.NoOp or ValueNone when the input does not
 * apply. Some results depend on model.screen, which chooses between network and Gantt settings.
 * The click handlers yield a message only while no modal is shown.
 */
using System;
using Elmish.WPF;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Program
    {
        /// <summary>
        /// Yields a message only when param is NodeClickParameters and modalDisplay is NoModal. Any
        /// other parameter type, or a click made while a modal is open, returns ValueNone, so no
        /// message is dispatched.
        /// </summary>
        internal static FSharpValueOption<Msg> selectNetworkNode(object param, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state)
        {
            var model = state.Item1;
            if (param is Shared.NodeClickParameters click && model.modalDisplay.Equals(ModalDisplay.NoModal))
                return FSharpValueOption<Msg>.NewValueSome(Msg.NewSelectNetworkNode(click.clickType, click.nodeId));
            return FSharpValueOption<Msg>.ValueNone;
        }

        /// <summary>
        /// param must be a boxed FSharpValueOption&lt;int&gt;; any other type, or an open modal,
        /// yields ValueNone. An inner ValueNone id still passes the type check and is forwarded
        /// inside the message as ValueNone.
        /// </summary>
        internal static FSharpValueOption<Msg> goToGanttActivity(object param, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state)
        {
            var model = state.Item1;
            if (param is FSharpValueOption<int> activityId && model.modalDisplay.Equals(ModalDisplay.NoModal))
            {
                // Mapping multiplies the id by 1, so the value is unchanged: ValueSome 7 stays
                // ValueSome 7 and ValueNone stays ValueNone.
                var mapped = ValueOption.Map(FSharpFunc<int, int>.FromConverter(id => id * 1), activityId);
                return FSharpValueOption<Msg>.NewValueSome(Msg.NewGoToGanttActivity(mapped, Shared.ActivityFocusBehavior.ZoomToBar));
            }
            return FSharpValueOption<Msg>.ValueNone;
        }

        /// <summary>
        /// The color-mode predicates below all read the same networkView.colorsMode field, so at
        /// most one of the Wbs, calendar and constraint checks is true at a time.
        /// </summary>
        internal static bool isWbsColors(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.networkView.colorsMode.Equals(Shared.ColorsMode.Wbs);

        internal static bool isCalendarColors(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.networkView.colorsMode.Equals(Shared.ColorsMode.Calendar);

        internal static bool isConstraintColors(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.networkView.colorsMode.Equals(Shared.ColorsMode.Constraint);

        /// <summary>
        /// StartDate and FinishDate both count as date coloring, so this one indicator covers two
        /// modes.
        /// </summary>
        internal static bool isDateColors(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state)
        {
            var dataset = state.Item2;
            return dataset.networkView.colorsMode.Equals(Shared.ColorsMode.StartDate)
                || dataset.networkView.colorsMode.Equals(Shared.ColorsMode.FinishDate);
        }

        /// <summary>
        /// The flag is stored in a different place per screen: networkView.annotations.show on
        /// Network and ganttView.showAnnotations on Gantt. Any other screen reports false.
        /// </summary>
        internal static bool showDelayAnnotations(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state)
        {
            var model = state.Item1;
            var dataset = state.Item2;
            if (model.screen.Equals(Shared.Screen.Network))
                return dataset.networkView.annotations.show;
            if (model.screen.Equals(Shared.Screen.Gantt))
                return dataset.ganttView.showAnnotations;
            return false;
        }

        /// <summary>
        /// Outside the Network and Gantt screens the input is dropped as NoOp, which matches the
        /// getter reporting false there.
        /// </summary>
        internal static Msg setShowDelayAnnotations(bool show, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state)
        {
            var model = state.Item1;
            if (model.screen.Equals(Shared.Screen.Network) || model.screen.Equals(Shared.Screen.Gantt))
                return Msg.NewSetShowDelayAnnotations(show);
            return Msg.NoOp;
        }

        /// <summary>
        /// Negates the flag of the current screen. For example, on Gantt with showAnnotations true
        /// it returns SetShowDelayAnnotations(false). The same message case serves both screens.
        /// </summary>
        internal static Msg toggleDelayAnnotations(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state)
        {
            var model = state.Item1;
            var dataset = state.Item2;
            if (model.screen.Equals(Shared.Screen.Network))
                return Msg.NewSetShowDelayAnnotations(!dataset.networkView.annotations.show);
            if (model.screen.Equals(Shared.Screen.Gantt))
                return Msg.NewSetShowDelayAnnotations(!dataset.ganttView.showAnnotations);
            return Msg.NoOp;
        }

        /// <summary>
        /// The pages are always wrapped in ValueSome. The setter's NoOp branch therefore runs only
        /// when the view itself sends ValueNone.
        /// </summary>
        internal static FSharpValueOption<Shared.AnnotationPage[]> annotationPages(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            FSharpValueOption<Shared.AnnotationPage[]>.NewValueSome(state.Item2.networkView.annotations.pages);

        internal static Msg setAnnotationPages(FSharpValueOption<Shared.AnnotationPage[]> pages, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            pages.IsSome ? Msg.NewSetAnnotationPages(pages.Item) : Msg.NoOp;

        internal static int annotationPageIndex(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.networkView.annotations.selectedPageIdx;

        /// <summary>
        /// One-based number for display, taken from the stored index with no bounds check: index 0
        /// shows as 1.
        /// </summary>
        internal static int annotationPageNumber(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.networkView.annotations.selectedPageIdx + 1;

        internal static Shared.AnnotationPage currentAnnotationPage(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state)
        {
            var annotations = state.Item2.networkView.annotations;
            // The bounds check also covers an empty pages array. For example, with 3 pages and
            // index 3 it returns emptyAnnotationPage instead of throwing.
            if (0 <= annotations.selectedPageIdx && annotations.selectedPageIdx < annotations.pages.Length)
                return annotations.pages[annotations.selectedPageIdx];
            return emptyAnnotationPage;
        }

        /// <summary>
        /// Page stepping is left to message handling; these two functions ignore the state and only
        /// emit the message case.
        /// </summary>
        internal static Msg prevAnnotationPage(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.PrevAnnotationPage;

        internal static Msg nextAnnotationPage(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.NextAnnotationPage;

        internal static Shared.ElementHandle targetActivityView(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.simulationSettings.targetHandle;

        /// <summary>
        /// The state is ignored; the chosen handle is passed straight into the message.
        /// </summary>
        internal static Msg setTargetActivityView(Shared.ElementHandle handle, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.NewSetTargetActivityView(handle);

        internal static bool isEditingNearCritical(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.simulationSettings.isEditingNearCritical;

        /// <summary>
        /// The threshold is stored in hours as nearCriticalMaxHours and is returned unchanged.
        /// </summary>
        internal static double nearCritical(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.simulationSettings.nearCriticalMaxHours;

        /// <summary>
        /// This and the next four functions only emit the near-critical edit messages; no state is
        /// checked here, so any check on call order happens where the messages are handled.
        /// </summary>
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
            state.Item2.simulationSettings.settingsVM;

        /// <summary>
        /// These three commands read nothing from the state and map directly to their message
        /// cases.
        /// </summary>
        internal static Msg openAnalysisSettings(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.OpenAnalysisSettings;

        internal static Msg updateAnalysisSettings(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.UpdateAnalysisSettings;

        internal static Msg closeAnalysisSettings(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            Msg.CloseAnalysisSettings;

        /// <summary>
        /// A one-element array, so the tree shows exactly one top-level node, the dataset's root
        /// WBS node.
        /// </summary>
        internal static WbsTrees.WbsNodeView[] wbsRoots(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            new WbsTrees.WbsNodeView[] { state.Item2.scheduleElementViews.rootWbsNodeView };

        internal static int wbsNodeId(WbsTrees.WbsNodeView node) =>
            node.id;

        /// <summary>
        /// The Unit argument is ignored. wbsNodeBindings is instantiated for the state tuple, so
        /// each node binding receives a pair of the outer state and its WbsNodeView.
        /// </summary>
        internal static FSharpList<Binding<Tuple<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, WbsTrees.WbsNodeView>, Msg>> wbsNodeSubBindings(Unit _) =>
            wbsNodeBindings<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>>();

        internal static Annotations.ActivityConstraintView[] activityConstraints(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.scheduleElementViews.constraintViews;

        /// <summary>
        /// Returns sortedCalendarViews as stored; no sorting is done here.
        /// </summary>
        internal static Types.CalendarView[] calendars(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> state) =>
            state.Item2.scheduleElementViews.sortedCalendarViews;
    }
}
