/*
 * Writes project lineages to an Excel worksheet and scores how alike two projects are by comparing
 * their sorted name-ID arrays. nameSimilarityPruned first checks a cheap upper bound and calls
 * nameSimilarity only when that bound could beat the best score so far. It counts the calls it
 * skips in a counter shared across threads. findLineages wraps findLineagesImpl and turns known
 * failures into an error result, and test drives it over every .xer file in a folder.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using UtilFs;

namespace Da;

public static partial class ScheduleMerge {
    public const Double StrongSimilarityThreshold = 0.95;
    public const Double BasicSimilarityThreshold = 0.5;
    public const Double BasicSimilarityThresholdSamePlannedStart = 0.2;

    /// <summary>
    /// Returns the value of count before incrementing it, as a postfix increment through a ref
    /// would.
    /// </summary>
    public static Int32 getThenInc(ref Int32 count) {
        return count++;
    }

    /// <summary>
    /// Despite its name, rowOffset is a column index. Each lineage gets its own nine-column block,
    /// with headers on row 2 and projects from row 3 down, and one empty column separates adjacent
    /// blocks. For example, the first block fills A–I, J stays empty, and the second starts at K.
    /// </summary>
    public static void exportLineages(List<List<Project>> lineages, ExcelWorksheet ws, Dictionary<DateTime, List<MergeProjectInfo>> d) {
        var rowOffset = 1;
        // Merges A1:E1 for the title, but only A1 itself is bolded, filled and centred.
        ws.Cells[1, 1, 1, 5].Merge = true;

        var headerRange = ws.Cells["A1"];
        headerRange.Value = "Merge Summary Report - Auto Mode";
        var cells = ws.Cells[1, 1, 1, 1];
        cells.Style.Font.Bold = true;
        cells.Style.Fill.PatternType = ExcelFillStyle.Solid;
        cells.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(217, 217, 217));
        cells.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
        foreach (var lineage in lineages) {
            var rowOffsetOld = rowOffset;
            var i = 2;
            ws.Cells[i, rowOffset++].Value = "Project ID";
            ws.Cells[i, rowOffset++].Value = "Data Date";
            ws.Cells[i, rowOffset++].Value = "Filename";
            ws.Cells[i, rowOffset++].Value = "Activity #";
            ws.Cells[i, rowOffset++].Value = "Project ID Name";
            ws.Cells[i, rowOffset++].Value = "Project Name";
            ws.Cells[i, rowOffset++].Value = "Planned Start";
            ws.Cells[i, rowOffset++].Value = "Succ. Project ID";
            ws.Cells[i, rowOffset++].Value = "Score";
            ++i;
            for (var j = 0; j < lineage.Count; ++j) {
                var proj = lineage[j];
                // Rewinds to the block's first column so each project row lines up under the
                // headers.
                rowOffset = rowOffsetOld;
                ws.Cells[i, rowOffset++].Value = proj.ProjectID;
                ws.Cells[i, rowOffset++].Value = proj.DataDate;
                ws.Cells[i, rowOffset++].Value = Path.GetFileNameWithoutExtension(proj.CatalogProject.ContainingFile);
                ws.Cells[i, rowOffset++].Value = proj.NamesSortedByName.Length;
                ws.Cells[i, rowOffset++].Value = proj.CatalogProject.ProjectId;
                ws.Cells[i, rowOffset++].Value = (proj.CatalogProject.ProjectName.IsSome ? proj.CatalogProject.ProjectName.Value : "");
                ws.Cells[i, rowOffset++].Value = proj.CatalogProject.PlannedStart.HasValidDateTime ? proj.CatalogProject.PlannedStart.DateTime : (DateTime?)null;
                // ParentLink is an option; when present it supplies the successor's ProjectID and
                // the similarity score shown in the last two columns, otherwise both cells are
                // left null.
                ws.Cells[i, rowOffset++].Value = proj.ParentLink is var fsopt && fsopt.IsSome ? fsopt.Value.project.ProjectID : (Int32?)null;
                ws.Cells[i, rowOffset++].Value = proj.ParentLink is var fsopt2 && fsopt2.IsSome ? fsopt2.Value.similarity : (Double?)null;

                // Greys out a row when the next project in the lineage has the same DataDate, so
                // only the last entry of a run of equal dates stays in normal colour.
                if (j < lineage.Count - 1 && lineage[j + 1].DataDate.Equals(proj.DataDate)) {
                    ws.Cells[i, rowOffsetOld, i, rowOffset - 1].Style.Font.Color.SetColor(Color.LightGray);
                }

                ++i;
            }
            // Rewinds again so the widths and formats below apply to the nine columns of this
            // block.
            rowOffset = rowOffsetOld;

            var col0 = ws.Column(rowOffset++);
            col0.Width = 7;
            var col1 = ws.Column(rowOffset++);
            col1.Style.Numberformat.Format = "dd-MMM-yy";
            col1.AutoFit();
            var col2 = ws.Column(rowOffset++);
            var col3 = ws.Column(rowOffset++);
            col3.Width = 5;
            var col4 = ws.Column(rowOffset++);
            col4.AutoFit();
            var col5 = ws.Column(rowOffset++);
            col5.Width = 20;
            var col6 = ws.Column(rowOffset++);
            col6.Style.Numberformat.Format = "dd-MMM-yy";
            col6.AutoFit();
            var col7 = ws.Column(rowOffset++);
            col7.Width = 7;
            var col8 = ws.Column(rowOffset++);
            col8.Style.Numberformat.Format = "0.00";
            col8.Width = 7.5;
            // rowOffset already points one past the block, so adding one leaves a blank gap
            // column.
            rowOffset = rowOffset + 1;
        }
    }

    /// <summary>
    /// Read from the default configuration on every access rather than cached.
    /// </summary>
    public static Int32 TargetBucketSize => IConfiguration.Default.ScheduleMerge.TargetBucketSize;

    /// <summary>
    /// Both arrays must be sorted ascending, because the merge-style walk advances the smaller side
    /// and counts it as unmatched. Equal values are consumed as a matched pair, and whatever
    /// remains in either array is unmatched. Example: [1,3,5] and [3,5,7] give unmatched 2 (the 1
    /// and the 7) and total 6, so the score is 4/6 ≈ 0.67.
    /// </summary>
    internal static FSharpValueOption<Double> nameSimilarity(Int32[] names1, Int32[] names2, Int32 totalNames, Unit unitVar) {
        var i = 0;
        var j = 0;
        var unmatchedNamesCount = 0;
        while (i < names1.Length && j < names2.Length) {
            var name1 = names1[i];
            var name2 = names2[j];

            if (name1 < name2) {
                unmatchedNamesCount++;
                i++;
            } else if (name2 < name1) {
                unmatchedNamesCount++;
                j++;
            } else {
                i++;
                j++;
            }
        }
        unmatchedNamesCount += (names1.Length - i) + (names2.Length - j);

        var h = (totalNames - unmatchedNamesCount) / (Double)totalNames;
        return FSharpValueOption<Double>.NewValueSome(h);
    }

    internal static FSharpValueOption<Double> nameSimilarityPruned(FSharpRef<Int32> prunes, Double bestScoreSoFar, Project p1, Project p2) {
        var names1 = p1.NamesSortedByName;
        var names2 = p2.NamesSortedByName;
        var totalNames = names1.Length + names2.Length;
        // Upper bound on the score: at best every name of the shorter array matches. Lengths 10
        // and 4 give (14 − 6)/14 ≈ 0.57, so the full comparison is skipped when the best score so
        // far is already at least that.
        var maxScore = (totalNames - Math.Abs(names1.Length - names2.Length)) / (Double)totalNames;
        if (maxScore <= bestScoreSoFar) {
            // The prune counter is shared by concurrent callers, so the increment is done under a
            // lock on the counter.
            lock (prunes) {
                prunes.contents = prunes.contents + 1;
            }
            return FSharpValueOption<Double>.ValueNone;
        }

        return nameSimilarity(names1, names2, totalNames, null);
    }

    public static FSharpResult<FindLineagesResult, String> findLineages(CancellationToken token, Encoding encoding, String reportOutputDir, IEnumerable<String> files) {
        try {
            return FSharpResult<FindLineagesResult, String>.NewOk(findLineagesImpl(token, encoding, reportOutputDir, files));
        } catch (Exception e) {
            // An ErrorMessageException's message is printed and returned as an error, and a
            // cancellation becomes an error carrying its message. Any other exception propagates.
            return e switch {
                ErrorMessageException ex => handle(ex),
                OperationCanceledException ex => FSharpResult<FindLineagesResult, String>.NewError(ex.Message),
                _ => throw e,
            };

            FSharpResult<FindLineagesResult, String> handle(ErrorMessageException ex) {
                var msg = ex.Data0;
                Console.WriteLine(msg);
                return FSharpResult<FindLineagesResult, String>.NewError(msg);
            }
        }
    }

    public static void test(String dir) {
        String[] files;
        try {
            files = Directory.GetFiles(dir, "*.xer");
        } catch (Exception e) {
            // Maps folder-scan failures to user-facing messages. The mask keeps the low 16 bits of
            // HResult, which hold the Win32 error code checked below.
            throw e switch {
                DirectoryNotFoundException _ => new ErrorMessageException("Export failed: could not find the specified .xers folder."),
                UnauthorizedAccessException _ => new ErrorMessageException("Export failed: insufficient permission to scan the specified folder for .xers."),
                IOException ioE => (ioE.HResult & 0xFFFF) switch {
                    /*! ERROR_SHARING_VIOLATION*/
                    32 => new ErrorMessageException("Export failed: one or more of the .xers is currently locked by another application."),
                    _ => new ErrorMessageException("Export failed: the .xer folder could not be scanned for an unknown reason; please contact Belrovel."),
                },
                _ => new ErrorMessageException("Export failed: the .xer folder could not be scanned for an unknown reason; please contact Belrovel."),
            };
        }

        // Registering the code-pages provider is what makes Encoding.GetEncoding(1252) available
        // on .NET Core.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        // The scanned folder is also passed as the report output directory.
        var res = findLineages(CancellationToken.None, Encoding.GetEncoding(1252), dir, files);
        if (res.IsError) {
            throw new Exception(res.ErrorValue);
        }
    }
}
