using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Drarotro.Scheduling;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Drarotro;

/// <summary>Reads Primavera P6 XER exports: the projects a file holds, and the schedule of one of them.</summary>
public static partial class XerParser
{
    static readonly HashSet<string> projectTables = new HashSet<string> { "PROJECT", "PROJWBS" };

    static FileNotFoundException fileNotFound(string path) => new FileNotFoundException($"Could not find file '{path}'.", path);

    /// <summary>The projects of the file: those it exports, and the stubs of other projects that it holds for relationships.</summary>
    public static FSharpResult<XerFileProjects, ParseProjectInfosError> ParseProjectInfos(FSharpValueOption<Encoding> encoding, string path)
    {
        if (!File.Exists(path))
            return FSharpResult<XerFileProjects, ParseProjectInfosError>.NewError(ParseProjectInfosError.NewFileNotFound(fileNotFound(path)));
        try
        {
            Encoding fileEncoding = chooseEncoding(encoding, path);
            Dictionary<string, XerTable> tables = readTables(CancellationToken.None, path, projectTables);
            var normal = new List<ProjectInfo>();
            var stubs = new List<ProjectInfo>();
            XerTableReader projects = table(tables, "PROJECT", fileEncoding);
            XerTableReader wbs = table(tables, "PROJWBS", fileEncoding);
            for (int row = 0; row < projects.Count; row++)
            {
                ProjectInfo info = readProjectInfo(projects, wbs, row, path, fileEncoding);
                (info.IsExternalStub ? stubs : normal).Add(info);
            }
            return FSharpResult<XerFileProjects, ParseProjectInfosError>.NewOk(new XerFileProjects(normal.ToArray(), stubs.ToArray()));
        }
        catch (FileNotFoundException e)
        {
            return FSharpResult<XerFileProjects, ParseProjectInfosError>.NewError(ParseProjectInfosError.NewFileNotFound(e));
        }
        catch (Exception e)
        {
            return FSharpResult<XerFileProjects, ParseProjectInfosError>.NewError(ParseProjectInfosError.NewUnknown(e));
        }
    }

    static ProjectInfo readProjectInfo(XerTableReader projects, XerTableReader wbs, int row, string path, Encoding encoding)
    {
        int xerId = projects.Int(row, "proj_id");
        string shortName = projects.Text(row, "proj_short_name");
        string name = shortName;
        for (int w = 0; w < wbs.Count; w++)
            if (wbs.Flag(w, "proj_node_flag") && wbs.Int(w, "proj_id") == xerId)
                name = wbs.Text(w, "wbs_name");
        CriticalPathType criticalPathType = projects.Text(row, "critical_path_type") == "CT_DrivPath"
            ? CriticalPathType.LongestPath
            : CriticalPathType.NewTotalFloatMinutesAtMost(projects.Minutes(row, "critical_drtn_hr_cnt"));
        FSharpValueOption<DateTime> dataDate = projects.Date(row, "last_recalc_date");
        return new ProjectInfo(xerId, path, encoding, shortName, name, dataDate, dataDate, projects.Date(row, "plan_start_date"),
            projects.Date(row, "scd_end_date"), projects.Date(row, "plan_end_date"), projects.OptionalInt(row, "clndr_id"), criticalPathType,
            projects.Text(row, "export_flag") == "N", false);
    }

    /// <summary>
    /// Reads the schedule of one project of its file: activities, relationships (those with other projects apart),
    /// calendars, WBS, activity codes and, as the options ask, P6's calculated fields.
    /// </summary>
    public static FSharpResult<Output, ParseScheduleError> ParseSchedule(CancellationToken token, FSharpValueOption<Encoding> encoding, Options options, ProjectInfo projectInfo)
    {
        string path = projectInfo.ContainingFile;
        if (!File.Exists(path))
            return FSharpResult<Output, ParseScheduleError>.NewError(ParseScheduleError.NewFileNotFound(fileNotFound(path)));
        try
        {
            Encoding fileEncoding = chooseEncoding(encoding, path);
            Dictionary<string, XerTable> tables = readTables(token, path, null);
            return FSharpResult<Output, ParseScheduleError>.NewOk(readSchedule(token, tables, fileEncoding, options, projectInfo));
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (FileNotFoundException e)
        {
            return FSharpResult<Output, ParseScheduleError>.NewError(ParseScheduleError.NewFileNotFound(e));
        }
        catch (BadCalendarDataException e)
        {
            return FSharpResult<Output, ParseScheduleError>.NewError(ParseScheduleError.NewBadCalendarData(e.calendarName, e.InnerException));
        }
        catch (Exception e)
        {
            return FSharpResult<Output, ParseScheduleError>.NewError(ParseScheduleError.NewUnknown(e));
        }
    }

    static Output readSchedule(CancellationToken token, Dictionary<string, XerTable> tables, Encoding encoding, Options options, ProjectInfo projectInfo)
    {
        int projectXerId = projectInfo.XerId;
        XerTableReader projects = table(tables, "PROJECT", encoding);
        XerTableReader calendarTable = table(tables, "CALENDAR", encoding);
        XerTableReader wbsTable = table(tables, "PROJWBS", encoding);
        XerTableReader tasks = table(tables, "TASK", encoding);
        XerTableReader preds = table(tables, "TASKPRED", encoding);

        // Projects, by their index in the file
        var projectIndexes = new Dictionary<int, int>();
        int projectRow = -1;
        for (int row = 0; row < projects.Count; row++)
        {
            projectIndexes[projects.Int(row, "proj_id")] = row;
            if (projects.Int(row, "proj_id") == projectXerId) projectRow = row;
        }
        if (projectRow < 0)
            throw new InvalidDataException($"The file holds no project {projectXerId}.");

        // Calendars: the global and resource ones, and the project's own
        var calendars = new List<Calendar>();
        var calendarIndexes = new Dictionary<int, int>();
        for (int row = 0; row < calendarTable.Count; row++)
        {
            FSharpValueOption<int> calendarProject = calendarTable.OptionalInt(row, "proj_id");
            if (calendarProject.IsSome && calendarProject.Value != projectXerId) continue;
            calendarIndexes[calendarTable.Int(row, "clndr_id")] = calendars.Count;
            calendars.Add(readCalendar(calendarTable, row, calendars.Count, options.calendarMode));
        }
        for (int i = 0; i < calendars.Count; i++)
        {
            // base_clndr_id names the file's calendar id: point it at the calendar's index
            Calendar c = calendars[i];
            if (c.BaseCalendarId.IsSome)
                calendars[i] = new Calendar(c.Id, c.CalendarType, calendarIndexes.TryGetValue(c.BaseCalendarId.Value, out int b) ? FSharpValueOption<int>.NewValueSome(b) : FSharpValueOption<int>.ValueNone,
                    c.IsDefault, c.Name, c.ConversionFactors, c.StandardShifts, c.Exceptions);
        }
        int defaultCalendar = projectInfo.DefaultCalendarXerId.IsSome && calendarIndexes.TryGetValue(projectInfo.DefaultCalendarXerId.Value, out int dc) ? dc : 0;

        // WBS
        var wbsIndexes = new Dictionary<int, int>();
        var wbsRows = new List<int>();
        for (int row = 0; row < wbsTable.Count; row++)
        {
            if (wbsTable.Int(row, "proj_id") != projectXerId) continue;
            wbsIndexes[wbsTable.Int(row, "wbs_id")] = wbsRows.Count;
            wbsRows.Add(row);
        }
        var wbsNodes = new WbsNode[wbsRows.Count];
        int wbsRoot = 0;
        for (int i = 0; i < wbsRows.Count; i++)
        {
            int row = wbsRows[i];
            FSharpValueOption<int> parent = wbsTable.OptionalInt(row, "parent_wbs_id");
            if (wbsTable.Flag(row, "proj_node_flag")) wbsRoot = i;
            wbsNodes[i] = new WbsNode(i, projectXerId,
                parent.IsSome && wbsIndexes.TryGetValue(parent.Value, out int p) ? FSharpValueOption<int>.NewValueSome(p) : FSharpValueOption<int>.ValueNone,
                wbsTable.Text(row, "wbs_short_name"), wbsTable.Text(row, "wbs_name"), wbsTable.OptionalInt(row, "seq_num").IsSome ? wbsTable.Int(row, "seq_num") : 0);
        }

        // Activities: this project's tasks; every task of the file by id, for the relationships with other projects
        var taskRowsById = new Dictionary<int, int>();
        var activityIndexes = new Dictionary<int, int>();
        var activityRows = new List<int>();
        for (int row = 0; row < tasks.Count; row++)
        {
            int taskId = tasks.Int(row, "task_id");
            taskRowsById[taskId] = row;
            if (tasks.Int(row, "proj_id") != projectXerId) continue;
            activityIndexes[taskId] = activityRows.Count;
            activityRows.Add(row);
        }
        int numActivities = activityRows.Count;
        var activities = new Activity[numActivities];
        var calculatedFields = new ActivityCalculatedFields[numActivities];
        var calculatedDates = new ActivityCalculatedStartAndFinishDates[numActivities];
        int numResourceDependent = 0;
        for (int i = 0; i < numActivities; i++)
        {
            token.ThrowIfCancellationRequested();
            int row = activityRows[i];
            ActivityType type = readActivityType(tasks.Text(row, "task_type"));
            if (type == ActivityType.ResourceDependent)
            {
                numResourceDependent++;
                if (options.convertResourceDependentActivities) type = ActivityType.TaskDependent;
            }
            FSharpValueOption<int> calendarXerId = tasks.OptionalInt(row, "clndr_id");
            FSharpValueOption<int> wbsXerId = tasks.OptionalInt(row, "wbs_id");
            activities[i] = new Activity(i, tasks.Int(row, "task_id"),
                calendarXerId.IsSome && calendarIndexes.TryGetValue(calendarXerId.Value, out int c) ? c : defaultCalendar,
                wbsXerId.IsSome && wbsIndexes.TryGetValue(wbsXerId.Value, out int w) ? w : wbsRoot,
                tasks.Text(row, "task_code"), tasks.Text(row, "task_name"), type, readConstraint(tasks, row),
                readPercentCompleteType(tasks.Text(row, "complete_pct_type")), tasks.Minutes(row, "remain_drtn_hr_cnt"),
                tasks.Minutes(row, "target_drtn_hr_cnt"), tasks.Double(row, "phys_complete_pct", 0.0),
                tasks.Date(row, "target_start_date"), tasks.Date(row, "target_end_date"), tasks.Date(row, "act_start_date"),
                tasks.Date(row, "act_end_date"), tasks.Date(row, "expect_end_date"), tasks.Date(row, "external_early_start_date"),
                tasks.Date(row, "external_late_end_date"), (tasks.Date(row, "suspend_date"), tasks.Date(row, "resume_date")),
                tasks.Date(row, "reend_date"));
            readCalculatedFields(tasks, row, options.calculatedFields, out calculatedFields[i], out calculatedDates[i]);
        }

        // Relationships
        var predecessors = new List<Relationship>[numActivities];
        var successors = new List<Relationship>[numActivities];
        for (int i = 0; i < numActivities; i++)
        {
            predecessors[i] = new List<Relationship>();
            successors[i] = new List<Relationship>();
        }
        var externalPredecessors = new Dictionary<int, List<ExternalRelationship>>();
        var externalSuccessors = new Dictionary<int, List<ExternalRelationship>>();
        int numRelationships = 0;
        for (int row = 0; row < preds.Count; row++)
        {
            bool hasSucc = activityIndexes.TryGetValue(preds.Int(row, "task_id"), out int succ);
            bool hasPred = activityIndexes.TryGetValue(preds.Int(row, "pred_task_id"), out int pred);
            RelationshipType type = readRelationshipType(preds.Text(row, "pred_type"));
            int lag = preds.Minutes(row, "lag_hr_cnt");
            if (hasSucc && hasPred)
            {
                var relationship = new Relationship(numRelationships++, pred, succ, type, lag);
                predecessors[succ].Add(relationship);
                successors[pred].Add(relationship);
            }
            else if (hasSucc)
            {
                addExternal(externalPredecessors, succ, readExternal(tasks, taskRowsById, projects, projectIndexes, preds.Int(row, "pred_task_id"),
                    preds.OptionalInt(row, "pred_proj_id"), succ, type, lag, activities[succ].CalendarId));
            }
            else if (hasPred)
            {
                addExternal(externalSuccessors, pred, readExternal(tasks, taskRowsById, projects, projectIndexes, preds.Int(row, "task_id"),
                    preds.OptionalInt(row, "proj_id"), pred, type, lag, activities[pred].CalendarId));
            }
        }

        var resourceCounts = new int[numActivities];
        XerTableReader assignments = table(tables, "TASKRSRC", encoding);
        for (int row = 0; row < assignments.Count; row++)
            if (activityIndexes.TryGetValue(assignments.Int(row, "task_id"), out int a))
                resourceCounts[a]++;

        (ActivityCode[] codes, TypedIndexArray<int>[] codeAssignments) = readActivityCodes(tables, encoding, projectXerId, activityIndexes, numActivities);

        var schedule = new Schedule(projectInfo, new ScheduleStatistics(numActivities, numRelationships), new TypedIndexArray<Activity>(activities),
            new TypedIndexArray<ActivityCalculatedFields>(calculatedFields), new TypedIndexArray<ActivityCalculatedStartAndFinishDates>(calculatedDates),
            new TypedIndexArray<int>(resourceCounts),
            new TypedIndexArray<Relationship[]>(Array.ConvertAll(predecessors, l => l.ToArray())),
            new TypedIndexArray<Relationship[]>(Array.ConvertAll(successors, l => l.ToArray())),
            toArrays(externalPredecessors), toArrays(externalSuccessors), new TypedIndexArray<Calendar>(calendars.ToArray()),
            new TypedIndexArray<WbsNode>(wbsNodes), wbsRoot, new TypedIndexArray<ActivityCode>(codes), new TypedIndexArray<TypedIndexArray<int>>(codeAssignments),
            readSchedulingOptions(projects, projectRow));
        return new Output(schedule, new AdvancedFeatureStats(numResourceDependent));
    }

    internal static Calendar readCalendar(XerTableReader calendars, int row, int index, CalendarMode mode)
    {
        string name = calendars.Text(row, "clndr_name");
        WorkShift[][] standardShifts = null;
        CalendarException[] exceptions = new CalendarException[0];
        if (mode == CalendarMode.FullCalendarData)
        {
            try
            {
                (standardShifts, exceptions) = parseCalendarData(calendars.Text(row, "clndr_data"));
            }
            catch (Exception e)
            {
                throw new BadCalendarDataException(name, e);
            }
        }
        CalendarType type = calendars.Text(row, "clndr_type") switch
        {
            "CA_Project" => CalendarType.Project,
            "CA_Rsrc" => CalendarType.Resource,
            _ => CalendarType.Base
        };
        var factors = new TimeConversionFactors(calendars.Double(row, "day_hr_cnt", 8.0), calendars.Double(row, "week_hr_cnt", 40.0),
            calendars.Double(row, "month_hr_cnt", 172.0), calendars.Double(row, "year_hr_cnt", 2000.0));
        return new Calendar(index, type, calendars.OptionalInt(row, "base_clndr_id"), calendars.Flag(row, "default_flag"), name, factors, standardShifts, exceptions);
    }

    internal static ActivityType readActivityType(string taskType) => taskType switch
    {
        "TT_Rsrc" => ActivityType.ResourceDependent,
        "TT_LOE" => ActivityType.LevelOfEffort,
        "TT_Mile" => ActivityType.StartMilestone,
        "TT_FinMile" => ActivityType.FinishMilestone,
        "TT_WBS" => ActivityType.WBSSummary,
        _ => ActivityType.TaskDependent
    };

    static PercentCompleteType readPercentCompleteType(string type) => type switch
    {
        "CP_Phys" => PercentCompleteType.Physical,
        "CP_Units" => PercentCompleteType.Units,
        _ => PercentCompleteType.Duration
    };

    internal static RelationshipType readRelationshipType(string type) => type switch
    {
        "PR_SS" => RelationshipType.SS,
        "PR_FF" => RelationshipType.FF,
        "PR_SF" => RelationshipType.SF,
        _ => RelationshipType.FS
    };

    /// <summary>The primary constraint, with the secondary one where it pairs an early date with a late date.</summary>
    static ActivityConstraint readConstraint(XerTableReader tasks, int row)
    {
        string primary = tasks.Text(row, "cstr_type");
        FSharpValueOption<DateTime> primaryDate = tasks.Date(row, "cstr_date");
        string secondary = tasks.Text(row, "cstr_type2");
        FSharpValueOption<DateTime> secondaryDate = tasks.Date(row, "cstr_date2");
        EarlyDateConstraint early(string type, DateTime date) => type switch
        {
            "CS_MSOA" => EarlyDateConstraint.NewStartOnOrAfter(date),
            "CS_MEOA" => EarlyDateConstraint.NewFinishOnOrAfter(date),
            _ => null
        };
        LateDateConstraint late(string type, DateTime date) => type switch
        {
            "CS_MSOB" => LateDateConstraint.NewStartOnOrBefore(date),
            "CS_MEOB" => LateDateConstraint.NewFinishOnOrBefore(date),
            _ => null
        };
        if (primary == "CS_ALAP") return ActivityConstraint.AsLateAsPossible;
        if (primaryDate.IsNone) return ActivityConstraint.AsSoonAsPossible;
        DateTime date = primaryDate.Value;
        switch (primary)
        {
            case "CS_MSO": return ActivityConstraint.NewStartOn(date);
            case "CS_MEO": return ActivityConstraint.NewFinishOn(date);
            case "CS_MANDSTART": return ActivityConstraint.NewMandatoryStart(date);
            case "CS_MANDFIN": return ActivityConstraint.NewMandatoryFinish(date);
        }
        EarlyDateConstraint earlyPrimary = early(primary, date);
        LateDateConstraint latePrimary = late(primary, date);
        EarlyDateConstraint earlySecondary = secondaryDate.IsSome ? early(secondary, secondaryDate.Value) : null;
        LateDateConstraint lateSecondary = secondaryDate.IsSome ? late(secondary, secondaryDate.Value) : null;
        if (earlyPrimary != null)
            return ActivityConstraint.NewEarlyDate((earlyPrimary, lateSecondary == null ? FSharpValueOption<LateDateConstraint>.ValueNone : FSharpValueOption<LateDateConstraint>.NewValueSome(lateSecondary)));
        if (latePrimary != null)
            return ActivityConstraint.NewLateDate((latePrimary, earlySecondary == null ? FSharpValueOption<EarlyDateConstraint>.ValueNone : FSharpValueOption<EarlyDateConstraint>.NewValueSome(earlySecondary)));
        return ActivityConstraint.AsSoonAsPossible;
    }

    static void readCalculatedFields(XerTableReader tasks, int row, CalculatedFieldsToParse mode, out ActivityCalculatedFields fields, out ActivityCalculatedStartAndFinishDates dates)
    {
        var noDate = FSharpValueOption<DateTime>.ValueNone;
        if (mode == CalculatedFieldsToParse.NoCalculatedFields)
        {
            fields = new ActivityCalculatedFields(noDate, noDate, noDate, noDate, FSharpValueOption<int>.ValueNone, FSharpValueOption<int>.ValueNone, FSharpValueOption<bool>.ValueNone);
            dates = default;
            return;
        }
        FSharpValueOption<DateTime> actualStart = tasks.Date(row, "act_start_date");
        FSharpValueOption<DateTime> actualFinish = tasks.Date(row, "act_end_date");
        FSharpValueOption<DateTime> start = actualStart.IsSome ? actualStart : tasks.Date(row, "early_start_date");
        FSharpValueOption<DateTime> finish = actualFinish.IsSome ? actualFinish : tasks.Date(row, "early_end_date");
        FSharpValueOption<int> minutes(string field) => tasks.Entry(row, field).Length == 0 ? FSharpValueOption<int>.ValueNone : FSharpValueOption<int>.NewValueSome(tasks.Minutes(row, field));
        string drivingPath = tasks.Text(row, "driving_path_flag");
        fields = new ActivityCalculatedFields(tasks.Date(row, "restart_date"), tasks.Date(row, "reend_date"), start, finish,
            minutes("free_float_hr_cnt"), minutes("total_float_hr_cnt"),
            drivingPath.Length == 0 ? FSharpValueOption<bool>.ValueNone : FSharpValueOption<bool>.NewValueSome(drivingPath == "Y"));
        dates = new ActivityCalculatedStartAndFinishDates(start.IsSome ? start.Value : default, finish.IsSome ? finish.Value : default);
    }

    /// <summary>A relationship with a task of another project, with what the file holds of that task.</summary>
    static ExternalRelationship readExternal(XerTableReader tasks, Dictionary<int, int> taskRowsById, XerTableReader projects, Dictionary<int, int> projectIndexes,
        int otherTaskId, FSharpValueOption<int> otherProjectId, int activity, RelationshipType type, int lag, int lagCalendar)
    {
        int projectIndex = otherProjectId.IsSome && projectIndexes.TryGetValue(otherProjectId.Value, out int p) ? p : -1;
        string projectCode = projectIndex >= 0 ? projects.Text(projectIndex, "proj_short_name") : "";
        int externalProjectId = otherProjectId.IsSome ? otherProjectId.Value : -1;
        var noDate = FSharpValueOption<DateTime>.ValueNone;
        if (!taskRowsById.TryGetValue(otherTaskId, out int row))
            return new ExternalRelationship(activity, externalProjectId, projectCode, "", ActivityType.TaskDependent, noDate, noDate, noDate, noDate,
                FSharpValueOption<int>.ValueNone, type, noDate, noDate, lag, lagCalendar, noDate, noDate, false);
        return new ExternalRelationship(activity, externalProjectId, projectCode, tasks.Text(row, "task_code"), readActivityType(tasks.Text(row, "task_type")),
            tasks.Date(row, "target_start_date"), tasks.Date(row, "target_end_date"), tasks.Date(row, "early_start_date"), tasks.Date(row, "early_end_date"),
            FSharpValueOption<int>.NewValueSome(tasks.Minutes(row, "remain_drtn_hr_cnt")), type, tasks.Date(row, "late_start_date"), tasks.Date(row, "late_end_date"),
            lag, lagCalendar, tasks.Date(row, "act_start_date"), tasks.Date(row, "act_end_date"), false);
    }

    static void addExternal(Dictionary<int, List<ExternalRelationship>> byActivity, int activity, ExternalRelationship relationship)
    {
        if (!byActivity.TryGetValue(activity, out List<ExternalRelationship> list))
            byActivity[activity] = list = new List<ExternalRelationship>();
        list.Add(relationship);
    }

    static Dictionary<int, ExternalRelationship[]> toArrays(Dictionary<int, List<ExternalRelationship>> byActivity)
    {
        var result = new Dictionary<int, ExternalRelationship[]>();
        foreach (KeyValuePair<int, List<ExternalRelationship>> kv in byActivity)
            result[kv.Key] = kv.Value.ToArray();
        return result;
    }

    /// <summary>
    /// The activity codes the project can use (global, EPS and its own), their values, and for each activity the value
    /// it has of each code (-1 for none).
    /// </summary>
    static (ActivityCode[], TypedIndexArray<int>[]) readActivityCodes(Dictionary<string, XerTable> tables, Encoding encoding, int projectXerId, Dictionary<int, int> activityIndexes, int numActivities)
    {
        XerTableReader types = table(tables, "ACTVTYPE", encoding);
        XerTableReader values = table(tables, "ACTVCODE", encoding);
        XerTableReader assigned = table(tables, "TASKACTV", encoding);
        var codeIndexes = new Dictionary<int, int>();
        var codeRows = new List<int>();
        for (int row = 0; row < types.Count; row++)
        {
            FSharpValueOption<int> project = types.OptionalInt(row, "proj_id");
            if (types.Text(row, "actv_code_type_scope") == "AS_Project" && (project.IsNone || project.Value != projectXerId)) continue;
            codeIndexes[types.Int(row, "actv_code_type_id")] = codeRows.Count;
            codeRows.Add(row);
        }
        var valueLists = new List<ActivityCodeValue>[codeRows.Count];
        var valueRows = new List<int>[codeRows.Count];
        var valueIndexes = new Dictionary<int, (int, int)>();
        for (int i = 0; i < codeRows.Count; i++)
        {
            valueLists[i] = new List<ActivityCodeValue>();
            valueRows[i] = new List<int>();
        }
        for (int row = 0; row < values.Count; row++)
        {
            if (!codeIndexes.TryGetValue(values.Int(row, "actv_code_type_id"), out int code)) continue;
            valueIndexes[values.Int(row, "actv_code_id")] = (code, valueRows[code].Count);
            valueRows[code].Add(row);
        }
        for (int code = 0; code < codeRows.Count; code++)
            foreach (int row in valueRows[code])
            {
                FSharpValueOption<int> parent = values.OptionalInt(row, "parent_actv_code_id");
                valueLists[code].Add(new ActivityCodeValue(valueLists[code].Count,
                    parent.IsSome && valueIndexes.TryGetValue(parent.Value, out (int, int) pv) ? FSharpValueOption<int>.NewValueSome(pv.Item2) : FSharpValueOption<int>.ValueNone,
                    values.Text(row, "short_name"), values.Text(row, "actv_code_name"), code, values.OptionalInt(row, "seq_num").IsSome ? values.Int(row, "seq_num") : 0));
            }
        var codes = new ActivityCode[codeRows.Count];
        for (int code = 0; code < codeRows.Count; code++)
        {
            int row = codeRows[code];
            ActivityCodeScope scope = types.Text(row, "actv_code_type_scope") switch
            {
                "AS_Project" => ActivityCodeScope.Project,
                "AS_EPS" => ActivityCodeScope.Enterprise,
                _ => ActivityCodeScope.Global
            };
            codes[code] = new ActivityCode(code, scope, types.Text(row, "actv_code_type"), new TypedIndexArray<ActivityCodeValue>(valueLists[code].ToArray()));
        }
        var codeAssignments = new TypedIndexArray<int>[numActivities];
        for (int i = 0; i < numActivities; i++)
        {
            var none = new int[codes.Length];
            Array.Fill(none, -1);
            codeAssignments[i] = new TypedIndexArray<int>(none);
        }
        for (int row = 0; row < assigned.Count; row++)
            if (activityIndexes.TryGetValue(assigned.Int(row, "task_id"), out int activity) && valueIndexes.TryGetValue(assigned.Int(row, "actv_code_id"), out (int, int) value))
                codeAssignments[activity].rawArrayUnsafe[value.Item1] = value.Item2;
        return (codes, codeAssignments);
    }

    /// <summary>The project's scheduling options: progress override or retained logic, the lag calendar, the start-to-start lag and external relationships.</summary>
    static SchedulingOptions readSchedulingOptions(XerTableReader projects, int row)
    {
        ProgressedSchedulingMode progressed = projects.Flag(row, "sched_progress_override") ? ProgressedSchedulingMode.ProgressOverride
            : projects.Text(row, "sched_retained_logic") == "N" ? ProgressedSchedulingMode.ActualDates
            : ProgressedSchedulingMode.RetainedLogic;
        LagCalendarMode lagCalendar = projects.Text(row, "sched_calendar_on_relationship_lag") switch
        {
            "rcal_Successor" => LagCalendarMode.SuccActivity,
            "rcal_24Hour" => LagCalendarMode.TwentyFourHour,
            "rcal_ProjDefault" => LagCalendarMode.ProjectDefault,
            _ => LagCalendarMode.PredActivity
        };
        StartToStartLagMode startToStart = projects.Text(row, "sched_lag_early_start_flag") == "N" ? StartToStartLagMode.ActualStart : StartToStartLagMode.EarlyStart;
        bool externalActive = projects.Text(row, "sched_outer_depend_type") != "SD_None";
        return new SchedulingOptions(progressed, lagCalendar, startToStart, externalActive);
    }
}
