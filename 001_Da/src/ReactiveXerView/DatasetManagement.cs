/*
 * An immutable view model holding the state of an opened project: dataset nodes, error maps,
 * stored-dataset list state, optional sub-view models and encoding indices. The constructor takes
 * every value at once, and no member changes it afterwards, so a new state means building a new
 * instance. Equality and hashing are structural, built from F# runtime helpers: every field takes
 * part in both. Equals(OpenProjectModel, IEqualityComparer) and Equals(OpenProjectModel) compare
 * the fields in the same order, and GetHashCode(IEqualityComparer) folds them through Mix in
 * roughly the reverse order.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Da.Shared;
using Controls;

namespace Da
{
    public static partial class DatasetManagement
    {
        /** Main view model for when a project is opened by the user. Contains all currently open file nodes
          * and active encoding settings, among a few other attrs.
          */
        public sealed partial class OpenProjectModel : IEquatable<OpenProjectModel>, IStructuralEquatable {

            /// <summary>
            /// Stores each argument as given, with no validation or copying. Null references are
            /// kept as-is, but database and nodeStats must be non-null before Equals or GetHashCode
            /// is called, because those members are invoked on them directly.
            /// </summary>
            public OpenProjectModel(
              Types.DatabaseMetadata database, IOpenedDatasetNode[] rootNodes,
              FSharpSet<int> inactiveNodes, int nextNodeId, bool alignActivities,
              FSharpMap<int, Tuple<string, string>> storageErrors, FSharpMap<int, Tuple<string, string>> dataErrors,
              bool hasNameBeenEdited, string analysisSetName, bool isBusy, bool isQuickLoadRequested,
              FSharpOption<string> processingMessage, NodeStats nodeStats,
              StoredDataset[] storedDatasets, FSharpOption<int> selectedStoredDatasetIdx,
              SuperListBoxController storedDatasetsListBoxController, StoredDatasetsSearchProvider storedDatasetsSearchProvider,
              FSharpValueOption<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset>> loadedDataset,
              FSharpValueOption<SuperListBoxItem[]> unalignedActivityItems,
              FSharpValueOption<SuperListBoxItem[]> rdaConversionItems,
              FSharpValueOption<XerCatalog.ExportXerCatalogVM> xerCatalogModel, int xerCatalogEncodingIdx,
              FSharpValueOption<ScheduleMergeVM> scheduleMergeViewModel, int scheduleMergeEncodingIdx,
              int currentEncodingIdx, int defaultEncodingIdx
            ) {
              // The first ten values go to underscore-prefixed fields that the equality code reads
              // through database, rootNodes and similar names; the remaining ones are assigned to
              // get-only auto-properties, which C# only allows inside a constructor.
              this._database = database;
              this._rootNodes = rootNodes;
              this._inactiveNodes = inactiveNodes;
              this._nextNodeId = nextNodeId;
              this._alignActivities = alignActivities;
              this._storageErrors = storageErrors;
              this._dataErrors = dataErrors;
              this._hasNameBeenEdited = hasNameBeenEdited;
              this._analysisSetName = analysisSetName;
              this._isBusy = isBusy;
              this.isQuickLoadRequested = isQuickLoadRequested;
              this.processingMessage = processingMessage;
              this.nodeStats = nodeStats;
              this.storedDatasets = storedDatasets;
              this.selectedStoredDatasetIdx = selectedStoredDatasetIdx;
              this.storedDatasetsListBoxController = storedDatasetsListBoxController;
              this.storedDatasetsSearchProvider = storedDatasetsSearchProvider;
              this.loadedDataset = loadedDataset;
              this.unalignedActivityItems = unalignedActivityItems;
              this.rdaConversionItems = rdaConversionItems;
              this.xerCatalogModel = xerCatalogModel;
              this.xerCatalogEncodingIdx = xerCatalogEncodingIdx;
              this.scheduleMergeViewModel = scheduleMergeViewModel;
              this.scheduleMergeEncodingIdx = scheduleMergeEncodingIdx;
              this.currentEncodingIdx = currentEncodingIdx;
              this.defaultEncodingIdx = defaultEncodingIdx;
            }

            /// <summary>
            /// These properties have no setters, so the references cannot be swapped after
            /// construction, though the contents of the array-typed values can still be changed
            /// through the returned references.
            /// </summary>
            public int currentEncodingIdx { get; }
            public int defaultEncodingIdx { get; }
            public bool isQuickLoadRequested { get; }
            /// <summary>
            /// FSharpValueOption is a struct, so "absent" is ValueNone rather than null, and these
            /// properties can never be null themselves.
            /// </summary>
            public FSharpValueOption<XerCatalog.ExportXerCatalogVM> xerCatalogModel { get; }
            public int xerCatalogEncodingIdx { get; }
            public FSharpValueOption<ScheduleMergeVM> scheduleMergeViewModel { get; }
            public int scheduleMergeEncodingIdx { get; }
            public FSharpValueOption<SuperListBoxItem[]> unalignedActivityItems { get; }
            public FSharpValueOption<SuperListBoxItem[]> rdaConversionItems { get; }

            /// <summary>
            /// An F# option represents None as null, which is why hashing and equality pass
            /// FSharpOption values to the null-tolerant generic helpers rather than calling members
            /// on them.
            /// </summary>
            public FSharpOption<string> processingMessage { get; }
            public NodeStats nodeStats { get; }
            public StoredDataset[] storedDatasets { get; }
            public FSharpOption<int> selectedStoredDatasetIdx { get; }
            public SuperListBoxController storedDatasetsListBoxController { get; }
            public StoredDatasetsSearchProvider storedDatasetsSearchProvider { get; }
            public FSharpValueOption<Tuple<StoredDataset, string, DelayCalculation.LoadedDataset>> loadedDataset { get; }


            /// <summary>
            /// Formats the whole record with F#'s structured "%A" printer; the + flag makes it
            /// include non-public members as well, so the output shows every stored value.
            /// </summary>
            public override string ToString() =>
              ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<OpenProjectModel, string>>(
                new PrintfFormat<FSharpFunc<OpenProjectModel, string>, Unit, string, string, OpenProjectModel>("%+A")).Invoke(this);

            /// <summary>
            /// Combines one value into a running hash: the old hash shifted left by 6 plus the old
            /// hash shifted right by 2, plus the value, plus a fixed constant, with overflow
            /// wrapping in an unchecked context. For example, Mix(0, 5) is -1640531527 + (5 + 0) =
            /// -1640531522. Because &gt;&gt; on int keeps the sign bit, negative hashes stay
            /// negative-leaning through the right shift.
            /// </summary>
            private static int Mix(int hash, int value) => -1640531527 + (value + ((hash << 6) + (hash >> 2)));

            /// <summary>
            /// Starts from 0 and mixes every field once, so changing any single field normally
            /// changes the result. A field added to the record must be added here and to both typed
            /// Equals overloads, or equal instances could hash differently.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
              int hash = 0;
              hash = Mix(hash, defaultEncodingIdx);
              hash = Mix(hash, currentEncodingIdx);
              hash = Mix(hash, scheduleMergeEncodingIdx);
              // Value options are structs and cannot be null, so their own comparer-aware
              // GetHashCode is called directly.
              hash = Mix(hash, scheduleMergeViewModel.GetHashCode(comp));
              hash = Mix(hash, xerCatalogEncodingIdx);
              hash = Mix(hash, xerCatalogModel.GetHashCode(comp));
              hash = Mix(hash, rdaConversionItems.GetHashCode(comp));
              hash = Mix(hash, unalignedActivityItems.GetHashCode(comp));
              hash = Mix(hash, loadedDataset.GetHashCode(comp));
              // The generic F# helper returns a hash for null without throwing, and hashes arrays,
              // maps and sets by content rather than by reference, matching the structural
              // comparison in Equals.
              hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, storedDatasetsSearchProvider));
              hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, storedDatasetsListBoxController));
              hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, selectedStoredDatasetIdx));
              hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, storedDatasets));
              hash = Mix(hash, nodeStats.GetHashCode(comp));
              hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, processingMessage));
              hash = Mix(hash, isQuickLoadRequested ? 1 : 0);
              hash = Mix(hash, isBusy ? 1 : 0);
              // The name is hashed with string.GetHashCode and compared with string.Equals, both
              // ordinal, so the supplied comparer is bypassed for this field; a null name
              // contributes 0.
              hash = Mix(hash, analysisSetName != null ? analysisSetName.GetHashCode() : 0);
              hash = Mix(hash, hasNameBeenEdited ? 1 : 0);
              hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, dataErrors));
              hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, storageErrors));
              hash = Mix(hash, alignActivities ? 1 : 0);
              hash = Mix(hash, nextNodeId);
              hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, inactiveNodes));
              hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, rootNodes));
              hash = Mix(hash, database.GetHashCode(comp));
              return hash;
            }

            /// <summary>
            /// Uses F#'s default generic equality comparer, so this override agrees with
            /// Equals(object) for the dictionary and set lookups that rely on both.
            /// </summary>
            public sealed override int GetHashCode() {
              return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Returns false for a null argument, then checks fields in order and stops at the
            /// first mismatch, passing the caller's comparer down so nested structural values use
            /// the same rules.
            /// </summary>
            public bool Equals(OpenProjectModel obj, IEqualityComparer comp) {
              return obj != null
                && database.Equals(obj.database, comp)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, rootNodes, obj.rootNodes)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, inactiveNodes, obj.inactiveNodes)
                && nextNodeId == obj.nextNodeId
                && alignActivities == obj.alignActivities
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, storageErrors, obj.storageErrors)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, dataErrors, obj.dataErrors)
                && hasNameBeenEdited == obj.hasNameBeenEdited
                && string.Equals(analysisSetName, obj.analysisSetName)
                && isBusy == obj.isBusy
                && isQuickLoadRequested == obj.isQuickLoadRequested
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, processingMessage, obj.processingMessage)
                && nodeStats.Equals(obj.nodeStats, comp)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, storedDatasets, obj.storedDatasets)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, selectedStoredDatasetIdx, obj.selectedStoredDatasetIdx)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, storedDatasetsListBoxController, obj.storedDatasetsListBoxController)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, storedDatasetsSearchProvider, obj.storedDatasetsSearchProvider)
                && loadedDataset.Equals((object)obj.loadedDataset, comp)
                && unalignedActivityItems.Equals((object)obj.unalignedActivityItems, comp)
                && rdaConversionItems.Equals((object)obj.rdaConversionItems, comp)
                && xerCatalogModel.Equals((object)obj.xerCatalogModel, comp)
                && xerCatalogEncodingIdx == obj.xerCatalogEncodingIdx
                && scheduleMergeViewModel.Equals((object)obj.scheduleMergeViewModel, comp)
                && scheduleMergeEncodingIdx == obj.scheduleMergeEncodingIdx
                && currentEncodingIdx == obj.currentEncodingIdx
                && defaultEncodingIdx == obj.defaultEncodingIdx;
            }

            /// <summary>
            /// Any argument that is not an OpenProjectModel, including null, yields false before
            /// any field is read.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
              return obj is OpenProjectModel other && Equals(other, comp);
            }

            /// <summary>
            /// Uses the ER ("equivalence relation") helpers, under which a floating NaN equals
            /// itself, so this overload is reflexive even where the comparer-based one is given a
            /// comparer that treats NaN as unequal. It checks the same fields in the same order as
            /// the comparer-taking overload.
            /// </summary>
            public bool Equals(OpenProjectModel obj) {
              return obj != null
                && database.Equals(obj.database)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(rootNodes, obj.rootNodes)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(inactiveNodes, obj.inactiveNodes)
                && nextNodeId == obj.nextNodeId
                && alignActivities == obj.alignActivities
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(storageErrors, obj.storageErrors)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(dataErrors, obj.dataErrors)
                && hasNameBeenEdited == obj.hasNameBeenEdited
                && string.Equals(analysisSetName, obj.analysisSetName)
                && isBusy == obj.isBusy
                && isQuickLoadRequested == obj.isQuickLoadRequested
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(processingMessage, obj.processingMessage)
                && nodeStats.Equals(obj.nodeStats)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(storedDatasets, obj.storedDatasets)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(selectedStoredDatasetIdx, obj.selectedStoredDatasetIdx)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(storedDatasetsListBoxController, obj.storedDatasetsListBoxController)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(storedDatasetsSearchProvider, obj.storedDatasetsSearchProvider)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(loadedDataset, obj.loadedDataset)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(unalignedActivityItems, obj.unalignedActivityItems)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(rdaConversionItems, obj.rdaConversionItems)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(xerCatalogModel, obj.xerCatalogModel)
                && xerCatalogEncodingIdx == obj.xerCatalogEncodingIdx
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(scheduleMergeViewModel, obj.scheduleMergeViewModel)
                && scheduleMergeEncodingIdx == obj.scheduleMergeEncodingIdx
                && currentEncodingIdx == obj.currentEncodingIdx
                && defaultEncodingIdx == obj.defaultEncodingIdx;
            }

            /// <summary>
            /// Routes object equality to the typed ER version, so collections that call
            /// Equals(object) see the same answer as code holding an OpenProjectModel.
            /// </summary>
            public sealed override bool Equals(object obj) {
              return obj is OpenProjectModel other && Equals(other);
            }
          }
    }
}
