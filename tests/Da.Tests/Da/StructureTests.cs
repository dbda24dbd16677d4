using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using Xunit;

namespace Da.Tests.Da
{
    /// <summary>
    /// Ordering and cycle checks, treeify, WBS ancestors and batch additions, on a hand-built
    /// six-activity network.
    /// </summary>
    public class StructureTests
    {
        // Relationship i links links[i].pred to links[i].succ.
        static Types.UnifiedNetwork Network(int numActivities, params (int pred, int succ)[] links)
        {
            // A relationship's id is its index in links.
            var rels = links.Select((l, i) => new Types.UnifiedRel(i, l.pred, l.succ, global::Drarotro.RelationshipType.FS)).ToArray();
            // predecessorRels is grouped by successor and successorRels by predecessor. OrderBy is
            // stable, so ids stay ascending within each group.
            var preds = rels.OrderBy(r => r.succActId).ToArray();
            var succs = rels.OrderBy(r => r.predActId).ToArray();
            // An activity's handle is (count of rels keyed below it, count keyed to it). Activity
            // 0's successor handle is (0, 2), for its links to 1 and 4.
            TypedIndexArray<Types.RelsHandle> handles(Func<Types.UnifiedRel, int> key) =>
                new TypedIndexArray<Types.RelsHandle>(Enumerable.Range(0, numActivities)
                    .Select(a => new Types.RelsHandle(rels.Count(r => key(r) < a), rels.Count(r => key(r) == a))).ToArray());

            // The constructor is bypassed, so any field not set below keeps its default value.
            var network = (Types.UnifiedNetwork)RuntimeHelpers.GetUninitializedObject(typeof(Types.UnifiedNetwork));
            network._numActivities = numActivities;
            network._numRelationships = rels.Length;
            network._relationships = new TypedIndexArray<Types.UnifiedRel>(rels);
            network._predecessorRels = new TypedIndexArray<Types.UnifiedRel>(preds);
            network._successorRels = succs;
            network._predecessorHandles = handles(r => r.succActId);
            network._successorHandles = handles(r => r.predActId);
            return network;
        }

        static TypedIndexArray<bool> Gates(params bool[] gates) => new TypedIndexArray<bool>(gates);

        // 0 -> 1 -> 2 -> 3, 0 -> 4 -> 3, and 3 -> 0 (relationship 5) closing a cycle; activity 5 stands alone.
        static readonly Types.UnifiedNetwork network = Network(6, (0, 1), (1, 2), (2, 3), (0, 4), (4, 3), (3, 0));
        /// <summary>
        /// Activity 5 is off; it has no links.
        /// </summary>
        static readonly TypedIndexArray<bool> activeActs = Gates(true, true, true, true, true, false);
        /// <summary>
        /// Relationship 5 (3 -&gt; 0) is off, which opens the cycle.
        /// </summary>
        static readonly TypedIndexArray<bool> relsWithoutCycle = Gates(true, true, true, true, true, false);

        [Fact]
        public void TopologicalSortOrdersTheActiveNetworkAndCycleCheckSeesOnlyActiveRelationships()
        {
            // Scratch stack and visit states, sized for six activities and reused by every call
            // below.
            var stack = new Stack<int>();
            var states = new TypedIndexArray<DelayCalculation.VisitState>(new DelayCalculation.VisitState[6]);

            var order = DelayCalculation.topologicalSortSchedule(network, stack, states, activeActs, relsWithoutCycle);
            // Only the active activities 0–4 are ordered.
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, order.OrderBy(a => a));
            foreach (var rel in network._relationships.rawArrayUnsafe.Take(5))
                Assert.True(Array.IndexOf(order, rel.predActId) < Array.IndexOf(order, rel.succActId));

            Assert.True(DelayCalculation.isValidSchedule(network, stack, states, activeActs, relsWithoutCycle));
            // With relationship 5 on, 0 -> 1 -> 2 -> 3 -> 0 is a cycle.
            Assert.False(DelayCalculation.isValidSchedule(network, stack, states, activeActs, Gates(true, true, true, true, true, true)));
            // With activity 3 off, every cycle through it breaks even with all relationships on.
            // The check follows only links between active activities.
            Assert.True(DelayCalculation.isValidSchedule(network, stack, states, Gates(true, true, true, false, true, false), Gates(true, true, true, true, true, true)));
        }

        [Fact]
        public void TreeifyCollapsesSimpleChainsAndHangsEachNodeFromItsBestMeasuredSuccessor()
        {
            // A topological order of the active activities.
            var order = new[] { 0, 1, 2, 4, 3 };
            var types = new TypedIndexArray<global::Drarotro.ActivityType>(new global::Drarotro.ActivityType[6]);
            // Prefer the successor reached through activity 4.
            var measure = FuncConvert.FromFunc<IReadOnlyList<Types.UnifiedRel>, int>(rels => rels.Any(r => r.succActId == 4) ? 1 : 0);

            var tree = Trees.treeify(measure, order, activeActs, relsWithoutCycle, types, network);
            var nodes = tree.nodes.rawArrayUnsafe;
            // Five nodes: the root, activities 0, 4 and 3, and one chain.
            Assert.Equal(5, nodes.Length);
            Assert.True(nodes[0].nodeType.Tag == Trees.NodeType.Tags.Root);
            var chain = nodes.Select(n => n.nodeType).OfType<Trees.NodeType.SimpleChain>().Single();
            // Activities 1 and 2 each have a single predecessor and a single successor, so they
            // collapse into one chain node.
            Assert.Equal(new[] { 1, 2 }, chain.item.Select(l => l.activityId));

            int nodeOf(int actId) => nodes.Single(n => n.nodeType is Trees.NodeType.Activity a && a.item == actId).node;
            // Activity 3 has no active successor, so it hangs from the root.
            Assert.Equal(nodeOf(3), nodes[0].twrChildEdges.Single().childNode.node);
            Assert.Empty(nodes[nodeOf(0)].twrChildEdges);
            // Activity 0 has two successors, 1 and 4. The measure prefers 4, so 0 hangs from 4.
            Assert.Equal(nodeOf(0), nodes[nodeOf(4)].twrChildEdges.Single().childNode.node);
            // Relationship 1 (1 -> 2) lies inside the chain, and 0 (0 -> 1) lost to 0 -> 4
            // (relationship 3).
            Assert.IsType<Trees.RelationshipGeometry.Collapsed>(tree.relationshipGeometries[1]);
            Assert.IsType<Trees.RelationshipGeometry.NonTreeEdge>(tree.relationshipGeometries[0]);
            Assert.IsType<Trees.RelationshipGeometry.TreeEdge>(tree.relationshipGeometries[3]);
            // The gated-off relationship 5 gets no geometry.
            Assert.False(tree.relationshipGeometries.ContainsKey(5));

            // A level of effort activity never joins a chain.
            types.rawArrayUnsafe[2] = global::Drarotro.ActivityType.LevelOfEffort;
            var withLoe = Trees.treeify(measure, order, activeActs, relsWithoutCycle, types, network);
            Assert.Empty(withLoe.nodes.rawArrayUnsafe.Select(n => n.nodeType).OfType<Trees.NodeType.SimpleChain>());
        }

        [Fact]
        public void DeepestCommonWbsAncestorAndBatchAdditions()
        {
            // Children take depth parent.depth + 1 from this depth-0 root.
            var root = new Types.UnifiedWbsNode(0, "R", "R", 0, 0, FSharpValueOption<Types.UnifiedWbsNode>.ValueNone, new List<Types.UnifiedWbsNode>());
            Types.UnifiedWbsNode child(int id, Types.UnifiedWbsNode parent) =>
                new Types.UnifiedWbsNode(id, "", "", 0, parent.depth + 1, FSharpValueOption<Types.UnifiedWbsNode>.NewValueSome(parent), new List<Types.UnifiedWbsNode>());
            var a = child(1, root);
            var a1 = child(2, a);
            var a11 = child(3, a1);
            var b = child(4, root);
            // a11 and node 5 meet at a (id 1). b and a11 meet only at the root.
            Assert.Equal(1, WbsTrees.getDeepestCommonAncestor(a11, child(5, a)).id);
            Assert.Equal(0, WbsTrees.getDeepestCommonAncestor(b, a11).id);
            Assert.Equal(2, WbsTrees.getDeepestCommonAncestor(a1, a11).id);

            var fragnet = new ScheduleStructure.Fragnet(new[] { 1 }, new int[0], new[] { 0 }, new int[0]);
            var batch = new ScheduleStructure.StructureChangeBatch(0, new[] { fragnet }, new ScheduleStructure.Fragnet[0], new[] { 2 }, new[] { 3 });
            var gatesOut = Gates(false, false, false);
            var gatesIn = Gates(false, false, false, false);
            // gatesOut gets the fragnet's 1. gatesIn gets the fragnet's 0 and the batch's 2, while
            // the batch's 3 stays false.
            ScheduleStructure.applyBatchAdditions(batch, gatesOut, gatesIn);
            Assert.Equal(new[] { false, true, false }, gatesOut.rawArrayUnsafe);
            Assert.Equal(new[] { true, false, true, false }, gatesIn.rawArrayUnsafe);
        }
    }
}
