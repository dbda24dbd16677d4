// The details of the timeline nodes by kind (revisions, actuals, adjustments, progress intervals), after their callers
// (Da/TimelineDetails.ForNode.cs's getForNode and the other chunks) and the chunks beside them.
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Da.Shared;
using Drarotro;

namespace Da
{
    public static partial class TimelineDetails
    {
        internal sealed partial class RealTimeToDate7
        {
            /// <summary>
            /// Offsets are minutes from baseDate. For example, 90 gives baseDate plus one hour and
            /// thirty minutes.
            /// </summary>
            public override DateTime Invoke(int realTimeMin) => this.baseDate.AddMinutes(realTimeMin);
        }

        /// A revision that changed the network (activities or relationships added or removed): its counts.
        internal static ITimelineNodeDetails getStructureChangedDetails(int periodNum, ScheduleRevisionProps props)
        {
            // The cast throws InvalidCastException unless the target props are a structure change.
            // Only structure revisions may be passed here.
            var counts = ((RevisionTargetProps.StructureChange)props.targetProps).item;
            return new NetworkRevisedDetails(periodNum, counts.numAddedActs, counts.numRemovedActs, counts.numAddedRels, counts.numRemovedRels);
        }

        /// A revision that changed the network so that the order of its structures inverted: its counts and the two
        /// structures.
        internal static ITimelineNodeDetails getStructureInvertedDetails(int periodNum, ScheduleRevisionProps props)
        {
            // Both casts must hold: the revision must be a structure inversion, and its target
            // props must be a structure change.
            var inverted = ((AnnotatedSyntheticEvent.AnnotatedStructureInverted)props.revision).item.@event;
            var counts = ((RevisionTargetProps.StructureChange)props.targetProps).item;
            return new NetworkRevisedWithInversionDetails(periodNum, counts.numAddedActs, counts.numRemovedActs, counts.numAddedRels, counts.numRemovedRels,
                inverted.beforeStructure, inverted.afterStructure);
        }

        /// An actual start changed where it should not have: as the actual finish's (dto), for the start.
        internal static ITimelineNodeDetails getActualStartRevisedDetails(Annotations.ScheduleElementViews views, Guid annotationSetId, NetworkRenderInputs rendering,
            DateTime baseDate, DateTime beforeDate, DateTime afterDate, double calloutBarScalar,
            FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup, int calloutId, AnnotatedSyntheticEvent matchValue)
        {
            // Only an improper actual-start change may be passed here; any other event kind makes
            // the cast throw.
            var x = ((AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged)matchValue).item;
            var network = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(x.@event.actId)), default(IconMode), default(RelationshipType));
            // the event holds the start after; before, the activity had none that the period allowed
            DateTime? after = x.@event.afterActualStart.IsSome ? baseDate.AddMinutes(x.@event.afterActualStart.Value) : (DateTime?)null;
            var description = new ActualDateImproperlyChangedDescription(true, null, after, beforeDate, afterDate);
            // The before side always prints "N/A", matching the null before date given to the
            // description.
            string text = "Actual Start: N/A → " + (after.HasValue ? after.Value.ToString() : "N/A");
            // With no activity geometry there is no callout. With geometry, the lookup must hold
            // the activity's id, or the indexer throws KeyNotFoundException.
            GeometryCalloutData callout = activityGeometryLookup.IsSome
                ? getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Value[x.@event.actId].box, calloutBarScalar, network.activityView, text)
                : GeometryCalloutDataModule.empty;
            return new ActualStartRevisedDetails(network, description.beforeDate, description.afterDate, description, callout);
        }

        /// An activity's external early start changed: the dates before and after.
        internal static ITimelineNodeDetails getExternalEarlyStartRevisedDetails(Annotations.ScheduleElementViews views, Guid annotationSetId, NetworkRenderInputs rendering,
            DateTime baseDate, double calloutBarScalar, FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup, int calloutId,
            AnnotatedSyntheticEvent matchValue)
        {
            var x = ((AnnotatedSyntheticEvent.AnnotatedActivityExternalEarlyStartChanged)matchValue).item;
            var network = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(x.@event.actId)), default(IconMode), default(RelationshipType));
            // A missing old or new date stays null and prints as "N/A".
            DateTime? before = ValueOption.ToNullable(ValueOption.Map(new OldExternalEarlyStartDate(baseDate), x.@event.oldExternalEarlyStart));
            DateTime? after = ValueOption.ToNullable(ValueOption.Map(new NewExternalEarlyStartDate(baseDate), x.@event.newExternalEarlyStart));
            string text = "External Early Start: " + (before.HasValue ? before.Value.ToString() : "N/A") + " → " + (after.HasValue ? after.Value.ToString() : "N/A");
            GeometryCalloutData callout = activityGeometryLookup.IsSome
                ? getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Value[x.@event.actId].box, calloutBarScalar, network.activityView, text)
                : GeometryCalloutDataModule.empty;
            return new ExternalEarlyStartRevisedDetails(network, before, after, callout);
        }

        /// A progress interval of the period: when it runs and how it moved the target finish.
        internal static ITimelineNodeDetails getActivityEventDetails(Annotations.ScheduleElementViews views, DelayCalculation.PartitionedDataset partitioned, Guid annotationSetId,
            NetworkRenderInputs rendering, DateTime baseDate, int periodId, Customization.CustomizedDiff diff, Simulation.DiffSimulation simulation, bool isNotExtendable,
            double calloutBarScalar, FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup, int calloutId, TimelineNodeType nodeType)
        {
            var props = ((TimelineNodeType.ProgressInterval)nodeType).item;
            // The net change is in minutes, and dividing by 1440 gives days. A net of 2880 shows
            // 2.0, and a negative net shows a negative figure.
            return new ProgressIntervalDetails(baseDate.AddMinutes(props.simulationPartition.start), baseDate.AddMinutes(props.simulationPartition.finish),
                isNotExtendable, props.targetFinishStats.net / (24.0 * 60.0), props.pushPullSummary);
        }

        /// The schedule revisions of the period, taken in together: how many and how they moved the target finish.
        internal static ITimelineNodeDetails getPeriodRangeDetails(DelayCalculation.PartitionedDataset partitioned, DateTime baseDate, TimelineNode node, int periodNum,
            Customization.CustomizedDiff diff, Simulation.DiffSimulation simulation, DateTime beforeDate, DateTime afterDate, bool isNotExtendable, TimelineNodeType nodeType)
        {
            var props = ((TimelineNodeType.ScheduleRevisedEvent)nodeType).item;
            // The final target finish is the initial finish plus the net. With initial 10080 and
            // net -1440, it is baseDate plus six days.
            return new ScheduleRevisedEventDetails(periodNum, beforeDate, afterDate, props.numRevisions, isNotExtendable,
                baseDate.AddMinutes(props.targetFinishStats.initial), props.targetFinishStats.net / (24.0 * 60.0),
                baseDate.AddMinutes(props.targetFinishStats.initial + props.targetFinishStats.net));
        }

        /// One improper actual date: as an actual start or finish revision.
        internal static ITimelineNodeDetails getProgressIntervalLine1Details(Annotations.ScheduleElementViews views, Guid annotationSetId, NetworkRenderInputs rendering,
            DateTime baseDate, TimelineNode node, double calloutBarScalar, FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup,
            int calloutId, TimelineNodeType nodeType)
        {
            var props = ((TimelineNodeType.ImproperProgressActual)nodeType).item;
            var network = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(props.actId)), default(IconMode), default(RelationshipType));
            // int.MaxValue is treated as no date. It becomes null and prints "N/A" rather than
            // being added to baseDate.
            DateTime? before = props.beforeDate < int.MaxValue ? baseDate.AddMinutes(props.beforeDate) : (DateTime?)null;
            DateTime? after = props.afterDate < int.MaxValue ? baseDate.AddMinutes(props.afterDate) : (DateTime?)null;
            var description = new ActualDateImproperlyChangedDescription(props.isStart, before, after, baseDate.AddMinutes(props.trueBeforeDate), baseDate.AddMinutes(props.afterDate));
            string text = (props.isStart ? "Actual Start: " : "Actual Finish: ") + (before.HasValue ? before.Value.ToString() : "N/A") + " → " + (after.HasValue ? after.Value.ToString() : "N/A");
            GeometryCalloutData callout = activityGeometryLookup.IsSome
                ? getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Value[props.actId].box, calloutBarScalar, network.activityView, text)
                : GeometryCalloutDataModule.empty;
            // Both kinds share the same dates, description and callout; isStart alone picks start
            // or finish details.
            return props.isStart
                ? new ActualStartRevisedDetails(network, before, after, description, callout)
                : new ActualFinishRevisedDetails(network, before, after, description, callout);
        }

        /// One remaining-duration adjustment: the durations before and after, in hours and in work days of its calendar.
        internal static ITimelineNodeDetails getProgressIntervalLine2Details(Annotations.ScheduleElementViews views, Guid annotationSetId, NetworkRenderInputs rendering,
            Drarotro.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> inputs, double calloutBarScalar,
            FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup, int calloutId, TimelineNodeType nodeType)
        {
            var props = ((TimelineNodeType.DurationAdjustment)nodeType).item;
            // A calendar of 8 hours per day gives 480 minutes per work day. A calendar of zero
            // hours per day makes every work-day figure infinite or NaN.
            double minutesPerDay = inputs.calendars.rawArrayUnsafe[inputs.activities.rawArrayUnsafe[props.actId].calendarId].SourceCalendar.ConversionFactors.HoursPerDay * 60.0;
            var network = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(props.actId)), default(IconMode), default(RelationshipType));
            // "0.#" keeps at most one decimal and drops a trailing zero. At 480 minutes per day,
            // 1200 minutes prints "2.5 wd" and 1440 prints "3 wd".
            string text = "Rem. Duration: " + (props.beforeDuration / minutesPerDay).ToString("0.#") + " wd → " + (props.afterDuration / minutesPerDay).ToString("0.#") + " wd";
            GeometryCalloutData callout = activityGeometryLookup.IsSome
                ? getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Value[props.actId].box, calloutBarScalar, network.activityView, text)
                : GeometryCalloutDataModule.empty;
            // Durations are in minutes. 1200 gives 20 hours and, at 480 minutes per day, 2.5 work
            // days.
            return new DurationAdjustmentDetails(network, props.beforeDuration / 60.0, props.beforeDuration / minutesPerDay,
                props.afterDuration / 60.0, props.afterDuration / minutesPerDay, props.hasImpact, callout);
        }
    }

    public static partial class Annotations
    {
        public static partial class TimelineNodeDetailsModule
        {
            /// The details of a node that has none of its own: the pane stays as it normally shows a node (no callout).
            public static ITimelineNodeDetails stayNormal { get; } = new NoCalloutNodeDetails();
        }
    }
}
