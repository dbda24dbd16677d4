/*
 * Closure objects that F# report code receives as functions: each one holds its context (the
 * partitioned dataset, a base date, an optional target activity id, precomputed per-period arrays)
 * and does one step when invoked. Times are kept as integer minute offsets and turned into
 * DateTime values by adding them to the base date. One closure walks the predecessor graph
 * backward from a target activity. Others map each simulation to its validation errors and then to
 * a finish-date report row. A row step reads the error results by the same index, so those errors
 * must be built first over the same simulation order. The last closures sum remaining durations
 * per snapshot and serve as predicates over error results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Da.Shared;

using System.Threading.Channels;
using System.Buffers;
using UtilFs.Collections;
using Np = Newtonsoft.Json;

namespace Da.Report
{
    public static partial class Core
    {
        #region Nested Functions & Types

        internal sealed partial class TraverseTargetPredecessors : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// Holds the dataset, the optional target id, the snapshot to walk and the callback g;
            /// targetActivityId must be ValueSome by the time Invoke runs.
            /// </summary>
            [DebuggerNonUserCode]
            internal TraverseTargetPredecessors(DelayCalculation.PartitionedDataset partitioned, FSharpValueOption<int> targetActivityId, Types.ScheduleSnapshot snapshot, FSharpFunc<int, Unit> g)
            {
                this.partitioned = partitioned;
                this.targetActivityId = targetActivityId;
                this.snapshot = snapshot;
                this.g = g;
            }

            /// <summary>
            /// Does a depth-first walk from the target activity back through its predecessors,
            /// calling g on each popped activity; only relationships present in this snapshot are
            /// followed.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Unit unitVar)
            {
                // Reading Value requires the option to be ValueSome; there is no fallback for a
                // missing target.
                var targetLocalId = this.targetActivityId.Value;

                var visited = new HashSet<int>();
                var stack = new Stack<int>();
                // While it holds activityExists, ets decides whether the walk starts at all; a
                // target absent from the snapshot leaves the stack empty, so g is never called.
                var ets = this.snapshot.activityExists;
                if (ets.rawArrayUnsafe[targetLocalId])
                    stack.Push(targetLocalId);

                // From here ets is reused for relationship existence, indexed by relationship id
                // rather than activity id.
                ets = this.snapshot.relationshipExists;
                // Per-activity handles give an offset and count into the one flat relationship
                // array read below.
                var scheduleRelArray = this.partitioned._unified._schedule._revisionData._predecessorHandles;
                var rels = this.partitioned._unified._schedule._revisionData._predecessorRels.rawArrayUnsafe.AsSpan();

                while (stack.Count > 0)
                {
                    var x = stack.Pop();
                    g.Invoke(x);

                    // The handle for x selects its contiguous run of predecessor relationships; a
                    // count of 0 gives an empty slice and nothing is pushed.
                    var xr = scheduleRelArray.rawArrayUnsafe[x];

                    var xrs = rels.Slice(xr.offset, xr.count);

                    for (var i = 0; i < xrs.Length; ++i)
                    {
                        ref var rel = ref xrs[i];
                        var succ = rel;
                        var n = succ.id;
                        // The relationship is tested by its own id, so a predecessor linked only
                        // by relationships missing from this snapshot is not reached.
                        var isScheduled = ets.rawArrayUnsafe[n];

                        // HashSet.Add returns false for a predecessor already seen, so each
                        // predecessor id is pushed at most once even when several successors share
                        // it; the start activity is never put in visited.
                        if (isScheduled && visited.Add(succ.predActId))
                            stack.Push(succ.predActId);
                    }
                }

                // F# Unit is represented as null in the returned value.
                return null;
            }
        }

        /// <summary>
        /// Two-argument closure that builds the text fragments of a period label from the base
        /// date, the period index and a customized diff.
        /// </summary>
        [Serializable]
        internal sealed class CreatePeriodLabel : OptimizedClosures.FSharpFunc<int, Customization.CustomizedDiff, TextFragment[]>
        {
            public DateTime baseDate;

            [DebuggerNonUserCode]
            internal CreatePeriodLabel(DateTime baseDate)
            {
                this.baseDate = baseDate;
            }

            public override TextFragment[] Invoke(int i, Customization.CustomizedDiff t)
            {
                // Multiplying by 1 leaves the index unchanged, so the checked context cannot
                // overflow here.
                return Core.periodLabel(baseDate, checked(i * 1), t);
            }
        }

        /// <summary>
        /// Converts a minute offset into an absolute date relative to the captured base date.
        /// </summary>
        [Serializable]
        internal sealed class MinutesToBaseDateA : FSharpFunc<int, DateTime>
        {
            public DateTime baseDate;

            [DebuggerNonUserCode]
            internal MinutesToBaseDateA(DateTime baseDate)
            {
                this.baseDate = baseDate;
            }

            public override DateTime Invoke(int min)
            {
                // Example: base date 08:00 and min 90 give 09:30 on the same day; AddMinutes
                // throws ArgumentOutOfRangeException if the result leaves the DateTime range.
                return baseDate.AddMinutes(checked((double)min));
            }
        }

        /// <summary>
        /// Same conversion as MinutesToBaseDateA, as a separate closure type.
        /// </summary>
        [Serializable]
        internal sealed class MinutesToBaseDateB : FSharpFunc<int, DateTime>
        {
            public DateTime baseDate;

            [DebuggerNonUserCode]
            internal MinutesToBaseDateB(DateTime baseDate)
            {
                this.baseDate = baseDate;
            }

            public override DateTime Invoke(int min)
            {
                return baseDate.AddMinutes(checked((double)min));
            }
        }

        [Serializable]
        internal sealed partial class ValidateSnapshotXerDates : FSharpFunc<Types.ScheduleSnapshot, FSharpValueOption<XerDateValidationError>>
        {
            /// <summary>
            /// Context for checking one schedule snapshot's dates; the check yields ValueSome with
            /// an error, or ValueNone when there is none.
            /// </summary>
            public DelayCalculation.ScheduleInputsOutputsCache scheduleCache;
            public DelayCalculation.PartitionedDataset partitioned;
            public System.DateTime baseDate;
            public FSharpValueOption<int> targetActivityId;

            [DebuggerNonUserCode]
            internal ValidateSnapshotXerDates(DelayCalculation.ScheduleInputsOutputsCache scheduleCache, DelayCalculation.PartitionedDataset partitioned, System.DateTime baseDate, Microsoft.FSharp.Core.FSharpValueOption<int> targetActivityId)
            {
                this.scheduleCache = scheduleCache;
                this.partitioned = partitioned;
                this.baseDate = baseDate;
                this.targetActivityId = targetActivityId;
            }
        }

        /// <summary>
        /// Maps a simulation and its index to the set of validation errors for that period.
        /// </summary>
        [Serializable]
        internal sealed class CreatePeriodValidationErrors : OptimizedClosures.FSharpFunc<int, Simulation.DiffSimulation, PeriodValidationErrors>
        {
            public DelayCalculation.PartitionedDataset partitioned;
            public System.DateTime baseDate;
            public UtilFs.Collections.TypedIndexArray<FSharpValueOption<XerDateValidationError>> scheduleDateValidationErrors;

            [DebuggerNonUserCode]
            internal CreatePeriodValidationErrors(DelayCalculation.PartitionedDataset partitioned, System.DateTime baseDate, UtilFs.Collections.TypedIndexArray<Microsoft.FSharp.Core.FSharpValueOption<Core.XerDateValidationError>> scheduleDateValidationErrors)
            {
                this.partitioned = partitioned;
                this.baseDate = baseDate;
                this.scheduleDateValidationErrors = scheduleDateValidationErrors;
            }

            /// <summary>
            /// Every check compares minute offsets taken from the simulation with the period's
            /// target finish statistics, and only turns them into dates through baseDate when an
            /// error is reported.
            /// </summary>
            public override PeriodValidationErrors Invoke(int idx, Simulation.DiffSimulation sim)
            {
                // Snapshot date errors are precomputed per project and looked up by the projectId
                // of the diff's before and after snapshots.
                var tuple = (scheduleDateValidationErrors.rawArrayUnsafe[sim.diff.before.projectId], scheduleDateValidationErrors.rawArrayUnsafe[sim.diff.after.projectId]);

                var leftSnapEndError = tuple.Item1;
                var rightSnapEndError = tuple.Item2;

                FSharpValueOption<DateAligmentValidationError> currentValidation;
                
                // The last simulation has no successor, so it cannot be misaligned; otherwise this
                // period's final target finish must equal the next period's initial one.
                if (idx == partitioned._simulated.simulations.rawArrayUnsafe.Length - 1
                    || sim.finalTargetFinish == partitioned._simulated.simulations.rawArrayUnsafe[idx + 1].initialTargetFinish)
                {
                    currentValidation = FSharpValueOption<DateAligmentValidationError>.ValueNone;
                }
                else
                {
                    // Example: a final of 1000 and a next initial of 1020 minutes give an
                    // alignment error holding both dates.
                    var first = baseDate.AddMinutes(sim.finalTargetFinish);
                    var second = baseDate.AddMinutes(partitioned._simulated.simulations.rawArrayUnsafe[idx + 1].initialTargetFinish);
                    currentValidation = FSharpValueOption<DateAligmentValidationError>.NewValueSome(new DateAligmentValidationError(first, second));
                }

                // The root node for this diff must be a TimelinePeriod; any other node type
                // throws.
                var periodStats = partitioned._timeline.periodRoots.rawArrayUnsafe[sim.diff.id].nodeType switch
                {
                    TimelineNodeType.TimelinePeriod tp => tp.item.targetFinishStats,
                    _ => throw new Exception("impossible")
                };

                // Impact check: the move from initial to half-step finish must equal progressPush
                // minus progressPull; example: initial 100, half-step 160, push 80, pull 20 gives
                // 60 on both sides, so no error.
                var impactDatesErr = sim.halfStepTargetFinish - sim.initialTargetFinish != periodStats.progressPush - periodStats.progressPull
                    ? FSharpValueOption<ImpactValidationError>.NewValueSome(
                        new ImpactValidationError(
                            baseDate.AddMinutes(sim.initialTargetFinish),
                            baseDate.AddMinutes(sim.halfStepTargetFinish),
                            periodStats.progressPush - periodStats.progressPull))
                    : FSharpValueOption<ImpactValidationError>.ValueNone;

                // Variance check: the move from half-step to final finish must equal syntheticPush
                // minus syntheticPull.
                var varianceDatesErr = sim.finalTargetFinish - sim.halfStepTargetFinish != periodStats.syntheticPush - periodStats.syntheticPull
                    ? FSharpValueOption<ImpactValidationError>.NewValueSome(
                        new ImpactValidationError(
                            baseDate.AddMinutes(sim.halfStepTargetFinish),
                            baseDate.AddMinutes(sim.finalTargetFinish),
                            periodStats.syntheticPush - periodStats.syntheticPull))
                    : FSharpValueOption<ImpactValidationError>.ValueNone;

                // Whole-period check: final minus initial finish must equal the period's net.
                var intervalErr = sim.finalTargetFinish - sim.initialTargetFinish != periodStats.net
                    ? FSharpValueOption<ImpactValidationError>.NewValueSome(
                        new ImpactValidationError(
                            baseDate.AddMinutes(sim.initialTargetFinish),
                            baseDate.AddMinutes(sim.finalTargetFinish),
                            periodStats.net))
                    : FSharpValueOption<ImpactValidationError>.ValueNone;


                var startDateValidationErr = leftSnapEndError;
                var dateValidationErr = rightSnapEndError;
                var projAlignmentErr = currentValidation;
                var evts = sim.events.rawArrayUnsafe;
                // Sums the absolute target finish deltas of events that no driving cause explains.
                var numIntervalDaysDeviatedOrPostponed = 0;
                // For an empty event array max is -1, so the loop is skipped and the count stays
                // 0.
                var max = checked(evts.Length - 1);
                for (var i = 0; i <= max; ++i)
                {
                    // An event adds nothing when it is explained: jumps with any non-partial
                    // driver, recovery, actuals or duration adjustments with any impact, and
                    // intervals with a positive delta that have a critical stalling or postponing
                    // interval. Negative interval deltas always count, and zero deltas and
                    // unlisted event types add 0. Example: an interval event with delta -30 adds
                    // 30. The checked sum throws OverflowException on overflow.
                    var ii = checked(numIntervalDaysDeviatedOrPostponed + (evts[i].detail switch
                    {
                        Simulation.SimulationEventDetail.StartJumps startJumps => startJumps.item.Any(x => !x.isPartialDriver)
                            ? 0
                            : Math.Abs(evts[i].targetFinishDelta),

                        Simulation.SimulationEventDetail.FinishJumps finishJumps => finishJumps.item.Any(x => !x.isPartialDriver)
                            ? 0
                            : Math.Abs(evts[i].targetFinishDelta),

                        Simulation.SimulationEventDetail.Recovery recovery => recovery
                            .item.outOfBandProgress.Any(x => x.hasImpact) || recovery
                            .item.earlyActuals.Any(x => x.hasImpact)
                                ? 0
                                : Math.Abs(evts[i].targetFinishDelta),

                        Simulation.SimulationEventDetail.Interval actIntervals => evts[i].targetFinishDelta
                            switch
                        {
                            > 0 => actIntervals.item.Any(x =>
                                x.criticality.Equals(Simulation.Criticality.Critical)
                                &&
                                (x.status == Simulation.IntervalStatus.Stalling ||
                                x.status == Simulation.IntervalStatus.Postponing))
                                    ? 0
                                    : Math.Abs(evts[i].targetFinishDelta),

                            < 0 => Math.Abs(evts[i].targetFinishDelta),

                            _ => 0
                        },

                        Simulation.SimulationEventDetail.IrregularActuals irregularActuals =>
                            irregularActuals.item.actualStarts.Any(x => x.hasImpact) ||
                            irregularActuals.item.actualFinishes.Any(x => x.hasImpact)
                                ? 0
                                : Math.Abs(evts[i].targetFinishDelta),

                        Simulation.SimulationEventDetail.DurationAdjustments adjustments =>
                            adjustments.item.Any(x => x.hasImpact)
                                ? 0
                                : Math.Abs(evts[i].targetFinishDelta),

                        _ => 0
                    }));

                    numIntervalDaysDeviatedOrPostponed = ii;

                }

                // Argument order must match the PeriodValidationErrors constructor: the three
                // delta checks, the two snapshot date errors, alignment, then the unexplained-days
                // count.
                return new PeriodValidationErrors(
                    impactDatesErr,
                    varianceDatesErr,
                    intervalErr,
                    startDateValidationErr,
                    dateValidationErr,
                    projAlignmentErr,
                    numIntervalDaysDeviatedOrPostponed);
            }
        }

        /// <summary>
        /// Shifts a left-side finish so that it is relative to the base target finish.
        /// </summary>
        [Serializable]
        internal sealed class LeftTargetFinishOffset : FSharpFunc<int, int>
        {
            public int baseTargetFinish;

            [DebuggerNonUserCode]
            internal LeftTargetFinishOffset(int baseTargetFinish)
            {
                this.baseTargetFinish = baseTargetFinish;
            }

            public override int Invoke(int dt)
            {
                // Example: dt 1500 with baseTargetFinish 1000 gives 500.
                return dt - this.baseTargetFinish;
            }
        }

        /// <summary>
        /// Same shift as LeftTargetFinishOffset, used for the right-side finish.
        /// </summary>
        [Serializable]
        internal sealed class RightTargetFinishOffset : FSharpFunc<int, int>
        {
            public int baseTargetFinish;

            [DebuggerNonUserCode]
            internal RightTargetFinishOffset(int baseTargetFinish)
            {
                this.baseTargetFinish = baseTargetFinish;
            }

            public override int Invoke(int dt)
            {
                return dt - this.baseTargetFinish;
            }
        }

        /// <summary>
        /// Builds one finish-date row per simulation and attaches a discrepancy message when its
        /// consistency checks fail.
        /// </summary>
        [Serializable]
        internal sealed class CreateProjectFinishIntervalValues : OptimizedClosures.FSharpFunc<int, Simulation.DiffSimulation, ProjectFinishIntervalValues>
        {
            public DelayCalculation.PartitionedDataset partitioned;
            public System.DateTime baseDate;
            public FSharpValueOption<string> targetActivityIdString;
            public FSharpValueOption<int> targetActivityId;
            public UtilFs.Collections.TypedIndexArray<TextFragment[]> periodFragments;
            public UtilFs.Collections.TypedIndexArray<Core.PeriodValidationErrors> periodValidationErrors;
            public int baseTargetFinish;

            [DebuggerNonUserCode]
            internal CreateProjectFinishIntervalValues(DelayCalculation.PartitionedDataset partitioned, DateTime baseDate, Microsoft.FSharp.Core.FSharpValueOption<string> targetActivityIdString, Microsoft.FSharp.Core.FSharpValueOption<int> targetActivityId, UtilFs.Collections.TypedIndexArray<Da.Shared.TextFragment[]> periodFragments, UtilFs.Collections.TypedIndexArray<Core.PeriodValidationErrors> periodValidationErrors, int baseTargetFinish)
            {
                this.partitioned = partitioned;
                this.baseDate = baseDate;
                this.targetActivityIdString = targetActivityIdString;
                this.targetActivityId = targetActivityId;
                this.periodFragments = periodFragments;
                this.periodValidationErrors = periodValidationErrors;
                this.baseTargetFinish = baseTargetFinish;
            }

            /// <summary>
            /// Reads periodValidationErrors at idx, so those errors must follow the same index
            /// order as the simulations.
            /// </summary>
            public override ProjectFinishIntervalValues Invoke(int idx, Simulation.DiffSimulation sim)
            {
                var periodStats = this.partitioned._timeline.periodRoots.rawArrayUnsafe[sim.diff.id].nodeType switch
                {
                    TimelineNodeType.TimelinePeriod tp => tp.item.targetFinishStats,
                    _ => throw new Exception("impossible")
                };

                // tfl and tfr are the simulated target finishes at the start and end of the
                // period.
                var tfl = sim.initialTargetFinish;
                var tfr = sim.finalTargetFinish;

                var errorCount = this.periodValidationErrors.rawArrayUnsafe[idx].UnaccountedImpact;

                FSharpValueOption<int> leftTargetFinish;
                // Without a target, the project finish taken from the before snapshot's XER data
                // is compared; with a target, that activity's XER finish is compared.
                if (this.targetActivityId.IsNone)
                    leftTargetFinish = sim.diff.before.xerProjectFinish;
                else
                {
                    var tflt = sim.diff.before.activityXerFinishes.rawArrayUnsafe[this.targetActivityId.Item];

                    // int.MinValue marks an activity with no XER finish, which becomes ValueNone.
                    leftTargetFinish = tflt == int.MinValue
                    ? FSharpValueOption<int>.ValueNone
                    : FSharpValueOption<int>.NewValueSome(tflt);
                }

                FSharpValueOption<int> rightTargetFinish;
                if (this.targetActivityId.IsNone)
                    rightTargetFinish = sim.diff.after.xerProjectFinish;
                else
                {
                    var tfrt = sim.diff.after.activityXerFinishes.rawArrayUnsafe[this.targetActivityId.Item];

                    rightTargetFinish = tfrt == int.MinValue
                    ? FSharpValueOption<int>.ValueNone
                    : FSharpValueOption<int>.NewValueSome(tfrt);
                }

                // Continuity check: the first period always passes; a later one must start where
                // the previous simulation finished.
                var flag1 = idx == 0 || this.partitioned._simulated.simulations.rawArrayUnsafe[idx - 1].finalTargetFinish == sim.initialTargetFinish;

                // The left XER finish passes when it is unknown or equals the simulated initial
                // finish.
                var flag3 = leftTargetFinish.IsNone || leftTargetFinish.Equals(FSharpValueOption<int>.NewValueSome(tfl));

                // The same rule applies to the right XER finish against the simulated final
                // finish.
                var flag5 = rightTargetFinish.IsNone || rightTargetFinish.Equals(FSharpValueOption<int>.NewValueSome(tfr));

                var flag6 = tfr - tfl == periodStats.net;

                // A null message means every check passed and no unaccounted impact remains;
                // otherwise discrepancyMessage receives every flag and value so it can describe
                // the failure.
                var relayActivity = flag1 && flag3 && flag5 && flag6 && errorCount == 0
                    ? null
                    : Core.discrepancyMessage(this.partitioned, this.baseDate, this.targetActivityIdString, idx, sim, periodStats, tfl, tfr, errorCount, leftTargetFinish, rightTargetFinish, flag1, flag3, flag5, flag6, null);

                var frags = this.periodFragments.rawArrayUnsafe[sim.diff.id];
                // Period numbers in the row are 1-based.
                var periodIdx = idx + 1;
                // These slots are filled with the diff's before and after data dates.
                var leftFinishVal = sim.diff.before.dataDate;
                var rightFinishVal = sim.diff.after.dataDate;
                // XER finishes are rebased to baseTargetFinish; ValueNone becomes a null Nullable.
                var finishLabel = Microsoft.FSharp.Core.ValueOption.ToNullable(Microsoft.FSharp.Core.ValueOption.Map(
                    new LeftTargetFinishOffset(this.baseTargetFinish), leftTargetFinish));
                var ss = Microsoft.FSharp.Core.ValueOption.ToNullable(Microsoft.FSharp.Core.ValueOption.Map(
                    new RightTargetFinishOffset(this.baseTargetFinish), rightTargetFinish));
                // Pushes are grouped as the delta breakdown and pulls as the variance, each split
                // into progress and synthetic parts.
                var delta = new CurDeltaBreakdown(periodStats.progressPush, periodStats.syntheticPush);
                var variance = new CurDeltaBreakdown(periodStats.progressPull, periodStats.syntheticPull);
                var bw = periodStats.net;

                bool hasError;
                // Only the net mismatch and unaccounted impact mark the row as an error; failures
                // of the continuity and XER-finish checks show only in the message.
                if (!flag6)
                    hasError = true;
                else
                    hasError = errorCount > 0;

                // Simulated finishes are given relative to baseTargetFinish, like the XER
                // finishes.
                return new ProjectFinishIntervalValues(
                    frags,
                    periodIdx,
                    leftFinishVal,
                    rightFinishVal,
                    tfl - this.baseTargetFinish,
                    tfr - this.baseTargetFinish,
                    finishLabel,
                    ss,
                    delta,
                    variance,
                    bw,
                    relayActivity,
                    hasError);
            }
        }

        /// <summary>
        /// Gives the total remaining duration of a snapshot as a long.
        /// </summary>
        [Serializable]
        internal sealed class SnapshotTotalRemainingDuration : FSharpFunc<Types.ScheduleSnapshot, long>
        {
            public DelayCalculation.PartitionedDataset partitioned;
            public FSharpValueOption<int> targetActivityId;

            [DebuggerNonUserCode]
            internal SnapshotTotalRemainingDuration(DelayCalculation.PartitionedDataset partitioned, Microsoft.FSharp.Core.FSharpValueOption<int> targetActivityId)
            {
                this.partitioned = partitioned;
                this.targetActivityId = targetActivityId;
            }

            public override long Invoke(Types.ScheduleSnapshot snap)
            {
                // A mutable reference cell lets sumTargetRemainingDuration add into the same total
                // that is returned.
                var sum = new FSharpRef<long>(0L);

                var ets = snap.activityExists;
                var ed = snap.activityRemainingDuration;

                // Without a target, every activity that exists in the snapshot is summed; with a
                // target, the helper decides which activities count.
                if (targetActivityId.IsNone)
                {
                    var max = this.partitioned._unified._schedule._revisionData._numActivities;

                    for (var i = 0; i < max; ++i)
                    {
                        var ii = checked(i * 1);
                        if (ets.rawArrayUnsafe[ii])
                        {
                            // Each duration is widened to long before it is added, so the total
                            // does not wrap at int range.
                            long ed1 = ed.rawArrayUnsafe[ii];
                            sum.contents = sum.contents + ed1;
                        }
                    }
                }
                else
                    Core.sumTargetRemainingDuration(partitioned, targetActivityId, snap, ets, ed, sum, null);

                return sum.contents;
            }
        }

        [Serializable]
        internal sealed partial class CreateProjectRemDurIntervalValues : OptimizedClosures.FSharpFunc<int, Simulation.DiffSimulation, ProjectRemDurIntervalValues>
        {
            /// <summary>
            /// Context for building per-period remaining-duration rows, holding period text
            /// fragments and per-snapshot remaining-duration totals.
            /// </summary>
            public DelayCalculation.ScheduleInputsOutputsCache scheduleCache;
            public DelayCalculation.PartitionedDataset partitioned;
            public FSharpValueOption<int> targetActivityId;
            public UtilFs.Collections.TypedIndexArray<Da.Shared.TextFragment[]> periodFragments;
            public UtilFs.Collections.TypedIndexArray<long> snapshotTotalRemDurations;

            [DebuggerNonUserCode]
            internal CreateProjectRemDurIntervalValues(DelayCalculation.ScheduleInputsOutputsCache scheduleCache, DelayCalculation.PartitionedDataset partitioned, Microsoft.FSharp.Core.FSharpValueOption<int> targetActivityId, UtilFs.Collections.TypedIndexArray<Da.Shared.TextFragment[]> periodFragments, UtilFs.Collections.TypedIndexArray<long> snapshotTotalRemDurations)
            {
                this.scheduleCache = scheduleCache;
                this.partitioned = partitioned;
                this.targetActivityId = targetActivityId;
                this.periodFragments = periodFragments;
                this.snapshotTotalRemDurations = snapshotTotalRemDurations;
            }
        }

        /// <summary>
        /// Predicate over snapshot date results, true when a result holds an error.
        /// </summary>
        [Serializable]
        internal sealed class HasXerDateValidationError : FSharpFunc<FSharpValueOption<XerDateValidationError>, bool>
        {
            [DebuggerNonUserCode]
            internal HasXerDateValidationError()
            {
            }

            public override bool Invoke(Microsoft.FSharp.Core.FSharpValueOption<Core.XerDateValidationError> error)
            {
                // FSharpValueOption gives ValueNone tag 0 and ValueSome tag 1, so this is true for
                // ValueSome.
                return error.Tag == 1;
            }

            /// <summary>
            /// The closure holds no state, so one shared instance serves every caller.
            /// </summary>
            internal static readonly Core.HasXerDateValidationError Instance = new Core.HasXerDateValidationError();
        }

        /// <summary>
        /// Predicate that asks a period's error set whether it counts as having an error.
        /// </summary>
        [Serializable]
        internal sealed class PeriodHasError : FSharpFunc<PeriodValidationErrors, bool>
        {
            [DebuggerNonUserCode]
            internal PeriodHasError()
            {
            }
            public override bool Invoke(Core.PeriodValidationErrors error)
            {
                // The decision rests with HasPeriodError on PeriodValidationErrors.
                return error.HasPeriodError;
            }

            /// <summary>
            /// Stateless, so a single shared instance is reused.
            /// </summary>
            internal static readonly Core.PeriodHasError Instance = new Core.PeriodHasError();
        }

        #endregion
    }
}
