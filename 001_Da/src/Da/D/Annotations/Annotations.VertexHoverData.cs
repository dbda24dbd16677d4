// Annotations.VertexHoverData.forNode: the hover data of a network node, for its caller (DatasetModel.Query,
// the network view's hover), over the helpers beside it in Annotations.cs.
using System.Collections.Generic;
using Drarotro.Scheduling;
using UtilFs.Collections;
using Da.Shared;

namespace Da
{
    using static Types;
    using static Trees;

    public static partial class Annotations
    {
        public static partial class VertexHoverData
        {
            /// The hover data of a network vertex (a node of the tree of the period selected on the timeline), at the
            /// timeline selection: the view model of its activity or chain, with the dates and floats of the schedule
            /// calculated at that point, and the vertex-edge pairs of its predecessors and successors. The Root, and a
            /// period that was not treeified, give the empty hover data.
            internal static Da.Shared.VertexHoverData forNode<TGanttViewState>(DatasetModel<TGanttViewState> model, int vertexId)
            {
                DelayCalculation.PartitionedDataset partitioned = model.partitioned;
                Simulation.SimulationPtr simPtr = TimelineModule.convertToSimPtr(partitioned.simulated.simulations, model.timelineState.selectedTimelineEventPtr);
                var visual = simPtr.simulation.diff.beforeStructure.visual;
                if (visual.IsNone)
                {
                    return empty;
                }

                // vertexId must be a node index of this period's tree; an index outside the array
                // throws.
                TreeNode treeNode = visual.Value.tree.nodes.rawArrayUnsafe[vertexId];
                NodeType nodeType = treeNode.nodeType;
                // Only activities and simple chains have a view model; the Root and every other
                // node type get the empty hover data.
                if (nodeType.Tag != NodeType.Tags.Activity && nodeType.Tag != NodeType.Tags.SimpleChain)
                {
                    return empty;
                }

                ScheduleInputs<UnifiedCalendarVersion> inputs = model.scheduleCache.createInputsAtSimPtr(partitioned.customized, simPtr);
                // The outputs are calculated from these inputs, so both must come from the same
                // simPtr.
                ScheduleCalculationOutputs outputs = model.scheduleCache.createUpdatedOutputs(partitioned.customized, simPtr.simulation, inputs);
                ForwardPassOutput forward = outputs.forwardPass;
                BackwardPassOutput backward = outputs.backwardPass;
                UnifiedNetwork network = model.unifiedSchedule.revisionData;
                System.DateTime baseDate = model.unifiedSchedule.projectStart;

                VertexViewModel viewModel;
                if (nodeType is NodeType.Activity activity)
                {
                    int actId = activity.item;
                    // The lower of the start and finish total floats decides criticality: a start
                    // float of 3 and a finish float of -2 give -2, which counts as critical.
                    int totalFloat = System.Math.Min(backward.actStartTotalFloats.rawArrayUnsafe[actId], backward.actFinishTotalFloats.rawArrayUnsafe[actId]);
                    // An actualFinishR other than int.MaxValue keeps the activity from being
                    // critical, whatever its float.
                    bool isCritical = inputs.activities.rawArrayUnsafe[actId].actualFinishR == int.MaxValue && totalFloat <= 0;
                    viewModel = VertexViewModel.NewActivityViewModel(activityViewModel(model, baseDate, network, inputs,
                        backward.actStartTotalFloats, backward.actFinishTotalFloats, forward.actRemEarlyStarts, forward.actRemEarlyFinishes,
                        isCritical ? OverlayNodeGlowStyle.Critical : OverlayNodeGlowStyle.None, OverlayEdgeStyle.None, actId));
                }
                else
                {
                    // Past the check above, this branch only sees a SimpleChain.
                    viewModel = activityChainViewModel(model, baseDate, network, network.predecessorRels, inputs,
                        backward.actStartTotalFloats, backward.actFinishTotalFloats, backward.actWeakCriticality,
                        forward.actRemEarlyStarts, forward.actRemEarlyFinishes, nodeType, null);
                }

                NetworkRenderInputs rendering = visual.Value.rendering;
                var predecessorIdPairs = new List<VertexEdgeIdPair>();
                addPredecessorIdPairs(inputs.predecessorRelationships, rendering, treeNode, predecessorIdPairs, null);

                // the edges that have the vertex as their child: its tree edge and the other edges its successors hold
                var successorIdPairs = new List<VertexEdgeIdPair>();
                var addSuccessorIdPair = new AddSuccessorIdPair(inputs.predecessorRelationships, visual.Value, rendering, successorIdPairs);
                // Successors are found by scanning every node's edges for this vertex as child, so
                // the cost grows with the whole tree, not with the vertex's own edges.
                foreach (TreeNode node in visual.Value.tree.nodes.rawArrayUnsafe)
                {
                    foreach (TreeEdge edge in node.twrChildEdges)
                    {
                        if (edge.childNode.node == vertexId) addSuccessorIdPair.Invoke(edge);
                    }
                    foreach (TreeEdge edge in node.calculationChildEdges)
                    {
                        if (edge.childNode.node == vertexId) addSuccessorIdPair.Invoke(edge);
                    }
                }

                return new Da.Shared.VertexHoverData(viewModel, predecessorIdPairs.ToArray(), successorIdPairs.ToArray());
            }
        }
    }
}
