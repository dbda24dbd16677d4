/*
 * Gives two driving-path summary types F#-style structural equality, ordering and hashing, and
 * declares PeriodData, an immutable record of one period's report data.
 * PeriodSummaryDrivingPathsInfo compares and hashes its four fields. PeriodSummaryDrivingPaths
 * pairs a start and a halfStep info and hands every comparison, hash and equality call to those
 * two parts. Any comparer passed in goes down to the nested values, so one comparer rules the
 * whole structure.
 */
namespace Da.Report;

using System;
using System.Collections;
using Da.Shared;
using Microsoft.FSharp.Core;
using MS = Microsoft.FSharp.Core.FSharpValueOption<string>;
using TF = Da.Shared.TextFragment;

#pragma warning disable 8622, 8618

public static partial class Core
{
  public sealed partial class PeriodSummaryDrivingPathsInfo
    : IEquatable<PeriodSummaryDrivingPathsInfo>, IStructuralEquatable, IStructuralComparable
  {
    /// <summary>
    /// Orders fields lexicographically: _isTruncated, then _numActivities, then _activities, then
    /// _numPaths, and the first nonzero result wins. Since false sorts before true, an untruncated
    /// info sorts before a truncated one.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      // A null argument casts cleanly and gives 1, so null sorts before any instance. Any other
      // type throws InvalidCastException here.
      var other = (PeriodSummaryDrivingPathsInfo)obj;
      if (other is null) return 1;

      var result = _isTruncated.CompareTo(other._isTruncated);
      if (result != 0) return result;

      result = _numActivities.CompareTo(other._numActivities);
      if (result != 0) return result;

      // The caller's comparer goes into F# generic comparison, so the activities are compared by
      // content, not by reference.
      result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, _activities, other._activities);
      if (result != 0) return result;

      return _numPaths.CompareTo((object)other._numPaths, comp);
    }

    /// <summary>
    /// Each step computes hash = -1640531527 + (field + (hash &lt;&lt; 6) + (hash &gt;&gt; 2)), so
    /// later fields mix with the earlier result. Starting from 0, the first step gives -1640531527
    /// plus the hash of _numPaths. Fields fold in the reverse of comparison order.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      var hash = 0;
      hash = -1640531527 + (_numPaths.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activities) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (_numActivities + ((hash << 6) + (hash >> 2)));
      // The truncation flag counts as 1 or 0.
      hash = -1640531527 + ((_isTruncated ? 1 : 0) + ((hash << 6) + (hash >> 2)));
      return hash;
    }

    /// <summary>
    /// Uses F#'s generic equality comparer, so equal values under Equals(object) get equal hashes.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Checks the scalar fields before the activities, so a mismatch skips the collection
    /// comparison.
    /// </summary>
    public bool Equals(PeriodSummaryDrivingPathsInfo obj, IEqualityComparer comp) =>
      obj is not null
      && _isTruncated == obj._isTruncated
      && _numActivities == obj._numActivities
      && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _activities, obj._activities)
      && _numPaths.Equals(obj._numPaths, comp);

    public bool Equals(object obj, IEqualityComparer comp) =>
      obj is PeriodSummaryDrivingPathsInfo other && Equals(other, comp);

    /// <summary>
    /// Unlike the overload above, this one takes no comparer and uses F#'s equivalence-relation
    /// equality for the activities.
    /// </summary>
    public bool Equals(PeriodSummaryDrivingPathsInfo obj) =>
      obj is not null
      && _isTruncated == obj._isTruncated
      && _numActivities == obj._numActivities
      && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_activities, obj._activities)
      && _numPaths.Equals(obj._numPaths);

    public override bool Equals(object obj) =>
      obj is PeriodSummaryDrivingPathsInfo other && Equals(other);
  }

  /// <summary>
  /// Each comparison and equality check runs start first, then halfStep. Both must be non-null,
  /// because their methods are called on them without a null check.
  /// </summary>
  [Serializable]
  public sealed class PeriodSummaryDrivingPaths
    : IEquatable<PeriodSummaryDrivingPaths>, IStructuralEquatable
    , IComparable<PeriodSummaryDrivingPaths>, IComparable, IStructuralComparable
  {
    public PeriodSummaryDrivingPathsInfo start { get; }
    public PeriodSummaryDrivingPathsInfo halfStep { get; }

    public PeriodSummaryDrivingPaths(PeriodSummaryDrivingPathsInfo start, PeriodSummaryDrivingPathsInfo halfStep)
    {
      this.start = start;
      this.halfStep = halfStep;
    }

    /// <summary>
    /// Formats the whole object with F#'s structured "%+A" printer.
    /// </summary>
    public override string ToString() =>
      ExtraTopLevelOperators.PrintFormatToString(
        new PrintfFormat<FSharpFunc<PeriodSummaryDrivingPaths, string>, Unit, string, string, PeriodSummaryDrivingPaths>("%+A")
      ).Invoke(this);

    public int CompareTo(PeriodSummaryDrivingPaths obj)
    {
      if (obj is null) return 1;

      var result = start.CompareTo((object)obj.start, LanguagePrimitives.GenericComparer);
      if (result != 0) return result;

      return halfStep.CompareTo((object)obj.halfStep, LanguagePrimitives.GenericComparer);
    }

    /// <summary>
    /// A null argument returns 1. An argument of another type throws on the cast.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((PeriodSummaryDrivingPaths)obj);

    public int CompareTo(object obj, IComparer comp)
    {
      var other = (PeriodSummaryDrivingPaths)obj;
      if (other is null) return 1;

      var result = start.CompareTo((object)other.start, comp);
      if (result != 0) return result;

      return halfStep.CompareTo((object)other.halfStep, comp);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      var hash = 0;
      // Folds halfStep first and start second, the reverse of comparison order, using the same
      // mixing step as the info hash.
      hash = -1640531527 + (halfStep.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (start.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
      return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Both components must match under the same comparer, and start is checked first.
    /// </summary>
    public bool Equals(PeriodSummaryDrivingPaths obj, IEqualityComparer comp) =>
      obj is not null
      && start.Equals(obj.start, comp)
      && halfStep.Equals(obj.halfStep, comp);

    public bool Equals(object obj, IEqualityComparer comp) =>
      obj is PeriodSummaryDrivingPaths other && Equals(other, comp);

    public bool Equals(PeriodSummaryDrivingPaths obj) =>
      obj is not null
      && start.Equals(obj.start)
      && halfStep.Equals(obj.halfStep);

    public override bool Equals(object obj) =>
      obj is PeriodSummaryDrivingPaths other && Equals(other);
  }

  [Serializable]
  public sealed partial record PeriodData(
      int diffId
    , int reportSectionId
    , int periodNumber
    , DateTime periodStart
    , DateTime periodFinish
    , TF[] rangeFragments
    , MS targetActivityId
    , MS nearCriticalThreshold
    , PushPullSummary progressPushPullSummary
    , PushPullSummary revisionPushPullSummary
    , PushPullSummary netPushPullSummary
    , double pushPullSummaryScalar
    , double progressImpactDays
    , double revisionImpactDays
    , double netImpactDays
    , DateTime targetFinishAtStart
    , DateTime targetFinishAtHalfStep
    , DateTime targetFinishAtFinish
    , int numScheduleRevisions
    , ProgressTableEntry[] progressTableEntries
    , int[] progressTableActivities
    , FullProgressTableEntry[] fullProgressTableEntries
    , bool includesActualAdjustments
    , bool includesRemDurationIncreases
    , PeriodSummaryDrivingPaths summaryDrivingPaths
    , DrivingPathInfo[] drivingPaths
    , ImpactChartData impactChartData
    , ReportDataVM vm
  );
}
