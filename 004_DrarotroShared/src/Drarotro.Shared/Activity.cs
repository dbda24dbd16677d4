/*
 * Holds one activity's scheduling data as an immutable F# record: identifiers, code and name text,
 * three enum settings, two integer durations, a physical percent and a set of optional dates. The
 * constructor is the only place the values are set. Every public property returns its matching
 * internal field, and nothing is checked or normalized on the way in. Each date is an
 * FSharpValueOption, so an absent date is ValueNone rather than a sentinel such as
 * DateTime.MinValue. Instances compare by reference, not by content, and cannot be ordered.
 * ToString renders all fields through F# structured printing.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Drarotro
{
  /// <summary>
  /// ReferenceEquality makes Equals and GetHashCode use object identity, so two activities built
  /// from the same arguments are still unequal. A dictionary or set lookup must therefore use the
  /// same instance, or key on Id instead. NoComparison makes F# compare and sort reject this type.
  /// </summary>
  [Serializable]
  [ReferenceEquality]
  [NoComparison]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class Activity : object
  {
    /// <summary>
    /// DebuggerBrowsable Never hides these backing fields so the debugger shows only the
    /// properties. The fields are internal and not readonly, so code in the same assembly can still
    /// assign them after construction, even though the public surface is read-only.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int ActivityNumber;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int XerNumber;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int CalendarNumber;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int WbsNumber;

    /// <summary>
    /// Code and Name are plain strings, and the constructor stores null or empty text as given.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string CodeText;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string NameText;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ActivityType ActivityTypeValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ActivityConstraint ActivityConstraintValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal PercentCompleteType PercentCompleteTypeValue;

    /// <summary>
    /// Durations are plain ints with no unit or sign check here, so a negative value passes through
    /// unchanged.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int RemainingDurationValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int OriginalDurationValue;

    /// <summary>
    /// No range is enforced on this value, so whether it holds a fraction or a percentage rests on
    /// the caller of the constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal double PhysicalPercentValue;

    /// <summary>
    /// ValueNone marks a date that is not set. Readers must match on the option instead of reading
    /// a default DateTime.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<DateTime> PlannedStartValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<DateTime> PlannedFinishValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<DateTime> ActualStartValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<DateTime> ActualFinishValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<DateTime> ExpectedFinishValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<DateTime> ExternalEarlyStartValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<DateTime> ExternalLateFinishValue;

    /// <summary>
    /// Two independent optional dates in one ValueTuple. Item1 and Item2 can each be ValueNone on
    /// its own, so a pair with only one half set is a legal state, and readers must check each
    /// half.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ValueTuple<FSharpValueOption<DateTime>, FSharpValueOption<DateTime>> SuspendResumeValue;

    /// <summary>
    /// Stored like the other optional dates. Nothing in this type derives it from the durations or
    /// from the other dates.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<DateTime> RemainingFinishWithCoercionValue;

    /// <summary>
    /// The index in CompilationMapping gives this field's position in the record, running from 0 to
    /// 20 in constructor-parameter order. F# reflection and %+A printing list fields in this order,
    /// so renumbering changes the printed output.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Id
    {
      [DebuggerNonUserCode]
      get
      {
        return this.ActivityNumber;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int XerId
    {
      [DebuggerNonUserCode]
      get
      {
        return this.XerNumber;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int CalendarId
    {
      [DebuggerNonUserCode]
      get
      {
        return this.CalendarNumber;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int WbsId
    {
      [DebuggerNonUserCode]
      get
      {
        return this.WbsNumber;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public string Code
    {
      [DebuggerNonUserCode]
      get
      {
        return this.CodeText;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public string Name
    {
      [DebuggerNonUserCode]
      get
      {
        return this.NameText;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public ActivityType ActivityType
    {
      [DebuggerNonUserCode]
      get
      {
        return this.ActivityTypeValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public ActivityConstraint ActivityConstraint
    {
      [DebuggerNonUserCode]
      get
      {
        return this.ActivityConstraintValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public PercentCompleteType PercentCompleteType
    {
      [DebuggerNonUserCode]
      get
      {
        return this.PercentCompleteTypeValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public int RemainingDuration
    {
      [DebuggerNonUserCode]
      get
      {
        return this.RemainingDurationValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public int OriginalDuration
    {
      [DebuggerNonUserCode]
      get
      {
        return this.OriginalDurationValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 11)]
    public double PhysicalPercentComplete
    {
      [DebuggerNonUserCode]
      get
      {
        return this.PhysicalPercentValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 12)]
    public FSharpValueOption<DateTime> PlannedStart
    {
      [DebuggerNonUserCode]
      get
      {
        return this.PlannedStartValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 13)]
    public FSharpValueOption<DateTime> PlannedFinish
    {
      [DebuggerNonUserCode]
      get
      {
        return this.PlannedFinishValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 14)]
    public FSharpValueOption<DateTime> ActualStart
    {
      [DebuggerNonUserCode]
      get
      {
        return this.ActualStartValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 15)]
    public FSharpValueOption<DateTime> ActualFinish
    {
      [DebuggerNonUserCode]
      get
      {
        return this.ActualFinishValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 16)]
    public FSharpValueOption<DateTime> ExpectedFinish
    {
      [DebuggerNonUserCode]
      get
      {
        return this.ExpectedFinishValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 17)]
    public FSharpValueOption<DateTime> ExternalEarlyStart
    {
      [DebuggerNonUserCode]
      get
      {
        return this.ExternalEarlyStartValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 18)]
    public FSharpValueOption<DateTime> ExternalLateFinish
    {
      [DebuggerNonUserCode]
      get
      {
        return this.ExternalLateFinishValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 19)]
    public ValueTuple<FSharpValueOption<DateTime>, FSharpValueOption<DateTime>> SuspendResume
    {
      [DebuggerNonUserCode]
      get
      {
        return this.SuspendResumeValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 20)]
    public FSharpValueOption<DateTime> RemainingFinishWithCoercion
    {
      [DebuggerNonUserCode]
      get
      {
        return this.RemainingFinishWithCoercionValue;
      }
    }

    /// <summary>
    /// DynamicDependency asks the trimmer to keep all public and non-public fields and properties
    /// of Activity whenever this constructor is kept. Reflection-based code, such as the %+A
    /// printing in ToString, can then still find them in trimmed builds.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Activity))]
    public Activity(int id, int xerId, int calendarId, int wbsId, string code, string name, ActivityType activityType, ActivityConstraint activityConstraint, PercentCompleteType percentCompleteType, int remainingDuration, int originalDuration, double physicalPercentComplete, FSharpValueOption<DateTime> plannedStart, FSharpValueOption<DateTime> plannedFinish, FSharpValueOption<DateTime> actualStart, FSharpValueOption<DateTime> actualFinish, FSharpValueOption<DateTime> expectedFinish, FSharpValueOption<DateTime> externalEarlyStart, FSharpValueOption<DateTime> externalLateFinish, ValueTuple<FSharpValueOption<DateTime>, FSharpValueOption<DateTime>> suspendResume, FSharpValueOption<DateTime> remainingFinishWithCoercion)
    {
      // Arguments are copied as given, with no validation. Null strings, negative durations and
      // finishes before starts are all accepted.
      this.ActivityNumber = id;
      this.XerNumber = xerId;
      this.CalendarNumber = calendarId;
      this.WbsNumber = wbsId;
      this.CodeText = code;
      this.NameText = name;
      this.ActivityTypeValue = activityType;
      this.ActivityConstraintValue = activityConstraint;
      this.PercentCompleteTypeValue = percentCompleteType;
      this.RemainingDurationValue = remainingDuration;
      this.OriginalDurationValue = originalDuration;
      this.PhysicalPercentValue = physicalPercentComplete;
      this.PlannedStartValue = plannedStart;
      this.PlannedFinishValue = plannedFinish;
      this.ActualStartValue = actualStart;
      this.ActualFinishValue = actualFinish;
      this.ExpectedFinishValue = expectedFinish;
      this.ExternalEarlyStartValue = externalEarlyStart;
      this.ExternalLateFinishValue = externalLateFinish;
      this.SuspendResumeValue = suspendResume;
      this.RemainingFinishWithCoercionValue = remainingFinishWithCoercion;
    }

    public override string ToString()
    {
      // Builds an F# printf format from "%+A", which yields a function from Activity to string,
      // then invokes it on this instance. The result names each field with its value in
      // field-index order, which makes it useful for logs but not as a stable key.
      return
        ExtraTopLevelOperators
        .PrintFormatToString
        <
          FSharpFunc<Activity, string>
        >((PrintfFormat<FSharpFunc<Activity, string>, Unit, string, string>)
          new PrintfFormat
          <
            FSharpFunc<Activity, string>,
            Unit,
            string,
            string,
            Activity
          >("%+A")
        )
        .Invoke(this);
    }
  }
}
