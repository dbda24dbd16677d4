using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Drarotro;
using Microsoft.FSharp.Core;
using OfficeOpenXml;
using Xunit;

namespace Da.Tests.Da
{
    public class ScheduleMergeTests
    {
        const string Calendar = "(0||CalendarData()((0||DaysOfWeek()((0||1()())(0||2()((0||0(s|08:00|f|12:00)())(0||1(s|13:00|f|17:00)())))(0||3()((0||0(s|08:00|f|12:00)())(0||1(s|13:00|f|17:00)())))(0||4()((0||0(s|08:00|f|12:00)())(0||1(s|13:"
            + "00|f|17:00)())))(0||5()((0||0(s|08:00|f|12:00)())(0||1(s|13:00|f|17:00)())))(0||6()((0||0(s|08:00|f|12:00)())(0||1(s|13:00|f|17:00)())))(0||7()())))(0||VIEW(ShowTotal|Y)())(0||Exceptions()((0||0(d|45357)())))))";

        /// One sub-project snapshot: a project with a WBS node and a chain of activities named after <paramref name="names"/>.
        static string WriteXer(string dir, string file, int projId, string shortName, string dataDate, params string[] names)
        {
            var sb = new StringBuilder();
            void L(params object[] cells) => sb.Append(string.Join("\t", cells)).Append("\r\n");
            L("ERMHDR", "19.12", "2024-03-04", "Project", "admin", "Admin", "dbxDatabaseNoName", "Project Management", "USD");
            L("%T", "PROJECT");
            L("%F", "proj_id", "proj_short_name", "clndr_id", "plan_start_date", "plan_end_date", "scd_end_date", "last_recalc_date", "export_flag", "allow_neg_act_flag", "critical_drtn_hr_cnt", "use_project_baseline_flag");
            L("%R", projId, shortName, 1, "2024-03-01 08:00", "", "2024-06-28 17:00", dataDate, "Y", "N", 0, "Y");
            L("%T", "SCHEDOPTIONS");
            L("%F", "schedoptions_id", "proj_id", "sched_use_expect_end_flag", "sched_use_project_end_date_for_float", "sched_setplantoforecast", "sched_progress_override", "sched_retained_logic", "enable_multiple_longest_path_calc", "level_float_thrs_cnt");
            L("%R", projId, projId, "N", "N", "N", "N", "Y", "N", 10);
            L("%T", "CALENDAR");
            L("%F", "clndr_id", "default_flag", "clndr_name", "proj_id", "base_clndr_id", "clndr_type", "day_hr_cnt", "week_hr_cnt", "month_hr_cnt", "year_hr_cnt", "clndr_data");
            L("%R", 1, "Y", "Standard", "", "", "CA_Base", 8, 40, 172, 2000, Calendar);
            L("%T", "PROJWBS");
            L("%F", "wbs_id", "proj_id", "seq_num", "proj_node_flag", "wbs_short_name", "wbs_name", "parent_wbs_id");
            L("%R", projId * 10, projId, 0, "Y", shortName, shortName + " works", "");
            L("%T", "TASK");
            L("%F", "task_id", "proj_id", "wbs_id", "clndr_id", "task_type", "status_code", "task_code", "task_name", "remain_drtn_hr_cnt", "target_drtn_hr_cnt", "restart_date", "reend_date");
            for (int i = 0; i < names.Length; i++)
                L("%R", projId * 100 + i, projId, projId * 10, 1, "TT_Task", "TK_NotStart", "A" + i, names[i], 8, 8, "2024-03-04 08:00", "2024-03-04 17:00");
            L("%T", "TASKPRED");
            L("%F", "task_pred_id", "task_id", "pred_task_id", "proj_id", "pred_proj_id", "pred_type", "lag_hr_cnt");
            for (int i = 1; i < names.Length; i++)
                L("%R", projId * 100 + i, projId * 100 + i, projId * 100 + i - 1, projId, projId, "PR_FS", 0);
            L("%E");
            var path = Path.Combine(dir, file);
            File.WriteAllText(path, sb.ToString(), Encoding.ASCII);
            return path;
        }

        static readonly string[] Civil = { "Excavate", "Pour footings", "Backfill", "Compact" };
        static readonly string[] Mep = { "Rough-in pipes", "Pull cables", "Fit ducts", "Commission" };

        static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "sm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static string FourSnapshots()
        {
            var dir = TempDir();
            WriteXer(dir, "civil-1.xer", 1, "CIV", "2024-03-04 08:00", Civil);
            WriteXer(dir, "mep-1.xer", 2, "MEP", "2024-03-04 08:00", Mep);
            WriteXer(dir, "civil-2.xer", 3, "CIV", "2024-04-01 08:00", Civil);
            WriteXer(dir, "mep-2.xer", 4, "MEP", "2024-04-01 08:00", Mep);
            return dir;
        }

        [Fact]
        public void MergeWritesOneProjectPerDataDateWithBothSubProjectsAndAReport()
        {
            var input = FourSnapshots();
            var output = Path.Combine(input, "out");
            ScheduleMerge.mergeSchedules(CancellationToken.None, output, input, ScheduleMerge.ScheduleMergeOutputMode.ByDataDate,
                ScheduleMerge.ScheduleMergeMode.Auto, Encoding.ASCII);

            var merged = Directory.GetFiles(output, "*.xer").OrderBy(f => f).ToArray();
            Assert.Equal(2, merged.Length);
            foreach (var file in merged)
            {
                var project = Assert.Single(XerParser.ParseProjectInfos(FSharpValueOption<Encoding>.ValueNone, file).ResultValue.normalProjects);
                var parsed = XerParser.ParseSchedule(CancellationToken.None, FSharpValueOption<Encoding>.ValueNone,
                    new XerParser.Options(XerParser.CalculatedFieldsToParse.AllCalculatedFields, true, XerParser.CalendarMode.FullCalendarData), project);
                var schedule = parsed.ResultValue.Schedule;
                var names = schedule.Activities.rawArrayUnsafe.Select(a => a.Name).ToArray();
                Assert.Equal(Civil.Concat(Mep).OrderBy(n => n), names.Where(n => Civil.Contains(n) || Mep.Contains(n)).OrderBy(n => n));
                Assert.Equal(6, schedule.Predecessors.rawArrayUnsafe.Sum(p => p.Length));
            }

            var report = Path.Combine(output, "Belrovel", "MergeReport.xlsx");
            Assert.True(File.Exists(report));
            using var package = new ExcelPackage(new FileInfo(report));
            var text = string.Join("\n", package.Workbook.Worksheets.SelectMany(ws => ws.Cells).Select(c => c.Text));
            foreach (var name in new[] { "civil-1.xer", "mep-1.xer", "civil-2.xer", "mep-2.xer" })
                Assert.Contains(Path.Combine(input, name), text);

            // The lineages sheet: one block of columns per lineage, each snapshot's P6 project ID under "Project ID Name"
            var lineages = package.Workbook.Worksheets["Lineages"];
            Assert.Equal("Merge Summary Report - Auto Mode", lineages.Cells[1, 1].Text);
            var ids = lineages.Cells[2, 1, 2, lineages.Dimension.End.Column].Where(c => c.Text == "Project ID Name")
                .Select(c => string.Join(",", Enumerable.Range(3, 2).Select(r => lineages.Cells[r, c.Start.Column].Text))).OrderBy(l => l);
            Assert.Equal(new[] { "CIV,CIV", "MEP,MEP" }, ids);
        }

        static string Merge(string input, ScheduleMerge.ScheduleMergeOutputMode outputMode, ScheduleMerge.ScheduleMergeMode mergeMode = null)
        {
            var output = Path.Combine(input, "out");
            ScheduleMerge.mergeSchedules(CancellationToken.None, output, input, outputMode, mergeMode ?? ScheduleMerge.ScheduleMergeMode.Auto, Encoding.ASCII);
            return output;
        }

        /// The value of <paramref name="field"/> in each row of <paramref name="table"/> of an .xer.
        static string[] Field(string xer, string table, string field)
        {
            var lines = File.ReadAllLines(xer).SkipWhile(l => l != "%T\t" + table).Skip(1).TakeWhile(l => !l.StartsWith("%T")).ToArray();
            var index = Array.IndexOf(lines[0].Split('\t'), field);
            return lines.Skip(1).Where(l => l.StartsWith("%R")).Select(l => l.Split('\t')[index]).ToArray();
        }

        [Fact]
        public void MergingAFileWithProjectsOfTwoDataDatesGivesEachItsProjectOverOneCalendar()
        {
            var merged = Path.Combine(Merge(FourSnapshots(), ScheduleMerge.ScheduleMergeOutputMode.SingleFile), "Merged Schedule.xer");
            var again = Merge(Path.GetDirectoryName(merged), ScheduleMerge.ScheduleMergeOutputMode.SingleFile);

            var output = Path.Combine(again, "Merged Schedule.xer");
            Assert.Equal(new[] { "2024-03-04 08:00", "2024-04-01 08:00" }, Field(output, "PROJECT", "last_recalc_date"));
            Assert.Equal(new[] { "1" }, Field(output, "CALENDAR", "clndr_id"));
            Assert.Equal(16, Field(output, "TASK", "task_id").Length);
        }

        [Fact]
        public void SubProjectsSharingAWbsIdKeepTheirOwnNodeAndActivities()
        {
            var input = FourSnapshots();
            var mep = Path.Combine(input, "mep-1.xer");
            File.WriteAllText(mep, File.ReadAllText(mep).Replace("%R\t20\t2\t0", "%R\t10\t2\t0").Replace("\t2\t20\t1\t", "\t2\t10\t1\t"));

            var output = Path.Combine(Merge(input, ScheduleMerge.ScheduleMergeOutputMode.SingleFile), "Merged Schedule.xer");

            var wbsIds = Field(output, "PROJWBS", "wbs_id");
            Assert.Equal(wbsIds.Length, wbsIds.Distinct().Count());
            var names = Field(output, "PROJWBS", "wbs_name").Zip(wbsIds).ToDictionary(w => w.Second, w => w.First);
            var taskWbs = Field(output, "TASK", "task_name").Zip(Field(output, "TASK", "wbs_id"));
            Assert.All(taskWbs, t => Assert.Equal(Civil.Contains(t.First) ? "CIV works" : "MEP works", names[t.Second]));
        }

        [Fact]
        public void ManualMergeOfAFolderWithoutSubFoldersFailsSayingSo()
        {
            var input = FourSnapshots();
            foreach (var mode in new[] { ScheduleMerge.ScheduleMergeOutputMode.SingleFile, ScheduleMerge.ScheduleMergeOutputMode.ByDataDate })
            {
                var ex = Assert.Throws<ScheduleMerge.ErrorMessageException>(() => Merge(input, mode, ScheduleMerge.ScheduleMergeMode.Manual));
                Assert.Contains("no sub-folders", ex.Data0);
            }
        }

        [Fact]
        public void MergedProjectFinishesWithItsLatestSubProject()
        {
            var input = FourSnapshots();
            var mep = Path.Combine(input, "mep-2.xer");
            File.WriteAllText(mep, File.ReadAllText(mep).Replace("2024-06-28 17:00", "2024-07-31 17:00"));

            var output = Merge(input, ScheduleMerge.ScheduleMergeOutputMode.SingleFile);

            Assert.Equal(new[] { "2024-06-28 17:00", "2024-07-31 17:00" }, Field(Path.Combine(output, "Merged Schedule.xer"), "PROJECT", "scd_end_date"));
        }

        [Fact]
        public void ReportIssuesRowGivesTheComparedFilesTheTableAndTheIssue()
        {
            var input = FourSnapshots();
            var mep = Path.Combine(input, "mep-1.xer");
            File.WriteAllText(mep, File.ReadAllText(mep).Replace("\tY\tN\t0\tY", "\tY\tN\t8\tY"));

            var output = Merge(input, ScheduleMerge.ScheduleMergeOutputMode.ByDataDate);

            using var package = new ExcelPackage(new FileInfo(Path.Combine(output, "Belrovel", "MergeReport.xlsx")));
            var sheet = package.Workbook.Worksheets["Issues"];
            var rows = Enumerable.Range(1, sheet.Dimension.End.Row).Select(r => Enumerable.Range(2, 4).Select(c => sheet.Cells[r, c].Text).ToArray());
            var row = Assert.Single(rows, r => r[2] == "Significant" && r[3].Contains("inconsistent"));
            Assert.Equal("PROJECT", row[1]);
            Assert.Contains(Path.Combine(input, "civil-1.xer"), row[0]);
            Assert.Contains(mep, row[0]);
        }

        [Fact]
        public void SnapshotJoinsTheLineageWhoseActivitiesItMatches()
        {
            var dir = FourSnapshots();
            var later = WriteXer(dir, "unnamed.xer", 5, "CIV", "2024-05-06 08:00", Civil.Take(3).Append("Level").ToArray());
            var result = ScheduleMerge.findLineages(CancellationToken.None, Encoding.ASCII, dir, Directory.GetFiles(dir, "*.xer"));
            var lineages = result.ResultValue.lineages.Values;
            Assert.Equal(2, lineages.Count);
            var civil = Assert.Single(lineages, l => l.Any(m => m.path == later));
            Assert.All(civil, m => Assert.Contains("civil", Path.GetFileName(m.path).Replace("unnamed", "civil")));
            Assert.Equal(3, civil.Count);
        }

        [Fact]
        public void FileThatIsNotAnXerIsReported()
        {
            var dir = FourSnapshots();
            File.WriteAllText(Path.Combine(dir, "notes.xer"), "these are meeting notes, not a schedule\r\n");
            var ex = Assert.Throws<ScheduleMerge.ErrorMessageException>(() => ScheduleMerge.mergeSchedules(CancellationToken.None,
                Path.Combine(dir, "out"), dir, ScheduleMerge.ScheduleMergeOutputMode.SingleFile, ScheduleMerge.ScheduleMergeMode.Auto, Encoding.ASCII));
            Assert.Contains("notes.xer", ex.Data0);
        }
    }
}
