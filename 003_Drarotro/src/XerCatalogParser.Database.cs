using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Dapper;
using Drarotro.Cs;
using Microsoft.Data.SqlClient;
using Microsoft.FSharp.Core;

namespace Drarotro;

/// <summary>The catalogue read from a P6 database (SQL Server) instead of an XER file.</summary>
public static partial class XerCatalogParser
{
    // P6 keeps deleted rows until its cleanup runs, marked by delete_session_id; EPS nodes are PROJECT rows with project_flag N
    const string projectsSql =
        "SELECT proj_id, proj_short_name, orig_proj_id, last_recalc_date, plan_start_date, plan_end_date, scd_end_date, create_date " +
        "FROM PROJECT WHERE project_flag = 'Y' AND delete_session_id IS NULL";
    const string projectNamesSql = "SELECT proj_id, wbs_name FROM PROJWBS WHERE proj_node_flag = 'Y' AND delete_session_id IS NULL";
    const string taskCountsSql = "SELECT proj_id, COUNT(*) AS total FROM TASK WHERE delete_session_id IS NULL GROUP BY proj_id";
    const string predsSql = "SELECT task_id, pred_task_id FROM TASKPRED WHERE proj_id = pred_proj_id AND delete_session_id IS NULL";
    const string externalCountsSql =
        "SELECT pred_proj_id, proj_id, COUNT(*) AS total FROM TASKPRED WHERE proj_id <> pred_proj_id AND delete_session_id IS NULL " +
        "GROUP BY pred_proj_id, proj_id";
    const string lastActCandidatesSql =
        "SELECT proj_id, task_id, task_code, task_name, COALESCE(act_end_date, early_end_date, target_end_date) AS last_task_date " +
        "FROM TASK WHERE delete_session_id IS NULL";

    /// <summary>
    /// The catalogue of the projects of a P6 database, as <see cref="parseFileCatalogInternal"/> gives it for a file.
    /// The rows carry no activity type, so no milestones go to <paramref name="stringsSet"/>; the dates of the chosen
    /// activities are their finishes.
    /// </summary>
    internal static FileCatalog parseDatabaseCatalogInternal(CancellationToken token, ActivityIdSet idSet, ActivityStringsSet stringsSet, string connString)
    {
        using var connection = new SqlConnection(connString);
        connection.Open();
        List<T> query<T>(string sql) => connection.Query<T>(new CommandDefinition(sql, cancellationToken: token)).ToList();
        List<ProjectTableRow> projectRows = query<ProjectTableRow>(projectsSql);
        Dictionary<int, string> names = query<WbsTableRow>(projectNamesSql).GroupBy(r => r.proj_id).ToDictionary(g => g.Key, g => g.First().wbs_name);
        Dictionary<int, int> taskCounts = query<TaskCountRow>(taskCountsSql).ToDictionary(r => r.proj_id, r => r.total);
        List<ExternalRelCountRow> externalCounts = query<ExternalRelCountRow>(externalCountsSql);
        Dictionary<int, List<LastActCandidateRow>> tasksByProject = query<LastActCandidateRow>(lastActCandidatesSql)
            .GroupBy(r => r.proj_id).ToDictionary(g => g.Key, g => g.ToList());
        var taskProjects = new Dictionary<int, int>();
        foreach (KeyValuePair<int, List<LastActCandidateRow>> kv in tasksByProject)
            foreach (LastActCandidateRow task in kv.Value)
                taskProjects[task.task_id] = kv.Key;
        var predsByProject = new Dictionary<int, List<PredRelationship>>();
        foreach (TaskPredRow pred in query<TaskPredRow>(predsSql))
        {
            if (!taskProjects.TryGetValue(pred.task_id, out int project))
                continue;
            if (!predsByProject.TryGetValue(project, out List<PredRelationship> preds))
                predsByProject[project] = preds = new List<PredRelationship>();
            preds.Add(new PredRelationship(pred.task_id, pred.pred_task_id));
        }
        Dictionary<int, string> shortNames = projectRows.ToDictionary(r => r.proj_id, r => r.proj_short_name);

        var projects = new List<CatalogProject>();
        foreach (ProjectTableRow p in projectRows)
        {
            token.ThrowIfCancellationRequested();
            List<LastActCandidateRow> tasks = tasksByProject.TryGetValue(p.proj_id, out List<LastActCandidateRow> found) ? found : new List<LastActCandidateRow>();
            var selected = new SelectedActivityDate[idSet.Count];
            foreach (LastActCandidateRow task in tasks)
                if (idSet.TryGetIndex(task.task_code, out int k))
                    selected[k] = new SelectedActivityDate(task.task_name, toParsedDateTime(task.last_task_date));
            var numRelationships = new Dictionary<int, int>();
            foreach (ExternalRelCountRow c in externalCounts)
            {
                if (c.proj_id != p.proj_id && c.pred_proj_id != p.proj_id)
                    continue;
                int other = c.proj_id == p.proj_id ? c.pred_proj_id : c.proj_id;
                numRelationships[other] = (numRelationships.TryGetValue(other, out int n) ? n : 0) + c.total;
            }
            ExternalProjectInfo[] externals = numRelationships
                .Select(kv => new ExternalProjectInfo(shortNames.TryGetValue(kv.Key, out string code) ? code : kv.Key.ToString(), false, kv.Value))
                .OrderBy(e => e).ToArray();
            projects.Add(new CatalogProject(p.proj_id, connection.Database, p.proj_short_name,
                names.TryGetValue(p.proj_id, out string name) ? FSharpValueOption<string>.NewValueSome(name) : FSharpValueOption<string>.ValueNone,
                toParsedDateTime(p.last_recalc_date), toParsedDateTime(p.last_recalc_date), toParsedDateTime(p.plan_start_date),
                toParsedDateTime(p.scd_end_date), toParsedDateTime(p.plan_end_date), false,
                p.orig_proj_id.HasValue ? FSharpValueOption<string>.NewValueSome(p.orig_proj_id.Value.ToString()) : FSharpValueOption<string>.ValueNone,
                taskCounts.TryGetValue(p.proj_id, out int numActivities) ? numActivities : 0,
                databaseLastActivities(tasks, predsByProject.TryGetValue(p.proj_id, out List<PredRelationship> preds) ? preds : new List<PredRelationship>()),
                selected, externals,
                p.create_date.HasValue ? FSharpValueOption<DateTime>.NewValueSome(p.create_date.Value) : FSharpValueOption<DateTime>.ValueNone));
        }
        return new FileCatalog(projects.ToArray(), 0);
    }

    /// <summary>The last activities of a project of the database, as <see cref="lastActivities"/> finds them in a file.</summary>
    static FSharpResult<CatalogLastActivityInfo[], LastActivitiesError> databaseLastActivities(List<LastActCandidateRow> tasks, List<PredRelationship> preds)
    {
        if (!(findActualLastActivities(tasks.Select(t => t.task_id).ToArray(), preds) is ActualLastActivitiesResult.ActualIds ends))
            return FSharpResult<CatalogLastActivityInfo[], LastActivitiesError>.NewError(LastActivitiesError.CycleDetected);
        LastActCandidateStorage storage = newCandidateStorage();
        DateTime latest = DateTime.MinValue;
        foreach (int i in ends.Item)
        {
            LastActCandidateRow task = tasks[i];
            if (task.last_task_date < latest)
                continue;
            if (task.last_task_date > latest)
            {
                clearCandidates(storage);
                latest = task.last_task_date;
            }
            storage.AddCandidate(task.task_id, Encoding.UTF8.GetBytes(task.task_code), Encoding.UTF8.GetBytes(task.task_name));
        }
        return FSharpResult<CatalogLastActivityInfo[], LastActivitiesError>.NewOk(storage.GetCandidates(latest, Encoding.UTF8));
    }
}
