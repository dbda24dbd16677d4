#pragma warning disable 0172
namespace Da
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Runtime.CompilerServices;
  using System.Text;
  using System.Threading.Tasks;
  using System.Threading;
  using System.IO;
  using System.Windows.Data;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Core;
  using Newtonsoft.Json;
  using Drarotro;
  using UtilFs;
  using Da.Shared;
  using ValueOption = Microsoft.FSharp.Core.ValueOption;
  using static Drarotro.CriticalPathType;
  using FolderDict = Microsoft.FSharp.Collections.FSharpMap<int, Da.DatasetManagement.OpenedFolder>;
  using XerFileDict = Microsoft.FSharp.Collections.FSharpMap<int, Da.DatasetManagement.OpenedXerFile>;
  
  
  public static partial class DatasetManagement
  {
    internal static Msg obfuscateDatasetMsg<a>(Tuple<a, OpenProjectModel> args)
    {
      return Msg.ObfuscateDataset;
    }

    internal static ListCollectionView encodingsWithGroupingView<a>(Tuple<a, OpenProjectModel> args)
    {
      return extendedEncodingsView;
    }

    internal static string selectedEncodingName<a>(Tuple<a, OpenProjectModel> args)
    {
      OpenProjectModel model = args.Item2;
      FSharpValueOption<XerCatalog.ExportXerCatalogVM> exportXerCatalog = model.xerCatalogModel;
      FSharpValueOption<ScheduleMergeVM> scheduleMerge = model.scheduleMergeViewModel;

      if (exportXerCatalog.IsNone)
      {
        if (scheduleMerge.IsSome)
        {
          return Types.encodings[model.scheduleMergeEncodingIdx].name;
        }
        return Types.encodings[model.currentEncodingIdx].name;
      }

      if (scheduleMerge.IsSome)
      {
        throw new System.Exception("impossible");
      }
      return Types.encodings[model.xerCatalogEncodingIdx].name;
    }

    internal static Msg analysisSetEncodingNameChanged<a>(string name, Tuple<a, OpenProjectModel> args)
    {
      FSharpValueOption<int> encodingIdx = Types.tryGetEncodingIdxByName(name);
      if (encodingIdx.IsSome)
      {
        return Msg.NewUpdateAnalysisSetEncodingIdx(encodingIdx.Item);
      }
      return Msg.NoOp;
    }

    internal static string analysisSetEncodingName<a>(Tuple<a, OpenProjectModel> args)
    {
      OpenProjectModel model = args.Item2;
      return Types.encodings[model.currentEncodingIdx].name;
    }

    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Persistence
    {

      [Serializable]
      [CompilationMapping(SourceConstructFlags.RecordType)]
      public sealed partial class SerializedDatasetInfo : IEquatable<SerializedDatasetInfo>, IStructuralEquatable
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Guid? ChangeIdentifier;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string Notes;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int? CodePage;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DateTime? DateCreated;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DateTime? DateUpdated;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<int, int, int> DataAnalysisImportMetadata;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<int, int, int> AnalysisChainImportMetadata;
      }

      internal static int hashSerializedDatasetInfo(IEqualityComparer comp, SerializedDatasetInfo info)
      {
        int num = 0;
        {
          int i = -1640531527;
          Tuple<int, int, int> tuple = info.AnalysisChainImportMetadata;
          int item = tuple.Item1;
          int item2 = tuple.Item2;
          int item3 = tuple.Item3;
          int num2 = ((item << 5) + item) ^ item2;
          num = i + ((((num2 << 5) + num2) ^ item3) + ((num << 6) + (num >> 2)));
        }
        {
          int i = -1640531527;
          Tuple<int, int, int> tuple = info.DataAnalysisImportMetadata;
          int item = tuple.Item1;
          int item2 = tuple.Item2;
          int item3 = tuple.Item3;
          int num2 = ((item << 5) + item) ^ item2;
          num = i + ((((num2 << 5) + num2) ^ item3) + ((num << 6) + (num >> 2)));
        }
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime?>(comp, info.DateUpdated) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime?>(comp, info.DateCreated) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int?>(comp, info.CodePage) + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((((object)info.Notes) == null ? 0 : ((object)info.Notes).GetHashCode()) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid?>(comp, info.ChangeIdentifier) + ((num << 6) + (num >> 2)));
        return num;
      }
      
      [CompilationArgumentCounts(new int[] { 1, 1 })]
      internal static int compareSerializedSnapshots(SerializedSnapshot snapshot1, SerializedSnapshot snapshot2)
      {
        return LanguagePrimitives.HashCompare.GenericComparisonIntrinsic<ValueTuple<DateTime, string>>(new ValueTuple<DateTime, string>(snapshot1.dataDate.Value, snapshot1.projectId), new ValueTuple<DateTime, string>(snapshot2.dataDate.Value, snapshot2.projectId));
      }

      [CompilationArgumentCounts(new int[] { 1, 1 })]
      internal static int compareProjectInfoWithSerializedSnapshot(Types.ProjectInfoSDA projectInfo, SerializedSnapshot snapshot)
      {
        return LanguagePrimitives.HashCompare.GenericComparisonIntrinsic<ValueTuple<DateTime, string>>(new ValueTuple<DateTime, string>(projectInfo.DataDate, projectInfo.ProjectId), new ValueTuple<DateTime, string>(snapshot.dataDate.Value, snapshot.projectId));
      }

      internal static StoredDataset[] loadAllStoredDatasets(string persistenceRoot)
      {
        List<StoredDataset> list = new List<StoredDataset>();
        
        // tryParseGuid: string -> Guid voption
        FSharpFunc<string, FSharpValueOption<Guid>> tryParseGuid = UtilFs.General.tryParseGuid;
        const String prefix = "dataset_";

        foreach (var datasetPath in Directory.GetDirectories(persistenceRoot, prefix + "*"))
        {
          var datasetPathName = new DirectoryInfo(datasetPath).Name;
          if (datasetPathName.Length <= prefix.Length)
          {
            continue;
          }
          
          var guidComponent = datasetPathName.Substring(prefix.Length);
          
          if (tryParseGuid.Invoke(guidComponent).IsSome)
          {
            var metaFilePath = Path.Combine(datasetPath, "info");
            try
            {
              var deserialized = JsonConvert.DeserializeObject<SerializedDatasetInfo>(File.ReadAllText(metaFilePath));

              if (deserialized.IsMissingRequiredData)
              {
                continue;
              }
              
              FSharpValueOption<int> encodingIdx = deserialized.CodePage.HasValue ? Types.tryGetEncodingIdxByCodePage(deserialized.CodePage.Value) : FSharpValueOption<int>.NewValueSome(DatasetManagement.defaultEncodingIndex);
              if (encodingIdx.IsSome)
              {
                list.Add(new StoredDataset(
                  deserialized.ChangeIdentifier.Value,
                  Interlocked.Increment(ref DatasetManagement.counter),
                  datasetPath,
                  encodingIdx.Item,
                  deserialized.Notes,
                  deserialized.DateCreated.Value,
                  deserialized.DateUpdated.Value,
                  deserialized.DataAnalysisImportMetadata ?? new Tuple<int, int, int>(0, 0, 0),
                  deserialized.AnalysisChainImportMetadata ?? new Tuple<int, int, int>(0, 0, 0)));
              }
              else
              {
                Framework.Log.Warning("code page {codePage} not found in serialized dataset", deserialized.CodePage);
              }
            }
            catch (Exception)
            {
            }
          }
          else
          {
            continue;
          }
        }
        
        return list.ToArray();
      }

#if DA_PERSISTENCE_OTHER_MODEL // written against another shape of OpenProjectModel (openedFolder, datasetPath, notes, activeChainRef, isLoadingStoredDataset, ... and `with`), which the model does not declare: see README, "Dataset dialog"
      public static Task<OpenProjectModel> loadOpenProjectModel(Types.ApplicationContext appCtx, OpenProjectModel model)
      {
        return Task.FromResult(model with
        {
          isLoadingStoredDataset = true,
        });
      }
#endif

      internal static Types.ProjectInfoSDA makeProjectInfoFromSerializedSnapshot(Encoding fileEncoding, string xerFilePath, SerializedSnapshot serializedSnapshot)
      {
        return new Types.ProjectInfoSDA(
          -1,
          xerFilePath,
          fileEncoding,
          serializedSnapshot.projectId,
          serializedSnapshot.projectName,
          serializedSnapshot.dataDate.Value,
          FSharpValueOption<DateTime>.NewValueSome(serializedSnapshot.dataDate.Value),
          FSharpValueOption<DateTime>.ValueNone,
          FSharpValueOption<DateTime>.ValueNone,
          FSharpValueOption<DateTime>.ValueNone,
          FSharpValueOption<int>.ValueNone,
          CriticalPathType.NewTotalFloatMinutesAtMost(0),
          false,
          false,
          new Dictionary<int, ProjectInfo>());
      }

      internal static OpenedSnapshot[] mergeOpenedSnapshotsAndSerializedSnapshots(
        List<int> missingSnapshotIds,
        Encoding fileEncoding,
        HashSet<int> inactiveIds,
        List<OpenedSnapshot> mergeBuffer,
        FSharpRef<int> nextNodeId,
        String xerFilePath,
        OpenedSnapshot[] existing, // sorted asc
        SerializedSnapshot[] serialized) // sorted asc
      {
        mergeBuffer.Clear();
        
        int existingIdx = 0;
        int serializedIdx = 0;
        while (existingIdx < existing.Length || serializedIdx < serialized.Length)
        {
          if (existingIdx == existing.Length)
          {
            // input exhausted: existing[], not serialized[]
            
            for (int idx = serializedIdx; idx < serialized.Length; ++idx)
            {
              if (serialized[idx].isActive.Value)
              {
                var dummyProjectInfo = makeProjectInfoFromSerializedSnapshot(fileEncoding, xerFilePath, serialized[idx]);
                var opened = new OpenedSnapshot(nextNodeId.Value++, dummyProjectInfo, ValueOption.OfNullable<DateTime>(serialized[idx].lastSuccessfulLoadTime), ValueOption.OfNullable<DateTime>(serialized[idx].rdaConversionTime));
                
                mergeBuffer.Add(opened);
                missingSnapshotIds.Add(opened.nodeId);
              }
            }

            // consumed [serialized]
            serializedIdx = serialized.Length;
          }
          else if (serializedIdx == serialized.Length)
          {
            // input exhausted: serialized[], not existing[]
            for (int idx = existingIdx; idx < existing.Length; ++idx)
            {
              mergeBuffer.Add(existing[idx]);
            }

            // consumed [existing]
            existingIdx = existing.Length;
          }
          else
          {
            OpenedSnapshot existingSnapshot = existing[existingIdx];
            SerializedSnapshot serializedSnapshot = serialized[serializedIdx];
            
            int cmp = compareProjectInfoWithSerializedSnapshot(existingSnapshot.projectInfo, serializedSnapshot);
          
            if (cmp < 0)
            {
              // prefix(existing)
              mergeBuffer.Add(existingSnapshot);
              ++existingIdx;
            }
            else if (cmp == 0)
            {
              // both existing
              // update
            
              mergeBuffer.Add(new OpenedSnapshot(
                existingSnapshot.nodeId,
                existingSnapshot.projectInfo,
                existingSnapshot.lastSuccessfulLoadTime.IsSome ? existingSnapshot.lastSuccessfulLoadTime : ValueOption.OfNullable<DateTime>(serializedSnapshot.lastSuccessfulLoadTime),
                existingSnapshot.rdaConversionTime.IsSome ? existingSnapshot.rdaConversionTime : ValueOption.OfNullable<DateTime>(serializedSnapshot.rdaConversionTime)));
              if (!serializedSnapshot.isActive.Value)
              {
                _ = inactiveIds.Add(existingSnapshot.nodeId);
              }

              // consumed [existing, serialized]
              ++existingIdx;
              ++serializedIdx;
            }
            else
            {
              // prefix(serialized)
              if (serializedSnapshot.isActive.Value)
              {
                var dummyProjectInfo = makeProjectInfoFromSerializedSnapshot(fileEncoding, xerFilePath, serializedSnapshot);
                var opened = new OpenedSnapshot(nextNodeId.Value++, dummyProjectInfo, ValueOption.OfNullable<DateTime>(serializedSnapshot.lastSuccessfulLoadTime), ValueOption.OfNullable<DateTime>(serializedSnapshot.rdaConversionTime));
            
                mergeBuffer.Add(opened);
                missingSnapshotIds.Add(opened.nodeId);
              }
          
              // consumed [serialized]
              ++serializedIdx;
            }
          }
        }
        
        return mergeBuffer.ToArray();
      }

#if DA_PERSISTENCE_OTHER_MODEL // reads `openedFileProjects` and `OpenedXerFile.EncodingIdx` of another model shape; only the other-model loader below calls it
      // merge opened and serialized
      internal static IOpenedDatasetNode applyRecordedXerFilesToOpenedDatasetNode(
        OpenProjectModel projectModel,
        HashSet<string> serializedInactiveFolderPaths,
        Dictionary<string, ValueTuple<bool, SerializedSnapshot[]>> serializedXerFilesLookup,
        List<int> missingSnapshotIds,
        Encoding fileEncoding,
        HashSet<int> inactiveIds,
        List<OpenedSnapshot> mergeBuffer,
        FSharpRef<int> nextNodeId,
        IOpenedDatasetNode node)
      {
        switch(node)
        {
          case OpenedFolder f:
            {
              if (serializedInactiveFolderPaths.Contains(f.normalizedPath))
              {
                _ = inactiveIds.Add(f.nodeId);
              }
              return new OpenedFolder(
                f.nodeId,
                f.normalizedPath,
                f.displayPath,
                Array.ConvertAll(f.children, child => applyRecordedXerFilesToOpenedDatasetNode(
                  projectModel,
                  serializedInactiveFolderPaths,
                  serializedXerFilesLookup,
                  missingSnapshotIds,
                  fileEncoding,
                  inactiveIds,
                  mergeBuffer,
                  nextNodeId,
                  child)));
            }
          
          case OpenedXerFile f:
            {
              if (projectModel.openedFileProjects.ContainsKey(f.nodeId))
              {
                // opened xer files shouldn't need any serialized info
                return f;
              }
              
              FSharpValueOption<ValueTuple<bool, SerializedSnapshot[]>> lookup = UtilFs.General.__neced109b72586d28fcac4bd5(serializedXerFilesLookup, f.path);
              if (lookup.IsSome)
              {
                var (xerFileActive, sortedSerializedSnapshots) = lookup.Item;
                serializedXerFilesLookup.Remove(f.path);
                if (!xerFileActive)
                {
                  _ = inactiveIds.Add(f.nodeId);
                }

                ArrayModule.SortInPlaceWith(FuncConvert.FromFunc<SerializedSnapshot, SerializedSnapshot, int>(compareSerializedSnapshots), sortedSerializedSnapshots);
                
                var opened = mergeOpenedSnapshotsAndSerializedSnapshots(
                  missingSnapshotIds,
                  fileEncoding,
                  inactiveIds,
                  mergeBuffer,
                  nextNodeId,
                  f.path,
                  f.snapshots,
                  sortedSerializedSnapshots);

                return new OpenedXerFile(f.nodeId, f.path, f.EncodingIdx, opened);
              }
              
              return node;
            }
        }
        
        throw new System.Exception("impossible");
      }
#endif

      internal static void collectInactiveIds(
        HashSet<string> serializedInactiveFolderPaths,
        Dictionary<string, ValueTuple<bool, SerializedSnapshot[]>> serializedXerFilesLookup,
        HashSet<int> inactiveIds,
        IOpenedDatasetNode node)
      {
        switch (node)
        {
          case OpenedFolder f:
          {
            if (serializedInactiveFolderPaths.Contains(f.normalizedPath))
            {
              _ = inactiveIds.Add(f.nodeId);
            }
            int msn = 0;
            while (msn < f.children.Length)
            {
              collectInactiveIds(
                serializedInactiveFolderPaths,
                serializedXerFilesLookup,
                inactiveIds,
                f.children[msn]);

              ++msn;
            }
          }
            break;
            
          case OpenedXerFile f:
          {
            FSharpValueOption<ValueTuple<bool, SerializedSnapshot[]>> lookup = UtilFs.General.__neced109b72586d28fcac4bd5(serializedXerFilesLookup, f.path);
            if (lookup.IsSome)
            {
              if (!lookup.Item.Item1)
              {
                _ = inactiveIds.Add(f.nodeId);
              }
            }
          }
            return;
            
          default:
            throw new System.Exception("impossible");
        }
      }
      
#if DA_PERSISTENCE_OTHER_MODEL // written against another shape of OpenProjectModel (openedFolder, datasetPath, notes, activeChainRef, isLoadingStoredDataset, ... and `with`), which the model does not declare: see README, "Dataset dialog"
      public static Task<OpenProjectModel> loadStoredDataset(int storedDatasetIdx, CancellationToken ct, OpenProjectModel openProjectModel)
      {
        return Task.FromResult(openProjectModel with
        {
          isLoadingStoredDataset = true
        });
      }
#endif

      public static async Task<Unit> saveStoredDataset(StoredDataset dataset)
      {
        // do nothing to re-named, soon-to-be-removed setting files
        if (dataset.IsMissingRequiredData)
        {
          return default;
        }

        var fileData = JsonConvert.SerializeObject(new
        {
          ChangeIdentifier = dataset.id,
          Notes = dataset.name,
          CodePage = Types.encodings[dataset.encodingIdx].encoding.CodePage,
          DateCreated = dataset.firstLoad,
          DateUpdated = dataset.lastLoad,
          DataAnalysisImportMetadata = dataset.createdVersion,
          AnalysisChainImportMetadata = dataset.migratedVersion
        });

        await File.WriteAllTextAsync(Path.Combine(dataset.path, dataset.DatasetInfoFileName), fileData);

        return default;
      }

      // `isRoot` stays true until we find a single folder that isn't root
      internal static void gatherSerializableDatasetInfo(
        OpenProjectModel openProjectModel,
        List<string> rootFolders,
        List<ValueTuple<string, SerializedSnapshot[]>> rootXerFiles,
        List<ValueTuple<string, bool?, SerializedSnapshot[]>> nestedXerFiles,
        List<string> inactiveNestedFolders,
        IOpenedDatasetNode node,
        bool isRoot)
      {
        switch (node)
        {
          case OpenedFolder f:
            if (isRoot)
            {
              rootFolders.Add(f.normalizedPath);
            }
            else if (openProjectModel.inactiveNodes.Contains(f.nodeId))
            {
              inactiveNestedFolders.Add(f.normalizedPath);
            }
          
            foreach (var child in f.children)
            {
              gatherSerializableDatasetInfo(
                openProjectModel,
                rootFolders,
                rootXerFiles,
                nestedXerFiles,
                inactiveNestedFolders,
                child,
                false);
            }
            break;
          
          case OpenedXerFile f:
            SerializedSnapshot[] serialized = Array.ConvertAll(f.snapshots, x => new SerializedSnapshot(
              x.projectInfo.ProjectId,
              x.projectInfo.ProjectName,
              new DateTime?(x.projectInfo.DataDate),
              new bool?(!openProjectModel.inactiveNodes.Contains(x.nodeId)),
              ValueOption.ToNullable<DateTime>(x.lastSuccessfulLoadTime),
              ValueOption.ToNullable<DateTime>(x.rdaConversionTime)));
            
            if (isRoot)
            {
              rootXerFiles.Add((f.path, serialized));
            }
            else
            {
              bool isActive = !openProjectModel.inactiveNodes.Contains(f.nodeId);
              nestedXerFiles.Add((f.path, new bool?(isActive), serialized));
            }
            break;

          default:
            throw new System.Exception("impossible");
        }
      }

      public static async Task<Unit> saveDataset(StoredDataset storedDataset, OpenProjectModel openProjectModel)
      {
        try
        {
          // collect all root folders and root xer files
          
          List<string> serializableRootFolders = new List<string>();
          List<ValueTuple<string, SerializedSnapshot[]>> serializableRootXerFiles = new List<ValueTuple<string, SerializedSnapshot[]>>();
          List<ValueTuple<string, bool?, SerializedSnapshot[]>> serializableNestedXerFiles = new List<ValueTuple<string, bool?, SerializedSnapshot[]>>();
          List<string> inactiveNestedFolders = new List<string>();

          foreach (var root in openProjectModel.rootNodes) gatherSerializableDatasetInfo(
            openProjectModel,
            serializableRootFolders,
            serializableRootXerFiles,
            serializableNestedXerFiles,
            inactiveNestedFolders,
            root,
            true);
        
          var toSerialize = new
          {
            ChangeIdentifier = storedDataset.id,
            Path = storedDataset.path,
            Notes = storedDataset.name,
            DateCreated = storedDataset.firstLoad,
            DateUpdated = storedDataset.lastLoad,
            CodePage = Types.encodings[storedDataset.encodingIdx].encoding.CodePage,
            DataAnalysisImportMetadata = storedDataset.createdVersion,
            AnalysisChainImportMetadata = storedDataset.migratedVersion,
            RootFolders = serializableRootFolders.ToArray(),
            InactiveFolders = inactiveNestedFolders.ToArray(),
            RootXerFiles = serializableRootXerFiles.ToArray(),
            NestedXerFiles = serializableNestedXerFiles.ToArray()
          };

          await File.WriteAllTextAsync(Path.Combine(storedDataset.path, UiGlobals.savedDatasetFileName), JsonConvert.SerializeObject(toSerialize));

          return default;
        }
        catch (Exception err)
        {
          Framework.Log.Error(err, "error saving dataset");
          throw;
        }
      }

#if DA_PERSISTENCE_OTHER_MODEL // written against another shape of OpenProjectModel (openedFolder, datasetPath, notes, activeChainRef, isLoadingStoredDataset, ... and `with`), which the model does not declare: see README, "Dataset dialog"
      public static async Task<ValueTuple<StoredDataset, OpenProjectModel>> createOrPromoteCurrentDataset(string persistenceRoot, OpenProjectModel openProjectModel)
      {
        var newChangeIdentifier = Guid.NewGuid();
        var rootDir = Path.Combine(persistenceRoot, $"dataset_{newChangeIdentifier.ToString()}");
        var ts = DateTime.Now;

        var encodingIdx = openProjectModel.encodingIdx;

        Directory.CreateDirectory(rootDir);

        IOpenedDatasetNode fixIds(IOpenedDatasetNode node)
        {
          switch (node)
          {
            case OpenedFolder f:
              return new OpenedFolder(
                Interlocked.Increment(ref DatasetManagement.counter),
                Path.Combine(rootDir, f.displayPath),
                f.displayPath,
                Array.ConvertAll(f.children, fixIds));

            case OpenedXerFile f:
              return new OpenedXerFile(
                Interlocked.Increment(ref DatasetManagement.counter),
                f.path,
                encodingIdx,
                new OpenedSnapshot[0]);

            default:
              throw new System.Exception("impossible");
          }
        }

        var newDatasetRoot = (OpenedFolder)fixIds(openProjectModel.openedFolder);
        var newProject = openProjectModel with
        {
          changeIdentifier = FSharpValueOption<Guid>.NewValueSome(newChangeIdentifier),
          datasetPath = rootDir,
          openedFolder = newDatasetRoot,
          encodingIdx = encodingIdx,
          activeContainerRef = openProjectModel.activeContainerRef,
          activeChainRef = openProjectModel.activeChainRef,
          savedActiveContainerRef = openProjectModel.activeContainerRef,
          savedActiveChainRef = openProjectModel.activeChainRef,
          inactiveFolderIds = new HashSet<int>(),
          inactiveFileProjectIds = new HashSet<int>(),
          openedFolderProjectList = openedFolderProjectList(newDatasetRoot),
          openedFileProjects = openedFileProjectDictEmpty(),
          openedProjects = new(),
          notes = openProjectModel.notes,
          dateCreated = FSharpOption<DateTime>.Some(ts),
          dateUpdated = FSharpOption<DateTime>.Some(ts),
          dataAnalysisImportMetadata = new Tuple<int, int, int>(0, 0, 0),
          analysisChainImportMetadata = new Tuple<int, int, int>(0, 0, 0),
          isImportingDataset = false,
          isLoadingStoredDataset = false,
          indexedXerFileVersions = loadIndexedXerFileVersionsIntoMemory()
        };

        var newStoredDataset = new StoredDataset(
          newChangeIdentifier,
          newDatasetRoot.nodeId,
          newProject.datasetPath,
          newProject.encodingIdx,
          newProject.notes,
          ts,
          ts,
          new Tuple<int, int, int>(0, 0, 0),
          new Tuple<int, int, int>(0, 0, 0));

        await saveDataset(newStoredDataset, newProject);
        return (newStoredDataset, newProject);
      }

      
      public static async Task<int> archiveStoredDataset(string persistenceRoot, int idx, OpenProjectModel openProjectModel)
      {
        if (openProjectModel.openedFolder.Id == idx)
        {
          // file level:
          //   datasetMetaFile,
          //
          // folder level:
          //   the whole tree gets moved into __archive__

          void archiveDatasetDirectory(DirectoryInfo rootDirInfo)
          {
            if (!rootDirInfo.Exists)
            {
              return;
            }

            var metaFileInfo = new FileInfo(Path.Combine(rootDirInfo.FullName, UiGlobals.savedDatasetMetaFileName));
            if (metaFileInfo.Exists)
            {
              metaFileInfo.Delete();
            }
            else
            {
              throw new System.Exception("todo: log probably weird state");
            }

            var archiveRootFullName = Path.Combine(persistenceRoot, persistenceArchiveDirName, rootDirInfo.Name);
            var archiveRootDirInfo = Directory.CreateDirectory(archiveRootFullName);
            foreach (var dir in rootDirInfo.EnumerateDirectories())
            {
              Directory.Move(dir.FullName, Path.Combine(archiveRootDirInfo.FullName, dir.Name));
            }

            foreach (var file in rootDirInfo.EnumerateFiles())
            {
              try
              {
                File.Move(file.FullName, Path.Combine(archiveRootDirInfo.FullName, file.Name));
              }
              catch (Exception err)
              {
                Framework.Log.Warning(err, "{@LogicalSource}: weird edge case where populating archived dataset failed", "archiveStoredDataset");
              }
            }

            if (rootDirInfo.GetFileSystemInfos().Length != 0)
            {
              Framework.Log.Warning("{@LogicalSource}: weird edge case where archived dataset had files not moved", "archiveStoredDataset");
            }

            rootDirInfo.Delete();
          }

          Framework.Log.Information("archiving stored dataset (id: {Id})", idx);
          archiveDatasetDirectory(new DirectoryInfo(openProjectModel.datasetPath));

          // then force the UI to get a new one.
          return -1;
        }

        Framework.Log.Warning("{@LogicalSource}: idx mismatch", "archiveStoredDataset");
        return openProjectModel.openedFolder.Id;
      }
#endif
    }
  }
}
