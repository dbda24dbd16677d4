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
            var network = unified.schedule.revisionData;
            int actB = network.gfu["B"];
            // the activity views the details name their activities by: code and name of each unified activity
            var activityViews = new Annotations.GlobalActivityViews
            {
                lookupById = Enumerable.Range(0, network.numActivities)
                    .Select(actId => new Types.GlobalActivityView { id = FSharpValueOption<int>.NewValueSome(actId), code = network.gft.rawArrayUnsafe[actId], name = "activity " + actId })
                    .ToArray(),
            };
            var views = new Annotations.ScheduleElementViews(activityViews, default, null, null, default, null, null);
            var inputsOutputs = new DelayCalculation.CachedScheduleInputsAndOutputs { inputs = DelayCalculation.createScheduleInputs(partitioned.customized, 0) };
            // period 0's revision of B's remaining duration: the timeline groups the revisions of its ScheduleRevisedEvent by
            // kind; the revision node stands under the group of its kind (the timeline adds it when the group opens)
            Simulation.DiffSimulation growth = partitioned.simulated.simulations.rawArrayUnsafe[0];
            AnnotatedSyntheticEvent durationChange = growth.scheduleRevisionEvents.SelectMany(e => e.Item2.annotatedEvents)
                .Single(e => e is AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged);
            TimelineNode group = partitioned.timeline.nodesLookup.rawArrayUnsafe.Distinct().Single(node =>
                node.nodeType is TimelineNodeType.ScheduleRevisionGroup g && g.item.revisionKind.Equals(AnnotatedSyntheticEventModule.getKind(durationChange))
                && TimelineModule.getPeriodId(node) == 0);
            var nodes = partitioned.timeline.nodesLookup.rawArrayUnsafe.ToList();
            var revision = new TimelineNode(nodes.Count, TimelineNodeType.NewScheduleRevision(new ScheduleRevisionProps(durationChange,
                RevisionTargetProps.NewActivity(new Fields2<string, string>("B", "activity " + actB)))), FSharpValueOption<TimelineNode>.NewValueSome(group), 0, new TimelineNode[0]);
            nodes.Add(revision);
            var timeline = new Timeline
            {
                timelineEventNodesByPeriod = partitioned.timeline.timelineEventNodesByPeriod, periodRoots = partitioned.timeline.periodRoots,
                partitionScheme = partitioned.timeline.partitionScheme, nodesLookup = new UtilFs.Collections.TypedIndexArray<TimelineNode>(nodes.ToArray()),
                maxPushPullSize = partitioned.timeline.maxPushPullSize, listBox = partitioned.timeline.listBox, id = partitioned.timeline.id,
            };
            var visual = partitioned.customized.diffs.rawArrayUnsafe[0].beforeStructure.visual;
            NetworkRenderInputs rendering = visual.IsSome ? visual.Value.rendering : new NetworkRenderInputs(Guid.NewGuid(), new VertexData[0], new EdgeStaticData[0]);

            ITimelineNodeDetails details = TimelineDetails.getForNode(new DelayCalculation.ScheduleInputsOutputsCache(unified.schedule), views, partitioned,
                inputsOutputs, Guid.NewGuid(), rendering, new TimelineNodePtr(timeline, revision.id, 0));

            var durationRevised = Assert.IsType<RemainingDurationRevisedDetails>(details);
            var activity = Assert.IsType<TimelineDetails.NetworkRevisionDetailActivityDataContext>(durationRevised.activity);
            Assert.Equal("B", activity.activityView.code);
            Assert.Equal(1, durationRevised.periodNum);
            // 40 h (5 work days) before, 56 h (7 work days) after: 16 h (2 work days) more
            Assert.Equal(40.0, durationRevised.beforeRemainingHours);
            Assert.Equal(5.0, durationRevised.beforeRemainingWorkDays);
            Assert.Equal(56.0, durationRevised.afterRemainingHours);
            Assert.Equal(7.0, durationRevised.afterRemainingWorkDays);
            Assert.Equal(16.0, durationRevised.changeHours);
            Assert.Equal(2.0, durationRevised.changeWorkDays);
            Assert.Equal(new DateTime(2024, 3, 4, 8, 0, 0), durationRevised.beforeDataDate);
            Assert.Equal(new DateTime(2024, 3, 11, 8, 0, 0), durationRevised.afterDataDate);
        }
    }
}
