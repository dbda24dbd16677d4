using Da.Shared;
using Xunit;

namespace Da.Tests.Da
{
    public class EventRulesTests
    {
        /// <summary>
        /// Only the relationship id and the new lag vary; every other field is fixed, so the tests
        /// isolate those two.
        /// </summary>
        static AnnotatedSyntheticEvent LagChanged(int relId, int afterLag) =>
            AnnotatedSyntheticEvent.NewAnnotatedLagChanged(new EventTriple<int, int, LagChangedEvent>(0, 0, new LagChangedEvent(relId, 1, 2, 0, afterLag)));

        [Fact]
        public void EventsHaveTheSameKindAndTargetWhenTheirKindAndTargetIdMatch()
        {
            // The lag value is ignored: relationship 7 matches itself with 480 and with 960.
            Assert.True(AnnotatedSyntheticEventModule.haveSameKindAndTarget(LagChanged(7, 480), LagChanged(7, 960)));
            Assert.False(AnnotatedSyntheticEventModule.haveSameKindAndTarget(LagChanged(7, 480), LagChanged(8, 480)));
            var nameChanged = AnnotatedSyntheticEvent.NewAnnotatedActivityNameChanged(
                new SecondaryEventTriple<int, int, ActivityNameChangedEvent>(0, 0, new ActivityNameChangedEvent(7, 1, 2)));
            // A matching id 7 is not enough when the event kinds differ.
            Assert.False(AnnotatedSyntheticEventModule.haveSameKindAndTarget(nameChanged, LagChanged(7, 480)));
        }

        [Fact]
        public void GanttColumnsReadBackWithDefaultWidthsAndRemovedFlags()
        {
            // A "V1" header, then space-separated columns of kind,width,removed. Here kind 4 reads
            // as Name and 9 as DurationBar, "d" is the default width and "r" marks a removed
            // column.
            var columns = Serialization.GanttColumns.deserialize("V1 4,d,d 9,120.5,r").Value;
            Assert.Equal(2, columns.Length);
            Assert.Equal(GanttColumnKind.Name, columns[0].kind);
            Assert.Null(columns[0].width);
            Assert.False(columns[0].isRemoved);
            Assert.Equal(GanttColumnKind.DurationBar, columns[1].kind);
            Assert.Equal(120.5, columns[1].width);
            Assert.True(columns[1].isRemoved);

            // A missing header, an unknown kind or an unreadable width yields None. An unknown
            // version throws instead.
            Assert.True(Serialization.GanttColumns.deserialize("4,d,d").IsNone);
            Assert.True(Serialization.GanttColumns.deserialize("V1 12,d,d").IsNone);
            Assert.True(Serialization.GanttColumns.deserialize("V1 4,wide,d").IsNone);
            Assert.Throws<System.Exception>(() => Serialization.GanttColumns.deserialize("V2 4,d,d"));
        }

        [Fact]
        public void ScreenPaneStatesReadBackWhatIsWritten()
        {
            string text = Serialization.ScreenPaneState.serialize(new ScreenPaneState(null, true));
            Assert.Equal("default collapsed", text);
            // Parsing starts at the space that separates the length from the state.
            var state = Serialization.ScreenPaneState.parseLengthAndState(text, text.IndexOf(' '), null).Value;
            Assert.Null(state.uncollapsedLength);
            Assert.True(state.isCollapsed);

            string sized = Serialization.ScreenPaneState.serialize(new ScreenPaneState(250.0, false));
            Assert.Equal(250.0, Serialization.ScreenPaneState.parseLengthAndState(sized, sized.IndexOf(' '), null).Value.uncollapsedLength);
            // 3 is the index of the space in "250 folded"; "folded" is not a state word, so
            // nothing is returned.
            Assert.True(Serialization.ScreenPaneState.parseLengthAndState("250 folded", 3, null).IsNone);
        }
    }
}
