/*
 * Builds the file names and the worksheet pieces used when exporting schedule reports to Excel
 * with EPPlus. The table-of-contents helpers draw absolutely positioned shapes and move a shared
 * vertical cursor (`currentTop`) down the sheet. They also collect every shape they create into a
 * caller-supplied buffer. The row-writing helpers take the current row (and column) as F# ref
 * cells and leave them pointing past what they wrote, so consecutive calls stack their output
 * without overlapping. Two factory methods wrap partly applied helpers as F# functions that take a
 * worksheet or a range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using Microsoft.FSharp.Core;
using Shared = Da.Helpers;
namespace Da.Report.Export {
  /// <summary>
  /// A module that contains functions for exporting data to xlsx
  /// </summary>
  [AutoOpen]
  public static partial class Main {
    /// <summary>
    /// A prefix counts only when it is present and non-empty, so an empty prefix gives the same
    /// name as none. For example, prefix "Plan" with macros gives "Plan - Project Overview.xlsm",
    /// and no prefix without macros gives "Project Overview.xlsx".
    /// </summary>
    public static string projectOverviewFileName(FSharpValueOption<string> prefix, bool enableMacros) {
      if (prefix.IsSome && !string.Equals(prefix.Value, "")) {
        var p = prefix.Value;
        var suffix = " - Project Overview.";
        var extension = enableMacros ? "xlsm" : "xlsx";
        return p + suffix + extension;
      } else {
        var suffix = "Project Overview.";
        var extension = enableMacros ? "xlsm" : "xlsx";
        return suffix + extension;
      }
    }
    /// <summary>
    /// Uses the same prefix rule as the overview name, with the period number and start date
    /// (formatted dd-MMM-yy) placed in the name. For example, prefix "Plan", period 3 and no macros
    /// gives "Plan - Period 3 (Start DD = …).xlsx".
    /// </summary>
    public static string getPeriodFileName(FSharpValueOption<string> prefix, bool enableMacros, Core.PeriodData period) {
      if (prefix.IsSome && !string.Equals(prefix.Value, "")) {
        var p = prefix.Value;
        var extension = enableMacros ? "xlsm" : "xlsx";
        return $"{p} - Period {period.periodNumber} (Start DD = {period.periodStart.ToString("dd-MMM-yy")}).{extension}";
      } else {
        var extension = enableMacros ? "xlsm" : "xlsx";
        return $"Period {period.periodNumber} (Start DD = {period.periodStart.ToString("dd-MMM-yy")}).{extension}";
      }
    }
    /// <summary>
    /// Adds one table-of-contents entry as a fully transparent rectangle holding the section label.
    /// Index 0 is Progress, 1 is Revisions and 2 is Longest Paths; any other index throws. The
    /// caller's `currentTop` moves down 22 points for each entry.
    /// </summary>
    internal static void addTocSectionLink(FSharpValueOption<string> firstRevisionTableLabel, Core.PeriodData period, int width, ExcelWorksheet ws, List<ExcelShape> tableOfContentsGroupingBuf, FSharpRef<int> currentTop, int sectionIdx) {
      var (label, link) =
          sectionIdx == 0 ? ("Progress", FSharpValueOption<string>.NewValueSome("Progress Impacts")) :
          sectionIdx == 1 ? ("Revisions", firstRevisionTableLabel) :
          sectionIdx == 2 ? ("Longest Paths", FSharpValueOption<string>.NewValueSome("Longest Paths")) :
          throw new Exception("out of range");
      var rect = ws.Drawings.AddShape(label + "-link", eShapeStyle.Rect);
      rect.EditAs = eEditAs.Absolute;
      rect.Border.Fill.Style = eFillStyle.NoFill;
      rect.Fill.Style = eFillStyle.SolidFill;
      rect.Fill.Color = System.Drawing.Color.White;
      // Transparency 100 keeps the filled shape invisible while the text stays readable in black.
      rect.Fill.Transparancy = 100;
      rect.Font.Color = System.Drawing.Color.FromArgb(0x00, 0x00, 0x00);
      rect.Text = label;
      // The label is underlined only when a link target exists. For Revisions, the target is the
      // first revision table label, which may be absent.
      if (link.IsSome) {
        var xs = link.Value;
        rect.Font.UnderLine = OfficeOpenXml.Style.eUnderLineType.Single;
      }
      const int tocLeft = 16;
      rect.SetPosition(currentTop.contents + 4, tocLeft);
      // The width leaves the 16-point left margin and 20 points on the right. For example, a width
      // of 200 gives a 164-point-wide entry.
      rect.SetSize(width - tocLeft - 20, 18);
      tableOfContentsGroupingBuf.Add(rect);
      currentTop.contents = currentTop.contents + 4 + 4 + 14;
    }
    /// <summary>
    /// Draws the heading of one section (a white label box with a right-triangle tab) and a white
    /// border behind the section. It then stacks the section's worksheet link shapes below the
    /// heading. The link shapes arrive already built; this method only positions them, adds them to
    /// the buffer and marks the current sheet with a grey square. The border is created first but
    /// sized last, because its height is known only after every link has moved the cursor.
    /// </summary>
    internal static void addTocSectionWithLinks(int width, List<(bool, ExcelShape)> worksheetLinks, ExcelWorksheet ws, List<ExcelShape> tableOfContentsGroupingBuf, FSharpRef<int> currentTop, int sectionIdx) {
      // labelWidth sizes the heading box to its text, labelHeight sets the spacing around each
      // link, and extraAfter adds a point of padding for Revisions only.
      var (label, labelWidth, labelHeight, extraAfter) =
          sectionIdx == 0 ? ("Progress", 67, 4, 0) :
          sectionIdx == 1 ? ("Revisions", 72, 3, 1) :
          sectionIdx == 2 ? ("Longest Paths", 96, 4, 0) :
          throw new Exception("out of range");
      const int tocLeft = 16;
      const int bulletWidth = 20;
      const int bulletHeight = 20;
      // toc label border
      currentTop.contents = currentTop.contents + 6;
      {
        var rect = ws.Drawings.AddShape(label + "-border", eShapeStyle.Rect);
        rect.EditAs = eEditAs.Absolute;
        rect.Border.Fill.Style = eFillStyle.NoFill;
        rect.Fill.Style = eFillStyle.SolidFill;
        rect.Fill.Color = System.Drawing.Color.FromArgb(0xff, 0xff, 0xff);
        rect.SetPosition(currentTop.contents, tocLeft);
        rect.SetSize(labelWidth, bulletHeight);
        tableOfContentsGroupingBuf.Add(rect);
      }
      // toc label bullet border
      {
        var rect = ws.Drawings.AddShape(label + "-border-tri", eShapeStyle.RtTriangle);
        rect.EditAs = eEditAs.Absolute;
        rect.Border.Fill.Style = eFillStyle.NoFill;
        rect.Fill.Style = eFillStyle.SolidFill;
        rect.Fill.Color = System.Drawing.Color.FromArgb(0xff, 0xff, 0xff);
        rect.SetPosition(currentTop.contents, tocLeft + labelWidth);
        rect.SetSize(bulletWidth, bulletHeight);
        tableOfContentsGroupingBuf.Add(rect);
      }
      // current section bullet border
      var sectionBorder = ws.Drawings.AddShape("currentSection-border", eShapeStyle.Rect);
      sectionBorder.EditAs = eEditAs.Absolute;
      sectionBorder.Border.Fill.Style = eFillStyle.NoFill;
      sectionBorder.Fill.Style = eFillStyle.SolidFill;
      sectionBorder.Fill.Color = System.Drawing.Color.FromArgb(0xff, 0xff, 0xff);
      // The section border starts just below the 20-point heading. The same value becomes the
      // cursor for the first link.
      var top = currentTop.contents + bulletHeight;
      sectionBorder.SetPosition(top, tocLeft);
      tableOfContentsGroupingBuf.Add(sectionBorder);
      // toc label text
      {
        var rect = ws.Drawings.AddShape(label + "-link", eShapeStyle.Rect);
        rect.EditAs = eEditAs.Absolute;
        rect.Border.Fill.Style = eFillStyle.NoFill;
        rect.Fill.Style = eFillStyle.NoFill;
        rect.Font.Color = System.Drawing.Color.FromArgb(0x44, 0x44, 0x44);
        rect.Text = label;
        tableOfContentsGroupingBuf.Add(rect);
        rect.SetPosition(currentTop.contents + 3, tocLeft);
        rect.SetSize(width - tocLeft - bulletWidth, bulletHeight - 2);
        // Resets the cursor to just under the heading (plus padding), so links start inside the
        // border rather than below the label text.
        currentTop.contents = top + extraAfter;
      }
      // links into toc
      foreach (var item in worksheetLinks) {
        var rect = item.Item2;
        var isCurrent = item.Item1;
        // Links are indented to x = 32, right of the 30-point column where the current-sheet
        // marker sits.
        rect.SetPosition(currentTop.contents + labelHeight, 32);
        tableOfContentsGroupingBuf.Add(rect);
        if (isCurrent) {
          var bullet = ws.Drawings.AddShape("currentSheet-square", eShapeStyle.Rect);
          bullet.EditAs = eEditAs.Absolute;
          bullet.Border.Fill.Style = eFillStyle.NoFill;
          bullet.Fill.Style = eFillStyle.SolidFill;
          bullet.Fill.Color = System.Drawing.Color.FromArgb(0xbb, 0xbb, 0xbb);
          // The 7×7 marker is offset 5 points down to line up with the link text.
          bullet.SetPosition(currentTop.contents + labelHeight + 5, 30);
          bullet.SetSize(7, 7);
          tableOfContentsGroupingBuf.Add(bullet);
        }
        // Each link takes 2 × labelHeight + 14 points. For Progress that is 22 points: starting at
        // 126, two links sit at 130 and 152, leaving the cursor at 170.
        currentTop.contents = currentTop.contents + 2 * labelHeight + 14;
      }
      // Continuing that example, a bottom margin of labelHeight + extraAfter moves the cursor from
      // 170 to 174. The border height then becomes 174 − 126 = 48.
      currentTop.contents = currentTop.contents + labelHeight + extraAfter;
      // Expand border around tables of contents
      sectionBorder.SetSize(width - 6 + 1, currentTop.contents - top);
    }
    /// <summary>
    /// Adapts the partly applied `tableOfContentsLevel` into an F# function over a worksheet, so
    /// the table of contents can be drawn on each sheet later.
    /// </summary>
    internal static FSharpFunc<ExcelWorksheet, Unit> makeTableOfContentsWriter(Core.WorkbookPaths workbookPaths, FSharpValueOption<string> firstRevisionTableLabel, int firstTableRow, Core.PeriodData period, int periodSectionIdx, int width, List<(bool, ExcelShape)> worksheetLinks) {
      return FSharpFunc<ExcelWorksheet, Unit>.FromConverter(
        new Converter<ExcelWorksheet, Unit>(
         tableOfContentsLevel(workbookPaths, firstRevisionTableLabel, firstTableRow, period, periodSectionIdx, width, worksheetLinks).Invoke));
    }
    /// <summary>
    /// Wraps the partly applied `pathsHeader` in the same way, as an F# function over a cell range.
    /// </summary>
    internal static FSharpFunc<ExcelRange, Unit> makeFragmentsWriter(System.Drawing.Color medGrayColor, System.Drawing.Color medDarkGrayColor, List<OfficeOpenXml.Style.ExcelRichText> fragmentStringPathNumRichTexts, List<OfficeOpenXml.Style.ExcelRichText> fragmentStringActIdRichTexts, Core.NumPaths totalNumFragments, ValueTuple<string, string>[][] fragments) {
      return FSharpFunc<ExcelRange, Unit>.FromConverter(
        new Converter<ExcelRange, Unit>(
         pathsHeader(medGrayColor, medDarkGrayColor, fragmentStringPathNumRichTexts, fragmentStringActIdRichTexts, totalNumFragments, fragments).Invoke));
    }
    /// <summary>
    /// The message lines are joined with newlines into one cell comment. AutoFit sizes the comment
    /// box to the text, and the red colours mark it as an error.
    /// </summary>
    internal static void addErrorComment(System.Drawing.Color errorBackgroundRed, System.Drawing.Color errorBorderRed, ExcelRange cell, string[] msg) {
      var comment = cell.AddComment(string.Join("\n", msg), null);
      comment.AutoFit = true;
      comment.BackgroundColor = errorBackgroundRed;
      comment.LineColor = errorBorderRed;
    }
    /// <summary>
    /// Writes the revision count for a table kind as a link to that period's sheet, using a
    /// relative path so the link survives moving the folder. A missing kind and an empty table both
    /// show "-". The row cursor is read but not advanced here.
    /// </summary>
    internal static void addRevisionTableLink(Core.WorkbookPaths workbookPaths, ExcelWorksheet ws, Core.PeriodData periodData,
      FSharpRef<int> row, ReportUtils.PeriodRevisionInfo inputs, ReportUtils.RevisionTable kind, string label, int col) {
      if (inputs.tables.TryGetValue(kind, out var tblRows)) {
        var localPeriodSheetLocation = workbookPaths.GetPeriodPath(Core.WorkbookPathType.Relative, periodData);
        if (tblRows.Count > 0) {
          ReportUtils.addRevisionsLink<string, string>(ws, localPeriodSheetLocation, label, tblRows.Count, row.contents, col, periodData.periodNumber);
        } else {
          ReportUtils.addRevisionsLabel(ws, "-", row.contents, col);
        }
      } else {
        ReportUtils.addRevisionsLabel(ws, "-", row.contents, col);
      }
    }
    /// <summary>
    /// Writes the finish dates read from the .xer file next to the calculated ones
    /// for the project, the target activity and each mismatching activity.
    /// </summary>
    internal static void writeXerValidationErrors<TXerFile>(DelayCalculation.PartitionedDataset partitioned, Core.ReportData reportData, ExcelWorksheet ws, Core.TextMeasurer textMeasurer, FSharpRef<int> row, FSharpRef<int> maxLabelLength, int dataDate, string projectId, string projectName, TXerFile xerFile, Core.XerDateValidationError xerValidationErrors) {
      // Spells out counts one to three as words; larger counts are written as digits.
      string countWord(int n) => n == 1 ? "one" : n == 2 ? "two" : n == 3 ? "three" : n.ToString();
      var titleCell = ws.Cells[row.contents, 2];
      titleCell.RichText.Add("In project [");
      var projectIdText = titleCell.RichText.Add(projectId);
      titleCell.RichText.Add("] ");
      var projectNameText = titleCell.RichText.Add(projectName);
      // The data date is held in minutes from the project start, so it is turned back into a date
      // by adding those minutes.
      titleCell.RichText.Add(", data date = " + Helpers.getP6DateOrDateTimeString(partitioned.unified.schedule.projectStart.AddMinutes(dataDate)));
      titleCell.RichText.Add($" (from .xer file '{xerFile}'),\n");
      // True when the target activity from the report overview is among the activities whose
      // finish dates disagree.
      var isTarget = xerValidationErrors.Activities.Any(x => reportData.overview.TargetActivityId.Equals(FSharpValueOption<string>.NewValueSome(x.Item2)));
      var mismatchCount =
        (isTarget ? xerValidationErrors.Activities.Length : ((isTarget && reportData.overview.TargetActivityId.IsSome) ? 1 : 0) + xerValidationErrors.Activities.Length)
      ;
      // For example, a single discrepancy reads "one activity finish discrepancy", and five read
      // "5 activity finish discrepancies".
      var actMismatchesMsg =
        mismatchCount == 1 ? "one activity finish discrepancy" :
        mismatchCount < xerValidationErrors.Activities.Length ? $"{countWord(xerValidationErrors.Activities.Length)} activity finish discrepancies (first {mismatchCount} shown)" :
        $"{countWord(xerValidationErrors.Activities.Length)} activity finish {(xerValidationErrors.Activities.Length == 1 ? "discrepancy" : "discrepancies")}"
      ;
      // The heading mentions the project finish only when the .xer finish was early or late. When
      // no activity disagrees, it speaks of the project finish alone.
      var richTitleRange =
        mismatchCount > 0 && (xerValidationErrors.IsEarly || xerValidationErrors.IsLate) ? titleCell.RichText.Add($"there was a project finish discrepancy and {actMismatchesMsg}:") :
        mismatchCount > 0 ? titleCell.RichText.Add($"there {(mismatchCount == 1 ? "was" : "were")} {actMismatchesMsg}:") :
        titleCell.RichText.Add("there was a project finish discrepancy:")
      ;
      projectIdText.Bold = true;
      projectNameText.Bold = true;
      titleCell.Style.WrapText = true;
      // The heading text is long and wraps, so it is merged across columns B to V and given a
      // 30-point row.
      ws.Cells[row.contents, 2, row.contents, 22].Merge = true;
      ws.Row(row.contents).Height = 30;
      // Skips one blank row between the heading and the table header.
      row.contents = row.contents + 2;
      ws.SetValue(row.contents, 2, "Date");
      ws.SetValue(row.contents, 3, "From .XER");
      ws.SetValue(row.contents, 4, "Calculated by SDA");
      ws.Row(row.contents).Height = 17.25;
      var headerRange = ws.Cells[row.contents, 2, row.contents, 4];
      headerRange.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
      headerRange.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
      headerRange.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
      headerRange.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(0xee, 0xee, 0xee));
      headerRange.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Medium;
      headerRange.Style.Border.Left.Color.SetColor(System.Drawing.Color.White);
      headerRange.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Medium;
      headerRange.Style.Border.Top.Color.SetColor(System.Drawing.Color.White);
      headerRange.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Medium;
      headerRange.Style.Border.Right.Color.SetColor(System.Drawing.Color.White);
      headerRange.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Medium;
      headerRange.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.White);
      row.contents = row.contents + 1;
      // The project finish row appears only for an early or late finish. A missing expected date
      // leaves the .xer column blank.
      if ((xerValidationErrors.IsEarly || xerValidationErrors.IsLate)) {
        ws.SetValue(row.contents, 2, "Project Finish");
        ws.SetValue(row.contents, 3, xerValidationErrors.ExpectedDate.IsSome ? xerValidationErrors.ExpectedDate.Value.ToString("dd-MMM-yy HH:mm") : "");
        ws.SetValue(row.contents, 4, xerValidationErrors.ActualDate.ToString("dd-MMM-yy HH:mm"));
        row.contents = row.contents + 1;
      }
      if (reportData.overview.TargetActivityId.IsSome && isTarget && !isTarget) {
        var targetLabel = $"{reportData.overview.TargetActivityId.Value} Finish";
        maxLabelLength.contents = Math.Max(maxLabelLength.contents, System.Windows.Forms.TextRenderer.MeasureText(targetLabel, textMeasurer.font).Width);
        ws.SetValue(row.contents, 2, targetLabel);
        ws.SetValue(row.contents, 3, xerValidationErrors.Activities.First(a => a.Item2 == reportData.overview.TargetActivityId.Value).Item1.ToString("dd-MMM-yy HH:mm"));
        ws.SetValue(row.contents, 4, xerValidationErrors.Activities.First(a => a.Item2 == reportData.overview.TargetActivityId.Value).Item4.ToString("dd-MMM-yy HH:mm"));
        row.contents = row.contents + 1;
      }
      // Each disagreeing activity gets a row with its .xer finish (Item1) and calculated finish
      // (Item4). The pixel width of each label is tracked in maxLabelLength, so the caller can
      // size the label column to fit the widest one.
      foreach (var activity in xerValidationErrors.Activities) {
        var activityLabel = $"{activity.Item2} Finish";
        maxLabelLength.contents = Math.Max(maxLabelLength.contents, System.Windows.Forms.TextRenderer.MeasureText(activityLabel, textMeasurer.font).Width);
        ws.SetValue(row.contents, 2, activityLabel);
        ws.SetValue(row.contents, 3, activity.Item1.ToString("dd-MMM-yy HH:mm"));
        ws.SetValue(row.contents, 4, activity.Item4.ToString("dd-MMM-yy HH:mm"));
        row.contents = row.contents + 1;
      }
      // Leaves one blank row after the table, so the next block written at the cursor is separated
      // from it.
      row.contents = row.contents + 1;
    }
    /// <summary>
    /// Writes a setting and its chosen value into two adjacent cells and underlines them with a
    /// thin divider. It then moves to the next row and returns the column to 2. For example,
    /// starting at column 2 fills B and C, styles B:C and resets the column to 2.
    /// </summary>
    internal static void writeSettingRow<TSetting, TChoice>(ExcelWorksheet ws, System.Drawing.Color tableDividerColor, FSharpRef<int> row, FSharpRef<int> col, TSetting setting, TChoice choice) {
      var settingCol = col.contents;
      col.contents = col.contents + 1;
      ws.SetValue(row.contents, settingCol, setting);
      var choiceCol = col.contents;
      col.contents = col.contents + 1;
      ws.SetValue(row.contents, choiceCol, choice);
      // The styled range starts at column 2 and ends at the last column written, so a call
      // starting further right also styles the cells to its left.
      var range = ws.Cells[row.contents, 2, row.contents, col.contents - 1];
      range.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Top;
      range.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
      range.Style.Border.Bottom.Color.SetColor(tableDividerColor);
      row.contents = row.contents + 1;
      col.contents = 2;
    }
  }
}
