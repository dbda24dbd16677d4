/*
 * Defines three read-only, record-like types that hold simulation results: a struct that pairs a
 * path count with two optional event indexes, a class that adds integer start and finish values
 * and two flags, and a class that bundles a go's events, driving paths, finish values, consumption
 * records and synthetic start and finish events. All three implement equality and hashing over
 * every field they store, using F# core comparers. The two interval types also implement ordering,
 * comparing field by field. The shared CombineHash helper folds the field hashes into one int, and
 * every hash method starts from 0 and feeds fields from last to first. Equality and hashing cover
 * the same fields, so equal instances always give equal hashes.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Drarotro;
using Drarotro.Scheduling;
using UtilFs.Collections;

namespace Da
{
    public static partial class Simulation
    {
        /// <summary>
        /// Mixes one field's hash into the running hash: the running hash shifted left 6 plus the
        /// same hash shifted right 2, plus the value, plus a fixed offset. Because `&gt;&gt;` on an
        /// int is arithmetic, a negative running hash keeps its sign in that term. Example:
        /// CombineHash(0, 5) = -1640531527 + (5 + (0 + 0)) = -1640531522.
        /// </summary>
        private static int CombineHash(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        public readonly partial struct DrivingPathsInterval : IEquatable<DrivingPathsInterval>, IStructuralEquatable, IComparable<DrivingPathsInterval>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The stored `start` value is exposed under the name firstEventIdx, and `finish` under
            /// lastEventIdx below. Either option may be ValueNone, and comparison and equality
            /// handle that through the F# comparers.
            /// </summary>
            public FSharpValueOption<int> firstEventIdx => start;

            public FSharpValueOption<int> lastEventIdx => finish;

            /// <summary>
            /// DynamicDependency keeps every field and property of the type from being trimmed
            /// away, so reflection-based printing such as the "%+A" in ToString still finds them.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DrivingPathsInterval))]
            public DrivingPathsInterval(int paths, FSharpValueOption<int> firstEventIdx, FSharpValueOption<int> lastEventIdx)
                : this()
            {
                // The `: this()` call zero-initialises the struct first. Each field is then
                // assigned from the matching argument: firstEventIdx goes into `start` and
                // lastEventIdx goes into `finish`.
                this.paths = paths;
                start = firstEventIdx;
                finish = lastEventIdx;
            }

            public override string ToString()
            {
                // Formats the value with F# "%+A" structured printing, which reads the value by
                // reflection on every call.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DrivingPathsInterval, string>>(
                    new PrintfFormat<FSharpFunc<DrivingPathsInterval, string>, Unit, string, string, DrivingPathsInterval>("%+A")).Invoke(this);
            }

            public int CompareTo(DrivingPathsInterval obj)
            {
                // The default ordering passes the F# generic comparer down to the option fields.
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj)
            {
                // Casting here means an object of another type throws InvalidCastException, and a
                // null argument fails when it is unboxed to the struct.
                return CompareTo((DrivingPathsInterval)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                return CompareTo((DrivingPathsInterval)obj, comp);
            }

            /// <summary>
            /// Orders the fields lexicographically: paths first, then start, then finish. A later
            /// field is consulted only when all earlier ones tie. Example: (3, ValueSome 1, x)
            /// against (3, ValueSome 4, y) ties on paths and is decided by start, giving a negative
            /// result whatever x and y are.
            /// </summary>
            private int CompareTo(DrivingPathsInterval other, IComparer comp)
            {
                int result = paths.CompareTo(other.paths);
                if (result != 0)
                {
                    return result;
                }
                // The other option is boxed so that the option's structural CompareTo can apply
                // the supplied comparer to the int it contains.
                result = start.CompareTo((object)other.start, comp);
                if (result != 0)
                {
                    return result;
                }
                return finish.CompareTo((object)other.finish, comp);
            }

            /// <summary>
            /// Any change to the set of fields that Equals compares must be mirrored here, or equal
            /// values could produce different hashes.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = CombineHash(hash, finish.GetHashCode(comp));
                hash = CombineHash(hash, start.GetHashCode(comp));
                hash = CombineHash(hash, paths);
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(DrivingPathsInterval obj, IEqualityComparer comp)
            {
                // Here `paths` is an int and is compared directly; only the two options go through
                // the comparer.
                return paths == obj.paths
                    && start.Equals((object)obj.start, comp)
                    && finish.Equals((object)obj.finish, comp);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is DrivingPathsInterval other && Equals(other, comp);
            }

            public bool Equals(DrivingPathsInterval obj)
            {
                // Uses F# equivalence-relation equality for the options. For their int payload
                // this gives the same answer as the comparer-based overload above.
                return paths == obj.paths
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(start, obj.start)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(finish, obj.finish);
            }

            public override bool Equals(object obj)
            {
                // Any argument that is not a DrivingPathsInterval, including null, yields false
                // instead of throwing.
                return obj is DrivingPathsInterval other && Equals(other);
            }
        }

        /// <summary>
        /// In this class firstEventIdx and lastEventIdx are the options, and start and finish are
        /// separate ints. In DrivingPathsInterval, by contrast, start and finish are themselves the
        /// options. Because this is a class, null must be handled: comparing against null orders
        /// this instance after it, and equality with null is false.
        /// </summary>
        [Serializable]
        public sealed class PostprocessedDrivingPathsInterval : IEquatable<PostprocessedDrivingPathsInterval>, IStructuralEquatable, IComparable<PostprocessedDrivingPathsInterval>, IComparable, IStructuralComparable
        {
            public int paths { get; }

            public FSharpValueOption<int> firstEventIdx { get; }

            public FSharpValueOption<int> lastEventIdx { get; }

            public int start { get; }

            public int finish { get; }

            public bool hasSpecialEvent { get; }

            public bool isPedantic { get; }

            /// <summary>
            /// The constructor stores each argument unchanged. It checks no relation between start
            /// and finish, or between the two options.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PostprocessedDrivingPathsInterval))]
            public PostprocessedDrivingPathsInterval(int paths, FSharpValueOption<int> firstEventIdx, FSharpValueOption<int> lastEventIdx, int start, int finish, bool hasSpecialEvent, bool isPedantic)
            {
                this.paths = paths;
                this.firstEventIdx = firstEventIdx;
                this.lastEventIdx = lastEventIdx;
                this.start = start;
                this.finish = finish;
                this.hasSpecialEvent = hasSpecialEvent;
                this.isPedantic = isPedantic;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PostprocessedDrivingPathsInterval, string>>(
                    new PrintfFormat<FSharpFunc<PostprocessedDrivingPathsInterval, string>, Unit, string, string, PostprocessedDrivingPathsInterval>("%+A")).Invoke(this);
            }

            public int CompareTo(PostprocessedDrivingPathsInterval obj)
            {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj)
            {
                // A null argument casts to null, and the private overload then returns 1. An
                // object of another type throws InvalidCastException.
                return CompareTo((PostprocessedDrivingPathsInterval)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                return CompareTo((PostprocessedDrivingPathsInterval)obj, comp);
            }

            /// <summary>
            /// Compares all seven fields in declaration order and stops at the first difference.
            /// For the two flags, false sorts before true. Example: two instances that differ only
            /// in isPedantic (false here, true there) compare negative.
            /// </summary>
            private int CompareTo(PostprocessedDrivingPathsInterval other, IComparer comp)
            {
                if (other == null)
                {
                    return 1;
                }
                int result = paths.CompareTo(other.paths);
                if (result != 0)
                {
                    return result;
                }
                // The options are boxed so that their structural CompareTo can use the supplied
                // comparer, just as in the struct.
                result = firstEventIdx.CompareTo((object)other.firstEventIdx, comp);
                if (result != 0)
                {
                    return result;
                }
                result = lastEventIdx.CompareTo((object)other.lastEventIdx, comp);
                if (result != 0)
                {
                    return result;
                }
                result = start.CompareTo(other.start);
                if (result != 0)
                {
                    return result;
                }
                result = finish.CompareTo(other.finish);
                if (result != 0)
                {
                    return result;
                }
                result = hasSpecialEvent.CompareTo(other.hasSpecialEvent);
                if (result != 0)
                {
                    return result;
                }
                return isPedantic.CompareTo(other.isPedantic);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // The flags enter the hash as 1 or 0. Fields go in from last to first, following
                // the same pattern as the struct.
                hash = CombineHash(hash, isPedantic ? 1 : 0);
                hash = CombineHash(hash, hasSpecialEvent ? 1 : 0);
                hash = CombineHash(hash, finish);
                hash = CombineHash(hash, start);
                hash = CombineHash(hash, lastEventIdx.GetHashCode(comp));
                hash = CombineHash(hash, firstEventIdx.GetHashCode(comp));
                hash = CombineHash(hash, paths);
                return hash;
            }

            /// <summary>
            /// The parameterless hash uses the F# generic equality comparer, which keeps it
            /// consistent with the parameterless Equals.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(PostprocessedDrivingPathsInterval obj, IEqualityComparer comp)
            {
                // A null argument is unequal to every instance.
                if (obj == null)
                {
                    return false;
                }
                return paths == obj.paths
                    && firstEventIdx.Equals((object)obj.firstEventIdx, comp)
                    && lastEventIdx.Equals((object)obj.lastEventIdx, comp)
                    && start == obj.start
                    && finish == obj.finish
                    && hasSpecialEvent == obj.hasSpecialEvent
                    && isPedantic == obj.isPedantic;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // The `as` cast yields null for any other type, so such objects compare unequal
                // instead of throwing.
                PostprocessedDrivingPathsInterval other = obj as PostprocessedDrivingPathsInterval;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                return false;
            }

            public bool Equals(PostprocessedDrivingPathsInterval obj)
            {
                if (obj == null)
                {
                    return false;
                }
                return paths == obj.paths
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(firstEventIdx, obj.firstEventIdx)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(lastEventIdx, obj.lastEventIdx)
                    && start == obj.start
                    && finish == obj.finish
                    && hasSpecialEvent == obj.hasSpecialEvent
                    && isPedantic == obj.isPedantic;
            }

            public sealed override bool Equals(object obj)
            {
                PostprocessedDrivingPathsInterval other = obj as PostprocessedDrivingPathsInterval;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }
        }

        [Serializable]
        public sealed partial class CachedGo : IEquatable<CachedGo>, IStructuralEquatable
        {
            /// <summary>
            /// Holds the results cached for one go: the events, the driving paths and their
            /// interval sequence, two finish values, consumption intervals and instants, switchback
            /// instants, and synthetic start and finish events. It offers structural equality and
            /// hashing but no ordering.
            /// </summary>
            public SimulationEvent[] goEvents { get; }

            /// <summary>Index of the first event that occured in this go.</summary>
            public int goEventsFirstIdx { get; }

            /// <summary>
            /// The drivingPaths table takes part in equality and hashing through the F# generic
            /// functions, in the same way as the plain arrays.
            /// </summary>
            public TypedIndexArray<int[]> drivingPaths { get; }

            /// <summary>
            /// This sequence is compared element by element, in order, using the struct's own
            /// equality. Two caches therefore match only if every interval matches at the same
            /// position.
            /// </summary>
            public DrivingPathsInterval[] drivingPathsSequence { get; }

            public int currTargetFinish { get; }

            public int maxProjectFinish { get; }

            public DurationConsumptionInterval[] consumptionIntervals { get; }

            public OutOfBandDurationConsumptionInstant[] outOfBandConsumptionInstants { get; }

            public StableOnFinishMinuteSwitchback[] oosSwitchbackInstants { get; }

            public ActivityStartedEvent[] syntheticActualStarts { get; }

            public ActivityFinishedEvent[] syntheticActualFinishes { get; }

            /// <summary>
            /// The constructor stores the passed array references without copying them. Changing an
            /// array afterwards changes this object's equality and hash, which matters while the
            /// instance is held as a dictionary or set key.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CachedGo))]
            public CachedGo(SimulationEvent[] goEvents, int goEventsFirstIdx, TypedIndexArray<int[]> drivingPaths, DrivingPathsInterval[] drivingPathsSequence, int currTargetFinish, int maxProjectFinish, DurationConsumptionInterval[] consumptionIntervals, OutOfBandDurationConsumptionInstant[] outOfBandConsumptionInstants, StableOnFinishMinuteSwitchback[] oosSwitchbackInstants, ActivityStartedEvent[] syntheticActualStarts, ActivityFinishedEvent[] syntheticActualFinishes)
            {
                this.goEvents = goEvents;
                this.goEventsFirstIdx = goEventsFirstIdx;

                this.drivingPaths = drivingPaths;
                this.drivingPathsSequence = drivingPathsSequence;

                this.currTargetFinish = currTargetFinish;
                this.maxProjectFinish = maxProjectFinish;

                this.consumptionIntervals = consumptionIntervals;
                this.outOfBandConsumptionInstants = outOfBandConsumptionInstants;
                this.oosSwitchbackInstants = oosSwitchbackInstants;

                this.syntheticActualStarts = syntheticActualStarts;
                this.syntheticActualFinishes = syntheticActualFinishes;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CachedGo, string>>(
                    new PrintfFormat<FSharpFunc<CachedGo, string>, Unit, string, string, CachedGo>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Every field, including the arrays, is folded in from last to first, with array
            /// contents hashed through `comp`. This mirrors the fields that Equals compares.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, syntheticActualFinishes));
                hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, syntheticActualStarts));
                hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, oosSwitchbackInstants));
                hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, outOfBandConsumptionInstants));
                hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, consumptionIntervals));
                hash = CombineHash(hash, maxProjectFinish);
                hash = CombineHash(hash, currTargetFinish);
                hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, drivingPathsSequence));
                hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, drivingPaths));
                hash = CombineHash(hash, goEventsFirstIdx);
                hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, goEvents));
                return hash;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares the fields in declaration order and stops at the first difference. Arrays
            /// are compared element by element through `comp`, so two caches built from separate
            /// but equal arrays are equal.
            /// </summary>
            public bool Equals(CachedGo obj, IEqualityComparer comp)
            {
                if (obj == null)
                {
                    return false;
                }
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, goEvents, obj.goEvents)
                    && goEventsFirstIdx == obj.goEventsFirstIdx
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, drivingPaths, obj.drivingPaths)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, drivingPathsSequence, obj.drivingPathsSequence)
                    && currTargetFinish == obj.currTargetFinish
                    && maxProjectFinish == obj.maxProjectFinish
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, consumptionIntervals, obj.consumptionIntervals)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, outOfBandConsumptionInstants, obj.outOfBandConsumptionInstants)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, oosSwitchbackInstants, obj.oosSwitchbackInstants)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, syntheticActualStarts, obj.syntheticActualStarts)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, syntheticActualFinishes, obj.syntheticActualFinishes);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // Null and objects of other types give false.
                CachedGo other = obj as CachedGo;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                return false;
            }

            public bool Equals(CachedGo obj)
            {
                if (obj == null)
                {
                    return false;
                }
                // Uses the same field order as the comparer overload, but applies F#
                // equivalence-relation equality to the arrays and the drivingPaths table.
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(goEvents, obj.goEvents)
                    && goEventsFirstIdx == obj.goEventsFirstIdx
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(drivingPaths, obj.drivingPaths)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(drivingPathsSequence, obj.drivingPathsSequence)
                    && currTargetFinish == obj.currTargetFinish
                    && maxProjectFinish == obj.maxProjectFinish
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(consumptionIntervals, obj.consumptionIntervals)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(outOfBandConsumptionInstants, obj.outOfBandConsumptionInstants)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(oosSwitchbackInstants, obj.oosSwitchbackInstants)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(syntheticActualStarts, obj.syntheticActualStarts)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(syntheticActualFinishes, obj.syntheticActualFinishes);
            }
        }
    }
}
