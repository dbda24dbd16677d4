using System;
using System.Collections.Generic;
using System.Linq;
using global::Da.Shared;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using Xunit;

namespace Da.Tests.Da
{
    // The hover data the network view asks the dataset model for.
    public class AnnotationsTests
    {
        /// <summary>
        /// Only the schedule, partitions, colours mode and WBS node views vary; every other part of
        /// the model is null, default or fixed.
        /// </summary>
        static Annotations.DatasetModel<int> datasetModel(DelayCalculation.PartitionedDataset partitioned, ColorsMode colorsMode,
            TypedIndexArray<WbsTrees.WbsNodeView> wbsNodeViews)
        {
            var unified = partitioned.unified;
            var timelineState = new Annotations.TimelineState(FSharpValueOption<TimelineNodePtr>.ValueNone,
                new TimelineEventPtr(partitioned.timeline, 0, 0, 0), DateTime.MinValue, DateTime.MinValue, null, null);
            var networkView = new Annotations.NetworkViewState(false, colorsMode, LabelsMode.CodeOnly, null, null, null, null);
            var views = new Annotations.ScheduleElementViews(null, default, null, null, wbsNodeViews, null, null);
            var activityFind = new Annotations.ActivityFindState(false, false, FSharpValueOption<Annotations.ActivityToFind>.ValueNone);
            return new Annotations.DatasetModel<int>(Guid.NewGuid(), "three weeks", null, unified.schedule, partitioned, timelineState,
                new DelayCalculation.ScheduleInputsOutputsCache(unified.schedule), null, networkView, 0, views, activityFind);
        }

        [Fact]
        public void HoveringTheChainGivesItsActivitiesColouredByTheirWbsNodeAndTheRootAsItsSuccessor()
        {
            var partitioned = DelayAnalysisTests.AnalyzeThreeWeeks();
            var unified = partitioned.unified;
            var wbsNodes = unified.schedule.wbs.nodes.rawArrayUnsafe;
            // each WBS node shows its own colour and is named after its id
            var wbsNodeViews = new TypedIndexArray<WbsTrees.WbsNodeView>(wbsNodes.Select(node => new WbsTrees.WbsNodeView(
                new WbsTrees.WbsNode(node.id, node.depth, "node " + node.id, new Color((byte)(10 * node.id), 0, 0), node.id),
                "W" + node.id, false, null)).ToArray());
            IVertexHoverDataLookup model = datasetModel(partitioned, ColorsMode.Wbs, wbsNodeViews);

            // A -> B -> C is one simple chain: tree node 1, hanging from the Root (node 0)
            VertexHoverData hover = model.Query(1);

            var chain = Assert.IsType<VertexViewModel.ActivityChainViewModelCase>(hover.viewModel).item;
            var network = unified.schedule.revisionData;
            // The chain lists its activities from last to first.
            Assert.Equal(new[] { "C", "B", "A" }, chain.activities.Select(activity => activity.code));
            var b = chain.activities[1];
            // B's WBS node as the first snapshot records it; the hover must name and colour B
            // after that node.
            int wbsOfB = unified.snapshots.rawArrayUnsafe[0].activityWbsNode.rawArrayUnsafe[network._activityIdsByCode["B"]];
            Assert.Equal("node " + wbsOfB, b.wbsName);
            Assert.Equal("W" + wbsOfB, b.wbsCode);
            Assert.Equal(new Color((byte)(10 * wbsOfB), 0, 0), b.color);
            Assert.Empty(hover.predecessorIdPairs);
            // The Root, vertex 0, is the only successor, reached with no edge id.
            var successor = Assert.Single(hover.successorIdPairs);
            Assert.Equal(0, successor.vertexId);
            Assert.Null(successor.edgeId);
        }

        [Fact]
        public void HoveringTheRootGivesNoHoverData()
        {
            var partitioned = DelayAnalysisTests.AnalyzeThreeWeeks();
            IVertexHoverDataLookup model = datasetModel(partitioned, ColorsMode.Wbs, default);

            // Assert.Same: the Root gives the shared empty value itself, not an equal one.
            Assert.Same(Annotations.VertexHoverData.empty, model.Query(0));
        }
    }
}
