using System;
using System.Collections.Generic;

namespace Drarotro.Cs;

/// <summary>
/// The activity ids chosen for the XER catalogue, each with its index in the order chosen: a catalogued project gives the
/// date of each of them at that index.
/// </summary>
public sealed class ActivityIdSet
{
    readonly Dictionary<string, int> indexes = new Dictionary<string, int>(StringComparer.Ordinal);

    internal int Count => indexes.Count;

    public void Add(ReadOnlySpan<char> id) => indexes.TryAdd(id.ToString(), indexes.Count);

    internal bool TryGetIndex(string id, out int index) => indexes.TryGetValue(id, out index);
}
