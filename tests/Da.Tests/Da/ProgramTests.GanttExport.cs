using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Core;
using OfficeOpenXml;
using Xunit;
using static Da.Gantt;

namespace Da.Tests.Da
{
    // The Gantt export (Da/Program.FindAndExport.cs): one workbook per exported snapshot, counted before it overwrites any.
    public class ProgramGanttExportTests
    {
        /// <summary>
        /// Progress&lt;T&gt; posts its reports through the captured synchronization context, so
        /// they can arrive after export returns. Recording them directly makes the last report
        /// visible at once.
        /// </summary>
        class SyncProgress : IProgress<int>
        {
            public readonly List<int> reported = new();
            public void Report(int value) => reported.Add(value);
        }

        [Fact]
        public void ThePerPeriodExportWritesEachPeriodStartsGanttRowsAndCountsThemBeforeOverwriting()
        {
            var partitioned = DelayAnalysisTests.AnalyzeThreeWeeks();
            var selected = new TimelineEventPtr(partitioned.timeline, 0, 0, 0);
            // A unique temporary folder keeps parallel runs apart; the finally block removes it
            // even when an assertion fails.
            string dir = Path.Combine(Path.GetTempPath(), "da-gantt-export-" + Guid.NewGuid());
            try
            {
                var vm = new ExportVM(dir, false) { ExportMode = ExportMode.PerPeriodSnapshots, ExportStartOfPeriod = true };
                var options = new FilterGroupSortOptions(Shared.ActivitySortField.ActivityId, true, false, false, false,
                    new ReadOnlyHashSet<BuiltInActivityFilter>(new HashSet<BuiltInActivityFilter>()));
                var rows = computeRows(partitioned, selected, options);
                var gvs = new GanttViewState(options, false, false, false, rows, FSharpValueOption<int>.ValueNone, vm);
                // The folder does not exist yet, so no file would be overwritten.
                Assert.Equal(0, getNumberOfExportFilesToOverwrite(partitioned, selected, vm).Value);

                var progress = new SyncProgress();
                var error = export(CancellationToken.None, progress, partitioned, selected, gvs, null);

                Assert.True(error.IsNone);
                var files = Directory.GetFiles(dir).OrderBy(f => f).ToArray();
                // One workbook per simulation, i.e. per period snapshot.
                Assert.Equal(partitioned.simulated.simulations.rawArrayUnsafe.Length, files.Length);
                Assert.Equal(100, progress.reported.Last());
                // After the export every workbook it would write already exists, so all of them
                // count as overwritten.
                Assert.Equal(files.Length, getNumberOfExportFilesToOverwrite(partitioned, selected, vm).Value);
                using var package = new ExcelPackage(new FileInfo(files[0]));
                var ws = package.Workbook.Worksheets["Gantt"];
                Assert.Equal("Activity ID", ws.Cells[1, 1].Text);
                // Row 1 is the header; the rows follow in ascending activity id order.
                Assert.Equal(new[] { "A", "B", "C" }, new[] { ws.Cells[2, 1].Text, ws.Cells[3, 1].Text, ws.Cells[4, 1].Text });
            }
            finally
            {
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }
    }
}
