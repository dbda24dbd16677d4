using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Drarotro.Cs;

namespace Drarotro
{
	/// <summary>
	/// Hides the names and codes of XER files: <see cref="gatherSensitiveByteStrings"/> collects them from every file
	/// into the sets, and <see cref="obfuscateSchedule"/> writes a copy of a file in which each is replaced by a text
	/// made from its index in its set (so a name reads alike in all the files), every other byte kept.
	/// </summary>
	public static partial class XerObfuscator
	{
		/// <summary>The fields to hide and the set each goes to, in the order of the functions' arguments.</summary>
		static readonly (string table, string field, int set)[] sensitiveFields =
		{
			("CALENDAR", "clndr_name", 0),
			("TASK", "task_code", 1),
			("TASK", "task_name", 2),
			// the project's code is its root WBS node's short name
			("PROJECT", "proj_short_name", 3),
			("PROJWBS", "wbs_short_name", 3),
			("PROJWBS", "wbs_name", 4)
		};

		/// <summary>What replaces string i of each set: the prefix and i + 1.</summary>
		static readonly string[] replacementPrefixes = { "Calendar ", "A", "Activity ", "W", "WBS " };

		static readonly string[] requiredTables = { "PROJECT", "PROJWBS", "TASK" };

		static readonly HashSet<string> sensitiveTables = new HashSet<string> { "CALENDAR", "TASK", "PROJECT", "PROJWBS" };

		static ObfuscateScheduleErrorException fail(ObfuscateScheduleError error) => new ObfuscateScheduleErrorException(error);

		internal static void gatherSensitiveByteStringsInternal(CancellationToken token, ByteStringSet calendarName, ByteStringSet taskCode, ByteStringSet taskName,
			ByteStringSet wbsShortName, ByteStringSet wbsName, string path)
		{
			ByteStringSet[] sets = { calendarName, taskCode, taskName, wbsShortName, wbsName };
			Dictionary<string, XerParser.XerTable> tables;
			try
			{
				tables = XerParser.readTables(token, path, sensitiveTables);
			}
			catch (Exception e) when (e is FileNotFoundException || e is DirectoryNotFoundException)
			{
				throw fail(ObfuscateScheduleError.NewInputFileNotFound(e));
			}
			catch (InvalidDataException)
			{
				throw fail(ObfuscateScheduleError.InvalidHeaderLine);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				throw fail(ObfuscateScheduleError.NewInputFileOpenUnknown(e));
			}
			foreach (string name in requiredTables)
				if (!tables.ContainsKey(name))
					throw fail(ObfuscateScheduleError.NewTableIsMissing(name));
			foreach ((string tableName, string field, int set) in sensitiveFields)
			{
				if (!tables.TryGetValue(tableName, out XerParser.XerTable table))
					continue;
				if (table.fieldIndexes.Count == 0)
					throw fail(ObfuscateScheduleError.NewTableMissingFieldsLine(tableName));
				if (!table.fieldIndexes.ContainsKey(field))
					throw fail(ObfuscateScheduleError.NewTableIsMissingFields(tableName));
				var reader = new XerParser.XerTableReader(table, Encoding.ASCII);
				for (int row = 0; row < reader.Count; row++)
				{
					ReadOnlySpan<byte> value = reader.Entry(row, field);
					if (value.Length > 0)
						sets[set].GetOrAdd(value);
				}
			}
		}

		internal static void obfuscateScheduleInternal(CancellationToken token, ByteStringSet calendarName, ByteStringSet taskCode, ByteStringSet taskName,
			ByteStringSet wbsShortName, ByteStringSet wbsName, string path, string exportPath)
		{
			ByteStringSet[] sets = { calendarName, taskCode, taskName, wbsShortName, wbsName };
			FileStream input;
			try
			{
				input = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch (Exception e) when (e is FileNotFoundException || e is DirectoryNotFoundException)
			{
				throw fail(ObfuscateScheduleError.NewInputFileNotFound(e));
			}
			catch (Exception e)
			{
				throw fail(ObfuscateScheduleError.NewInputFileOpenUnknown(e));
			}
			using (input)
			{
				FileStream output;
				try
				{
					output = new FileStream(exportPath, FileMode.Create, FileAccess.Write, FileShare.None);
				}
				catch (Exception e)
				{
					throw fail(ObfuscateScheduleError.NewOutputFileCreateUnknown(e));
				}
				using (output)
				using (var reader = new XerParsingHelpers.LineByLineFileStreamReader(input))
					obfuscateLines(token, sets, reader, output);
			}
		}

		/// <summary>Copies the lines, replacing the sensitive fields of the %R lines of their tables.</summary>
		static void obfuscateLines(CancellationToken token, ByteStringSet[] sets, XerParsingHelpers.LineByLineFileStreamReader reader, FileStream output)
		{
			// Only ASCII is written: the replacements and what the copied lines are recognised by
			Encoding encoding = Encoding.ASCII;
			ReadOnlySpan<byte> newline = d.h.XerOutput.CrLf;
			if (!reader.tryReadLine(out ReadOnlySpan<byte> line) || !(line.StartsWith("ERMHDR"u8) || line.StartsWith("\uFEFFERMHDR"u8)))
				throw fail(ObfuscateScheduleError.InvalidHeaderLine);
			output.Write(line);
			output.Write(newline);
			var tablesSeen = new HashSet<string>();
			var offsets = new List<int>();
			bool hasLine = reader.tryReadLine(out line);
			while (hasLine)
			{
				if ((reader.currentLineNumber & LineCheckMask) == 0)
					token.ThrowIfCancellationRequested();
				string table = line.StartsWith("%T\t"u8) ? encoding.GetString(line.Slice(3)).Trim() : null;
				if (table != null)
					tablesSeen.Add(table);
				if (table == "TASKPRED")
				{
					processTaskPredTable(token, encoding, reader, output, ref line);
					hasLine = !(line.IsEmpty && reader.isComplete && reader.readSlice.Length == 0);
					continue;
				}
				output.Write(line);
				output.Write(newline);
				hasLine = reader.tryReadLine(out line);
				if (table == null || !sensitiveTables.Contains(table))
					continue;
				var fields = new List<(string field, int set)>();
				foreach ((string tableName, string field, int set) in sensitiveFields)
					if (tableName == table)
						fields.Add((field, set));

				if (!hasLine || !line.StartsWith("%F\t"u8))
					throw fail(ObfuscateScheduleError.NewTableMissingFieldsLine(table));
				int[] fieldOffsets = entryOffsets(line, offsets);
				int numFields = fieldOffsets.Length - 1;
				var fieldIndexes = new Dictionary<string, int>();
				for (int i = 0; i < numFields; i++)
					fieldIndexes[encoding.GetString(XerParsingHelpers.getRecordEntryUsingOffsetTable(fieldOffsets, line, i))] = i;
				var editable = new List<(int index, int set)>();
				foreach ((string field, int set) in fields)
				{
					if (!fieldIndexes.TryGetValue(field, out int index))
						throw fail(ObfuscateScheduleError.NewTableIsMissingFields(table));
					editable.Add((index, set));
				}
				editable.Sort();
				var indices = new int[editable.Count];
				var ordinals = new Dictionary<int, int>();
				for (int k = 0; k < indices.Length; k++)
				{
					indices[k] = editable[k].index;
					ordinals[indices[k]] = k;
				}
				var editor = new TableFieldEditor(indices, indices[indices.Length - 1] == numFields - 1, ordinals, new ValueTuple<byte[], int>[indices.Length]);
				output.Write(line);
				output.Write(newline);

				while ((hasLine = reader.tryReadLine(out line)) && line.StartsWith("%R\t"u8))
				{
					if ((reader.currentLineNumber & LineCheckMask) == 0)
						token.ThrowIfCancellationRequested();
					int[] recordOffsets = entryOffsets(line, offsets);
					if (recordOffsets.Length - 1 != numFields)
						throw fail(ObfuscateScheduleError.FieldSetCorruption);
					foreach ((int index, int set) in editable)
					{
						byte[] replacement = replacementOf(sets[set], set, XerParsingHelpers.getRecordEntryUsingOffsetTable(recordOffsets, line, index), encoding);
						editor.SetEditableFieldValue(editor.GetEditableFieldOrdinal(index), replacement, replacement.Length);
					}
					editor.WriteThroughFirstEditableField(output, recordOffsets, line);
					for (int k = 1; k < indices.Length; k++)
						editor.WriteThroughSubsequentEditableField(output, recordOffsets, line, k);
					editor.WriteThroughEndOfLine(output, recordOffsets, newline, line);
				}
			}
			foreach (string name in requiredTables)
				if (!tablesSeen.Contains(name))
					throw fail(ObfuscateScheduleError.NewTableIsMissing(name));
		}

		/// <summary>The start of each entry of a %F or %R line, and one past its end plus one, as getRecordEntryUsingOffsetTable reads them.</summary>
		static int[] entryOffsets(ReadOnlySpan<byte> line, List<int> offsets)
		{
			offsets.Clear();
			offsets.Add(3);
			for (int i = 3; i < line.Length; i++)
				if (line[i] == (byte)'\t')
					offsets.Add(i + 1);
			offsets.Add(line.Length + 1);
			return offsets.ToArray();
		}

		/// <summary>The text that replaces a value: made from its index in its set, which must hold it; an empty value stays empty.</summary>
		static byte[] replacementOf(ByteStringSet set, int setNumber, ReadOnlySpan<byte> value, Encoding encoding)
		{
			if (value.Length == 0)
				return Array.Empty<byte>();
			if (!set.TryGetIndex(value, out int index))
				throw fail(ObfuscateScheduleError.FieldSetCorruption);
			return encoding.GetBytes(replacementPrefixes[setNumber] + (index + 1));
		}
	}
}
