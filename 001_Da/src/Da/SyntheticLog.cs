/*
 * Defines two immutable record types built with F# core library helpers. SyntheticBatch holds an
 * id, an instant, a default-batch flag and an event array, and gets structural equality, hashing
 * and ordering over those four values. DiffedSnapshots pairs a before and an after schedule
 * snapshot with categorized change-event arrays and optional single events, and is compared by
 * reference only. Both types print themselves through F# "%+A" formatting.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Drarotro;

namespace Da
{
    /// <summary>
    /// A record whose ordering and equality are decided field by field. Events are compared
    /// structurally through the F# generic comparers.
    /// </summary>
    [Serializable]
    public sealed class SyntheticBatch : IEquatable<SyntheticBatch>, IStructuralEquatable, IComparable<SyntheticBatch>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// DynamicDependency keeps every field and property through trimming so the
        /// reflection-based "%+A" printer can still read them. The events array is stored as
        /// passed, so the caller and the batch share it, and later writes to it change this batch's
        /// equality, hash and ordering.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticBatch))]
        public SyntheticBatch(int id, int instant, bool isDefaultBatch, SyntheticEvent[] events)
        {
            this.id = id;
            this.instant = instant;
            this.isDefaultBatch = isDefaultBatch;
            this.events = events;
        }

        public int id { get; }
        public int instant { get; }
        public bool isDefaultBatch { get; }
        public SyntheticEvent[] events { get; }

        public override string ToString()
        {
            // "%+A" prints the record structurally with field names, recursing into the events
            // array.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SyntheticBatch, string>>(
                new PrintfFormat<FSharpFunc<SyntheticBatch, string>, Unit, string, string, SyntheticBatch>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Routes through GenericComparer so the events arrays are ordered by F# structural
        /// comparison rather than by reference.
        /// </summary>
        public int CompareTo(SyntheticBatch obj)
        {
            return CompareTo((object)obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for a non-SyntheticBatch argument; a null
            // argument passes through and yields 1.
            return CompareTo((SyntheticBatch)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            SyntheticBatch other = (SyntheticBatch)obj;
            // Any batch sorts after null.
            if (other == null)
            {
                return 1;
            }

            // Order is by id, then instant, then flag, then events. For example, (id 3, instant
            // 10) against (id 3, instant 7) ties on id and returns 1 from the instant step.
            int result = id.CompareTo(other.id);
            if (result != 0)
            {
                return result;
            }

            result = instant.CompareTo(other.instant);
            if (result != 0)
            {
                return result;
            }

            // Subtracting the 0/1 encodings gives -1, 0 or 1, so false sorts before true and no
            // overflow is possible.
            result = (isDefaultBatch ? 1 : 0) - (other.isDefaultBatch ? 1 : 0);
            if (result != 0)
            {
                return result;
            }

            // F# generic comparison of arrays compares lengths before elements, so a shorter
            // events array sorts first regardless of its contents.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, events, other.events);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Folds the fields into the hash in reverse declaration order: events, flag, instant,
            // then id. Each step adds the field to the running hash mixed by its shifts and then
            // adds the constant.
            int hash = 0;
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, events) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((isDefaultBatch ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (instant + ((hash << 6) + (hash >> 2)));
            // Because id is added last with nothing applied after it, two batches that differ only
            // in id by 1 get hashes that differ by exactly 1.
            hash = -1640531527 + (id + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            // Uses the same generic equality comparer family as Equals, which keeps the hash
            // consistent with equality for use as a dictionary key.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(SyntheticBatch obj, IEqualityComparer comp)
        {
            // A null argument is unequal, never an exception.
            if (obj == null)
            {
                return false;
            }

            // The cheap scalar fields are checked first, so the events arrays are only walked when
            // id, instant and flag all match.
            return id == obj.id
                && instant == obj.instant
                && isDefaultBatch == obj.isDefaultBatch
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, events, obj.events);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // The type pattern rejects null and other types with false, unlike CompareTo(object),
            // which throws on a wrong type.
            return obj is SyntheticBatch other && Equals(other, comp);
        }

        public bool Equals(SyntheticBatch obj)
        {
            if (obj == null)
            {
                return false;
            }

            // The comparer-free overload uses F# equivalence-relation equality on the events
            // arrays. That is the semantics Equals(object) and hash-based collections rely on.
            return id == obj.id
                && instant == obj.instant
                && isDefaultBatch == obj.isDefaultBatch
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(events, obj.events);
        }

        public override bool Equals(object obj)
        {
            return obj is SyntheticBatch other && Equals(other);
        }
    }

    /// <summary>
    /// ReferenceEquality gives this type no structural equality or comparison. Two instances with
    /// identical contents are unequal, so it cannot serve as a value-based key.
    /// </summary>
    [Serializable]
    [ReferenceEquality]
    public sealed class DiffedSnapshots
    {
        /// <summary>
        /// Every argument is stored as passed, without copying or checks. The three
        /// FSharpValueOption parameters each carry at most one event, ValueNone when absent.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DiffedSnapshots))]
        public DiffedSnapshots(
            int id,
            Types.ScheduleSnapshot before,
            Types.ScheduleSnapshot after,
            ScheduleStructure.StructureChangeBatch[] structureChangeBatches,
            CalendarEditedEvent[] calendarEditedEvents,
            ActivityStartedEvent[] actualStarts,
            ActivityFinishedEvent[] actualFinishes,
            ActivityIrregularStartEvent[] irregularPastActualStarts,
            ActivityIrregularFinishEvent[] irregularPastActualFinishes,
            ActivityIrregularStartEvent[] irregularFutureActualStarts,
            ActivityIrregularFinishEvent[] irregularFutureActualFinishes,
            ActivityCalendarReassignedEvent[] calendarReassignedEvents,
            ActivityTypeChangedEvent[] activityTypeChangedEvents,
            ConstraintChangedEvent[] constraintChangedEvents,
            ActualStartImproperlyChangedEvent[] actualStartImproperlyChangedEvents,
            ActualFinishImproperlyChangedEvent[] actualFinishImproperlyChangedEvents,
            SuspendResumeChangedEvent[] suspendResumeChangedEvents,
            ActivityExternalEarlyStartChangedEvent[] actExternalEarlyStartChangedEvents,
            ActivityExternalPredecessorModifiedEvent[] actExternalPredModifiedEvents,
            ActivityWbsNodeChangedEvent[] actWbsNodeChangedEvents,
            ActivityNameChangedEvent[] actNameChangedEvents,
            LagChangedEvent[] lagChangedEvents,
            WbsNodeAddedOrRemovedEvent[] wbsNodeAddedOrRemovedEvents,
            WbsNodeNameChangedEvent[] wbsNodeNameChangedEvents,
            FSharpValueOption<StartToStartLagModeChangedEvent> startToStartChangedEvent,
            FSharpValueOption<AreExternalRelationshipsActiveChangedEvent> areExternalRelationshipsActiveChangedEvent,
            FSharpValueOption<ProgressedSchedulingModeChangedEvent> progressedSchedulingModeChangedEvent)
        {
            this.id = id;
            this.before = before;
            this.after = after;
            this.structureChangeBatches = structureChangeBatches;
            this.calendarEditedEvents = calendarEditedEvents;
            this.actualStarts = actualStarts;
            this.actualFinishes = actualFinishes;
            this.irregularPastActualStarts = irregularPastActualStarts;
            this.irregularPastActualFinishes = irregularPastActualFinishes;
            this.irregularFutureActualStarts = irregularFutureActualStarts;
            this.irregularFutureActualFinishes = irregularFutureActualFinishes;
            this.calendarReassignedEvents = calendarReassignedEvents;
            this.activityTypeChangedEvents = activityTypeChangedEvents;
            this.constraintChangedEvents = constraintChangedEvents;
            this.actualStartImproperlyChangedEvents = actualStartImproperlyChangedEvents;
            this.actualFinishImproperlyChangedEvents = actualFinishImproperlyChangedEvents;
            this.suspendResumeChangedEvents = suspendResumeChangedEvents;
            this.actExternalEarlyStartChangedEvents = actExternalEarlyStartChangedEvents;
            this.actExternalPredModifiedEvents = actExternalPredModifiedEvents;
            this.actWbsNodeChangedEvents = actWbsNodeChangedEvents;
            this.actNameChangedEvents = actNameChangedEvents;
            this.lagChangedEvents = lagChangedEvents;
            this.wbsNodeAddedOrRemovedEvents = wbsNodeAddedOrRemovedEvents;
            this.wbsNodeNameChangedEvents = wbsNodeNameChangedEvents;
            this.startToStartChangedEvent = startToStartChangedEvent;
            this.areExternalRelationshipsActiveChangedEvent = areExternalRelationshipsActiveChangedEvent;
            this.progressedSchedulingModeChangedEvent = progressedSchedulingModeChangedEvent;
        }

        public int id { get; }
        public Types.ScheduleSnapshot before { get; }
        public Types.ScheduleSnapshot after { get; }
        public ScheduleStructure.StructureChangeBatch[] structureChangeBatches { get; }
        public CalendarEditedEvent[] calendarEditedEvents { get; }
        public ActivityStartedEvent[] actualStarts { get; }
        public ActivityFinishedEvent[] actualFinishes { get; }
        /// <summary>
        /// The past and future irregular start arrays share one element type, and so do the
        /// matching finish arrays. Only the parameter position tells them apart, so swapping two of
        /// these arguments still compiles.
        /// </summary>
        public ActivityIrregularStartEvent[] irregularPastActualStarts { get; }
        public ActivityIrregularFinishEvent[] irregularPastActualFinishes { get; }
        public ActivityIrregularStartEvent[] irregularFutureActualStarts { get; }
        public ActivityIrregularFinishEvent[] irregularFutureActualFinishes { get; }
        public ActivityCalendarReassignedEvent[] calendarReassignedEvents { get; }
        public ActivityTypeChangedEvent[] activityTypeChangedEvents { get; }
        public ConstraintChangedEvent[] constraintChangedEvents { get; }
        public ActualStartImproperlyChangedEvent[] actualStartImproperlyChangedEvents { get; }
        public ActualFinishImproperlyChangedEvent[] actualFinishImproperlyChangedEvents { get; }
        public SuspendResumeChangedEvent[] suspendResumeChangedEvents { get; }
        public ActivityExternalEarlyStartChangedEvent[] actExternalEarlyStartChangedEvents { get; }
        public ActivityExternalPredecessorModifiedEvent[] actExternalPredModifiedEvents { get; }
        public ActivityWbsNodeChangedEvent[] actWbsNodeChangedEvents { get; }
        public ActivityNameChangedEvent[] actNameChangedEvents { get; }
        public LagChangedEvent[] lagChangedEvents { get; }
        public WbsNodeAddedOrRemovedEvent[] wbsNodeAddedOrRemovedEvents { get; }
        public WbsNodeNameChangedEvent[] wbsNodeNameChangedEvents { get; }
        /// <summary>
        /// These three properties hold a single optional event each rather than an array.
        /// </summary>
        public FSharpValueOption<StartToStartLagModeChangedEvent> startToStartChangedEvent { get; }
        public FSharpValueOption<AreExternalRelationshipsActiveChangedEvent> areExternalRelationshipsActiveChangedEvent { get; }
        public FSharpValueOption<ProgressedSchedulingModeChangedEvent> progressedSchedulingModeChangedEvent { get; }

        public override string ToString()
        {
            // Prints every property, including both full snapshots, so the output can be large.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DiffedSnapshots, string>>(
                new PrintfFormat<FSharpFunc<DiffedSnapshots, string>, Unit, string, string, DiffedSnapshots>("%+A")).Invoke(this);
        }
    }
}
