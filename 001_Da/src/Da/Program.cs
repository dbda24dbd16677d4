/*
 * Provides helpers for a WPF network view and timeline selection: model equality, posting external
 * messages to the UI thread, running a startup task, painting and labelling graph vertices, and
 * picking timeline nodes. updateVertexColors turns the current colors mode into a per-activity
 * color function and hands it to applyVertexColors. applyVertexColors walks the rendering's vertex
 * array and the tree node array in step, by the same index. updateVertexLabels walks the same pair
 * of arrays and reuses chain labels held in the network view state between calls. For timeline
 * selection, selectRevisionNode falls back to selectPeriodNode, which in turn falls back to
 * pickProgressNodeAtInstant.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using System.Windows;
using FSharp.Control.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Da.Shared;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;
using static Da.Helpers.Colors;


namespace Da
{
    public static partial class Program
    {
        /// <summary>
        /// Compares two models field by field with &amp;&amp;, so it stops at the first difference.
        /// Plain booleans use ==, and every other field is compared structurally through comp. The
        /// unit parameter is ignored.
        /// </summary>
        internal static bool modelEquals(
                            Program.Model @this,
                            Program.Model obj,
                            IEqualityComparer comp,
                            Microsoft.FSharp.Core.Unit unitVar) => ((((((GenericEqualityWithComparerIntrinsic(comp, @this.reportTableOfContentsListBox, obj.reportTableOfContentsListBox) && @this.screen.Equals(obj.screen, comp)) && (@this.isNetworkScreenEnabled == obj.isNetworkScreenEnabled)) && @this.openProjectModel.Equals(obj.openProjectModel, comp)) && (@this.isShuttingDown == obj.isShuttingDown)) && GenericEqualityWithComparerIntrinsic(comp, @this.cancellationSessionManager, obj.cancellationSessionManager)) && GenericEqualityWithComparerIntrinsic(comp, @this.calculationProgressVM, obj.calculationProgressVM)) && @this.newVersion.Equals(obj.newVersion, comp);

        /// <summary>
        /// The CompilationMapping attribute lets F# callers see this property as a module-level
        /// value rather than a property.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static FSharpEvent<Program.Msg> externalMsgDispatched
        {
            get => h.u.Program.externalMsgDispatched;
        }


        /// <summary>
        /// BeginInvoke queues the message on the WPF application dispatcher and returns at once, so
        /// this may be called from any thread. The message is captured in a
        /// TriggerExternalMsgDispatched instance, and its Invoke runs later on the UI thread. It
        /// needs Application.Current to be set.
        /// </summary>
        public static void dispatchExternalMsg(Program.Msg msg) => Application.Current.Dispatcher.BeginInvoke(new Action(new Program.TriggerExternalMsgDispatched(msg).Invoke), Array.Empty<object>());


        /// <summary>
        /// Hands Program.ew.Instance to the task builder's run and returns the resulting Task of
        /// Msg.
        /// </summary>
        internal static Task<Program.Msg> runStartupTask(Microsoft.FSharp.Core.Unit unitVar0) => FSharp.Control.Tasks.TaskBuilder.run<Program.Msg>(Program.ew.Instance);

        #region Annotations functions

        /// <summary>
        /// Assumptions:
        /// - Every tree node has a unique color.
        /// </summary>
        internal static void applyVertexColors(
                    NetworkRenderInputs rendering,
                    UtilFs.Collections.TypedIndexArray<Trees.TreeNode> treeNodesLookup,
                    Annotations.GlobalActivityViews activityViews,
                    FSharpFunc<int, Color> colorSetIdLookup)
        {
            // Drops earlier color registrations first, so the ids registered below are the only
            // ones left from this pass.
            rendering.ClearRegisteredColors();

            var vertexDataArray = rendering.VertexData;
            // Index i is used both for the vertex and for the tree node, so the two arrays must be
            // parallel and the node array at least as long as VertexData.
            for (int i = 0; i < vertexDataArray.Length; i++)
            {
                var vertexData = vertexDataArray[i];
                var treeNode = treeNodesLookup.rawArrayUnsafe[i];

                switch (treeNode.nodeType)
                {
                    // A single activity gets one color. That color is written to the activity's
                    // view and also registered as a single-color set for the vertex.
                    case Trees.NodeType.Activity actId:
                        int actIdValue = actId.item;
                        var clr = colorSetIdLookup.Invoke(actIdValue);
                        activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(actIdValue)).Color = clr;
                        vertexData.colorSetId = rendering.RegisterColor(clr);
                        break;

                    case Trees.NodeType.SimpleChain simpleChainElems:
                        var chainElems = simpleChainElems.item;

                        // Every activity in the chain has its view colored, even though the vertex
                        // itself shows at most three colors.
                        for (int j = 0; j < chainElems.Length; ++j)
                        {
                            var chainElem = chainElems[j];
                            activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(chainElem.activityId)).Color = colorSetIdLookup.Invoke(chainElem.activityId);
                        }

                        // Reading element 0 and element Length-1 requires a chain with at least
                        // one element.
                        var startActId = chainElems[0].activityId;
                        var endActId = chainElems[chainElems.Length - 1].activityId;

                        var startClr = colorSetIdLookup.Invoke(startActId);
                        var endClr = colorSetIdLookup.Invoke(endActId);

                        // When the two ends differ, the vertex gets a two-color set. For example,
                        // start red and end blue register (red, blue), and the middle elements are
                        // not examined.
                        if (!startClr.Equals(endClr, LanguagePrimitives.GenericEqualityComparer))
                        {
                            vertexData.colorSetId = rendering.RegisterColorSet(startClr, endClr);
                            break;
                        }

                        // The ends match here, so the code looks for the first color after the
                        // start that differs from it. Skip(1) also includes the last element, but
                        // that one equals the start and can never match. Map and TryFind are lazy,
                        // so the lookup stops at the first hit.
                        var midChainElems = SeqModule.Skip(1, chainElems);
                        var midChainColors = SeqModule.Map(FuncConvert.FromFunc<Trees.ChainLink, Color>(chainElem => colorSetIdLookup.Invoke(chainElem.activityId)), midChainElems);
                        var midChainClr = SeqModule.TryFind(FuncConvert.FromFunc<Color, bool>(c => !c.Equals(startClr)), midChainColors);

                        // A None option is null here, which means every element in the chain has
                        // the start color, so one plain color is enough. For example, red, red,
                        // red registers red.
                        if (midChainClr is null)
                        {
                            vertexData.colorSetId = rendering.RegisterColor(startClr);
                            break;
                        }

                        // For example, red, green, blue, red registers (red, blue, red): blue is
                        // the first color after the start that differs from red.
                        vertexData.colorSetId = rendering.RegisterColorSet(startClr, midChainClr.Value, endClr);
                        break;

                    // Project finish and status nodes are always gray, whatever colors mode is
                    // active.
                    case Trees.NodeType prLogicNode when prLogicNode.IsPrLogicNode:
                        vertexData.colorSetId = rendering.RegisterColor(gray);
                        break;

                    case Trees.NodeType statusNode when statusNode.IsStatusNode:
                        vertexData.colorSetId = rendering.RegisterColor(gray);
                        break;

                }
            }
        }

        public static void updateVertexColors<a>(
                                Types.UnifiedSchedule<a> unifiedSchedule,
                                Annotations.NetworkViewState networkState,
                                Annotations.ScheduleElementViews views,
                                ScheduleStructure.VisualStructure visualStructure,
                                DelayCalculation.CachedScheduleInputsAndOutputs inputsOutputs)
        {
            // Early start and finish values are minute offsets from the project start, so they are
            // turned into dates by adding them to this value.
            var statusDate = unifiedSchedule._projectStart;
            var rendering = visualStructure.rendering;
            var nsStructure = visualStructure.tree;
            var treeNodesLookup = nsStructure.nodes;

            var activityWebLkp = views.activityViews;

            // Each case builds a function from activity id to Color. Any tag not listed falls to
            // the default, which makes every activity gray.
            switch (networkState.colorsMode.Tag)
            {

                default:
                    applyVertexColors(rendering, treeNodesLookup, activityWebLkp, FuncConvert.FromFunc<int, Color>(_ => Helpers.Colors.gray));
                    break;

                case ColorsMode.Tags.Wbs:
                    var activityWbsNodes = inputsOutputs.inputs.activityWbsNodes;
                    var wbsElems = views.wbsNodeViews;
                    // Two lookups: activity id to WBS node index, then that node's view color.
                    applyVertexColors(rendering, treeNodesLookup, activityWebLkp, FuncConvert.FromFunc<int, Color>(actId => wbsElems.rawArrayUnsafe[activityWbsNodes.rawArrayUnsafe[actId]].node.color));
                    break;

                case ColorsMode.Tags.Calendar:
                    var actInputs = inputsOutputs.inputs.activities;
                    var calendarIdsLkp = inputsOutputs.inputs.calendarVersions;
                    var calendarViews = views.calendarViews;
                    // Three lookups: activity id to its input's calendarId, then the calendar
                    // version's calId, then that calendar view's color.
                    applyVertexColors(rendering, treeNodesLookup, activityWebLkp, FuncConvert.FromFunc<int, Color>(actId => calendarViews.rawArrayUnsafe[calendarIdsLkp.rawArrayUnsafe[actInputs.rawArrayUnsafe[actId].calendarId].calId].color));
                    break;

                case ColorsMode.Tags.Constraint:
                    var actConstraints = inputsOutputs.inputs.activityConstraints;
                    // A new ConstraintColorLookup is built over the activity constraints on every
                    // call, and its result for actId is returned.
                    applyVertexColors(rendering, treeNodesLookup, activityWebLkp, FuncConvert.FromFunc<int, Color>(actId => new ConstraintColorLookup(actConstraints).Invoke(actId)));
                    break;

                case ColorsMode.Tags.StartDate:
                    var colorer1 = views.timeColorer;
                    var earlyStarts = inputsOutputs.outputs.forwardPass.actRemEarlyStarts;
                    var acts = inputsOutputs.inputs.activities;
                    // For example, an early start of 1440 gives the date one day after project
                    // start, and timeColorer maps that date to a color.
                    applyVertexColors(rendering, treeNodesLookup, activityWebLkp, FuncConvert.FromFunc<int, Color>(actId =>
                    colorer1.GetColor(statusDate.AddMinutes(earlyStarts.rawArrayUnsafe[actId]))));
                    break;

                case ColorsMode.Tags.FinishDate:
                    var colorer2 = views.timeColorer;
                    var earlyFinishes = inputsOutputs.outputs.forwardPass.actRemEarlyFinishes;
                    var acts2 = inputsOutputs.inputs.activities;
                    // Same as the start-date case, but it uses the forward pass's remaining early
                    // finishes.
                    applyVertexColors(rendering, treeNodesLookup, activityWebLkp, FuncConvert.FromFunc<int, Color>(actId =>
                    colorer2.GetColor(statusDate.AddMinutes(earlyFinishes.rawArrayUnsafe[actId]))));
                    break;

            }
        }


        public static void updateVertexLabels<a>(
                                Types.UnifiedSchedule<a> unifiedSchedule,
                                Annotations.NetworkViewState networkState,
                                ScheduleStructure.VisualStructure visualStructure,
                                DelayCalculation.CachedScheduleInputsAndOutputs inputsOutputs)
        {
            var rendering = visualStructure.rendering;

            var nsStructure = visualStructure.tree;
            var treeNodesLookup = nsStructure.nodes;

            var vertexDataArray = rendering.VertexData;
            var labelsMode = networkState.labelsMode;

            // Activity codes are indexed by activity id. activityNames maps an activity id to an
            // index into the shared _strings table.
            var actIds = unifiedSchedule._revisionData._activityCodes;
            var actNames = inputsOutputs.inputs.activityNames;
            var names = unifiedSchedule._revisionData._strings;

            // Both caches live on the network view state, so chain labels built in one call are
            // reused by later calls instead of rebuilt.
            var twoNodesCache = networkState.chainCodeOnlyLabelCache;
            var simpleChainCache = networkState.chainCodeAndNameLabelCache;

            // As in applyVertexColors, the vertex index is also the tree node index.
            for (int vertexDataId = 0; vertexDataId < vertexDataArray.Length; vertexDataId++)
            {
                var vertexData = vertexDataArray[vertexDataId];
                var treeNode = treeNodesLookup.rawArrayUnsafe[vertexDataId];

                switch (treeNode.nodeType)
                {
                    case Trees.NodeType.Activity actId:
                        int actIdValue = actId.item;
                        switch (labelsMode.Tag)
                        {
                            case Da.Shared.LabelsMode.Tags.None:
                                vertexData.label = ""; break;

                            case Da.Shared.LabelsMode.Tags.CodeOnly:
                                vertexData.label = actIds.rawArrayUnsafe[actIdValue]; break;

                            case Da.Shared.LabelsMode.Tags.CodeAndName:
                                // Builds "code: name", where the name is found through the
                                // activity's index into the string table.
                                vertexData.label = $"{actIds.rawArrayUnsafe[actIdValue]}: {names.rawArrayUnsafe[actNames.rawArrayUnsafe[actIdValue]]}"; break;
                        }

                        break;

                    case Trees.NodeType.SimpleChain simpleChainElems:

                        var chainElems = simpleChainElems.item;

                        // The first and last chain elements are the only activities named in a
                        // chain label, so a chain must not be empty.
                        int startActIdValue = chainElems[0].activityId;
                        int endActIdValue = chainElems[chainElems.Length - 1].activityId;

                        switch (labelsMode.Tag)
                        {
                            case Da.Shared.LabelsMode.Tags.None:
                                vertexData.label = "";
                                break;

                            case Da.Shared.LabelsMode.Tags.CodeOnly:
                                // The code-only cache is keyed by the (start, end) activity pair.
                                if (twoNodesCache.TryGetValue((startActIdValue, endActIdValue), out string labelIds))
                                {
                                    vertexData.label = labelIds;
                                    break;
                                }
                                // For example, a chain of 2 with codes A10 and A20 gives "A10 and
                                // A20". A chain of 5 gives "A10 ... 3 ... A50", since Length-2
                                // counts the hidden middle elements.
                                var twoNodesLabelIds = $"{actIds.rawArrayUnsafe[startActIdValue]}{(chainElems.Length == 2 ? " and " : $" ... {(chainElems.Length - 2)} ... ")}{actIds.rawArrayUnsafe[endActIdValue]}";
                                twoNodesCache[(startActIdValue, endActIdValue)] = twoNodesLabelIds;
                                vertexData.label = twoNodesLabelIds;
                                break;

                            case Da.Shared.LabelsMode.Tags.CodeAndName:
                                var startKey = actNames.rawArrayUnsafe[startActIdValue];
                                var endKey = actNames.rawArrayUnsafe[endActIdValue];
                                // The code-and-name cache key also includes the chain length, as
                                // the tuple (start, length, end).
                                if (simpleChainCache.TryGetValue((startActIdValue, chainElems.Length, endActIdValue), out string simpleChainLabelIdsAndNames))
                                {
                                    vertexData.label = simpleChainLabelIdsAndNames;
                                    break;
                                }
                                var chainNameIndex = (startActIdValue, chainElems.Length, endActIdValue);

                                // For example, a 4-element chain gives "A10: Dig ... 2 ... A40:
                                // Pour". Both names are looked up through activityNames in the
                                // string table.
                                var labelIdsAndNames = $"{actIds.rawArrayUnsafe[startActIdValue]}: {names.rawArrayUnsafe[startKey]}{(chainElems.Length == 2 ? " and " : $" ... {(chainElems.Length - 2)} ... ")}{actIds.rawArrayUnsafe[endActIdValue]}: {names.rawArrayUnsafe[endKey]}";
                                simpleChainCache[chainNameIndex] = labelIdsAndNames;
                                vertexData.label = labelIdsAndNames;

                                break;

                        }

                        break;

                    // The project finish node gets fixed text instead of activity data.
                    case Trees.NodeType prLogicNode when prLogicNode.IsPrLogicNode:

                        switch (labelsMode.Tag)
                        {
                            case Da.Shared.LabelsMode.Tags.None:
                                vertexData.label = ""; break;

                            case Da.Shared.LabelsMode.Tags.CodeOnly:
                                vertexData.label = "FIN"; break;

                            case Da.Shared.LabelsMode.Tags.CodeAndName:
                                vertexData.label = "FIN: [Project Finish]"; break;
                        }
                        break;

                    // The project start node gets fixed text instead of activity data.
                    case Trees.NodeType statusNode when statusNode.IsStatusNode:

                        switch (labelsMode.Tag)
                        {
                            case Da.Shared.LabelsMode.Tags.None:
                                vertexData.label = ""; break;

                            case Da.Shared.LabelsMode.Tags.CodeOnly:
                                vertexData.label = "STA"; break;

                            case Da.Shared.LabelsMode.Tags.CodeAndName:
                                vertexData.label = "STA: [Project Start]"; break;
                        }
                        break;
                }
            }
        }
        #endregion

        internal static TimelineNode pickProgressNodeAtInstant(Timeline timeline, int instant)
        {
            // Returns all progress interval nodes that intersect the instant. The choice below
            // depends only on how many come back.
            var nodes = TimelineModule.getProgressIntervalNodesIntersectingInstant(instant, timeline);

            // With three nodes, the middle one is returned.
            if (nodes.Length == 3)
                return nodes[1];

            // With two nodes, a zero-length first node is preferred; otherwise the second is
            // taken. For example, lengths (0, 30) pick the first, and (15, 30) pick the second.
            if (nodes.Length == 2)
                return TimelineModule.getLength(nodes[0]) == 0 ? nodes[0] : nodes[1];

            // Any other count, including one, returns the first node, so the array must not be
            // empty.
            return nodes[0];
        }

        #region SelectPeriods


        internal static FSharpValueOption<TimelineNodePtr> selectPeriodNode(
                    DelayCalculation.PartitionedDataset nextPartitionedDataset,
                    int periodId,
                    int dataDate,
                    int batchId)
        {
            var timeline = nextPartitionedDataset._timeline;
            // First choice: the schedule-revised event node for this period and synthetic batch
            // id.
            var revisedNode = TimelineModule.getScheduleRevisedEventNodeWithSyntheticBatchId(periodId, batchId, timeline);
            TimelineNode node;
            if (revisedNode.IsSome)
            {
                node = revisedNode.Value;
            }
            else
            {
                // Next, the first schedule-revised event node at the data date. If there is none,
                // the progress node at that instant is used.
                var firstRevisedNode = TimelineModule.getFirstScheduleRevisedEventNodeAtInstant(dataDate, timeline);
                node = firstRevisedNode.IsSome ? firstRevisedNode.Value : pickProgressNodeAtInstant(timeline, dataDate);
            }
            // Every path ends in a node, so the result is always ValueSome. The pointer keeps the
            // data date as well as the node id.
            return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(timeline, node.id, dataDate));
        }


        internal static FSharpValueOption<TimelineNodePtr> selectRevisionNode(
                    DelayCalculation.PartitionedDataset nextPartitionedDataset,
                    int periodId,
                    int dataDate,
                    int batchId,
                    SyntheticEventKind revisionKind)
        {
            // Finds the period's revised node for the batch, then binds it to its revision group
            // node of the requested kind, then wraps that node in a pointer that carries the data
            // date. A None at any step leaves the result None.
            var revisionNodePtr = ValueOption.Map<TimelineNode, TimelineNodePtr>(new Program.MakeTimelineNodePtr(nextPartitionedDataset, dataDate), ValueOption.Bind<TimelineNode, TimelineNode>(new Program.GetRevisionGroupNodeOfKind(revisionKind), TimelineModule.getScheduleRevisedEventNodeWithSyntheticBatchId(periodId, batchId, nextPartitionedDataset._timeline)));
            // When no revision node of that kind exists, this falls back to selectPeriodNode.
            // Because selectPeriodNode always returns ValueSome, this method always does too.
            return revisionNodePtr.IsSome ? revisionNodePtr : selectPeriodNode(nextPartitionedDataset, periodId, dataDate, batchId);
        }


        #endregion


        /// <summary>
        /// - Tries to get the first node that satifies <paramref name="pred"/>.
        /// - If no such node exists in the expanded frontier of the last calculation, 
        ///   the last event node of the previously selected period is picked.
        /// </summary>
        ///
        internal static TimelineNode findNodeAfterPeriod(
                        DelayCalculation.PartitionedDataset nextPartitionedDataset,
                        int prevSelectedNodePeriodId,
                        FSharpFunc<TimelineNodeType, bool> pred)
            => OptionModule.DefaultValue
                (nextPartitionedDataset._timeline.timelineEventNodesByPeriod.rawArrayUnsafe[prevSelectedNodePeriodId].all.rawArrayUnsafe[nextPartitionedDataset._timeline.timelineEventNodesByPeriod.rawArrayUnsafe[prevSelectedNodePeriodId].all.rawArrayUnsafe.Length - 1],
                 SeqModule.TryFind<TimelineNode>(new Program.NodeTypeSatisfies(pred),
                 TimelineModule.traverseExpandedFrontierForward(nextPartitionedDataset._timeline, true, true, nextPartitionedDataset._timeline.periodRoots.rawArrayUnsafe[prevSelectedNodePeriodId])));
    }
}
