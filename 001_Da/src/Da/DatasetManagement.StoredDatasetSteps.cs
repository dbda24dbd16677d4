using Controls;
using static Da.DelayCalculation;
using Elmish;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Drarotro;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using static Da.Types;
using UtilFs.Collections;
using Newtonsoft.Json;
using FSharp.Control.Tasks;
using OfficeOpenXml;
using System.Windows;

namespace Da {
    public static partial class DatasetManagement {
        internal static Tuple<OpenProjectModel, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> onBrowseForFilesCompleted(Msg msg, OpenProjectModel model, Unit unitVar) {
            var _msg = (Msg.BrowseForFilesCompleted)msg;
            var optionalFiles = _msg.item;
            if (optionalFiles is null) return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
            else {
                var FilesOpt = optionalFiles;

                var files = FilesOpt.Value.Select(f => (f, PathType.Unknown)).ToArray();

                var cmd = Cmd.OfAsync.either(FuncConvert.FromFunc((Unit _) => AddBrowsedPathsAsync(files, model)),
                                             null,
                                             FuncConvert.FromFunc<OpenProjectModel, Msg>(PathsAdded),
                                             FuncConvert.FromFunc<Exception, Msg>(ErrorOccurred));

                var statusMsg = $"Processing {files.Length} file(s)/folder(s)...";

                return Tuple.Create(new OpenProjectModel(model.database,
                                                         model.rootNodes,
                                                         model.inactiveNodes,
                                                         model.nextNodeId,
                                                         model.alignActivities,
                                                         model.storageErrors,
                                                         model.dataErrors,
                                                         model.hasNameBeenEdited,
                                                         model.analysisSetName,
                                                         model.isBusy,
                                                         model.isQuickLoadRequested,
                                                         FSharpOption<string>.Some(statusMsg),
                                                         model.nodeStats,
                                                         model.storedDatasets,
                                                         model.selectedStoredDatasetIdx,
                                                         model.storedDatasetsListBoxController,
                                                         model.storedDatasetsSearchProvider,
                                                         model.loadedDataset,
                                                         model.unalignedActivityItems,
                                                         model.rdaConversionItems,
                                                         model.xerCatalogModel,
                                                         model.xerCatalogEncodingIdx,
                                                         model.scheduleMergeViewModel,
                                                         model.scheduleMergeEncodingIdx,
                                                         model.defaultEncodingIdx,
                                                         model.defaultEncodingIdx), cmd);
            }
        }

        internal static FSharp.Control.Tasks.TaskBuilder.Step<OpenProjectModel> loadStoredDatasetStep(OpenProjectModel model, int idx, System.Threading.CancellationToken ct, Unit _arg4) {

            if (ct.IsCancellationRequested) return FSharp.Control.Tasks.TaskBuilder.Step<OpenProjectModel>.NewReturn(model);
            return FSharp.Control.Tasks.TaskBuilder.Step<OpenProjectModel>.NewReturnFrom(Persistence.loadStoredDataset(idx,

                                                                                                                        ct,
                                                                                                                        model));
        }

        internal static Task<FSharpOption<OpenProjectModel>> loadStoredDatasetTask(OpenProjectModel model, int idx, Unit unitVar0) =>
            FSharp.Control.Tasks.TaskBuilder.run(FuncConvert.FromFunc((Unit _) => loadStoredDatasetStep(model,
                                                                                                          idx,
                                                                                                          System.Threading.CancellationToken.None,
                                                                                                          null)))
                                            .ContinueWith(t => FSharpOption<OpenProjectModel>.Some(t.Result));

        internal static Tuple<OpenProjectModel, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> saveUserDefaultEncoding(OpenProjectModel model, Unit unitVar) {
            var selectedEncodingIdx = (model.xerCatalogModel.IsSome, model.scheduleMergeViewModel.IsSome) switch {
                                          (false, true) => model.scheduleMergeEncodingIdx,
                                          (false, false) => model.defaultEncodingIdx,
                                          (true, true) => throw new Exception("impossible"),
                                          (true, false) => model.xerCatalogEncodingIdx
                                      };

            Database.tryWriteGlobalSetting(model.database,

                                           UserDefaultEncodingCodePageSetting,

                                           encodings[selectedEncodingIdx].encoding.CodePage.ToString());

            var newModel = new OpenProjectModel(model.database,
                                                model.rootNodes,
                                                model.inactiveNodes,
                                                model.nextNodeId,
                                                model.alignActivities,
                                                model.storageErrors,
                                                model.dataErrors,
                                                model.hasNameBeenEdited,
                                                model.analysisSetName,
                                                model.isBusy,
                                                model.isQuickLoadRequested,
                                                model.processingMessage,
                                                model.nodeStats,
                                                model.storedDatasets,
                                                model.selectedStoredDatasetIdx,
                                                model.storedDatasetsListBoxController,
                                                model.storedDatasetsSearchProvider,
                                                model.loadedDataset,
                                                model.unalignedActivityItems,
                                                model.rdaConversionItems,
                                                model.xerCatalogModel,
                                                model.xerCatalogEncodingIdx,
                                                model.scheduleMergeViewModel,
                                                model.scheduleMergeEncodingIdx,
                                                model.defaultEncodingIdx,
                                                selectedEncodingIdx);

            return Tuple.Create(newModel, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
        }

#if DA_OTHER_LOAD_DESIGN // reads appCtx.dbPool, StoredDataset.projects/schedules and LoadedDataset.calculateUnalignedActivities/getNewSnapshots that the program does not declare; the load goes through DaCs.Shared's StartDatasetLoad and ProcessSnapshotsStep: see README, "Dataset dialog"
        internal static FSharp.Control.Tasks.TaskBuilder.Step<Tuple<StoredDataset, string, LoadedDataset, Dictionary<int, int[]>>> createOrPromoteDatasetStep(ApplicationContext appCtx, OpenProjectModel model, LoadedDataset loadedDataset, HashSet<int> newSnapshots, Unit _arg7) {
            var createOrPromoteTask = Persistence.createOrPromoteCurrentDataset(appCtx.dbPool,

                                                                                model);

            var continuation = FuncConvert.FromFunc((ValueTuple<StoredDataset, OpenProjectModel> n) =>
                FSharp.Control.Tasks.TaskBuilder.Step<Tuple<StoredDataset, string, LoadedDataset, Dictionary<int, int[]>>>.NewReturn(new Tuple<StoredDataset, string, LoadedDataset, Dictionary<int, int[]>>(n.Item1,

                                                                                                                                                                                                        model.processingMessage.Value,

                                                                                                                                                                                                        loadedDataset,

                                                                                                                                                                                                        LoadedDataset.calculateUnalignedActivities(model.rootNodes,

                                                                                                                                                                                                                                                   n.Item1.projects,

                                                                                                                                                                                                                                                   n.Item1.schedules,

                                                                                                                                                                                                                                                   newSnapshots))));

            return FSharp.Control.Tasks.TaskBuilder.BindS.op_GreaterGreaterEquals<ValueTuple<StoredDataset, OpenProjectModel>, Tuple<StoredDataset, string, LoadedDataset, Dictionary<int, int[]>>>(FSharp.Control.Tasks.TaskBuilder.BindS.Priority1,
                                                                                                                                                                                                  createOrPromoteTask).Invoke(continuation);
        }

        internal static FSharp.Control.Tasks.TaskBuilder.Step<Tuple<StoredDataset, string, LoadedDataset, Dictionary<int, int[]>>> waitForPendingSaveStep(ApplicationContext appCtx, OpenProjectModel model, LoadedDataset loadedDataset, HashSet<int> newSnapshots, Unit _arg6) {
            var awaiter = saveDatasetDebouncer.Processing.GetAwaiter();
            if (awaiter.IsCompleted) {
                awaiter.GetResult();
                return createOrPromoteDatasetStep(appCtx,

                                                  model,

                                                  loadedDataset,

                                                  newSnapshots

                                                  ,

                                                  null);
            }
            return FSharp.Control.Tasks.TaskBuilder.Step<Tuple<StoredDataset, string, LoadedDataset, Dictionary<int, int[]>>>.NewAwait(awaiter,
                                                                                                                                      FuncConvert.FromFunc((Unit _) => {
                                                                                                                                          awaiter.GetResult();
                                                                                                                                          return createOrPromoteDatasetStep(appCtx,
                                                                                                                                                                            model,
                                                                                                                                                                            loadedDataset,
                                                                                                                                                                            newSnapshots,
                                                                                                                                                                            null);
                                                                                                                                      }));
        }

        internal static Task<Tuple<StoredDataset, string, LoadedDataset, Dictionary<int, int[]>>> createOrPromoteDatasetTask(ApplicationContext appCtx, OpenProjectModel model, LoadedDataset loadedDataset, Unit unitVar0) => FSharp.Control.Tasks.TaskBuilder.run(FuncConvert.FromFunc((Unit _) =>
                                                                                                                                                                                                                                                                                      waitForPendingSaveStep(appCtx,
                                                                                                                                                                                                                                                                                                             model,
                                                                                                                                                                                                                                                                                                             loadedDataset,
                                                                                                                                                                                                                                                                                                             LoadedDataset.getNewSnapshots(appCtx.dbPool)
                                                                                                                                                                                                                                                                                                             ,
                                                                                                                                                                                                                                                                                                             null)));

#endif
        internal static Tuple<OpenProjectModel, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> onShowUnalignedActivitiesDialog(Msg msg, OpenProjectModel model, Unit unitVar) {
            var _msg = (Msg.ShowUnalignedActivitiesDialog)msg;
            var unalignedActivities = _msg._unalignedActivities;
            var storedDataset = _msg._storedDataset;
            var dataset = _msg._dataset;
            var datasetName = _msg._datasetName;
            List<SuperListBoxItem> items = new();
            foreach (var pair in unalignedActivities) {
                var totalUnalignedActivities = pair.Value.Length;
                if (totalUnalignedActivities == 0) continue;

                var p = dataset.schedules[pair.Key].Item2;

                var project = dataset.schedules[pair.Key].Item1;
                items.Add(new(items.Count, new { ActCount = totalUnalignedActivities, ProjectId = project.ProjectId, ProjectName = project.ProjectName }, -1, 0, false, false, false, false, false));
                int actsProcessed = 0;
                int j = 0;
                var sb = new StringBuilder();
                double remDur;
                while (j < pair.Value.Length && actsProcessed < 10) {
                    var unalignedActIdx = pair.Value[j];
                    var a = p.Activities.rawArrayUnsafe[unalignedActIdx];
                    sb = sb.Clear();
                    if (a.ActualStart.IsSome) {
                        var s = a.ActualStart.Item;
                        if (s.Minute != 0) {
                            sb = sb.Append($"act. start = {s}");
                        }
                    }
                    if (a.ActualFinish.IsSome) {
                        var f = a.ActualFinish.Item;
                        if (f.Minute != 0) {
                            if(sb.Length > 0) sb = sb.Append(", ");
                            sb = sb.Append($"act. finish = {f}");
                        }
                    }
                    if (a.RemainingDuration % 60 != 0) {
                        if (sb.Length > 0) sb = sb.Append(", ");
                        remDur = a.RemainingDuration / 60d;
                        sb = sb.Append($"rem. dur. = {remDur.ToString("N2")} hrs");
                    }
                    items.Add(new(items.Count, new { Code = a.Code, Name = a.Name, Reason = sb.ToString() }, -1, 1, false, false, false, false, false));
                    actsProcessed++;
                    j++;
                }
                if (actsProcessed < totalUnalignedActivities) items.Add(new(items.Count, totalUnalignedActivities - actsProcessed, -1, 2, false, false, false, false, false));
            }
            var newModel = new OpenProjectModel(model.database,
                                                model.rootNodes,
                                                model.inactiveNodes,
                                                model.nextNodeId,
                                                model.alignActivities,
                                                model.storageErrors,
                                                model.dataErrors,
                                                model.hasNameBeenEdited,
                                                model.analysisSetName,
                                                false,
                                                model.isQuickLoadRequested,
                                                null,
                                                model.nodeStats,
                                                model.storedDatasets,
                                                model.selectedStoredDatasetIdx,
                                                model.storedDatasetsListBoxController,
                                                model.storedDatasetsSearchProvider,
                                                FSharpValueOption<Tuple<StoredDataset, string, LoadedDataset>>.NewValueSome(Tuple.Create(storedDataset,
                                                                                                                                         datasetName,
                                                                                                                                         dataset)),
                                                FSharpValueOption<SuperListBoxItem[]>.NewValueSome(items.ToArray()),
                                                model.rdaConversionItems,
                                                model.xerCatalogModel,
                                                model.xerCatalogEncodingIdx,
                                                model.scheduleMergeViewModel,
                                                model.scheduleMergeEncodingIdx,
                                                model.defaultEncodingIdx,
                                                model.defaultEncodingIdx);
            return Tuple.Create(newModel, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
        }

        internal static Tuple<OpenProjectModel, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> onStoredDatasetReady(OpenProjectModel model, FSharpValueOption<Tuple<StoredDataset, string, LoadedDataset>> matchValue, Unit unitVar) {
            var tuple = matchValue.Item;
            var loadedDataset = matchValue.Item.Item3;
            Msg msg;
            if (loadedDataset.rdaActivityCounts.Length > 0) msg = Msg.NewShowRdaConversionDialog(tuple.Item1, tuple.Item2, tuple.Item3);
            else msg = Msg.NewExternal(ExternalMsg.NewDatasetLoaded(tuple.Item1, tuple.Item2, tuple.Item3));
            var cmd = Cmd.OfFunc.result(msg);
            var newModel = new OpenProjectModel(model.database,
                                                model.rootNodes,
                                                model.inactiveNodes,
                                                model.nextNodeId,
                                                model.alignActivities,
                                                model.storageErrors,
                                                model.dataErrors,
                                                model.hasNameBeenEdited,
                                                model.analysisSetName,
                                                model.isBusy,
                                                model.isQuickLoadRequested,
                                                model.processingMessage,
                                                model.nodeStats,
                                                model.storedDatasets,
                                                model.selectedStoredDatasetIdx,
                                                model.storedDatasetsListBoxController,
                                                model.storedDatasetsSearchProvider,
                                                model.loadedDataset,
                                                FSharpValueOption<SuperListBoxItem[]>.ValueNone,
                                                model.rdaConversionItems,
                                                model.xerCatalogModel,
                                                model.xerCatalogEncodingIdx,
                                                model.scheduleMergeViewModel,
                                                model.scheduleMergeEncodingIdx,
                                                model.defaultEncodingIdx,
                                                model.defaultEncodingIdx);
            return Tuple.Create(newModel, cmd);
        }

        internal static Tuple<OpenProjectModel, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> onShowRdaConversionDialog(Msg msg, OpenProjectModel model, Unit unitVar) {
            var _msg = (Msg.ShowRdaConversionDialog)msg;
            var storedDataset = _msg._storedDataset;
            var dataset = _msg.item3;
            var datasetName = _msg._datasetName;
            List<SuperListBoxItem> itemsAndInfos = new();
            foreach (var pair in dataset.rdaActivityCounts) {
                var project = dataset.schedules[pair.Item1].Item1;
                itemsAndInfos.Add(new(itemsAndInfos.Count, new { ActCount = pair.Item2, ProjectId = project.ProjectId, ProjectName = project.ProjectName }, -1, 0, false, false, false, false, false));
                var p = dataset.schedules[pair.Item1].Item2;
                int actsProcessed = 0;
                foreach (var a in p.Activities.rawArrayUnsafe.Where(a => a.ActivityType == ActivityType.ResourceDependent)) {
                    itemsAndInfos.Add(new(itemsAndInfos.Count, new { Code = a.Code, Name = a.Name }, -1, 1, false, false, false, false, false));
                    actsProcessed++;
                    if (actsProcessed >= 10) break;
                }
                if (actsProcessed < pair.Item2) itemsAndInfos.Add(new(itemsAndInfos.Count, pair.Item2 - actsProcessed, -1, 2, false, false, false, false, false));
            }
            var newModel = new OpenProjectModel(model.database,
                                                model.rootNodes,
                                                model.inactiveNodes,
                                                model.nextNodeId,
                                                model.alignActivities,
                                                model.storageErrors,
                                                model.dataErrors,
                                                model.hasNameBeenEdited,
                                                model.analysisSetName,
                                                false,
                                                model.isQuickLoadRequested,
                                                null,
                                                model.nodeStats,
                                                model.storedDatasets,
                                                model.selectedStoredDatasetIdx,
                                                model.storedDatasetsListBoxController,
                                                model.storedDatasetsSearchProvider,
                                                FSharpValueOption<Tuple<StoredDataset, string, LoadedDataset>>.NewValueSome(Tuple.Create(storedDataset, datasetName, dataset)),
                                                model.unalignedActivityItems,
                                                FSharpValueOption<SuperListBoxItem[]>.NewValueSome(itemsAndInfos.ToArray()),
                                                model.xerCatalogModel,
                                                model.xerCatalogEncodingIdx,
                                                model.scheduleMergeViewModel,
                                                model.scheduleMergeEncodingIdx,
                                                model.defaultEncodingIdx,
                                                model.defaultEncodingIdx);
            return Tuple.Create(newModel, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
        }

#if DA_OTHER_LOAD_DESIGN // reads an obfuscation history (ObfuscationState, obfuscationHistory, readFirstSevenLinesFromFile) that the program does not declare; obfuscateFiles (DaCs.Shared closures) does the obfuscation: see README, "Dataset dialog"
        internal static Task<Tuple<string, int>> obfuscateEmailedProjObfuscationsTask(string[] files, string outputDir, Unit unitVar0) => Task.Run(() => {
                                                                                                                             int numOfEmailedProjObfuscationsReplacedWithCalcVals = 0;
                                                                                                                             for (int i = 0; i < files.Length; i++) {
                                                                                                                                 var file = files[i];

                                                                                                                                 var tuple = file.readFirstSevenLinesFromFile();
                                                                                                                                 switch (tuple.Item2) {
                                                                                                                                     case 0: continue;

                                                                                                                                     case 1:
                                                                                                                                         switch (file.determineObfuscationState(tuple.Item1)) {
                                                                                                                                             case ObfuscationState.Clean:
                                                                                                                                                 continue;

                                                                                                                                             case ObfuscationState.ManuallyObfuscated:
                                                                                                                                                 continue;

                                                                                                                                             case ObfuscationState.EmailedProjObfuscation:
                                                                                                                                                 var reader = new StreamReader(file, encodings[tuple.Item2].encoding);

                                                                                                                                                 using (reader) {
                                                                                                                                                     var outputFilePath = Path.Combine(outputDir, Path.GetFileName(file));
                                                                                                                                                     obfuscateFile(reader,

                                                                                                                                                                   outputFilePath,

                                                                                                                                                                   encodings[tuple.Item2].encoding,

                                                                                                                                                                   out var numOfActCalDatesReplacedFileInfo);

                                                                                                                                                     numOfEmailedProjObfuscationsReplacedWithCalcVals = numOfEmailedProjObfuscationsReplacedWithCalcVals + 1;

                                                                                                                                                     obfuscationHistory = obfuscationHistory.Add(file,

                                                                                                                                                                                                 new Drarotro.ObfuscationHistoryItem(numOfActCalDatesReplacedFileInfo,

                                                                                                                                                                                                                                      0

                                                                                                                                                                                                                                      ,

                                                                                                                                                                                                                                      0

                                                                                                                                                                                                                                      ,

                                                                                                                                                                                                                                      0

                                                                                                                                                                                                                                      ,

                                                                                                                                                                                                                                      0

                                                                                                                                                                                                                                      ,

                                                                                                                                                                                                                                      0

                                                                                                                                                                                                                                      ,

                                                                                                                                                                                                                                      0));
                                                                                                                                                 }

                                                                                                                                                 continue;
                                                                                                                                             default:
                                                                                                                                                 throw new Exception("impossible");
                                                                                                                                         }
                                                                                                                                 }
                                                                                                                             }
                                                                                                                             return Tuple.Create(File.ReadAllText(obfuscationHistoryWithFileNamesPath), numOfEmailedProjObfuscationsReplacedWithCalcVals);
                                                                                                                         });

#endif
        internal static Tuple<OpenProjectModel, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> onObfuscateEmailedProjObfuscations(OpenProjectModel model, string[] files, Unit unitVar) {
            try {
                var parentDir = Path.GetDirectoryName(files[0]);

                var outputDir = Path.Combine(parentDir, "SDA Obfuscated Files");

                var di = Directory.CreateDirectory(outputDir);

                var cmd = Cmd.OfAsync.either(new ObfuscateFilesAsync(files, outputDir),

                                             null,

                                             ObfuscateCompletedToMsg.Instance,

                                             ObfuscateErrorToMsg.Instance

                                            );

                var statusMsg = $"Obfuscating {files.Length} file(s) to folder \"{outputDir}\"...";

                var newModel = new OpenProjectModel(model.database,
                                                    model.rootNodes,
                                                    model.inactiveNodes,
                                                    model.nextNodeId,
                                                    model.alignActivities,
                                                    model.storageErrors,
                                                    model.dataErrors,
                                                    model.hasNameBeenEdited,
                                                    model.analysisSetName,
                                                    model.isBusy,
                                                    model.isQuickLoadRequested,
                                                    FSharpOption<string>.Some(statusMsg),
                                                    model.nodeStats,
                                                    model.storedDatasets,
                                                    model.selectedStoredDatasetIdx,
                                                    model.storedDatasetsListBoxController,
                                                    model.storedDatasetsSearchProvider,
                                                    model.loadedDataset,
                                                    model.unalignedActivityItems,
                                                    model.rdaConversionItems,
                                                    model.xerCatalogModel,
                                                    model.xerCatalogEncodingIdx,
                                                    model.scheduleMergeViewModel,
                                                    model.scheduleMergeEncodingIdx,
                                                    model.defaultEncodingIdx,
                                                    model.defaultEncodingIdx);
                return Tuple.Create(newModel, cmd);
            } catch (Exception ex) {
                var result = MessageBox.Show($"Could not access or create the obfuscation output folder in the parent folder of .xer file \"{files[0]}\".");
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
            }
        }
    }
}
