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
    internal static System.Tuple<DatasetManagement.OpenProjectModel, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> dib(DatasetManagement.Msg msg, DatasetManagement.OpenProjectModel model, Microsoft.FSharp.Core.Unit unitVar)
    {
        var _outputDir = ((Msg.ObfuscateDatasetCompleted)(object)(msg))._outputDir;
        var _filesWithError = ((Msg.ObfuscateDatasetCompleted)(object)(msg))._filesWithError;
        var _ = _filesWithError > 0
            ? MessageBox.Show($"{_filesWithError} of the files could not be obfuscated; see obfuscation-log.txt in the output folder for details")
            : MessageBoxResult.None;
        try {
            var processStartInfo = new ProcessStartInfo("explorer.exe", $"\"{_outputDir}\"") { UseShellExecute = true };
            Process.Start(processStartInfo)
                ?.Dispose();
        }
        catch (Exception e) {

        }
        return new ModelTuple(
            new DatasetManagement.OpenProjectModel(model.djj, model.djk, model.djl, model.djm, model.djn, model.djo, model.djp, model.djq, model.djr, false, model.djt, null, model.djv, model.djw, model.djx, model.djy, model.djz, model.dka, model.dkb, model.dkc, model.dkd, model.dke, model.dkf, model.dkg, model.dkh, model.dki),
            Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty
        );
    }

    internal static System.Tuple<DatasetManagement.OpenProjectModel, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> dic(DatasetManagement.Msg msg, DatasetManagement.OpenProjectModel model, Microsoft.FSharp.Core.Unit unitVar)
    {
        var completedModel = ((Msg.OperationCompletedOrCanceled)(object)(msg)).item;
        if (completedModel == null)
        {
            return new ModelTuple(
            model,
            Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty
        );
        }

        var x = completedModel.Value;
        if (x.dju != null)
        {
            return new ModelTuple(
            new DatasetManagement.OpenProjectModel(x.djj, x.djk, x.djl, x.djm, x.djn, x.djo, x.djp, x.djq, x.djr, false, false, null, x.djv, x.djw, x.djx, x.djy, x.djz, x.dka, x.dkb, x.dkc, x.dkd, x.dke, x.dkf, x.dkg, x.dkh, x.dki),
            x.djt ? Elmish.Cmd.OfFunc.result<DatasetManagement.Msg>(Msg.LoadDataset) : Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty
        );
        }
        return new ModelTuple(
            x,
            Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty
        );
    }


}
