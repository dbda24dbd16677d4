// What the Gantt control draws for each row (Da.Views.GanttRowBar): the row's code, name and bar at the event.
using System;
using Da.Views;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Gantt
    {
        /// The bars of the rows at the event: an activity's id, its name at the event and its bar from its start (actual,
        /// else remaining early) to its finish (actual, else remaining early); a WBS node's code and name and its bar over
        /// the activity rows below it (a bar of no length at the event's data date when no activity row is below it).
        public static GanttRowBar[] computeRowBars(DelayCalculation.PartitionedDataset partitioned, TimelineEventPtr eventPtr, GanttRowData[] rows)
        {
            var unified = partitioned.unified;
            var network = unified.schedule.revisionData;
            var wbs = unified.schedule.wbs;
            DateTime baseDate = unified.schedule.projectStart;
            var cache = new DelayCalculation.ScheduleInputsOutputsCache(unified.schedule);
            // Bars use the inputs at the event's simulation point. The rows (computeRows) use the
            // period's start, so the dates drawn can differ from the dates the rows were filtered
            // and sorted by.
            Simulation.SimulationPtr simPtr = TimelineModule.convertToSimPtr(partitioned.simulated.simulations, eventPtr);
            var inputs = cache.createInputsAtSimPtr(partitioned.customized, simPtr);
            var forward = cache.createUpdatedOutputs(partitioned.customized, simPtr.simulation, inputs).forwardPass;

            int startOf(int actId)
            {
                int actualStart = inputs.activities.rawArrayUnsafe[actId].actualStartR;
                // int.MaxValue marks a missing actual start, and the forward pass's remaining
                // early start takes its place. The same holds for finishes below.
                return actualStart < int.MaxValue ? actualStart : forward.actRemEarlyStarts.rawArrayUnsafe[actId];
            }
            int finishOf(int actId)
            {
                int actualFinish = inputs.activities.rawArrayUnsafe[actId].actualFinishR;
                return actualFinish < int.MaxValue ? actualFinish : forward.actRemEarlyFinishes.rawArrayUnsafe[actId];
            }

            // each WBS node's span over the activity rows below it
            var wbsStarts = new int[wbs.nodes.rawArrayUnsafe.Length];
            var wbsFinishes = new int[wbsStarts.Length];
            // MaxValue starts and MinValue finishes let the first activity set both ends. A node
            // whose start stays above its finish had no activity row below it.
            Array.Fill(wbsStarts, int.MaxValue);
            Array.Fill(wbsFinishes, int.MinValue);
            foreach (GanttRowData row in rows)
            {
                // Activity rows with no WBS node, as in the flat view, widen no span.
                if (row is not GanttRowData.ActivityRow activityRow || activityRow.Item2.IsNone)
                    continue;
                var node = FSharpValueOption<Types.UnifiedWbsNode>.NewValueSome(wbs.nodes.rawArrayUnsafe[activityRow.Item2.Value]);
                // Each activity widens its own node and every ancestor up to the root, so a span
                // covers only the rows shown beneath that node.
                for (; node.IsSome; node = node.Value.parent)
                {
                    wbsStarts[node.Value.id] = Math.Min(wbsStarts[node.Value.id], startOf(activityRow.Item1));
                    wbsFinishes[node.Value.id] = Math.Max(wbsFinishes[node.Value.id], finishOf(activityRow.Item1));
                }
            }

            var bars = new GanttRowBar[rows.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                if (rows[i] is GanttRowData.ActivityRow activityRow)
                {
                    int actId = activityRow.Item1;
                    // An activity is drawn one level deeper than its node. Without a node it sits
                    // at depth 0.
                    int depth = activityRow.Item2.IsSome ? wbs.nodes.rawArrayUnsafe[activityRow.Item2.Value].depth + 1 : 0;
                    // Dates are minutes after the project start: 1440 is one day after
                    // projectStart.
                    bars[i] = new GanttRowBar(network._activityCodes.rawArrayUnsafe[actId], network._strings.rawArrayUnsafe[inputs.activityNames.rawArrayUnsafe[actId]],
                        depth, false, baseDate.AddMinutes(startOf(actId)), baseDate.AddMinutes(finishOf(actId)));
                }
                else
                {
                    // Every non-activity row is cast to a WBS row, so any other row kind throws
                    // here.
                    var node = wbs.nodes.rawArrayUnsafe[((GanttRowData.WbsRow)rows[i]).Item];
                    // A node with no activity row below it gets a zero-length bar at the event's
                    // data date.
                    bool hasActivities = wbsStarts[node.id] <= wbsFinishes[node.id];
                    bars[i] = new GanttRowBar(node.code, wbs.nodeNames.rawArrayUnsafe[node.initialName], node.depth, true,
                        baseDate.AddMinutes(hasActivities ? wbsStarts[node.id] : eventPtr.dataDate),
                        baseDate.AddMinutes(hasActivities ? wbsFinishes[node.id] : eventPtr.dataDate));
                }
            }
            return bars;
        }
    }
}
