/*
 * Rewrites tab-separated table rows for a merged schedule and builds the id maps and issue lists
 * that drive that rewriting. modifyTableRowByteArray is the shared row rewriter: the task,
 * relationship and WBS record builders pass it (field, value) pairs and get back encoded "%R"
 * rows. createCalendarLookup numbers calendars across files and produces the calendar map that
 * writeTaskRecords consumes. writeTaskRecords streams renumbered task rows to the output and
 * returns an old-to-new task key map of the shape getMappedTaskRelationshipValues looks up when
 * relationship rows are remapped. The remaining methods turn field comparison results into issue
 * and error records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da;

public static partial class ScheduleMerge
{
    /// <summary>
    /// Changes named columns in one row. Header and row are split on tabs and their first columns
    /// dropped, so the same index addresses a field name and its value; each pair whose name is in
    /// the header replaces that value, and the row is re-joined behind a "%R" marker.
    /// </summary>
    public static byte[] modifyTableRowByteArray(Encoding encoding, Tuple<string, string>[] newValues, string fieldsLine,
        string valuesLine)
    {
        var fields = fieldsLine.Split("\t");
        var values = valuesLine.Split("\t");
        fields = SeqModule.ToArray(SeqModule.Skip(1, fields));
        values = SeqModule.ToArray(SeqModule.Skip(1, values));

        // resultValues is the same array as values, so each assignment below writes straight into
        // the split row.
        var resultValues = values;

        for (var x = 0; x < newValues.Length; x++)
        {
            var newValue = newValues[x];
            var newTuple = (stringa: newValue.Item2, stringb: newValue.Item1);

            // TryFindIndex returns the first matching header column; a pair whose field name is
            // not in the header is skipped without error.
            var index = Microsoft.FSharp.Collections.ArrayModule.TryFindIndex(
                FuncConvert.FromFunc<string, bool>(y => y == newTuple.stringb), fields);
            if (index == null)
            {
                continue;
            }

            var i = index;
            var MoveGanttSelectionUp = i.Value;
            // When two pairs name the same field, the later one wins because it overwrites in
            // place.
            resultValues[MoveGanttSelectionUp] = newTuple.stringa;
        }

        // Example: header "%F\ta\tb", row "%R\t1\t2" and the pair ("b","9") give fields [a,b],
        // values [1,2], index 1, and the output "%R\t1\t9".
        return encoding.GetBytes("%R" + "\t" + StringModule.Concat("\t", resultValues));
    }

    /// <summary>
    /// Maps a relationship's successor (succProj, succId) and predecessor (predProj, predId)
    /// through taskDict, returning (successor, predecessor) as whatever getValueOrNone yields for
    /// each key.
    /// </summary>
    public static
        Tuple<FSharpValueOption<TaskLookupKey>, FSharpValueOption<TaskLookupKey>> getMappedTaskRelationshipValues(
            Dictionary<TaskLookupKey, TaskLookupKey> taskDict, PredLookupKey predKey)
    {
        var successorTaskId = predKey.succId;
        var predecessorTaskId = predKey.predId;
        var projectId = predKey.succProj;
        var projectPredId = predKey.predProj;

        return new Tuple<FSharpValueOption<TaskLookupKey>, FSharpValueOption<TaskLookupKey>>(
            getValueOrNone((IReadOnlyDictionary<TaskLookupKey, TaskLookupKey>)taskDict,
                new TaskLookupKey(projectId, successorTaskId)), getValueOrNone(
                (IReadOnlyDictionary<TaskLookupKey, TaskLookupKey>)taskDict,
                new TaskLookupKey(projectPredId, predecessorTaskId)));
    }

    /// <summary>
    /// Re-identifies a relationship row. proj_id and pred_proj_id both receive newProjId, so the
    /// relationship lands in the single merged project whatever projects its ends came from.
    /// </summary>
    public static byte[] createNewPredRecord(Encoding encoding, string fields, string predRecord, int taskPredId,
        int newTaskSuccId, int newTaskPredId, int newProjId) => modifyTableRowByteArray(encoding, new[]
    {
        new Tuple<string, string>("task_pred_id", taskPredId.ToString()),
        new Tuple<string, string>("task_id", newTaskSuccId.ToString()),
        new Tuple<string, string>("pred_task_id", newTaskPredId.ToString()),
        new Tuple<string, string>("proj_id", newProjId.ToString()),
        new Tuple<string, string>("pred_proj_id", newProjId.ToString())
    }, fields, predRecord);

    /// <summary>
    /// Returns a name for each WBS key. Records are grouped by name; a name held by one record is
    /// kept, and every record of a shared name gets the name plus its 1-based position in the
    /// group. Example: (k1,"A"), (k2,"B"), (k3,"A") give k1→"A1", k3→"A2", k2→"B".
    /// </summary>
    internal static Dictionary<WbsLookupKey, string>
        makeWbsShortNamesUnique(List<Tuple<WbsLookupKey, string>> wbsRecords, Unit unitVar)
    {
        // Each group becomes (name, member count, members as an F# list), so the loop below can
        // branch on the count without walking the group again.
        var tupleList = SeqModule.ToList(SeqModule.Map(
            FuncConvert.FromFunc<Tuple<string, System.Collections.Generic.IEnumerable<Tuple<WbsLookupKey, string>>>,
                Tuple<string, int, FSharpList<Tuple<WbsLookupKey, string>>>>(tuple2 =>
            {
                var tuple = tuple2;
                var seq = tuple.Item2;
                return new Tuple<string, int, FSharpList<Tuple<WbsLookupKey, string>>>(tuple.Item1,
                    SeqModule.Length(seq), ListModule.OfSeq(seq));
            }), SeqModule.GroupBy(FuncConvert.FromFunc<Tuple<WbsLookupKey, string>, string>(List => List.Item2),
            (System.Collections.Generic.IEnumerable<Tuple<WbsLookupKey, string>>)wbsRecords)));

        var dictionary = new Dictionary<WbsLookupKey, string>();
        var fsharpList = tupleList;
        // An empty F# list is the only list whose TailOrNull is null, so this loop visits each
        // non-empty cell, reading its head and then moving to its tail.
        while (fsharpList.TailOrNull != null)
        {
            var head = fsharpList.HeadOrDefault;
            var str = head.Item1;
            var keyValPairs = head.Item3;

            var wbsElemCount = head.Item2;

            if (wbsElemCount > 1)
            {
                var index = 1;
                var fsharpList2 = keyValPairs;
                while (fsharpList2.TailOrNull != null)
                {
                    var innerHead = fsharpList2.HeadOrDefault;
                    var star = innerHead.Item2;
                    var innerKey = innerHead.Item1;

                    // string + int concatenates, so "A" and 1 become "A1"; Dictionary.Add throws
                    // if the same WBS key appears in two records.
                    dictionary.Add(innerKey, star + index);
                    index++;
                    fsharpList2 = fsharpList2.TailOrNull;
                }
            }
            else
            {
                // A group is never empty, so a count of 1 means exactly one member, and it keeps
                // the unsuffixed name.
                var tuple2 = keyValPairs[0];
                dictionary.Add(tuple2.Item1, str);
            }

            fsharpList = fsharpList.TailOrNull;
        }

        return dictionary;
    }

    /// <summary>
    /// Same grouping and numbering as makeWbsShortNamesUnique: names used once stay as they are,
    /// and each shared name gets a 1-based suffix in group order.
    /// </summary>
    internal static Dictionary<WbsLookupKey, string>
        makeWbsNamesUnique(List<Tuple<WbsLookupKey, string>> wbsRecords, Unit unitVar)
    {
        var tupleList = SeqModule.ToList(SeqModule.Map(
            FuncConvert.FromFunc<Tuple<string, System.Collections.Generic.IEnumerable<Tuple<WbsLookupKey, string>>>,
                Tuple<string, int, FSharpList<Tuple<WbsLookupKey, string>>>>(tuple2 =>
            {
                var tuple = tuple2;
                var seq = tuple.Item2;
                return new Tuple<string, int, FSharpList<Tuple<WbsLookupKey, string>>>(tuple.Item1,
                    SeqModule.Length(seq), ListModule.OfSeq(seq));
            }), SeqModule.GroupBy(FuncConvert.FromFunc<Tuple<WbsLookupKey, string>, string>(List => List.Item2),
            (System.Collections.Generic.IEnumerable<Tuple<WbsLookupKey, string>>)wbsRecords)));

        var dictionary = new Dictionary<WbsLookupKey, string>();
        var fsharpList = tupleList;
        while (fsharpList.TailOrNull != null)
        {
            var head = fsharpList.HeadOrDefault;
            var str = head.Item1;
            var keyValPairs = head.Item3;

            var wbsElemCount = head.Item2;

            if (wbsElemCount > 1)
            {
                var index = 1;
                var fsharpList2 = keyValPairs;
                while (fsharpList2.TailOrNull != null)
                {
                    var innerHead = fsharpList2.HeadOrDefault;
                    var star = innerHead.Item2;
                    var innerKey = innerHead.Item1;

                    dictionary.Add(innerKey, star + index);
                    index++;
                    fsharpList2 = fsharpList2.TailOrNull;
                }
            }
            else
            {
                var tuple2 = keyValPairs[0];
                dictionary.Add(tuple2.Item1, str);
            }

            fsharpList = fsharpList.TailOrNull;
        }

        return dictionary;
    }

    /// <summary>
    /// Rewrites a WBS row for the merged project, setting its id, parent, project, both names and
    /// the node flag.
    /// </summary>
    public static byte[] createNewWbsRecord(Encoding encoding, string fields, string valuesLine, int newWbs,
        int parentValue, int newProjId, string shortName, string wbsName, string nodeValue, string seqNum)
    {
        var tupleArray = new List<Tuple<string, string>>(new[]
        {
            new Tuple<string, string>("proj_id", newProjId.ToString()),
            new Tuple<string, string>("wbs_short_name", shortName),
            new Tuple<string, string>("wbs_name", wbsName),
            new Tuple<string, string>("parent_wbs_id", parentValue.ToString()),
            new Tuple<string, string>("proj_node_flag", nodeValue),
            new Tuple<string, string>("wbs_id", newWbs.ToString())
        });
        // A seqNum of exactly "0" leaves the row's existing seq_num column untouched; any other
        // value replaces it.
        if (!string.Equals(seqNum, "0"))
        {
            tupleArray.Add(new Tuple<string, string>("seq_num", seqNum.ToString()));
        }

        return modifyTableRowByteArray(encoding, SeqModule.ToArray(tupleArray), fields, valuesLine);
    }

    /// <summary>
    /// Writes each task row with a fresh task id, the merged project id, a lineage-tagged task code
    /// and remapped calendar and WBS ids, each row followed by the newline bytes. Returns a map
    /// from (source project, old task id) to (source project, new task id).
    /// </summary>
    public static Dictionary<TaskLookupKey, TaskLookupKey> writeTaskRecords(CancellationToken token, Encoding encoding,
        Dictionary<int, string> shortNames, List<Tuple<TaskLookupFullKey, string>> taskRecords, int newProjectId,
        string fieldLine, FileStream outputFileStream, int startingIdValue,
        Dictionary<CalendarLookupKey, Tuple<string, int>> remapCalIds, Dictionary<(string, int), int> wbsLut)
    {
        var taskLookup = new Dictionary<TaskLookupKey, TaskLookupKey>();

        // Cancellation is checked only here, before any row is written; once the loop starts it
        // runs to the end.
        token.ThrowIfCancellationRequested();

        var activityCodePrefixes = getActivityCodePrefixes(shortNames);

        var newLineBytes = ScheduleMerge.newLineBytes.AsSpan();

        var nextId = startingIdValue;

        foreach (var (valueTuple, newTaskRecord) in taskRecords)
        {
            var oldTaskId = valueTuple.taskId;
            // Example: lineageId 3 and task code "A100" give "[M3] A100".
            var clear = $"[M{valueTuple.lineageId.ToString()}] " + valueTuple.taskCode;
            var oldClndrId = valueTuple.clndrId;
            var projDisc = valueTuple.path;
            var projNum = valueTuple.projectId;

            var calReorderKey = new CalendarLookupKey(projDisc, oldClndrId);

            Tuple<string, int> ch = null;

            // The calendar key is (file path, old calendar id); when createCalendarLookup's map
            // has no entry, the old id is written unchanged.
            var newClndrId = remapCalIds.TryGetValue(calReorderKey, out ch) ? ch.Item2 : oldClndrId;

            var oldWbsId = valueTuple.wbsId;

            // WBS ids are remapped by (file path, old WBS id) in the same way, falling back to the
            // old id.
            var newWbsId = wbsLut.TryGetValue((projDisc, oldWbsId), out var val) ? val * 1 : oldWbsId;

            var newTaskRecords = new[]
            {
                new Tuple<string, string>("task_id", nextId.ToString()),
                new Tuple<string, string>("proj_id", newProjectId.ToString()),
                new Tuple<string, string>("task_code", clear),
                new Tuple<string, string>("clndr_id", newClndrId.ToString()),
                new Tuple<string, string>("wbs_id", newWbsId.ToString())
            };
            // Ids are assigned consecutively in list order: with startingIdValue 1000, three
            // records get 1000, 1001 and 1002.
            var modifyTableRowByteArray = ScheduleMerge.modifyTableRowByteArray(encoding, newTaskRecords, fieldLine,
                newTaskRecord);

            outputFileStream.Write(modifyTableRowByteArray);
            outputFileStream.Write(newLineBytes);

            // Both keys keep the source project id rather than newProjectId, so relationship
            // lookups built from source project ids still match; a repeated (project, task) pair
            // makes Add throw.
            taskLookup.Add(new TaskLookupKey(projNum, oldTaskId), new TaskLookupKey(projNum, nextId));

            nextId++;
        }

        return taskLookup;
    }

    /// <summary>
    /// An input1 of exactly "0" returns input2 as it is; otherwise selectLaterVersion chooses
    /// between the two.
    /// </summary>
    public static string getLatestVersionNumber(string input1, string input2)
    {
        if (string.Equals(input1, "0"))
        {
            return input2;
        }

        return selectLaterVersion(input1, input2, null);
    }


    /// <summary>
    /// Returns the value of the first pair in the dictionary's enumeration order, or null (F# None)
    /// when the dictionary is empty.
    /// </summary>
    public static FSharpOption<b> getFirstValueSafely<a, b>(Dictionary<a, b> d)
    {
        var elem = SeqModule.TryHead(d);
        if (elem is not null)
        {
            return FSharpOption<b>.Some(elem.Value.Value);
        }

        return null;
    }

    /// <summary>
    /// Same as getFirstValueSafely but returns the key of the first enumerated pair.
    /// </summary>
    public static FSharpOption<a> getFirstKeySafely<a, b>(Dictionary<a, b> d)
    {
        var elem = SeqModule.TryHead(d);
        if (elem is not null)
        {
             return FSharpOption<a>.Some(elem.Value.Key);
        }

        return null;
    }

    /// <summary>
    /// Builds a comparison string from a row: each header column not in fldsToIgnore contributes
    /// "\t" plus its value, and empty values contribute nothing. Example: header
    /// "%F\tclndr_id\tname\tdata", row "%R\t5\tStd\tX" and ignoring clndr_id give "\tStd\tX".
    /// </summary>
    public static string getRowExcludingColumns(string row, string fields, string[] fldsToIgnore)
    {
        var fldsAr = SeqModule
            .ToArray(SeqModule.Skip(1, fields.Split("\t")));

        var holdValues = SeqModule
            .ToArray(SeqModule.Skip(1, row.Split("\t")));

        var d = "";

        foreach (var a in fldsAr)
        {
            // The null check sits inside the loop, so a header with no columns after the marker
            // returns "" even when fldsToIgnore is null.
            if (fldsToIgnore == null)
            {
                throw new ArgumentNullException("array");
            }

            var c = false;
            var ignoreIndex = 0;
            while (!c && ignoreIndex < fldsToIgnore.Length)
            {
                c = string.Equals(a, fldsToIgnore[ignoreIndex]);
                ignoreIndex++;
            }

            if (c) continue;

            // The value is read from the first header column with this name, so for a repeated
            // field name the first column's value is used each time.
            var holdIndex = Microsoft.FSharp.Collections.ArrayModule.TryFindIndex(
                FuncConvert.FromFunc<string, bool>(x => x == a), fldsAr);

            var holdVal = holdIndex == null ? "" : holdValues[holdIndex.Value];

            if (string.Equals(holdVal, ""))
            {
                continue;
            }

            d += "\t" + holdVal;
        }

        return d;
    }

    /// <summary>
    /// Numbers calendars for the merged output, keyed by (file path, old calendar id). Numbering
    /// starts at 1; each value is (name, new number), and base calendars with identical content
    /// share one number.
    /// </summary>
    public static Dictionary<CalendarLookupKey, Tuple<string, int>> createCalendarLookup(CancellationToken token,
        mergedSchedule[] collection)
    {
        token.ThrowIfCancellationRequested();

        var CalendarNums = 1;
        // The ref cell is handed to getCalendarRecords for every schedule, and its contents are
        // read below as the calendar header, so they must hold that header by the time the loop
        // runs.
        var CalendarFields = new FSharpRef<string>("");
        var ReorderKey = new Dictionary<CalendarLookupKey, Tuple<string, int>>();

        // A file that holds projects of several data dates gives its calendars to each: each (file, calendar) counts once
        var CalendarRecords = Microsoft.FSharp.Collections.ArrayModule.DistinctBy(
            FuncConvert.FromFunc<Tuple<CalendarFullLookupKey, string>, CalendarLookupKey>(r => new CalendarLookupKey(r.Item1.path, r.Item1.clndrId)),
            Microsoft.FSharp.Collections.ArrayModule.Collect(
            FuncConvert.FromFunc<mergedSchedule, Tuple<CalendarFullLookupKey, string>[]>(schedule =>
                getCalendarRecords(CalendarFields, schedule)), collection));

        // Maps a base calendar's comparison string to the number it was first given.
        var CalendarNumsByContent = new Dictionary<string, int>();

        foreach (var tuple in CalendarRecords)
        {
            var currentCalendar = tuple.Item2;
            var obj = tuple.Item1;
            var calendarProject = obj.path;
            var calendarObjectDataStrNum = obj.clndrId;
            var calendarStr = obj.calName;
            var CAname = obj.clndrType;

            var ReorderKeyAdd = new CalendarLookupKey(calendarProject, calendarObjectDataStrNum);
            // The comparison excludes id, default flag, base id and last change date, so two base
            // calendars that differ only in those columns count as the same calendar.
            if (string.Equals(CAname, "CA_Base"))
            {
                var fldsToIgnore = new[] { "clndr_id", "default_flag", "base_clndr_id", "last_chng_date" };
                var ArraysAreEqual =
                    getRowExcludingColumns(currentCalendar, CalendarFields.contents, fldsToIgnore);

                if (CalendarNumsByContent.TryGetValue(ArraysAreEqual, out var existingNum))
                {
                    // A repeat gets the earlier number with an empty name, so only the first
                    // calendar of each content keeps its name. Example: base content X in file 1 →
                    // ("Std", 1); the same content in file 2 → ("", 1).
                    ReorderKey.Add(ReorderKeyAdd, new Tuple<string, int>("", existingNum));
                }
                else
                {
                    ReorderKey.Add(ReorderKeyAdd, new Tuple<string, int>(calendarStr, CalendarNums));
                    CalendarNumsByContent.Add(ArraysAreEqual, CalendarNums);
                    CalendarNums++;
                }
            }
            else
            {
                // Calendars of any other type are never merged by content; each gets its own
                // number.
                ReorderKey.Add(ReorderKeyAdd, new Tuple<string, int>(calendarStr, CalendarNums));
                CalendarNums++;
            }
        }

        return ReorderKey;
    }

    /// <summary>
    /// Builds one informational Table issue per result, with the message "&lt;table&gt; table, "
    /// followed by the mismatch types joined by ", ". Example: TASK with [A; B] gives "TASK table,
    /// A, B"; an empty mismatch list leaves "TASK table, ".
    /// </summary>
    public static List<mergeIssues> processIssues(string tableName, TableFieldComparisonResult[] filesWithIssue)
    {
        var issuesList = new List<mergeIssues>();
        foreach (var result in filesWithIssue)
        {
            var f1 = ", ";
            var fieldList = result.mismatchType;
            var newMessage =
                StringModule.Concat(f1, SeqModule.Map(
                    FuncConvert.FromFunc<FieldMismatchType, string>(field => field.ToString()), fieldList));

            issuesList.Add(new mergeIssues(result.path, Severity.Inform, issueType.Table,
                (tableName + " table, " + newMessage)));
        }

        return issuesList;
    }

    /// <summary>
    /// Builds one error collection per result, carrying its path and table name and one MergeError
    /// per mismatch type.
    /// </summary>
    public static FileErrorCollection[] processFieldIssue(TableFieldComparisonResult[] issues)
    {
        // A single Fatal, "Red" format instance is shared by every error created below.
        var inform = new ErrorFormat(Severity.Fatal, FSharpOption<string>.Some("Red"));

        if (issues == null)
        {
            throw new ArgumentNullException("array");
        }

        var ar2 = new FileErrorCollection[issues.Length];
        for (var i = 0; i < ar2.Length; i++)
        {
            var issue = issues[i];
            var value = FSharpOption<string>.Some(issue.path);
            var value2 = FSharpOption<string>.Some(issue.tableName);
            var fieldNames = issue.mismatchType;
            ar2[i] = new FileErrorCollection(value, null, value2,
                new List<MergeError>(SeqModule.Map(
                    FuncConvert.FromFunc<FieldMismatchType, MergeError>(fString => new MergeError(fString.ToString(), inform, null)),
                    fieldNames)));
        }

        return ar2;
    }

    /// <summary>
    /// Same message as processIssues but Fatal severity, returned as an array with one entry per
    /// input result.
    /// </summary>
    public static mergeIssues[] processFatalIssue(string tableName, TableFieldComparisonResult[] filesWithIssue)
    {
        if (filesWithIssue == null)
        {
            throw new ArgumentNullException("array");
        }

        var ar2 = new mergeIssues[filesWithIssue.Length];
        for (var i = 0; i < ar2.Length; i++)
        {
            var result = filesWithIssue[i];
            var f = ", ";
            var newMessage =
                StringModule.Concat(f, SeqModule.Map(
                    FuncConvert.FromFunc<FieldMismatchType, string>(field => field.ToString()), result.mismatchType));
            ar2[i] = new mergeIssues(result.path, Severity.Fatal, issueType.Table,
                (tableName + " table, " + newMessage));
        }

        return ar2;
    }

    /// <summary>
    /// True when any result has at least one mismatch type; an empty list gives false.
    /// </summary>
    public static bool isMismatchFound(List<TableFieldComparisonResult> result)
    {
        return SeqModule.Length(SeqModule.Filter(
            FuncConvert.FromFunc<TableFieldComparisonResult, bool>(y => y.mismatchType.Count > 0), result)) > 0;
    }

    /// <summary>
    /// Has three outcomes: Some(empty list) when fld is not in fldNames; null (None) when every
    /// record holds the same value in that column, including when recs is empty; Some(list of (key,
    /// value) pairs) when the values differ. Example: values "1", "1", "2" give two distinct
    /// values, so all three pairs are returned.
    /// </summary>
    public static FSharpOption<List<Tuple<a, string>>> checkFieldForDifferences<a>(string fld, string[] fldNames,
        List<Tuple<a, string>> recs)
    {
        var outerMaybeIndex = Microsoft.FSharp.Collections.ArrayModule.TryFindIndex(
            FuncConvert.FromFunc<string, bool>(x => x == fld), fldNames);

        if (outerMaybeIndex != null)
        {
            var indices = outerMaybeIndex;
            var index = indices.Value;
            var localList = new List<Tuple<a, string>>();
            foreach (var rec2 in recs)
            {
                var recordVal = rec2.Item2;
                var recordKey = rec2.Item1;
                string[] recordStripRedundantField;
                var strArray = recordVal.Split("\t");
                // The leading marker column is dropped so that index lines up with fldNames, which
                // is expected without that column.
                recordStripRedundantField = SeqModule.ToArray(SeqModule.Skip(1, strArray));
                var valueToAppend = recordStripRedundantField[index];
                localList.Add(new Tuple<a, string>(recordKey, valueToAppend));
            }

            if (SeqModule.Length(SeqModule.Distinct(SeqModule.Map(
                    FuncConvert.FromFunc<Tuple<a, string>, string>(eng => eng.Item2), localList))) > 1)
            {
                return FSharpOption<List<Tuple<a, string>>>.Some(localList);
            }

            return null;
        }

        return FSharpOption<List<Tuple<a, string>>>.Some(new List<Tuple<a, string>>());
    }

    /// <summary>
    /// Groups collections by (file path, table name), where option and tuple equality compare by
    /// contents, and keeps the first collection of each group in input order; the errors of later
    /// collections in a group do not appear in the result.
    /// </summary>
    public static List<FileErrorCollection> consolidateErrors(List<FileErrorCollection> collections)
    {
        var consolidatedErrorColleciton = new List<FileErrorCollection>(SeqModule.Map(
            FuncConvert.FromFunc<Tuple<Tuple<FSharpOption<string>, FSharpOption<string>>, IEnumerable<FileErrorCollection>>, FileErrorCollection>(
                eng => SeqModule.Head(eng.Item2)),
            SeqModule.GroupBy(FuncConvert.FromFunc<FileErrorCollection, Tuple<FSharpOption<string>, FSharpOption<string>>>(enh => new Tuple
                    < FSharpOption < string >,
                    FSharpOption < string >> (enh.FilePath, enh.TableName)),
                (System.Collections.Generic.IEnumerable<FileErrorCollection>)collections)));


        return consolidatedErrorColleciton;
    }
}
