// The details of the timeline nodes (TimelineDetails.getForNode), as the callers use them
// in the TimelineDetails chunks (Da/TimelineDetails.ForNode.cs, .RevisionGroups.cs, .NodeDetails.cs, Da/TimelineDetails.cs). Lean records: the fields the callers
// pass, in their order; those with a callout over the network carry it as their CalloutData.
using System;
using System.Collections.Generic;
using Controls;
using Microsoft.FSharp.Core;

namespace Da.Shared
{
    /// <summary>
    /// One activity's type change, with the before and after types as strings. Like every details
    /// type here, it implements CalloutData explicitly, so the callout is reachable only through an
    /// ITimelineNodeDetails reference.
    /// </summary>
    public sealed class ActivityTypeRevisedDetails : ITimelineNodeDetails
    {
        public readonly object activity;
        public readonly string beforeType;
        public readonly string afterType;
        public readonly GeometryCalloutData calloutData;

        public ActivityTypeRevisedDetails(object activity, string beforeType, string afterType, GeometryCalloutData calloutData)
        {
            this.activity = activity;
            this.beforeType = beforeType;
            this.afterType = afterType;
            this.calloutData = calloutData;
        }

        /// <summary>
        /// Always ValueSome, even when calloutData is null. Callers must therefore pass a callout,
        /// since a consumer that checks only for a value would receive null.
        /// </summary>
        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.NewValueSome(calloutData);
    }

    /// <summary>
    /// One activity's constraint change. Each side carries a flag for whether a constraint is
    /// present, next to that constraint's text.
    /// </summary>
    public sealed class ConstraintRevisedDetails : ITimelineNodeDetails
    {
        public readonly object activity;
        /// <summary>
        /// The flags are stored apart from the strings, and nothing here ties them together.
        /// Readers should test the flag rather than the string.
        /// </summary>
        public readonly bool hasBeforeConstraint;
        public readonly string beforeConstraint;
        public readonly bool hasAfterConstraint;
        public readonly string afterConstraint;
        public readonly GeometryCalloutData calloutData;

        public ConstraintRevisedDetails(object activity, bool hasBeforeConstraint, string beforeConstraint, bool hasAfterConstraint, string afterConstraint, GeometryCalloutData calloutData)
        {
            this.activity = activity;
            this.hasBeforeConstraint = hasBeforeConstraint;
            this.beforeConstraint = beforeConstraint;
            this.hasAfterConstraint = hasAfterConstraint;
            this.afterConstraint = afterConstraint;
            this.calloutData = calloutData;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.NewValueSome(calloutData);
    }

    /// <summary>
    /// One activity's name change, before and after, with a callout over the network.
    /// </summary>
    public sealed class ActivityNameRevisedDetails : ITimelineNodeDetails
    {
        public readonly object activity;
        public readonly string beforeName;
        public readonly string afterName;
        public readonly GeometryCalloutData calloutData;

        public ActivityNameRevisedDetails(object activity, string beforeName, string afterName, GeometryCalloutData calloutData)
        {
            this.activity = activity;
            this.beforeName = beforeName;
            this.afterName = afterName;
            this.calloutData = calloutData;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.NewValueSome(calloutData);
    }

    /// <summary>
    /// A WBS node that was added or removed: isAdded false means it was removed. CalloutData is
    /// always ValueNone.
    /// </summary>
    public sealed class WbsNodeAddedOrRemovedDetails : ITimelineNodeDetails
    {
        public readonly string code;
        public readonly string name;
        public readonly bool isAdded;

        public WbsNodeAddedOrRemovedDetails(string code, string name, bool isAdded)
        {
            this.code = code;
            this.name = name;
            this.isAdded = isAdded;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// A WBS node renamed, keyed by its code. It never carries a callout.
    /// </summary>
    public sealed class WbsNodeNameRevisedDetails : ITimelineNodeDetails
    {
        public readonly string code;
        public readonly string beforeName;
        public readonly string afterName;

        public WbsNodeNameRevisedDetails(string code, string beforeName, string afterName)
        {
            this.code = code;
            this.beforeName = beforeName;
            this.afterName = afterName;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// A switch of the option that ignores external relationships, with the activities the details
    /// list for it.
    /// </summary>
    public sealed class IgnoreExternalsOptionRevisedDetails : ITimelineNodeDetails
    {
        public readonly bool areIgnored;
        public readonly SuperListBoxItem[] activities;

        public IgnoreExternalsOptionRevisedDetails(bool areIgnored, SuperListBoxItem[] activities)
        {
            this.areIgnored = areIgnored;
            // The array is stored as passed, not copied, so later writes to it show through here.
            this.activities = activities;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// Before and after of the start-to-start lag mode option: wasDefined is the old state and
    /// isDefined the new one.
    /// </summary>
    public sealed class StartToStartLagModeRevisedRevisedDetails : ITimelineNodeDetails
    {
        public readonly bool wasDefined;
        public readonly bool isDefined;

        public StartToStartLagModeRevisedRevisedDetails(bool wasDefined, bool isDefined)
        {
            this.wasDefined = wasDefined;
            this.isDefined = isDefined;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// The same before/after pair of flags, for the progressed scheduling mode option.
    /// </summary>
    public sealed class ProgressedSchedulingModeRevisedRevisedDetails : ITimelineNodeDetails
    {
        public readonly bool wasDefined;
        public readonly bool isDefined;

        public ProgressedSchedulingModeRevisedRevisedDetails(bool wasDefined, bool isDefined)
        {
            this.wasDefined = wasDefined;
            this.isDefined = isDefined;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// The instant a period begins: its number, its data and status dates, and the activity and
    /// relationship counts at that instant.
    /// </summary>
    public sealed class PeriodBeginInstantDetails : ITimelineNodeDetails
    {
        public readonly int periodNum;
        public readonly DateTime dataDate;
        public readonly DateTime statusDate;
        public readonly int numActivities;
        public readonly int numRelationships;

        public PeriodBeginInstantDetails(int periodNum, DateTime dataDate, DateTime statusDate, int numActivities, int numRelationships)
        {
            this.periodNum = periodNum;
            this.dataDate = dataDate;
            this.statusDate = statusDate;
            this.numActivities = numActivities;
            this.numRelationships = numRelationships;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// An instant between the steps of a period, carrying only the period number and data date.
    /// </summary>
    public sealed class HalfStepInstantDetails : ITimelineNodeDetails
    {
        public readonly int periodNum;
        public readonly DateTime dataDate;

        public HalfStepInstantDetails(int periodNum, DateTime dataDate)
        {
            this.periodNum = periodNum;
            this.dataDate = dataDate;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// A change of forward-pass mode. isP6Mode gives the mode, alongside a slip in days and the
    /// instant it applies to.
    /// </summary>
    public sealed class ForwardPassModeChangedDetails : ITimelineNodeDetails
    {
        public readonly bool isP6Mode;
        public readonly double slipDays;
        public readonly bool isNotExtendable;
        public readonly DateTime instant;

        public ForwardPassModeChangedDetails(bool isP6Mode, double slipDays, bool isNotExtendable, DateTime instant)
        {
            this.isP6Mode = isP6Mode;
            this.slipDays = slipDays;
            this.isNotExtendable = isNotExtendable;
            this.instant = instant;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// An event of improperly reported actuals in a period. It has the target finish, the slip in
    /// days, the slipped finish, a push/pull summary, and how many actuals it covers.
    /// </summary>
    public sealed class ImproperProgressActualsEventDetails : ITimelineNodeDetails
    {
        public readonly int periodNum;
        public readonly bool isPastActuals;
        public readonly bool isNotExtendable;
        public readonly DateTime targetFinish;
        public readonly double slipDays;
        public readonly DateTime slippedFinish;
        public readonly PushPullSummary pushPullSummary;
        public readonly int numActuals;

        /// <summary>
        /// The slip and the two finishes are stored as given. Nothing here checks that
        /// slippedFinish agrees with targetFinish and slipDays.
        /// </summary>
        public ImproperProgressActualsEventDetails(int periodNum, bool isPastActuals, bool isNotExtendable, DateTime targetFinish, double slipDays, DateTime slippedFinish, PushPullSummary pushPullSummary, int numActuals)
        {
            this.periodNum = periodNum;
            this.isPastActuals = isPastActuals;
            this.isNotExtendable = isNotExtendable;
            this.targetFinish = targetFinish;
            this.slipDays = slipDays;
            this.slippedFinish = slippedFinish;
            this.pushPullSummary = pushPullSummary;
            this.numActuals = numActuals;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// An event of duration adjustments in a period, with the same finish and slip fields as the
    /// actuals event. numAdjustments takes the place of numActuals.
    /// </summary>
    public sealed class DurationAdjustmentsEventDetails : ITimelineNodeDetails
    {
        public readonly int periodNum;
        public readonly bool isNotExtendable;
        public readonly DateTime targetFinish;
        public readonly double slipDays;
        public readonly DateTime slippedFinish;
        public readonly PushPullSummary pushPullSummary;
        public readonly int numAdjustments;

        public DurationAdjustmentsEventDetails(int periodNum, bool isNotExtendable, DateTime targetFinish, double slipDays, DateTime slippedFinish, PushPullSummary pushPullSummary, int numAdjustments)
        {
            this.periodNum = periodNum;
            this.isNotExtendable = isNotExtendable;
            this.targetFinish = targetFinish;
            this.slipDays = slipDays;
            this.slippedFinish = slippedFinish;
            this.pushPullSummary = pushPullSummary;
            this.numAdjustments = numAdjustments;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// The group node over improperly reported actuals of a period. isStartKind separates start
    /// actuals from finish actuals, and numActuals is the group's size.
    /// </summary>
    public sealed class ImproperProgressActualsGroupDetails : ITimelineNodeDetails
    {
        public readonly int periodNum;
        public readonly bool isPastActuals;
        public readonly bool isStartKind;
        public readonly int numActuals;

        public ImproperProgressActualsGroupDetails(int periodNum, bool isPastActuals, bool isStartKind, int numActuals)
        {
            this.periodNum = periodNum;
            this.isPastActuals = isPastActuals;
            this.isStartKind = isStartKind;
            this.numActuals = numActuals;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// The period node: data and status dates before and after, and the finish as it moves through
    /// initialFinish, pushedFinish and finalFinish, with pushDays, pullDays and netDays.
    /// </summary>
    public sealed class TimelinePeriodDetails : ITimelineNodeDetails
    {
        public readonly int periodNum;
        public readonly DateTime beforeDataDate;
        public readonly DateTime afterDataDate;
        public readonly DateTime beforeStatusDate;
        public readonly DateTime afterStatusDate;
        public readonly bool isNotExtendable;
        public readonly DateTime initialFinish;
        public readonly double pushDays;
        public readonly DateTime pushedFinish;
        public readonly double pullDays;
        public readonly DateTime finalFinish;
        public readonly double netDays;
        public readonly int numSimulationEvents;
        public readonly bool hasIrregularActuals;

        /// <summary>
        /// All values are stored as given. Nothing here checks that the finishes and day counts
        /// agree with each other.
        /// </summary>
        public TimelinePeriodDetails(int periodNum, DateTime beforeDataDate, DateTime afterDataDate, DateTime beforeStatusDate, DateTime afterStatusDate, bool isNotExtendable, DateTime initialFinish, double pushDays, DateTime pushedFinish, double pullDays, DateTime finalFinish, double netDays, int numSimulationEvents, bool hasIrregularActuals)
        {
            this.periodNum = periodNum;
            this.beforeDataDate = beforeDataDate;
            this.afterDataDate = afterDataDate;
            this.beforeStatusDate = beforeStatusDate;
            this.afterStatusDate = afterStatusDate;
            this.isNotExtendable = isNotExtendable;
            this.initialFinish = initialFinish;
            this.pushDays = pushDays;
            this.pushedFinish = pushedFinish;
            this.pullDays = pullDays;
            this.finalFinish = finalFinish;
            this.netDays = netDays;
            this.numSimulationEvents = numSimulationEvents;
            this.hasIrregularActuals = hasIrregularActuals;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// Group counts for the network revisions of a period. numRevisions is passed apart from the
    /// four add/remove counts and is not checked against them.
    /// </summary>
    public sealed class NetworkRevisedGroupDetails : ITimelineNodeDetails
    {
        public readonly int periodNum;
        public readonly int numAddedActivities;
        public readonly int numRemovedActivities;
        public readonly int numAddedRelationships;
        public readonly int numRemovedRelationships;
        public readonly int numRevisions;

        public NetworkRevisedGroupDetails(int periodNum, int numAddedActivities, int numRemovedActivities, int numAddedRelationships, int numRemovedRelationships, int numRevisions)
        {
            this.periodNum = periodNum;
            this.numAddedActivities = numAddedActivities;
            this.numRemovedActivities = numRemovedActivities;
            this.numAddedRelationships = numAddedRelationships;
            this.numRemovedRelationships = numRemovedRelationships;
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// The same four counts for a revision group with an inversion, without an overall revision
    /// count.
    /// </summary>
    public sealed class NetworkRevisedWithInversionGroupDetails : ITimelineNodeDetails
    {
        public readonly int periodNum;
        public readonly int numAddedActivities;
        public readonly int numRemovedActivities;
        public readonly int numAddedRelationships;
        public readonly int numRemovedRelationships;

        public NetworkRevisedWithInversionGroupDetails(int periodNum, int numAddedActivities, int numRemovedActivities, int numAddedRelationships, int numRemovedRelationships)
        {
            this.periodNum = periodNum;
            this.numAddedActivities = numAddedActivities;
            this.numRemovedActivities = numRemovedActivities;
            this.numAddedRelationships = numAddedRelationships;
            this.numRemovedRelationships = numRemovedRelationships;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// This and the count-only group nodes after it hold just the number of revisions in the group.
    /// None of them ever carries a callout.
    /// </summary>
    public sealed class CalendarDefinitionRevisedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;

        public CalendarDefinitionRevisedGroupDetails(int numRevisions)
        {
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    public sealed class CalendarAssignmentRevisedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;

        public CalendarAssignmentRevisedGroupDetails(int numRevisions)
        {
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    public sealed class ActivityTypeRevisedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;

        public ActivityTypeRevisedGroupDetails(int numRevisions)
        {
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    public sealed class ConstraintRevisedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;

        public ConstraintRevisedGroupDetails(int numRevisions)
        {
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    public sealed class ActualStartRevisedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;

        public ActualStartRevisedGroupDetails(int numRevisions)
        {
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    public sealed class ActualFinishRevisedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;

        public ActualFinishRevisedGroupDetails(int numRevisions)
        {
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    public sealed class RemainingDurationRevisedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;

        public RemainingDurationRevisedGroupDetails(int numRevisions)
        {
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    public sealed class SuspendResumeRevisedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;

        public SuspendResumeRevisedGroupDetails(int numRevisions)
        {
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// Unlike the other count-only groups, this one also records whether external relationships
    /// were ignored.
    /// </summary>
    public sealed class ExternalEarlyStartRevisedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;
        public readonly bool areExternalRelationshipsIgnored;

        public ExternalEarlyStartRevisedGroupDetails(int numRevisions, bool areExternalRelationshipsIgnored)
        {
            this.numRevisions = numRevisions;
            this.areExternalRelationshipsIgnored = areExternalRelationshipsIgnored;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    public sealed class ExternalPredecessorModifiedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;

        public ExternalPredecessorModifiedGroupDetails(int numRevisions)
        {
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    public sealed class WbsAssignmentRevisedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;

        public WbsAssignmentRevisedGroupDetails(int numRevisions)
        {
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    public sealed class ActivityNameRevisedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;

        public ActivityNameRevisedGroupDetails(int numRevisions)
        {
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    public sealed class LagRevisedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;

        public LagRevisedGroupDetails(int numRevisions)
        {
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    public sealed class WbsNodeAddedOrRemovedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;

        public WbsNodeAddedOrRemovedGroupDetails(int numRevisions)
        {
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    public sealed class WbsNodeNameRevisedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;

        public WbsNodeNameRevisedGroupDetails(int numRevisions)
        {
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    public sealed class SchedulingOptionChangedGroupDetails : ITimelineNodeDetails
    {
        public readonly int numRevisions;

        public SchedulingOptionChangedGroupDetails(int numRevisions)
        {
            this.numRevisions = numRevisions;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// A calendar whose definition changed: counts of week days and exceptions added, removed and
    /// edited, the calendar lines to show, and the affected activities. It has no callout, unlike
    /// CalendarAssignmentRevisedDetails.
    /// </summary>
    public sealed class CalendarDefinitionRevisedDetails : ITimelineNodeDetails
    {
        public readonly string calendarName;
        public readonly int numWeekDaysAdded;
        public readonly int numWeekDaysRemoved;
        public readonly int numWeekDaysEdited;
        public readonly int numExceptionsAdded;
        public readonly int numExceptionsRemoved;
        public readonly int numExceptionsEdited;
        /// <summary>
        /// Both lists are kept by reference, not copied, so later changes to them show through
        /// here.
        /// </summary>
        public readonly List<SuperListBoxItem> calendarItems;
        /// <summary>
        /// numAffectedActivities is passed on its own and is not checked against
        /// affectedActivities.Count.
        /// </summary>
        public readonly int numAffectedActivities;
        public readonly List<SuperListBoxItem> affectedActivities;

        public CalendarDefinitionRevisedDetails(string calendarName, int numWeekDaysAdded, int numWeekDaysRemoved, int numWeekDaysEdited, int numExceptionsAdded, int numExceptionsRemoved, int numExceptionsEdited, List<SuperListBoxItem> calendarItems, int numAffectedActivities, List<SuperListBoxItem> affectedActivities)
        {
            this.calendarName = calendarName;
            this.numWeekDaysAdded = numWeekDaysAdded;
            this.numWeekDaysRemoved = numWeekDaysRemoved;
            this.numWeekDaysEdited = numWeekDaysEdited;
            this.numExceptionsAdded = numExceptionsAdded;
            this.numExceptionsRemoved = numExceptionsRemoved;
            this.numExceptionsEdited = numExceptionsEdited;
            this.calendarItems = calendarItems;
            this.numAffectedActivities = numAffectedActivities;
            this.affectedActivities = affectedActivities;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// An activity moved from one calendar to another. It carries the same change counts and
    /// calendar lines as a definition revision, plus a callout.
    /// </summary>
    public sealed class CalendarAssignmentRevisedDetails : ITimelineNodeDetails
    {
        public readonly object activity;
        public readonly string beforeCalendarName;
        public readonly string afterCalendarName;
        public readonly int numWeekDaysAdded;
        public readonly int numWeekDaysRemoved;
        public readonly int numWeekDaysEdited;
        public readonly int numExceptionsAdded;
        public readonly int numExceptionsRemoved;
        public readonly int numExceptionsEdited;
        public readonly List<SuperListBoxItem> calendarItems;
        public readonly GeometryCalloutData calloutData;

        public CalendarAssignmentRevisedDetails(object activity, string beforeCalendarName, string afterCalendarName, int numWeekDaysAdded, int numWeekDaysRemoved, int numWeekDaysEdited, int numExceptionsAdded, int numExceptionsRemoved, int numExceptionsEdited, List<SuperListBoxItem> calendarItems, GeometryCalloutData calloutData)
        {
            this.activity = activity;
            this.beforeCalendarName = beforeCalendarName;
            this.afterCalendarName = afterCalendarName;
            this.numWeekDaysAdded = numWeekDaysAdded;
            this.numWeekDaysRemoved = numWeekDaysRemoved;
            this.numWeekDaysEdited = numWeekDaysEdited;
            this.numExceptionsAdded = numExceptionsAdded;
            this.numExceptionsRemoved = numExceptionsRemoved;
            this.numExceptionsEdited = numExceptionsEdited;
            this.calendarItems = calendarItems;
            this.calloutData = calloutData;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.NewValueSome(calloutData);
    }

    /// <summary>
    /// One activity's actual finish changed. Either side may be null, and description holds the
    /// improper-change detail.
    /// </summary>
    public sealed class ActualFinishRevisedDetails : ITimelineNodeDetails
    {
        public readonly object activity;
        public readonly DateTime? beforeActualFinish;
        public readonly DateTime? afterActualFinish;
        public readonly ActualDateImproperlyChangedDescription description;
        public readonly GeometryCalloutData calloutData;

        public ActualFinishRevisedDetails(object activity, DateTime? beforeActualFinish, DateTime? afterActualFinish, ActualDateImproperlyChangedDescription description, GeometryCalloutData calloutData)
        {
            this.activity = activity;
            this.beforeActualFinish = beforeActualFinish;
            this.afterActualFinish = afterActualFinish;
            this.description = description;
            this.calloutData = calloutData;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.NewValueSome(calloutData);
    }

    /// <summary>
    /// The start counterpart of ActualFinishRevisedDetails. Its description is the same type, told
    /// apart by isStart.
    /// </summary>
    public sealed class ActualStartRevisedDetails : ITimelineNodeDetails
    {
        public readonly object activity;
        public readonly DateTime? beforeActualStart;
        public readonly DateTime? afterActualStart;
        public readonly ActualDateImproperlyChangedDescription description;
        public readonly GeometryCalloutData calloutData;

        public ActualStartRevisedDetails(object activity, DateTime? beforeActualStart, DateTime? afterActualStart, ActualDateImproperlyChangedDescription description, GeometryCalloutData calloutData)
        {
            this.activity = activity;
            this.beforeActualStart = beforeActualStart;
            this.afterActualStart = afterActualStart;
            this.description = description;
            this.calloutData = calloutData;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.NewValueSome(calloutData);
    }

    /// <summary>
    /// One activity's remaining-duration change. Each duration comes as a pair, in hours and in
    /// work days, and both members of a pair are stored as the caller converted them.
    /// </summary>
    public sealed class RemainingDurationRevisedDetails : ITimelineNodeDetails
    {
        public readonly bool isStarted;
        public readonly bool isStartedByRevision;
        public readonly int periodNum;
        public readonly DateTime beforeDataDate;
        public readonly DateTime afterDataDate;
        public readonly double remainingHours;
        public readonly double remainingWorkDays;
        public readonly double beforeRemainingHours;
        public readonly double beforeRemainingWorkDays;
        public readonly double afterRemainingHours;
        public readonly double afterRemainingWorkDays;
        public readonly double originalHours;
        public readonly double originalWorkDays;
        public readonly double changeHours;
        public readonly double changeWorkDays;
        public readonly object activity;
        public readonly GeometryCalloutData calloutData;

        public RemainingDurationRevisedDetails(bool isStarted, bool isStartedByRevision, int periodNum, DateTime beforeDataDate, DateTime afterDataDate, double remainingHours, double remainingWorkDays, double beforeRemainingHours, double beforeRemainingWorkDays, double afterRemainingHours, double afterRemainingWorkDays, double originalHours, double originalWorkDays, double changeHours, double changeWorkDays, object activity, GeometryCalloutData calloutData)
        {
            this.isStarted = isStarted;
            this.isStartedByRevision = isStartedByRevision;
            this.periodNum = periodNum;
            this.beforeDataDate = beforeDataDate;
            this.afterDataDate = afterDataDate;
            this.remainingHours = remainingHours;
            this.remainingWorkDays = remainingWorkDays;
            this.beforeRemainingHours = beforeRemainingHours;
            this.beforeRemainingWorkDays = beforeRemainingWorkDays;
            this.afterRemainingHours = afterRemainingHours;
            this.afterRemainingWorkDays = afterRemainingWorkDays;
            this.originalHours = originalHours;
            this.originalWorkDays = originalWorkDays;
            this.changeHours = changeHours;
            this.changeWorkDays = changeWorkDays;
            this.activity = activity;
            this.calloutData = calloutData;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.NewValueSome(calloutData);
    }

    /// <summary>
    /// Suspend and resume dates of one activity, before and after. Any of the four may be null.
    /// </summary>
    public sealed class SuspendResumeRevisedDetails : ITimelineNodeDetails
    {
        public readonly object activity;
        public readonly DateTime? beforeSuspend;
        public readonly DateTime? afterSuspend;
        public readonly DateTime? beforeResume;
        public readonly DateTime? afterResume;
        public readonly GeometryCalloutData calloutData;

        public SuspendResumeRevisedDetails(object activity, DateTime? beforeSuspend, DateTime? afterSuspend, DateTime? beforeResume, DateTime? afterResume, GeometryCalloutData calloutData)
        {
            this.activity = activity;
            this.beforeSuspend = beforeSuspend;
            this.afterSuspend = afterSuspend;
            this.beforeResume = beforeResume;
            this.afterResume = afterResume;
            this.calloutData = calloutData;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.NewValueSome(calloutData);
    }

    /// <summary>
    /// One activity's external predecessor changed: the relationship before and after, the external
    /// early start dates on each side, and whether the activity is external.
    /// </summary>
    public sealed class ExternalPredecessorModifiedDetails : ITimelineNodeDetails
    {
        public readonly object activity;
        public readonly ExternalRelationshipDetails before;
        public readonly ExternalRelationshipDetails after;
        public readonly DateTime? beforeExternalEarlyStart;
        public readonly DateTime? afterExternalEarlyStart;
        public readonly bool isExternal;
        public readonly GeometryCalloutData calloutData;

        public ExternalPredecessorModifiedDetails(object activity, ExternalRelationshipDetails before, ExternalRelationshipDetails after, DateTime? beforeExternalEarlyStart, DateTime? afterExternalEarlyStart, bool isExternal, GeometryCalloutData calloutData)
        {
            this.activity = activity;
            this.before = before;
            this.after = after;
            this.beforeExternalEarlyStart = beforeExternalEarlyStart;
            this.afterExternalEarlyStart = afterExternalEarlyStart;
            this.isExternal = isExternal;
            this.calloutData = calloutData;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.NewValueSome(calloutData);
    }

    /// <summary>
    /// Only the external early start of one activity changed. Either side may be null.
    /// </summary>
    public sealed class ExternalEarlyStartRevisedDetails : ITimelineNodeDetails
    {
        public readonly object activity;
        public readonly DateTime? beforeExternalEarlyStart;
        public readonly DateTime? afterExternalEarlyStart;
        public readonly GeometryCalloutData calloutData;

        public ExternalEarlyStartRevisedDetails(object activity, DateTime? beforeExternalEarlyStart, DateTime? afterExternalEarlyStart, GeometryCalloutData calloutData)
        {
            this.activity = activity;
            this.beforeExternalEarlyStart = beforeExternalEarlyStart;
            this.afterExternalEarlyStart = afterExternalEarlyStart;
            this.calloutData = calloutData;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.NewValueSome(calloutData);
    }

    /// <summary>
    /// An activity moved between WBS nodes, with each side given by code and name.
    /// </summary>
    public sealed class WbsAssignmentRevisedDetails : ITimelineNodeDetails
    {
        public readonly object activity;
        public readonly string beforeCode;
        public readonly string beforeName;
        public readonly string afterCode;
        public readonly string afterName;
        public readonly GeometryCalloutData calloutData;

        public WbsAssignmentRevisedDetails(object activity, string beforeCode, string beforeName, string afterCode, string afterName, GeometryCalloutData calloutData)
        {
            this.activity = activity;
            this.beforeCode = beforeCode;
            this.beforeName = beforeName;
            this.afterCode = afterCode;
            this.afterName = afterName;
            this.calloutData = calloutData;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.NewValueSome(calloutData);
    }

    /// <summary>
    /// A lag change on one relationship, identified by its predecessor and successor, in hours and
    /// work days before and after.
    /// </summary>
    public sealed class LagRevisedDetails : ITimelineNodeDetails
    {
        public readonly double beforeLagHours;
        public readonly double beforeLagWorkDays;
        public readonly double afterLagHours;
        public readonly double afterLagWorkDays;
        public readonly object predecessor;
        public readonly object successor;
        public readonly GeometryCalloutData calloutData;

        public LagRevisedDetails(double beforeLagHours, double beforeLagWorkDays, double afterLagHours, double afterLagWorkDays, object predecessor, object successor, GeometryCalloutData calloutData)
        {
            this.beforeLagHours = beforeLagHours;
            this.beforeLagWorkDays = beforeLagWorkDays;
            this.afterLagHours = afterLagHours;
            this.afterLagWorkDays = afterLagWorkDays;
            this.predecessor = predecessor;
            this.successor = successor;
            this.calloutData = calloutData;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.NewValueSome(calloutData);
    }

    /// <summary>
    /// The counts of one network revision in a period. It never carries a callout.
    /// </summary>
    public sealed class NetworkRevisedDetails : ITimelineNodeDetails
    {
        public readonly int periodNum;
        public readonly int numAddedActivities;
        public readonly int numRemovedActivities;
        public readonly int numAddedRelationships;
        public readonly int numRemovedRelationships;

        public NetworkRevisedDetails(int periodNum, int numAddedActivities, int numRemovedActivities, int numAddedRelationships, int numRemovedRelationships)
        {
            this.periodNum = periodNum;
            this.numAddedActivities = numAddedActivities;
            this.numRemovedActivities = numRemovedActivities;
            this.numAddedRelationships = numAddedRelationships;
            this.numRemovedRelationships = numRemovedRelationships;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// As NetworkRevisedDetails, plus beforeStructure and afterStructure, which are kept as the
    /// caller passes them.
    /// </summary>
    public sealed class NetworkRevisedWithInversionDetails : ITimelineNodeDetails
    {
        public readonly int periodNum;
        public readonly int numAddedActivities;
        public readonly int numRemovedActivities;
        public readonly int numAddedRelationships;
        public readonly int numRemovedRelationships;
        public readonly int beforeStructure;
        public readonly int afterStructure;

        public NetworkRevisedWithInversionDetails(int periodNum, int numAddedActivities, int numRemovedActivities, int numAddedRelationships, int numRemovedRelationships, int beforeStructure, int afterStructure)
        {
            this.periodNum = periodNum;
            this.numAddedActivities = numAddedActivities;
            this.numRemovedActivities = numRemovedActivities;
            this.numAddedRelationships = numAddedRelationships;
            this.numRemovedRelationships = numRemovedRelationships;
            this.beforeStructure = beforeStructure;
            this.afterStructure = afterStructure;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// A progress interval from start to finish, with its slip in days and push/pull summary.
    /// </summary>
    public sealed class ProgressIntervalDetails : ITimelineNodeDetails
    {
        public readonly DateTime start;
        public readonly DateTime finish;
        public readonly bool isNotExtendable;
        public readonly double slipDays;
        public readonly PushPullSummary pushPullSummary;

        public ProgressIntervalDetails(DateTime start, DateTime finish, bool isNotExtendable, double slipDays, PushPullSummary pushPullSummary)
        {
            this.start = start;
            this.finish = finish;
            this.isNotExtendable = isNotExtendable;
            this.slipDays = slipDays;
            this.pushPullSummary = pushPullSummary;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// A schedule revision event of a period: the data dates on each side, the number of revisions,
    /// and the target and slipped finishes with the slip between them.
    /// </summary>
    public sealed class ScheduleRevisedEventDetails : ITimelineNodeDetails
    {
        public readonly int periodNum;
        public readonly DateTime beforeDataDate;
        public readonly DateTime afterDataDate;
        public readonly int numRevisions;
        public readonly bool isNotExtendable;
        public readonly DateTime targetFinish;
        public readonly double slipDays;
        public readonly DateTime slippedFinish;

        public ScheduleRevisedEventDetails(int periodNum, DateTime beforeDataDate, DateTime afterDataDate, int numRevisions, bool isNotExtendable, DateTime targetFinish, double slipDays, DateTime slippedFinish)
        {
            this.periodNum = periodNum;
            this.beforeDataDate = beforeDataDate;
            this.afterDataDate = afterDataDate;
            this.numRevisions = numRevisions;
            this.isNotExtendable = isNotExtendable;
            this.targetFinish = targetFinish;
            this.slipDays = slipDays;
            this.slippedFinish = slippedFinish;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
    }

    /// <summary>
    /// One activity's duration adjustment, in hours and work days before and after, with the
    /// caller's hasImpact flag and a callout.
    /// </summary>
    public sealed class DurationAdjustmentDetails : ITimelineNodeDetails
    {
        public readonly object activity;
        public readonly double beforeHours;
        public readonly double beforeWorkDays;
        public readonly double afterHours;
        public readonly double afterWorkDays;
        public readonly bool hasImpact;
        public readonly GeometryCalloutData calloutData;

        public DurationAdjustmentDetails(object activity, double beforeHours, double beforeWorkDays, double afterHours, double afterWorkDays, bool hasImpact, GeometryCalloutData calloutData)
        {
            this.activity = activity;
            this.beforeHours = beforeHours;
            this.beforeWorkDays = beforeWorkDays;
            this.afterHours = afterHours;
            this.afterWorkDays = afterWorkDays;
            this.hasImpact = hasImpact;
            this.calloutData = calloutData;
        }

        FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.NewValueSome(calloutData);
    }

    /// <summary>An external relationship of an activity as the details show it: the other project and activity, the
    /// relationship's type and lag, and the date it drives.</summary>
    public sealed class ExternalRelationshipDetails
    {
        public readonly string projectCode;
        public readonly string activityCode;
        public readonly Drarotro.RelationshipType relType;
        /// <summary>
        /// This lag is an int, unlike the double hours and work days that LagRevisedDetails uses.
        /// </summary>
        public readonly int lag;
        public readonly DateTime drivingDate;

        public ExternalRelationshipDetails(string projectCode, string activityCode, Drarotro.RelationshipType relType, int lag, DateTime drivingDate)
        {
            this.projectCode = projectCode;
            this.activityCode = activityCode;
            this.relType = relType;
            this.lag = lag;
            this.drivingDate = drivingDate;
        }
    }

    /// <summary>An actual date changed where it should not have (after the data date it was recorded before): the
    /// dates before and after, and the data dates of the period.</summary>
    public sealed class ActualDateImproperlyChangedDescription : ITimelineEventDescription
    {
        /// <summary>
        /// isStart tells whether the changed date is an actual start or an actual finish. The same
        /// type serves both the start and the finish revision details.
        /// </summary>
        public readonly bool isStart;
        public readonly DateTime? beforeDate;
        public readonly DateTime? afterDate;
        public readonly DateTime beforeDataDate;
        public readonly DateTime afterDataDate;

        public ActualDateImproperlyChangedDescription(bool isStart, DateTime? beforeDate, DateTime? afterDate, DateTime beforeDataDate, DateTime afterDataDate)
        {
            this.isStart = isStart;
            this.beforeDate = beforeDate;
            this.afterDate = afterDate;
            this.beforeDataDate = beforeDataDate;
            this.afterDataDate = afterDataDate;
        }
    }

    /// <summary>A line of the external-relationships option details: an activity's external early start and whether it
    /// is now ignored.</summary>
    public sealed class AreExternalRelationshipsActiveChanged_ExternalEarlyStartDateDataContext<TDate, TIgnored, TActivity>
    {
        /// <summary>
        /// The three type parameters are unconstrained. The fields hold whatever the binding
        /// passes, in constructor order.
        /// </summary>
        public readonly TDate externalEarlyStart;
        public readonly TIgnored isIgnored;
        public readonly TActivity activityView;

        public AreExternalRelationshipsActiveChanged_ExternalEarlyStartDateDataContext(TDate externalEarlyStart, TIgnored isIgnored, TActivity activityView)
        {
            this.externalEarlyStart = externalEarlyStart;
            this.isIgnored = isIgnored;
            this.activityView = activityView;
        }
    }
}
