using System;
using System.Linq;
using OfficeOpenXml;
using Xunit;

namespace Da.Tests.Da
{
    /// The WPF-free part of the report export: the revision tables of each period and the cells that link to them.
    public class ReportExportTests
    {
        static (DelayCalculation.PartitionedDataset, Report.Core.ReportData) CompileThreeWeeks()
        {
            var partitioned = DelayAnalysisTests.AnalyzeThreeWeeks();
            return (partitioned, ReportTests.CompileReport(partitioned));
        }

        /// B's longer remaining duration in the first week is its one revision: a row of the forecast-duration
        /// table; every other table of the period is there and empty, and the second week has no revision at all.
        [Fact]
        public void TheRevisionTablesHoldBsDurationChangeInTheFirstWeekOnly()
        {
            var (partitioned, report) = CompileThreeWeeks();
            var metadata = Revisions.precomputeTableMetadata(partitioned, report, null);

            // There is one revision output per period; three weekly snapshots make two periods.
            Assert.Equal(2, metadata.revisionOutputs.Count);
            var growth = metadata.revisionOutputs[0];
            var duration = ReportUtils.RevisionTable.NewEventKindTable(SyntheticEventKind.ForecastDurationChangedKind);
            Assert.Equal(1, growth.numNominalRevisions);
            Assert.Single(growth.tables[duration]);
            // Every table is present for the period, even when empty, so lookups by kind never
            // miss.
            Assert.All(growth.tables.Where(t => !t.Key.Equals(duration)), t => Assert.Empty(t.Value));

            var asPlanned = metadata.revisionOutputs[1];
            Assert.Equal(0, asPlanned.numNominalRevisions);
            // A period with no revision still lists all of its tables, all of them empty.
            Assert.All(asPlanned.tables, t => Assert.Empty(t.Value));
        }

        /// A revision count links to its table on the period's sheet of the period workbook; a count that is no
        /// number ("-") is written as greyed text, a number as a number.
        [Fact]
        public void RevisionCountsLinkToThePeriodsTableOrStandAsLabels()
        {
            using var package = new ExcelPackage();
            var ws = package.Workbook.Worksheets.Add("Project Overview");

            // The count 1234 goes to row 3, column 4; the labels go to columns 5 and 6.
            ReportUtils.addRevisionsLink(ws, "Period 1.xlsx", "Revisions", 1234, 3, 4, 1);
            ReportUtils.addRevisionsLabel(ws, "-", 3, 5);
            ReportUtils.addRevisionsLabel(ws, "7", 3, 6);

            // The target sheet name is the period's short label joined to the table name, and the
            // link points at A1. The shown count uses a thousands separator, e.g. 1234 as "1,234".
            Assert.Equal("HYPERLINK(\"[Period 1.xlsx]'P1 - Revisions'!A1\",\"1,234\")", ws.Cells[3, 4].Formula);
            Assert.True(ws.Cells[3, 4].Style.Font.UnderLine);
            Assert.Equal("-", ws.Cells[3, 5].Value);
            // A count that is no number stays text and is greyed.
            Assert.Equal("FFA6A6A6", ws.Cells[3, 5].Style.Font.Color.Rgb);
            // A numeric count is written as the number 7, not the text "7".
            Assert.Equal(7, ws.Cells[3, 6].Value);
        }
    }
}
