using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Drarotro.Scheduling;
using FSharp.Collections.ParallelSeq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da
{
    // The diff stage of the pipeline: what changed between each pair of consecutive snapshots of a unified dataset.
    public static partial class DelayCalculation
    {
        internal sealed partial class DiffSnapshotsClosure
        {
            public override DiffedSnapshots Invoke(int idx, Tuple<Types.ScheduleSnapshot, Types.ScheduleSnapshot> pair) =>
                diffSnapshots(treatIrregularActualsAsProgress, dataset._schedule._revisionData._relationships, idx, pair.Item1, pair.Item2);
        }

        /// Diffs each pair of consecutive snapshots of the dataset (diff i goes from snapshot i to snapshot i + 1).
        public static DiffedDataset diffDataset(CancellationToken token, FSharpFunc<int, Unit> reportPercent,
            bool treatIrregularActualsAsProgress, UnifiedDataset dataset)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            reportPercent.Invoke(0);
            // Pairwise yields one pair per consecutive snapshots, so n snapshots give n - 1 diffs,
            // and fewer than two give none.
            Tuple<Types.ScheduleSnapshot, Types.ScheduleSnapshot>[] pairs = ArrayModule.Pairwise(dataset._snapshots.rawArrayUnsafe);
            // The sequence is ordered, so each diff's index and its position in the result match
            // the position of its pair. The token lets cancellation stop the parallel map partway.
            DiffedSnapshots[] diffs = SeqModule.ToArray(PSeqModule.mapi(
                new DiffSnapshotsClosure(treatIrregularActualsAsProgress, dataset),
                PSeqModule.withCancellation(token, PSeqModule.ordered(pairs))));
            reportPercent.Invoke(100);
            return new DiffedDataset(dataset, new TypedIndexArray<DiffedSnapshots>(diffs), stopwatch.Elapsed);
        }

        /// <summary>
        /// Dates use int.MaxValue to mean "no date". This maps that marker to ValueNone and every
        /// other value to ValueSome.
        /// </summary>
        static FSharpValueOption<int> dateOption(int date) =>
            date == int.MaxValue ? FSharpValueOption<int>.ValueNone : FSharpValueOption<int>.NewValueSome(date);

        /// Lists what changed from `before` to `after` (two snapshots over the same unified network; `relationships` are
        /// the network's relationships by id). Actual dates recorded in the period (from the previous data date to the new
        /// one) are progress; those dated before the previous data date or after the new one are irregular (past or
        /// future), unless `treatIrregularActualsAsProgress`, in which case they are progress too, at the nearest end of
        /// the period. An actual date that changes once recorded is an improper change.
        public static DiffedSnapshots diffSnapshots(bool treatIrregularActualsAsProgress, TypedIndexArray<Types.UnifiedRel> relationships,
            int id, Types.ScheduleSnapshot before, Types.ScheduleSnapshot after)
        {
            int sourceProject = after.projectId;
            int periodStart = before.dataDate;
            int periodFinish = after.dataDate;
            bool[] existedBefore = before.activityExists.rawArrayUnsafe;
            bool[] existsAfter = after.activityExists.rawArrayUnsafe;
            // Both snapshots are over the same unified network, so the activity arrays of `before`
            // are read with the same ids as those of `after`.
            int numActivities = existsAfter.Length;

            var actualStarts = new List<ActivityStartedEvent>();
            var actualFinishes = new List<ActivityFinishedEvent>();
            var irregularPastStarts = new List<ActivityIrregularStartEvent>();
            var irregularPastFinishes = new List<ActivityIrregularFinishEvent>();
            var irregularFutureStarts = new List<ActivityIrregularStartEvent>();
            var irregularFutureFinishes = new List<ActivityIrregularFinishEvent>();
            var startsImproperlyChanged = new List<ActualStartImproperlyChangedEvent>();
            var finishesImproperlyChanged = new List<ActualFinishImproperlyChangedEvent>();
            var calendarsReassigned = new List<ActivityCalendarReassignedEvent>();
            var typesChanged = new List<ActivityTypeChangedEvent>();
            var constraintsChanged = new List<ConstraintChangedEvent>();
            var suspendResumesChanged = new List<SuspendResumeChangedEvent>();
            var externalEarlyStartsChanged = new List<ActivityExternalEarlyStartChangedEvent>();
            var externalPredsModified = new List<ActivityExternalPredecessorModifiedEvent>();
            var wbsNodesChanged = new List<ActivityWbsNodeChangedEvent>();
            var namesChanged = new List<ActivityNameChangedEvent>();

            for (int act = 0; act < numActivities; act++)
            {
                // Activities gone from `after` get no per-activity events here. Their removal is
                // reported only through the structure change batches.
                if (!existsAfter[act])
                    continue;
                bool existed = existedBefore[act];

                // actual start
                int beforeStart = existed ? before.activityActualStart.rawArrayUnsafe[act] : int.MaxValue;
                int afterStart = after.activityActualStart.rawArrayUnsafe[act];
                if (beforeStart == int.MaxValue)
                {
                    if (afterStart != int.MaxValue)
                    {
                        // The period bounds are inclusive on both ends.
                        if (afterStart >= periodStart && afterStart <= periodFinish)
                            actualStarts.Add(new ActivityStartedEvent(act, afterStart, false));
                        else if (treatIrregularActualsAsProgress)
                            actualStarts.Add(new ActivityStartedEvent(act, afterStart < periodStart ? periodStart : periodFinish, true));
                        else if (afterStart < periodStart)
                            irregularPastStarts.Add(new ActivityIrregularStartEvent(act, beforeStart, beforeStart, afterStart));
                        else
                            irregularFutureStarts.Add(new ActivityIrregularStartEvent(act, beforeStart, beforeStart, afterStart));
                    }
                }
                else if (afterStart != beforeStart)
                    startsImproperlyChanged.Add(new ActualStartImproperlyChangedEvent(sourceProject, act, dateOption(afterStart)));

                // actual finish
                int beforeFinish = existed ? before.activityActualFinish.rawArrayUnsafe[act] : int.MaxValue;
                int afterFinish = after.activityActualFinish.rawArrayUnsafe[act];
                if (beforeFinish == int.MaxValue)
                {
                    if (afterFinish != int.MaxValue)
                    {
                        if (afterFinish >= periodStart && afterFinish <= periodFinish)
                            actualFinishes.Add(new ActivityFinishedEvent(act, afterFinish, false));
                        else if (treatIrregularActualsAsProgress)
                            actualFinishes.Add(new ActivityFinishedEvent(act, afterFinish < periodStart ? periodStart : periodFinish, true));
                        else if (afterFinish < periodStart)
                            irregularPastFinishes.Add(new ActivityIrregularFinishEvent(act, beforeFinish, beforeFinish, afterFinish));
                        else
                            irregularFutureFinishes.Add(new ActivityIrregularFinishEvent(act, beforeFinish, beforeFinish, afterFinish));
                    }
                }
                else if (afterFinish != beforeFinish)
                    finishesImproperlyChanged.Add(new ActualFinishImproperlyChangedEvent(sourceProject, act, dateOption(beforeFinish), dateOption(afterFinish)));

                // the rest concerns activities that stay: added ones come with the structure changes
                if (!existed)
                    continue;

                int beforeCal = before.activityCalendarId.rawArrayUnsafe[act];
                int afterCal = after.activityCalendarId.rawArrayUnsafe[act];
                if (beforeCal != afterCal)
                    calendarsReassigned.Add(new ActivityCalendarReassignedEvent(act, beforeCal, afterCal));

                Drarotro.ActivityType beforeType = before.activityType.rawArrayUnsafe[act];
                Drarotro.ActivityType afterType = after.activityType.rawArrayUnsafe[act];
                if (beforeType != afterType)
                    typesChanged.Add(new ActivityTypeChangedEvent(sourceProject, act, beforeType, afterType));

                Drarotro.ActivityConstraint beforeConstraint = before.activityConstraint.rawArrayUnsafe[act];
                Drarotro.ActivityConstraint afterConstraint = after.activityConstraint.rawArrayUnsafe[act];
                int beforeCalcConstraint = before.activityCalculationConstraint.rawArrayUnsafe[act];
                int afterCalcConstraint = after.activityCalculationConstraint.rawArrayUnsafe[act];
                // The constraint and the calculation constraint are compared together, and one
                // event carries both pairs.
                if (!Equals(beforeConstraint, afterConstraint) || beforeCalcConstraint != afterCalcConstraint)
                    constraintsChanged.Add(new ConstraintChangedEvent(act, beforeConstraint, beforeCalcConstraint, afterConstraint, afterCalcConstraint));

                bool wasSuspended = before.activitySuspendResume.TryGetValue(act, out ValueTuple<int, int> beforeSuspendResume);
                bool isSuspended = after.activitySuspendResume.TryGetValue(act, out ValueTuple<int, int> afterSuspendResume);
                // Gaining or losing a suspend/resume entry is a change, and so is any difference
                // in either of its two dates.
                if (wasSuspended != isSuspended || (isSuspended && !beforeSuspendResume.Equals(afterSuspendResume)))
                    suspendResumesChanged.Add(new SuspendResumeChangedEvent(act,
                        wasSuspended ? dateOption(beforeSuspendResume.Item1) : FSharpValueOption<int>.ValueNone,
                        wasSuspended ? dateOption(beforeSuspendResume.Item2) : FSharpValueOption<int>.ValueNone,
                        isSuspended ? dateOption(afterSuspendResume.Item1) : FSharpValueOption<int>.ValueNone,
                        isSuspended ? dateOption(afterSuspendResume.Item2) : FSharpValueOption<int>.ValueNone));

                bool hadExplicit = before.activityExplicitExternalEarlyStarts.TryGetValue(act, out int beforeExplicit);
                bool hasExplicit = after.activityExplicitExternalEarlyStarts.TryGetValue(act, out int afterExplicit);
                // This compares only the explicit external early start. Gaining or losing an entry
                // counts as a change.
                if (hadExplicit != hasExplicit || (hasExplicit && beforeExplicit != afterExplicit))
                    externalEarlyStartsChanged.Add(new ActivityExternalEarlyStartChangedEvent(act,
                        hadExplicit ? FSharpValueOption<int>.NewValueSome(beforeExplicit) : FSharpValueOption<int>.ValueNone,
                        hasExplicit ? FSharpValueOption<int>.NewValueSome(afterExplicit) : FSharpValueOption<int>.ValueNone));

                diffExternalPredecessors(before, after, act, externalPredsModified);

                int beforeNode = before.activityWbsNode.rawArrayUnsafe[act];
                int afterNode = after.activityWbsNode.rawArrayUnsafe[act];
                if (beforeNode != afterNode)
                    wbsNodesChanged.Add(new ActivityWbsNodeChangedEvent(act, beforeNode, afterNode));

                int beforeName = before.activityName.rawArrayUnsafe[act];
                int afterName = after.activityName.rawArrayUnsafe[act];
                if (beforeName != afterName)
                    namesChanged.Add(new ActivityNameChangedEvent(act, beforeName, afterName));
            }

            // Progress events are ordered by date, with ties broken by activity id, so the order
            // does not depend on the order of the loop.
            actualStarts.Sort((x, y) => x.actualStart != y.actualStart ? x.actualStart.CompareTo(y.actualStart) : x.actId.CompareTo(y.actId));
            actualFinishes.Sort((x, y) => x.actualFinish != y.actualFinish ? x.actualFinish.CompareTo(y.actualFinish) : x.actId.CompareTo(y.actId));

            // relationship lags
            var lagsChanged = new List<LagChangedEvent>();
            bool[] relExistedBefore = before.relationshipExists.rawArrayUnsafe;
            bool[] relExistsAfter = after.relationshipExists.rawArrayUnsafe;
            for (int rel = 0; rel < relExistsAfter.Length; rel++)
            {
                // Lags are compared only for relationships present in both snapshots. Added and
                // removed relationships are handled by structureChangeBatches.
                if (!relExistedBefore[rel] || !relExistsAfter[rel])
                    continue;
                int beforeLag = before.relationshipLag.rawArrayUnsafe[rel];
                int afterLag = after.relationshipLag.rawArrayUnsafe[rel];
                if (beforeLag != afterLag)
                {
                    Types.UnifiedRel r = relationships.rawArrayUnsafe[rel];
                    lagsChanged.Add(new LagChangedEvent(rel, r.predActId, r.succActId, beforeLag, afterLag));
                }
            }

            // calendars
            var calendarsEdited = new List<CalendarEditedEvent>();
            Types.UnifiedCalendarVersion[] beforeVersions = before.calendarVersion.rawArrayUnsafe;
            Types.UnifiedCalendarVersion[] afterVersions = after.calendarVersion.rawArrayUnsafe;
            // Only calendar ids present in both arrays are compared.
            for (int cal = 0; cal < Math.Min(beforeVersions.Length, afterVersions.Length); cal++)
            {
                Types.UnifiedCalendarVersion beforeVersion = beforeVersions[cal];
                Types.UnifiedCalendarVersion afterVersion = afterVersions[cal];
                // A calendar version missing on either side is not an edit. An edit is a change of
                // version id.
                if (beforeVersion != null && afterVersion != null && beforeVersion.id != afterVersion.id)
                    calendarsEdited.Add(new CalendarEditedEvent(cal, beforeVersion.id, beforeVersion.processedId, afterVersion.id, afterVersion.processedId));
            }

            // WBS nodes
            var wbsNodesAddedOrRemoved = new List<WbsNodeAddedOrRemovedEvent>();
            var wbsNodesRenamed = new List<WbsNodeNameChangedEvent>();
            bool[] nodeExistedBefore = before.wbsNodeExists.rawArrayUnsafe;
            bool[] nodeExistsAfter = after.wbsNodeExists.rawArrayUnsafe;
            for (int node = 0; node < nodeExistsAfter.Length; node++)
            {
                // A change in existence is reported as added when the node exists after and as
                // removed otherwise. Renames are checked only for nodes that stay.
                if (nodeExistedBefore[node] != nodeExistsAfter[node])
                    wbsNodesAddedOrRemoved.Add(new WbsNodeAddedOrRemovedEvent(node, sourceProject, nodeExistsAfter[node]));
                else if (nodeExistsAfter[node])
                {
                    int beforeName = before.wbsNodeName.rawArrayUnsafe[node];
                    int afterName = after.wbsNodeName.rawArrayUnsafe[node];
                    if (beforeName != afterName)
                        wbsNodesRenamed.Add(new WbsNodeNameChangedEvent(node, beforeName, afterName));
                }
            }

            // schedule options: the engine reads the SS lag mode as "from actual starts" and the progressed mode as
            // "progress override"
            bool wasSsFromActuals = before.startToStartLagMode == Drarotro.StartToStartLagMode.ActualStart;
            bool isSsFromActuals = after.startToStartLagMode == Drarotro.StartToStartLagMode.ActualStart;
            FSharpValueOption<StartToStartLagModeChangedEvent> startToStartChanged = wasSsFromActuals == isSsFromActuals
                ? FSharpValueOption<StartToStartLagModeChangedEvent>.ValueNone
                : FSharpValueOption<StartToStartLagModeChangedEvent>.NewValueSome(new StartToStartLagModeChangedEvent(wasSsFromActuals, isSsFromActuals));
            // The event carries whether external relationships are active in `after`, which is the
            // negation of the ignore flag.
            FSharpValueOption<AreExternalRelationshipsActiveChangedEvent> externalsActiveChanged = before.ignoreExternalRelationships == after.ignoreExternalRelationships
                ? FSharpValueOption<AreExternalRelationshipsActiveChangedEvent>.ValueNone
                : FSharpValueOption<AreExternalRelationshipsActiveChangedEvent>.NewValueSome(new AreExternalRelationshipsActiveChangedEvent(!after.ignoreExternalRelationships));
            bool wasOverride = before.progressedSchedulingMode == Drarotro.ProgressedSchedulingMode.ProgressOverride;
            bool isOverride = after.progressedSchedulingMode == Drarotro.ProgressedSchedulingMode.ProgressOverride;
            FSharpValueOption<ProgressedSchedulingModeChangedEvent> progressedModeChanged = wasOverride == isOverride
                ? FSharpValueOption<ProgressedSchedulingModeChangedEvent>.ValueNone
                : FSharpValueOption<ProgressedSchedulingModeChangedEvent>.NewValueSome(new ProgressedSchedulingModeChangedEvent(wasOverride, isOverride));

            return new DiffedSnapshots(id, before, after,
                structureChangeBatches(relationships, before, after),
                calendarsEdited.ToArray(),
                actualStarts.ToArray(), actualFinishes.ToArray(),
                irregularPastStarts.ToArray(), irregularPastFinishes.ToArray(),
                irregularFutureStarts.ToArray(), irregularFutureFinishes.ToArray(),
                calendarsReassigned.ToArray(), typesChanged.ToArray(), constraintsChanged.ToArray(),
                startsImproperlyChanged.ToArray(), finishesImproperlyChanged.ToArray(),
                suspendResumesChanged.ToArray(), externalEarlyStartsChanged.ToArray(), externalPredsModified.ToArray(),
                wbsNodesChanged.ToArray(), namesChanged.ToArray(), lagsChanged.ToArray(),
                wbsNodesAddedOrRemoved.ToArray(), wbsNodesRenamed.ToArray(),
                startToStartChanged, externalsActiveChanged, progressedModeChanged);
        }

        /// External predecessors of an activity added, removed or modified (matched by external project, activity and
        /// relationship type), each with the activity's external early start before and after.
        static void diffExternalPredecessors(Types.ScheduleSnapshot before, Types.ScheduleSnapshot after, int act,
            List<ActivityExternalPredecessorModifiedEvent> events)
        {
            // An activity with no entry is treated as having no external predecessors. When it has
            // none on either side, no events are raised.
            before.externalActivityPredecessors.TryGetValue(act, out Types.ExternalRelationshipWithDrivingDate[] beforePreds);
            after.externalActivityPredecessors.TryGetValue(act, out Types.ExternalRelationshipWithDrivingDate[] afterPreds);
            beforePreds ??= Array.Empty<Types.ExternalRelationshipWithDrivingDate>();
            afterPreds ??= Array.Empty<Types.ExternalRelationshipWithDrivingDate>();
            if (beforePreds.Length == 0 && afterPreds.Length == 0)
                return;

            // The external early starts before and after are attached to every event raised for
            // this activity.
            FSharpValueOption<int> oldEarlyStart = before.activityExternalEarlyStarts.TryGetValue(act, out ExternalEarlyStartDate beforeDate)
                ? FSharpValueOption<int>.NewValueSome(beforeDate.Date) : FSharpValueOption<int>.ValueNone;
            FSharpValueOption<int> newEarlyStart = after.activityExternalEarlyStarts.TryGetValue(act, out ExternalEarlyStartDate afterDate)
                ? FSharpValueOption<int>.NewValueSome(afterDate.Date) : FSharpValueOption<int>.ValueNone;
            // Every event is stamped with whether external relationships are active in `after`.
            bool isExternal = !after.ignoreExternalRelationships;

            var beforeByKey = new Dictionary<ValueTuple<string, string, Drarotro.RelationshipType>, Types.ExternalRelationshipWithDrivingDate>();
            // When several predecessors share a key, the last one is kept for comparison.
            foreach (var pred in beforePreds)
                beforeByKey[externalKey(pred)] = pred;
            // Tracks the keys still present after, so the later pass reports only the predecessors
            // that disappeared.
            var matched = new HashSet<ValueTuple<string, string, Drarotro.RelationshipType>>();
            foreach (var pred in afterPreds)
            {
                var key = externalKey(pred);
                if (beforeByKey.TryGetValue(key, out Types.ExternalRelationshipWithDrivingDate old))
                {
                    matched.Add(key);
                    if (!old.Equals(pred))
                        events.Add(new ActivityExternalPredecessorModifiedEvent(act,
                            ExternalRelationshipChange.NewExternalRelModified(
                                new OldNew<Types.ExternalRelationshipWithDrivingDate, Types.ExternalRelationshipWithDrivingDate>(pred, old)),
                            oldEarlyStart, newEarlyStart, isExternal));
                }
                else
                    events.Add(new ActivityExternalPredecessorModifiedEvent(act, ExternalRelationshipChange.NewExternalRelAdded(pred),
                        oldEarlyStart, newEarlyStart, isExternal));
            }
            // A `before` predecessor whose key matched any `after` predecessor is not reported as
            // removed, even if other predecessors share that key.
            foreach (var pred in beforePreds)
                if (!matched.Contains(externalKey(pred)))
                    events.Add(new ActivityExternalPredecessorModifiedEvent(act, ExternalRelationshipChange.NewExternalRelRemoved(pred),
                        oldEarlyStart, newEarlyStart, isExternal));
        }

        /// <summary>
        /// Predecessors are matched by project code, activity code and relationship type. A change
        /// of any other field counts as a modification rather than a removal plus an addition.
        /// </summary>
        static ValueTuple<string, string, Drarotro.RelationshipType> externalKey(Types.ExternalRelationshipWithDrivingDate pred) =>
            new ValueTuple<string, string, Drarotro.RelationshipType>(pred.relationship.ProjectCode, pred.relationship.ActivityCode, pred.relationship.RelationshipType);

        /// <summary>
        /// This is a union-find lookup with path halving, in which each step points i at its
        /// grandparent to shorten later lookups. The parents array must start with every element as
        /// its own parent.
        /// </summary>
        static int findRoot(int[] parents, int i)
        {
            while (parents[i] != i)
            {
                parents[i] = parents[parents[i]];
                i = parents[i];
            }
            return i;
        }

        /// <summary>
        /// The smaller root always becomes the parent, so a set's root is always its lowest member.
        /// The sorted dictionaries below rely on this to order fragnets and batches by activity.
        /// </summary>
        static void unite(int[] parents, int a, int b)
        {
            int rootA = findRoot(parents, a);
            int rootB = findRoot(parents, b);
            if (rootA != rootB)
                parents[Math.Max(rootA, rootB)] = Math.Min(rootA, rootB);
        }

        /// The activities and relationships that appear or disappear, grouped into batches of changes that touch each
        /// other (through shared activities). Added (removed) activities linked by added (removed) relationships form a
        /// fragnet, with its relationships to the activities that stay; relationships between activities that stay are
        /// single relationships.
        static ScheduleStructure.StructureChangeBatch[] structureChangeBatches(TypedIndexArray<Types.UnifiedRel> relationships,
            Types.ScheduleSnapshot before, Types.ScheduleSnapshot after)
        {
            bool[] existedBefore = before.activityExists.rawArrayUnsafe;
            bool[] existsAfter = after.activityExists.rawArrayUnsafe;
            bool[] relExistedBefore = before.relationshipExists.rawArrayUnsafe;
            bool[] relExistsAfter = after.relationshipExists.rawArrayUnsafe;

            var changedRels = new List<int>();
            for (int rel = 0; rel < relExistsAfter.Length; rel++)
                if (relExistedBefore[rel] != relExistsAfter[rel])
                    changedRels.Add(rel);
            bool anyActivityChanged = false;
            // The loop stops at the first activity whose existence changed.
            for (int act = 0; act < existsAfter.Length && !anyActivityChanged; act++)
                anyActivityChanged = existedBefore[act] != existsAfter[act];
            // When nothing was added or removed, the result is empty and the union-find arrays are
            // not allocated.
            if (changedRels.Count == 0 && !anyActivityChanged)
                return Array.Empty<ScheduleStructure.StructureChangeBatch>();

            int numActivities = existsAfter.Length;
            // batchOf groups every activity touched by a changed relationship. fragnetOf groups
            // only activities joined by a changed relationship whose two ends both changed.
            int[] batchOf = new int[numActivities];
            int[] fragnetOf = new int[numActivities];
            for (int act = 0; act < numActivities; act++)
            {
                batchOf[act] = act;
                fragnetOf[act] = act;
            }
            // Every fragnet link is also a batch link, so each fragnet lies wholly inside one
            // batch.
            foreach (int rel in changedRels)
            {
                Types.UnifiedRel r = relationships.rawArrayUnsafe[rel];
                unite(batchOf, r.predActId, r.succActId);
                // Both ends must have been added or removed for the link to count. A relationship
                // from an activity that stays to a changed one links the two only at batch level.
                if (existedBefore[r.predActId] != existsAfter[r.predActId] && existedBefore[r.succActId] != existsAfter[r.succActId])
                    unite(fragnetOf, r.predActId, r.succActId);
            }

            // fragnets by their root activity, batches by theirs, in activity order
            var fragnetActs = new SortedDictionary<int, List<int>>();
            // An added or removed activity with no changed relationships becomes a single-activity
            // fragnet in its own batch.
            for (int act = 0; act < numActivities; act++)
                if (existedBefore[act] != existsAfter[act])
                {
                    int root = findRoot(fragnetOf, act);
                    if (!fragnetActs.TryGetValue(root, out List<int> acts))
                        fragnetActs.Add(root, acts = new List<int>());
                    acts.Add(act);
                }
            var fragnetRels = new Dictionary<int, ValueTuple<List<int>, List<int>, List<int>>>();
            foreach (int root in fragnetActs.Keys)
                fragnetRels.Add(root, new ValueTuple<List<int>, List<int>, List<int>>(new List<int>(), new List<int>(), new List<int>()));

            var batches = new SortedDictionary<int, ValueTuple<List<ScheduleStructure.Fragnet>, List<ScheduleStructure.Fragnet>, List<int>, List<int>>>();
            ValueTuple<List<ScheduleStructure.Fragnet>, List<ScheduleStructure.Fragnet>, List<int>, List<int>> batchAt(int act)
            {
                int root = findRoot(batchOf, act);
                if (!batches.TryGetValue(root, out var batch))
                {
                    batch = new ValueTuple<List<ScheduleStructure.Fragnet>, List<ScheduleStructure.Fragnet>, List<int>, List<int>>(
                        new List<ScheduleStructure.Fragnet>(), new List<ScheduleStructure.Fragnet>(), new List<int>(), new List<int>());
                    batches.Add(root, batch);
                }
                return batch;
            }

            foreach (int rel in changedRels)
            {
                Types.UnifiedRel r = relationships.rawArrayUnsafe[rel];
                bool predChanged = existedBefore[r.predActId] != existsAfter[r.predActId];
                bool succChanged = existedBefore[r.succActId] != existsAfter[r.succActId];
                // In a fragnet, Item1 holds the internal relationships, Item2 those coming in from
                // activities that stay, and Item3 those going out to them. Both ends of an
                // internal relationship share a root, so indexing it by the successor is enough.
                if (predChanged && succChanged)
                    fragnetRels[findRoot(fragnetOf, r.succActId)].Item1.Add(rel);
                else if (succChanged)
                    fragnetRels[findRoot(fragnetOf, r.succActId)].Item2.Add(rel);
                else if (predChanged)
                    fragnetRels[findRoot(fragnetOf, r.predActId)].Item3.Add(rel);
                else if (relExistsAfter[rel])
                    batchAt(r.predActId).Item3.Add(rel);
                else
                    batchAt(r.predActId).Item4.Add(rel);
            }

            foreach (KeyValuePair<int, List<int>> fragnet in fragnetActs)
            {
                var rels = fragnetRels[fragnet.Key];
                var built = new ScheduleStructure.Fragnet(fragnet.Value.ToArray(), rels.Item1.ToArray(), rels.Item2.ToArray(), rels.Item3.ToArray());
                // The root's existence after decides whether the whole fragnet is filed as added
                // or removed.
                if (existsAfter[fragnet.Key])
                    batchAt(fragnet.Key).Item1.Add(built);
                else
                    batchAt(fragnet.Key).Item2.Add(built);
            }

            // Batch ids run from 0 in the order of the batches' lowest activity.
            var result = new ScheduleStructure.StructureChangeBatch[batches.Count];
            int batchId = 0;
            foreach (var batch in batches.Values)
            {
                result[batchId] = new ScheduleStructure.StructureChangeBatch(batchId, batch.Item1.ToArray(), batch.Item2.ToArray(), batch.Item3.ToArray(), batch.Item4.ToArray());
                batchId++;
            }
            return result;
        }
    }
}
