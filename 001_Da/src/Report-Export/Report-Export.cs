using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using OfficeOpenXml.Style;
using Color = System.Drawing.Color;
using Unit = Microsoft.FSharp.Core.Unit;
namespace Da.Report.Export;

using static Core;
using static DelayCalculation;
using static Revisions;
using static Drarotro.Scheduling.Engine;

public static partial class Main
{
  /// <summary>
  /// Writes the analysis settings as a two-column Setting/Selection table with a header at row 2
  /// and one row per setting from row 3. Each label/value pair goes through writeSettingRow.
  /// Afterwards the two columns are sized and the header is styled.
  /// </summary>
  internal static void writeSettingsWorksheet(PartitionedDataset partitioned, CancellationToken token, ExcelWorksheet ws)
  {
    // These are shared mutable cells, so writeSettingRow can read and advance the position across
    // calls. Data rows start at 3 because row 2 is kept for the header.
    var row = new FSharpRef<int>(3);
    var col = new FSharpRef<int>(2);
    var labelBackground = Color.FromArgb(224, 224, 224);
    string target;
    // A backward pass aimed at an activity is labelled with that activity's code, looked up by its
    // index in the revision's code array. Any other target is reported as the project finish.
    if (partitioned._simulated.simulationParameters.target is BackwardPassTarget.Activity starting)
    {
      target = "Activity \"" + partitioned._unified._schedule._revisionData._activityCodes.rawArrayUnsafe[starting.Item] + "\"";
    }
    else
    {
      target = "Project Finish";
    }
    
    writeSettingRow(ws, labelBackground, row, col, "Analysis Target", target);
    // The threshold row is written only when nearCriticalMax is positive. It is stored in minutes
    // and shown in hours with one decimal, so 90 becomes "1.5 hrs".
    if (partitioned._simulated.simulationParameters.nearCriticalMax > 0)
    {
      var threshold = PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, double>("%0.1f%P() hrs", new object[]
      {
        ((double)partitioned._simulated.simulationParameters.nearCriticalMax / 60.0)
      }, null));
      writeSettingRow(ws, labelBackground, row, col, "Near-Critical Threshold", threshold);
    }
    
    // Chooses among the three progress modes: all changes, reductions, and anything else, which is
    // reported as capped reductions.
    var remainingDurations = partitioned._simulated.simulationParameters.progressMode.IsAllRDChanges ? "All RD changes" : partitioned._simulated.simulationParameters.progressMode.IsRDReductions ? "RD decreases only" : "RD decreases only, but capped to working time";
    writeSettingRow(ws, labelBackground, row, col, "Half Step: Remaining Durations", remainingDurations);
    string actualDates;
    if (!partitioned._simulated.simulationParameters.treatIrregularActualsAsProgress)
    {
      actualDates = "\"Regular\" actual date changes only";
    }
    else
    {
      actualDates = "All actual date changes";
    }
    
    writeSettingRow(ws, labelBackground, row, col, "Half Step: Actual Dates", actualDates);
    string deletedActivities;
    if (partitioned._simulated.simulationParameters.createSyntheticActuals)
    {
      deletedActivities = "Create synthetic actuals";
    }
    else
    {
      deletedActivities = "Do not create synthetic actuals";
    }
    
    writeSettingRow(ws, labelBackground, row, col, "Half Step: Deleted Activities", deletedActivities);
    // Each column is autofitted before the header text is written, so its width comes from the
    // setting rows alone. Five is then added as padding.
    var settingColumn = ws.Column(col.contents++);
    settingColumn.Style.Indent = 1;
    settingColumn.AutoFit();
    var settingWidth = settingColumn.Width + 5.0;
    // Clamps the width between Math.Round(100/7, 2) = 14.29 and 100. For example, an autofit width
    // of 8 becomes 13 after padding and is raised to 14.29.
    settingColumn.Width = Math.Min(Math.Max(settingWidth, Math.Round(100.0 / 7.0, 2)), Math.Round(700.0 / 7.0, 2));
    var selectionColumn = ws.Column(col.contents++);
    selectionColumn.Style.Indent = 1;
    selectionColumn.AutoFit();
    var selectionWidth = selectionColumn.Width + 5.0;
    selectionColumn.Width = Math.Min(Math.Max(selectionWidth, Math.Round(100.0 / 7.0, 2)), Math.Round(700.0 / 7.0, 2));
    // Resets to column 2 so the two header cells land above the columns just sized.
    col.contents = 2;
    ws.SetValue(2, col.contents++, "Setting");
    ws.SetValue(2, col.contents++, "Selection");
    // After the two increments col is 4, so the header range spans columns 2 through 3 of row 2.
    var header = ws.Cells[2, 2, 2, col.contents - 1];
    header.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
    header.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
    header.Style.Fill.PatternType = ExcelFillStyle.Solid;
    header.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(224, 224, 224));
    header.Style.Border.Left.Style = ExcelBorderStyle.Medium;
    header.Style.Border.Left.Color.SetColor(Color.White);
    header.Style.Border.Top.Style = ExcelBorderStyle.Medium;
    header.Style.Border.Top.Color.SetColor(Color.White);
    header.Style.Border.Right.Style = ExcelBorderStyle.Medium;
    header.Style.Border.Right.Color.SetColor(Color.White);
    header.Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
    header.Style.Border.Bottom.Color.SetColor(Color.White);
    ws.Row(2).Height = 22.0;
    ws.View.ShowGridLines = false;
  }

  /// <summary>
  /// Returns the curried styler from groupedColumns unchanged, so a caller can fix the alignment
  /// flag and background once and apply the result to many ranges.
  /// </summary>
  internal static FSharpFunc<ExcelRange, Unit> makeHeaderStyler(bool setHorizontalAlignment, Color background)
  {
    return groupedColumns(setHorizontalAlignment, background);
  }

  /// <summary>
  /// Adds a transparent, borderless text box to the sheet as a sidebar entry and records it
  /// together with whether it marks the current sheet.
  /// </summary>
  internal static void addSidebarLink<a>(PeriodData period, TextMeasurer textMeasurer, List<ValueTuple<bool, ExcelShape>> sidebarLinks, ExcelWorksheet ws, string text, a linkLabel, bool isCurrentSheet)
  {
    // The shape name includes the list's count before the add. Each call therefore gets the next
    // number in the sequence, and addLongestPathLink draws from the same counter.
    var excelShape = ws.Drawings.AddShape(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("sidebarLink%P()", new object[]
    {
      sidebarLinks.Count
    }, null)), eShapeStyle.Rect);
    excelShape.EditAs = eEditAs.Absolute;
    excelShape.Border.Fill.Style = eFillStyle.NoFill;
    excelShape.Fill.Style = eFillStyle.SolidFill;
    excelShape.Fill.Color = Color.White;
    excelShape.Fill.Transparancy = 100;
    excelShape.Font.Color = Color.FromArgb(0, 0, 0);
    var excelParagraph = excelShape.RichText.Add(text);
    // Only links to other sheets are underlined; the entry for the current sheet stays plain.
    if (!isCurrentSheet) excelParagraph.UnderLine = eUnderLineType.Single;
    // The width is the text's pixel width in the measurer's font plus 30 of padding, and the
    // height is fixed at 16.
    excelShape.SetSize(TextRenderer.MeasureText(text, textMeasurer.font).Width + 30, 16);
    sidebarLinks.Add(new ValueTuple<bool, ExcelShape>(isCurrentSheet, excelShape));
  }

  /// <summary>
  /// Captures the export settings in a function object. The workbook paths, optional string,
  /// stream, period, metadata and target worksheet are then supplied later, one argument at a time.
  /// </summary>
  internal static FSharpFunc<WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>>>> exportProgressImpactsAsExcelWorksheet(Dispatcher dispatcher, PartitionedDataset partitioned, ScheduleInputsOutputsCache inputsOutputsCache, ReportData reportData, bool enableMacros, ExportMode mode, double barScalar, CancellationToken token)
  {
    return new Main.MakeProgressImpactsSheetWriter(dispatcher, partitioned, inputsOutputsCache, reportData, enableMacros, mode, barScalar, token);
  }

  /// <summary>
  /// Same curried shape as exportProgressImpactsAsExcelWorksheet, but it builds the revisions sheet
  /// writer.
  /// </summary>
  internal static FSharpFunc<WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>>>> exportRevisionsAsExcelWorksheet(Dispatcher dispatcher, PartitionedDataset partitioned, ScheduleInputsOutputsCache inputsOutputsCache, ReportData reportData, bool enableMacros, ExportMode mode, double barScalar, CancellationToken token)
  {
    return new Main.MakeRevisionsSheetWriter(dispatcher, partitioned, inputsOutputsCache, reportData, enableMacros, mode, barScalar, token);
  }

  /// <summary>
  /// Keeps the first maxNumPaths/2 driving paths and the last remaining ones, and hides the block
  /// in between. It needs maxNumPaths of at least 2 and more paths than maxNumPaths. For example,
  /// with 10 paths and a maximum of 4, shownBefore is 2 and hiddenCount is 6, so paths 0, 1, 8 and
  /// 9 are kept.
  /// </summary>
  internal static ValueTuple<DrivingPathInfo[], FSharpValueOption<int>, FSharpValueOption<ValueTuple<string, int, int, string, int>>> hideMiddlePaths(int maxNumPaths, PeriodData period, Unit unitVar)
  {
    var shownBefore = maxNumPaths / 2;
    var hiddenCount = period.drivingPaths.Length - maxNumPaths;
    var lastBefore = period.drivingPaths[shownBefore - 1];
    var firstAfter = period.drivingPaths[shownBefore + hiddenCount];
    var afterShared = new HashSet<int>();
    // lastBefore and firstAfter become neighbours once the block is removed. Their shared activity
    // ids are recomputed against each other, because the original flags described their old
    // neighbours.
    Main.addSharedActIds(SeqModule.Map<DrivingPathActInfo, int>(Main.FirstAfterActIdForAfterShared.Instance, firstAfter.Activities), SeqModule.Map<DrivingPathActInfo, int>(Main.LastBeforeActIdForAfterShared.Instance, lastBefore.Activities), afterShared);
    var beforeShared = new HashSet<int>();
    Main.addSharedActIds(SeqModule.Map<DrivingPathActInfo, int>(Main.LastBeforeActIdForBeforeShared.Instance, lastBefore.Activities), SeqModule.Map<DrivingPathActInfo, int>(Main.FirstAfterActIdForBeforeShared.Instance, firstAfter.Activities), beforeShared);
    // Only the flag facing the gap changes: sharedWithNext for the path before it and
    // sharedWithPrevious for the path after it. The opposite flag is copied unchanged.
    var before = new DrivingPathInfo(lastBefore.Name, lastBefore.Start, lastBefore.Finish, lastBefore.StartActivityId, lastBefore.FinishActivityId, lastBefore.Length, lastBefore.Index, lastBefore.IsDriving,
      Array.ConvertAll(lastBefore.Activities, act => new DrivingPathActInfo(act.actId, act.sharedWithPrevious, beforeShared.Contains(act.actId))),
      lastBefore.IsFirst, lastBefore.IsLast);
    var after = new DrivingPathInfo(firstAfter.Name, firstAfter.Start, firstAfter.Finish, firstAfter.StartActivityId, firstAfter.FinishActivityId, firstAfter.Length, firstAfter.Index, firstAfter.IsDriving,
      Array.ConvertAll(firstAfter.Activities, act => new DrivingPathActInfo(act.actId, afterShared.Contains(act.actId), act.sharedWithNext)),
      firstAfter.IsFirst, firstAfter.IsLast);
    // Concatenates the head and tail, giving exactly maxNumPaths entries. With an odd maximum the
    // tail gets the extra path: 5 of 10 keeps indices 0, 1, 7, 8 and 9.
    var collector = default(ArrayCollector<DrivingPathInfo>);
    collector.AddMany(SeqModule.Take<DrivingPathInfo>(shownBefore, period.drivingPaths));
    var paths = collector.AddManyAndClose(SeqModule.Skip<DrivingPathInfo>(shownBefore + hiddenCount, period.drivingPaths));
    // The rebuilt boundary paths replace their originals at the two positions on either side of
    // the gap.
    paths[shownBefore - 1] = before;
    paths[shownBefore] = after;
    var firstHidden = period.drivingPaths[shownBefore];
    var lastHidden = period.drivingPaths[shownBefore + hiddenCount - 1];
    // Describes the hidden block for the caller. It carries the last hidden path's name and index,
    // the number hidden, and the first hidden path's name and length. The returned shownBefore is
    // the position of the gap.
    var hiddenPathSpan = new ValueTuple<string, int, int, string, int>(lastHidden.Name, lastHidden.Index, hiddenCount, firstHidden.Name, firstHidden.Length);
    return new ValueTuple<DrivingPathInfo[], FSharpValueOption<int>, FSharpValueOption<ValueTuple<string, int, int, string, int>>>(paths, FSharpValueOption<int>.NewValueSome(shownBefore), FSharpValueOption<ValueTuple<string, int, int, string, int>>.NewValueSome(hiddenPathSpan));
  }

  /// <summary>
  /// Reduces the list to the first, second-to-last and last driving paths and reports no hidden
  /// gap. The last path keeps its flags because its neighbour does not change.
  /// </summary>
  internal static ValueTuple<DrivingPathInfo[], FSharpValueOption<int>, FSharpValueOption<ValueTuple<string, int, int, string, int>>> dropIntermediatePaths(PeriodData period, Unit unitVar)
  {
    var first = period.drivingPaths[0];
    var secondToLast = period.drivingPaths[period.drivingPaths.Length - 2];
    var secondToLastShared = new HashSet<int>();
    // The first and second-to-last paths become adjacent, so their facing shared flags are rebuilt
    // from each other's activity ids.
    Main.addSharedActIds(SeqModule.Map<DrivingPathActInfo, int>(Main.SecondToLastActIdForSecondToLastShared.Instance, secondToLast.Activities), SeqModule.Map<DrivingPathActInfo, int>(Main.FirstActIdForSecondToLastShared.Instance, first.Activities), secondToLastShared);
    var firstShared = new HashSet<int>();
    Main.addSharedActIds(SeqModule.Map<DrivingPathActInfo, int>(Main.FirstActIdForFirstShared.Instance, first.Activities), SeqModule.Map<DrivingPathActInfo, int>(Main.SecondToLastActIdForFirstShared.Instance, secondToLast.Activities), firstShared);
    var firstPath = new DrivingPathInfo(first.Name, first.Start, first.Finish, first.StartActivityId, first.FinishActivityId, first.Length, first.Index, first.IsDriving,
      Array.ConvertAll(first.Activities, act => new DrivingPathActInfo(act.actId, act.sharedWithPrevious, firstShared.Contains(act.actId))),
      first.IsFirst, first.IsLast);
    var secondToLastPath = new DrivingPathInfo(secondToLast.Name, secondToLast.Start, secondToLast.Finish, secondToLast.StartActivityId, secondToLast.FinishActivityId, secondToLast.Length, secondToLast.Index, secondToLast.IsDriving,
      Array.ConvertAll(secondToLast.Activities, act => new DrivingPathActInfo(act.actId, secondToLastShared.Contains(act.actId), act.sharedWithNext)),
      secondToLast.IsFirst, secondToLast.IsLast);
    var paths = new DrivingPathInfo[]
    {
      firstPath,
      secondToLastPath,
      period.drivingPaths[period.drivingPaths.Length - 1]
    };
    return new ValueTuple<DrivingPathInfo[], FSharpValueOption<int>, FSharpValueOption<ValueTuple<string, int, int, string, int>>>(paths, FSharpValueOption<int>.ValueNone, FSharpValueOption<ValueTuple<string, int, int, string, int>>.ValueNone);
  }

  /// <summary>
  /// Gives an activity its row number on path pathIdx, extending that path's row list lazily in
  /// activity order, so yCoords[i] is the row of the i-th activity. An activity that also appears
  /// on the next path takes its row from that path through recursion, which lines up shared
  /// activities. minYCoord is the lowest row allowed. actId must be present in the path's lookup.
  /// </summary>
  internal static int computeActYCoordinate(DrivingPathInfo[] drivingPaths, Dictionary<int, int>[] pathActIndexLookups, List<int>[] actYCoordinateLookups, int pathIdx, int minYCoord, int actId)
  {
    var acts = drivingPaths[pathIdx].Activities;
    var actIndexLookup = pathActIndexLookups[pathIdx];
    var yCoords = actYCoordinateLookups[pathIdx];
    var actIndex = actIndexLookup[actId];
    // One past the last row assigned so far on this path, or 0 when none have been assigned.
    var nextYCoord = yCoords.Count == 0 ? 0 : yCoords[yCoords.Count - 1] + 1;
    // The last path has no successor, so rows are handed out sequentially. For example, with an
    // empty list, actIndex 2 and minYCoord 5, it adds rows 0 and 1, then row 5, and returns 5.
    if (pathIdx == pathActIndexLookups.Length - 1)
    {
      if (actIndex < yCoords.Count)
      {
        // An activity that already has a row here returns the caller's minYCoord, not the stored
        // entry.
        return minYCoord;
      }
      
      for (var i = yCoords.Count; i < actIndex; i++)
      {
        yCoords.Add(nextYCoord);
        nextYCoord++;
      }
      
      yCoords.Add(Math.Max(nextYCoord, minYCoord));
      return yCoords[actIndex];
    }
    
    var nextPathIdx = pathIdx + 1;
    var nextActIndexLookup = pathActIndexLookups[nextPathIdx];
    // Earlier activities that have no row yet are placed first, so the rows on this path follow
    // activity order.
    for (var i = yCoords.Count; i < actIndex; i++)
    {
      var precedingActId = acts[i].actId;
      // Shared predecessors are placed through the next path, starting at the current next row.
      // The row after the one returned becomes this path's next free row.
      if (nextActIndexLookup.ContainsKey(precedingActId))
      {
        var yCoord = Main.computeActYCoordinate(drivingPaths, pathActIndexLookups, actYCoordinateLookups, nextPathIdx, nextYCoord, precedingActId);
        yCoords.Add(yCoord);
        nextYCoord = yCoord + 1;
      }
      else
      {
        yCoords.Add(nextYCoord);
        nextYCoord++;
      }
    }
    
    // The activity goes at least as low as minYCoord and below everything already placed on this
    // path.
    var actYCoord = Math.Max(nextYCoord, minYCoord);
    if (nextActIndexLookup.ContainsKey(actId))
    {
      yCoords.Add(Main.computeActYCoordinate(drivingPaths, pathActIndexLookups, actYCoordinateLookups, nextPathIdx, actYCoord, actId));
    }
    else
    {
      yCoords.Add(actYCoord);
    }
    
    return yCoords[actIndex];
  }

  /// <summary>
  /// Finds the scale and offset for x' = scale * x + offset. start maps to startMarginXRS and
  /// max(1, finish) maps to 300 - finishMarginXRS. For example, range 0..10 with margins 20 and 30
  /// gives offset 20 and scale 25, so 10 maps to 270.
  /// </summary>
  internal static ValueTuple<double, double> computeXScaleAndOffset(double startXIS, double finishXIS, double startMarginXRS, double finishMarginXRS)
  {
    ValueTuple<double, double> range;
    // A one-point range is widened by 1 on each side, falling back to 0..2 when that would go
    // below 0. A reversed range also becomes 0..2. As a result start is always below scaledFinish,
    // and span is never zero.
    if (startXIS == finishXIS)
    {
      if (startXIS >= 1.0)
      {
        range = new ValueTuple<double, double>(startXIS - 1.0, finishXIS + 1.0);
      }
      else
      {
        range = new ValueTuple<double, double>(0.0, 2.0);
      }
    }
    else if (startXIS > finishXIS)
    {
      range = new ValueTuple<double, double>(0.0, 2.0);
    }
    else
    {
      range = new ValueTuple<double, double>(startXIS, finishXIS);
    }
    
    var start = range.Item1;
    var finish = range.Item2;
    // Finish is raised to at least 1, so very short ranges still cover one full unit.
    var scaledFinish = Math.Max(1.0, finish);
    var span = start - scaledFinish;
    var usableWidth = 300 - finishMarginXRS;
    var offset = (usableWidth * start - startMarginXRS * scaledFinish) / span;
    return new ValueTuple<double, double>((usableWidth - offset) / scaledFinish, offset);
  }

  /// <summary>
  /// Adds an underlined, transparent text box for a longest-path link. It is recorded in the
  /// sidebar list with the current-sheet flag set to false.
  /// </summary>
  internal static void addLongestPathLink(ExcelWorksheet ws, TextMeasurer textMeasurer, List<ValueTuple<bool, ExcelShape>> sidebarLinks, string text, int firstCol, int lastCol)
  {
    var excelShape = ws.Drawings.AddShape(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("lpLink%P()", new object[]
    {
      sidebarLinks.Count
    }, null)), eShapeStyle.Rect);
    excelShape.EditAs = eEditAs.Absolute;
    excelShape.Border.Fill.Style = eFillStyle.NoFill;
    excelShape.Fill.Style = eFillStyle.SolidFill;
    excelShape.Fill.Color = Color.White;
    excelShape.Fill.Transparancy = 100;
    excelShape.Font.UnderLine = eUnderLineType.Single;
    excelShape.Font.Color = Color.FromArgb(0, 0, 0);
    excelShape.Text = text;
    // Uses the same measurement as addSidebarLink but with 15 of padding instead of 30.
    excelShape.SetSize(TextRenderer.MeasureText(text, textMeasurer.font).Width + 15, 16);
    sidebarLinks.Add(new ValueTuple<bool, ExcelShape>(false, excelShape));
  }
}
