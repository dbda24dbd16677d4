using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Drarotro.Cs;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using OfficeOpenXml;
using static Drarotro.XerCatalogParser;
using Tuple = System.Tuple;

namespace Da;

/// <summary>The settings the merge reads.</summary>
public sealed class IConfiguration
{
    public static readonly IConfiguration Default = new IConfiguration();
    public ScheduleMergeSettings ScheduleMerge { get; } = new ScheduleMergeSettings();

    public sealed class ScheduleMergeSettings
    {
        /// <summary>How many .xer files are catalogued against one set of activity strings.</summary>
        public int TargetBucketSize { get; } = 16;
    }
}

public static partial class ScheduleMerge
{
    [Serializable]
    public class ErrorMessageException : Exception
    {
        internal readonly string data0;
        public ErrorMessageException(string data0) { this.data0 = data0; }
        public string Data0 => data0;
        public override string Message => data0;
    }

    /// <summary>A link from a sub-project snapshot to its match in the next data date, with the match's score.</summary>
    public struct ScoredLink<TProject, TScore>
    {
        public TProject project;
        public TScore similarity;
        public ScoredLink(TProject project, TScore similarity) { this.project = project; this.similarity = similarity; }
    }

    /// <summary>A dated, non-stub project of a catalogued .xer, as the lineage search sees it.</summary>
    public sealed class Project
    {
        public int ProjectID { get; }
        public CatalogProject2 CatalogProject { get; }
        public DateTime DataDate { get; }
        public FSharpValueOption<DateTime> PlannedStart { get; }
        public int[] ActivityIdsSorted { get; }
        public int[] NamesSortedByName { get; }
        public bool HasPredecessor { get; set; }
        public FSharpValueOption<ScoredLink<Project, double>> ParentLink { get; set; }
        public double SuccessorSimilarity => ParentLink.IsSome ? ParentLink.Value.similarity : int.MinValue;

        public Project(int projectId, CatalogProject2 catalogProject, DateTime dataDate, FSharpValueOption<DateTime> plannedStart,
            int[] activityIdsSorted, int[] namesSortedByName, bool hasPredecessor, FSharpValueOption<ScoredLink<Project, double>> parentLink)
        {
            ProjectID = projectId;
            CatalogProject = catalogProject;
            DataDate = dataDate;
            PlannedStart = plannedStart;
            ActivityIdsSorted = activityIdsSorted;
            NamesSortedByName = namesSortedByName;
            HasPredecessor = hasPredecessor;
            ParentLink = parentLink;
        }
    }

    /// <summary>The projects that share one data date.</summary>
    public sealed class DataDateBucket
    {
        public DateTime DataDate { get; }
        public Project[] Projects { get; }
        public DataDateBucket(DateTime dataDate, Project[] projects) { DataDate = dataDate; Projects = projects; }
    }

    public sealed partial class FindLineagesResult
    {
        internal Dictionary<DateTime, List<MergeProjectInfo>> _projectsByDataDate;
        internal Dictionary<int, List<MergeLineage>> _lineages;
        internal List<FileErrorCollection> _errors;
        internal System.Tuple<string, ParseFileCatalogError>[] _parseFailures;
        internal System.Tuple<string, FileCatalog2>[] _catalogsWithFailures;
        internal string _reportPath;
        internal List<List<Project>> _lineageProjects;

        public FindLineagesResult(Dictionary<DateTime, List<MergeProjectInfo>> projectsByDataDate, Dictionary<int, List<MergeLineage>> lineages,
            List<FileErrorCollection> errors, System.Tuple<string, ParseFileCatalogError>[] parseFailures, System.Tuple<string, FileCatalog2>[] catalogsWithFailures, string reportPath,
            List<List<Project>> lineageProjects)
        {
            _projectsByDataDate = projectsByDataDate;
            _lineages = lineages;
            _errors = errors;
            _parseFailures = parseFailures;
            _catalogsWithFailures = catalogsWithFailures;
            _reportPath = reportPath;
            _lineageProjects = lineageProjects;
        }

        public Dictionary<DateTime, List<MergeProjectInfo>> projectsByDataDate => _projectsByDataDate;
        public Dictionary<int, List<MergeLineage>> lineages => _lineages;
        public List<FileErrorCollection> errors => _errors;
    }

    public sealed partial class mergedSchedule
    {
        public mergedSchedule(string projectIdString, string projectShortNameString, int projectId, DateTime dataDate, FSharpList<ConstituentEntry> constituents,
            Tuple<List<Tuple<ProjLookupKey, string>>, string> projects, Tuple<List<Tuple<SOLookupKey, string>>, string> schedopRec,
            Tuple<List<Tuple<TaskLookupFullKey, string>>, string> tasks, Tuple<List<Tuple<CalendarFullLookupKey, string>>, string> calendars,
            Tuple<List<Tuple<PredLookupKey, string>>, string> preds, Tuple<List<Tuple<WbsLookupKey, string>>, string> wbs, FileErrorCollection[] errors)
        {
            _projectIdString = projectIdString;
            _projectShortNameString = projectShortNameString;
            _projectId = projectId;
            _dataDate = dataDate;
            _constituents = constituents;
            _projects = projects;
            _schedopRec = schedopRec;
            _tasks = tasks;
            _calendars = calendars;
            _preds = preds;
            _wbs = wbs;
            _errors = errors;
        }

        public int GetHashCode(IEqualityComparer comp) => hashMergedSchedule(comp, this, null);
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public bool Equals(mergedSchedule obj) => obj is not null && equalsMergedSchedule(this, obj, LanguagePrimitives.GenericEqualityComparer, null);
        public bool Equals(object obj, IEqualityComparer comp) => obj is mergedSchedule other && equalsMergedSchedule(this, other, comp, null);
        public override bool Equals(object obj) => obj is mergedSchedule other && Equals(other);
    }

    // ---- record comparison tails and hashes -------------------------------------------------------------------------

    static int cmp(int a, int b) => (a > b ? 1 : 0) - (a < b ? 1 : 0);
    static int combine(int hash, int value) => -1640531527 + (value + ((hash << 6) + (hash >> 2)));
    static int strHash(string s) => s == null ? 0 : s.GetHashCode();

    internal static int compareProjLookupKeyTail(ProjLookupKey @this, ProjLookupKey obj, Unit unitVar)
    {
        int c = string.CompareOrdinal(@this._shortName, obj._shortName);
        if (c == 0) c = DateTime.Compare(@this._projStart, obj._projStart);
        if (c == 0) c = DateTime.Compare(@this._projEnd, obj._projEnd);
        if (c == 0) c = DateTime.Compare(@this._dataDate, obj._dataDate);
        return c != 0 ? c : cmp(@this._scopeLevel, obj._scopeLevel);
    }

    internal static int hashProjLookupKey(IEqualityComparer comp, ProjLookupKey @this, Unit unitVar)
    {
        int h = 0;
        h = combine(h, @this._scopeLevel);
        h = combine(h, @this._dataDate.GetHashCode());
        h = combine(h, @this._projEnd.GetHashCode());
        h = combine(h, @this._projStart.GetHashCode());
        h = combine(h, strHash(@this._shortName));
        h = combine(h, @this._calendarId);
        h = combine(h, @this._projectId);
        return combine(h, strHash(@this._path));
    }

    internal static int comparePredLookupKeyTail(PredLookupKey @this, PredLookupKey obj, Unit unitVar)
    {
        int c = cmp(@this._predId, obj._predId);
        if (c == 0) c = cmp(@this._succProj, obj._succProj);
        if (c == 0) c = cmp(@this._predProj, obj._predProj);
        return c != 0 ? c : cmp((int)@this._relType, (int)obj._relType);
    }

    internal static int compareWbsLookupKeyTail(WbsLookupKey @this, WbsLookupKey obj, int n, Unit unitVar)
    {
        if (n != 0) return n;
        int c = cmp(@this._lineageId, obj._lineageId);
        if (c == 0) c = cmp(@this._origWbsId, obj._origWbsId);
        if (c == 0) c = string.CompareOrdinal(@this._shortName, obj._shortName);
        if (c == 0) c = string.CompareOrdinal(@this._wbsName, obj._wbsName);
        return c != 0 ? c : cmp(@this._parentId, obj._parentId);
    }

    internal static int compareCalendarFullLookupKeyTail(CalendarFullLookupKey @this, CalendarFullLookupKey obj)
    {
        int c = string.CompareOrdinal(@this._calName, obj._calName);
        if (c == 0) c = string.CompareOrdinal(@this._projectId, obj._projectId);
        if (c == 0) c = string.CompareOrdinal(@this._baseClndr, obj._baseClndr);
        if (c == 0) c = @this._lastChange.CompareTo(obj._lastChange);
        return c != 0 ? c : string.CompareOrdinal(@this._clndrType, obj._clndrType);
    }

    internal static int hashCalendarFullLookupKey(IEqualityComparer comp, CalendarFullLookupKey @this)
    {
        int h = 0;
        h = combine(h, strHash(@this._clndrType));
        h = combine(h, @this._lastChange.GetHashCode(comp));
        h = combine(h, strHash(@this._baseClndr));
        h = combine(h, strHash(@this._projectId));
        h = combine(h, strHash(@this._calName));
        h = combine(h, @this._clndrId);
        return combine(h, strHash(@this._path));
    }

    // ---- small helpers ----------------------------------------------------------------------------------------------

    internal static FSharpValueOption<V> getValueOrNone<K, V>(IReadOnlyDictionary<K, V> d, K key) =>
        d.TryGetValue(key, out var v) ? FSharpValueOption<V>.NewValueSome(v) : FSharpValueOption<V>.ValueNone;

    public static string[] getUniqueStrings(string[] input) => input.Distinct().ToArray();

    /// <summary>The later of two dotted version numbers such as "8.2" and "19.12".</summary>
    internal static string selectLaterVersion(string input1, string input2, Unit unitVar)
    {
        static int[] parts(string s) => s.Split('.').Select(p => int.TryParse(p, out var n) ? n : 0).ToArray();
        var a = parts(input1);
        var b = parts(input2);
        for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
        {
            int x = i < a.Length ? a[i] : 0, y = i < b.Length ? b[i] : 0;
            if (x != y) return x > y ? input1 : input2;
        }
        return input1;
    }

    /// <summary>One unique activity code prefix per sub-project, from the sub-projects' short names.</summary>
    internal static Dictionary<int, string> getActivityCodePrefixes(Dictionary<int, string> shortNames) => getUniqueCodes(shortNames, true);

    internal static string[] projectFieldsOfInterestData => Da.StartupCode.ScheduleMerge.ProjectOptionKeys;
    internal static string[] scheduleOptionsFieldsOfInterestData => Da.StartupCode.ScheduleMerge.ScheduleOptionKeys;

    // ---- reading .xer tables ----------------------------------------------------------------------------------------

    /// <summary>A .xer file as its header line and its tables (name to %F line and %R lines).</summary>
    internal sealed class XerTables
    {
        public string Header = "";
        public readonly Dictionary<string, Tuple<string, List<string>>> Tables = new Dictionary<string, Tuple<string, List<string>>>();
        public Tuple<string, List<string>> Table(string name) =>
            Tables.TryGetValue(name, out var t) ? t : new Tuple<string, List<string>>("%F", new List<string>());
    }

    internal static XerTables readXerTables(Encoding encoding, string path)
    {
        var result = new XerTables();
        string current = null;
        foreach (var line0 in File.ReadAllLines(path, encoding))
        {
            var line = line0.TrimEnd('\r');
            if (line.StartsWith("ERMHDR")) result.Header = line;
            else if (line.StartsWith("%T\t")) { current = line.Substring(3).Trim(); result.Tables[current] = new Tuple<string, List<string>>("%F", new List<string>()); }
            else if (line.StartsWith("%F\t") && current != null) result.Tables[current] = new Tuple<string, List<string>>(line, result.Tables[current].Item2);
            else if (line.StartsWith("%R\t") && current != null) result.Tables[current].Item2.Add(line);
        }
        return result;
    }

    static int intField(string fieldsLine, string row, string fld) => int.TryParse(getFieldValueFromRow(fld, fieldsLine, row), out var n) ? n : 0;
    static DateTime dateField(string fieldsLine, string row, string fld) => DateTime.TryParse(getFieldValueFromRow(fld, fieldsLine, row), out var d) ? d : DateTime.MinValue;

    /// <summary>Compares a table's columns in every input file with the columns of all inputs together.</summary>
    internal static List<TableFieldComparisonResult> compareTableFields(CancellationToken token, Dictionary<string, List<MergeInfo>> infiles, Encoding encoding, string tableName)
    {
        token.ThrowIfCancellationRequested();
        var columnsByFile = infiles.Keys.Select(path => new Tuple<string, string[]>(path,
            readXerTables(encoding, path).Table(tableName).Item1.Split('\t').Skip(1).ToArray())).ToList();
        var allColumns = columnsByFile.SelectMany(t => t.Item2).Distinct().ToArray();
        return columnsByFile.Select(t => new TableFieldComparisonResult(t.Item1, tableName, t.Item2,
            allColumns.Where(c => !t.Item2.Contains(c)).Select(FieldMismatchType.NewMissingFields).ToList())).ToList();
    }

    /// <summary>Gathers the records of the sub-project snapshots that make up one merged schedule.</summary>
    internal static FSharpResult<mergedSchedule, FileErrorCollection[]> Process(CancellationToken token, Dictionary<string, List<MergeInfo>> infiles, Encoding encoding,
        int projId, DateTime dataDate, List<FileErrorCollection> outfileResults,
        List<TableFieldComparisonResult> projectFieldComparison, List<TableFieldComparisonResult> taskFieldComparison, List<TableFieldComparisonResult> calendarFieldComparison,
        List<TableFieldComparisonResult> scheduleOptionsFieldComparison, List<TableFieldComparisonResult> taskPredFieldComparison, List<TableFieldComparisonResult> projWbsFieldComparison, Unit unitVar)
    {
        var projects = new List<Tuple<ProjLookupKey, string>>();
        var schedOpts = new List<Tuple<SOLookupKey, string>>();
        var tasks = new List<Tuple<TaskLookupFullKey, string>>();
        var calendars = new List<Tuple<CalendarFullLookupKey, string>>();
        var preds = new List<Tuple<PredLookupKey, string>>();
        var wbs = new List<Tuple<WbsLookupKey, string>>();
        var constituents = new List<ConstituentEntry>();
        string fProj = "%F", fSo = "%F", fTask = "%F", fCal = "%F", fPred = "%F", fWbs = "%F";
        foreach (var kv in infiles)
        {
            token.ThrowIfCancellationRequested();
            var path = kv.Key;
            var xer = readXerTables(encoding, path);
            var (pf, prows) = xer.Table("PROJECT"); if (prows.Count > 0) fProj = pf;
            var (sf, srows) = xer.Table("SCHEDOPTIONS"); if (srows.Count > 0) fSo = sf;
            var (tf, trows) = xer.Table("TASK"); if (trows.Count > 0) fTask = tf;
            var (cf, crows) = xer.Table("CALENDAR"); if (crows.Count > 0) fCal = cf;
            var (rf, rrows) = xer.Table("TASKPRED"); if (rrows.Count > 0) fPred = rf;
            var (wf, wrows) = xer.Table("PROJWBS"); if (wrows.Count > 0) fWbs = wf;
            foreach (var c in crows)
                calendars.Add(new Tuple<CalendarFullLookupKey, string>(new CalendarFullLookupKey(path, intField(cf, c, "clndr_id"), getFieldValueFromRow("clndr_name", cf, c),
                    getFieldValueFromRow("proj_id", cf, c), getFieldValueFromRow("base_clndr_id", cf, c), FSharpValueOption<DateTime>.ValueNone, getFieldValueFromRow("clndr_type", cf, c)), c));
            foreach (var info in kv.Value)
            {
                var id = info.projectId;
                foreach (var p in prows.Where(r => intField(pf, r, "proj_id") == id))
                {
                    var shortName = getFieldValueFromRow("proj_short_name", pf, p);
                    projects.Add(new Tuple<ProjLookupKey, string>(new ProjLookupKey(path, id, intField(pf, p, "clndr_id"), shortName,
                        dateField(pf, p, "plan_start_date"), dateField(pf, p, "scd_end_date"), dataDate, info.lineageId), p));
                    projectNameLookup[new ProjNameLookupKey(path, id)] = shortName;
                    var name = wrows.Where(w => intField(wf, w, "proj_id") == id && getFieldValueFromRow("proj_node_flag", wf, w) == "Y")
                        .Select(w => getFieldValueFromRow("wbs_name", wf, w)).FirstOrDefault() ?? shortName;
                    constituents.Add(new ConstituentEntry(shortName, name, path));
                }
                foreach (var s in srows.Where(r => intField(sf, r, "proj_id") == id))
                    schedOpts.Add(new Tuple<SOLookupKey, string>(new SOLookupKey(path, id, intField(sf, s, "schedoptions_id")), s));
                foreach (var t in trows.Where(r => intField(tf, r, "proj_id") == id))
                    tasks.Add(new Tuple<TaskLookupFullKey, string>(new TaskLookupFullKey(path, id, intField(tf, t, "task_id"), intField(tf, t, "wbs_id"), info.lineageId,
                        getFieldValueFromRow("task_code", tf, t), intField(tf, t, "clndr_id")), t));
                foreach (var r in rrows.Where(r => intField(rf, r, "proj_id") == id))
                    preds.Add(new Tuple<PredLookupKey, string>(new PredLookupKey(path, intField(rf, r, "task_id"), intField(rf, r, "pred_task_id"), id,
                        intField(rf, r, "pred_proj_id"), Drarotro.RelationshipType.FS), r));
                foreach (var w in wrows.Where(r => intField(wf, r, "proj_id") == id))
                    wbs.Add(new Tuple<WbsLookupKey, string>(new WbsLookupKey(path, id, info.lineageId, intField(wf, w, "wbs_id"), getFieldValueFromRow("wbs_short_name", wf, w),
                        getFieldValueFromRow("wbs_name", wf, w), intField(wf, w, "parent_wbs_id")), w));
            }
        }

        // The values that differ between the files of this data date, under the files compared and the table
        var comparedFiles = FSharpOption<string>.Some(string.Join(", ", infiles.Keys));
        var valueErrors = compareProjTableValues(projects, fProj.Split('\t').Skip(1).ToArray());
        if (valueErrors.Count > 0)
            outfileResults.Add(new FileErrorCollection(comparedFiles, FSharpOption<int>.Some(projId), FSharpOption<string>.Some("PROJECT"), valueErrors));
        var soErrors = compareSOTableValues(schedOpts, fSo.Split('\t').Skip(1).ToArray());
        if (soErrors.Count > 0)
            outfileResults.Add(new FileErrorCollection(comparedFiles, FSharpOption<int>.Some(projId), FSharpOption<string>.Some("SCHEDOPTIONS"), soErrors));
        var mergedName = "MERGED-" + dataDate.ToString("yyyyMMdd");
        return FSharpResult<mergedSchedule, FileErrorCollection[]>.NewOk(new mergedSchedule(projId.ToString(), mergedName, projId, dataDate, ListModule.OfSeq(constituents),
            System.Tuple.Create(projects, fProj), System.Tuple.Create(schedOpts, fSo), System.Tuple.Create(tasks, fTask), System.Tuple.Create(calendars, fCal), System.Tuple.Create(preds, fPred), System.Tuple.Create(wbs, fWbs),
            outfileResults.ToArray()));
    }

    // ---- lineages ---------------------------------------------------------------------------------------------------

    /// <summary>Finds, for one project of bucket <paramref name="i"/>, its best name match among the earlier data dates' projects.</summary>
    internal static void probeBucket(DataDateBucket[] poolBuckets, int i, DataDateBucket bucket, FSharpRef<int> totalSkippedBuckets, FSharpRef<int> probeSuccesses, FSharpRef<int> prunes, int index)
    {
        var proj = bucket.Projects[index];
        var best = FSharpValueOption<ScoredLink<Project, double>>.ValueNone;
        double bestScore = BasicSimilarityThreshold;
        for (int j = i - 1; j >= 0; j--)
        {
            foreach (var candidate in poolBuckets[j].Projects)
            {
                var score = nameSimilarityPruned(prunes, bestScore, candidate, proj);
                if (score.IsSome && score.Value > bestScore)
                {
                    bestScore = score.Value;
                    best = FSharpValueOption<ScoredLink<Project, double>>.NewValueSome(new ScoredLink<Project, double>(candidate, score.Value));
                }
            }
            if (bestScore >= StrongSimilarityThreshold) break;
            lock (totalSkippedBuckets) totalSkippedBuckets.contents++;
        }
        if (best.IsSome)
        {
            lock (probeSuccesses) probeSuccesses.contents++;
            proj.ParentLink = best;
        }
    }

    internal static FindLineagesResult findLineagesImpl(CancellationToken token, Encoding encoding, string reportOutputDir, IEnumerable<string> files)
    {
        var paths = files.ToArray();
        var ids = new ByteStringSet2();
        var names = new ByteStringSet2();
        var idNames = new ByteStringSet2();
        var results = paths.Select(path => new Tuple<string, FSharpResult<FileCatalog2, ParseFileCatalogError>>(path,
            ParseFileCatalog2(token, ids, names, idNames, encoding, path))).ToArray();
        var parseFailures = results.Select(r => ParseErrorPicker.@this.Invoke(r)).Where(r => r.IsSome).Select(r => r.Value).ToArray();
        if (parseFailures.Length > 0)
            throw new ErrorMessageException($"Merge failed: \"{Path.GetFileName(parseFailures[0].Item1)}\" could not be read as an .xer file.");
        var catalogsWithFailures = results.Select(r => CatalogWithFailuresPicker.@this.Invoke(r)).Where(r => r.IsSome).Select(r => r.Value).ToArray();
        var usable = results.SelectMany(r => UsableProjects.@this.Invoke(r)).ToArray();
        if (usable.Length == 0)
            throw new ErrorMessageException("Merge failed: no sub-project snapshots with a data date were found in the .xers folder.");
        var projects = usable.Select((p, idx) => ToProject.@this.Invoke(idx, p)).ToArray();

        var buckets = projects.GroupBy(p => ProjectDateKey.@this.Invoke(p)).OrderBy(g => g.Key).Select(g => new DataDateBucket(g.Key, g.ToArray())).ToArray();
        FSharpRef<int> skipped = new FSharpRef<int>(0), successes = new FSharpRef<int>(0), prunes = new FSharpRef<int>(0);
        for (int i = 1; i < buckets.Length; i++)
        {
            token.ThrowIfCancellationRequested();
            var pass = new BucketPass(buckets, skipped, successes, prunes, i, buckets[i]);
            for (int index = 0; index < buckets[i].Projects.Length; index++) pass.Invoke(index);
            // A project continues at most one lineage: the best-scoring successor keeps the link.
            foreach (var g in buckets[i].Projects.Where(p => p.ParentLink.IsSome).GroupBy(p => p.ParentLink.Value.project))
                foreach (var loser in g.OrderByDescending(p => DateAndSuccessorSimilarity.@this.Invoke(p).Item2).Skip(1))
                    loser.ParentLink = FSharpValueOption<ScoredLink<Project, double>>.ValueNone;
            foreach (var p in buckets[i].Projects.Where(p => p.ParentLink.IsSome)) p.ParentLink.Value.project.HasPredecessor = true;
        }

        // Follow the links back from each lineage's last snapshot.
        var lineageOf = new Dictionary<Project, int>();
        var lineageLists = new List<List<Project>>();
        foreach (var p in buckets.SelectMany(b => b.Projects))
        {
            if (p.ParentLink.IsSome && lineageOf.TryGetValue(p.ParentLink.Value.project, out var l))
            {
                lineageOf[p] = l;
                lineageLists[l].Add(p);
            }
            else
            {
                lineageOf[p] = lineageLists.Count;
                lineageLists.Add(new List<Project> { p });
            }
        }

        var byDate = new Dictionary<DateTime, List<MergeProjectInfo>>();
        var lineages = new Dictionary<int, List<MergeLineage>>();
        for (int l = 0; l < lineageLists.Count; l++)
        {
            lineages[l] = lineageLists[l].Select(p => new MergeLineage(p.CatalogProject.ContainingFile, p.CatalogProject.XerId, p.DataDate)).ToList();
            foreach (var p in lineageLists[l])
            {
                if (!byDate.TryGetValue(p.DataDate, out var list)) byDate[p.DataDate] = list = new List<MergeProjectInfo>();
                list.Add(new MergeProjectInfo(p.CatalogProject.ContainingFile, l, p.CatalogProject.XerId));
            }
        }

        var reportPath = Path.Combine(reportOutputDir, "Belrovel", "MergeReport.xlsx");

        var errors = catalogsWithFailures.Select(c => new FileErrorCollection(FSharpOption<string>.Some(c.Item1), null, null, new List<MergeError> {
            new MergeError($"{c.Item2.numFailedProjects} project(s) could not be read or have no data date; they were left out.", new ErrorFormat(Severity.Significant, null), null) })).ToList();
        return new FindLineagesResult(byDate, lineages, errors, parseFailures, catalogsWithFailures, reportPath, lineageLists);
    }

    internal static Tuple<Dictionary<DateTime, List<MergeProjectInfo>>, Dictionary<int, List<MergeLineage>>, List<FileErrorCollection>, List<List<Project>>> toMergeLineageTables(FindLineagesResult r) =>
        new Tuple<Dictionary<DateTime, List<MergeProjectInfo>>, Dictionary<int, List<MergeLineage>>, List<FileErrorCollection>, List<List<Project>>>(r._projectsByDataDate, r._lineages, r._errors, r._lineageProjects);

    internal static Tuple<CalendarFullLookupKey, string>[] getCalendarRecords(FSharpRef<string> calendarFields, mergedSchedule schedule)
    {
        calendarFields.contents = schedule.calendars.Item2;
        return schedule.calendars.Item1.ToArray();
    }

    // ---- OpenXml report ---------------------------------------------------------------------------------------------

    internal static Row mkRow(int row, FSharpList<Cell> cells)
    {
        var r = new Row { RowIndex = (uint)row };
        foreach (var c in cells) r.AppendChild(c);
        return r;
    }

    internal static Cell strCell(string @ref, int styleIdx, string text) =>
        new Cell { CellReference = @ref, StyleIndex = (uint)styleIdx, DataType = CellValues.InlineString, InlineString = new InlineString(new Text(text ?? "")) };

    internal static Column mkCol(int min, int max, double width) =>
        new Column { Min = (uint)min, Max = (uint)max, Width = width, CustomWidth = true };

    internal static void setRowHeight(SheetData sheetData, int row, double height)
    {
        var r = sheetData.Elements<Row>().FirstOrDefault(x => x.RowIndex == (uint)row);
        if (r != null) { r.Height = height; r.CustomHeight = true; }
    }

    /// <summary>Styles by index: 0 plain, 1 title, 2 wrapped text, 3/4 header, 5 bold, 6 group, 7 bold group, 8 date.</summary>
    static Stylesheet mergeReportStyles()
    {
        // Each font names its face and size, which EPPlus measures text with when the lineage sheet is added
        Font font(double size, bool bold) => bold ? new Font(new Bold(), new DocumentFormat.OpenXml.Spreadsheet.FontSize { Val = size }, new FontName { Val = "Calibri" })
            : new Font(new DocumentFormat.OpenXml.Spreadsheet.FontSize { Val = size }, new FontName { Val = "Calibri" });
        var fonts = new Fonts(font(11, false), font(16, true), font(11, true));
        var fills = new Fills(new Fill(new PatternFill { PatternType = PatternValues.None }), new Fill(new PatternFill { PatternType = PatternValues.Gray125 }),
            new Fill(new PatternFill(new ForegroundColor { Rgb = "FFD9D9D9" }) { PatternType = PatternValues.Solid }));
        var borders = new Borders(new Border(), borderWithThickLine("thin", "thin", "thin", "thin"));
        CellFormat fmt(uint font, uint fill, uint border, uint numFmt = 0, bool wrap = false) =>
            new CellFormat { FontId = font, FillId = fill, BorderId = border, NumberFormatId = numFmt, ApplyNumberFormat = numFmt != 0, Alignment = wrap ? new Alignment { WrapText = true, Vertical = VerticalAlignmentValues.Top } : null };
        var formats = new CellFormats(fmt(0, 0, 0), fmt(1, 0, 0), fmt(0, 0, 0, 0, true), fmt(2, 2, 1), fmt(2, 2, 1), fmt(2, 0, 0), fmt(0, 0, 1), fmt(2, 0, 0), fmt(0, 0, 0, 15));
        return new Stylesheet(fonts, fills, borders, formats);
    }

    static void addSheet(WorkbookPart wbPart, Sheets sheets, string name, Action<WorksheetPart> fill)
    {
        var wsPart = wbPart.AddNewPart<WorksheetPart>();
        fill(wsPart);
        sheets.AppendChild(new Sheet { Id = wbPart.GetIdOfPart(wsPart), SheetId = (uint)(sheets.Count() + 1), Name = name });
    }

    /// <summary>Writes the merge report: what was merged (when the merge got that far) and every problem found.</summary>
    public static void createMergeReport(Encoding encoding, string excelFilePath, MergeExcelReport report, FSharpList<FileErrorCollection> errors)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(excelFilePath));
        using var doc = SpreadsheetDocument.Create(excelFilePath, SpreadsheetDocumentType.Workbook);
        var wbPart = doc.AddWorkbookPart();
        wbPart.Workbook = new Workbook();
        wbPart.AddNewPart<WorkbookStylesPart>().Stylesheet = mergeReportStyles();
        var sheets = wbPart.Workbook.AppendChild(new Sheets());
        if (report != null)
        {
            addSheet(wbPart, sheets, "Merge", ws => createMergeSheet(encoding, ws, report));
            addSheet(wbPart, sheets, "Sub-Projects", ws => createSubprojectSheet(encoding, ws, report));
        }
        addSheet(wbPart, sheets, "Issues", ws =>
        {
            var data = new SheetData();
            int row = 2;
            data.AppendChild(mkRow(row, ListModule.OfArray(new[] { strCell(getCellRef(row, 2), 1, "Merge Issues") })));
            row += 2;
            data.AppendChild(mkRow(row, ListModule.OfArray(new[] { strCell(getCellRef(row, 2), 3, "XER path"), strCell(getCellRef(row, 3), 3, "Table"),
                strCell(getCellRef(row, 4), 3, "Severity"), strCell(getCellRef(row, 5), 3, "Issue") })));
            foreach (var e in errors)
                foreach (var er in e.Errors)
                {
                    row++;
                    data.AppendChild(mkRow(row, ListModule.OfArray(new[] { strCell(getCellRef(row, 2), 0, e.FilePath?.Value ?? ""), strCell(getCellRef(row, 3), 0, e.TableName?.Value ?? ""),
                        strCell(getCellRef(row, 4), 0, er.Format.Severity.ToString()), strCell(getCellRef(row, 5), 0, er.Message) })));
                }
            ws.Worksheet = new Worksheet(new Columns(mkCol(2, 2, 56), mkCol(3, 4, 16.71), mkCol(5, 5, 80)), data);
        });
        wbPart.Workbook.Save();
    }

    // ---- the merge job ----------------------------------------------------------------------------------------------

    static void writeLine(FileStream fs, Encoding encoding, string line)
    {
        fs.Write(encoding.GetBytes(line));
        fs.Write(newLineBytes);
    }

    /// <summary>
    /// Merges the sub-project snapshots of the .xers in <paramref name="inputDir"/>: per data date one project that holds every
    /// sub-project's snapshot, written to <paramref name="outputDir"/> as one .xer or one per data date, with the merge report
    /// in outputDir/Belrovel/MergeReport.xlsx. Auto finds the sub-projects by activity names; Manual takes each sub-folder of
    /// inputDir as one sub-project. Throws ErrorMessageException when the merge fails.
    /// </summary>
    public static void mergeSchedules(CancellationToken token, string outputDir, string inputDir, ScheduleMergeOutputMode outputMode, ScheduleMergeMode mergeMode, Encoding encoding)
    {
        Da.StartupCode.ScheduleMerge.FileErrors.Clear();
        Dictionary<DateTime, List<MergeProjectInfo>> byDate;
        Dictionary<int, List<MergeLineage>> lineages;
        List<FileErrorCollection> errors;
        List<List<Project>> lineageProjects = null;
        if (mergeMode.IsAuto)
            (byDate, lineages, errors, lineageProjects) = findLineagesFromCsharpCaller(token, outputDir, inputDir, encoding, null);
        else
        {
            byDate = new Dictionary<DateTime, List<MergeProjectInfo>>();
            lineages = new Dictionary<int, List<MergeLineage>>();
            errors = new List<FileErrorCollection>();
            var folders = Directory.GetDirectories(inputDir).OrderBy(d => d, StringComparer.Ordinal).ToArray();
            if (folders.Length == 0)
                throw new ErrorMessageException("Merge failed: Manual mode takes each sub-folder of the .xers folder as one sub-project, and the folder has no sub-folders.");
            for (int l = 0; l < folders.Length; l++)
            {
                var (folderDates, folderLineages, folderErrors, _) = findLineagesFromCsharpCaller(token, outputDir, folders[l], encoding, null);
                errors.AddRange(folderErrors);
                lineages[l] = folderLineages.Values.SelectMany(x => x).ToList();
                foreach (var kv in folderDates)
                {
                    if (!byDate.TryGetValue(kv.Key, out var list)) byDate[kv.Key] = list = new List<MergeProjectInfo>();
                    list.AddRange(kv.Value.Select(m => new MergeProjectInfo(m.containingFile, l, m.xerId)));
                }
            }
        }

        var merged = new List<mergedSchedule>();
        int projId = 1;
        foreach (var kv in byDate.OrderBy(kv => kv.Key))
        {
            var infiles = kv.Value.GroupBy(m => m.containingFile).ToDictionary(g => g.Key, g => g.Select(m => new MergeInfo(m.xerId, m.lineageId, kv.Key)).ToList());
            var result = consolidateTables(token, infiles, encoding, projId++, kv.Key);
            if (result.IsError) handleFatalError(encoding, outputDir, errors.Concat(result.ErrorValue).ToArray());
            errors.AddRange(result.ResultValue.errors);
            merged.Add(result.ResultValue);
        }

        var outputs = outputMode.IsByDataDate ? merged.Select(m => new[] { m }).ToList() : new List<mergedSchedule[]> { merged.ToArray() };
        var outputXers = new List<OutputMergedXer>();
        foreach (var group in outputs)
        {
            var outPath = Path.Combine(outputDir, getMergedFileName(group[0].dataDate, outputMode));
            writeMergedXer(token, encoding, outPath, group);
            outputXers.Add(new OutputMergedXer(outPath, ListModule.OfSeq(group.Select(m => new MergedProjectInfo(m.projectShortNameString, m.projectShortNameString, m.dataDate, m.constituents)))));
        }

        var subProjects = lineages.OrderBy(kv => kv.Key).Select(kv => new SubProjectInfo(kv.Key + 1, ListModule.OfSeq(kv.Value.Select(l =>
        {
            var proj = merged.SelectMany(m => m.projects.Item1).First(p => p.Item1.path == l.path && p.Item1.projectId == l.xerId && p.Item1.dataDate == l.dataDate).Item1;
            var c = merged.SelectMany(m => m.constituents).First(x => x.XERPath == l.path && x.OriginalProjectId == proj.shortName);
            return new SubProjectEntry(l.path, c.OriginalProjectId, c.OriginalProjectName, l.dataDate);
        }))));
        var report = new MergeExcelReport(ListModule.OfSeq(outputXers), ListModule.OfSeq(subProjects), mergeMode, outputMode, inputDir);
        var reportPath = Path.Combine(outputDir, "Belrovel", "MergeReport.xlsx");
        createMergeReport(encoding, reportPath, report, ListModule.OfSeq(consolidateErrors(errors)));
        // In Auto mode the report also shows the lineages found by name similarity and data date
        if (lineageProjects != null)
        {
            using var package = new ExcelPackage(new FileInfo(reportPath));
            exportLineages(lineageProjects, package.Workbook.Worksheets.Add("Lineages"), byDate);
            package.Save();
        }
    }

    /// <summary>Writes merged schedules as the projects of one .xer, with ids renumbered so that they are unique in the file.</summary>
    internal static void writeMergedXer(CancellationToken token, Encoding encoding, string outPath, mergedSchedule[] schedules)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(outPath));
        var header = readXerTables(encoding, schedules[0].projects.Item1[0].Item1.path).Header;
        using var fs = new FileStream(outPath, FileMode.Create, FileAccess.Write);
        writeLine(fs, encoding, header);
        var calLookup = createCalendarLookup(token, schedules);
        var first = schedules[0];

        writeLine(fs, encoding, "%T\tPROJECT");
        writeLine(fs, encoding, first.projects.Item2);
        foreach (var m in schedules)
        {
            var (key, row) = m.projects.Item1[0];
            var newClndr = calLookup.TryGetValue(new CalendarLookupKey(key.path, key.calendarId), out var c) ? c.Item2 : key.calendarId;
            // The merged schedule finishes with its latest-finishing constituent
            var finish = getFieldValueFromRow("scd_end_date", m.projects.Item2, m.projects.Item1.MaxBy(p => p.Item1.projEnd).Item2);
            fs.Write(modifyTableRowByteArray(encoding, new[] { Tuple.Create("proj_id", m.projectId.ToString()), Tuple.Create("proj_short_name", m.projectShortNameString),
                Tuple.Create("clndr_id", newClndr.ToString()), Tuple.Create("last_recalc_date", m.dataDate.ToString("yyyy-MM-dd HH:mm")), Tuple.Create("scd_end_date", finish) }, first.projects.Item2, row));
            fs.Write(newLineBytes);
        }

        writeLine(fs, encoding, "%T\tCALENDAR");
        writeLine(fs, encoding, first.calendars.Item2);
        foreach (var (calKey, row) in schedules.SelectMany(m => m.calendars.Item1))
            if (calLookup.TryGetValue(new CalendarLookupKey(calKey.path, calKey.clndrId), out var c) && c.Item1 != "")
            {
                fs.Write(modifyTableRowByteArray(encoding, new[] { Tuple.Create("clndr_id", c.Item2.ToString()), Tuple.Create("proj_id", ""), Tuple.Create("base_clndr_id", "") },
                    first.calendars.Item2, row));
                fs.Write(newLineBytes);
                c = Tuple.Create("", c.Item2);
                calLookup[new CalendarLookupKey(calKey.path, calKey.clndrId)] = c;
            }

        if (first.schedopRec.Item1.Count > 0)
        {
            writeLine(fs, encoding, "%T\tSCHEDOPTIONS");
            writeLine(fs, encoding, first.schedopRec.Item2);
            foreach (var m in schedules.Where(m => m.schedopRec.Item1.Count > 0))
            {
                fs.Write(modifyTableRowByteArray(encoding, new[] { Tuple.Create("schedoptions_id", m.projectId.ToString()), Tuple.Create("proj_id", m.projectId.ToString()) },
                    first.schedopRec.Item2, m.schedopRec.Item1[0].Item2));
                fs.Write(newLineBytes);
            }
        }

        // Each merged project gets a root WBS node; each sub-project's tree hangs under it, its ids looked up within its own file.
        var wbsLuts = new Dictionary<int, Dictionary<(string, int), int>>();
        int nextWbs = 1;
        writeLine(fs, encoding, "%T\tPROJWBS");
        writeLine(fs, encoding, first.wbs.Item2);
        foreach (var m in schedules)
        {
            var lut = wbsLuts[m.projectId] = new Dictionary<(string, int), int>();
            var rootId = nextWbs++;
            var template = m.wbs.Item1[0].Item2;
            fs.Write(createNewWbsRecord(encoding, first.wbs.Item2, template, rootId, 0, m.projectId, m.projectShortNameString, m.projectShortNameString, "Y", "0"));
            fs.Write(newLineBytes);
            foreach (var (key, _) in m.wbs.Item1) lut[(key.path, key.origWbsId)] = nextWbs++;
            foreach (var (key, row) in m.wbs.Item1)
            {
                var isNode = getFieldValueFromRow("proj_node_flag", first.wbs.Item2, row) == "Y";
                var parent = isNode || !lut.TryGetValue((key.path, key.parentId), out var p) ? rootId : p;
                fs.Write(createNewWbsRecord(encoding, first.wbs.Item2, row, lut[(key.path, key.origWbsId)], parent, m.projectId, key.shortName, key.wbsName, "N",
                    getFieldValueFromRow("seq_num", first.wbs.Item2, row)));
                fs.Write(newLineBytes);
            }
        }

        int nextTask = 1;
        var taskLuts = new Dictionary<int, Dictionary<TaskLookupKey, TaskLookupKey>>();
        writeLine(fs, encoding, "%T\tTASK");
        writeLine(fs, encoding, first.tasks.Item2);
        foreach (var m in schedules)
        {
            var shortNames = m.projects.Item1.GroupBy(p => p.Item1.scopeLevel).ToDictionary(g => g.Key, g => g.First().Item1.shortName);
            taskLuts[m.projectId] = writeTaskRecords(token, encoding, shortNames, m.tasks.Item1, m.projectId, first.tasks.Item2, fs, nextTask, calLookup, wbsLuts[m.projectId]);
            nextTask += m.tasks.Item1.Count;
        }

        int nextPred = 1;
        writeLine(fs, encoding, "%T\tTASKPRED");
        writeLine(fs, encoding, first.preds.Item2);
        foreach (var m in schedules)
            foreach (var (key, row) in m.preds.Item1)
            {
                var (succ, pred) = getMappedTaskRelationshipValues(taskLuts[m.projectId], key);
                if (succ.IsNone || pred.IsNone) continue;
                fs.Write(createNewPredRecord(encoding, first.preds.Item2, row, nextPred++, succ.Value.taskId, pred.Value.taskId, m.projectId));
                fs.Write(newLineBytes);
            }
        writeLine(fs, encoding, "%E");
    }
}
