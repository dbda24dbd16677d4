/*
 * Immutable record of one timeline sub-event holding an id, its kind, a description and a
 * push/pull summary and sequence; the attributes mark it as an F# record with these five fields in
 * this order.
 */
using System;
using Microsoft.FSharp.Core;

namespace Da;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed record TimelineSubEvent(
    [property: CompilationMapping(SourceConstructFlags.Field, 0)] int actId,
    [property: CompilationMapping(SourceConstructFlags.Field, 1)] Da.TimelineSubEventType subEventType,
    [property: CompilationMapping(SourceConstructFlags.Field, 2)] string description,
    [property: CompilationMapping(SourceConstructFlags.Field, 3)] Da.Shared.PushPullSummary summary,
    [property: CompilationMapping(SourceConstructFlags.Field, 4)] Da.Shared.PushPullSequence sequence)
{
    /// <summary>
    /// Prints with the F# "%+A" pattern, which shows the field names and values, instead of the
    /// default C# record text.
    /// </summary>
    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TimelineSubEvent, string>>(
            new PrintfFormat<FSharpFunc<TimelineSubEvent, string>, Unit, string, string, TimelineSubEvent>("%+A")).Invoke(this);
}
