/*
 * Two immutable F#-style record classes hold the properties of a timeline event.
 * ProgressIntervalProps describes a progress interval, and ScheduleRevisedEventProps describes a
 * schedule revision, adding a batch id and a revision count in place of the duration type. Each
 * class stores its values in internal fields set once by the constructor and exposes them through
 * read-only properties. Equality, hashing and ordering are all structural: they walk the fields in
 * declaration order, compare ints and enums directly, and hand nested values to their own Equals,
 * GetHashCode or CompareTo. ToString renders the whole record with F# structured formatting.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

using Microsoft.FSharp.Core;
using Da.Shared;


namespace Da
{
    /// <summary>
    /// A record of six values. CompilationMapping marks it as an F# record type, and the field
    /// indexes 0 to 5 on the properties give the record's field order, which printing and
    /// structural operations follow.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ProgressIntervalProps : IEquatable<ProgressIntervalProps>, IStructuralEquatable, IComparable<ProgressIntervalProps>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// This is the primary sort key: two records are ordered by this index before any other
        /// field is examined.
        /// </summary>
        internal int _timelineEventIdx;
        /// <summary>
        /// Compared and hashed by its underlying integer value, so the numeric values of the enum
        /// members decide the order of intervals that share an index.
        /// </summary>
        internal TimelineEventDurationType _durationType;
        internal TimelineNodeDescription _description;
        internal SimulationEventPartition _simulationPartition;
        internal TargetFinishStats _targetFinishStats;
        internal PushPullSummary _pushPullSummary;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int timelineEventIdx => _timelineEventIdx;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public TimelineEventDurationType durationType => _durationType;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public TimelineNodeDescription description => _description;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public SimulationEventPartition simulationPartition => _simulationPartition;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public TargetFinishStats targetFinishStats => _targetFinishStats;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public PushPullSummary pushPullSummary => _pushPullSummary;

        /// <summary>
        /// DynamicDependency tells the trimmer to keep this type's public and non-public fields and
        /// properties whenever the constructor is kept, which reflection-based formatting such as
        /// the "%+A" printer reads.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ProgressIntervalProps))]
        public ProgressIntervalProps(int timelineEventIdx, TimelineEventDurationType durationType, TimelineNodeDescription description, SimulationEventPartition simulationPartition, TargetFinishStats targetFinishStats, PushPullSummary pushPullSummary) {
            // Values are stored exactly as given, with no validation; nothing here can change them
            // later.
            this._timelineEventIdx = timelineEventIdx;
            this._durationType = durationType;
            this._description = description;
            this._simulationPartition = simulationPartition;
            this._targetFinishStats = targetFinishStats;
            this._pushPullSummary = pushPullSummary;
        }

        /// <summary>
        /// "%+A" is the F# structured format specifier; the printer built from it is applied to
        /// this instance, so the text shows every field by name, including the nested values.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProgressIntervalProps, string>>(
                new PrintfFormat<FSharpFunc<ProgressIntervalProps, string>, Unit, string, string, ProgressIntervalProps>("%+A")).Invoke(this);

        /// <summary>
        /// Lexicographic ordering: fields are compared in declaration order and the first nonzero
        /// result is returned. Example: index 3 against 5 returns -1 at once; with equal indexes
        /// and duration values 1 against 0 it returns 1 without touching the nested fields. A null
        /// argument sorts before this instance, giving 1.
        /// </summary>
        public int CompareTo(ProgressIntervalProps obj) {
            if (obj is null)
                return 1;

            // Nested fields are compared with F#'s generic comparer, so this overload gives the
            // same order as CompareTo(object, IComparer) called with that comparer.
            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            int temp;

            int index = this._timelineEventIdx;
            int otherIndex = obj._timelineEventIdx;
            // The explicit three-way test yields exactly -1, 0 or 1. It also cannot overflow, as
            // subtracting the two ints could (for example, int.MinValue minus 1).
            temp = ((index > otherIndex) ? 1 : ((index < otherIndex) ? -1 : 0));
            if (temp != 0)
                return temp;

            int timeLineDurationType = (int)this._durationType;
            int otherDurationType = (int)obj._durationType;
            temp = ((timeLineDurationType > otherDurationType) ? 1 : ((timeLineDurationType < otherDurationType) ? -1 : 0));
            if (temp != 0)
                return temp;

            temp = this._description.CompareTo((object)obj._description, genericComparer);
            if (temp != 0)
                return temp;

            temp = this._simulationPartition.CompareTo((object)obj._simulationPartition, genericComparer);
            if (temp != 0)
                return temp;

            temp = this._targetFinishStats.CompareTo((object)obj._targetFinishStats, genericComparer);
            if (temp != 0)
                return temp;

            return this._pushPullSummary.CompareTo((object)obj._pushPullSummary, genericComparer);
        }

        /// <summary>
        /// Casts without a type check: an argument of another type throws InvalidCastException,
        /// while null becomes a null record and yields 1.
        /// </summary>
        public int CompareTo(object obj) =>
            this.CompareTo((ProgressIntervalProps)obj);

        /// <summary>
        /// Uses the same field order as the typed overload, but passes the supplied comparer to the
        /// nested fields, so structural comparison of an enclosing value reaches them with its own
        /// comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            var other = (ProgressIntervalProps)obj;
            if (other is null)
                return 1;

            int temp;

            int index = this._timelineEventIdx;
            int otherIndex = other._timelineEventIdx;
            temp = ((index > otherIndex) ? 1 : ((index < otherIndex) ? -1 : 0));
            if (temp != 0)
                return temp;

            int timeLineDurationType = (int)this._durationType;
            int otherDurationType = (int)other._durationType;
            temp = ((timeLineDurationType > otherDurationType) ? 1 : ((timeLineDurationType < otherDurationType) ? -1 : 0));
            if (temp != 0)
                return temp;

            temp = this._description.CompareTo((object)other._description, comp);
            if (temp != 0)
                return temp;

            temp = this._simulationPartition.CompareTo((object)other._simulationPartition, comp);
            if (temp != 0)
                return temp;

            temp = this._targetFinishStats.CompareTo((object)other._targetFinishStats, comp);
            if (temp != 0)
                return temp;

            return this._pushPullSummary.CompareTo((object)other._pushPullSummary, comp);
        }

        /// <summary>
        /// Folds the field hashes from the last field to the first, so timelineEventIdx is mixed in
        /// last. Each step adds the constant, the field hash, and the running hash shifted left 6
        /// plus shifted right 2; in the default unchecked context, overflow wraps around. Trace:
        /// starting at 0, both shifts give 0, so after the first step the hash is -1640531527 plus
        /// the pushPullSummary hash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            int hash = 0;
            hash = -1640531527 + (this._pushPullSummary.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._targetFinishStats.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._simulationPartition.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._description.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            // The enum's integer value goes in directly, matching how Equals and CompareTo treat
            // it.
            hash = -1640531527 + ((int)this._durationType + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._timelineEventIdx + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Uses F#'s generic equality comparer for the nested fields, so the parameterless hash
        /// covers the same fields as structural equality.
        /// </summary>
        public override int GetHashCode() =>
            this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Short-circuits on the cheap int and enum tests before the nested comparisons run, and
        /// returns false for null. It checks the same six fields that GetHashCode folds in.
        /// </summary>
        public bool Equals(ProgressIntervalProps obj, IEqualityComparer comp) =>
            obj is not null &&
            this._timelineEventIdx == obj._timelineEventIdx &&
            this._durationType == obj._durationType &&
            this._description.Equals(obj._description, comp) &&
            this._simulationPartition.Equals(obj._simulationPartition, comp) &&
            this._targetFinishStats.Equals(obj._targetFinishStats, comp) &&
            this._pushPullSummary.Equals((object)obj._pushPullSummary, comp);

        /// <summary>
        /// Returns false for null or any other type rather than throwing, unlike CompareTo(object).
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) =>
            (obj is ProgressIntervalProps progressIntervalProps) &&
            this.Equals(progressIntervalProps, comp);

        /// <summary>
        /// Nested fields use their own Equals without a comparer; this typed overload is the one
        /// that EqualityComparer&lt;T&gt;.Default picks up through IEquatable.
        /// </summary>
        public bool Equals(ProgressIntervalProps obj) =>
            obj is not null &&
            this._timelineEventIdx == obj._timelineEventIdx &&
            this._durationType == obj._durationType &&
            this._description.Equals(obj._description) &&
            this._simulationPartition.Equals(obj._simulationPartition) &&
            this._targetFinishStats.Equals(obj._targetFinishStats) &&
            this._pushPullSummary.Equals(obj._pushPullSummary);

        /// <summary>
        /// Gives false for a different type, so mixing the two record classes in one collection
        /// never makes them equal.
        /// </summary>
        public override bool Equals(object obj) =>
            (obj is ProgressIntervalProps progressIntervalProps) &&
            this.Equals(progressIntervalProps);
    }


    /// <summary>
    /// Follows the same pattern as ProgressIntervalProps with seven fields: batchId and
    /// numRevisions sit between the index and the nested values, where the other record has its
    /// duration type.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ScheduleRevisedEventProps : IEquatable<ScheduleRevisedEventProps>, IStructuralEquatable, IComparable<ScheduleRevisedEventProps>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Ordering and equality test timelineEventIdx, then batchId, then numRevisions, and only
        /// then the nested values.
        /// </summary>
        internal int _timelineEventIdx;
        internal int _batchId;
        internal int _numRevisions;
        internal TimelineNodeDescription _description;
        internal SimulationEventPartition _simulationPartition;
        internal TargetFinishStats _targetFinishStats;
        internal PushPullSummary _pushPullSummary;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int timelineEventIdx => _timelineEventIdx;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int batchId => _batchId;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int numRevisions => _numRevisions;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public TimelineNodeDescription description => _description;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public SimulationEventPartition simulationPartition => _simulationPartition;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public TargetFinishStats targetFinishStats => _targetFinishStats;

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public PushPullSummary pushPullSummary => _pushPullSummary;

        /// <summary>
        /// Keeps this type's fields and properties from being trimmed whenever the constructor is
        /// kept, for the reflection-based printing in ToString.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ScheduleRevisedEventProps))]
        public ScheduleRevisedEventProps(int timelineEventIdx, int batchId, int numRevisions, TimelineNodeDescription description, SimulationEventPartition simulationPartition, TargetFinishStats targetFinishStats, PushPullSummary pushPullSummary) {
            this._timelineEventIdx = timelineEventIdx;
            this._batchId = batchId;
            this._numRevisions = numRevisions;
            this._description = description;
            this._simulationPartition = simulationPartition;
            this._targetFinishStats = targetFinishStats;
            this._pushPullSummary = pushPullSummary;
        }

        /// <summary>
        /// Structured "%+A" printing lists all seven fields by name, nested ones included.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ScheduleRevisedEventProps, string>>(
                new PrintfFormat<FSharpFunc<ScheduleRevisedEventProps, string>, Unit, string, string, ScheduleRevisedEventProps>("%+A")).Invoke(this);

        /// <summary>
        /// Example: two revisions of the same event and batch, with numRevisions 2 and 4, compare
        /// as -1. The nested fields are reached only when all three ints match. A null argument
        /// returns 1.
        /// </summary>
        public int CompareTo(ScheduleRevisedEventProps obj) {
            if (obj is null)
                return 1;

            // The generic comparer handles the nested fields, matching the comparer-aware overload
            // when it is given this comparer.
            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            int temp;

            int index = this._timelineEventIdx;
            int otherIndex = obj._timelineEventIdx;
            temp = ((index > otherIndex) ? 1 : ((index < otherIndex) ? -1 : 0));
            if (temp != 0)
                return temp;

            int batchId = this._batchId;
            int otherBatchId = obj._batchId;
            temp = ((batchId > otherBatchId) ? 1 : ((batchId < otherBatchId) ? -1 : 0));
            if (temp != 0)
                return temp;

            int numRevisions = this._numRevisions;
            int otherNumRevisions = obj._numRevisions;
            temp = ((numRevisions > otherNumRevisions) ? 1 : ((numRevisions < otherNumRevisions) ? -1 : 0));
            if (temp != 0)
                return temp;

            temp = this._description.CompareTo((object)obj._description, genericComparer);
            if (temp != 0)
                return temp;

            temp = this._simulationPartition.CompareTo((object)obj._simulationPartition, genericComparer);
            if (temp != 0)
                return temp;

            temp = this._targetFinishStats.CompareTo((object)obj._targetFinishStats, genericComparer);
            if (temp != 0)
                return temp;

            return this._pushPullSummary.CompareTo((object)obj._pushPullSummary, genericComparer);
        }

        /// <summary>
        /// The cast throws InvalidCastException for another type; null passes through and yields 1.
        /// </summary>
        public int CompareTo(object obj) =>
            this.CompareTo((ScheduleRevisedEventProps)obj);

        /// <summary>
        /// Comparer-aware variant: after the cast, null returns 1 and any other type has already
        /// thrown. The caller's comparer is passed down to the four nested fields.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            var revisedEventProps = (ScheduleRevisedEventProps)obj;
            if (revisedEventProps is null)
                return 1;

            int result;

            int index = this._timelineEventIdx;
            int otherIndex = revisedEventProps._timelineEventIdx;
            result = ((index > otherIndex) ? 1 : ((index < otherIndex) ? -1 : 0));
            if (result != 0)
                return result;

            int batchId = this._batchId;
            int otherBatchId = revisedEventProps._batchId;
            result = ((batchId > otherBatchId) ? 1 : ((batchId < otherBatchId) ? -1 : 0));
            if (result != 0)
                return result;

            int numRevisions = this._numRevisions;
            int otherNumRevisions = revisedEventProps._numRevisions;
            result = ((numRevisions > otherNumRevisions) ? 1 : ((numRevisions < otherNumRevisions) ? -1 : 0));
            if (result != 0)
                return result;

            result = this._description.CompareTo((object)revisedEventProps._description, comp);
            if (result != 0)
                return result;

            result = this._simulationPartition.CompareTo((object)revisedEventProps._simulationPartition, comp);
            if (result != 0)
                return result;

            result = this._targetFinishStats.CompareTo((object)revisedEventProps._targetFinishStats, comp);
            if (result != 0)
                return result;

            return this._pushPullSummary.CompareTo((object)revisedEventProps._pushPullSummary, comp);
        }

        /// <summary>
        /// Uses the same fold as the other record, in seven steps from pushPullSummary back to
        /// timelineEventIdx. Each step reshuffles the running value before adding the next field.
        /// As a result, swapping values between two int fields, such as batchId 1 and numRevisions
        /// 2 against 2 and 1, generally changes the hash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            int hash = 0;
            hash = -1640531527 + (this._pushPullSummary.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._targetFinishStats.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._simulationPartition.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._description.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._numRevisions + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._batchId + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._timelineEventIdx + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Uses F#'s generic equality comparer for the nested fields, in line with structural
        /// equality.
        /// </summary>
        public override int GetHashCode() =>
            this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// All seven fields must match. The cheap int checks run first, and the comparer is passed
        /// to the nested values.
        /// </summary>
        public bool Equals(ScheduleRevisedEventProps obj, IEqualityComparer comp) =>
            obj is not null &&
            this._timelineEventIdx == obj._timelineEventIdx &&
            this._batchId == obj._batchId &&
            this._numRevisions == obj._numRevisions &&
            this._description.Equals(obj._description, comp) &&
            this._simulationPartition.Equals(obj._simulationPartition, comp) &&
            this._targetFinishStats.Equals(obj._targetFinishStats, comp) &&
            this._pushPullSummary.Equals((object)obj._pushPullSummary, comp);

        /// <summary>
        /// Type test first: null or another type gives false instead of an exception.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) =>
            (obj is ScheduleRevisedEventProps revisedEventProps) &&
            this.Equals(revisedEventProps, comp);

        /// <summary>
        /// This is the IEquatable path used by EqualityComparer&lt;T&gt;.Default. Nested fields use
        /// their own typed Equals.
        /// </summary>
        public bool Equals(ScheduleRevisedEventProps obj) =>
            obj is not null &&
            this._timelineEventIdx == obj._timelineEventIdx &&
            this._batchId == obj._batchId &&
            this._numRevisions == obj._numRevisions &&
            this._description.Equals(obj._description) &&
            this._simulationPartition.Equals(obj._simulationPartition) &&
            this._targetFinishStats.Equals(obj._targetFinishStats) &&
            this._pushPullSummary.Equals(obj._pushPullSummary);

        /// <summary>
        /// Returns false for anything that is not a ScheduleRevisedEventProps, including a
        /// ProgressIntervalProps with matching values.
        /// </summary>
        public override bool Equals(object obj) =>
            (obj is ScheduleRevisedEventProps revisedEventProps) &&
            this.Equals(revisedEventProps);
    }
}
