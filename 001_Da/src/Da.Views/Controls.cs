// The Da.Views controls, in their plainest form: the properties their callers set
// (the report export renders them to images, the program's views show them) and a simple drawing of them.
using System;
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

    /// The current/cumulative chart of the project's finish over the periods.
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
            dc.DrawLine(pen, new Point(ChartLeftMargin, ActualHeight), new Point(ActualWidth - ChartRightMargin, ActualHeight));
            dc.DrawLine(pen, new Point(ChartLeftMargin, 0.0), new Point(ChartLeftMargin, ActualHeight));
        }
    }

    /// The chart of a period's impacts on the project finish, between two x offsets.
    public class ImpactChart : FrameworkElement
    {
        public object Data { get; set; }
        public double ChartStartOffsetX { get; set; }
        public double ChartFinishOffsetX { get; set; }

        protected override void OnRender(DrawingContext dc)
        {
            var pen = new Pen(Brushes.Gray, 1.0);
            dc.DrawLine(pen, new Point(ChartStartOffsetX, ActualHeight / 2.0), new Point(ActualWidth - ChartFinishOffsetX, ActualHeight / 2.0));
        }
    }

    /// The Gantt: a row per entry of its controller's rows, the selected row marked; redrawn when the controller changes.
    public class GanttControl : FrameworkElement
    {
        private GanttController controller;

        public double RowHeight { get; set; } = 20.0;

        public GanttController Controller
        {
            get => controller;
            set
            {
                if (controller != null)
                    controller.Changed -= InvalidateVisual;
                controller = value;
                if (controller != null)
                    controller.Changed += InvalidateVisual;
                InvalidateVisual();
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (controller == null)
                return;
            for (int rowId = 0; rowId < controller.Rows.Count; rowId++)
            {
                if (controller.SelectedRowId == rowId || controller.HighlightedRowId == rowId)
                    dc.DrawRectangle(Brushes.LightSteelBlue, null, new Rect(0.0, rowId * RowHeight, ActualWidth, RowHeight));
                var text = new FormattedText(controller.Rows[rowId].ToString(), CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                    new Typeface("Segoe UI"), 11.0, Brushes.Black, 1.0);
                dc.DrawText(text, new Point(2.0, rowId * RowHeight));
            }
        }
    }
}
