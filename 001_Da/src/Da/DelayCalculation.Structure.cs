// The structure analysis stage's pieces: the cycle check and the
// topological sort of the active network, and the Invoke of the closures RelsWbsMeasure and StructurePercentClosure.
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da
{
    public static partial class DelayCalculation
    {
        /// Depth-first search over the active network (the activities whose gatesOut and the relationships whose
        /// gatesIn are set), from each activity in index order; adds each activity to finished when all its
        /// successors are done. False when it meets a relationship back to an activity still being visited (a cycle).
        private static bool visitActiveNetwork(
            Types.UnifiedNetwork network,
            Stack<int> succStack,
            TypedIndexArray<VisitState> visitStates,
            TypedIndexArray<bool> gatesOut,
            TypedIndexArray<bool> gatesIn,
            List<int> finished)
        {
            var states = visitStates.rawArrayUnsafe;
            var actIsActive = gatesOut.rawArrayUnsafe;
            var relIsActive = gatesIn.rawArrayUnsafe;
            // The state buffer is reset on every call, so the same arrays can be reused across
            // calls.
            for (int actId = 0; actId < states.Length; actId++)
                states[actId] = VisitState.NotVisited;

            var isAcyclic = true;
            // succStack is a reused buffer and may hold entries from an earlier call.
            succStack.Clear();
            for (int start = 0; start < states.Length; start++)
            {
                // Inactive activities never start a visit, and the check below also skips them as
                // successors.
                if (!actIsActive[start] || !states[start].IsNotVisited)
                    continue;

                succStack.Push(start);
                while (succStack.Count > 0)
                {
                    var entry = succStack.Pop();
                    // A negative entry is ~actId, which is always below zero for actId >= 0 (~0 is
                    // -1), so it cannot be mistaken for an id. It is pushed under the successors,
                    // so it pops only after they have all finished, giving post-order.
                    if (entry < 0)
                    {
                        // ~actId marks the end of actId's visit.
                        states[~entry] = VisitState.Visited;
                        finished?.Add(~entry);
                        continue;
                    }

                    // An activity can be pushed by several predecessors before it is visited. The
                    // later pops are skipped.
                    if (!states[entry].IsNotVisited)
                        continue;

                    states[entry] = VisitState.Visiting;
                    succStack.Push(~entry);
                    foreach (var rel in Helpers.GlobalNetwork.getSuccessors(network, entry))
                    {
                        if (!relIsActive[rel.id] || !actIsActive[rel.succActId])
                            continue;

                        var succState = states[rel.succActId];
                        // A Visiting successor is on the current path, so this relationship closes
                        // a cycle. The search still continues so that finished covers every active
                        // activity.
                        if (succState.IsVisiting)
                            isAcyclic = false;
                        else if (succState.IsNotVisited)
                            succStack.Push(rel.succActId);
                    }
                }
            }

            return isAcyclic;
        }

        /// True when the active network has no cycle.
        internal static bool isValidSchedule(
            Types.UnifiedNetwork network,
            Stack<int> succStack,
            TypedIndexArray<VisitState> visitStates,
            TypedIndexArray<bool> gatesOut,
            TypedIndexArray<bool> gatesIn) =>
            visitActiveNetwork(network, succStack, visitStates, gatesOut, gatesIn, null);

        /// The active activities in topological order (each after all its active predecessors).
        internal static int[] topologicalSortSchedule(
            Types.UnifiedNetwork network,
            Stack<int> succStack,
            TypedIndexArray<VisitState> visitStates,
            TypedIndexArray<bool> gatesOut,
            TypedIndexArray<bool> gatesIn)
        {
            var finished = new List<int>();
            visitActiveNetwork(network, succStack, visitStates, gatesOut, gatesIn, finished);
            // Reversed post-order puts each activity before its successors. The order is
            // topological only when the active network is acyclic.
            finished.Reverse();
            return finished.ToArray();
        }

        internal sealed partial class RelsWbsMeasure
        {
            /// How closely the relationships tie their activities in the WBS: the greatest depth of the deepest
            /// common WBS ancestor of a relationship's two activities (-1 for no relationship).
            public override int Invoke(IEnumerable<Types.UnifiedRel> rels)
            {
                // Starts at -1, so an empty set of relationships yields -1.
                var measure = -1;
                foreach (var rel in rels)
                    measure = Math.Max(measure, relCommonWbsAncestorDepth(globalWbsNodes, actWbsNodes, rel));
                return measure;
            }
        }

        internal sealed partial class StructurePercentClosure
        {
            /// The structure of a period: its topological order (and each activity's ordinal in it, -1 for the
            /// activities it leaves out) and, when the period was treeified, the tree with its drawing.
            public override ScheduleStructure.TreeifiedScheduleWithVisual Invoke(
                int idx, Tuple<int, int[], FSharpValueOption<Trees.TreeifiedSchedule>> structure)
            {
                var periodId = structure.Item1;
                var topoSortedActIds = structure.Item2;
                // Sized to every activity, so activities missing from this period's order keep -1.
                var ordinals = new int[network._numActivities];
                Array.Fill(ordinals, -1);
                for (int i = 0; i < topoSortedActIds.Length; i++)
                    ordinals[topoSortedActIds[i]] = i;

                var visual = FSharpValueOption<ScheduleStructure.VisualStructure>.ValueNone;
                if (structure.Item3.IsSome)
                {
                    var tree = structure.Item3.Value;
                    // WBS nodes come from this period's own snapshot, not a shared one.
                    var actWbsNodes = dataset.unified.snapshots.rawArrayUnsafe[periodId].activityWbsNode;
                    var rendering = renderTree(tree, wbsNodeNameOfActivity(globalWbsNodes, actWbsNodes), wbsNodeNameOfChain(globalWbsNodes, actWbsNodes));
                    visual = FSharpValueOption<ScheduleStructure.VisualStructure>.NewValueSome(new ScheduleStructure.VisualStructure(tree, rendering));
                }

                // Structures may finish concurrently. Marking done and reporting under one lock
                // keeps each report consistent.
                lock (percentCompleteByStructure)
                {
                    percentCompleteByStructure[idx] = 1.0;
                    reportStructurePercent(reportPercent, percentCompleteByStructure, null);
                }

                return new ScheduleStructure.TreeifiedScheduleWithVisual(
                    idx, periodId, visual, topoSortedActIds, new TypedIndexArray<int>(ordinals));
            }
        }

        /// The drawing of a tree: a vertex per tree node, predecessors to the left of their successors (the Root,
        /// which only stands in for the project's finish, at the right), each leaf on its own row and a parent
        /// between its first and last child; an edge per drawn tree and non-tree edge.
        private static Shared.NetworkRenderInputs renderTree(
            Trees.TreeifiedSchedule tree,
            FSharpFunc<int, string> wbsNameOfActivity,
            FSharpFunc<Trees.ChainLink[], string> wbsNameOfChain)
        {
            var nodes = tree.nodes.rawArrayUnsafe;
            var depth = new int[nodes.Length];
            var row = new double[nodes.Length];

            var preorder = new List<int>();
            var stack = new Stack<int>();
            // Node 0 is the tree's root.
            stack.Push(0);
            while (stack.Count > 0)
            {
                var node = stack.Pop();
                preorder.Add(node);
                var childEdges = nodes[node].twrChildEdges;
                // Children are pushed last-to-first so they pop first-to-last. The preorder, and
                // therefore the leaf rows, follow child order.
                for (int i = childEdges.Count - 1; i >= 0; i--)
                {
                    var child = childEdges[i].childNode.node;
                    depth[child] = depth[node] + 1;
                    stack.Push(child);
                }
            }

            var nextRow = 0.0;
            var maxDepth = 0;
            foreach (var node in preorder)
            {
                maxDepth = Math.Max(maxDepth, depth[node]);
                // Leaves take consecutive rows 0, 1, 2 and so on, in preorder.
                if (nodes[node].twrChildEdges.Count == 0)
                    row[node] = nextRow++;
            }

            // Reverse preorder handles every child before its parent. For example, children on
            // rows 0 and 3 put the parent on row 1.5.
            for (int i = preorder.Count - 1; i >= 0; i--)
            {
                var childEdges = nodes[preorder[i]].twrChildEdges;
                if (childEdges.Count > 0)
                    row[preorder[i]] = (row[childEdges[0].childNode.node] + row[childEdges[childEdges.Count - 1].childNode.node]) / 2.0;
            }

            var edgeCount = 0;
            var vertices = new Shared.VertexData[nodes.Length];
            for (int node = 0; node < nodes.Length; node++)
            {
                var treeNode = nodes[node];
                // The x position is (maxDepth − depth) × 160, so the root is rightmost and the
                // deepest nodes sit at x = 0. For example, maxDepth 3 and depth 1 give x = 320.
                // The y position is row × 48.
                var center = new Da.Shared.NetworkPoint((maxDepth - depth[node]) * 160.0, row[node] * 48.0);
                var isRoot = treeNode.nodeType.Tag == Trees.NodeType.Tags.Root;
                vertices[node] = new Shared.VertexData(center, isRoot ? Shared.VertexStyle.SurrogatedOnly : Shared.VertexStyle.Normal);
                if (treeNode.nodeType is Trees.NodeType.Activity activity)
                    vertices[node].label = wbsNameOfActivity.Invoke(activity.item);
                else if (treeNode.nodeType is Trees.NodeType.SimpleChain chain)
                    vertices[node].label = wbsNameOfChain.Invoke(chain.item);

                // The edge count is one past the largest parentEdgeIdx over both tree and
                // calculation edges, so every parentEdgeIdx indexes into edges.
                foreach (var edge in treeNode.twrChildEdges)
                    edgeCount = Math.Max(edgeCount, edge.parentEdgeIdx + 1);
                foreach (var edge in treeNode.calculationChildEdges)
                    edgeCount = Math.Max(edgeCount, edge.parentEdgeIdx + 1);
            }

            var edges = new Shared.EdgeStaticData[edgeCount];
            for (int i = 0; i < edges.Length; i++)
                edges[i] = new Shared.EdgeStaticData();

            // A fresh Guid on every call, so each rendering is distinct.
            return new Shared.NetworkRenderInputs(Guid.NewGuid(), vertices, edges);
        }
    }
}
