// The Da.Shared types of the Gantt, as their users call them (Gantt, Da.Views,
// the program and the report export): only the members those call.
using System.Collections.Generic;
using Controls;
using Drarotro;

namespace Da.Shared
{
    /// How a Gantt bar is shaded: by the activity's total float.
    public enum BarShade
    {
        NonCritical,
        NearCritical,
        Critical
    }

    /// A relationship line of a Gantt row: the activity at its other end, its type, the date its lag ends at (NaN without
    /// a lag), its driving date, whether it exists in the schedule and how it is drawn.
    public readonly struct LinkData
    {
        public readonly int relatedId;
        public readonly RelationshipType relType;
        public readonly double lagDate;
        public readonly double drivingDate;
        public readonly bool exists;
        public readonly LinkStyle style;

        public LinkData(int relatedId, RelationshipType relType, double lagDate, double drivingDate, bool exists, LinkStyle style)
        {
            this.relatedId = relatedId;
            this.relType = relType;
            this.lagDate = lagDate;
            this.drivingDate = drivingDate;
            this.exists = exists;
            this.style = style;
        }
    }

    /// What the Gantt draws for an activity row: its bar's actual and forecast parts (x in minutes), the actual dates that
    /// lie after the period start, its shade and its relationship lines. Pooled and refilled, hence mutable.
    public sealed class RowGeometry
    {
        public CoordinateInterval actualPartX;
        public CoordinateInterval forecastPartX;
        public double? futureActualStartX;
        public double? futureActualFinishX;
        public BarShade barShade;
        public readonly List<LinkData> incomingLinks = new List<LinkData>();
        public readonly List<LinkData> outgoingLinks = new List<LinkData>();
    }

    /// The geometry of a row without its relationship lines (a row of the slim Gantt beside the relationship tables).
    public sealed class RowBasicGeometry
    {
        public CoordinateInterval barX;
        public BarShade barShade;
    }

    /// The text of a row's cell in one column of the Gantt table.
    public readonly struct TableCell
    {
        public readonly GanttColumnKind column;
        public readonly string text;

        public TableCell(GanttColumnKind column, string text)
        {
            this.column = column;
            this.text = text;
        }
    }

    /// What the Gantt control reads its rows from (Gantt.GanttDataRepository).
    public interface IGanttDataRepository
    {
        Gantt.GanttRowData GetRowData(int rowId);
    }

    /// The values the schedule details pane shows at the selected event.
    public sealed class ScheduleInfoValues
    {
    }

    /// How the schedule details changed from the period start to the selected event.
    public sealed class ScheduleInfoTrends
    {
    }

    /// The values the details pane shows for the selected activity.
    public sealed class SelectedActivityInfoValues
    {
    }

    /// How the selected activity's details changed from the period start to the selected event.
    public sealed class SelectedActivityInfoTrends
    {
    }

    /// The values the details pane shows for the selected WBS node.
    public sealed class SelectedWbsNodeInfoValues
    {
    }

    /// How the Gantt brings a bar into view.
    public enum BarFocusBehavior
    {
        FocusOnBar,
        ZoomToBar
    }

    /// The bar (row) to bring into view and how.
    public readonly struct BarFocusArgs
    {
        public readonly int rowId;
        public readonly BarFocusBehavior behavior;

        public BarFocusArgs(int rowId, BarFocusBehavior behavior)
        {
            this.rowId = rowId;
            this.behavior = behavior;
        }
    }

    /// The sub-view of the selected activity's details pane.
    public enum SelectedActivityDetailsSubView
    {
        Details,
        Predecessors,
        Successors
    }
}
