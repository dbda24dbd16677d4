using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Xunit;
using static Da.Gantt;

namespace Da.Tests.Da
{
    public class GanttTests
    {
        // the rows as "WBS <code>" or "<activity id>" (with "/<WBS code>" when grouped under a WBS node)
        static string[] describe(DelayCalculation.PartitionedDataset partitioned, GanttViewState gvs)
        {
            var wbs = partitioned.unified.schedule.wbs.nodes.rawArrayUnsafe;
            var codes = partitioned.unified.schedule.revisionData._activityCodes.rawArrayUnsafe;
            return gvs.rows.Select(row => row is GanttRowData.WbsRow wbsRow
                ? "WBS " + wbs[wbsRow.Item].code
                : codes[((GanttRowData.ActivityRow)row).Item1]
                  + (((GanttRowData.ActivityRow)row).Item2.IsSome ? "/" + wbs[((GanttRowData.ActivityRow)row).Item2.Value].code : ""))
                .ToArray();
        }

        /// <summary>
        /// Runs the test against new databases in a directory of their own, which is deleted
        /// afterwards.
        /// </summary>
        internal static void withDatabase(Action<Types.DatabaseMetadata> test)
        {
            string dir = Path.Combine(Path.GetTempPath(), "da-gantt-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            try
            {
                var database = new Types.DatabaseMetadata(
                    Database.getConnectionStrings(Path.Combine(dir, "sda"), Path.Combine(dir, "cache")),
                    Path.Combine(dir, "ps"), Path.Combine(dir, "sim"));
                // Without created databases, every later step would fail for an unrelated reason.
                Assert.True(Database.createOrUpdateDatabases(database).IsOk);
                test(database);
            }
            finally
            {
                // Pooled SQLite connections keep the database files open, and deleting open files
                // can fail, so the pools are cleared first.
                SqliteConnection.ClearAllPools();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TheGanttOfADatasetShowsItsWbsNodesWithTheirActivitiesByActivityId()
        {
            var partitioned = DelayAnalysisTests.AnalyzeThreeWeeks();
            var first = new TimelineEventPtr(partitioned.timeline, 0, 0, 0);
            withDatabase(database =>
            {
                var gvs = createViewState(database, Guid.NewGuid(), partitioned, first);

                // By default, rows are grouped under their WBS node and ordered by activity id.
                Assert.Equal(new[] { "WBS P1", "A/P1", "B/P1", "C/P1" }, describe(partitioned, gvs));
                Assert.False(gvs.isLocked);
                Assert.True(gvs.selectedRow.IsNone);
                Assert.False(gvs.options.HasCustomGroupOrSort);
            });
        }

        [Fact]
        public void SortingFlatteningAndFilteringReorderTheRowsAndAreKeptForTheDataset()
        {
            var partitioned = DelayAnalysisTests.AnalyzeThreeWeeks();
            var period0 = new TimelineEventPtr(partitioned.timeline, 0, 0, 0);
            // at the start of period 1, A is complete, B and C are not started
            var period1 = new TimelineEventPtr(partitioned.timeline, 1, 0, 0);
            // Options are stored per dataset, so every call must pass the same id for them to be
            // found again.
            var datasetId = Guid.NewGuid();
            withDatabase(database =>
            {
                var gvs = createViewState(database, datasetId, partitioned, period0);

                // latest remaining early start first: the chain A -> B -> C backwards
                gvs = setSortField(database, datasetId, partitioned, period0, Shared.ActivitySortField.RemainingEarlyStart, gvs);
                gvs = setSortFieldIsAscending(database, datasetId, partitioned, period0, false, gvs);
                Assert.Equal(new[] { "WBS P1", "C/P1", "B/P1", "A/P1" }, describe(partitioned, gvs));
                gvs = setIsGroupedByWbs(database, datasetId, partitioned, period0, false, gvs);
                Assert.Equal(new[] { "C", "B", "A" }, describe(partitioned, gvs));
                Assert.True(gvs.options.HasCustomGroupOrSort);
                // the options are the dataset's: the Gantt opens with them again
                Assert.Equal(gvs.rows, createViewState(database, datasetId, partitioned, period0).rows);

                // From here on, the rows are computed at period 1, where the activity statuses
                // differ.
                gvs = setSortField(database, datasetId, partitioned, period1, Shared.ActivitySortField.ActivityId, gvs);
                gvs = setSortFieldIsAscending(database, datasetId, partitioned, period1, true, gvs);
                gvs = setFilterIsActive(database, datasetId, partitioned, period1, BuiltInActivityFilter.Complete, true, gvs);
                // a filter only counts once filtering is enabled
                Assert.Equal(new[] { "A", "B", "C" }, describe(partitioned, gvs));
                gvs = setIsFilteringEnabled(database, datasetId, partitioned, period1, true, gvs);
                Assert.Equal(new[] { "A" }, describe(partitioned, gvs));
                gvs = setFilterIsActive(database, datasetId, partitioned, period1, BuiltInActivityFilter.Unstarted, true, gvs);
                Assert.Equal(new[] { "A", "B", "C" }, describe(partitioned, gvs)); // any filter
                gvs = setMustMatchAllFilters(database, datasetId, partitioned, period1, true, gvs);
                // With all filters required, no activity is both complete and unstarted, so no
                // rows remain.
                Assert.Empty(gvs.rows); // all filters: none is both complete and unstarted
                gvs = setFilterIsActive(database, datasetId, partitioned, period1, BuiltInActivityFilter.Complete, false, gvs);
                Assert.Equal(new[] { "B", "C" }, describe(partitioned, gvs));
            });
        }
    }
}
