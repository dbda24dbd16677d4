/*
 * Defines the case constructors and case tests for the Msg message union nested in
 * DatasetManagement, covering union case numbers 4 through 32. A case without data is reached
 * through a static property that returns the instance held in its _unique_ field, so every read
 * gives back that same object. A case with data is built by a New… factory that creates the
 * matching nested Msg subclass from its arguments. Each case also has an Is… property that
 * compares the instance's Tag with that case's number. The number in a case's CompilationMapping
 * attribute and the number in its Is… check must therefore stay equal, or tests and F# reflection
 * will disagree about which case a value is.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using System.Runtime.CompilerServices;
using DelayCalculation = Da.DelayCalculation;
#pragma warning disable 1591

namespace Da
{
  public static partial class DatasetManagement
  {
    public partial class Msg
    {
      /// <summary>
      /// Case 4 carries no data, so reading this property allocates nothing and hands back the
      /// cached instance. Callers should still test the case with IsBrowseForFolder or Tag rather
      /// than by comparing references.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg BrowseForFolder
      {
        // For fieldless cases the CompilationMapping attribute sits on the getter rather than on
        // the property, and its index 4 is what FSharp.Core reflection uses to link this member to
        // the union case.
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        [DebuggerNonUserCode]
        get
        {
          return _unique_BrowseForFolder;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBrowseForFolder
      {
        [DebuggerNonUserCode]
        get
        {
          // Reading Tag works the same way for cases with and without data, so every Is… property
          // in this file is a single integer comparison.
          return Tag == 4;
        }
      }

      /// <summary>
      /// The option distinguishes "no selection" from a selection: pass
      /// FSharpOption&lt;string[]&gt;.None when nothing was picked and Some(paths) otherwise.
      /// Handlers must unwrap the option before touching the array.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      [DebuggerNonUserCode]
      public static Msg NewBrowseForFilesCompleted(FSharpOption<string[]> item)
      {
        return new Msg.BrowseForFilesCompleted(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBrowseForFilesCompleted
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 5;
        }
      }

      /// <summary>
      /// Same pattern as case 5, but the option wraps a single path string instead of an array.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      [DebuggerNonUserCode]
      public static Msg NewBrowseForFolderCompleted(FSharpOption<string> item)
      {
        return new Msg.BrowseForFolderCompleted(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBrowseForFolderCompleted
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 6;
        }
      }

      /// <summary>
      /// Unlike case 5, the array is not wrapped in an option, and the factory passes it on without
      /// checking it, so an empty or null array reaches the handler unchanged.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      [DebuggerNonUserCode]
      public static Msg NewDropFiles(string[] item)
      {
        return new Msg.DropFiles(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsDropFiles
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 7;
        }
      }

      /// <summary>
      /// The factory does no range check on the int, so any validation of the value is left to
      /// whoever handles the message.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
      [DebuggerNonUserCode]
      public static Msg NewRemoveNode(int item)
      {
        return new Msg.RemoveNode(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRemoveNode
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 8;
        }
      }

      /// <summary>
      /// Two-value case: item1 and item2 go to the nested constructor in this order. Because one is
      /// an int and the other a bool, swapped arguments at a call site do not compile.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
      [DebuggerNonUserCode]
      public static Msg NewSetNodeIsActive(int item1, bool item2)
      {
        return new Msg.SetNodeIsActive(item1, item2);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsSetNodeIsActive
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 9;
        }
      }

      /// <summary>
      /// Has the same (int, bool) shape as case 9, so only the tag tells the two apart. Handlers
      /// must check IsSetSnapshotIsActive or Tag 10, not the argument types.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
      [DebuggerNonUserCode]
      public static Msg NewSetSnapshotIsActive(int item1, bool item2)
      {
        return new Msg.SetSnapshotIsActive(item1, item2);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsSetSnapshotIsActive
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 10;
        }
      }

      /// <summary>
      /// Single-flag case with no index, unlike cases 9 and 10. Its tag of 11 is the only thing
      /// separating it from them.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
      [DebuggerNonUserCode]
      public static Msg NewSetAllSnapshotsAreActive(bool item)
      {
        return new Msg.SetAllSnapshotsAreActive(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsSetAllSnapshotsAreActive
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 11;
        }
      }

      /// <summary>
      /// Fieldless case 12. Its shared instance comes from _unique_OpenNewDataset, and its getter
      /// carries the attribute, matching the other cases without data.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg OpenNewDataset
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
        [DebuggerNonUserCode]
        get
        {
          return _unique_OpenNewDataset;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsOpenNewDataset
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 12;
        }
      }

      /// <summary>
      /// The parameter is named _id rather than item. Only the name differs; it is passed straight
      /// to the nested constructor like the other single-int cases.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
      [DebuggerNonUserCode]
      public static Msg NewOpenStoredDataset(int _id)
      {
        return new Msg.OpenStoredDataset(_id);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsOpenStoredDataset
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 13;
        }
      }

      /// <summary>
      /// Fieldless case 14. The cached instance is returned on every read.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg RequestQuickLoad
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
        [DebuggerNonUserCode]
        get
        {
          return _unique_RequestQuickLoad;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRequestQuickLoad
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 14;
        }
      }

      /// <summary>
      /// Cases 15 and 16 both take one int. The factory chosen decides the tag, and the value alone
      /// cannot reveal which of the two was built.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
      [DebuggerNonUserCode]
      public static Msg NewRemoveStoredDataset(int item)
      {
        return new Msg.RemoveStoredDataset(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRemoveStoredDataset
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 15;
        }
      }

      /// <summary>
      /// Tag 16 is checked by IsRemoveStoredDatasetCompleted below. Keep the attribute index and
      /// that comparison in step if case numbers change.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
      [DebuggerNonUserCode]
      public static Msg NewRemoveStoredDatasetCompleted(int item)
      {
        return new Msg.RemoveStoredDatasetCompleted(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRemoveStoredDatasetCompleted
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 16;
        }
      }

      /// <summary>
      /// The string is forwarded without a null or empty check.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
      [DebuggerNonUserCode]
      public static Msg NewUpdateAnalysisSetName(string item)
      {
        return new Msg.UpdateAnalysisSetName(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsUpdateAnalysisSetName
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 17;
        }
      }

      /// <summary>
      /// Takes a plain int index with no bounds check here. An index outside whatever list the
      /// handler uses is not caught by this factory.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
      [DebuggerNonUserCode]
      public static Msg NewUpdateAnalysisSetEncodingIdx(int item)
      {
        return new Msg.UpdateAnalysisSetEncodingIdx(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsUpdateAnalysisSetEncodingIdx
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 18;
        }
      }

      /// <summary>
      /// Fieldless case 19, returned from its shared _unique_ field.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg MakeCurrentEncodingDefault
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
        [DebuggerNonUserCode]
        get
        {
          return _unique_MakeCurrentEncodingDefault;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsMakeCurrentEncodingDefault
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 19;
        }
      }

      /// <summary>
      /// Fieldless case 20. Example: Msg.OpenLog.IsOpenLog compares Tag with 20.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg OpenLog
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
        [DebuggerNonUserCode]
        get
        {
          return _unique_OpenLog;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsOpenLog
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 20;
        }
      }

      /// <summary>
      /// Fieldless case 21, backed by _unique_LoadDataset.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg LoadDataset
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
        [DebuggerNonUserCode]
        get
        {
          return _unique_LoadDataset;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsLoadDataset
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 21;
        }
      }

      /// <summary>
      /// Cases 22 and 23 carry types from DelayCalculation through the alias declared at the top of
      /// the file. Renaming that alias or moving those types requires updating these signatures.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
      [DebuggerNonUserCode]
      public static Msg NewLoadDatasetSucceeded(DelayCalculation.LoadedDataset item)
      {
        return new Msg.LoadDatasetSucceeded(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsLoadDatasetSucceeded
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 22;
        }
      }

      /// <summary>
      /// Carries a DelayCalculation.LoadFailureInfo value as its single field, tag 23.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
      [DebuggerNonUserCode]
      public static Msg NewLoadDatasetFailed(DelayCalculation.LoadFailureInfo item)
      {
        return new Msg.LoadDatasetFailed(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsLoadDatasetFailed
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 23;
        }
      }

      /// <summary>
      /// Largest case: four values, passed to the nested constructor in exactly this order. The
      /// Dictionary is a mutable reference type handed over as given, so later changes made through
      /// the caller's reference are visible to anyone holding this message.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
      [DebuggerNonUserCode]
      public static Msg NewShowUnalignedActivitiesDialog(StoredDataset _storedDataset, string _datasetName, DelayCalculation.LoadedDataset _dataset, Dictionary<int, int[]> _unalignedActivities)
      {
        return new Msg.ShowUnalignedActivitiesDialog(_storedDataset, _datasetName, _dataset, _unalignedActivities);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsShowUnalignedActivitiesDialog
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 24;
        }
      }

      /// <summary>
      /// The parameter is named _shouldAlign. Like the other single-bool cases, it is forwarded
      /// unchanged.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 25)]
      [DebuggerNonUserCode]
      public static Msg NewSetShouldAlignActivities(bool _shouldAlign)
      {
        return new Msg.SetShouldAlignActivities(_shouldAlign);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsSetShouldAlignActivities
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 25;
        }
      }

      /// <summary>
      /// Cases 26 and 27 are a fieldless pair, each with its own cached instance and tag.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg CancelUnalignedActivities
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 26)]
        [DebuggerNonUserCode]
        get
        {
          return _unique_CancelUnalignedActivities;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCancelUnalignedActivities
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 26;
        }
      }

      /// <summary>
      /// Tag 27. It differs from case 26 only by number and cached field.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg SubmitUnalignedActivities
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 27)]
        [DebuggerNonUserCode]
        get
        {
          return _unique_SubmitUnalignedActivities;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsSubmitUnalignedActivities
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 27;
        }
      }

      /// <summary>
      /// Takes the same first two values as case 24 but no dictionary, and its third parameter is
      /// named item3. Argument order must still match the nested constructor.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 28)]
      [DebuggerNonUserCode]
      public static Msg NewShowRdaConversionDialog(StoredDataset _storedDataset, string _datasetName, DelayCalculation.LoadedDataset item3)
      {
        return new Msg.ShowRdaConversionDialog(_storedDataset, _datasetName, item3);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsShowRdaConversionDialog
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 28;
        }
      }

      /// <summary>
      /// Cases 29 and 30 are another fieldless pair, tested by tags 29 and 30 respectively.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg CancelRdaConversion
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 29)]
        [DebuggerNonUserCode]
        get
        {
          return _unique_CancelRdaConversion;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCancelRdaConversion
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 29;
        }
      }

      /// <summary>
      /// Returns _unique_SubmitRdaConversion. No new instance is made per read.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg SubmitRdaConversion
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 30)]
        [DebuggerNonUserCode]
        get
        {
          return _unique_SubmitRdaConversion;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsSubmitRdaConversion
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 30;
        }
      }

      /// <summary>
      /// Cases 31 and 32 are fieldless and return their cached instances.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg ShowExportXerCatalogDialog
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 31)]
        [DebuggerNonUserCode]
        get
        {
          return _unique_ShowExportXerCatalogDialog;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsShowExportXerCatalogDialog
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 31;
        }
      }

      /// <summary>
      /// Last case in this file, number 32. Adding a case after it means choosing a new number and
      /// using it in both the attribute and the Is… comparison.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg CloseExportXerCatalogDialog
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 32)]
        [DebuggerNonUserCode]
        get
        {
          return _unique_CloseExportXerCatalogDialog;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCloseExportXerCatalogDialog
      {
        [DebuggerNonUserCode]
        get
        {
          // The final tag comparison. Each Is… property here tests exactly one number, so at most
          // one of them is true for any given instance.
          return Tag == 32;
        }
      }
    }
  }
}
