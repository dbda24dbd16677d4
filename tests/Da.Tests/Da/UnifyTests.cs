using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Drarotro;
using Microsoft.FSharp.Core;
using Xunit;

namespace Da.Tests.Da
{
    /// <summary>
    /// Each test builds XER text in memory and passes it through a temporary file, since the parser
    /// reads only from a path.
    /// </summary>
    public class UnifyTests
    {
        /// <summary>
        /// The work week of the calendar data: days 1 and 7 hold no shift, and days 2 to 6 each
        /// hold one shift from 08:00 to 17:00.
        /// </summary>
        const string Week =
            "(0||DaysOfWeek()((0||1()())(0||2()((0||0(s|08:00|f|17:00)())))(0||3()((0||0(s|08:00|f|17:00)())))(0||4()((0||0(s|08:00|f|17:00)())))" +
            "(0||5()((0||0(s|08:00|f|17:00)())))(0||6()((0||0(s|08:00|f|17:00)())))(0||7()())))";

        /// One project P1 at the data date, with the tasks (id, code, name) and FS relationships (succ id, pred id) given.
        static string Xer(string dataDate, string holidays, (int, string, string)[] tasks, (int, int)[] preds)
        {
            // The project id is always 100, so each text yields exactly one project and the Single
            // call in Unify succeeds.
            var lines = new List<string>
            {
                "ERMHDR\t19.12\t2024-03-04\tProject\tadmin\tAdmin\tdbxDatabaseNoName\tProject Management\tUSD",
                "%T\tPROJECT",
                "%F\tproj_id\tproj_short_name\tclndr_id\tplan_start_date\tscd_end_date\tlast_recalc_date\tsched_retained_logic\tsched_calendar_on_relationship_lag\tsched_outer_depend_type\texport_flag",
                $"%R\t100\tP1\t1\t2024-03-01 08:00\t2024-03-29 17:00\t{dataDate}\tY\trcal_Predecessor\tSD_Both\tY",
                "%T\tCALENDAR",
                "%F\tclndr_id\tdefault_flag\tclndr_name\tproj_id\tbase_clndr_id\tclndr_type\tday_hr_cnt\tweek_hr_cnt\tmonth_hr_cnt\tyear_hr_cnt\tclndr_data",
                $"%R\t1\tY\tStandard\t\t\tCA_Base\t8\t40\t172\t2000\t(0||CalendarData()({Week}(0||Exceptions()({holidays}))))",
                "%T\tPROJWBS",
                "%F\twbs_id\tproj_id\tseq_num\tproj_node_flag\twbs_short_name\twbs_name\tparent_wbs_id",
                "%R\t10\t100\t0\tY\tP1\tProject One\t",
                "%R\t11\t100\t1\tN\tBUILD\tConstruction\t10",
                "%T\tTASK",
                "%F\ttask_id\tproj_id\twbs_id\tclndr_id\ttask_type\tstatus_code\ttask_code\ttask_name\tcomplete_pct_type\tremain_drtn_hr_cnt\ttarget_drtn_hr_cnt",
            };
            // Tasks differ only in id, code and name, with the same WBS node, calendar and
            // durations, so only the code can link an activity across snapshots.
            lines.AddRange(tasks.Select(t => $"%R\t{t.Item1}\t100\t11\t1\tTT_Task\tTK_NotStart\t{t.Item2}\t{t.Item3}\tCP_Drtn\t8\t8"));
            lines.Add("%T\tTASKPRED");
            lines.Add("%F\ttask_pred_id\ttask_id\tpred_task_id\tproj_id\tpred_proj_id\tpred_type\tlag_hr_cnt");
            // task_pred_id counts from 1 in list order; every relationship is FS with no lag.
            lines.AddRange(preds.Select((p, i) => $"%R\t{i + 1}\t{p.Item1}\t{p.Item2}\t100\t100\tPR_FS\t0"));
            lines.Add("%E");
            // Rows are separated by CRLF, and a CRLF also follows the final %E.
            return string.Join("\r\n", lines) + "\r\n";
        }

        /// Parses each XER text as one snapshot and unifies them.
        static DelayCalculation.UnifiedDataset Unify(params string[] xers)
        {
            var options = new XerParser.Options(XerParser.CalculatedFieldsToParse.AllCalculatedFields, true, XerParser.CalendarMode.FullCalendarData);
            var loaded = new List<Tuple<Types.ProjectInfoSDA, Schedule>>();
            foreach (string xer in xers)
            {
                // The file is deleted in finally, so a parse that throws leaves no temporary file
                // behind.
                string path = Path.GetTempFileName();
                try
                {
                    File.WriteAllText(path, xer);
                    XerFileProjects projects = XerParser.ParseProjectInfos(FSharpValueOption<System.Text.Encoding>.ValueNone, path).ResultValue;
                    // Throws unless the file holds exactly one normal project.
                    ProjectInfo project = projects.normalProjects.Single();
                    Schedule schedule = XerParser.ParseSchedule(CancellationToken.None, FSharpValueOption<System.Text.Encoding>.ValueNone, options, project).ResultValue.Schedule;
                    loaded.Add(Tuple.Create(Helpers.convertToProjectInfoSDA(projects, project), schedule));
                }
                finally
                {
                    File.Delete(path);
                }
            }
            // Each snapshot gets its position as its number, and the per-snapshot arrays are built
            // from loaded so their lengths match the snapshot count.
            var dataset = new DelayCalculation.LoadedDataset(
                loaded.Select((s, i) => new DelayCalculation.SnapshotToLoad(i, s.Item1, false)).ToArray(), loaded.ToArray(),
                new DateTime(2024, 3, 1), new HashSet<int>(), loaded.Select(_ => DateTime.MaxValue).ToArray(), Array.Empty<ValueTuple<int, int>>(),
                false, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero);
            // Progress reports are ignored.
            return DelayCalculation.unifyDataset(CancellationToken.None, FuncConvert.FromAction<int>(_ => { }), dataset);
        }

        [Fact]
        public void ActivitiesShareTheirIdByCodeAndAnActivityOnlyInALaterSnapshotDoesNotExistBefore()
        {
            var first = Xer("2024-03-04 08:00", "", new[] { (1001, "A", "Excavate"), (1002, "B", "Foundations") }, new[] { (1002, 1001) });
            // the second file numbers its tasks differently and adds C after B
            var second = Xer("2024-03-11 08:00", "",
                new[] { (3003, "C", "Walls"), (3001, "A", "Excavate"), (3002, "B", "Foundations") }, new[] { (3002, 3001), (3003, 3002) });
            var unified = Unify(first, second);

            // A and B are counted once although their task ids differ between files, so the count
            // is 3. The pairs (1002, 1001) and (3002, 3001) are both A-B, which gives 2
            // relationships.
            Assert.Equal(3, unified.schedule.revisionData.numActivities);
            Assert.Equal(2, unified.schedule.revisionData.numRelationships);
            int[] ids1 = unified.activityIdsBySnapshot.rawArrayUnsafe[0].rawArrayUnsafe;
            int[] ids2 = unified.activityIdsBySnapshot.rawArrayUnsafe[1].rawArrayUnsafe;
            // ids2 follows the second file's task order C, A, B, so A is ids2[1] and B is ids2[2].
            Assert.Equal(ids1[0], ids2[1]);
            Assert.Equal(ids1[1], ids2[2]);
            int c = ids2[0];
            Assert.DoesNotContain(c, ids1);

            Types.ScheduleSnapshot before = unified.snapshots.rawArrayUnsafe[0], after = unified.snapshots.rawArrayUnsafe[1];
            // activityExists is indexed by the unified id, not by the position in a snapshot.
            Assert.False(before.activityExists.rawArrayUnsafe[c]);
            Assert.True(after.activityExists.rawArrayUnsafe[c]);
            Assert.True(before.activityExists.rawArrayUnsafe[ids1[0]] && before.activityExists.rawArrayUnsafe[ids1[1]]);
            // A-B is in both snapshots, B-C only in the second
            Assert.Equal(new[] { true, true }, after.relationshipExists.rawArrayUnsafe);
            // Of the two unified relationships, only A-B is present in the first snapshot.
            Assert.Equal(1, before.relationshipExists.rawArrayUnsafe.Count(e => e));
            // Data dates are counted in minutes: 4 to 11 March is 7 × 1440 = 10080.
            Assert.Equal(7 * 1440, after.dataDate - before.dataDate);
            // both snapshots put their activities in the same WBS node
            Assert.Equal(before.activityWbsNode.rawArrayUnsafe[ids1[0]], after.activityWbsNode.rawArrayUnsafe[c]);
        }

        [Fact]
        public void ACalendarGetsANewVersionOnlyWhenItsWorkTimeChanges()
        {
            var tasks = new[] { (1001, "A", "Excavate") };
            var noPreds = Array.Empty<(int, int)>();
            // The first two snapshots carry the same exception. The third adds a second one, so
            // only there does the work time change.
            var unified = Unify(
                Xer("2024-03-04 08:00", "(0||0(d|45357)())", tasks, noPreds),
                Xer("2024-03-11 08:00", "(0||0(d|45357)())", tasks, noPreds),
                Xer("2024-03-18 08:00", "(0||0(d|45357)())(0||1(d|45364)())", tasks, noPreds));

            var calendars = unified.schedule.Definitions;
            Assert.Single(calendars.calendars.rawArrayUnsafe);
            // Version 0 is shared by the first two snapshots and version 1 comes from the third.
            Assert.Equal(2, calendars.versions.rawArrayUnsafe.Length);
            var versions = unified.snapshots.rawArrayUnsafe.Select(s => s.calendarVersion.rawArrayUnsafe[0].id).ToArray();
            Assert.Equal(new[] { 0, 0, 1 }, versions);
            // 2 is the zero-based position of the third snapshot.
            Assert.Equal(2, calendars.versions.rawArrayUnsafe[1].firstProject);
        }
    }
}
