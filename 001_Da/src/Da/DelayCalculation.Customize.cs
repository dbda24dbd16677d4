using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Drarotro.Scheduling;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da
{
    // The customize stage of the pipeline: it turns each period's differences
    // into the batches of schedule revisions the simulation plays back. The closures AddWbsNodeNameChangedEvent..SetInProgressActsAtPeriodStart (Da/DelayCalculation.CustomizeClosures.cs) are
    // pieces of it.
    public static partial class DelayCalculation
    {
        /// Customizes every period of the dataset (see customizeDiff); reports 0..100 percent as the periods are done.
        public static CustomizedDataset customizeDataset(CancellationToken token, FSharpFunc<int, Unit> reportPercent, StructureAnalyzedDataset dataset)
        {
            // Started before the first report, so the elapsed time stored in the result covers
            // every period.
            Stopwatch stopwatch = Stopwatch.StartNew();
            // Reported up front, so a dataset with no periods still reports 0 and then nothing
            // more.
            reportPercent.Invoke(0);
            DiffedSnapshots[] diffs = dataset.diffed.diffs.rawArrayUnsafe;
            // One entry per period in the order of diffs, so an index into either array names the
            // same period.
            var customizedDiffs = new Customization.CustomizedDiff[diffs.Length];
            for (int i = 0; i < diffs.Length; i++)
            {
                // Checked once per period, so a cancellation that arrives during customizeDiff
                // takes effect before the next period, not inside it.
                token.ThrowIfCancellationRequested();
                customizedDiffs[i] = customizeDiff(dataset, diffs[i]);
                // Computed in floating point and truncated, so the last period always reports 100.
                // With 3 periods the reports are 33, 66 and 100.
                reportPercent.Invoke((int)((i + 1.0) / diffs.Length * 100.0));
            }
            UnifiedDataset unified = dataset.unified;
            return new CustomizedDataset(dataset, dataset.diffed, unified, unified.snapshots, dataset.structuresByProject,
                new TypedIndexArray<Customization.CustomizedDiff>(customizedDiffs), stopwatch.Elapsed);
        }

        /// The period between two snapshots with all its schedule revisions in one default batch at the period's finish
        /// (the after snapshot's data date), the structure of its before snapshot, its actuals, the activities whose
        /// actuals were improperly revised and the activities in progress at its start.
        internal static Customization.CustomizedDiff customizeDiff(StructureAnalyzedDataset dataset, DiffedSnapshots diff)
        {
            Types.UnifiedSchedule<Calendars.ProcessedCalendar> schedule = dataset.unified.schedule;
            // Events enter the batch in the order they are appended below, starting with the
            // structure changes.
            var defaultBatchEvents = new List<SyntheticEvent>();
            foreach (ScheduleStructure.StructureChangeBatch batch in diff.structureChangeBatches)
                defaultBatchEvents.Add(SyntheticEvent.NewStructureChanged(new StructureChangedEvent(diff.after.projectId, batch)));
            foreach (CalendarEditedEvent evt in diff.calendarEditedEvents)
                defaultBatchEvents.Add(SyntheticEvent.NewCalendarEdited(evt));
            foreach (ActivityCalendarReassignedEvent evt in diff.calendarReassignedEvents)
                defaultBatchEvents.Add(SyntheticEvent.NewCalendarReassigned(evt));
            foreach (ActivityTypeChangedEvent evt in diff.activityTypeChangedEvents)
                defaultBatchEvents.Add(SyntheticEvent.NewActivityTypeChanged(evt));
            foreach (ConstraintChangedEvent evt in diff.constraintChangedEvents)
                defaultBatchEvents.Add(SyntheticEvent.NewConstraintChanged(evt));
            foreach (ActualStartImproperlyChangedEvent evt in diff.actualStartImproperlyChangedEvents)
                defaultBatchEvents.Add(SyntheticEvent.NewActualStartImproperlyChanged(evt));
            foreach (ActualFinishImproperlyChangedEvent evt in diff.actualFinishImproperlyChangedEvents)
                defaultBatchEvents.Add(SyntheticEvent.NewActualFinishImproperlyChanged(evt));
            // Unlike the other kinds, these are derived here by comparing the two snapshots rather
            // than read from the diff.
            foreach (ForecastDurationChangedEvent evt in forecastDurationChanges(schedule, diff.before, diff.after))
                defaultBatchEvents.Add(SyntheticEvent.NewForecastDurationChanged(evt));
            foreach (SuspendResumeChangedEvent evt in diff.suspendResumeChangedEvents)
                defaultBatchEvents.Add(SyntheticEvent.NewSuspendResumeChanged(evt));
            foreach (ActivityWbsNodeChangedEvent evt in diff.actWbsNodeChangedEvents)
                defaultBatchEvents.Add(SyntheticEvent.NewActivityWbsNodeChanged(evt));
            foreach (ActivityNameChangedEvent evt in diff.actNameChangedEvents)
                defaultBatchEvents.Add(SyntheticEvent.NewActivityNameChanged(evt));
            foreach (ActivityExternalEarlyStartChangedEvent evt in diff.actExternalEarlyStartChangedEvents)
                defaultBatchEvents.Add(SyntheticEvent.NewActivityExternalEarlyStartChanged(evt));
            foreach (ActivityExternalPredecessorModifiedEvent evt in diff.actExternalPredModifiedEvents)
                defaultBatchEvents.Add(SyntheticEvent.NewActivityExternalPredecessorModified(evt));
            foreach (LagChangedEvent evt in diff.lagChangedEvents)
                defaultBatchEvents.Add(SyntheticEvent.NewLagChanged(evt));
            foreach (WbsNodeAddedOrRemovedEvent evt in diff.wbsNodeAddedOrRemovedEvents)
                defaultBatchEvents.Add(SyntheticEvent.NewWbsNodeAddedOrRemoved(evt));
            // Renames of the root node, and in merge mode of the project nodes below it, are not revisions.
            ArrayModule.Iterate(new AddWbsNodeNameChangedEvent(defaultBatchEvents),
                ArrayModule.Filter(new IsNotMergedProjectNode(schedule, diff.after.xerProject.IsInMergeMode),
                    ArrayModule.Filter(new bit(schedule), diff.wbsNodeNameChangedEvents)));
            // The three mode changes are optional and add at most one event each.
            if (diff.startToStartChangedEvent.IsSome)
                defaultBatchEvents.Add(SyntheticEvent.NewStartToStartLagModeChanged(diff.startToStartChangedEvent.Value));
            if (diff.areExternalRelationshipsActiveChangedEvent.IsSome)
                defaultBatchEvents.Add(SyntheticEvent.NewAreExternalRelationshipsActiveChanged(diff.areExternalRelationshipsActiveChangedEvent.Value));
            if (diff.progressedSchedulingModeChangedEvent.IsSome)
                defaultBatchEvents.Add(SyntheticEvent.NewProgressedSchedulingModeChanged(diff.progressedSchedulingModeChangedEvent.Value));

            // The only batch of the period, dated at the after snapshot's data date.
            var defaultBatch = new SyntheticBatch(0, diff.after.dataDate, true, defaultBatchEvents.ToArray());
            // The in-progress activities start as an empty array and are filled in by the last
            // step. The two hash sets collapse several improper revisions of one activity into one
            // entry.
            var customized = new Customization.CustomizedDiff(diff.id, diff.before, diff.after,
                dataset.structuresByProject.rawArrayUnsafe[diff.before.projectId],
                diff.actualStarts, diff.actualFinishes,
                diff.irregularPastActualStarts, diff.irregularPastActualFinishes,
                diff.irregularFutureActualStarts, diff.irregularFutureActualFinishes,
                new int[0], new[] { defaultBatch },
                new HashSet<int>(ArrayModule.Map(ImproperActualStartActId.Instance, diff.actualStartImproperlyChangedEvents)),
                new HashSet<int>(ArrayModule.Map(ImproperActualFinishActId.Instance, diff.actualFinishImproperlyChangedEvents)));
            // Must run last, because it rebuilds the diff and replaces only the in-progress
            // activities.
            return new SetInProgressActsAtPeriodStart(dataset).Invoke(customized);
        }

        /// The activities, scheduled and unfinished in both snapshots, whose remaining duration in `after` is not what
        /// their progress in the period explains: before's remaining minus the working time they could progress
        /// (availableProgress), not below 0.
        static List<ForecastDurationChangedEvent> forecastDurationChanges(Types.UnifiedSchedule<Calendars.ProcessedCalendar> schedule,
            Types.ScheduleSnapshot before, Types.ScheduleSnapshot after)
        {
            var events = new List<ForecastDurationChangedEvent>();
            // Bounded by before's activity count. The after arrays are read at the same ids, so
            // they must be at least as long.
            for (int actId = 0; actId < before.activityRemainingDuration.rawArrayUnsafe.Length; actId++)
            {
                // An actual finish of int.MaxValue means the activity has none. Only activities
                // that are scheduled and unfinished in both snapshots are checked.
                if (!isScheduled(before, actId) || !isScheduled(after, actId)
                    || before.activityActualFinish.rawArrayUnsafe[actId] < int.MaxValue || after.activityActualFinish.rawArrayUnsafe[actId] < int.MaxValue)
                {
                    continue;
                }
                int beforeRemDur = before.activityRemainingDuration.rawArrayUnsafe[actId];
                int afterRemDur = after.activityRemainingDuration.rawArrayUnsafe[actId];
                int progress = availableProgress(schedule, before, after, actId);
                // Before remaining 4800 and progress 1800 expect 3000, so an after remaining of
                // 3000 gives no event and 3600 does. When progress exceeds before's remaining, the
                // expected value is clamped to 0.
                if (afterRemDur != Math.Max(0, beforeRemDur - progress))
                {
                    events.Add(new ForecastDurationChangedEvent(actId, progress, beforeRemDur, afterRemDur));
                }
            }
            return events;
        }

        /// The working time, on the activity's calendar in `before`, from its start in the period (the later of the period
        /// start and its actual start in `after`) to the period finish; 0 when `after` has not started it.
        static int availableProgress(Types.UnifiedSchedule<Calendars.ProcessedCalendar> schedule, Types.ScheduleSnapshot before,
            Types.ScheduleSnapshot after, int actId)
        {
            // An activity not started in after has actual start int.MaxValue, so start lands at or
            // past the period finish and the check below yields 0. For a period from 1000 to 3000
            // with actual start 1500, progress is counted from 1500 to 3000.
            int start = Math.Max(before.dataDate, after.activityActualStart.rawArrayUnsafe[actId]);
            if (start >= after.dataDate)
            {
                return 0;
            }
            // The calendar comes from before, so a reassignment or edit during the period does not
            // change the measure.
            int calId = before.activityCalendarId.rawArrayUnsafe[actId];
            Calendars.ProcessedCalendar calendar =
                schedule.Definitions.processedCalendars.rawArrayUnsafe[before.calendarVersion.rawArrayUnsafe[calId].processedId];
            // The caller subtracts this from remaining durations, so both are treated as the same
            // unit.
            return calendar.GetWorkingMinutesBetween(start, after.dataDate);
        }
    }
}
