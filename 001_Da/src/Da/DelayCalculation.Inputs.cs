using System;
using System.Collections.Generic;
using Drarotro;
using Drarotro.Scheduling;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da
{
    // The engine's inputs and outputs of a unified snapshot, and the WBS roll-up of the outputs: the members the
    // schedule cache (ScheduleInputsOutputsCache) and the pipeline call.
    public static partial class DelayCalculation
    {
        const int exists = int.MinValue;
        const int isFinalRelationship = 1 << 27;
        const int hasLag = 1 << 29;

        internal static bool isScheduled(Types.ScheduleSnapshot snapshot, int actId) =>
            snapshot.activityExists.rawArrayUnsafe[actId]
            && snapshot.activityType.rawArrayUnsafe[actId] is not ActivityType.LevelOfEffort and not ActivityType.WBSSummary;

        /// The engine's inputs for a snapshot over the unified network: one engine activity per unified activity (those
        /// the snapshot does not schedule take no part) and one engine relationship per unified relationship.
        internal static ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputsOfSnapshot(Types.UnifiedSchedule<Calendars.ProcessedCalendar> unified,
            Types.ScheduleSnapshot snapshot)
        {
            Types.UnifiedNetwork network = unified.revisionData;
            var inputs = new ScheduleInputs<Types.UnifiedCalendarVersion>
            {
                activities = new TypedIndexArray<ActivityInputs>(new ActivityInputs[network.numActivities]),
                activityConstraints = new TypedIndexArray<ActivityConstraint>(new ActivityConstraint[network.numActivities]),
                calendars = new TypedIndexArray<Calendars.ProcessedCalendar>(new Calendars.ProcessedCalendar[snapshot.calendarVersion.rawArrayUnsafe.Length]),
                predecessorRelationships = new TypedIndexArray<RelationshipInputs>(new RelationshipInputs[network.predecessorRels.rawArrayUnsafe.Length]),
                successorRelationships = new RelationshipInputs[network.successorRels.Length],
                lags = new TypedIndexArray<int>(new int[network.numRelationships]),
                remLags = new TypedIndexArray<int>(new int[network.numRelationships]),
                topoSortedActivityIds = new int[network.numActivities],
                activityWbsNodes = new TypedIndexArray<int>(new int[network.numActivities]),
                activityNames = new TypedIndexArray<int>(new int[network.numActivities]),
            };
            fillScheduleInputs(unified, snapshot, inputs);
            return inputs;
        }

        /// Sets the inputs to the state of the snapshot, reusing their arrays.
        internal static void fillScheduleInputs<T>(Types.UnifiedSchedule<Calendars.ProcessedCalendar> unified, Types.ScheduleSnapshot snapshot,
            ScheduleInputs<T> inputs)
        {
            Types.UnifiedNetwork network = unified.revisionData;
            int dataDate = snapshot.dataDate;
            for (int calId = 0; calId < inputs.calendars.rawArrayUnsafe.Length; calId++)
                inputs.calendars.rawArrayUnsafe[calId] =
                    unified.Definitions.processedCalendars.rawArrayUnsafe[snapshot.calendarVersion.rawArrayUnsafe[calId].processedId];
            inputs.calendarVersions = (TypedIndexArray<T>)(object)snapshot.calendarVersion;

            inputs.dataDate = dataDate;
            for (int actId = 0; actId < network.numActivities; actId++)
            {
                Types.RelsHandle preds = network.predecessorHandles.rawArrayUnsafe[actId];
                Types.RelsHandle succs = network.successorHandles.rawArrayUnsafe[actId];
                byte flags = (byte)((snapshot.activitySuspendResume.ContainsKey(actId) ? 1 : 0)
                    | (snapshot.activityExternalEarlyStarts.ContainsKey(actId) ? 2 : 0));
                inputs.activities.rawArrayUnsafe[actId] = new ActivityInputs(actId, 0, (preds.count == 0 ? -1 : preds.offset) << 3,
                    succs.count == 0 ? -1 : succs.offset, 0, 0, int.MaxValue, int.MaxValue, flags);
                Simulation.setActivityFromSnapshot(snapshot, actId, inputs);
                inputs.activityWbsNodes.rawArrayUnsafe[actId] = snapshot.activityWbsNode.rawArrayUnsafe[actId];
                inputs.activityNames.rawArrayUnsafe[actId] = snapshot.activityName.rawArrayUnsafe[actId];
            }

            fillRelationshipRuns(snapshot, network.predecessorRels.rawArrayUnsafe, network.predecessorHandles, true, inputs.predecessorRelationships.rawArrayUnsafe);
            fillRelationshipRuns(snapshot, network.successorRels, network.successorHandles, false, inputs.successorRelationships);
            for (int relId = 0; relId < network.numRelationships; relId++)
            {
                inputs.lags.rawArrayUnsafe[relId] = snapshot.relationshipLag.rawArrayUnsafe[relId];
                inputs.remLags.rawArrayUnsafe[relId] = 0;
            }

            orderTopologically(network, inputs);
            inputs.periodStartDataDate = dataDate;
            inputs.ignoreRetainedLogicForStartToStart = snapshot.startToStartLagMode == StartToStartLagMode.ActualStart;
            inputs.useProgressOverride = snapshot.progressedSchedulingMode == ProgressedSchedulingMode.ProgressOverride;
            inputs.currentForwardPassMode = ForwardPassMode.P6;
            inputs.activityExternalEarlyStarts = snapshot.ignoreExternalRelationships
                ? new Dictionary<int, ExternalEarlyStartDate>()
                : new Dictionary<int, ExternalEarlyStartDate>(snapshot.activityExternalEarlyStarts);
            inputs.activitySuspendResumeDates = new Dictionary<int, ValueTuple<int, int>>(snapshot.activitySuspendResume);
        }

        static void fillRelationshipRuns(Types.ScheduleSnapshot snapshot, Types.UnifiedRel[] rels, TypedIndexArray<Types.RelsHandle> handles,
            bool arePredecessors, RelationshipInputs[] runs)
        {
            foreach (Types.RelsHandle handle in handles.rawArrayUnsafe)
            {
                for (int i = handle.offset; i < handle.offset + handle.count; i++)
                {
                    Types.UnifiedRel rel = rels[i];
                    int relatedId = arePredecessors ? rel.predActId : rel.succActId;
                    bool relExists = snapshot.relationshipExists.rawArrayUnsafe[rel.id]
                        && isScheduled(snapshot, rel.predActId) && isScheduled(snapshot, rel.succActId);
                    int packed = (relExists ? exists : 0) | (snapshot.relationshipLag.rawArrayUnsafe[rel.id] != 0 ? hasLag : 0)
                        | ((int)rel.relType << 25) | rel.id | (i == handle.offset + handle.count - 1 ? isFinalRelationship : 0);
                    runs[i] = new RelationshipInputs(packed, relatedId);
                }
            }
        }

        /// Orders the inputs' activities: those not scheduled first (before activeActivityOffset), then the others with
        /// every predecessor (through an existing relationship) before its successors.
        internal static void orderTopologically<T>(Types.UnifiedNetwork network, ScheduleInputs<T> inputs)
        {
            ActivityInputs[] activities = inputs.activities.rawArrayUnsafe;
            RelationshipInputs[] predRuns = inputs.predecessorRelationships.rawArrayUnsafe;
            int[] order = inputs.topoSortedActivityIds;
            bool isActive(int actId) => (activities[actId].exists_activityConstraint & exists) != 0;
            int next = 0;
            for (int actId = 0; actId < activities.Length; actId++)
                if (!isActive(actId)) order[next++] = actId;
            inputs.activeActivityOffset = next;
            var visited = new bool[activities.Length];
            var stack = new Stack<(int, int)>();
            for (int root = 0; root < activities.Length; root++)
            {
                if (visited[root] || !isActive(root)) continue;
                visited[root] = true;
                stack.Push((root, network.predecessorHandles.rawArrayUnsafe[root].offset));
                while (stack.Count > 0)
                {
                    var (actId, runIndex) = stack.Pop();
                    Types.RelsHandle preds = network.predecessorHandles.rawArrayUnsafe[actId];
                    if (runIndex >= preds.offset + preds.count)
                    {
                        order[next++] = actId;
                        continue;
                    }
                    stack.Push((actId, runIndex + 1));
                    RelationshipInputs run = predRuns[runIndex];
                    int predId = run.relatedId;
                    if ((run.exists_ignored_hasLag_unused_isFinal_relType_id & exists) != 0 && !visited[predId] && isActive(predId))
                    {
                        visited[predId] = true;
                        stack.Push((predId, network.predecessorHandles.rawArrayUnsafe[predId].offset));
                    }
                }
            }
        }

        /// The inputs at the start of a period: the state of its "before" snapshot.
        internal static ScheduleInputs<Types.UnifiedCalendarVersion> createScheduleInputs(CustomizedDataset dataset, int periodId) =>
            scheduleInputsOfSnapshot(dataset.unified.schedule, dataset.diffs.rawArrayUnsafe[periodId].before);

        internal static void rewindScheduleInputs<T>(CustomizedDataset dataset, int periodId, ScheduleInputs<T> inputs) =>
            fillScheduleInputs(dataset.unified.schedule, dataset.diffs.rawArrayUnsafe[periodId].before, inputs);

        internal static ScheduleCalculationOutputs createScheduleOutputs(int numActivities, int numRelationships) =>
            new ScheduleCalculationOutputs(numActivities, numRelationships);

        /// Rolls the calculated dates up the WBS: each node's earliest remaining start, latest remaining finish, earliest
        /// actual start and latest actual finish over the activities below it, and the intervals in which they are
        /// critical (total float within nearCriticalMax); the root node's intervals are also the project's.
        internal static void calculateWbsOutputs<a, b>(ScheduleInputs<a> inputs, ScheduleCalculationOutputs outputs, Types.UnifiedWbs unifiedWbs,
            int nearCriticalMax, WbsOutputs wbsOutputs)
        {
            int root = unifiedWbs.rootNode.id;
            wbsOutputs.ProjectCriticalIntervals.Clear();
            foreach (List<Da.Shared.CriticalInterval> intervals in wbsOutputs.CriticalIntervalLists.rawArrayUnsafe) intervals.Clear();
            Array.Fill(wbsOutputs.ChildrenStartInWorkdays.rawArrayUnsafe, int.MaxValue);
            Array.Fill(wbsOutputs.ChildrenFinishInWorkdays.rawArrayUnsafe, int.MinValue);
            Array.Fill(wbsOutputs.ChildrenStartInWorkdaysCurrent.rawArrayUnsafe, int.MaxValue);
            Array.Fill(wbsOutputs.ChildrenFinishInWorkdaysCurrent.rawArrayUnsafe, int.MinValue);
            ForwardPassOutput forward = outputs.forwardPass;
            for (int i = inputs.activeActivityOffset; i < inputs.topoSortedActivityIds.Length; i++)
            {
                int actId = inputs.topoSortedActivityIds[i];
                ActivityInputs act = inputs.activities.rawArrayUnsafe[actId];
                int start = forward.actRemEarlyStarts.rawArrayUnsafe[actId];
                int finish = forward.actRemEarlyFinishes.rawArrayUnsafe[actId];
                bool isUnfinished = act.actualFinishR == int.MaxValue;
                bool isCritical = isUnfinished && outputs.backwardPass.actFinishTotalFloats.rawArrayUnsafe[actId] <= nearCriticalMax;
                var node = FSharpValueOption<Types.UnifiedWbsNode>.NewValueSome(unifiedWbs.nodes.rawArrayUnsafe[inputs.activityWbsNodes.rawArrayUnsafe[actId]]);
                for (; node.IsSome; node = node.Value.parent)
                {
                    int id = node.Value.id;
                    if (isUnfinished)
                    {
                        wbsOutputs.ChildrenStartInWorkdays.rawArrayUnsafe[id] = Math.Min(wbsOutputs.ChildrenStartInWorkdays.rawArrayUnsafe[id], start);
                        wbsOutputs.ChildrenFinishInWorkdays.rawArrayUnsafe[id] = Math.Max(wbsOutputs.ChildrenFinishInWorkdays.rawArrayUnsafe[id], finish);
                    }
                    if (isCritical)
                        wbsOutputs.CriticalIntervalLists.rawArrayUnsafe[id].Add(new Da.Shared.CriticalInterval(start, finish));
                    if (act.actualStartR < int.MaxValue)
                        wbsOutputs.ChildrenStartInWorkdaysCurrent.rawArrayUnsafe[id] = Math.Min(wbsOutputs.ChildrenStartInWorkdaysCurrent.rawArrayUnsafe[id], act.actualStartR);
                    if (act.actualFinishR < int.MaxValue)
                        wbsOutputs.ChildrenFinishInWorkdaysCurrent.rawArrayUnsafe[id] = Math.Max(wbsOutputs.ChildrenFinishInWorkdaysCurrent.rawArrayUnsafe[id], act.actualFinishR);
                }
            }
            foreach (List<Da.Shared.CriticalInterval> intervals in wbsOutputs.CriticalIntervalLists.rawArrayUnsafe) intervals.Sort(StartComparer.Invoke);
            wbsOutputs.ProjectCriticalIntervals.AddRange(wbsOutputs.CriticalIntervalLists.rawArrayUnsafe[root]);
        }

        public partial class ScheduleInputsOutputsCache
        {
            internal void writeDebug() =>
                Framework.Log.Verbose("schedule cache: {inputs} inputs ({inputsFree} free), {outputs} outputs ({outputsFree} free), {wbs} WBS outputs",
                    totalInputsInstances(), inputsUnusedPool.Count, totalOutputsInstances(), outputsUnusedPool.Count, totalWbsOutputsInstances());
        }
    }
}
