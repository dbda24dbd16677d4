// The timeline list box's fill, which the Program's update calls (Da/Program.AnnotationPages.cs
// applyReanalysis, Da/Program.DatasetContextUpdate.cs ApplyPartitionScheme (partition scheme), Da/Program.Update.ScreenClosures.cs UpdateRevisionKey(Direction)),
// puts the nodes in list order with their templates, collapsed as the timeline they replace had them.
using System;
using System.Collections.Generic;
using System.Linq;
using Controls;
using Da.Shared;

namespace Da
{
    /// The collapsed nodes of a timeline by keys that survive a new partition or analysis (getCollapsedNodes): periods,
    /// improper actuals events (period, phase), their groups (period, phase, start kind), duration adjustments events
    /// (period), revision groups (period, kind) and schedule revised events (batch).
    [Serializable]
    public class CollapsedNodeKeySets<T1, T2, T3, T4, T5, T6>
    {
        public readonly T1 periods;
        public readonly T2 improperActualsEvents;
        public readonly T3 improperActualsGroups;
        public readonly T4 durationAdjustmentsEvents;
        public readonly T5 revisionGroups;
        public readonly T6 scheduleRevisedEvents;

        public CollapsedNodeKeySets(T1 periods, T2 improperActualsEvents, T3 improperActualsGroups, T4 durationAdjustmentsEvents, T5 revisionGroups, T6 scheduleRevisedEvents)
        {
            this.periods = periods;
            this.improperActualsEvents = improperActualsEvents;
            this.improperActualsGroups = improperActualsGroups;
            this.durationAdjustmentsEvents = durationAdjustmentsEvents;
            this.revisionGroups = revisionGroups;
            this.scheduleRevisedEvents = scheduleRevisedEvents;
        }
    }

    public static partial class TimelineModule
    {
        public sealed class CollapsedNodes : CollapsedNodeKeySets<HashSet<int>, HashSet<ValueTuple<int, Simulation.IrregularActualsPhase>>,
            HashSet<ValueTuple<int, Simulation.IrregularActualsPhase, bool>>, HashSet<int>, HashSet<ValueTuple<int, SyntheticEventKind>>, HashSet<int>>
        {
            /// <summary>
            /// One empty set per key kind, for getCollapsedNodes to fill.
            /// </summary>
            public CollapsedNodes() : base(new(), new(), new(), new(), new(), new()) { }
        }

        /// Which nodes addToListBox collapses: none, or those whose keys are in the sets.
        public abstract class IsCollapsedChoice
        {
            public sealed class NoneCollapsed : IsCollapsedChoice { }

            public sealed class NodesInSetsAreCollapsed : IsCollapsedChoice
            {
                public readonly CollapsedNodeKeySets<HashSet<int>, HashSet<ValueTuple<int, Simulation.IrregularActualsPhase>>, HashSet<ValueTuple<int, Simulation.IrregularActualsPhase, bool>>,
                    HashSet<int>, HashSet<ValueTuple<int, SyntheticEventKind>>, HashSet<int>> item;

                public NodesInSetsAreCollapsed(CollapsedNodeKeySets<HashSet<int>, HashSet<ValueTuple<int, Simulation.IrregularActualsPhase>>, HashSet<ValueTuple<int, Simulation.IrregularActualsPhase, bool>>,
                    HashSet<int>, HashSet<ValueTuple<int, SyntheticEventKind>>, HashSet<int>> item) => this.item = item;
            }

            public static IsCollapsedChoice None { get; } = new NoneCollapsed();

            public static IsCollapsedChoice NewNodesInSetsAreCollapsed(CollapsedNodeKeySets<HashSet<int>, HashSet<ValueTuple<int, Simulation.IrregularActualsPhase>>,
                HashSet<ValueTuple<int, Simulation.IrregularActualsPhase, bool>>, HashSet<int>, HashSet<ValueTuple<int, SyntheticEventKind>>, HashSet<int>> item) =>
                new NodesInSetsAreCollapsed(item);

            /// <summary>
            /// NoneCollapsed always answers false.
            /// </summary>
            internal bool isCollapsed(TimelineNode node) =>
                this is NodesInSetsAreCollapsed sets && isInSets(sets.item, node);

            /// <summary>
            /// Each node type is looked up by the same key getCollapsedNodes records for it, so the
            /// two switches must stay in step. Revised events are keyed by batch alone, so equal
            /// batch ids in two periods share one state. Revisions and other node types are never
            /// collapsed.
            /// </summary>
            static bool isInSets(CollapsedNodeKeySets<HashSet<int>, HashSet<ValueTuple<int, Simulation.IrregularActualsPhase>>, HashSet<ValueTuple<int, Simulation.IrregularActualsPhase, bool>>,
                HashSet<int>, HashSet<ValueTuple<int, SyntheticEventKind>>, HashSet<int>> sets, TimelineNode node)
            {
                int periodId = getPeriodId(node);
                switch (node.nodeType)
                {
                    case TimelineNodeType.TimelinePeriod: return sets.periods.Contains(periodId);
                    case TimelineNodeType.ImproperProgressActualsEvent e: return sets.improperActualsEvents.Contains((periodId, e.Item.phase));
                    case TimelineNodeType.ImproperProgressActualsGroup g: return sets.improperActualsGroups.Contains((periodId, g.Item.phase, g.Item.isStartKind));
                    case TimelineNodeType.DurationAdjustmentsEvent: return sets.durationAdjustmentsEvents.Contains(periodId);
                    case TimelineNodeType.ScheduleRevisionGroup r: return sets.revisionGroups.Contains((periodId, r.Item.revisionKind));
                    case TimelineNodeType.ScheduleRevisedEvent s: return sets.scheduleRevisedEvents.Contains(s.Item.batchId);
                    default: return false;
                }
            }
        }

        static IEnumerable<TimelineNode> allNodes(Timeline timeline)
        {
            // Roots go in reversed and children are pushed last to first, so nodes come out depth
            // first in list order: a root, its first child with that child's subtree, then the
            // next child.
            var stack = new Stack<TimelineNode>(timeline.periodRoots.rawArrayUnsafe.Reverse());
            while (stack.Count > 0)
            {
                var node = stack.Pop();
                yield return node;
                for (int i = node.childNodes.Count - 1; i >= 0; i--)
                    stack.Push(node.childNodes[i]);
            }
        }

        /// The nodes of the timeline its list box shows collapsed, by keys that survive a new partition.
        public static CollapsedNodes getCollapsedNodes(Timeline timeline)
        {
            var sets = new CollapsedNodes();
            foreach (var node in allNodes(timeline))
            {
                // Leaves have nothing to collapse, and an empty list box has not been filled yet,
                // so neither gives a key. Only nodes the list box shows folded are recorded.
                if (node.childNodes.Count == 0 || timeline.listBox.Count == 0 || timeline.listBox.IsExpanded(node.id))
                    continue;
                int periodId = getPeriodId(node);
                switch (node.nodeType)
                {
                    case TimelineNodeType.TimelinePeriod: sets.periods.Add(periodId); break;
                    case TimelineNodeType.ImproperProgressActualsEvent e: sets.improperActualsEvents.Add((periodId, e.Item.phase)); break;
                    case TimelineNodeType.ImproperProgressActualsGroup g: sets.improperActualsGroups.Add((periodId, g.Item.phase, g.Item.isStartKind)); break;
                    case TimelineNodeType.DurationAdjustmentsEvent: sets.durationAdjustmentsEvents.Add(periodId); break;
                    case TimelineNodeType.ScheduleRevisionGroup r: sets.revisionGroups.Add((periodId, r.Item.revisionKind)); break;
                    case TimelineNodeType.ScheduleRevisedEvent s: sets.scheduleRevisedEvents.Add(s.Item.batchId); break;
                }
            }
            return sets;
        }

        /// Fills the list box with the timeline's nodes, depth first: each node under its parent (template: its case), a
        /// revision group followed by its column headers and its revisions sorted by the group kind's sort keys (templates
        /// and orders of scheduleRevisionItemOrder and addScheduleRevisionGroupItem), collapsed as `choice` says.
        public static void addToListBox(SuperListBoxController listBox, IsCollapsedChoice choice, RevisionSortKeys sortKeys, Timeline timeline)
        {
            // A shared buffer. It is cleared before use so nothing from an earlier fill reaches
            // the list box, and cleared after so it holds no nodes between fills.
            var items = addToListBoxBuf;
            items.Clear();
            // One key array per revision kind for this fill, so groups of the same kind don't
            // build it again.
            var sortKeyArraysByKind = new Dictionary<SyntheticEventKind, List<ValueTuple<RevisionKey, RevisionKeyDirection>>>();
            void add(TimelineNode node, int parentId)
            {
                // A node without children is never marked collapsed, even when its key is in a
                // set. Some keys, such as a period's duration adjustments, are shared by several
                // nodes, and a leaf among them stays open.
                bool collapsed = node.childNodes.Count > 0 && choice.isCollapsed(node);
                if (node.nodeType is TimelineNodeType.ScheduleRevision)
                {
                    var (dataContext, templateId, selectable) = scheduleRevisionItemOrder(node.nodeType);
                    items.Add(new SuperListBoxItem(node.id, dataContext, parentId, templateId, selectable, collapsed, false, true, false));
                }
                else
                {
                    items.Add(new SuperListBoxItem(node.id, node, parentId, node.nodeType.Tag, isSelectable(node), collapsed, false, true, false));
                }
                IEnumerable<TimelineNode> children = node.childNodes;
                if (node.nodeType is TimelineNodeType.ScheduleRevisionGroup group)
                {
                    // Called after the group's own item and before its children, so the column
                    // headers sit between them.
                    addScheduleRevisionGroupItem(node, node.nodeType);
                    var keyArray = getOrAddSortKeyArray(sortKeys, sortKeyArraysByKind, group.Item.revisionKind);
                    if (keyArray.Count > 0)
                    {
                        // Only revision nodes pass this filter, so the casts in the comparison
                        // below hold.
                        var sorted = node.childNodes.Where(c => c.nodeType is TimelineNodeType.ScheduleRevision).ToList();
                        sorted.Sort((a, b) => compareByKey(keyArray, 0,
                            new ValueTuple<int, ScheduleRevisionProps>(a.id, ((TimelineNodeType.ScheduleRevision)a.nodeType).Item),
                            new ValueTuple<int, ScheduleRevisionProps>(b.id, ((TimelineNodeType.ScheduleRevision)b.nodeType).Item)));
                        // Non-revision children keep their timeline order and come first, and the
                        // revisions follow in sort order. With no keys for the kind, the children
                        // stay as the timeline has them.
                        children = node.childNodes.Where(c => c.nodeType is not TimelineNodeType.ScheduleRevision).Concat(sorted);
                    }
                }
                foreach (var child in children)
                    add(child, node.id);
            }
            // Roots have no parent, and -1 marks the top level.
            foreach (var root in timeline.periodRoots.rawArrayUnsafe)
                add(root, -1);
            listBox.AddRange(items.ToArray());
            items.Clear();
        }

        /// A revision group kind's sort keys changed (UpdateRevisionKey(Direction)): the list box is filled again, its
        /// revisions in the new order, the collapsed nodes and the selection kept.
        public static void sortRevisionKind(SuperListBoxController listBox, SyntheticEventKind kind, RevisionSortKeys sortKeys, Timeline timeline)
        {
            // Read before Clear. getCollapsedNodes reads the list box's expand state, and once the
            // list box has no items it records nothing, so every node would come back expanded.
            var collapsed = getCollapsedNodes(timeline);
            var selected = listBox.SelectedId;
            // The offset must be stored while the selected row is still in the list box, before
            // Clear.
            listBox.StoreCurrentSelectionOffset();
            listBox.Clear();
            addToListBox(listBox, IsCollapsedChoice.NewNodesInSetsAreCollapsed(collapsed), sortKeys, timeline);
            // After the refill, the stored offset puts the selected row back where it was on
            // screen.
            listBox.Select(selected, SuperListBoxSelectionOffsetMode.UseStoredOffset);
        }
    }
}
