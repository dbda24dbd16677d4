using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.FSharp.Core;
using Xunit;

namespace Da.Tests.Da
{
    /// The report compiled from an analysed dataset.
    public class ReportTests
    {
        /// <summary>
        /// The three-week dataset analyses into two periods, so every report below has two period
        /// entries.
        /// </summary>
        static Report.Core.ReportData CompileThreeWeeks() => CompileReport(DelayAnalysisTests.AnalyzeThreeWeeks());

        /// Compiles the report of an analysed dataset, with the settings database in a temporary folder.
        internal static Report.Core.ReportData CompileReport(DelayCalculation.PartitionedDataset partitioned)
        {
            // A fresh GUID-named folder per call keeps parallel tests from sharing settings
            // databases.
            string dir = Path.Combine(Path.GetTempPath(), "da-report-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            try
            {
                var metadata = new Types.DatabaseMetadata(
                    Database.getConnectionStrings(Path.Combine(dir, "sda"), Path.Combine(dir, "cache")),
                    Path.Combine(dir, "ps"), Path.Combine(dir, "sim"));
                // compileReport reads its settings from these databases, so they must exist first.
                // A failed creation stops the test here, not somewhere inside the report.
                Assert.True(Database.createOrUpdateDatabases(metadata).IsOk);
                return Report.Core.compileReport(metadata, new DelayCalculation.ScheduleInputsOutputsCache(partitioned.unified.schedule),
                    Guid.NewGuid(), "P1", FSharpValueOption<Report.Core.ReportDataVM>.ValueNone, partitioned);
            }
            finally
            {
                // Pooled SQLite connections keep the database files open after use. Clearing the
                // pools first lets the recursive delete remove them.
                SqliteConnection.ClearAllPools();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void PeriodOneShowsTheTwoWorkingDayDelayOfBsDurationChangeAndPeriodTwoNone()
        {
            var report = CompileThreeWeeks();
            Assert.Equal(2, report.periods.rawArrayUnsafe.Length);
            Assert.Equal(3, report.sections.rawArrayUnsafe.Length);

            var growth = report.periods.rawArrayUnsafe[0];
            Assert.Equal(new DateTime(2024, 3, 22, 16, 0, 0), growth.targetFinishAtStart);
            Assert.Equal(new DateTime(2024, 3, 26, 16, 0, 0), growth.targetFinishAtFinish);
            // B's duration change is a schedule revision; A's progress went as planned
            Assert.Equal(0.0, growth.progressImpactDays);
            // B's 2 extra working days all count as revision, so net = 0 progress + 2 revision.
            Assert.Equal(2.0, growth.revisionImpactDays);
            Assert.Equal(2.0, growth.netImpactDays);
            Assert.True(growth.HasOnlyRevisionImpact);
            Assert.True(growth.includesRemDurationIncreases);

            // The second period starts from the first period's finish and holds it.
            var asPlanned = report.periods.rawArrayUnsafe[1];
            Assert.Equal(asPlanned.targetFinishAtStart, asPlanned.targetFinishAtFinish);
            Assert.Equal(0.0, asPlanned.netImpactDays);
            Assert.True(asPlanned.HasNeitherProgressNorRevisionImpact);
        }

        /// The progress table lists the activities in progress in the period with the working days they progressed:
        /// A in the first week, B (started, 5 days of 7 done) in the second; C never.
        [Fact]
        public void TheProgressTableListsTheActivitiesInProgressWithTheirWorkingDays()
        {
            var report = CompileThreeWeeks();
            var first = report.periods.rawArrayUnsafe[0].progressTableEntries;
            var second = report.periods.rawArrayUnsafe[1].progressTableEntries;

            Assert.Equal("A", Assert.Single(first).ActivityCode);
            // A's 5 working days are a full week of progress. B's 5 in the second week are the
            // days done of its 7.
            Assert.Equal(5.0, first[0].Progress);
            Assert.Equal("B", Assert.Single(second).ActivityCode);
            Assert.Equal(5.0, second[0].Progress);
        }
    }
}
