/*
 * Holds a set of stateless function objects nested in DatasetManagement. Each takes a pair of an
 * unused first value and the current OpenProjectModel. Getters read one field, flag or count from
 * the model. Setters and commands turn a value from the view into a Msg, or into ValueNone when
 * the action is not allowed at that moment. Many of the gates test that processingMessage is null,
 * which turns most actions off while a processing message is set. Each class exposes one static
 * readonly Instance, so callers reuse one object per type argument, and only CopyTextCmd has a
 * side effect, writing to the clipboard.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Core;
using Da.Shared;
using Controls;

namespace Da;

public static partial class DatasetManagement
{
	internal sealed partial class ToRemoveNodeMsg<a> : OptimizedClosures.FSharpFunc<object, Tuple<a, OpenProjectModel>, FSharpValueOption<Msg>>
	{
        /// <summary>
        /// As an OptimizedClosures two-argument function, Invoke receives both arguments at once
        /// without building an intermediate closure. Only a boxed int gets through. For example,
        /// param 3 with processingMessage null gives ValueSome(RemoveNode 3). A string "3", a null,
        /// or any value while a processing message is set gives ValueNone.
        /// </summary>
        public override FSharpValueOption<Msg> Invoke(object param, Tuple<a, OpenProjectModel> tupledArg)
		{
            // No class in this file ever uses the first tuple item; only the model is read.
            var d = tupledArg.Item1;
            OpenProjectModel openProjectModel = tupledArg.Item2;

            // The pattern both type-checks and unboxes, so a boxed long or short does not match
            // int and falls through to ValueNone.
            if (param is int parameter && (openProjectModel.processingMessage is null))
			{
				int item = parameter;
				return FSharpValueOption<Msg>.NewValueSome(Msg.NewRemoveNode(item));
			}
			return FSharpValueOption<Msg>.ValueNone;
		}

		/// <summary>
		/// The class holds no state, so one shared instance is enough. Static fields of a generic
		/// class exist once per closed type, so ToRemoveNodeMsg&lt;X&gt; and
		/// ToRemoveNodeMsg&lt;Y&gt; each get their own Instance.
		/// </summary>
		internal static readonly ToRemoveNodeMsg<a> Instance = new ToRemoveNodeMsg<a>();
	}

	/// <summary>
	/// Reports the result of did for the model, and DatasetCheckGetter2 below calls the same
	/// method, so both give the same value for the same model. DebuggerNonUserCode on the empty
	/// constructor marks it as non-user code for the debugger.
	/// </summary>
	[Serializable]
	internal sealed class  DatasetCheckGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, bool>
	{
		[DebuggerNonUserCode]
		internal DatasetCheckGetter()
		{
		}

		public override bool Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
			var d = tupledArg.Item1;
			OpenProjectModel x = tupledArg.Item2;
			// Only the model reaches did; the first tuple item cannot affect the result.
			bool flag = DatasetManagement.did(x);
			return flag;
		}

		internal static readonly DatasetCheckGetter<TParent> Instance = new DatasetCheckGetter<TParent>();
	}

	/// <summary>
	/// Returns processingMessage unchanged. F# represents None as null, and null is the value the
	/// gates in this file test to decide that no processing message is set.
	/// </summary>
	[Serializable]
	internal sealed class StatusTextGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, FSharpOption<string>>
	{
		[DebuggerNonUserCode]
		internal StatusTextGetter()
		{
		}

		public override FSharpOption<string> Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
			var d = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			return openProjectModel.processingMessage;
		}

		internal static readonly StatusTextGetter<TParent> Instance = new StatusTextGetter<TParent>();
	}

	/// <summary>
	/// Exposes nodeStats.numActiveSnapshots, the same count CaptionGetter compares against 2.
	/// </summary>
	[Serializable]
	internal sealed class ProjectCountGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, int>
	{
		[DebuggerNonUserCode]
		internal ProjectCountGetter()
		{
		}

		public override int Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
			var d = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			return openProjectModel.nodeStats.numActiveSnapshots;
		}

		internal static readonly ProjectCountGetter<TParent> Instance = new ProjectCountGetter<TParent>();
	}

	/// <summary>
	/// Gives the number of entries in snapshotsWithDuplicateDataDates rather than the collection
	/// itself, so an empty collection yields 0.
	/// </summary>
	[Serializable]
	internal sealed class FilterCountGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, int>
	{
		[DebuggerNonUserCode]
		internal FilterCountGetter()
		{
		}

		public override int Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
			var d = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			return openProjectModel.nodeStats.snapshotsWithDuplicateDataDates.Count;
		}

		internal static readonly FilterCountGetter<TParent> Instance = new FilterCountGetter<TParent>();
	}

	/// <summary>
	/// Reads numActiveNodesWithStorageErrors, the counter behind CaptionGetter's AnalysisType case.
	/// </summary>
	[Serializable]
	internal sealed class  AnalysisCountGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, int>
	{
		[DebuggerNonUserCode]
		internal AnalysisCountGetter()
		{
		}

		public override int Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
			var d = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			return openProjectModel.nodeStats.numActiveNodesWithStorageErrors;
		}

		internal static readonly AnalysisCountGetter<TParent> Instance = new AnalysisCountGetter<TParent>();
	}

	/// <summary>
	/// Reads numActiveSnapshotsWithDataErrors, the counter behind CaptionGetter's RealtimeType
	/// case.
	/// </summary>
	[Serializable]
	internal sealed class RealtimeCountGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, int>
	{
		[DebuggerNonUserCode]
		internal RealtimeCountGetter()
		{
		}

		public override int Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
			var d = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			return openProjectModel.nodeStats.numActiveSnapshotsWithDataErrors;
		}

		internal static readonly RealtimeCountGetter<TParent> Instance = new RealtimeCountGetter<TParent>();
	}

	/// <summary>
	/// Picks one caption by testing conditions in a fixed order where the first match wins.
	/// Reordering the ifs changes which caption shows when several conditions hold at once.
	/// </summary>
	[Serializable]
	internal sealed class CaptionGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, OpenProjectCaption>
	{
		[DebuggerNonUserCode]
		internal CaptionGetter()
		{
		}

		public override OpenProjectCaption Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
			var d = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;

			// A set processing message overrides everything, so even with storage errors present
			// the caption is NoneType.
			if (openProjectModel.processingMessage is not null)
			{
				return OpenProjectCaption.NoneType;
			}
			// Storage errors are checked before the snapshot count. A model with one active
			// snapshot and two nodes with storage errors therefore shows AnalysisType, not
			// ComparisonType.
			if (openProjectModel.nodeStats.numActiveNodesWithStorageErrors > 0)
			{
				return OpenProjectCaption.AnalysisType;
			}
			// Fewer than two active snapshots counts as ComparisonType only when rootNodes is
			// non-empty. For example, 1 snapshot and 3 root nodes with no storage errors return
			// ComparisonType.
			if (openProjectModel.nodeStats.numActiveSnapshots < 2 && openProjectModel.rootNodes.Length > 0)
			{
				return OpenProjectCaption.ComparisonType;
			}
			// Reached only with at least two active snapshots, or with no root nodes at all.
			if (openProjectModel.nodeStats.snapshotsWithDuplicateDataDates.Count > 0)
			{
				return OpenProjectCaption.FilteredType;
			}
			if (openProjectModel.nodeStats.numActiveSnapshotsWithDataErrors > 0)
			{
				return OpenProjectCaption.RealtimeType;
			}
			// Reached only when there are no duplicate data dates and no snapshots with data
			// errors.
			if (openProjectModel.nodeStats.numActiveSnapshots >= 2)
			{
				return OpenProjectCaption.NormalType;
			}
			// Fallback for fewer than two active snapshots with an empty rootNodes and no other
			// condition met. For example, 0 snapshots, 0 root nodes, no duplicates and no errors
			// gives ErrorType.
			return OpenProjectCaption.ErrorType;
		}

		internal static readonly CaptionGetter<TParent> Instance = new CaptionGetter<TParent>();
	}

	/// <summary>
	/// Same result as DatasetCheckGetter, since both pass the model to did.
	/// </summary>
	[Serializable]
	internal sealed class  DatasetCheckGetter2<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, bool>
	{
        [DebuggerNonUserCode]
        internal DatasetCheckGetter2()
        {
        }
	
		public override bool Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
            var _b = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
            return DatasetManagement.did(openProjectModel);
        }
	
		internal static readonly DatasetCheckGetter2<TParent> Instance = new DatasetCheckGetter2<TParent>();
	}
	
	/// <summary>
	/// True when processingMessage is null, meaning None. NoStatusGetterB, C and D below have the
	/// same body, each with its own class and Instance.
	/// </summary>
	[Serializable]
	internal sealed class NoStatusGetterA<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, bool>
	{
		[DebuggerNonUserCode]
		internal NoStatusGetterA()
		{
		}

		public override bool Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
                OpenProjectModel y = tupledArg.Item2;
			return (null == y.processingMessage);
		}

		internal static readonly NoStatusGetterA<TParent> Instance = new NoStatusGetterA<TParent>();
	}

	/// <summary>
	/// Same test as NoStatusGetterA.
	/// </summary>
	[Serializable]
	internal sealed class NoStatusGetterB<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, bool>
	{
		[DebuggerNonUserCode]
		internal NoStatusGetterB()
		{
		}

		public override bool Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			return (null == openProjectModel.processingMessage);
		}

		internal static readonly NoStatusGetterB<TParent> Instance = new NoStatusGetterB<TParent>();
	}

	[Serializable]
	internal sealed class ListControllerGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, SuperListBoxController>
	{
		[DebuggerNonUserCode]
		internal ListControllerGetter()
		{
		}

		public override SuperListBoxController Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			return openProjectModel.storedDatasetsListBoxController;
		}

		internal static readonly ListControllerGetter<TParent> Instance = new ListControllerGetter<TParent>();
	}

	[Serializable]
	internal sealed class SearchProviderGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, StoredDatasetsSearchProvider>
	{
		[DebuggerNonUserCode]
		internal SearchProviderGetter()
		{
		}

		public override StoredDatasetsSearchProvider Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			return openProjectModel.storedDatasetsSearchProvider;
		}

		internal static readonly SearchProviderGetter<TParent> Instance = new SearchProviderGetter<TParent>();
	}

	/// <summary>
	/// Produces RemoveStoredDataset only when a stored dataset is selected and no processing
	/// message is set; otherwise it returns ValueNone.
	/// </summary>
	[Serializable]
	internal sealed class RemoveStoredDatasetCmd<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, FSharpValueOption<Msg>>
	{
		[DebuggerNonUserCode]
		internal RemoveStoredDatasetCmd()
		{
		}

		public override FSharpValueOption<Msg> Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
                OpenProjectModel y = tupledArg.Item2;
            // selectedStoredDatasetIdx is an F# option, so null means None and nothing is
            // selected.
            FSharpOption<int> djx = y.selectedStoredDatasetIdx;
			if (djx != null)
			{
				FSharpOption<int> fSharpOption = djx;
				if (null == y.processingMessage)
				{
					// For example, Some 4 with no processing message yields RemoveStoredDataset 4.
					// The value is the index into storedDatasets, passed as is and not converted
					// to a listBoxId.
					int item = fSharpOption.Value;
					return FSharpValueOption<Msg>.NewValueSome(Msg.NewRemoveStoredDataset(item));
				}
			}
			return FSharpValueOption<Msg>.ValueNone;
		}

		internal static readonly RemoveStoredDatasetCmd<TParent> Instance = new RemoveStoredDatasetCmd<TParent>();
	}

	/// <summary>
	/// True for one or more stored datasets, while HasManyStoredDatasetsGetter below needs at least
	/// two. With exactly one stored dataset, the first gives true and the second false.
	/// </summary>
	[Serializable]
	internal sealed class HasStoredDatasetsGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, bool>
	{
		[DebuggerNonUserCode]
		internal HasStoredDatasetsGetter()
		{
		}

		public override bool Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			return openProjectModel.storedDatasets.Length > 0;
		}

		internal static readonly HasStoredDatasetsGetter<TParent> Instance = new HasStoredDatasetsGetter<TParent>();
	}

	[Serializable]
	internal sealed class HasManyStoredDatasetsGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, bool>
	{
        [DebuggerNonUserCode]
        internal HasManyStoredDatasetsGetter()
		{
		}

		public override bool Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			return openProjectModel.storedDatasets.Length > 1;
		}

		internal static readonly HasManyStoredDatasetsGetter<TParent> Instance = new HasManyStoredDatasetsGetter<TParent>();
	}

	/// <summary>
	/// True when selectedStoredDatasetIdx is None, which F# represents as null.
	/// </summary>
	[Serializable]
	internal sealed class NoSelectionGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, bool>
	{
		[DebuggerNonUserCode]
		internal NoSelectionGetter()
		{
		}

		public override bool Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
                OpenProjectModel y = tupledArg.Item2;
			return (null == y.selectedStoredDatasetIdx);
		}

		internal static readonly NoSelectionGetter<TParent> Instance = new NoSelectionGetter<TParent>();
	}

	/// <summary>
	/// Maps a bool from the view to a Msg without reading the model. True gives OpenNewDataset and
	/// false gives NoOp, so only switching on triggers an action.
	/// </summary>
	[Serializable]
	internal sealed class CreateNewSetter<TParent> : OptimizedClosures.FSharpFunc<bool, Tuple<TParent, OpenProjectModel>, Msg>
	{
        [DebuggerNonUserCode]
        internal CreateNewSetter()
		{
		}

		public override Msg Invoke(bool isCreating, Tuple<TParent, OpenProjectModel> tupledArg)
		{
			if (!isCreating)
			{
				return Msg.NoOp;
			}
			return Msg.OpenNewDataset;
		}

		internal static readonly CreateNewSetter<TParent> Instance = new CreateNewSetter<TParent>();
	}

	/// <summary>
	/// Translates the selected position in storedDatasets into that dataset's listBoxId.
	/// </summary>
	[Serializable]
	internal sealed class SelectedDatasetIdGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, FSharpOption<int>>
	{
        [DebuggerNonUserCode]
        internal SelectedDatasetIdGetter()
		{
		}

		public override FSharpOption<int> Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
			var _ = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
            // None is null, so a missing selection passes straight through as None.
            FSharpOption<int> djx = openProjectModel.selectedStoredDatasetIdx;
            if (djx is null)
            {
                return null;
            }
            FSharpOption<int> fSharpOption = djx;
            int item = fSharpOption.Value;
            // For example, Some 2 reads storedDatasets[2].listBoxId and wraps it in Some. An index
            // outside the array throws IndexOutOfRangeException, so the selection must stay within
            // storedDatasets.
            return FSharpOption<int>.Some(openProjectModel.storedDatasets[item].listBoxId);
		}

		internal static readonly SelectedDatasetIdGetter<TParent> Instance = new SelectedDatasetIdGetter<TParent>();
	}

	/// <summary>
	/// Works in the opposite direction to SelectedDatasetIdGetter. A None id asks for a new
	/// dataset, while Some id produces OpenStoredDataset carrying that id unchanged.
	/// </summary>
	[Serializable]
	internal sealed class  OpenDatasetSetter<TParent> : OptimizedClosures.FSharpFunc<FSharpOption<int>, Tuple<TParent, OpenProjectModel>, Msg>
	{
        [DebuggerNonUserCode]
        internal OpenDatasetSetter()
		{
		}

		public override Msg Invoke(FSharpOption<int> id, Tuple<TParent, OpenProjectModel> tupledArg)
		{
		    var _ = tupledArg.Item1;
		    OpenProjectModel y = tupledArg.Item2;
		    if (id == null)
		    {
			    return Msg.OpenNewDataset;
		    }
		    FSharpOption<int> fSharpOption = id;
		    int item = fSharpOption.Value;
		    // For example, Some 17 gives OpenStoredDataset 17, with the model left unread.
		    return Msg.NewOpenStoredDataset(item);
		}

		internal static readonly OpenDatasetSetter<TParent> Instance = new OpenDatasetSetter<TParent>();
	}

	/// <summary>
	/// Reads analysisSetName, and AnalysisSetNameSetter below wraps edited text in
	/// UpdateAnalysisSetName.
	/// </summary>
	[Serializable]
	internal sealed class  AnalysisSetNameGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, string>
	{
        [DebuggerNonUserCode]
        internal AnalysisSetNameGetter()
		{
		}

		public override string Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
			var _ = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			return openProjectModel.analysisSetName;
		}

		internal static readonly AnalysisSetNameGetter<TParent> Instance = new AnalysisSetNameGetter<TParent>();
	}

	/// <summary>
	/// The text is forwarded as is, null or empty included, with no trimming or checks here.
	/// </summary>
	[Serializable]
	internal sealed class AnalysisSetNameSetter<TParent> : OptimizedClosures.FSharpFunc<string, Tuple<TParent, OpenProjectModel>, Msg>
	{
        [DebuggerNonUserCode]
        internal AnalysisSetNameSetter()
		{
		}

		public override Msg Invoke(string text, Tuple<TParent, OpenProjectModel> tupledArg)
		{
			return Msg.NewUpdateAnalysisSetName(text);
		}

		internal static readonly AnalysisSetNameSetter<TParent> Instance = new AnalysisSetNameSetter<TParent>();
	}

	/// <summary>
	/// Always returns RequestQuickLoad whatever the model holds. Unlike RemoveStoredDatasetCmd, it
	/// has no processingMessage gate.
	/// </summary>
	[Serializable]
	internal sealed class QuickLoadCmd<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, Msg>
	{
        [DebuggerNonUserCode]
        internal QuickLoadCmd()
		{
		}

		public override Msg Invoke(Tuple<TParent, OpenProjectModel> m)
		{
			return Msg.RequestQuickLoad;
		}

		internal static readonly QuickLoadCmd<TParent> Instance = new QuickLoadCmd<TParent>();
	}

	/// <summary>
	/// True only when none of the four optional fields holds a value.
	/// </summary>
	[Serializable]
	internal sealed class NoDialogOpenGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, bool>
	{
        [DebuggerNonUserCode]
        internal NoDialogOpenGetter()
		{
		}

		public override bool Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
			var _ = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			FSharpValueOption<SuperListBoxItem[]> selectedExportXerCatalog = openProjectModel.rdaConversionItems;
			// For FSharpValueOption, Tag 0 is ValueNone and Tag 1 is ValueSome, so each test means
			// that field is empty. Any one of them holding a value, even an empty array, makes the
			// result false.
			if (selectedExportXerCatalog.Tag == 0 &&
			    openProjectModel.unalignedActivityItems.Tag == 0 &&
			    openProjectModel.xerCatalogModel.Tag == 0 &&
			    openProjectModel.scheduleMergeViewModel.Tag == 0)
			{
				return true;
			}
			return false;
		}

		internal static readonly NoDialogOpenGetter<TParent> Instance = new NoDialogOpenGetter<TParent>();
	}

	/// <summary>
	/// Tag 1 is ValueSome, so this is true whenever rdaConversionItems holds an array, including an
	/// empty one.
	/// </summary>
	[Serializable]
	internal sealed class IsRdaConversionOpenGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, bool>
	{
        [DebuggerNonUserCode]
        internal IsRdaConversionOpenGetter()
		{
		}

		public override bool Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
                OpenProjectModel y = tupledArg.Item2;
			return (1 == y.rdaConversionItems.Tag);
		}

		internal static readonly IsRdaConversionOpenGetter<TParent> Instance = new IsRdaConversionOpenGetter<TParent>();
	}

	/// <summary>
	/// Passes the optional item array through, so the consumer sees ValueNone as well as the items.
	/// </summary>
	[Serializable]
	internal sealed class RdaConversionItemsGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, FSharpValueOption<SuperListBoxItem[]>>
	{
        [DebuggerNonUserCode]
        internal RdaConversionItemsGetter()
		{
		}

		public override FSharpValueOption<SuperListBoxItem[]> Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			return openProjectModel.rdaConversionItems;
		}

		internal static readonly RdaConversionItemsGetter<TParent> Instance = new RdaConversionItemsGetter<TParent>();
	}

	/// <summary>
	/// Returns SubmitRdaConversion with no test of the model, and CancelRdaConversionCmd below does
	/// the same with CancelRdaConversion.
	/// </summary>
	[Serializable]
	internal sealed class SubmitRdaConversionCmd<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, Msg>
	{
        [DebuggerNonUserCode]
        internal SubmitRdaConversionCmd()
		{
		}

		public override Msg Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
			return Msg.SubmitRdaConversion;
		}

		internal static readonly SubmitRdaConversionCmd<TParent> Instance = new SubmitRdaConversionCmd<TParent>();
	}

	[Serializable]
	internal sealed class CancelRdaConversionCmd<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, Msg>
	{
        [DebuggerNonUserCode]
        internal CancelRdaConversionCmd()
		{
		}

		public override Msg Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
			return Msg.CancelRdaConversion;
		}

		internal static readonly CancelRdaConversionCmd<TParent> Instance = new CancelRdaConversionCmd<TParent>();
	}

	/// <summary>
	/// True when unalignedActivityItems is ValueSome; an empty array still counts.
	/// </summary>
	[Serializable]
	internal sealed class IsUnalignedOpenGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, bool>
	{
		[DebuggerNonUserCode]
		internal IsUnalignedOpenGetter()
		{
		}

		public override bool Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
                OpenProjectModel y = tupledArg.Item2;
			return (1 == y.unalignedActivityItems.Tag);
		}

		internal static readonly IsUnalignedOpenGetter<TParent> Instance = new IsUnalignedOpenGetter<TParent>();
	}

	[Serializable]
	internal sealed class UnalignedItemsGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, FSharpValueOption<SuperListBoxItem[]>>
	{
		[DebuggerNonUserCode]
		internal UnalignedItemsGetter()
		{
		}

		public override FSharpValueOption<SuperListBoxItem[]> Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			return openProjectModel.unalignedActivityItems;
		}

		internal static readonly UnalignedItemsGetter<TParent> Instance = new UnalignedItemsGetter<TParent>();
	}

	/// <summary>
	/// Reads alignActivities, and ShouldAlignSetter below turns a changed bool into
	/// SetShouldAlignActivities.
	/// </summary>
	[Serializable]
	internal sealed class  ShouldAlignGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, bool>
	{
        [DebuggerNonUserCode]
        internal ShouldAlignGetter()
		{
		}

		public override bool Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
			var _ = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			return openProjectModel.alignActivities;
		}

		internal static readonly ShouldAlignGetter<TParent> Instance = new ShouldAlignGetter<TParent>();
	}

	[Serializable]
	internal sealed class ShouldAlignSetter<TParent> : OptimizedClosures.FSharpFunc<bool, Tuple<TParent, OpenProjectModel>, Msg>
	{
        [DebuggerNonUserCode]
        internal ShouldAlignSetter()
		{
		}

		public override Msg Invoke(bool align, Tuple<TParent, OpenProjectModel> tupledArg)
		{
			var d = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
			// The new value travels in the message; the model is taken from the tuple but not
			// used.
			return Msg.NewSetShouldAlignActivities(align);
		}

		internal static readonly ShouldAlignSetter<TParent> Instance = new ShouldAlignSetter<TParent>();
	}

	/// <summary>
	/// Unconditional, like the RDA conversion commands: this returns SubmitUnalignedActivities, and
	/// CancelUnalignedCmd below returns CancelUnalignedActivities.
	/// </summary>
	[Serializable]
	internal sealed class SubmitUnalignedCmd<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, Msg>
	{
        [DebuggerNonUserCode]
        internal SubmitUnalignedCmd()
		{
		}

		public override Msg Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
			return Msg.SubmitUnalignedActivities;
		}

		internal static readonly SubmitUnalignedCmd<TParent> Instance = new SubmitUnalignedCmd<TParent>();
	}

	[Serializable]
	internal sealed class CancelUnalignedCmd<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, Msg>
	{
        [DebuggerNonUserCode]
        internal CancelUnalignedCmd()
		{
		}

		public override Msg Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
			return Msg.CancelUnalignedActivities;
		}

		internal static readonly CancelUnalignedCmd<TParent> Instance = new CancelUnalignedCmd<TParent>();
	}

	/// <summary>
	/// Same test as NoStatusGetterA.
	/// </summary>
	[Serializable]
	internal sealed class NoStatusGetterC<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, bool>
	{
        [DebuggerNonUserCode]
        internal NoStatusGetterC()
		{
		}

		public override bool Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
                OpenProjectModel y = tupledArg.Item2;
			return (null == y.processingMessage);
		}

		internal static readonly NoStatusGetterC<TParent> Instance = new NoStatusGetterC<TParent>();
	}

	/// <summary>
	/// Passes xerCatalogModel through; it is one of the four fields NoDialogOpenGetter tests.
	/// </summary>
	[Serializable]
	internal sealed class ExportXerCatalogGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, FSharpValueOption<XerCatalog.ExportXerCatalogVM>>
	{
        [DebuggerNonUserCode]
        internal ExportXerCatalogGetter()
		{
		}

		public override FSharpValueOption<XerCatalog.ExportXerCatalogVM> Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
			OpenProjectModel openProjectModel = tupledArg.Item2;
            return openProjectModel.xerCatalogModel;
		}

		internal static readonly ExportXerCatalogGetter<TParent> Instance = new ExportXerCatalogGetter<TParent>();
	}
	
	/// <summary>
	/// Same test as NoStatusGetterA.
	/// </summary>
	[Serializable]
	internal sealed class NoStatusGetterD<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, bool>
	{
        [DebuggerNonUserCode]
        internal NoStatusGetterD()
		{
		}

		public override bool Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
                OpenProjectModel y = tupledArg.Item2;
			return (null == y.processingMessage);
		}

		internal static readonly NoStatusGetterD<TParent> Instance = new NoStatusGetterD<TParent>();
	}
	
	/// <summary>
	/// Passes scheduleMergeViewModel through; it is also one of the fields NoDialogOpenGetter
	/// tests.
	/// </summary>
	[Serializable]
	internal sealed class ScheduleMergeGetter<TParent> : FSharpFunc<Tuple<TParent, OpenProjectModel>, FSharpValueOption<ScheduleMergeVM>>
	{
        [DebuggerNonUserCode]
        internal ScheduleMergeGetter()
		{
		}

		public override FSharpValueOption<ScheduleMergeVM> Invoke(Tuple<TParent, OpenProjectModel> tupledArg)
		{
                var _ = tupledArg.Item1;
                OpenProjectModel y = tupledArg.Item2;
            return y.scheduleMergeViewModel;
		}

		internal static readonly ScheduleMergeGetter<TParent> Instance = new ScheduleMergeGetter<TParent>();
	}
	
	/// <summary>
	/// Copies a string to the clipboard as a side effect and always returns NoOp, so this command
	/// never changes the model.
	/// </summary>
	[Serializable]
	internal sealed class CopyTextCmd<TParent> : OptimizedClosures.FSharpFunc<object, Tuple<TParent, OpenProjectModel>, Msg>
	{
        [DebuggerNonUserCode]
        internal CopyTextCmd()
		{
		}

		public override Msg Invoke(object text, Tuple<TParent, OpenProjectModel> tupledArg)
		{
			object obj = text;
			// The as cast yields null for any non-string value, including null, so those are
			// skipped and Clipboard.SetText is only reached with a non-null string.
			string text2 = obj as string;
			if (text2 != null)
			{
				string text3 = text2;
				Clipboard.SetText(text3);
			}
			return Msg.NoOp;
		}

		internal static readonly CopyTextCmd<TParent> Instance = new CopyTextCmd<TParent>();
	}
}
