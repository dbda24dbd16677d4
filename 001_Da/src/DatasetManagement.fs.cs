/*
 * Keeps a tree of opened dataset nodes (folders, XER files and the snapshots parsed from them) and
 * refreshes it against new parse results. getNodeStats walks the root nodes with shared counters
 * to tally files, invalid and active snapshots, and derives a display name from the common prefix
 * of the active paths. refreshNode recurses through folders and hands each XER file node to
 * refreshXerFileNode, which sorts the parsed project infos and merges them with the existing
 * snapshots in mergeSnapshots, keeping node ids for matches and drawing new ids from the shared
 * nextNodeId counter. Errors and removals are not applied to the model here; they are appended to
 * lists the caller supplies. addPathToFolder inserts a file path into a folder subtree, guided by
 * separator positions gathered by collectSeparatorIndices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Controls;
using Da.Shared;
using FSharp.Control;
using FSharp.Control.Tasks;
using HashDepot;
using Microsoft.Collections.Extensions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Reflection;
using Microsoft.Win32;
using Drarotro;
using static Da.Types;
using static Serilog.Log;
using static UtilFs.General;
using ExcelCell = ClosedXML.Excel.IXLCell;
using ExcelRange = ClosedXML.Excel.IXLRange;
using ExcelWb = ClosedXML.Excel.XLWorkbook;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Da
{
  public static partial class DatasetManagement
  {
    /// <summary>
    /// Computes summary statistics over every root and the name to suggest for the set. The
    /// counters are FSharpRef cells so that collectNodeStats, called once per root, adds to the
    /// same totals rather than to copies.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] {1, 1, 1, 1})]
    internal static DatasetManagement.NodeStats getNodeStats<TStorageError, TDataError>(IOpenedDatasetNode[] roots, FSharpSet<int> inactiveIds, FSharpMap<int, TStorageError> storageErrors, FSharpMap<int, TDataError> dataErrors)
    {
      FSharpRef<int> xerFileCount = new FSharpRef<int>(0);
      FSharpRef<int> invalidCount = new FSharpRef<int>(0);
      FSharpRef<int> activeCount = new FSharpRef<int>(0);
      MultiValueDictionary<DateTime, int> dataDateToActiveSnapshot = new MultiValueDictionary<DateTime, int>();
      List<string> activePaths = new List<string>();
      List<int> activeSnapshots = new List<int>();
      int index = 0;
      // Each root is passed to collectNodeStats with the flag true; the accumulators persist
      // across roots, so the totals cover the whole forest.
      while (index < roots.Length)
      {
        IOpenedDatasetNode root = roots[index];
        collectNodeStats<TStorageError, TDataError>(inactiveIds, storageErrors, dataErrors, dataDateToActiveSnapshot, activePaths, activeSnapshots, xerFileCount, invalidCount, activeCount, true, root);
        ++index;
      }
      // SnapshotsOfDataDate maps each data-date entry to a sequence of ids, and Collect
      // concatenates them. The set therefore holds each active snapshot id that appears under some
      // data date, once, even if it appears under several dates.
      FSharpSet<int> datedSnapshots = new FSharpSet<int>(SeqModule.Collect<KeyValuePair<DateTime, IReadOnlyCollection<int>>, IEnumerable<int>, int>(DatasetManagement.SnapshotsOfDataDate.Instance, dataDateToActiveSnapshot));
      string commonPrefix = DatasetManagement.getCommonPrefix(activePaths);
      string folder = "";
      // A prefix ending in whitespace, '_', '-' or '/' is cut back to the last position
      // PrefixTrimPredicate accepts, keeping that character. If the predicate accepts no position,
      // folder stays empty. Any other prefix is used whole as the name.
      if (commonPrefix.Length > 0)
      {
        char lastChar = commonPrefix[commonPrefix.Length - 1];
        if (char.IsWhiteSpace(lastChar) || lastChar == '_' || lastChar == '-' || lastChar == '/')
        {
          FSharpOption<int> fsharpOption = SeqModule.TryFindIndexBack<char>(DatasetManagement.PrefixTrimPredicate.Instance, commonPrefix);
          if (fsharpOption != null)
          {
            int lastIndex = fsharpOption.Value;
            folder = commonPrefix.Substring(0, lastIndex + 1);
          }
        }
        else
          folder = commonPrefix;
      }
      string name;
      // With no usable prefix, the first active path accepted by FallbackNamePredicate becomes the
      // name. If none is accepted, the name is the placeholder "[New Analysis Set]".
      if (string.Equals(folder, ""))
        name = OptionModule.DefaultValue<string>("[New Analysis Set]", SeqModule.TryFind<string>(DatasetManagement.FallbackNamePredicate.Instance, activePaths));
      else
        name = folder;
      // The counters are read only after all roots have been visited, so NodeStats gets the final
      // totals.
      return new DatasetManagement.NodeStats(xerFileCount.contents, invalidCount.contents, activeCount.contents, datedSnapshots, new FSharpSet<int>(activeSnapshots), name);
    }

    /// <summary>
    /// A cached (friendly message, details) pair. mergeSnapshots attaches it as a storage error to
    /// snapshots that no longer appear in a fresh parse.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static Tuple<string, string> snapshotNotFoundMsgs
    {
      get
      {
        return DatasetManagement.snapshotNotFound;
      }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static Tuple<string, string> fileNotFoundMsgs
    {
      get
      {
        return DatasetManagement.fileNotFound;
      }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static Tuple<string, string> folderNotFoundMsgs
    {
      get
      {
        return DatasetManagement.folderNotFound;
      }
    }

    /// <summary>
    /// Merges two arrays that must both be sorted by compareProjectInfos, in a single two-pointer
    /// pass. A matched snapshot keeps its node id and timestamps but takes the fresh info. A
    /// snapshot only in existing is kept and flagged as not found. A project only in fresh gets a
    /// new id. For example, existing [A(id 3), C(id 4)], fresh [A', B, C'] and nextNodeId 10 give
    /// [A'(3), B(10), C'(4)], and nextNodeId ends at 11.
    /// </summary>
    internal static DatasetManagement.OpenedSnapshot[] mergeSnapshots(DatasetManagement.OpenProjectModel projectModel, List<int> errorsToRemove, List<Tuple<int, Tuple<string, string>>> storageErrorsToAdd, List<DatasetManagement.OpenedSnapshot> mergeBuffer, FSharpRef<int> nextNodeId, DatasetManagement.OpenedSnapshot[] existing, ProjectInfoSDA[] fresh)
    {
      // mergeBuffer is scratch space shared between calls, so it is emptied first. The result is
      // copied out at the end, so the buffer can be reused.
      mergeBuffer.Clear();
      int index1 = 0;
      int index2 = 0;
      while (index1 < existing.Length || index2 < fresh.Length)
      {
        // Existing is used up, so every remaining fresh project is new and receives consecutive
        // ids from the shared counter.
        if (index1 == existing.Length)
        {
          for (int index3 = index2; index3 < fresh.Length; ++index3)
          {
            int nodeId = nextNodeId.contents;
            nextNodeId.contents = nextNodeId.contents + 1;
            mergeBuffer.Add(new DatasetManagement.OpenedSnapshot(nodeId, fresh[index3], FSharpValueOption<DateTime>.ValueNone, FSharpValueOption<DateTime>.ValueNone));
          }
          index2 = fresh.Length;
        }
        else if (index2 == fresh.Length)
        {
          // Fresh is used up, so the remaining existing snapshots have no match. They stay in the
          // tree, each with a snapshot-not-found storage error queued.
          for (int index3 = index1; index3 < existing.Length; ++index3)
          {
            mergeBuffer.Add(existing[index3]);
            storageErrorsToAdd.Add(new Tuple<int, Tuple<string, string>>(existing[index3].nodeId, DatasetManagement.snapshotNotFoundMsgs));
          }
          index1 = existing.Length;
        }
        else
        {
          DatasetManagement.OpenedSnapshot openedSnapshot = existing[index1];
          ProjectInfoSDA freshInfo = fresh[index2];
          int num = DatasetManagement.compareProjectInfos(openedSnapshot.projectInfo, freshInfo);
          // A negative comparison means the existing snapshot sorts before the current fresh one.
          // Because both arrays are sorted, it cannot match anything later in fresh.
          if (num < 0)
          {
            mergeBuffer.Add(openedSnapshot);
            storageErrorsToAdd.Add(new Tuple<int, Tuple<string, string>>(openedSnapshot.nodeId, DatasetManagement.snapshotNotFoundMsgs));
            ++index1;
          }
          else if (num == 0)
          {
            // Keeping the node id, the last successful load time and the conversion time means a
            // re-parsed project stays the same node. Any storage or data error it had is queued
            // for removal.
            mergeBuffer.Add(new DatasetManagement.OpenedSnapshot(openedSnapshot.nodeId, freshInfo, openedSnapshot.lastSuccessfulLoadTime, openedSnapshot.rdaConversionTime));
            if (projectModel.storageErrors.ContainsKey(openedSnapshot.nodeId) || projectModel.dataErrors.ContainsKey(openedSnapshot.nodeId))
              errorsToRemove.Add(openedSnapshot.nodeId);
            ++index1;
            ++index2;
          }
          else
          {
            // The fresh project sorts first, so nothing in existing matches it, and it becomes a
            // new snapshot with no timestamps.
            int nodeId = nextNodeId.contents;
            nextNodeId.contents = nextNodeId.contents + 1;
            mergeBuffer.Add(new DatasetManagement.OpenedSnapshot(nodeId, freshInfo, FSharpValueOption<DateTime>.ValueNone, FSharpValueOption<DateTime>.ValueNone));
            ++index2;
          }
        }
      }
      return mergeBuffer.ToArray();
    }

    /// <summary>
    /// Pops n nodes into an array from the last slot to the first, so the array order matches push
    /// order. For example, pushes a, b, c give [a, b, c], with c popped into slot 2 first.
    /// </summary>
    internal static IOpenedDatasetNode[] popNodes(Stack<IOpenedDatasetNode> tempNodeStack, int n)
    {
      IOpenedDatasetNode[] openedDatasetNodeArray = ArrayModule.ZeroCreate<IOpenedDatasetNode>(n);
      for (int index = n - 1; index >= 0; --index)
        openedDatasetNodeArray[index] = tempNodeStack.Pop();
      return openedDatasetNodeArray;
    }

    /// <summary>
    /// Drops the n nodes a folder pushed when none of its children changed. This keeps the shared
    /// stack balanced for the enclosing call.
    /// </summary>
    internal static void discardNodes(Stack<IOpenedDatasetNode> tempNodeStack, int n)
    {
      for (int index = 0; index < n; ++index)
        tempNodeStack.Pop();
    }

    /// <summary>
    /// Rejects the whole file when any normal project lacks a data date. It queues one storage
    /// error on the file node, listing each such project as "• [id] name" on its own line. The
    /// singular wording is chosen when the file has exactly one normal project, regardless of how
    /// many lack a date.
    /// </summary>
    internal static IOpenedDatasetNode rejectMissingDataDates(List<int> snapshotsToRemove, List<Tuple<int, Tuple<string, string>>> storageErrorsToAdd, IOpenedDatasetNode node, DatasetManagement.OpenedXerFile xerFile, XerFileProjects fileProjects, ProjectInfo[] projectInfosMissingDataDates, Unit unitVar)
    {
      string friendlyMsg;
      string details;
      if (fileProjects.normalProjects.Length == 1)
      {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append("The following schedule ([Project ID] Project Name) is missing a data date:");
        for (int index = 0; index < projectInfosMissingDataDates.Length; ++index)
        {
          ProjectInfo projectInfo = projectInfosMissingDataDates[index];
          stringBuilder.AppendLine().Append("• ").Append("[").Append(projectInfo.ProjectId).Append("] ").Append(projectInfo.ProjectName);
        }
        friendlyMsg = "The schedule is missing a data date";
        details = stringBuilder.ToString();
      }
      else
      {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append("The following schedules (Project ID / Project Name) are missing data dates:");
        for (int index = 0; index < projectInfosMissingDataDates.Length; ++index)
        {
          ProjectInfo projectInfo = projectInfosMissingDataDates[index];
          stringBuilder.AppendLine().Append("• ").Append("[").Append(projectInfo.ProjectId).Append("] ").Append(projectInfo.ProjectName);
        }
        friendlyMsg = "One or more schedules are missing data dates";
        details = stringBuilder.ToString();
      }
      Tuple<string, string> storageErrorTuple = new Tuple<string, string>(friendlyMsg, details);
      storageErrorsToAdd.Add(new Tuple<int, Tuple<string, string>>(xerFile.nodeId, storageErrorTuple));
      // Every snapshot of the file is queued for removal, because none of them is kept after the
      // rejection.
      DatasetManagement.OpenedSnapshot[] snapshots = xerFile.snapshots;
      for (int index = 0; index < snapshots.Length; ++index)
      {
        DatasetManagement.OpenedSnapshot openedSnapshot = snapshots[index];
        snapshotsToRemove.Add(openedSnapshot.nodeId);
      }
      // An already empty file node is returned as the same object. refreshNode can then see that
      // nothing changed and avoid rebuilding the parent folder.
      if (xerFile.snapshots.Length == 0)
        return node;
      return new DatasetManagement.OpenedXerFile(xerFile.nodeId, xerFile.path, xerFile.displayPath, new DatasetManagement.OpenedSnapshot[0]);
    }

    /// <summary>
    /// Refreshes a single XER file node from parseResults, looked up by its node id. The caller
    /// must pass an OpenedXerFile; the cast relies on refreshNode having checked the type.
    /// </summary>
    internal static IOpenedDatasetNode refreshXerFileNode(DatasetManagement.OpenProjectModel projectModel, Dictionary<int, FSharpResult<XerFileProjects, XerParser.ParseProjectInfosError>> parseResults, List<int> snapshotsToRemove, List<int> errorsToRemove, List<Tuple<int, Tuple<string, string>>> storageErrorsToAdd, List<DatasetManagement.OpenedSnapshot> mergeBuffer, IOpenedDatasetNode node, FSharpRef<int> nextNodeId, Unit unitVar)
    {
      DatasetManagement.OpenedXerFile openedXerFile = (DatasetManagement.OpenedXerFile) node;
      FSharpValueOption<FSharpResult<XerFileProjects, XerParser.ParseProjectInfosError>> fsharpValueOption = UtilFs.General.__neced109b72586d28fcac4bd5<int, FSharpResult<XerFileProjects, XerParser.ParseProjectInfosError>>(parseResults, openedXerFile.nodeId);
      // Tag 0 is the empty value-option case: there is no parse result for this file, so the node
      // is returned unchanged, with the same identity.
      if (fsharpValueOption.Tag == 0)
        return node;
      FSharpResult<XerFileProjects, XerParser.ParseProjectInfosError> parseResult = fsharpValueOption.Item;
      XerParser.ParseProjectInfosError error;
      XerFileProjects xerFileProjects;
      ProjectInfo[] projectInfosMissingDataDates;
      ProjectInfoSDA[] array;
      // Tag 1 is the Error case of FSharpResult. The file becomes a storage error whose details
      // carry the exception message: "File not found" for FileNotFound, and "Couldn't read file"
      // for the Unknown case.
      if (parseResult.Tag == 1)
      {
        error = parseResult.ErrorValue;
        string friendlyMsg;
        string str;
        if (error is XerParser.ParseProjectInfosError.FileNotFound)
        {
          XerParser.ParseProjectInfosError.FileNotFound fileNotFound = (XerParser.ParseProjectInfosError.FileNotFound) error;
          FileNotFoundException exc = fileNotFound.Item;
          friendlyMsg = "File not found";
          str = exc.Message;
        }
        else
        {
          XerParser.ParseProjectInfosError.Unknown unknown = (XerParser.ParseProjectInfosError.Unknown) error;
          Exception exc = unknown.Item;
          friendlyMsg = "Couldn't read file";
          str = exc.Message;
        }
        Tuple<string, string> storageErrorTuple = new Tuple<string, string>(friendlyMsg, str);
        storageErrorsToAdd.Add(new Tuple<int, Tuple<string, string>>(openedXerFile.nodeId, storageErrorTuple));
        // A file that could not be read keeps no snapshots. All of them are queued for removal,
        // and the node is replaced with an empty one unless it is already empty.
        DatasetManagement.OpenedSnapshot[] snapshots = openedXerFile.snapshots;
        for (int index = 0; index < snapshots.Length; ++index)
        {
          DatasetManagement.OpenedSnapshot openedSnapshot = snapshots[index];
          snapshotsToRemove.Add(openedSnapshot.nodeId);
        }
        if (openedXerFile.snapshots.Length == 0)
          return node;
        return new DatasetManagement.OpenedXerFile(openedXerFile.nodeId, openedXerFile.path, openedXerFile.displayPath, new DatasetManagement.OpenedSnapshot[0]);
      }
      xerFileProjects = parseResult.ResultValue;
      // Projects picked by MissingDataDateChooser cause the whole file to be rejected, even if
      // other projects in it are valid.
      projectInfosMissingDataDates = UtilFs.General.choosev<ProjectInfo, ProjectInfo>(DatasetManagement.MissingDataDateChooser.Instance, xerFileProjects.normalProjects);
      if (projectInfosMissingDataDates.Length > 0)
        return DatasetManagement.rejectMissingDataDates(snapshotsToRemove, storageErrorsToAdd, node, openedXerFile, xerFileProjects, projectInfosMissingDataDates, null);
      ProjectInfo[] normalProjects = xerFileProjects.normalProjects;
      if (normalProjects == null)
        throw new ArgumentNullException("array");
      ProjectInfoSDA[] destinationArray = new ProjectInfoSDA[normalProjects.Length];
      for (int index = 0; index < destinationArray.Length; ++index)
        destinationArray[index] = Helpers.convertToProjectInfoSDA(xerFileProjects, normalProjects[index]);
      array = destinationArray;
      // A successful parse clears any earlier storage or data error on the file node itself.
      if (projectModel.storageErrors.ContainsKey(openedXerFile.nodeId) || projectModel.dataErrors.ContainsKey(openedXerFile.nodeId))
        errorsToRemove.Add(openedXerFile.nodeId);
      // mergeSnapshots requires fresh to be sorted in the same order as the existing snapshots, so
      // the converted infos are sorted in place before the merge.
      ArrayModule.SortInPlaceWith<ProjectInfoSDA>(DatasetManagement.ProjectInfoComparer.Instance, array);
      // On success a new file node is always built, even if the merged snapshots equal the old
      // ones.
      return new DatasetManagement.OpenedXerFile(openedXerFile.nodeId, openedXerFile.path, openedXerFile.displayPath, DatasetManagement.mergeSnapshots(projectModel, errorsToRemove, storageErrorsToAdd, mergeBuffer, nextNodeId, openedXerFile.snapshots, array));
    }

    /// <summary>
    /// Refreshes a subtree recursively and returns the same object when nothing beneath it changed.
    /// Every level pushes exactly as many nodes onto the shared tempNodeStack as its folder has
    /// children, and pops or discards that many before returning, so nested calls leave the stack
    /// as they found it.
    /// </summary>
    internal static IOpenedDatasetNode refreshNode(DatasetManagement.OpenProjectModel projectModel, Dictionary<int, FSharpResult<XerFileProjects, XerParser.ParseProjectInfosError>> parseResults, List<int> snapshotsToRemove, List<int> errorsToRemove, List<Tuple<int, Tuple<string, string>>> storageErrorsToAdd, List<DatasetManagement.OpenedSnapshot> mergeBuffer, Stack<IOpenedDatasetNode> tempNodeStack, FSharpRef<int> nextNodeId, IOpenedDatasetNode node)
    {
      if (node is DatasetManagement.OpenedFolder)
      {
        DatasetManagement.OpenedFolder openedFolder = (DatasetManagement.OpenedFolder) node;
        bool flag = false;
        IOpenedDatasetNode[] children = openedFolder.children;
        for (int index = 0; index < children.Length; ++index)
        {
          IOpenedDatasetNode openedDatasetNode1 = children[index];
          IOpenedDatasetNode openedDatasetNode2 = DatasetManagement.refreshNode(projectModel, parseResults, snapshotsToRemove, errorsToRemove, storageErrorsToAdd, mergeBuffer, tempNodeStack, nextNodeId, openedDatasetNode1);
          tempNodeStack.Push(openedDatasetNode2);
          // The identity test stops once one changed child is found. All children are still
          // refreshed and pushed, because the pop that follows expects all of them.
          if (!flag)
            flag = !FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>.InvokeFast<bool>(UtilFs.General.isSameObject<IOpenedDatasetNode>(), openedDatasetNode1, openedDatasetNode2);
        }
        if (flag)
          return new DatasetManagement.OpenedFolder(openedFolder.nodeId, openedFolder.normalizedPath, openedFolder.displayPath, DatasetManagement.popNodes(tempNodeStack, openedFolder.children.Length));
        DatasetManagement.discardNodes(tempNodeStack, openedFolder.children.Length);
        return node;
      }
      // Only folders and XER files are valid node kinds; anything else throws.
      if (!(node is DatasetManagement.OpenedXerFile))
        throw new Exception("impossible");
      return DatasetManagement.refreshXerFileNode(projectModel, parseResults, snapshotsToRemove, errorsToRemove, storageErrorsToAdd, mergeBuffer, node, nextNodeId, null);
    }

    /// <summary>
    /// Runs the RefreshXerFilesTask state machine through TaskBuilder.run. The returned task
    /// produces the updated project model.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] {1, 1})]
    internal static Task<DatasetManagement.OpenProjectModel> refreshXerFiles(IReadOnlyCollection<Tuple<int, string>> xerFiles, DatasetManagement.OpenProjectModel projectModel)
    {
      return TaskBuilder.run<DatasetManagement.OpenProjectModel>(new DatasetManagement.RefreshXerFilesTask(xerFiles, projectModel));
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static string directorySeparatorString
    {
      get
      {
        return DatasetManagement.separatorString;
      }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static char directorySeparatorChar
    {
      get
      {
        return DatasetManagement.separatorChar;
      }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static char altDirectorySeparatorChar
    {
      get
      {
        return DatasetManagement.currentSeparatorChar;
      }
      // This setter replaces the stored value for the whole process, because the backing field is
      // static.
      set
      {
        DatasetManagement.currentSeparatorChar = value;
      }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static char[] pathSepChars
    {
      get
      {
        return DatasetManagement.separatorChars;
      }
    }

    /// <summary>
    /// Ensures a trailing separator. A path already ending in either platform separator is returned
    /// as is; otherwise directorySeparatorString is appended. An empty path becomes just the
    /// separator.
    /// </summary>
    internal static string normalize(string folderPath)
    {
      if (folderPath.EndsWith(Path.DirectorySeparatorChar) || folderPath.EndsWith(Path.AltDirectorySeparatorChar))
        return folderPath;
      return folderPath + DatasetManagement.directorySeparatorString;
    }

    /// <summary>
    /// Shows a multi-select XER file dialog. It returns Some with the chosen files only when the
    /// user confirmed and at least one file was picked; a cancelled or null dialog result yields
    /// null (None).
    /// </summary>
    internal static FSharpOption<string[]> pickXerFiles(Unit unitVar0)
    {
      OpenFileDialog openFileDialog;
      openFileDialog = new OpenFileDialog()
      {
        Multiselect = true,
        DefaultExt = ".xer",
        Filter = "XER files|*.xer"
      };
      if (openFileDialog.ShowDialog().GetValueOrDefault(false) && openFileDialog.FileNames.Length > 0)
        return FSharpOption<string[]>.Some(openFileDialog.FileNames);
      return null;
    }

    /// <summary>
    /// Fills the buffer with startSepIdx followed by the index of each later character in
    /// pathSepChars. A negative start adds nothing. For example, for "a/b/c.xer" with start 1, and
    /// '/' in pathSepChars, the result is [1, 3]. With ignoreTrailingSep, a separator at the very
    /// last character is dropped, so "a/b/" gives [1].
    /// </summary>
    internal static void collectSeparatorIndices(List<int> sepIndicesBuffer, string path, int startSepIdx, bool ignoreTrailingSep)
    {
      sepIndicesBuffer.Clear();
      for (int index = startSepIdx; index >= 0; index = path.IndexOfAny(DatasetManagement.pathSepChars, index + 1))
        sepIndicesBuffer.Add(index);
      if (!ignoreTrailingSep || sepIndicesBuffer[sepIndicesBuffer.Count - 1] != path.Length - 1)
        return;
      sepIndicesBuffer.RemoveAt(sepIndicesBuffer.Count - 1);
    }

    /// <summary>
    /// Returns the FolderChainBuilder function object, which captures the shared id counter and the
    /// path. It is applied curried to separator indices, a separator number and a node.
    /// </summary>
    internal static FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> folderChainBuilder(FSharpRef<int> nextNodeId, string path)
    {
      return new DatasetManagement.FolderChainBuilder(nextNodeId, path);
    }

    /// <summary>
    /// Adds path below folder, where sepIndices[startSepNum] is the separator that precedes this
    /// level's segment. fileNodeId receives the id of the file node, whether found or created. The
    /// result is the same folder object when the file already existed; otherwise it is a new folder
    /// with a new children array. For "r/a/f.xer" with [1, 3] and startSepNum 0, the segment is
    /// "a"; the recursion at 1 then takes "f.xer" as the file name.
    /// </summary>
    internal static DatasetManagement.OpenedFolder addPathToFolder(FSharpRef<int> nextNodeId, FSharpRef<int> fileNodeId, DatasetManagement.OpenedFolder folder, string path, IReadOnlyList<int> sepIndices, int startSepNum)
    {
      if (startSepNum < sepIndices.Count - 1)
      {
        int num = sepIndices[startSepNum] + 1;
        // The segment lies between two consecutive separators. It starts one past the first, and
        // its length is the distance to the next, so the separators themselves are excluded.
        ReadOnlySpan<char> slice = path.AsSpan().Slice(num, sepIndices[startSepNum + 1] - num);
        FSharpOption<int> index = DatasetManagement.tryFindIndexOfFolderWithDisplayPath(slice, folder.children);
        if (index != null)
        {
          int childIndex = index.Value;
          DatasetManagement.OpenedFolder openedNode = (DatasetManagement.OpenedFolder) folder.children[childIndex];
          DatasetManagement.OpenedFolder updatedNode = DatasetManagement.addPathToFolder(nextNodeId, fileNodeId, openedNode, path, sepIndices, startSepNum + 1);
          // If the subfolder came back unchanged, this folder is returned as is, which keeps
          // identity all the way up the chain.
          if (FSharpFunc<DatasetManagement.OpenedFolder, DatasetManagement.OpenedFolder>.InvokeFast<bool>(UtilFs.General.isSameObject<DatasetManagement.OpenedFolder>(), openedNode, updatedNode))
            return folder;
          // The children array is copied rather than changed, so the old folder and anyone holding
          // it still see the previous children.
          IOpenedDatasetNode[] array = ArrayModule.Copy<IOpenedDatasetNode>(folder.children);
          array[childIndex] = updatedNode;
          return new DatasetManagement.OpenedFolder(folder.nodeId, folder.normalizedPath, folder.displayPath, array);
        }
        // With no matching subfolder, the file node is created first, named after the last
        // separator. PathFuncA then builds the node to insert from it, and that node is placed in
        // order by NodeComparerD.
        DatasetManagement.OpenedXerFile newFile = DatasetManagement.createOpenedXerFile(nextNodeId, path, path.Substring(sepIndices[sepIndices.Count - 1] + 1));
        fileNodeId.contents = newFile.nodeId;
        IOpenedDatasetNode insertee = FSharpFunc<string, IReadOnlyList<int>>.InvokeFast<int, IOpenedDatasetNode, IOpenedDatasetNode>(new DatasetManagement.PathFuncA(nextNodeId), path, sepIndices, startSepNum, newFile);
        return new DatasetManagement.OpenedFolder(folder.nodeId, folder.normalizedPath, folder.displayPath, DatasetManagement.insertIntoOrderedArray<IOpenedDatasetNode>(DatasetManagement.NodeComparerD.Instance, insertee, folder.children));
      }
      // At the last separator, the rest of the path is the file name. An existing file with that
      // display path is reused, so adding the same path twice creates no duplicate.
      int startIndex = sepIndices[startSepNum] + 1;
      ReadOnlySpan<char> fileSlice = path.AsSpan().Slice(startIndex);
      FSharpOption<DatasetManagement.OpenedXerFile> existingFile = DatasetManagement.tryPickXerFileWithDisplayPath(fileSlice, folder.children);
      if (existingFile != null)
      {
        fileNodeId.contents = existingFile.Value.nodeId;
        return folder;
      }
      DatasetManagement.OpenedXerFile openedXerFile = DatasetManagement.createOpenedXerFile(nextNodeId, path, fileSlice.ToString());
      fileNodeId.contents = openedXerFile.nodeId;
      return new DatasetManagement.OpenedFolder(folder.nodeId, folder.normalizedPath, folder.displayPath, DatasetManagement.insertIntoOrderedArray<IOpenedDatasetNode>(DatasetManagement.NodeComparerE.Instance, openedXerFile, folder.children));
    }

    /// <summary>
    /// Returns the RootNodeInserter function object, capturing the shared separator buffer, the id
    /// counter and the path. Applied to the root array, it yields a tuple of an int and the new
    /// roots.
    /// </summary>
    internal static FSharpFunc<IOpenedDatasetNode[], Tuple<int, IOpenedDatasetNode[]>> rootPathInserter(List<int> sepIndicesBuffer, FSharpRef<int> nextNodeId, string path)
    {
      return new DatasetManagement.RootNodeInserter(sepIndicesBuffer, nextNodeId, path);
    }
  }
}
