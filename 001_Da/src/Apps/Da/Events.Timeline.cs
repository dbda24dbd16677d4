/*
 * Defines immutable timeline records that compare by content: tree nodes with a type, a parent, a
 * sibling index and children; a per-period grouping of event nodes; and two small value pointers
 * that locate a node or an event inside a Timeline for a data date. Every type hashes and compares
 * all of its fields, so two separate instances with matching contents are equal. Hashes fold the
 * fields in reverse declaration order through the same add-and-shift step. Each Equals checks
 * fields in declaration order and stops at the first mismatch. TimelineNodePtr.Node is the one
 * member that reads back into a timeline, resolving a node by id on each access.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using UtilFs.Collections;

namespace Da
{
    /// <summary>
    /// Immutable node of a timeline tree that links both up through parentNode and down through
    /// childNodes. The constructor stores the values as given and does not check that the parent,
    /// the child list and siblingIndex agree with each other, so callers must build them
    /// consistently.
    /// </summary>
    [Serializable]
    public sealed class TimelineNode : IEquatable<TimelineNode?>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TimelineNodeType _nodeType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<TimelineNode> _parentNode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _siblingIndex;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IReadOnlyList<TimelineNode> _childNodes;
        public int id => _id;
        public TimelineNodeType nodeType => _nodeType;
        public FSharpValueOption<TimelineNode> parentNode => _parentNode;
        public int siblingIndex => _siblingIndex;
        public IReadOnlyList<TimelineNode> childNodes => _childNodes;
        /// <summary>
        /// Tells the trimmer to keep every field and property of this type, which reflection-based
        /// consumers such as the "%+A" formatting in ToString rely on.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNode))]
        public TimelineNode(int id, TimelineNodeType nodeType, FSharpValueOption<TimelineNode> parentNode, int siblingIndex, IReadOnlyList<TimelineNode> childNodes)
            => (_id, _nodeType, _parentNode, _siblingIndex, _childNodes) = (id, nodeType, parentNode, siblingIndex, childNodes);
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<TimelineNode, string>, Unit, string, string, TimelineNode>("%+A")).Invoke(this);
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this is TimelineNode _unique_this)
            {
                int num = 0;
                // Each step sets num to the constant plus the field's hash plus num shifted left 6
                // plus num shifted right 2, wrapping on int overflow. With num at 0, the first
                // step is just the constant plus the child list hash. Shifting before each
                // addition makes the result depend on field order, which here is childNodes,
                // siblingIndex, parentNode, nodeType, id.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _unique_this._childNodes) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (_unique_this._siblingIndex + ((num << 6) + (num >> 2)));
                num = -1640531527 + (_unique_this._parentNode.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (_unique_this._nodeType.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (_unique_this._id + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }
        [CompilerGenerated]
        [ExcludeFromCodeCoverage]
        [DebuggerHidden]
        public sealed override int GetHashCode()
        {
            // Uses F#'s generic equality comparer, so this hash agrees with the comparer-free
            // Equals below for equal nodes.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        [CompilerGenerated]
        [ExcludeFromCodeCoverage]
        [DebuggerHidden]
        public bool Equals(TimelineNode obj, IEqualityComparer comp)
        {
            if (this is TimelineNode _unique_this)
            {
                if (obj is TimelineNode _unique_obj)
                {
                    if (_unique_this._id == _unique_obj._id)
                    {
                        if (_unique_this._nodeType.Equals(_unique_obj._nodeType, comp))
                        {
                            return _unique_this._parentNode.Equals((object)_unique_obj._parentNode, comp) ? _unique_this._siblingIndex == _unique_obj._siblingIndex ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _unique_this._childNodes, _unique_obj._childNodes) : false : false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj is null;
        }
        [CompilerGenerated]
        [DebuggerHidden]
        public bool Equals(object? obj, IEqualityComparer comp)
        {
            // Any argument that is not a TimelineNode, null included, returns false instead of
            // throwing.
            if (obj is TimelineNode _unique_obj)
            {
                return Equals(_unique_obj, comp);
            }
            return false;
        }
        /// <summary>
        /// Reads the summary from whichever node-type case carries one; each of the six listed
        /// cases holds an item with its own pushPullSummary. Any other case yields
        /// PushPullSummaryModule.empty, so callers always get a value. A new case that carries a
        /// summary must be added here, or it will report empty.
        /// </summary>
        public Shared.PushPullSummary PushPullSummary
            => _nodeType switch
            {
                TimelineNodeType.TimelinePeriod x => x.item.pushPullSummary,
                TimelineNodeType.ProgressInterval x => x.item.pushPullSummary,
                TimelineNodeType.ScheduleRevisedEvent x => x.item.pushPullSummary,
                TimelineNodeType.EngineEvent x => x.item.pushPullSummary,
                TimelineNodeType.ImproperProgressActualsEvent x => x.item.pushPullSummary,
                TimelineNodeType.DurationAdjustmentsEvent x => x.item.pushPullSummary,
                _ => Shared.PushPullSummaryModule.empty
            };
        /// <summary>
        /// Uses the same field order as the comparer overload. parentNode and childNodes go through
        /// F#'s equivalence-relation equality, which treats NaN as equal to itself so that the
        /// comparison stays reflexive.
        /// </summary>
        public bool Equals(TimelineNode? obj)
        {
            if (this is TimelineNode _unique_this)
            {
                if (obj is TimelineNode _unique_obj)
                {
                    if (_unique_this._id == _unique_obj._id)
                    {
                        if (_unique_this._nodeType.Equals(_unique_obj._nodeType))
                        {
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_unique_this._parentNode, _unique_obj._parentNode) ? _unique_this._siblingIndex == _unique_obj._siblingIndex ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_unique_this._childNodes, _unique_obj._childNodes) : false : false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj is null;
        }
        [CompilerGenerated]
        [DebuggerHidden]
        public sealed override bool Equals(object? obj)
        {
            if (obj is TimelineNode _unique_obj)
            {
                return Equals(_unique_obj);
            }
            return false;
        }
    }
    /// <summary>
    /// Holds the event nodes of one period five ways: all of them in a typed index array, plus four
    /// arrays named instants, progress, revision and engine. The constructor assigns the array
    /// references as given, so later writes into those arrays change what this value compares and
    /// hashes as.
    /// </summary>
    [Serializable]
    public sealed class PeriodTimelineEventNodes : IEquatable<PeriodTimelineEventNodes?>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TypedIndexArray<TimelineNode> _all;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TimelineNode[] _instants;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TimelineNode[] _progress;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TimelineNode[] _revision;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TimelineNode[] _engine;
        public TypedIndexArray<TimelineNode> all => _all;
        public TimelineNode[] instants => _instants;
        public TimelineNode[] progress => _progress;
        public TimelineNode[] revision => _revision;
        public TimelineNode[] engine => _engine;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PeriodTimelineEventNodes))]
        public PeriodTimelineEventNodes(TypedIndexArray<TimelineNode> all, TimelineNode[] instants, TimelineNode[] progress, TimelineNode[] revision, TimelineNode[] engine)
            => (_all, _instants, _progress, _revision, _engine) = (all, instants, progress, revision, engine);
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PeriodTimelineEventNodes, string>, Unit, string, string, PeriodTimelineEventNodes>("%+A")).Invoke(this);
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this is PeriodTimelineEventNodes _unique_this)
            {
                int num = 0;
                // F#'s generic hashing looks at array contents rather than at array identity, so
                // two instances holding distinct but equal arrays hash alike. The fold order is
                // engine, revision, progress, instants, all.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _unique_this._engine) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _unique_this._revision) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _unique_this._progress) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _unique_this._instants) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _unique_this._all) + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }
        [CompilerGenerated]
        [ExcludeFromCodeCoverage]
        [DebuggerHidden]
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        [CompilerGenerated]
        [ExcludeFromCodeCoverage]
        [DebuggerHidden]
        public bool Equals(PeriodTimelineEventNodes obj, IEqualityComparer comp)
        {
            if (this is PeriodTimelineEventNodes _unique_this)
            {
                if (obj is PeriodTimelineEventNodes _unique_obj)
                {
                    // Compares all first, then instants, progress, revision and engine, each by
                    // contents through comp; the first false ends the chain.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _unique_this._all, _unique_obj._all) ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _unique_this._instants, _unique_obj._instants) ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _unique_this._progress, _unique_obj._progress) ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _unique_this._revision, _unique_obj._revision) ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _unique_this._engine, _unique_obj._engine) : false : false : false : false;
                }
                return false;
            }
            return obj is null;
        }
        [CompilerGenerated]
        [DebuggerHidden]
        public bool Equals(object? obj, IEqualityComparer comp)
        {
            if (obj is PeriodTimelineEventNodes _unique_obj)
            {
                return Equals(_unique_obj, comp);
            }
            return false;
        }
        public bool Equals(PeriodTimelineEventNodes? obj)
        {
            if (this is PeriodTimelineEventNodes _unique_this)
            {
                // Same order as the comparer overload, using F#'s equivalence-relation equality on
                // each array. A null obj yields false.
                return obj is PeriodTimelineEventNodes _unique_obj ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_unique_this._all, _unique_obj._all) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_unique_this._instants, _unique_obj._instants) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_unique_this._progress, _unique_obj._progress) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_unique_this._revision, _unique_obj._revision) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_unique_this._engine, _unique_obj._engine) : false : false : false : false : false;
            }
            return obj is null;
        }
        [CompilerGenerated]
        [DebuggerHidden]
        public sealed override bool Equals(object? obj)
        {
            if (obj is PeriodTimelineEventNodes _unique_obj)
            {
                return Equals(_unique_obj);
            }
            return false;
        }
    }
    /// <summary>
    /// Value handle to one node: the owning timeline, the node's id and a data date. It stores no
    /// node reference, so Node looks the node up again on each access.
    /// </summary>
    [Serializable]
    [Struct()]
    public readonly struct TimelineNodePtr : IEquatable<TimelineNodePtr>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Timeline _timeline;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _nodeId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _dataDate;
        public Timeline timeline => _timeline;
        public int nodeId => _nodeId;
        public int dataDate => _dataDate;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodePtr))]
        public TimelineNodePtr(Timeline timeline, int nodeId, int dataDate)
            => (_timeline, _nodeId, _dataDate) = (timeline, nodeId, dataDate);
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<TimelineNodePtr, string>, Unit, string, string, TimelineNodePtr>("%+A")).Invoke(this);
        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            // For example, with dataDate 5 the first step gives -1640531527 + 5 = -1640531522. The
            // next step adds nodeId, the constant and that value shifted left 6 and right 2, where
            // the right shift is arithmetic and keeps the sign.
            num = -1640531527 + (_dataDate + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_nodeId + ((num << 6) + (num >> 2)));
            // The timeline is hashed through comp, so its contribution is whatever hash Timeline's
            // own equality defines.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _timeline) + ((num << 6) + (num >> 2)));
            return num;
        }
        [CompilerGenerated]
        [ExcludeFromCodeCoverage]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        [CompilerGenerated]
        [ExcludeFromCodeCoverage]
        [DebuggerHidden]
        public bool Equals(TimelineNodePtr obj, IEqualityComparer comp)
        {
            // The timeline is compared first through comp, and nodeId and dataDate only if the
            // timelines match. Two pointers with the same id but different data dates are unequal.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _timeline, obj._timeline) ? _nodeId == obj._nodeId ? _dataDate == obj._dataDate : false : false;
        }
        [CompilerGenerated]
        [DebuggerHidden]
        public bool Equals(object? obj, IEqualityComparer comp)
        {
            if (obj is TimelineNodePtr _unique_obj)
            {
                return Equals(_unique_obj, comp);
            }
            return false;
        }
        /// <summary>
        /// Uses nodeId directly as the position in the timeline's nodesLookup raw array and returns
        /// the node found there as is. dataDate plays no part in the lookup.
        /// </summary>
        public TimelineNode Node => _timeline.nodesLookup.rawArrayUnsafe[_nodeId];
        public bool Equals(TimelineNodePtr obj)
        {
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_timeline, obj._timeline) ? _nodeId == obj._nodeId ? _dataDate == obj._dataDate : false : false;
        }
        [CompilerGenerated]
        [DebuggerHidden]
        public override bool Equals(object? obj)
        {
            // A boxed TimelineNodePtr is unboxed into a copy before comparing; null or any other
            // type gives false.
            if (obj is TimelineNodePtr)
            {
                return Equals((TimelineNodePtr)obj);
            }
            return false;
        }
    }
    /// <summary>
    /// Value handle to one event, addressed by period and eventIdx rather than by a node id, plus
    /// the owning timeline and a data date.
    /// </summary>
    [Serializable]
    [Struct()]
    public readonly struct TimelineEventPtr : IEquatable<TimelineEventPtr>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Timeline _timeline;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _period;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _eventIdx;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _dataDate;
        public Timeline timeline => _timeline;
        public int period => _period;
        public int eventIdx => _eventIdx;
        public int dataDate => _dataDate;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineEventPtr))]
        public TimelineEventPtr(Timeline timeline, int period, int eventIdx, int dataDate)
            => (_timeline, _period, _eventIdx, _dataDate) = (timeline, period, eventIdx, dataDate);
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<TimelineEventPtr, string>, Unit, string, string, TimelineEventPtr>("%+A")).Invoke(this);
        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            // Same mixing as TimelineNodePtr with one more int, folded as dataDate, eventIdx,
            // period, then timeline. Because each step shifts the running total before adding,
            // swapping the period and eventIdx values generally changes the hash.
            num = -1640531527 + (_dataDate + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_eventIdx + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_period + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _timeline) + ((num << 6) + (num >> 2)));
            return num;
        }
        [CompilerGenerated]
        [ExcludeFromCodeCoverage]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        [CompilerGenerated]
        [ExcludeFromCodeCoverage]
        [DebuggerHidden]
        public bool Equals(TimelineEventPtr obj, IEqualityComparer comp)
        {
            // All four parts must match, so the same eventIdx under a different period, or at a
            // different data date, compares unequal.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _timeline, obj._timeline) ? _period == obj._period ? _eventIdx == obj._eventIdx ? _dataDate == obj._dataDate : false : false : false;
        }
        [CompilerGenerated]
        [DebuggerHidden]
        public bool Equals(object? obj, IEqualityComparer comp)
        {
            if (obj is TimelineEventPtr _unique_obj)
            {
                return Equals(_unique_obj, comp);
            }
            return false;
        }
        public bool Equals(TimelineEventPtr obj)
        {
            // Same checks as the comparer overload, but the timelines are compared with F#'s
            // equivalence-relation equality.
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_timeline, obj._timeline) ? _period == obj._period ? _eventIdx == obj._eventIdx ? _dataDate == obj._dataDate : false : false : false;
        }
        [CompilerGenerated]
        [DebuggerHidden]
        public override bool Equals(object? obj)
        {
            // A boxed TimelineEventPtr is unboxed into a copy; null or any other type gives false.
            if (obj is TimelineEventPtr)
            {
                return Equals((TimelineEventPtr)obj);
            }
            return false;
        }
    }
}
