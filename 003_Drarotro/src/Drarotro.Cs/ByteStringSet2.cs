using System;

namespace Drarotro.Cs;

/// <summary>Where a byte string stands in the buffer of its <see cref="ByteStringSet2"/>.</summary>
public readonly struct ByteStringRef2
{
    internal readonly int offset;
    internal readonly int length;

    internal ByteStringRef2(int offset, int length)
    {
        this.offset = offset;
        this.length = length;
    }
}

/// <summary>
/// A set of byte strings (activity ids, names) as read from XER files, each with a stable index; the catalogue of
/// <see cref="XerCatalogParser.ParseFileCatalog2"/> refers to activities by these indexes.
/// </summary>
public sealed partial class ByteStringSet2
{
    internal readonly ByteStrings strings = new ByteStrings();

    public int Count => strings.Count;

    public ReadOnlySpan<byte> this[ByteStringRef2 r] => strings[r];

    internal int GetOrAdd(ReadOnlySpan<byte> s) => strings.GetOrAdd(s);

    /// <summary>Adds the strings of <paramref name="other"/>; <paramref name="mapping"/>[i] gets the index here of its string i.</summary>
    public void GetOrAdd(ByteStringSet2 other, int[] mapping) => strings.AddAll(other.strings, mapping);
}
