using System;
using System.Buffers;
using System.Collections.Generic;
using System.Text;

namespace Drarotro.Cs;

/// <summary>
/// Byte strings kept end to end in one buffer, each with a stable index in the order it was first added, and found
/// again by its bytes. The store behind the byte string sets.
/// </summary>
internal sealed partial class ByteStrings
{
    byte[] bytes = new byte[1024];
    int numBytes;
    readonly List<ByteStringRef2> refs = new List<ByteStringRef2>();
    // Keyed by the bytes read as Latin-1, which maps each byte to one char: two keys are equal exactly when their bytes are
    readonly Dictionary<string, int> indexes = new Dictionary<string, int>(StringComparer.Ordinal);
    bool isReadOnly;

    internal int Count => refs.Count;

    internal ReadOnlySpan<byte> this[ByteStringRef2 r] => new ReadOnlySpan<byte>(bytes, r.offset, r.length);

    internal ReadOnlySpan<byte> this[int index] => this[refs[index]];

    internal bool TryGetIndex(ReadOnlySpan<byte> s, out int index)
    {
        char[] chars = ArrayPool<char>.Shared.Rent(Math.Max(s.Length, 1));
        try
        {
            int n = Encoding.Latin1.GetChars(s, chars);
            return indexes.GetAlternateLookup<ReadOnlySpan<char>>().TryGetValue(new ReadOnlySpan<char>(chars, 0, n), out index);
        }
        finally
        {
            ArrayPool<char>.Shared.Return(chars);
        }
    }

    internal int GetOrAdd(ReadOnlySpan<byte> s)
    {
        if (TryGetIndex(s, out int index))
            return index;
        if (isReadOnly)
            throw new InvalidOperationException("The byte string set is read-only.");
        if (numBytes + s.Length > bytes.Length)
            Array.Resize(ref bytes, Math.Max(2 * bytes.Length, numBytes + s.Length));
        s.CopyTo(new Span<byte>(bytes, numBytes, s.Length));
        index = refs.Count;
        refs.Add(new ByteStringRef2(numBytes, s.Length));
        indexes.Add(Encoding.Latin1.GetString(s), index);
        numBytes += s.Length;
        return index;
    }

    /// <summary>Adds the strings of <paramref name="other"/>; <paramref name="mapping"/>, when given, gets the index here of each of them.</summary>
    internal void AddAll(ByteStrings other, int[] mapping)
    {
        for (int i = 0; i < other.Count; i++)
        {
            int index = GetOrAdd(other[i]);
            if (mapping != null)
                mapping[i] = index;
        }
    }

    /// <summary>After this only lookups are allowed, which any number of threads may then do at once.</summary>
    internal void EnterReadOnlyMode() => isReadOnly = true;
}
