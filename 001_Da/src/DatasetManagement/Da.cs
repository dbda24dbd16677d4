/*
 * Holds the view-model half of the schedule-merge screen and the state record of an open project.
 * ScheduleMergeVM keeps its settings in fields, and each update method writes one field and then
 * raises PropertyChanged through a shared event object so bound controls refresh. performMerge
 * reads those fields on a worker task, runs the merge with a cancellation token, and turns any
 * failure into a message on the same view model. OpenProjectModel stores its state in internal
 * fields and exposes some of them through read-only properties.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Controls;
using DocumentFormat.OpenXml.Bibliography;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Data.UnitSystems.SI.UnitNames;
using Drarotro.Cs;
using static Da.Types;

using Task = System.Threading.Tasks.Task;

namespace Da {
  public static partial class DatasetManagement {

    #region view models

  public partial class ScheduleMergeVM : INotifyPropertyChanged {

    /// <summary>
    /// Subscriptions go to the published event of ev. Adding or removing a handler while init is
    /// below 1 fails, so handlers can only be attached once construction has finished.
    /// </summary>
    event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged {
      add {
        if (init < 1) LanguagePrimitives.IntrinsicFunctions.FailInit();
        ev.Publish.AddHandler(value);
      }
      remove {
        if (init < 1) LanguagePrimitives.IntrinsicFunctions.FailInit();
        ev.Publish.RemoveHandler(value);
      }
    }

    internal void updateIsBusy(bool newIsBusy) {
      this.isBusy = newIsBusy;
      ev.Trigger(this.@this.contents, new PropertyChangedEventArgs("IsBusy"));
    }

    internal void updatePercentComplete(int newPercentComplete) {
      this.percentComplete = newPercentComplete;
      ev.Trigger(this.@this.contents, new PropertyChangedEventArgs("PercentComplete"));
    }
    internal void updateResultMessage(string newResultMessage) {
      this.resultMessage = newResultMessage;
      ev.Trigger(this.@this.contents, new PropertyChangedEventArgs("ResultMessage"));
    }
    internal void updateResultMessageIsError(bool newResultMessageIsError) {
      this.resultMessageIsError = newResultMessageIsError;
      ev.Trigger(this.@this.contents, new PropertyChangedEventArgs("ResultMessageIsError"));
    }
    /// <summary>
    /// These four settings also decide CanProceed. They raise a second notification for it, so
    /// anything bound to CanProceed re-reads it after any of them changes.
    /// </summary>
    internal void updateConsolidateOutput(bool newFlag) {
      this.consolidateOutput = newFlag;
      ev.Trigger(this.@this.contents, new PropertyChangedEventArgs("ConsolidateOutput"));
      ev.Trigger(this.@this.contents, new PropertyChangedEventArgs("CanProceed"));
    }
    internal void updateAutoDetect(bool newFlag) {
      this.autoDetect = newFlag;
      ev.Trigger(this.@this.contents, new PropertyChangedEventArgs("AutoDetect"));
      ev.Trigger(this.@this.contents, new PropertyChangedEventArgs("CanProceed"));
    }
    internal void updateOutputDir(string newOutputDir) {
      this.outputDir = newOutputDir;
      ev.Trigger(this.@this.contents, new PropertyChangedEventArgs("OutputDir"));
      ev.Trigger(this.@this.contents, new PropertyChangedEventArgs("CanProceed"));
    }
    internal void updateInputDir(string newInputDir) {
      this.inputDir = newInputDir;
      ev.Trigger(this.@this.contents, new PropertyChangedEventArgs("InputDir"));
      ev.Trigger(this.@this.contents, new PropertyChangedEventArgs("CanProceed"));
    }
    internal void updateErrorMessage(string msg) {
      // The flag is set before the message, so a listener reacting to ResultMessage already sees
      // the matching error state.
      updateResultMessageIsError(true);
      updateResultMessage(msg);
    }
    internal void updateSuccessMessage(string msg) {
      updateResultMessageIsError(false);
      updateResultMessage(msg);
    }
    /// <summary>
    /// First tries to start excel.exe with the file's text quoted as its argument. If that throws,
    /// it asks the shell to open the file itself through its registered association. A second
    /// failure is swallowed, so the caller is never told. The process handle is released at once,
    /// and nothing waits for the program to exit.
    /// </summary>
    internal void tryOpenInExcel<T>(T file) {
        try {
          ProcessStartInfo p = new ProcessStartInfo("excel.exe", $"\"{file}\"");
          p.UseShellExecute = true;
          using (var x = Process.Start(p)) { }
        } catch (Exception e) {
          try {
            ProcessStartInfo p = new ProcessStartInfo($"\"{file}\"");
            p.UseShellExecute = true;
            using (var x = Process.Start(p)) { };
          } catch (Exception e2) { }
        }
    }

    internal async Task<Unit> performMerge() {
      try {
        // The Progress instance is created before the worker starts, so percentage reports go
        // through the context captured here. Reporting 0 resets any value left over from an
        // earlier run.
        IProgress<int> progress = new Progress<int>(percent => this.updatePercentComplete(percent));
        progress.Report(0);
        // The cancellation session is disposed when performMerge returns, whether it returns
        // normally or after an exception.
        using var cancelSession = cancellationManager.StartCancellationSession();
        CancellationToken token = cancelSession.token;
        Func<Task> op = () => Task.Run(() => {
          // The mode, output mode and encoding are read inside Task.Run. Values changed before the
          // worker starts are therefore the ones used.
          var automatic = this.autoDetect
                        ? ScheduleMerge.ScheduleMergeMode.Auto
                        : ScheduleMerge.ScheduleMergeMode.Manual;
          var outputMode= this.consolidateOutput
                        ? ScheduleMerge.ScheduleMergeOutputMode.SingleFile
                        : ScheduleMerge.ScheduleMergeOutputMode.ByDataDate;
          // An encodingIdx outside the encodings array throws here. The general handler below then
          // shows the generic error text.
          var encoding = encodings[this.encodingIdx].encoding;
          ScheduleMerge.mergeSchedules( token, this.outputDir , this.inputDir , outputMode , automatic , encoding );
        });
        var task = op();
        // The running task is stored so other code can see the merge is in progress.
        this.pendingOperation = FSharpValueOption<Task>.NewValueSome(task);
        await task;
        // finishMerge is only reached when the worker finished without throwing.
        await finishMerge(this, token, progress, null);
      } catch (ErrorMessageException ex) {
        updateErrorMessage(ex.Data0);
      } catch (ScheduleMerge.ErrorMessageException ex) {
        updateErrorMessage(ex.Data0);
      } catch (OperationCanceledException ex) {
      } catch(Exception ex) {
        updateErrorMessage("An error occurred; please contact Belrovel.");
      }
      // null serves as the Unit value the declared return type expects.
      return null;
    }
  }

  #endregion

  [Serializable]
  public sealed partial class OpenProjectModel : IEquatable<OpenProjectModel>, IStructuralEquatable {
    /// <summary>
    /// The fields are internal, so code in the same assembly can change them directly. Only the
    /// first ten have public getters here.
    /// </summary>
    internal Types.DatabaseMetadata _database;
    internal Da.Shared.IOpenedDatasetNode[] _rootNodes;
    internal FSharpSet<int> _inactiveNodes;
    internal int _nextNodeId;
    internal bool _alignActivities;
    /// <summary>
    /// Both error maps are keyed by an int, and each entry holds a pair of strings.
    /// </summary>
    internal FSharpMap<int, Tuple<string, string>> _storageErrors;
    internal FSharpMap<int, Tuple<string, string>> _dataErrors;
    internal bool _hasNameBeenEdited;
    internal string _analysisSetName;
    internal bool _isBusy;
    internal bool _isEditing;
    internal FSharpOption<string> _statusMessage;
    internal NodeStats _nodeStats;
    internal StoredDataset[] _storedDatasets;
    internal FSharpOption<int> _selectedStoredDataset;
    internal SuperListBoxController _listBoxController;
    internal StoredDatasetsSearchProvider _searchProvider;
    internal FSharpValueOption<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset>> _loadedDataset;
    internal FSharpValueOption<SuperListBoxItem[]> _listItems;
    internal FSharpValueOption<SuperListBoxItem[]> _filteredListItems;
    internal FSharpValueOption<XerCatalog.ExportXerCatalogVM> _exportXerCatalog;
    internal int _exportXerCatalogGeneration;
    internal FSharpValueOption<ScheduleMergeVM> _scheduleMerge;
    internal int _scheduleMergeGeneration;
    internal int _selectionGeneration;
    internal int _searchGeneration;

    public Types.DatabaseMetadata database => _database;
    public Da.Shared.IOpenedDatasetNode[] rootNodes => _rootNodes;
    public FSharpSet<int> inactiveNodes => _inactiveNodes;
    public int nextNodeId => _nextNodeId;
    public bool alignActivities => _alignActivities;
    public FSharpMap<int, Tuple<string, string>> storageErrors => _storageErrors;
    public FSharpMap<int, Tuple<string, string>> dataErrors => _dataErrors;
    public bool hasNameBeenEdited => _hasNameBeenEdited;
    public string analysisSetName => _analysisSetName;
    public bool isBusy => _isBusy;
  }

}
}
