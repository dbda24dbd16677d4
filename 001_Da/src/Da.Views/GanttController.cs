// The Da.Views controllers, as their callers drive them (the program, the Gantt
// view model). Like Controls.SuperListBoxController, a controller keeps the state the model hands it, so that it works
// before its control attaches; it holds no WPF type, the control it drives reads it.
using System;
using System.Collections.Generic;
using Da.Shared;

namespace Da.Views
{
    /// What the Gantt draws for a row: its code and name, indented by its depth under the WBS, whether it is a WBS node,
    /// and its bar from start to finish.
    public readonly struct GanttRowBar
    {
        public readonly string code;
        public readonly string name;
        public readonly int depth;
        public readonly bool isWbsNode;
        public readonly DateTime start;
        public readonly DateTime finish;

        public GanttRowBar(string code, string name, int depth, bool isWbsNode, DateTime start, DateTime finish)
        {
            this.code = code;
            this.name = name;
            this.depth = depth;
            this.isWbsNode = isWbsNode;
            this.start = start;
            this.finish = finish;
        }
    }

    /// What the program holds and drives for the Gantt control: the rows the Gantt shows (from the view state) with what
    /// it draws for them, the selected and highlighted rows and the bar to bring into view.
    public partial class GanttController
    {
        private readonly List<Gantt.GanttRowData> rows = new List<Gantt.GanttRowData>();
        private readonly List<GanttRowBar> bars = new List<GanttRowBar>();
        private int? selectedRowId;
        private int? highlightedRowId;

        /// Raised with the newly selected row id (none when the selection is cleared), by the user or by SelectRow.
        public event Action<int?> SelectedRowChanged;

        /// Raised when the rows, the highlight or the focus change: the attached control redraws.
        public event Action Changed;

        public IReadOnlyList<Gantt.GanttRowData> Rows => rows;
        public IReadOnlyList<GanttRowBar> Bars => bars;
        public int? SelectedRowId => selectedRowId;
        public int? HighlightedRowId => highlightedRowId;
        public BarFocusArgs? FocusedBar { get; private set; }

        /// Shows these rows (row id = index) with their bars (one per row), dropping a selection that no longer points at a row.
        public void SetRows(IEnumerable<Gantt.GanttRowData> newRows, IEnumerable<GanttRowBar> newBars)
        {
            rows.Clear();
            rows.AddRange(newRows);
            bars.Clear();
            bars.AddRange(newBars);
            if (selectedRowId.HasValue && selectedRowId.Value >= rows.Count)
                SelectRow(null);
            Changed?.Invoke();
        }

        /// Selects a row (or none) and signals the change.
        public void SelectRow(int? rowId)
        {
            if (selectedRowId == rowId)
                return;
            selectedRowId = rowId;
            SelectedRowChanged?.Invoke(rowId);
            Changed?.Invoke();
        }

        /// Highlights a row (none removes the highlight); the Gantt scrolls it into view when asked to.
        public void SetHighlightedRow(int? rowId, bool bringIntoView)
        {
            highlightedRowId = rowId;
            if (rowId.HasValue && bringIntoView)
                FocusedBar = new BarFocusArgs(rowId.Value, BarFocusBehavior.FocusOnBar);
            Changed?.Invoke();
        }

        /// Brings a bar into view as asked.
        public void FocusOnBar(BarFocusArgs args)
        {
            FocusedBar = args;
            Changed?.Invoke();
        }
    }

    /// The slim Gantt beside the relationship tables: a bar per activity id (negative ids: a repeated activity), its
    /// rows kept aligned with the table's by sharing its viewport top.
    public class GanttSlimController
    {
        private readonly List<int> rows = new List<int>();

        public event Action Changed;

        public IReadOnlyList<int> Rows => rows;
        public double ViewportTopY { get; private set; }

        public void ClearRows()
        {
            rows.Clear();
            Changed?.Invoke();
        }

        public void SetViewportTopY(double topY)
        {
            ViewportTopY = topY;
            Changed?.Invoke();
        }

        public void AddRows(IEnumerable<int> actIds)
        {
            rows.AddRange(actIds);
            Changed?.Invoke();
        }
    }

    /// The schedule details pane: the values and trends at the selected event.
    public class ScheduleDetailsController
    {
        public event Action Changed;

        public ScheduleInfoValues Values { get; private set; }
        public ScheduleInfoTrends Trends { get; private set; }

        public void Update(ScheduleInfoValues values, ScheduleInfoTrends trends)
        {
            Values = values;
            Trends = trends;
            Changed?.Invoke();
        }
    }

    /// The selected activity's details pane.
    public partial class SelectedActivityDetailsController
    {
        public event Action Changed;

        public SelectedActivityInfoValues Values { get; private set; }
        public SelectedActivityInfoTrends Trends { get; private set; }

        public void Update(SelectedActivityInfoValues values, SelectedActivityInfoTrends trends)
        {
            Values = values;
            Trends = trends;
            Changed?.Invoke();
        }
    }

    /// The selected WBS node's details pane.
    public class SelectedWbsNodeDetailsController
    {
        public event Action Changed;

        public SelectedWbsNodeInfoValues Values { get; private set; }

        public void Update(SelectedWbsNodeInfoValues values)
        {
            Values = values;
            Changed?.Invoke();
        }
    }

    /// The geometry the Gantt and the report's driving-path tiles are computed with.
    public static class GanttControlGeometry
    {
        /// The buffers of one tile's geometry computation; pooled by the report export and reused.
        public sealed class ComputeTileGeometryArgs
        {
            public readonly List<RowGeometry> rows = new List<RowGeometry>();
        }
    }
}
