/*
 * Holds the result of a diff simulation and provides the closures used to filter, compare and
 * merge simulation events. DiffSimulation is an immutable holder: its constructor stores each
 * argument, and ToString prints the whole record with F# "%+A" formatting.
 * SimulationEventPairMatcher compares two events. For the detail kinds it can check, it clears one
 * of its dictionaries and fills it from the first event, keyed by activity id. StartJumpMatcher,
 * FinishJumpMatcher or IntervalMatcher then check every item of the second event against that
 * dictionary. Those dictionaries are reused and overwritten on every Invoke, so calls on one
 * matcher instance must not overlap.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Drarotro.Scheduling;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Unit = Microsoft.FSharp.Core.Unit;
#nullable enable

namespace Da
{
    public static partial class Simulation
    {

        public sealed partial class DiffSimulation
        {
            /// <summary>
            /// Stores every argument as it is, with no checks. The -1 and empty conventions
            /// described on the properties therefore depend entirely on the caller. diff and
            /// parameters go into the fields _diff and _parameters. Every other argument backs the
            /// get-only property of the same name.
            /// </summary>
            public DiffSimulation(
                Customization.CustomizedDiff diff,
                Simulation.SimulationParameters parameters,
                List<ValueTuple<int, int>> relationshipRemLag,
                UtilFs.Collections.TypedIndexArray<Simulation.SimulationEvent> events,
                int firstGoEventIdx,
                int numGoEvents,
                (int, Simulation.ScheduleRevisionBatch)[] scheduleRevisionEvents,
                UtilFs.Collections.TypedIndexArray<int[]> drivingPaths,
                Simulation.DrivingPathsInterval[]? drivingPathsSequence,
                Simulation.PostprocessedDrivingPathsInterval[]? postprocessedDrivingPathsSequence,
                HashSet<int> allDrivingPathActivities,
                ActivityStartedEvent[]? syntheticActualStarts,
                ActivityFinishedEvent[]? syntheticActualFinishes,
                int switchToSDAModeIdx,
                int switchToP6ModeIdx,
                int halfStepIdx,
                int halfStepTargetFinish,
                int revisionsIdx,
                int irregularPastActualsIdx,
                int irregularFutureActualsEventIdx,
                int durationAdjustmentsIdx,
                int initialTargetFinish,
                int targetFinishAfterGo,
                int finalTargetFinish,
                int totalNumRevisions,
                int revisionImpact,
                int maxProjectFinish,
                int maxActivityFloat,
                Simulation.DurationConsumptionInterval[] consumptionIntervals,
                Simulation.OutOfBandDurationConsumptionInstant[] outOfBandConsumptionInstants,
                StableOnFinishMinuteSwitchback[] oosSwitchbackInstants)
            {
                // Arrays, the List and the HashSet are stored by reference. Anything the caller
                // later changes in them shows through these properties, even though the properties
                // themselves are read-only.
                this._diff = diff;
                this._parameters = parameters;
                this.relationshipRemLag = relationshipRemLag;
                this.events = events;
                this.firstGoEventIdx = firstGoEventIdx;
                this.numGoEvents = numGoEvents;
                this.scheduleRevisionEvents = scheduleRevisionEvents;
                this.drivingPaths = drivingPaths;
                this.drivingPathsSequence = drivingPathsSequence;
                this.postprocessedDrivingPathsSequence = postprocessedDrivingPathsSequence;
                this.allDrivingPathActivities = allDrivingPathActivities;
                this.syntheticActualStarts = syntheticActualStarts;
                this.syntheticActualFinishes = syntheticActualFinishes;
                this.switchToSDAModeIdx = switchToSDAModeIdx;
                this.switchToP6ModeIdx = switchToP6ModeIdx;
                this.halfStepIdx = halfStepIdx;
                this.halfStepTargetFinish = halfStepTargetFinish;
                this.revisionsIdx = revisionsIdx;
                this.irregularPastActualsIdx = irregularPastActualsIdx;
                this.irregularFutureActualsEventIdx = irregularFutureActualsEventIdx;
                this.durationAdjustmentsIdx = durationAdjustmentsIdx;
                this.initialTargetFinish = initialTargetFinish;
                this.targetFinishAfterGo = targetFinishAfterGo;
                this.finalTargetFinish = finalTargetFinish;
                this.totalNumRevisions = totalNumRevisions;
                this.revisionImpact = revisionImpact;
                this.maxProjectFinish = maxProjectFinish;
                this.maxActivityFloat = maxActivityFloat;
                this.consumptionIntervals = consumptionIntervals;
                this.outOfBandConsumptionInstants = outOfBandConsumptionInstants;
                this.oosSwitchbackInstants = oosSwitchbackInstants;
            }
            /// <summary>
            /// Builds an F# PrintfFormat for "%+A" and invokes it on this instance, giving F#'s
            /// structured text layout of the record. The output grows with the size of events,
            /// drivingPaths and the other arrays.
            /// </summary>
            public override string ToString()
            {
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(
                    new global::Microsoft.FSharp.Core.PrintfFormat<
                        global::Microsoft.FSharp.Core.FSharpFunc<Simulation.DiffSimulation, global::System.String>, global::Microsoft.FSharp.Core.Unit,
                        global::System.String, global::System.String, Simulation.DiffSimulation>("%+A")).Invoke(this);
            }



            /// <summary>
            /// The only List among the properties. Callers holding this reference can still add or
            /// remove pairs, although the property cannot be reassigned.
            /// </summary>
            public List<ValueTuple<int, int>> relationshipRemLag { get; }



            /// <summary>
            /// If goDateState is not 'NoGoDate', the first event index will be the 'GoDateSet' event that comes immediately
            /// after the initialDataDate 'ProjectStart' event; otherwise it will be the index of this 'ProjectStart' event.
            /// </summary>
            public UtilFs.Collections.TypedIndexArray<Simulation.SimulationEvent> events { get; }


            /// <summary>
            /// The first go date event in `events`, otherwise `events.Length` if there are no go date events.
            /// </summary>
            public int firstGoEventIdx { get; }


            /// <summary>
            /// fewer than `go.Length` if the `openEndDate` was null.
            /// </summary>
            public int numGoEvents { get; }


            /// <returns>
            /// ({id of preceding event: int}, ScheduleRevisionBatch)[]
            /// </returns>
            public (int, Simulation.ScheduleRevisionBatch)[] scheduleRevisionEvents { get; }


            /// <summary>
            /// Includes drivers through both out-of-sequence progress and all open-end path divergences from the initial
            /// diff schedule. This makes it unsafe for determining threats by simple comparison with the initial diff
            /// schedule (but these open-end divergences are what we need to show to the user when computing threats).
            /// </summary>
            public UtilFs.Collections.TypedIndexArray<int[]> drivingPaths { get; }


            /// <summary>
            /// great for visualization purposes
            /// </summary>
            public Simulation.DrivingPathsInterval[]? drivingPathsSequence { get; }


            /// <summary>
            /// from SDA's point of view, which excludes open-end divergences and activities that happen to have hit zero float
            /// due to out-of-sequence progress.
            /// </summary>
            public Simulation.PostprocessedDrivingPathsInterval[]? postprocessedDrivingPathsSequence { get; }


            /// <summary>
            /// computed from `drivingPathsSequence`
            /// </summary>
            public HashSet<int> allDrivingPathActivities { get; }


            /// <summary>
            /// empty if there is no currentDataDate
            /// </summary>
            public ActivityStartedEvent[]? syntheticActualStarts { get; }


            /// <summary>
            /// empty if there is no currentDataDate
            /// </summary>
            public ActivityFinishedEvent[]? syntheticActualFinishes { get; }


            /// <returns>-1 if not found</returns>
            public int switchToSDAModeIdx { get; }


            /// <returns>-1 if not found</returns>
            public int switchToP6ModeIdx { get; }


            /// <returns>-1 if not found</returns>
            public int halfStepIdx { get; }


            /// <summary>
            /// -1 if there is no half start step
            /// </summary>
            public int halfStepTargetFinish { get; }


            /// <summary>
            /// first revision event index (there might be multiple revision events that happen at the same instant)
            /// </summary>
            public int revisionsIdx { get; }


            /// <summary>
            /// first "irregular past actuals" event index (there might be multiple events that happen at the same instant)
            ///
            /// -1 if currentDataDate is missing
            /// </summary>
            public int irregularPastActualsIdx { get; }


            /// <summary>
            /// first "irregular future actuals" event index (there might be multiple events that happen at the same instant)
            ///
            /// (if return value is not -1, then it should be the last event)
            /// </summary>
            public int irregularFutureActualsEventIdx { get; }


            /// <returns>-1 if not found</returns>
            public int durationAdjustmentsIdx { get; }


            /// <summary>
            /// The constructor takes revisionImpact as its own argument rather than deriving it
            /// from this value and finalTargetFinish. The caller must keep the three consistent.
            /// For example, 100 and 120 should come with a revisionImpact of 20.
            /// </summary>
            public int initialTargetFinish { get; }


            /// <returns>
            /// -1 if the currentDataDate is after the simulation finish or if there are no revisions
            /// </returns>
            public int targetFinishAfterGo { get; }


            /// <returns>
            /// the revision that matters most: the one at the currentDataDate
            ///
            /// only relevant for contractual targets
            ///
            /// (for non-contractual targets this will match `initialTargetFinish`)
            /// </returns>
            public int finalTargetFinish { get; }


            /// <summary>
            /// Passed in separately from scheduleRevisionEvents. Nothing here checks it against
            /// that array's length.
            /// </summary>
            public int totalNumRevisions { get; }


            /// <returns>
            /// the amount by which the last revision may have changed the initialTargetFinish:
            ///   finalTargetFinish - initialTargetFinish
            /// </returns>
            public int revisionImpact { get; }


            /// <returns>
            /// The maximum finish date projected across all `postprocessedDrivingPathsSequence` and `thresholdCrossingFinishesSequence` intervals.
            /// </returns>
            public int maxProjectFinish { get; }


            /// <returns>
            /// The interval durations of all 'Good' intervals for all 'Path' and 'LowFloat' activities will sum to `maxActivityFloat`.
            /// </returns>
            public int maxActivityFloat { get; }


            /// <summary>
            /// There will be no unreferenced DurationConsumptionIntervals: simulationDurationStart and simulationDurationEnd will
            /// monotonically increase over the course of the array, and there won't be a followsMidLag event without a precedesMidLag
            /// event somewhere earlier in the array with a matching (predecessor, successor) pair (unless the event in question is
            /// a RemainingLag derived at data date, since those occur after the data date).
            ///
            /// These aren't the "total" consumptions at the earlier interval victim;
            /// instead, they're the first-order durations (they've already been expanded
            /// according to the relationship effects).
            /// </summary>
            public Simulation.DurationConsumptionInterval[] consumptionIntervals { get; }


            /// <summary>
            /// Declared non-nullable, unlike drivingPathsSequence and the two synthetic actuals
            /// arrays. Under #nullable enable, readers need not null-check this or
            /// consumptionIntervals.
            /// </summary>
            public Simulation.OutOfBandDurationConsumptionInstant[] outOfBandConsumptionInstants { get; }


            /// <summary>
            /// This doesn't include the very first stab at stable on finish resulting from progress reporting, so that the
            /// oos progress reporting only matters as secondary priority relative to actual start rules, you know, when
            /// these are actually different dates.
            /// </summary>
            public StableOnFinishMinuteSwitchback[] oosSwitchbackInstants { get; }

        }


		/// <summary>
		/// Predicate over SimulationEvent that looks only at the detail's union tag, not at times
		/// or deltas.
		/// </summary>
		[global::System.Serializable]
        internal sealed class IsNotRevisionOrModeChange : FSharpFunc<Simulation.SimulationEvent, bool>
        {
            internal IsNotRevisionOrModeChange()
            {
            }
            public override bool Invoke(Simulation.SimulationEvent evt)
            {
                Simulation.SimulationEventDetail detail = evt.detail;
                switch (detail.Tag)
                {
                    // Only tags 4 and 5 are rejected. Every other tag, including 6, returns true.
                    case 4:
                    case 5:
                        return false;
                    default:
                        return true;
                }
            }

            /// <summary>
            /// The closure holds no state, so one shared instance serves every caller.
            /// </summary>
            internal static readonly Simulation.IsNotRevisionOrModeChange Instance = new IsNotRevisionOrModeChange();
        }


		/// <summary>
		/// Checks one StartJump from the second event against the (isPostponement, isPartialDriver)
		/// pair recorded for the same activity id from the first event.
		/// </summary>
		[global::System.Serializable]
        internal sealed class StartJumpMatcher : FSharpFunc<Simulation.StartJump, bool>
        {
            /// <summary>
            /// This is the same dictionary object as SimulationEventPairMatcher.startJumps1ByActId,
            /// passed by reference. It must already be filled from the first event before ForAll
            /// runs this matcher.
            /// </summary>
            public Dictionary<int, ValueTuple<bool, bool>> startJumps1ByActId;

            internal StartJumpMatcher(Dictionary<int, ValueTuple<bool, bool>> startJumps1ByActId)
            {
                this.startJumps1ByActId = startJumps1ByActId;
            }
            public override bool Invoke(Simulation.StartJump jump2)
            {
                // The lookup yields an FSharpValueOption, and Tag 0 is ValueNone. An activity that
                // appears only in the second event therefore fails the whole match.
                FSharpValueOption<ValueTuple<bool, bool>> found = UtilFs.General.__neced109b72586d28fcac4bd5<int, ValueTuple<bool, bool>>(this.startJumps1ByActId, jump2.activityId);
                if (found.Tag != 0)
                {
                    ValueTuple<bool, bool> expected = found.Item;
                    // Both flags must agree. For example, if activity 7 was recorded as (true,
                    // false) and the second jump for 7 has isPostponement true but isPartialDriver
                    // true, the result is false.
                    if (jump2.isPostponement == expected.Item1)
                    {
                        return jump2.isPartialDriver == expected.Item2;
                    }
                    return false;
                }
                return false;
            }
        }


		/// <summary>
		/// Same rule as StartJumpMatcher, applied to FinishJump items and the finish-jump
		/// dictionary. A missing activity id or any differing flag gives false.
		/// </summary>
		[global::System.Serializable]
        internal sealed class FinishJumpMatcher : FSharpFunc<Simulation.FinishJump, bool>
        {
            public Dictionary<int, ValueTuple<bool, bool>> finishJumps1ByActId;

            internal FinishJumpMatcher(Dictionary<int, ValueTuple<bool, bool>> finishJumps1ByActId)
            {
                this.finishJumps1ByActId = finishJumps1ByActId;
            }
            public override bool Invoke(Simulation.FinishJump jump2)
            {
                // Tag 0 here is ValueNone, meaning no finish jump was recorded for this activity
                // in the first event.
                FSharpValueOption<ValueTuple<bool, bool>> found = UtilFs.General.__neced109b72586d28fcac4bd5<int, ValueTuple<bool, bool>>(this.finishJumps1ByActId, jump2.activityId);
                if (found.Tag != 0)
                {
                    ValueTuple<bool, bool> expected = found.Item;
                    if (jump2.isPostponement == expected.Item1)
                    {
                        return jump2.isPartialDriver == expected.Item2;
                    }
                    return false;
                }
                return false;
            }
        }


		/// <summary>
		/// Matches an out-of-band progress entry by activity id on three values in order:
		/// progressAmount, hasImpact, then isAllProgressOos. Each must be exactly equal.
		/// </summary>
		[global::System.Serializable]
        internal sealed class OutOfBandProgressMatcher : FSharpFunc<Simulation.OutOfBandActivityProgress, bool>
        {
            public Dictionary<int, ValueTuple<short, bool, bool>> progresses1ByActId;

            internal OutOfBandProgressMatcher(Dictionary<int, ValueTuple<short, bool, bool>> progresses1ByActId)
            {
                this.progresses1ByActId = progresses1ByActId;
            }
            public override bool Invoke(Simulation.OutOfBandActivityProgress progress2)
            {
                FSharpValueOption<ValueTuple<short, bool, bool>> found = UtilFs.General.__neced109b72586d28fcac4bd5<int, ValueTuple<short, bool, bool>>(this.progresses1ByActId, progress2.activityId);
                if (found.Tag != 0)
                {
                    ValueTuple<short, bool, bool> expected = found.Item;
                    // progressAmount is a short compared with ==. Any difference fails before the
                    // two flags are read.
                    if (progress2.progressAmount == expected.Item1)
                    {
                        if (progress2.hasImpact == expected.Item2)
                        {
                            return progress2.isAllProgressOos == expected.Item3;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
        }


		/// <summary>
		/// Matches an early actual by activity id on five values: forecast, workingTimeDelta,
		/// isStart, forcedStart and hasImpact, in tuple order Item1 to Item5.
		/// </summary>
		[global::System.Serializable]
        internal sealed class EarlyActualMatcher : FSharpFunc<Simulation.EarlyActual, bool>
        {
            public Dictionary<int, ValueTuple<int, int, bool, bool, bool>> actuals1ByActId;

            internal EarlyActualMatcher(Dictionary<int, ValueTuple<int, int, bool, bool, bool>> actuals1ByActId)
            {
                this.actuals1ByActId = actuals1ByActId;
            }
            public override bool Invoke(Simulation.EarlyActual actual2)
            {
                FSharpValueOption<ValueTuple<int, int, bool, bool, bool>> found = UtilFs.General.__neced109b72586d28fcac4bd5<int, ValueTuple<int, int, bool, bool, bool>>(this.actuals1ByActId, actual2.activityId);
                if (found.Tag != 0)
                {
                    ValueTuple<int, int, bool, bool, bool> expected = found.Item;
                    // Checks short-circuit from forecast onward. For example, equal forecasts with
                    // workingTimeDelta 4 against a recorded 5 return false without reading the
                    // flags.
                    if (actual2.forecast == expected.Item1)
                    {
                        if (actual2.workingTimeDelta == expected.Item2)
                        {
                            if (actual2.isStart == expected.Item3)
                            {
                                if (actual2.forcedStart == expected.Item4)
                                {
                                    return actual2.hasImpact == expected.Item5;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
        }


		/// <summary>
		/// Matches one ActivityInterval from the second event against the (status, criticality)
		/// pair recorded for its activity id from the first event.
		/// </summary>
		[global::System.Serializable]
        internal sealed class IntervalMatcher : FSharpFunc<Simulation.ActivityInterval, bool>
        {
            public Dictionary<int, ValueTuple<Simulation.IntervalStatus, Simulation.Criticality>> intervals1ByActId;

            internal IntervalMatcher(Dictionary<int, ValueTuple<Simulation.IntervalStatus, Simulation.Criticality>> intervals1ByActId)
            {
                this.intervals1ByActId = intervals1ByActId;
            }
            public override bool Invoke(Simulation.ActivityInterval interval2)
            {
                FSharpValueOption<ValueTuple<Simulation.IntervalStatus, Simulation.Criticality>> found = UtilFs.General.__neced109b72586d28fcac4bd5<int, ValueTuple<Simulation.IntervalStatus, Simulation.Criticality>>(this.intervals1ByActId, interval2.activityId);
                if (found.Tag != 0)
                {
                    ValueTuple<Simulation.IntervalStatus, Simulation.Criticality> expected = found.Item;
                    if (interval2.status == expected.Item1)
                    {
                        Simulation.Criticality criticality = interval2.criticality;
                        // Criticality is compared with F# structural equality through
                        // GenericEqualityComparer. Two separate Criticality values with equal
                        // contents therefore match, whereas status uses plain ==.
                        return criticality.Equals(expected.Item2, LanguagePrimitives.GenericEqualityComparer);
                    }
                    return false;
                }
                return false;
            }
        }


		/// <summary>
		/// Decides whether two simulation events are equivalent. The detail tags must be equal, the
		/// details must match item by item regardless of array order, and start, finish and
		/// targetFinishDelta must be equal.
		/// </summary>
		[global::System.Serializable]
        internal sealed class SimulationEventPairMatcher : FSharpFunc<Tuple<Simulation.SimulationEvent, Simulation.SimulationEvent>, bool>
        {
            /// <summary>
            /// Scratch dictionaries supplied by the creator and reused across calls. Each branch
            /// clears only the one it needs. actuals1ByActId and progresses1ByActId are passed
            /// straight to Simulation.recoveryDetailsMatch without being cleared here.
            /// </summary>
            public Dictionary<int, ValueTuple<Simulation.IntervalStatus, Simulation.Criticality>> intervals1ByActId;
            public Dictionary<int, ValueTuple<bool, bool>> startJumps1ByActId;
            public Dictionary<int, ValueTuple<bool, bool>> finishJumps1ByActId;
            public Dictionary<int, ValueTuple<int, int, bool, bool, bool>> actuals1ByActId;
            public Dictionary<int, ValueTuple<short, bool, bool>> progresses1ByActId;

            internal SimulationEventPairMatcher(Dictionary<int, ValueTuple<Simulation.IntervalStatus, Simulation.Criticality>> intervals1ByActId, Dictionary<int, ValueTuple<bool, bool>> startJumps1ByActId, Dictionary<int, ValueTuple<bool, bool>> finishJumps1ByActId, Dictionary<int, ValueTuple<int, int, bool, bool, bool>> actuals1ByActId, Dictionary<int, ValueTuple<short, bool, bool>> progresses1ByActId)
            {
                this.intervals1ByActId = intervals1ByActId;
                this.startJumps1ByActId = startJumps1ByActId;
                this.finishJumps1ByActId = finishJumps1ByActId;
                this.actuals1ByActId = actuals1ByActId;
                this.progresses1ByActId = progresses1ByActId;
            }
            /// <summary>
            /// The tuple holds the two events being compared. Their order matters only because the
            /// dictionaries are built from Item1 and probed with Item2's items.
            /// </summary>
            public override bool Invoke(Tuple<Simulation.SimulationEvent, Simulation.SimulationEvent> tupledArg)
            {
                Simulation.SimulationEvent first = tupledArg.Item1;
                Simulation.SimulationEvent second = tupledArg.Item2;
                Simulation.SimulationEventDetail firstDetail = first.detail;
                Simulation.SimulationEventDetail secondDetail = second.detail;
                // Stays false when the two detail tags differ. Events of different kinds never
                // match, whatever their times.
                bool detailsMatch = false;
                switch (firstDetail.Tag)
                {
                    case 0:
                        if (secondDetail.Tag == 0)
                        {
                            Simulation.StartJump[] secondJumps = ((Simulation.SimulationEventDetail.StartJumps)secondDetail).item;
                            Simulation.StartJump[] firstJumps = ((Simulation.SimulationEventDetail.StartJumps)firstDetail).item;
                            // ForAll only proves that each item of the second array is present in
                            // the first. The equal-length check makes the match go both ways. For
                            // example, a first event with jumps for activities {3, 5} and a second
                            // with {3} fail here; without this check, that second event would
                            // pass.
                            if (firstJumps.Length == secondJumps.Length)
                            {
                                // Clearing is required because the dictionary survives between
                                // calls. Stale entries from an earlier pair would otherwise be
                                // matched, and Add would throw ArgumentException on an activity id
                                // repeated from that pair. Activity ids within the first event
                                // must also be unique for the same reason.
                                this.startJumps1ByActId.Clear();
                                for (int i = 0; i < firstJumps.Length; ++i)
                                {
                                    Simulation.StartJump jump = firstJumps[i];
                                    this.startJumps1ByActId.Add(jump.activityId, new ValueTuple<bool, bool>(jump.isPostponement, jump.isPartialDriver));
                                }
                                // ForAll returns true on an empty array. Two events that both
                                // carry zero start jumps therefore match on detail and fall
                                // through to the time and delta checks.
                                detailsMatch = ArrayModule.ForAll<Simulation.StartJump>(new StartJumpMatcher(this.startJumps1ByActId), secondJumps);
                            }
                        }
                        break;
                    case 1:
                        if (secondDetail.Tag == 1)
                        {
                            Simulation.FinishJump[] secondJumps = ((Simulation.SimulationEventDetail.FinishJumps)secondDetail).item;
                            Simulation.FinishJump[] firstJumps = ((Simulation.SimulationEventDetail.FinishJumps)firstDetail).item;
                            if (firstJumps.Length == secondJumps.Length)
                            {
                                this.finishJumps1ByActId.Clear();
                                for (int i = 0; i < firstJumps.Length; ++i)
                                {
                                    Simulation.FinishJump jump = firstJumps[i];
                                    this.finishJumps1ByActId.Add(jump.activityId, new ValueTuple<bool, bool>(jump.isPostponement, jump.isPartialDriver));
                                }
                                detailsMatch = ArrayModule.ForAll<Simulation.FinishJump>(new FinishJumpMatcher(this.finishJumps1ByActId), secondJumps);
                            }
                        }
                        break;
                    case 2:
                        if (secondDetail.Tag == 2)
                        {
                            Simulation.RecoveryDetails secondRecovery = ((Simulation.SimulationEventDetail.Recovery)secondDetail).item;
                            Simulation.RecoveryDetails firstRecovery = ((Simulation.SimulationEventDetail.Recovery)firstDetail).item;
                            // Recovery details are compared by Simulation.recoveryDetailsMatch
                            // rather than by a local loop. Note that the second event's details
                            // are passed before the first's, the reverse of the tuple order.
                            detailsMatch = Simulation.recoveryDetailsMatch(this.actuals1ByActId, this.progresses1ByActId, secondRecovery, firstRecovery, null);
                        }
                        break;
                    case 3:
                        if (secondDetail.Tag == 3)
                        {
                            Simulation.ActivityInterval[] secondIntervals = ((Simulation.SimulationEventDetail.Interval)secondDetail).item;
                            Simulation.ActivityInterval[] firstIntervals = ((Simulation.SimulationEventDetail.Interval)firstDetail).item;
                            // Same equal-length rule as for jumps, so every interval of the second
                            // event must pair with a distinct activity from the first. An empty
                            // pair of interval arrays matches.
                            if (firstIntervals.Length == secondIntervals.Length)
                            {
                                this.intervals1ByActId.Clear();
                                for (int i = 0; i < firstIntervals.Length; ++i)
                                {
                                    Simulation.ActivityInterval interval = firstIntervals[i];
                                    this.intervals1ByActId.Add(interval.activityId, new ValueTuple<Simulation.IntervalStatus, Simulation.Criticality>(interval.status, interval.criticality));
                                }
                                detailsMatch = ArrayModule.ForAll<Simulation.ActivityInterval>(new IntervalMatcher(this.intervals1ByActId), secondIntervals);
                            }
                        }
                        break;
                    case 4:
                        if (secondDetail.Tag == 4)
                        {
                            throw new System.Exception("implement");
                        }
                        break;
                    case 5:
                        if (secondDetail.Tag == 5)
                        {
                            throw new System.Exception("implement");
                        }
                        break;
                    case 6:
                        if (secondDetail.Tag == 6)
                        {
                            throw new System.Exception("implement");
                        }
                        break;
                }
                // A detail match alone is not enough. start, finish and targetFinishDelta must
                // also be equal. The event index is not compared, so identical content at
                // different positions in the event array still matches.
                if (detailsMatch && first.start == second.start && first.finish == second.finish)
                {
                    return first.targetFinishDelta == second.targetFinishDelta;
                }
                return false;
            }
        }


		[global::System.Serializable]
        internal sealed partial class MergeEventGroup : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::System.Int32, Simulation.SimulationEvent[], Simulation.SimulationEvent>
        {
            /// <summary>
            /// Stateless closure taking an index and a group of events and returning one merged
            /// event.
            /// </summary>
            internal MergeEventGroup()
            {
            }
            /// <summary>
            /// Collapses a group into a single event numbered idx. It takes start from the first
            /// element, finish from the last and detail from the first, and sums targetFinishDelta.
            /// For example, (start 10, finish 12, delta 3) and (start 12, finish 15, delta -1)
            /// become (start 10, finish 15, delta 2). The result spans the group only if the caller
            /// passes it in time order. Details of later events are dropped. An empty group throws
            /// IndexOutOfRangeException at group[0].
            /// </summary>
            public override Simulation.SimulationEvent Invoke(int idx, Simulation.SimulationEvent[] group)
            {
                Simulation.SimulationEvent evt;
                // A single event is simply renumbered. This gives the same values the general path
                // would produce, since one delta summed is itself and first equals last, but it
                // skips the loop.
                if (group.Length == 1)
                {
                    evt = group[0];
                    return new Simulation.SimulationEvent(idx, evt.start, evt.finish, evt.targetFinishDelta, evt.detail);
                }
                int total = 0;
                for (int i = 0; i < group.Length; ++i)
                {
                    // Checked addition throws OverflowException instead of wrapping if the summed
                    // deltas exceed the int range.
                    total = checked(total + group[i].targetFinishDelta);
                }
                // Only group[0].detail survives. Jumps, intervals or recovery data carried by the
                // other events in the group are not merged into the result.
                return new Simulation.SimulationEvent(idx, group[0].start, group[group.Length - 1].finish, total, group[0].detail);
            }
        }

    }

}
