/*
 * Defines the simulation's value types: a timed event carrying a detail object, an interval of
 * time with activity ids, an instant with a progress amount, and an interval of paths with
 * optional bounds. Each type implements F#-style structural equality, ordering and hashing by
 * walking its fields in a fixed order and stopping at the first difference. Properties are
 * get-only and set only in constructors, and no state is shared between instances. SimulationEvent
 * hands its final comparison, equality and hash step to SimulationEventDetail, so its results
 * depend on how that type implements them.
 */
namespace Da;

using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

public static partial class Simulation
{
    public abstract partial class SimulationEventDetail : IEquatable<SimulationEventDetail>, IStructuralEquatable, IComparable<SimulationEventDetail>, IComparable, IStructuralComparable
    {
        internal partial class IrregularActualsDebugTypeProxy
        {
            /// <summary>
            /// Returns the item held by the wrapped object, so the payload shows as one named
            /// property.
            /// </summary>
            public Simulation.IrregularActuals Item
            {
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Wraps a DurationAdjustments value and exposes its payload array as the single property
        /// Item.
        /// </summary>
        internal class DurationAdjustmentsDebugTypeProxy
        {
            internal SimulationEventDetail.DurationAdjustments _obj;

            /// <summary>
            /// Stores the reference without a null check, so a null argument only fails later, when
            /// Item is read.
            /// </summary>
            public DurationAdjustmentsDebugTypeProxy(SimulationEventDetail.DurationAdjustments obj)
            {
                this._obj = obj;
            }

            public Simulation.DurationAdjustment[] Item
            {
                get
                {
                    // Returns the wrapped value's own array, not a copy, so element changes made
                    // through it are seen by the wrapped value.
                    return _obj.item;
                }
            }
        }
    }

    /// <summary>
    /// A timed simulation event: index, start, finish, target finish delta and a detail object. Two
    /// events are equal when all five match, and they are ordered by the same fields in that order.
    /// </summary>
    [Serializable]
    public sealed class SimulationEvent : IEquatable<SimulationEvent>, IStructuralEquatable, IComparable<SimulationEvent>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// First sort key, so events with different idx never reach the comparison of start or
        /// later fields.
        /// </summary>
        public int idx { get; }
        public int start { get; }
        public int finish { get; }
        public int targetFinishDelta { get; }
        /// <summary>
        /// Compared, equated and hashed through its own comparer-taking members, which settle every
        /// tie left by the four integers.
        /// </summary>
        public Simulation.SimulationEventDetail detail { get; }

        /// <summary>
        /// Stores the arguments as given, with no check that start is at most finish and no null
        /// check on detail.
        /// </summary>
        public SimulationEvent(int idx, int start, int finish, int targetFinishDelta, Simulation.SimulationEventDetail detail)
        {
            this.idx = idx;
            this.start = start;
            this.finish = finish;
            this.targetFinishDelta = targetFinishDelta;
            this.detail = detail;
        }

        /// <summary>
        /// Formats the whole record through F# structured "%A" printing with the "+" flag,
        /// producing a field-by-field dump rather than a fixed text layout.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SimulationEvent, string>>(new PrintfFormat<FSharpFunc<SimulationEvent, string>, Unit, string, string, SimulationEvent>("%+A")).Invoke(this);

        /// <summary>
        /// Lexicographic order on idx, start, finish, targetFinishDelta, then detail. For example,
        /// (idx 2, start 5) against (idx 2, start 7) ties on idx and returns -1 at start, without
        /// looking at finish or detail.
        /// </summary>
        public int CompareTo(SimulationEvent obj)
        {
            // The null branches give the F# ordering where null sorts before any event and two
            // nulls compare equal.
            if (this != null)
            {
                if (obj != null)
                {
                    var n_obj = obj;

                    int num;
                    var gcomp = LanguagePrimitives.GenericComparer;

                    var num2 = idx;
                    var num3 = n_obj.idx;

                    // Builds -1, 0 or 1 from two comparisons instead of subtracting, because a
                    // subtraction such as int.MinValue minus 1 would overflow and flip the sign.
                    var num1 = (num2 > num3) ? 1 : 0;
                    num = ((num2 < num3) ? -1 : num1);

                    if (num < 0)
                    {
                        return num;
                    }

                    if (num > 0)
                    {
                        return num;
                    }

                    gcomp = LanguagePrimitives.GenericComparer;

                    num2 = start;
                    num3 = n_obj.start;

                    num1 = (num2 > num3) ? 1 : 0;
                    num = ((num2 < num3) ? -1 : num1);

                    if (num < 0)
                    {
                        return num;
                    }

                    if (num > 0)
                    {
                        return num;
                    }

                    gcomp = LanguagePrimitives.GenericComparer;

                    num2 = finish;
                    num3 = n_obj.finish;

                    num1 = (num2 > num3) ? 1 : 0;
                    num = ((num2 < num3) ? -1 : num1);

                    if (num < 0)
                    {
                        return num;
                    }

                    if (num > 0)
                    {
                        return num;
                    }

                    gcomp = LanguagePrimitives.GenericComparer;

                    num2 = targetFinishDelta;
                    num3 = n_obj.targetFinishDelta;

                    num1 = (num2 > num3) ? 1 : 0;
                    num = ((num2 < num3) ? -1 : num1);

                    if (num < 0)
                    {
                        return num;
                    }

                    if (num > 0)
                    {
                        return num;
                    }

                    gcomp = LanguagePrimitives.GenericComparer;

                    // Only reached when all four integers are equal; the generic comparer is
                    // passed down so the detail compares its contents the same way.
                    return detail.CompareTo(n_obj.detail, gcomp);
                }

                // A non-null event is greater than a null one, matching the rule that null sorts
                // first.
                return 1;
            }

            if (obj != null)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// The cast throws InvalidCastException for any non-event argument; a null argument passes
        /// the cast and yields 1.
        /// </summary>
        public int CompareTo(object obj) => this.CompareTo((SimulationEvent)obj);

        /// <summary>
        /// Same key order as the typed CompareTo, but the caller's comparer is passed to the detail
        /// comparison, so structural comparisons of nested values follow the caller's rules.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var n_obj = (SimulationEvent)obj;

            if (this != null)
            {
                if ((SimulationEvent)obj != null)
                {
                    var num2 = idx;
                    var num3 = n_obj.idx;

                    var num1 = (num2 > num3) ? 1 : 0;
                    var num = ((num2 < num3) ? -1 : num1);

                    if (num < 0)
                    {
                        return num;
                    }

                    if (num > 0)
                    {
                        return num;
                    }

                    num2 = start;
                    num3 = n_obj.start;

                    num1 = (num2 > num3) ? 1 : 0;
                    num = ((num2 < num3) ? -1 : num1);

                    if (num < 0)
                    {
                        return num;
                    }

                    if (num > 0)
                    {
                        return num;
                    }

                    num2 = finish;
                    num3 = n_obj.finish;

                    num1 = (num2 > num3) ? 1 : 0;
                    num = ((num2 < num3) ? -1 : num1);

                    if (num < 0)
                    {
                        return num;
                    }

                    if (num > 0)
                    {
                        return num;
                    }

                    num2 = targetFinishDelta;
                    num3 = n_obj.targetFinishDelta;

                    num1 = (num2 > num3) ? 1 : 0;
                    num = ((num2 < num3) ? -1 : num1);

                    if (num < 0)
                    {
                        return num;
                    }

                    if (num > 0)
                    {
                        return num;
                    }

                    return detail.CompareTo(n_obj.detail, comp);
                }

                return 1;
            }

            if ((SimulationEvent)obj != null)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Mixes the fields into one hash, starting from 0 and folding detail first and idx last.
        /// Each step adds the constant, the field value, and the running value shifted left by 6
        /// plus shifted right by 2. Under C#'s default unchecked arithmetic the sums wrap on
        /// overflow instead of throwing.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;

                // With num at 0 the shift terms are 0, so the first step is the constant plus the
                // detail hash.
                num = -1640531527 + (detail.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (targetFinishDelta + ((num << 6) + (num >> 2)));
                num = -1640531527 + (finish + ((num << 6) + (num >> 2)));
                num = -1640531527 + (start + ((num << 6) + (num >> 2)));
                // idx is folded in last, so it passes through no further shifting.
                num = -1640531527 + (idx + ((num << 6) + (num >> 2)));

                return num;
            }

            return 0;
        }

        /// <summary>
        /// Uses the F# generic equality comparer, so this hash agrees with the comparer-based
        /// Equals when that comparer is used.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Checks the integers in order and stops at the first mismatch, so detail is only compared
        /// when idx, start, finish and targetFinishDelta all match.
        /// </summary>
        public bool Equals(SimulationEvent obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var n_obj = obj;

                    if (idx == n_obj.idx)
                    {
                        if (start == n_obj.start)
                        {
                            if (finish == n_obj.finish)
                            {
                                if (targetFinishDelta == n_obj.targetFinishDelta)
                                {
                                    return detail.Equals(n_obj.detail, comp);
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

            // Only reached for a null receiver, which equals only a null argument.
            return !(obj != null);
        }

        /// <summary>
        /// A null argument or any other type fails the pattern test and gives false, so no
        /// exception is thrown here.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is SimulationEvent simulationEvent)
            {
                return Equals(simulationEvent, comp);
            }

            return false;
        }

        /// <summary>
        /// Same order of checks as the comparer-based overload, but the detail is compared with its
        /// own Equals and no comparer.
        /// </summary>
        public bool Equals(SimulationEvent obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var n_obj = obj;

                    if (idx == n_obj.idx)
                    {
                        if (start == n_obj.start)
                        {
                            if (finish == n_obj.finish)
                            {
                                if (targetFinishDelta == n_obj.targetFinishDelta)
                                {
                                    return detail.Equals(n_obj.detail);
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

            return !(obj != null);
        }

        /// <summary>
        /// Sealed so subclasses cannot change equality; delegates to the typed overload after the
        /// type test.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is SimulationEvent simulationEvent)
            {
                return Equals(simulationEvent);
            }

            return false;
        }
    }

    /// <summary>
    /// A readonly value type for an interval from start to finish with the ids of the activities in
    /// it, ordered by start, then finish, then the id arrays.
    /// </summary>
    [Serializable]
    [StructAttribute]
    public readonly struct DurationConsumptionInterval : IEquatable<DurationConsumptionInterval>, IStructuralEquatable, IComparable<DurationConsumptionInterval>, IComparable, IStructuralComparable
    {
        public int start { get; }
        public int finish { get; }
        /// <summary>
        /// The struct holds the array reference only; readonly does not stop its elements from
        /// being changed, and a default instance holds null here.
        /// </summary>
        public int[] activityIds { get; }

        /// <summary>
        /// Stores the array reference without copying, so later changes to the caller's array show
        /// in this value and in its hash.
        /// </summary>
        public DurationConsumptionInterval(int start, int finish, int[] activityIds)
        {
            this.start = start;
            this.finish = finish;
            this.activityIds = activityIds;
        }

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DurationConsumptionInterval, string>>(new PrintfFormat<FSharpFunc<DurationConsumptionInterval, string>, Unit, string, string, DurationConsumptionInterval>("%+A")).Invoke(this);

        /// <summary>
        /// Example: intervals (3,8) and (3,10) tie on start and return -1 at finish; the id arrays
        /// are only compared when both bounds are equal.
        /// </summary>
        public int CompareTo(DurationConsumptionInterval obj)
        {
            int num;
            var gcomp = LanguagePrimitives.GenericComparer;

            var num2 = start;
            var num3 = obj.start;

            var num1 = (num2 > num3) ? 1 : 0;
            num = (num2 < num3) ? -1 : num1;

            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            gcomp = LanguagePrimitives.GenericComparer;

            num2 = finish;
            num3 = obj.finish;

            num1 = (num2 > num3) ? 1 : 0;
            num = (num2 < num3) ? -1 : num1;

            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            gcomp = LanguagePrimitives.GenericComparer;

            // The arrays are compared through F# structural comparison by contents, not by
            // reference.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(gcomp, activityIds, obj.activityIds);
        }

        /// <summary>
        /// Unboxing a null argument throws NullReferenceException, and any other type throws
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((DurationConsumptionInterval)obj);

        public int CompareTo(object obj, IComparer comp)
        {
            var n_obj = (DurationConsumptionInterval)obj;

            var num2 = start;
            var num3 = n_obj.start;

            var num1 = (num2 > num3) ? 1 : 0;
            var num = ((num2 < num3) ? -1 : num1);

            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            num2 = finish;
            num3 = n_obj.finish;

            num1 = (num2 > num3) ? 1 : 0;
            num = ((num2 < num3) ? -1 : num1);

            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            // Same as the typed CompareTo except that the caller's comparer is used for the id
            // arrays.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, activityIds, n_obj.activityIds);
        }

        /// <summary>
        /// Folds the id array's structural hash first, then finish, then start, with the same
        /// shift-and-add step as the event hash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            var num = 0;

            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, activityIds) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (finish + ((num << 6) + (num >> 2)));
            num = -1640531527 + (start + ((num << 6) + (num >> 2)));

            return num;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Bounds are checked first, since they are cheaper than walking the arrays; the arrays are
        /// equal when their elements match, even if they are different array objects.
        /// </summary>
        public bool Equals(DurationConsumptionInterval obj, IEqualityComparer comp)
        {
            var n_obj = obj;

            if (start == n_obj.start)
            {
                if (finish == n_obj.finish)
                {
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, activityIds, n_obj.activityIds);
                }

                return false;
            }

            return false;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is DurationConsumptionInterval)
            {
                var n_obj = (DurationConsumptionInterval)obj;

                return Equals(n_obj, comp);
            }

            return false;
        }

        public bool Equals(DurationConsumptionInterval obj)
        {
            var n_obj = obj;

            if (start == n_obj.start)
            {
                if (finish == n_obj.finish)
                {
                    // Uses F# equivalence-relation equality for the arrays; for int elements this
                    // gives the same result as the comparer-based overload.
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(activityIds, n_obj.activityIds);
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// A boxed value of any other type, or null, gives false without throwing.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is DurationConsumptionInterval)
            {
                var n_obj = (DurationConsumptionInterval)obj;

                return Equals(n_obj);
            }

            return false;
        }
    }

    /// <summary>
    /// A readonly value type for progress recorded at one instant for one activity, with a flag on
    /// the progress. Ordering and equality use instant, activity, progressAmount, then the flag.
    /// </summary>
    [Serializable]
    [StructAttribute]
    public readonly struct OutOfBandDurationConsumptionInstant : IEquatable<OutOfBandDurationConsumptionInstant>, IStructuralEquatable, IComparable<OutOfBandDurationConsumptionInstant>, IComparable, IStructuralComparable
    {
        public int instant { get; }
        public int activity { get; }
        /// <summary>
        /// A 16-bit amount, widened to int when compared or hashed.
        /// </summary>
        public short progressAmount { get; }
        public bool isAllProgressOos { get; }

        /// <summary>
        /// Stores the four values as given, with no range checks.
        /// </summary>
        public OutOfBandDurationConsumptionInstant(int instant, int activity, short progressAmount, bool isAllProgressOos)
        {
            this.instant = instant;
            this.activity = activity;
            this.progressAmount = progressAmount;
            this.isAllProgressOos = isAllProgressOos;
        }

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<OutOfBandDurationConsumptionInstant, string>>(new PrintfFormat<FSharpFunc<OutOfBandDurationConsumptionInstant, string>, Unit, string, string, OutOfBandDurationConsumptionInstant>("%+A")).Invoke(this);

        /// <summary>
        /// Example: two values at instant 4 for activity 9 with amounts 2 and 5 return -1 at the
        /// amount, and the flag is not reached.
        /// </summary>
        public int CompareTo(OutOfBandDurationConsumptionInstant obj)
        {
            int num;
            var gcomp = LanguagePrimitives.GenericComparer;

            var num2 = instant;
            var num3 = obj.instant;

            var num1 = (num2 > num3) ? 1 : 0;
            num = (num2 < num3) ? -1 : num1;

            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            gcomp = LanguagePrimitives.GenericComparer;

            num2 = activity;
            num3 = obj.activity;

            num1 = (num2 > num3) ? 1 : 0;
            num = (num2 < num3) ? -1 : num1;

            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            gcomp = LanguagePrimitives.GenericComparer;

            // The shorts are compared with the same -1/0/1 pattern as the ints, so the result does
            // not depend on subtraction.
            var num5 = progressAmount;
            var num6 = obj.progressAmount;

            num1 = (num5 > num6) ? 1 : 0;
            num = (num5 < num6) ? -1 : num1;

            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            gcomp = LanguagePrimitives.GenericComparer;

            var num4 = isAllProgressOos;
            var num7 = obj.isAllProgressOos;

            // Maps the flags to 0 or 1 and subtracts, so false sorts before true: false against
            // true gives 0 - 1 = -1.
            return (num4 ? 1 : 0) - (num7 ? 1 : 0);
        }

        public int CompareTo(object obj) => CompareTo((OutOfBandDurationConsumptionInstant)obj);

        /// <summary>
        /// Same order as the typed CompareTo; no field here is compared through the passed
        /// comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var n_obj = (OutOfBandDurationConsumptionInstant)obj;

            var num2 = instant;
            var num3 = n_obj.instant;

            var num1 = (num2 > num3) ? 1 : 0;
            var num = ((num2 < num3) ? -1 : num1);

            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            num2 = activity;
            num3 = n_obj.activity;

            num1 = (num2 > num3) ? 1 : 0;
            num = ((num2 < num3) ? -1 : num1);

            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            var num5 = progressAmount;
            var num6 = n_obj.progressAmount;

            num1 = (num5 > num6) ? 1 : 0;
            num = ((num5 < num6) ? -1 : num1);

            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            var num4 = isAllProgressOos;
            var num7 = n_obj.isAllProgressOos;

            return (num4 ? 1 : 0) - (num7 ? 1 : 0);
        }

        /// <summary>
        /// Folds the flag first and instant last, with the same shift-and-add step as the other
        /// hashes.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            var num = 0;

            num = -1640531527 + ((isAllProgressOos ? 1 : 0) + ((num << 6) + (num >> 2)));
            // Copies the 16-bit amount into both halves of the int. For 3 this gives 3 | (3 << 16)
            // = 196611; for -1 the sign-extended upper half and 0xFFFF combine to -1.
            num = -1640531527 + (((ushort)progressAmount | (((int)progressAmount) << 16)) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (activity + ((num << 6) + (num >> 2)));
            num = -1640531527 + (instant + ((num << 6) + (num >> 2)));

            return num;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// The comparer is not consulted, because all four fields are primitive and compared
        /// directly.
        /// </summary>
        public bool Equals(OutOfBandDurationConsumptionInstant obj, IEqualityComparer comp)
        {
            var n_obj = obj;

            if (instant == n_obj.instant)
            {
                if (activity == n_obj.activity)
                {
                    if (progressAmount == n_obj.progressAmount)
                    {
                        return isAllProgressOos == n_obj.isAllProgressOos;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Only a boxed value of this struct can match; null or another type gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is OutOfBandDurationConsumptionInstant)
            {
                var n_obj = (OutOfBandDurationConsumptionInstant)obj;

                return Equals(n_obj, comp);
            }

            return false;
        }

        public bool Equals(OutOfBandDurationConsumptionInstant obj)
        {
            var n_obj = obj;

            if (instant == n_obj.instant)
            {
                if (activity == n_obj.activity)
                {
                    if (progressAmount == n_obj.progressAmount)
                    {
                        return isAllProgressOos == n_obj.isAllProgressOos;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            if (obj is OutOfBandDurationConsumptionInstant)
            {
                var n_obj = (OutOfBandDurationConsumptionInstant)obj;

                return Equals(n_obj);
            }

            return false;
        }
    }

    [Serializable]
    [StructAttribute]
    public readonly partial struct DrivingPathsInterval : IEquatable<DrivingPathsInterval>, IStructuralEquatable, IComparable<DrivingPathsInterval>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Number of paths; the bounds below may each be ValueNone, so callers must handle a
        /// missing start or finish.
        /// </summary>
        public int paths { get; }
        public FSharpValueOption<int> start { get; }
        public FSharpValueOption<int> finish { get; }
    }
}
