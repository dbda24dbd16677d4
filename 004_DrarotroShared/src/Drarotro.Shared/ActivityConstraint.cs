using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Drarotro
{
  /// <summary>The early-date constraint of an activity: start or finish on or after a date.</summary>
  [Serializable]
  public abstract class EarlyDateConstraint : IEquatable<EarlyDateConstraint>, IComparable, IStructuralEquatable, IStructuralComparable
  {
    internal readonly DateTime item;

    internal EarlyDateConstraint(DateTime item)
    {
      this.item = item;
    }

    public DateTime Item => this.item;

    public int Tag => this is FinishOnOrAfter ? 1 : 0;

    public static EarlyDateConstraint NewStartOnOrAfter(DateTime item) => new StartOnOrAfter(item);

    public static EarlyDateConstraint NewFinishOnOrAfter(DateTime item) => new FinishOnOrAfter(item);

    public bool IsStartOnOrAfter => this is StartOnOrAfter;

    public bool IsFinishOnOrAfter => this is FinishOnOrAfter;

    public sealed class StartOnOrAfter : EarlyDateConstraint
    {
      internal StartOnOrAfter(DateTime item) : base(item) { }
    }

    public sealed class FinishOnOrAfter : EarlyDateConstraint
    {
      internal FinishOnOrAfter(DateTime item) : base(item) { }
    }

    public bool Equals(EarlyDateConstraint obj) => obj != null && this.Tag == obj.Tag && this.item == obj.item;

    public override bool Equals(object obj) => this.Equals(obj as EarlyDateConstraint);

    public bool Equals(object obj, IEqualityComparer comp) => this.Equals(obj as EarlyDateConstraint);

    public override int GetHashCode() => HashCode.Combine(this.Tag, this.item);

    public int GetHashCode(IEqualityComparer comp) => this.GetHashCode();

    public int CompareTo(object obj)
    {
      var other = (EarlyDateConstraint)obj;
      return this.Tag != other.Tag ? this.Tag - other.Tag : DateTime.Compare(this.item, other.item);
    }

    public int CompareTo(object obj, IComparer comp) => this.CompareTo(obj);
  }

  /// <summary>The late-date constraint of an activity: start or finish on or before a date.</summary>
  [Serializable]
  public abstract class LateDateConstraint : IEquatable<LateDateConstraint>, IComparable, IStructuralEquatable, IStructuralComparable
  {
    internal readonly DateTime item;

    internal LateDateConstraint(DateTime item)
    {
      this.item = item;
    }

    public DateTime Item => this.item;

    public int Tag => this is FinishOnOrBefore ? 1 : 0;

    public static LateDateConstraint NewStartOnOrBefore(DateTime item) => new StartOnOrBefore(item);

    public static LateDateConstraint NewFinishOnOrBefore(DateTime item) => new FinishOnOrBefore(item);

    public sealed class StartOnOrBefore : LateDateConstraint
    {
      internal StartOnOrBefore(DateTime item) : base(item) { }
    }

    public sealed class FinishOnOrBefore : LateDateConstraint
    {
      internal FinishOnOrBefore(DateTime item) : base(item) { }
    }

    public bool Equals(LateDateConstraint obj) => obj != null && this.Tag == obj.Tag && this.item == obj.item;

    public override bool Equals(object obj) => this.Equals(obj as LateDateConstraint);

    public bool Equals(object obj, IEqualityComparer comp) => this.Equals(obj as LateDateConstraint);

    public override int GetHashCode() => HashCode.Combine(this.Tag, this.item);

    public int GetHashCode(IEqualityComparer comp) => this.GetHashCode();

    public int CompareTo(object obj)
    {
      var other = (LateDateConstraint)obj;
      return this.Tag != other.Tag ? this.Tag - other.Tag : DateTime.Compare(this.item, other.item);
    }

    public int CompareTo(object obj, IComparer comp) => this.CompareTo(obj);
  }

  /// <summary>
  /// The constraint of an activity. Its comparison, hashing and equality are the bodies in
  /// <see cref="App.ConstraintComparers"/>.
  /// </summary>
  [Serializable]
  public abstract class ActivityConstraint : IEquatable<ActivityConstraint>, IStructuralEquatable, IComparable<ActivityConstraint>, IComparable, IStructuralComparable
  {
    public static class Tags
    {
      public const int AsSoonAsPossible = 0;
      public const int StartOn = 1;
      public const int FinishOn = 2;
      public const int MandatoryStart = 3;
      public const int MandatoryFinish = 4;
      public const int EarlyDate = 5;
      public const int LateDate = 6;
      public const int AsLateAsPossible = 7;
      public const int ExpectedFinish = 8;
    }

    internal readonly int _tag;

    internal ActivityConstraint(int tag)
    {
      this._tag = tag;
    }

    public int Tag => this._tag;

    internal sealed class _Nullary : ActivityConstraint
    {
      internal _Nullary(int tag) : base(tag) { }
    }

    internal static readonly ActivityConstraint _unique_AsSoonAsPossible = new _Nullary(Tags.AsSoonAsPossible);
    internal static readonly ActivityConstraint _unique_AsLateAsPossible = new _Nullary(Tags.AsLateAsPossible);
    internal static readonly ActivityConstraint _unique_ExpectedFinish = new _Nullary(Tags.ExpectedFinish);

    public static ActivityConstraint AsSoonAsPossible => _unique_AsSoonAsPossible;
    public static ActivityConstraint AsLateAsPossible => _unique_AsLateAsPossible;
    public static ActivityConstraint ExpectedFinish => _unique_ExpectedFinish;

    public bool IsAsSoonAsPossible => this._tag == Tags.AsSoonAsPossible;
    public bool IsAsLateAsPossible => this._tag == Tags.AsLateAsPossible;
    public bool IsExpectedFinish => this._tag == Tags.ExpectedFinish;
    public bool IsStartOn => this._tag == Tags.StartOn;
    public bool IsFinishOn => this._tag == Tags.FinishOn;
    public bool IsMandatoryStart => this._tag == Tags.MandatoryStart;
    public bool IsMandatoryFinish => this._tag == Tags.MandatoryFinish;
    public bool IsEarlyDate => this._tag == Tags.EarlyDate;
    public bool IsLateDate => this._tag == Tags.LateDate;

    public static ActivityConstraint NewStartOn(DateTime item) => new StartOn(item);
    public static ActivityConstraint NewFinishOn(DateTime item) => new FinishOn(item);
    public static ActivityConstraint NewMandatoryStart(DateTime item) => new MandatoryStart(item);
    public static ActivityConstraint NewMandatoryFinish(DateTime item) => new MandatoryFinish(item);
    public static ActivityConstraint NewEarlyDate(ValueTuple<EarlyDateConstraint, FSharpValueOption<LateDateConstraint>> item) => new EarlyDate(item);
    public static ActivityConstraint NewLateDate(ValueTuple<LateDateConstraint, FSharpValueOption<EarlyDateConstraint>> item) => new LateDate(item);

    public sealed class StartOn : ActivityConstraint
    {
      internal readonly DateTime item;
      internal StartOn(DateTime item) : base(Tags.StartOn) { this.item = item; }
      public DateTime Item => this.item;
    }

    public sealed class FinishOn : ActivityConstraint
    {
      internal readonly DateTime item;
      internal FinishOn(DateTime item) : base(Tags.FinishOn) { this.item = item; }
      public DateTime Item => this.item;
    }

    public sealed class MandatoryStart : ActivityConstraint
    {
      internal readonly DateTime item;
      internal MandatoryStart(DateTime item) : base(Tags.MandatoryStart) { this.item = item; }
      public DateTime Item => this.item;
    }

    public sealed class MandatoryFinish : ActivityConstraint
    {
      internal readonly DateTime item;
      internal MandatoryFinish(DateTime item) : base(Tags.MandatoryFinish) { this.item = item; }
      public DateTime Item => this.item;
    }

    /// <summary>An early-date constraint, with the late-date constraint that may come with it.</summary>
    public sealed class EarlyDate : ActivityConstraint
    {
      internal readonly ValueTuple<EarlyDateConstraint, FSharpValueOption<LateDateConstraint>> item;
      internal EarlyDate(ValueTuple<EarlyDateConstraint, FSharpValueOption<LateDateConstraint>> item) : base(Tags.EarlyDate) { this.item = item; }
      public ValueTuple<EarlyDateConstraint, FSharpValueOption<LateDateConstraint>> Item => this.item;
    }

    /// <summary>A late-date constraint, with the early-date constraint that may come with it.</summary>
    public sealed class LateDate : ActivityConstraint
    {
      internal readonly ValueTuple<LateDateConstraint, FSharpValueOption<EarlyDateConstraint>> item;
      internal LateDate(ValueTuple<LateDateConstraint, FSharpValueOption<EarlyDateConstraint>> item) : base(Tags.LateDate) { this.item = item; }
      public ValueTuple<LateDateConstraint, FSharpValueOption<EarlyDateConstraint>> Item => this.item;
    }

    public int CompareTo(ActivityConstraint obj) => obj == null ? 1 : App.ConstraintComparers.CompareConstraints(this, obj, null);

    public int CompareTo(object obj) => this.CompareTo((ActivityConstraint)obj);

    public int CompareTo(object obj, IComparer comp) => obj == null ? 1 : App.ConstraintComparers.CompareConstraintsWith(comp, this, (ActivityConstraint)obj, null);

    public int GetHashCode(IEqualityComparer comp) => App.ConstraintComparers.HashConstraint(comp, this, null);

    public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(ActivityConstraint obj, IEqualityComparer comp) => obj != null && App.ConstraintComparers.EqualsConstraintWith(this, obj, comp, null);

    public bool Equals(object obj, IEqualityComparer comp) => this.Equals(obj as ActivityConstraint, comp);

    public bool Equals(ActivityConstraint obj) => App.ConstraintComparers.EqualsConstraint(this, obj, null);

    public override bool Equals(object obj) => this.Equals(obj as ActivityConstraint);
  }

  /// <summary>How a project defines its critical activities: the longest path, or a total float at most a threshold.</summary>
  [Serializable]
  public abstract class CriticalPathType : IEquatable<CriticalPathType>, IStructuralEquatable
  {
    internal CriticalPathType() { }

    internal sealed class _LongestPath : CriticalPathType { }

    internal static readonly CriticalPathType _unique_LongestPath = new _LongestPath();

    public static CriticalPathType LongestPath => _unique_LongestPath;

    public bool IsLongestPath => this is _LongestPath;

    public bool IsTotalFloatMinutesAtMost => this is TotalFloatMinutesAtMost;

    public int Tag => this is TotalFloatMinutesAtMost ? 1 : 0;

    public static CriticalPathType NewTotalFloatMinutesAtMost(int item) => new TotalFloatMinutesAtMost(item);

    public sealed class TotalFloatMinutesAtMost : CriticalPathType
    {
      internal readonly int item;
      internal TotalFloatMinutesAtMost(int item) { this.item = item; }
      public int Item => this.item;
    }

    public bool Equals(CriticalPathType obj) =>
      obj != null && this.Tag == obj.Tag && (this.IsLongestPath || ((TotalFloatMinutesAtMost)this).item == ((TotalFloatMinutesAtMost)obj).item);

    public bool Equals(CriticalPathType obj, IEqualityComparer comp) => this.Equals(obj);

    public bool Equals(object obj, IEqualityComparer comp) => this.Equals(obj as CriticalPathType);

    public override bool Equals(object obj) => this.Equals(obj as CriticalPathType);

    public int GetHashCode(IEqualityComparer comp) => this is TotalFloatMinutesAtMost t ? HashCode.Combine(1, t.item) : 0;

    public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }
}
