using System;
using System.Windows;
using static Da.Annotations;
using Controls;
using Da.Shared;
using Da.Views;
using static Da.Gantt;
using Microsoft.FSharp.Core;
using ModelAndDataset = System.Tuple<Da.Program.Model, Annotations.DatasetModel<Gantt.GanttViewState>>;

namespace Da
{
  public static partial class Program
  {
    internal static TimeRangeView[] yearViews(ModelAndDataset tupledArg)
      => tupledArg.Item2.Views.TimeRanges.yearViews;

    internal static GlobalActivityViews globalActivityViews(ModelAndDataset tupledArg)
      => tupledArg.Item2.Views.GlobalActivityViews;

    internal static bool isFindVisible(ModelAndDataset tupledArg)
      => tupledArg.Item2.Find.IsFindVisible;

    internal static bool isFindActive(ModelAndDataset tupledArg)
      => tupledArg.Item2.Find.IsFindActive;

    internal static Msg setIsFindActive(bool isActive, ModelAndDataset _)
      => Msg.NewSetIsFindActive(isActive, false);

    internal static bool hasActivityToFind(ModelAndDataset tupledArg)
    {
      var find = tupledArg.Item2.Find;
      if (find.IsFindActive)
      {
        return find.ActivityToFind.IsSome;
      }
      return false;
    }

    internal static Msg toggleFind(ModelAndDataset tupledArg)
    {
      var model = tupledArg.Item1;
      var dataset = tupledArg.Item2;
      if (model.Modal.Equals(ModalDisplay.NoModal))
      {
        return Msg.NewSetIsFindActive(!dataset.Find.IsFindActive, true);
      }
      return Msg.NoOp;
    }

    internal static ElementHandle activityToFindHandle(ActivityToFind activity)
      => activity.Handle;

    internal static FSharpValueOption<ElementHandle> activityToFind(ModelAndDataset tupledArg)
      => Microsoft.FSharp.Core.ValueOption.Map(
           FuncConvert.FromFunc<ActivityToFind, ElementHandle>(activityToFindHandle),
           tupledArg.Item2.Find.ActivityToFind);

    internal static Msg setActivityToFind(FSharpValueOption<ElementHandle> handle, ModelAndDataset _)
      => Msg.NewSetActivityToFind(handle, true);

    internal static Msg findActivity(ModelAndDataset tupledArg)
    {
      var model = tupledArg.Item1;
      var toFind = tupledArg.Item2.Find.ActivityToFind;
      if (toFind.IsSome && model.Modal.Equals(ModalDisplay.NoModal))
      {
        return Msg.NewSetActivityToFind(FSharpValueOption<ElementHandle>.NewValueSome(toFind.Value.Handle), true);
      }
      return Msg.NoOp;
    }

    internal static Screen screenOfDataset(ModelAndDataset tupledArg)
      => tupledArg.Item1.Screen;

    internal static Msg copyTextOfDataset(object text, ModelAndDataset _)
    {
      if (text is string s)
      {
        Clipboard.SetText(s);
      }
      return Msg.NoOp;
    }

    internal static Msg goToUrlOfDataset(object url, ModelAndDataset _)
    {
      if (url is string s)
      {
        return Msg.NewGoToUrl(s);
      }
      return Msg.NoOp;
    }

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
      => m.NewVersion.IsSome;

    internal static string newVersionText(Model m)
    {
      if (m.NewVersion.IsSome)
      {
        return m.NewVersion.Value;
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
      => m.Panes.TimelinePane;

    internal static Msg setTimelinePane(ScreenPaneState state, Model m)
    {
      var panes = m.Panes;
      return Msg.NewUpdatePanes(new PaneStates(panes.GanttPane, panes.DetailsPane, state, panes.TimelineDetailsPane, panes.BottomPane), "timeline pane state", state);
    }

    internal static ScreenPaneState timelineDetailsPane(Model m)
      => m.Panes.TimelineDetailsPane;

    internal static Msg setTimelineDetailsPane(ScreenPaneState state, Model m)
    {
      var panes = m.Panes;
      return Msg.NewUpdatePanes(new PaneStates(panes.GanttPane, panes.DetailsPane, panes.TimelinePane, state, panes.BottomPane), "timeline details pane state", state);
    }

    internal static ScreenPaneState bottomPane(Model m)
      => m.Panes.BottomPane;

    internal static Msg setBottomPane(ScreenPaneState state, Model m)
    {
      var panes = m.Panes;
      return Msg.NewUpdatePanes(new PaneStates(panes.GanttPane, panes.DetailsPane, panes.TimelinePane, panes.TimelineDetailsPane, state), "bottom pane state", state);
    }

    internal static ScreenPaneState ganttPane(Model m)
      => m.Panes.GanttPane;

    internal static Msg setGanttPane(ScreenPaneState state, Model m)
    {
      var panes = m.Panes;
      return Msg.NewUpdatePanes(new PaneStates(state, panes.DetailsPane, panes.TimelinePane, panes.TimelineDetailsPane, panes.BottomPane), "gantt pane state", state);
    }

    internal static GanttController ganttController(Model m)
      => m.GanttController;

    internal static SelectedActivityDetailsController selectedActivityDetailsController(Model m)
      => m.SelectedActivityDetailsController;

    internal static SelectedWbsNodeDetailsController selectedWbsNodeDetailsController(Model m)
      => m.SelectedWbsNodeDetailsController;

    internal static SuperGridBoxController firstGridController(Model m)
      => m.FirstGridController;

    internal static SuperGridBoxController secondGridController(Model m)
      => m.SecondGridController;

    internal static GanttSlimController ganttSlimController(Model m)
      => m.GanttSlimController;

    internal static ScheduleDetailsController scheduleDetailsController(Model m)
      => m.ScheduleDetailsController;

    internal static GanttColumn[] ganttColumns(Model m)
      => m.GanttColumns;

    internal static Msg setGanttColumns(GanttColumn[] cols, Model _)
      => Msg.NewUpdateGanttColumns(cols);

    internal static string title(Model m)
      => m.Title;

    internal static Screen screen(Model m)
      => m.Screen;

    internal static Msg selectScreen(Screen screen, Model _)
      => Msg.NewSelectScreen(screen);

    internal static bool isBusy(Model m)
      => m.IsBusy;

    internal static string datasetName(DatasetModel<GanttViewState> d)
      => d.Name;

    internal static string openDatasetName(Model m)
      => UtilFs.ValueOption.getOrElse<string>(
           "[open]",
           Microsoft.FSharp.Core.ValueOption.Map(
             FuncConvert.FromFunc<DatasetModel<GanttViewState>, string>(datasetName),
             m.Dataset));

    internal static Elmish.WPF.WindowState<DatasetManagement.OpenProjectModel> openProjectWindowState(FSharpValueOption<DatasetManagement.OpenProjectModel> model)
      => Elmish.WPF.WindowState.ofVOption<DatasetManagement.OpenProjectModel>(model);

    internal static Elmish.WPF.WindowState<DatasetManagement.OpenProjectModel> openProjectWindow(Model m)
      => Elmish.WPF.WindowState.ofVOption<DatasetManagement.OpenProjectModel>(m.OpenProject);

    internal static Msg datasetManagementMsg(DatasetManagement.Msg item)
      => Msg.NewDatasetManagement(item);
  }
}
