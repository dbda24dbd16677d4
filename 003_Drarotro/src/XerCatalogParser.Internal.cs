using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Drarotro.Cs;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Drarotro;

/// <summary>The catalogue of XER files: what their <c>Parse*</c> wrappers call.</summary>
public static partial class XerCatalogParser
{
    static readonly HashSet<string> catalogTableNames = new HashSet<string> { "PROJECT", "PROJWBS", "TASK", "TASKPRED" };
    static readonly HashSet<string> catalog2TableNames = new HashSet<string> { "PROJECT", "PROJWBS", "TASK", "TASKPRED", "CALENDAR" };

    /// <summary>The finish of an activity: its actual finish, else its early finish, else its planned finish.</summary>
    static readonly string[] finishFields = { "act_end_date", "early_end_date", "target_end_date" };

    /// <summary>
    /// Returns the exception rather than throwing it, so callers write "throw fail(...)" and the
    /// compiler sees the path end.
    /// </summary>
    static ParseFileCatalogErrorException fail(ParseFileCatalogError error) => new ParseFileCatalogErrorException(error);

    /// <summary>The tables of an XER file that the catalogue reads, with the tasks and relationships of each project.</summary>
    internal sealed class CatalogTables
    {
        internal XerParser.XerTableReader projects, wbs, tasks, preds, calendars;
        internal readonly Dictionary<int, int> projectRows = new Dictionary<int, int>();
        internal readonly Dictionary<int, string> projectNames = new Dictionary<int, string>();
        internal readonly Dictionary<int, List<int>> taskRows = new Dictionary<int, List<int>>();
        internal readonly Dictionary<int, List<PredRelationship>> predRelationships = new Dictionary<int, List<PredRelationship>>();
        /// <summary>The relationships between projects, sorted.</summary>
        internal readonly List<ExternalRel> externalRels = new List<ExternalRel>();

        /// <summary>
        /// A project without tasks gets a fresh empty list, not one stored in taskRows.
        /// </summary>
        internal List<int> tasksOf(int project) => taskRows.TryGetValue(project, out List<int> rows) ? rows : new List<int>();

        internal List<PredRelationship> predsOf(int project) =>
            predRelationships.TryGetValue(project, out List<PredRelationship> preds) ? preds : new List<PredRelationship>();

        internal FSharpValueOption<string> nameOf(int project) =>
            projectNames.TryGetValue(project, out string name) ? FSharpValueOption<string>.NewValueSome(name) : FSharpValueOption<string>.ValueNone;
    }

    /// <summary>
    /// Reads the catalogue's tables of an XER file. A missing file, one that does not open or is no XER file, a missing
    /// PROJECT table and a table without its field line or needed fields raise their <see cref="ParseFileCatalogError"/>.
    /// </summary>
    internal static CatalogTables readCatalogTables(CancellationToken token, Encoding encoding, string file, bool withCalendars)
    {
        Dictionary<string, XerParser.XerTable> tables;
        try
        {
            // Only the named tables are read; CALENDAR is among them only when withCalendars is
            // set.
            tables = XerParser.readTables(token, file, withCalendars ? catalog2TableNames : catalogTableNames);
        }
        catch (FileNotFoundException e)
        {
            throw fail(ParseFileCatalogError.NewFileNotFound(e));
        }
        catch (DirectoryNotFoundException e)
        {
            // A missing folder is reported like a missing file, with the file's path attached.
            throw fail(ParseFileCatalogError.NewFileNotFound(new FileNotFoundException(e.Message, file, e)));
        }
        catch (InvalidDataException)
        {
            throw fail(ParseFileCatalogError.InvalidHeaderLine);
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            throw fail(ParseFileCatalogError.NewFileOpenUnknown(e));
        }
        var t = new CatalogTables();
        // PROJECT is the only required table; every other absent table yields a reader without a
        // table instead of an error.
        t.projects = checkedTable(tables, "PROJECT", encoding, true, IsMissingIndexA.Instance, "proj_id", "proj_short_name");
        t.wbs = checkedTable(tables, "PROJWBS", encoding, false, IsMissingIndexA.Instance, "proj_id", "proj_node_flag", "wbs_name");
        t.tasks = checkedTable(tables, "TASK", encoding, false, IsMissingIndexB.Instance, "task_id", "proj_id", "task_code", "task_name", "task_type");
        t.preds = checkedTable(tables, "TASKPRED", encoding, false, IsMissingIndexC.Instance, "task_id", "pred_task_id", "proj_id", "pred_proj_id", "pred_type");
        // When CALENDAR was not read, it is simply absent here and raises nothing.
        t.calendars = checkedTable(tables, "CALENDAR", encoding, false, IsMissingIndexC.Instance, "clndr_id");
        // If two rows share a proj_id, the later row wins.
        for (int row = 0; row < t.projects.Count; row++)
            t.projectRows[t.projects.Int(row, "proj_id")] = row;
        // A project's name is its root WBS node's name; a project without one gets ValueNone from
        // nameOf.
        for (int row = 0; row < t.wbs.Count; row++)
            if (t.wbs.Flag(row, "proj_node_flag"))
                t.projectNames[t.wbs.Int(row, "proj_id")] = t.wbs.Text(row, "wbs_name");
        for (int row = 0; row < t.tasks.Count; row++)
        {
            int project = t.tasks.Int(row, "proj_id");
            if (!t.taskRows.TryGetValue(project, out List<int> rows))
                t.taskRows[project] = rows = new List<int>();
            rows.Add(row);
        }
        for (int row = 0; row < t.preds.Count; row++)
        {
            token.ThrowIfCancellationRequested();
            int succ = t.preds.Int(row, "task_id"), pred = t.preds.Int(row, "pred_task_id");
            int succProject = t.preds.Int(row, "proj_id"), predProject = t.preds.Int(row, "pred_proj_id");
            // Relationships within one project keep only the two task ids; only those across
            // projects also read the type and dates.
            if (succProject == predProject)
            {
                if (!t.predRelationships.TryGetValue(succProject, out List<PredRelationship> preds))
                    t.predRelationships[succProject] = preds = new List<PredRelationship>();
                preds.Add(new PredRelationship(succ, pred));
            }
            else
            {
                t.externalRels.Add(new ExternalRel(pred, predProject, succ, succProject, XerParser.readRelationshipType(t.preds.Text(row, "pred_type")),
                    t.preds.Date(row, "aref"), t.preds.Date(row, "arls")));
            }
        }
        // Uses ExternalRel's own ordering, so both catalogues see the same order whatever the row
        // order of TASKPRED.
        t.externalRels.Sort();
        return t;
    }

    static XerParser.XerTableReader checkedTable(Dictionary<string, XerParser.XerTable> tables, string name, Encoding encoding, bool required,
        FSharpFunc<KeyValuePair<string, int>, bool> isMissingIndex, params string[] fields)
    {
        if (!tables.TryGetValue(name, out XerParser.XerTable table))
        {
            if (required)
                throw fail(ParseFileCatalogError.NewMissingTable(name));
            return new XerParser.XerTableReader(null, encoding);
        }
        // A table that is present but has no field line is an error even when the table is
        // optional.
        if (table.fieldIndexes.Count == 0)
            throw fail(ParseFileCatalogError.NewTableMissingFieldsLine(name));
        var indexes = new Dictionary<string, int>();
        foreach (string field in fields)
            indexes[field] = table.fieldIndexes.TryGetValue(field, out int index) ? index : -1;
        if (SeqModule.Exists(isMissingIndex, indexes))
            throw fail(ParseFileCatalogError.NewTableIsMissingFields(name));
        return new XerParser.XerTableReader(table, encoding);
    }

    static XerParsingHelpers.ParsedDateTime dateOf(XerParser.XerTableReader table, int row, string field) =>
        XerParsingHelpers.parseDateTimeInternal(table.Entry(row, field));

    static XerParsingHelpers.ParsedDateTime finishOf(XerParser.XerTableReader tasks, int row)
    {
        foreach (string field in finishFields)
        {
            XerParsingHelpers.ParsedDateTime date = dateOf(tasks, row, field);
            // The first non-empty date is returned as it is; callers still check HasValidDateTime.
            if (!date.Equals(XerParsingHelpers.ParsedDateTime.Empty))
                return date;
        }
        return XerParsingHelpers.ParsedDateTime.Empty;
    }

    /// <summary>
    /// Only an exact "N" marks a stub; an empty or other value does not.
    /// </summary>
    static bool isStub(XerParser.XerTableReader projects, int row) => projects.Text(row, "export_flag") == "N";

    internal static FileCatalog parseFileCatalogInternal(CancellationToken token, ActivityIdSet idSet, ActivityStringsSet stringsSet, Encoding encoding, string file)
    {
        CatalogTables t = readCatalogTables(token, encoding, file, false);
        var projects = new List<CatalogProject>();
        int numFailedProjects = 0;
        for (int row = 0; row < t.projects.Count; row++)
        {
            token.ThrowIfCancellationRequested();
            // A project that throws is counted and skipped, so the rest of the file is still
            // catalogued. Cancellation is rethrown rather than counted.
            try
            {
                projects.Add(catalogProject(t, row, idSet, stringsSet, encoding, file));
            }
            catch (Exception e) when (!(e is OperationCanceledException))
            {
                numFailedProjects++;
            }
        }
        return new FileCatalog(projects.ToArray(), numFailedProjects);
    }

    static CatalogProject catalogProject(CatalogTables t, int row, ActivityIdSet idSet, ActivityStringsSet stringsSet, Encoding encoding, string file)
    {
        XerParser.XerTableReader projects = t.projects, tasks = t.tasks;
        int xerId = projects.Int(row, "proj_id");
        List<int> taskRows = t.tasksOf(xerId);
        // Indexed by position in idSet; ids the project lacks stay default, and if two tasks share
        // a code the later row wins.
        var selected = new SelectedActivityDate[idSet.Count];
        foreach (int task in taskRows)
            if (idSet.TryGetIndex(tasks.Text(task, "task_code"), out int k))
                selected[k] = new SelectedActivityDate(tasks.Text(task, "task_name"), finishOf(tasks, task));
        // The number of relationships with each other project
        var numRelationships = new Dictionary<int, int>();
        foreach (ExternalRel r in t.externalRels)
        {
            if (r.predProj != xerId && r.succProj != xerId)
                continue;
            // Cross-project relationships never have the same project at both ends, so other is
            // never xerId.
            int other = r.predProj == xerId ? r.succProj : r.predProj;
            numRelationships[other] = (numRelationships.TryGetValue(other, out int n) ? n : 0) + 1;
        }
        var externals = new List<ExternalProjectInfo>();
        foreach (KeyValuePair<int, int> kv in numRelationships)
        {
            // A project not in this file is named by its numeric id and is never a stub.
            bool inFile = t.projectRows.TryGetValue(kv.Key, out int otherRow);
            externals.Add(new ExternalProjectInfo(inFile ? projects.Text(otherRow, "proj_short_name") : kv.Key.ToString(), inFile && isStub(projects, otherRow), kv.Value));
        }
        ExternalProjectInfo[] externalArray = externals.ToArray();
        // Dictionary order is not fixed, so the array is sorted by ExternalProjectInfo's own
        // ordering.
        Array.Sort(externalArray);
        string origProjectId = projects.Text(row, "orig_proj_id");
        var project = new CatalogProject(xerId, file, projects.Text(row, "proj_short_name"), t.nameOf(xerId), dateOf(projects, row, "last_recalc_date"),
            dateOf(projects, row, "last_recalc_date"), dateOf(projects, row, "plan_start_date"), dateOf(projects, row, "scd_end_date"),
            dateOf(projects, row, "plan_end_date"), isStub(projects, row),
            origProjectId.Length == 0 ? FSharpValueOption<string>.ValueNone : FSharpValueOption<string>.NewValueSome(origProjectId), taskRows.Count,
            lastActivities(tasks, taskRows, t.predsOf(xerId), encoding), selected, externalArray, projects.Date(row, "create_date"));
        // Runs only after the project is built, so a project that throws adds no milestone
        // strings.
        addMilestoneStrings(stringsSet, tasks, taskRows);
        return project;
    }

    /// <summary>
    /// The last activities of a project: of the activities that no activity of the project follows, those that finish
    /// last; an error when the project's relationships loop.
    /// </summary>
    static FSharpResult<CatalogLastActivityInfo[], LastActivitiesError> lastActivities(XerParser.XerTableReader tasks, List<int> taskRows, List<PredRelationship> preds, Encoding encoding)
    {
        var taskIds = new int[taskRows.Count];
        for (int i = 0; i < taskIds.Length; i++)
            taskIds[i] = tasks.Int(taskRows[i], "task_id");
        // A loop becomes this project's CycleDetected result rather than an exception, so the
        // project is still catalogued.
        if (!(findActualLastActivities(taskIds, preds) is ActualLastActivitiesResult.ActualIds ends))
            return FSharpResult<CatalogLastActivityInfo[], LastActivitiesError>.NewError(LastActivitiesError.CycleDetected);
        LastActCandidateStorage storage = newCandidateStorage();
        // Keeps only the ends with the latest finish. For finishes t1 < t2 = t3, t1 is added, then
        // cleared when t2 arrives; t2 and t3 remain.
        DateTime latest = DateTime.MinValue;
        foreach (int i in ends.Item)
        {
            int row = taskRows[i];
            XerParsingHelpers.ParsedDateTime finish = finishOf(tasks, row);
            // Ends without a valid finish are skipped; if none has one, the result is empty.
            if (!finish.HasValidDateTime || finish.DateTime < latest)
                continue;
            if (finish.DateTime > latest)
            {
                clearCandidates(storage);
                latest = finish.DateTime;
            }
            storage.AddCandidate(taskIds[i], tasks.Entry(row, "task_code"), tasks.Entry(row, "task_name"));
        }
        return FSharpResult<CatalogLastActivityInfo[], LastActivitiesError>.NewOk(storage.GetCandidates(latest, encoding));
    }

    static LastActCandidateStorage newCandidateStorage() =>
        new LastActCandidateStorage { bytesArray = new byte[1024], candidates = new List<(int, int, int, int)>() };

    static void clearCandidates(LastActCandidateStorage storage)
    {
        // Resets in place so the byte buffer is reused, not reallocated.
        storage.numBytes = 0;
        storage.candidates.Clear();
    }

    /// <summary>
    /// The positions in <paramref name="taskIds"/> of the activities that no other follows, or CycleDetected when the
    /// relationships among them loop.
    /// </summary>
    internal static ActualLastActivitiesResult findActualLastActivities(int[] taskIds, List<PredRelationship> preds)
    {
        // If task ids repeat, the later position wins.
        var indexes = new Dictionary<int, int>(taskIds.Length);
        for (int i = 0; i < taskIds.Length; i++)
            indexes[taskIds[i]] = i;
        var successors = new List<int>[taskIds.Length];
        var numPreds = new int[taskIds.Length];
        foreach (PredRelationship r in preds)
        {
            // A relationship is kept only when both tasks are in this list. A duplicate adds the
            // successor twice and counts it twice, which keeps the counts in step.
            if (indexes.TryGetValue(r.predTaskId, out int pred) && indexes.TryGetValue(r.taskId, out int succ))
            {
                (successors[pred] ??= new List<int>()).Add(succ);
                numPreds[succ]++;
            }
        }
        try
        {
            checkNoCycle(successors, numPreds);
        }
        catch (CycleDetectedException)
        {
            return ActualLastActivitiesResult.CycleDetected;
        }
        var ends = new List<int>();
        // An end has no successor within the project; successors in other projects do not count,
        // and an unlinked activity is an end.
        for (int i = 0; i < successors.Length; i++)
            if (successors[i] == null)
                ends.Add(i);
        return ActualLastActivitiesResult.NewActualIds(ends.ToArray());
    }

    /// <summary>Sorts the activities topologically; raises <see cref="CycleDetectedException"/> when some are never free of predecessors.</summary>
    static void checkNoCycle(List<int>[] successors, int[] numPreds)
    {
        // Kahn's algorithm. Only the count of sorted activities matters, so the stack's order does
        // not.
        var free = new Stack<int>();
        for (int i = 0; i < numPreds.Length; i++)
            if (numPreds[i] == 0)
                free.Push(i);
        int numSorted = 0;
        while (free.Count > 0)
        {
            int act = free.Pop();
            numSorted++;
            if (successors[act] != null)
                foreach (int succ in successors[act])
                    if (--numPreds[succ] == 0)
                        free.Push(succ);
        }
        // Activities on a loop, or after one, never reach zero predecessors. For 0→1, 1→0 and a
        // free 2, only one is sorted: 1 < 3, so this throws.
        if (numSorted < numPreds.Length)
            throw new CycleDetectedException();
    }

    /// <summary>Adds the milestones of a project's tasks to the set.</summary>
    static void addMilestoneStrings(ActivityStringsSet stringsSet, XerParser.XerTableReader tasks, List<int> taskRows)
    {
        // Called for every project, even one without milestones.
        stringsSet.BeginProject();
        foreach (int row in taskRows)
        {
            ActivityType type = XerParser.readActivityType(tasks.Text(row, "task_type"));
            if (type == ActivityType.StartMilestone || type == ActivityType.FinishMilestone)
                stringsSet.Add(tasks.Text(row, "task_code"), tasks.Text(row, "task_name"));
        }
    }

    /// <summary>Adds the milestones of each project of the file to the set; gives the number of projects.</summary>
    internal static int parseMilestoneStringsInternal(CancellationToken token, ActivityStringsSet stringsSet, Encoding encoding, string file)
    {
        CatalogTables t = readCatalogTables(token, encoding, file, false);
        for (int row = 0; row < t.projects.Count; row++)
            addMilestoneStrings(stringsSet, t.tasks, t.tasksOf(t.projects.Int(row, "proj_id")));
        return t.projects.Count;
    }

    internal static FileCatalog2 parseFileCatalog2Internal(CancellationToken token, ByteStringSet2 activityIds, ByteStringSet2 activityNames,
        ByteStringSet2 activityIdNames, Encoding encoding, string file)
    {
        CatalogTables t = readCatalogTables(token, encoding, file, true);
        // Done once for all projects before the per-project loop, so a failure here aborts the
        // whole file instead of being counted.
        ProcessedTaskTable taskTable = processTaskTable(token, t, activityIds, activityNames, activityIdNames);
        var projects = new List<CatalogProject2>();
        int numFailedProjects = 0;
        for (int row = 0; row < t.projects.Count; row++)
        {
            token.ThrowIfCancellationRequested();
            try
            {
                projects.Add(catalogProject2(t, taskTable, row, file));
            }
            catch (Exception e) when (!(e is OperationCanceledException))
            {
                numFailedProjects++;
            }
        }
        return new FileCatalog2(projects.ToArray(), numFailedProjects);
    }

    /// <summary>
    /// The activities of every project of the file, their ids and names interned in the sets, their id-name pairs
    /// ("id", tab, "name") too; and the id index of each task.
    /// </summary>
    static ProcessedTaskTable processTaskTable(CancellationToken token, CatalogTables t, ByteStringSet2 activityIds, ByteStringSet2 activityNames, ByteStringSet2 activityIdNames)
    {
        XerParser.XerTableReader tasks = t.tasks;
        var table = new ProcessedTaskTable(new Dictionary<int, int>(), new Dictionary<int, ProcessedProjectTasks>());
        // Scratch buffer for "code\tname", reused across tasks. When too small it grows to twice
        // the need: a 10-byte code and 300-byte name need 311 bytes and get 622.
        byte[] idName = new byte[256];
        foreach (KeyValuePair<int, List<int>> kv in t.taskRows)
        {
            token.ThrowIfCancellationRequested();
            var projectTasks = new ProcessedProjectTasks(new List<CatalogActivity2>(), new List<int>());
            foreach (int row in kv.Value)
            {
                ReadOnlySpan<byte> code = tasks.Entry(row, "task_code"), name = tasks.Entry(row, "task_name");
                int idIdx = activityIds.GetOrAdd(code);
                // One map across all projects; a repeated task_id keeps the last row's index.
                table.taskIdToActIdIndex[tasks.Int(row, "task_id")] = idIdx;
                FSharpValueOption<int> calendar = tasks.OptionalInt(row, "clndr_id");
                projectTasks.acts.Add(new CatalogActivity2(idIdx, activityNames.GetOrAdd(name), minutesOf(tasks, row, "restart_date"),
                    minutesOf(tasks, row, "reend_date"), calendar.IsSome ? calendar.Value : -1));
                if (idName.Length < code.Length + 1 + name.Length)
                    idName = new byte[2 * (code.Length + 1 + name.Length)];
                code.CopyTo(idName);
                idName[code.Length] = (byte)'\t';
                name.CopyTo(new Span<byte>(idName, code.Length + 1, name.Length));
                projectTasks.actIdNameIndices.Add(activityIdNames.GetOrAdd(new ReadOnlySpan<byte>(idName, 0, code.Length + 1 + name.Length)));
            }
            table.projectTasks[kv.Key] = projectTasks;
        }
        return table;
    }

    /// <summary>A date as minutes from the catalogue's base date; int.MinValue for none.</summary>
    static int minutesOf(XerParser.XerTableReader tasks, int row, string field)
    {
        XerParsingHelpers.ParsedDateTime date = dateOf(tasks, row, field);
        // Fractional minutes are truncated toward zero, and dates before BaseDate give negative
        // values.
        return date.HasValidDateTime ? (int)(date.DateTime - Startup.XerParser.BaseDate).TotalMinutes : int.MinValue;
    }

    static CatalogProject2 catalogProject2(CatalogTables t, ProcessedTaskTable taskTable, int row, string file)
    {
        XerParser.XerTableReader projects = t.projects;
        int xerId = projects.Int(row, "proj_id");
        // The global and resource calendars and the project's own, by their id in the file
        var calendars = new Dictionary<int, Calendar>();
        for (int c = 0; c < t.calendars.Count; c++)
        {
            FSharpValueOption<int> owner = t.calendars.OptionalInt(c, "proj_id");
            // Calendars without proj_id go to every project; a repeated clndr_id keeps the later
            // row.
            if (owner.IsNone || owner.Value == xerId)
            {
                int id = t.calendars.Int(c, "clndr_id");
                calendars[id] = XerParser.readCalendar(t.calendars, c, id, XerParser.CalendarMode.FullCalendarData);
            }
        }
        // The relationships with each other project: those where the other project's activity is the predecessor, and the successor
        Dictionary<int, int> idIndexes = taskTable.taskIdToActIdIndex;
        // Sorted, so the projects come out in order of their id.
        var byProject = new SortedDictionary<int, (List<CatalogExternalRelationship>, List<CatalogExternalRelationship>)>();
        foreach (ExternalRel r in t.externalRels)
        {
            // The other project holds the predecessor exactly when this project holds the
            // successor.
            bool otherIsPred = r.succProj == xerId;
            if (!otherIsPred && r.predProj != xerId)
                continue;
            int other = otherIsPred ? r.predProj : r.succProj;
            // Relationships naming a task missing from TASK are dropped.
            if (!idIndexes.TryGetValue(r.succId, out int succIdx) || !idIndexes.TryGetValue(r.predId, out int predIdx))
                continue;
            if (!byProject.TryGetValue(other, out var lists))
                byProject[other] = lists = (new List<CatalogExternalRelationship>(), new List<CatalogExternalRelationship>());
            if (otherIsPred)
                lists.Item1.Add(new CatalogExternalRelationship(succIdx, predIdx, r.relType, r.relEarlyFinish, r.relLateStart));
            else
                lists.Item2.Add(new CatalogExternalRelationship(predIdx, succIdx, r.relType, r.relEarlyFinish, r.relLateStart));
        }
        var externals = new List<CatalogExternalProjectRelationships>();
        foreach (var kv in byProject)
            externals.Add(new CatalogExternalProjectRelationships(kv.Key, kv.Value.Item1.ToArray(), kv.Value.Item2.ToArray()));
        // A project without tasks gets empty arrays.
        ProcessedProjectTasks tasks = taskTable.projectTasks.TryGetValue(xerId, out ProcessedProjectTasks found)
            ? found
            : new ProcessedProjectTasks(new List<CatalogActivity2>(), new List<int>());
        return new CatalogProject2(xerId, file, projects.Text(row, "proj_short_name"), t.nameOf(xerId), dateOf(projects, row, "last_recalc_date"),
            dateOf(projects, row, "last_recalc_date"), dateOf(projects, row, "plan_start_date"), dateOf(projects, row, "scd_end_date"),
            dateOf(projects, row, "plan_end_date"), isStub(projects, row), Startup.XerParser.BaseDate, calendars, tasks.acts.ToArray(),
            tasks.actIdNameIndices.ToArray(), externals.ToArray());
    }
}
