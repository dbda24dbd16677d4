/*
 * Supplies an Elmish.WPF program with its parts: each nested class is an F# function object (an
 * FSharpFunc subclass) whose Invoke computes one binding value, guard, command message or loop
 * hook from Program.Model. Stateless ones share a single Instance, while Init, UpdateModel and
 * Subscriptions capture an ApplicationContext or a subscription function and forward to
 * Program.init, Program.update or a one-element subscription list. Overlay, busy-icon and
 * settings-panel visibility are all read from the model's modalDisplay value. Code outside the
 * loop reaches it through the externalMsgDispatched event, which InitialEffect connects to
 * dispatch. A second static class holds fixed revision-key arrays and builds their display labels
 * once in its static constructor.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
namespace Da
{
  public static partial class Program 
  {
    internal sealed partial class OpenProjectBindings : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Collections.FSharpList<Elmish.WPF.Binding<System.Tuple<Program.Model,DatasetManagement.OpenProjectModel>,DatasetManagement.Msg>>>
    {
      /// <summary>
      /// Ignores its unit argument and returns the binding list for the open-project sub-view,
      /// whose model is the pair (Program.Model, OpenProjectModel) and whose messages are
      /// DatasetManagement.Msg rather than Program.Msg.
      /// </summary>
      public override Microsoft.FSharp.Collections.FSharpList<Elmish.WPF.Binding<System.Tuple<Program.Model,DatasetManagement.OpenProjectModel>,DatasetManagement.Msg>> Invoke(Microsoft.FSharp.Core.Unit a)
      {
        return DatasetManagement.bindings<Program.Model>();
      }

      /// <summary>
      /// The class has no fields, so one shared instance serves every caller; the same pattern
      /// recurs below for each class without captured state.
      /// </summary>
      internal static readonly OpenProjectBindings Instance = new OpenProjectBindings();
    }

    /// <summary>
    /// Builds the open-project dialog on demand, once for each unit call, instead of holding one
    /// window for the whole life of the application.
    /// </summary>
    [System.Serializable]
    internal sealed class CreateOpenProjectWindow : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Da.Views.OpenProjectWindow>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal CreateOpenProjectWindow()
      {
        
      }

      public override Da.Views.OpenProjectWindow Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        var win = new Da.Views.OpenProjectWindow();
        // Setting Owner ties the dialog to the main window, so WPF keeps it in front of that
        // window and minimizes and closes it along with it. Like any WPF window, it has to be
        // created on the UI (STA) thread.
        win.Owner = Application.Current.MainWindow;
        return win;
      }

      internal static readonly CreateOpenProjectWindow Instance = new CreateOpenProjectWindow();
    }

    [System.Serializable]
    internal sealed class CanOpen : Microsoft.FSharp.Core.FSharpFunc<Program.Model,bool>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal CanOpen()
      {
        
      }

      public override bool Invoke(Program.Model m)
      {
        // Opening is allowed only when both checks hold: no modal overlay is showing, and
        // openProjectModel is on its tag-0 case. CanManageLicense below repeats this exact
        // condition, so changing one does not change the other.
        return m.modalDisplay.Equals(Program.ModalDisplay.NoModal, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer) && m.openProjectModel.Tag == 0;
      }

      internal static readonly CanOpen Instance = new CanOpen();
    }

    [System.Serializable]
    internal sealed class GetTimelineController : Microsoft.FSharp.Core.FSharpFunc<Program.Model,Controls.SuperListBoxController>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal GetTimelineController()
      {
        
      }

      public override Controls.SuperListBoxController Invoke(Program.Model m)
      {
        return m.timelineListBox;
      }

      internal static readonly GetTimelineController Instance = new GetTimelineController();
    }

    [System.Serializable]
    internal sealed class GetReportTableOfContentsController : Microsoft.FSharp.Core.FSharpFunc<Program.Model,Controls.SuperListBoxController>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal GetReportTableOfContentsController()
      {
        
      }

      public override Controls.SuperListBoxController Invoke(Program.Model m)
      {
        return m.reportTableOfContentsListBox;
      }

      internal static readonly GetReportTableOfContentsController Instance = new GetReportTableOfContentsController();
    }

    [System.Serializable]
    internal sealed class GetIsDatasetLoaded : Microsoft.FSharp.Core.FSharpFunc<Program.Model,bool>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal GetIsDatasetLoaded()
      {
        
      }

      public override bool Invoke(Program.Model m)
      {
        // dataset is an F# value option (GetDataset returns it as one), and tag 1 is ValueSome, so
        // this is true exactly when a dataset is present.
        return m.dataset.Tag == 1;
      }

      internal static readonly GetIsDatasetLoaded Instance = new GetIsDatasetLoaded();
    }

    [System.Serializable]
    internal sealed class GetDataset : Microsoft.FSharp.Core.FSharpFunc<Program.Model,Microsoft.FSharp.Core.FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal GetDataset()
      {
        
      }

      public override Microsoft.FSharp.Core.FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>> Invoke(Program.Model m)
      {
        // Returns the option unchanged, so bindings can tell ValueNone (nothing loaded) from
        // ValueSome with its DatasetModel.
        return m.dataset;
      }

      internal static readonly GetDataset Instance = new GetDataset();
    }

    [System.Serializable]
    internal sealed class DatasetBindings : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Collections.FSharpList<Elmish.WPF.Binding<System.Tuple<Program.Model,Annotations.DatasetModel<Gantt.GanttViewState>>,Program.Msg>>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal DatasetBindings()
      {
        
      }

      public override Microsoft.FSharp.Collections.FSharpList<Elmish.WPF.Binding<System.Tuple<Program.Model,Annotations.DatasetModel<Gantt.GanttViewState>>,Program.Msg>> Invoke(Microsoft.FSharp.Core.Unit a)
      {
        // Like OpenProjectBindings, this returns bindings over a (Program.Model, sub-model) pair,
        // here the loaded DatasetModel, and dispatches ordinary Program.Msg values.
        return Program.datasetBindings();
      }

      internal static readonly DatasetBindings Instance = new DatasetBindings();
    }

    [System.Serializable]
    internal sealed class GetIsModalMessageVisible : Microsoft.FSharp.Core.FSharpFunc<Program.Model,bool>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal GetIsModalMessageVisible()
      {
        
      }

      public override bool Invoke(Program.Model m)
      {
        // The exact negation of the NoModal test: the overlay is visible for any modalDisplay case
        // other than NoModal.
        return !m.modalDisplay.Equals(Program.ModalDisplay.NoModal, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }

      internal static readonly GetIsModalMessageVisible Instance = new GetIsModalMessageVisible();
    }

    [System.Serializable]
    internal sealed class GetIsBusyIconVisible : Microsoft.FSharp.Core.FSharpFunc<Program.Model,bool>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal GetIsBusyIconVisible()
      {
        
      }

      public override bool Invoke(Program.Model m)
      {
        // Chooses by case tag instead of comparing values, so any payload a case carries is
        // ignored.
        switch (m.modalDisplay.Tag)
        {
          // Tags 0, 3, 4 and 5 hide the busy icon. Every other tag shows it, including 1
          // (SimpleMessage) and 2 (the case that exposes calculation progress), and also any tag
          // added later above 5.
          case 0:
          case 3:
          case 4:
          case 5:
            return false;

          // Because this is the default branch, a newly added modal case shows the busy icon
          // unless its tag is added to the list above.
          default:
            return true;
        }
      }

      internal static readonly GetIsBusyIconVisible Instance = new GetIsBusyIconVisible();
    }

    [System.Serializable]
    internal sealed class GetModalSimpleMessage : Microsoft.FSharp.Core.FSharpFunc<Program.Model,Microsoft.FSharp.Core.FSharpValueOption<string>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal GetModalSimpleMessage()
      {
        
      }

      public override Microsoft.FSharp.Core.FSharpValueOption<string> Invoke(Program.Model m)
      {
        var matchValue = m.modalDisplay;
        // Tag 1 is the SimpleMessage case, and the cast on the next line relies on that. Any other
        // case yields ValueNone, which lets the binding show no message text.
        if (matchValue.Tag == 1)
        {
          var str = ((Program.ModalDisplay.SimpleMessage)matchValue).item;
          return Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(str);
        }
        else
        {
          return Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
        }
      }

      internal static readonly GetModalSimpleMessage Instance = new GetModalSimpleMessage();
    }

    [System.Serializable]
    internal sealed class GetModalCalculationProgressVM : Microsoft.FSharp.Core.FSharpFunc<Program.Model,Microsoft.FSharp.Core.FSharpValueOption<Program.CalculationProgressVM>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal GetModalCalculationProgressVM()
      {
        
      }

      public override Microsoft.FSharp.Core.FSharpValueOption<Program.CalculationProgressVM> Invoke(Program.Model m)
      {
        // calculationProgressVM stays on the model at all times, but it is exposed only while
        // modalDisplay is on tag 2. In every other state the binding gets ValueNone.
        if (m.modalDisplay.Tag == 2)
        {
          return Microsoft.FSharp.Core.FSharpValueOption<Program.CalculationProgressVM>.NewValueSome(m.calculationProgressVM);
        }
        else
        {
          return Microsoft.FSharp.Core.FSharpValueOption<Program.CalculationProgressVM>.ValueNone;
        }
      }

      internal static readonly GetModalCalculationProgressVM Instance = new GetModalCalculationProgressVM();
    }

    [System.Serializable]
    internal sealed class GetAreReportExportSettingsVisible : Microsoft.FSharp.Core.FSharpFunc<Program.Model,bool>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal GetAreReportExportSettingsVisible()
      {
        
      }

      public override bool Invoke(Program.Model m)
      {
        // Compares with F# structural equality against the ReportExport case, so the panel is
        // visible only for that one case. The Gantt and analysis checks below work the same way
        // with their own cases.
        return m.modalDisplay.Equals(Program.ModalDisplay.ReportExport, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }

      internal static readonly GetAreReportExportSettingsVisible Instance = new GetAreReportExportSettingsVisible();
    }

    [System.Serializable]
    internal sealed class GetAreGanttExportSettingsVisible : Microsoft.FSharp.Core.FSharpFunc<Program.Model,bool>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal GetAreGanttExportSettingsVisible()
      {
        
      }

      public override bool Invoke(Program.Model m)
      {
        return m.modalDisplay.Equals(Program.ModalDisplay.GanttExport, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }

      internal static readonly GetAreGanttExportSettingsVisible Instance = new GetAreGanttExportSettingsVisible();
    }

    [System.Serializable]
    internal sealed class GetAreAnalysisSettingsVisible : Microsoft.FSharp.Core.FSharpFunc<Program.Model,bool>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal GetAreAnalysisSettingsVisible()
      {
        
      }

      public override bool Invoke(Program.Model m)
      {
        return m.modalDisplay.Equals(Program.ModalDisplay.AnalysisOptions, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }

      internal static readonly GetAreAnalysisSettingsVisible Instance = new GetAreAnalysisSettingsVisible();
    }

    [System.Serializable]
    internal sealed class CancelProcessing : Microsoft.FSharp.Core.FSharpFunc<Program.Model,Program.Msg>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal CancelProcessing()
      {
        
      }

      public override Program.Msg Invoke(Program.Model m)
      {
        // Cancellation is done here as a side effect while the command message is being produced.
        // The update function therefore receives only NoOp and never sees a dedicated cancel
        // message.
        m.cancellationSessionManager.TryCancelCurrentSession();
        // The model is left unchanged and the message carries no information; the cancel request
        // has already been made by the time it is dispatched.
        return Program.Msg.NoOp;
      }

      internal static readonly CancelProcessing Instance = new CancelProcessing();
    }

    [System.Serializable]
    internal sealed class CanManageLicense : Microsoft.FSharp.Core.FSharpFunc<Program.Model,bool>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal CanManageLicense()
      {
        
      }

      public override bool Invoke(Program.Model m)
      {
        // Same condition as CanOpen: no modal overlay and openProjectModel on its tag-0 case.
        return m.modalDisplay.Equals(Program.ModalDisplay.NoModal, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer) && m.openProjectModel.Tag == 0;
      }

      internal static readonly CanManageLicense Instance = new CanManageLicense();
    }

    [System.Serializable]
    internal sealed class ChangeReportingSetting : Microsoft.FSharp.Core.FSharpFunc<Program.Model,Program.Msg>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ChangeReportingSetting()
      {
        
      }

      public override Program.Msg Invoke(Program.Model m)
      {
        // Ignores the model and always produces the same message; FlushLogs below follows the same
        // pattern.
        return Program.Msg.ChangeReportingSetting;
      }

      internal static readonly ChangeReportingSetting Instance = new ChangeReportingSetting();
    }

    [System.Serializable]
    internal sealed class FlushLogs : Microsoft.FSharp.Core.FSharpFunc<Program.Model,Program.Msg>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal FlushLogs()
      {
        
      }

      public override Program.Msg Invoke(Program.Model m)
      {
        return Program.Msg.FlushLogs;
      }

      internal static readonly FlushLogs Instance = new FlushLogs();
    }

    [System.Serializable]
    internal sealed class Exit : Microsoft.FSharp.Core.FSharpFunc<Program.Model,Program.Msg>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal Exit()
      {
        
      }

      public override Program.Msg Invoke(Program.Model m)
      {
        // While isShuttingDown is set, a repeated exit command produces NoOp, so the update
        // function gets Exit only while shutdown has not already begun.
        if(m.isShuttingDown)
          return Program.Msg.NoOp;
        else
          return Program.Msg.Exit;
      }

      internal static readonly Exit Instance = new Exit();
    }

    [System.Serializable]
    internal sealed class InitialEffect : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg,Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Core.Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal InitialEffect()
      {
        
      }

      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<Program.Msg,Microsoft.FSharp.Core.Unit> dispatch)
      {
        // Subscribes dispatch to the event's Publish observable. From then on, each Trigger on
        // externalMsgDispatched sends its Msg into the Elmish loop, which lets code outside the
        // loop feed it messages.
        Microsoft.FSharp.Control.CommonExtensions.AddToObservable<Program.Msg>(Program.externalMsgDispatched.Publish, dispatch);
        // null is how the F# unit value is represented in .NET, so this is simply the required
        // unit return.
        return null;
      }

      internal static readonly InitialEffect Instance = new InitialEffect();
    }

    [System.Serializable]
    internal sealed class HandleError : Microsoft.FSharp.Core.FSharpFunc<Tuple<string, Exception>,Microsoft.FSharp.Core.Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal HandleError()
      {
        
      }

      public override Microsoft.FSharp.Core.Unit Invoke(Tuple<string, Exception> tupledArg)
      {
        string msg = tupledArg.Item1;
        var exn = tupledArg.Item2;
        // Formats the exception with the %P() placeholder, filled from the single-element argument
        // array, and shows it in a modal message box. The msg text is not part of the box and
        // appears only in the log call below.
        MessageBox.Show(Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string,Unit,string,string,Exception>("An error ocurred; please contact Belrovel:\n\n%P()",new object[] { exn },null)));

        // The error is logged only when no debugger is attached, so during a debugging session it
        // appears in the message box alone.
        if (!Debugger.IsAttached)
          Framework.Log.Error(exn, "elmish loop error: {msg}", msg);
        return null;
      }

      internal static readonly HandleError Instance = new HandleError();
    }

    [System.Serializable]
    internal sealed class Subscriptions : Microsoft.FSharp.Core.FSharpFunc<Program.Model,Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg,Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Core.Unit>>>
    {
      /// <summary>
      /// The subscription function supplied when the object is constructed. Each call to Invoke
      /// returns this same function.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg,Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Core.Unit> subToExternalMsgs;

      [System.Diagnostics.DebuggerNonUserCode]
      internal Subscriptions(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg,Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Core.Unit> subToExternalMsgs)
      {
        this.subToExternalMsgs = subToExternalMsgs;
      }

      public override Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg,Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Core.Unit>> Invoke(Program.Model m)
      {
        // Returns a one-element list whatever the model is, so the subscription set never depends
        // on model state.
        return Microsoft.FSharp.Collections.ListModule.OfArray<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg,Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Core.Unit>>(new Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg,Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Core.Unit>[]{this.subToExternalMsgs});
      }
    }

    [System.Serializable]
    internal sealed class Init : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg,Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Core.Unit>>>>
    {
      /// <summary>
      /// The application context captured when the object is built; it is passed to Program.init on
      /// each call.
      /// </summary>
      public Da.Types.ApplicationContext appCtx;

      [System.Diagnostics.DebuggerNonUserCode]
      internal Init(Da.Types.ApplicationContext appCtx)
      {
        this.appCtx = appCtx;
      }

      public override Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg,Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Core.Unit>>> Invoke(Microsoft.FSharp.Core.Unit a)
      {
        // Passes the unit argument through, so every call yields a freshly built initial model
        // with its starting effect list.
        return Program.init<Microsoft.FSharp.Core.Unit>(this.appCtx,(Microsoft.FSharp.Core.Unit)a);
      }
    }

    [System.Serializable]
    internal sealed class UpdateModel : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Program.Msg,Program.Model, Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg,Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Core.Unit>>>>
    {
      public Da.Types.ApplicationContext appCtx;

      [System.Diagnostics.DebuggerNonUserCode]
      internal UpdateModel(Da.Types.ApplicationContext appCtx)
      {
        this.appCtx = appCtx;
      }

      public override Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg,Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Core.Unit>>> Invoke(Program.Msg msg,Program.Model model)
      {
        // Derives from the optimized two-argument closure, so the loop can call update with msg
        // and model in one call instead of through a curried chain. appCtx is supplied as the
        // first argument.
        return Program.update(this.appCtx,msg,model);
      }
    }

    [System.Serializable]
    internal sealed class GetBindings : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Collections.FSharpList<Elmish.WPF.Binding<Program.Model,Program.Msg>>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal GetBindings()
      {
        
      }

      public override Microsoft.FSharp.Collections.FSharpList<Elmish.WPF.Binding<Program.Model,Program.Msg>> Invoke(Microsoft.FSharp.Core.Unit a)
      {
        // Builds the top-level binding list each time it is called, passing the unit argument on
        // to Program.bindings.
        return Program.bindings<Microsoft.FSharp.Core.Unit>(a);
      }

      internal static readonly GetBindings Instance = new GetBindings();
    }

  }
}

namespace h.u
{
  /// <summary>
  /// Holds the program-wide event and fixed tables. Its static constructor turns each revision-key
  /// array into a label array, so the labels exist before any member of this class is used.
  /// </summary>
  internal static class Program
  {
      /// <summary>
      /// One event object shared by the whole program. InitialEffect subscribes the loop's dispatch
      /// to its Publish side, and triggering it sends a Msg into the loop.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly FSharpEvent<Da.Program.Msg> externalMsgDispatched = new FSharpEvent<Da.Program.Msg>();

      /// <summary>
      /// A shared page built from an empty int array. emptyPage below is built the same way, but it
      /// is a separate object.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.AnnotationPage emptyAnnotationPage = new Da.Shared.AnnotationPage(new int[] { });

      /// <summary>
      /// A shared handle built from the two arguments 0 and 0.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.ElementHandle emptyHandle = new Da.Shared.ElementHandle(0, 0);

      /// <summary>
      /// Fixed set of three label modes in this order; the color-mode and partition-scheme arrays
      /// below are fixed in the same way.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.LabelsMode[] labelModes = new Da.Shared.LabelsMode[]{Da.Shared.LabelsMode.None, Da.Shared.LabelsMode.CodeOnly, Da.Shared.LabelsMode.CodeAndName};

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.ColorsMode[] colorModes = new Da.Shared.ColorsMode[]{Da.Shared.ColorsMode.None, Da.Shared.ColorsMode.Wbs, Da.Shared.ColorsMode.Calendar, Da.Shared.ColorsMode.Constraint, Da.Shared.ColorsMode.StartDate, Da.Shared.ColorsMode.FinishDate};

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.TimelinePartitionScheme[] partitionSchemes = new Da.Shared.TimelinePartitionScheme[]{Da.Shared.TimelinePartitionScheme.Compressed, Da.Shared.TimelinePartitionScheme.Daily, Da.Shared.TimelinePartitionScheme.Weekly};

      /// <summary>
      /// The keys reported for network revisions, in display order. The array declared here holds
      /// six keys, so its label array holds six strings.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.RevisionKey[] networkRevisedKeys = new Da.Shared.RevisionKey[]{Da.Shared.RevisionKey.FloatBefore, Da.Shared.RevisionKey.FloatAfter, Da.Shared.RevisionKey.NumAddedActivities, Da.Shared.RevisionKey.NumRemovedActivities, Da.Shared.RevisionKey.NumAddedRelationships, Da.Shared.RevisionKey.NumRemovedRelationships};

      /// <summary>
      /// Has no initializer; the static constructor fills it with labels from
      /// Helpers.getRevisionKeyLabel, one per key.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly string[] networkRevisedKeyLabels;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.RevisionKey[] networkRevisedKeysLocal = Da.Program.networkRevisedKeys;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly string[] networkRevisedKeyLabelsLocal;

      /// <summary>
      /// Only one key is listed here, so the matching label array has length one.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.RevisionKey[] calendarDefinitionRevisedKeys = new Da.Shared.RevisionKey[]{Da.Shared.RevisionKey.NumActivitiesOnCalendarAfter};

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly string[] calendarDefinitionRevisedKeyLabels;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.RevisionKey[] calendarDefinitionRevisedKeysLocal = Da.Program.calendarDefinitionRevisedKeys;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly string[] calendarDefinitionRevisedKeyLabelsLocal;

      /// <summary>
      /// Five keys for forecast duration changes: float before and after, the delta and its
      /// absolute value, and the activity id.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.RevisionKey[] forecastDurationChangedKeys = new Da.Shared.RevisionKey[]{Da.Shared.RevisionKey.FloatBefore, Da.Shared.RevisionKey.FloatAfter, Da.Shared.RevisionKey.Delta, Da.Shared.RevisionKey.DeltaAbsValue, Da.Shared.RevisionKey.ActivityId};

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly string[] forecastDurationChangedKeyLabels;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.RevisionKey[] forecastDurationChangedKeysLocal = Da.Program.forecastDurationChangedKeys;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly string[] forecastDurationChangedKeyLabelsLocal;

      /// <summary>
      /// Three keys: float before, float after and the activity id.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.RevisionKey[] activityBeforeAfterFloatKeys = new Da.Shared.RevisionKey[]{Da.Shared.RevisionKey.FloatBefore, Da.Shared.RevisionKey.FloatAfter, Da.Shared.RevisionKey.ActivityId};

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly string[] activityBeforeAfterFloatLabels;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.RevisionKey[] activityBeforeAfterFloatKeysLocal = Da.Program.activityBeforeAfterFloatKeys;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly string[] activityBeforeAfterFloatLabelsLocal;

      /// <summary>
      /// Four keys, the same as the forecast-duration set but without the activity id.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.RevisionKey[] lagChangedKeys = new Da.Shared.RevisionKey[]{Da.Shared.RevisionKey.FloatBefore, Da.Shared.RevisionKey.FloatAfter, Da.Shared.RevisionKey.Delta, Da.Shared.RevisionKey.DeltaAbsValue};

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly string[] lagChangedKeyLabels;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.RevisionKey[] lagChangedKeysLocal = Da.Program.lagChangedKeys;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly string[] lagChangedKeyLabelsLocal;

      /// <summary>
      /// A second empty page, built the same way as emptyAnnotationPage but a distinct object.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Da.Shared.AnnotationPage emptyPage = new Da.Shared.AnnotationPage(new int[] { });

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static int initState;

      /// <summary>
      /// Repeats one step for each of the five key groups: throw ArgumentNullException if the key
      /// array is null, allocate a string array sized from the key array's length, fill it index by
      /// index with getRevisionKeyLabel, then publish it in the label field. For example, the six
      /// network keys produce six labels at positions 0 to 5.
      /// </summary>
      static Program()
      {
        // The null check runs before the length is read. Without it a null key array would fail
        // with a NullReferenceException, and the static constructor would not start.
        if (Da.Program.networkRevisedKeysLocal == null)
          throw new System.ArgumentNullException("array");
        int i;
        // The label array is sized from the key array, so keys and labels stay matched by
        // position.
        networkRevisedKeyLabelsLocal = new string[Da.Program.networkRevisedKeysLocal.Length];

        // The counter starts at 0 and stops before Length, so an empty key array would give an
        // empty label array and getRevisionKeyLabel would never be called.
        for (i = 0; i < Da.Program.networkRevisedKeyLabelsLocal.Length; i = 1 + i)
          Da.Program.networkRevisedKeyLabelsLocal[i] = Da.Shared.Helpers.getRevisionKeyLabel(Da.Program.networkRevisedKeysLocal[i]);
        // The label field is assigned only after its loop finishes, so it never points at a partly
        // filled array.
        networkRevisedKeyLabels = Da.Program.networkRevisedKeyLabelsLocal;
        if (Da.Program.calendarDefinitionRevisedKeysLocal == null)
          throw new System.ArgumentNullException("array");
        calendarDefinitionRevisedKeyLabelsLocal = new string[Da.Program.calendarDefinitionRevisedKeysLocal.Length];
        // The index is shared by all five loops and has to be reset to 0 before each new group;
        // otherwise the later loops would start past the beginning.
        i = 0;

        for (; i < Da.Program.calendarDefinitionRevisedKeyLabelsLocal.Length; i = 1 + i)
          Da.Program.calendarDefinitionRevisedKeyLabelsLocal[i] = Da.Shared.Helpers.getRevisionKeyLabel(Da.Program.calendarDefinitionRevisedKeysLocal[i]);
        calendarDefinitionRevisedKeyLabels = Da.Program.calendarDefinitionRevisedKeyLabelsLocal;
        if (Da.Program.forecastDurationChangedKeysLocal == null)
          throw new System.ArgumentNullException("array");
        forecastDurationChangedKeyLabelsLocal = new string[Da.Program.forecastDurationChangedKeysLocal.Length];
        i = 0;

        for (; i < Da.Program.forecastDurationChangedKeyLabelsLocal.Length; i = 1 + i)
          Da.Program.forecastDurationChangedKeyLabelsLocal[i] = Da.Shared.Helpers.getRevisionKeyLabel(Da.Program.forecastDurationChangedKeysLocal[i]);
        forecastDurationChangedKeyLabels = Da.Program.forecastDurationChangedKeyLabelsLocal;
        if (Da.Program.activityBeforeAfterFloatKeysLocal == null)
          throw new System.ArgumentNullException("array");
        activityBeforeAfterFloatLabelsLocal = new string[Da.Program.activityBeforeAfterFloatKeysLocal.Length];
        i = 0;

        for (; i < Da.Program.activityBeforeAfterFloatLabelsLocal.Length; i = 1 + i)
          Da.Program.activityBeforeAfterFloatLabelsLocal[i] = Da.Shared.Helpers.getRevisionKeyLabel(Da.Program.activityBeforeAfterFloatKeysLocal[i]);
        activityBeforeAfterFloatLabels = Da.Program.activityBeforeAfterFloatLabelsLocal;
        if (Da.Program.lagChangedKeysLocal == null)
          throw new System.ArgumentNullException("array");
        lagChangedKeyLabelsLocal = new string[Da.Program.lagChangedKeysLocal.Length];
        i = 0;

        for (; i < Da.Program.lagChangedKeyLabelsLocal.Length; i = 1 + i)
          Da.Program.lagChangedKeyLabelsLocal[i] = Da.Shared.Helpers.getRevisionKeyLabel(Da.Program.lagChangedKeysLocal[i]);
        lagChangedKeyLabels = Da.Program.lagChangedKeyLabelsLocal;
      }
  }
}
