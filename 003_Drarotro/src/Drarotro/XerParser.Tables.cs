using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.FSharp.Core;

namespace Drarotro;

public static partial class XerParser
{
    /// <summary>One table of an XER file: its field names (%F) and rows (%R), each row kept as its bytes with the offsets of its entries.</summary>
    internal sealed class XerTable
    {
        internal readonly string name;
        internal readonly Dictionary<string, int> fieldIndexes = new Dictionary<string, int>();
        internal readonly List<XerRow> rows = new List<XerRow>();

        internal XerTable(string name) { this.name = name; }
    }

    internal readonly struct XerRow
    {
        internal readonly byte[] line;
        internal readonly int[] entryOffsets;

        internal XerRow(byte[] line, int[] entryOffsets)
        {
            this.line = line;
            this.entryOffsets = entryOffsets;
        }
    }

    /// <summary>Reads the rows of one table by field name; a field the table lacks reads as empty.</summary>
    internal readonly struct XerTableReader
    {
        internal readonly XerTable table;
        internal readonly Encoding encoding;

        internal XerTableReader(XerTable table, Encoding encoding)
        {
            this.table = table;
            this.encoding = encoding;
        }

        internal int Count => table == null ? 0 : table.rows.Count;

        internal ReadOnlySpan<byte> Entry(int row, string field)
        {
            if (table == null || !table.fieldIndexes.TryGetValue(field, out int index)) return ReadOnlySpan<byte>.Empty;
            XerRow xerRow = table.rows[row];
            if (index + 1 >= xerRow.entryOffsets.Length) return ReadOnlySpan<byte>.Empty;
            return XerParsingHelpers.getRecordEntryUsingOffsetTable(xerRow.entryOffsets, xerRow.line, index);
        }

        internal string Text(int row, string field) => encoding.GetString(Entry(row, field));

        internal int Int(int row, string field) => (int)XerParsingHelpers.parseDouble(encoding, Entry(row, field));

        internal FSharpValueOption<int> OptionalInt(int row, string field)
        {
            ReadOnlySpan<byte> entry = Entry(row, field);
            return entry.Length == 0 ? FSharpValueOption<int>.ValueNone : FSharpValueOption<int>.NewValueSome((int)XerParsingHelpers.parseDouble(encoding, entry));
        }

        internal double Double(int row, string field, double ifEmpty)
        {
            FSharpValueOption<double> value = XerParsingHelpers.parseOptionalDouble(encoding, Entry(row, field));
            return value.IsSome ? value.Value : ifEmpty;
        }

        /// <summary>Hours as the file gives them, in minutes.</summary>
        internal int Minutes(int row, string field) => (int)Math.Round(Double(row, field, 0.0) * 60.0);

        internal FSharpValueOption<DateTime> Date(int row, string field) => XerParsingHelpers.parseOptionalDateTime(Entry(row, field));

        internal bool Flag(int row, string field) => Text(row, field) == "Y";
    }

    /// <summary>
    /// Reads the tables of an XER file that <paramref name="wanted"/> names (all when null). The file must start with
    /// its ERMHDR line.
    /// </summary>
    internal static Dictionary<string, XerTable> readTables(CancellationToken token, string path, HashSet<string> wanted)
    {
        var tables = new Dictionary<string, XerTable>();
        using var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        using var reader = new XerParsingHelpers.LineByLineFileStreamReader(stream);
        if (!reader.TryReadLine(out ReadOnlySpan<byte> header) || !(header.StartsWith("ERMHDR"u8) || header.StartsWith("\uFEFFERMHDR"u8)))
            throw new InvalidDataException("The file is not an XER file: it does not start with ERMHDR.");
        XerTable current = null;
        var offsets = new List<int>();
        while (reader.TryReadLine(out ReadOnlySpan<byte> line))
        {
            if ((reader.CurrentLineNumber & 4095) == 0) token.ThrowIfCancellationRequested();
            if (line.Length < 2 || line[0] != (byte)'%') continue;
            byte kind = line[1];
            if (kind == (byte)'T')
            {
                string name = Encoding.ASCII.GetString(line.Slice(Math.Min(3, line.Length))).Trim();
                current = wanted == null || wanted.Contains(name) ? new XerTable(name) : null;
                if (current != null) tables[name] = current;
            }
            else if (current != null && (kind == (byte)'F' || kind == (byte)'R'))
            {
                // The entries follow "%F\t" or "%R\t", separated by tabs
                offsets.Clear();
                int start = 3;
                offsets.Add(start);
                for (int i = start; i < line.Length; i++)
                    if (line[i] == (byte)'\t') offsets.Add(i + 1);
                offsets.Add(line.Length + 1);
                var row = new XerRow(line.ToArray(), offsets.ToArray());
                if (kind == (byte)'F')
                {
                    for (int i = 0; i + 1 < row.entryOffsets.Length; i++)
                        current.fieldIndexes[Encoding.ASCII.GetString(XerParsingHelpers.getRecordEntryUsingOffsetTable(row.entryOffsets, row.line, i))] = i;
                }
                else
                {
                    current.rows.Add(row);
                }
            }
            else if (kind == (byte)'E')
            {
                break;
            }
        }
        return tables;
    }

    /// <summary>The encoding asked for; else UTF-8 when the file starts with its byte order mark, else Latin-1.</summary>
    internal static Encoding chooseEncoding(FSharpValueOption<Encoding> encoding, string path)
    {
        if (encoding.IsSome) return encoding.Value;
        using var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        Span<byte> start = stackalloc byte[3];
        int read = stream.Read(start);
        return read == 3 && start[0] == 0xEF && start[1] == 0xBB && start[2] == 0xBF ? Encoding.UTF8 : Encoding.Latin1;
    }

    internal static XerTableReader table(Dictionary<string, XerTable> tables, string name, Encoding encoding) =>
        new XerTableReader(tables.TryGetValue(name, out XerTable t) ? t : null, encoding);
}
