/*
 * Builds the detail object for a selected timeline node. getForNode reads the node's period and
 * fetches that period's diff and simulation from the partitioned dataset. It turns minute offsets
 * into dates counted from the project start, then dispatches on the node type. Schedule revision
 * nodes go on to getScheduleRevisionDetails, which dispatches again on the kind of revision event.
 * For activity-level edits it adds a callout whenever the period's before-structure carries a
 * visual layout. Two immutable records with structural equality carry activity data into the
 * detail views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.FSharp.Core;
using Da.Shared;
using Drarotro;
using Drarotro.Scheduling;
using static Da.Annotations;
using Controls;
using static Da.Customization;
using static Da.DelayCalculation;
using static Da.Helpers;
using static Da.ScheduleStructure;
using static Da.Simulation;
using static Trees;
using static Da.Types;

namespace Da
{
    public static partial class TimelineDetails
    {
        /// <summary>
        /// Maps a single schedule revision node to its details by pattern-matching the revision
        /// event. Most cases delegate to a helper and pass the event through unchanged. Activity
        /// type, constraint and name edits are built inline, as are WBS node, external-relationship
        /// and mode changes. baseDate is the project start passed in by getForNode, so every minute
        /// offset used here is measured from that date.
        /// </summary>
        internal static ITimelineNodeDetails getScheduleRevisionDetails(ScheduleInputsOutputsCache scheduleCache, ScheduleElementViews views, PartitionedDataset partitioned, Guid annotationSetId, NetworkRenderInputs rendering, DateTime baseDate, ScheduleInputs<UnifiedCalendarVersion> inputs, TimelineNode node, int periodNum, CustomizedDiff diff, DiffSimulation simulation, DateTime beforeDate, DateTime afterDate, double calloutBarScalar, FSharpValueOption<VisualStructure> visualStructure, FSharpValueOption<Dictionary<int, ActivityGeometry>> activityGeometryLookup, int calloutId, TimelineNodeType nodeType)
        {
            // The cast assumes the node is a ScheduleRevision; getForNode only calls this method
            // from that branch, and any other node type would throw InvalidCastException here.
            var props = ((TimelineNodeType.ScheduleRevision)nodeType).item;
            var incomingLinkEvent = props.revision;
            switch (incomingLinkEvent)
            {
                // Structure inversions need only the period number and the revision props, not the
                // diff or the geometry.
                case AnnotatedSyntheticEvent.AnnotatedStructureInverted _:
                    return getStructureInvertedDetails(periodNum, props);
                case AnnotatedSyntheticEvent.AnnotatedCalendarEdited _:
                    return calendarEditedDetails(views, partitioned, inputs, incomingLinkEvent, null);
                case AnnotatedSyntheticEvent.AnnotatedCalendarReassigned _:
                    return getCalendarAssignmentRevisedDetails(views, partitioned, annotationSetId, rendering, diff, calloutBarScalar, activityGeometryLookup, calloutId, incomingLinkEvent, null);
                case AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged activityTypeChanged:
                {
                    // The three inline activity cases share one pattern: wrap the activity's view
                    // with no icon and an FS successor type, build a one-line label, and attach a
                    // callout only when geometry exists.
                    var change = activityTypeChanged.item.@event;
                    var vm = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(change.actId)), IconMode.None, Drarotro.RelationshipType.FS);
                    var old = getActivityTypeLabel(change.beforeType);
                    var @new = getActivityTypeLabel(change.afterType);
                    var label = $"Activity Type: {old} → {@new}";
                    // When the lookup is present it must hold an entry for change.actId, because
                    // the Dictionary indexer throws KeyNotFoundException for a missing key.
                    // Without any geometry, the empty callout is used instead.
                    var activityCallout = activityGeometryLookup.IsSome
                        ? getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Item[change.actId].box, calloutBarScalar, vm.activityView, label)
                        : GeometryCalloutDataModule.empty;
                    return new ActivityTypeRevisedDetails(vm, old, @new, activityCallout);
                }
                case AnnotatedSyntheticEvent.AnnotatedConstraintChanged constraintChanged:
                {
                    var change = constraintChanged.item.@event;
                    var vm = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(change.actId)), IconMode.None, Drarotro.RelationshipType.FS);
                    var label = $"Constraint: {printConstraintAbbrev(change.beforeConstraint)} → {printConstraintAbbrev(change.afterConstraint)}";
                    var activityCallout = activityGeometryLookup.IsSome
                        ? getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Item[change.actId].box, calloutBarScalar, vm.activityView, label)
                        : GeometryCalloutDataModule.empty;
                    // Each flag is true when a constraint other than AsSoonAsPossible is set. For
                    // example, a change from AsSoonAsPossible to another constraint passes false
                    // for before and true for after, next to both printed forms.
                    return new ConstraintRevisedDetails(vm,
                        !change.beforeConstraint.Equals(ActivityConstraint.AsSoonAsPossible), printConstraint(change.beforeConstraint),
                        !change.afterConstraint.Equals(ActivityConstraint.AsSoonAsPossible), printConstraint(change.afterConstraint),
                        activityCallout);
                }
                case AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged _:
                    return getActualStartRevisedDetails(views, annotationSetId, rendering, baseDate, beforeDate, afterDate, calloutBarScalar, activityGeometryLookup, calloutId, incomingLinkEvent);
                case AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged _:
                    return dto(views, annotationSetId, rendering, baseDate, beforeDate, afterDate, calloutBarScalar, activityGeometryLookup, calloutId, incomingLinkEvent, null);
                case AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged _:
                    return getRemainingDurationRevisedDetails(views, annotationSetId, rendering, inputs, periodNum, diff, beforeDate, afterDate, calloutBarScalar, activityGeometryLookup, calloutId, incomingLinkEvent, null);
                case AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged _:
                    return getSuspendResumeRevisedDetails(views, annotationSetId, rendering, baseDate, calloutBarScalar, activityGeometryLookup, calloutId, incomingLinkEvent, null);
                case AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged _:
                    return getWbsAssignmentRevisedDetails(views, partitioned, annotationSetId, rendering, diff, calloutBarScalar, activityGeometryLookup, calloutId, incomingLinkEvent, null);
                case AnnotatedSyntheticEvent.AnnotatedActivityNameChanged activityNameChanged:
                {
                    var change = activityNameChanged.item.@event;
                    var vm = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(change.actId)), IconMode.None, Drarotro.RelationshipType.FS);
                    // Names are stored as indices into the revision string table, so
                    // change.beforeName = 3 reads texts[3]. The same entries are read twice: once
                    // for the callout label and once for the details record.
                    var texts = partitioned.unified.schedule.revisionData._strings;
                    var old = "Name: " + texts.rawArrayUnsafe[change.beforeName] + " → " + texts.rawArrayUnsafe[change.afterName];
                    var activityCallout = activityGeometryLookup.IsSome
                        ? getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Item[change.actId].box, calloutBarScalar, vm.activityView, old)
                        : GeometryCalloutDataModule.empty;
                    return new ActivityNameRevisedDetails(vm, texts.rawArrayUnsafe[change.beforeName], texts.rawArrayUnsafe[change.afterName], activityCallout);
                }
                case AnnotatedSyntheticEvent.AnnotatedActivityExternalEarlyStartChanged _:
                    return getExternalEarlyStartRevisedDetails(views, annotationSetId, rendering, baseDate, calloutBarScalar, activityGeometryLookup, calloutId, incomingLinkEvent);
                case AnnotatedSyntheticEvent.AnnotatedActivityExternalPredecessorModified _:
                    return getExternalPredecessorModifiedDetails(views, partitioned, annotationSetId, rendering, baseDate, calloutBarScalar, activityGeometryLookup, calloutId, incomingLinkEvent, null);
                case AnnotatedSyntheticEvent.AnnotatedLagChanged _:
                    return getLagRevisedDetails(views, partitioned, annotationSetId, rendering, inputs, node, calloutBarScalar, visualStructure, incomingLinkEvent, null);
                case AnnotatedSyntheticEvent.AnnotatedWbsNodeAddedOrRemoved wbsNodeAddedOrRemovedEvent:
                {
                    var wbsNodeAddedOrRemoved = wbsNodeAddedOrRemovedEvent.item;
                    var wbs = partitioned.unified.schedule.wbs;
                    // An added node takes its name from the after snapshot and a removed node from
                    // the before snapshot. The snapshot maps the node id to a name index, which is
                    // then looked up in wbs.nodeNames. The full code always comes from the unified
                    // WBS node table.
                    var snapshot = wbsNodeAddedOrRemoved.isAdded ? diff.after : diff.before;
                    return new WbsNodeAddedOrRemovedDetails(wbs.nodes.rawArrayUnsafe[wbsNodeAddedOrRemoved.wbsNodeId].fullCode, wbs.nodeNames.rawArrayUnsafe[snapshot.wbsNodeName.rawArrayUnsafe[wbsNodeAddedOrRemoved.wbsNodeId]], wbsNodeAddedOrRemoved.isAdded);
                }
                case AnnotatedSyntheticEvent.AnnotatedWbsNodeNameChanged wbsNodeNameChangedEvent:
                {
                    var wbsNodeNameChanged = wbsNodeNameChangedEvent.item;
                    var wbs = partitioned.unified.schedule.wbs;
                    // Here oldName and newName are already indices into wbs.nodeNames. The node
                    // row is selected by inputDataIndex, not by a node id.
                    return new WbsNodeNameRevisedDetails(wbs.nodes.rawArrayUnsafe[wbsNodeNameChanged.inputDataIndex].fullCode, wbs.nodeNames.rawArrayUnsafe[wbsNodeNameChanged.oldName], wbs.nodeNames.rawArrayUnsafe[wbsNodeNameChanged.newName]);
                }
                case AnnotatedSyntheticEvent.AnnotatedAreExternalRelationshipsActiveChanged areExternalRelationshipsActiveChanged:
                {
                    var areExternalRelationshipsActiveChangedEvent = areExternalRelationshipsActiveChanged.item;
                    var items = new List<SuperListBoxItem>();
                    // Builds one list row for every activity that has an external early start in
                    // the after snapshot. Each start date is a minute offset added to baseDate,
                    // and the row's flag is the negation of areActive, so it is true when
                    // externals are now inactive.
                    foreach (var incomingExternalEarlyStartDate in diff.after.activityExternalEarlyStarts)
                    {
                        var activityView = views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(incomingExternalEarlyStartDate.Key));
                        var incomingExternalEarlyStartDateDataContext = new AreExternalRelationshipsActiveChanged_ExternalEarlyStartDateDataContext<DateTime?, bool, GlobalActivityView>(baseDate.AddMinutes(incomingExternalEarlyStartDate.Value.Date), !areExternalRelationshipsActiveChangedEvent.areActive, activityView);
                        // items.Count is read before Add, so the rows get consecutive indices 0,
                        // 1, 2 and so on, in the dictionary's enumeration order.
                        items.Add(new SuperListBoxItem(items.Count, incomingExternalEarlyStartDateDataContext, -1, 0, false, false, false, false, false));
                    }
                    // The same negated flag is passed at the top level, next to the rows.
                    return new IgnoreExternalsOptionRevisedDetails(!areExternalRelationshipsActiveChangedEvent.areActive, items.ToArray());
                }
                case AnnotatedSyntheticEvent.AnnotatedStartToStartLagModeChanged startToStartLagModeChanged:
                {
                    var startToStartLagModeChangedEvent = startToStartLagModeChanged.item;
                    // Both mode-change cases only report whether the setting was defined before
                    // the change and whether it is defined after it.
                    return new StartToStartLagModeRevisedRevisedDetails(startToStartLagModeChangedEvent.wasDefined, startToStartLagModeChangedEvent.isDefined);
                }
                case AnnotatedSyntheticEvent.AnnotatedProgressedSchedulingModeChanged progressedSchedulingModeChanged:
                {
                    var progressedSchedulingModeChangedEvent = progressedSchedulingModeChanged.item;
                    return new ProgressedSchedulingModeRevisedRevisedDetails(progressedSchedulingModeChangedEvent.wasDefined, progressedSchedulingModeChangedEvent.isDefined);
                }
                default:
                    // Any revision kind not matched above falls back to generic structure-changed
                    // details.
                    return getStructureChangedDetails(periodNum, props);
            }
        }

        /// <summary>
        /// Entry point for showing a timeline node's details. It derives the period's shared
        /// context once: diff, simulation, before and after data dates, whether the finish target
        /// can extend, callout scaling and activity geometry. It then returns a type-specific
        /// details object, or stayNormal for nodes that get no special view.
        /// </summary>
        public static ITimelineNodeDetails getForNode(ScheduleInputsOutputsCache scheduleCache, ScheduleElementViews views, PartitionedDataset partitioned, CachedScheduleInputsAndOutputs inputsOutputs, Guid annotationSetId, NetworkRenderInputs rendering, TimelineNodePtr nodePtr)
        {
            // Every minute offset below (data dates, target finishes, partition starts) is added
            // to this project start date.
            var schedule = partitioned.unified.schedule.projectStart;
            var inputs = inputsOutputs.inputs;
            var node = nodePtr.Node;
            // periodId indexes the diffs and simulations arrays in parallel. periodNum is a
            // separate number that is only passed into the details objects.
            var periodId = TimelineModule.getPeriodId(node);
            var periodNum = TimelineModule.getPeriodNumber(node);
            var diff = partitioned.customized.diffs.rawArrayUnsafe[periodId];
            var simulation = partitioned.simulated.simulations.rawArrayUnsafe[periodId];
            // Data dates are minute offsets, so a dataDate of 1440 gives the project start plus
            // one day.
            var beforeDate = schedule.AddMinutes(diff.before.dataDate);
            var afterDate = schedule.AddMinutes(diff.after.dataDate);
            // True when the backward pass targets the project finish. The flag is passed to every
            // finish-related details object.
            var isNotExtendable = partitioned.simulated.simulationParameters.target.Equals(Drarotro.Scheduling.Engine.BackwardPassTarget.ProjectFinish);
            // Scales callout bars by the largest push or pull on the timeline: a maximum of 8
            // gives 0.125. A maximum of 0 falls back to 1.0 rather than dividing by zero, which
            // would give infinity.
            var calloutBarScalar = nodePtr.timeline.maxPushPullSize == 0 ? 1.0 : 1.0 / nodePtr.timeline.maxPushPullSize;
            var visualStructure = diff.beforeStructure.visual;

            // Geometry always comes from the before-structure's visual layout. The lookup is
            // absent whenever that layout is absent, and the activity cases then use empty
            // callouts.
            var activityGeometryLookup = ValueOption.Map(ActivityGeometriesOf.Instance, visualStructure);
            // The node id doubles as the callout id, so each node's callout is keyed by its own
            // node.
            var calloutId = node.id;
            var nodeType = node.nodeType;
            switch (nodeType)
            {
                case TimelineNodeType.TimelineInstant timelineInstant:
                {
                    var props = timelineInstant.item;
                    // An instant is classified by comparing its raw minute offset with the two
                    // data dates. At the before data date it reports how many activities and
                    // relationships exist; the flags [true, false, true] count as 2.
                    if (props.instant == diff.before.dataDate)
                    {
                        return new PeriodBeginInstantDetails(periodNum, beforeDate, beforeDate, diff.before.activityExists.rawArrayUnsafe.Count(exists => exists), diff.before.relationshipExists.rawArrayUnsafe.Count(exists => exists));
                    }
                    if (props.instant == diff.after.dataDate)
                    {
                        // Only the after date is passed here; an instant matching neither data
                        // date gets the normal view.
                        return new HalfStepInstantDetails(periodNum, afterDate);
                    }
                    return TimelineNodeDetailsModule.stayNormal;
                }
                case TimelineNodeType.ProgressInterval _:
                    return getActivityEventDetails(views, partitioned, annotationSetId, rendering, schedule, periodId, diff, simulation, isNotExtendable, calloutBarScalar, activityGeometryLookup, calloutId, nodeType);
                case TimelineNodeType.ScheduleRevisedEvent _:
                    return getPeriodRangeDetails(partitioned, schedule, node, periodNum, diff, simulation, beforeDate, afterDate, isNotExtendable, nodeType);
                case TimelineNodeType.EngineEvent engineEvent:
                {
                    var props = engineEvent.item;
                    // Only the first simulation event of the node's partition is inspected. A
                    // forward-pass mode change gets details, and any other first event falls back
                    // to stayNormal.
                    var simulationEvent = simulation.events.rawArrayUnsafe[props.simulationPartition.firstIdx].detail;
                    if (simulationEvent is SimulationEventDetail.ForwardPassModeChangedTo forwardPassModeChangedTo)
                    {
                        var forwardPassMode = forwardPassModeChangedTo.item;
                        // Net change in minutes divided by 1440 gives days, so a net of 2880 is
                        // shown as 2.0. The date is the partition's start offset added to the
                        // project start.
                        return new ForwardPassModeChangedDetails(forwardPassMode.Equals(ForwardPassMode.P6), props.targetFinishStats.net / (24.0 * 60.0), isNotExtendable, schedule.AddMinutes(props.simulationPartition.start));
                    }
                    return TimelineNodeDetailsModule.stayNormal;
                }
                case TimelineNodeType.ImproperProgressActualsEvent improperProgressActualsEvent:
                {
                    var props = improperProgressActualsEvent.item;
                    // The initial target finish and the final date (initial plus net) both come
                    // from the node's own finish stats. For example, initial 10080 and net 1440
                    // give dates 7 and 8 days after the start.
                    return new ImproperProgressActualsEventDetails(periodNum, props.phase.Equals(IrregularActualsPhase.PastActuals), isNotExtendable, schedule.AddMinutes(props.targetFinishStats.initial), props.targetFinishStats.net / (24.0 * 60.0), schedule.AddMinutes(props.targetFinishStats.initial + props.targetFinishStats.net), props.pushPullSummary, props.numActuals);
                }
                case TimelineNodeType.DurationAdjustmentsEvent durationAdjustmentsEvent:
                {
                    var props = durationAdjustmentsEvent.item;
                    return new DurationAdjustmentsEventDetails(periodNum, isNotExtendable, schedule.AddMinutes(props.targetFinishStats.initial), props.targetFinishStats.net / (24.0 * 60.0), schedule.AddMinutes(props.targetFinishStats.initial + props.targetFinishStats.net), props.pushPullSummary, props.numAdjustments);
                }
                case TimelineNodeType.ImproperProgressActualsGroup improperProgressActualsGroup:
                {
                    var props = improperProgressActualsGroup.item;
                    return new ImproperProgressActualsGroupDetails(periodNum, props.phase.Equals(IrregularActualsPhase.PastActuals), props.isStartKind, props.numActuals);
                }
                case TimelineNodeType.ImproperProgressActual _:
                    return getProgressIntervalLine1Details(views, annotationSetId, rendering, schedule, node, calloutBarScalar, activityGeometryLookup, calloutId, nodeType);
                case TimelineNodeType.DurationAdjustment _:
                    return getProgressIntervalLine2Details(views, annotationSetId, rendering, inputs, calloutBarScalar, activityGeometryLookup, calloutId, nodeType);
                case TimelineNodeType.ScheduleRevisionGroup _:
                    return scheduleRevisionGroupDetails(node, periodNum, diff, nodeType, null);
                case TimelineNodeType.ScheduleRevision _:
                    return getScheduleRevisionDetails(scheduleCache, views, partitioned, annotationSetId, rendering, schedule, inputs, node, periodNum, diff, simulation, beforeDate, afterDate, calloutBarScalar, visualStructure, activityGeometryLookup, calloutId, nodeType);
                // The default branch assumes every remaining node type is a TimelinePeriod; an
                // unlisted type would throw InvalidCastException at the cast below.
                default:
                {
                    var props = ((TimelineNodeType.TimelinePeriod)nodeType).item;
                    // The iteration count is simply the number of events in the period's
                    // simulation.
                    var iterationCount = simulation.events.rawArrayUnsafe.Length;
                    // Arguments in order: period number, then the before and after dates twice,
                    // and the extendability flag. Next come the initial target finish, total push
                    // in days with the date it pushes to, total pull in days, the final target
                    // finish and the net in days. The last argument is true when any of the four
                    // irregular-actuals arrays is non-empty.
                    return new TimelinePeriodDetails(periodNum, beforeDate, afterDate, beforeDate, afterDate, isNotExtendable,
                        schedule.AddMinutes(simulation.initialTargetFinish),
                        props.targetFinishStats.TotalPush / (24.0 * 60.0),
                        schedule.AddMinutes(simulation.initialTargetFinish + props.targetFinishStats.TotalPush),
                        props.targetFinishStats.TotalPull / (24.0 * 60.0),
                        schedule.AddMinutes(simulation.finalTargetFinish),
                        props.targetFinishStats.net / (24.0 * 60.0),
                        iterationCount, diff.irregularPastActualStarts.Length + diff.irregularPastActualFinishes.Length + diff.irregularFutureActualStarts.Length + diff.irregularFutureActualFinishes.Length > 0);
                }
            }
        }

        /// <summary>
        /// Immutable record for the first progress-interval line: an activity view, its push/pull
        /// summary and whether that summary is shown. Equality and hashing are structural over all
        /// three values.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ProgressIntervalLine1DataContext : IEquatable<ProgressIntervalLine1DataContext>, IStructuralEquatable
        {
            /// <summary>
            /// The backing fields are set once in the constructor and exposed only through
            /// read-only properties.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly GlobalActivityView _activityView;
 
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Da.Shared.PushPullSummary _pushPullSummary;
 
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly bool _showSummary;
 
            /// <summary>
            /// The mapping indices 0 to 2 record the declared field order, which matches the
            /// constructor's parameter order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public GlobalActivityView activityView
            {
                [DebuggerNonUserCode] get => _activityView;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Da.Shared.PushPullSummary pushPullSummary
            {
                [DebuggerNonUserCode] get => _pushPullSummary;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public bool showSummary
            {
                [DebuggerNonUserCode] get => _showSummary;
            }

            /// <summary>
            /// DynamicDependency keeps the type's fields and properties from being removed by
            /// trimming, since reflection-based formatting such as ToString reads them.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ProgressIntervalLine1DataContext))]
            public ProgressIntervalLine1DataContext(GlobalActivityView activityView, Da.Shared.PushPullSummary pushPullSummary, bool showSummary)
            {
                this._activityView = activityView;
                this._pushPullSummary = pushPullSummary;
                this._showSummary = showSummary;
            }

            /// <summary>
            /// Formats the record with the F# "%+A" structured printer, which lists each field by
            /// name.
            /// </summary>
            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProgressIntervalLine1DataContext, string>>(new PrintfFormat<FSharpFunc<ProgressIntervalLine1DataContext, string>, Unit, string, string, ProgressIntervalLine1DataContext>("%+A")).Invoke(this);
            /// <summary>
            /// Combines the field hashes in reverse declaration order, each step being hash =
            /// -1640531527 + fieldHash + (hash &lt;&lt; 6) + (hash &gt;&gt; 2). With showSummary
            /// true, the first step gives -1640531527 + 1 + 0 + 0 = -1640531526. Arithmetic wraps
            /// on overflow rather than throwing.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                var hash = 0;
                hash = -1640531527 + ((_showSummary ? 1 : 0) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (_pushPullSummary.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityView) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            /// <summary>
            /// The parameterless hash uses the generic equality comparer, so it agrees with the
            /// parameterless Equals.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            /// <summary>
            /// Compares activityView through the given comparer, then pushPullSummary, then
            /// showSummary, stopping at the first mismatch. A null obj returns false, because the
            /// receiver is always a non-null instance.
            /// </summary>
            public bool Equals(ProgressIntervalLine1DataContext obj, IEqualityComparer comp)
            {
                return this is ProgressIntervalLine1DataContext _this
                    ? obj is ProgressIntervalLine1DataContext _obj
                        ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _this.activityView, _obj.activityView)
                            ? _this.pushPullSummary.Equals(_obj.pushPullSummary, comp)
                                ? _this.showSummary == _obj.showSummary
                                : false
                            : false
                        : false
                    : ! (obj is ProgressIntervalLine1DataContext);
            }
            /// <summary>
            /// A non-record argument turns into null through the as cast, so comparing against any
            /// other type returns false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) => this.Equals(obj as ProgressIntervalLine1DataContext, comp);
            /// <summary>
            /// Same field order as the comparer overload, but it uses the equivalence-relation form
            /// of generic equality for the activity view and the summary's own Equals.
            /// </summary>
            public bool Equals(ProgressIntervalLine1DataContext obj)
            {
                return this is ProgressIntervalLine1DataContext _this
                    ? obj is ProgressIntervalLine1DataContext _obj
                        ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_this.activityView, _obj.activityView)
                            ? _this.pushPullSummary.Equals(_obj.pushPullSummary)
                                ? _this.showSummary == _obj.showSummary
                                : false
                            : false
                        : false
                    : ! (obj is ProgressIntervalLine1DataContext);
            }
            /// <summary>
            /// Object.Equals routes through the typed overload, keeping it consistent with
            /// GetHashCode().
            /// </summary>
            public sealed override bool Equals(object obj) => this.Equals(obj as ProgressIntervalLine1DataContext);
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed partial class NetworkRevisionDetailActivityDataContext : IEquatable<NetworkRevisionDetailActivityDataContext>, IStructuralEquatable
        {
            /// <summary>
            /// Immutable record of an activity view with an icon mode and a successor relationship
            /// type. In getScheduleRevisionDetails, every inline activity case builds it with
            /// IconMode.None and FS.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly GlobalActivityView _activityView;
 
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Da.Shared.IconMode _iconMode;
 
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Drarotro.RelationshipType _successorType;
 
            /// <summary>
            /// Read-only accessors over the three backing fields, in the declared order 0 to 2.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public GlobalActivityView activityView
            {
                [DebuggerNonUserCode] get => _activityView;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Da.Shared.IconMode iconMode
            {
                [DebuggerNonUserCode] get => _iconMode;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public Drarotro.RelationshipType successorType
            {
                [DebuggerNonUserCode] get => _successorType;
            }

            /// <summary>
            /// Stores the three values as given. DynamicDependency keeps the members available to
            /// reflection after trimming.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NetworkRevisionDetailActivityDataContext))]
            public NetworkRevisionDetailActivityDataContext(GlobalActivityView activityView, Da.Shared.IconMode iconMode, Drarotro.RelationshipType successorType)
            {
                _activityView = activityView;
                _iconMode = iconMode;
                _successorType = successorType;
            }
        }
    }
}
