// The Da.Views controls, in their plainest form: the properties their callers set
// (the report export renders them to images, the program's views show them) and a simple drawing of them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Da.Shared;

namespace Da.Views
{
    /// A band of dates under a chart: the range's start and finish, offset from the control's edges.
    public class TimescaleControl : FrameworkElement
    {
        public TimescaleRange Range { get; set; }
        public double RangeStartOffset { get; set; }
        public double RangeFinishOffset { get; set; }
        /// Whether the primary row (the dates) is drawn below the secondary one instead of above it.
        public bool InvertRows { get; set; }
        public double PrimaryRowHeightFraction { get; set; } = 0.5;

        protected override Size MeasureOverride(Size availableSize) =>
            new Size(double.IsInfinity(availableSize.Width) ? 0.0 : availableSize.Width, 36.0);

        protected override void OnRender(DrawingContext dc)
        {
            var pen = new Pen(Brushes.Gray, 1.0);
            double primaryHeight = ActualHeight * PrimaryRowHeightFraction;
            double lineY = InvertRows ? ActualHeight - primaryHeight : primaryHeight;
            dc.DrawLine(pen, new Point(RangeStartOffset, lineY), new Point(ActualWidth - RangeFinishOffset, lineY));
            double textY = InvertRows ? lineY : 0.0;
            dc.DrawText(label(Range.start), new Point(RangeStartOffset, textY));
            var finish = label(Range.finish);
            dc.DrawText(finish, new Point(Math.Max(RangeStartOffset, ActualWidth - RangeFinishOffset - finish.Width), textY));
        }

        private FormattedText label(DateTime date) =>
            new FormattedText(date.ToString("dd-MMM-yy"), CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), 11.0, Brushes.Black, 1.0);
    }

    /// The current/cumulative chart of the project's finish over the periods: its Data is the report's project finish
    /// intervals (the target finish at each period's start and finish) or remaining duration intervals (the remaining
    /// durations at each period's start, half step and finish), in minutes, drawn in days.
    public class CurCumChart : FrameworkElement
    {
        public object Data { get; set; }
        public CurCumChartSeriesMode SeriesMode { get; set; }
        public CurCumChartXAxisMode XAxisMode { get; set; }
        public double ChartLeftMargin { get; set; }
        public double ChartRightMargin { get; set; }

        protected override void OnRender(DrawingContext dc)
        {
            var pen = new Pen(Brushes.Gray, 1.0);
            double bottom = XAxisMode == CurCumChartXAxisMode.NoLabels ? ActualHeight : ActualHeight - 16.0;
            double right = ActualWidth - ChartRightMargin;
            dc.DrawLine(pen, new Point(ChartLeftMargin, bottom), new Point(right, bottom));
            dc.DrawLine(pen, new Point(ChartLeftMargin, 0.0), new Point(ChartLeftMargin, bottom));
            var periods = periodsOf();
            if (periods.Count == 0)
                return;

            // the x range: the periods' dates on a date axis of the finish intervals, else their numbers
            double minX = periods[0].start, maxX = periods[periods.Count - 1].finish;
            long minY = 0, maxY = 0;
            foreach (var period in periods)
                foreach (long value in period.values)
                {
                    minY = Math.Min(minY, value);
                    maxY = Math.Max(maxY, value);
                }
            if (maxY == minY)
                maxY = minY + 1440;
            double top = 8.0;
            double xOf(double x) => ChartLeftMargin + (x - minX) / Math.Max(1.0, maxX - minX) * (right - ChartLeftMargin);
            double yOf(long y) => bottom - (double)(y - minY) / (maxY - minY) * (bottom - top);

            // the axes' labels: the values at the top and bottom and the zero line, the periods or their start dates
            dc.DrawLine(new Pen(Brushes.LightGray, 1.0), new Point(ChartLeftMargin, yOf(0)), new Point(right, yOf(0)));
            foreach (long y in new[] { minY, maxY })
            {
                var text = label((y / 1440.0).ToString("0.#") + "d");
                dc.DrawText(text, new Point(Math.Max(0.0, ChartLeftMargin - text.Width - 4.0), yOf(y) - text.Height / 2.0));
            }
            for (int i = 0; i < periods.Count; i++)
            {
                var period = periods[i];
                if (XAxisMode == CurCumChartXAxisMode.PeriodLabels)
                {
                    var text = label("P" + period.number);
                    dc.DrawText(text, new Point((xOf(period.start) + xOf(period.finish) - text.Width) / 2.0, bottom + 2.0));
                }
                else if (XAxisMode == CurCumChartXAxisMode.DateTicks)
                {
                    dc.DrawLine(pen, new Point(xOf(period.start), bottom), new Point(xOf(period.start), bottom + 4.0));
                    if (i == 0 || i == periods.Count - 1 || xOf(period.start) - xOf(periods[i - 1].start) > 60.0)
                        dc.DrawText(label(fragmentsText(period.label, 0, 2)), new Point(xOf(period.start) + 2.0, bottom + 2.0));
                }
            }

            // the series: each period's values spread over it (sawtooth), or the first start and each period's last value
            var points = new List<Point>();
            foreach (var period in periods)
                for (int k = 0; k < period.values.Length; k++)
                {
                    if (SeriesMode == CurCumChartSeriesMode.Simple && k > 0 && k < period.values.Length - 1)
                        continue;
                    if (SeriesMode == CurCumChartSeriesMode.Simple && k == 0 && points.Count > 0)
                        continue;
                    double x = period.start + (period.finish - period.start) * k / (period.values.Length - 1);
                    points.Add(new Point(xOf(x), yOf(period.values[k])));
                }
            var seriesPen = new Pen(Brushes.SteelBlue, 2.0);
            for (int i = 1; i < points.Count; i++)
                dc.DrawLine(seriesPen, points[i - 1], points[i]);
            foreach (var point in points)
                dc.DrawEllipse(Brushes.SteelBlue, null, point, 3.0, 3.0);
        }

        /// The periods of Data: where each lies on the x axis, its number, label and values from start to finish.
        private List<(double start, double finish, int number, TextFragment[] label, long[] values)> periodsOf()
        {
            var periods = new List<(double, double, int, TextFragment[], long[])>();
            if (Data is ProjectFinishIntervalValues[] finishes)
                foreach (var p in finishes)
                    periods.Add((XAxisMode == CurCumChartXAxisMode.DateTicks ? p.periodStart : p.periodNumber - 1,
                        XAxisMode == CurCumChartXAxisMode.DateTicks ? p.periodFinish : p.periodNumber, p.periodNumber, p.label,
                        new long[] { p.curStart, p.curFinish }));
            else if (Data is ProjectRemDurIntervalValues[] remDurs)
                foreach (var p in remDurs)
                    periods.Add((p.periodNumber - 1, p.periodNumber, p.periodNumber, p.label,
                        new[] { p.remDurAtStart, p.remDurAtHalfStep, p.remDurAtFinish }));
            return periods;
        }

        private static string fragmentsText(TextFragment[] fragments, int first, int count)
        {
            var text = "";
            for (int i = first; i < Math.Min(fragments?.Length ?? 0, first + count); i++)
                text += fragments[i].text;
            return text;
        }

        private static FormattedText label(string text) =>
            new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), 11.0, Brushes.Black, 1.0);
    }

    /// The chart of a period's impacts on the project finish, between two x offsets (the period's start and finish):
    /// the target finish after each event as a step line around the middle line (the target finish at the period's
    /// start; later above), the revisions' points marked, and the period's net impact in days at its end.
    public class ImpactChart : FrameworkElement
    {
        public object Data { get; set; }
        public double ChartStartOffsetX { get; set; }
        public double ChartFinishOffsetX { get; set; }

        protected override void OnRender(DrawingContext dc)
        {
            var pen = new Pen(Brushes.Gray, 1.0);
            double mid = ActualHeight / 2.0;
            double right = ActualWidth - ChartFinishOffsetX;
            dc.DrawLine(pen, new Point(ChartStartOffsetX, mid), new Point(right, mid));
            if (Data is not ImpactChartData data || data.samples.Length == 0)
                return;
            var samples = data.samples.Span;
            int baseFinish = samples[0].targetFinish;
            int maxDelta = 1;
            foreach (var sample in samples)
                maxDelta = Math.Max(maxDelta, Math.Abs(sample.targetFinish - baseFinish));
            double xOf(int instant) => ChartStartOffsetX + (double)(Math.Clamp(instant, data.periodStart, data.periodFinish) - data.periodStart)
                / Math.Max(1, data.periodFinish - data.periodStart) * (right - ChartStartOffsetX);
            double yOf(int targetFinish) => mid - (double)(targetFinish - baseFinish) / maxDelta * (mid - 4.0);

            var seriesPen = new Pen(Brushes.SteelBlue, 2.0);
            for (int i = 0; i < samples.Length; i++)
            {
                var point = new Point(xOf(samples[i].instant), yOf(samples[i].targetFinish));
                double nextX = i + 1 < samples.Length ? xOf(samples[i + 1].instant) : right;
                dc.DrawLine(seriesPen, point, new Point(nextX, point.Y));
                if (i + 1 < samples.Length)
                    dc.DrawLine(seriesPen, new Point(nextX, point.Y), new Point(nextX, yOf(samples[i + 1].targetFinish)));
                if (samples[i].isRevision)
                    dc.DrawEllipse(Brushes.DarkOrange, null, point, 3.0, 3.0);
            }
            int net = samples[samples.Length - 1].targetFinish - baseFinish;
            var text = new FormattedText((net > 0 ? "+" : "") + (net / 1440.0).ToString("0.#") + "d", CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, new Typeface("Segoe UI"), 11.0, Brushes.Black, 1.0);
            dc.DrawText(text, new Point(right + 4.0, yOf(samples[samples.Length - 1].targetFinish) - text.Height / 2.0));
        }
    }

    /// The Gantt: a row per entry of its controller's rows under a header of the time scale's first and last dates, the
    /// selected row marked; each row's code (indented by its depth under the WBS) and name, and its bar from start to
    /// finish on the one time scale of all bars (a WBS node's thinner and darker); redrawn when the controller changes.
    public class GanttControl : FrameworkElement
    {
        private const double CodeWidth = 140.0;
        private const double NameWidth = 260.0;
        private GanttController controller;

        public double RowHeight { get; set; } = 20.0;

        public GanttController Controller
        {
            get => controller;
            set
            {
                if (controller != null)
                    controller.Changed -= onChanged;
                controller = value;
                if (controller != null)
                    controller.Changed += onChanged;
                onChanged();
            }
        }

        private void onChanged()
        {
            InvalidateMeasure();
            InvalidateVisual();
        }

        protected override Size MeasureOverride(Size availableSize) =>
            new Size(double.IsInfinity(availableSize.Width) ? 0.0 : availableSize.Width,
                controller == null ? 0.0 : (controller.Rows.Count + 1) * RowHeight);

        protected override void OnRender(DrawingContext dc)
        {
            if (controller == null)
                return;
            var bars = controller.Bars;
            if (bars.Count == 0)
                return;
            DateTime scaleStart = DateTime.MaxValue, scaleFinish = DateTime.MinValue;
            foreach (var bar in bars)
            {
                if (bar.start < scaleStart)
                    scaleStart = bar.start;
                if (bar.finish > scaleFinish)
                    scaleFinish = bar.finish;
            }
            double barsLeft = CodeWidth + NameWidth;
            double barsRight = Math.Max(barsLeft + 1.0, ActualWidth - 4.0);
            double minutes = Math.Max(1.0, (scaleFinish - scaleStart).TotalMinutes);
            double xOf(DateTime date) => barsLeft + (date - scaleStart).TotalMinutes / minutes * (barsRight - barsLeft);

            var pen = new Pen(Brushes.Gray, 1.0);
            dc.DrawLine(pen, new Point(0.0, RowHeight), new Point(ActualWidth, RowHeight));
            dc.DrawText(text(scaleStart.ToString("dd-MMM-yy"), 80.0, false), new Point(barsLeft, 2.0));
            var finish = text(scaleFinish.ToString("dd-MMM-yy"), 80.0, false);
            dc.DrawText(finish, new Point(Math.Max(barsLeft, barsRight - finish.Width), 2.0));
            int line = 0;
            for (int rowId = 0; rowId < bars.Count; rowId++)
            {
                if (!controller.IsRowShown(rowId))
                    continue;
                double y = ++line * RowHeight;
                if (controller.SelectedRowId == rowId || controller.HighlightedRowId == rowId)
                    dc.DrawRectangle(Brushes.LightSteelBlue, null, new Rect(0.0, y, ActualWidth, RowHeight));
                var bar = bars[rowId];
                double indent = Math.Min(CodeWidth - 20.0, bar.depth * 10.0);
                dc.DrawText(text(bar.code, CodeWidth - indent - 4.0, bar.isWbsNode), new Point(2.0 + indent, y + 2.0));
                dc.DrawText(text(bar.name, NameWidth - 4.0, bar.isWbsNode), new Point(CodeWidth, y + 2.0));
                double left = xOf(bar.start);
                double width = Math.Max(2.0, xOf(bar.finish) - left);
                if (bar.isWbsNode)
                    dc.DrawRectangle(Brushes.DimGray, null, new Rect(left, y + RowHeight / 2.0 - 2.0, width, 4.0));
                else
                    dc.DrawRectangle(Brushes.SteelBlue, null, new Rect(left, y + 4.0, width, Math.Max(1.0, RowHeight - 8.0)));
            }
        }

        /// A row's text, cut to the width with an ellipsis; bold for a WBS node.
        private static FormattedText text(string value, double maxWidth, bool bold) =>
            new FormattedText(value ?? "", CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface(new FontFamily("Segoe UI"), FontStyles.Normal, bold ? FontWeights.Bold : FontWeights.Normal, FontStretches.Normal),
                11.0, Brushes.Black, 1.0)
            {
                MaxTextWidth = Math.Max(1.0, maxWidth),
                MaxLineCount = 1,
                Trimming = TextTrimming.CharacterEllipsis
            };
    }
}
