using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Drarotro;
using Drarotro.Scheduling;
using FSharp.Collections.ParallelSeq;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da
{
    // The pipeline's entry points: loading the chosen snapshots, and running
    // the stages (unify, diff, analyze the structure, customize, simulate, partition) in order. The stages take plain
    // values; only the entry points take the application context, for its databases.
    public static partial class DelayCalculation
    {
        /// The key of a snapshot's parsed schedule in the parsed-schedule cache: its file, project and file time.
        static Guid parsedScheduleCacheId(SnapshotToLoad snapshot)
        {
            Types.ProjectInfoSDA project = snapshot.Project;
            // A missing file gives a stamp of 0. Rewriting the file changes its write time and
            // therefore the key, so the edited file is not served from the cache.
            var stamp = System.IO.File.Exists(project.ContainingFile) ? System.IO.File.GetLastWriteTimeUtc(project.ContainingFile).Ticks : 0L;
            var key = string.Join("|", project.ContainingFile, project.XerId, stamp, snapshot.HasConvertedRdas);
            // MD5's 16-byte digest is exactly the size of a Guid, and the same inputs always give
            // the same id.
            return new Guid(MD5.HashData(Encoding.UTF8.GetBytes(key)));
        }

        /// Parses the chosen snapshots in parallel, in data-date order; any snapshot that cannot be used fails the load
        /// with the reason of each.
        public static FSharpResult<LoadedDataset, LoadFailureInfo> loadDataset(Types.ApplicationContext appCtx, CancellationToken token,
            SnapshotToLoad[] snapshotsToLoad)
        {
            return loadSnapshots(token, appCtx.database, snapshotsToLoad);
        }

        /// The dataset of the parsed snapshots (in data-date order), or every snapshot that failed with its failure.
        internal static FSharpResult<LoadedDataset, LoadFailureInfo> loadedDatasetOf(SnapshotEntry<Guid, SnapshotToLoad>[] sortedSnapshots,
            FSharpResult<ParsedEntry<bool, XerParser.Output>, LoadFailure>[] results, TimeSpan parseTime, TimeSpan cycleDetectionTime,
            Stopwatch stopwatch)
        {
            // Every failed snapshot is collected, not just the first. results must line up index
            // by index with sortedSnapshots.
            var failures = results
                .Select((result, idx) => (result, idx))
                .Where(r => r.result.IsError)
                .Select(r => Tuple.Create(sortedSnapshots[r.idx].snapshot, r.result.ErrorValue))
                .ToArray();
            // A single failure fails the whole load; no partial dataset is built.
            if (failures.Length > 0)
                return FSharpResult<LoadedDataset, LoadFailureInfo>.NewError(new LoadFailureInfo(failures));

            // Every result is Ok past this point. Each keeps the index of its snapshot.
            ValueTuple<int, ParsedEntry<bool, XerParser.Output>>[] parsed = results.Select((result, idx) => (idx, result.ResultValue)).ToArray();
            var schedules = parsed
                .Select(p => Tuple.Create(sortedSnapshots[p.Item1].snapshot.Project, p.Item2.output.Schedule))
                .ToArray();
            var earliestExternalDates = parsed.Select(new EarliestExternalDate(sortedSnapshots).Invoke).ToArray();
            // Counts are recorded only for snapshots with unconverted RDAs, each paired with its
            // snapshot index.
            var rdaActivityCounts = parsed
                .Where(HasUnconvertedRdas.Instance.Invoke)
                .Select(p => (p.Item1, p.Item2.output.AdvancedFeatureStats.NumResourceDependentActivities))
                .ToArray();
            var snapshotsWithConvertedRdas = new HashSet<int>(parsed.Where(UsesConvertedRdas.Instance.Invoke).Select(p => p.Item1));
            var loaded = new LoadedDataset(sortedSnapshots.Select(s => s.snapshot).ToArray(), schedules,
                earliestDate(schedules, earliestExternalDates), snapshotsWithConvertedRdas, earliestExternalDates, rdaActivityCounts,
                false, parseTime, cycleDetectionTime, stopwatch.Elapsed);
            return FSharpResult<LoadedDataset, LoadFailureInfo>.NewOk(loaded);
        }

        /// The day every snapshot's minutes count from: no data date, actual date, external date or suspension of any
        /// snapshot comes before it.
        static DateTime earliestDate(Tuple<Types.ProjectInfoSDA, Schedule>[] schedules, DateTime[] earliestExternalDates)
        {
            // DateTime.MaxValue means "nothing seen yet". With no schedules and no external dates,
            // the result is MaxValue's date.
            var earliest = DateTime.MaxValue;
            void consider(FSharpValueOption<DateTime> date)
            {
                if (date.IsSome && date.Value < earliest) earliest = date.Value;
            }
            foreach (var (project, schedule) in schedules)
            {
                consider(FSharpValueOption<DateTime>.NewValueSome(project.DataDate));
                foreach (Drarotro.Activity act in schedule.Activities.rawArrayUnsafe)
                {
                    consider(act.ActualStart);
                    consider(act.ActualFinish);
                    consider(act.ExternalEarlyStart);
                    consider(act.SuspendResume.Item1);
                    consider(act.SuspendResume.Item2);
                }
            }
            foreach (var date in earliestExternalDates)
                if (date < earliest) earliest = date;
            // The time of day is dropped, so an earliest moment of 14:30 gives midnight of that
            // day.
            return earliest.Date;
        }

        /// The simulation parameters with the target activity named by its code, when the unified network holds it.
        static Simulation.SimulationParameters withTarget(Simulation.SimulationParameters parameters, FSharpValueOption<string> target,
            Types.UnifiedNetwork network) =>
            target.IsSome && network._activityIdsByCode.TryGetValue(target.Value, out var actId)
                ? new Simulation.SimulationParameters(Engine.BackwardPassTarget.NewActivity(actId), parameters.nearCriticalMax,
                    parameters.progressMode, parameters.treatIrregularActualsAsProgress, parameters.createSyntheticActuals)
                : parameters;

        /// Simulates every period of the customized dataset, in parallel.
        public static SimulatedDataset simulateDataset(CancellationToken token, FSharpFunc<int, Unit> reportPercent, Simulation.SimulationParameters simParams,
            CustomizedDataset dataset)
        {
            var stopwatch = Stopwatch.StartNew();
            var fractionCompleteByPeriod = new Dictionary<int, double>();
            Microsoft.FSharp.Collections.SeqModule.IterateIndexed(new InitFractionComplete(fractionCompleteByPeriod), dataset.diffs.rawArrayUnsafe);
            // Each period's share of the progress is 1/n; for example, 4 diffs give 0.25 each. The
            // Max guards against dividing by zero when there are no diffs.
            var simulate = new SimulateDiff(null, token, null, simParams, CacheMode.NoCache, reportPercent, dataset, fractionCompleteByPeriod,
                1.0 / Math.Max(1, dataset.diffs.rawArrayUnsafe.Length), new FSharpRef<long>(0L));
            Simulation.DiffSimulation[] simulations =
                PSeqModule.withCancellation(token, PSeqModule.ordered(dataset.diffs.rawArrayUnsafe)).Select(simulate.Invoke).ToArray();
            // An activity is flagged if it lies on a driving path in any period.
            var isActInAnyDrivingPath = new bool[dataset.unified.schedule.revisionData.numActivities];
            foreach (Simulation.DiffSimulation simulation in simulations)
                foreach (int actId in simulation.allDrivingPathActivities)
                    isActInAnyDrivingPath[actId] = true;
            return new SimulatedDataset(dataset, dataset.analyzed, dataset.diffed, dataset.unified, simParams,
                new TypedIndexArray<Simulation.DiffSimulation>(simulations), new TypedIndexArray<bool>(isActInAnyDrivingPath), stopwatch.Elapsed);
        }

        /// Runs the stages on a loaded dataset, reporting each stage's progress, and hands on the
        /// partitioned dataset with a schedule cache over its unified schedule.
        public static Types.Cancellable<Tuple<PartitionedDataset, ScheduleInputsOutputsCache>> initialPipeline(CancellationToken token,
            IProgress<CalculationProgress> progress, Types.ApplicationContext appCtx, Simulation.SimulationParameters simParams,
            FSharpValueOption<string> target, Controls.SuperListBoxController listBox, Da.Shared.TimelinePartitionScheme partitionScheme,
            LoadedDataset loadedDataset)
        {
            try
            {
                // Each stage consumes the previous stage's output, so this order is fixed.
                UnifiedDataset unified = unifyDataset(token, new ReportUnifyProgress(progress), loadedDataset);
                DiffedDataset diffed = diffDataset(token, new ReportUnifyProgress(progress), simParams.treatIrregularActualsAsProgress, unified);
                StructureAnalyzedDataset analyzed = analyzeStructureOfDataset(token, new ReportAnalyzeNetworkProgress(progress), diffed);
                CustomizedDataset customized = customizeDataset(token, new ReportAnalyzeNetworkProgress(progress), analyzed);
                SimulatedDataset simulated = simulateDataset(token, new ReportSimulateProgress(progress),
                    withTarget(simParams, target, unified.schedule.revisionData), customized);
                PartitionedDataset partitioned = partitionDataset(token, listBox, partitionScheme, simulated);
                return Types.Cancellable<Tuple<PartitionedDataset, ScheduleInputsOutputsCache>>.NewComplete(
                    Tuple.Create(partitioned, new ScheduleInputsOutputsCache(unified.schedule)));
            }
            catch (OperationCanceledException)
            {
                // Cancellation in any stage ends in Canceled. Other exceptions propagate.
                return Types.Cancellable<Tuple<PartitionedDataset, ScheduleInputsOutputsCache>>.Canceled;
            }
        }

        /// Simulates an analysed dataset again with other parameters. Whether irregular actuals count as progress
        /// changes the periods' diffs, so when it changes the network is analysed again first.
        public static Types.Cancellable<PartitionedDataset> resimulationPipeline(CancellationToken token, IProgress<CalculationProgress> progress,
            Types.ApplicationContext appCtx, PartitionedDataset previous, Simulation.SimulationParameters simParams,
            Controls.SuperListBoxController listBox, Da.Shared.TimelinePartitionScheme partitionScheme)
        {
            try
            {
                var numStages = new FSharpRef<int>(1);
                CustomizedDataset customized = previous.customized;
                // The periods are diffed and analysed again only when this flag changed; otherwise
                // the previous customized dataset is reused.
                if (simParams.treatIrregularActualsAsProgress != previous.simulated.simulationParameters.treatIrregularActualsAsProgress)
                {
                    // With two stages, the progress report counts the re-analysis as the first
                    // stage.
                    numStages.contents = 2;
                    var reportAnalyze = new ReportFirstStageAnalyzeProgress(progress);
                    DiffedDataset diffed = diffDataset(token, reportAnalyze, simParams.treatIrregularActualsAsProgress, previous.unified);
                    customized = customizeDataset(token, reportAnalyze, analyzeStructureOfDataset(token, reportAnalyze, diffed));
                }
                SimulatedDataset simulated = simulateDataset(token, new ReportFinalSimulateProgress(progress, numStages), simParams, customized);
                return Types.Cancellable<PartitionedDataset>.NewComplete(partitionDataset(token, listBox, partitionScheme, simulated));
            }
            catch (OperationCanceledException)
            {
                return Types.Cancellable<PartitionedDataset>.Canceled;
            }
        }

        public partial class ScheduleInputsOutputsCache
        {
            /// An empty cache over the unified schedule, keeping a few instances of each kind.
            public ScheduleInputsOutputsCache(Types.UnifiedSchedule<Calendars.ProcessedCalendar> unifiedSchedule)
            {
                this.unifiedSchedule = unifiedSchedule;
                // Each kind targets one instance per processor.
                targetInputsInstances = Environment.ProcessorCount;
                inputsCache = new Dictionary<(int, int), LinkedListNode<InputsCacheEntry>>();
                inputsCacheRecency = new LinkedList<InputsCacheEntry>();
                inputsWriteAccessCheckOuts = new Dictionary<(int, int), int>();
                inputsUnusedPool = new Stack<ScheduleInputs<Types.UnifiedCalendarVersion>>();
                targetOutputsInstances = Environment.ProcessorCount;
                outputsCache = new Dictionary<(int, int), LinkedListNode<OutputsCacheEntry>>();
                outputsCacheRecency = new LinkedList<OutputsCacheEntry>();
                outputsWriteAccessCheckOuts = new Dictionary<(int, int), int>();
                outputsUnusedPool = new Stack<ScheduleCalculationOutputs>();
                targetWbsOutputsInstances = Environment.ProcessorCount;
                wbsOutputsCache = new Dictionary<(int, int), LinkedListNode<WbsOutputsCacheEntry>>();
                wbsOutputsCacheRecency = new LinkedList<WbsOutputsCacheEntry>();
                wbsOutputsUnusedPool = new Stack<WbsOutputs>();
            }
        }
    }
}
