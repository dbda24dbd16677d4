/*
 * Record holding three integer counts that can be reassigned in place and two lists pairing
 * coordinate intervals or double points with a push/pull type.
 */
using System;
using Microsoft.FSharp.Core;

namespace Da;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed record TimelineSubEventAccumulator(int amount, int push, int pull, System.Collections.Generic.List<System.ValueTuple<Controls.CoordinateInterval, Da.Shared.PushPullType>> intervals, System.Collections.Generic.List<System.ValueTuple<double, Da.Shared.PushPullType>> points)
{
    /// <summary>
    /// Has a setter, unlike the list fields, so callers can update the count on the same instance
    /// without copying the record.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int amount { get; set; } = amount;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int push { get; set; } = push;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int pull { get; set; } = pull;

    /// <summary>
    /// Getter-only, so the list reference cannot be swapped, but its items can still change, and
    /// every holder of this record sees those changes.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public System.Collections.Generic.List<System.ValueTuple<Controls.CoordinateInterval, Da.Shared.PushPullType>> intervals { get; } = intervals;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public System.Collections.Generic.List<System.ValueTuple<double, Da.Shared.PushPullType>> points { get; } = points;

    /// <summary>
    /// Uses the F# "%+A" layout, so the output includes the current contents of both lists.
    /// </summary>
    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TimelineSubEventAccumulator, string>>(
            new PrintfFormat<FSharpFunc<TimelineSubEventAccumulator, string>, Unit, string, string, TimelineSubEventAccumulator>("%+A")).Invoke(this);
}
