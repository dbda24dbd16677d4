/*
 * Shared helpers for merging schedule files. raiseError records a fatal message in a process-wide
 * error list held by the startup class, then throws an exception that carries every error recorded
 * so far. The mergedSchedule, WBS and task lookup key types get their hashing, equality and
 * ordering here, built from one shift-and-add combining step applied field by field. Text helpers
 * read and build tab-separated lines whose first token is a record marker such as "%F". Other
 * helpers rename duplicate codes and name the output file.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Da
{
  public static partial class ScheduleMerge
  {
    /// <summary>
    /// This is the same list instance on every read, so errors from all raiseError calls in the
    /// process build up here and are never cleared in this file.
    /// </summary>
    public static List<ScheduleMerge.FileErrorCollection> raisedErrors
    {
      get
      {
        return Da.StartupCode.ScheduleMerge.FileErrors;
      }
    }

    /// <summary>
    /// Never returns normally, so the generic return type lets a call stand in any expression
    /// position. Each call adds one FileErrorCollection holding a single message and then throws.
    /// </summary>
    public static A raiseError<A>(ScheduleMerge.MergeScheduleError error, FSharpOption<string> fileOption, FSharpOption<string> tableOption)
    {
      // Every message raised here shares this fatal, red-formatted log setting.
      ScheduleMerge.ErrorFormat log = new ScheduleMerge.ErrorFormat(ScheduleMerge.Severity.Fatal, FSharpOption<string>.Some("Red"));
      // Tags 0 to 6 carry no data and map to fixed messages. Any other tag adds nothing but still
      // reaches the throw below.
      switch (error.Tag)
      {
        case 0:
            ScheduleMerge.raisedErrors.Add(new ScheduleMerge.FileErrorCollection(fileOption, null, tableOption, new List<ScheduleMerge.MergeError>((IEnumerable<ScheduleMerge.MergeError>) new ScheduleMerge.MergeError[1]{ new ScheduleMerge.MergeError("Input file not found", log, null)})));
          break;
        case 1:
            ScheduleMerge.raisedErrors.Add(new ScheduleMerge.FileErrorCollection(fileOption, null, tableOption, new List<ScheduleMerge.MergeError>((IEnumerable<ScheduleMerge.MergeError>) new ScheduleMerge.MergeError[1]{ new ScheduleMerge.MergeError("Unable to open input file", log, null)})));
          break;
        case 2:
            ScheduleMerge.raisedErrors.Add(new ScheduleMerge.FileErrorCollection(fileOption, null, tableOption, new List<ScheduleMerge.MergeError>((IEnumerable<ScheduleMerge.MergeError>) new ScheduleMerge.MergeError[1]{ new ScheduleMerge.MergeError("Unable to create output file", log, null)})));
          break;
        case 3:
            ScheduleMerge.raisedErrors.Add(new ScheduleMerge.FileErrorCollection(fileOption, null, tableOption, new List<ScheduleMerge.MergeError>((IEnumerable<ScheduleMerge.MergeError>) new ScheduleMerge.MergeError[1]{ new ScheduleMerge.MergeError("Invalid header line - check that the input files are .XER files", log, null) })));
            break;
        case 4:
            ScheduleMerge.raisedErrors.Add(new ScheduleMerge.FileErrorCollection(fileOption, null, tableOption, new List<ScheduleMerge.MergeError>((IEnumerable<ScheduleMerge.MergeError>) new ScheduleMerge.MergeError[1]{ new ScheduleMerge.MergeError("Table missing", log, null) })));
            break;
        case 5:
            ScheduleMerge.raisedErrors.Add(new ScheduleMerge.FileErrorCollection(fileOption, null, tableOption, new List<ScheduleMerge.MergeError>((IEnumerable<ScheduleMerge.MergeError>) new ScheduleMerge.MergeError[1]{ new ScheduleMerge.MergeError("Field mismatch", log, null)})));
            break;
        case 6:
            ScheduleMerge.raisedErrors.Add(new ScheduleMerge.FileErrorCollection(fileOption, null, tableOption, new List<ScheduleMerge.MergeError>((IEnumerable<ScheduleMerge.MergeError>) new ScheduleMerge.MergeError[1]{ new ScheduleMerge.MergeError("External tasks found", log, null) })));
            break;
        case 7:
            // Only tag 7 carries data: the wrapped exception, whose Message is appended to the
            // text.
            Exception item = ((ScheduleMerge.MergeScheduleError.Unknown) error).item;
            ScheduleMerge.raisedErrors.Add(new ScheduleMerge.FileErrorCollection(fileOption, null, tableOption, new List<ScheduleMerge.MergeError>((IEnumerable<ScheduleMerge.MergeError>) new ScheduleMerge.MergeError[1]{ new ScheduleMerge.MergeError("Unknown Error - " + item.Message, log, null) })));
          break;
      }
      // The exception gets an F# list built from the whole shared list, so it also includes errors
      // raised by earlier calls.
      throw new ScheduleMerge.MergeScheduleErrorException(SeqModule.ToList<ScheduleMerge.FileErrorCollection>((IEnumerable<ScheduleMerge.FileErrorCollection>) ScheduleMerge.raisedErrors));
    }

    /// <summary>
    /// Folds the fields in a fixed order through combine, starting from 0. Reordering the lines
    /// changes every hash value.
    /// </summary>
    internal static int hashMergedSchedule(IEqualityComparer comp, ScheduleMerge.mergedSchedule @this, Unit unitVar)
    {
      // Adds the constant, the new value and a shifted mix of the running hash. For example,
      // combine(0, 5) = -1640531527 + 5 + 0 = -1640531522.
      int combine(int current, int value) => -1640531527 + (value + ((current << 6) + (current >> 2)));
      // A null string hashes to 0, so null and absent names collide without throwing.
      int stringHash(string s) => s == null ? 0 : s.GetHashCode();
      // A table is a row list plus a string. The list hash is multiplied by 33 (shift by 5 plus
      // itself) and XORed with the string's hash.
      int tableHash<K>(Tuple<List<Tuple<K, string>>, string> table)
      {
        int listHash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<List<Tuple<K, string>>>(comp, table.Item1);
        return ((listHash << 5) + listHash) ^ stringHash(table.Item2);
      }

      int hash = 0;
      hash = combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ScheduleMerge.FileErrorCollection[]>(comp, @this._errors));
      hash = combine(hash, tableHash(@this._wbs));
      hash = combine(hash, tableHash(@this._preds));
      hash = combine(hash, tableHash(@this._calendars));
      hash = combine(hash, tableHash(@this._tasks));
      hash = combine(hash, tableHash(@this._schedopRec));
      hash = combine(hash, tableHash(@this._projects));
      // Constituents use their own comparer-aware hash rather than the generic intrinsic.
      hash = combine(hash, @this._constituents.GetHashCode(comp));
      hash = combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, @this._dataDate));
      hash = combine(hash, @this._projectId);
      hash = combine(hash, stringHash(@this._projectShortNameString));
      hash = combine(hash, stringHash(@this._projectIdString));
      return hash;
    }

    /// <summary>
    /// Compares the calendar, predecessor and WBS tables and then the error arrays, stopping at the
    /// first mismatch. It is the tail of equalsMergedSchedule.
    /// </summary>
    internal static bool equalsMergedScheduleTables(ScheduleMerge.mergedSchedule @this, ScheduleMerge.mergedSchedule obj, IEqualityComparer comp, Unit unitVar)
    {
      bool tableEquals<K>(Tuple<List<Tuple<K, string>>, string> x, Tuple<List<Tuple<K, string>>, string> y)
      {
        // Row lists use the supplied comparer. The string part uses ordinal string.Equals, which
        // treats two nulls as equal.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<List<Tuple<K, string>>>(comp, x.Item1, y.Item1) && string.Equals(x.Item2, y.Item2);
      }

      if (!tableEquals(@this._calendars, obj._calendars))
        return false;
      if (!tableEquals(@this._preds, obj._preds))
        return false;
      if (!tableEquals(@this._wbs, obj._wbs))
        return false;
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ScheduleMerge.FileErrorCollection[]>(comp, @this._errors, obj._errors);
    }

    /// <summary>
    /// Checks the project, schedule-option and task tables first, then hands the remaining tables
    /// and errors to equalsMergedScheduleTables. Together they cover six tables plus errors.
    /// </summary>
    internal static bool equalsMergedSchedule(ScheduleMerge.mergedSchedule @this, ScheduleMerge.mergedSchedule obj, IEqualityComparer comp, Unit unitVar)
    {
      bool tableEquals<K>(Tuple<List<Tuple<K, string>>, string> x, Tuple<List<Tuple<K, string>>, string> y)
      {
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<List<Tuple<K, string>>>(comp, x.Item1, y.Item1) && string.Equals(x.Item2, y.Item2);
      }

      if (!tableEquals(@this._projects, obj._projects))
        return false;
      if (!tableEquals(@this._schedopRec, obj._schedopRec))
        return false;
      if (!tableEquals(@this._tasks, obj._tasks))
        return false;
      return ScheduleMerge.equalsMergedScheduleTables(@this, obj, comp, null);
    }

    /// <summary>
    /// Returns the shared byte array from the startup class, not a copy, so writes to it are seen
    /// by every caller.
    /// </summary>
    public static byte[] newLineBytes
    {
      get
      {
        return Da.StartupCode.ScheduleMerge.NewLineBytes;
      }
    }

    public static IDictionary<string, string> fldNameLookup
    {
      get
      {
        return Da.StartupCode.ScheduleMerge.OptionDisplayNames;
      }
    }

    public static Dictionary<ScheduleMerge.ProjNameLookupKey, string> projectNameLookup
    {
      get
      {
        return Da.StartupCode.ScheduleMerge.ProjectNameLookup;
      }
    }

    /// <summary>
    /// Finds columnName in the field line and returns the value at the same position in the value
    /// line, or "" when the column is absent. Example: fields "%F\ttask_id\ttask_code", values
    /// "%R\t12\tA100", column "task_code" gives index 1 and returns "A100".
    /// </summary>
    public static string getColumnValueFromRow(Encoding encoding, string columnName, string fieldsLine, string valuesLine)
    {
      // Skip(1) drops the leading record marker from both lines, so the indexes of the two arrays
      // line up.
      string[] array1 = ((IEnumerable<string>) fieldsLine.Split(new string[1]{ "\t" }, StringSplitOptions.None)).Skip<string>(1).ToArray<string>();
      string[] array2 = ((IEnumerable<string>) valuesLine.Split(new string[1]{ "\t" }, StringSplitOptions.None)).Skip<string>(1).ToArray<string>();
      int index = Array.FindIndex<string>(array1, _ => columnName == _);
      if (index < 0)
        return "";
      // Throws if the value line has fewer fields than the column's position.
      return array2[index];
    }

    public static string getMergedFileName(DateTime dataDate, ScheduleMerge.ScheduleMergeOutputMode mode)
    {
      ScheduleMerge.ScheduleMergeOutputMode byDataDate = ScheduleMerge.ScheduleMergeOutputMode.ByDataDate;
      // Only ByDataDate adds the data date, formatted as day, abbreviated month and two-digit year
      // using the current culture's month names. Every other mode returns the fixed name.
      return mode.Equals((object) byDataDate, (IEqualityComparer) LanguagePrimitives.GenericEqualityComparer) ? "Merged Schedule (DD = " + dataDate.ToString("dd-MMM-yy") + ").xer" : "Merged Schedule.xer";
    }

    /// <summary>
    /// Groups keys by code value. A code shared by several keys gets a running suffix starting at
    /// 1, while a code held by a single key is kept as is. Example: {k1:"A", k2:"A", k3:"B"} with
    /// addDash gives k1:"A-1", k2:"A-2", k3:"B"; without the dash it gives "A1" and "A2".
    /// </summary>
    internal static Dictionary<a, string> makeCodesUnique<a>(Dictionary<a, string> input, bool addDash, Unit unitVar)
    {
      // GroupBy keeps groups, and keys inside each group, in the dictionary's enumeration order,
      // so the suffix numbering follows that order.
      FSharpList<Tuple<string, int, FSharpList<KeyValuePair<a, string>>>> tupleList = SeqModule.ToList<Tuple<string, int, FSharpList<KeyValuePair<a, string>>>>(input.GroupBy<KeyValuePair<a, string>, string>(pair => pair.Value).Select<IGrouping<string, KeyValuePair<a, string>>, Tuple<string, int, FSharpList<KeyValuePair<a, string>>>>(group => new Tuple<string, int, FSharpList<KeyValuePair<a, string>>>(group.Key, group.Count<KeyValuePair<a, string>>(), SeqModule.ToList<KeyValuePair<a, string>>(group))));
      Dictionary<a, string> dictionary = new Dictionary<a, string>();
      FSharpList<Tuple<string, int, FSharpList<KeyValuePair<a, string>>>> fsharpList = tupleList;
      // Walks the F# list by cell. The loop runs while the current cell has a tail, processes the
      // head, then moves on, so an empty list is skipped and every element is visited once.
      for (FSharpList<Tuple<string, int, FSharpList<KeyValuePair<a, string>>>> tupleOrDefault = fsharpList.TailOrNull;
        tupleOrDefault != null;
        tupleOrDefault = tupleOrDefault.TailOrNull)
      {
        Tuple<string, int, FSharpList<KeyValuePair<a, string>>> headOrDefault1 = fsharpList.HeadOrDefault;
        string g = headOrDefault1.Item1;
        FSharpList<KeyValuePair<a, string>> fsharpList1 = headOrDefault1.Item3;
        int x = headOrDefault1.Item2;
        // Each group has at least one member, so the else branch can safely read index 0.
        if (x > 1)
        {
          int num = 1;
          FSharpList<KeyValuePair<a, string>> fsharpList2 = fsharpList1;
          // Same cell walk over the group's members. num counts members, giving suffixes 1, 2, 3
          // and so on.
          for (FSharpList<KeyValuePair<a, string>> keyValuePairOrDefault = fsharpList2.TailOrNull;
            keyValuePairOrDefault != null;
            keyValuePairOrDefault = keyValuePairOrDefault.TailOrNull)
          {
            KeyValuePair<a, string> headOrDefault2 = fsharpList2.HeadOrDefault;
            a key = headOrDefault2.Key;
            string s = headOrDefault2.Value;
            string k;
            if (addDash)
                k = s + "-" + num.ToString();
            else
                k = s + num.ToString();
            // Keys come from the input dictionary and so are already distinct, which lets Add
            // succeed for every key.
            dictionary.Add(key, k);
            ++num;
            fsharpList2 = keyValuePairOrDefault;
          }
        }
        else
          dictionary.Add(fsharpList1[0].Key, g);
        fsharpList = tupleOrDefault;
      }
      return dictionary;
    }

    /// <summary>
    /// Returns a fresh dictionary in both branches, so callers can change the result without
    /// touching the input.
    /// </summary>
    public static Dictionary<a, string> getUniqueCodes<a>(Dictionary<a, string> input, bool addDash)
    {
      string[] uniqueStrings = ScheduleMerge.getUniqueStrings(input.Values.ToArray<string>());
      // When getUniqueStrings yields as many strings as there are entries, the pairs are copied
      // unchanged. Otherwise the duplicate codes are renumbered.
      if (input.Count == uniqueStrings.Length)
      {
        Dictionary<a, string> dictionary = new Dictionary<a, string>();
        foreach (KeyValuePair<a, string> keyValuePair in input)
          dictionary.Add(keyValuePair.Key, keyValuePair.Value);
        return dictionary;
      }
      return ScheduleMerge.makeCodesUnique<a>(input, addDash, (Unit) null);
    }

    public static string createFieldLineFromColumns(string[] columns)
    {
      // Builds the field line that getColumnValueFromRow reads back. For example, ["a","b"] gives
      // "%F\ta\tb".
      return "%F\t" + string.Join("\t", (IEnumerable<string>) columns);
    }

    public static string createFieldLineFromCompareResult(List<ScheduleMerge.TableFieldComparisonResult> compareResult)
    {
      // Only the first result's columns are used. An empty list makes Seq.head throw.
      string[] fieldsComprehension = SeqModule.Head<ScheduleMerge.TableFieldComparisonResult>((IEnumerable<ScheduleMerge.TableFieldComparisonResult>) compareResult.ToArray<ScheduleMerge.TableFieldComparisonResult>()).columns;
      return "%F\t" + string.Join("\t", (IEnumerable<string>) fieldsComprehension);
    }

    public static int countEntriesInListBeginningWith(List<string> inList, string test)
    {
      // StartsWith(string) compares using the current culture, and a null entry in the list
      // throws.
      return inList.Count<string>(s => s.StartsWith(test));
    }

    internal static int hashWbsLookupKey(ScheduleMerge.WbsLookupKey @this, Unit unitVar)
    {
      int num1 = 0;
      // Uses the same chain as combine in hashMergedSchedule, over parent id, WBS name, short
      // name, original id, lineage id, project id and path in that order. Null strings contribute
      // 0.
      int num2 = -1640531527 + (@this._parentId + ((num1 << 6) + (num1 >> 2)));
      string str1 = @this._wbsName;
      int num3;
      if (str1 == null)
        num3 = 0;
      else
        num3 = str1.GetHashCode();
      int num4 = -1640531527 + (num3 + ((num2 << 6) + (num2 >> 2)));
      string str2 = @this._shortName;
      int num5;
      if (str2 == null)
        num5 = 0;
      else
        num5 = ((object) str2).GetHashCode();
      int num6 = -1640531527 + (num5 + ((num4 << 6) + (num4 >> 2)));
      int num7 = -1640531527 + (@this._origWbsId + ((num6 << 6) + (num6 >> 2)));
      int num8 = -1640531527 + (@this._lineageId + ((num7 << 6) + (num7 >> 2)));
      int num9 = -1640531527 + (@this._projId + ((num8 << 6) + (num8 >> 2)));
      string str3 = @this._path;
      int num10;
      if (str3 == null)
        num10 = 0;
      else
        num10 = str3.GetHashCode();
      return -1640531527 + (num10 + ((num9 << 6) + (num9 >> 2)));
    }

    /// <summary>
    /// A positive n is returned unchanged. Otherwise the keys are ordered by WBS id, then lineage
    /// id, then task code, then calendar id. The integer steps yield -1, 0 or 1.
    /// </summary>
    internal static int compareTaskLookupFullKeyWithComparer(ScheduleMerge.TaskLookupFullKey @this, ScheduleMerge.TaskLookupFullKey obj, int n, Unit unitVar)
    {
      if (n > 0)
        return n;
      int num1 = @this._wbsId;
      int ejj1 = obj._wbsId;
      int num2 = num1 > ejj1 ? 1 : 0;
      int num3 = num1 < ejj1 ? 1 : 0;
      int num4 = num2 - num3;
      if (num4 < 0)
        return num4;
      if (num4 > 0)
        return num4;
      int ejj2 = @this._lineageId;
      int ejj3 = obj._lineageId;
      int num5 = ejj2 > ejj3 ? 1 : 0;
      int num6 = ejj2 < ejj3 ? 1 : 0;
      int num7 = num5 - num6;
      if (num7 < 0)
        return num7;
      if (num7 > 0)
        return num7;
      string ejl1 = @this._taskCode;
      string ejl2 = obj._taskCode;
      // Ordinal comparison can return any magnitude, so callers should test only the sign.
      int num8 = string.CompareOrdinal(ejl1, ejl2);
      if (num8 < 0)
        return num8;
      if (num8 > 0)
        return num8;
      int num9 = @this._clndrId;
      int _clndrId = obj._clndrId;
      int num10 = num9 > _clndrId ? 1 : 0;
      int num11 = num9 < _clndrId ? 1 : 0;
      return num10 - num11;
    }

    /// <summary>
    /// Same ordering as compareTaskLookupFullKeyWithComparer, field for field.
    /// </summary>
    internal static int compareTaskLookupFullKey(ScheduleMerge.TaskLookupFullKey @this, ScheduleMerge.TaskLookupFullKey objTemp, int n, Unit unitVar)
    {
      if (n > 0)
        return n;
      int num1 = @this._wbsId;
      int ejj1 = objTemp._wbsId;
      int num2 = num1 > ejj1 ? 1 : 0;
      int num3 = num1 < ejj1 ? 1 : 0;
      int num4 = num2 - num3;
      if (num4 < 0)
        return num4;
      if (num4 > 0)
        return num4;
      int ejj2 = @this._lineageId;
      int ejj3 = objTemp._lineageId;
      int num5 = ejj2 > ejj3 ? 1 : 0;
      int num6 = ejj2 < ejj3 ? 1 : 0;
      int num7 = num5 - num6;
      if (num7 < 0)
        return num7;
      if (num7 > 0)
        return num7;
      string ejl1 = @this._taskCode;
      string ejl2 = objTemp._taskCode;
      int num8 = string.CompareOrdinal(ejl1, ejl2);
      if (num8 < 0)
        return num8;
      if (num8 > 0)
        return num8;
      int num9 = @this._clndrId;
      int _clndrId = objTemp._clndrId;
      int num10 = num9 > _clndrId ? 1 : 0;
      int num11 = num9 < _clndrId ? 1 : 0;
      return num10 - num11;
    }

    /// <summary>
    /// Hashes calendar id, task code, lineage id, WBS id, task id, project id and path, in that
    /// order, with the same combining step. Null strings contribute 0.
    /// </summary>
    internal static int hashTaskLookupFullKey(ScheduleMerge.TaskLookupFullKey @this, Unit unitVar)
    {
      int num1 = 0;
      int num2 = -1640531527 + (@this._clndrId + ((num1 << 6) + (num1 >> 2)));
      string str1 = @this._taskCode;
      int num3;
      if (str1 == null)
        num3 = 0;
      else
        num3 = str1.GetHashCode();
      int num4 = -1640531527 + (num3 + ((num2 << 6) + (num2 >> 2)));
      int num5 = -1640531527 + (@this._lineageId + ((num4 << 6) + (num4 >> 2)));
      int num6 = -1640531527 + (@this._wbsId + ((num5 << 6) + (num5 >> 2)));
      int num7 = -1640531527 + (@this._taskId + ((num6 << 6) + (num6 >> 2)));
      int num8 = -1640531527 + (@this._projectId + ((num7 << 6) + (num7 >> 2)));
      string str2 = @this._path;
      int num9;
      if (str2 == null)
        num9 = 0;
      else
        num9 = ((object) str2).GetHashCode();
      return -1640531527 + (num9 + ((num8 << 6) + (num8 >> 2)));
    }
  }
}
