using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Drarotro;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;

namespace Da.Tests.Da
{
    /// Loading the snapshots the dataset dialog chose (the WPF-free part of `DelayCalculation.loadDataset`).
    public class DatasetManagementTests
    {
        /// <summary>
        /// Five days with 08:00-16:00 and two without hours: the 5 x 8 hours calendar. 40 hours is
        /// one working week.
        /// </summary>
        const string Week =
            "(0||DaysOfWeek()((0||1()())(0||2()((0||0(s|08:00|f|16:00)())))(0||3()((0||0(s|08:00|f|16:00)())))(0||4()((0||0(s|08:00|f|16:00)())))" +
            "(0||5()((0||0(s|08:00|f|16:00)())))(0||6()((0||0(s|08:00|f|16:00)())))(0||7()())))";

        /// One project at the data date with the chain A -> B of 40-hour tasks on a 5 x 8 hours calendar.
        static string Xer(string project, string dataDate) => string.Join("\r\n",
            "ERMHDR\t19.12\t2024-03-04\tProject\tadmin\tAdmin\tdbxDatabaseNoName\tProject Management\tUSD",
            "%T\tPROJECT",
            "%F\tproj_id\tproj_short_name\tclndr_id\tplan_start_date\tscd_end_date\tlast_recalc_date\tsched_retained_logic\tsched_calendar_on_relationship_lag\tsched_outer_depend_type\texport_flag",
            $"%R\t100\t{project}\t1\t2024-03-04 08:00\t2024-03-15 16:00\t{dataDate}\tY\trcal_Predecessor\tSD_Both\tY",
            "%T\tCALENDAR",
            "%F\tclndr_id\tdefault_flag\tclndr_name\tproj_id\tbase_clndr_id\tclndr_type\tday_hr_cnt\tweek_hr_cnt\tmonth_hr_cnt\tyear_hr_cnt\tclndr_data",
            $"%R\t1\tY\tStandard\t\t\tCA_Base\t8\t40\t172\t2000\t(0||CalendarData()({Week}(0||Exceptions()())))",
            "%T\tPROJWBS",
            "%F\twbs_id\tproj_id\tseq_num\tproj_node_flag\twbs_short_name\twbs_name\tparent_wbs_id",
            $"%R\t10\t100\t0\tY\t{project}\tProject\t",
            "%T\tTASK",
            "%F\ttask_id\tproj_id\twbs_id\tclndr_id\ttask_type\tstatus_code\ttask_code\ttask_name\tcomplete_pct_type\tact_start_date\tact_end_date\tremain_drtn_hr_cnt\ttarget_drtn_hr_cnt",
            "%R\t1001\t100\t10\t1\tTT_Task\tTK_NotStart\tA\tTask A\tCP_Drtn\t\t\t40\t40",
            "%R\t1002\t100\t10\t1\tTT_Task\tTK_NotStart\tB\tTask B\tCP_Drtn\t\t\t40\t40",
            "%T\tTASKPRED",
            "%F\ttask_pred_id\ttask_id\tpred_task_id\tproj_id\tpred_proj_id\tpred_type\tlag_hr_cnt",
            "%R\t1\t1002\t1001\t100\t100\tPR_FS\t0",
            "%E", "");

        /// The snapshot of the project of each XER file, as the dialog hands them to the load.
        static DelayCalculation.SnapshotToLoad[] snapshotsOf(params string[] paths) =>
            paths.Select((path, i) =>
            {
                // No encoding is given to the parser.
                XerFileProjects projects = XerParser.ParseProjectInfos(FSharpValueOption<Encoding>.ValueNone, path).ResultValue;
                // The snapshot id is the file's position in `paths`: week2 is 0 and week1 is 1.
                return new DelayCalculation.SnapshotToLoad(i, Helpers.convertToProjectInfoSDA(projects, projects.normalProjects.Single()), false);
            }).ToArray();

        /// Two XER files of a weekly update (the later one first) and the databases' metadata.
        static void withXers(Action<string[], Types.DatabaseMetadata> test)
        {
            string dir = Path.Combine(Path.GetTempPath(), "da-datasets-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            try
            {
                // The later file comes first, so the load has to sort by data date rather than
                // keep this order.
                string[] paths = { Path.Combine(dir, "week2.xer"), Path.Combine(dir, "week1.xer") };
                File.WriteAllText(paths[0], Xer("P1", "2024-03-11 08:00"));
                File.WriteAllText(paths[1], Xer("P1", "2024-03-04 08:00"));
                var database = new Types.DatabaseMetadata(
                    Database.getConnectionStrings(Path.Combine(dir, "sda"), Path.Combine(dir, "cache")),
                    Path.Combine(dir, "ps"), Path.Combine(dir, "sim"));
                test(paths, database);
            }
            finally
            {
                // The temp folder and all the XER files go, whatever the test's outcome.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void LoadingTheChosenSnapshotsGivesTheDatasetWithTheirSchedules()
        {
            withXers((paths, database) =>
            {
                var snapshots = snapshotsOf(paths);

                // The load is handed the snapshots in file order (week2, week1).
                var result = DelayCalculation.loadSnapshots(CancellationToken.None, database, snapshots);

                Assert.True(result.IsOk);
                var loaded = result.ResultValue;
                // In data-date order: week 1 (snapshot 1) first.
                Assert.Equal(new[] { 1, 0 }, loaded.snapshots.Select(s => s.SnapshotId));
                Assert.Equal(new[] { paths[1], paths[0] }, loaded.schedules.Select(s => s.Item1.ContainingFile));
                // Each schedule holds both tasks, A and B.
                Assert.All(loaded.schedules, s => Assert.Equal(2, s.Item2.Activities.rawArrayUnsafe.Length));
                // The base date is the day of the earliest data date, at midnight.
                Assert.Equal(new DateTime(2024, 3, 4), loaded.baseDate);
                Assert.False(loaded.shouldAlignActivities);
            });
        }

        [Fact]
        public void ASnapshotWhoseFileWasDeletedGivesItsLoadFailure()
        {
            withXers((paths, database) =>
            {
                var snapshots = snapshotsOf(paths);
                // The infos are read before the delete, so the failure arises when week2's
                // schedule is loaded.
                File.Delete(paths[0]);

                var result = DelayCalculation.loadSnapshots(CancellationToken.None, database, snapshots);

                Assert.True(result.IsError);
                // Only the deleted file fails. Week1 still loads.
                var (snapshot, failure) = Assert.Single(result.ErrorValue.failures);
                // The failure is paired with the very snapshot object that was handed in.
                Assert.Same(snapshots[0], snapshot);
                var parseError = Assert.IsType<DelayCalculation.LoadFailure.ParseError>(failure);
                Assert.IsType<XerParser.ParseScheduleError.FileNotFound>(parseError.item);
            });
        }

        /// A later snapshot whose activity A started at 08:20: the check lists A; the unify stage aligns it only when the
        /// user chose to (the program hands the choice on in the loaded dataset), putting its start on 08:00 and recording
        /// the start it replaced, and the report counts it.
        [Fact]
        public void AligningTheUnalignedActivitiesPutsTheirValuesOnTheHourAndTheReportCountsThem()
        {
            withXers((paths, database) =>
            {
                // A is now active from 08:20 on 4 March with 8 hours left: 20 minutes off the
                // hour.
                File.WriteAllText(paths[0], Xer("P1", "2024-03-11 08:00")
                    .Replace("TK_NotStart\tA\tTask A\tCP_Drtn\t\t\t40", "TK_Active\tA\tTask A\tCP_Drtn\t2024-03-04 08:20\t\t8"));
                var loaded = DelayCalculation.loadSnapshots(CancellationToken.None, database, snapshotsOf(paths)).ResultValue;
                var unaligned = new Dictionary<int, int[]>();
                // Every snapshot after the first in data-date order is marked.
                for (int i = 1; i < loaded.snapshots.Length; i++)
                    DatasetManagement.MarkNewSnapshot(loaded, new HashSet<int> { 0, 1 }, unaligned, i);

                DatasetManagement.getUnalignedActivities(loaded, unaligned);

                // unaligned[1] lists the indices of snapshot 1 (week 2). Its single entry is A.
                Assert.Equal("A", loaded.schedules[1].Item2.Activities.rawArrayUnsafe[Assert.Single(unaligned[1])].Code);
                DelayCalculation.PartitionedDataset analyze(bool align)
                {
                    // The loaded dataset unchanged apart from the align choice.
                    var chosen = new DelayCalculation.LoadedDataset(loaded.snapshots, loaded.schedules, loaded.baseDate, loaded.snapshotsWithConvertedRdas,
                        loaded.earliestExternalDates, loaded.rdaActivityCounts, align, loaded.parseTime, loaded.cycleDetectionTime, loaded.loadTime);
                    var token = CancellationToken.None;
                    var noProgress = FuncConvert.FromAction<int>(_ => { });
                    var parameters = new Simulation.SimulationParameters(global::Drarotro.Scheduling.Engine.BackwardPassTarget.ProjectFinish, 0,
                        Simulation.ActivityProgressMode.CappedRDReductions, false, false);
                    var unified = DelayCalculation.unifyDataset(token, noProgress, chosen);
                    var diffed = DelayCalculation.diffDataset(token, noProgress, parameters.treatIrregularActualsAsProgress, unified);
                    var customized = DelayCalculation.customizeDataset(token, noProgress, DelayCalculation.analyzeStructureOfDataset(token, noProgress, diffed));
                    var simulated = DelayCalculation.simulateDataset(token, noProgress, parameters, customized);
                    // The same stage order as DelayAnalysisTests.Analyze.
                    return DelayCalculation.partitionDataset(token, new global::Controls.SuperListBoxController(), Shared.TimelinePartitionScheme.Weekly, simulated);
                }
                var kept = analyze(false);
                var aligned = analyze(true);

                int a = kept.unified.schedule.revisionData._activityIdsByCode["A"];
                Types.ScheduleSnapshot keptWeek2 = kept.unified.snapshots.rawArrayUnsafe[1], alignedWeek2 = aligned.unified.snapshots.rawArrayUnsafe[1];
                // minutes from the base date, 4 March 00:00
                Assert.Empty(keptWeek2.alignedActivities);
                // 8 * 60 + 20 = 500 minutes: 08:20 on 4 March stays as read.
                Assert.Equal(8 * 60 + 20, keptWeek2.activityActualStart.rawArrayUnsafe[a]);
                // With no alignment chosen, the report counts no unaligned activities.
                Assert.Equal(0, ReportTests.CompileReport(kept).overview.NumUnalignedActivities);
                // The aligned entry keeps A's replaced start, 500 minutes. Its other values are
                // none.
                Assert.Equal(new AlignedActivityEntry<int, FSharpValueOption<int>, FSharpValueOption<int>, FSharpValueOption<int>>(a,
                    FSharpValueOption<int>.NewValueSome(8 * 60 + 20), FSharpValueOption<int>.ValueNone, FSharpValueOption<int>.ValueNone),
                    Assert.Single(alignedWeek2.alignedActivities));
                // 480 minutes: the start is moved to 08:00.
                Assert.Equal(8 * 60, alignedWeek2.activityActualStart.rawArrayUnsafe[a]);
                var report = ReportTests.CompileReport(aligned);
                Assert.Equal(1, report.overview.NumUnalignedActivities);
                // These snapshots hold no resource-dependent activities at all.
                Assert.True(report.overview.HasUnalignedButNoResourceDependentActivities);
            });
        }

        /// An empty open-project model on the databases, reading XER files with the default encoding.
        static DatasetManagement.OpenProjectModel emptyModel(Types.DatabaseMetadata database, params DatasetManagement.StoredDataset[] storedDatasets) =>
            new DatasetManagement.OpenProjectModel(database, new Shared.IOpenedDatasetNode[0], SetModule.Empty<int>(), 0, false,
                MapModule.Empty<int, Tuple<string, string>>(), MapModule.Empty<int, Tuple<string, string>>(), false, "", false, false,
                null, DatasetManagement.newAnalysisSetStats, storedDatasets, null, null, null,
                default, default, default, default, 0, default, 0, DatasetManagement.defaultEncodingIndex, DatasetManagement.defaultEncodingIndex);

        /// Adding a folder (the dialog's add-folder path) gives the folder's tree: its XER files (before its
        /// sub-folders), each with the snapshot of its project, read from the file.
        [Fact]
        public void AddingAFolderGivesTheTreeOfItsXerFilesSnapshots()
        {
            withXers((paths, database) =>
            {
                string dir = Path.Combine(Path.GetDirectoryName(paths[0]), "updates");
                Directory.CreateDirectory(Path.Combine(dir, "sub"));
                File.WriteAllText(Path.Combine(dir, "a.xer"), Xer("P1", "2024-03-04 08:00"));
                File.WriteAllText(Path.Combine(dir, "sub", "b.xer"), Xer("P2", "2024-03-11 08:00"));

                // PathType.Unknown: the add works out that `dir` is a folder.
                var model = DatasetManagement.addFilesAndFolders(new[] { (dir, DatasetManagement.PathType.Unknown) }, emptyModel(database)).Result;

                var root = Assert.IsType<DatasetManagement.OpenedFolder>(Assert.Single(model.rootNodes));
                Assert.Equal(dir, root.displayPath);
                // The two children are a.xer and the sub folder.
                Assert.Equal(2, root.children.Length);
                // The file comes before the sub-folder.
                var a = Assert.IsType<DatasetManagement.OpenedXerFile>(root.children[0]);
                var sub = Assert.IsType<DatasetManagement.OpenedFolder>(root.children[1]);
                var b = Assert.IsType<DatasetManagement.OpenedXerFile>(Assert.Single(sub.children));
                // Display paths are relative to the parent node; only the root shows the full
                // path.
                Assert.Equal(("a.xer", "sub", "b.xer"), (a.displayPath, sub.displayPath, b.displayPath));
                Assert.Equal("P1", Assert.Single(a.snapshots).projectInfo.ProjectId);
                Assert.Equal("P2", Assert.Single(b.snapshots).projectInfo.ProjectId);
                Assert.Equal(new DateTime(2024, 3, 11, 8, 0, 0), b.snapshots[0].projectInfo.DataDate);
                // One snapshot each from a.xer and b.xer.
                Assert.Equal(2, model.nodeStats.numActiveSnapshots);
                Assert.True(model.storageErrors.IsEmpty);
                // The snapshots the load is handed: both, with their projects.
                Assert.Equal(new[] { "P1", "P2" }, DatasetManagement.getSnapshotsToLoad(model).Select(s => s.Project.ProjectId));
            });
        }

        /// A file of the input folder that is no schedule stops the merge: no result, the error is the dialog's message.
        [Fact]
        public void AMergeThatFailsShowsItsErrorAndGivesNoResult()
        {
            withXers((paths, database) =>
            {
                string dir = Path.GetDirectoryName(paths[0]);
                // This file sits in the same input folder as the two valid XER files.
                File.WriteAllText(Path.Combine(dir, "notes.xer"), "these are meeting notes, not a schedule\r\n");
                var vm = new DatasetManagement.ScheduleMergeVM { InputDir = dir, OutputDir = Path.Combine(dir, "out"), AutoDetect = true };

                var result = vm.Proceed(CancellationToken.None).Result;

                // One bad file stops the whole merge.
                Assert.True(result.IsNone);
                Assert.True(vm.ResultMessageIsError);
                // The message names the file that failed.
                Assert.Contains("notes.xer", vm.ResultMessage);
                // The busy flag is reset after the failure too.
                Assert.False(vm.IsBusy);
            });
        }

        /// Obfuscating same-named files of different folders writes each under its folder's name; a file that is no
        /// schedule is counted and logged with its error.
        [Fact]
        public void ObfuscatingKeepsSameNamedFilesApartAndLogsTheFailedOne()
        {
            withXers((paths, database) =>
            {
                string dir = Path.GetDirectoryName(paths[0]), output = Path.Combine(dir, "obfuscated");
                // Three folders, each with a file named week1.xer.
                var files = new[] { "civil", "mep", "notes" }.Select(folder => Path.Combine(Directory.CreateDirectory(Path.Combine(dir, folder)).FullName, "week1.xer")).ToArray();
                File.WriteAllText(files[0], Xer("P1", "2024-03-04 08:00"));
                File.WriteAllText(files[1], Xer("P2", "2024-03-11 08:00"));
                File.WriteAllText(files[2], "these are meeting notes, not a schedule\r\n");
                Directory.CreateDirectory(output);

                // The returned count is the one file that is no schedule.
                Assert.Equal(1, DatasetManagement.obfuscateFiles(output, files));

                // The data dates tell the two outputs apart, so the file written under "civil" is
                // the one from "civil".
                Assert.Contains("2024-03-04 08:00", File.ReadAllText(Path.Combine(output, "civil", "week1.xer")));
                Assert.Contains("2024-03-11 08:00", File.ReadAllText(Path.Combine(output, "mep", "week1.xer")));
                // The failed file gets no output folder.
                Assert.False(Directory.Exists(Path.Combine(output, "notes")));
                // The log line starts with the input path of the failed file.
                Assert.StartsWith(files[2] + ": ", Assert.Single(File.ReadAllLines(Path.Combine(output, "obfuscation-log.txt"))));
            });
        }

        /// Saving a stored analysis set writes, in its folder, the info file that the stored sets' load reads back
        /// (`loadAllStoredDatasets` itself reads static fields of `DatasetManagement`, whose WPF views cannot start here).
        [Fact]
        public void SavingAStoredAnalysisSetWritesTheInfoTheLoadReadsBack()
        {
            withXers((paths, database) =>
            {
                var id = Guid.NewGuid();
                string path = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(paths[0]), "dataset_" + id)).FullName;
                // The last encoding, rather than the default, so that saving and reading back its
                // code page is checked.
                int encodingIdx = Types.encodings.Length - 1;
                var saved = new DatasetManagement.StoredDataset(id, 0, path, encodingIdx, "Weekly updates",
                    new DateTime(2024, 3, 4, 9, 0, 0), new DateTime(2024, 3, 11, 9, 0, 0), Tuple.Create(1, 2, 3), Tuple.Create(1, 2, 4));

                DatasetManagement.Persistence.saveStoredDataset(saved).Wait();
                // The info file is read straight from disk, as the stored sets' load would find
                // it.
                var info = Newtonsoft.Json.JsonConvert.DeserializeObject<DatasetManagement.Persistence.SerializedDatasetInfo>(
                    File.ReadAllText(Path.Combine(path, saved.DatasetInfoFileName)));

                Assert.False(info.IsMissingRequiredData);
                // The info stores the encoding's code page, not its index.
                Assert.Equal(new DatasetManagement.Persistence.SerializedDatasetInfo(id, "Weekly updates", Types.encodings[encodingIdx].encoding.CodePage,
                    saved.firstLoad, saved.lastLoad, saved.createdVersion, saved.migratedVersion), info);
            });
        }
    

        /// Excluding a folder of the tree (the SetNodeIsActive case of `update`) excludes its snapshots: the load is
        /// handed the others only; removing the file of the other snapshot (RemoveNode) leaves none. (`update` itself
        /// shows a WPF MessageBox in another case, so it cannot run here: its cases' functions are called.)
        [Fact]
        public void ExcludingAFolderOrRemovingAFileChangesTheSnapshotsToLoad()
        {
            withXers((paths, database) =>
            {
                string dir = Path.Combine(Path.GetDirectoryName(paths[0]), "updates");
                Directory.CreateDirectory(Path.Combine(dir, "sub"));
                File.WriteAllText(Path.Combine(dir, "a.xer"), Xer("P1", "2024-03-04 08:00"));
                File.WriteAllText(Path.Combine(dir, "sub", "b.xer"), Xer("P2", "2024-03-11 08:00"));
                // As in the folder test: root.children[0] is a.xer (P1) and children[1] is the sub
                // folder with b.xer (P2).
                var model = DatasetManagement.addFilesAndFolders(new[] { (dir, DatasetManagement.PathType.Unknown) }, emptyModel(database)).Result;
                var root = (DatasetManagement.OpenedFolder)model.rootNodes[0];

                // Excluding the sub folder excludes b.xer's snapshot.
                var excluded = DatasetManagement.setNodeIsActive(root.children[1].Id, false, model);

                Assert.Equal(new[] { "P1" }, DatasetManagement.getSnapshotsToLoad(excluded).Select(s => s.Project.ProjectId));
                Assert.Equal(1, excluded.nodeStats.numActiveSnapshots);
                // Removing a.xer leaves only excluded snapshots, so none are loaded.
                var removed = DatasetManagement.removeNode(root.children[0].Id, excluded);
                Assert.Empty(DatasetManagement.getSnapshotsToLoad(removed));
            });
        }

        /// A stored set saved with one snapshot excluded opens with the same snapshot excluded: the load is handed the other.
        [Fact]
        public void OpeningAStoredSetKeepsTheSnapshotItExcludedOut()
        {
            withXers((paths, database) =>
            {
                string root = Path.GetDirectoryName(paths[0]);
                var opened = DatasetManagement.addFilesAndFolders(new[] { (paths[0], DatasetManagement.PathType.Unknown), (paths[1], DatasetManagement.PathType.Unknown) }, emptyModel(database)).Result;
                // paths[1] is week1, the one to exclude.
                var week1 = (DatasetManagement.OpenedXerFile)opened.rootNodes.Single(n => n is DatasetManagement.OpenedXerFile x && x.path == paths[1]);
                var model = DatasetManagement.setSnapshotIsActive(week1.snapshots.Single().nodeId, false, opened);
                string path = Directory.CreateDirectory(Path.Combine(root, "dataset_" + Guid.NewGuid())).FullName;
                var saved = new DatasetManagement.StoredDataset(Guid.NewGuid(), 0, path, DatasetManagement.defaultEncodingIndex, "Weekly updates",
                    new DateTime(2024, 3, 4, 9, 0, 0), new DateTime(2024, 3, 11, 9, 0, 0), Tuple.Create(1, 2, 3), Tuple.Create(1, 2, 4));
                DatasetManagement.Persistence.saveDataset(saved, model).Wait();

                // Index 0 of the model's stored datasets, which holds only `saved`.
                var reopened = DatasetManagement.Persistence.loadStoredDataset(0, CancellationToken.None, emptyModel(database, saved)).Result;

                // Only week 2's snapshot, dated 11 March, is handed to the load.
                Assert.Equal(new[] { "2024-03-11" }, DatasetManagement.getSnapshotsToLoad(reopened).Select(s => s.Project.DataDate.ToString("yyyy-MM-dd")));
            });
        }

        /// A stored set saved into its `dataset_<id>` folder is read back by the stored sets' load.
        [Fact]
        public void AStoredAnalysisSetIsReadBackByTheStoredSetsLoad()
        {
            withXers((paths, database) =>
            {
                string root = Path.GetDirectoryName(paths[0]);
                var id = Guid.NewGuid();
                string path = Directory.CreateDirectory(Path.Combine(root, "dataset_" + id)).FullName;
                var saved = new DatasetManagement.StoredDataset(id, 0, path, DatasetManagement.defaultEncodingIndex, "Weekly updates",
                    new DateTime(2024, 3, 4, 9, 0, 0), new DateTime(2024, 3, 11, 9, 0, 0), Tuple.Create(1, 2, 3), Tuple.Create(1, 2, 4));
                DatasetManagement.Persistence.saveStoredDataset(saved).Wait();

                // The XER files in `root` are not stored sets: only the `dataset_<id>` folder is
                // read.
                var loaded = Assert.Single(DatasetManagement.Persistence.loadAllStoredDatasets(root));

                Assert.Equal((id, "Weekly updates", path, saved.lastLoad), (loaded.id, loaded.name, loaded.path, loaded.lastLoad));
                // The encoding index comes back too.
                Assert.Equal(saved.encodingIdx, loaded.encodingIdx);
            });
        }
}
}
