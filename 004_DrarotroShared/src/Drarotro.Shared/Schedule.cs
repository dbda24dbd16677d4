/*
 * Holds one project's schedule data in objects whose fields are all readonly and set only by their
 * constructors. ScheduleStatistics and SchedulingOptions are small records that compare field by
 * field through both IEquatable and IStructuralEquatable, with hash codes built from the same
 * fields. Schedule groups the per-activity arrays, relationship lists, calendars, WBS and activity
 * codes with one statistics record and one options record. Schedule does not override Equals, so
 * two schedules are equal only when they are the same instance. Each public property returns the
 * very reference it stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Drarotro
{
  /// <summary>Counts of what a schedule holds.</summary>
  [Serializable]
  public sealed class ScheduleStatistics : IEquatable<ScheduleStatistics>, IStructuralEquatable
  {
    /// <summary>
    /// Internal so code in this assembly can read the counts directly; the public properties below
    /// only return these fields.
    /// </summary>
    internal readonly int NumActivitiesValue;
    internal readonly int NumRelationshipsValue;

    public int NumActivities => this.NumActivitiesValue;
    public int NumRelationships => this.NumRelationshipsValue;

    public ScheduleStatistics(int numActivities, int numRelationships)
    {
      this.NumActivitiesValue = numActivities;
      this.NumRelationshipsValue = numRelationships;
    }

    /// <summary>
    /// Both counts must match, and a null argument gives false; for example (3, 2) equals (3, 2)
    /// but not (3, 1).
    /// </summary>
    public bool Equals(ScheduleStatistics obj) => obj != null && this.NumActivitiesValue == obj.NumActivitiesValue && this.NumRelationshipsValue == obj.NumRelationshipsValue;

    /// <summary>
    /// The comparer is ignored, so structural comparison gives the same answer as the typed Equals
    /// above.
    /// </summary>
    public bool Equals(ScheduleStatistics obj, IEqualityComparer comp) => this.Equals(obj);

    /// <summary>
    /// An argument of any other type becomes null through the "as" cast and so compares unequal
    /// rather than throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => this.Equals(obj as ScheduleStatistics);

    public override bool Equals(object obj) => this.Equals(obj as ScheduleStatistics);

    /// <summary>
    /// Built from the same two fields that Equals compares, so equal records always hash alike; the
    /// comparer is not used.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => HashCode.Combine(this.NumActivitiesValue, this.NumRelationshipsValue);

    /// <summary>
    /// Routes through the comparer overload, which ignores its argument, so this gives the same
    /// value as calling it with any comparer.
    /// </summary>
    public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>The project's scheduling options that the calculation follows.</summary>
  [Serializable]
  public sealed class SchedulingOptions : IEquatable<SchedulingOptions>, IStructuralEquatable
  {
    /// <summary>
    /// These four values are all that Equals and GetHashCode look at, so two options objects built
    /// from the same arguments are interchangeable as keys.
    /// </summary>
    internal readonly ProgressedSchedulingMode ProgressedSchedulingModeValue;
    internal readonly LagCalendarMode LagCalendarModeValue;
    internal readonly StartToStartLagMode StartToStartLagModeValue;
    internal readonly bool AreExternalRelationshipsActiveValue;

    public ProgressedSchedulingMode ProgressedSchedulingMode => this.ProgressedSchedulingModeValue;
    public LagCalendarMode LagCalendarMode => this.LagCalendarModeValue;
    public StartToStartLagMode StartToStartLagMode => this.StartToStartLagModeValue;
    public bool AreExternalRelationshipsActive => this.AreExternalRelationshipsActiveValue;

    public SchedulingOptions(ProgressedSchedulingMode progressedSchedulingMode, LagCalendarMode lagCalendarMode, StartToStartLagMode startToStartLagMode, bool areExternalRelationshipsActive)
    {
      this.ProgressedSchedulingModeValue = progressedSchedulingMode;
      this.LagCalendarModeValue = lagCalendarMode;
      this.StartToStartLagModeValue = startToStartLagMode;
      this.AreExternalRelationshipsActiveValue = areExternalRelationshipsActive;
    }

    /// <summary>
    /// Every field must match; options that differ only in AreExternalRelationshipsActive compare
    /// unequal.
    /// </summary>
    public bool Equals(SchedulingOptions obj) =>
      obj != null && this.ProgressedSchedulingModeValue == obj.ProgressedSchedulingModeValue && this.LagCalendarModeValue == obj.LagCalendarModeValue
      && this.StartToStartLagModeValue == obj.StartToStartLagModeValue && this.AreExternalRelationshipsActiveValue == obj.AreExternalRelationshipsActiveValue;

    public bool Equals(SchedulingOptions obj, IEqualityComparer comp) => this.Equals(obj);

    public bool Equals(object obj, IEqualityComparer comp) => this.Equals(obj as SchedulingOptions);

    public override bool Equals(object obj) => this.Equals(obj as SchedulingOptions);

    /// <summary>
    /// Combines the same four fields that Equals compares; a field added to the class must be added
    /// both here and in Equals, or equal objects could hash differently.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => HashCode.Combine(this.ProgressedSchedulingModeValue, this.LagCalendarModeValue, this.StartToStartLagModeValue, this.AreExternalRelationshipsActiveValue);

    public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// One project of an XER file: its activities (indexed by id), the relationships of each activity, its calendars,
  /// WBS and activity codes. The relationships with activities of other projects are kept apart, by activity id.
  /// </summary>
  [Serializable]
  [ReferenceEquality]
  [NoComparison]
  public sealed class Schedule
  {
    /// <summary>
    /// Set once in the constructor; later changes can only happen inside the referenced objects,
    /// never by swapping a field.
    /// </summary>
    internal readonly ProjectInfo ProjectInfoValue;
    internal readonly ScheduleStatistics StatisticsValue;
    internal readonly TypedIndexArray<Activity> ActivitiesArray;
    internal readonly TypedIndexArray<ActivityCalculatedFields> ActivityCalculatedFieldsArray;
    internal readonly TypedIndexArray<ActivityCalculatedStartAndFinishDates> ActivityCalculatedStartAndFinishDatesArray;
    internal readonly TypedIndexArray<int> ActivityAssignedResourceCountsArray;
    internal readonly TypedIndexArray<Relationship[]> PredecessorsArray;
    internal readonly TypedIndexArray<Relationship[]> SuccessorsArray;
    /// <summary>
    /// Per the class comment these are keyed by activity id; reading an id that is not a key
    /// through the Dictionary indexer throws KeyNotFoundException, so use TryGetValue when an
    /// activity may have no external links.
    /// </summary>
    internal readonly Dictionary<int, ExternalRelationship[]> ActivitiesWithExternalPredecessorsValue;
    internal readonly Dictionary<int, ExternalRelationship[]> ActivitiesWithExternalSuccessorsValue;
    internal readonly TypedIndexArray<Calendar> CalendarsArray;
    internal readonly TypedIndexArray<WbsNode> WbsNodesArray;
    internal readonly int WbsRootNodeIdValue;
    internal readonly TypedIndexArray<ActivityCode> ActivityCodesArray;
    internal readonly TypedIndexArray<TypedIndexArray<int>> ActivityCodeAssignmentsArray;
    internal readonly SchedulingOptions SchedulingOptionsValue;

    public ProjectInfo ProjectInfo => this.ProjectInfoValue;
    public ScheduleStatistics Statistics => this.StatisticsValue;
    public TypedIndexArray<Activity> Activities => this.ActivitiesArray;
    public TypedIndexArray<ActivityCalculatedFields> ActivityCalculatedFields => this.ActivityCalculatedFieldsArray;
    public TypedIndexArray<ActivityCalculatedStartAndFinishDates> ActivityCalculatedStartAndFinishDates => this.ActivityCalculatedStartAndFinishDatesArray;
    public TypedIndexArray<int> ActivityAssignedResourceCounts => this.ActivityAssignedResourceCountsArray;
    public TypedIndexArray<Relationship[]> Predecessors => this.PredecessorsArray;
    public TypedIndexArray<Relationship[]> Successors => this.SuccessorsArray;
    /// <summary>
    /// Returns the stored Dictionary itself, so entries added or removed by a caller change what
    /// every holder of this Schedule sees.
    /// </summary>
    public Dictionary<int, ExternalRelationship[]> ActivitiesWithExternalPredecessors => this.ActivitiesWithExternalPredecessorsValue;
    public Dictionary<int, ExternalRelationship[]> ActivitiesWithExternalSuccessors => this.ActivitiesWithExternalSuccessorsValue;
    public TypedIndexArray<Calendar> Calendars => this.CalendarsArray;
    public TypedIndexArray<WbsNode> WbsNodes => this.WbsNodesArray;
    public int WbsRootNodeId => this.WbsRootNodeIdValue;
    public TypedIndexArray<ActivityCode> ActivityCodes => this.ActivityCodesArray;
    /// <summary>For each activity, the ids of the activity code values assigned to it.</summary>
    public TypedIndexArray<TypedIndexArray<int>> ActivityCodeAssignments => this.ActivityCodeAssignmentsArray;
    public SchedulingOptions SchedulingOptions => this.SchedulingOptionsValue;

    /// <summary>
    /// Stores each argument exactly as given, with no null, length or range checks, so keeping the
    /// per-activity arrays, relationship lists and code assignments matched to the same activity
    /// ids is up to the caller.
    /// </summary>
    public Schedule(ProjectInfo projectInfo, ScheduleStatistics statistics, TypedIndexArray<Activity> activities,
      TypedIndexArray<ActivityCalculatedFields> activityCalculatedFields,
      TypedIndexArray<ActivityCalculatedStartAndFinishDates> activityCalculatedStartAndFinishDates,
      TypedIndexArray<int> activityAssignedResourceCounts, TypedIndexArray<Relationship[]> predecessors,
      TypedIndexArray<Relationship[]> successors, Dictionary<int, ExternalRelationship[]> activitiesWithExternalPredecessors,
      Dictionary<int, ExternalRelationship[]> activitiesWithExternalSuccessors, TypedIndexArray<Calendar> calendars,
      TypedIndexArray<WbsNode> wbsNodes, int wbsRootNodeId, TypedIndexArray<ActivityCode> activityCodes,
      TypedIndexArray<TypedIndexArray<int>> activityCodeAssignments, SchedulingOptions schedulingOptions)
    {
      this.ProjectInfoValue = projectInfo;
      this.StatisticsValue = statistics;
      this.ActivitiesArray = activities;
      this.ActivityCalculatedFieldsArray = activityCalculatedFields;
      this.ActivityCalculatedStartAndFinishDatesArray = activityCalculatedStartAndFinishDates;
      this.ActivityAssignedResourceCountsArray = activityAssignedResourceCounts;
      this.PredecessorsArray = predecessors;
      this.SuccessorsArray = successors;
      this.ActivitiesWithExternalPredecessorsValue = activitiesWithExternalPredecessors;
      this.ActivitiesWithExternalSuccessorsValue = activitiesWithExternalSuccessors;
      this.CalendarsArray = calendars;
      this.WbsNodesArray = wbsNodes;
      // Kept as a bare int; nothing in this constructor relates it to the entries of wbsNodes.
      this.WbsRootNodeIdValue = wbsRootNodeId;
      this.ActivityCodesArray = activityCodes;
      this.ActivityCodeAssignmentsArray = activityCodeAssignments;
      this.SchedulingOptionsValue = schedulingOptions;
    }
  }
}
