/*
 * Handles each message of the dataset management screen and returns the next immutable model
 * together with the commands that the Elmish runtime runs later. Each branch either rebuilds the
 * model with a few fields changed, or returns it unchanged and starts async work whose result
 * comes back as a follow-up message. Examples are loading the stored analysis set list, opening,
 * saving, archiving, refreshing and loading snapshots. Besides the returned model, some branches
 * change shared state that outlives one call: the static debouncers and dataset id counter, the
 * search provider's dataset array, and the list box controller. A typical load runs LoadDialog,
 * then OpenStoredDataset, then LoadDataset, then LoadDatasetSucceeded or LoadDatasetFailed, and
 * each step's result message drives the next.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Da;

using Elmish;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static UtilFs.General;
using Commands = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;
using UpdateResult = System.Tuple<Da.DatasetManagement.OpenProjectModel, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>;

public static partial class DatasetManagement {
    /// <summary>
    /// Central dispatcher for the screen; every branch returns a tuple of the model to show next
    /// and a command list, with Commands.Empty meaning no follow-up work. The dispatch argument is
    /// used only to wire the dialog view models' close events back into the message loop. Branches
    /// run in order, so the busy check comes before any message-specific handling.
    /// </summary>
    public static UpdateResult update(Types.ApplicationContext appCtx, FSharpFunc<Msg, Unit> dispatch, Msg msg, OpenProjectModel model) {
        // While a long operation has isBusy set, every message that isBusyMsg does not accept is
        // dropped and the model is returned unchanged. isBusy is set to true by the
        // save-on-cancel, remove and LoadDataset branches and cleared again by their completion
        // branches.
        if (model.isBusy && !isBusyMsg(msg)) {
          return new UpdateResult(model, Commands.Empty);
        } else if (msg.IsLoadDialog){
          // Opening the dialog resets the shared dataset id counter and drops idle entries from
          // both save debouncers before the stored analysis sets are reloaded.
          nextDatasetId = 0;
          saveStoredDatasetDebouncer.ClearIdle();
          saveDatasetDebouncer.ClearIdle();
          // Only processingMessage changes here, so the status text shows while LoadDatasetsAsync
          // runs; its result or its error is turned into a message by the two converter instances.
          return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, model.isBusy, model.isQuickLoadRequested, FSharpOption<string>.Some("Loading analysis sets..."), model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Cmd.OfAsync.either(new LoadDatasetsAsync(appCtx, model), null, ToLoadDialogCompletedOrCanceled.Instance, LoadErrorToMsg.Instance));
        } else if (msg.IsLoadDialogCompletedOrCanceled){
          return onLoadDialogCompletedOrCanceled(msg, model, null);
        } else if (msg.IsCancelDialog){
          // Cancel first asks each open child dialog whether it may close; if either one refuses,
          // the whole cancel stops and the model stays as it is.
          FSharpValueOption<XerCatalog.ExportXerCatalogVM> xerCatalogExport = model.xerCatalogModel;
          bool canCloseXerCatalog;
          if (xerCatalogExport.IsSome) {
            // TryClose on the XER catalog export view model decides whether closing may go ahead;
            // when no export dialog is open, closing counts as allowed.
            canCloseXerCatalog = xerCatalogExport.Item.TryClose();
          } else {
            canCloseXerCatalog = true;
          }
          if (!canCloseXerCatalog) {
            return new UpdateResult(model, Commands.Empty);
          }
          FSharpValueOption<ScheduleMergeVM> scheduleMerge = model.scheduleMergeViewModel;
          bool canCloseScheduleMerge;
          if (scheduleMerge.IsSome) {
            // Same check for the schedule merge view model, run only after the export dialog has
            // agreed to close.
            canCloseScheduleMerge = scheduleMerge.Item.TryClose();
          } else {
            canCloseScheduleMerge = true;
          }
          if (!canCloseScheduleMerge) {
            return new UpdateResult(model, Commands.Empty);
          }
          // Pending load and open work is cancelled, but saves are not: their Processing tasks are
          // read below so that unsaved changes are awaited before the dialog closes.
          loadDatasetsDebouncer.Cancel();
          openStoredDatasetDebouncer.Cancel();
          Task savingStoredDatasets = saveStoredDatasetDebouncer.Processing;
          Task savingDatasets = saveDatasetDebouncer.Processing;
          // When both save debouncers have no running work, CloseDialog is posted right away as an
          // external message for the parent to handle.
          if (savingStoredDatasets.IsCompleted && savingDatasets.IsCompleted) {
            return new UpdateResult(model, Cmd.OfFunc.result<Msg>(Msg.NewExternal(ExternalMsg.CloseDialog)));
          } else {
            // Otherwise the screen turns busy with a saving status, and SaveDatasetsAsync waits
            // for both save tasks before ToCloseDialog produces the close message; a failed save
            // is mapped through SaveErrorToMsg instead.
            return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, true, model.isQuickLoadRequested, FSharpOption<string>.Some("Saving analysis sets..."), model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Cmd.OfAsync.either(new SaveDatasetsAsync(savingStoredDatasets, savingDatasets), null, ToCloseDialog.Instance, SaveErrorToMsg.Instance));
          }
        } else if (msg.IsBrowseForFiles){
          // File and folder browsing run as async commands so the picker does not block update;
          // their results come back as BrowseForFilesCompleted or BrowseForFolderCompleted.
          return new UpdateResult(model, Cmd.OfAsync.either(BrowseForFilesAsync.Instance, null, ToBrowseForFilesCompleted.Instance, BrowseForFilesErrorToMsg.Instance));
        } else if (msg.IsBrowseForFolder){
          return new UpdateResult(model, Cmd.OfAsync.either(BrowseForFolderAsync.Instance, null, ToBrowseForFolderCompleted.Instance, BrowseForFolderErrorToMsg.Instance));
        } else if (msg.IsBrowseForFilesCompleted){
          return onBrowseForFilesCompleted(msg, model, null);
        } else if (msg.IsBrowseForFolderCompleted){
          // The picked folder arrives as an F# option, where None shows up as null; a null value
          // means the picker was dismissed and nothing happens.
          Msg.BrowseForFolderCompleted browsed = (Msg.BrowseForFolderCompleted)msg;
          FSharpOption<string> folder = browsed.item;
          if (folder != null) {
            // The single folder is wrapped as a one-element array with PathType.Unknown, the same
            // shape that dropped files use, so AddFilesAndFoldersAsync receives a uniform input.
            string path = folder.Value;
            (string, PathType)[] paths = new (string, PathType)[]{ (path, PathType.Unknown) };
            // Only the status text changes and isBusy is left as it is; the async add finishes
            // through ToOperationCompleted with a whole new model.
            return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, model.isBusy, model.isQuickLoadRequested, FSharpOption<string>.Some("Processing folder..."), model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Cmd.OfAsync.either(new AddFilesAndFoldersAsync(model, paths), null, ToOperationCompleted.Instance, new AddFilesAndFoldersErrorToMsg()));
          } else {
            return new UpdateResult(model, Commands.Empty);
          }
        } else if (msg.IsDropFiles){
          Msg.DropFiles dropped = (Msg.DropFiles)msg;
          string[] files = dropped.item;
          // A null drop payload is rejected with an exception before any paths are built.
          if (files == null) {
            throw new ArgumentNullException("array");
          }
          (string, PathType)[] paths = new (string, PathType)[files.Length];
          // Each dropped entry keeps its position and is tagged PathType.Unknown, whether it is a
          // file or a folder.
          for (int idx = 0; idx < paths.Length; idx++) {
            paths[idx] = (files[idx], PathType.Unknown);
          }
          // AddDroppedPathsAsync captures the current model and paths; its resulting model is
          // wrapped by PathsAdded, and any exception becomes an ErrorOccurred message.
          Commands cmd = Cmd.OfAsync.either(FuncConvert.FromFunc((Unit _) => AddDroppedPathsAsync(paths, model)), null, FuncConvert.FromFunc<OpenProjectModel, Msg>(PathsAdded), FuncConvert.FromFunc<Exception, Msg>(ErrorOccurred));
          // The status counts the dropped entries; for example, dropping three items shows
          // "Processing 3 file(s)/folder(s)...".
          string status = $"Processing {paths.Length} file(s)/folder(s)...";
          return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, model.isBusy, model.isQuickLoadRequested, FSharpOption<string>.Some(status), model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), cmd);
        } else if (msg.IsRemoveNode){
          Msg.RemoveNode remove = (Msg.RemoveNode)msg;
          int nodeId = remove.item;
          // Node edits change the model synchronously, then saveDatasetIfNeeded is called with the
          // updated model, and no command follows.
          OpenProjectModel updated = removeNode(nodeId, model);
          saveDatasetIfNeeded(updated);
          return new UpdateResult(updated, Commands.Empty);
        } else if (msg.IsSetSnapshotIsActive){
          Msg.SetSnapshotIsActive setSnapshot = (Msg.SetSnapshotIsActive)msg;
          // The tuple message carries the snapshot id in item1 and the new active flag in item2.
          bool isActive = setSnapshot.item2;
          int snapshotId = setSnapshot.item1;
          OpenProjectModel updated = setSnapshotIsActive(snapshotId, isActive, model);
          saveDatasetIfNeeded(updated);
          return new UpdateResult(updated, Commands.Empty);
        } else if (msg.IsSetAllSnapshotsAreActive){
          Msg.SetAllSnapshotsAreActive setAll = (Msg.SetAllSnapshotsAreActive)msg;
          bool isActive = setAll.item;
          // One flag is applied to every snapshot by setAllSnapshotsAreActive, followed by the
          // same save step as the single edits.
          OpenProjectModel updated = setAllSnapshotsAreActive(isActive, model);
          saveDatasetIfNeeded(updated);
          return new UpdateResult(updated, Commands.Empty);
        } else if (msg.IsSetNodeIsActive){
          Msg.SetNodeIsActive setNode = (Msg.SetNodeIsActive)msg;
          bool isActive = setNode.item2;
          int nodeId = setNode.item1;
          // Same pattern for a node: the updated model is handed to saveDatasetIfNeeded before it
          // is returned.
          OpenProjectModel updated = setNodeIsActive(nodeId, isActive, model);
          saveDatasetIfNeeded(updated);
          return new UpdateResult(updated, Commands.Empty);
        } else if (msg.IsOpenNewDataset){
          // A pending stored-dataset open is cancelled first, so it is not left queued on the
          // debouncer while a fresh dataset is set up.
          openStoredDatasetDebouncer.Cancel();
          // The rebuilt model clears the name-edited flag, the name and the status, and sets
          // currentEncodingIdx back to defaultEncodingIdx (both final arguments are the default);
          // clearDataset then resets the dataset content.
          return new UpdateResult(clearDataset(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, false, "", model.isBusy, model.isQuickLoadRequested, null, model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.defaultEncodingIdx, model.defaultEncodingIdx)), Commands.Empty);
        } else if (msg.IsOpenStoredDataset){
          Msg.OpenStoredDataset open = (Msg.OpenStoredDataset)msg;
          int datasetId = open._id;
          // FindIndex turns the message's dataset id into a position in storedDatasets; if no
          // entry matches, the F# library throws rather than returning -1.
          int index = ArrayModule.FindIndex<StoredDataset>(FuncConvert.FromFunc<StoredDataset, bool>(dataset => HasId(datasetId, dataset)), model.storedDatasets);
          // The open runs on that index; its optional result model goes to
          // OpenCompletedOrCanceled, so a missing result is handled by that message.
          Commands cmd = Cmd.OfAsync.either(FuncConvert.FromFunc((Unit _) => OpenStoredDatasetAsync(model, index)), null, FuncConvert.FromFunc<FSharpOption<OpenProjectModel>, Msg>(OpenCompletedOrCanceled), FuncConvert.FromFunc<Exception, Msg>(ErrorOccurred));
          FSharpOption<string> status = FSharpOption<string>.Some("Opening dataset...");
          FSharpOption<int> selected = FSharpOption<int>.Some(index);
          // Before the open finishes, the model already shows the dataset's name, marks it
          // selected and resets isQuickLoadRequested to false.
          return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.storedDatasets[index].name, model.isBusy, false, status, model.nodeStats, model.storedDatasets, selected, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), cmd);
        } else if (msg.IsRequestQuickLoad){
          // Quick load needs a selected stored dataset; without one the request is ignored.
          if (model.selectedStoredDatasetIdx != null) {
            // A non-null status means an operation such as an open is still running, so the
            // request is only recorded by setting isQuickLoadRequested to true instead of loading
            // now.
            if (model.processingMessage != null) {
              return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, model.isBusy, true, model.processingMessage, model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Commands.Empty);
            } else {
              // With nothing in progress, LoadDataset is posted at once as a follow-up message.
              return new UpdateResult(model, Cmd.OfFunc.result<Msg>(Msg.LoadDataset));
            }
          } else {
            return new UpdateResult(model, Commands.Empty);
          }
        } else if (msg.IsRemoveStoredDataset){
          Msg.RemoveStoredDataset remove = (Msg.RemoveStoredDataset)msg;
          int index = remove.item;
          StoredDataset dataset = model.storedDatasets[index];
          string question = $"Are you sure you want to remove the '{dataset.name}' analysis set, including all settings and customizations?";
          // The confirmation box is modal and is shown directly inside update, so the message loop
          // waits here until the user answers.
          System.Windows.MessageBoxResult answer = System.Windows.MessageBox.Show(question, "Remove Analysis Set", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Exclamation);
          if (answer == System.Windows.MessageBoxResult.OK) {
            // After OK the screen becomes busy while ArchiveStoredDatasetAsync runs;
            // RemoveCompleted receives an int, and the completion branch below uses it as the
            // index into storedDatasets.
            return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, true, model.isQuickLoadRequested, FSharpOption<string>.Some("Removing dataset..."), model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Cmd.OfAsync.either(FuncConvert.FromFunc((Unit _) => ArchiveStoredDatasetAsync(appCtx, model, index)), null, FuncConvert.FromFunc<int, Msg>(RemoveCompleted), FuncConvert.FromFunc<Exception, Msg>(ErrorOccurred)));
          } else {
            return new UpdateResult(model, Commands.Empty);
          }
        } else if (msg.IsRemoveStoredDatasetCompleted){
          Msg.RemoveStoredDatasetCompleted removed = (Msg.RemoveStoredDatasetCompleted)msg;
          int index = removed.item;
          // The entry is read before removeAt so its listBoxId is still available to filter the
          // removed row out of the list box.
          StoredDataset dataset = model.storedDatasets[index];
          StoredDataset[] remaining = removeAt<StoredDataset>(index, model.storedDatasets);
          // The search provider and the list box controller are shared objects changed in place,
          // so they must be kept in step with the new array given to the model.
          model.storedDatasetsSearchProvider.storedDatasets = remaining;
          model.storedDatasetsListBoxController.FilterOut(new[] { dataset.listBoxId });
          // Completion clears the busy flag, the status and the selection, because the old
          // selected index may no longer point at the same dataset.
          return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, false, model.isQuickLoadRequested, null, model.nodeStats, remaining, null, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Commands.Empty);
        } else if (msg.IsUpdateAnalysisSetName){
          Msg.UpdateAnalysisSetName rename = (Msg.UpdateAnalysisSetName)msg;
          string name = rename.item;
          FSharpOption<int> selected = model.selectedStoredDatasetIdx;
          if (selected != null) {
            int index = selected.Value;
            StoredDataset current = model.storedDatasets[index];
            // A renamed copy is built because StoredDataset is rebuilt field by field here; every
            // other field, encoding included, is kept.
            StoredDataset dataset = new StoredDataset(current.id, current.listBoxId, current.path, current.encodingIdx, name, current.firstLoad, current.lastLoad, current.createdVersion, current.migratedVersion);
            // The save is debounced under the dataset id, so quick repeated renames of one dataset
            // go through the same debouncer entry.
            saveStoredDatasetDebouncer.TryExecute(token => SaveStoredDataset(dataset, token), dataset.id);
            // The array is cloned before the replacement, so the previous model's storedDatasets
            // array is left untouched.
            StoredDataset[] datasets = (StoredDataset[])model.storedDatasets.Clone();
            datasets[index] = dataset;
            model.storedDatasetsSearchProvider.storedDatasets = datasets;
            // The list box row for this dataset gets the new object as its data context, so the
            // new name appears without a reload.
            model.storedDatasetsListBoxController.UpdateDataContext(new[] { (dataset.listBoxId, (object)dataset) });
            return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, name, model.isBusy, model.isQuickLoadRequested, model.processingMessage, model.nodeStats, datasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Commands.Empty);
          } else {
            // With no stored dataset selected, the name only lives in the model, and
            // hasNameBeenEdited is set to true.
            return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, true, name, model.isBusy, model.isQuickLoadRequested, model.processingMessage, model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Commands.Empty);
          }
        } else if (msg.IsUpdateAnalysisSetEncodingIdx){
          Msg.UpdateAnalysisSetEncodingIdx setEncoding = (Msg.UpdateAnalysisSetEncodingIdx)msg;
          int encodingIdx = setEncoding.item;
          FSharpValueOption<XerCatalog.ExportXerCatalogVM> xerCatalogExport = model.xerCatalogModel;
          FSharpValueOption<ScheduleMergeVM> scheduleMerge = model.scheduleMergeViewModel;
          // An encoding change goes to whichever child dialog is open; both being open at once is
          // treated as an impossible state and throws.
          if (xerCatalogExport.IsSome) {
            if (scheduleMerge.IsSome) {
              throw new Exception("impossible");
            }
            XerCatalog.ExportXerCatalogVM exportVm = xerCatalogExport.Item;
            exportVm.EncodingIdx = encodingIdx;
            // The index selects an entry of Types.encodings, and its code page is stored as a
            // string in a global setting so the choice persists; an index outside the array
            // throws.
            int codePage = Types.encodings[encodingIdx].encoding.CodePage;
            Database.tryWriteGlobalSetting(model.database, XerCatalogEncodingCodePageSetting, codePage.ToString());
            // Only xerCatalogEncodingIdx changes in the model, because the export view model
            // already received the new index just above.
            return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, model.isBusy, model.isQuickLoadRequested, model.processingMessage, model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, encodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Commands.Empty);
          } else if (scheduleMerge.IsSome){
            ScheduleMergeVM mergeVm = scheduleMerge.Item;
            mergeVm.EncodingIdx = encodingIdx;
            int codePage = Types.encodings[encodingIdx].encoding.CodePage;
            // Same persistence, but under the schedule merge setting key, and only
            // scheduleMergeEncodingIdx changes in the model.
            Database.tryWriteGlobalSetting(model.database, ScheduleMergeEncodingCodePageSetting, codePage.ToString());
            return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, model.isBusy, model.isQuickLoadRequested, model.processingMessage, model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, encodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Commands.Empty);
          } else {
            // With no child dialog open, the encoding belongs to the dataset itself, and the
            // selected stored dataset, if there is one, is saved with it.
            FSharpOption<int> selected = model.selectedStoredDatasetIdx;
            OpenProjectModel current;
            if (selected != null) {
              int index = selected.Value;
              StoredDataset stored = model.storedDatasets[index];
              StoredDataset dataset = new StoredDataset(stored.id, stored.listBoxId, stored.path, encodingIdx, stored.name, stored.firstLoad, stored.lastLoad, stored.createdVersion, stored.migratedVersion);
              // The encoding-only copy is saved through the same debouncer, keyed by id, that
              // renames use.
              saveStoredDatasetDebouncer.TryExecute(token => SaveStoredDataset(dataset, token), dataset.id);
              StoredDataset[] datasets = (StoredDataset[])model.storedDatasets.Clone();
              datasets[index] = dataset;
              model.storedDatasetsSearchProvider.storedDatasets = datasets;
              model.storedDatasetsListBoxController.UpdateDataContext(new[] { (dataset.listBoxId, (object)dataset) });
              current = new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, model.isBusy, model.isQuickLoadRequested, model.processingMessage, model.nodeStats, datasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx);
            } else {
              current = model;
            }
            // The refreshing model sets currentEncodingIdx to the new index and shows a status,
            // then it is captured by the refresh command below.
            OpenProjectModel refreshing = new OpenProjectModel(current.database, current.rootNodes, current.inactiveNodes, current.nextNodeId, current.alignActivities, current.storageErrors, current.dataErrors, current.hasNameBeenEdited, current.analysisSetName, current.isBusy, current.isQuickLoadRequested, FSharpOption<string>.Some("Refreshing file(s)..."), current.nodeStats, current.storedDatasets, current.selectedStoredDatasetIdx, current.storedDatasetsListBoxController, current.storedDatasetsSearchProvider, current.loadedDataset, current.unalignedActivityItems, current.rdaConversionItems, current.xerCatalogModel, current.xerCatalogEncodingIdx, current.scheduleMergeViewModel, current.scheduleMergeEncodingIdx, encodingIdx, current.defaultEncodingIdx);
            // Every XER file is re-read with the new encoding by RefreshAllXersAsync; the
            // resulting model comes back through Refreshed.
            return new UpdateResult(refreshing, Cmd.OfAsync.either(FuncConvert.FromFunc((Unit _) => RefreshAllXersAsync(refreshing)), null, FuncConvert.FromFunc<OpenProjectModel, Msg>(Refreshed), FuncConvert.FromFunc<Exception, Msg>(ErrorOccurred)));
          }
        } else if (msg.IsMakeCurrentEncodingDefault){
          return saveUserDefaultEncoding(model, null);
        } else if (msg.IsLoadDataset){
          // The snapshots to load are taken from the current model at the moment the message is
          // handled.
          DelayCalculation.SnapshotToLoad[] snapshots = getSnapshotsToLoad(model);
          // OfTaskResult splits the task's outcome three ways: a loaded dataset becomes
          // LoadSucceeded, a failure value becomes LoadFailed, and a thrown exception becomes
          // ErrorOccurred.
          Commands cmd = Helpers.Cmd.OfTaskResult<DelayCalculation.LoadedDataset, DelayCalculation.LoadFailureInfo, Msg>(FuncConvert.FromFunc((Unit _) => StartLoadDatasetAsync(appCtx, snapshots)), FuncConvert.FromFunc<DelayCalculation.LoadedDataset, Msg>(LoadSucceeded), FuncConvert.FromFunc<DelayCalculation.LoadFailureInfo, Msg>(LoadFailed), FuncConvert.FromFunc<Exception, Msg>(ErrorOccurred));
          // The status counts the snapshots; for example, four active snapshots give "Loading 4
          // snapshot(s)...".
          string status = $"Loading {snapshots.Length} snapshot(s)...";
          return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, true, model.isQuickLoadRequested, FSharpOption<string>.Some(status), model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), cmd);
        } else if (msg.IsLoadDatasetSucceeded){
          Msg.LoadDatasetSucceeded succeeded = (Msg.LoadDatasetSucceeded)msg;
          DelayCalculation.LoadedDataset loaded = succeeded.item;
          // Success starts a second async stage, LoadDatasetAsync, whose outcome is converted by
          // DatasetLoadResultToMsg or, on error, by DatasetLoadErrorToMsg.
          return new UpdateResult(model, Cmd.OfAsync.either(new LoadDatasetAsync(appCtx, model, loaded), null, DatasetLoadResultToMsg.Instance, DatasetLoadErrorToMsg.Instance));
        } else if (msg.IsLoadDatasetFailed){
          Msg.LoadDatasetFailed failed = (Msg.LoadDatasetFailed)msg;
          DelayCalculation.LoadFailureInfo failure = failed.item;
          // Failure clears isBusy but keeps the status text while MergeDataErrorsAsync merges the
          // failure details into the model's errors.
          return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, false, model.isQuickLoadRequested, model.processingMessage, model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Cmd.OfAsync.either(new MergeDataErrorsAsync(model, failure), null, MergeCompletedToMsg.Instance, MergeErrorToMsg.Instance));
        } else if (msg.IsShowUnalignedActivitiesDialog){
          return onShowUnalignedActivitiesDialog(msg, model, null);
        } else if (msg.IsSetShouldAlignActivities){
          Msg.SetShouldAlignActivities setAlign = (Msg.SetShouldAlignActivities)msg;
          bool shouldAlign = setAlign._shouldAlign;
          return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, shouldAlign, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, model.isBusy, model.isQuickLoadRequested, model.processingMessage, model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Commands.Empty);
        } else if (msg.IsCancelUnalignedActivities){
          // Cancelling the unaligned-activity dialog drops the pending loaded dataset and the
          // dialog's items, so nothing is left over from the load.
          return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, model.isBusy, model.isQuickLoadRequested, model.processingMessage, model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, FSharpValueOption<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset>>.ValueNone, FSharpValueOption<Controls.SuperListBoxItem[]>.ValueNone, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Commands.Empty);
        } else if (msg.IsSubmitUnalignedActivities){
          FSharpValueOption<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset>> pending = model.loadedDataset;
          if (pending.IsSome) {
            // Submit goes on with the pending loaded dataset; it must be present, because this
            // dialog is only reached with one, and its absence throws.
            return onStoredDatasetReady(model, pending, null);
          }
          throw new Exception("impossible");
        } else if (msg.IsShowRdaConversionDialog){
          return onShowRdaConversionDialog(msg, model, null);
        } else if (msg.IsCancelRdaConversion){
          // Cancelling RDA conversion clears the pending dataset and the conversion items, while
          // the unaligned-activity items are kept.
          return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, model.isBusy, model.isQuickLoadRequested, model.processingMessage, model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, FSharpValueOption<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset>>.ValueNone, model.unalignedActivityItems, FSharpValueOption<Controls.SuperListBoxItem[]>.ValueNone, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Commands.Empty);
        } else if (msg.IsSubmitRdaConversion){
          FSharpValueOption<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset>> pending = model.loadedDataset;
          if (pending.IsSome) {
            Tuple<StoredDataset, string, DelayCalculation.LoadedDataset> processed = pending.Item;
            DelayCalculation.LoadedDataset loaded = processed.Item3;
            // Each pair in rdaActivityCounts is mapped to a snapshot id through SnapshotIdAtIndex,
            // and the HashSet removes any duplicate ids.
            HashSet<int> convertedIds = new HashSet<int>(SeqModule.Map<ValueTuple<int, int>, int>(new SnapshotIdAtIndex(loaded), loaded.rdaActivityCounts));
            // The chosen snapshots are stamped with the current UTC time as their conversion time,
            // then the parent receives NewDatasetLoaded with the stored dataset, the string and
            // the loaded data from the pending tuple.
            return new UpdateResult(setRdaConversionTimes(convertedIds, FSharpValueOption<DateTime>.NewValueSome(DateTime.UtcNow), model), Cmd.OfFunc.result<Msg>(Msg.NewExternal(ExternalMsg.NewDatasetLoaded(processed.Item1, processed.Item2, processed.Item3))));
          }
          throw new Exception("impossible");
        } else if (msg.IsShowExportXerCatalogDialog){
          // The export view model starts with the remembered XER catalog encoding, and its
          // CloseRequested event is routed back into the loop through dispatch.
          XerCatalog.ExportXerCatalogVM exportVm = new XerCatalog.ExportXerCatalogVM(model.xerCatalogEncodingIdx);
          exportVm.CloseRequested += new CloseExportXerCatalogHandler(dispatch).Invoke;
          return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, model.isBusy, model.isQuickLoadRequested, model.processingMessage, model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, FSharpValueOption<XerCatalog.ExportXerCatalogVM>.NewValueSome(exportVm), model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Commands.Empty);
        } else if (msg.IsCloseExportXerCatalogDialog){
          FSharpValueOption<XerCatalog.ExportXerCatalogVM> xerCatalogExport = model.xerCatalogModel;
          bool canExit;
          if (xerCatalogExport.IsSome) {
            // TryExit lets the export dialog refuse to close; the view model is removed from the
            // model only when closing is allowed.
            canExit = xerCatalogExport.Item.TryExit();
          } else {
            canExit = true;
          }
          if (canExit) {
            return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, model.isBusy, model.isQuickLoadRequested, model.processingMessage, model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, FSharpValueOption<XerCatalog.ExportXerCatalogVM>.ValueNone, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Commands.Empty);
          } else {
            return new UpdateResult(model, Commands.Empty);
          }
        } else if (msg.IsShowScheduleMergeDialog){
          // The merge view model takes the remembered schedule merge encoding and raises its close
          // request through dispatch in the same way.
          ScheduleMergeVM mergeVm = new ScheduleMergeVM { EncodingIdx = model.scheduleMergeEncodingIdx };
          mergeVm.CloseRequested += new CloseScheduleMergeHandler(dispatch).Invoke;
          return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, model.isBusy, model.isQuickLoadRequested, model.processingMessage, model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, FSharpValueOption<ScheduleMergeVM>.NewValueSome(mergeVm), model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Commands.Empty);
        } else if (msg.IsCloseScheduleMergeDialog){
          FSharpValueOption<ScheduleMergeVM> scheduleMerge = model.scheduleMergeViewModel;
          bool canExit;
          if (scheduleMerge.IsSome) {
            // The same exit check applies to the merge dialog, and a refusal leaves it open with
            // the model unchanged.
            canExit = scheduleMerge.Item.TryExit();
          } else {
            canExit = true;
          }
          if (canExit) {
            return new UpdateResult(new OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, model.isBusy, model.isQuickLoadRequested, model.processingMessage, model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, FSharpValueOption<ScheduleMergeVM>.ValueNone, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx), Commands.Empty);
          } else {
            return new UpdateResult(model, Commands.Empty);
          }
        } else if (msg.IsObfuscateDataset){
          // The operation runs only on the currently active file paths; with none, the message is
          // ignored and no command is produced.
          string[] activePaths = getActiveFilePaths(model);
          if (activePaths.Length > 0) {
            return onObfuscateEmailedProjObfuscations(model, activePaths, null);
          } else {
            return new UpdateResult(model, Commands.Empty);
          }
        } else if (msg.IsObfuscateDatasetCompleted){
          return onObfuscateDatasetCompleted(msg, model, null);
        } else if (msg.IsOperationCompleted){
          Msg.OperationCompleted completed = (Msg.OperationCompleted)msg;
          // The async operation returns a whole model, which replaces the current one rather than
          // being merged into it.
          OpenProjectModel result = completed.item1;
          bool saveDatasetFiles = completed._saveDatasetFiles;
          // The message's flag decides whether the new model is handed to saveDatasetIfNeeded.
          if (saveDatasetFiles) {
            saveDatasetIfNeeded(result);
          }
          // A status left on the returned model means the operation had marked the screen busy, so
          // both the busy flag and the status are cleared here.
          if (result.processingMessage != null) {
            return new UpdateResult(new OpenProjectModel(result.database, result.rootNodes, result.inactiveNodes, result.nextNodeId, result.alignActivities, result.storageErrors, result.dataErrors, result.hasNameBeenEdited, result.analysisSetName, false, result.isQuickLoadRequested, null, result.nodeStats, result.storedDatasets, result.selectedStoredDatasetIdx, result.storedDatasetsListBoxController, result.storedDatasetsSearchProvider, result.loadedDataset, result.unalignedActivityItems, result.rdaConversionItems, result.xerCatalogModel, result.xerCatalogEncodingIdx, result.scheduleMergeViewModel, result.scheduleMergeEncodingIdx, result.currentEncodingIdx, result.defaultEncodingIdx), Commands.Empty);
          } else {
            // Without a status, the returned model is used as it is, including its isBusy value.
            return new UpdateResult(result, Commands.Empty);
          }
        } else if (msg.IsOperationCompletedOrCanceled){
          return onOperationCompletedOrCanceled(msg, model, null);
        } else if (msg.IsNoOp){
          // NoOp must be handled before messages reach this function, and receiving one here
          // throws.
          throw new Exception("should never handled by this update function");
        } else if (msg.IsExternal){
          // External messages are meant for the parent; here they leave the model unchanged and
          // start nothing.
          return new UpdateResult(model, Commands.Empty);
        } else {
          // Any message case that none of the branches above matches ends in a match failure
          // exception.
          throw new MatchFailureException("C:\\src\\Schedule_Analysis\\delays\\Da\\DatasetManagement.fs", 2237, 10);
        }
      }
}
