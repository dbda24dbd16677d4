using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Drarotro;
using FSharp.Collections.ParallelSeq;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class DelayCalculation
    {
        /// The WPF-free part of `loadDataset`: parses the chosen snapshots in parallel, in data-date order, reading the
        /// parsed-schedule cache of `database`; any snapshot that cannot be used fails the load with the reason of each.
        public static FSharpResult<LoadedDataset, LoadFailureInfo> loadSnapshots(CancellationToken token, Types.DatabaseMetadata database,
            SnapshotToLoad[] snapshotsToLoad)
        {
            var stopwatch = Stopwatch.StartNew();
            var totalParsedRead = new FSharpRef<long>(0L);
            var totalCycleDetect = new FSharpRef<long>(0L);
            var parseOptions = new XerParser.Options(XerParser.CalculatedFieldsToParse.AllCalculatedFields, true, XerParser.CalendarMode.FullCalendarData);
            SnapshotEntry<Guid, SnapshotToLoad>[] sortedSnapshots = snapshotsToLoad
                .Select(s => new SnapshotEntry<Guid, SnapshotToLoad>(parsedScheduleCacheId(s), s))
                .OrderBy(SnapshotDateOf.Instance.Invoke)
                .ToArray();
            var load = new LoadSnapshot(database, token, parseOptions, totalParsedRead, totalCycleDetect);
            FSharpResult<ParsedEntry<bool, XerParser.Output>, LoadFailure>[] results =
                PSeqModule.withCancellation(token, PSeqModule.ordered(sortedSnapshots)).Select(load.Invoke).ToArray();
            return loadedDatasetOf(sortedSnapshots, results, TimeSpan.FromMilliseconds(totalParsedRead.contents),
                TimeSpan.FromMilliseconds(totalCycleDetect.contents), stopwatch);
        }

    }
}
