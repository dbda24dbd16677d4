using System;
using System.Collections;
using System.Collections.Generic;
using UtilFs.Collections;

namespace Drarotro.Scheduling;

/// <summary>
/// One activity as the engine reads it, packed: the activity type sits in the low 3 bits of
/// <see cref="predsOffset_activityType"/> (the offset of its first predecessor relationship above them, -1 for none),
/// the constraint type in the low 3 bits of <see cref="exists_activityConstraint"/> (the constraint's minute above them,
/// the sign bit when the activity exists), and the flags byte holds, from bit 0: has a suspension, has an external early
/// start, is constrained, was started in the future, was finished in the future, is stable on finish minutes.
/// Unset actual dates are int.MaxValue.
/// </summary>
public struct ActivityInputs
{
    public int id;
    public int calendarId;
    public int predsOffset_activityType;
    public int succsOffset;
    public int exists_activityConstraint;
    /// <summary>The remaining duration, in working minutes.</summary>
    public int rd;
    public int actualStartR;
    public int actualFinishR;
    public byte hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes;

    public ActivityInputs(int id, int calendarId, int predsOffset_activityType, int succsOffset, int exists_activityConstraint, int rd, int actualStartR, int actualFinishR, byte hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes)
    {
        this.id = id;
        this.calendarId = calendarId;
        this.predsOffset_activityType = predsOffset_activityType;
        this.succsOffset = succsOffset;
        this.exists_activityConstraint = exists_activityConstraint;
        this.rd = rd;
        this.actualStartR = actualStartR;
        this.actualFinishR = actualFinishR;
        this.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes = hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes;
    }
}

/// <summary>
/// One relationship in an activity's run of predecessor or successor relationships, packed: the relationship id in the
/// low 25 bits, the relationship type in bits 25-26, bit 27 marks the last relationship of the run, bit 29 a lag, bit 30
/// an ignored relationship, the sign bit an existing one. <see cref="relatedId"/> is the activity at the other end.
/// </summary>
public struct RelationshipInputs
{
    public int exists_ignored_hasLag_unused_isFinal_relType_id;
    public int relatedId;

    public RelationshipInputs(int exists_ignored_hasLag_unused_isFinal_relType_id, int relatedId)
    {
        this.exists_ignored_hasLag_unused_isFinal_relType_id = exists_ignored_hasLag_unused_isFinal_relType_id;
        this.relatedId = relatedId;
    }
}

/// <summary>An early start that comes from a relationship with another project; explicit when the file sets it.</summary>
public readonly struct ExternalEarlyStartDate
{
    public readonly int Date;
    public readonly bool IsExplicit;

    public ExternalEarlyStartDate(int date, bool isExplicit)
    {
        Date = date;
        IsExplicit = isExplicit;
    }
}

/// <summary>Which forward pass the engine runs: P6's own (0), or SDA's (1). Compares, hashes and equals by its tag.</summary>
public abstract class ForwardPassMode : IEquatable<ForwardPassMode>, IStructuralEquatable, IComparable, IStructuralComparable
{
    public static class Tags
    {
        public const int P6 = 0;
        public const int SDA = 1;
    }

    internal ForwardPassMode(int tag) { Tag = tag; }

    public int Tag { get; }

    sealed class Case : ForwardPassMode { internal Case(int tag) : base(tag) { } }

    public static readonly ForwardPassMode P6 = new Case(Tags.P6);
    public static readonly ForwardPassMode SDA = new Case(Tags.SDA);

    public bool Equals(ForwardPassMode other) => other != null && Tag == other.Tag;
    public override bool Equals(object obj) => Equals(obj as ForwardPassMode);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as ForwardPassMode);
    public override int GetHashCode() => Tag;
    public int GetHashCode(IEqualityComparer comp) => Tag;
    public int CompareTo(object obj) => Tag.CompareTo(((ForwardPassMode)obj).Tag);
    public int CompareTo(object obj, IComparer comp) => CompareTo(obj);
}

/// <summary>
/// What the engine calculates a schedule from; all instants are minutes from the base date. The activities are indexed
/// by their inputs id; <see cref="topoSortedActivityIds"/> orders them so that predecessors come first, and those before
/// <see cref="activeActivityOffset"/> take no part. <typeparamref name="T"/> is the caller's calendar-version data.
/// </summary>
public sealed class ScheduleInputs<T>
{
    public TypedIndexArray<ActivityInputs> activities;
    public TypedIndexArray<ActivityConstraint> activityConstraints;
    public TypedIndexArray<Calendars.ProcessedCalendar> calendars;
    public TypedIndexArray<T> calendarVersions;
    public TypedIndexArray<RelationshipInputs> predecessorRelationships;
    public RelationshipInputs[] successorRelationships;
    /// <summary>The lag of each relationship id, in working minutes.</summary>
    public TypedIndexArray<int> lags;
    /// <summary>The lag of each relationship id that remains at the data date.</summary>
    public TypedIndexArray<int> remLags;
    public int[] topoSortedActivityIds;
    public int activeActivityOffset;
    public int dataDate;
    public int periodStartDataDate;
    public bool ignoreRetainedLogicForStartToStart;
    public bool useProgressOverride;
    public ForwardPassMode currentForwardPassMode;
    public Dictionary<int, ExternalEarlyStartDate> activityExternalEarlyStarts;
    public Dictionary<int, ValueTuple<int, int>> activitySuspendResumeDates;
    /// <summary>Per activity, the caller's WBS node id; the engine does not read it.</summary>
    public TypedIndexArray<int> activityWbsNodes;
    /// <summary>Per activity, the caller's name id; the engine does not read it.</summary>
    public TypedIndexArray<int> activityNames;
}
