using System;
using System.Linq;
using global::Da.Shared;
using Microsoft.FSharp.Core;
using Xunit;

namespace Da.Tests.Da
{
    // TimelineDetails.getForNode: the details pane of a selected timeline node, through the WPF-free path.
    public class TimelineDetailsTests
    {
        [Fact]
        public void TheDurationRevisionOfTheDelayedPeriodGivesActivityBAndItsRemainingDurationChange()
        {
            var partitioned = DelayAnalysisTests.AnalyzeThreeWeeks();
            var unified = partitioned.unified;
            // revisionData gives the activity count and codes for the views.
            var network = unified.schedule.revisionData;
            // the activity views the details name their activities by: code and name of each unified activity
            var activityViews = new Annotations.GlobalActivityViews
            {
                lookupById = Enumerable.Range(0, network.numActivities)
                    .Select(actId => new Types.GlobalActivityView { id = FSharpValueOption<int>.NewValueSome(actId), code = network._activityCodes.rawArrayUnsafe[actId], name = "activity " + actId })
                    .ToArray(),
            };
            // Only the activity views are filled; the other lookups stay default or null.
            var views = new Annotations.ScheduleElementViews(activityViews, default, null, null, default, null, null);
            var inputsOutputs = new DelayCalculation.CachedScheduleInputsAndOutputs { inputs = DelayCalculation.createScheduleInputs(partitioned.customized, 0) };
            // period 0's revision of B's remaining duration: the timeline groups the revisions of its ScheduleRevisedEvent by
            // kind; the revision node is the leaf under the group of its kind
            TimelineNode group = partitioned.timeline.nodesLookup.rawArrayUnsafe.Distinct().Single(node =>
                node.nodeType is TimelineNodeType.ScheduleRevisionGroup g && g.item.revisionKind.Equals(SyntheticEventKind.ForecastDurationChangedKind)
                && TimelineModule.getPeriodId(node) == 0);
            TimelineNode revision = Assert.Single(group.childNodes);
            // A node's id indexes nodesLookup.
            Assert.Same(revision, partitioned.timeline.nodesLookup.rawArrayUnsafe[revision.id]);
            Assert.Equal("B", ((TimelineNodeType.ScheduleRevision)revision.nodeType).item.Code);
            var visual = partitioned.customized.diffs.rawArrayUnsafe[0].beforeStructure.visual;
            // Without a visual, an empty rendering with a fresh id.
            NetworkRenderInputs rendering = visual.IsSome ? visual.Value.rendering : new NetworkRenderInputs(Guid.NewGuid(), new VertexData[0], new EdgeStaticData[0]);

            ITimelineNodeDetails details = TimelineDetails.getForNode(new DelayCalculation.ScheduleInputsOutputsCache(unified.schedule), views, partitioned,
                inputsOutputs, Guid.NewGuid(), rendering, new TimelineNodePtr(partitioned.timeline, revision.id, 0));

            var durationRevised = Assert.IsType<RemainingDurationRevisedDetails>(details);
            var activity = Assert.IsType<TimelineDetails.NetworkRevisionDetailActivityDataContext>(durationRevised.activity);
            Assert.Equal("B", activity.activityView.code);
            // periodNum counts from 1, so period id 0 shows as 1.
            Assert.Equal(1, durationRevised.periodNum);
            // 40 h (5 work days) before, 56 h (7 work days) after: 16 h (2 work days) more
            Assert.Equal(40.0, durationRevised.beforeRemainingHours);
            Assert.Equal(5.0, durationRevised.beforeRemainingWorkDays);
            Assert.Equal(56.0, durationRevised.afterRemainingHours);
            Assert.Equal(7.0, durationRevised.afterRemainingWorkDays);
            Assert.Equal(16.0, durationRevised.changeHours);
            Assert.Equal(2.0, durationRevised.changeWorkDays);
            // The data dates of the snapshots either side of period 0, one week apart.
            Assert.Equal(new DateTime(2024, 3, 4, 8, 0, 0), durationRevised.beforeDataDate);
            Assert.Equal(new DateTime(2024, 3, 11, 8, 0, 0), durationRevised.afterDataDate);
        }
    }
}
