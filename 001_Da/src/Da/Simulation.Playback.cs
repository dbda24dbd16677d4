using System;
using System.Collections.Generic;
using Drarotro.Scheduling;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da
{
    // A pointer into a period's simulation and the play-back of the simulation up to it, for their callers
    // (Timeline.convertToSimPtr, Gantt, DelayCalculation's inputs cache).
    public static partial class Simulation
    {
        /// An event of a period's simulation.
        [Serializable]
        public readonly struct SimulationPtr
        {
            /// the simulation of the period
            public DiffSimulation simulation { get; }

            /// the event's index in the simulation's events; none at the period start
            public FSharpValueOption<int> simEventIdx { get; }

            /// the event's partition in the timeline
            public int dataDate { get; }

            public SimulationPtr(DiffSimulation simulation, FSharpValueOption<int> simEventIdx, int dataDate)
            {
                this.simulation = simulation;
                this.simEventIdx = simEventIdx;
                this.dataDate = dataDate;
            }
        }

        /// Brings inputs that stand at the period start to the state at the start of the event `simPtr.simEventIdx`: replays the
        /// events before it (the working time consumed by normally executing activities, out-of-band progress, forward
        /// pass mode changes, irregular actuals, duration adjustments) and the actual starts and finishes (the diff's and
        /// the simulation's synthetic ones) up to its start, which becomes the data date.
        /// Schedule revisions are played back by applying their batch (applyScheduleRevisionBatch, which reads the unified
        /// schedule and the period's after snapshot); the snapshots and structures (the analysed dataset's, of a type no
        /// file holds yet, hence generic) are not needed for it.
        internal static void playBackSimulation<TStructure>(Types.UnifiedSchedule<Calendars.ProcessedCalendar> unifiedSchedule,
            TypedIndexArray<Types.ScheduleSnapshot> snapshots, TypedIndexArray<TStructure> structures,
            SimulationPtr simPtr, ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs)
        {
            // With no event index the inputs already stand where the pointer does, so nothing is
            // replayed and the data date is left as it was.
            if (simPtr.simEventIdx.IsNone)
            {
                return;
            }
            DiffSimulation simulation = simPtr.simulation;
            SimulationEvent[] events = simulation.events.rawArrayUnsafe;
            int evtIdx = simPtr.simEventIdx.Value;
            // The refs taken below point into this array, so every update lands in its elements.
            ActivityInputs[] activities = scheduleInputs.activities.rawArrayUnsafe;

            // (instant, 0 for a start or 1 for a finish, activity), in time order
            var actuals = new List<(int, int, int)>();
            void addStarts(ActivityStartedEvent[] starts)
            {
                // A null array counts as empty.
                foreach (ActivityStartedEvent start in starts ?? Array.Empty<ActivityStartedEvent>())
                {
                    actuals.Add((start.actualStart, 0, start.actId));
                }
            }
            void addFinishes(ActivityFinishedEvent[] finishes)
            {
                foreach (ActivityFinishedEvent finish in finishes ?? Array.Empty<ActivityFinishedEvent>())
                {
                    actuals.Add((finish.actualFinish, 1, finish.actId));
                }
            }
            addStarts(simulation.diff.actualStarts);
            addStarts(simulation.syntheticActualStarts);
            addFinishes(simulation.diff.actualFinishes);
            addFinishes(simulation.syntheticActualFinishes);
            // Tuples sort by instant, then kind, then activity. The diff's and the synthetic
            // actuals merge into one time order, and at one instant a start (0) is applied before
            // a finish (1).
            actuals.Sort();
            // This cursor is kept across applyActualsUntil calls, so each actual is applied once.
            // Calls must pass non-decreasing instants; an instant below an earlier one applies
            // nothing.
            int nextActual = 0;

            void applyActualsUntil(int instant)
            {
                // Inclusive: an actual exactly at the given instant is applied.
                for (; nextActual < actuals.Count && actuals[nextActual].Item1 <= instant; nextActual++)
                {
                    (int actual, int kind, int actId) = actuals[nextActual];
                    ref ActivityInputs act = ref activities[actId];
                    // int.MaxValue marks no actual start. An existing start is kept, and a finish
                    // seen before any start also sets the start to the finish instant.
                    if (act.actualStartR == int.MaxValue)
                    {
                        act.actualStartR = actual;
                    }
                    if (kind == 1)
                    {
                        act.actualFinishR = actual;
                        // A finished activity has no remaining duration.
                        act.rd = 0;
                    }
                }
            }

            // Only events before the target are replayed. events[evtIdx] must exist, because its
            // start becomes the data date.
            for (int i = 0; i < evtIdx; i++)
            {
                SimulationEvent evt = events[i];
                // Actuals up to the event's start go in before its detail is replayed.
                applyActualsUntil(evt.start);
                switch (evt.detail)
                {
                    case SimulationEventDetail.Interval interval:
                        foreach (ActivityInterval actInterval in interval.Item)
                        {
                            if (actInterval.Status == IntervalStatus.ExecutingNormally)
                            {
                                ref ActivityInputs act = ref activities[actInterval.ActivityId];
                                // Consumption is counted in working minutes of the activity's own
                                // calendar between the event's start and finish.
                                int consumed = scheduleInputs.calendars.rawArrayUnsafe[act.calendarId].GetWorkingMinutesBetween(evt.start, evt.finish);
                                // Clamped at zero: with 45 consumed, rd 30 becomes 0 and rd 120
                                // becomes 75.
                                act.rd = act.rd > consumed ? act.rd - consumed : 0;
                            }
                        }
                        break;
                    case SimulationEventDetail.Recovery recovery:
                        foreach (OutOfBandActivityProgress progress in recovery.Item.outOfBandProgress)
                        {
                            ref ActivityInputs act = ref activities[progress.ActivityId];
                            // The same clamp as for intervals, by the progress amount.
                            act.rd = act.rd > progress.ProgressAmount ? act.rd - progress.ProgressAmount : 0;
                            // The 0x20 bit is set only when this progress left rd at zero and
                            // IsAllProgressOos holds. Otherwise it is cleared, so a later progress
                            // event can reset it.
                            act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes = (byte)(act.rd == 0 && progress.IsAllProgressOos
                                ? act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes | 0x20
                                : act.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes & ~0x20);
                        }
                        break;
                    case SimulationEventDetail.ForwardPassModeChangedTo modeChange:
                        // The mode stays in scheduleInputs for the events after this one and for
                        // the caller.
                        scheduleInputs.currentForwardPassMode = modeChange.Item;
                        break;
                    case SimulationEventDetail.IrregularActuals irregularActuals:
                        foreach (IrregularActualStart start in irregularActuals.Item.actualStarts)
                        {
                            // Unlike applyActualsUntil, this overwrites an actual start that is
                            // already set.
                            activities[start.startEvent.actId].actualStartR = start.startEvent.afterActualStart;
                        }
                        foreach (IrregularActualFinish finish in irregularActuals.Item.actualFinishes)
                        {
                            ref ActivityInputs act = ref activities[finish.finishEvent.actId];
                            act.actualFinishR = finish.finishEvent.afterActualFinish;
                            // An afterActualFinish of int.MaxValue clears the finish and leaves rd
                            // as it was.
                            if (act.actualFinishR < int.MaxValue)
                            {
                                act.rd = 0;
                            }
                        }
                        break;
                    case SimulationEventDetail.DurationAdjustments adjustments:
                        foreach (DurationAdjustment adjustment in adjustments.Item)
                        {
                            // An absolute value that replaces whatever intervals and progress
                            // left.
                            activities[adjustment.actId].rd = adjustment.afterRemainingDuration;
                        }
                        break;
                    case SimulationEventDetail.Revision revision:
                        // The batch is applied against the period's after snapshot,
                        // simulation.diff.after.
                        applyScheduleRevisionBatch(unifiedSchedule, simulation.diff.after, revision.Item.inputBatch, scheduleInputs);
                        break;
                }
            }

            // The target event itself is not replayed; its start becomes the new data date.
            int dataDate = events[evtIdx].start;
            // This includes the actuals exactly at the data date.
            applyActualsUntil(dataDate);
            scheduleInputs.dataDate = dataDate;
        }
    }
}
