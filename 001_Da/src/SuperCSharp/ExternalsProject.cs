/*
 * Lays out groups of project schedules ("lineages") as side-by-side blocks on an EPPlus worksheet.
 * exportLineages gives each lineage its own group of columns, starting at column 2 and moving
 * right per lineage. Each block has a shaded title card from lineageTitleCard, then a header row,
 * one row per PoolProject and finally column widths and formats. Row and column positions pass
 * through ref parameters, so each helper leaves the cursor where the caller continues.
 * linkTrackingInfo collects, for each project's link id, the worksheet cell that holds its ID, so
 * later code can find it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using static Drarotro.XerCatalogParser;
using Microsoft.FSharp.Core;
using static Drarotro.XerParsingHelpers;

namespace Da
{
    using UtilFs;
    using OfficeOpenXml;
    using System.IO;
    using System.Drawing;
    using static UtilFs.ValueOption;

    public static partial class ExternalsProject
    {
        public const double StrongSimilarityThreshold = 0.95;

        public const double BasicSimilarityThreshold = 0.50;

        public const double BasicSimilarityThresholdSamePlannedStart = 0.2;

        /// <summary>
        /// Returns the value before incrementing, like postfix ++: with count 3 it returns 3 and
        /// leaves count at 4.
        /// </summary>
        public static int getThenInc(ref int count)
        {
            var r = count;
            count = count + 1;
            return r;
        }
        /// <summary>
        /// Writes a title row and then three count rows, each a number merged across numbersWidth
        /// cells with a label to its right, and shades the whole card. On return, row is two past
        /// the last card row and col is back at the block's first column, where the header row
        /// goes.
        /// </summary>
        public static void lineageTitleCard(int lineageIdx, List<PoolProject> lineage, ref int row, ref int col, int width, int numbersWidth, ExcelWorksheet ws)
        {
            var rowBegin = row;
            var colBegin = col;
            var c = ws.Cells[row, col++];
            
            c.Value = $"Lineage {lineageIdx + 1}";
            c.Style.Indent = 1;
            c.Style.Font.Size = 16;
            ws.Row(row).Height = 23;
            row += 1;
            col = colBegin;
            
            // The number cell starts the merge, so a numbersWidth of 1 merges a single cell and
            // the label sits in the next column.
            var numLineage = ws.Cells[row, col];
            numLineage.Value = lineage.Count;
            numLineage.Style.Font.Bold = true;
            numLineage.Style.HorizontalAlignment =  OfficeOpenXml.Style.ExcelHorizontalAlignment.Right;
            if(numbersWidth>1) {
                col += numbersWidth-1;
            } else {}
            ws.Cells[row, numLineage.Start.Column, row, col].Merge = true;
            col += 1;
            var labelSchedules = ws.Cells[row, col++];
            labelSchedules.Value = "Schedules";
            labelSchedules.Style.Indent = 1;
            
            row += 1;
            col = colBegin;
            // Counts schedules with any entries in actLookup. An empty lineage gives 0 in all
            // three counts.
            var nWithExts = lineage.Where(x => x.actLookup.Count > 0).Count();
            var numWithExts = ws.Cells[row, col];
            numWithExts.Value = nWithExts;
            numWithExts.Style.Font.Bold = true;
            numWithExts.Style.HorizontalAlignment =  OfficeOpenXml.Style.ExcelHorizontalAlignment.Right;
            if(numbersWidth>1) {
                col += numbersWidth-1;
            } else {}
            ws.Cells[row, numWithExts.Start.Column, row, col].Merge = true;
            col += 1;
            var labelSchedulesWithExts = ws.Cells[row, col++];
            labelSchedulesWithExts.Value = "Schedules with externals";
            labelSchedulesWithExts.Style.Indent = 1;
            
            row += 1;
            col = colBegin;
            var nWithUnresolvedExts = lineage.Where(x => x.numUnresolvedExternals>0).Count();
            var numWithUnrExts = ws.Cells[row, col];
            numWithUnrExts.Value = nWithUnresolvedExts;
            // Red marks a lineage with at least one unresolved schedule. A zero stays in the
            // default colour.
            if(nWithUnresolvedExts > 0) {
                numWithUnrExts.Style.Font.Color.SetColor(System.Drawing.Color.Red);
            } else {}
            numWithUnrExts.Style.Font.Bold = true;
            numWithUnrExts.Style.HorizontalAlignment =  OfficeOpenXml.Style.ExcelHorizontalAlignment.Right;
            if(numbersWidth>1) {
                col += numbersWidth-1;
            } else {}
            ws.Cells[row, numWithUnrExts.Start.Column, row, col].Merge = true;
            col += 1;
            var pLabelSchedulesWithUnrExts = ws.Cells[row, col++];
            pLabelSchedulesWithUnrExts.Value = "Schedules with unresolved externals";
            pLabelSchedulesWithUnrExts.Style.Indent = 1;
            ws.Row(row).Height = 18.75;
            ws.Row(row).Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Top;
            
            // At this point col is colBegin + numbersWidth + 1, so the shaded area ends at
            // colBegin + width - 2 when numbersWidth is 1. With colBegin 2, width 9 ends at column
            // 9 and width 11 at column 11. These match the last header column for the 8-column and
            // 10-column layouts.
            var r = ws.Cells[rowBegin, colBegin, row,width>7?col+3+width-7:col+3];
            r.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            r.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(242, 242, 242));
            
            // The extra row leaves one blank row between the card and the header row.
            row += 2;
            col = colBegin;
        }

        public static void exportLineages(Dictionary<int, (int, int)> linkTrackingInfo, List<List<PoolProject>> lineages, ExcelWorksheet ws)
        {
            System.Drawing.Color greyType = System.Drawing.Color.FromArgb(144, 144, 144);

            // Column 1 is kept as a narrow margin, and the first block starts at column 2.
            var col = 2;
            ws.Column(1).Width = 4;
            
            for (int lIdx = 0; lIdx < lineages.Count; lIdx++)
            {
                var colBegin = col;

                // Each lineage block starts again at the top row. Only the column moves between
                // lineages.
                var row = 1;
                var lineage = lineages[lIdx];
                // A lineage without externals drops the #Ext and #Unr columns. The card width
                // shrinks from 11 to 9 to match.
                var hasExts = lineage.Exists(x => x.actLookup.Count > 0);
                lineageTitleCard(lIdx, lineage, ref row, ref col, (hasExts?11:9), 1, ws);
                
                ws.Cells[row, col++].Value = "ID";
                ws.Cells[row, col++].Value = "Data Date";
                ws.Cells[row, col++].Value = "File Name";
                ws.Cells[row, col++].Value = "#Acts";
                ws.Cells[row, col++].Value = "Proj ID";
                ws.Cells[row, col++].Value = "Proj Name";
                ws.Cells[row, col++].Value = "Proj Start";
                ws.Cells[row, col++].Value = "Closest To";
                if(hasExts) {
                    ws.Cells[row, col++].Value = "#Ext";
                    ws.Cells[row, col++].Value = "#Unr";
                } else {}
                
                var rang = ws.Cells[row, colBegin, row, col - 1];
                rang.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                rang.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(217,217,217));
                rang.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                rang.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                rang.Style.Border.Top.Color.SetColor(System.Drawing.Color.White);
                rang.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                rang.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.White);
                rang.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                rang.Style.Border.Right.Color.SetColor(System.Drawing.Color.White);
                rang.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                rang.Style.Border.Left.Color.SetColor(System.Drawing.Color.White);
                
                
                row += 1;
                col = colBegin;
                // Remembers the first data row so the alignment ranges below can cover only the
                // data cells.
                var row_ = row;
                
                for (int plIdx = 0; plIdx < lineage.Count; plIdx++)
                {
                    var pl = lineage[plIdx];
                
                    col = colBegin;
                    // Dictionary.Add throws if the same poolProjCurrLink appears twice, in this
                    // lineage or an earlier one. Each link id must therefore be unique across all
                    // lineages.
                    linkTrackingInfo.Add(pl.poolProjCurrLink, (row, col));
                
                    var idCell = ws.Cells[row, col++];
                    idCell.Value = pl.poolProjCurrLink;
                    idCell.Style.Font.UnderLine = true;
                    ws.Cells[row, col++].Value = pl.DataDate;
                    ws.Cells[row, col++].Value = Path.GetFileNameWithoutExtension(pl.proj.ContainingFile);
                    ws.Cells[row, col++].Value = pl.actLookup.Count;
                    ws.Cells[row, col++].Value = pl.proj.ProjectId;
                    ws.Cells[row, col++].Value = getOrElse("", pl.proj.ProjectName);
                    // An invalid planned start leaves the cell empty instead of writing a
                    // placeholder date.
                    ws.Cells[row, col++].Value =  pl.proj.PlannedStart.HasValidDateTime ? pl.proj.PlannedStart.DateTime : (DateTime?)null;
                    // Shows the successor's link id with its similarity to two decimals in
                    // invariant culture, for example "17 (0.93)". Invariant culture keeps the
                    // decimal point the same on every locale. The cell is blank when there is no
                    // successor.
                    ws.Cells[row, col].Value = 
                        (pl.successor.IsSome ?
                         $"{pl.successor.Value.project.poolProjCurrLink} ({pl.successor.Value.similarity.ToString("F2", CultureInfo.InvariantCulture)})" : "") ;
                    col += 1;

                    if(hasExts) {
                        // Boxing to int? lets a zero count become null, so the cell stays blank
                        // instead of showing 0.
                        ws.Cells[row, col++].Value = pl.poolProjRels.Length > 0 ? pl.poolProjRels.Length as int? : null;
                        // A relation counts as unresolved only when it has no matched pool index
                        // and no candidates at all.
                        var rn = pl.poolProjRels.Where(x => x.matchedPoolIdx.IsNone && x.candidates.Count == 0).Count();
                        ws.Cells[row, col++].Value = rn > 0 ? rn as int? : null;
                    } else {}

                    // Greys the whole data row, from the block's first column to the last column
                    // written, for schedules flagged isOffObs.
                    if (pl.isOffObs)
                    {
                        ws.Cells[row, colBegin, row, col - 1].Style.Font.Color.SetColor(greyType);
                    }
                    else
                    {}
                    row += 1;
                }
                
                // Formatting runs after all rows are written. It walks the columns in the same
                // order as the headers, so each col++ must stay aligned with the header list
                // above.
                col = colBegin;
                var colId = col++;
                var colDataDate = col++;

                ws.Column(colId).Width = 7;
                ws.Cells[row_, colId, row, colId].Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                
                var c = ws.Column(colDataDate);
                // The date format applies to the whole column. Since blocks never share columns,
                // it does not affect other lineages.
                c.Style.Numberformat.Format = "dd-MMM-yy";
                c.Width = 14;
                ws.Cells[row_, colDataDate, row, colDataDate].Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                
                var colFileName = col++;
                ws.Column(colFileName).Width = 15;

                var colActCount = col++;
                var c1 = ws.Column(colActCount);
                c1.Style.Numberformat.Format = "#,##0";
                c1.Width = 8;
                ws.Cells[row_, colActCount, row, colActCount].Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                
                var colProjId = ws.Column(col++);
                // AutoFit sizes the column to its content, and Math.Min then caps it at 21 so long
                // ids do not widen the block too far.
                colProjId.AutoFit();
                colProjId.Width = Math.Min(21, colProjId.Width);
                var colProjName = ws.Column(col++);
                colProjName.AutoFit();
                colProjName.Width = Math.Min(60, colProjName.Width);
                
                var colProjStart = col++;
                var c2 = ws.Column(colProjStart);
                c2.Style.Numberformat.Format = "dd-MMM-yy";
                c2.Width = 13.5;
                ws.Cells[row_, colProjStart, row, colProjStart].Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                
                var colClosestTo = col++;
                var closestTo = ws.Column(colClosestTo);
                closestTo.Width = 12;
                ws.Cells[row_, colClosestTo, row, colClosestTo].Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Right;

                // Both external-count columns are narrowed only when they were written. Otherwise
                // col would run past this block's columns.
                if(hasExts) {
                    var c3 = ws.Column(col++);
                    c3.Width = 5.6;
                    var c4 = ws.Column(col++);
                    c4.Width = 5.6;
                }
                else {}
                
                // Skipping one column leaves an empty gap before the next lineage block.
                col += 1;
            }
        }
        /// <summary>
        /// Writes one styled header cell at the current row and column, then advances col.contents.
        /// Repeated calls therefore fill a row from left to right, while row.contents is only read.
        /// Only the top and bottom borders are set, in white, to separate stacked header rows.
        /// </summary>
        internal static void headerCell<T>(ExcelWorksheet ws, FSharpRef<int> row, FSharpRef<int> col, T label, System.Drawing.Color labelColor, System.Drawing.Color fillColor) {
            var hc = ws.Cells[row.contents, col.contents++];
            hc.Value = label;
            hc.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            hc.Style.Fill.BackgroundColor.SetColor(fillColor);
            hc.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
            hc.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
            hc.Style.Font.Size = 10;
            hc.Style.Font.Color.SetColor(labelColor);
            hc.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
            hc.Style.Border.Top.Color.SetColor(System.Drawing.Color.White);
            hc.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
            hc.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.White);
        }
    }
}
