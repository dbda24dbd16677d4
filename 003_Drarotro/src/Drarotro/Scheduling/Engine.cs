/*
 * Runs the backward half of a schedule calculation, links it to the forward pass, resets buffers
 * and outputs, and defines the small value types these passes exchange. schedule picks one of
 * three forward passes from the forward-pass mode tag and the progress-override flag, then calls
 * backwardPass on the same inputs with no impulse. backwardPass walks the topologically sorted
 * activity ids in reverse, from the last one down to activeActivityOffset. For each activity it
 * either hands it to a mode-specific processor or clears its output, and the non-override modes go
 * through backwardPassWithoutProgressOverride. The clear functions return buffers and pass outputs
 * to default values. ActShiftingStatus, BackwardPassTarget and ImpulseData carry shifting flags,
 * the backward target choice and impulse results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Drarotro.Scheduling;

public static partial class Engine
{
    /// <summary>
    /// Backward pass used when progress override is off. Both branches visit the same
    /// reverse-topological range of activities. The mode tag only decides which retained-logic
    /// processor each flagged activity is given.
    /// </summary>
    internal static void backwardPassWithoutProgressOverride<a>(
        ScheduleInputs<a> schedule,
        ScheduleCalculationBuffers buffers,
        ImpulseData impulseData,
        ForwardPassOutput forwardOutput,
        BackwardPassOutput output,
        bool isForwardImpulse,
        FSharpValueOption<int> targetActivity,
        Unit unitVar
    )
    {
        // Tag 0 of currentForwardPassMode selects the P6 processor. Every other tag takes the SDA
        // branch below, which also needs buffers, the impulse flag and the pseudo-shifting ALAP
        // set.
        if (schedule.currentForwardPassMode.Tag == 0)
        {
            // Starts at the last topologically sorted id and walks backwards, so each activity is
            // handled after the ones that follow it in the order. Ids before activeActivityOffset
            // are never visited.
            var j = schedule.topoSortedActivityIds.Length - 1;
            var activeOffset = schedule.activeActivityOffset;
            // The guard keeps the do-while from running on an empty active range. With 5 ids and
            // offset 5, j = 4 and nothing runs; with 5 ids and offset 2 the loop visits j = 4, 3,
            // 2.
            if (activeOffset <= j)
            {
                do
                {
                    var activity = schedule.activities.rawArrayUnsafe[schedule.topoSortedActivityIds[j]];
                    // The int.MinValue mask tests the top bit of exists_activityConstraint. Only
                    // activities with that bit set go to the processor; any other activity has its
                    // backward output reset through backwardPassClearActivityOutput instead.
                    if ((activity.exists_activityConstraint & int.MinValue) != 0)
                    {
                        backwardPassProcessActivityP6RetainedLogic(targetActivity, schedule, forwardOutput,
                            output, activity);
                    }
                    else
                    {
                        backwardPassClearActivityOutput(schedule, activity, output);
                    }

                    // The loop stops once j drops below activeActivityOffset, so the offset itself
                    // is the last index processed.
                    j = j - 1;
                } while (j != activeOffset - 1);
            }

            return;
        }
        else
        {
            var k = schedule.topoSortedActivityIds.Length - 1;
            var activeOffset = schedule.activeActivityOffset;
            if (activeOffset <= k)
            {
                do
                {
                    var activity2 = schedule.activities.rawArrayUnsafe[schedule.topoSortedActivityIds[k]];
                    // Same top-bit test as the P6 branch. Only flagged activities reach the SDA
                    // processor, which is also given the pseudo-shifting ALAP set from
                    // impulseData.
                    if ((activity2.exists_activityConstraint & int.MinValue) != 0)
                    {
                        backwardPassProcessActivitySDARetainedLogic(
                            targetActivity,
                            schedule,
                            buffers,
                            isForwardImpulse,
                            impulseData.pseudoShiftingALAPActsOutput,
                            forwardOutput,
                            output,
                            activity2
                        );
                    }
                    else
                    {
                        backwardPassClearActivityOutput(schedule, activity2, output);
                    }

                    k = k - 1;
                } while (k != activeOffset - 1);
            }
        }
    }

    /// <summary>
    /// Entry point of the backward pass. It records the data date, turns the impulse into a flag
    /// and the target into an optional activity id. It then runs either the progress-override loop
    /// here or backwardPassWithoutProgressOverride. For an activity target it finally resets the
    /// project-finish flags across the active range.
    /// </summary>
    public static void backwardPass<a>(
        BackwardPassTarget target,
        ScheduleInputs<a> schedule,
        ScheduleCalculationBuffers buffers,
        Impulse impulse,
        ImpulseData impulseData,
        ForwardPassOutput forwardOutput,
        BackwardPassOutput output
    )
    {
        // Stamps the output with the data date it was computed from, before any activity is
        // processed.
        output.inputDataDate = schedule.dataDate;
        // True only for Impulse.Forward; None and every other impulse give false. The value is
        // passed on as the impulse flag of the progress-override and SDA processors.
        var isFinishImpulse = impulse == Impulse.Forward;
        FSharpValueOption<int> targetActivity;
        // An Activity target becomes ValueSome of its item, and ProjectFinish becomes ValueNone.
        // The processors receive that option as targetActivity.
        switch (target)
        {
            case BackwardPassTarget.Activity activity:
                targetActivity = FSharpValueOption<int>.NewValueSome(activity.item);
                break;
            default:
                targetActivity = FSharpValueOption<int>.ValueNone;
                break;
        }

        // With progress override on, the loop runs here, and every flagged activity goes to
        // backwardPassProcessActivityProgressOverride whatever the forward-pass mode. Buffers are
        // not passed to it.
        if (schedule.useProgressOverride)
        {
            var index = schedule.topoSortedActivityIds.Length - 1;
            var firstActiveIndex = schedule.activeActivityOffset;
            if (firstActiveIndex <= index)
            {
                do
                {
                    var activity = schedule.activities.rawArrayUnsafe[schedule.topoSortedActivityIds[index]];
                    if ((activity.exists_activityConstraint & int.MinValue) != 0)
                    {
                        backwardPassProcessActivityProgressOverride(targetActivity, schedule, isFinishImpulse,
                            impulseData.pseudoShiftingALAPActsOutput, forwardOutput, output, activity);
                    }
                    else
                    {
                        backwardPassClearActivityOutput(schedule, activity, output);
                    }

                    index = index - 1;
                } while (index != firstActiveIndex - 1);
            }
        }
        else
        {
            // The trailing null fills the Unit parameter.
            backwardPassWithoutProgressOverride(schedule, buffers, impulseData, forwardOutput, output, isFinishImpulse, targetActivity, null);
        }

        // A ProjectFinish target leaves actTotalFloatDrivenByProjectFinish as the processors wrote
        // it.
        if (target is not BackwardPassTarget.Activity)
        {
            return;
        }

        var actTotalFloatDrivenByProjectFinish = output.actTotalFloatDrivenByProjectFinish.rawArrayUnsafe;
        var activeActivityOffset = schedule.activeActivityOffset;
        var drivenByProjectFinish = output.actTotalFloatDrivenByProjectFinish;
        // Sets every entry from activeActivityOffset to the end of the array to false. With 10
        // entries and offset 3 that is indices 3 to 9, a count of 10 - 3 = 7. Entries before the
        // offset are left as they were.
        ArrayModule.Fill(
            actTotalFloatDrivenByProjectFinish,
            activeActivityOffset,
            drivenByProjectFinish.rawArrayUnsafe.Length - schedule.activeActivityOffset,
            false
        );
    }

    /// <summary>
    /// Full calculation: one forward pass into forwardPassOutput, then the backward pass that reads
    /// it. No impulse is applied. The forward passes get an empty instant array, Impulse.None and
    /// the empty impulse data, and backwardPass gets the same values, so its impulse flag is false.
    /// </summary>
    public static void schedule<a>(
        BackwardPassTarget backwardPassTarget,
        ScheduleInputs<a> schedule,
        ScheduleCalculationBuffers buffers,
        ForwardPassOutput forwardPassOutput,
        BackwardPassOutput backwardPassOutput
    )
    {
        // Any tag other than 1 uses forwardPassP6 and ignores useProgressOverride. Tag 1 chooses
        // between the SDA progress-override pass and the SDA retained-logic pass.
        if (schedule.currentForwardPassMode.Tag != 1)
        {
            forwardPassP6(
                false,
                schedule,
                forwardPassOutput
            );
        }
        else
        {
            if (schedule.useProgressOverride)
            {
                forwardPassSDAProgressOverride(
                    false,
                    schedule,
                    forwardPassOutput,
                    TypedIndexArray<InstantWithStability>.Empty,
                    Impulse.None,
                    ImpulseDataModule.empty
                );
            }
            else
            {
                forwardPassSDARetainedLogic(
                    false,
                    schedule,
                    buffers,
                    forwardPassOutput,
                    TypedIndexArray<InstantWithStability>.Empty,
                    Impulse.None,
                    ImpulseDataModule.empty
                );
            }
        }

        // Runs after the forward pass in every branch, since the backward processors are handed
        // forwardPassOutput.
        backwardPass(
            backwardPassTarget,
            schedule,
            buffers,
            Impulse.None,
            ImpulseDataModule.empty,
            forwardPassOutput,
            backwardPassOutput
        );
    }


    /// <summary>
    /// Resets the scratch buffers: the backward remaining-start array is zeroed over its whole
    /// length and the two collections are emptied.
    /// </summary>
    public static void clearBuffers(ScheduleCalculationBuffers buffers)
    {
        buffers.actBackwardRemStarts.rawArrayUnsafe.AsSpan().Fill(0);
        buffers.logicSourceIds.Clear();
        buffers.criticalSetVisitationStack.Clear();
    }

    /// <summary>
    /// Returns every forward-pass output to its default. The data date and both project finishes
    /// become 0. All per-activity and per-relationship arrays become zero, false or the default
    /// struct over their whole length, not only the active range. The P6-bug collection is emptied.
    /// </summary>
    public static void clearForwardPassOutput(ForwardPassOutput output)
    {
        output.inputDataDate = 0;
        output.actStatuses.rawArrayUnsafe.AsSpan().Fill(default(ActivityStatus));
        output.actRetainedAncestorFlags.rawArrayUnsafe.AsSpan().Fill(default(ActivityRetainedAncestorFlags));
        output.relDrivingDates.rawArrayUnsafe.AsSpan().Fill(0);
        output.relDrivingDateIsActive.rawArrayUnsafe.AsSpan().Fill(false);
        output.actRemEarlyStarts.rawArrayUnsafe.AsSpan().Fill(0);
        output.actRemEarlyFinishes.rawArrayUnsafe.AsSpan().Fill(0);
        output.actLogicalEarlyStarts.rawArrayUnsafe.AsSpan().Fill(0);
        output.actLogicalEarlyFinishes.rawArrayUnsafe.AsSpan().Fill(0);
        output.trueRemFinishesForActivitiesAffectedByP6Bug.Clear();
        output.projectFinish = 0;
        output.postALAPProjectFinish = 0;
    }

    /// <summary>
    /// Returns every backward-pass output to its default. Floats, cutoffs and the data date become
    /// 0, flags become false and the late-date arrays get default InstantWithStability values, each
    /// over the full array length.
    /// </summary>
    public static void clearBackwardPassOutput(BackwardPassOutput output)
    {
        output.inputDataDate = 0;
        output.actStartTotalFloats.rawArrayUnsafe.AsSpan().Fill(0);
        output.actFinishTotalFloats.rawArrayUnsafe.AsSpan().Fill(0);
        output.actRemLateStarts.rawArrayUnsafe.AsSpan().Fill(default(InstantWithStability));
        output.actRemLateFinishes.rawArrayUnsafe.AsSpan().Fill(default(InstantWithStability));
        output.actLogicalLateStarts.rawArrayUnsafe.AsSpan().Fill(default(InstantWithStability));
        output.actTotalFloatDrivenByProjectFinish.rawArrayUnsafe.AsSpan().Fill(false);
        output.actStartWeakCriticalityCutoff.rawArrayUnsafe.AsSpan().Fill(0);
        // Clear on the span sets each weak-criticality entry to its default value, the same effect
        // as the Fill calls around it.
        output.actWeakCriticality.rawArrayUnsafe.AsSpan().Clear();
        output.relIsDriving.rawArrayUnsafe.AsSpan().Fill(false);
        output.relTotalFloat.rawArrayUnsafe.AsSpan().Fill(0);
    }

    /// <summary>
    /// Packs three shifting flags into one byte: 4 for start, 2 for finish and 1 for logical start.
    /// Equality, hashing and ordering all work on that byte alone.
    /// </summary>
    [Serializable]
    [Struct]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public readonly struct ActShiftingStatus : IEquatable<ActShiftingStatus>, IStructuralEquatable, IComparable<ActShiftingStatus>, IComparable, IStructuralComparable
    {
        internal readonly byte payloadValue;

        public byte payload => payloadValue;

        /// <summary>
        /// Orders by the packed byte, so the start flag outweighs the other two. Start-only (4)
        /// compares greater than finish plus logical start (2 | 1 = 3).
        /// </summary>
        public int CompareTo(ActShiftingStatus obj)
        {
            byte b = payloadValue;
            var b2 = obj.payloadValue;
            return b > b2 ? 1 : b < b2 ? -1 : 0;
        }

        /// <summary>
        /// The argument is unboxed to ActShiftingStatus, so an object of another type throws
        /// InvalidCastException and null throws NullReferenceException.
        /// </summary>
        public int CompareTo(object? obj)
        {
            return CompareTo((ActShiftingStatus)obj);
        }

        /// <summary>
        /// Compares the packed bytes directly, giving the same result as
        /// CompareTo(ActShiftingStatus).
        /// </summary>
        public int CompareTo(object? obj, IComparer comp)
        {
            ActShiftingStatus activeShiftingMode = (ActShiftingStatus)obj;
            byte b = payloadValue;
            var b2 = activeShiftingMode.payloadValue;
            return b > b2 ? 1 : b < b2 ? -1 : 0;
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            var num = 0;
            // num is zero here, so the shift terms add nothing and the hash is the fixed constant
            // plus the payload. For payload 5 that is -1640531527 + 5 = -1640531522.
            num = -1640531527 + (int)payloadValue + ((num << 6) + (num >> 2));
            return num;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ActShiftingStatus obj, IEqualityComparer comp)
        {
            return payloadValue == obj.payloadValue;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is ActShiftingStatus activeShiftingMode)
            {
                return payloadValue == activeShiftingMode.payloadValue;
            }

            return false;

        }

        public ActShiftingStatus(bool isStartShifting, bool isFinishShifting, bool isLogicalStartShifting)
        {
            // For example, (true, false, true) gives 4 | 0 | 1 = 5. IsStartOrFinishShifting then
            // reads 5 & 6 = 4, which is nonzero.
            payloadValue = (byte)((isStartShifting ? 4 : 0) | (isFinishShifting ? 2 : 0) | (isLogicalStartShifting ? 1 : 0));
        }

        public bool IsStartShifting => (payloadValue & 4) != 0;
        public bool IsFinishShifting => (payloadValue & 2) != 0;
        /// <summary>
        /// Mask 6 covers bits 4 and 2, so this is true when either start or finish shifting is set,
        /// and it ignores logical start.
        /// </summary>
        public bool IsStartOrFinishShifting => (payloadValue & 6) != 0;
        public bool IsLogicalStartShifting => (payloadValue & 1) != 0;

        /// <summary>
        /// Fills the three placeholders of the format with the start, finish and logical-start
        /// flags, in that order.
        /// </summary>
        public override string ToString()
        {
            return PrintfModule.PrintFormatToStringThen<string>(
                new PrintfFormat<string, Unit, string, string, Tuple<bool, bool, bool>>(
                    "s = %P(); f = %P(); ls = %P()",
                    new object[] { IsStartShifting, IsFinishShifting, IsLogicalStartShifting },
                    null
                )
            );
        }

        public bool Equals(ActShiftingStatus obj)
        {
            return payloadValue == obj.payloadValue;
        }

        public override bool Equals(object? obj)
        {
            return obj is ActShiftingStatus activeShiftingMode && Equals(activeShiftingMode);
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [RequireQualifiedAccess]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class BackwardPassTarget : IEquatable<BackwardPassTarget>, IStructuralEquatable, IComparable<BackwardPassTarget>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// ProjectFinish holds no data, so this one instance is returned on every ProjectFinish
        /// access. Activity values are created anew by each NewActivity call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly BackwardPassTarget _unique_ProjectFinish = new _ProjectFinish();

        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(BackwardPassTarget))]
        [DebuggerNonUserCode]
        internal BackwardPassTarget()
        {
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static BackwardPassTarget ProjectFinish => _unique_ProjectFinish;

        public bool IsProjectFinish => this is _ProjectFinish;

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static BackwardPassTarget NewActivity(int item)
        {
            return new Activity(item);
        }

        public bool IsActivity => this is Activity;

        /// <summary>
        /// Tag is 1 for Activity and 0 for anything else. This matches the union case numbers on
        /// ProjectFinish (0) and NewActivity (1).
        /// </summary>
        public int Tag => this is Activity ? 1 : 0;

        [DebuggerNonUserCode]
        [SpecialName]
        internal object __DebugDisplay()
        {
            // Formats the value with F# %A printing; the DebuggerDisplay attribute on the class
            // shows this text in the debugger.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<BackwardPassTarget, string>>(
                new PrintfFormat<FSharpFunc<BackwardPassTarget, string>, Unit, string, string, string>("%+0.8A")
            ).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<BackwardPassTarget, string>>(
                new PrintfFormat<FSharpFunc<BackwardPassTarget, string>, Unit, string, string, BackwardPassTarget>(
                    "%+A"
                )
            ).Invoke(this);
        }
    }

    /// <summary>
    /// Record of impulse results. The three minute counters can be reassigned through their
    /// setters. The six collections are fixed at construction, but the Dictionary, HashSet and List
    /// they hold can still be changed by callers. Equality and hashing are delegated to
    /// impulseDataEquals, impulseDataEqualsWithComparer and impulseDataGetHashCode.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ImpulseData : IEquatable<ImpulseData>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int minUntilNextPotentialIsShiftingChangeField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int minUntilNextStartJumpField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int minUntilNextFinishJumpField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Dictionary<int, int> actMinRemainingBeforeStallField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypedIndexArray<bool> eligibleForFinishImpulseOutputField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypedIndexArray<bool> actIsBeingPushedOutputField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypedIndexArray<ActShiftingStatus> actIsShiftingOutputField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal HashSet<int> pseudoShiftingALAPActsOutputField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal List<StableOnFinishMinuteSwitchback> stableOnFinishMinuteSwitchbacksField;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int minUntilNextPotentialIsShiftingChange
        {
            [DebuggerNonUserCode]
            get => minUntilNextPotentialIsShiftingChangeField;
            [DebuggerNonUserCode]
            set => minUntilNextPotentialIsShiftingChangeField = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int minUntilNextStartJump
        {
            [DebuggerNonUserCode]
            get => minUntilNextStartJumpField;
            [DebuggerNonUserCode]
            set => minUntilNextStartJumpField = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int minUntilNextFinishJump
        {
            [DebuggerNonUserCode]
            get => minUntilNextFinishJumpField;
            [DebuggerNonUserCode]
            set => minUntilNextFinishJumpField = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public Dictionary<int, int> actMinRemainingBeforeStall
        {
            [DebuggerNonUserCode]
            get => actMinRemainingBeforeStallField;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public TypedIndexArray<bool> eligibleForFinishImpulseOutput
        {
            [DebuggerNonUserCode]
            get => eligibleForFinishImpulseOutputField;
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public TypedIndexArray<bool> actIsBeingPushedOutput
        {
            [DebuggerNonUserCode]
            get => actIsBeingPushedOutputField;
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public TypedIndexArray<ActShiftingStatus> actIsShiftingOutput
        {
            [DebuggerNonUserCode]
            get => actIsShiftingOutputField;
        }

        /// <summary>
        /// backwardPass hands this set to the progress-override and SDA processors.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public HashSet<int> pseudoShiftingALAPActsOutput
        {
            [DebuggerNonUserCode]
            get => pseudoShiftingALAPActsOutputField;
        }

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public List<StableOnFinishMinuteSwitchback> stableOnFinishMinuteSwitchbacks
        {
            [DebuggerNonUserCode]
            get => stableOnFinishMinuteSwitchbacksField;
        }

        /// <summary>
        /// Stores each argument as given, in record field order 0 to 8. The collections are kept by
        /// reference, and no argument is checked for null.
        /// </summary>
        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(ImpulseData))]
        public ImpulseData(
            int minUntilNextPotentialIsShiftingChange,
            int minUntilNextStartJump,
            int minUntilNextFinishJump,
            Dictionary<int, int> actMinRemainingBeforeStall,
            TypedIndexArray<bool> eligibleForFinishImpulseOutput,
            TypedIndexArray<bool> actIsBeingPushedOutput,
            TypedIndexArray<ActShiftingStatus> actIsShiftingOutput,
            HashSet<int> pseudoShiftingALAPActsOutput,
            List<StableOnFinishMinuteSwitchback> stableOnFinishMinuteSwitchbacks
        )
        {
            minUntilNextPotentialIsShiftingChangeField = minUntilNextPotentialIsShiftingChange;
            minUntilNextStartJumpField = minUntilNextStartJump;
            minUntilNextFinishJumpField = minUntilNextFinishJump;
            actMinRemainingBeforeStallField = actMinRemainingBeforeStall;
            eligibleForFinishImpulseOutputField = eligibleForFinishImpulseOutput;
            actIsBeingPushedOutputField = actIsBeingPushedOutput;
            actIsShiftingOutputField = actIsShiftingOutput;
            pseudoShiftingALAPActsOutputField = pseudoShiftingALAPActsOutput;
            stableOnFinishMinuteSwitchbacksField = stableOnFinishMinuteSwitchbacks;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ImpulseData, string>>(
                new PrintfFormat<FSharpFunc<ImpulseData, string>, Unit, string, string, ImpulseData>(
                    "%+A"
                )
            ).Invoke(this);
        }

        /// <summary>
        /// Delegates to impulseDataGetHashCode with the given comparer. The parameterless
        /// GetHashCode below passes the F# generic equality comparer.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                return impulseDataGetHashCode(
                    comp,
                    this,
                    null
                );
            }

            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Two nulls compare equal, and a non-null instance never equals null. Otherwise
        /// impulseDataEqualsWithComparer decides.
        /// </summary>
        public bool Equals(ImpulseData obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    return impulseDataEqualsWithComparer(
                        this,
                        obj,
                        comp,
                        null
                    );
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// Anything that is not an ImpulseData, null included, gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ImpulseData impulseData && Equals(impulseData, comp);
        }

        /// <summary>
        /// Unlike the comparer overload, this one passes obj to impulseDataEquals even when obj is
        /// null.
        /// </summary>
        public bool Equals(ImpulseData obj)
        {
            if (this != null)
            {
                return impulseDataEquals(
                    this,
                    obj,
                    null
                );
            }

            return obj == null;
        }

        /// <summary>
        /// Non-ImpulseData arguments and null give false; a matching instance goes through
        /// Equals(ImpulseData).
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            return obj is ImpulseData impulseData && Equals(impulseData);
        }
    }
}
