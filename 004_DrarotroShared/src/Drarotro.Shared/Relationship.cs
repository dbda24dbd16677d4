using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Drarotro
{
  /// <summary>A relationship between two activities of one schedule; the lag is in working minutes.</summary>
  [Serializable]
  public sealed class Relationship
  {
    internal readonly int RelationshipNumber;
    internal readonly int PredActivityNumber;
    internal readonly int SuccActivityNumber;
    internal readonly RelationshipType RelationshipTypeValue;
    internal readonly int LagValue;

    public int Id => this.RelationshipNumber;
    public int PredActId => this.PredActivityNumber;
    public int SuccActId => this.SuccActivityNumber;
    public RelationshipType RelationshipType => this.RelationshipTypeValue;
    public int Lag => this.LagValue;

    public Relationship(int id, int predActId, int succActId, RelationshipType relationshipType, int lag)
    {
      this.RelationshipNumber = id;
      this.PredActivityNumber = predActId;
      this.SuccActivityNumber = succActId;
      this.RelationshipTypeValue = relationshipType;
      this.LagValue = lag;
    }
  }

  /// <summary>
  /// A relationship of an activity of this schedule with an activity of another project, with what the file
  /// holds of that other activity. Its comparison, hashing and equality are the bodies in <see cref="App.ConstraintComparers"/>.
  /// </summary>
  [Serializable]
  public sealed class ExternalRelationship : IEquatable<ExternalRelationship>, IStructuralEquatable, IComparable<ExternalRelationship>, IComparable, IStructuralComparable
  {
    internal readonly int ActivityNumber;
    internal readonly int ExternalProjectNumber;
    internal readonly string ExternalProjectCode;
    internal readonly string ExternalActivityCode;
    internal readonly ActivityType ActivityTypeValue;
    internal readonly FSharpValueOption<DateTime> PlannedStartValue;
    internal readonly FSharpValueOption<DateTime> PlannedFinishValue;
    internal readonly FSharpValueOption<DateTime> ExternalEarlyStart;
    internal readonly FSharpValueOption<DateTime> ExternalEarlyFinish;
    internal readonly FSharpValueOption<int> DurationValue;
    internal readonly RelationshipType RelationshipTypeValue;
    internal readonly FSharpValueOption<DateTime> ExternalLateStart;
    internal readonly FSharpValueOption<DateTime> ExternalLateFinish;
    internal readonly int LagValue;
    internal readonly int LagCalendarNumber;
    internal readonly FSharpValueOption<DateTime> ExternalActualStart;
    internal readonly FSharpValueOption<DateTime> ExternalActualFinish;
    internal readonly bool IsDrivingValue;

    /// <summary>The activity of this schedule.</summary>
    public int Id => this.ActivityNumber;
    /// <summary>The index of the other project among the projects of the file.</summary>
    public int ExternalProjectId => this.ExternalProjectNumber;
    public string ProjectCode => this.ExternalProjectCode;
    public string ActivityCode => this.ExternalActivityCode;
    public ActivityType ActivityType => this.ActivityTypeValue;
    public FSharpValueOption<DateTime> PlannedStart => this.PlannedStartValue;
    public FSharpValueOption<DateTime> PlannedFinish => this.PlannedFinishValue;
    public FSharpValueOption<DateTime> EarlyStart => this.ExternalEarlyStart;
    public FSharpValueOption<DateTime> EarlyFinish => this.ExternalEarlyFinish;
    public FSharpValueOption<int> Duration => this.DurationValue;
    public RelationshipType RelationshipType => this.RelationshipTypeValue;
    public FSharpValueOption<DateTime> LateStart => this.ExternalLateStart;
    public FSharpValueOption<DateTime> LateFinish => this.ExternalLateFinish;
    public int Lag => this.LagValue;
    public int LagCalendarId => this.LagCalendarNumber;
    public FSharpValueOption<DateTime> ActualStart => this.ExternalActualStart;
    public FSharpValueOption<DateTime> ActualFinish => this.ExternalActualFinish;
    public bool IsDriving => this.IsDrivingValue;

    public ExternalRelationship(int id, int externalProjectId, string projectCode, string activityCode, ActivityType activityType,
      FSharpValueOption<DateTime> plannedStart, FSharpValueOption<DateTime> plannedFinish, FSharpValueOption<DateTime> earlyStart,
      FSharpValueOption<DateTime> earlyFinish, FSharpValueOption<int> duration, RelationshipType relationshipType,
      FSharpValueOption<DateTime> lateStart, FSharpValueOption<DateTime> lateFinish, int lag, int lagCalendarId,
      FSharpValueOption<DateTime> actualStart, FSharpValueOption<DateTime> actualFinish, bool isDriving)
    {
      this.ActivityNumber = id;
      this.ExternalProjectNumber = externalProjectId;
      this.ExternalProjectCode = projectCode;
      this.ExternalActivityCode = activityCode;
      this.ActivityTypeValue = activityType;
      this.PlannedStartValue = plannedStart;
      this.PlannedFinishValue = plannedFinish;
      this.ExternalEarlyStart = earlyStart;
      this.ExternalEarlyFinish = earlyFinish;
      this.DurationValue = duration;
      this.RelationshipTypeValue = relationshipType;
      this.ExternalLateStart = lateStart;
      this.ExternalLateFinish = lateFinish;
      this.LagValue = lag;
      this.LagCalendarNumber = lagCalendarId;
      this.ExternalActualStart = actualStart;
      this.ExternalActualFinish = actualFinish;
      this.IsDrivingValue = isDriving;
    }

    public int CompareTo(ExternalRelationship obj) => obj == null ? 1 : App.ConstraintComparers.CompareRelationships(this, obj, null);

    public int CompareTo(object obj) => this.CompareTo((ExternalRelationship)obj);

    public int CompareTo(object obj, IComparer comp) => obj == null ? 1 : App.ConstraintComparers.CompareRelationshipsWith(comp, this, (ExternalRelationship)obj, null);

    public int GetHashCode(IEqualityComparer comp) => App.ConstraintComparers.HashRelationship(comp, this, null);

    public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(ExternalRelationship obj, IEqualityComparer comp) => obj != null && App.ConstraintComparers.EqualsRelationshipWith(this, obj, comp, null);

    public bool Equals(object obj, IEqualityComparer comp) => this.Equals(obj as ExternalRelationship, comp);

    public bool Equals(ExternalRelationship obj) => obj != null && App.ConstraintComparers.EqualsRelationship(this, obj, null);

    public override bool Equals(object obj) => this.Equals(obj as ExternalRelationship);
  }
}
