using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Drarotro.Scheduling;

/// <summary>A schedule turned into the engine's inputs, ready to be calculated.</summary>
public sealed class CalculationSchedule
{
    internal readonly Schedule schedule;
    internal readonly DateTime baseDate;
    internal readonly ScheduleInputs<Calendar> inputs;
    internal readonly int[] actInputsIdToScheduleId;
    internal readonly ScheduleCalculationBuffers buffers;
    internal readonly ForwardPassOutput forwardPassOutput;
    internal readonly BackwardPassOutput backwardPassOutput;

    internal CalculationSchedule(Schedule schedule, DateTime baseDate, ScheduleInputs<Calendar> inputs, int[] actInputsIdToScheduleId, int numRelationshipIds)
    {
        this.schedule = schedule;
        this.baseDate = baseDate;
        this.inputs = inputs;
        this.actInputsIdToScheduleId = actInputsIdToScheduleId;
        int numActivities = inputs.activities.rawArrayUnsafe.Length;
        buffers = new ScheduleCalculationBuffers(numActivities);
        forwardPassOutput = new ForwardPassOutput(numActivities, numRelationshipIds);
        backwardPassOutput = new BackwardPassOutput(numActivities, numRelationshipIds);
    }

    /// <summary>
    /// Runs the engine (forward and backward pass) and gives each activity's start and finish, indexed by activity id: the
    /// actual dates where the activity has them, else the remaining early dates. Level-of-effort and WBS-summary
    /// activities take no part in the calculation and keep default dates.
    /// </summary>
    public CalculatedScheduleDates Calculate()
    {
        Engine.schedule(Engine.BackwardPassTarget.ProjectFinish, inputs, buffers, forwardPassOutput, backwardPassOutput);
        int numScheduleActivities = schedule.Activities.rawArrayUnsafe.Length;
        var starts = new DateTime[numScheduleActivities];
        var finishes = new DateTime[numScheduleActivities];
        for (int inputsId = 0; inputsId < actInputsIdToScheduleId.Length; inputsId++)
        {
            ActivityInputs activity = inputs.activities.rawArrayUnsafe[inputsId];
            int start = activity.actualStartR < int.MaxValue ? activity.actualStartR : forwardPassOutput.actRemEarlyStarts.rawArrayUnsafe[inputsId];
            int finish = activity.actualFinishR < int.MaxValue ? activity.actualFinishR : forwardPassOutput.actRemEarlyFinishes.rawArrayUnsafe[inputsId];
            int scheduleId = actInputsIdToScheduleId[inputsId];
            starts[scheduleId] = Calendars.minToDateTime(baseDate, start);
            finishes[scheduleId] = Calendars.minToDateTime(baseDate, finish);
        }
        return new CalculatedScheduleDates(new TypedIndexArray<DateTime>(starts), new TypedIndexArray<DateTime>(finishes));
    }
}

public static partial class CalculationScheduleModule
{
    /// <summary>Whether the engine schedules the activity; level-of-effort and WBS-summary activities follow the others.</summary>
    internal static bool isScheduled(Activity activity) =>
        activity.ActivityType is not ActivityType.LevelOfEffort and not ActivityType.WBSSummary;

    /// <summary>
    /// Turns the schedule into the engine's inputs: the activities it schedules, their relationships in runs per activity,
    /// the lags, the processed calendars, and the activities in topological order. Refused when the project has no data
    /// date, when a calendar came without its work week (parsed without the full calendar data), or when relationships
    /// make a loop.
    /// </summary>
    public static FSharpResult<CalculationSchedule, CreationError> Create(Schedule schedule)
    {
        FSharpValueOption<DateTime> dataDateOpt = schedule.ProjectInfo.DataDate;
        if (dataDateOpt.IsNone)
        {
            return FSharpResult<CalculationSchedule, CreationError>.NewError(CreationError.NoDataDate);
        }
        if (Array.Exists(schedule.Calendars.rawArrayUnsafe, calendar => calendar.StandardShifts == null))
        {
            return FSharpResult<CalculationSchedule, CreationError>.NewError(CreationError.ScheduleParsedWithoutFullCalendarDataMode);
        }
        FSharpValueOption<Activity[]> cycle = EngineHelpers.DetectCycle(schedule);
        if (cycle.IsSome)
        {
            return FSharpResult<CalculationSchedule, CreationError>.NewError(CreationError.NewCycleDetected(cycle.Value));
        }

        Activity[] allActivities = schedule.Activities.rawArrayUnsafe;
        DateTime baseDate = earliestDate(schedule, dataDateOpt.Value).Date;
        int dataDate = Calendars.dateTimeToMin(baseDate, dataDateOpt.Value);

        int numScheduled = Array.FindAll(allActivities, isScheduled).Length;
        int maxRelationshipId = -1;
        foreach (Relationship[] relationships in schedule.Predecessors.rawArrayUnsafe)
            foreach (Relationship relationship in relationships)
                maxRelationshipId = Math.Max(maxRelationshipId, relationship.Id);
        int numRelationshipIds = maxRelationshipId + 1;

        var actScheduleIdToInputsId = new int[allActivities.Length];
        var actInputsIdToScheduleId = new int[numScheduled];
        var activities = new TypedIndexArray<ActivityInputs>(new ActivityInputs[numScheduled]);
        var activityConstraints = new TypedIndexArray<ActivityConstraint>(new ActivityConstraint[numScheduled]);
        var suspendResume = new Dictionary<int, ValueTuple<int, int>>();
        var externalEarlyStarts = new Dictionary<int, ExternalEarlyStartDate>();
        var nextActInputsId = new FSharpRef<int>(0);
        var nextPredRelOffset = new FSharpRef<int>(0);
        var nextSuccRelOffset = new FSharpRef<int>(0);
        foreach (Activity act in allActivities)
        {
            if (!isScheduled(act)) continue;
            addActivityInputs(schedule, baseDate, actScheduleIdToInputsId, actInputsIdToScheduleId, activities, activityConstraints, suspendResume,
                new List<int>(), dataDate, nextActInputsId, nextPredRelOffset, nextSuccRelOffset, act);
            if (act.ExternalEarlyStart.IsSome)
            {
                int inputsId = actScheduleIdToInputsId[act.Id];
                activities.rawArrayUnsafe[inputsId].hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes |= 2;
                externalEarlyStarts.Add(inputsId, new ExternalEarlyStartDate(Calendars.dateTimeToMin(baseDate, act.ExternalEarlyStart.Value), true));
            }
        }

        // The relationship runs, in the order addActivityInputs counted them
        var predecessorRelationships = new RelationshipInputs[nextPredRelOffset.contents];
        var successorRelationships = new RelationshipInputs[nextSuccRelOffset.contents];
        var lags = new int[numRelationshipIds];
        foreach (Activity act in allActivities)
        {
            if (!isScheduled(act)) continue;
            ActivityInputs inputs = activities.rawArrayUnsafe[actScheduleIdToInputsId[act.Id]];
            fillRelationshipRun(schedule, actScheduleIdToInputsId, schedule.Predecessors.rawArrayUnsafe[act.Id], true, predecessorRelationships, inputs.predsOffset_activityType >> 3, lags);
            fillRelationshipRun(schedule, actScheduleIdToInputsId, schedule.Successors.rawArrayUnsafe[act.Id], false, successorRelationships, inputs.succsOffset, lags);
        }

        var cache = new Calendars.ProcessedCalendarCache(baseDate);
        Calendar[] calendars = schedule.Calendars.rawArrayUnsafe;
        var processedCalendars = new Calendars.ProcessedCalendar[calendars.Length];
        for (int i = 0; i < calendars.Length; i++)
            processedCalendars[i] = cache.GetProcessedCalendar(calendars[i], dataDate + 366 * 1440);

        SchedulingOptions options = schedule.SchedulingOptions;
        var scheduleInputs = new ScheduleInputs<Calendar>
        {
            activities = activities,
            activityConstraints = activityConstraints,
            calendars = new TypedIndexArray<Calendars.ProcessedCalendar>(processedCalendars),
            calendarVersions = schedule.Calendars,
            predecessorRelationships = new TypedIndexArray<RelationshipInputs>(predecessorRelationships),
            successorRelationships = successorRelationships,
            lags = new TypedIndexArray<int>(lags),
            remLags = new TypedIndexArray<int>(new int[numRelationshipIds]),
            topoSortedActivityIds = topologicalOrder(activities.rawArrayUnsafe, predecessorRelationships),
            activeActivityOffset = 0,
            dataDate = dataDate,
            periodStartDataDate = dataDate,
            ignoreRetainedLogicForStartToStart = options.StartToStartLagMode == StartToStartLagMode.ActualStart,
            useProgressOverride = options.ProgressedSchedulingMode == ProgressedSchedulingMode.ProgressOverride,
            currentForwardPassMode = ForwardPassMode.P6,
            activityExternalEarlyStarts = externalEarlyStarts,
            activitySuspendResumeDates = suspendResume,
        };
        return FSharpResult<CalculationSchedule, CreationError>.NewOk(
            new CalculationSchedule(schedule, baseDate, scheduleInputs, actInputsIdToScheduleId, numRelationshipIds));
    }

    static void fillRelationshipRun(Schedule schedule, int[] actScheduleIdToInputsId, Relationship[] relationships, bool arePredecessors, RelationshipInputs[] run, int offset, int[] lags)
    {
        if (offset < 0) return;
        int last = -1;
        foreach (Relationship relationship in relationships)
        {
            int relatedId = arePredecessors ? relationship.PredActId : relationship.SuccActId;
            if (!isScheduled(schedule.Activities.rawArrayUnsafe[relatedId])) continue;
            lags[relationship.Id] = relationship.Lag;
            int packed = int.MinValue | (relationship.Lag != 0 ? 1 << 29 : 0) | ((int)relationship.RelationshipType << 25) | relationship.Id;
            last = offset++;
            run[last] = new RelationshipInputs(packed, actScheduleIdToInputsId[relatedId]);
        }
        run[last].exists_ignored_hasLag_unused_isFinal_relType_id |= 1 << 27;
    }

    /// <summary>The activities in an order where every predecessor comes before its successors.</summary>
    static int[] topologicalOrder(ActivityInputs[] activities, RelationshipInputs[] predecessorRelationships)
    {
        var order = new List<int>(activities.Length);
        var visited = new bool[activities.Length];
        var stack = new Stack<(int, int)>();
        for (int root = 0; root < activities.Length; root++)
        {
            if (visited[root]) continue;
            visited[root] = true;
            stack.Push((root, activities[root].predsOffset_activityType >> 3));
            while (stack.Count > 0)
            {
                var (id, relIndex) = stack.Pop();
                if (relIndex < 0)
                {
                    order.Add(id);
                    continue;
                }
                RelationshipInputs rel = predecessorRelationships[relIndex];
                bool isFinal = (rel.exists_ignored_hasLag_unused_isFinal_relType_id & (1 << 27)) != 0;
                stack.Push((id, isFinal ? -1 : relIndex + 1));
                if (!visited[rel.relatedId])
                {
                    visited[rel.relatedId] = true;
                    stack.Push((rel.relatedId, activities[rel.relatedId].predsOffset_activityType >> 3));
                }
            }
        }
        return order.ToArray();
    }

    /// <summary>The day the calculation counts its minutes from: no date of the schedule comes before it.</summary>
    static DateTime earliestDate(Schedule schedule, DateTime dataDate)
    {
        DateTime earliest = dataDate;
        void consider(FSharpValueOption<DateTime> date)
        {
            if (date.IsSome && date.Value < earliest) earliest = date.Value;
        }
        foreach (Activity act in schedule.Activities.rawArrayUnsafe)
        {
            consider(act.ActualStart);
            consider(act.ActualFinish);
            consider(act.ExternalEarlyStart);
            consider(act.SuspendResume.Item1);
            consider(act.SuspendResume.Item2);
        }
        return earliest;
    }
}

public static partial class EngineHelpers
{
    /// <summary>
    /// Looks for a loop among the relationships of the activities that the engine schedules; gives the activities of one
    /// loop, in order, if there is one.
    /// </summary>
    public static FSharpValueOption<Activity[]> DetectCycle(Schedule schedule)
    {
        Activity[] activities = schedule.Activities.rawArrayUnsafe;
        var states = new VisitState[activities.Length];
        var path = new List<int>();
        var stack = new Stack<(int, int)>();
        try
        {
            for (int root = 0; root < activities.Length; root++)
            {
                if (!states[root].IsNotVisited || !CalculationScheduleModule.isScheduled(activities[root])) continue;
                states[root] = VisitState.Visiting;
                path.Add(root);
                stack.Push((root, 0));
                while (stack.Count > 0)
                {
                    var (id, next) = stack.Pop();
                    Relationship[] successors = schedule.Successors.rawArrayUnsafe[id];
                    if (next == successors.Length)
                    {
                        states[id] = VisitState.Visited;
                        path.RemoveAt(path.Count - 1);
                        continue;
                    }
                    stack.Push((id, next + 1));
                    int succId = successors[next].SuccActId;
                    if (!CalculationScheduleModule.isScheduled(activities[succId])) continue;
                    if (states[succId].IsVisiting)
                    {
                        int from = path.IndexOf(succId);
                        throw new CycleDetectedExn(path.GetRange(from, path.Count - from).ConvertAll(i => activities[i]).ToArray());
                    }
                    if (states[succId].IsNotVisited)
                    {
                        states[succId] = VisitState.Visiting;
                        path.Add(succId);
                        stack.Push((succId, 0));
                    }
                }
            }
        }
        catch (CycleDetectedExn cycle)
        {
            return FSharpValueOption<Activity[]>.NewValueSome(cycle.Data0);
        }
        return FSharpValueOption<Activity[]>.ValueNone;
    }
}
