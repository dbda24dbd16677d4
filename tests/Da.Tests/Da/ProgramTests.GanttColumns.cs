using Da.Shared;
using Xunit;

namespace Da.Tests.Da
{
    /// The Gantt columns the update saves on UpdateGanttColumns (Serialization.GanttColumns.serialize, written to the
    /// "gantt columns" global setting) are the ones init reads back (deserialize).
    public class ProgramGanttColumnsTests
    {
        [Fact]
        public void Saved_gantt_columns_read_back_the_same()
        {
            // A null width, a fractional width and a set flag are each values the round trip has
            // to keep.
            var columns = new[]
            {
                new GanttColumn(GanttColumnKind.Id, null, false),
                new GanttColumn(GanttColumnKind.Name, 180.5, false),
                new GanttColumn(GanttColumnKind.TotalFloat, 60.0, true),
            };
            var read = global::Da.Serialization.GanttColumns.deserialize(global::Da.Serialization.GanttColumns.serialize(columns));
            // deserialize gives an option; None would mean the saved text was not read back at
            // all.
            Assert.True(read.IsSome);
            Assert.Equal(columns, read.Value);
        }
    }
}
