/*
 * Turns one scheduled activity into the compact input records of a calculation and defines the
 * errors for when a calculation cannot be created. Each call to addActivityInputs handles one
 * activity and advances three counters shared across calls: the next input index and the next free
 * offsets into the predecessor and successor relationship tables, so each activity reserves a
 * contiguous block of slots. The call fills the two index maps, the input and constraint arrays,
 * the suspend/resume dictionary and the as-late-as-possible list. CreationError is a three-case
 * union (no data date, a cycle carrying activities, a schedule parsed without full calendar data)
 * with structural equality, and CreationFailedExn is an exception carrying one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Microsoft.FSharp.Core;
using Drarotro;
using UtilFs;
using UtilFs.Collections;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Drarotro.Scheduling;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class CalculationScheduleModule {
    /// <summary>
    /// Gives act the next input index and records it in both directions, so actScheduleIdToInputsId
    /// must cover act.Id and actInputsIdToScheduleId must cover the new index. It then reserves
    /// relationship slots, builds an ActivityInputs record from actual dates, constraint and flags,
    /// and stores it with the constraint at that index. The counters are FSharpRef cells, so every
    /// call sees the advances made by earlier calls.
    /// </summary>
    internal static void addActivityInputs(Schedule schedule, DateTime baseDate, int[] actScheduleIdToInputsId, int[] actInputsIdToScheduleId, TypedIndexArray<ActivityInputs> activities, TypedIndexArray<ActivityConstraint> activityConstraints, Dictionary<int,(int,int)> activitySuspendResume, List<int> topoSortedAlapActivityIds, int dataDate, FSharpRef<int> nextActInputsId, FSharpRef<int> nextPredRelOffset, FSharpRef<int> nextSuccRelOffset, Activity act) {
        // The index is read before the increment, so the first call gets the counter's starting
        // value and the next call gets one more.
        var actIndex = nextActInputsId.contents;
        ++nextActInputsId.contents;
        actScheduleIdToInputsId[act.Id] = actIndex;
        actInputsIdToScheduleId[actIndex] = act.Id;
        int numPredecessorRelsRaw;
        {
            var count = 0;
            var predecessors = schedule.Predecessors;
            var actId = act.Id;
            var relationships = predecessors.rawArrayUnsafe[actId];
            for (int i = 0; i < relationships.Length; i++) {
                var relationship = relationships[i];
                var allActivities = schedule.Activities;
                var relActId = relationship.PredActId;
                var activity = allActivities.rawArrayUnsafe[relActId];
                // Relationships to level-of-effort and WBS-summary activities take no slot, so the
                // count reserved below covers only the other activity types.
                if (activity.ActivityType is not ActivityType.LevelOfEffort and not ActivityType.WBSSummary) {
                    ++count;
                }
            }
            numPredecessorRelsRaw = count;
        }
        // An activity with no counted predecessors gets -1 instead of an offset and leaves the
        // counter where it is; otherwise its block starts at the counter. Example: counter at 10
        // with 3 counted predecessors gives offset 10 and moves the counter to 13.
        int numPredecessorRels = numPredecessorRelsRaw == 0 ? -1 : nextPredRelOffset.contents;
        nextPredRelOffset.contents += numPredecessorRelsRaw;
        int numSuccessorRelsRaw;
        {
            var count = 0;
            var successors = schedule.Successors;
            var actId = act.Id;
            // Same counting as for predecessors, but over the successor list and the successor's
            // activity type.
            var relationships = successors.rawArrayUnsafe[actId];
            for (int i = 0; i < relationships.Length; i++) {
                var relationship = relationships[i];
                var allActivities = schedule.Activities;
                var relActId = relationship.SuccActId;
                var activity = allActivities.rawArrayUnsafe[relActId];
                if (activity.ActivityType is not ActivityType.LevelOfEffort and not ActivityType.WBSSummary) {
                    ++count;
                }
            }
            numSuccessorRelsRaw = count;
        }
        // Same -1 rule and counter advance as for predecessors, applied to the separate successor
        // counter.
        int numSuccessorRels = numSuccessorRelsRaw == 0 ? -1 : nextSuccRelOffset.contents;
        nextSuccRelOffset.contents += numSuccessorRelsRaw;
        // Item1 and Item2 are the actual start and finish in minutes from baseDate; int.MaxValue
        // is treated below as no actual date.
        var actualDates = Helpers.mapActualDates(baseDate, act);
        var actStartMin = actualDates.Item1;
        var actFinishMin = actualDates.Item2;
        // The third field packs the predecessor offset above three low bits holding the activity
        // type: offset 10 with type 2 gives 10 * 8 + 2 = 82, and offset -1 gives -8 plus the type.
        // Remaining duration is zero once an actual finish exists, and the flags byte starts at 0.
        var inputs = new ActivityInputs(actIndex, act.CalendarId * 1, (numPredecessorRels << 3) + (int)act.ActivityType, numSuccessorRels, 0, (actFinishMin < 2147483647) ? 0 : act.RemainingDuration, actStartMin, actFinishMin, (byte)0);
        var constraintBits = Helpers.mapActivityConstraint(baseDate, act.ActivityConstraint);
        // A missing actual date never counts as in the future; a present one does when it lies
        // after dataDate, both in minutes.
        var wasStartedInFuture = (actStartMin < 2147483647) ? (actStartMin > dataDate) : false;
        var wasFinishedInFuture = (actFinishMin < 2147483647) ? (actFinishMin > dataDate) : false;
        // OR-ing with int.MinValue sets the sign bit to mark the constraint as present while the
        // low bits keep constraintBits.
        inputs.exists_activityConstraint = (int.MinValue | constraintBits);
        var flags = inputs.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes;
        // Bit 8 marks a future actual start and bit 16 a future actual finish, added on top of the
        // existing flags.
        var startedFlag = wasStartedInFuture ? (byte)8 : (byte)0;
        var flagsWithStarted = (byte)(flags | startedFlag);
        var finishedFlag = wasFinishedInFuture ? (byte)16 : (byte)0;
        var flagsWithFinished = (byte)(flagsWithStarted | finishedFlag);
        // Bit 4 (isConstrained) is set when any of the three low constraint bits is nonzero and
        // cleared with mask 251 otherwise, so a constraint value with only higher bits does not
        // count as constraining.
        inputs.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes = ((constraintBits & 7) > 0) ? (byte)(flagsWithFinished | 4) : (byte)(flagsWithFinished & 251);
        // Both arrays are indexed by the new input index, not by act.Id.
        activities.rawArrayUnsafe[actIndex] = inputs;
        activityConstraints.rawArrayUnsafe[actIndex] = act.ActivityConstraint;
        var suspendResume = act.SuspendResume;
        if (suspendResume.Item1.IsSome || suspendResume.Item2.IsSome) {
            // Bit 1 (hasSuspension) is set on the stored entry, starting from the flags computed
            // above, when either a suspend or a resume date is present.
            activities.rawArrayUnsafe[actIndex].hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes = (byte)(inputs.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes | 1u);
            var suspendDate = suspendResume.Item1;
            var resumeDate = suspendResume.Item2;
            // Each date becomes minutes from baseDate and a missing one is stored as int.MinValue,
            // so an entry may hold only one real date. Dictionary.Add throws on a key already
            // present; the index comes from a counter that only grows.
            activitySuspendResume.Add(actIndex, (suspendDate.IsNone ? int.MinValue : (Calendars.dateTimeToMin(baseDate, suspendDate.Value) * 1), resumeDate.IsNone ? int.MinValue : (Calendars.dateTimeToMin(baseDate, resumeDate.Value) * 1)));
        }
        // As-late-as-possible activities are appended by input index in the order calls arrive, so
        // the list's order follows the caller's order of activities.
        if (act.ActivityConstraint.Equals(ActivityConstraint.AsLateAsPossible, LanguagePrimitives.GenericEqualityComparer)) {
            topoSortedAlapActivityIds.Add(actIndex);
        }
    }

    /// <summary>
    /// F#-style union: the case is the runtime subclass, fieldless cases are shared single
    /// instances, and equality and hashing compare cases and their payload, not references.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class CreationError : IEquatable<CreationError>, IStructuralEquatable {

        /// <summary>
        /// Shared instances let NoDataDate and ScheduleParsedWithoutFullCalendarDataMode return the
        /// same object on every access.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly CreationError _unique_NoDataDate = new _NoDataDate();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly CreationError _unique_ScheduleParsedWithoutFullCalendarDataMode = new _ScheduleParsedWithoutFullCalendarDataMode();

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CreationError))]
        [DebuggerNonUserCode]
        internal CreationError() { }

        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static CreationError NoDataDate {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)] [DebuggerNonUserCode] get {
                return _unique_NoDataDate;
            }
        }

        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsNoDataDate {
            [DebuggerNonUserCode] get {
                return this is _NoDataDate;
            }
        }

        /// <summary>
        /// Only the cycle case carries data, so it is built by a factory instead of read from a
        /// cached instance.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static CreationError NewCycleDetected(Drarotro.Activity[] item) {
            return new CreationError.CycleDetected(item);
        }

        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCycleDetected {
            [DebuggerNonUserCode]
            get {
                return this is CycleDetected;
            }
        }

        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static CreationError ScheduleParsedWithoutFullCalendarDataMode {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            [DebuggerNonUserCode]
            get {
                return _unique_ScheduleParsedWithoutFullCalendarDataMode;
            }
        }

        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsScheduleParsedWithoutFullCalendarDataMode {
            [DebuggerNonUserCode]
            get {
                return this is _ScheduleParsedWithoutFullCalendarDataMode;
            }
        }

        /// <summary>
        /// The case number comes from type tests; any instance that is neither of the other two
        /// cases reports 0, the NoDataDate case.
        /// </summary>
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag {
            [DebuggerNonUserCode]
            get {
                if (this is _ScheduleParsedWithoutFullCalendarDataMode) {
                    return 2;
                } else if (this is CycleDetected) {
                    return 1;
                } else {
                    return 0;
                }
            }
        }

        [SpecialName, DebuggerNonUserCode]
        internal object __DebugDisplay() {
            // Renders the value with F# structured formatting for the debugger display.
            return PrintFormatToString<FSharpFunc<CreationError, string>>(new PrintfFormat<FSharpFunc<CreationError, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString() {
            // %+A prints the case name and, for a cycle, its activity array.
            return PrintFormatToString<FSharpFunc<CreationError, string>>(new PrintfFormat<FSharpFunc<CreationError, string>, Unit, string, string, CreationError>("%+A")).Invoke(this);
        }
        
        /// <summary>
        /// Takes comp so callers can supply their own element hashing for the cycle's array.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this == null) {
                return 0;
            } else {
                int hashRes = 0;
                if (this is CycleDetected cycleDetected) {
                    hashRes = 1;
                    // Seeds with the case number 1 and mixes in the array's hash from comp through
                    // shifts, an add and a fixed constant.
                    hashRes = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, cycleDetected.item) + ((hashRes << 6) + (hashRes >> 2)));
                    return hashRes;
                }
                // Fieldless cases hash to their case number, 0 or 2, so equal cases always hash
                // alike.
                return Tag;
            }
        }

        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Cases are compared first by Tag; only two cycle values go on to compare their arrays,
        /// and two fieldless values with the same tag are always equal.
        /// </summary>
        public bool Equals(CreationError obj, IEqualityComparer comp) {
            if (this == null) {
                return obj == null;
            } else if (obj == null) {
                return false;
            } else if (Tag != obj.Tag) {
                return false;
            } else if (this is CycleDetected cycleDetected) {
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, cycleDetected.item, ((CycleDetected)obj).item);
            } else {
                return true;
            }
        }

        /// <summary>
        /// Any non-CreationError argument, null included, is unequal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (obj is CreationError other) {
                return Equals(other, comp);
            } else {
                return false;
            }
        }

        public bool Equals(CreationError obj) {
            if (this == null) {
                return obj == null;
            } else if (obj == null) {
                return false;
            } else if (Tag != obj.Tag) {
                return false;
            } else if (this is CycleDetected cycleDetected) {
                // The arrays are compared with F# structural equality element by element, not by
                // reference.
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(cycleDetected.item, ((CycleDetected)obj).item);
            } else {
                return true;
            }
        }

        public sealed override bool Equals(object obj) {
            if (obj is CreationError other) {
                return Equals(other);
            } else {
                return false;
            }
        }
        
        /// <summary>
        /// Debugger proxy wiring for the no-data-date case; it has no fields to show.
        /// </summary>
        [DebuggerTypeProxy(typeof(NoDataDateDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [Serializable]
        [SpecialName]
        internal class _NoDataDate : CreationError {
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CreationError))]
            [DebuggerNonUserCode]
            internal _NoDataDate() {
            }
        }

        /// <summary>
        /// Only union case with a payload, the array of activities it was built with.
        /// </summary>
        [DebuggerTypeProxy(typeof(CycleDetectedDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [Serializable]
        [SpecialName]
        public class CycleDetected : CreationError {

            /// <summary>
            /// Stored as given by the constructor; the array is not copied.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Drarotro.Activity[] item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CreationError))]
            [DebuggerNonUserCode] 
            internal CycleDetected(Drarotro.Activity[] item) : base() {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)] 
            [DebuggerNonUserCode] 
            public Drarotro.Activity[] Item {
                [DebuggerNonUserCode] 
                get {
                    return item;
                }
            }
        }
        
        [DebuggerTypeProxy(typeof(ScheduleParsedWithoutFullCalendarDataModeDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [Serializable]
        [SpecialName]
        internal class _ScheduleParsedWithoutFullCalendarDataMode : CreationError {
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CreationError))]
            [DebuggerNonUserCode]
            internal _ScheduleParsedWithoutFullCalendarDataMode() {
            }
        }

        [SpecialName]
        internal class NoDataDateDebugView {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CreationError._NoDataDate _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CreationError))]
            [DebuggerNonUserCode]
            public NoDataDateDebugView(CreationError._NoDataDate obj) {
                _obj = obj;
            }
        }
        
        /// <summary>
        /// Debugger proxy that shows the cycle's activity array as Item.
        /// </summary>
        [SpecialName]
        internal class CycleDetectedDebugView {
        
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CreationError.CycleDetected _obj;
        
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CreationError))]
            [DebuggerNonUserCode]
            public CycleDetectedDebugView(CreationError.CycleDetected obj) {
                _obj = obj;
            }
        
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public Drarotro.Activity[] Item {
                [DebuggerNonUserCode]
                get {
                    return _obj.item;
                }
            }
        }
        
        [SpecialName]
        internal class ScheduleParsedWithoutFullCalendarDataModeDebugView {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal _ScheduleParsedWithoutFullCalendarDataMode _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CreationError))]
            [DebuggerNonUserCode]
            public ScheduleParsedWithoutFullCalendarDataModeDebugView(_ScheduleParsedWithoutFullCalendarDataMode obj) {
                _obj = obj;
            }
        }
    }

    /// <summary>
    /// Exception that carries a CreationError, so creation can fail by throwing and a handler can
    /// still tell the cases apart.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    internal class CreationFailedExn : Exception, IStructuralEquatable {
        /// <summary>
        /// Null when the parameterless or serialization constructor is used.
        /// </summary>
        internal CreationError data;

        internal CreationFailedExn(CreationError data0) {
            data = data0;
        }

        internal CreationFailedExn() {
        }

        protected CreationFailedExn(SerializationInfo info, StreamingContext context) : base(info, context) {
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        internal CreationError Data0 {
            get {
                return data;
            }
        }

        /// <summary>
        /// The message is the %+A rendering of the whole exception, which includes the carried
        /// error.
        /// </summary>
        public override string Message {
            get {
                return PrintFormatToString<FSharpFunc<CreationFailedExn, string>>(new PrintfFormat<FSharpFunc<CreationFailedExn, string>, Unit, string, string, CreationFailedExn>("%+A")).Invoke(this);
            }
        }
        
        /// <summary>
        /// The hash comes only from the carried error, mixed once from a zero seed with the same
        /// constant as the union.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this == null) {
                return 0;
            } else {
                int hashRes = 0;
                // Message, stack trace and inner exception play no part in the hash.
                hashRes = -1640531527 + (Data0.GetHashCode(comp) + ((hashRes << 6) + (hashRes >> 2)));
                return hashRes;
            }
        }
        
        public override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        
        internal bool Equals(Exception obj, IEqualityComparer comp) {
            if (this == null) {
                return obj == null;
            } else if (obj != null) {
                // Equal only to another CreationFailedExn whose carried error compares equal under
                // comp; any other exception type is unequal.
                return obj is CreationFailedExn other && Data0.Equals(other.Data0, comp);
            } else {
                return false;
            }
        }
        
        public bool Equals(object obj, IEqualityComparer comp) {
            if (obj is Exception other) {
                return Equals(other, comp);
            } else {
                return false;
            }
        }
        
        internal bool Equals(Exception obj) {
            if (this == null) {
                return obj == null;
            } else if (obj != null) {
                // Same rule without a comparer: the carried errors decide equality.
                return obj is CreationFailedExn other && Data0.Equals(other.Data0);
            } else {
                return false;
            }
        }
        
        /// <summary>
        /// Non-exception arguments, including null, are never equal.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj is Exception other) {
                return Equals(other);
            } else {
                return false;
            }
        }
    }
}
