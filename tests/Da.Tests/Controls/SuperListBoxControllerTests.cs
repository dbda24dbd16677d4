using System.Collections.Generic;
using System.Linq;
using Controls;
using Xunit;

namespace Da.Tests.Controls
{
    /// <summary>The controller's own bookkeeping, with no list box attached (so without WPF).</summary>
    public class SuperListBoxControllerTests
    {
        static SuperListBoxItem Row(int id, int parentId, int templateId = 1) =>
            new SuperListBoxItem(id, $"row {id}", parentId, templateId, true, false, false, true, false);

        /// <summary>10 ─ 11 ─ 12, then 20 ─ 21 at the root.</summary>
        static SuperListBoxController Tree()
        {
            var controller = new SuperListBoxController();
            controller.AddRange(new[] { Row(10, -1), Row(11, 10), Row(12, 11), Row(20, -1), Row(21, 20) });
            return controller;
        }

        [Fact]
        public void KeepsRowsInTheOrderAdded()
        {
            var controller = Tree();
            var ordered = new List<int>();
            controller.CollectOrderedIds(ordered);
            Assert.Equal(new[] { 10, 11, 12, 20, 21 }, ordered);
            Assert.Equal(2, controller.GetIndex(12));
            Assert.Equal(20, controller.GetIdAt(3));
            Assert.Equal(11, controller.GetParentId(12));
            Assert.Equal(-1, controller.GetParentId(20));

            controller.Clear();
            Assert.Equal(0, controller.Count);
            controller.AddRange(new[] { Row(12, -1) });
            Assert.Equal(0, controller.GetIndex(12));
        }

        [Fact]
        public void CollapsingHidesTheDescendants()
        {
            var controller = Tree();
            controller.Collapse(new[] { 10 });
            Assert.False(controller.IsExpanded(10));
            Assert.True(controller.IsFullyVisible(10));
            Assert.True(controller.HasCollapsedAncestor(12));
            Assert.False(controller.IsFullyVisible(11));
            Assert.True(controller.IsFullyVisible(21));

            // only 11 expanded: 10, 12, 20 and 21 collapse; 11 stays hidden under 10
            controller.Expand(new[] { 11 }, onlyValidScope: true);
            Assert.Equal(new[] { 11 }, new[] { 10, 11, 12, 20, 21 }.Where(controller.IsExpanded));
            Assert.True(controller.HasCollapsedAncestor(11));
            Assert.True(controller.HasCollapsedAncestor(21));

            controller.Collapse(new[] { 20 }, onlyValidScope: true);
            Assert.Equal(new[] { 10, 11, 12, 21 }, new[] { 10, 11, 12, 20, 21 }.Where(controller.IsExpanded));
            Assert.True(controller.IsFullyVisible(12));
            Assert.False(controller.IsFullyVisible(21));
        }

        [Fact]
        public void FilteringHidesOnlyTheRowsFilteredOut()
        {
            var controller = Tree();
            controller.FilterIn(new[] { 12, 21 }, onlyValidScope: true);
            Assert.Equal(new[] { 12, 21 }, new[] { 10, 11, 12, 20, 21 }.Where(controller.IsFullyVisible));
            Assert.True(controller.GetIsFilteredOut(10));

            controller.FilterOut(new[] { 12 });
            Assert.Equal(new[] { 21 }, new[] { 10, 11, 12, 20, 21 }.Where(controller.IsFullyVisible));

            controller.FilterOut(new int[0], onlyValidScope: true);
            Assert.All(new[] { 10, 11, 12, 20, 21 }, id => Assert.True(controller.IsFullyVisible(id)));
        }

        [Fact]
        public void SelectionAndHighlightsRaiseTheirEventsOnChange()
        {
            var controller = Tree();
            var events = new List<string>();
            controller.SelectionChanged += source => events.Add($"selection {source}");
            controller.HighlightsChanged += source => events.Add($"highlights {source}");

            controller.Select(11, SuperListBoxSelectionOffsetMode.NoViewportTracking);
            controller.Select(11, SuperListBoxSelectionOffsetMode.SeekCenter);
            Assert.Equal(11, controller.SelectedId);
            controller.AddRange(new[] { new SuperListBoxItem(30, "row 30", -1, 1, true, false, false, false, false) });
            controller.HighlightAll();
            Assert.Equal(new[] { 10, 11, 12, 20, 21 }, controller.HighlightedIds);
            controller.HighlightAll();
            controller.RemoveHighlightFromAll();
            Assert.Empty(controller.HighlightedIds);
            controller.Select(null, SuperListBoxSelectionOffsetMode.NoViewportTracking);

            Assert.Equal(new[] { "selection API", "highlights API", "highlights API", "selection API" }, events);
        }

        [Fact]
        public void UpdatesComputedFromTheControllerAreAppliedOnce()
        {
            var controller = Tree();
            // flips templates 0 <-> 1, reading the controller while the updates are enumerated
            controller.UpdateTemplateIds(new[] { 10, 20 }.Select(id => (id, controller.GetTemplateId(id) == 0 ? 1 : 0)));
            Assert.Equal(0, controller.GetTemplateId(10));
            Assert.Equal(0, controller.GetTemplateId(20));
            Assert.Equal(1, controller.GetTemplateId(11));
        }
    }
}
