using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using OfficeOpenXml;
using Xunit;

namespace Da.Tests.Da
{
    public class ExportsTests
    {
        /// <summary>
        /// Calendar data copied verbatim into the single CALENDAR row that all tasks use.
        /// </summary>
        const string Calendar = "(0||CalendarData()((0||DaysOfWeek()((0||1()())(0||2()((0||0(s|08:00|f|12:00)())(0||1(s|13:00|f|17:00)())))(0||3()((0||0(s|08:00|f|12:00)())(0||1(s|13:00|f|17:00)())))(0||4()((0||0(s|08:00|f|12:00)())(0||1(s|13:"
            + "00|f|17:00)())))(0||5()((0||0(s|08:00|f|12:00)())(0||1(s|13:00|f|17:00)())))(0||6()((0||0(s|08:00|f|12:00)())(0||1(s|13:00|f|17:00)())))(0||7()())))(0||VIEW(ShowTotal|Y)())(0||Exceptions()((0||0(d|45357)())))))";

        /// <summary>
        /// A project with Exported false is a stub: no data date and export_flag "N".
        /// </summary>
        record Proj(int Id, string ShortName, string DataDate, bool Exported, params (int TaskId, string Code, string Name, string Finish)[] Tasks);

        /// An XER file of <paramref name="projects"/> (each with a WBS root), their tasks and the relationships
        /// (successor task, predecessor task, successor project, predecessor project), all finish-to-start.
        static void WriteXer(string path, Proj[] projects, params (int Succ, int Pred, int SuccProj, int PredProj)[] preds)
        {
            var sb = new StringBuilder();
            // The XER layout: tab-separated cells, CRLF line ends, %T for each table, %F for its
            // fields, %R for its rows and %E at the end.
            void L(params object[] cells) => sb.Append(string.Join("\t", cells)).Append("\r\n");
            L("ERMHDR", "19.12", "2024-03-04", "Project", "admin", "Admin", "dbxDatabaseNoName", "Project Management", "USD");
            L("%T", "PROJECT");
            L("%F", "proj_id", "proj_short_name", "clndr_id", "plan_start_date", "plan_end_date", "scd_end_date", "last_recalc_date", "export_flag");
            foreach (var p in projects)
                L("%R", p.Id, p.ShortName, 1, "2024-03-01 08:00", "", "2024-06-28 17:00", p.Exported ? p.DataDate : "", p.Exported ? "Y" : "N");
            L("%T", "CALENDAR");
            L("%F", "clndr_id", "default_flag", "clndr_name", "proj_id", "base_clndr_id", "clndr_type", "day_hr_cnt", "week_hr_cnt", "month_hr_cnt", "year_hr_cnt", "clndr_data");
            L("%R", 1, "Y", "Standard", "", "", "CA_Base", 8, 40, 172, 2000, Calendar);
            L("%T", "PROJWBS");
            L("%F", "wbs_id", "proj_id", "seq_num", "proj_node_flag", "wbs_short_name", "wbs_name", "parent_wbs_id");
            // A project's root WBS id is its id × 10, e.g. 1 → 10. Tasks refer to it the same way
            // below.
            foreach (var p in projects)
                L("%R", p.Id * 10, p.Id, 0, "Y", p.ShortName, p.ShortName + " works", "");
            L("%T", "TASK");
            L("%F", "task_id", "proj_id", "wbs_id", "clndr_id", "task_type", "status_code", "task_code", "task_name", "early_end_date", "restart_date", "reend_date");
            foreach (var p in projects)
                foreach (var t in p.Tasks)
                    L("%R", t.TaskId, p.Id, p.Id * 10, 1, "TT_Task", "TK_NotStart", t.Code, t.Name, t.Finish, "2024-03-04 08:00", t.Finish);
            L("%T", "TASKPRED");
            L("%F", "task_pred_id", "task_id", "pred_task_id", "proj_id", "pred_proj_id", "pred_type", "lag_hr_cnt");
            for (int i = 0; i < preds.Length; i++)
                L("%R", i + 1, preds[i].Succ, preds[i].Pred, preds[i].SuccProj, preds[i].PredProj, "PR_FS", 0);
            L("%E");
            // ASCII matches the Encoding.ASCII the externals scans are given.
            File.WriteAllText(path, sb.ToString(), Encoding.ASCII);
        }

        static string TempDir()
        {
            // A GUID name keeps tests that run in parallel from sharing files.
            var dir = Path.Combine(Path.GetTempPath(), "exports-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void CatalogWorkbookListsEachProjectWithItsDataDateAndLastActivity()
        {
            var dir = TempDir();
            // Each file also holds the other project as a stub, which the catalogue neither lists nor counts
            WriteXer(Path.Combine(dir, "civil.xer"), new[] { new Proj(1, "CIV", "2024-03-04 08:00", true,
                (101, "C1", "Excavate", "2024-03-05 17:00"), (102, "C2", "Civil complete", "2024-03-08 17:00")), new Proj(2, "MEP", "", false, (201, "M1", "Pull cables", "2024-04-03 17:00")) },
                (102, 101, 1, 1), (201, 102, 2, 1));
            // The mirror of civil.xer: MEP in full and CIV as a stub, with the same cross-project
            // relationship 201 ← 102.
            WriteXer(Path.Combine(dir, "mep.xer"), new[] { new Proj(2, "MEP", "2024-04-01 08:00", true,
                (201, "M1", "Pull cables", "2024-04-03 17:00"), (202, "M2", "Commission", "2024-04-10 17:00")), new Proj(1, "CIV", "", false, (102, "C2", "Civil complete", "2024-03-08 17:00")) },
                (202, 201, 2, 2), (201, 102, 2, 1));
            var exportPath = Path.Combine(dir, "catalog.xlsx");

            var vm = new XerCatalog.ExportXerCatalogVM(0);
            var job = new XerCatalog.ExportCatalogJob
            {
                @this = vm, token = CancellationToken.None, progress = new Progress<int>(_ => { }), includeSubDirectories = false,
                exportPath = exportPath, selectedActivityIds = Array.Empty<string>(), xerDirectory = dir, xerDirectoryDirectory = dir
            };
            // 2, not 4: the stubs in each file are not counted.
            var (_, numProjects) = job.Invoke();

            Assert.Equal(2, numProjects);
            using var package = new ExcelPackage(new FileInfo(exportPath));
            var ws = package.Workbook.Worksheets["Catalog"];
            Assert.Equal("Data Date", ws.Cells[1, 4].Text);
            Assert.Equal("Last Activity ID", ws.Cells[1, 9].Text);
            // Rows 2 and 3 are keyed by short name in column B, so the test does not depend on row
            // order.
            var rows = Enumerable.Range(2, 2).ToDictionary(r => ws.Cells[r, 2].Text);
            Assert.Equal(new[] { "CIV", "MEP" }, rows.Keys.OrderBy(k => k));
            // An empty row 4 shows that no stub got a row.
            Assert.Equal("", ws.Cells[4, 2].Text);
            Assert.Equal("civil", ws.Cells[rows["CIV"], 1].Text);
            Assert.Equal(new DateTime(2024, 3, 4, 8, 0, 0), ws.Cells[rows["CIV"], 4].GetValue<DateTime>());
            // C2 is both the last task listed and the latest to finish, so either reading makes it
            // the last activity.
            Assert.Equal("C2", ws.Cells[rows["CIV"], 9].Text);
            Assert.Equal("Civil complete", ws.Cells[rows["CIV"], 10].Text);
            Assert.Equal(new DateTime(2024, 4, 1, 8, 0, 0), ws.Cells[rows["MEP"], 4].GetValue<DateTime>());
            Assert.Equal("M2", ws.Cells[rows["MEP"], 9].Text);
            Assert.Equal(new DateTime(2024, 4, 10, 17, 0, 0), ws.Cells[rows["MEP"], 11].GetValue<DateTime>());
        }

        /// The snapshots a-<paramref name="week"/>.xer and b-<paramref name="week"/>.xer of projects PA and PB: each file holds
        /// its project in full and the other as a stub, and A's "Handover" drives B's "Install".
        static void WriteLinkedPair(string dir, int week, string dataDate)
        {
            var a = new[] { (1001, "A1", "Design", "2024-03-08 17:00"), (1002, "A2", "Handover", "2024-03-15 17:00") };
            var b = new[] { (2001, "B1", "Install", "2024-03-22 17:00"), (2002, "B2", "Test", "2024-03-29 17:00") };
            // Week 1 gives ids 100 and 101, week 2 gives 200 and 201. Snapshots of the same
            // project therefore never share a proj_id.
            int pa = 100 * week, pb = pa + 1;
            WriteXer(Path.Combine(dir, $"a-{week}.xer"), new[] { new Proj(pa, "PA", dataDate, true, a), new Proj(pb, "PB", "", false, b[0]) },
                (1002, 1001, pa, pa), (2001, 1002, pb, pa));
            WriteXer(Path.Combine(dir, $"b-{week}.xer"), new[] { new Proj(pb, "PB", dataDate, true, b), new Proj(pa, "PA", "", false, a[1]) },
                (2002, 2001, pb, pb), (2001, 1002, pb, pa));
        }

        [Fact]
        public void ExternalsScanLinksProjectsThroughTheirExternalRelationship()
        {
            var dir = TempDir();
            WriteLinkedPair(dir, 1, "2024-03-04 08:00");

            var scan = ExternalsProject.scanPool(CancellationToken.None, Encoding.ASCII, false, dir);

            var pool = scan.pool.rawArrayUnsafe;
            Assert.Equal(2, pool.Length);
            var pa = pool.Single(p => p.proj.ProjectId == "PA");
            var pb = pool.Single(p => p.proj.ProjectId == "PB");
            var ext = Assert.Single(pa.poolProjRels);
            Assert.Equal("PB", ext.xerProj.ProjectId);
            // A's only external is B, and B's current snapshot is the single candidate, at weight
            // 1.0.
            Assert.Equal((pb.poolProjCurrLink, 1.0), Assert.Single(ext.candidates));
            Assert.Equal((pa.poolProjCurrLink, 1.0), Assert.Single(Assert.Single(pb.poolProjRels).candidates));
            Assert.Equal(0, pa.numUnresolvedExternals);
            Assert.Equal(0, pb.numUnresolvedExternals);
        }

        [Fact]
        public void ExternalsScanOfAPoolWithoutExternalRelationshipsReportsNone()
        {
            var dir = TempDir();
            WriteXer(Path.Combine(dir, "a.xer"), new[] { new Proj(100, "PA", "2024-03-04 08:00", true, (1001, "A1", "Design", "2024-03-08 17:00")) });
            WriteXer(Path.Combine(dir, "b.xer"), new[] { new Proj(200, "PB", "2024-03-04 08:00", true, (2001, "B1", "Install", "2024-03-22 17:00")) });

            var scan = ExternalsProject.scanPool(CancellationToken.None, Encoding.ASCII, false, dir);

            Assert.Equal(2, scan.pool.rawArrayUnsafe.Length);
            Assert.All(scan.pool.rawArrayUnsafe, p => Assert.Empty(p.poolProjRels));
            // With no links, each project stands alone, giving one lineage apiece.
            Assert.Equal(2, scan.lineages.Count);
        }

        [Fact]
        public void ExternalsWorkbookListsEachLineageWithItsSnapshotsFiles()
        {
            var dir = TempDir();
            WriteLinkedPair(dir, 1, "2024-03-04 08:00");
            WriteLinkedPair(dir, 2, "2024-03-11 08:00");

            ExternalsProject.run(false, dir);

            // run writes its workbook into a "Belrovel" folder inside the scanned directory.
            using var package = new ExcelPackage(new FileInfo(Path.Combine(dir, "Belrovel", "Externals.xlsx")));
            var ws = package.Workbook.Worksheets["Lineages"];
            var cells = ws.Cells[ws.Dimension.Address];
            Assert.Equal(new[] { "Lineage 1", "Lineage 2" }, cells.Where(c => c.Text.StartsWith("Lineage")).Select(c => c.Text));
            var files = cells.Where(c => c.Text == "File Name")
                .Select(c => string.Join(",", Enumerable.Range(c.Start.Row + 1, 2).Select(r => ws.Cells[r, c.Start.Column].Text))).OrderBy(l => l);
            Assert.Equal(new[] { "a-1,a-2", "b-1,b-2" }, files);
        }
    }
}
