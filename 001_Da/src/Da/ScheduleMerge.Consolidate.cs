/*
 * Checks that schedule export tables agree on their fields across grouped input files before
 * merging, and builds an Excel sheet that summarises a finished merge. consolidateTables compares
 * the PROJECT, TASK, CALENDAR, SCHEDOPTIONS, TASKPRED and PROJWBS tables through
 * compareTableFields and adds missing-field entries for required PROJECT and SCHEDOPTIONS fields.
 * It then either passes every comparison to Process or returns error collections built by
 * processFieldIssue. The remaining helpers build OpenXML cells, borders and single-letter cell
 * references, and createMergeSheet uses them to lay out a nested table of merged files, their
 * snapshots and their constituents, starting at cell B2.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class ScheduleMerge
    {
        /// Fields of the PROJECT table to include in the report.
        public static string[] projectFieldsOfInterest
        {
            // Returns the backing array itself, so every caller shares the same array instance.
            get { return projectFieldsOfInterestData; }
        }

        /// Fields of the SCHEDOPTIONS table to include in the report
        public static string[] scheduleOptionsFieldsOfInterest
        {
            get { return scheduleOptionsFieldsOfInterestData; }
        }

        /// <summary>
        /// Uses an exact, case-sensitive ordinal match, so a column that differs only in letter
        /// case counts as absent.
        /// </summary>
        public static bool isRequiredFieldPresent(string f, TableFieldComparisonResult r)
        {
            return Array.Exists(r.columns, x => string.Equals(f, x));
        }

        /// <summary>
        /// Returns Ok only through Process, when none of the six table comparisons reports a
        /// mismatch; otherwise it returns Error holding the field-issue collections for every table
        /// with problems.
        /// </summary>
        public static FSharpResult<mergedSchedule, FileErrorCollection[]> consolidateTables(
            CancellationToken token,
            Dictionary<string, List<MergeInfo>> infiles,
            System.Text.Encoding encoding,
            int projId,
            DateTime dataDate)
        {
            var outfileResults = new List<FileErrorCollection>();
            // Stops before any table is read if cancellation was already requested.
            token.ThrowIfCancellationRequested();
            bool errorsAreDetected = false;
            // Compare tables
            var projectFieldComparison = compareTableFields(token, infiles, encoding, "PROJECT");
            // Add any new required project fields that are not there
            for (int i = 0; i < projectFieldsOfInterest.Length; i++)
            {
                //We need to examine all the fileResults in the file group merging project fields
                string requiredProjectField = projectFieldsOfInterest[i];
                foreach (var t in projectFieldComparison)
                {
                    if (!isRequiredFieldPresent(requiredProjectField, t))
                    {
                        t.mismatchType.Add(FieldMismatchType.NewMissingFields(requiredProjectField));
                    }
                }
            }

            // All six tables are compared even after an earlier mismatch is found, so the error
            // report covers every table in one pass.
            if (isMismatchFound(projectFieldComparison)) errorsAreDetected = true;
            var taskFieldComparison = compareTableFields(token, infiles, encoding, "TASK");
            if (isMismatchFound(taskFieldComparison)) errorsAreDetected = true;

            var calendarFieldComparison = compareTableFields(token, infiles, encoding, "CALENDAR");
            if (isMismatchFound(calendarFieldComparison)) errorsAreDetected = true;

            var scheduleOptionsFieldComparison = compareTableFields(token, infiles, encoding, "SCHEDOPTIONS");
            // Add any new required schedule option fields that are not there
            for (int i = 0; i < scheduleOptionsFieldsOfInterest.Length; i++)
            {
                string requiredScheduleOption = scheduleOptionsFieldsOfInterest[i];
                foreach (var t in scheduleOptionsFieldComparison)
                {
                    if (!isRequiredFieldPresent(requiredScheduleOption, t))
                    {
                        t.mismatchType.Add(FieldMismatchType.NewMissingFields(requiredScheduleOption));
                    }
                }
            }

            if (isMismatchFound(scheduleOptionsFieldComparison)) errorsAreDetected = true;

            var taskPredFieldComparison = compareTableFields(token, infiles, encoding, "TASKPRED");
            if (isMismatchFound(taskPredFieldComparison)) errorsAreDetected = true;

            var projWbsFieldComparison = compareTableFields(token, infiles, encoding, "PROJWBS");
            if (isMismatchFound(projWbsFieldComparison)) errorsAreDetected = true;

            // outfileResults is still empty on this path, and the last argument is passed as null.
            if (!errorsAreDetected)
            {
                return Process(token, infiles, encoding, projId, dataDate, outfileResults, projectFieldComparison, taskFieldComparison, calendarFieldComparison,
                    scheduleOptionsFieldComparison, taskPredFieldComparison, projWbsFieldComparison, null);
            }

            // merge fields have mismatches, so fail
            // Generate a report for the user to resolve by updating the subprojects before combining them
            // Check each resultTable for mismatches
            var resultTables = new[] { projectFieldComparison, taskFieldComparison, calendarFieldComparison, scheduleOptionsFieldComparison, taskPredFieldComparison, projWbsFieldComparison };
            // Only comparison results with at least one mismatch go to processFieldIssue, so a
            // table with no problems adds nothing to the report.
            for (int i = 0; i < resultTables.Length; i++)
            {
                var resultTable = resultTables[i];
                var emptyFileErrs = resultTable
                    .Where(t => t.mismatchType.Count > 0)
                    .ToArray();
                if (emptyFileErrs.Length > 0)
                {
                    outfileResults.AddRange(processFieldIssue(emptyFileErrs));
                }
            }

            // Returns one entry for each collection produced by processFieldIssue, in table order
            // from PROJECT to PROJWBS.
            return FSharpResult<mergedSchedule, FileErrorCollection[]>.NewError(outfileResults.ToArray());
        }

        internal static EnumValue<BorderStyleValues> borderStyleValuesParse(string s)
        {
            // Only the exact string "thick" maps to Thick; any other value, including null, gives
            // None.
            if (string.Equals(s, "thick"))
            {
                return new EnumValue<BorderStyleValues>(BorderStyleValues.Thick);
            }
            return new EnumValue<BorderStyleValues>(BorderStyleValues.None);
        }

        /// <summary>
        /// Appends all four edges in left, right, top, bottom order, the order the SpreadsheetML
        /// schema expects. An edge whose argument is not "thick" is appended empty, with no style
        /// or colour.
        /// </summary>
        internal static Border borderWithThickLine(string l, string r, string t, string b)
        {
            var borders = new Border();
            var bcLeft = new Color();
            bcLeft.Rgb = new HexBinaryValue("FFFFFFFF");
            var leftBorderThickLine = new LeftBorder();
            // Each thick edge gets its own new Color element, all set to the same fixed colour.
            if (string.Equals(l, "thick"))
            {
                leftBorderThickLine.Style = borderStyleValuesParse(l);
                var bc_Left = new Color();
                bc_Left.Rgb = new HexBinaryValue("FFFFFFFF");
                leftBorderThickLine.AppendChild(bc_Left);
            }
            var rightBorderThickLine = new RightBorder();
            if (string.Equals(r, "thick"))
            {
                rightBorderThickLine.Style = borderStyleValuesParse(r);
                var bc_right = new Color();
                bc_right.Rgb = new HexBinaryValue("FFFFFFFF");
                rightBorderThickLine.AppendChild(bc_right);
            }
            var topBorderThickLine = new TopBorder();
            if (string.Equals(t, "thick"))
            {
                topBorderThickLine.Style = borderStyleValuesParse(t);
                var cb_top = new Color();
                cb_top.Rgb = new HexBinaryValue("FFFFFFFF");
                topBorderThickLine.AppendChild(cb_top);
            }
            var bottomBorderThickLine = new BottomBorder();
            if (string.Equals(b, "thick"))
            {
                bottomBorderThickLine.Style = borderStyleValuesParse(b);
                var cb_bottom = new Color();
                cb_bottom.Rgb = new HexBinaryValue("FFFFFFFF");
                bottomBorderThickLine.AppendChild(cb_bottom);
            }
            borders.AppendChild(leftBorderThickLine);
            borders.AppendChild(rightBorderThickLine);
            borders.AppendChild(topBorderThickLine);
            borders.AppendChild(bottomBorderThickLine);
            return borders;
        }

        /// <summary>
        /// Excel stores dates as OLE Automation serial days. For example, 2020-01-01 00:00 becomes
        /// 43831, and noon adds 0.5. The "R" format with the invariant culture keeps full precision
        /// and a '.' separator whatever the machine locale. The cell shows as a date only if
        /// styleIdx points at a date number format.
        /// </summary>
        internal static Cell dateCell(string @ref, int styleIdx, DateTime dt)
        {
            var dateCell = new Cell();
            dateCell.CellReference = new StringValue(@ref);
            dateCell.StyleIndex = new UInt32Value((uint)styleIdx);
            dateCell.CellValue = new CellValue(dt.ToOADate().ToString("R", CultureInfo.InvariantCulture));
            return dateCell;
        }

        /// <summary>
        /// Handles single-letter columns only: col 1 to 26 maps to A to Z, for example (4, 2) gives
        /// "B4", while col 0 or 27 throws IndexOutOfRangeException.
        /// </summary>
        public static string getCellRef(int row, int col)
        {
            var alphabet2 = new[] { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };
            string letter = alphabet2.Select(ch => ch.ToString()).ToArray()[col - 1];
            return letter + row.ToString();
        }

        /// <summary>
        /// Spells out 1 to 5 and uses digits for anything else, for example 0 gives "0" and 6 gives
        /// "6".
        /// </summary>
        public static string convertNumToStr(int n)
        {
            if (n == 1) return "one";
            else if (n == 2) return "two";
            else if (n == 3) return "three";
            else if (n == 4) return "four";
            else if (n == 5) return "five";
            else return n.ToString();
        }

        public static void createMergeSheet(System.Text.Encoding encoding, WorksheetPart wsPart, MergeExcelReport report)
        {
            var sheetData = new SheetData();
            // Layout starts at B2 with the title. The summary text follows two rows down at B4,
            // and the header row goes at B6.
            int row = 2;
            int col = 2;
            string cellRef = getCellRef(row, col);
            sheetData.AppendChild(mkRow(row, ListModule.OfArray(new[] { strCell(cellRef, 1, "Merge Results") })));
            row = row + 2;
            int cnt = 0;
            foreach (var i in report.SubProjectInfos)
            {
                // checked makes an overflowing snapshot total throw OverflowException instead of
                // wrapping.
                cnt = checked(cnt + i._snapshots.Length);
            }
            string sourceProjectsNumStr = convertNumToStr(cnt);
            // Counts distinct data dates across every snapshot of every merged file.
            int distinctDataDatesCnt = report.MergedProjectInfos.SelectMany(x => x.ProjectSnapshots).Select(y => y.DataDate).Distinct().Count();
            string dataDateCountStr = convertNumToStr(distinctDataDatesCnt);
            int outputFileCnt = report.SubProjectInfos.Length;
            string outputFileCntStr = convertNumToStr(outputFileCnt);
            // In by-data-date mode the output is one file per distinct data date; otherwise it is
            // a single file.
            string packagedIn = report.OutputMode.IsByDataDate
                ? dataDateCountStr + " .xer files."
                : "a single .xer file.";
            // The data date count fills two placeholders, {0} and {3}.
            string datesExpl = string.Format(
                "There were {0} distinct data dates among the {1} input sub-project snapshots. For each data date, {2} constituent snapshots were combined to create one merged project snapshot. The resulting {3} project snapshots were packaged into {4}",
                dataDateCountStr, sourceProjectsNumStr, outputFileCntStr, dataDateCountStr, packagedIn);
            cellRef = getCellRef(row, col);
            // Kept so the B:E merge range and the row height below can target the summary row.
            int dateSummaryRow = row;
            sheetData.AppendChild(mkRow(row, ListModule.OfArray(new[] { strCell(cellRef, 2, datesExpl) })));
            row = row + 2;

            // Each col++ moves one column to the right, so the headers fill B to H. After this
            // statement col is 8, which is why it is reset to 2.
            sheetData.AppendChild(mkRow(row, ListModule.OfArray(new[]
            {
                strCell(getCellRef(row, col++), 3, "Merged XER Path"),
                strCell(getCellRef(row, col++), 3, "Merged Project ID"),
                strCell(getCellRef(row, col++), 3, "Merged Project Name"),
                strCell(getCellRef(row, col++), 4, "Data Date"),
                strCell(getCellRef(row, col++), 3, "Project ID"),
                strCell(getCellRef(row, col++), 3, "Project Name"),
                strCell(getCellRef(row, col), 3, "XER path")
            })));
            col = 2;
            row = row + 1;
            int xerCol = col;
            // Each merged file takes one row with its path in B. Each snapshot takes a row in C to
            // E, followed by one row per constituent in F to H, matching the headers. For example,
            // a file with 2 snapshots of 3 constituents each uses 1 + 2 × (1 + 3) = 9 rows.
            foreach (var x in report.MergedProjectInfos)
            {
                col = xerCol;
                sheetData.AppendChild(mkRow(row, ListModule.OfArray(new[] { strCell(getCellRef(row, col), 6, x.xerPath) })));
                col = col + 1;
                row = row + 1;
                int projectCol = col;
                foreach (var p in x.ProjectSnapshots)
                {
                    // Resetting col at the start of each iteration keeps every sibling row at the
                    // same indentation.
                    col = projectCol;
                    sheetData.AppendChild(mkRow(row, ListModule.OfArray(new[]
                    {
                        strCell(getCellRef(row, col), 6, p.ProjectId),
                        strCell(getCellRef(row, col + 1), 6, p.ProjectName),
                        dateCell(getCellRef(row, col + 2), 8, p.DataDate)
                    })));
                    row = row + 1;
                    col = col + 3;
                    int resourceCol = col;
                    foreach (var r in p.Constituents)
                    {
                        col = resourceCol;
                        sheetData.AppendChild(mkRow(row, ListModule.OfArray(new[]
                        {
                            strCell(getCellRef(row, col), 0, r.OriginalProjectId),
                            strCell(getCellRef(row, col + 1), 0, r.OriginalProjectName),
                            strCell(getCellRef(row, col + 2), 0, r.XERPath)
                        })));
                        row = row + 1;
                        col = col + 3;
                    }
                }
            }
            // Sets widths for columns B to H, one per header column, in the same order.
            var columns = new Columns();
            col = 2;
            columns.AppendChild(mkCol(col, col, 19.43));
            col = col + 1;
            columns.AppendChild(mkCol(col, col, 38.43));
            col = col + 1;
            columns.AppendChild(mkCol(col, col, 36.71));
            col = col + 1;
            columns.AppendChild(mkCol(col, col, 23.43));
            col = col + 1;
            columns.AppendChild(mkCol(col, col, 15.71));
            col = col + 1;
            columns.AppendChild(mkCol(col, col, 44.0));
            col = col + 1;
            columns.AppendChild(mkCol(col, col, 51.0));
            var sheetView = new SheetView { ShowGridLines = new BooleanValue(false), WorkbookViewId = new UInt32Value(0u) };
            var sheetViews = new SheetViews();
            sheetViews.AppendChild(sheetView);
            // Children are appended as sheetViews, cols, sheetData, then mergeCells, the order the
            // worksheet schema requires.
            var worksheet = new Worksheet();
            worksheet.AppendChild(sheetViews);
            worksheet.AppendChild(columns);
            worksheet.AppendChild(sheetData);
            var mergeCells = new MergeCells();
            // Merges B to E on the summary row so the long explanation spans four columns; with
            // the summary at row 4 this gives "B4:E4".
            string nameCol = "B" + dateSummaryRow.ToString() + ":E" + dateSummaryRow.ToString();
            var reference = new StringValue(nameCol);
            mergeCells.AppendChild(new MergeCell { Reference = reference });
            worksheet.AppendChild(mergeCells);
            setRowHeight(sheetData, 2, 23.25);
            setRowHeight(sheetData, dateSummaryRow, 34.5);
            setRowHeight(sheetData, 5, 15.75);
            // Row 6 is the header row, given the fixed increments from row 2.
            setRowHeight(sheetData, 6, 34.5);
            // Assigning the worksheet replaces whatever content the part held before.
            wsPart.Worksheet = worksheet;
        }
    }
}
