// The Da.Views controls the report export renders to images (Da.Report.Export/Main.cs, Da/Report.Export/Export.cs,
// Da.Report.Export/Main.Sheets.cs), in their plainest form: the properties the
// export sets and a simple drawing.
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Da.Shared;
using Color = System.Windows.Media.Color;

namespace Da.Views
{
    /// A gauge of a period's push (delay) and pull (recovery) days: two bars from a middle line, scaled by BarScalar
    /// (1 / the largest delta of all periods), and the net label under them.
    public class PushPullSummaryGauge : Control
    {
        public PushPullSummary? PushPullSummary { get; set; }
        public double BarScalar { get; set; } = 1.0;
        public Color ScaleStroke { get; set; }

        protected override Size MeasureOverride(Size constraint) =>
            new Size(double.IsInfinity(constraint.Width) ? (double.IsNaN(Width) ? MinWidth : Width) : constraint.Width, 34.0);

        protected override void OnRender(DrawingContext dc)
        {
            double mid = ActualWidth / 2.0;
            dc.DrawLine(new Pen(new SolidColorBrush(ScaleStroke), 1.0), new Point(mid, 0.0), new Point(mid, 16.0));
            // The middle line is drawn even when there is no summary.
            if (PushPullSummary is not { } summary)
                return;
            double half = ActualWidth / 2.0;
            // Bars are clamped to half the width. With the largest delta 10, BarScalar is 0.1, so
            // a push of 5 fills half of one side. Push and pull must be non-negative, because Rect
            // throws on a negative width.
            double push = Math.Min(half, summary.push * BarScalar * half);
            double pull = Math.Min(half, summary.pull * BarScalar * half);
            dc.DrawRectangle(Brushes.IndianRed, null, new Rect(mid, 2.0, push, 12.0));
            dc.DrawRectangle(Brushes.SeaGreen, null, new Rect(mid - pull, 2.0, pull, 12.0));
            var text = new FormattedText(summary.label ?? "", CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), 11.0, Foreground ?? Brushes.Black, 1.0);
            // The label is centred under the middle line and clamped at the left edge.
            dc.DrawText(text, new Point(Math.Max(0.0, mid - text.Width / 2.0), 18.0));
        }
    }

    /// The legend of a period's summary table (the marks of the driving, near-critical and other rows); its data
    /// context is a TaskCompletionNotifier of 1.0 when near-critical activities are shown, else 0.0.
    public class ReportControlPeriodTableLegend : FrameworkElement
    {
        private static readonly (string label, Brush brush)[] entries =
        {
            ("Driving", Brushes.IndianRed), ("Near-critical", Brushes.Orange), ("Other", Brushes.SteelBlue),
        };

        /// <summary>
        /// Each legend entry takes 120 units of width.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize) => new Size(120.0 * rowCount(), 18.0);

        /// <summary>
        /// Three entries only when DataContext is a double notifier with a Result above 0. A null
        /// or any other context gives two.
        /// </summary>
        private int rowCount() => DataContext is TaskCompletionNotifier<double> { Result: > 0.0 } ? 3 : 2;

        protected override void OnRender(DrawingContext dc)
        {
            int n = rowCount();
            for (int i = 0, k = 0; i < entries.Length; i++)
            {
                // With two entries, the near-critical entry is skipped, and k keeps the remaining
                // two adjacent.
                if (n == 2 && i == 1)
                    continue;
                dc.DrawRectangle(entries[i].brush, null, new Rect(k * 120.0 + 2.0, 5.0, 8.0, 8.0));
                dc.DrawText(new FormattedText(entries[i].label, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                    new Typeface("Segoe UI"), 11.0, Brushes.Black, 1.0), new Point(k * 120.0 + 14.0, 1.0));
                k++;
            }
        }
    }

    /// A value for a binding, known at once (the export builds it with its result).
    public class TaskCompletionNotifier<T>
    {
        public TaskCompletionNotifier(T result) { Result = result; }
        public T Result { get; }
        public bool IsCompleted => true;
    }

    /// The shading of one lane of a longest-path tile: its background and whether the lane is shared with the path
    /// before and after it.
    public sealed class LaneShadingProfile
    {
        public LaneShadingProfile(Color background, bool sharedWithPrevious, bool sharedWithNext)
        {
            this.background = background;
            this.sharedWithPrevious = sharedWithPrevious;
            this.sharedWithNext = sharedWithNext;
        }

        public readonly Color background;
        public readonly bool sharedWithPrevious;
        public readonly bool sharedWithNext;
    }

    /// The Gantt the program shows; the report export renders the one on screen (its longest path) to a PNG.
    public class NextGenGanttControl : GanttControl
    {
        /// The Gantt on screen (the last one loaded).
        public static NextGenGanttControl Current { get; private set; }

        public NextGenGanttControl()
        {
            // The last control to load becomes Current. It is not cleared when that control
            // unloads.
            Loaded += (_, _) => Current = this;
        }

        /// Whether near-critical rows are shown as well as the longest path.
        public bool ShowNearCritical { get; set; }

        /// Renders the Gantt on screen to a PNG in outputStream; nothing when no Gantt is shown.
        public static void RenderLongestPathToExcel(bool showNearCritical, Stream outputStream)
        {
            var gantt = Current;
            // RenderTargetBitmap needs a positive pixel size, so an unshown or sub-pixel Gantt
            // writes nothing.
            if (gantt == null || gantt.ActualWidth < 1.0 || gantt.ActualHeight < 1.0)
                return;
            // The flag stays set on the control after the export.
            gantt.ShowNearCritical = showNearCritical;
            // At 96 DPI one pixel equals one device-independent unit. Fractional sizes round up,
            // e.g. 800.4 wide gives 801 pixels.
            var bitmap = new RenderTargetBitmap((int)Math.Ceiling(gantt.ActualWidth), (int)Math.Ceiling(gantt.ActualHeight), 96.0, 96.0, PixelFormats.Pbgra32);
            bitmap.Render(gantt);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            // The stream is written but not closed, so the caller keeps ownership.
            encoder.Save(outputStream);
        }
    }
}
