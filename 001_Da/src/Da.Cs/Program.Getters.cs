/*
 * Reads values out of the application Model, or out of a Model paired with its open dataset, and
 * turns user actions into Msg values for the update loop. Getters return a field as it stands,
 * while the setters mostly ignore the current state and only build the matching message. The pane
 * setters rebuild PaneStates from the current model so that just one of its five panes changes.
 * The two copy methods write to the clipboard straight away and then return NoOp, whereas the URL
 * methods send GoToUrl messages instead.
 */
using System;
using System.Windows;
using static Da.Annotations;
using Controls;
using Da.Shared;
using Da.Views;
using static Da.Gantt;
using Microsoft.FSharp.Core;
using ModelAndDataset = System.Tuple<Da.Program.Model, Da.Annotations.DatasetModel<Da.Gantt.GanttViewState>>;

namespace Da
{
  public static partial class Program
  {
    /// <summary>
    /// In each ModelAndDataset accessor, Item1 holds the application model and Item2 holds the open
    /// dataset.
    /// </summary>
    internal static TimeRangeView[] yearViews(ModelAndDataset tupledArg)
      => tupledArg.Item2.scheduleElementViews.timeColorer.YearViews;

    internal static GlobalActivityViews globalActivityViews(ModelAndDataset tupledArg)
      => tupledArg.Item2.scheduleElementViews.activityViews;

    /// <summary>
    /// Visibility comes from openFindSearchAutomatically, not from isActive, so the two can
    /// disagree.
    /// </summary>
    internal static bool isFindVisible(ModelAndDataset tupledArg)
      => tupledArg.Item2.activityFind.openFindSearchAutomatically;

    internal static bool isFindActive(ModelAndDataset tupledArg)
      => tupledArg.Item2.activityFind.isActive;

    /// <summary>
    /// Passes false as the second flag, whereas toggleFind passes true for the same message.
    /// </summary>
    internal static Msg setIsFindActive(bool isActive, ModelAndDataset _)
      => Msg.NewSetIsFindActive(isActive, false);

    /// <summary>
    /// An activity held while find is inactive still gives false; both conditions must hold.
    /// </summary>
    internal static bool hasActivityToFind(ModelAndDataset tupledArg)
    {
      var find = tupledArg.Item2.activityFind;
      if (find.isActive)
      {
        return find.activity.IsSome;
      }
      return false;
    }

    /// <summary>
    /// While any modal is displayed the toggle is suppressed and NoOp is returned; the flag is
    /// flipped from the dataset's current isActive.
    /// </summary>
    internal static Msg toggleFind(ModelAndDataset tupledArg)
    {
      var model = tupledArg.Item1;
      var dataset = tupledArg.Item2;
      if (model.modalDisplay.Equals(ModalDisplay.NoModal))
      {
        return Msg.NewSetIsFindActive(!dataset.activityFind.isActive, true);
      }
      return Msg.NoOp;
    }

    internal static ElementHandle activityToFindHandle(ActivityToFind activity)
      => activity.handle;

    /// <summary>
    /// A ValueNone activity maps to ValueNone; otherwise only its handle is kept.
    /// </summary>
    internal static FSharpValueOption<ElementHandle> activityToFind(ModelAndDataset tupledArg)
      => Microsoft.FSharp.Core.ValueOption.Map(
           FuncConvert.FromFunc<ActivityToFind, ElementHandle>(activityToFindHandle),
           tupledArg.Item2.activityFind.activity);

    internal static Msg setActivityToFind(FSharpValueOption<ElementHandle> handle, ModelAndDataset _)
      => Msg.NewSetActivityToFind(handle, true);

    /// <summary>
    /// Sends the current target's handle again as a new SetActivityToFind, so the update can act on
    /// the same activity once more; an empty target or an open modal gives NoOp.
    /// </summary>
    internal static Msg findActivity(ModelAndDataset tupledArg)
    {
      var model = tupledArg.Item1;
      var toFind = tupledArg.Item2.activityFind.activity;
      if (toFind.IsSome && model.modalDisplay.Equals(ModalDisplay.NoModal))
      {
        return Msg.NewSetActivityToFind(FSharpValueOption<ElementHandle>.NewValueSome(toFind.Value.handle), true);
      }
      return Msg.NoOp;
    }

    internal static Screen screenOfDataset(ModelAndDataset tupledArg)
      => tupledArg.Item1.screen;

    /// <summary>
    /// The clipboard write happens right here rather than through a message, and a non-string or
    /// null argument skips it.
    /// </summary>
    internal static Msg copyTextOfDataset(object text, ModelAndDataset _)
    {
      if (text is string s)
      {
        Clipboard.SetText(s);
      }
      return Msg.NoOp;
    }

    /// <summary>
    /// Binding arguments arrive as object, so anything other than a string becomes NoOp.
    /// </summary>
    internal static Msg goToUrlOfDataset(object url, ModelAndDataset _)
    {
      if (url is string s)
      {
        return Msg.NewGoToUrl(s);
      }
      return Msg.NoOp;
    }

    /// <summary>
    /// The text is a fixed literal that is not read from the assembly.
    /// </summary>
    internal static string version(Model _)
      => "0.60.2";

    internal static Msg goToUrl(object url, Model _)
    {
      if (url is string s)
      {
        return Msg.NewGoToUrl(s);
      }
      return Msg.NoOp;
    }

    internal static Msg openVersionsWebpage(Model _)
      => Msg.NewGoToVersionsWebpage(true);

    internal static bool hasNewVersion(Model m)
      => m.newVersion.IsSome;

    /// <summary>
    /// With no new version an empty string is shown.
    /// </summary>
    internal static string newVersionText(Model m)
    {
      if (m.newVersion.IsSome)
      {
        return m.newVersion.Value;
      }
      return "";
    }

    internal static Msg closeVersionsWebpage(Model _)
      => Msg.NewGoToVersionsWebpage(false);

    internal static Msg copyText(object text, Model _)
    {
      if (text is string s)
      {
        Clipboard.SetText(s);
      }
      return Msg.NoOp;
    }

    internal static ScreenPaneState timelinePane(Model m)
      => m.paneStates.timeline;

    /// <summary>
    /// The five positional arguments run gantt, ganttDetails, timeline, timelineDetails, bottom,
    /// and only the timeline slot takes the new state; swapping two arguments would move another
    /// pane's state. The label and state travel with the message.
    /// </summary>
    internal static Msg setTimelinePane(ScreenPaneState state, Model m)
    {
      var panes = m.paneStates;
      return Msg.NewUpdatePanes(new PaneStates(panes.gantt, panes.ganttDetails, state, panes.timelineDetails, panes.bottom), "timeline pane state", state);
    }

    internal static ScreenPaneState timelineDetailsPane(Model m)
      => m.paneStates.timelineDetails;

    /// <summary>
    /// Same rebuild as the timeline setter, with the new state in the fourth slot.
    /// </summary>
    internal static Msg setTimelineDetailsPane(ScreenPaneState state, Model m)
    {
      var panes = m.paneStates;
      return Msg.NewUpdatePanes(new PaneStates(panes.gantt, panes.ganttDetails, panes.timeline, state, panes.bottom), "timeline details pane state", state);
    }

    internal static ScreenPaneState bottomPane(Model m)
      => m.paneStates.bottom;

    /// <summary>
    /// Same rebuild, with the new state in the fifth slot.
    /// </summary>
    internal static Msg setBottomPane(ScreenPaneState state, Model m)
    {
      var panes = m.paneStates;
      return Msg.NewUpdatePanes(new PaneStates(panes.gantt, panes.ganttDetails, panes.timeline, panes.timelineDetails, state), "bottom pane state", state);
    }

    internal static ScreenPaneState ganttPane(Model m)
      => m.paneStates.gantt;

    /// <summary>
    /// Same rebuild, with the new state in the first slot.
    /// </summary>
    internal static Msg setGanttPane(ScreenPaneState state, Model m)
    {
      var panes = m.paneStates;
      return Msg.NewUpdatePanes(new PaneStates(state, panes.ganttDetails, panes.timeline, panes.timelineDetails, panes.bottom), "gantt pane state", state);
    }

    internal static GanttController ganttController(Model m)
      => m.ganttController;

    internal static SelectedActivityDetailsController selectedActivityDetailsController(Model m)
      => m.ganttSelectedActivityDetailsController;

    internal static SelectedWbsNodeDetailsController selectedWbsNodeDetailsController(Model m)
      => m.ganttSelectedWbsNodeDetailsController;

    /// <summary>
    /// The first grid is bound to the predecessors controller and the second to the successors
    /// controller.
    /// </summary>
    internal static SuperGridBoxController firstGridController(Model m)
      => m.ganttPredecessorsController;

    internal static SuperGridBoxController secondGridController(Model m)
      => m.ganttSuccessorsController;

    internal static GanttSlimController ganttSlimController(Model m)
      => m.ganttSlimController;

    internal static ScheduleDetailsController scheduleDetailsController(Model m)
      => m.ganttScheduleDetailsController;

    internal static GanttColumn[] ganttColumns(Model m)
      => m.ganttColumns;

    internal static Msg setGanttColumns(GanttColumn[] cols, Model _)
      => Msg.NewUpdateGanttColumns(cols);

    internal static string title(Model m)
      => m.title;

    internal static Screen screen(Model m)
      => m.screen;

    internal static Msg selectScreen(Screen screen, Model _)
      => Msg.NewSelectScreen(screen);

    internal static bool isNetworkScreenEnabled(Model m)
      => m.isNetworkScreenEnabled;

    internal static string datasetName(DatasetModel<GanttViewState> d)
      => d.name;

    /// <summary>
    /// With no dataset open, the placeholder "[open]" is returned in place of a name.
    /// </summary>
    internal static string openDatasetName(Model m)
      => UtilFs.ValueOption.getOrElse<string>(
           "[open]",
           Microsoft.FSharp.Core.ValueOption.Map(
             FuncConvert.FromFunc<DatasetModel<GanttViewState>, string>(datasetName),
             m.dataset));

    /// <summary>
    /// Per Elmish.WPF, ValueSome gives a visible window carrying the model and ValueNone closes it.
    /// </summary>
    internal static Elmish.WPF.WindowState<DatasetManagement.OpenProjectModel> openProjectWindowState(FSharpValueOption<DatasetManagement.OpenProjectModel> model)
      => Elmish.WPF.WindowState.ofVOption<DatasetManagement.OpenProjectModel>(model);

    internal static Elmish.WPF.WindowState<DatasetManagement.OpenProjectModel> openProjectWindow(Model m)
      => Elmish.WPF.WindowState.ofVOption<DatasetManagement.OpenProjectModel>(m.openProjectModel);

    /// <summary>
    /// Wraps a dataset-management message so that it can go through the main update.
    /// </summary>
    internal static Msg datasetManagementMsg(DatasetManagement.Msg item)
      => Msg.NewDatasetManagement(item);
  }
}
