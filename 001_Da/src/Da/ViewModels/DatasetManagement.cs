/*
 * Two Elmish update handlers for the dataset-management view. Each takes a message and the current
 * OpenProjectModel and returns a tuple of the next model and a command list. The first reports
 * failed files, opens the output folder in Explorer, and returns the model with one flag set to
 * false and one field set to null. The second replaces the model with one carried inside the
 * message, and it can chain a LoadDataset message.
 */
namespace Da;

using static DatasetManagement;

// BCL
using System.Runtime.CompilerServices;

// F# BCL extensions
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

// Elmish
using Elmish;

// WPF
using System.Windows;

using ModelTuple = System.Tuple<DatasetManagement.OpenProjectModel, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>;
using System.Diagnostics;
using System;

public static partial class DatasetManagement
{
    internal static System.Tuple<DatasetManagement.OpenProjectModel, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> onObfuscateDatasetCompleted(DatasetManagement.Msg msg, DatasetManagement.OpenProjectModel model, Microsoft.FSharp.Core.Unit unitVar)
    {
        var _outputDir = ((Msg.ObfuscateDatasetCompleted)(object)(msg))._outputDir;
        var _filesWithError = ((Msg.ObfuscateDatasetCompleted)(object)(msg))._filesWithError;
        // The box is shown only for a positive count, and its result is discarded. For example, a
        // count of 3 shows "3 of the files…". MessageBox.Show blocks until the user closes it, so
        // Explorer opens only after that.
        var _ = _filesWithError > 0
            ? MessageBox.Show($"{_filesWithError} of the files could not be obfuscated; see obfuscation-log.txt in the output folder for details")
            : MessageBoxResult.None;
        try {
            // The directory is wrapped in quotes so that a path containing spaces reaches
            // explorer.exe as a single argument.
            var processStartInfo = new ProcessStartInfo("explorer.exe", $"\"{_outputDir}\"") { UseShellExecute = true };
            // Process.Start can return null, hence the null-conditional. Dispose only frees the
            // handle and leaves Explorer running.
            Process.Start(processStartInfo)
                ?.Dispose();
        }
        catch (Exception e) {

        }
        // Every field is copied from the current model except the tenth argument, which becomes
        // false, and the twelfth, which becomes null. No command is issued.
        return new ModelTuple(
            new DatasetManagement.OpenProjectModel(model.database, model.rootNodes, model.inactiveNodes, model.nextNodeId, model.alignActivities, model.storageErrors, model.dataErrors, model.hasNameBeenEdited, model.analysisSetName, false, model.isQuickLoadRequested, null, model.nodeStats, model.storedDatasets, model.selectedStoredDatasetIdx, model.storedDatasetsListBoxController, model.storedDatasetsSearchProvider, model.loadedDataset, model.unalignedActivityItems, model.rdaConversionItems, model.xerCatalogModel, model.xerCatalogEncodingIdx, model.scheduleMergeViewModel, model.scheduleMergeEncodingIdx, model.currentEncodingIdx, model.defaultEncodingIdx),
            Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty
        );
    }

    internal static System.Tuple<DatasetManagement.OpenProjectModel, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> onOperationCompletedOrCanceled(DatasetManagement.Msg msg, DatasetManagement.OpenProjectModel model, Microsoft.FSharp.Core.Unit unitVar)
    {
        // A null item is the F# None case, and the current model is then kept unchanged.
        var completedModel = ((Msg.OperationCompletedOrCanceled)(object)(msg)).item;
        if (completedModel == null)
        {
            return new ModelTuple(
            model,
            Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty
        );
        }

        var x = completedModel.Value;
        // When processingMessage is set, both flags and the twelfth argument are cleared.
        // isQuickLoadRequested is read from x before it is cleared, and if it is true,
        // Cmd.OfFunc.result dispatches LoadDataset next.
        if (x.processingMessage != null)
        {
            return new ModelTuple(
            new DatasetManagement.OpenProjectModel(x.database, x.rootNodes, x.inactiveNodes, x.nextNodeId, x.alignActivities, x.storageErrors, x.dataErrors, x.hasNameBeenEdited, x.analysisSetName, false, false, null, x.nodeStats, x.storedDatasets, x.selectedStoredDatasetIdx, x.storedDatasetsListBoxController, x.storedDatasetsSearchProvider, x.loadedDataset, x.unalignedActivityItems, x.rdaConversionItems, x.xerCatalogModel, x.xerCatalogEncodingIdx, x.scheduleMergeViewModel, x.scheduleMergeEncodingIdx, x.currentEncodingIdx, x.defaultEncodingIdx),
            x.isQuickLoadRequested ? Elmish.Cmd.OfFunc.result<DatasetManagement.Msg>(Msg.LoadDataset) : Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty
        );
        }
        // Without a processingMessage, the carried model is adopted exactly as it is.
        return new ModelTuple(
            x,
            Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty
        );
    }


}
