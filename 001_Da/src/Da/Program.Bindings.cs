// Program: what `run` and the top-level `bindings` (Source/Da/Program.cs) call.
// The readable closures of the first 26 top-level bindings, over the getters of Da.Cs/Program.Getters.cs (their obfuscated
// twins are absent; the later ones are the renamed closures of Da/internal/Program.cs: CanOpen, GetDataset, ...,
// Init, UpdateModel, GetBindings, Subscriptions, InitialEffect, HandleError), and `init`, the first model.
using System;
using Controls;
using Da.Shared;
using Da.Views;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
  public static partial class Program
  {
    /// <summary>
    /// Each closure here is stateless and forwards the model to one getter or setter. The bindings
    /// share the single Instance per class, so none of them keeps state between calls.
    /// </summary>
    internal sealed class GetVersion : FSharpFunc<Model, string>
    {
      public override string Invoke(Model m) => version(m);
      internal static readonly GetVersion Instance = new GetVersion();
    }
    internal sealed class GetHasNewVersion : FSharpFunc<Model, bool>
    {
      public override bool Invoke(Model m) => hasNewVersion(m);
      internal static readonly GetHasNewVersion Instance = new GetHasNewVersion();
    }
    internal sealed class GetNewVersion : FSharpFunc<Model, string>
    {
      public override string Invoke(Model m) => newVersionText(m);
      internal static readonly GetNewVersion Instance = new GetNewVersion();
    }
    internal sealed class GetTimelinePaneState : FSharpFunc<Model, ScreenPaneState>
    {
      public override ScreenPaneState Invoke(Model m) => timelinePane(m);
      internal static readonly GetTimelinePaneState Instance = new GetTimelinePaneState();
    }
    internal sealed class GetTimelineDetailsPaneState : FSharpFunc<Model, ScreenPaneState>
    {
      public override ScreenPaneState Invoke(Model m) => timelineDetailsPane(m);
      internal static readonly GetTimelineDetailsPaneState Instance = new GetTimelineDetailsPaneState();
    }
    internal sealed class GetBottomPaneState : FSharpFunc<Model, ScreenPaneState>
    {
      public override ScreenPaneState Invoke(Model m) => bottomPane(m);
      internal static readonly GetBottomPaneState Instance = new GetBottomPaneState();
    }
    internal sealed class GetGanttPaneState : FSharpFunc<Model, ScreenPaneState>
    {
      public override ScreenPaneState Invoke(Model m) => ganttPane(m);
      internal static readonly GetGanttPaneState Instance = new GetGanttPaneState();
    }
    internal sealed class GetGanttController : FSharpFunc<Model, GanttController>
    {
      public override GanttController Invoke(Model m) => ganttController(m);
      internal static readonly GetGanttController Instance = new GetGanttController();
    }
    internal sealed class GetGanttSelectedActivityDetailsController : FSharpFunc<Model, SelectedActivityDetailsController>
    {
      public override SelectedActivityDetailsController Invoke(Model m) => selectedActivityDetailsController(m);
      internal static readonly GetGanttSelectedActivityDetailsController Instance = new GetGanttSelectedActivityDetailsController();
    }
    internal sealed class GetGanttSelectedWbsNodeDetailsController : FSharpFunc<Model, SelectedWbsNodeDetailsController>
    {
      public override SelectedWbsNodeDetailsController Invoke(Model m) => selectedWbsNodeDetailsController(m);
      internal static readonly GetGanttSelectedWbsNodeDetailsController Instance = new GetGanttSelectedWbsNodeDetailsController();
    }
    /// <summary>
    /// Predecessors and successors are told apart only by position: the first grid controller is
    /// the predecessors' and the second is the successors'. Both are plain SuperGridBoxControllers,
    /// so swapping the two getters still compiles and silently swaps the grids.
    /// </summary>
    internal sealed class GetGanttPredecessorsController : FSharpFunc<Model, SuperGridBoxController>
    {
      public override SuperGridBoxController Invoke(Model m) => firstGridController(m);
      internal static readonly GetGanttPredecessorsController Instance = new GetGanttPredecessorsController();
    }
    internal sealed class GetGanttSuccessorsController : FSharpFunc<Model, SuperGridBoxController>
    {
      public override SuperGridBoxController Invoke(Model m) => secondGridController(m);
      internal static readonly GetGanttSuccessorsController Instance = new GetGanttSuccessorsController();
    }
    internal sealed class GetGanttSlimController : FSharpFunc<Model, GanttSlimController>
    {
      public override GanttSlimController Invoke(Model m) => ganttSlimController(m);
      internal static readonly GetGanttSlimController Instance = new GetGanttSlimController();
    }
    internal sealed class GetGanttScheduleDetailsController : FSharpFunc<Model, ScheduleDetailsController>
    {
      public override ScheduleDetailsController Invoke(Model m) => scheduleDetailsController(m);
      internal static readonly GetGanttScheduleDetailsController Instance = new GetGanttScheduleDetailsController();
    }
    internal sealed class GetGanttColumns : FSharpFunc<Model, GanttColumn[]>
    {
      public override GanttColumn[] Invoke(Model m) => ganttColumns(m);
      internal static readonly GetGanttColumns Instance = new GetGanttColumns();
    }
    internal sealed class GetWindowTitle : FSharpFunc<Model, string>
    {
      public override string Invoke(Model m) => title(m);
      internal static readonly GetWindowTitle Instance = new GetWindowTitle();
    }
    internal sealed class GetScreen : FSharpFunc<Model, Screen>
    {
      public override Screen Invoke(Model m) => screen(m);
      internal static readonly GetScreen Instance = new GetScreen();
    }
    internal sealed class GetIsNetworkScreenEnabled : FSharpFunc<Model, bool>
    {
      public override bool Invoke(Model m) => isNetworkScreenEnabled(m);
      internal static readonly GetIsNetworkScreenEnabled Instance = new GetIsNetworkScreenEnabled();
    }
    internal sealed class GetOpenDatasetName : FSharpFunc<Model, string>
    {
      public override string Invoke(Model m) => openDatasetName(m);
      internal static readonly GetOpenDatasetName Instance = new GetOpenDatasetName();
    }
    internal sealed class GetOpenProjectWindowState : FSharpFunc<Model, Elmish.WPF.WindowState<DatasetManagement.OpenProjectModel>>
    {
      public override Elmish.WPF.WindowState<DatasetManagement.OpenProjectModel> Invoke(Model m) => openProjectWindow(m);
      internal static readonly GetOpenProjectWindowState Instance = new GetOpenProjectWindowState();
    }
    internal sealed class GoToCurrentVersion : FSharpFunc<Model, Msg>
    {
      public override Msg Invoke(Model m) => openVersionsWebpage(m);
      internal static readonly GoToCurrentVersion Instance = new GoToCurrentVersion();
    }
    internal sealed class GoToNewVersion : FSharpFunc<Model, Msg>
    {
      public override Msg Invoke(Model m) => closeVersionsWebpage(m);
      internal static readonly GoToNewVersion Instance = new GoToNewVersion();
    }
    /// <summary>
    /// The binding's command parameter arrives untyped as object, and goToUrl and copyText receive
    /// it unchanged.
    /// </summary>
    internal sealed class GoToUrl : OptimizedClosures.FSharpFunc<object, Model, Msg>
    {
      public override Msg Invoke(object value, Model m) => goToUrl(value, m);
      internal static readonly GoToUrl Instance = new GoToUrl();
    }
    internal sealed class CopyText : OptimizedClosures.FSharpFunc<object, Model, Msg>
    {
      public override Msg Invoke(object value, Model m) => copyText(value, m);
      internal static readonly CopyText Instance = new CopyText();
    }
    /// <summary>
    /// The setters build a Msg rather than change the model. The new pane state is written and
    /// saved only when `update` handles that message.
    /// </summary>
    internal sealed class SetTimelinePaneState : OptimizedClosures.FSharpFunc<ScreenPaneState, Model, Msg>
    {
      public override Msg Invoke(ScreenPaneState value, Model m) => setTimelinePane(value, m);
      internal static readonly SetTimelinePaneState Instance = new SetTimelinePaneState();
    }
    internal sealed class SetTimelineDetailsPaneState : OptimizedClosures.FSharpFunc<ScreenPaneState, Model, Msg>
    {
      public override Msg Invoke(ScreenPaneState value, Model m) => setTimelineDetailsPane(value, m);
      internal static readonly SetTimelineDetailsPaneState Instance = new SetTimelineDetailsPaneState();
    }
    internal sealed class SetBottomPaneState : OptimizedClosures.FSharpFunc<ScreenPaneState, Model, Msg>
    {
      public override Msg Invoke(ScreenPaneState value, Model m) => setBottomPane(value, m);
      internal static readonly SetBottomPaneState Instance = new SetBottomPaneState();
    }
    internal sealed class SetGanttPaneState : OptimizedClosures.FSharpFunc<ScreenPaneState, Model, Msg>
    {
      public override Msg Invoke(ScreenPaneState value, Model m) => setGanttPane(value, m);
      internal static readonly SetGanttPaneState Instance = new SetGanttPaneState();
    }
    internal sealed class SetGanttColumns : OptimizedClosures.FSharpFunc<GanttColumn[], Model, Msg>
    {
      public override Msg Invoke(GanttColumn[] value, Model m) => setGanttColumns(value, m);
      internal static readonly SetGanttColumns Instance = new SetGanttColumns();
    }
    internal sealed class SetScreen : OptimizedClosures.FSharpFunc<Screen, Model, Msg>
    {
      public override Msg Invoke(Screen value, Model m) => selectScreen(value, m);
      internal static readonly SetScreen Instance = new SetScreen();
    }
    internal sealed class ToDatasetManagementMsg : FSharpFunc<DatasetManagement.Msg, Msg>
    {
      public override Msg Invoke(DatasetManagement.Msg msg) => datasetManagementMsg(msg);
      internal static readonly ToDatasetManagementMsg Instance = new ToDatasetManagementMsg();
    }

    /// The names of the global settings that the pane setters (Da.Cs/Program.Getters.cs) send with UpdatePanes and that
    /// `update` writes; the Gantt columns are under "gantt columns".
    static ScreenPaneState savedPaneState(Types.ApplicationContext appCtx, string setting) =>
      UtilFs.ValueOption.getOrElse<ScreenPaneState>(new ScreenPaneState(null, false),
        ValueOption.Bind(FuncConvert.FromFunc<string, FSharpValueOption<ScreenPaneState>>(deserializeScreenPaneState),
          Database.tryReadGlobalSetting(appCtx.database, setting)));

    /// The first model: the panes and Gantt columns as last saved (else the defaults: panes at their default length,
    /// every column at its default width), no dataset and no dialog open, the views' controllers (the Gantt's asks for
    /// GanttExpandAll/GanttCollapseAll), the report screen.
    /// Its commands: dispatch the user's selections in the timeline and the Gantt chart, and ask whether a newer
    /// version is out (NewVersionDetected). The licence is checked when the window has loaded (WindowLoadedCommand).
    public static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> init<a>(Types.ApplicationContext appCtx, a _arg)
    {
      // A setting that is absent or fails to deserialize gives the default state (null, false).
      // The second pane has no saved setting and always starts at that default. The setting names
      // must match the ones the pane setters write, or saved states are never found again.
      var panes = new PaneStates(savedPaneState(appCtx, "gantt pane state"), new ScreenPaneState(null, false),
        savedPaneState(appCtx, "timeline pane state"), savedPaneState(appCtx, "timeline details pane state"),
        savedPaneState(appCtx, "bottom pane state"));
      // One column per GanttColumnKind value, in the enum's declaration order, so reordering the
      // enum reorders the default columns.
      var defaultColumns = Array.ConvertAll((GanttColumnKind[])Enum.GetValues(typeof(GanttColumnKind)), kind => new GanttColumn(kind, null, false));
      // A saved array replaces the defaults whole. It is used exactly as read, even if it lacks
      // some GanttColumnKind values or lists one twice.
      var ganttColumns = UtilFs.ValueOption.getOrElse<GanttColumn[]>(defaultColumns,
        ValueOption.Bind(FuncConvert.FromFunc<string, FSharpValueOption<GanttColumn[]>>(deserializeGanttColumns),
          Database.tryReadGlobalSetting(appCtx.database, "gantt columns")));
      var ganttController = new GanttController();
      // The handler is attached here, before the controller is stored in the model, so the expand
      // and collapse commands have a handler as soon as the view can reach them. Passing null is
      // how F# unit is passed to Invoke.
      ganttController.ExpandAllRequested += expand => (expand ? (FSharpFunc<Unit, Unit>)DispatchGanttExpandAll.Instance : DispatchGanttCollapseAll.Instance).Invoke(null);
      // The controllers are kept in locals because the selection subscription below must watch the
      // same instances that the model holds.
      var timelineListBox = new SuperListBoxController();
      // The arguments are positional and must follow the Model constructor's order. The window
      // opens on the report screen with no dataset and no dialog. The `?? ""` keeps null out of
      // the progress view model when PROCESSOR_IDENTIFIER is unset.
      var model = new Model(
        "Belrovel Delay Analyzer 0.60.2", panes, ganttColumns, ModalDisplay.NoModal,
        FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.ValueNone,
        ganttController, new SelectedActivityDetailsController(), new SelectedWbsNodeDetailsController(),
        new SuperGridBoxController(), new SuperGridBoxController(), new GanttSlimController(), new ScheduleDetailsController(),
        timelineListBox, new SuperListBoxController(), Screen.Report, false,
        FSharpValueOption<DatasetManagement.OpenProjectModel>.ValueNone, false, new Helpers.CancellationSessionManager(),
        new CalculationProgressVM(Environment.ProcessorCount, Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? ""),
        FSharpValueOption<string>.ValueNone);
      // Elmish runs each startup command once with the dispatch function. This one wires the list
      // box and Gantt selection events to messages.
      var subscribeSelections = FuncConvert.FromAction<FSharpFunc<Msg, Unit>>(dispatch =>
        subscribeToSelectionChanges(timelineListBox, ganttController, dispatch));
      // Only a check that ran to completion dispatches its result. A faulted or cancelled check
      // sends nothing and leaves the model unchanged.
      var checkVersion = FuncConvert.FromAction<FSharpFunc<Msg, Unit>>(dispatch =>
        checkForUpdate().ContinueWith(t => { if (t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion) dispatch.Invoke(t.Result); }));
      // The startup commands are listed with the selection wiring first and the update check
      // second.
      return Tuple.Create(model, ListModule.OfArray(new[] { subscribeSelections, checkVersion }));
    }
  }
}
