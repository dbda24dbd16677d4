using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Drarotro;

namespace Da
{
    // The loading stage's types; their fields are the ones the pipeline and
    // the dataset dialog read (ewp..exc in the obfuscated readers).
    public static partial class DelayCalculation
    {
        /// One snapshot (a project of an XER file) chosen to be loaded.
        [Serializable]
        public sealed class SnapshotToLoad
        {
            public SnapshotToLoad(int snapshotId, Types.ProjectInfoSDA project, bool hasConvertedRdas)
            {
                SnapshotId = snapshotId;
                Project = project;
                HasConvertedRdas = hasConvertedRdas;
            }

            public int SnapshotId { get; }
            public Types.ProjectInfoSDA Project { get; }
            public bool HasConvertedRdas { get; }
        }

        /// A snapshot with the key of its parsed schedule in the cache.
        [Serializable]
        public sealed class SnapshotEntry<TKey, T>
        {
            public SnapshotEntry(TKey cacheId, T snapshot)
            {
                this.cacheId = cacheId;
                this.snapshot = snapshot;
            }

            public TKey cacheId { get; }
            public T snapshot { get; }
        }

        /// A parsed schedule with whether its resource-dependent activities were converted.
        [Serializable]
        public sealed class ParsedEntry<TFlag, T>
        {
            public ParsedEntry(TFlag hasConvertedRdas, T output)
            {
                this.hasConvertedRdas = hasConvertedRdas;
                this.output = output;
            }

            public TFlag hasConvertedRdas { get; }
            public T output { get; }
        }

        /// Why a snapshot could not be loaded.
        [Serializable]
        public abstract class LoadFailure
        {
            public static LoadFailure NewParseError(XerParser.ParseScheduleError item) => new ParseError(item);
            public static LoadFailure NewUsesUnsupportedFeatures(SchedulingOptions item1, XerParser.AdvancedFeatureStats item2) =>
                new UsesUnsupportedFeatures(item1, item2);
            public static LoadFailure NewHasCalendarWithNoWorkHours(Calendar item) => new HasCalendarWithNoWorkHours(item);
            public static LoadFailure NewHasCycle(Activity[] item) => new HasCycle(item);

            public sealed class ParseError : LoadFailure
            {
                public ParseError(XerParser.ParseScheduleError item) { this.item = item; }
                public XerParser.ParseScheduleError item { get; }
            }

            public sealed class UsesUnsupportedFeatures : LoadFailure
            {
                public UsesUnsupportedFeatures(SchedulingOptions item1, XerParser.AdvancedFeatureStats item2)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }
                public SchedulingOptions item1 { get; }
                public XerParser.AdvancedFeatureStats item2 { get; }
            }

            public sealed class HasCalendarWithNoWorkHours : LoadFailure
            {
                public HasCalendarWithNoWorkHours(Calendar item) { this.item = item; }
                public Calendar item { get; }
            }

            public sealed class HasCycle : LoadFailure
            {
                public HasCycle(Activity[] item) { this.item = item; }
                public Activity[] item { get; }
            }
        }

        /// The snapshots that could not be loaded, each with its failure.
        [Serializable]
        public sealed class LoadFailureInfo
        {
            public LoadFailureInfo(Tuple<SnapshotToLoad, LoadFailure>[] failures) { this.failures = failures; }
            public Tuple<SnapshotToLoad, LoadFailure>[] failures { get; }
        }

        /// The parsed snapshots of a dataset, ordered by data date, ready to be unified.
        [Serializable]
        public sealed class LoadedDataset
        {
            public LoadedDataset(SnapshotToLoad[] snapshots, Tuple<Types.ProjectInfoSDA, Schedule>[] schedules, DateTime baseDate,
                HashSet<int> snapshotsWithConvertedRdas, DateTime[] earliestExternalDates, ValueTuple<int, int>[] rdaActivityCounts,
                bool shouldAlignActivities, TimeSpan parseTime, TimeSpan cycleDetectionTime, TimeSpan loadTime)
            {
                this.snapshots = snapshots;
                this.schedules = schedules;
                this.baseDate = baseDate;
                this.snapshotsWithConvertedRdas = snapshotsWithConvertedRdas;
                this.earliestExternalDates = earliestExternalDates;
                this.rdaActivityCounts = rdaActivityCounts;
                this.shouldAlignActivities = shouldAlignActivities;
                this.parseTime = parseTime;
                this.cycleDetectionTime = cycleDetectionTime;
                this.loadTime = loadTime;
            }

            public SnapshotToLoad[] snapshots { get; }
            public Tuple<Types.ProjectInfoSDA, Schedule>[] schedules { get; }
            /// The earliest date of the dataset: minute 0 of every snapshot.
            public DateTime baseDate { get; }
            /// Indices of the snapshots whose resource-dependent activities were converted.
            public HashSet<int> snapshotsWithConvertedRdas { get; }
            public DateTime[] earliestExternalDates { get; }
            /// (snapshot index, number of resource-dependent activities) of the snapshots with unconverted ones.
            public ValueTuple<int, int>[] rdaActivityCounts { get; }
            public bool shouldAlignActivities { get; }
            public TimeSpan parseTime { get; }
            public TimeSpan cycleDetectionTime { get; }
            public TimeSpan loadTime { get; }
        }
    }
}
