// Report.Export.Main: the workbook writer and the members its export files call. The export writes one workbook
// (consolidated) or a project overview workbook and one workbook per period (separated); each period has a progress
// sheet, a revisions sheet and a longest-paths sheet. Images (gauges, legend, icons, longest-path tiles) are rendered
// from WPF visuals on the dispatcher; the cells are written with EPPlus.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Da.Views;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using static Da.DelayCalculation;
using ComputeTileGeometryArgs = Da.Views.GanttControlGeometry.ComputeTileGeometryArgs;

namespace Da.Report.Export
{
public static partial class Main
{
    /// Adds to result the ids of ids that are also in others (the activities two driving paths share).
    internal static void addSharedActIds(IEnumerable<int> ids, IEnumerable<int> others, HashSet<int> result)
    {
        // Union then intersect: anything result already held that is not in others is removed as
        // well. An empty others leaves result empty.
        result.UnionWith(ids);
        result.IntersectWith(others);
    }

    /// Adds a PNG (rendered from a WPF visual) to the worksheet at a cell.
    internal static ExcelPicture addPngPicture(ExcelWorksheet ws, string name, Stream png, int row, int col)
    {
        // The stream was just written by a render and is left at its end. Image.FromStream reads
        // from the current position, so it is rewound first. This also lets the same stream be
        // added again on a later sheet.
        png.Position = 0;
        var picture = ws.Drawings.AddPicture(name, System.Drawing.Image.FromStream(png));
        // SetPosition takes 0-based row and column with pixel offsets, so 1-based (4, 3) anchors
        // the top-left corner on cell C4.
        picture.SetPosition(row - 1, 0, col - 1, 0);
        return picture;
    }

    /// Renders a WPF visual's content on the dispatcher into a new PNG stream.
    internal static MemoryStream renderOnDispatcher(Dispatcher dispatcher, Action<MemoryStream> render)
    {
        var stream = new MemoryStream();
        // Invoke is synchronous, so the stream is filled when it is returned; WPF visuals must be
        // rendered on the dispatcher's thread.
        dispatcher.Invoke(() => render(stream));
        return stream;
    }

    /// The report's period sheets are named "P{number} - {label}"; the table of contents links to them by these names.
    internal static string periodSheetName(Core.PeriodData period, string label) => $"P{period.periodNumber} - {label}";

    /// Saves the workbook at path; a file another process holds, a macro-less workbook saved as .xlsm (or one with
    /// macros as .xlsx) and any other failure are reported as their export errors.
    internal static FSharpValueOption<Core.ExportError> saveWorkbook(ExcelPackage package, string path, bool enableMacros)
    {
        string extension = Path.GetExtension(path).ToLowerInvariant();
        // The extension is checked before anything is written, so a mismatch never creates a file.
        // ToLowerInvariant lets ".XLSM" pass as ".xlsm".
        if (enableMacros && extension != ".xlsm")
            return FSharpValueOption<Core.ExportError>.NewValueSome(Core.ExportError.SaveAsFailedDueToExtensionNotXLSM);
        if (!enableMacros && extension != ".xlsx")
            return FSharpValueOption<Core.ExportError>.NewValueSome(Core.ExportError.SaveAsFailedDueToExtensionNotXLSX);
        try
        {
            // A workbook saved with macros needs a VBA project, so one is created if the package
            // has none yet.
            if (enableMacros && package.Workbook.VbaProject == null)
                package.Workbook.CreateVBAProject();
            package.SaveAs(new FileInfo(path));
            return FSharpValueOption<Core.ExportError>.ValueNone;
        }
        catch (Exception exn)
        {
            // EPPlus may wrap the IO exception, so the whole inner-exception chain is searched for
            // a sharing violation.
            bool locked = exceptionChain(exn).Any(e => IsSharingViolation.Instance.Invoke(e));
            return FSharpValueOption<Core.ExportError>.NewValueSome(locked ? Core.ExportError.SaveAsFailedLockedByOtherProcess : Core.ExportError.SaveAsFailedUnknown);
        }
    }

    /// The label of the first revision table a period links to (its revisions sheet).
    internal static FSharpValueOption<string> firstRevisionTableLabel(Core.PeriodData period) =>
        period.numScheduleRevisions > 0 ? FSharpValueOption<string>.NewValueSome("Revisions") : FSharpValueOption<string>.ValueNone;

    /// Writes the project overview sheet (the dataset, its target, a row per period with its dates, impacts and
    /// a link to its revisions) and the settings sheet into the package.
    internal static void writeOverviewWorksheets(ExcelPackage package, PartitionedDataset partitioned, Core.ReportData reportData,
        List<ReportUtils.PeriodRevisionInfo> revisionOutputs, bool includeProjectOverviewRevisions, Core.WorkbookPaths workbookPaths, CancellationToken token)
    {
        var overview = reportData.overview;
        var ws = package.Workbook.Worksheets.Add("Project Overview");
        ws.View.ShowGridLines = false;
        var tableDividerColor = System.Drawing.Color.FromArgb(0xee, 0xee, 0xee);
        // Row and column are refs so the writeSettingRow calls share one position. Row starts at 2
        // for the title in B2, and the settings start at row 4.
        var row = new FSharpRef<int>(2);
        var col = new FSharpRef<int>(2);
        ws.SetValue(row.contents, 2, overview.ProjectName);
        ws.Cells[row.contents, 2].Style.Font.Bold = true;
        ws.Cells[row.contents, 2].Style.Font.Size = 16f;
        row.contents += 2;
        writeSettingRow(ws, tableDividerColor, row, col, "Target", overview.TargetActivityId.IsSome ? overview.TargetActivityId.Value : "Project Finish");
        writeSettingRow(ws, tableDividerColor, row, col, "Start", formatReportDate(overview.StartDate));
        writeSettingRow(ws, tableDividerColor, row, col, "Finish", formatReportDate(overview.FinishDate));
        writeSettingRow(ws, tableDividerColor, row, col, "Periods", overview.PeriodCount);
        writeSettingRow(ws, tableDividerColor, row, col, "Periods with errors", overview.NumPeriodsWithErrors);
        writeSettingRow(ws, tableDividerColor, row, col, "Activities", overview.NumActivities);

        // the period table: its rows start at 24 (the period sheets' "Back to Overview" links point there)
        const int headerRow = 23;
        string[] headers = { "Period", "Start", "Finish", "Progress Impact (days)", "Revision Impact (days)", "Net Impact (days)", "Revisions" };
        for (int i = 0; i < headers.Length; i++)
            ws.SetValue(headerRow, 2 + i, headers[i]);
        // Headers span columns B to H, because 1 + 7 = 8.
        groupedColumns(true, System.Drawing.Color.FromArgb(0xe0, 0xe0, 0xe0)).Invoke(ws.Cells[headerRow, 2, headerRow, 1 + headers.Length]);
        var periods = reportData.periods.rawArrayUnsafe;
        for (int i = 0; i < periods.Length; i++)
        {
            token.ThrowIfCancellationRequested();
            var period = periods[i];
            // Rows are placed by diffId from row 24, so the period sheets' "Back to Overview"
            // links land on them.
            int r = 24 + period.diffId;
            ws.SetValue(r, 2, period.periodNumber);
            ws.SetValue(r, 3, formatReportDate(period.periodStart));
            ws.SetValue(r, 4, formatReportDate(period.periodFinish));
            ws.SetValue(r, 5, period.progressImpactDays);
            ws.SetValue(r, 6, period.revisionImpactDays);
            ws.SetValue(r, 7, period.netImpactDays);
            // Revision outputs are matched by loop index; with fewer outputs than periods, or no
            // nominal revisions, the cell shows "-".
            if (includeProjectOverviewRevisions && i < revisionOutputs.Count && revisionOutputs[i].numNominalRevisions > 0)
                ReportUtils.addRevisionsLink(ws, workbookPaths.GetPeriodPath(Core.WorkbookPathType.Relative, period), "Revisions",
                    revisionOutputs[i].numNominalRevisions, r, 8, period.periodNumber);
            else
                ReportUtils.addRevisionsLabel(ws, "-", r, 8);
            ws.Cells[r, 2, r, 8].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
            ws.Cells[r, 2, r, 8].Style.Border.Bottom.Color.SetColor(tableDividerColor);
        }

        writeSettingsWorksheet(partitioned, token, package.Workbook.Worksheets.Add("Settings"));
    }

    /// Writes a period's three sheets (progress, revisions, longest paths) into the package.
    internal static void writePeriodWorksheets(ExcelPackage package, Dispatcher dispatcher, PartitionedDataset partitioned,
        ScheduleInputsOutputsCache inputsOutputsCache, DpiScale dpiScale, Core.ReportData reportData, bool enableMacros, bool includeIntermediateLPs,
        ExportMode mode, double barScalar, Revisions.PrecomputedMetadata metadata, Stream plusIcon, Stream minusIcon, Stream periodSummaryTableLegend,
        CancellationToken token, Core.WorkbookPaths workbookPaths, Core.PeriodData period)
    {
        var revisionLabel = firstRevisionTableLabel(period);
        // Sheets are added in tab order: progress, revisions, longest paths. The period number
        // keeps the names unique within a consolidated workbook.
        exportProgressImpactsAsExcelWorksheet(dispatcher, partitioned, inputsOutputsCache, reportData, enableMacros, mode, barScalar, token)
            .Invoke(workbookPaths).Invoke(revisionLabel).Invoke(periodSummaryTableLegend).Invoke(period).Invoke(metadata)
            .Invoke(package.Workbook.Worksheets.Add(periodSheetName(period, "Progress Impacts")));
        exportRevisionsAsExcelWorksheet(dispatcher, partitioned, inputsOutputsCache, reportData, enableMacros, mode, barScalar, token)
            .Invoke(workbookPaths).Invoke(revisionLabel).Invoke(periodSummaryTableLegend).Invoke(period).Invoke(metadata)
            .Invoke(package.Workbook.Worksheets.Add(periodSheetName(period, "Revisions")));
        exportPeriodAsExcelWorksheet(dispatcher, partitioned, inputsOutputsCache, dpiScale, reportData, includeIntermediateLPs, token)
            .Invoke(workbookPaths).Invoke(revisionLabel).Invoke(10).Invoke(true).Invoke(new Stack<ComputeTileGeometryArgs>())
            .Invoke(plusIcon).Invoke(minusIcon).Invoke(period)
            .Invoke(package.Workbook.Worksheets.Add(periodSheetName(period, "Longest Paths")));
    }

    /// The project overview workbook of a separated export.
    internal static FSharpValueOption<Core.ExportError> exportOverviewWorkbook(Dispatcher dispatcher, PartitionedDataset partitioned, Core.ReportData reportData,
        int maxLongestPathFragments, bool enableMacros, bool includeProjectOverviewRevisions, bool includeProjectOverviewLPs,
        FSharpValueOption<string> exportPrefix, ExportMode mode, List<ReportUtils.PeriodRevisionInfo> revisionOutputs, CancellationToken token,
        FSharpFunc<int, Unit> reportProgress, Core.WorkbookPaths workbookPaths)
    {
        using var package = new ExcelPackage();
        writeOverviewWorksheets(package, partitioned, reportData, revisionOutputs, includeProjectOverviewRevisions, workbookPaths, token);
        reportProgress.Invoke(50);
        // Cancellation is checked before saving, so a cancelled export leaves no overview file.
        token.ThrowIfCancellationRequested();
        var result = saveWorkbook(package, workbookPaths.GetOverviewPath(Core.WorkbookPathType.Absolute), enableMacros);
        reportProgress.Invoke(100);
        return result;
    }

    /// A period's workbook of a separated export.
    internal static FSharpValueOption<Core.ExportError> exportPeriodWorkbook(Dispatcher dispatcher, PartitionedDataset partitioned, ScheduleInputsOutputsCache inputsOutputsCache,
        DpiScale dpiScale, Core.ReportData reportData, bool enableMacros, bool includeIntermediateLPs, FSharpValueOption<string> exportPrefix,
        ExportMode mode, double barScalar,
        FSharpFunc<Core.WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<Core.PeriodData, FSharpFunc<int, FSharpFunc<int, FSharpFunc<List<ValueTuple<bool, ExcelShape>>, FSharpFunc<ExcelWorksheet, Unit>>>>>>>> buildPeriodTableOfContents,
        Revisions.PrecomputedMetadata metadata, byte[] plusIcon, byte[] minusIcon, byte[] periodSummaryTableLegend,
        List<ReportUtils.PeriodRevisionInfo> revisionOutputs, CancellationToken token, FSharpFunc<int, Unit> reportProgress,
        Core.WorkbookPaths workbookPaths, Core.PeriodData period)
    {
        using var package = new ExcelPackage();
        writePeriodWorksheets(package, dispatcher, partitioned, inputsOutputsCache, dpiScale, reportData, enableMacros, includeIntermediateLPs,
            mode, barScalar, metadata, new MemoryStream(plusIcon), new MemoryStream(minusIcon), new MemoryStream(periodSummaryTableLegend),
            token, workbookPaths, period);
        reportProgress.Invoke(50);
        // A cancelled period step writes no file.
        token.ThrowIfCancellationRequested();
        var result = saveWorkbook(package, workbookPaths.GetPeriodPath(Core.WorkbookPathType.Absolute, period), enableMacros);
        reportProgress.Invoke(100);
        return result;
    }

    /// The plus and minus icons and the period table legend, rendered on the dispatcher.
    internal static (MemoryStream plus, MemoryStream minus, MemoryStream legend) renderExportImages(Dispatcher dispatcher, bool showNearCritical)
    {
        // The images are rendered once and reused by every sheet.
        var icons = dispatcher.Invoke(() => RenderPlusCrossIcons.Invoke());
        var legend = new MemoryStream();
        dispatcher.Invoke(() => new RenderPeriodTableLegend(showNearCritical, legend).Invoke());
        return (icons.plusStream, icons.crossStream, legend);
    }

    /// Writes the overview workbook and a workbook per period into the directory, in parallel; the most important
    /// error of those that failed (the others are cancelled).
    internal static FSharpValueOption<Core.ExportError> exportSeparatedWorkbooks(Dispatcher dispatcher, CancellationToken token,
        FSharpFunc<int, Unit> reportProgressPercent, Types.DatabaseMetadata database, Guid datasetId, PartitionedDataset partitioned,
        bool showNearCritical, ScheduleInputsOutputsCache inputsOutputsCache, DpiScale dpiScale, Core.ReportData reportData,
        int maxLongestPathFragments, bool enableMacros, bool includeProjectOverviewRevisions, bool includeProjectOverviewLPs,
        bool includeIntermediateLPs, FSharpValueOption<string> exportPrefix, ExportMode mode, double barScalar,
        FSharpFunc<Core.WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<Core.PeriodData, FSharpFunc<int, FSharpFunc<int, FSharpFunc<List<ValueTuple<bool, ExcelShape>>, FSharpFunc<ExcelWorksheet, Unit>>>>>>>> buildPeriodTableOfContents,
        Revisions.PrecomputedMetadata metadata, string directory, Unit unitVar)
    {
        try
        {
            // The listing is only a probe that the directory can be read. Any failure ends the
            // export before anything is rendered or written.
            Directory.GetFiles(directory);
        }
        catch (Exception)
        {
            return FSharpValueOption<Core.ExportError>.NewValueSome(Core.ExportError.DirectoryOverwriteScanFailed);
        }

        var workbookPaths = new DirectoryWorkbookPaths { enableMacros = enableMacros, exportPrefix = exportPrefix, directory = directory };
        var (plus, minus, legend) = renderExportImages(dispatcher, showNearCritical);
        var periods = reportData.periods.rawArrayUnsafe;
        // Key 0 is the overview step and each period is keyed by its number; every entry starts at
        // 0 so the mean covers all steps from the start.
        var percentCompleteByFuncIndex = new Dictionary<int, double> { [0] = 0.0 };
        foreach (var period in periods)
            percentCompleteByFuncIndex[period.periodNumber] = 0.0;
        // A step can cancel its siblings through this linked source; cancelling it does not cancel
        // the caller's token.
        using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(token);
        const double a = 10.0, b = 100.0;
        var steps = new List<FSharpFunc<Unit, FSharpValueOption<Core.ExportError>>>
        {
            new ExportOverviewWorkbookStep(dispatcher, reportProgressPercent, partitioned, reportData, maxLongestPathFragments, enableMacros, includeProjectOverviewRevisions,
                includeProjectOverviewLPs, exportPrefix, mode, metadata.revisionOutputs, percentCompleteByFuncIndex, a, b, linkedCts, workbookPaths),
        };
        foreach (var period in periods)
            steps.Add(new ExportPeriodWorkbookStep(dispatcher, reportProgressPercent, partitioned, inputsOutputsCache, dpiScale, reportData, enableMacros,
                includeIntermediateLPs, exportPrefix, mode, barScalar, buildPeriodTableOfContents, metadata, plus.ToArray(), minus.ToArray(), legend.ToArray(),
                metadata.revisionOutputs, percentCompleteByFuncIndex, a, b, linkedCts, workbookPaths, period));
        FSharpValueOption<Core.ExportError>[] results;
        try
        {
            results = ArrayModule.Parallel.Map(RunExportStep.Instance, steps.ToArray());
        }
        catch (AggregateException) when (linkedCts.IsCancellationRequested)
        {
            results = Array.Empty<FSharpValueOption<Core.ExportError>>();
        }
        var errors = results.Select(r => ToExportErrorOption.Instance.Invoke(r)).Where(e => e != null).Select(e => e.Value).ToArray();
        return errors.Length == 0
            ? FSharpValueOption<Core.ExportError>.ValueNone
            : FSharpValueOption<Core.ExportError>.NewValueSome(errors.MaxBy(e => ExportErrorCode.Instance.Invoke(e)));
    }

    /// Writes the overview and every period's sheets into one workbook at path.
    internal static FSharpValueOption<Core.ExportError> exportConsolidated(Dispatcher dispatcher, CancellationToken token,
        FSharpFunc<int, Unit> reportProgressPercent, Types.DatabaseMetadata database, Guid datasetId, PartitionedDataset partitioned,
        bool showNearCritical, ScheduleInputsOutputsCache inputsOutputsCache, DpiScale dpiScale, Core.ReportData reportData,
        int maxLongestPathFragments, bool enableMacros, bool includeProjectOverviewRevisions, bool includeProjectOverviewLPs,
        bool includeIntermediateLPs, FSharpValueOption<string> exportPrefix, ExportMode mode, double barScalar,
        FSharpFunc<Core.WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<Core.PeriodData, FSharpFunc<int, FSharpFunc<int, FSharpFunc<List<ValueTuple<bool, ExcelShape>>, FSharpFunc<ExcelWorksheet, Unit>>>>>>>> buildPeriodTableOfContents,
        Revisions.PrecomputedMetadata metadata, string path)
    {
        var workbookPaths = new ConsolidatedWorkbookPaths { path = path, fileName = Path.GetFileName(path) };
        var (plus, minus, legend) = renderExportImages(dispatcher, showNearCritical);
        using var package = new ExcelPackage();
        writeOverviewWorksheets(package, partitioned, reportData, metadata.revisionOutputs, includeProjectOverviewRevisions, workbookPaths, token);
        var periods = reportData.periods.rawArrayUnsafe;
        for (int i = 0; i < periods.Length; i++)
        {
            // A cancelled consolidated export returns no error and writes no file; the package is
            // disposed unsaved.
            if (token.IsCancellationRequested)
                return FSharpValueOption<Core.ExportError>.ValueNone;
            // The same plus, minus and legend streams serve every period; addPngPicture rewinds
            // them before each use.
            writePeriodWorksheets(package, dispatcher, partitioned, inputsOutputsCache, dpiScale, reportData, enableMacros, includeIntermediateLPs,
                mode, barScalar, metadata, plus, minus, legend, token, workbookPaths, periods[i]);
            // Integer division; with 3 periods this reports 36, 63 and 90, then 100 after saving.
            reportProgressPercent.Invoke(10 + 80 * (i + 1) / Math.Max(1, periods.Length));
        }
        var result = saveWorkbook(package, path, enableMacros);
        reportProgressPercent.Invoke(100);
        return result;
    }

    /// A period's progress sheet (isProgressSheet) or revisions sheet: the table of contents, the push/pull gauges
    /// and the progress table, or the period's revision tables with their counts.
    internal static void writeProgressOrRevisionsSheet(Dispatcher dispatcher, PartitionedDataset partitioned, ScheduleInputsOutputsCache inputsOutputsCache,
        Core.ReportData reportData, bool enableMacros, ExportMode mode, double barScalar, CancellationToken token, bool isProgressSheet,
        Core.WorkbookPaths workbookPaths, FSharpValueOption<string> firstRevTableLabel, Stream periodSummaryTableLegend, Core.PeriodData period,
        Revisions.PrecomputedMetadata metadata, ExcelWorksheet ws)
    {
        token.ThrowIfCancellationRequested();
        ws.View.ShowGridLines = false;
        // Rows above 12 hold the title (C2), the gauge (C4) and the legend (C8).
        const int firstTableRow = 12;
        // Section index 0 is the progress sheet and 1 the revisions sheet; the longest-paths sheet
        // uses 2.
        tableOfContentsLevel(workbookPaths, firstRevTableLabel, firstTableRow, period, isProgressSheet ? 0 : 1, 220, new List<(bool, ExcelShape)>()).Invoke(ws);
        ws.SetValue(2, 3, $"Period {period.periodNumber}: {formatReportDate(period.periodStart)} to {formatReportDate(period.periodFinish)}");
        ws.Cells[2, 3].Style.Font.Bold = true;
        if (isProgressSheet)
        {
            // Only the positive part of the impact counts as delay and only the negative part as
            // recovery. Math.Round rounds halves to even, so 4.5 gives 4 and -2.6 gives -3.
            int progressDelay = (int)Math.Round(Math.Max(0.0, period.progressImpactDays));
            int progressRecovery = (int)Math.Round(Math.Min(0.0, period.progressImpactDays));
            var gauge = renderOnDispatcher(dispatcher, stream => new RenderProgressGauge(barScalar, progressDelay, progressRecovery, stream).Invoke());
            addPngPicture(ws, "progressGauge", gauge, 4, 3);
            addPngPicture(ws, "periodTableLegend", periodSummaryTableLegend, 8, 3);
            string[] headers = { "Activity ID", "Activity Name", "Progress (days)", "Critical" };
            for (int i = 0; i < headers.Length; i++)
                ws.SetValue(firstTableRow, 3 + i, headers[i]);
            groupedColumns(true, System.Drawing.Color.FromArgb(0xe0, 0xe0, 0xe0)).Invoke(ws.Cells[firstTableRow, 3, firstTableRow, 2 + headers.Length]);
            int row = firstTableRow + 1;
            foreach (var entry in period.progressTableEntries)
            {
                ws.SetValue(row, 3, entry.ActivityCode);
                ws.SetValue(row, 4, entry.ActivityName);
                ws.SetValue(row, 5, entry.Progress);
                ws.SetValue(row, 6, entry.IsCritical ? "Yes" : "");
                row++;
            }
        }
        else
        {
            var revisions = metadata.revisionOutputs[period.diffId];
            ws.SetValue(firstTableRow, 3, "Revision Table");
            ws.SetValue(firstTableRow, 4, "Revisions");
            groupedColumns(true, System.Drawing.Color.FromArgb(0xe0, 0xe0, 0xe0)).Invoke(ws.Cells[firstTableRow, 3, firstTableRow, 4]);
            var row = new FSharpRef<int>(firstTableRow + 1);
            // Tables are written in key order so the sheet's row order does not depend on
            // dictionary order.
            foreach (var table in revisions.tables.Keys.OrderBy(t => t))
            {
                string label = table.ToString();
                ws.SetValue(row.contents, 3, label);
                addRevisionTableLink(workbookPaths, ws, period, row, revisions, table, label, 4);
                row.contents++;
            }
        }
    }

    /// Renders one driving path's tile: its activities as bars in their lanes (the y coordinates computeActYCoordinate gives), over the
    /// path's dates; none for a path without activities.
    internal static ValueTuple<FSharpValueOption<List<ValueTuple<MemoryStream, int>>>, ComputeTileGeometryArgs> renderPathTile(PartitionedDataset partitioned,
        ScheduleInputsOutputsCache inputsOutputsCache, DpiScale dpiScale, DateTime baseDate, Simulation.DiffSimulation simulation,
        Dictionary<int, int>[] pathActIndexLookups, List<int>[] actYCoordinateLookups, LaneShadingProfile[] laneShadingProfiles, Matrix ISToRS,
        Matrix RSToIS, int idx, Core.DrivingPathInfo path, ComputeTileGeometryArgs tileCgArgs, Unit unitVar)
    {
        const double laneHeight = 18.0, width = 330.0;
        var acts = path.Activities;
        var yCoords = actYCoordinateLookups[idx];
        // Without y coordinates each activity gets its own lane; otherwise the highest lane index
        // plus one, so coordinates [0, 2, 1] give 3 lanes.
        int lanes = yCoords.Count == 0 ? acts.Length : yCoords.Max() + 1;
        // ISToRS maps minutes since baseDate onto the tile's x axis.
        var start = ISToRS.Transform(new Point((path.Start - baseDate).TotalMinutes, 0.0)).X;
        var finish = ISToRS.Transform(new Point((path.Finish - baseDate).TotalMinutes, 0.0)).X;
        var visual = new DrawingVisual();
        using (var dc = visual.RenderOpen())
        {
            // Lanes beyond the available shading profiles are left unshaded.
            for (int lane = 0; lane < lanes && lane < laneShadingProfiles.Length; lane++)
                dc.DrawRectangle(new SolidColorBrush(laneShadingProfiles[lane].background), null, new Rect(0.0, lane * laneHeight, width, laneHeight));
            for (int i = 0; i < acts.Length; i++)
            {
                double y = (i < yCoords.Count ? yCoords[i] : i) * laneHeight;
                var brush = acts[i].sharedWithPrevious || acts[i].sharedWithNext ? Brushes.SteelBlue : Brushes.IndianRed;
                // Bars are inset 3 units top and bottom (12 tall in an 18 lane), start no further
                // left than 0, and are at least 2 wide so a zero-length span still shows.
                dc.DrawRectangle(brush, null, new Rect(Math.Max(0.0, start), y + 3.0, Math.Max(2.0, finish - start), laneHeight - 6.0));
            }
        }
        // At least 1 so the bitmap has a positive height even with no lanes. The height returned
        // with the tile stays in device-independent units.
        int height = Math.Max(1, (int)Math.Ceiling(lanes * laneHeight));
        // The pixel size is scaled by DPI: 330 wide at a scale of 1.5 is 495 pixels.
        var bitmap = new RenderTargetBitmap((int)Math.Ceiling(width * dpiScale.DpiScaleX), (int)Math.Ceiling(height * dpiScale.DpiScaleY),
            dpiScale.PixelsPerInchX, dpiScale.PixelsPerInchY, PixelFormats.Pbgra32);
        bitmap.Render(visual);
        var encoder = new PngBitmapEncoder();
        encoder.Frames.Add(BitmapFrame.Create(bitmap));
        var stream = new MemoryStream();
        encoder.Save(stream);
        var tiles = new List<ValueTuple<MemoryStream, int>> { (stream, height) };
        return (FSharpValueOption<List<ValueTuple<MemoryStream, int>>>.NewValueSome(tiles), tileCgArgs);
    }

    /// The table of contents of a period sheet (Export.cs hands it to the writers).
    internal static class BuildPeriodTableOfContentsFunc
    {
        static FSharpFunc<A, B> F<A, B>(Func<A, B> f) => FuncConvert.FromFunc(f);

        internal static readonly FSharpFunc<Core.WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<Core.PeriodData, FSharpFunc<int, FSharpFunc<int, FSharpFunc<List<ValueTuple<bool, ExcelShape>>, FSharpFunc<ExcelWorksheet, Unit>>>>>>>> Instance =
            F((Core.WorkbookPaths workbookPaths) => F((FSharpValueOption<string> label) => F((int firstTableRow) => F((Core.PeriodData period) =>
                F((int sectionIdx) => F((int width) => F((List<ValueTuple<bool, ExcelShape>> links) =>
                    tableOfContentsLevel(workbookPaths, label, firstTableRow, period, sectionIdx, width, links))))))));
    }

    /// A period's longest-paths sheet: the driving paths side by side (the middle ones left out when there are more
    /// than maxNumPaths), each with its activities, the rendered tiles, and links to the paths' columns.
    internal sealed partial class WriteLongestPathsSheet
    {
        public override Unit Invoke(Stream plusIcon, Stream minusIcon, Core.PeriodData period, ExcelWorksheet ws)
        {
            token.ThrowIfCancellationRequested();
            ws.View.ShowGridLines = false;
            var (paths, shownBefore, hidden) =
                period.drivingPaths.Length > maxNumPaths && maxNumPaths >= 2 ? hideMiddlePaths(maxNumPaths, period, null)
                : period.drivingPaths.Length > 3 && !includeIntermediateLPs ? dropIntermediatePaths(period, null)
                : (period.drivingPaths, FSharpValueOption<int>.ValueNone, FSharpValueOption<ValueTuple<string, int, int, string, int>>.ValueNone);
            tableOfContentsLevel(workbookPaths, firstRevTableLabel, 4, period, 2, 220, new List<(bool, ExcelShape)>()).Invoke(ws);
            var network = partitioned.unified.schedule.revisionData;
            var after = partitioned.customized.diffs.rawArrayUnsafe[period.diffId].after;
            // Maps each actId to its index within its path; an actId listed twice in one path
            // makes ToDictionary throw.
            var lookups = paths.Select(p => p.Activities.Select((a, i) => (a.actId, i)).ToDictionary(x => x.actId, x => x.i)).ToArray();
            var yLookups = paths.Select(_ => new List<int>()).ToArray();
            if (alignVertically)
                for (int p = 0; p < paths.Length; p++)
                    for (int i = yLookups[p].Count; i < paths[p].Activities.Length; i = Math.Max(i + 1, yLookups[p].Count))
                        computeActYCoordinate(paths, lookups, yLookups, p, 0, paths[p].Activities[i].actId);
            var links = new List<(bool, ExcelShape)>();
            using var textMeasurer = new Core.TextMeasurer("Segoe UI", 9f);
            for (int p = 0; p < paths.Length; p++)
            {
                // Each path takes two columns (C, E, G, ...); its link goes in the second.
                int col = 3 + 2 * p;
                var path = paths[p];
                ws.SetValue(3, col, path.Name);
                ws.Cells[3, col].Style.Font.Bold = true;
                var fragment = path.Activities.Select(a => new ValueTuple<string, string>(network._activityCodes.rawArrayUnsafe[a.actId],
                    network._strings.rawArrayUnsafe[after.activityName.rawArrayUnsafe[a.actId]])).ToArray();
                makeFragmentsWriter(System.Drawing.Color.Gray, System.Drawing.Color.DimGray, new List<OfficeOpenXml.Style.ExcelRichText>(),
                    new List<OfficeOpenXml.Style.ExcelRichText>(), Core.NumPaths.NewCount(1), new[] { fragment }).Invoke(ws.Cells[5, col]);
                addLongestPathLink(ws, textMeasurer, links, path.Name, col, col + 1);
                // The note on hidden paths is written above only the column at index shownBefore.
                if (shownBefore.IsSome && hidden.IsSome && p == shownBefore.Value)
                    ws.SetValue(4, col, $"{hidden.Value.Item3} paths between {hidden.Value.Item1} and {hidden.Value.Item4} not shown");
            }
            addPngPicture(ws, "plusIcon", plusIcon, 2, 3);
            addPngPicture(ws, "minusIcon", minusIcon, 2, 4);
            // F# unit is represented as null.
            return null;
        }
    }

    /// ProgressImpactsCancellationArgClosure: exportProgressImpactsAsExcelWorksheet curried on the cancellation token, its streams widened to memory streams.
    internal sealed partial class ProgressImpactsCancellationArgClosure
    {
        public override FSharpFunc<Core.WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<MemoryStream, FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>>>> Invoke(CancellationToken token) =>
            new ProgressImpactsWorkbookPathsArgClosure(exportProgressImpactsAsExcelWorksheet(dispatcher, partitioned, inputsOutputsCache, reportData, enableMacros, mode, barScalar, token));
    }

    /// A part of the export reports its percent done; the whole's is the mean of the parts' mapped onto [a, b].
    internal sealed partial class ReportSubProgress
    {
        public override Unit Invoke(int percent)
        {
            double mean;
            lock (percentCompleteByFuncIndex)
            {
                percentCompleteByFuncIndex[index] = percent / 100.0;
                mean = percentCompleteByFuncIndex.Values.Average();
            }
            // Example with a=10, b=100: the overview done (1.0), one of three periods at 0.5 and
            // two at 0 gives a mean of 1.5/4 = 0.375, so 10 + 90 * 0.375 = 43.75, which rounds to
            // 44.
            return reportProgressPercent.Invoke((int)Math.Round(a + (b - a) * mean));
        }
    }

    /// The fields of the stream-widening closure of exportPeriodAsExcelWorksheet (R3 holds its Invoke).
    internal sealed partial class PlusIconArgClosure
    {
        public FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<Core.PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>> clo6;

        internal PlusIconArgClosure(FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<Core.PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>> clo6)
        {
            this.clo6 = clo6;
        }
    }

    /// Widens a function of a stream to one of a memory stream.
    internal sealed class MinusIconArgClosure : FSharpFunc<MemoryStream, FSharpFunc<Core.PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>
    {
        public FSharpFunc<Stream, FSharpFunc<Core.PeriodData, FSharpFunc<ExcelWorksheet, Unit>>> clo7;

        internal MinusIconArgClosure(FSharpFunc<Stream, FSharpFunc<Core.PeriodData, FSharpFunc<ExcelWorksheet, Unit>>> clo7)
        {
            this.clo7 = clo7;
        }

        public override FSharpFunc<Core.PeriodData, FSharpFunc<ExcelWorksheet, Unit>> Invoke(MemoryStream stream) => clo7.Invoke(stream);
    }

    /// The fields of the push/pull gauge renderer (Main.Sheets.cs holds its constructor and Invoke).
    internal sealed partial class RenderProgressGauge
    {
        public double barScalar;
        public int progressDelay;
        public int progressRecovery;
        public MemoryStream stream;
    }
}
}

namespace Da
{
    public static partial class Helpers
    {
        /// A P6-style date: "dd-MMM-yy" at midnight, with the time otherwise.
        public static string getP6DateOrDateTimeString(DateTime date) =>
            date.TimeOfDay == TimeSpan.Zero ? date.ToString("dd-MMM-yy") : date.ToString("dd-MMM-yy HH:mm");

        /// "1 day" or "n days".
        public static string getDaysString(int days) => days == 1 ? "1 day" : $"{days} days";
    }
}

namespace Da.Report
{
    public static partial class Core
    {
        /// The Excel letters of a 1-based column number.
        public static string colNumberToLabel(int col)
        {
            string label = "";
            // Bijective base 26 with no zero digit: 1 is A, 26 is Z, 27 is AA. For 28, (28 - 1) %
            // 26 = 1 gives B, then n = 27 / 26 = 1 gives A, so "AB". A column of 0 or less gives
            // "".
            for (int n = col; n > 0; n = (n - 1) / 26)
                label = (char)('A' + (n - 1) % 26) + label;
            return label;
        }
    }
}
