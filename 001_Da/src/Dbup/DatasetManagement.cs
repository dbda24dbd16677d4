/*
 * Provides the dataset-management module's structural comparison, equality and hashing for
 * NodeStats, StoredDataset and OpenProjectModel records, along with encoding-setting keys and
 * encoding views. It also has array helpers that build a new array instead of changing the input,
 * lookups over opened dataset nodes by display path or snapshot id, and a longest-common-prefix
 * routine. Each comparison checks fields in a fixed order and returns the first nonzero result.
 * collectNodeStats walks an opened node and adds its counts to reference cells and lists that the
 * caller creates and shares across every node it visits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Collections.Extensions;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Da.Shared;

namespace Da {
  /// <summary>
  /// Contains everything needed to open/save/manage datasets.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class DatasetManagement
  {
    /// <summary>
    /// Setting keys, held as literal strings, for the three encoding code-page choices: user
    /// default, XER catalog and schedule merge.
    /// </summary>
    [Literal]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string UserDefaultEncodingCodePageSetting = "user default encoding code page";

    [Literal]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string XerCatalogEncodingCodePageSetting = "xer catalog encoding code page";

    [Literal]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string ScheduleMergeEncodingCodePageSetting = "schedule merge encoding code page";

    /// <summary>
    /// Exposes extendedEncodingsView under this public name; the value is not copied.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static System.Windows.Data.ListCollectionView encodingsWithGrouping => extendedEncodingsView;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static System.Windows.Data.ListCollectionView encodingsWithoutGrouping => encodingsView;

    [CompilationMapping(SourceConstructFlags.Value)]
    public static int appDefaultEncodingIdx => defaultEncodingIndex;

    /// <summary>
    /// Orders NodeStats lexicographically by storage-error count, then data-error count, then the
    /// duplicate-data-date snapshot set, then the removable-node set, and finally the name
    /// suggestion. For example, 2 storage errors against 1 returns 1 whatever the other fields
    /// hold.
    /// </summary>
    internal static int compareNodeStatsTail(NodeStats @this, NodeStats obj, Unit unitVar)
    {
      int numFolders = @this.numActiveNodesWithStorageErrors;
      int otherNumFolders = obj.numActiveNodesWithStorageErrors;
      // The explicit three-way test gives exactly -1, 0 or 1, and it cannot overflow the way
      // subtracting the two counts could.
      int num = (numFolders > otherNumFolders) ? 1 : ((numFolders < otherNumFolders) ? -1 : 0);
      if (num < 0) {
        return num;
      } else if (num > 0) {
        return num;
      } else {
        int numXerFiles = @this.numActiveSnapshotsWithDataErrors;
        int otherNumXerFiles = obj.numActiveSnapshotsWithDataErrors;
        num = (numXerFiles > otherNumXerFiles) ? 1 : ((numXerFiles < otherNumXerFiles) ? -1 : 0);
        if (num < 0) {
          return num;
        } else if (num > 0) {
          return num;
        } else {
          // The F# sets are compared with the global generic comparer; the overload below uses a
          // comparer passed in by the caller.
          num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(LanguagePrimitives.GenericComparer, @this.snapshotsWithDuplicateDataDates, obj.snapshotsWithDuplicateDataDates);
          if (num < 0) {
            return num;
          } else if (num > 0) {
            return num;
          } else {
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(LanguagePrimitives.GenericComparer, @this.removableNodes, obj.removableNodes);
            if (num < 0) {
              return num;
            } else if (num > 0) {
              return num;
            } else {
              // Ordinal comparison does not depend on culture, and its result can be any negative
              // or positive value, not just -1 or 1.
              return string.CompareOrdinal(@this.nameSuggestion, obj.nameSuggestion);
            }
          }
        }
      }
    }

    /// <summary>
    /// Uses the same field order as compareNodeStatsTail, but both sets are compared with the
    /// supplied comparer, so nested comparisons follow the caller's rules.
    /// </summary>
    internal static int compareNodeStatsTailWith(IComparer comp, NodeStats @this, NodeStats objTemp, Unit unitVar)
    {
      int numFolders = @this.numActiveNodesWithStorageErrors;
      int otherNumFolders = objTemp.numActiveNodesWithStorageErrors;
      int num = (numFolders > otherNumFolders) ? 1 : ((numFolders < otherNumFolders) ? -1 : 0);
      if (num < 0) {
        return num;
      } else if (num > 0) {
        return num;
      } else {
        int numXerFiles = @this.numActiveSnapshotsWithDataErrors;
        int otherNumXerFiles = objTemp.numActiveSnapshotsWithDataErrors;
        num = (numXerFiles > otherNumXerFiles) ? 1 : ((numXerFiles < otherNumXerFiles) ? -1 : 0);
        if (num < 0) {
          return num;
        } else if (num > 0) {
          return num;
        } else {
          num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, @this.snapshotsWithDuplicateDataDates, objTemp.snapshotsWithDuplicateDataDates);
          if (num < 0) {
            return num;
          } else if (num > 0) {
            return num;
          } else {
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, @this.removableNodes, objTemp.removableNodes);
            if (num < 0) {
              return num;
            } else if (num > 0) {
              return num;
            } else {
              return string.CompareOrdinal(@this.nameSuggestion, objTemp.nameSuggestion);
            }
          }
        }
      }
    }

    /// <summary>
    /// Orders StoredDataset by encoding index, name, first load, last load, and then whatever
    /// compareStoredDatasetVersions decides. id, listBoxId and path are not compared here, although
    /// equalsStoredDataset checks them, so two datasets can compare as 0 and still be unequal.
    /// </summary>
    internal static int compareStoredDatasetTail(StoredDataset @this, StoredDataset obj, Unit unitVar)
    {
      int currentSnapshotOpenedId = @this.encodingIdx;
      int otherCurrentSnapshotOpenedId = obj.encodingIdx;
      int num = (currentSnapshotOpenedId > otherCurrentSnapshotOpenedId) ? 1 : ((currentSnapshotOpenedId < otherCurrentSnapshotOpenedId) ? -1 : 0);
      if (num < 0) {
        return num;
      } else if (num > 0) {
        return num;
      } else {
        int num2 = string.CompareOrdinal(@this.name, obj.name);
        if (num2 < 0) {
          return num2;
        } else if (num2 > 0) {
          return num2;
        } else {
          int num3 = DateTime.Compare(@this.firstLoad, obj.firstLoad);
          if (num3 < 0) {
            return num3;
          } else if (num3 > 0) {
            return num3;
          } else {
            int num4 = DateTime.Compare(@this.lastLoad, obj.lastLoad);
            if (num4 < 0) {
              return num4;
            } else if (num4 > 0) {
              return num4;
            } else {
              return compareStoredDatasetVersions(@this, obj, null);
            }
          }
        }
      }
    }

    /// <summary>
    /// Only a positive n short-circuits. An n of zero or less, for example -1, falls through to the
    /// same field order as compareStoredDatasetTail.
    /// </summary>
    internal static int compareStoredDatasetTailStructural(StoredDataset @this, StoredDataset objTemp, int n, Unit unitVar)
    {
      if (n > 0) {
        return n;
      }
      int currentSnapshotOpenedId = @this.encodingIdx;
      int otherCurrentSnapshotOpenedId = objTemp.encodingIdx;
      int num = (currentSnapshotOpenedId > otherCurrentSnapshotOpenedId) ? 1 : ((currentSnapshotOpenedId < otherCurrentSnapshotOpenedId) ? -1 : 0);
      if (num < 0) {
        return num;
      } else if (num > 0) {
        return num;
      } else {
        int num2 = string.CompareOrdinal(@this.name, objTemp.name);
        if (num2 < 0) {
          return num2;
        } else if (num2 > 0) {
          return num2;
        } else {
          int num3 = DateTime.Compare(@this.firstLoad, objTemp.firstLoad);
          if (num3 < 0) {
            return num3;
          } else if (num3 > 0) {
            return num3;
          } else {
            int num4 = DateTime.Compare(@this.lastLoad, objTemp.lastLoad);
            if (num4 < 0) {
              return num4;
            } else if (num4 > 0) {
              return num4;
            } else {
              return compareStoredDatasetVersionsStructural(@this, objTemp, null);
            }
          }
        }
      }
    }

    /// <summary>
    /// Folds nine fields into one hash: the two version triples, both load times, name, encoding
    /// index, path, list-box id and id. These are the same fields equalsStoredDataset checks, so
    /// equal datasets hash alike. Arithmetic wraps on overflow.
    /// </summary>
    internal static int hashStoredDataset(IEqualityComparer comp, StoredDataset @this, Unit unitVar)
    {
      // Each step mixes the running hash with shifts before adding the next value. Starting from
      // 0, Combine(0, 5) gives -1640531527 + 5 = -1640531522.
      int Combine(int hash, int value) => -1640531527 + (value + ((hash << 6) + (hash >> 2)));
      int HashTriple(Tuple<int, int, int> triple)
      {
        // For the triple (1, 2, 3): pair = 33 ^ 2 = 35, then (35 << 5) + 35 = 1155, and 1155 ^ 3 =
        // 1152.
        int pair = ((triple.Item1 << 5) + triple.Item1) ^ triple.Item2;
        return ((pair << 5) + pair) ^ triple.Item3;
      }

      int num = 0;
      num = Combine(num, HashTriple(@this.migratedVersion));
      num = Combine(num, HashTriple(@this.createdVersion));
      num = Combine(num, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, @this.lastLoad));
      num = Combine(num, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, @this.firstLoad));
      // A null name or path adds 0 instead of calling GetHashCode.
      num = Combine(num, @this.name == null ? 0 : @this.name.GetHashCode());
      num = Combine(num, @this.encodingIdx);
      num = Combine(num, @this.path == null ? 0 : @this.path.GetHashCode());
      num = Combine(num, @this.listBoxId);
      num = Combine(num, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, @this.id));
      return num;
    }

    /// <summary>
    /// Returns false for a null argument. Otherwise it compares the id first and stops at the first
    /// field that differs; true means all nine fields match.
    /// </summary>
    internal static bool equalsStoredDataset(StoredDataset @this, StoredDataset obj, Unit unitVar)
    {
      bool flag;
      if (object.ReferenceEquals(obj, null)) {
        flag = false;
      } else if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(@this.id, obj.id)) {
        flag = false;
      } else if (@this.listBoxId != obj.listBoxId) {
        flag = false;
      } else if (!string.Equals(@this.path, obj.path)) {
        flag = false;
      } else if (@this.encodingIdx != obj.encodingIdx) {
        flag = false;
      } else if (!string.Equals(@this.name, obj.name)) {
        flag = false;
      } else if (!DateTime.Equals(@this.firstLoad, obj.firstLoad)) {
        flag = false;
      } else if (!DateTime.Equals(@this.lastLoad, obj.lastLoad)) {
        flag = false;
      } else if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<int, int, int>>(@this.createdVersion, obj.createdVersion)) {
        flag = false;
      } else if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<int, int, int>>(@this.migratedVersion, obj.migratedVersion)) {
        flag = false;
      } else {
        flag = true;
      }
      return flag;
    }

    /// <summary>
    /// Final step of the schedule-merge task. pendingOperation is cleared before the cancellation
    /// check, so a cancelled merge also leaves no pending operation. If cancellation was not
    /// requested, it reports 100 percent, increments the merge counter, shows the review reminder
    /// and returns an empty step.
    /// </summary>
    internal static FSharp.Control.Tasks.TaskBuilder.Step<Unit> completeScheduleMergeStep(ScheduleMergeVM @this, CancellationToken token, IProgress<int> progress, Unit _arg7)
    {
      ScheduleMergeVM scheduleMergeVM = @this;
      scheduleMergeVM.pendingOperation = FSharpValueOption<System.Threading.Tasks.Task>.ValueNone;
      token.ThrowIfCancellationRequested();
      progress.Report(100);
      Framework.Extensions.IncrementCounter(Framework.Log.Logger, "Schedule Merge");
      scheduleMergeVM.updateSuccessMessage("The merge is complete; be sure to review the merge log for any warnings.");
      return FSharp.Control.Tasks.V2.ContextSensitive.task.Zero();
    }

    /// <summary>
    /// Returns true only when the two item arrays, the XER catalog model, the schedule-merge model
    /// (each compared with comp) and all four encoding indexes match. It returns false at the first
    /// field that differs.
    /// </summary>
    internal static bool equalsOpenProjectModelTail(OpenProjectModel @this, OpenProjectModel obj, IEqualityComparer comp, Unit unitVar)
    {
      FSharpValueOption<global::Controls.SuperListBoxItem[]> items = @this.unalignedActivityItems;
      FSharpValueOption<global::Controls.SuperListBoxItem[]> otherItems = obj.unalignedActivityItems;
      if (items.Equals(otherItems, comp)) {
        items = @this.rdaConversionItems;
        otherItems = obj.rdaConversionItems;
        if (items.Equals(otherItems, comp)) {
          FSharpValueOption<XerCatalog.ExportXerCatalogVM> exportXerCatalog = @this.xerCatalogModel;
          FSharpValueOption<XerCatalog.ExportXerCatalogVM> otherExportXerCatalog = obj.xerCatalogModel;
          if (exportXerCatalog.Equals(otherExportXerCatalog, comp)) {
            if (@this.xerCatalogEncodingIdx == obj.xerCatalogEncodingIdx) {
              FSharpValueOption<ScheduleMergeVM> scheduleMerge = @this.scheduleMergeViewModel;
              FSharpValueOption<ScheduleMergeVM> otherScheduleMerge = obj.scheduleMergeViewModel;
              if (scheduleMerge.Equals(otherScheduleMerge, comp)) {
                if (@this.scheduleMergeEncodingIdx == obj.scheduleMergeEncodingIdx) {
                  if (@this.currentEncodingIdx == obj.currentEncodingIdx) {
                    return @this.defaultEncodingIdx == obj.defaultEncodingIdx;
                  } else {
                    return false;
                  }
                } else {
                  return false;
                }
              } else {
                return false;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return false;
        }
      } else {
        return false;
      }
    }

    /// <summary>
    /// Exposes newAnalysisSetStats as the stats value for a node with no snapshots.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static NodeStats emptySnapshotInfo => newAnalysisSetStats;

    /// <summary>
    /// Reads and writes the shared counter directly. Nothing here increments it or guards
    /// concurrent access, so callers must advance it themselves.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static int nextDatasetId {
        get => counter;
        set => counter = value;
    }

    /// <summary>
    /// Returns an array similiar to the original with <c>element</c> appended to the end.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1})]
    internal static T[] appendToArray<T>(T element, T[] array)
    {
      // The new array is one slot longer; the old elements are copied to the front and the element
      // goes into the last slot. An empty input gives a one-element array.
      var retArray = ArrayModule.ZeroCreate<T>(1 + ArrayModule.Length<T>(array));
      Array.Copy(array, retArray, array.Length);
      retArray[retArray.Length - 1] = element;
      return retArray;
    }

    /// <summary>
    /// Returns an array similiar to the original with <c>element</c> inserted at index <c>idx</c>.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1, 1})]
    internal static T[] insertAt<T>(int idx, T element, T[] array)
    {
      // idx must be between 0 and array.Length inclusive, and idx equal to the length appends. For
      // example, inserting x at 1 into [a, b] copies a, places x, then shifts b to give [a, x, b].
      var retArray = ArrayModule.ZeroCreate<T>(1 + ArrayModule.Length<T>(array));
      Array.Copy(array, 0, retArray, 0, idx);
      retArray[idx] = element;
      Array.Copy(array, idx, retArray, idx + 1, array.Length - idx);
      return retArray;
    }

    /// <summary>
    /// Returns an array similiar to the original with <c>element</c> inserted into an appropriate index as defined by <c>comparer</c>. The original array must be ordered.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1, 1})]
    internal static T[] insertIntoOrderedArray<T>(FSharpFunc<T, FSharpFunc<T, int>> comparer, T element, T[] array)
    {
      var retArray = ArrayModule.ZeroCreate<T>(1 + ArrayModule.Length<T>(array));
      int i;
      // The loop copies while comparer(array[i], element) is negative, so the new element goes
      // before the first item that compares equal or greater. Inserting 3 into [1, 3, 5] stops at
      // i = 1 and gives [1, 3, 3, 5], with the new 3 first among the equal values.
      for (i = 0; i < array.Length && FSharpFunc<T, T>.InvokeFast<int>(comparer, array[i], element) < 0; i++) {
        retArray[i] = array[i];
      }
      // When every item compares less, i equals array.Length and the element ends up last.
      retArray[i] = element;
      // The rest of the items shift up by one, so the input array itself is never written.
      for (int j = i; j < array.Length; j++) {
        retArray[1 + j] = array[j];
      }
      return retArray;
    }

    /// <summary>
    /// Returns an array similiar to the original with <c>array[idx]</c> set to <c>element</c>.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1, 1})]
    internal static T[] replaceArrayElement<T>(int idx, T element, T[] array)
    {
      // Because the array is copied first, the caller's array stays unchanged.
      var retArray = ArrayModule.Copy<T>(array);
      retArray[idx] = element;
      return retArray;
    }

    /// <summary>
    /// Returns the index of the first folder with the display path <c>displayPath</c>.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1})]
    internal static FSharpOption<int> tryFindIndexOfFolderWithDisplayPath(ReadOnlySpan<char> displayPath, IOpenedDatasetNode[] nodes)
    {
      // -1 means not found. The loop ends at the first match and looks only at the given nodes,
      // not their children, and only at OpenedFolder entries, using ordinal text comparison.
      int num = -1;
      for (int i = 0; i < nodes.Length && num == -1; i++) {
        if (nodes[i] is OpenedFolder folder && MemoryExtensions.Equals(folder.displayPath.AsSpan(), displayPath, StringComparison.Ordinal)) {
          num = i;
        }
      }
      if (num == -1) {
        return null;
      } else {
        return FSharpOption<int>.Some(num);
      }
    }

    /// <summary>
    /// Tries to return the first folder with the display path <c>displayPath</c>.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1})]
    internal static FSharpOption<OpenedFolder> tryPickFolderWithDisplayPath(ReadOnlySpan<char> displayPath, IOpenedDatasetNode[] nodes)
    {
      // A null FSharpOption is None, and the loop stops as soon as it is set to Some.
      FSharpOption<OpenedFolder> openedFolder = null;
      for (int i = 0; i < nodes.Length && openedFolder == null; i++) {
        if (nodes[i] is OpenedFolder folder && MemoryExtensions.Equals(folder.displayPath.AsSpan(), displayPath, StringComparison.Ordinal)) {
          openedFolder = FSharpOption<OpenedFolder>.Some(folder);
        }
      }
      return openedFolder;
    }

    /// <summary>
    /// Tries to return the first XER file with the display path <c>displayPath</c>.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1})]
    internal static FSharpOption<OpenedXerFile> tryPickXerFileWithDisplayPath(ReadOnlySpan<char> displayPath, IOpenedDatasetNode[] nodes)
    {
      // Same search as the folder version, but it matches only OpenedXerFile nodes.
      FSharpOption<OpenedXerFile> openedXerFile = null;
      for (int i = 0; i < nodes.Length && openedXerFile == null; i++) {
        if (nodes[i] is OpenedXerFile xerFile && MemoryExtensions.Equals(xerFile.displayPath.AsSpan(), displayPath, StringComparison.Ordinal)) {
          openedXerFile = FSharpOption<OpenedXerFile>.Some(xerFile);
        }
      }
      return openedXerFile;
    }

    /// <summary>
    /// Compares two <see cref="IOpenedDatasetNode"/> objects: XER files come before folders, nodes of the same kind are ordered by display path, anything else compares equal.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1})]
    internal static int compareOpenedDatasetNodes(IOpenedDatasetNode node1, IOpenedDatasetNode node2)
    {
      // A folder compared with an XER file returns 1, which puts folders after files. Display
      // paths use string.CompareTo, which depends on culture, unlike the ordinal matches in the
      // lookups above.
      if (node1 is OpenedFolder folder1) {
        if (node2 is OpenedFolder folder2) {
          return folder1.displayPath.CompareTo(folder2.displayPath);
        } else if (node2 is OpenedXerFile) {
          return 1;
        } else {
          return 0;
        }
      } else if (node1 is OpenedXerFile file1) {
        if (node2 is OpenedXerFile file2) {
          return file1.displayPath.CompareTo(file2.displayPath);
        } else if (node2 is OpenedFolder) {
          return -1;
        } else {
          return 0;
        }
      } else {
        return 0;
      }
    }

    /// <summary>
    /// Tries to return the snapshot with id <c>id</c> at any level of <c>rootNodes</c>.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1})]
    internal static FSharpValueOption<OpenedSnapshot> tryGetSnapshot(int id, IOpenedDatasetNode[] rootNodes)
    {
      // Each root node is mapped through a closure built from id, and tryPickv chooses the result
      // from those per-root options.
      FSharpFunc<IOpenedDatasetNode, FSharpValueOption<OpenedSnapshot>> findSnapshot = new ago(id);
      return global::UtilFs.Collections.Seq.tryPickv<FSharpValueOption<OpenedSnapshot>, OpenedSnapshot>(SnapshotOptionIdentity.Instance, SeqModule.Map<IOpenedDatasetNode, FSharpValueOption<OpenedSnapshot>>(findSnapshot, rootNodes));
    }

    /// <summary>
    /// Needs at least one string, since strs[0] is read without a check. For ["flower", "flow",
    /// "flight"], the minimum length is 4; positions 0 ('f') and 1 ('l') match, position 2 fails on
    /// 'i', so idx = 2 and the result is "fl".
    /// </summary>
    internal static string longestCommonPrefix(IReadOnlyList<string> strs, Unit unitVar)
    {
      int minLength = strs[0].Length;
      for (int k = 1; k < strs.Count; k++) {
        minLength = Math.Min(minLength, strs[k].Length);
      }
      string first = strs[0];
      int idx = -1;
      bool matching = true;
      // The loop stops after a mismatch or at the last index of the shortest string. If any string
      // is empty, minLength is 0 and the loop never runs.
      while (matching && idx < minLength - 1) {
        idx++;
        char ch = first[idx];
        for (int k = 1; k < strs.Count; k++) {
          matching = matching && strs[k][idx] == ch;
        }
      }
      // When every checked position matched, idx is the last matched index, so the prefix length
      // is idx + 1. For ["ab", "abc"] that gives "ab", and with an empty string it gives "".
      if (matching) {
        return first.Substring(0, idx + 1);
      } else {
        // On a mismatch, idx points at the failing position, so the prefix stops just before it.
        return first.Substring(0, Math.Max(0, idx));
      }
    }

    /// <summary>
    /// Updates the shared counters and lists for one node and returns whether the node counts as
    /// removable; a removable node's id is also added to removableNodes. An inactive folder or file
    /// is removable only at the root. An active node with a storage error is counted and removable.
    /// Other folders visit their children with isRoot false.
    /// </summary>
    internal static bool collectNodeStats<TStorageError, TDataError>(FSharpSet<int> inactiveIds, FSharpMap<int, TStorageError> storageErrors, FSharpMap<int, TDataError> dataErrors, MultiValueDictionary<DateTime, int> activeIdsByDataDate, List<string> snapshotNames, List<int> removableNodes, FSharpRef<int> numActiveSnapshots, FSharpRef<int> numActiveNodesWithStorageErrors, FSharpRef<int> numActiveSnapshotsWithDataErrors, bool isRoot, IOpenedDatasetNode node)
    {
      // The visitor closure captures the same accumulators, so children's results go into the
      // caller's shared totals.
      FSharpFunc<bool, FSharpFunc<IOpenedDatasetNode, bool>> visit = new CollectChildNodeStats<TStorageError, TDataError>(inactiveIds, storageErrors, dataErrors, activeIdsByDataDate, snapshotNames, removableNodes, numActiveSnapshots, numActiveNodesWithStorageErrors, numActiveSnapshotsWithDataErrors);
      bool removable;
      if (node is OpenedFolder openedFolder) {
        if (inactiveIds.Contains(openedFolder.nodeId)) {
          removable = isRoot;
        } else if (storageErrors.ContainsKey(openedFolder.nodeId)) {
          numActiveNodesWithStorageErrors.contents = numActiveNodesWithStorageErrors.contents + 1;
          removable = true;
        } else {
          IOpenedDatasetNode[] children = openedFolder.children;
          // SeqModule.Length enumerates the lazy mapped sequence, and that is what makes visit run
          // on every child. The filter keeps only the children that reported true.
          int numRemovableChildren = SeqModule.Length<bool>(SeqModule.Filter<bool>(IsRemovableChild.Instance, SeqModule.Map<IOpenedDatasetNode, bool>(visit.Invoke(false), children)));
          // A root folder or an empty folder is removable. A non-root folder with one child never
          // is, and one with several children is removable only if all of them are; three
          // removable children out of three gives true, two out of three gives false.
          if (!isRoot && openedFolder.children.Length != 0) {
            if (openedFolder.children.Length > 1) {
              removable = numRemovableChildren == openedFolder.children.Length;
            } else {
              removable = false;
            }
          } else {
            removable = true;
          }
        }
      } else if (node is OpenedXerFile file) {
        if (inactiveIds.Contains(file.nodeId)) {
          removable = isRoot;
        } else if (storageErrors.ContainsKey(file.nodeId)) {
          numActiveNodesWithStorageErrors.contents = numActiveNodesWithStorageErrors.contents + 1;
          removable = true;
        } else {
          // Only active snapshots are counted. Each one adds its project name, its data-date entry
          // and one to the snapshot total, whether or not it has errors.
          OpenedSnapshot[] snapshots = file.snapshots;
          for (int i = 0; i < snapshots.Length; i++) {
            OpenedSnapshot snapshot = snapshots[i];
            if (!inactiveIds.Contains(snapshot.nodeId)) {
              snapshotNames.Add(snapshot.projectInfo.ProjectName);
              // MultiValueDictionary keeps several snapshot ids under the same data date instead
              // of replacing one.
              activeIdsByDataDate.Add(snapshot.projectInfo.DataDate, snapshot.nodeId);
              numActiveSnapshots.contents = numActiveSnapshots.contents + 1;
              // A snapshot with a storage error is listed as removable by its own id. A data error
              // is counted only when there is no storage error, so each snapshot adds to one error
              // count at most.
              if (storageErrors.ContainsKey(snapshot.nodeId)) {
                removableNodes.Add(snapshot.nodeId);
                numActiveNodesWithStorageErrors.contents = numActiveNodesWithStorageErrors.contents + 1;
              } else if (dataErrors.ContainsKey(snapshot.nodeId)) {
                numActiveSnapshotsWithDataErrors.contents = numActiveSnapshotsWithDataErrors.contents + 1;
              }
            }
          }
          // An active XER file without a storage error is removable only at the root, even if its
          // snapshots were listed.
          removable = isRoot;
        }
      } else {
        // Only folders and XER files are handled; any other node type throws.
        throw new Exception("impossible");
      }
      if (removable) {
        removableNodes.Add(node.Id);
      }
      return removable;
    }
  }
}
