using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Drarotro;
using Microsoft.FSharp.Core;
using Xunit;

namespace Da.Tests.Da
{
    /// The delay analysis of a dataset, through the stages in the order the pipeline runs them.
    public class DelayAnalysisTests
    {
        const string Week =
            "(0||DaysOfWeek()((0||1()())(0||2()((0||0(s|08:00|f|16:00)())))(0||3()((0||0(s|08:00|f|16:00)())))(0||4()((0||0(s|08:00|f|16:00)())))" +
            "(0||5()((0||0(s|08:00|f|16:00)())))(0||6()((0||0(s|08:00|f|16:00)())))(0||7()())))";

        /// One project P1 at the data date, scheduled to finish on Friday 22 March: the chain A -> B -> C of tasks (code,
        /// status, actual start, actual finish, remaining hours), each planned for 40 hours, on a 5 x 8 hours calendar.
        static string Xer(string dataDate, params (string, string, string, string, int)[] tasks) => Xer(dataDate, "2024-03-22 16:00", tasks);

        /// As above, scheduled to finish at `finish`.
        static string Xer(string dataDate, string finish, params (string, string, string, string, int)[] tasks)
        {
            var lines = new List<string>
            {
                "ERMHDR\t19.12\t2024-03-04\tProject\tadmin\tAdmin\tdbxDatabaseNoName\tProject Management\tUSD",
                "%T\tPROJECT",
                "%F\tproj_id\tproj_short_name\tclndr_id\tplan_start_date\tscd_end_date\tlast_recalc_date\tsched_retained_logic\tsched_calendar_on_relationship_lag\tsched_outer_depend_type\texport_flag",
                $"%R\t100\tP1\t1\t2024-03-04 08:00\t{finish}\t{dataDate}\tY\trcal_Predecessor\tSD_Both\tY",
                "%T\tCALENDAR",
                "%F\tclndr_id\tdefault_flag\tclndr_name\tproj_id\tbase_clndr_id\tclndr_type\tday_hr_cnt\tweek_hr_cnt\tmonth_hr_cnt\tyear_hr_cnt\tclndr_data",
                $"%R\t1\tY\tStandard\t\t\tCA_Base\t8\t40\t172\t2000\t(0||CalendarData()({Week}(0||Exceptions()())))",
                "%T\tPROJWBS",
                "%F\twbs_id\tproj_id\tseq_num\tproj_node_flag\twbs_short_name\twbs_name\tparent_wbs_id",
                "%R\t10\t100\t0\tY\tP1\tProject One\t",
                "%T\tTASK",
                "%F\ttask_id\tproj_id\twbs_id\tclndr_id\ttask_type\tstatus_code\ttask_code\ttask_name\tcomplete_pct_type\tact_start_date\tact_end_date\tremain_drtn_hr_cnt\ttarget_drtn_hr_cnt",
            };
            // Task ids are 1001, 1002, ... in argument order, so the links below need A, B, C in
            // that order.
            lines.AddRange(tasks.Select((t, i) => $"%R\t{1001 + i}\t100\t10\t1\tTT_Task\t{t.Item2}\t{t.Item1}\tTask {t.Item1}\tCP_Drtn\t{t.Item3}\t{t.Item4}\t{t.Item5}\t40"));
            lines.Add("%T\tTASKPRED");
            lines.Add("%F\ttask_pred_id\ttask_id\tpred_task_id\tproj_id\tpred_proj_id\tpred_type\tlag_hr_cnt");
            // B (1002) follows A (1001), and C (1003) follows B, both finish to start with no lag.
            lines.Add("%R\t1\t1002\t1001\t100\t100\tPR_FS\t0");
            lines.Add("%R\t2\t1003\t1002\t100\t100\tPR_FS\t0");
            lines.Add("%E");
            return string.Join("\r\n", lines) + "\r\n";
        }

        /// Parses each XER text as the load does, and makes the loaded dataset of them.
        static DelayCalculation.LoadedDataset Load(params string[] xers)
        {
            var options = new XerParser.Options(XerParser.CalculatedFieldsToParse.AllCalculatedFields, true, XerParser.CalendarMode.FullCalendarData);
            var snapshots = new List<DelayCalculation.SnapshotEntry<Guid, DelayCalculation.SnapshotToLoad>>();
            var results = new List<FSharpResult<DelayCalculation.ParsedEntry<bool, XerParser.Output>, DelayCalculation.LoadFailure>>();
            foreach (string xer in xers)
            {
                // Each text goes to a file of its own. The file is deleted only after
                // ParseSchedule has read it.
                string path = Path.GetTempFileName();
                File.WriteAllText(path, xer);
                XerFileProjects projects = XerParser.ParseProjectInfos(FSharpValueOption<System.Text.Encoding>.ValueNone, path).ResultValue;
                ProjectInfo project = projects.normalProjects.Single();
                XerParser.Output output = XerParser.ParseSchedule(CancellationToken.None, FSharpValueOption<System.Text.Encoding>.ValueNone, options, project).ResultValue;
                File.Delete(path);
                // The snapshot id is the position among the texts, which are in data-date order
                // here.
                var snapshot = new DelayCalculation.SnapshotToLoad(snapshots.Count, Helpers.convertToProjectInfoSDA(projects, project), false);
                snapshots.Add(new DelayCalculation.SnapshotEntry<Guid, DelayCalculation.SnapshotToLoad>(Guid.NewGuid(), snapshot));
                results.Add(FSharpResult<DelayCalculation.ParsedEntry<bool, XerParser.Output>, DelayCalculation.LoadFailure>.NewOk(
                    new DelayCalculation.ParsedEntry<bool, XerParser.Output>(false, output)));
            }
            // Parse and cycle detection times are not measured here.
            return DelayCalculation.loadedDatasetOf(snapshots.ToArray(), results.ToArray(), TimeSpan.Zero, TimeSpan.Zero, Stopwatch.StartNew()).ResultValue;
        }

        /// The three weekly snapshots of A -> B -> C. Week 1 plans A, B and C to finish on Friday 22 March. By week 2, A
        /// finished as planned but B needs 7 days instead of 5 (the project finishes on Tuesday 26 March); in week 3, B
        /// progressed as planned.
        static readonly string[] ThreeWeeks =
        {
            Xer("2024-03-04 08:00", ("A", "TK_NotStart", "", "", 40), ("B", "TK_NotStart", "", "", 40), ("C", "TK_NotStart", "", "", 40)),
            Xer("2024-03-11 08:00", "2024-03-26 16:00", ("A", "TK_Complete", "2024-03-04 08:00", "2024-03-08 16:00", 0), ("B", "TK_NotStart", "", "", 56), ("C", "TK_NotStart", "", "", 40)),
            Xer("2024-03-18 08:00", "2024-03-26 16:00", ("A", "TK_Complete", "2024-03-04 08:00", "2024-03-08 16:00", 0), ("B", "TK_Active", "2024-03-11 08:00", "", 16), ("C", "TK_NotStart", "", "", 40)),
        };

        /// The three weeks analysed through every stage, B's progress counted as capped reductions of its remaining duration.
        internal static DelayCalculation.PartitionedDataset AnalyzeThreeWeeks() =>
            Analyze(Simulation.ActivityProgressMode.CappedRDReductions, ThreeWeeks);

        /// The three weeks and a fourth, in which B, with 16 hours left, worked the week and still has 24.
        static DelayCalculation.PartitionedDataset AnalyzeFourWeeks(Simulation.ActivityProgressMode progressMode) =>
            Analyze(progressMode, ThreeWeeks.Append(Xer("2024-03-25 08:00", "2024-04-03 16:00",
                ("A", "TK_Complete", "2024-03-04 08:00", "2024-03-08 16:00", 0), ("B", "TK_Active", "2024-03-11 08:00", "", 24), ("C", "TK_NotStart", "", "", 40))).ToArray());

        /// The snapshots analysed through every stage, with the timeline partitioned by week.
        static DelayCalculation.PartitionedDataset Analyze(Simulation.ActivityProgressMode progressMode, string[] xers)
        {
            var loaded = Load(xers);
            var token = CancellationToken.None;
            var noProgress = FuncConvert.FromAction<int>(_ => { });
            var parameters = new Simulation.SimulationParameters(global::Drarotro.Scheduling.Engine.BackwardPassTarget.ProjectFinish, 0,
                progressMode, false, false);

            // Each stage takes the previous stage's output, so the order cannot change.
            var unified = DelayCalculation.unifyDataset(token, noProgress, loaded);
            var diffed = DelayCalculation.diffDataset(token, noProgress, parameters.treatIrregularActualsAsProgress, unified);
            var analyzed = DelayCalculation.analyzeStructureOfDataset(token, noProgress, diffed);
            var customized = DelayCalculation.customizeDataset(token, noProgress, analyzed);
            var simulated = DelayCalculation.simulateDataset(token, noProgress, parameters, customized);
            return DelayCalculation.partitionDataset(token, new global::Controls.SuperListBoxController(), Shared.TimelinePartitionScheme.Weekly, simulated);
        }

        [Fact]
        public void AGrowingRemainingDurationDelaysTheProjectInItsPeriodAndProgressAsPlannedDoesNot()
        {
            var partitioned = AnalyzeThreeWeeks();
            var unified = partitioned.unified;
            DateTime dateOf(int minute) => unified.schedule.projectStart.AddMinutes(minute);
            int actB = unified.schedule.revisionData._activityIdsByCode["B"];
            // Simulation i covers the period from snapshot i to snapshot i + 1. Period 0 is week 1
            // to week 2.
            Simulation.DiffSimulation growth = partitioned.simulated.simulations.rawArrayUnsafe[0];
            Simulation.DiffSimulation asPlanned = partitioned.simulated.simulations.rawArrayUnsafe[1];

            Assert.Equal(new DateTime(2024, 3, 22, 16, 0, 0), dateOf(growth.initialTargetFinish));
            Assert.Equal(new DateTime(2024, 3, 26, 16, 0, 0), dateOf(growth.finalTargetFinish));
            // Exactly one batch pushes the target finish.
            var delaying = growth.scheduleRevisionEvents.Select(e => e.Item2).Single(batch => batch.targetFinishPush > 0);
            // The push equals the whole gap between the target finish after go and the final one:
            // 4 days, 22 to 26 March.
            Assert.Equal(dateOf(growth.finalTargetFinish) - dateOf(growth.targetFinishAfterGo), TimeSpan.FromMinutes(delaying.targetFinishPush));
            var durationChange = Assert.IsType<SyntheticEvent.ForecastDurationChanged>(Assert.Single(delaying.inputBatch.events));
            Assert.Equal(actB, durationChange.item.actId);

            // Period 1 starts at the finish period 0 ended with.
            Assert.Equal(growth.finalTargetFinish, asPlanned.initialTargetFinish);
            Assert.Equal(asPlanned.initialTargetFinish, asPlanned.finalTargetFinish);
            Assert.DoesNotContain(asPlanned.scheduleRevisionEvents, e => e.Item2.targetFinishPush > 0);
            // B's remaining duration fell by exactly its progress: no duration change to simulate
            Assert.DoesNotContain(asPlanned.diff.syntheticBatches.SelectMany(batch => batch.events), e => e is SyntheticEvent.ForecastDurationChanged);
            // Three snapshots give two periods.
            Assert.Equal(2, partitioned.timeline.periodRoots.rawArrayUnsafe.Length);
        }

        /// The half step stands between the period's progress and its revisions, at the target finish the progress left:
        /// the growth period's timeline shows it right before the revision, and the report finds no period error.
        [Fact]
        public void TheHalfStepStandsBetweenThePeriodsProgressAndItsRevisions()
        {
            var partitioned = AnalyzeThreeWeeks();
            Simulation.DiffSimulation growth = partitioned.simulated.simulations.rawArrayUnsafe[0];
            Simulation.SimulationEvent[] events = growth.events.rawArrayUnsafe;

            // Here the half step sits right at the first revision.
            Assert.Equal(growth.revisionsIdx, growth.halfStepIdx);
            Assert.DoesNotContain(events.Take(growth.halfStepIdx), e => e.detail is Simulation.SimulationEventDetail.Revision);
            // The half step's target finish is the initial one plus every delta before it.
            Assert.Equal(growth.initialTargetFinish + events.Take(growth.halfStepIdx).Sum(e => e.targetFinishDelta), growth.halfStepTargetFinish);
            Assert.Equal(growth.targetFinishAfterGo, growth.halfStepTargetFinish);

            var children = partitioned.timeline.periodRoots.rawArrayUnsafe[0].childNodes.ToList();
            int halfStep = children.FindIndex(n => n.nodeType is TimelineNodeType.TimelineInstant instant && instant.Item.isHalfStep);
            Assert.Contains(children.Take(halfStep), n => n.nodeType is TimelineNodeType.ProgressInterval);
            // The node right after the half step is the revision.
            Assert.IsType<TimelineNodeType.ScheduleRevisedEvent>(children[halfStep + 1].nodeType);

            var report = ReportTests.CompileReport(partitioned);
            Assert.False(report.overview.PeriodErrors.rawArrayUnsafe[0].HasPeriodError);
            Assert.Equal(0, report.overview.NumPeriodsWithErrors);
        }

        /// Counting every change of remaining duration as progress, B (16 hours left, a week worked, 24 hours left) has its
        /// remaining duration taken up to the after snapshot's at the period finish, as one DurationAdjustments event before
        /// the half step that delays the project; counting only capped reductions, the revision makes the change instead.
        [Fact]
        public void AnActivityRunningPastItsRemainingDurationHasItAdjustedWhenEveryChangeIsProgress()
        {
            var partitioned = AnalyzeFourWeeks(Simulation.ActivityProgressMode.AllRDChanges);
            int actB = partitioned.unified.schedule.revisionData._activityIdsByCode["B"];
            // Period 2: week 3 to week 4.
            Simulation.DiffSimulation overrun = partitioned.simulated.simulations.rawArrayUnsafe[2];

            Simulation.SimulationEvent evt = overrun.events.rawArrayUnsafe[overrun.durationAdjustmentsIdx];
            var adjustment = Assert.Single(Assert.IsType<Simulation.SimulationEventDetail.DurationAdjustments>(evt.detail).Item);
            // 16 hours = 960 minutes grow to 24 hours = 1440 minutes.
            Assert.Equal((actB, 16 * 60, 24 * 60), (adjustment.actId, adjustment.beforeRemainingDuration, adjustment.afterRemainingDuration));
            Assert.True(adjustment.hasImpact);
            Assert.True(evt.targetFinishDelta > 0);
            Assert.True(overrun.durationAdjustmentsIdx < overrun.halfStepIdx);
            Assert.Contains(partitioned.timeline.periodRoots.rawArrayUnsafe[2].childNodes, n => n.nodeType is TimelineNodeType.DurationAdjustmentsEvent
                && n.childNodes.Single().nodeType is TimelineNodeType.DurationAdjustment leaf && leaf.Item.actId == actB);
            Assert.Equal(0, ReportTests.CompileReport(partitioned).overview.NumPeriodsWithErrors);

            Simulation.DiffSimulation revised = AnalyzeFourWeeks(Simulation.ActivityProgressMode.CappedRDReductions).simulated.simulations.rawArrayUnsafe[2];
            // -1: no DurationAdjustments event when only capped reductions count.
            Assert.Equal(-1, revised.durationAdjustmentsIdx);
            // Both modes end the period at the same target finish.
            Assert.Equal(overrun.finalTargetFinish, revised.finalTargetFinish);
        }

        /// In week 2 B -> A takes the place of A -> B: the links of both weeks together make a cycle, so the structure
        /// of week 1 closes and week 2 starts a structure of its own.
        [Fact]
        public void ALinkReversedInAPeriodStartsAStructureOfItsOwn()
        {
            var tasks = new[] { ("A", "TK_NotStart", "", "", 40), ("B", "TK_NotStart", "", "", 40), ("C", "TK_NotStart", "", "", 40) };
            var token = CancellationToken.None;
            var noProgress = FuncConvert.FromAction<int>(_ => { });
            // In week 2 the first link is swapped so that A follows B.
            var loaded = Load(Xer("2024-03-04 08:00", tasks), Xer("2024-03-11 08:00", tasks).Replace("%R\t1\t1002\t1001\t", "%R\t1\t1001\t1002\t"));

            var diffed = DelayCalculation.diffDataset(token, noProgress, false, DelayCalculation.unifyDataset(token, noProgress, loaded));
            var analyzed = DelayCalculation.analyzeStructureOfDataset(token, noProgress, diffed);

            // Two structures: the first starts at project 0 (week 1) and the second at project 1
            // (week 2).
            Assert.Equal(new[] { 0, 1 }, analyzed.structures.rawArrayUnsafe.Select(s => s.firstProject));
        }

        /// B, critical, executes through the nights of the third week as through its working hours, never out of sequence.
        [Fact]
        public void ACriticalActivityInProgressStaysCriticalAcrossANight()
        {
            var partitioned = AnalyzeThreeWeeks();
            int actB = partitioned.unified.schedule.revisionData._activityIdsByCode["B"];
            DateTime dateOf(int minute) => partitioned.unified.schedule.projectStart.AddMinutes(minute);
            Simulation.DiffSimulation asPlanned = partitioned.simulated.simulations.rawArrayUnsafe[1];

            var intervalsOfB = asPlanned.events.rawArrayUnsafe
                .SelectMany(e => e.detail is Simulation.SimulationEventDetail.Interval interval
                    ? interval.Item.Where(i => i.ActivityId == actB).Select(i => (e.start, i))
                    : Enumerable.Empty<(int, Simulation.ActivityInterval)>())
                .ToList();
            // At least one of B's intervals starts outside 08:00-16:00.
            Assert.Contains(intervalsOfB, b => dateOf(b.Item1).Hour < 8 || dateOf(b.Item1).Hour >= 16);
            Assert.All(intervalsOfB, b => Assert.Equal((Simulation.IntervalStatus.ExecutingNormally, Simulation.Criticality.Critical),
                (b.Item2.Status, b.Item2.Criticality)));
            // No out-of-sequence progress is recorded for B.
            Assert.DoesNotContain(partitioned.timelineIntervalsAndInstants.ActivityIntervals.rawArrayUnsafe[actB],
                i => i.Type == TimelineSubEventType.OutOfSequenceProgress);
        }
    }
}
