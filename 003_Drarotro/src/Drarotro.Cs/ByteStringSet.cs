using System;

namespace Drarotro.Cs;

/// <summary>
/// A set of byte strings as read from XER files (names and codes), each with a stable index. The obfuscator gathers
/// into it the strings to hide and then replaces each by a text made from its index.
/// </summary>
public sealed class ByteStringSet
{
    internal readonly ByteStrings strings = new ByteStrings();

    internal int GetOrAdd(ReadOnlySpan<byte> s) => strings.GetOrAdd(s);

    internal bool TryGetIndex(ReadOnlySpan<byte> s, out int index) => strings.TryGetIndex(s, out index);

    /// <summary>Adds the strings of <paramref name="other"/> that this set does not hold yet.</summary>
    public void TryAdd(ByteStringSet other) => strings.AddAll(other.strings, null);

    /// <summary>Ends the additions: from then on threads may look strings up at the same time.</summary>
    public void EnterReadOnlyMode() => strings.EnterReadOnlyMode();
}
