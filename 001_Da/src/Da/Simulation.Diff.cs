using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Drarotro;
using Drarotro.Scheduling;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using static Drarotro.Scheduling.Engine;

namespace Da
{
    // The simulation of one period (a customized diff) and the application of its schedule revisions to the engine
    // inputs, for the readers of DiffSimulation (report, timeline, playback), over the interval loop
    // (SimulateIntervals/processIntervalFinish) it drives.
    public static partial class Simulation
    {
        /// <summary>
        /// The top bit marks existence in both the packed activity word and the packed relationship
        /// word. int.MinValue is that bit alone.
        /// </summary>
        const int existsBit = int.MinValue;
        /// <summary>
        /// Relationship ids sit in the low 25 bits of the packed relationship word, so an id can
        /// match only up to 33,554,431.
        /// </summary>
        const int relIdMask = (1 << 25) - 1;
        const int hasLagBit = 1 << 29;
        /// <summary>
        /// Bits of the activity flag byte. All of them fit in a byte, so the cast in setFlag keeps
        /// them.
        /// </summary>
        const byte hasSuspensionFlag = 1;
        const byte hasExternalEarlyStartFlag = 2;
        const byte isConstrainedFlag = 4;
        const byte wasStartedInFutureFlag = 8;
        const byte wasFinishedInFutureFlag = 16;

        /// Replays one period through the engine. From the inputs of the "before" snapshot (P6 forward pass), which give
        /// the initial target finish:
        /// 1. the irregular past actuals (actual dates revised before the period start) are set, as one event;
        /// 2. the actuals at the period start are set, the schedule switches to SDA's forward pass and progresses from the
        ///    period start to its finish (the "go", SimulateIntervals: activities start, consume duration and finish as
        ///    the period's actuals say; every movement of the target finish is an event); at the period finish the
        ///    remaining durations that the progress mode counts as progress and the go did not reach are adjusted, as one
        ///    event, then the schedule switches back to P6's;
        /// 3. back in P6's forward pass at the period finish, the half step (the point between the period's progress and
        ///    its revisions) is recorded, then the period's schedule revisions are applied batch by batch, each
        ///    recalculated and recorded as a revision event with how much it pushed or pulled the target finish;
        /// 4. the irregular future actuals (actual dates after the period finish) are set, as the last event.
        public static DiffSimulation simulateDiff(CancellationToken token, FSharpFunc<double, Unit> reportFraction, SimulationParameters parameters,
            Types.UnifiedSchedule<Calendars.ProcessedCalendar> unified, Customization.CustomizedDiff diff)
        {
            Types.UnifiedNetwork network = unified.revisionData;
            int numActivities = network.numActivities;
            int numRelationships = network.numRelationships;
            int periodStart = diff.before.dataDate;
            int periodFinish = diff.after.dataDate;

            ScheduleInputs<Types.UnifiedCalendarVersion> inputs = DelayCalculation.scheduleInputsOfSnapshot(unified, diff.before);
            var engineBuffers = new ScheduleCalculationBuffers(numActivities);
            var forwardPassOutput = new ForwardPassOutput(numActivities, numRelationships);
            // A always holds the last committed pass and B the latest recalculation. commit swaps
            // the two, so comparing A with B shows what one step changed without copying a pass.
            var backwardPassOutputA = new FSharpRef<BackwardPassOutput>(new BackwardPassOutput(numActivities, numRelationships));
            var backwardPassOutputB = new FSharpRef<BackwardPassOutput>(new BackwardPassOutput(numActivities, numRelationships));
            FSharpFunc<ForwardPassOutput, int> getTargetFinish = new TargetFinishOfForwardPass(inputs, parameters.target);

            var events = new List<SimulationEvent>();
            var drivingPaths = new List<int[]>();
            var drivingPathsSequence = new List<DrivingPathsInterval>();
            // Starts at int.MinValue so the first UpdateMaxProjectFinish call sets it.
            var maxProjectFinish = new FSharpRef<int>(int.MinValue);
            var currTargetFinish = new FSharpRef<int>(0);
            var currDrivingPaths = new FSharpRef<int>(0);
            var currDrivingPathsFirstEvtIdx = new FSharpRef<int>(0);

            // The initial schedule
            schedule(parameters.target, inputs, engineBuffers, forwardPassOutput, backwardPassOutputA.contents);
            UpdateMaxProjectFinish(maxProjectFinish, forwardPassOutput);
            currTargetFinish.contents = getTargetFinish.Invoke(forwardPassOutput);
            int initialTargetFinish = currTargetFinish.contents;
            // Driving paths set 0 belongs to the initial schedule. currDrivingPaths 0 and first
            // event index 0 refer to it, so the first interval starts at event 0.
            drivingPaths.Add(getDrivingPaths(inputs, backwardPassOutputA.contents));
            int maxActivityFloat = getMaxActivityFloat(inputs, backwardPassOutputA.contents);

            // Recalculates the inputs into backward pass B; returns the new target finish
            int recalculate()
            {
                // Overwrites B only. Nothing is recorded until commit, and a second recalculate
                // without a commit replaces the first.
                schedule(parameters.target, inputs, engineBuffers, forwardPassOutput, backwardPassOutputB.contents);
                UpdateMaxProjectFinish(maxProjectFinish, forwardPassOutput);
                return getTargetFinish.Invoke(forwardPassOutput);
            }

            // Records the recalculation as an event at `instant`, follows the driving paths and makes B the current pass
            int commit(int instant, int targetFinish, SimulationEventDetail detail)
            {
                // The index is the count before the add, so an event's idx equals its position in
                // `events`. The change is measured against the target finish before this event.
                var evt = new SimulationEvent(events.Count, instant, instant, targetFinish - currTargetFinish.contents, detail);
                events.Add(evt);
                // Must run before the swap, because it reads A as the previous pass and B as the
                // new one.
                recordDrivingPathsChange(inputs, backwardPassOutputA.contents, backwardPassOutputB.contents, drivingPaths, drivingPathsSequence,
                    currDrivingPaths, currDrivingPathsFirstEvtIdx, evt.idx);
                (backwardPassOutputA.contents, backwardPassOutputB.contents) = (backwardPassOutputB.contents, backwardPassOutputA.contents);
                // Updated only after the event was built, since the event's change used the old
                // value.
                currTargetFinish.contents = targetFinish;
                return evt.idx;
            }

            // 1. Irregular past actuals
            int irregularPastActualsIdx = -1;
            // With no irregular past actual there is no event, and the index stays -1.
            if (diff.irregularPastActualStarts.Length > 0 || diff.irregularPastActualFinishes.Length > 0)
            {
                irregularPastActualsIdx = applyIrregularActuals(IrregularActualsPhase.PastActuals, diff.irregularPastActualStarts,
                    diff.irregularPastActualFinishes, periodStart, inputs, backwardPassOutputA, backwardPassOutputB, recalculate, commit,
                    currTargetFinish);
            }

            // 2. The go
            int switchToSDAModeIdx = -1;
            int switchToP6ModeIdx = -1;
            int durationAdjustmentsIdx = -1;
            int firstGoEventIdx = -1;
            int numGoEvents = 0;
            var syntheticActualStarts = new List<ActivityStartedEvent>();
            var syntheticActualFinishes = new List<ActivityFinishedEvent>();
            var consumptionIntervals = new List<DurationConsumptionInterval>();
            var outOfBandProgressInstants = new List<OutOfBandDurationConsumptionInstant>();
            var stableOnFinishMinuteSwitchbacks = new List<StableOnFinishMinuteSwitchback>();
            // A period of zero or negative length has no go. Then there are no mode switches and
            // no duration adjustments, the indices stay -1 and numGoEvents is 0. The division in
            // the SimulateIntervals call depends on this test.
            if (periodFinish > periodStart)
            {
                var actMinRemainingBeforeStall = new Dictionary<int, int>();
                var actWasEligibleForFinishImpulse = new TypedIndexArray<bool>(new bool[numActivities]);
                var actIsBeingPushed = new TypedIndexArray<bool>(new bool[numActivities]);
                var actIsShifting = new TypedIndexArray<ActShiftingStatus>(new ActShiftingStatus[numActivities]);
                var pseudoShiftingALAPActs = new HashSet<int>();
                var impulseData = new ImpulseData(int.MaxValue, int.MaxValue, int.MaxValue, actMinRemainingBeforeStall, actWasEligibleForFinishImpulse,
                    actIsBeingPushed, actIsShifting, pseudoShiftingALAPActs, stableOnFinishMinuteSwitchbacks);

                // For each calendar, the real-time finish of the working time at periodFinish,
                // computed once for the whole go.
                int numCalendars = inputs.calendars.rawArrayUnsafe.Length;
                var lastFinishMinInPeriodByCalId = new TypedIndexArray<int>(new int[numCalendars]);
                for (int calId = 0; calId < numCalendars; calId++)
                {
                    Calendars.ProcessedCalendar calendar = inputs.calendars.rawArrayUnsafe[calId];
                    lastFinishMinInPeriodByCalId.rawArrayUnsafe[calId] = calendar.ToRealTimeFinish(calendar.ToWorkingTime(periodFinish));
                }

                // The activities in progress at the period start execute from it
                var normalFinishesByAct = new Dictionary<int, int>();
                var actProgressInfos = new Dictionary<int, ActProgressInfo>();
                foreach (int actId in diff.inProgressActsAtPeriodStart)
                {
                    startActivityExecution(parameters, diff, periodFinish, inputs, normalFinishesByAct, actMinRemainingBeforeStall, lastFinishMinInPeriodByCalId,
                        actProgressInfos, periodStart, actId);
                }

                // The actuals at the period start (the interval loop takes those after it): set them as the loop does
                var startingActivities = diff.actualStarts.Where(e => e.actualStart <= periodStart).Select(e => e.actId).ToList();
                var finishingActivities = diff.actualFinishes.Where(e => e.actualFinish <= periodStart).Select(e => e.actId).ToList();
                applyActualsAtIntervalFinish(inputs, forwardPassOutput, new Dictionary<int, int>(), startingActivities, finishingActivities, new HashSet<(int, int)>(),
                    new HashSet<(int, int)>(), periodStart, null);
                foreach (int actId in startingActivities)
                {
                    startActivityExecution(parameters, diff, periodFinish, inputs, normalFinishesByAct, actMinRemainingBeforeStall, lastFinishMinInPeriodByCalId,
                        actProgressInfos, periodStart, actId);
                }
                // This loop runs after the starting loop. An activity that both started and
                // finished by periodStart therefore ends with no entry in
                // actMinRemainingBeforeStall.
                foreach (int actId in finishingActivities)
                {
                    actMinRemainingBeforeStall.Remove(actId);
                }

                // The mode is set before recalculate, so the switch event already carries the SDA
                // pass. The event is placed at periodStart.
                inputs.currentForwardPassMode = ForwardPassMode.SDA;
                switchToSDAModeIdx = commit(periodStart, recalculate(), new SimulationEventDetail.ForwardPassModeChangedTo(ForwardPassMode.SDA));

                // Activities that the period removes progress as forecast, with synthetic actuals
                int[] activitiesToRemove = parameters.createSyntheticActuals
                    ? Enumerable.Range(0, numActivities)
                        .Where(actId => diff.before.activityExists.rawArrayUnsafe[actId] && !diff.after.activityExists.rawArrayUnsafe[actId]
                            && diff.before.activityActualFinish.rawArrayUnsafe[actId] == int.MaxValue)
                        .ToArray()
                    : Array.Empty<int>();

                // Sorted by date so the queues dequeue in time order. OrderBy is stable, so equal
                // dates keep their order from the diff.
                var upcomingActualStarts = new Queue<ActivityStartedEvent>(diff.actualStarts
                    .Where(e => e.actualStart > periodStart && e.actualStart <= periodFinish).OrderBy(e => e.actualStart));
                var upcomingActualFinishes = new Queue<ActivityFinishedEvent>(diff.actualFinishes
                    .Where(e => e.actualFinish > periodStart && e.actualFinish <= periodFinish).OrderBy(e => e.actualFinish));

                // Taken before the loop, so numGoEvents counts only the events the loop adds.
                firstGoEventIdx = events.Count;
                // The per-unit fraction 1.0 / (periodFinish - periodStart) is finite because of
                // the test above. A period of 2880 gives about 0.000347.
                SimulateIntervals(token, reportFraction, parameters, diff, events, periodStart, periodFinish, 1.0 / (periodFinish - periodStart),
                    (int)unified.projectStart.TimeOfDay.TotalMinutes, 1440, inputs, engineBuffers, forwardPassOutput, activitiesToRemove,
                    syntheticActualStarts, syntheticActualFinishes, upcomingActualStarts, upcomingActualFinishes, normalFinishesByAct,
                    actMinRemainingBeforeStall, new TypedIndexArray<int>(new int[numCalendars]), lastFinishMinInPeriodByCalId, actProgressInfos,
                    new Dictionary<int, int>(), new Dictionary<int, int>(), actWasEligibleForFinishImpulse, actIsBeingPushed, actIsShifting,
                    pseudoShiftingALAPActs, impulseData, getTargetFinish,
                    new int[numActivities], new List<int>(), new List<int>(), new List<int>(), new List<int>(), new HashSet<int>(), new List<int>(),
                    new List<int>(), new HashSet<(int, int)>(), new HashSet<(int, int)>(), new List<int>(), new HashSet<int>(), new List<StartJump>(),
                    new List<FinishJump>(), new List<ActivityInterval>(), new List<EarlyActual>(), new List<OutOfBandActivityProgress>(),
                    consumptionIntervals, outOfBandProgressInstants, drivingPaths, drivingPathsSequence, new List<(int, int, bool)>(),
                    backwardPassOutputA, backwardPassOutputB, maxProjectFinish, currTargetFinish, new FSharpRef<int>(int.MaxValue),
                    new FSharpRef<bool>(false), currDrivingPaths, currDrivingPathsFirstEvtIdx, new FSharpRef<int>(0),
                    new FSharpRef<int>(periodStart + 1440), periodStart);
                numGoEvents = events.Count - firstGoEventIdx;

                // Runs after the loop and while still in SDA mode. Only what the go left different
                // from the after snapshot is adjusted.
                durationAdjustmentsIdx = adjustRemainingDurations(parameters.progressMode, diff.after, periodFinish, inputs, backwardPassOutputA,
                    backwardPassOutputB, recalculate, commit, currTargetFinish);

                inputs.currentForwardPassMode = ForwardPassMode.P6;
                switchToP6ModeIdx = commit(periodFinish, recalculate(), new SimulationEventDetail.ForwardPassModeChangedTo(ForwardPassMode.P6));
            }
            // Set even without a go. The "in the future" flags that revisions and future actuals
            // set compare dates against inputs.dataDate, so this must come before step 3.
            inputs.dataDate = periodFinish;
            int targetFinishAfterGo = currTargetFinish.contents;
            // the half step: the state after the period's progress is the one at the start of the next event
            int halfStepIdx = events.Count;

            // 3. The schedule revisions
            int revisionsIdx = -1;
            int totalNumRevisions = 0;
            var scheduleRevisionEvents = new List<(int, ScheduleRevisionBatch)>();
            foreach (SyntheticBatch batch in diff.syntheticBatches)
            {
                // Taken before recalculate. annotateRevision then reads A as before and B as
                // after, which holds only until commit swaps them.
                BackwardPassOutput before = backwardPassOutputA.contents;
                applyScheduleRevisionBatch(unified, diff.after, batch, inputs);
                int targetFinish = recalculate();
                int change = targetFinish - currTargetFinish.contents;
                AnnotatedSyntheticEvent[] annotatedEvents = batch.events
                    .Select(evt => annotateRevision(network, inputs, before, backwardPassOutputB.contents, evt))
                    .ToArray();
                // The change splits into push and pull: +3 gives (3, 0), -5 gives (0, 5) and 0
                // gives (0, 0).
                var revisionBatch = new ScheduleRevisionBatch(batch, Array.Empty<SyntheticEvent>(), annotatedEvents,
                    Math.Max(change, 0), Math.Max(-change, 0));
                int evtIdx = commit(periodFinish, targetFinish, new SimulationEventDetail.Revision(revisionBatch));
                scheduleRevisionEvents.Add((evtIdx, revisionBatch));
                if (revisionsIdx < 0)
                {
                    revisionsIdx = evtIdx;
                }
                totalNumRevisions += batch.events.Length;
            }

            // 4. Irregular future actuals
            int irregularFutureActualsEventIdx = -1;
            if (diff.irregularFutureActualStarts.Length > 0 || diff.irregularFutureActualFinishes.Length > 0)
            {
                irregularFutureActualsEventIdx = applyIrregularActuals(IrregularActualsPhase.FutureActuals, diff.irregularFutureActualStarts,
                    diff.irregularFutureActualFinishes, periodFinish, inputs, backwardPassOutputA, backwardPassOutputB, recalculate, commit,
                    currTargetFinish);
            }

            int finalTargetFinish = currTargetFinish.contents;
            // Closes the open interval at the last event. With no events at all it ends at -1.
            drivingPathsSequence.Add(createDrivingPathsInterval(currDrivingPaths.contents, currDrivingPathsFirstEvtIdx.contents, events.Count - 1));

            var allDrivingPathActivities = new HashSet<int>();
            foreach (DrivingPathsInterval interval in drivingPathsSequence)
            {
                // Union of every path set an interval uses. Each set added to drivingPaths opens
                // an interval, so every cached set is included.
                allDrivingPathActivities.UnionWith(drivingPaths[interval.paths]);
            }

            // Only relationships with a nonzero remaining lag are reported.
            var relationshipRemLag = new List<(int, int)>();
            for (int relId = 0; relId < inputs.remLags.rawArrayUnsafe.Length; relId++)
            {
                if (inputs.remLags.rawArrayUnsafe[relId] != 0)
                {
                    relationshipRemLag.Add((relId, inputs.remLags.rawArrayUnsafe[relId]));
                }
            }

            SimulationEvent[] allEvents = events.ToArray();
            // The go start falls back to allEvents.Length, an empty range, when the go made no
            // event. The half step and its target finish are -1 when no event follows the go. The
            // target finish after the go is reported as the revisions' start only when there were
            // revisions.
            return new DiffSimulation(
                diff,
                parameters,
                relationshipRemLag,
                new TypedIndexArray<SimulationEvent>(allEvents),
                numGoEvents > 0 ? firstGoEventIdx : allEvents.Length,
                numGoEvents,
                scheduleRevisionEvents.ToArray(),
                new TypedIndexArray<int[]>(drivingPaths.ToArray()),
                drivingPathsSequence.ToArray(),
                drivingPathsSequence.Select(interval => postprocessDrivingPathsInterval(allEvents, periodStart, interval)).ToArray(),
                allDrivingPathActivities,
                syntheticActualStarts.ToArray(),
                syntheticActualFinishes.ToArray(),
                switchToSDAModeIdx,
                switchToP6ModeIdx,
                halfStepIdx < allEvents.Length ? halfStepIdx : -1,
                halfStepIdx < allEvents.Length ? targetFinishAfterGo : -1,
                revisionsIdx,
                irregularPastActualsIdx,
                irregularFutureActualsEventIdx,
                durationAdjustmentsIdx,
                initialTargetFinish,
                scheduleRevisionEvents.Count > 0 ? targetFinishAfterGo : -1,
                finalTargetFinish,
                totalNumRevisions,
                finalTargetFinish - initialTargetFinish,
                maxProjectFinish.contents,
                maxActivityFloat,
                consumptionIntervals.ToArray(),
                outOfBandProgressInstants.ToArray(),
                stableOnFinishMinuteSwitchbacks.ToArray());
        }

        /// When the driving paths of backward pass B differ from A's, closes the current driving paths interval before
        /// the event `evtIdx` and opens one with B's paths (reusing an identical set already met).
        static void recordDrivingPathsChange(ScheduleInputs<Types.UnifiedCalendarVersion> inputs, BackwardPassOutput backwardPassOutputA,
            BackwardPassOutput backwardPassOutputB, List<int[]> drivingPaths, List<DrivingPathsInterval> drivingPathsSequence,
            FSharpRef<int> currDrivingPaths, FSharpRef<int> currDrivingPathsFirstEvtIdx, int evtIdx)
        {
            // Unchanged paths keep the current interval open.
            if (areDrivingPathsEquivalent(backwardPassOutputA, backwardPassOutputB, inputs))
            {
                return;
            }
            int[] newDrivingPaths = getDrivingPaths(inputs, backwardPassOutputB);
            // Reusing a cached set keeps one entry per distinct set, so intervals with the same
            // paths share an id.
            FSharpValueOption<int> cachedId = tryGetCachedDrivingPathsId(drivingPaths, newDrivingPaths, inputs);
            int newDrivingPathsId;
            if (cachedId.IsSome)
            {
                newDrivingPathsId = cachedId.Value;
            }
            else
            {
                newDrivingPathsId = drivingPaths.Count;
                drivingPaths.Add(newDrivingPaths);
            }
            // Closing just before evtIdx keeps the intervals contiguous, so each event index falls
            // in exactly one. A change at event 0 closes an interval ending at -1.
            drivingPathsSequence.Add(createDrivingPathsInterval(currDrivingPaths.contents, currDrivingPathsFirstEvtIdx.contents, evtIdx - 1));
            currDrivingPaths.contents = newDrivingPathsId;
            currDrivingPathsFirstEvtIdx.contents = evtIdx;
        }

        /// The interval's dates (from its first event's start to its last event's finish) and whether it holds an event
        /// other than the go's progress (a forward pass mode change, a revision, irregular actuals, duration adjustments).
        static PostprocessedDrivingPathsInterval postprocessDrivingPathsInterval(SimulationEvent[] events, int periodStart, DrivingPathsInterval interval)
        {
            // Missing indices give the empty range 0..-1. The interval then has no special event,
            // its start is periodStart and its finish equals its start.
            int first = interval.firstEventIdx.IsSome ? interval.firstEventIdx.Value : 0;
            int last = interval.lastEventIdx.IsSome ? interval.lastEventIdx.Value : -1;
            bool hasSpecialEvent = false;
            for (int i = first; i <= last && i < events.Length; i++)
            {
                // Relies on the case order of SimulationEventDetail, where the cases tagged 4 and
                // up are the non-progress ones. Inserting a case before them changes this test.
                hasSpecialEvent |= events[i].detail.Tag >= 4;
            }
            int start = first <= last && first < events.Length ? events[first].start : periodStart;
            int finish = last >= 0 && last < events.Length ? events[last].finish : start;
            // isPedantic is always false here.
            return new PostprocessedDrivingPathsInterval(interval.paths, interval.firstEventIdx, interval.lastEventIdx, start, finish, hasSpecialEvent, false);
        }

        /// The largest total float of the activities that remain to be done.
        static int getMaxActivityFloat(ScheduleInputs<Types.UnifiedCalendarVersion> inputs, BackwardPassOutput backwardPassOutput)
        {
            int maxFloat = 0;
            // Covers only the active part of the topological order. An actual finish of
            // int.MaxValue means unfinished.
            for (int i = inputs.activeActivityOffset; i < inputs.topoSortedActivityIds.Length; i++)
            {
                int actId = inputs.topoSortedActivityIds[i];
                if (inputs.activities.rawArrayUnsafe[actId].actualFinishR == int.MaxValue)
                {
                    // Starts from 0, so negative floats never show and the result is at least 0.
                    maxFloat = Math.Max(maxFloat, activityFloat(backwardPassOutput, actId));
                }
            }
            return maxFloat;
        }

        /// <summary>
        /// A start float of 5 and a finish float of 2 give 2.
        /// </summary>
        static int activityFloat(BackwardPassOutput backwardPassOutput, int actId) =>
            Math.Min(backwardPassOutput.actStartTotalFloats.rawArrayUnsafe[actId], backwardPassOutput.actFinishTotalFloats.rawArrayUnsafe[actId]);

        /// Sets irregular actual dates on the inputs and records their effect as one IrregularActuals event at `instant`;
        /// an actual has an impact when the target finish moved and the activity drives it (no float before or after).
        static int applyIrregularActuals(IrregularActualsPhase phase, ActivityIrregularStartEvent[] starts, ActivityIrregularFinishEvent[] finishes,
            int instant, ScheduleInputs<Types.UnifiedCalendarVersion> inputs, FSharpRef<BackwardPassOutput> backwardPassOutputA,
            FSharpRef<BackwardPassOutput> backwardPassOutputB, Func<int> recalculate, Func<int, int, SimulationEventDetail, int> commit,
            FSharpRef<int> currTargetFinish)
        {
            ActivityInputs[] activities = inputs.activities.rawArrayUnsafe;
            foreach (ActivityIrregularStartEvent start in starts)
            {
                ref ActivityInputs act = ref activities[start.actId];
                act.actualStartR = start.afterActualStart;
                // int.MaxValue means no actual date. The flag is set only for a real date after
                // inputs.dataDate.
                setFlag(ref act, wasStartedInFutureFlag, act.actualStartR < int.MaxValue && act.actualStartR > inputs.dataDate);
            }
            foreach (ActivityIrregularFinishEvent finish in finishes)
            {
                ref ActivityInputs act = ref activities[finish.actId];
                act.actualFinishR = finish.afterActualFinish;
                if (act.actualFinishR < int.MaxValue)
                {
                    // A finished activity has no remaining duration.
                    act.rd = 0;
                }
                setFlag(ref act, wasFinishedInFutureFlag, act.actualFinishR < int.MaxValue && act.actualFinishR > inputs.dataDate);
            }
            // One recalculation for the whole set, so impacts are judged jointly. A before float
            // of 0 and an after float of 6 count as an impact when the target finish moved.
            int targetFinish = recalculate();
            bool moved = targetFinish != currTargetFinish.contents;
            BackwardPassOutput before = backwardPassOutputA.contents;
            BackwardPassOutput after = backwardPassOutputB.contents;
            IrregularActualStart[] actualStarts = starts.Select(start =>
            {
                int beforeFloat = activityFloat(before, start.actId), afterFloat = activityFloat(after, start.actId);
                return new IrregularActualStart(start, beforeFloat, afterFloat, moved && Math.Min(beforeFloat, afterFloat) <= 0);
            }).ToArray();
            IrregularActualFinish[] actualFinishes = finishes.Select(finish =>
            {
                int beforeFloat = activityFloat(before, finish.actId), afterFloat = activityFloat(after, finish.actId);
                return new IrregularActualFinish(finish, beforeFloat, afterFloat, moved && Math.Min(beforeFloat, afterFloat) <= 0);
            }).ToArray();
            // Always commits an event, even when the target finish did not move. The caller skips
            // the call when both arrays are empty.
            return commit(instant, targetFinish, new SimulationEventDetail.IrregularActuals(new IrregularActuals(phase, actualStarts, actualFinishes)));
        }

        /// At the period finish, sets the remaining duration of each activity in progress in the simulation and in the after
        /// snapshot to the snapshot's where the go left another one and the progress mode counts the change as progress (any
        /// change; or reductions; capped reductions are the go's own consumption, the rest is revised), and records them as
        /// one DurationAdjustments event at `instant`; -1 when none needs it. An adjustment has an impact when the target
        /// finish moved and the activity drives it (no float before or after).
        static int adjustRemainingDurations(ActivityProgressMode progressMode, Types.ScheduleSnapshot after, int instant,
            ScheduleInputs<Types.UnifiedCalendarVersion> inputs, FSharpRef<BackwardPassOutput> backwardPassOutputA,
            FSharpRef<BackwardPassOutput> backwardPassOutputB, Func<int> recalculate, Func<int, int, SimulationEventDetail, int> commit,
            FSharpRef<int> currTargetFinish)
        {
            ActivityInputs[] activities = inputs.activities.rawArrayUnsafe;
            var adjusted = new List<(int, int, int)>();
            for (int actId = 0; actId < activities.Length; actId++)
            {
                ref ActivityInputs act = ref activities[actId];
                int afterRemainingDuration = after.activityRemainingDuration.rawArrayUnsafe[actId];
                // The activity must be in progress both in the simulation inputs and in the after
                // snapshot.
                bool isInProgress = isScheduledIn(inputs, actId) && act.actualStartR < int.MaxValue && act.actualFinishR == int.MaxValue
                    && DelayCalculation.isScheduled(after, actId) && after.activityActualStart.rawArrayUnsafe[actId] < int.MaxValue
                    && after.activityActualFinish.rawArrayUnsafe[actId] == int.MaxValue;
                // Other modes adjust nothing. An rd of 10 against an after value of 7 is adjusted
                // under both modes; against 12, only under all changes.
                bool isProgress = progressMode.IsAllRDChanges ? afterRemainingDuration != act.rd
                    : progressMode.IsRDReductions && afterRemainingDuration < act.rd;
                if (isInProgress && isProgress)
                {
                    adjusted.Add((actId, act.rd, afterRemainingDuration));
                    act.rd = afterRemainingDuration;
                }
            }
            if (adjusted.Count == 0)
            {
                // Returns before recalculating, leaving B and the current target finish as they
                // were.
                return -1;
            }
            int targetFinish = recalculate();
            bool moved = targetFinish != currTargetFinish.contents;
            BackwardPassOutput before = backwardPassOutputA.contents;
            BackwardPassOutput afterPass = backwardPassOutputB.contents;
            DurationAdjustment[] adjustments = adjusted.Select(adjustment =>
            {
                (int actId, int beforeRemainingDuration, int afterRemainingDuration) = adjustment;
                int beforeFloat = activityFloat(before, actId), afterFloat = activityFloat(afterPass, actId);
                return new DurationAdjustment(actId, beforeRemainingDuration, afterRemainingDuration, beforeFloat, afterFloat,
                    moved && Math.Min(beforeFloat, afterFloat) <= 0);
            }).ToArray();
            return commit(instant, targetFinish, new SimulationEventDetail.DurationAdjustments(adjustments));
        }

        /// A revision event with the floats its target had before and after the batch was applied.
        static AnnotatedSyntheticEvent annotateRevision(Types.UnifiedNetwork network, ScheduleInputs<Types.UnifiedCalendarVersion> inputs,
            BackwardPassOutput before, BackwardPassOutput after, SyntheticEvent evt)
        {
            // EventTriple holds the after float first, then the before float.
            EventTriple<int, int, T> onActivity<T>(int actId, T item) => new EventTriple<int, int, T>(activityFloat(after, actId), activityFloat(before, actId), item);
            int structureFloat(ScheduleStructure.StructureChangeBatch batch, BackwardPassOutput pass, bool isAfter) => isAfter
                ? ScheduleStructure.getBatchMinAfterActivityFloat(network, pass.actStartTotalFloats, pass.actFinishTotalFloats, batch)
                : ScheduleStructure.getBatchMinBeforeActivityFloat(network, pass.actStartTotalFloats, pass.actFinishTotalFloats, batch);

            switch (evt)
            {
                case SyntheticEvent.StructureChanged c:
                    return AnnotatedSyntheticEvent.NewAnnotatedStructureChanged(new EventTriple<int, int, StructureChangedEvent>(
                        structureFloat(c.Item.batch, after, true), structureFloat(c.Item.batch, before, false), c.Item));
                case SyntheticEvent.StructureInverted c:
                    // Aggregates from int.MaxValue, so with no batches both floats are
                    // int.MaxValue.
                    return AnnotatedSyntheticEvent.NewAnnotatedStructureInverted(new EventTriple<int, int, StructureInvertedEvent>(
                        c.Item.batches.Aggregate(int.MaxValue, (min, batch) => Math.Min(min, structureFloat(batch, after, true))),
                        c.Item.batches.Aggregate(int.MaxValue, (min, batch) => Math.Min(min, structureFloat(batch, before, false))), c.Item));
                case SyntheticEvent.CalendarEdited c:
                    // Counts the active activities on the edited calendar in the inputs after the
                    // batch was applied.
                    int numActivitiesAfter = 0;
                    for (int i = inputs.activeActivityOffset; i < inputs.topoSortedActivityIds.Length; i++)
                    {
                        if (inputs.activities.rawArrayUnsafe[inputs.topoSortedActivityIds[i]].calendarId == c.Item.calId)
                        {
                            numActivitiesAfter++;
                        }
                    }
                    return AnnotatedSyntheticEvent.NewAnnotatedCalendarEdited(new EventPair<CalendarEditedEvent, int>(c.Item, numActivitiesAfter));
                case SyntheticEvent.CalendarReassigned c:
                    return AnnotatedSyntheticEvent.NewAnnotatedCalendarReassigned(onActivity(c.Item.actId, c.Item));
                case SyntheticEvent.ActivityTypeChanged c:
                    return AnnotatedSyntheticEvent.NewAnnotatedActivityTypeChanged(onActivity(c.Item.actId, c.Item));
                case SyntheticEvent.ConstraintChanged c:
                    return AnnotatedSyntheticEvent.NewAnnotatedConstraintChanged(onActivity(c.Item.actId, c.Item));
                case SyntheticEvent.ActualStartImproperlyChanged c:
                    return AnnotatedSyntheticEvent.NewAnnotatedActualStartImproperlyChanged(onActivity(c.Item.actId, c.Item));
                case SyntheticEvent.ActualFinishImproperlyChanged c:
                    return AnnotatedSyntheticEvent.NewAnnotatedActualFinishImproperlyChanged(onActivity(c.Item.actId, c.Item));
                case SyntheticEvent.ForecastDurationChanged c:
                    return AnnotatedSyntheticEvent.NewAnnotatedForecastDurationChanged(new SecondaryEventTriple<int, int, ForecastDurationChangedEvent>(
                        activityFloat(after, c.Item.actId), activityFloat(before, c.Item.actId), c.Item));
                case SyntheticEvent.SuspendResumeChanged c:
                    return AnnotatedSyntheticEvent.NewAnnotatedSuspendResumeChanged(onActivity(c.Item.actId, c.Item));
                case SyntheticEvent.ActivityWbsNodeChanged c:
                    return AnnotatedSyntheticEvent.NewAnnotatedActivityWbsNodeChanged(onActivity(c.Item.actId, c.Item));
                case SyntheticEvent.ActivityNameChanged c:
                    return AnnotatedSyntheticEvent.NewAnnotatedActivityNameChanged(new SecondaryEventTriple<int, int, ActivityNameChangedEvent>(
                        activityFloat(after, c.Item.actId), activityFloat(before, c.Item.actId), c.Item));
                case SyntheticEvent.ActivityExternalEarlyStartChanged c:
                    return AnnotatedSyntheticEvent.NewAnnotatedActivityExternalEarlyStartChanged(onActivity(c.Item.actId, c.Item));
                case SyntheticEvent.ActivityExternalPredecessorModified c:
                    return AnnotatedSyntheticEvent.NewAnnotatedActivityExternalPredecessorModified(onActivity(c.Item.actId, c.Item));
                case SyntheticEvent.LagChanged c:
                    // A lag change is measured on the relationship's total float, not on an
                    // activity's.
                    return AnnotatedSyntheticEvent.NewAnnotatedLagChanged(new EventTriple<int, int, LagChangedEvent>(
                        after.relTotalFloat.rawArrayUnsafe[c.Item.relId], before.relTotalFloat.rawArrayUnsafe[c.Item.relId], c.Item));
                case SyntheticEvent.WbsNodeAddedOrRemoved c:
                    return AnnotatedSyntheticEvent.NewAnnotatedWbsNodeAddedOrRemoved(c.Item);
                case SyntheticEvent.WbsNodeNameChanged c:
                    return AnnotatedSyntheticEvent.NewAnnotatedWbsNodeNameChanged(c.Item);
                case SyntheticEvent.StartToStartLagModeChanged c:
                    return AnnotatedSyntheticEvent.NewAnnotatedStartToStartLagModeChanged(c.Item);
                case SyntheticEvent.AreExternalRelationshipsActiveChanged c:
                    return AnnotatedSyntheticEvent.NewAnnotatedAreExternalRelationshipsActiveChanged(c.Item);
                case SyntheticEvent.ProgressedSchedulingModeChanged c:
                    return AnnotatedSyntheticEvent.NewAnnotatedProgressedSchedulingModeChanged(c.Item);
                default:
                    // A new SyntheticEvent case needs a branch here. applyScheduleRevisionBatch
                    // has no default and leaves the inputs unchanged for it.
                    throw new ArgumentException($"unknown synthetic event {evt.Tag}");
            }
        }

        /// <summary>
        /// Sets or clears one bit of the flag byte and keeps the others.
        /// </summary>
        static void setFlag(ref ActivityInputs act, byte flag, bool isSet) =>
            act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes = (byte)(isSet
                ? act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes | flag
                : act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & ~flag);

        /// <summary>
        /// An activity is scheduled when the top bit of its packed existence/constraint word is
        /// set.
        /// </summary>
        static bool isScheduledIn<T>(ScheduleInputs<T> inputs, int actId) => (inputs.activities.rawArrayUnsafe[actId].exists_activityConstraint & existsBit) != 0;

        /// Applies a batch of schedule revisions to inputs built over the unified network: the values the events name
        /// (remaining durations, actual dates, calendars, types, constraints, lags, suspensions, external early starts,
        /// the existence of the activities and relationships of structure changes, scheduling options) take the ones of
        /// the period's `after` snapshot, which stand at the same indices. Called by simulateDiff and playBackSimulation.
        internal static void applyScheduleRevisionBatch(Types.UnifiedSchedule<Calendars.ProcessedCalendar> unified, Types.ScheduleSnapshot after,
            SyntheticBatch batch, ScheduleInputs<Types.UnifiedCalendarVersion> inputs)
        {
            Types.UnifiedNetwork network = unified.revisionData;
            bool isStructureChanged = false;

            void applyStructureChangeBatch(ScheduleStructure.StructureChangeBatch structureBatch)
            {
                // Activities go first, because setRelationshipFromSnapshot decides existence from
                // whether both ends are scheduled in the inputs.
                foreach (ScheduleStructure.Fragnet fragnet in structureBatch.addedFragnets.Concat(structureBatch.removedFragnets))
                {
                    foreach (int actId in fragnet.activities)
                    {
                        setActivityFromSnapshot(after, actId, inputs);
                    }
                }
                IEnumerable<int> relIds = structureBatch.addedFragnets.Concat(structureBatch.removedFragnets)
                    .SelectMany(fragnet => fragnet.IterateAllRelationships())
                    .Concat(structureBatch.addedSingleRelationships)
                    .Concat(structureBatch.removedSingleRelationships);
                foreach (int relId in relIds)
                {
                    // The lag is set before the relationship, whose hasLag bit is read from
                    // inputs.lags.
                    inputs.lags.rawArrayUnsafe[relId] = after.relationshipLag.rawArrayUnsafe[relId];
                    setRelationshipFromSnapshot(network, after, relId, inputs);
                }
                isStructureChanged = true;
            }

            foreach (SyntheticEvent evt in batch.events)
            {
                switch (evt)
                {
                    case SyntheticEvent.StructureChanged c:
                        applyStructureChangeBatch(c.Item.batch);
                        break;
                    case SyntheticEvent.StructureInverted c:
                        foreach (ScheduleStructure.StructureChangeBatch structureBatch in c.Item.batches)
                        {
                            applyStructureChangeBatch(structureBatch);
                        }
                        break;
                    case SyntheticEvent.CalendarEdited c:
                    {
                        int calId = c.Item.calId;
                        inputs.calendars.rawArrayUnsafe[calId] = unified.Definitions.processedCalendars.rawArrayUnsafe[c.Item.afterProcessedId];
                        // the versions may be the before snapshot's own array: change a copy
                        var versions = (Types.UnifiedCalendarVersion[])inputs.calendarVersions.rawArrayUnsafe.Clone();
                        versions[calId] = after.calendarVersion.rawArrayUnsafe[calId];
                        inputs.calendarVersions = new TypedIndexArray<Types.UnifiedCalendarVersion>(versions);
                        break;
                    }
                    case SyntheticEvent.CalendarReassigned c:
                        inputs.activities.rawArrayUnsafe[c.Item.actId].calendarId = c.Item.afterCal;
                        break;
                    case SyntheticEvent.ActivityTypeChanged c:
                    {
                        int actId = c.Item.actId;
                        bool wasScheduled = isScheduledIn(inputs, actId);
                        setActivityFromSnapshot(after, actId, inputs);
                        // Relationships are revisited only when the type change moves the activity
                        // between scheduled and not scheduled, since only that changes their
                        // existence.
                        if (wasScheduled != isScheduledIn(inputs, actId))
                        {
                            Types.RelsHandle preds = network.predecessorHandles.rawArrayUnsafe[actId];
                            for (int i = preds.offset; i < preds.offset + preds.count; i++)
                            {
                                setRelationshipFromSnapshot(network, after, network.predecessorRels.rawArrayUnsafe[i].id, inputs);
                            }
                            Types.RelsHandle succs = network.successorHandles.rawArrayUnsafe[actId];
                            for (int i = succs.offset; i < succs.offset + succs.count; i++)
                            {
                                setRelationshipFromSnapshot(network, after, network.successorRels[i].id, inputs);
                            }
                            isStructureChanged = true;
                        }
                        break;
                    }
                    case SyntheticEvent.ConstraintChanged c:
                    {
                        ref ActivityInputs act = ref inputs.activities.rawArrayUnsafe[c.Item.actId];
                        inputs.activityConstraints.rawArrayUnsafe[c.Item.actId] = c.Item.afterConstraint;
                        // Keeps the existence bit and replaces the constraint bits. Any of the low
                        // three bits means constrained, so 0 clears the flag.
                        act.exists_activityConstraint = (act.exists_activityConstraint & existsBit) | c.Item.afterCalculationConstraint;
                        setFlag(ref act, isConstrainedFlag, (c.Item.afterCalculationConstraint & 7) > 0);
                        break;
                    }
                    case SyntheticEvent.ActualStartImproperlyChanged c:
                    {
                        ref ActivityInputs act = ref inputs.activities.rawArrayUnsafe[c.Item.actId];
                        act.actualStartR = c.Item.afterActualStart.IsSome ? c.Item.afterActualStart.Value : int.MaxValue;
                        setFlag(ref act, wasStartedInFutureFlag, act.actualStartR < int.MaxValue && act.actualStartR > inputs.dataDate);
                        break;
                    }
                    case SyntheticEvent.ActualFinishImproperlyChanged c:
                    {
                        int actId = c.Item.actId;
                        ref ActivityInputs act = ref inputs.activities.rawArrayUnsafe[actId];
                        act.actualFinishR = c.Item.afterActualFinish.IsSome ? c.Item.afterActualFinish.Value : int.MaxValue;
                        // A cleared actual finish takes the after snapshot's remaining duration; a
                        // set one leaves zero.
                        act.rd = act.actualFinishR < int.MaxValue ? 0 : after.activityRemainingDuration.rawArrayUnsafe[actId];
                        setFlag(ref act, wasFinishedInFutureFlag, act.actualFinishR < int.MaxValue && act.actualFinishR > inputs.dataDate);
                        break;
                    }
                    case SyntheticEvent.ForecastDurationChanged c:
                    {
                        int actId = c.Item.actId;
                        ref ActivityInputs act = ref inputs.activities.rawArrayUnsafe[actId];
                        act.rd = act.actualFinishR < int.MaxValue ? 0 : after.activityRemainingDuration.rawArrayUnsafe[actId];
                        break;
                    }
                    case SyntheticEvent.SuspendResumeChanged c:
                    {
                        int actId = c.Item.actId;
                        bool hasSuspension = after.activitySuspendResume.TryGetValue(actId, out ValueTuple<int, int> suspendResume);
                        if (hasSuspension)
                        {
                            inputs.activitySuspendResumeDates[actId] = suspendResume;
                        }
                        else
                        {
                            inputs.activitySuspendResumeDates.Remove(actId);
                        }
                        setFlag(ref inputs.activities.rawArrayUnsafe[actId], hasSuspensionFlag, hasSuspension);
                        break;
                    }
                    case SyntheticEvent.ActivityExternalEarlyStartChanged c:
                        setExternalEarlyStartFromSnapshot(after, c.Item.actId, inputs);
                        break;
                    case SyntheticEvent.ActivityExternalPredecessorModified c:
                        setExternalEarlyStartFromSnapshot(after, c.Item.actId, inputs);
                        break;
                    case SyntheticEvent.LagChanged c:
                        inputs.lags.rawArrayUnsafe[c.Item.relId] = after.relationshipLag.rawArrayUnsafe[c.Item.relId];
                        setRelationshipFromSnapshot(network, after, c.Item.relId, inputs);
                        break;
                    case SyntheticEvent.StartToStartLagModeChanged:
                        inputs.ignoreRetainedLogicForStartToStart = after.startToStartLagMode == StartToStartLagMode.ActualStart;
                        break;
                    case SyntheticEvent.AreExternalRelationshipsActiveChanged:
                        // A new dictionary, so later edits through
                        // setExternalEarlyStartFromSnapshot leave the snapshot's own dictionary
                        // unchanged. The flag is then refreshed for every activity.
                        inputs.activityExternalEarlyStarts = after.ignoreExternalRelationships
                            ? new Dictionary<int, ExternalEarlyStartDate>()
                            : new Dictionary<int, ExternalEarlyStartDate>(after.activityExternalEarlyStarts);
                        for (int actId = 0; actId < inputs.activities.rawArrayUnsafe.Length; actId++)
                        {
                            setFlag(ref inputs.activities.rawArrayUnsafe[actId], hasExternalEarlyStartFlag, inputs.activityExternalEarlyStarts.ContainsKey(actId));
                        }
                        break;
                    case SyntheticEvent.ProgressedSchedulingModeChanged:
                        inputs.useProgressOverride = after.progressedSchedulingMode == ProgressedSchedulingMode.ProgressOverride;
                        break;
                    // names and the WBS take no part in the calculation
                    case SyntheticEvent.ActivityWbsNodeChanged c:
                        inputs.activityWbsNodes.rawArrayUnsafe[c.Item.actId] = after.activityWbsNode.rawArrayUnsafe[c.Item.actId];
                        break;
                    case SyntheticEvent.ActivityNameChanged c:
                        inputs.activityNames.rawArrayUnsafe[c.Item.actId] = after.activityName.rawArrayUnsafe[c.Item.actId];
                        break;
                    case SyntheticEvent.WbsNodeAddedOrRemoved:
                    case SyntheticEvent.WbsNodeNameChanged:
                        break;
                }
            }

            if (isStructureChanged)
            {
                // The reordering runs once per batch, after all its events, and only when
                // existence may have changed.
                DelayCalculation.orderTopologically(network, inputs);
            }
        }

        /// The activity's inputs as the snapshot has them (its relationship runs stay).
        internal static void setActivityFromSnapshot<T>(Types.ScheduleSnapshot snapshot, int actId, ScheduleInputs<T> inputs)
        {
            int actualStart = snapshot.activityActualStart.rawArrayUnsafe[actId];
            int actualFinish = snapshot.activityActualFinish.rawArrayUnsafe[actId];
            int constraintBits = snapshot.activityCalculationConstraint.rawArrayUnsafe[actId];
            ref ActivityInputs act = ref inputs.activities.rawArrayUnsafe[actId];
            act.calendarId = snapshot.activityCalendarId.rawArrayUnsafe[actId];
            // The activity type occupies the low three bits and the rest is kept. Clearing those
            // bits first makes + act as OR; a type of 8 or more would spill into the offset.
            act.predsOffset_activityType = (act.predsOffset_activityType & ~7) + (int)snapshot.activityType.rawArrayUnsafe[actId];
            // Existence comes from the snapshot but the relationships are not touched here, so
            // callers refresh them afterwards.
            act.exists_activityConstraint = (DelayCalculation.isScheduled(snapshot, actId) ? existsBit : 0) | constraintBits;
            act.rd = actualFinish < int.MaxValue ? 0 : snapshot.activityRemainingDuration.rawArrayUnsafe[actId];
            act.actualStartR = actualStart;
            act.actualFinishR = actualFinish;
            setFlag(ref act, isConstrainedFlag, (constraintBits & 7) > 0);
            // Compared with inputs.dataDate, so the flags depend on when the call happens.
            setFlag(ref act, wasStartedInFutureFlag, actualStart < int.MaxValue && actualStart > inputs.dataDate);
            setFlag(ref act, wasFinishedInFutureFlag, actualFinish < int.MaxValue && actualFinish > inputs.dataDate);
            inputs.activityConstraints.rawArrayUnsafe[actId] = snapshot.activityConstraint.rawArrayUnsafe[actId];
        }

        static void setExternalEarlyStartFromSnapshot(Types.ScheduleSnapshot snapshot, int actId, ScheduleInputs<Types.UnifiedCalendarVersion> inputs)
        {
            // When the snapshot ignores external relationships, the activity loses its entry
            // whatever the dictionary holds.
            bool hasExternalEarlyStart = !snapshot.ignoreExternalRelationships
                && snapshot.activityExternalEarlyStarts.TryGetValue(actId, out ExternalEarlyStartDate externalEarlyStart);
            if (hasExternalEarlyStart)
            {
                inputs.activityExternalEarlyStarts[actId] = snapshot.activityExternalEarlyStarts[actId];
            }
            else
            {
                inputs.activityExternalEarlyStarts.Remove(actId);
            }
            setFlag(ref inputs.activities.rawArrayUnsafe[actId], hasExternalEarlyStartFlag, hasExternalEarlyStart);
        }

        /// The relationship's entries in the predecessor run of its successor and the successor run of its predecessor:
        /// it exists when the snapshot has it and both its activities are scheduled in the inputs; the lag is the inputs'.
        static void setRelationshipFromSnapshot(Types.UnifiedNetwork network, Types.ScheduleSnapshot snapshot, int relId,
            ScheduleInputs<Types.UnifiedCalendarVersion> inputs)
        {
            Types.UnifiedRel rel = network._relationships.rawArrayUnsafe[relId];
            bool relExists = snapshot.relationshipExists.rawArrayUnsafe[relId] && isScheduledIn(inputs, rel.predActId) && isScheduledIn(inputs, rel.succActId);
            // Read from inputs.lags, so callers set the lag first.
            bool hasLag = inputs.lags.rawArrayUnsafe[relId] != 0;

            void setIn(RelationshipInputs[] runs, Types.RelsHandle handle)
            {
                for (int i = handle.offset; i < handle.offset + handle.count; i++)
                {
                    // Only entries whose id bits match relId change, and the word's other bits are
                    // kept.
                    int packed = runs[i].exists_ignored_hasLag_unused_isFinal_relType_id;
                    if ((packed & relIdMask) == relId)
                    {
                        packed = relExists ? packed | existsBit : packed & ~existsBit;
                        packed = hasLag ? packed | hasLagBit : packed & ~hasLagBit;
                        runs[i].exists_ignored_hasLag_unused_isFinal_relType_id = packed;
                    }
                }
            }

            // The relationship appears in both runs. Updating only one would leave the two runs
            // disagreeing about it.
            setIn(inputs.predecessorRelationships.rawArrayUnsafe, network.predecessorHandles.rawArrayUnsafe[rel.succActId]);
            setIn(inputs.successorRelationships, network.successorHandles.rawArrayUnsafe[rel.predActId]);
        }
    }

    public static partial class DelayCalculation
    {
        internal sealed partial class SimulateDiff
        {
            /// Simulates one period of the dataset, reporting its fraction done into the calculation's percentage.
            public override Simulation.DiffSimulation Invoke(Customization.CustomizedDiff diff) =>
                Simulation.simulateDiff(token, new ReportPeriodFraction(reportPercent, fractionCompleteByPeriod, invNumPeriods, diff.id), simParams,
                    dataset.unified.schedule, diff);
        }
    }
}
