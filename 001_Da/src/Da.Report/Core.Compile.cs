// compileReport and Report.Core.update, which the program calls (Da/Program.AnnotationPages.cs, Da/Program.Update.cs), with the bodies of the
// closures of compileReport (ValidateSnapshotXerDates, CreateProjectRemDurIntervalValues, CreatePeriodData), after those closures' fields and the report types.
using System;
using System.Collections.Generic;
using System.Linq;
using Da.Shared;
using Drarotro.Scheduling;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da.Report
{
    public static partial class Core
    {
        /// The key that sorts paths by their place in the period start's ordering (Da.Cs/Core.cs sortPathsByBeforeOrdering).
        [Serializable]
        internal sealed class BeforeOrderingKey : FSharpFunc<int, int>
        {
            public TypedIndexArray<int> beforeOrdering;

            internal BeforeOrderingKey(TypedIndexArray<int> beforeOrdering)
            {
                this.beforeOrdering = beforeOrdering;
            }

            /// <summary>
            /// The sort key of a path is its position in beforeOrdering.
            /// </summary>
            public override int Invoke(int path) => beforeOrdering.rawArrayUnsafe[path];
        }

        /// The working days between two minutes on a calendar (negative when `to` is before `from`).
        internal static double workingDaysBetween(Calendars.ProcessedCalendar calendar, Drarotro.TimeConversionFactors factors, int from, int to)
        {
            // GetWorkingMinutesBetween is always called with the earlier minute first, and the
            // result is negated for a backward span.
            int minutes = from <= to ? calendar.GetWorkingMinutesBetween(from, to) : -calendar.GetWorkingMinutesBetween(to, from);
            // For example, 960 working minutes at 8 hours a day give 2.0 days.
            return minutes / (factors.HoursPerDay * 60.0);
        }

        /// The calendar (index in the snapshot's calendar versions) the report counts a period's days in: the target
        /// activity's, or else the one most activities of the snapshot use.
        internal static int reportCalendarVersion(Types.ScheduleSnapshot snapshot, FSharpValueOption<int> targetActivityId)
        {
            // The target's own calendar is used only while the target exists in the snapshot.
            if (targetActivityId.IsSome && snapshot.activityExists.rawArrayUnsafe[targetActivityId.Value])
            {
                return snapshot.activityCalendarId.rawArrayUnsafe[targetActivityId.Value];
            }
            var counts = new Dictionary<int, int>();
            for (int act = 0; act < snapshot.activityExists.rawArrayUnsafe.Length; act++)
            {
                if (snapshot.activityExists.rawArrayUnsafe[act])
                {
                    int cal = snapshot.activityCalendarId.rawArrayUnsafe[act];
                    counts[cal] = counts.TryGetValue(cal, out int n) ? n + 1 : 1;
                }
            }
            // Ties go to the lowest calendar id. For example, counts {3:5, 1:5, 2:2} give 1; a
            // snapshot with no activities gives 0.
            return counts.Count == 0 ? 0 : counts.OrderByDescending(kv => kv.Value).ThenBy(kv => kv.Key).First().Key;
        }

        /// Counts the chains through a set of activities linked by the network's relationships (from those with no
        /// predecessor in the set to those with no successor in it); too many when the count overflows.
        internal static NumPaths countPaths(Types.UnifiedNetwork network, int[] activities)
        {
            var inSet = new HashSet<int>(activities);
            var hasSucc = new HashSet<int>();
            var preds = new Dictionary<int, List<int>>();
            foreach (int act in activities)
            {
                var list = new List<int>();
                Types.RelsHandle handle = network.predecessorHandles.rawArrayUnsafe[act];
                for (int i = handle.offset; i < handle.offset + handle.count; i++)
                {
                    int pred = network.predecessorRels.rawArrayUnsafe[i].predActId;
                    // Only links inside the set count, and a self-link is dropped. Two
                    // relationships between the same pair add the predecessor twice, so each
                    // counts as its own chain.
                    if (inSet.Contains(pred) && pred != act)
                    {
                        list.Add(pred);
                        // Marks activities that precede another in the set; the chains' ends are
                        // the activities left unmarked, which the loop at 96 sums over.
                        hasSucc.Add(pred);
                    }
                }
                preds[act] = list;
            }
            var memo = new Dictionary<int, long>();
            var visiting = new HashSet<int>();
            long pathsTo(int act)
            {
                if (memo.TryGetValue(act, out long known)) return known;
                // An activity already on the current chain of calls counts 0 here, so a cycle
                // among the activities adds no chains and the recursion ends instead of looping.
                if (!visiting.Add(act)) return 0;
                // An activity with no predecessor in the set starts one chain of its own. The
                // empty set gives a total of 0, reported as a count of 0.
                long sum = preds[act].Count == 0 ? 1 : 0;
                foreach (int pred in preds[act])
                {
                    // Capped at int.MaxValue + 1 so the long sum cannot overflow however many
                    // chains meet, and any count past int.MaxValue still reads as too many below.
                    sum = Math.Min(sum + pathsTo(pred), int.MaxValue + 1L);
                }
                visiting.Remove(act);
                memo[act] = sum;
                return sum;
            }
            long total = 0;
            foreach (int act in activities)
            {
                if (!hasSucc.Contains(act))
                {
                    // Same cap as at 89. For example, int.MaxValue + 5 becomes int.MaxValue + 1,
                    // which gives TooMany.
                    total = Math.Min(total + pathsTo(act), int.MaxValue + 1L);
                }
            }
            return total > int.MaxValue ? NumPaths.TooMany : NumPaths.NewCount((int)total);
        }

        /// Validates a snapshot's xer dates: recalculates its schedule and compares the xer's project finish and each
        /// activity's xer finish with the calculated ones.
        internal sealed partial class ValidateSnapshotXerDates
        {
            public override FSharpValueOption<XerDateValidationError> Invoke(Types.ScheduleSnapshot snapshot)
            {
                Types.UnifiedSchedule<Calendars.ProcessedCalendar> schedule = partitioned.unified.schedule;
                // The schedule is recalculated to the project finish, whatever target the report
                // uses, because it is compared with the xer's own finishes.
                ScheduleInputs<Types.UnifiedCalendarVersion> inputs = DelayCalculation.scheduleInputsOfSnapshot(schedule, snapshot);
                int numActivities = schedule.revisionData.numActivities;
                var forward = new ForwardPassOutput(numActivities, schedule.revisionData.numRelationships);
                var backward = new BackwardPassOutput(numActivities, schedule.revisionData.numRelationships);
                Engine.schedule(Engine.BackwardPassTarget.ProjectFinish, inputs, new ScheduleCalculationBuffers(numActivities), forward, backward);

                var mismatches = new List<ValueTuple<DateTime, string, string, DateTime>>();
                for (int act = 0; act < numActivities; act++)
                {
                    int xerFinish = snapshot.activityXerFinishes.rawArrayUnsafe[act];
                    // Compares only existing activities that have an xer finish (int.MinValue
                    // means none) and no actual finish (int.MaxValue means none).
                    if (snapshot.activityExists.rawArrayUnsafe[act] && xerFinish != int.MinValue
                        && snapshot.activityActualFinish.rawArrayUnsafe[act] == int.MaxValue
                        && forward.actRemEarlyFinishes.rawArrayUnsafe[act] != xerFinish)
                    {
                        // Each mismatch holds the xer finish, the activity code, the activity name
                        // and the calculated finish.
                        mismatches.Add((baseDate.AddMinutes(xerFinish), schedule.revisionData._activityCodes.rawArrayUnsafe[act],
                            schedule.revisionData._strings.rawArrayUnsafe[snapshot.activityName.rawArrayUnsafe[act]],
                            baseDate.AddMinutes(forward.actRemEarlyFinishes.rawArrayUnsafe[act])));
                    }
                }
                int calculated = forward.projectFinish;
                FSharpValueOption<int> xerProjectFinish = snapshot.xerProjectFinish;
                // A snapshot without an xer project finish never has a finish mismatch.
                bool finishMismatch = xerProjectFinish.IsSome && xerProjectFinish.Value != calculated;
                if (!finishMismatch && mismatches.Count == 0)
                {
                    return FSharpValueOption<XerDateValidationError>.ValueNone;
                }
                FSharpValueOption<DateTime> expected = xerProjectFinish.IsSome
                    ? FSharpValueOption<DateTime>.NewValueSome(baseDate.AddMinutes(xerProjectFinish.Value))
                    : FSharpValueOption<DateTime>.ValueNone;
                // The two flags tell whether the calculated finish is earlier or later than the
                // xer's; both are false when only activities mismatch.
                return FSharpValueOption<XerDateValidationError>.NewValueSome(new XerDateValidationError(
                    snapshot.xerProject.RawDataDate, snapshot.xerProject.DataDate, mismatches.ToArray(), snapshot.projectId, expected,
                    baseDate.AddMinutes(calculated), finishMismatch && calculated < xerProjectFinish.Value,
                    finishMismatch && calculated > xerProjectFinish.Value));
            }
        }

        /// A period of the remaining duration chart: the summed remaining durations (of the target's activities) at
        /// its start and finish, and the progress between: the decreases and increases of the activities' remaining
        /// durations from start to finish; the half step is the start with that progress applied.
        internal sealed partial class CreateProjectRemDurIntervalValues
        {
            public override ProjectRemDurIntervalValues Invoke(int idx, Simulation.DiffSimulation sim)
            {
                Customization.CustomizedDiff diff = sim.diff;
                Types.ScheduleSnapshot before = diff.before;
                Types.ScheduleSnapshot after = diff.after;
                // Sums are kept in long so that many durations added together do not overflow an
                // int.
                long increases = 0, decreases = 0;
                traverseActsForTarget(partitioned, targetActivityId, before, FuncConvert.FromAction<int>(act =>
                {
                    // Only activities in both snapshots count towards the changes, while the
                    // totals at 170 and 171 cover all of the target's activities. The half step
                    // can therefore differ from the finish total by the durations of added or
                    // deleted activities.
                    if (before.activityExists.rawArrayUnsafe[act] && after.activityExists.rawArrayUnsafe[act])
                    {
                        long start = before.activityRemainingDuration.rawArrayUnsafe[act];
                        long finish = after.activityRemainingDuration.rawArrayUnsafe[act];
                        if (finish > start) increases += finish - start;
                        else decreases += start - finish;
                    }
                }));
                long atStart = snapshotTotalRemDurations.rawArrayUnsafe[before.projectId];
                long atFinish = snapshotTotalRemDurations.rawArrayUnsafe[after.projectId];
                // For example, a start total of 100, decreases of 30 and increases of 5 give a
                // half step of 75. The period number is idx + 1, counting from 1.
                return new ProjectRemDurIntervalValues(periodFragments.rawArrayUnsafe[diff.id], idx + 1, atStart,
                    atStart - decreases + increases, atFinish, increases, decreases);
            }
        }

        /// A period's data: its dates and label, the progress, revision and net impact on the target finish (working
        /// days of the report calendar), its progress table, driving paths and impact chart.
        internal sealed partial class CreatePeriodData
        {
            public override PeriodData Invoke(int idx, Customization.CustomizedDiff diff)
            {
                Simulation.DiffSimulation sim = partitioned.simulated.simulations.rawArrayUnsafe[idx];
                Types.UnifiedSchedule<Calendars.ProcessedCalendar> schedule = partitioned.unified.schedule;
                Types.UnifiedNetwork network = schedule.revisionData;
                // The cast throws if the period's root node is not a TimelinePeriod.
                var periodProps = ((TimelineNodeType.TimelinePeriod)partitioned.timeline.periodRoots.rawArrayUnsafe[diff.id].nodeType).Item;
                TargetFinishStats stats = periodProps.targetFinishStats;
                Types.ScheduleSnapshot before = diff.before;
                Types.ScheduleSnapshot after = diff.after;
                int periodStart = before.dataDate;
                int periodFinish = after.dataDate;
                // A target code not found among the network's activities leaves no target, so the
                // days use the calendar most activities use.
                FSharpValueOption<int> targetActivityId = targetActivityIdString.IsSome && network._activityIdsByCode.TryGetValue(targetActivityIdString.Value, out int target)
                    ? FSharpValueOption<int>.NewValueSome(target)
                    : FSharpValueOption<int>.ValueNone;

                // the days
                Types.UnifiedCalendarVersion calVersion = after.calendarVersion.rawArrayUnsafe[reportCalendarVersion(after, targetActivityId)];
                Calendars.ProcessedCalendar calendar = processedCalendars.rawArrayUnsafe[calVersion.processedId];
                double days(int from, int to) => workingDaysBetween(calendar, calVersion.conversionFactors, from, to);
                // the half step: after the period's progress, before its revisions (-1 where the simulation did not
                // record it: then the target finish after the progress, or the final one when nothing was revised)
                int halfStepTargetFinish = sim.halfStepTargetFinish >= 0 ? sim.halfStepTargetFinish
                    : sim.targetFinishAfterGo >= 0 ? sim.targetFinishAfterGo : sim.finalTargetFinish;
                // The progress impact runs to the half step and the revision impact runs from it;
                // both are in working days of the report calendar.
                double progressImpactDays = days(sim.initialTargetFinish, halfStepTargetFinish);
                double revisionImpactDays = days(halfStepTargetFinish, sim.finalTargetFinish);
                double netImpactDays = days(sim.initialTargetFinish, sim.finalTargetFinish);
                // Divides by 1440, so the label gives calendar days, not working days, and the
                // sign is dropped. For example, -2160 minutes gives "1.5d".
                string label(int minutes) => (Math.Abs(minutes) / 1440d).ToString("0.#") + "d";
                var progressSummary = new PushPullSummary(stats.progressPush, stats.progressPull, stats.progressPush - stats.progressPull,
                    label(stats.progressPush - stats.progressPull));
                var revisionSummary = new PushPullSummary(stats.syntheticPush, stats.syntheticPull, stats.syntheticPush - stats.syntheticPull,
                    label(stats.syntheticPush - stats.syntheticPull));
                PushPullSummary netSummary = periodProps.pushPullSummary;

                // the progress table: the activities of both snapshots in progress in the period
                // each activity's calendar version (its id among the dataset's versions)
                var actVersions = new TypedIndexArray<int>(Enumerable.Range(0, network.numActivities).Select(act => after.activityExists.rawArrayUnsafe[act]
                    ? after.calendarVersion.rawArrayUnsafe[after.activityCalendarId.rawArrayUnsafe[act]].id
                    : 0).ToArray());
                var createEntry = new CreateProgressTableEntry(partitioned, baseDate, nearCriticalThreshold, codes, names, processedCalendars, vm, diff,
                    periodStart, periodFinish, periodProps.simulationPartition, actVersions, schedule.Definitions.versions,
                    diff.actsWithActualStartRevisions, diff.actsWithActualFinishRevisions, before.activityActualStart, before.activityActualFinish,
                    after.activityActualStart, after.activityActualFinish, before.activityName);
                var fullEntries = new List<FullProgressTableEntry>();
                bool includesRemDurationIncreases = false;
                for (int act = 0; act < network.numActivities; act++)
                {
                    // Activities added or deleted in the period appear neither in the table nor in
                    // the increase flag.
                    if (!before.activityExists.rawArrayUnsafe[act] || !after.activityExists.rawArrayUnsafe[act]) continue;
                    int remStart = before.activityRemainingDuration.rawArrayUnsafe[act];
                    int remFinish = after.activityRemainingDuration.rawArrayUnsafe[act];
                    // Set for any activity in both snapshots whose remaining duration grew, not
                    // only for those in progress.
                    includesRemDurationIncreases |= remFinish > remStart;
                    // in progress in the period: started by its finish, not finished by its start
                    bool inProgress = after.activityActualStart.rawArrayUnsafe[act] < periodFinish
                        && before.activityActualFinish.rawArrayUnsafe[act] == int.MaxValue;
                    if (!inProgress) continue;
                    var actStats = TimelineAggregation.activityProgressStats(periodStart, periodFinish,
                        processedCalendars.rawArrayUnsafe[schedule.Definitions.versions.rawArrayUnsafe[actVersions.rawArrayUnsafe[act]].processedId],
                        partitioned.timelineIntervalsAndInstants.ActivityIntervals.rawArrayUnsafe[act],
                        after.activitySuspendResume.TryGetValue(act, out var suspendResume)
                            ? FSharpValueOption<ValueTuple<int, int>>.NewValueSome(suspendResume)
                            : FSharpValueOption<ValueTuple<int, int>>.ValueNone);
                    ProgressTableEntry entry = createEntry.Invoke((act, actStats));
                    // Rebuilt only to set the driving flag from the simulation's driving path
                    // activities; every other field is copied.
                    entry = new ProgressTableEntry(sim.allDrivingPathActivities.Contains(act), entry.ActivityId, entry.ActivityCode, entry.ActivityName,
                        entry.Progress, entry.Stats, entry.Timeline, entry.Comment, entry.ReportData);
                    fullEntries.Add(new FullProgressTableEntry(entry, remStart, remFinish));
                }
                // Only progressEntries is filtered; fullEntries keeps every in-progress activity,
                // so the two arrays can differ in length and in position.
                ProgressTableEntry[] progressEntries = ArrayModule.Filter(HasNonNegativeDuration.Instance, fullEntries.Select(e => e.entry).ToArray());
                bool includesActualAdjustments = diff.actsWithActualStartRevisions.Count > 0 || diff.actsWithActualFinishRevisions.Count > 0
                    || diff.irregularPastActualStarts.Length > 0 || diff.irregularPastActualFinishes.Length > 0
                    || diff.irregularFutureActualStarts.Length > 0 || diff.irregularFutureActualFinishes.Length > 0;

                // the driving paths of each stretch of the simulation
                Simulation.PostprocessedDrivingPathsInterval[] intervals = sim.postprocessedDrivingPathsSequence ?? Array.Empty<Simulation.PostprocessedDrivingPathsInterval>();
                var drivingPaths = new DrivingPathInfo[intervals.Length];
                for (int i = 0; i < intervals.Length; i++)
                {
                    Simulation.PostprocessedDrivingPathsInterval interval = intervals[i];
                    int[] acts = sim.drivingPaths.rawArrayUnsafe[interval.paths];
                    // The first stretch has no previous and the last has no next, so their
                    // activities are never marked as shared on that side.
                    var previous = i > 0 ? new HashSet<int>(sim.drivingPaths.rawArrayUnsafe[intervals[i - 1].paths]) : new HashSet<int>();
                    var next = i < intervals.Length - 1 ? new HashSet<int>(sim.drivingPaths.rawArrayUnsafe[intervals[i + 1].paths]) : new HashSet<int>();
                    drivingPaths[i] = new DrivingPathInfo($"Longest Path {i + 1}", baseDate.AddMinutes(interval.start), baseDate.AddMinutes(interval.finish),
                        acts.Length > 0 ? FSharpValueOption<int>.NewValueSome(acts[0]) : FSharpValueOption<int>.ValueNone,
                        acts.Length > 0 ? FSharpValueOption<int>.NewValueSome(acts[acts.Length - 1]) : FSharpValueOption<int>.ValueNone,
                        acts.Length, i, !interval.isPedantic,
                        acts.Select(a => new DrivingPathActInfo(a, previous.Contains(a), next.Contains(a))).ToArray(),
                        i == 0, i == intervals.Length - 1);
                }
                // Keeps the last interval whose first event is at or before evtIdx, or that has no
                // first event, so the intervals' order decides which one wins. Path 0 is used when
                // none matches.
                PeriodSummaryDrivingPathsInfo summaryAt(int evtIdx)
                {
                    int paths = 0;
                    foreach (Simulation.PostprocessedDrivingPathsInterval interval in intervals)
                    {
                        if (interval.firstEventIdx.IsNone || interval.firstEventIdx.Value <= evtIdx) paths = interval.paths;
                    }
                    // With no driving paths recorded the summary is empty, and countPaths of no
                    // activities gives a count of 0.
                    int[] acts = sim.drivingPaths.rawArrayUnsafe.Length > 0 ? sim.drivingPaths.rawArrayUnsafe[paths] : Array.Empty<int>();
                    return new PeriodSummaryDrivingPathsInfo(false, acts.Length, acts, countPaths(network, acts));
                }
                // Taken at event 0 and at the half step's event.
                var summaryDrivingPaths = new PeriodSummaryDrivingPaths(summaryAt(0), summaryAt(sim.halfStepIdx));

                // the impact chart
                int offset = periodImpactChartSamplesOffset.rawArrayUnsafe[idx];
                // The slice runs to the next period's offset, or to the end of all samples for the
                // last period. For example, offsets [0, 4, 9] with 12 samples give period 2 the 3
                // samples from 9.
                int count = (idx + 1 < periodImpactChartSamplesOffset.rawArrayUnsafe.Length
                    ? periodImpactChartSamplesOffset.rawArrayUnsafe[idx + 1]
                    : impactChartSamples.Length) - offset;
                // Pairwise gives n - 1 changes for n driving paths, and none for zero or one.
                var changes = ArrayModule.Map(CreateDrivingPathsChange.Instance, ArrayModule.Pairwise(drivingPaths));
                var impactChartData = new ImpactChartData(periodStart, periodFinish, impactChartSamples.Slice(offset, count), changes);

                return new PeriodData(diff.id, idx + 1, idx + 1, baseDate.AddMinutes(periodStart), baseDate.AddMinutes(periodFinish),
                    periodFragments.rawArrayUnsafe[diff.id], targetActivityIdString, nearCriticalThreshold, progressSummary, revisionSummary, netSummary,
                    Math.Max(Math.Abs(progressImpactDays), Math.Abs(revisionImpactDays)), progressImpactDays, revisionImpactDays, netImpactDays,
                    baseDate.AddMinutes(sim.initialTargetFinish), baseDate.AddMinutes(halfStepTargetFinish), baseDate.AddMinutes(sim.finalTargetFinish),
                    sim.totalNumRevisions, progressEntries, progressEntries.Select(e => e.ActivityId).ToArray(), fullEntries.ToArray(),
                    includesActualAdjustments, includesRemDurationIncreases, summaryDrivingPaths, drivingPaths, impactChartData, vm);
            }
        }

        static T readSetting<T>(Types.DatabaseMetadata database, Guid datasetId, string name, FSharpFunc<string, FSharpValueOption<T>> deserialize, T defaultValue) =>
            deserializeOr(Database.tryReadDatasetSetting(database, datasetId, name), deserialize, defaultValue);

        static T readGlobalSetting<T>(Types.DatabaseMetadata database, string name, FSharpFunc<string, FSharpValueOption<T>> deserialize, T defaultValue) =>
            deserializeOr(Database.tryReadGlobalSetting(database, name), deserialize, defaultValue);

        /// The stored setting's value, or the default when none is stored or it does not deserialize.
        static T deserializeOr<T>(FSharpValueOption<string> stored, FSharpFunc<string, FSharpValueOption<T>> deserialize, T defaultValue)
        {
            // A missing setting and one that fails to deserialize both give the default.
            FSharpValueOption<T> value = stored.IsSome ? deserialize.Invoke(stored.Value) : FSharpValueOption<T>.ValueNone;
            return value.IsSome ? value.Value : defaultValue;
        }

        /// Compiles the report of an analysed dataset: the project overview (the periods' validation errors, the project
        /// finish and remaining duration charts), one PeriodData per period, the sections (overview, then the periods)
        /// and the export view model; the chart modes come from the global settings, the export settings from the dataset's.
        public static ReportData compileReport(Types.DatabaseMetadata database, DelayCalculation.ScheduleInputsOutputsCache scheduleCache, Guid datasetId,
            string name, FSharpValueOption<ReportDataVM> reportVM, DelayCalculation.PartitionedDataset partitioned)
        {
            Types.UnifiedSchedule<Calendars.ProcessedCalendar> schedule = partitioned.unified.schedule;
            Types.UnifiedNetwork network = schedule.revisionData;
            DateTime baseDate = schedule.projectStart;
            Simulation.DiffSimulation[] sims = partitioned.simulated.simulations.rawArrayUnsafe;
            Customization.CustomizedDiff[] diffs = partitioned.customized.diffs.rawArrayUnsafe;
            Simulation.SimulationParameters parameters = partitioned.simulated.simulationParameters;

            // A target exists only when the simulation's backward pass targets an activity.
            FSharpValueOption<int> targetActivityId = parameters.target is Engine.BackwardPassTarget.Activity activity
                ? FSharpValueOption<int>.NewValueSome(activity.Item)
                : FSharpValueOption<int>.ValueNone;
            FSharpValueOption<string> targetActivityIdString = targetActivityId.IsSome
                ? FSharpValueOption<string>.NewValueSome(network._activityCodes.rawArrayUnsafe[targetActivityId.Value])
                : FSharpValueOption<string>.ValueNone;
            // The near-critical maximum is in minutes, shown as calendar days. For example, 2880
            // gives "2d"; zero or less gives none.
            FSharpValueOption<string> nearCriticalThreshold = parameters.nearCriticalMax > 0
                ? FSharpValueOption<string>.NewValueSome((parameters.nearCriticalMax / 1440d).ToString("0.#") + "d")
                : FSharpValueOption<string>.ValueNone;

            var periodFragments = new TypedIndexArray<TextFragment[]>(diffs.Select((diff, i) => new CreatePeriodLabel(baseDate).Invoke(i, diff)).ToArray());
            TypedIndexArray<Types.ScheduleSnapshot> snapshots = partitioned.unified.snapshots;
            var scheduleDateValidationErrors = new TypedIndexArray<FSharpValueOption<XerDateValidationError>>(
                snapshots.rawArrayUnsafe.Select(new ValidateSnapshotXerDates(scheduleCache, partitioned, baseDate, targetActivityId).Invoke).ToArray());
            var validate = new CreatePeriodValidationErrors(partitioned, baseDate, scheduleDateValidationErrors);
            var periodValidationErrors = new TypedIndexArray<PeriodValidationErrors>(sims.Select((sim, i) => validate.Invoke(i, sim)).ToArray());
            // The first simulation's initial target finish is the base for all finish intervals,
            // or 0 when there are none.
            int baseTargetFinish = sims.Length > 0 ? sims[0].initialTargetFinish : 0;
            var finishIntervals = new CreateProjectFinishIntervalValues(partitioned, baseDate, targetActivityIdString, targetActivityId, periodFragments, periodValidationErrors, baseTargetFinish);
            ProjectFinishIntervalValues[] projectFinishIntervals = sims.Select((sim, i) => finishIntervals.Invoke(i, sim)).ToArray();
            var totalRemDur = new SnapshotTotalRemainingDuration(partitioned, targetActivityId);
            var snapshotTotalRemDurations = new TypedIndexArray<long>(snapshots.rawArrayUnsafe.Select(totalRemDur.Invoke).ToArray());
            var remDurIntervals = new CreateProjectRemDurIntervalValues(scheduleCache, partitioned, targetActivityId, periodFragments, snapshotTotalRemDurations);
            ProjectRemDurIntervalValues[] projectRemDurIntervals = sims.Select((sim, i) => remDurIntervals.Invoke(i, sim)).ToArray();

            // Without a stored view model, the view opens on the first period's span, or at
            // baseDate when there are no periods.
            ReportDataVM vm = reportVM.IsSome
                ? reportVM.Value
                : new ReportDataVM(diffs.Length > 0 ? baseDate.AddMinutes(diffs[0].before.dataDate) : baseDate,
                    diffs.Length > 0 ? baseDate.AddMinutes(diffs[0].after.dataDate) : baseDate);

            // the impact chart samples of all periods, one after the other: the target finish after each event
            var samples = new List<ImpactChartSample>();
            // samplesOffset[i] is where period i's samples begin; each period adds one sample for
            // its start plus one per event. For example, 3 events in period 0 make samples 0 to 3,
            // so period 1 starts at 4.
            var samplesOffset = new int[sims.Length];
            for (int i = 0; i < sims.Length; i++)
            {
                samplesOffset[i] = samples.Count;
                int targetFinish = sims[i].initialTargetFinish;
                // diffs[i] is read alongside sims[i], so there must be at least as many diffs as
                // simulations.
                samples.Add(new ImpactChartSample(diffs[i].before.dataDate, targetFinish, false));
                foreach (Simulation.SimulationEvent evt in sims[i].events.rawArrayUnsafe)
                {
                    // The target finish after each event is the running sum of the events' deltas
                    // from the initial one.
                    targetFinish += evt.targetFinishDelta;
                    samples.Add(new ImpactChartSample(evt.finish, targetFinish, evt.detail is Simulation.SimulationEventDetail.Revision));
                }
            }
            var createPeriodData = new CreatePeriodData(scheduleCache, partitioned, baseDate, targetActivityIdString, nearCriticalThreshold, periodFragments,
                network._activityCodes, network._strings, schedule.Definitions.processedCalendars, vm, new TypedIndexArray<int>(samplesOffset),
                new ReadOnlyMemory<ImpactChartSample>(samples.ToArray()));
            var periods = new TypedIndexArray<PeriodData>(diffs.Select((diff, i) => createPeriodData.Invoke(i, diff)).ToArray());

            // Section 0 is always the overview, and period i is section i + 1.
            var sections = new List<LoadedReportSection> { LoadedReportSection.ProjectOverview };
            for (int i = 0; i < periods.rawArrayUnsafe.Length; i++)
            {
                sections.Add(LoadedReportSection.NewPeriod(i));
            }

            // Both numbers are summed over every snapshot.
            int numResourceDependent = 0, numUnaligned = 0;
            foreach (Types.ScheduleSnapshot snapshot in snapshots.rawArrayUnsafe)
            {
                numResourceDependent += snapshot.migratedResourceDependentActivities.Length;
                numUnaligned += snapshot.alignedActivities.Length;
            }
            // The periods run from 0 to the last simulation, or to 0 when there are none.
            var overview = new ProjectOverviewData(name, periodValidationErrors, targetActivityIdString, 0, Math.Max(sims.Length - 1, 0),
                nearCriticalThreshold,
                diffs.Length > 0 ? baseDate.AddMinutes(diffs[0].before.dataDate) : baseDate,
                diffs.Length > 0 ? baseDate.AddMinutes(diffs[diffs.Length - 1].after.dataDate) : baseDate,
                periodValidationErrors.rawArrayUnsafe.Count(PeriodHasError.Instance.Invoke), numResourceDependent, network.numActivities, numUnaligned, sims.Length,
                scheduleDateValidationErrors.rawArrayUnsafe.Count(HasXerDateValidationError.Instance.Invoke), projectFinishIntervals, projectRemDurIntervals,
                readGlobalSetting(database, ReportProjectFinishChartSeriesMode, DeserializeSeriesModeA.Instance, default(CurCumChartSeriesMode)),
                readGlobalSetting(database, ReportProjectFinishChartXAxisMode, DeserializeXAxisModeA.Instance, default(CurCumChartXAxisMode)),
                readGlobalSetting(database, ReportProjectRemDurChartSeriesMode, DeserializeSeriesModeB.Instance, default(CurCumChartSeriesMode)),
                readGlobalSetting(database, ReportProjectRemDurChartXAxisMode, DeserializeXAxisModeB.Instance, default(CurCumChartXAxisMode)),
                readGlobalSetting(database, ReportProjectCompressionChartXAxisMode, DeserializeXAxisModeC.Instance, default(CurCumChartXAxisMode)));

            FSharpValueOption<string> readString(string key) => Database.tryReadDatasetSetting(database, datasetId, key);
            var exportVM = new ExportVM(
                readSetting(database, datasetId, ReportDatasetLastSuccessfulExportWasConsolidated, DeserializeBoolA.Instance, true),
                readString(ReportDatasetLastSuccessfulExportPath).IsSome ? readString(ReportDatasetLastSuccessfulExportPath).Value : "",
                readString(ReportDatasetLastSuccessfulExportDirectory).IsSome ? readString(ReportDatasetLastSuccessfulExportDirectory).Value : "",
                readString(ReportDatasetLastSuccessfulExportPrefix).IsSome ? readString(ReportDatasetLastSuccessfulExportPrefix).Value : "",
                readSetting(database, datasetId, ReportDatasetLastSuccessfulExportUsedExportPrefix, DeserializeBoolC.Instance, false),
                readSetting(database, datasetId, ReportDatasetLastSuccessfulExportHadMacrosEnabled, DeserializeBoolB.Instance, false),
                readSetting(database, datasetId, ReportDatasetLastSuccessfulExportIncludedIntermediateLongestPaths, DeserializeBoolD.Instance, false),
                readSetting(database, datasetId, ReportDatasetLastSuccessfulExportIncludedProjectOverviewRevisions, DeserializeBoolE.Instance, true),
                readSetting(database, datasetId, ReportDatasetLastSuccessfulExportIncludedProjectOverviewLongestPaths, DeserializeBoolF.Instance, true));

            // The report opens on the overview with no stored timeline views.
            return new ReportData(overview, periods, 0, new TypedIndexArray<LoadedReportSection>(sections.ToArray()),
                MapModule.Empty<int, (ActivityTimelineTransform, TimescaleRange)>(), vm, exportVM);
        }

        /// Goes to a section: keeps the timeline view of the period left (its transform and range), and shows the
        /// period entered with the view kept for it, or its whole span.
        public static ReportData update(Msg msg, ReportData report)
        {
            // The cast throws for any message other than GoToSection.
            var goTo = (Msg.GoToSection)msg;
            FSharpMap<int, (ActivityTimelineTransform, TimescaleRange)> stored = report.storedTimelineAdjustments;
            // Leaving a period stores its current transform and range under the period's index,
            // replacing any stored earlier. Leaving the overview stores nothing.
            if (report.sections.rawArrayUnsafe[report.loadedSection] is LoadedReportSection.Period left)
            {
                stored = stored.Add(left.Item, (report.vm.currentTransform, report.vm.currentRange));
            }
            if (report.sections.rawArrayUnsafe[goTo.Item] is LoadedReportSection.Period entered)
            {
                PeriodData period = report.periods.rawArrayUnsafe[entered.Item];
                // The shared vm is changed in place, so the report passed in sees these changes
                // too. Going to the overview leaves the vm as it is.
                report.vm.PeriodStart = period.periodStart;
                report.vm.PeriodFinish = period.periodFinish;
                if (stored.TryGetValue(entered.Item, out var adjustment))
                {
                    report.vm.currentTransform = adjustment.Item1;
                    report.vm.CurrentRange = adjustment.Item2;
                }
                else
                {
                    report.vm.currentTransform = ActivityTimelineTransform.identity;
                    // A period never visited before opens on its whole span with no transform.
                    report.vm.CurrentRange = new TimescaleRange(period.periodStart, period.periodFinish);
                }
            }
            return new ReportData(report.overview, report.periods, goTo.Item, report.sections, stored, report.vm, report.exportVM);
        }
    }
}
