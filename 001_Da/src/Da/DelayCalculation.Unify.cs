using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Threading;
using Drarotro;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using static Drarotro.Scheduling.Calendars;

namespace Da
{
    // The unify stage: the loaded snapshots become one network (activities matched by code, relationships by their
    // activities and type, WBS nodes by their code path, calendars by name and type), and each snapshot a
    // ScheduleSnapshot over it.
    public static partial class DelayCalculation
    {
        /// A calendar that has no standard work hours in any day of the week, if the schedule has one.
        internal static FSharpValueOption<Calendar> tryFindCalendarWithNoWorkHours(Schedule schedule)
        {
            // Calendars without StandardShifts are skipped, not reported. The first calendar found
            // wins, in the schedule's order.
            foreach (Calendar calendar in schedule.Calendars.rawArrayUnsafe)
            {
                if (calendar.StandardShifts == null) continue;
                bool hasWorkHours = false;
                foreach (WorkShift[] dayShifts in calendar.StandardShifts)
                    if (dayShifts.Length > 0) hasWorkHours = true;
                if (!hasWorkHours) return FSharpValueOption<Calendar>.NewValueSome(calendar);
            }
            return FSharpValueOption<Calendar>.ValueNone;
        }

        /// Whether the schedule uses only the scheduling options the engine supports: lags on the predecessor activity's
        /// calendar, and a progressed scheduling mode other than Actual Dates.
        internal static bool advancedFeaturesAreAcceptable(Schedule schedule)
        {
            SchedulingOptions options = schedule.SchedulingOptions;
            return options.LagCalendarMode == LagCalendarMode.PredActivity
                && options.ProgressedSchedulingMode != ProgressedSchedulingMode.ActualDates;
        }

        /// A unified WBS node while the snapshots are being read.
        sealed class WbsNodeBuilder
        {
            internal string code;
            internal string fullCode;
            internal int initialName;
            internal int depth;
            internal int parent;
        }

        /// The date that an external relationship gives its activity, in minutes: for a predecessor, the external
        /// activity's finish (FS, FF) or start (SS, SF); for a successor, its late start (FS, SS) or late finish (FF, SF);
        /// the actual date where the external activity has it. int.MaxValue when the file gives none.
        static int externalDrivingDate(FSharpFunc<DateTime, int> toMin, ExternalRelationship rel, bool isPredecessor)
        {
            FSharpValueOption<DateTime> date;
            if (isPredecessor)
            {
                bool fromFinish = rel.RelationshipType == RelationshipType.FS || rel.RelationshipType == RelationshipType.FF;
                date = fromFinish
                    ? (rel.ActualFinish.IsSome ? rel.ActualFinish : rel.EarlyFinish)
                    : (rel.ActualStart.IsSome ? rel.ActualStart : rel.EarlyStart);
            }
            else
            {
                bool toStart = rel.RelationshipType == RelationshipType.FS || rel.RelationshipType == RelationshipType.SS;
                date = toStart
                    ? (rel.ActualStart.IsSome ? rel.ActualStart : rel.LateStart)
                    : (rel.ActualFinish.IsSome ? rel.ActualFinish : rel.LateFinish);
            }
            // int.MaxValue stands for "no date", so callers must filter it out before taking a
            // maximum. The external-early-start loop in unifySnapshot does this.
            return date.IsSome ? toMin.Invoke(date.Value) : int.MaxValue;
        }

        /// The external relationships of the schedule's activities, keyed by unified activity id, each with its driving date.
        static Dictionary<int, Types.ExternalRelationshipWithDrivingDate[]> unifyExternalRelationships(
            FSharpFunc<DateTime, int> toMin, Dictionary<int, ExternalRelationship[]> byActivity, int[] actIds, bool arePredecessors, SortedSet<int> externalProjects)
        {
            var result = new Dictionary<int, Types.ExternalRelationshipWithDrivingDate[]>();
            foreach (KeyValuePair<int, ExternalRelationship[]> kv in byActivity)
            {
                var rels = new Types.ExternalRelationshipWithDrivingDate[kv.Value.Length];
                for (int i = 0; i < rels.Length; i++)
                {
                    ExternalRelationship rel = kv.Value[i];
                    // externalProjects is shared by the predecessor and successor passes. Being a
                    // SortedSet, it holds each project once, in ascending order.
                    externalProjects.Add(rel.ExternalProjectId);
                    rels[i] = new Types.ExternalRelationshipWithDrivingDate(rel, externalDrivingDate(toMin, rel, arePredecessors));
                }
                // byActivity is keyed by the schedule's own activity id. actIds turns that into
                // the unified id, so the result can be indexed like the snapshot's other
                // per-activity arrays.
                result[actIds[kv.Key]] = rels;
            }
            return result;
        }

        /// The snapshot at index idx of the dataset over the unified network, and the unified id of each of its activities.
        internal static Tuple<Types.ScheduleSnapshot, TypedIndexArray<int>> unifySnapshot(
            LoadedDataset dataset,
            TypedIndexArray<Types.UnifiedCalendar> globalCalendars,
            TypedIndexArray<Types.UnifiedCalendarVersion> versions,
            Dictionary<int, TypedIndexArray<int>> wbsScheduleIdToGlobalIdByProject,
            Drarotro.Helpers.AutoIncrementDictionary<string> wbsNodeNames,
            Types.UnifiedWbs globalWbs,
            Drarotro.Helpers.AutoIncrementDictionary<ValueTuple<int, string>> activityNames,
            Dictionary<string, int> globalActIdByActCode,
            Dictionary<ValueTuple<int, int, RelationshipType>, int> globalRelIdByGlobalActIds,
            Types.UnifiedNetwork network,
            Dictionary<ValueTuple<string, CalendarType>, int> calendarIdsByNameAndType,
            int idx,
            Types.ProjectInfoSDA projectInfo,
            Schedule schedule)
        {
            DateTime baseDate = dataset.baseDate;
            var toMin = new DateTimeToMin1(baseDate);
            int numActivities = network.numActivities;
            int numRelationships = network.numRelationships;
            int numWbsNodes = globalWbs.nodes.rawArrayUnsafe.Length;
            int numCalendars = globalCalendars.rawArrayUnsafe.Length;

            // Calendars: the version each calendar has in this snapshot is its latest one that came at or before it; a
            // calendar this snapshot lacks keeps that too (or its first version, if it only comes later)
            Calendar[] scheduleCalendars = schedule.Calendars.rawArrayUnsafe;
            var calScheduleIdToGlobalId = new int[scheduleCalendars.Length];
            for (int c = 0; c < scheduleCalendars.Length; c++)
                calScheduleIdToGlobalId[c] = calendarIdsByNameAndType[(scheduleCalendars[c].Name, scheduleCalendars[c].CalendarType)];
            var calendarGlobalId = new CalendarGlobalId1(calScheduleIdToGlobalId);
            var calendarVersion = new Types.UnifiedCalendarVersion[numCalendars];
            for (int g = 0; g < numCalendars; g++)
            {
                int[] calVersions = globalCalendars.rawArrayUnsafe[g].versions.rawArrayUnsafe;
                // A calendar whose first version comes after this snapshot keeps its first
                // version. The loop then keeps the last version whose firstProject is at or before
                // idx. This works because versions are appended in snapshot order. For example,
                // with versions first seen at snapshots 0 and 3, idx 2 takes the first and idx 4
                // the second.
                Types.UnifiedCalendarVersion current = versions.rawArrayUnsafe[calVersions[0]];
                foreach (int v in calVersions)
                    if (versions.rawArrayUnsafe[v].firstProject <= idx) current = versions.rawArrayUnsafe[v];
                calendarVersion[g] = current;
            }

            // WBS
            int[] wbsIds = wbsScheduleIdToGlobalIdByProject[idx].rawArrayUnsafe;
            var wbsNodeExists = new bool[numWbsNodes];
            var wbsNodeName = new int[numWbsNodes];
            // Nodes absent from this snapshot keep their initial name. Present ones are
            // overwritten below with this snapshot's name.
            for (int n = 0; n < numWbsNodes; n++)
                wbsNodeName[n] = globalWbs.nodes.rawArrayUnsafe[n].initialName;
            foreach (WbsNode node in schedule.WbsNodes.rawArrayUnsafe)
            {
                int g = wbsIds[node.Id];
                wbsNodeExists[g] = true;
                wbsNodeName[g] = wbsNodeNames[node.Name];
            }

            // Activities
            Activity[] activities = schedule.Activities.rawArrayUnsafe;
            var actIds = new int[activities.Length];
            var activityExists = new bool[numActivities];
            var activityCalendarId = new int[numActivities];
            var activityType = new ActivityType[numActivities];
            var activityConstraint = new ActivityConstraint[numActivities];
            var activityCalculationConstraint = new int[numActivities];
            var activityOriginalDuration = new int[numActivities];
            var activityRemainingDuration = new int[numActivities];
            var activityPhysicalPercentComplete = new double[numActivities];
            var activityActualStart = new int[numActivities];
            var activityActualFinish = new int[numActivities];
            var activityWbsNode = new int[numActivities];
            var activityName = new int[numActivities];
            var activityXerIds = new int[numActivities];
            var activityXerFinishes = new int[numActivities];
            var activitySuspendResume = new Dictionary<int, ValueTuple<int, int>>();
            var activityExternalEarlyStarts = new Dictionary<int, Drarotro.Scheduling.ExternalEarlyStartDate>();
            var activityExplicitExternalEarlyStarts = new Dictionary<int, int>();
            var alapActivities = new List<int>();
            var alignedActivities = new List<AlignedActivityEntry<int, FSharpValueOption<int>, FSharpValueOption<int>, FSharpValueOption<int>>>();
            bool useExpectedFinishes = false;
            // These are the defaults for activities of the network that this snapshot lacks.
            // Actual dates at int.MaxValue mean "none", and an XER finish at int.MinValue means
            // "none".
            for (int a = 0; a < numActivities; a++)
            {
                activityConstraint[a] = ActivityConstraint.AsSoonAsPossible;
                activityActualStart[a] = int.MaxValue;
                activityActualFinish[a] = int.MaxValue;
                activityXerFinishes[a] = int.MinValue;
            }
            foreach (Activity act in activities)
            {
                int g = globalActIdByActCode[act.Code];
                actIds[act.Id] = g;
                activityExists[g] = true;
                // The unified calendar id comes from the (name, type) lookup. So two calendars of
                // one snapshot with the same name and type share one id.
                activityCalendarId[g] = calendarGlobalId.Invoke(act.CalendarId);
                activityType[g] = act.ActivityType;
                activityConstraint[g] = act.ActivityConstraint;
                activityCalculationConstraint[g] = Drarotro.Helpers.mapActivityConstraint(baseDate, act.ActivityConstraint);
                activityOriginalDuration[g] = act.OriginalDuration;
                activityRemainingDuration[g] = act.RemainingDuration;
                activityPhysicalPercentComplete[g] = act.PhysicalPercentComplete;
                if (act.ActualStart.IsSome) activityActualStart[g] = toMin.Invoke(act.ActualStart.Value);
                if (act.ActualFinish.IsSome) activityActualFinish[g] = toMin.Invoke(act.ActualFinish.Value);
                // Alignment applies only from the second snapshot on. alignToHour reads and
                // rewrites the arrays filled just above. The actual dates and remaining duration
                // must therefore be stored first, or the unset defaults would be recorded instead.
                if (dataset.shouldAlignActivities && idx > 0 && isUnaligned(act))
                    alignedActivities.Add(new AlignedActivityEntry<int, FSharpValueOption<int>, FSharpValueOption<int>, FSharpValueOption<int>>(g,
                        alignToHour(activityActualStart, g, act.ActualStart.IsSome, false),
                        alignToHour(activityActualFinish, g, act.ActualFinish.IsSome, false),
                        alignToHour(activityRemainingDuration, g, true, true)));
                activityWbsNode[g] = wbsIds[act.WbsId];
                // Names are keyed by unified id and name together. The same name on two activities
                // gets two name ids.
                activityName[g] = activityNames[(g, act.Name)];
                activityXerIds[g] = act.XerId;
                // The actual finish takes precedence over the calculated one. A default(DateTime)
                // finish counts as none and leaves int.MinValue.
                DateTime xerFinish = act.ActualFinish.IsSome ? act.ActualFinish.Value : schedule.ActivityCalculatedStartAndFinishDates.rawArrayUnsafe[act.Id].Finish;
                if (xerFinish != default(DateTime)) activityXerFinishes[g] = toMin.Invoke(xerFinish);

                var suspendResume = act.SuspendResume;
                if (suspendResume.Item1.IsSome || suspendResume.Item2.IsSome)
                    activitySuspendResume.Add(g, (suspendResume.Item1.IsNone ? int.MinValue : toMin.Invoke(suspendResume.Item1.Value),
                                                  suspendResume.Item2.IsNone ? int.MinValue : toMin.Invoke(suspendResume.Item2.Value)));
                if (act.ExternalEarlyStart.IsSome)
                {
                    int date = toMin.Invoke(act.ExternalEarlyStart.Value);
                    // Dictionary.Add throws if two activities of this snapshot map to the same
                    // unified id, that is, share a code.
                    activityExplicitExternalEarlyStarts.Add(g, date);
                    activityExternalEarlyStarts.Add(g, new Drarotro.Scheduling.ExternalEarlyStartDate(date, true));
                }
                if (act.ActivityConstraint.IsAsLateAsPossible) alapActivities.Add(g);
                if (act.ActivityConstraint.IsExpectedFinish) useExpectedFinishes = true;
            }
            // The list is filled in schedule order, so it is sorted to list ALAP activities by
            // unified id.
            alapActivities.Sort();

            // External relationships: an activity without an explicit external early start gets the latest date its
            // external predecessors drive
            var externalProjects = new SortedSet<int>();
            var externalActivityPredecessors = unifyExternalRelationships(toMin, schedule.ActivitiesWithExternalPredecessors, actIds, true, externalProjects);
            var externalActivitySuccessors = unifyExternalRelationships(toMin, schedule.ActivitiesWithExternalSuccessors, actIds, false, externalProjects);
            foreach (KeyValuePair<int, Types.ExternalRelationshipWithDrivingDate[]> kv in externalActivityPredecessors)
            {
                // Explicit external early starts were stored first and take precedence over the
                // driven ones.
                if (activityExternalEarlyStarts.ContainsKey(kv.Key)) continue;
                int latest = int.MinValue;
                foreach (Types.ExternalRelationshipWithDrivingDate rel in kv.Value)
                    if (rel.drivingDate != int.MaxValue && rel.drivingDate > latest) latest = rel.drivingDate;
                if (latest != int.MinValue)
                    activityExternalEarlyStarts.Add(kv.Key, new Drarotro.Scheduling.ExternalEarlyStartDate(latest, false));
            }

            // Relationships
            var relationshipExists = new bool[numRelationships];
            var relationshipLag = new int[numRelationships];
            foreach (Relationship[] predecessors in schedule.Predecessors.rawArrayUnsafe)
            {
                foreach (Relationship rel in predecessors)
                {
                    // The key must exist in globalRelIdByGlobalActIds, or the indexer throws
                    // KeyNotFoundException. Lag is the snapshot's own value, per relationship.
                    int r = globalRelIdByGlobalActIds[(actIds[rel.PredActId], actIds[rel.SuccActId], rel.RelationshipType)];
                    relationshipExists[r] = true;
                    relationshipLag[r] = rel.Lag;
                }
            }

            SchedulingOptions options = schedule.SchedulingOptions;
            FSharpValueOption<int> xerProjectFinish = projectInfo.CurrentFinish.IsSome
                ? FSharpValueOption<int>.NewValueSome(toMin.Invoke(projectInfo.CurrentFinish.Value))
                : FSharpValueOption<int>.ValueNone;

            var snapshot = new Types.ScheduleSnapshot(
                idx, projectInfo, snapshotGuid(dataset.snapshots[idx].SnapshotId), toMin.Invoke(projectInfo.DataDate), xerProjectFinish,
                new TypedIndexArray<bool>(wbsNodeExists), new TypedIndexArray<int>(wbsNodeName),
                new TypedIndexArray<Types.UnifiedCalendarVersion>(calendarVersion),
                new TypedIndexArray<bool>(activityExists), new TypedIndexArray<int>(activityCalendarId),
                new TypedIndexArray<ActivityType>(activityType), new TypedIndexArray<ActivityConstraint>(activityConstraint),
                new TypedIndexArray<int>(activityCalculationConstraint), new TypedIndexArray<int>(activityOriginalDuration),
                new TypedIndexArray<int>(activityRemainingDuration), new TypedIndexArray<double>(activityPhysicalPercentComplete),
                new TypedIndexArray<int>(activityActualStart), new TypedIndexArray<int>(activityActualFinish),
                new TypedIndexArray<int>(activityWbsNode), new TypedIndexArray<int>(activityName),
                activitySuspendResume, activityExternalEarlyStarts, activityExplicitExternalEarlyStarts, alapActivities.ToArray(),
                new TypedIndexArray<bool>(relationshipExists), new TypedIndexArray<int>(relationshipLag),
                externalActivityPredecessors, externalActivitySuccessors, new List<int>(externalProjects).ToArray(),
                !options.AreExternalRelationshipsActive, useExpectedFinishes, options.StartToStartLagMode, options.ProgressedSchedulingMode,
                // the parsed schedule no longer tells which activities were resource dependent before their conversion
                Array.Empty<int>(),
                alignedActivities.ToArray(),
                new TypedIndexArray<int>(activityXerIds), new TypedIndexArray<int>(activityXerFinishes));
            return new Tuple<Types.ScheduleSnapshot, TypedIndexArray<int>>(snapshot, new TypedIndexArray<int>(actIds));
        }

        /// Whether an activity is unaligned: an actual date or its remaining duration is not on a whole hour.
        internal static bool isUnaligned(Activity act) =>
            (act.ActualStart.IsSome && act.ActualStart.Value.Minute != 0) || (act.ActualFinish.IsSome && act.ActualFinish.Value.Minute != 0)
            || act.RemainingDuration % 60 != 0;

        /// Puts the value of activity g on a whole hour (the nearest, halves up; or the next one when roundUp), unless
        /// it is unset or already there; gives the value it replaced.
        static FSharpValueOption<int> alignToHour(int[] values, int g, bool isSet, bool roundUp)
        {
            int value = values[g];
            // isSet keeps unset values, such as the int.MaxValue placeholder of a missing date,
            // out of the arithmetic below, where adding 30 would overflow.
            if (!isSet || value % 60 == 0) return FSharpValueOption<int>.ValueNone;
            // Examples: 90 rounds to (90 + 30) / 60 * 60 = 120, and 89 rounds to 60. With roundUp,
            // 61 gives (61 + 59) / 60 * 60 = 120. Integer division truncates toward zero, so
            // negative values round toward zero.
            values[g] = (value + (roundUp ? 59 : 30)) / 60 * 60;
            return FSharpValueOption<int>.NewValueSome(value);
        }

        /// The snapshot's id as a Guid: the loaded dataset keeps only the snapshot's int id.
        static Guid snapshotGuid(int snapshotId) => new Guid(snapshotId, 0, 0, new byte[8]);

        /// Unifies the loaded snapshots into one network (activities, relationships, WBS and calendars with global ids)
        /// and turns each snapshot into a ScheduleSnapshot over it. Activities are matched by code. When the user chose to
        /// align activities (shouldAlignActivities), each unaligned activity of a snapshot after the first is aligned
        /// (see DatasetManagement.getUnalignedActivities) and recorded in the snapshot's alignedActivities.
        public static UnifiedDataset unifyDataset(CancellationToken token, FSharpFunc<int, Unit> reportPercent, LoadedDataset dataset)
        {
            var sw = Stopwatch.StartNew();
            Tuple<Types.ProjectInfoSDA, Schedule>[] schedules = dataset.schedules;
            DateTime baseDate = dataset.baseDate;
            int numSchedules = schedules.Length;
            // With no schedules there is no data date, and 0 is used.
            int lastDataDate = numSchedules == 0 ? 0 : dateTimeToMin(baseDate, schedules[numSchedules - 1].Item1.DataDate);
            // 366 * 1440 is 527040 minutes, that is, 366 days past the last data date.
            int initialCalendarDomainMax = lastDataDate + 366 * 1440;

            // Calendars: one per name and type; a new version each time its work time changes from the snapshot before
            var calendarCache = new ProcessedCalendarCache(baseDate);
            var calendarKeys = new List<ValueTuple<string, CalendarType>>();
            var calendarIndexByKey = new Dictionary<ValueTuple<string, CalendarType>, int>();
            var calendarVersionIds = new List<List<int>>();
            var versionList = new List<Types.UnifiedCalendarVersion>();
            var versionProcessed = new List<ProcessedCalendar>();
            var processedList = new List<ProcessedCalendar>();
            // ProcessedCalendar instances are matched by reference. Two versions share a processed
            // id only when the cache returns the very same object.
            var processedIds = new Dictionary<ProcessedCalendar, int>(ReferenceEqualityComparer.Instance);

            // WBS: nodes matched by their code path under the project node
            var wbsNodeNames = new Drarotro.Helpers.AutoIncrementDictionary<string>();
            var wbsBuilders = new List<WbsNodeBuilder>();
            var wbsIdByFullCode = new Dictionary<string, int>();
            var wbsScheduleIdToGlobalIdByProject = new Dictionary<int, TypedIndexArray<int>>();

            // Activities by code, relationships by their activities and type
            var activityNames = new Drarotro.Helpers.AutoIncrementDictionary<ValueTuple<int, string>>();
            var globalActIdByActCode = new Dictionary<string, int>();
            var activityCodes = new List<string>();
            var activityInitialNames = new List<int>();
            var relationshipKeys = new HashSet<ValueTuple<int, int, RelationshipType>>();

            for (int idx = 0; idx < numSchedules; idx++)
            {
                token.ThrowIfCancellationRequested();
                Schedule schedule = schedules[idx].Item2;
                int dataDate = dateTimeToMin(baseDate, schedules[idx].Item1.DataDate);

                var seenCalendars = new HashSet<int>();
                foreach (Calendar calendar in schedule.Calendars.rawArrayUnsafe)
                {
                    var key = (calendar.Name, calendar.CalendarType);
                    if (!calendarIndexByKey.TryGetValue(key, out int g))
                    {
                        g = calendarKeys.Count;
                        calendarKeys.Add(key);
                        calendarIndexByKey.Add(key, g);
                        calendarVersionIds.Add(new List<int>());
                    }
                    // A second calendar with the same name and type in one snapshot is ignored for
                    // versioning. Only the first one's work time counts.
                    if (!seenCalendars.Add(g)) continue;
                    // Each calendar is processed up to 366 days past its own snapshot's data date.
                    ProcessedCalendar processed = calendarCache.GetProcessedCalendar(calendar, dataDate + 366 * 1440);
                    List<int> calVersions = calendarVersionIds[g];
                    if (calVersions.Count > 0)
                    {
                        int last = calVersions[calVersions.Count - 1];
                        // A new version is made only when the work time differs from the
                        // calendar's last version, or its conversion factors do. Returning to an
                        // older work time still makes a new version.
                        if (ReferenceEquals(versionProcessed[last], processed) && versionList[last].conversionFactors.Equals(calendar.ConversionFactors))
                            continue;
                    }
                    if (!processedIds.TryGetValue(processed, out int processedId))
                    {
                        processedId = processedList.Count;
                        processedList.Add(processed);
                        processedIds.Add(processed, processedId);
                    }
                    int versionId = versionList.Count;
                    // Versions are named like "Standard", "Standard (v2)", "Standard (v3)" for the
                    // first, second and third.
                    string verName = calVersions.Count == 0 ? calendar.Name : calendar.Name + " (v" + (calVersions.Count + 1) + ")";
                    versionList.Add(new Types.UnifiedCalendarVersion(versionId, g, processedId, verName, calendar.Name, calendar.ConversionFactors, idx));
                    versionProcessed.Add(processed);
                    calVersions.Add(versionId);
                }

                // WBS, from the project node down, the children of each node in their sequence
                WbsNode[] wbsNodes = schedule.WbsNodes.rawArrayUnsafe;
                int root = schedule.WbsRootNodeId;
                var children = new List<int>[wbsNodes.Length];
                for (int n = 0; n < wbsNodes.Length; n++) children[n] = new List<int>();
                foreach (WbsNode node in wbsNodes)
                {
                    if (node.Id == root) continue;
                    // A node without a parent, or with itself as parent, hangs under the root.
                    // Node ids serve as indices into wbsNodes and children throughout.
                    int parent = node.ParentId.IsSome && node.ParentId.Value != node.Id ? node.ParentId.Value : root;
                    children[parent].Add(node.Id);
                }
                var seqNumComparer = new WbsSeqNumComparer(schedule.WbsNodes);
                // Children are sorted by sequence number so global nodes are created, and later
                // listed, in each snapshot's WBS order.
                foreach (List<int> nodeChildren in children) nodeChildren.Sort(seqNumComparer.Invoke);

                var wbsIds = new int[wbsNodes.Length];
                var fullCodes = new string[wbsNodes.Length];
                if (wbsNodes.Length > 0)
                {
                    int rootName = wbsNodeNames.GetOrIncrement(wbsNodes[root].Name);
                    // The global root comes from the first snapshot with a WBS. Every later
                    // snapshot's root maps to it, whatever its code.
                    if (wbsBuilders.Count == 0)
                        wbsBuilders.Add(new WbsNodeBuilder { code = wbsNodes[root].Code, fullCode = "", initialName = rootName, depth = 0, parent = -1 });
                    wbsIds[root] = 0;
                    fullCodes[root] = "";
                    var stack = new Stack<int>();
                    stack.Push(root);
                    while (stack.Count > 0)
                    {
                        int parent = stack.Pop();
                        foreach (int child in children[parent])
                        {
                            WbsNode node = wbsNodes[child];
                            // Children of the root take their bare code, and deeper nodes are
                            // joined with dots. For example, root, then "A", then "B" gives "A.B".
                            // Matching across snapshots is by this path alone.
                            string fullCode = parent == root ? node.Code : fullCodes[parent] + "." + node.Code;
                            int name = wbsNodeNames.GetOrIncrement(node.Name);
                            if (!wbsIdByFullCode.TryGetValue(fullCode, out int g))
                            {
                                g = wbsBuilders.Count;
                                wbsBuilders.Add(new WbsNodeBuilder
                                {
                                    code = node.Code, fullCode = fullCode, initialName = name,
                                    depth = wbsBuilders[wbsIds[parent]].depth + 1, parent = wbsIds[parent]
                                });
                                wbsIdByFullCode.Add(fullCode, g);
                            }
                            // A node not reachable from the root is never visited. Its wbsIds
                            // entry stays 0, which is the global root.
                            wbsIds[child] = g;
                            fullCodes[child] = fullCode;
                            stack.Push(child);
                        }
                    }
                }
                wbsScheduleIdToGlobalIdByProject.Add(idx, new TypedIndexArray<int>(wbsIds));

                Activity[] activities = schedule.Activities.rawArrayUnsafe;
                var actIds = new int[activities.Length];
                foreach (Activity act in activities)
                {
                    if (!globalActIdByActCode.TryGetValue(act.Code, out int g))
                    {
                        g = activityCodes.Count;
                        activityCodes.Add(act.Code);
                        globalActIdByActCode.Add(act.Code, g);
                        // An activity's first name in the snapshot order becomes its initial name.
                        // Later names are registered too, under the same unified id.
                        activityInitialNames.Add(activityNames.GetOrIncrement((g, act.Name)));
                    }
                    else
                    {
                        activityNames.GetOrIncrement((g, act.Name));
                    }
                    actIds[act.Id] = g;
                }
                foreach (Relationship[] predecessors in schedule.Predecessors.rawArrayUnsafe)
                    foreach (Relationship rel in predecessors)
                        relationshipKeys.Add((actIds[rel.PredActId], actIds[rel.SuccActId], rel.RelationshipType));

                // The first pass reports 0 to 50 percent. The loop does not run when numSchedules
                // is 0, so there is no division by zero.
                reportPercent.Invoke(50 * (idx + 1) / numSchedules);
            }

            // Calendars
            var calendarsByNameAndType = new Dictionary<ValueTuple<string, CalendarType>, Types.UnifiedCalendar>();
            var calendarArray = new Types.UnifiedCalendar[calendarKeys.Count];
            for (int g = 0; g < calendarKeys.Count; g++)
            {
                var (name, calType) = calendarKeys[g];
                bool sharesName = false;
                foreach (var other in calendarKeys)
                    if (other.Item1 == name && other.Item2 != calType) sharesName = true;
                calendarArray[g] = new Types.UnifiedCalendar(g, calType, name, sharesName, new TypedIndexArray<int>(calendarVersionIds[g].ToArray()));
                calendarsByNameAndType.Add(calendarKeys[g], calendarArray[g]);
            }
            var calendarIdsByNameAndType = new Dictionary<ValueTuple<string, CalendarType>, int>();
            foreach (KeyValuePair<ValueTuple<string, CalendarType>, Types.UnifiedCalendar> kv in calendarsByNameAndType)
            {
                Tuple<ValueTuple<string, CalendarType>, int> keyAndId = CalendarActivityCount.Instance.Invoke(kv);
                calendarIdsByNameAndType.Add(keyAndId.Item1, keyAndId.Item2);
            }
            var ensureDomain = new EnsureCalendarDomain(initialCalendarDomainMax);
            // Every processed calendar is made to cover at least a year past the last snapshot's
            // data date. This applies even to calendars first processed for an earlier snapshot.
            foreach (ProcessedCalendar processed in processedList) ensureDomain.Invoke(processed);
            var globalCalendars = new TypedIndexArray<Types.UnifiedCalendar>(calendarArray);
            var versions = new TypedIndexArray<Types.UnifiedCalendarVersion>(versionList.ToArray());
            var calendars = new Types.UnifiedCalendars<ProcessedCalendar>(globalCalendars, versions,
                new TypedIndexArray<ProcessedCalendar>(processedList.ToArray()));

            // WBS nodes, each created after its parent
            var wbsNodeArray = new Types.UnifiedWbsNode[wbsBuilders.Count];
            var wbsChildren = new List<Types.UnifiedWbsNode>[wbsBuilders.Count];
            for (int n = 0; n < wbsBuilders.Count; n++)
            {
                WbsNodeBuilder b = wbsBuilders[n];
                wbsChildren[n] = new List<Types.UnifiedWbsNode>();
                // Only the root has parent -1.
                var parent = b.parent < 0 ? FSharpValueOption<Types.UnifiedWbsNode>.ValueNone : FSharpValueOption<Types.UnifiedWbsNode>.NewValueSome(wbsNodeArray[b.parent]);
                wbsNodeArray[n] = new Types.UnifiedWbsNode(n, b.code, b.fullCode, b.initialName, b.depth, parent, wbsChildren[n]);
                if (b.parent >= 0) wbsChildren[b.parent].Add(wbsNodeArray[n]);
            }
            var postordered = new List<int>(wbsBuilders.Count);
            if (wbsBuilders.Count > 0)
            {
                // This is an iterative post-order walk that lists children before their parent.
                // Children are pushed in reverse, so they come out in list order. For example, a
                // root 0 with leaf children 1 and 2 gives 1, 2, 0.
                var stack = new Stack<ValueTuple<int, bool>>();
                stack.Push((0, false));
                while (stack.Count > 0)
                {
                    var (n, childrenDone) = stack.Pop();
                    if (childrenDone) { postordered.Add(n); continue; }
                    stack.Push((n, true));
                    for (int c = wbsChildren[n].Count - 1; c >= 0; c--) stack.Push((wbsChildren[n][c].id, false));
                }
            }
            var globalWbs = new Types.UnifiedWbs(new TypedIndexArray<Types.UnifiedWbsNode>(wbsNodeArray), postordered.ToArray(),
                wbsNodeArray.Length > 0 ? wbsNodeArray[0] : null, wbsNodeNames.GetInvertedArray());

            // Relationships, numbered in the order of their successor (then predecessor and type), so that the
            // predecessor runs of the activities list them by id
            var relationshipList = new List<ValueTuple<int, int, RelationshipType>>(relationshipKeys);
            // Relationships are sorted by successor, then predecessor, then type. The ids follow
            // this order, so predecessorRels in id order is grouped by successor as relsHandles
            // expects.
            relationshipList.Sort((x, y) =>
            {
                int c = x.Item2.CompareTo(y.Item2);
                if (c != 0) return c;
                c = x.Item1.CompareTo(y.Item1);
                return c != 0 ? c : x.Item3.CompareTo(y.Item3);
            });
            int numActivities = activityCodes.Count;
            int numRelationships = relationshipList.Count;
            var globalRelIdByGlobalActIds = new Dictionary<ValueTuple<int, int, RelationshipType>, int>();
            var relationships = new Types.UnifiedRel[numRelationships];
            for (int r = 0; r < numRelationships; r++)
            {
                var (pred, succ, relType) = relationshipList[r];
                relationships[r] = new Types.UnifiedRel(r, pred, succ, relType);
                globalRelIdByGlobalActIds.Add(relationshipList[r], r);
            }
            var predecessorRels = (Types.UnifiedRel[])relationships.Clone();
            var successorRels = (Types.UnifiedRel[])relationships.Clone();
            // successorRels is sorted by predecessor, then successor, then type, so that it is
            // grouped by predecessor.
            Array.Sort(successorRels, (x, y) =>
            {
                int c = x.predActId.CompareTo(y.predActId);
                if (c != 0) return c;
                c = x.succActId.CompareTo(y.succActId);
                return c != 0 ? c : x.relType.CompareTo(y.relType);
            });
            var successorRelIndices = new int[numRelationships];
            // This maps a relationship id to its position in successorRels.
            for (int i = 0; i < numRelationships; i++) successorRelIndices[successorRels[i].id] = i;
            var predecessorHandles = relsHandles(numActivities, predecessorRels, true);
            var successorHandles = relsHandles(numActivities, successorRels, false);
            // Name ids index this array of names. The unified activity id in each key is dropped.
            TypedIndexArray<string> strings = new TypedIndexArray<string>(Array.ConvertAll(activityNames.GetInvertedArray().rawArrayUnsafe, key => key.Item2));
            var network = new Types.UnifiedNetwork(numActivities, numRelationships, new TypedIndexArray<Types.UnifiedRel>(relationships),
                new TypedIndexArray<Types.UnifiedRel>(predecessorRels), successorRels, new TypedIndexArray<int>(successorRelIndices),
                new TypedIndexArray<Types.RelsHandle>(predecessorHandles), new TypedIndexArray<Types.RelsHandle>(successorHandles),
                new TypedIndexArray<string>(activityCodes.ToArray()), globalActIdByActCode, strings,
                new TypedIndexArray<int>(activityInitialNames.ToArray()));

            var unifiedSchedule = new Types.UnifiedSchedule<ProcessedCalendar>(baseDate, network, calendars, globalWbs);

            // The snapshots over the unified network
            var toSnapshot = new ScheduleToSnapshot(dataset, globalCalendars, versions, calendarIdsByNameAndType, wbsScheduleIdToGlobalIdByProject,
                wbsNodeNames, globalWbs, activityNames, globalActIdByActCode, globalRelIdByGlobalActIds, network);
            var snapshots = new Types.ScheduleSnapshot[numSchedules];
            var activityIdsBySnapshot = new TypedIndexArray<int>[numSchedules];
            for (int idx = 0; idx < numSchedules; idx++)
            {
                token.ThrowIfCancellationRequested();
                Tuple<Types.ScheduleSnapshot, TypedIndexArray<int>> snapshotAndIds = toSnapshot.Invoke(idx, schedules[idx]);
                snapshots[idx] = snapshotAndIds.Item1;
                activityIdsBySnapshot[idx] = snapshotAndIds.Item2;
                // The second pass reports 50 to 100 percent.
                reportPercent.Invoke(50 + 50 * (idx + 1) / numSchedules);
            }

            sw.Stop();
            return new UnifiedDataset(unifiedSchedule, new TypedIndexArray<Types.ScheduleSnapshot>(snapshots), dataset,
                new TypedIndexArray<TypedIndexArray<int>>(activityIdsBySnapshot), sw.Elapsed);
        }

        /// For each activity, where its run of relationships starts in rels (grouped by successor when arePredecessors,
        /// else by predecessor) and how many it has.
        static Types.RelsHandle[] relsHandles(int numActivities, Types.UnifiedRel[] rels, bool arePredecessors)
        {
            var counts = new int[numActivities];
            // Runs are laid out in ascending activity id, so rels must already be grouped in that
            // order. For example, counts 2, 0, 1 give handles (0, 2), (2, 0), (2, 1).
            foreach (Types.UnifiedRel rel in rels) counts[arePredecessors ? rel.succActId : rel.predActId]++;
            var handles = new Types.RelsHandle[numActivities];
            int offset = 0;
            for (int a = 0; a < numActivities; a++)
            {
                handles[a] = new Types.RelsHandle(offset, counts[a]);
                offset += counts[a];
            }
            return handles;
        }
    }

    public static partial class Types
    {
        public sealed partial class UnifiedNetwork
        {
            public UnifiedNetwork(int numActivities, int numRelationships, UtilFs.Collections.TypedIndexArray<UnifiedRel> relationships,
                UtilFs.Collections.TypedIndexArray<UnifiedRel> predecessorRels, UnifiedRel[] successorRels,
                UtilFs.Collections.TypedIndexArray<int> successorRelIndices, UtilFs.Collections.TypedIndexArray<RelsHandle> predecessorHandles,
                UtilFs.Collections.TypedIndexArray<RelsHandle> successorHandles, UtilFs.Collections.TypedIndexArray<string> activityCodes,
                Dictionary<string, int> activityIdsByCode, UtilFs.Collections.TypedIndexArray<string> strings,
                UtilFs.Collections.TypedIndexArray<int> activityInitialNames)
            {
                _numActivities = numActivities;
                _numRelationships = numRelationships;
                _relationships = relationships;
                _predecessorRels = predecessorRels;
                _successorRels = successorRels;
                _successorRelIndices = successorRelIndices;
                _predecessorHandles = predecessorHandles;
                _successorHandles = successorHandles;
                _activityCodes = activityCodes;
                _activityIdsByCode = activityIdsByCode;
                _strings = strings;
                _activityInitialNames = activityInitialNames;
            }
        }
    }

    public static partial class Helpers
    {
        /// The project of a snapshot as the parser takes it: the inverse of convertToProjectInfoSDA.
        public static Drarotro.ProjectInfo convertToProjectInfo(Types.ProjectInfoSDA projectInfo) =>
            new Drarotro.ProjectInfo(
                projectInfo.XerId,
                projectInfo.ContainingFile,
                projectInfo.FileEncoding,
                projectInfo.ProjectId,
                projectInfo.ProjectName,
                FSharpValueOption<DateTime>.NewValueSome(projectInfo.DataDate),
                projectInfo.RawDataDate,
                projectInfo.PlannedStart,
                projectInfo.CurrentFinish,
                projectInfo.MustFinishBy,
                projectInfo.DefaultCalendarXerId,
                projectInfo.CriticalPathType,
                projectInfo.IsExternalStub,
                projectInfo.IsInMergeMode);
    }
}
