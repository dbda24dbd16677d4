/*
 * Pairs a start and a finish DateTime as an immutable value type with structural semantics. Two
 * instances are equal when both dates match, and they order by Start and then by Finish. The hash
 * combines both dates. Unlike the reference-equality records, copies are independent values, so
 * they behave consistently as sort keys or dictionary keys. Neither date is optional, and the
 * constructor does not check that Start precedes Finish.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Drarotro
{
  [Serializable]
  [Struct]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public readonly struct ActivityCalculatedStartAndFinishDates : IEquatable<ActivityCalculatedStartAndFinishDates>, IStructuralEquatable, IComparable<ActivityCalculatedStartAndFinishDates>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Both fields are readonly, so once constructed a value cannot change, even from inside the
    /// assembly.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly DateTime StartValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly DateTime FinishValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public DateTime Start
    {
      [DebuggerNonUserCode]
      get
      {
        return this.StartValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public DateTime Finish
    {
      [DebuggerNonUserCode]
      get
      {
        return this.FinishValue;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ActivityCalculatedStartAndFinishDates))]
    public ActivityCalculatedStartAndFinishDates(DateTime start, DateTime finish)
    {
      this.StartValue = start;
      this.FinishValue = finish;
    }

    public override string ToString()
    {
      return
        ExtraTopLevelOperators
        .PrintFormatToString
        <
          FSharpFunc<ActivityCalculatedStartAndFinishDates, string>
        >((PrintfFormat<FSharpFunc<ActivityCalculatedStartAndFinishDates, string>, Unit, string, string>)
          new PrintfFormat
          <
            FSharpFunc<ActivityCalculatedStartAndFinishDates, string>,
            Unit,
            string,
            string,
            ActivityCalculatedStartAndFinishDates
          >("%+A")
        )
        .Invoke(this);
    }

    /// <summary>
    /// Lexicographic order: a non-zero comparison of the starts decides the result at once, and
    /// only equal starts fall through to the finishes. For example, with equal starts and finishes
    /// one day apart, the value with the earlier finish gives a negative result. DateTime.Compare
    /// looks at ticks only, ignoring DateTimeKind.
    /// </summary>
    public int CompareTo(ActivityCalculatedStartAndFinishDates obj)
    {
      int num;
      int num1 = DateTime.Compare(this.StartValue, obj.StartValue);
      num = num1;
      if (num1 < 0)
        return num;
      int num2 = num;
      if (num2 > 0)
        return num;
      return DateTime.Compare(this.FinishValue, obj.FinishValue);
    }

    /// <summary>
    /// Unboxes obj instead of testing it. A null argument throws NullReferenceException, and a
    /// boxed value of another type throws InvalidCastException rather than returning a sign.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((ActivityCalculatedStartAndFinishDates) obj);
    }

    /// <summary>
    /// Same ordering as the typed CompareTo. The supplied comparer is ignored, and DateTime.Compare
    /// is used for both fields.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      ActivityCalculatedStartAndFinishDates activityCalculatedStartAndFinishDates = (ActivityCalculatedStartAndFinishDates) obj;
      int num;
      int num1 = DateTime.Compare(this.StartValue, activityCalculatedStartAndFinishDates.StartValue);
      num = num1;
      return
        num1 >= 0
        ?
        (num <= 0
         ? DateTime.Compare(this.FinishValue, activityCalculatedStartAndFinishDates.FinishValue)
         : num)
        : num;
    }

    /// <summary>
    /// Mixes Finish first and Start second. Because num starts at 0, the first step is just the
    /// constant plus the hash of Finish. The second step shifts that result into the hash of Start,
    /// so swapping the two dates generally gives a different hash. Both dates are hashed through
    /// comp.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int num = 0;
      num =
        -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, this.FinishValue)
                       + (num << 6)
                       + (num >> 2));
      return
        -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, this.StartValue)
                       + (num << 6)
                       + (num >> 2));
    }

    /// <summary>
    /// The default hash goes through F#'s generic equality comparer, so it matches what the
    /// comparer-based overload gives for that comparer.
    /// </summary>
    public override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// The comparer argument is unused. Both dates are compared with DateTime.Equals, which looks
    /// at ticks only, so equal tick counts with different DateTimeKind still count as equal.
    /// </summary>
    public bool Equals(ActivityCalculatedStartAndFinishDates obj, IEqualityComparer comp)
    {
      return DateTime.Equals(this.StartValue, obj.StartValue) && DateTime.Equals(this.FinishValue, obj.FinishValue);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      // Returns false for null or for any other type before unboxing, so unlike CompareTo(object)
      // this overload does not throw on a mismatched argument.
      if (!(obj is ActivityCalculatedStartAndFinishDates))
        return false;
      ActivityCalculatedStartAndFinishDates activityCalculatedStartAndFinishDates = (ActivityCalculatedStartAndFinishDates) obj;
      return this.Equals(activityCalculatedStartAndFinishDates, comp);
    }

    public bool Equals(ActivityCalculatedStartAndFinishDates obj)
    {
      return DateTime.Equals(this.StartValue, obj.StartValue) && DateTime.Equals(this.FinishValue, obj.FinishValue);
    }

    public override bool Equals(object obj)
    {
      // The is-check guards the unboxing cast, so null or a foreign type yields false.
      return obj is ActivityCalculatedStartAndFinishDates && this.Equals((ActivityCalculatedStartAndFinishDates)obj);
    }
  }
}
