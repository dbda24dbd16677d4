/*
 * Bundles the derived scheduling outputs for one activity: four optional dates, two optional
 * integers and an optional flag. Every value is an FSharpValueOption, so a result that has not
 * been produced is ValueNone. Readers must match on it rather than assume a default such as zero
 * or false. The record is read-only through its properties, uses reference equality with no
 * ordering, and prints itself through F# structured formatting.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Drarotro
{
  /// <summary>
  /// Reference equality means two instances holding identical values are not Equal. Checking
  /// whether results changed therefore needs a comparison of the properties, not of the objects.
  /// </summary>
  [Serializable]
  [ReferenceEquality]
  [NoComparison]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ActivityCalculatedFields : object
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<DateTime> RemStartValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<DateTime> RemFinishValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<DateTime> StartValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<DateTime> FinishValue;

    /// <summary>
    /// Float values are ints with no unit attached here. ValueNone and ValueSome 0 are distinct, so
    /// a zero float differs from an unknown one.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<int> FreeFloatValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<int> TotalFloatValue;

    /// <summary>
    /// A three-state value: ValueNone when unknown, otherwise ValueSome true or ValueSome false.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<bool> IsOnLongestPathValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpValueOption<DateTime> RemStart
    {
      [DebuggerNonUserCode]
      get
      {
        return this.RemStartValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpValueOption<DateTime> RemFinish
    {
      [DebuggerNonUserCode]
      get
      {
        return this.RemFinishValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpValueOption<DateTime> Start
    {
      [DebuggerNonUserCode]
      get
      {
        return this.StartValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpValueOption<DateTime> Finish
    {
      [DebuggerNonUserCode]
      get
      {
        return this.FinishValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpValueOption<int> FreeFloat
    {
      [DebuggerNonUserCode]
      get
      {
        return this.FreeFloatValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpValueOption<int> TotalFloat
    {
      [DebuggerNonUserCode]
      get
      {
        return this.TotalFloatValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpValueOption<bool> IsOnLongestPath
    {
      [DebuggerNonUserCode]
      get
      {
        return this.IsOnLongestPathValue;
      }
    }

    /// <summary>
    /// The constructor copies all seven arguments as given. It does not check that Start precedes
    /// Finish or that any field is set. DynamicDependency keeps the fields and properties through
    /// trimming for the reflection that ToString relies on.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ActivityCalculatedFields))]
    public ActivityCalculatedFields(FSharpValueOption<DateTime> remStart, FSharpValueOption<DateTime> remFinish, FSharpValueOption<DateTime> start, FSharpValueOption<DateTime> finish, FSharpValueOption<int> freeFloat, FSharpValueOption<int> totalFloat, FSharpValueOption<bool> isOnLongestPath)
    {
      this.RemStartValue = remStart;
      this.RemFinishValue = remFinish;
      this.StartValue = start;
      this.FinishValue = finish;
      this.FreeFloatValue = freeFloat;
      this.TotalFloatValue = totalFloat;
      this.IsOnLongestPathValue = isOnLongestPath;
    }

    public override string ToString()
    {
      // Formats via "%+A", turning the record into F# structured text with its seven field names
      // in field-index order.
      return
        ExtraTopLevelOperators
        .PrintFormatToString
        <
          FSharpFunc<ActivityCalculatedFields, string>
        >((PrintfFormat<FSharpFunc<ActivityCalculatedFields, string>, Unit, string, string>)
          new PrintfFormat
          <
            FSharpFunc<ActivityCalculatedFields, string>,
            Unit,
            string,
            string,
            ActivityCalculatedFields
          >("%+A")
        )
        .Invoke(this);
    }
  }
}
