using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Controls;
using Da.Shared;
using Elmish.WPF;
using System.Windows;
using System.Windows.Data;
using static Da.XerCatalog;

namespace Da {
  public static partial class DatasetManagement {
    public static FSharpList<Binding<Tuple<T,OpenProjectModel>,Msg>> bindings<T>() {
      static FSharpFunc<Tuple<T,OpenProjectModel>,U> Get<U>(Func<Tuple<T,OpenProjectModel>,U> f) => FuncConvert.FromFunc(f);
      static FSharpFunc<V,FSharpFunc<Tuple<T,OpenProjectModel>,Msg>> Set<V>(Func<V,Msg> f) => FuncConvert.FromFunc<V,Tuple<T,OpenProjectModel>,Msg>((v, m) => f(v));
      static FSharpFunc<object,FSharpFunc<Tuple<T,OpenProjectModel>,U>> WithParam<U>(Func<object,Tuple<T,OpenProjectModel>,U> f) => FuncConvert.FromFunc(f);
      static FSharpList<Binding<Tuple<T,OpenProjectModel>,Msg>> List(params Binding<Tuple<T,OpenProjectModel>,Msg>[] items) => ListModule.OfArray(items);
      FSharpOption<FSharpFunc<FSharpFunc<Msg,Unit>,FSharpFunc<Msg,Unit>>> noWrap = null;

      return List(
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(_ => _.Item2.IsProcessing)).Invoke("IsProcessing"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(_ => _.Item2.IsBusy)).Invoke("IsBusy"),
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.BrowseForFiles), Get(_ => !_.Item2.IsBusy && _.Item2.CanExecuteCommands), noWrap).Invoke("BrowseFilesCommand"),
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.BrowseForFolder), Get(_ => !_.Item2.IsBusy && _.Item2.CanExecuteCommands), noWrap).Invoke("BrowseFolderCommand"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(_ => _.Item2.CanDrop && !_.Item2.IsBusy && _.Item2.CanExecuteCommands)).Invoke("IsDropEnabled"),
        Binding.cmdParamIf<Tuple<T,OpenProjectModel>,Msg>(WithParam((p, m) => !m.Item2.IsBusy && m.Item2.CanExecuteCommands && m.Item2.CanDrop
          ? FSharpValueOption<Msg>.NewValueSome(Msg.NewDrop((string[])((DragEventArgs)p).Data.GetData(DataFormats.FileDrop)))
          : FSharpValueOption<Msg>.ValueNone), null, noWrap).Invoke("DropFilesCommand"),
        Binding.subModelSeq<Tuple<T,OpenProjectModel>,IOpenedDatasetNode[],IOpenedDatasetNode,int,Msg>(
          Get(_ => _.Item2.RootNodes.Cast<IOpenedDatasetNode>().ToArray()),
          FuncConvert.FromFunc<IOpenedDatasetNode,int>(node => Operators.Unchecked.Hash(node)),
          FuncConvert.FromFunc<Unit,FSharpList<Binding<Tuple<Tuple<T,OpenProjectModel>,IOpenedDatasetNode>,Msg>>>(_ => FSharpList<Binding<Tuple<Tuple<T,OpenProjectModel>,IOpenedDatasetNode>,Msg>>.Empty)).Invoke("RootNodes"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(_ => !_.Item2.RootNodes.IsEmpty)).Invoke("HasNodes"),
        Binding.cmdParamIf<Tuple<T,OpenProjectModel>,Msg>(WithParam((p, m) => !m.Item2.IsBusy && m.Item2.CanExecuteCommands && !((IOpenedDatasetNode)p).IsProcessed
          ? FSharpValueOption<Msg>.NewValueSome(Msg.NewRemoveNode(((IOpenedDatasetNode)p).Id))
          : FSharpValueOption<Msg>.ValueNone), null, noWrap).Invoke("RemoveCommand"),
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.LoadDataset), Get(_ => _.Item2.CanSubmit), noWrap).Invoke("SubmitCommand"),
        Binding.oneWayOpt<Tuple<T,OpenProjectModel>,string,Msg>(Get(_ => _.Item2.ProcessingMessage)).Invoke("ProcessingMessage"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,int,Msg>(Get(_ => _.Item2.NumSnapshots)).Invoke("NumSnapshots"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,int,Msg>(Get(_ => _.Item2.NumDuplicateSnapshots)).Invoke("NumDuplicateSnapshots"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,int,Msg>(Get(_ => _.Item2.NumFatalErrors)).Invoke("NumFatalErrors"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,int,Msg>(Get(_ => _.Item2.NumNonFatalErrors)).Invoke("NumNonFatalErrors"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,OpenProjectCaption,Msg>(Get(_ => _.Item2.Caption)).Invoke("Caption"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(_ => _.Item2.CanSubmit)).Invoke("CanSubmit"),
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.NewSetAllSnapshotsAreActive(true)), Get(_ => !_.Item2.IsBusy && _.Item2.CanExecuteCommands), noWrap).Invoke("MakeAllSnapshotsActiveCommand"),
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.NewSetAllSnapshotsAreActive(false)), Get(_ => !_.Item2.IsBusy && _.Item2.CanExecuteCommands), noWrap).Invoke("MakeAllSnapshotsInactiveCommand"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,SuperListBoxController,Msg>(Get(_ => _.Item2.StoredDatasetsListBoxController)).Invoke("StoredDatasetsListBoxController"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,StoredDatasetsSearchProvider,Msg>(Get(_ => _.Item2.StoredDatasetsSearchProvider)).Invoke("StoredDatasetsSearchProvider"),
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(Get(_ => _.Item2.RemoveDatasetCommand), noWrap).Invoke("RemoveDatasetCommand"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(_ => _.Item2.HasStoredDatasets)).Invoke("HasStoredDatasets"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(_ => _.Item2.ShowSearchBox)).Invoke("ShowSearchBox"),
        Binding.twoWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(_ => _.Item2.IsCreatingNewDataset), Set<bool>(Msg.NewSetNewDataset), noWrap).Invoke("IsCreatingNewDataset"),
        Binding.twoWayOpt<Tuple<T,OpenProjectModel>,int,Msg>(Get(_ => _.Item2.SelectedStoredDatasetId), Set<FSharpOption<int>>(Msg.NewSetSelectedAnalysis), noWrap).Invoke("SelectedStoredDatasetId"),
        Binding.twoWay<Tuple<T,OpenProjectModel>,string,Msg>(Get(_ => _.Item2.AnalysisSetName), Set<string>(Msg.NewSetAnalysisName), noWrap).Invoke("AnalysisSetName"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.QuickSelectDataset), noWrap).Invoke("QuickSelectDatasetCommand"),
        // RDA conversion
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(_ => _.Item2.ShouldAskRdaConversionDecision)).Invoke("ShowMainDialog"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(_ => _.Item2.ShowRdaConversionDialog)).Invoke("ShowRdaConversionDialog"),
        Binding.oneWayOpt<Tuple<T,OpenProjectModel>,SuperListBoxItem[],Msg>(Get(vm => vm.Item2.RdaConversionItems)).Invoke("RdaConversionItems"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(Get(vm => Msg.ConvertRdaDataset), noWrap).Invoke("SubmitRdaConversionCommand"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(Get(vm => Msg.CancelConvertRdaDataset), noWrap).Invoke("CancelRdaConversionCommand"),
        // Unaligned activities
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(_ => _.Item2.ShouldShowUnalignedActivitiesDialog)).Invoke("ShowUnalignedActivitiesDialog"),
        Binding.oneWayOpt<Tuple<T,OpenProjectModel>,SuperListBoxItem[],Msg>(Get(vm => vm.Item2.UnalignedActivitiesItems)).Invoke("UnalignedActivitiesItems"),
        Binding.twoWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(vm => vm.Item2.ShouldAlignActivities), Set<bool>(Msg.NewSetShouldAlignActivities), noWrap).Invoke("ShouldAlignActivities"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(Get(vm => Msg.SubmitUnalignedActivities), noWrap).Invoke("SubmitUnalignedActivitiesCommand"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(Get(vm => Msg.CancelUnalignedActivities), noWrap).Invoke("CancelUnalignedActivitiesCommand"),
        // Export Xer Catalog dialog
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.ShowExportXerCatalogDialog), Get(_ => !_.Item2.IsBusy && _.Item2.CanExecuteCommands), noWrap).Invoke("OpenExportXerCatalogDialogCommand"),
        Binding.oneWayOpt<Tuple<T,OpenProjectModel>,ExportXerCatalogVM,Msg>(Get(vm => vm.Item2.ExportXerCatalogVM)).Invoke("ExportXerCatalogVM"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.CloseExportXerCatalogDialog), noWrap).Invoke("CloseXerCatalogDialogCommand"),
        // Schedule merge dialog
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.ShowScheduleMergeDialog), Get(_ => !_.Item2.IsBusy && _.Item2.CanExecuteCommands), noWrap).Invoke("OpenScheduleMergeDialogCommand"),
        Binding.oneWayOpt<Tuple<T,OpenProjectModel>,ScheduleMergeVM,Msg>(Get(vm => vm.Item2.ScheduleMergeVM)).Invoke("ScheduleMergeVM"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.CloseScheduleMergeDialog), noWrap).Invoke("CloseScheduleMergeDialogCommand"),
        Binding.cmdParam<Tuple<T,OpenProjectModel>,Msg>(WithParam((p, vm) => Msg.NewCopyText((string)p)), noWrap).Invoke("CopyTextCommand"),
        // Obfuscate
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(Get(vm => Msg.ObfuscateDataset), noWrap).Invoke("ObfuscateDatasetCommand"),
        // Encodings
        Binding.oneWay<Tuple<T,OpenProjectModel>,ListCollectionView,Msg>(Get(vm => vm.Item2.Encodings)).Invoke("Encodings"),
        Binding.twoWay<Tuple<T,OpenProjectModel>,string,Msg>(Get(vm => vm.Item2.SelectedEncodingName), Set<string>(Msg.NewSetSelectedEncodingName), noWrap).Invoke("SelectedEncodingName"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,string,Msg>(Get(vm => vm.Item2.DefaultEncodingName)).Invoke("DefaultEncodingName"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.MakeCurrentEncodingDefault), noWrap).Invoke("MakeCurrentEncodingDefaultCommand")
      );
    }
  }
}
