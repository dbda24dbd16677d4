using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Data.SqlClient;
using Microsoft.FSharp.Core;
using Dapper;
using UtilFs;
using Drarotro.Cs;

namespace Drarotro
{
	public static partial class XerObfuscator
	{
		/// <summary>
		/// Loops compare the reader's line number against this mask, so the token is polled only on
		/// line numbers that are multiples of 2048 rather than on every line.
		/// </summary>
		public const int LineCheckMask = 0x7ff; // Check cancellation every 2048 lines.

		/// <summary>
		/// Tagged error union with Tag values 0 to 8. Cases 3 and 7 carry no payload and are served
		/// as the shared instances below. Every other case is a nested subclass holding an
		/// Exception or a table name string, exposed to the base class through ItemValue.
		/// </summary>
		public class ObfuscateScheduleError : IEquatable<ObfuscateScheduleError>
		{
			private static readonly ObfuscateScheduleError invalidHeaderLine = new ObfuscateScheduleError(3);
			private static readonly ObfuscateScheduleError fieldSetCorruption = new ObfuscateScheduleError(7);

			private readonly int tag;

			internal ObfuscateScheduleError(int tag)
			{
				this.tag = tag;
			}

			public int Tag
			{
				get { return tag; }
			}

			public static ObfuscateScheduleError NewInputFileNotFound(Exception item)
			{
				return new InputFileNotFound(item);
			}

			public bool IsInputFileNotFound
			{
				get { return Tag == 0; }
			}

			public static ObfuscateScheduleError NewInputFileOpenUnknown(Exception item)
			{
				return new InputFileOpenUnknown(item);
			}

			public bool IsInputFileOpenUnknown
			{
				get { return Tag == 1; }
			}

			public static ObfuscateScheduleError NewOutputFileCreateUnknown(Exception item)
			{
				return new OutputFileCreateUnknown(item);
			}

			public bool IsOutputFileCreateUnknown
			{
				get { return Tag == 2; }
			}

			public static ObfuscateScheduleError InvalidHeaderLine
			{
				get { return invalidHeaderLine; }
			}

			public bool IsInvalidHeaderLine
			{
				get { return Tag == 3; }
			}

			public static ObfuscateScheduleError NewTableIsMissing(string item)
			{
				return new TableIsMissing(item);
			}

			public bool IsTableIsMissing
			{
				get { return Tag == 4; }
			}

			public static ObfuscateScheduleError NewTableMissingFieldsLine(string item)
			{
				return new TableMissingFieldsLine(item);
			}

			public bool IsTableMissingFieldsLine
			{
				get { return Tag == 5; }
			}

			public static ObfuscateScheduleError NewTableIsMissingFields(string item)
			{
				return new TableIsMissingFields(item);
			}

			public bool IsTableIsMissingFields
			{
				get { return Tag == 6; }
			}

			public static ObfuscateScheduleError FieldSetCorruption
			{
				get { return fieldSetCorruption; }
			}

			public bool IsFieldSetCorruption
			{
				get { return Tag == 7; }
			}

			public static ObfuscateScheduleError NewUnknown(Exception item)
			{
				return new Unknown(item);
			}

			public bool IsUnknown
			{
				get { return Tag == 8; }
			}

			protected virtual object ItemValue
			{
				get { return null; }
			}

			/// <summary>
			/// Any tag outside 0 to 7, which includes 8, reports as "Unknown".
			/// </summary>
			private string CaseName
			{
				get
				{
					switch (Tag)
					{
						case 0: return "InputFileNotFound";
						case 1: return "InputFileOpenUnknown";
						case 2: return "OutputFileCreateUnknown";
						case 3: return "InvalidHeaderLine";
						case 4: return "TableIsMissing";
						case 5: return "TableMissingFieldsLine";
						case 6: return "TableIsMissingFields";
						case 7: return "FieldSetCorruption";
						default: return "Unknown";
					}
				}
			}

			/// <summary>
			/// String payloads are quoted, so NewTableIsMissing("TASK") prints TableIsMissing
			/// "TASK". Exception payloads use the exception's own ToString.
			/// </summary>
			public override string ToString()
			{
				if (Tag == 3 || Tag == 7)
					return CaseName;

				object item = ItemValue;
				if (item is string s)
					return CaseName + " \"" + s + "\"";
				return CaseName + " " + (item == null ? "null" : item.ToString());
			}

			/// <summary>
			/// For payload cases, tag 4 with payload hash h gives -1640531527 + h + 256 + 1,
			/// because (4 &lt;&lt; 6) is 256 and (4 &gt;&gt; 2) is 1. The two payload-free cases
			/// simply hash to their tag.
			/// </summary>
			public override int GetHashCode()
			{
				if (Tag == 3 || Tag == 7)
					return Tag;

				object item = ItemValue;
				int itemHash = item == null ? 0 : item.GetHashCode();
				return -1640531527 + (itemHash + ((Tag << 6) + (Tag >> 2)));
			}

			/// <summary>
			/// Two errors are equal when their tags match and object.Equals holds on their
			/// payloads. Strings compare by content, but two distinct Exception objects are unequal
			/// even with the same message.
			/// </summary>
			public bool Equals(ObfuscateScheduleError obj)
			{
				if (obj == null)
					return false;
				if (Tag != obj.Tag)
					return false;
				return object.Equals(ItemValue, obj.ItemValue);
			}

			public override bool Equals(object obj)
			{
				return Equals(obj as ObfuscateScheduleError);
			}

			public class InputFileNotFound : ObfuscateScheduleError
			{
				internal InputFileNotFound(Exception item) : base(0)
				{
					Item = item;
				}

				public Exception Item { get; }

				protected override object ItemValue
				{
					get { return Item; }
				}
			}

			public class InputFileOpenUnknown : ObfuscateScheduleError
			{
				internal InputFileOpenUnknown(Exception item) : base(1)
				{
					Item = item;
				}

				public Exception Item { get; }

				protected override object ItemValue
				{
					get { return Item; }
				}
			}

			public class OutputFileCreateUnknown : ObfuscateScheduleError
			{
				internal OutputFileCreateUnknown(Exception item) : base(2)
				{
					Item = item;
				}

				public Exception Item { get; }

				protected override object ItemValue
				{
					get { return Item; }
				}
			}

			public class TableIsMissing : ObfuscateScheduleError
			{
				internal TableIsMissing(string item) : base(4)
				{
					Item = item;
				}

				public string Item { get; }

				protected override object ItemValue
				{
					get { return Item; }
				}
			}

			public class TableMissingFieldsLine : ObfuscateScheduleError
			{
				internal TableMissingFieldsLine(string item) : base(5)
				{
					Item = item;
				}

				public string Item { get; }

				protected override object ItemValue
				{
					get { return Item; }
				}
			}

			public class TableIsMissingFields : ObfuscateScheduleError
			{
				internal TableIsMissingFields(string item) : base(6)
				{
					Item = item;
				}

				public string Item { get; }

				protected override object ItemValue
				{
					get { return Item; }
				}
			}

			public class Unknown : ObfuscateScheduleError
			{
				internal Unknown(Exception item) : base(8)
				{
					Item = item;
				}

				public Exception Item { get; }

				protected override object ItemValue
				{
					get { return Item; }
				}
			}
		}

		internal class ObfuscateScheduleErrorException : Exception
		{
			internal ObfuscateScheduleErrorException(ObfuscateScheduleError data0)
			{
				Data0 = data0;
			}

			internal ObfuscateScheduleErrorException()
			{
			}

			internal ObfuscateScheduleError Data0 { get; }

			public override string Message
			{
				get { return "ObfuscateScheduleErrorException (" + Data0 + ")"; }
			}

			public override int GetHashCode()
			{
				int dataHash = Data0 == null ? 0 : Data0.GetHashCode();
				return -1640531527 + dataHash;
			}

			public override bool Equals(object obj)
			{
				if (obj is ObfuscateScheduleErrorException other)
					return object.Equals(Data0, other.Data0);
				return false;
			}
		}

		/// <summary>
		/// Holds, for one table, which field indices get replacement values and the current
		/// replacement for each. The WriteThrough methods must run in the order: first field, then
		/// ordinals 1 to n-1 ascending, then end of line. editableFieldIndices must be ascending,
		/// and recordOffsets must hold an entry for the field after every editable one.
		/// </summary>
		public class TableFieldEditor
		{
			public TableFieldEditor(int[] editableFieldIndices, bool usesLastField, Dictionary<int, int> editableFieldIndexToOrdinalMap, ValueTuple<byte[], int>[] editedFieldValues)
			{
				this.editableFieldIndices = editableFieldIndices;
				this.usesLastField = usesLastField;
				this.editableFieldIndexToOrdinalMap = editableFieldIndexToOrdinalMap;
				this.editedFieldValues = editedFieldValues;
			}

			public int[] editableFieldIndices { get; }

			public bool usesLastField { get; }

			public Dictionary<int, int> editableFieldIndexToOrdinalMap { get; }

			/// <summary>
			/// Each entry is a buffer plus a valid length. Only the first length bytes are written,
			/// so a buffer larger than its value can be reused.
			/// </summary>
			public ValueTuple<byte[], int>[] editedFieldValues { get; }

			/// <summary>
			/// The Dictionary indexer throws KeyNotFoundException for an index that is not
			/// editable.
			/// </summary>
			public int GetEditableFieldOrdinal(int fieldIndex)
			{
				return editableFieldIndexToOrdinalMap[fieldIndex];
			}

			/// <summary>
			/// Stores the array reference, so changing the buffer before the line is written
			/// changes the output.
			/// </summary>
			public void SetEditableFieldValue(int ordinal, byte[] buffer, int length)
			{
				editedFieldValues[ordinal] = (buffer, length);
			}

			/// <summary>
			/// With field start offsets [0,3,7,12] and editable indices [1,2], this writes line
			/// bytes 0..2, then the first replacement value.
			/// </summary>
			public void WriteThroughFirstEditableField(FileStream outputFileStream, int[] recordOffsets, ReadOnlySpan<byte> currentLine)
			{
				outputFileStream.Write(currentLine.Slice(0, recordOffsets[editableFieldIndices[0]]));
				var (buffer, length) = editedFieldValues[0];
				outputFileStream.Write(new ReadOnlySpan<byte>(buffer).Slice(0, length));
			}

			/// <summary>
			/// Starts at the separator after the previous editable field. In the example above,
			/// ordinal 1 gives firstOffset = recordOffsets[2] - 1 = 6, so it writes byte 6, the
			/// tab, and then the second replacement.
			/// </summary>
			public void WriteThroughSubsequentEditableField(FileStream outputFileStream, int[] recordOffsets, ReadOnlySpan<byte> currentLine, int ordinal)
			{
				int firstOffset = recordOffsets[editableFieldIndices[ordinal - 1] + 1] - 1;
				outputFileStream.Write(currentLine.Slice(firstOffset, recordOffsets[editableFieldIndices[ordinal]] - firstOffset));
				var (buffer, length) = editedFieldValues[ordinal];
				outputFileStream.Write(new ReadOnlySpan<byte>(buffer).Slice(0, length));
			}

			/// <summary>
			/// When the last editable field is not the line's final field, the rest is copied from
			/// that field's trailing separator. In the example this is offset recordOffsets[3] - 1
			/// = 11 to the end.
			/// </summary>
			public void WriteThroughEndOfLine(FileStream outputFileStream, int[] recordOffsets, ReadOnlySpan<byte> newlineSpan, ReadOnlySpan<byte> currentLine)
			{
				if (!usesLastField)
					outputFileStream.Write(currentLine.Slice(recordOffsets[editableFieldIndices[editableFieldIndices.Length - 1] + 1] - 1));
				outputFileStream.Write(newlineSpan);
			}
		}

		/// <summary>
		/// Copies the current line, the "%F" line and every following "%R" line to the output
		/// unchanged. Each line ends in the d.h.XerOutput.CrLf bytes. On return, currentLine holds
		/// the first line that did not start with "%R\t", so the caller can go on from there.
		/// </summary>
		internal static void processTaskPredTable(
			CancellationToken token,
			Encoding encoding,
			XerParsingHelpers.LineByLineFileStreamReader reader,
			FileStream outputFileStream,
			ref ReadOnlySpan<byte> currentLine)
		{
			ReadOnlySpan<byte> newlineSpan = new ReadOnlySpan<byte>(d.h.XerOutput.CrLf);
			outputFileStream.Write(currentLine);
			outputFileStream.Write(newlineSpan);
			// The prefixes are encoded with the file's encoding so they can be compared byte for
			// byte with raw line spans.
			ReadOnlySpan<byte> linePrefix = new ReadOnlySpan<byte>(encoding.GetBytes("%F\t"));
			ReadOnlySpan<byte> linePrefix2 = new ReadOnlySpan<byte>(encoding.GetBytes("%R\t"));
			// A missing line or a line not starting with "%F\t" right after the table line aborts
			// with TableMissingFieldsLine("TASKPRED").
			if (!reader.tryReadLine(out currentLine) || !currentLine.StartsWith(linePrefix))
			{
				throw new ObfuscateScheduleErrorException(ObfuscateScheduleError.NewTableMissingFieldsLine("TASKPRED"));
			}

			outputFileStream.Write(currentLine);
			outputFileStream.Write(newlineSpan);
			while (reader.tryReadLine(out currentLine) && currentLine.StartsWith(linePrefix2))
			{
				if ((reader.currentLineNumber & LineCheckMask) == 0)
					token.ThrowIfCancellationRequested();
				outputFileStream.Write(currentLine);
				outputFileStream.Write(newlineSpan);
			}
		}

		public static FSharpResult<Unit, ObfuscateScheduleError> gatherSensitiveByteStrings(
			CancellationToken token,
			ByteStringSet calendarName,
			ByteStringSet taskCode,
			ByteStringSet taskName,
			ByteStringSet wbsShortName,
			ByteStringSet wbsName,
			string path)
		{
			try
			{
				gatherSensitiveByteStringsInternal(
					token,
					calendarName,
					taskCode,
					taskName,
					wbsShortName,
					wbsName,
					path);

				return FSharpResult<Unit, ObfuscateScheduleError>.NewOk(null);
			}
			catch (ObfuscateScheduleErrorException error)
			{
				return FSharpResult<Unit, ObfuscateScheduleError>.NewError(error.Data0);
			}
			catch (OperationCanceledException)
			{
				throw;
			}
			catch (Exception ex)
			{
				return FSharpResult<Unit, ObfuscateScheduleError>.NewError(ObfuscateScheduleError.NewUnknown(ex));
			}
		}

		/// <summary>
		/// Same result mapping as gatherSensitiveByteStrings, wrapped around the internal pass that
		/// reads path with the five sets and writes to exportPath.
		/// </summary>
		public static FSharpResult<Unit, ObfuscateScheduleError> obfuscateSchedule(
			CancellationToken token,
			ByteStringSet calendarName,
			ByteStringSet taskCode,
			ByteStringSet taskName,
			ByteStringSet wbsShortName,
			ByteStringSet wbsName,
			string path,
			string exportPath)
		{
			try
			{
				obfuscateScheduleInternal(
					token,
					calendarName,
					taskCode,
					taskName,
					wbsShortName,
					wbsName,
					path,
					exportPath);

				return FSharpResult<Unit, ObfuscateScheduleError>.NewOk(null);
			}
			catch (ObfuscateScheduleErrorException error)
			{
				return FSharpResult<Unit, ObfuscateScheduleError>.NewError(error.Data0);
			}
			catch (OperationCanceledException)
			{
				throw;
			}
			catch (Exception ex)
			{
				return FSharpResult<Unit, ObfuscateScheduleError>.NewError(ObfuscateScheduleError.NewUnknown(ex));
			}
		}
	}
}
