/*
 * Builds the Elmish.WPF binding list that connects the open-project window to its state, a tuple
 * whose second item is an OpenProjectModel. One-way bindings read values such as busy flags,
 * counts, captions and dialog view models, and two-way bindings pair a getter with a setter that
 * turns the edited value into a Msg. Commands dispatch Msg values, and most of them are gated on
 * the model being idle, meaning isBusy is false and processingMessage is null. Many getters,
 * setters and commands are shared objects reached through their Instance fields rather than
 * written as lambdas here.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Controls;
using Da.Shared;
using Elmish.WPF;
using System.Windows;
using System.Windows.Data;
using Binding = Elmish.WPF.Binding;
using static Da.XerCatalog;

namespace Da {
  public static partial class DatasetManagement {
    /// <summary>
    /// Generic over T so that any first tuple item can be paired with OpenProjectModel; none of the
    /// inline lambdas read Item1. Each call builds and returns a new F# list.
    /// </summary>
    public static FSharpList<Binding<Tuple<T,OpenProjectModel>,Msg>> bindings<T>() {
      // Elmish.WPF takes F# function values, so this wraps a C# lambda over the model tuple into
      // an FSharpFunc usable as a binding getter.
      static FSharpFunc<Tuple<T,OpenProjectModel>,U> Get<U>(Func<Tuple<T,OpenProjectModel>,U> f) => FuncConvert.FromFunc(f);
      static FSharpFunc<V,FSharpFunc<Tuple<T,OpenProjectModel>,Msg>> Set<V>(Func<V,Msg> f) => FuncConvert.FromFunc<V,Tuple<T,OpenProjectModel>,Msg>((v, m) => f(v));
      // Gives the curried shape parameter -> model -> result that parameterised commands expect;
      // the parameter is whatever the view passes as the command parameter.
      static FSharpFunc<object,FSharpFunc<Tuple<T,OpenProjectModel>,U>> WithParam<U>(Func<object,Tuple<T,OpenProjectModel>,U> f) => FuncConvert.FromFunc(f);
      // Collects the bindings into an F# list in the order they are written.
      static FSharpList<Binding<Tuple<T,OpenProjectModel>,Msg>> List(params Binding<Tuple<T,OpenProjectModel>,Msg>[] items) => ListModule.OfArray(items);
      // A null FSharpOption is F# None, so every binding that takes this dispatches its messages
      // directly, with no wrapping function around dispatch.
      FSharpOption<FSharpFunc<FSharpFunc<Msg,Unit>,FSharpFunc<Msg,Unit>>> noWrap = null;

      // The idle test !isBusy && processingMessage == null is repeated for both browse commands,
      // IsDropEnabled and DropFilesCommand, so a change to it must be made in every place. For
      // example, isBusy false and processingMessage "Loading" gives IsProcessing true, and the
      // browse commands are disabled. When idle, the drop command casts its parameter to
      // DragEventArgs and the file-drop data to string[] before sending DropFiles; otherwise it
      // returns ValueNone, so no message is produced. RootNodes keys each node by openedNodeId so
      // that Elmish.WPF can match nodes between updates. DefaultEncodingName needs
      // defaultEncodingIdx to be a valid index into Types.encodings.
      return List(
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(_ => _.Item2.processingMessage != null)).Invoke("IsProcessing"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(_ => _.Item2.isBusy)).Invoke("IsBusy"),
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.BrowseForFiles), Get(_ => !_.Item2.isBusy && _.Item2.processingMessage == null), noWrap).Invoke("BrowseFilesCommand"),
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.BrowseForFolder), Get(_ => !_.Item2.isBusy && _.Item2.processingMessage == null), noWrap).Invoke("BrowseFolderCommand"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(_ => !_.Item2.isBusy && _.Item2.processingMessage == null)).Invoke("IsDropEnabled"),
        Binding.cmdParamIf<Tuple<T,OpenProjectModel>,Msg>(WithParam((p, m) => !m.Item2.isBusy && m.Item2.processingMessage == null
          ? FSharpValueOption<Msg>.NewValueSome(Msg.NewDropFiles((string[])((DragEventArgs)p).Data.GetData(DataFormats.FileDrop)))
          : FSharpValueOption<Msg>.ValueNone), null, noWrap).Invoke("DropFilesCommand"),
        Binding.subModelSeq<Tuple<T,OpenProjectModel>,IOpenedDatasetNode[],IOpenedDatasetNode,int,Msg>(
          Get(modelOpenedNodes<T>),
          FuncConvert.FromFunc<IOpenedDatasetNode,int>(openedNodeId),
          FuncConvert.FromFunc<Unit,FSharpList<Binding<Tuple<Tuple<T,OpenProjectModel>,IOpenedDatasetNode>,Msg>>>(rootNodeBindings<T>)).Invoke("RootNodes"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(Get(modelHasNodes<T>)).Invoke("HasNodes"),
        Binding.cmdParamIf<Tuple<T,OpenProjectModel>,Msg>(ToRemoveNodeMsg<T>.Instance, null, noWrap).Invoke("RemoveCommand"),
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.LoadDataset), DatasetCheckGetter<T>.Instance, noWrap).Invoke("SubmitCommand"),
        Binding.oneWayOpt<Tuple<T,OpenProjectModel>,string,Msg>(StatusTextGetter<T>.Instance).Invoke("ProcessingMessage"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,int,Msg>(ProjectCountGetter<T>.Instance).Invoke("NumSnapshots"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,int,Msg>(FilterCountGetter<T>.Instance).Invoke("NumDuplicateSnapshots"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,int,Msg>(AnalysisCountGetter<T>.Instance).Invoke("NumFatalErrors"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,int,Msg>(RealtimeCountGetter<T>.Instance).Invoke("NumNonFatalErrors"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,OpenProjectCaption,Msg>(CaptionGetter<T>.Instance).Invoke("Caption"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(DatasetCheckGetter2<T>.Instance).Invoke("CanSubmit"),
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.NewSetAllSnapshotsAreActive(true)), NoStatusGetterA<T>.Instance, noWrap).Invoke("MakeAllSnapshotsActiveCommand"),
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.NewSetAllSnapshotsAreActive(false)), NoStatusGetterB<T>.Instance, noWrap).Invoke("MakeAllSnapshotsInactiveCommand"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,SuperListBoxController,Msg>(ListControllerGetter<T>.Instance).Invoke("StoredDatasetsListBoxController"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,StoredDatasetsSearchProvider,Msg>(SearchProviderGetter<T>.Instance).Invoke("StoredDatasetsSearchProvider"),
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(RemoveStoredDatasetCmd<T>.Instance, noWrap).Invoke("RemoveDatasetCommand"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(HasStoredDatasetsGetter<T>.Instance).Invoke("HasStoredDatasets"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(HasManyStoredDatasetsGetter<T>.Instance).Invoke("ShowSearchBox"),
        Binding.twoWay<Tuple<T,OpenProjectModel>,bool,Msg>(NoSelectionGetter<T>.Instance, CreateNewSetter<T>.Instance, noWrap).Invoke("IsCreatingNewDataset"),
        Binding.twoWayOpt<Tuple<T,OpenProjectModel>,int,Msg>(SelectedDatasetIdGetter<T>.Instance, OpenDatasetSetter<T>.Instance, noWrap).Invoke("SelectedStoredDatasetId"),
        Binding.twoWay<Tuple<T,OpenProjectModel>,string,Msg>(AnalysisSetNameGetter<T>.Instance, AnalysisSetNameSetter<T>.Instance, noWrap).Invoke("AnalysisSetName"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(QuickLoadCmd<T>.Instance, noWrap).Invoke("QuickSelectDatasetCommand"),
        // RDA conversion
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(NoDialogOpenGetter<T>.Instance).Invoke("ShowMainDialog"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(IsRdaConversionOpenGetter<T>.Instance).Invoke("ShowRdaConversionDialog"),
        Binding.oneWayOpt<Tuple<T,OpenProjectModel>,SuperListBoxItem[],Msg>(RdaConversionItemsGetter<T>.Instance).Invoke("RdaConversionItems"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(SubmitRdaConversionCmd<T>.Instance, noWrap).Invoke("SubmitRdaConversionCommand"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(CancelRdaConversionCmd<T>.Instance, noWrap).Invoke("CancelRdaConversionCommand"),
        // Unaligned activities
        Binding.oneWay<Tuple<T,OpenProjectModel>,bool,Msg>(IsUnalignedOpenGetter<T>.Instance).Invoke("ShowUnalignedActivitiesDialog"),
        Binding.oneWayOpt<Tuple<T,OpenProjectModel>,SuperListBoxItem[],Msg>(UnalignedItemsGetter<T>.Instance).Invoke("UnalignedActivitiesItems"),
        Binding.twoWay<Tuple<T,OpenProjectModel>,bool,Msg>(ShouldAlignGetter<T>.Instance, ShouldAlignSetter<T>.Instance, noWrap).Invoke("ShouldAlignActivities"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(SubmitUnalignedCmd<T>.Instance, noWrap).Invoke("SubmitUnalignedActivitiesCommand"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(CancelUnalignedCmd<T>.Instance, noWrap).Invoke("CancelUnalignedActivitiesCommand"),
        // Export Xer Catalog dialog
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.ShowExportXerCatalogDialog), NoStatusGetterC<T>.Instance, noWrap).Invoke("OpenExportXerCatalogDialogCommand"),
        Binding.oneWayOpt<Tuple<T,OpenProjectModel>,ExportXerCatalogVM,Msg>(ExportXerCatalogGetter<T>.Instance).Invoke("ExportXerCatalogVM"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.CloseExportXerCatalogDialog), noWrap).Invoke("CloseXerCatalogDialogCommand"),
        // Schedule merge dialog
        Binding.cmdIf<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.ShowScheduleMergeDialog), NoStatusGetterD<T>.Instance, noWrap).Invoke("OpenScheduleMergeDialogCommand"),
        Binding.oneWayOpt<Tuple<T,OpenProjectModel>,ScheduleMergeVM,Msg>(ScheduleMergeGetter<T>.Instance).Invoke("ScheduleMergeVM"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.CloseScheduleMergeDialog), noWrap).Invoke("CloseScheduleMergeDialogCommand"),
        Binding.cmdParam<Tuple<T,OpenProjectModel>,Msg>(CopyTextCmd<T>.Instance, noWrap).Invoke("CopyTextCommand"),
        // Obfuscate
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(Get(obfuscateDatasetMsg<T>), noWrap).Invoke("ObfuscateDatasetCommand"),
        // Encodings
        Binding.oneWay<Tuple<T,OpenProjectModel>,ListCollectionView,Msg>(Get(encodingsWithGroupingView<T>)).Invoke("Encodings"),
        Binding.twoWay<Tuple<T,OpenProjectModel>,string,Msg>(Get(selectedEncodingName<T>), FuncConvert.FromFunc<string,Tuple<T,OpenProjectModel>,Msg>(analysisSetEncodingNameChanged<T>), noWrap).Invoke("SelectedEncodingName"),
        Binding.oneWay<Tuple<T,OpenProjectModel>,string,Msg>(Get(vm => Types.encodings[vm.Item2.defaultEncodingIdx].name)).Invoke("DefaultEncodingName"),
        Binding.cmd<Tuple<T,OpenProjectModel>,Msg>(Get(_ => Msg.MakeCurrentEncodingDefault), noWrap).Invoke("MakeCurrentEncodingDefaultCommand")
      );
    }
  }
}
