/*
 * Builds parts of an Excel report export with EPPlus and WPF: a table-of-contents drawing block
 * per period with a "Back to Overview" hyperlink cell, PNG images of chart controls rendered
 * offscreen, and cell styling and rich text for grouped headers and path lists. The worksheet and
 * range builders return F# functions, so callers apply them later; each returns null as F# unit.
 * The table-of-contents builder threads one mutable vertical cursor through the section helpers
 * and sizes its background from where that cursor ends. The path header fills caller-supplied
 * lists with rich-text runs, styles them, then empties them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Core;
using Da.Shared;
using Da.Views;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using OfficeOpenXml.Style;
using Color = System.Drawing.Color;
using Border = System.Windows.Controls.Border;


namespace Da.Report.Export
{
    [AutoOpen]
    public static partial class Main
    {
        /// <summary>
        /// Returns a function that draws one period's table-of-contents block. periodSectionIdx
        /// picks which of the three sections (0, 1 or 2) is drawn with its full worksheet links;
        /// the other two get a single link each.
        /// </summary>
        internal static FSharpFunc<ExcelWorksheet, Unit> tableOfContentsLevel(
            Core.WorkbookPaths workbookPaths,
            FSharpValueOption<string> firstRevisionTableLabel,
            int firstTableRow,
            Core.PeriodData period,
            int periodSectionIdx,
            int width,
            List<(bool, ExcelShape)> worksheetLinks) =>
        FuncConvert.FromFunc<ExcelWorksheet, Unit>(ws =>
        {
            var groupShapes = new List<ExcelShape>();

            // Level background
            var tocShadow = ws.Drawings.AddShape("tableOfContentsBorder", eShapeStyle.Rect);
            // The background starts at the same origin as the label strip, (90, 10), but its size
            // is set only near the end, once the total height is known.
            tocShadow.EditAs = OfficeOpenXml.Drawing.eEditAs.Absolute;
            tocShadow.Border.Fill.Style = eFillStyle.NoFill;
            tocShadow.Fill.Style = eFillStyle.SolidFill;
            tocShadow.Fill.Color = Color.FromArgb(238, 238, 238);
            tocShadow.SetPosition(90, 10);

            var tocLabelShadow = ws.Drawings.AddShape("periodLabelBorder", eShapeStyle.Rect);
            tocLabelShadow.EditAs = OfficeOpenXml.Drawing.eEditAs.Absolute;
            tocLabelShadow.Border.Fill.Style = eFillStyle.NoFill;
            tocLabelShadow.Fill.Style = eFillStyle.SolidFill;
            tocLabelShadow.Fill.Color = Color.FromArgb(224, 224, 224);
            tocLabelShadow.SetPosition(90, 10);
            // A 28-pixel header strip; the label text below sits inside it, inset 6 down and 6
            // right, and 40 narrower.
            tocLabelShadow.SetSize(width, 28);
            groupShapes.Add(tocLabelShadow);

            // Period label
            var tocLabel = ws.Drawings.AddShape("periodLabel", eShapeStyle.Rect);
            tocLabel.EditAs = OfficeOpenXml.Drawing.eEditAs.Absolute;
            tocLabel.Border.Fill.Style = eFillStyle.NoFill;
            tocLabel.Fill.Style = eFillStyle.NoFill;
            tocLabel.Font.Color = Color.FromArgb(0, 0, 0);
            tocLabel.Text = $"Period {period.periodNumber}";
            tocLabel.SetPosition(96, 16);
            tocLabel.SetSize(width - 40, 16);
            groupShapes.Add(tocLabel);

            // Controls
            var fy = new FSharpRef<int>(118);

            // Revision Log Control
            if (periodSectionIdx == 0)
            {
                addTocSectionWithLinks(width, worksheetLinks, ws, groupShapes, fy, 0);
            }
            else
            {
                addTocSectionLink(firstRevisionTableLabel, period, width, ws, groupShapes, fy, 0);
            }

            // Issues & Challenges Log Control
            if (periodSectionIdx == 1)
            {
                addTocSectionWithLinks(width, worksheetLinks, ws, groupShapes, fy, 1);
            }
            else
            {
                addTocSectionLink(firstRevisionTableLabel, period, width, ws, groupShapes, fy, 1);
            }

            // Appendix (Revision Log) Control
            if (periodSectionIdx == 2)
            {
                addTocSectionWithLinks(width, worksheetLinks, ws, groupShapes, fy, 2);
            }
            else
            {
                addTocSectionLink(firstRevisionTableLabel, period, width, ws, groupShapes, fy, 2);
            }

            fy.Value += periodSectionIdx == 2 ? 6 : 6;

            // Height runs from the block's top at 90 down to the cursor; for example, a cursor of
            // 250 gives a 160-pixel background.
            tocShadow.SetSize(width, fy.Value - 90);

            // Create a group of all components in the table of contents level

            // Back button
            var cell = periodSectionIdx == 2 ? ws.Cells[2, 1] : ws.Cells[firstTableRow - 1, 1];
            // The target row is offset by the period's diffId, so a diffId of 3 points at row 27
            // of the overview sheet.
            var link = $"{Core.colNumberToLabel(6)}{24 + period.diffId}";
            // The HYPERLINK target puts the relative overview workbook path in brackets, followed
            // by the quoted sheet name and the cell address.
            cell.Formula = $"HYPERLINK(\"[{workbookPaths.GetOverviewPath(Core.WorkbookPathType.Relative)}]'Project Overview'!{link}\",\"⮜ Back to Overview\")";
            // Underline and colour are set here so the link cell shows plain dark-grey text.
            cell.Style.Font.UnderLine = false;
            cell.Style.Font.Color.SetColor(Color.FromArgb(51, 51, 51));
            cell.Style.VerticalAlignment = ExcelVerticalAlignment.Bottom;
            cell.Style.Indent = 1;

            // Null stands for F# unit, the result type of the returned function.
            return null;
        });

        /// <summary>
        /// Lays out the chart offscreen at a fixed 1736×360 and encodes it as a PNG into the given
        /// stream. At 96 DPI one layout unit is one pixel.
        /// </summary>
        internal static void renderCurCumChart(Core.ReportData reportData, MemoryStream stream)
        {
            var chart = new CurCumChart
            {
                Data = reportData.overview.ProjectFinishIntervals,
                SeriesMode = reportData.overview.ProjectFinishChartSeriesMode,
                XAxisMode = reportData.overview.ProjectFinishChartXAxisMode,
                ChartLeftMargin = 67,
                ChartRightMargin = 70,
            };

            // Measure, Arrange and UpdateLayout must run before Render; an element that was never
            // laid out has no size and renders nothing.
            chart.Measure(new Size(1736, 360));
            chart.Arrange(new Rect(new Size(1736, 360)));
            chart.UpdateLayout();

            var bitmap = new RenderTargetBitmap(1736, 360, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
            bitmap.Render(chart);

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);
        }

        /// <summary>
        /// Stacks the impact chart above a timescale for the period and renders the pair to PNG at
        /// 1520 pixels wide, with a height that comes from layout.
        /// </summary>
        internal static void renderImpactChart(Core.PeriodData period, MemoryStream stream)
        {
            var impactChart = new ImpactChart
            {
                Data = period.impactChartData,
                ChartStartOffsetX = 76,
                ChartFinishOffsetX = 82,
                UseLayoutRounding = true,
                SnapsToDevicePixels = true,
                Margin = new Thickness(0, 6, 0, 5),
            };
            impactChart.Height = 150;

            var background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(252, 252, 252));
            var borderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(238, 238, 238));

            var border = new Border
            {
                Background = background,
                BorderBrush = borderBrush,
                BorderThickness = new Thickness(0, 5, 0, 0),
                Margin = new Thickness(0, 2, 0, 0),
            };
            border.Child = impactChart;

            var timescaleRange = new TimescaleRange(period.periodStart, period.periodFinish);
            var timescale = new TimescaleControl
            {
                Range = timescaleRange,
                RangeStartOffset = 76,
                RangeFinishOffset = 82,
                InvertRows = true,
                PrimaryRowHeightFraction = 0.4,
                Margin = new Thickness(0, 2, 0, 0),
            };

            var panel = new StackPanel { Orientation = Orientation.Vertical };
            panel.Children.Add(border);
            panel.Children.Add(timescale);

            // Measuring with infinite height lets the panel report its natural height, and Arrange
            // then uses that height.
            panel.Measure(new Size(1520, double.PositiveInfinity));
            panel.Arrange(new Rect(new Size(1520, panel.DesiredSize.Height)));
            panel.UpdateLayout();

            // Ceiling rounds a fractional layout height up, so the last partial pixel row is kept
            // rather than cut off.
            var bitmap = new RenderTargetBitmap(1520, (int)Math.Ceiling(panel.ActualHeight), 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
            bitmap.Render(panel);

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);
        }

        /// <summary>
        /// Two-digit day, abbreviated month, two-digit year and 24-hour time; the month name
        /// follows the current culture.
        /// </summary>
        internal static string formatReportDate(DateTime date) => date.ToString("dd-MMM-yy HH:mm");

        #region Sections

        /// <summary>
        /// Returns a styling function for a header range. Medium white borders on all four sides
        /// leave visible gaps between adjacent filled cells.
        /// </summary>
        internal static FSharpFunc<OfficeOpenXml.ExcelRange, Unit> groupedColumns(bool setHorizontalAlignment, Color background) =>
        FuncConvert.FromFunc<OfficeOpenXml.ExcelRange, Unit>(headers =>
        {
            if (setHorizontalAlignment)
            {
                headers.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            }

            headers.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            headers.Style.Fill.PatternType = ExcelFillStyle.Solid;
            headers.Style.Fill.BackgroundColor.SetColor(background);
            headers.Style.Font.Color.SetColor(Color.Black);
            headers.Style.Border.Left.Style = ExcelBorderStyle.Medium;
            headers.Style.Border.Left.Color.SetColor(Color.White);
            headers.Style.Border.Top.Style = ExcelBorderStyle.Medium;
            headers.Style.Border.Top.Color.SetColor(Color.White);
            headers.Style.Border.Right.Style = ExcelBorderStyle.Medium;
            headers.Style.Border.Right.Color.SetColor(Color.White);
            headers.Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
            headers.Style.Border.Bottom.Color.SetColor(Color.White);

            return null;
        });

        /// <summary>
        /// Returns a function that writes every path fragment into one wrapped rich-text cell. The
        /// two lists collect runs during the write so they can be styled afterwards.
        /// </summary>
        internal static FSharpFunc<OfficeOpenXml.ExcelRange, Unit> pathsHeader(
            Color medGrayColor,
            Color medDarkGrayColor,
            List<ExcelRichText> fragmentStringPathNumRichTexts,
            List<ExcelRichText> fragmentStringActIdRichTexts,
            Core.NumPaths totalNumFragments,
            ValueTuple<string, string>[][] fragments) =>
        FuncConvert.FromFunc<OfficeOpenXml.ExcelRange, Unit>(cell =>
        {
            cell.IsRichText = true;
            cell.Style.WrapText = true;
            cell.Style.Font.Size = 10f;

            foreach (var fragmentIdx in Enumerable.Range(0, fragments.Length))
            {
                // Tag 1 means an unbounded count and is treated as int.MaxValue; Tag 0 carries the
                // count in Item. The "Path n of m" prefix appears only when there is more than one
                // path.
                var numPaths = totalNumFragments.Tag == 1 ? int.MaxValue : totalNumFragments.Item;

                if (numPaths > 1)
                {
                    // Counts under 100 are shown as they are; 100 or more, or the unbounded tag,
                    // shows "100+". For example, 250 becomes "100+" and 5 becomes "5".
                    var fragmentString = totalNumFragments.Tag == 0 && totalNumFragments.Item < 100 ? $"{totalNumFragments.Item}" : $"100+";

                    if (fragmentIdx == 0)
                    {
                        fragmentStringPathNumRichTexts.Add(
                            cell.RichText.Add($"Path {fragmentIdx + 1} of {fragmentString}: "));
                    }
                    else
                    {
                        // Later paths start after a blank line; the WrapText set above makes the
                        // line breaks visible.
                        fragmentStringPathNumRichTexts.Add(
                            cell.RichText.Add($"\n\nPath {fragmentIdx + 1} of {fragmentString}: "));
                    }
                }

                var fragment = fragments[fragmentIdx];
                var fragmentLength = fragment.Length;
                // Each activity becomes a bracketed Item1 run followed by Item2, with " ▸ "
                // between activities, giving for example "[A1] Start ▸ [A2] Finish".
                for (var activityIdx = 0; activityIdx < fragmentLength; activityIdx++)
                {
                    var activity = fragment[activityIdx];
                    fragmentStringActIdRichTexts.Add(cell.RichText.Add($"[{activity.Item1}]"));
                    cell.RichText.Add(activityIdx < fragmentLength - 1 ? $" {activity.Item2} ▸ " : $" {activity.Item2}");
                }
            }

            // Styling runs only after all runs are added. Clearing the lists afterwards keeps a
            // later call from restyling runs that belong to this cell.
            fragmentStringPathNumRichTexts.ForEach(richText =>
            {
                richText.Color = medDarkGrayColor;
                richText.Bold = true;
            });
            fragmentStringPathNumRichTexts.Clear();

            fragmentStringActIdRichTexts.ForEach(richText =>
            {
                richText.Color = medGrayColor;
            });
            fragmentStringActIdRichTexts.Clear();

            return null;
        });

        #endregion Sections
    }
}
