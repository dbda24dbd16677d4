using System;
using System.Buffers;
using System.Buffers.Text;
using System.Globalization;
using System.IO;
using System.Text;

namespace Drarotro;

public static partial class XerParsingHelpers
{
    /// <summary>
    /// Parses an XER date, "yyyy-MM-dd HH:mm" (seconds allowed); an empty entry is <see cref="ParsedDateTime.Empty"/>,
    /// anything else <see cref="ParsedDateTime.Error"/>.
    /// </summary>
    internal static ParsedDateTime parseDateTimeInternal(ReadOnlySpan<byte> entry)
    {
        if (entry.Length == 0)
            return ParsedDateTime.Empty;
        Span<char> chars = stackalloc char[Math.Min(entry.Length, 32)];
        if (entry.Length > chars.Length)
            return ParsedDateTime.Error;
        for (int i = 0; i < entry.Length; i++)
            chars[i] = (char)entry[i];
        string[] formats = { "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" };
        return DateTime.TryParseExact(chars, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateTime)
            ? ParsedDateTime.Create(dateTime)
            : ParsedDateTime.Error;
    }

    /// <summary>Parses a number as the XER file writes it, with a point for decimals.</summary>
    internal static double parseDouble(Encoding encoding, ReadOnlySpan<byte> entry) =>
        double.Parse(encoding.GetString(entry), NumberStyles.Float, CultureInfo.InvariantCulture);

    /// <summary>Reads a file line by line into a pooled buffer; the lines are CR LF terminated, as P6 writes them.</summary>
    public partial class LineByLineFileStreamReader
    {
        public LineByLineFileStreamReader(FileStream fileStream, int bufferSize = 1 << 16)
        {
            this.fileStream = fileStream;
            buffer = ArrayPool<byte>.Shared.Rent(bufferSize);
            readSlice = ReadOnlyMemory<byte>.Empty;
            newline = d.h.XerOutput.CrLf;
        }

        /// <summary>The next line without its line break; the last line of the file may have none.</summary>
        internal bool tryReadLine(out ReadOnlySpan<byte> outputLine)
        {
            while (true)
            {
                if (tryReadLineFromReadSlice(out outputLine))
                    return true;
                if (isComplete)
                {
                    if (readSlice.Length == 0)
                        return false;
                    outputLine = readSlice.Span;
                    readSlice = ReadOnlyMemory<byte>.Empty;
                    currentLineNumber = currentLineNumber + 1;
                    return true;
                }
                // Move what is left to the front, grow the buffer for a line longer than it, and read on
                int left = readSlice.Length;
                if (left == buffer.Length)
                {
                    byte[] larger = ArrayPool<byte>.Shared.Rent(buffer.Length * 2);
                    readSlice.CopyTo(larger);
                    ArrayPool<byte>.Shared.Return(buffer, false);
                    buffer = larger;
                }
                else
                {
                    readSlice.CopyTo(buffer);
                }
                int read = fileStream.Read(buffer, left, buffer.Length - left);
                isComplete = read == 0;
                readSlice = new ReadOnlyMemory<byte>(buffer, 0, left + read);
            }
        }
    }
}
