/*
 * Holds eight values as one immutable record, set once by the constructor and read through
 * get-only properties. Equality, hashing and ordering are structural: every method here walks all
 * eight fields and delegates to each nested value's own Equals, GetHashCode or CompareTo. Ordering
 * is lexicographic in declaration order, from timelineEventIdx to pushPullSummary, so earlier
 * fields dominate. The comparer-taking overloads pass the caller's comparer down to the nested
 * fields, while the plain overloads use the generic F# comparer or each field's default equality.
 * ToString prints the whole record through F# structured formatting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using static Da.Simulation;

namespace Da
{
    /// <summary>
    /// The RecordType mapping lets F# reflection and printing treat this class as a record. Within
    /// this file the fields are written only in the constructor.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class ImproperProgressActualsProps : IEquatable<ImproperProgressActualsProps>, IStructuralEquatable, IComparable<ImproperProgressActualsProps>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backing fields are hidden from the debugger so that only the public properties show.
        /// Being internal, they are read directly by the comparison and equality code below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _timelineEventIdx;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _periodId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IrregularActualsPhase _phase;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _numActuals;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TimelineNodeDescription _description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SimulationEventPartition _simulationPartition;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TargetFinishStats _targetFinishStats;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Da.Shared.PushPullSummary _pushPullSummary;

        /// <summary>
        /// The number in each Field mapping is the field's position in the record, 0 to 7, and it
        /// matches the order used by CompareTo.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int timelineEventIdx
        {
            [DebuggerNonUserCode]
            get
            {
                return _timelineEventIdx;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int periodId
        {
            [DebuggerNonUserCode]
            get
            {
                return _periodId;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public IrregularActualsPhase phase
        {
            [DebuggerNonUserCode]
            get
            {
                return _phase;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int numActuals
        {
            [DebuggerNonUserCode]
            get
            {
                return _numActuals;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public TimelineNodeDescription description
        {
            [DebuggerNonUserCode]
            get
            {
                return _description;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public SimulationEventPartition simulationPartition
        {
            [DebuggerNonUserCode]
            get
            {
                return _simulationPartition;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public TargetFinishStats targetFinishStats
        {
            [DebuggerNonUserCode]
            get
            {
                return _targetFinishStats;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public Da.Shared.PushPullSummary pushPullSummary
        {
            [DebuggerNonUserCode]
            get
            {
                return _pushPullSummary;
            }
        }

        /// <summary>
        /// Keeps every field and property of this type from being trimmed, so reflection-based code
        /// such as the %+A formatting can still find them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ImproperProgressActualsProps))]
        public ImproperProgressActualsProps(int timelineEventIdx, int periodId, IrregularActualsPhase phase, int numActuals, TimelineNodeDescription description, SimulationEventPartition simulationPartition, TargetFinishStats targetFinishStats, Da.Shared.PushPullSummary pushPullSummary)
        {
            _timelineEventIdx = timelineEventIdx;
            _periodId = periodId;
            _phase = phase;
            _numActuals = numActuals;
            _description = description;
            _simulationPartition = simulationPartition;
            _targetFinishStats = targetFinishStats;
            _pushPullSummary = pushPullSummary;
        }

        public override string ToString()
        {
            // A new formatter is built on each call, and %+A prints the record with its field
            // names.
            FSharpFunc<ImproperProgressActualsProps, string> format = ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ImproperProgressActualsProps, string>>(new PrintfFormat<FSharpFunc<ImproperProgressActualsProps, string>, Unit, string, string, ImproperProgressActualsProps>("%+A"));
            return format.Invoke(this);
        }

        public int CompareTo(ImproperProgressActualsProps obj)
        {
            // A null argument sorts before any instance, so a non-null record compared with null
            // returns 1.
            if (obj == null)
            {
                return 1;
            }

            // The generic comparer is handed to the nested fields so that they compare
            // structurally rather than by reference.
            IComparer comparer = LanguagePrimitives.GenericComparer;
            // (a > b) - (a < b) yields -1, 0 or 1 without subtracting the values, so extreme ints
            // cannot overflow. For example, 3 against 7 gives 0 - 1 = -1.
            int result = ((_timelineEventIdx > obj._timelineEventIdx) ? 1 : 0) - ((_timelineEventIdx < obj._timelineEventIdx) ? 1 : 0);
            if (result != 0)
            {
                return result;
            }

            result = ((_periodId > obj._periodId) ? 1 : 0) - ((_periodId < obj._periodId) ? 1 : 0);
            if (result != 0)
            {
                return result;
            }

            // The phase is reached only when both ints above tie. For example, with equal
            // timelineEventIdx and periodId, the phase alone decides the order.
            result = _phase.CompareTo((object)obj._phase, comparer);
            if (result != 0)
            {
                return result;
            }

            result = ((_numActuals > obj._numActuals) ? 1 : 0) - ((_numActuals < obj._numActuals) ? 1 : 0);
            if (result != 0)
            {
                return result;
            }

            result = _description.CompareTo((object)obj._description, comparer);
            if (result != 0)
            {
                return result;
            }

            result = _simulationPartition.CompareTo((object)obj._simulationPartition, comparer);
            if (result != 0)
            {
                return result;
            }

            result = _targetFinishStats.CompareTo((object)obj._targetFinishStats, comparer);
            if (result != 0)
            {
                return result;
            }

            // This is the last field, so its result is returned as is, and 0 here means all eight
            // fields compared equal.
            return _pushPullSummary.CompareTo((object)obj._pushPullSummary, comparer);
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for an object of another type. A null passes
            // the cast and then gets 1 from the typed overload.
            return CompareTo((ImproperProgressActualsProps)obj);
        }

        /// <summary>
        /// Uses the same field order as the typed overload, but nested fields use the caller's
        /// comparer instead of the generic one.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // A non-matching type throws at this cast, and null falls through to the check below.
            ImproperProgressActualsProps other = (ImproperProgressActualsProps)obj;
            if (other == null)
            {
                return 1;
            }

            int result = ((_timelineEventIdx > other._timelineEventIdx) ? 1 : 0) - ((_timelineEventIdx < other._timelineEventIdx) ? 1 : 0);
            if (result != 0)
            {
                return result;
            }

            result = ((_periodId > other._periodId) ? 1 : 0) - ((_periodId < other._periodId) ? 1 : 0);
            if (result != 0)
            {
                return result;
            }

            result = _phase.CompareTo((object)other._phase, comp);
            if (result != 0)
            {
                return result;
            }

            result = ((_numActuals > other._numActuals) ? 1 : 0) - ((_numActuals < other._numActuals) ? 1 : 0);
            if (result != 0)
            {
                return result;
            }

            result = _description.CompareTo((object)other._description, comp);
            if (result != 0)
            {
                return result;
            }

            result = _simulationPartition.CompareTo((object)other._simulationPartition, comp);
            if (result != 0)
            {
                return result;
            }

            result = _targetFinishStats.CompareTo((object)other._targetFinishStats, comp);
            if (result != 0)
            {
                return result;
            }

            return _pushPullSummary.CompareTo((object)other._pushPullSummary, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Starts from 0 and folds the fields in reverse order, last field first. Each step
            // adds a fixed constant, the field's hash and two shifts of the running hash, so
            // swapping two field values usually changes the result.
            int hash = 0;
            hash = -1640531527 + (_pushPullSummary.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_targetFinishStats.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_simulationPartition.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_description.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            // Int fields are added directly as their own hash, with no call to GetHashCode.
            hash = -1640531527 + (_numActuals + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_phase.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_periodId + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_timelineEventIdx + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public sealed override int GetHashCode()
        {
            // Delegates to the comparer overload with F#'s generic equality comparer, so both hash
            // paths give the same number.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Null is never equal. The &amp;&amp; chain stops at the first field that differs,
        /// checking cheap int fields before nested values.
        /// </summary>
        public bool Equals(ImproperProgressActualsProps obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            // The fields are checked in the same order as CompareTo. Nested values receive the
            // caller's comparer, and pushPullSummary is passed as object to reach its
            // comparer-taking Equals.
            return _timelineEventIdx == obj._timelineEventIdx
                && _periodId == obj._periodId
                && _phase.Equals(obj._phase, comp)
                && _numActuals == obj._numActuals
                && _description.Equals(obj._description, comp)
                && _simulationPartition.Equals(obj._simulationPartition, comp)
                && _targetFinishStats.Equals(obj._targetFinishStats, comp)
                && _pushPullSummary.Equals((object)obj._pushPullSummary, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // The type pattern rejects both null and objects of other types, and returns false for
            // them instead of throwing.
            if (obj is ImproperProgressActualsProps other)
            {
                return Equals(other, comp);
            }

            return false;
        }

        /// <summary>
        /// Unlike the comparer overload, each nested field uses its own default Equals here.
        /// </summary>
        public bool Equals(ImproperProgressActualsProps obj)
        {
            if (obj == null)
            {
                return false;
            }

            return _timelineEventIdx == obj._timelineEventIdx
                && _periodId == obj._periodId
                && _phase.Equals(obj._phase)
                && _numActuals == obj._numActuals
                && _description.Equals(obj._description)
                && _simulationPartition.Equals(obj._simulationPartition)
                && _targetFinishStats.Equals(obj._targetFinishStats)
                && _pushPullSummary.Equals(obj._pushPullSummary);
        }

        /// <summary>
        /// Routes object equality through the typed Equals, so it agrees with it for every argument
        /// of this type.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is ImproperProgressActualsProps other)
            {
                return Equals(other);
            }

            return false;
        }
    }
}
