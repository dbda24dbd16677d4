/*
 * Helpers that parse XER record lines as raw bytes. They cut entries out of a line using an offset
 * table, decode dates packed into a flagged long, and map empty entries to F# ValueOption. They
 * also include a pooled-buffer reader that splits file bytes into lines. ParsedDateTime stores two
 * flag bits above the DateTime ticks, so one long carries error, empty or a value. The reader
 * consumes readSlice from the front and counts lines as it goes.
 */
namespace Drarotro;

using System;
using System.Buffers;
using System.IO;
using System.Text;
using Microsoft.FSharp.Core;

public static partial class XerParsingHelpers
{
    public static ReadOnlySpan<byte> getRecordEntryUsingOffsetTable(int[] entryOffsets, ReadOnlySpan<byte> recordLine, int entryIndex)
    {
        // Entry i spans from its own offset to one byte before the next offset, so entryOffsets
        // needs at least entryIndex + 2 items; for offsets {0, 4, 9}, entry 0 is Slice(0, 3).
        int start = entryOffsets[entryIndex];
        // - 1 to eliminate the potential \r
        return recordLine.Slice(start, entryOffsets[entryIndex + 1] - start - 1);
    }

    public readonly struct ParsedDateTime : IEquatable<ParsedDateTime>
    {
        internal readonly long @long;

        public ParsedDateTime(long @long)
        {
            this.@long = @long;
        }

        // the sign bit flags an error, so the default value stays empty
        public bool HasError => (@long & long.MinValue) != 0L;

        // bit 62 flags a present value
        public bool IsEmpty => (@long & (1L << 62)) == 0L;

        /// <summary>
        /// Valid only when bit 62 is set and the sign bit is clear, so an Error value is never
        /// valid.
        /// </summary>
        public bool HasValidDateTime => (@long & (3L << 62)) == (1L << 62);

        /// <summary>
        /// Masking off both flag bits restores the ticks, which always fit below bit 62 because
        /// DateTime.MaxValue ticks are under 2^62.
        /// </summary>
        public System.DateTime DateTime => new System.DateTime(@long & ~(3L << 62));

        public static ParsedDateTime Error => new ParsedDateTime(long.MinValue);

        public static ParsedDateTime Empty => new ParsedDateTime(0L);

        public static ParsedDateTime Create(System.DateTime dateTime) => new ParsedDateTime((1L << 62) | dateTime.Ticks);

        public bool Equals(ParsedDateTime obj) => @long == obj.@long;

        public override bool Equals(object obj) => obj is ParsedDateTime other && @long == other.@long;

        public override int GetHashCode() => unchecked(-1640531527 + ((int)@long ^ (int)(@long >> 32)));
    }

    /// <summary>
    /// Error is checked before empty, so a malformed entry reports the format message.
    /// </summary>
    public static DateTime parseDateTime(ReadOnlySpan<byte> entry)
    {
        ParsedDateTime parsed = parseDateTimeInternal(entry);
        if (parsed.HasError)
            throw new Exception("wrong DateTime format");
        if (parsed.IsEmpty)
            throw new Exception("DateTime cannot be empty");
        return parsed.DateTime;
    }

    /// <summary>
    /// Empty becomes ValueNone, but a malformed entry still throws.
    /// </summary>
    public static FSharpValueOption<DateTime> parseOptionalDateTime(ReadOnlySpan<byte> entry)
    {
        ParsedDateTime parsed = parseDateTimeInternal(entry);
        if (parsed.HasError)
            throw new Exception("wrong DateTime format");
        if (parsed.IsEmpty)
            return FSharpValueOption<DateTime>.ValueNone;
        return FSharpValueOption<DateTime>.NewValueSome(parsed.DateTime);
    }

    public static FSharpValueOption<double> parseOptionalDouble(Encoding encoding, ReadOnlySpan<byte> entry)
    {
        // A zero-length entry returns ValueNone without calling parseDouble.
        if (entry.Length == 0)
            return FSharpValueOption<double>.ValueNone;
        return FSharpValueOption<double>.NewValueSome(parseDouble(encoding, entry));
    }

    public partial class LineByLineFileStreamReader : IDisposable
    {
        internal FileStream fileStream;
        internal byte[] buffer;
        /// <summary>
        /// Unconsumed bytes; each successful line read trims them from the front.
        /// </summary>
        internal ReadOnlyMemory<byte> readSlice;
        internal bool isComplete;
        internal int currentLineNumber;
        internal byte[] newline;

        public int CurrentLineNumber => currentLineNumber;

        internal bool tryReadLineFromReadSlice(out ReadOnlySpan<byte> outputLine)
        {
            ReadOnlySpan<byte> slice = readSlice.Span;
            int n = slice.IndexOf(new ReadOnlySpan<byte>(newline));
            if (n < 0)
            {
                outputLine = default;
                return false;
            }
            // The slice advances two bytes past the match start, so "AB\r\nC" yields "AB" and
            // leaves "C". The returned line is a view into the same memory, not a copy.
            readSlice = readSlice.Slice(n + 2);
            outputLine = slice.Slice(0, n);
            currentLineNumber = currentLineNumber + 1;
            return true;
        }

        public bool TryReadLine(out ReadOnlySpan<byte> outputLine) => tryReadLine(out outputLine);

        /// <summary>
        /// Nulling the field makes a second Dispose return nothing to the pool.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (buffer != null)
            {
                ArrayPool<byte>.Shared.Return(buffer, false);
                buffer = null;
            }
        }
    }
}
