/*
 * Builds the sub-project sheet of a merge report, writes error-only reports, flags fields whose
 * values differ between merged schedules, and lists the .xer files that feed lineage detection.
 * createSubprojectSheet lays out rows and columns in memory and assigns the finished worksheet to
 * the part. Both compare methods turn each checkFieldForDifferences result into MergeError rows,
 * using the shared fldNameLookup and projectNameLookup for display names.
 * findLineagesFromCsharpCaller scans the folder, runs findLineages, converts its result with
 * toMergeLineageTables and rethrows every failure as ErrorMessageException.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Dapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using HashDepot;
using Da;
using System.Runtime.CompilerServices;

namespace Da;
public static partial class ScheduleMerge
{
    /// <summary>
    /// Rows are appended top to bottom with a running currentRow, so row indexes passed to mkRow
    /// keep increasing; the whole worksheet is built first and attached to wsPart only at the end.
    /// </summary>
    public static void createSubprojectSheet(Encoding encoding, WorksheetPart wsPart, MergeExcelReport report)
    {
        // create sheet data
        var sheetData = new SheetData();

        int currentRow = 2; // Start formatting the title at B2 (aka row = 2, col = 2)
        int currentCol = 2;

        string currentReference = getCellRef(currentRow, currentCol);

        // sub-project title
        var row11 = sheetData.AppendChild(mkRow(currentRow,
            FSharpList<Cell>.Cons(strCell($"{currentReference}", 1, "Sub-Projects"), FSharpList<Cell>.Empty)));
        // Leaves row 3 blank, so the summary text lands on row 4.
        currentRow += 2;
        // add the summary text
        string info;
        // For InputMode tag 1 the message counts sub-folders and prints the same number twice,
        // because both placeholders come from SubProjectInfos.Length.
        if (report.InputMode.Tag == 1)
        {
            info = string.Format("The input directory \"{0}\" contained {1} sub-folders representing {2} different sub-projects. When merging, each resulting schedule contains a snapshot from each of these sub-projects:",
                report.ContainingFolder, convertNumToStr(report.SubProjectInfos.Length), convertNumToStr(report.SubProjectInfos.Length));
        }
        else
        {
            // Sums snapshots over all sub-projects, e.g. three sub-projects with 2, 2 and 1
            // snapshots give 5.
            var total = 0;
            foreach (var subProject in report.SubProjectInfos)
                total += subProject._snapshots.Length;
            // Flattens every constituent of every project snapshot of every merged output, so a
            // file used by several outputs appears several times here.
            var items = ListModule.Collect(FSharpFunc<MergedProjectInfo, FSharpList<ConstituentEntry>>.FromConverter(k => k.Constituents),
                ListModule.Collect(FSharpFunc<OutputMergedXer, FSharpList<MergedProjectInfo>>.FromConverter(k => k.ProjectSnapshots), report.MergedProjectInfos));
            // Counting distinct XERPath values turns those repeats into a file count: constituents
            // from a.xer, a.xer and b.xer give 2. This count is formatted as plain digits, unlike
            // the others.
            var xerCount = ListModule.Distinct(ListModule.Map(FSharpFunc<ConstituentEntry, string>.FromConverter(k => k.XERPath), items)).Length;
            info = string.Format("The input directory \"{0}\" contained {1} sub-project snapshots (distributed in {2} .xer files). Analysis of activity names suggested that these snapshots belong to {3} different sub-projects. When merging, each resulting schedule contains a snapshot from each of these sub-projects:",
                report.ContainingFolder, convertNumToStr(total), xerCount, convertNumToStr(report.SubProjectInfos.Length));
        }

        // infoRow is kept so the merge range added later can stretch this one cell across columns
        // B to F.
        int infoRow = currentRow;
        var currentReference2 = getCellRef(currentRow, currentCol);
        var row12 = sheetData.AppendChild(mkRow(currentRow,
            FSharpList<Cell>.Cons(strCell($"{currentReference2}", 2, info), FSharpList<Cell>.Empty)));

        // add a little space
        currentRow += 2;

        // sub-project headers
        var row13 = sheetData.AppendChild(mkRow(currentRow,
            FSharpList<Cell>.Cons(strCell($"{getCellRef(currentRow, currentCol++)}", 3, "Sub-Project"),
            FSharpList<Cell>.Cons(strCell($"{getCellRef(currentRow, currentCol++)}", 3, "XER path"),
            FSharpList<Cell>.Cons(strCell($"{getCellRef(currentRow, currentCol++)}", 3, "Project ID"),
            FSharpList<Cell>.Cons(strCell($"{getCellRef(currentRow, currentCol++)}", 3, "Project Name"),
            FSharpList<Cell>.Cons(strCell($"{getCellRef(currentRow++, currentCol)}", 3, "Data Date"),
            FSharpList<Cell>.Empty)))))));

        // add each sub-project snapshot input
        foreach (var lineage in report.SubProjectInfos)
        {
            // sub-project name in the first column
            currentCol = 2;
            // Each sub-project label gets a row of its own with only column B filled; the
            // post-increment moves currentRow so its snapshots start on the next row.
            var row14 = sheetData.AppendChild(mkRow(currentRow,
                FSharpList<Cell>.Cons(strCell($"{getCellRef(currentRow++, currentCol++)}", 7, $"Sub-Project #{lineage._lineageId}"), FSharpList<Cell>.Empty)));

            // sub-project snapshot inputs
            foreach (var item in lineage._snapshots)
            {
                // Snapshot rows start at column C, leaving B empty under the label, so the four
                // values sit under the XER path, Project ID, Project Name and Data Date headers.
                currentCol = 3;
                // Incrementing the row on the last cell advances to the next line; with headers on
                // row 6, sub-project #1 lands on row 7 and its two snapshots on rows 8 and 9.
                var row15 = sheetData.AppendChild(mkRow(currentRow,
                    FSharpList<Cell>.Cons(strCell($"{getCellRef(currentRow, currentCol++)}", 0, item.xerPath),
                    FSharpList<Cell>.Cons(strCell($"{getCellRef(currentRow, currentCol++)}", 0, item.projectId),
                    FSharpList<Cell>.Cons(strCell($"{getCellRef(currentRow, currentCol++)}", 0, item.projectName),
                    FSharpList<Cell>.Cons(dateCell($"{getCellRef(currentRow++, currentCol)}", 8, item.dataDate),
                    FSharpList<Cell>.Empty))))));
            }
        }

        // create a base columns collection
        var cols = new Columns();
        // Arguments are evaluated left to right, so mkCol(2, 2, …) then mkCol(3, 3, …) and so on:
        // each width applies to one column, B through F.
        currentCol = 2;
        var col21 = cols.AppendChild(mkCol(currentCol, currentCol++, 19.14));
        var col22 = cols.AppendChild(mkCol(currentCol, currentCol++, 56));
        var col23 = cols.AppendChild(mkCol(currentCol, currentCol++, 16.71));
        var col24 = cols.AppendChild(mkCol(currentCol, currentCol++, 16.71));
        var col25 = cols.AppendChild(mkCol(currentCol, currentCol++, 24));

        // acquire spreadsheet view
        var sheetView = new SheetView()
        {
            ShowGridLines = false,
            WorkbookViewId = 0
        };

        // Gridlines are hidden on the only view of this sheet.
        var sheetViews = new SheetViews();
        var sheetView1 = sheetViews.AppendChild(sheetView);

        // add information to worksheet
        var worksheet = new Worksheet();
        // Children are appended in the order the SpreadsheetML schema requires (sheetViews, cols,
        // sheetData, then mergeCells); a different order yields a file Excel reports as damaged.
        var views = worksheet.AppendChild(sheetViews);
        var columns = worksheet.AppendChild(cols);
        var data = worksheet.AppendChild(sheetData);

        // merge cells so the summary text spans the table width
        var mergeCells = new MergeCells();
        // With the fixed layout infoRow is 4, so the range becomes "B4:F4".
        var description = "B" + infoRow.ToString() + ":F" + infoRow.ToString();
        var mergeCell6 = mergeCells.AppendChild(new MergeCell() { Reference = new StringValue(description) });
        var mergeCells1 = worksheet.AppendChild(mergeCells);

        // set Row Heights
        setRowHeight(sheetData, 2, 23.25);
        // These row numbers are hard-coded and match the title, summary and header rows only while
        // the start at row 2 and the two += 2 steps above stay as they are.
        setRowHeight(sheetData, 4, 45);
        setRowHeight(sheetData, 5, 15.75);
        setRowHeight(sheetData, 6, 34.5);

        // set worksheet
        wsPart.Worksheet = worksheet;
    }

    /// <summary>
    /// Writes a report holding only the errors, passing null where merge results would go, to
    /// MergeReport.xlsx in a fixed sub-folder of outputFilePath, then always throws, so callers
    /// never continue after it.
    /// </summary>
    public static void handleFatalError(Encoding encoding, string outputFilePath, FileErrorCollection[] errors)
    {
        var excelFilePath = Path.Combine(outputFilePath, "Belrovel", "MergeReport.xlsx");
        createMergeReport(encoding, excelFilePath, null, SeqModule.ToList(errors));

        throw new ErrorMessageException($"Merge failed: Check the merge log at {outputFilePath} for more details.");
    }

    /// <summary>
    /// Both lines are tab-separated and their first token is dropped so that field and value
    /// indexes line up; for fields "x\tid\tname", values "y\t12\tAlpha" and fld "name" the index is
    /// 1 and the result is "Alpha".
    /// </summary>
    public static string getFieldValueFromRow(string fld, string fieldsLine, string valuesLine)
    {
        var fields = fieldsLine.Split("\t");
        fields = SeqModule.ToArray(SeqModule.Skip(1, fields));
        var values = valuesLine.Split("\t");
        values = SeqModule.ToArray(SeqModule.Skip(1, values));

        // TryFindIndex returns an F# option whose None is null, hence the null test; only the
        // first matching field name is used.
        var indexOption = ArrayModule.TryFindIndex(FSharpFunc<string, bool>.FromConverter(k => k == fld), fields);

        if (indexOption != null)
        {
            var index = indexOption.Value;
            // A values line with fewer columns than the fields line makes this index throw instead
            // of returning empty.
            var value = values[index];
            return value;
        }
        // An unknown field name yields the empty string, not an error.
        return "";
    }

    /// <summary>
    /// For each field in scheduleOptionsFieldsOfInterest, a None result adds nothing, an empty list
    /// adds one red Fatal "missing" row, and a non-empty list adds a red Significant header row
    /// followed by one uncoloured row per record as "name,path,value".
    /// </summary>
    public static List<MergeError> compareSOTableValues(List<Tuple<SOLookupKey, string>> soRecords, string[] fieldNames)
    {
        List<MergeError> results = new List<MergeError>();
        for (int x = 0; x < scheduleOptionsFieldsOfInterest.Length; x++)
        {

            var fieldName = scheduleOptionsFieldsOfInterest[x];
            var result = checkFieldForDifferences(fieldName, fieldNames, soRecords);

            if (result != null)
            {
                var fieldResult = result.Value;

                // The display name falls back to the raw field name; the out variable s is reused
                // below to hold each record's value.
                string field = fldNameLookup.TryGetValue(fieldName, out string s) ? s : fieldName;

                if (fieldResult.Count == 0)
                {
                    var format = new ErrorFormat(Severity.Fatal, FSharpOption<string>.Some("Red"));
                    results.Add(new MergeError($"{field} field is missing in the Schedule Options table.", format, null));
                }
                else
                {
                    var sigFormat = new ErrorFormat(Severity.Significant, FSharpOption<string>.Some("Red"));
                    var error = new MergeError($"{field} field has inconsistent values in the Schedule Options table.", sigFormat, null);
                    results.Add(error);

                    var nullFormat = new ErrorFormat(Severity.Significant, null);
                    foreach (var value in fieldResult)
                    {

                        // set value
                        s = value.Item2;
                        // When the (path, projectId) pair has no entry in projectNameLookup, the
                        // project ID text stands in for the name.
                        var item = value.Item1;

                        // retrieve proj name
                        string projName = projectNameLookup.TryGetValue(new ProjNameLookupKey(item.path, item.projectId), out string name) ? name : item.projectId.ToString();

                        results.Add(new MergeError($"{projName},{item.path},{s}", nullFormat, null));
                    }
                }

            }
        }
        return results;
    }

    /// <summary>
    /// Same reporting rules as the Schedule Options comparison, applied to projectFieldsOfInterest
    /// with Project table wording.
    /// </summary>
    public static List<MergeError> compareProjTableValues(List<Tuple<ProjLookupKey, string>> projRecords, string[] fieldNames)
    {
        List<MergeError> results = new List<MergeError>();
        for (int x = 0; x < projectFieldsOfInterest.Length; x++)
        {

            var fieldName = projectFieldsOfInterest[x];
            var result = checkFieldForDifferences(fieldName, fieldNames, projRecords);

            if (result != null)
            {
                var fieldResult = result.Value;

                string field = fldNameLookup.TryGetValue(fieldName, out string s) ? s : fieldName;

                if (fieldResult.Count == 0)
                {
                    var format = new ErrorFormat(Severity.Fatal, FSharpOption<string>.Some("Red"));
                    results.Add(new MergeError($"{field} field is missing in the Project table.", format, null));
                }
                else
                {
                    var sigFormat = new ErrorFormat(Severity.Significant, FSharpOption<string>.Some("Red"));
                    var error = new MergeError($"{field} field has inconsistent values in the Project table.", sigFormat, null);
                    results.Add(error);

                    var nullFormat = new ErrorFormat(Severity.Significant, null);
                    foreach (var value in fieldResult)
                    {

                        // set value
                        s = value.Item2;
                        var item = value.Item1;

                        // retrieve proj name
                        string projName = projectNameLookup.TryGetValue(new ProjNameLookupKey(item.path, item.projectId), out string name) ? name : item.projectId.ToString();

                        results.Add(new MergeError($"{projName},{item.path},{s}", nullFormat, null));
                    }
                }
            }
        }
        return results;
    }

    /// <summary>
    /// Returns (WBS value, project value): the project record must match both path and id, compared
    /// as text, while the WBS record matches on id alone. Head takes the first match and throws
    /// when nothing matches.
    /// </summary>
    public static Tuple<string, string> getProjectNames(CancellationToken token, string path, int id
        , List<Tuple<WbsLookupKey, string>> wbsRecords, List<Tuple<ProjLookupKey, string>> projectRecords)
    {
        var projId = SeqModule.Filter(FSharpFunc<Tuple<ProjLookupKey, string>, bool>.FromConverter(k => path == k.Item1.path && $"{id}" == $"{k.Item1.projectId}"), projectRecords);
        var projIdVal = SeqModule.Map(FSharpFunc<Tuple<ProjLookupKey, string>, string>.FromConverter(k => k.Item2), projId);
        var projName = SeqModule.Head(projIdVal);

        var projWbs = SeqModule.Filter(FSharpFunc<Tuple<WbsLookupKey, string>, bool>.FromConverter(k => id == k.Item1.projId), wbsRecords);
        var projWbsVal = SeqModule.Map(FSharpFunc<Tuple<WbsLookupKey, string>, string>.FromConverter(k => k.Item2), projWbs);
        var projTitle = SeqModule.Head(projWbsVal);

        return new Tuple<string, string>(projTitle, projName);
    }

    /// <summary>
    /// Returns the four tables built by toMergeLineageTables; any failure reaches the caller as
    /// ErrorMessageException carrying a user-facing message.
    /// </summary>
    internal static Tuple<Dictionary<DateTime, List<MergeProjectInfo>>,
                          Dictionary<int, List<MergeLineage>>,
                          List<FileErrorCollection>,
                          List<List<Project>>> findLineagesFromCsharpCaller(
        CancellationToken token
      , string outputDirectory
      , string inputDirectory
      , System.Text.Encoding encoding
      , Microsoft.FSharp.Core.Unit unitVar)
    {
        // we want the non-recursive listing of files
        String[] files;

        try
        {
            // Only .xer files directly inside inputDirectory are listed; Directory.GetFiles does
            // not promise any particular order.
            files = Directory.GetFiles(
                inputDirectory,
                "*.xer",
                System.IO.SearchOption.TopDirectoryOnly);
        }
        catch (DirectoryNotFoundException)
        {
            throw new ErrorMessageException("Merge failed: could not find the specified .xers folder.");
        }
        catch (UnauthorizedAccessException)
        {
            throw new ErrorMessageException("Merge failed: insufficient permission to scan the specified folder for .xers.");
        }
        catch (IOException ex)
        {
            // The low 16 bits of HResult carry the Windows error code, and code 32 is reported as
            // a locked file. DirectoryNotFoundException derives from IOException, so its catch
            // must stay above this one.
            switch (ex.HResult & 0x0000FFFF)
            {
                case 32: throw new ErrorMessageException("Merge failed: one or more of the .xers is currently locked by another application.");

                default: throw new ErrorMessageException("Merge failed: the .xer folder could not be scanned for an unknown reason; please contact Belrovel.");
            }
        }
        catch (Exception)
        {
            throw new ErrorMessageException("Merge failed: the .xer folder could not be scanned for an unknown reason; please contact Belrovel.");
        }

        try
        {
            // findLineages returns an F# Result; an error value is raised as an exception so the
            // catch below turns it into the message shown to the user.
            var lineages = findLineages(token, encoding, outputDirectory, files);
            if (lineages.IsError)
                throw new Exception(lineages.ErrorValue);

            return toMergeLineageTables(lineages.ResultValue);
        }
        catch (Exception e)
        {
            // Any exception with a non-empty message, including the raised ErrorValue, is rethrown
            // with that same text; only an empty message falls back to the generic wording.
            if (e.Message.Length > 0)
                throw new ErrorMessageException(e.Message);
            else
                throw new ErrorMessageException("Export failed: the export failed for an unknown reason; please contact Belrovel.");
        }
    }
}
