/*
 * Answers time-range and navigation queries over a tree of timeline nodes that is split into
 * periods. The per-node accessors switch on the node's type tag. Tags 0–6 read their own item,
 * while tags 7–11 defer to their parent and loop upward until they reach a node that has its own
 * data. Period lookups first find the period root containing an instant. They then search that
 * period's event arrays or root children, and look into the neighbouring period when the instant
 * sits on a boundary. Progress-interval lookups share the static progressEventNodesBuf: the public
 * entry point clears it, the binary search fills it, and the entry point copies it out. The
 * traversal iterators walk nodes in display order, forward or backward, and consult the list box's
 * expanded state so that collapsed subtrees are skipped; the "visible selectable" queries filter
 * those walks.
 */
namespace Da;

using Controls;
using System;
using System.Collections.Generic;
using System.Linq;

public static partial class TimelineModule
{
    /// <summary>
    /// Returns the target finish stats of node, or of the nearest ancestor whose type carries its
    /// own item.
    /// </summary>
    public static TargetFinishStats getTargetFinishStats(TimelineNode node)
    {
        // The loop repeats only after node has been replaced by its parent in the tag 7–11 branch;
        // every other branch returns or throws.
        while (true)
        {
            // The Tag picks the union case, and each case below casts to the matching case type to
            // reach its item.
            var t = node.nodeType;
            switch (t.Tag)
            {
                case 0:
                    {
                        var item = ((TimelineNodeType.TimelinePeriod)t).item;
                        return item.targetFinishStats;
                    }
                case 1:
                    {
                        var item = ((TimelineNodeType.TimelineInstant)t).item;
                        return item.targetFinishStats;
                    }
                case 2:
                    {
                        var item = ((TimelineNodeType.ProgressInterval)t).item;
                        return item.targetFinishStats;
                    }
                case 3:
                    {
                        var item = ((TimelineNodeType.ScheduleRevisedEvent)t).item;
                        return item.targetFinishStats;
                    }
                case 4:
                    {
                        var item = ((TimelineNodeType.EngineEvent)t).item;
                        return item.targetFinishStats;
                    }
                case 5:
                    {
                        var item = ((TimelineNodeType.ImproperProgressActualsEvent)t).item;
                        return item.targetFinishStats;
                    }
                case 6:
                    {
                        var item = ((TimelineNodeType.DurationAdjustmentsEvent)t).item;
                        return item.targetFinishStats;
                    }
                // Tags 7 to 11 hold no stats of their own, so the lookup is retried on the parent;
                // break leaves the switch, not the while loop.
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                    // parentの方の処理を繰り返す
                    var x = node.parentNode;
                    // Tag 1 on parentNode marks a present parent; a node of these kinds with no
                    // parent throws, as does any tag outside 0–11.
                    if (x.Tag == 1)
                    {
                        node = x.Item;
                        break;
                    }
                    else
                        throw new Exception("impossible");
                default:
                    throw new Exception("impossible");
            }
        }
    }

    /// <summary>
    /// True when instant falls within the node's simulation partition, with both ends included; an
    /// instant node matches only its own instant. For a partition [10, 20], instants 10, 15 and 20
    /// give true and 21 gives false.
    /// </summary>
    public static bool containsInstantInclusive(int instant, TimelineNode node)
    {
        while (true)
        {
            var t = node.nodeType;
            switch (t.Tag)
            {
                case 0:
                    {
                        var item = ((TimelineNodeType.TimelinePeriod)t).item;
                        var x = item.simulationPartition;
                        if (x.start <= instant)
                            return instant <= x.finish;
                        else
                            return false;
                    }
                case 1:
                    {
                        var item = ((TimelineNodeType.TimelineInstant)t).item;
                        return item.instant == instant;
                    }
                case 2:
                    {
                        var item = ((TimelineNodeType.ProgressInterval)t).item;
                        var x = item.simulationPartition;
                        if (x.start <= instant)
                            return instant <= x.finish;
                        else
                            return false;
                    }
                case 3:
                    {
                        var item = ((TimelineNodeType.ScheduleRevisedEvent)t).item;
                        var x = item.simulationPartition;
                        if (x.start <= instant)
                            return instant <= x.finish;
                        else
                            return false;
                    }
                case 4:
                    {
                        var item = ((TimelineNodeType.EngineEvent)t).item;
                        var x = item.simulationPartition;
                        if (x.start <= instant)
                            return instant <= x.finish;
                        else
                            return false;
                    }
                case 5:
                    {
                        var item = ((TimelineNodeType.ImproperProgressActualsEvent)t).item;
                        var x = item.simulationPartition;
                        if (x.start <= instant)
                            return instant <= x.finish;
                        else
                            return false;
                    }
                case 6:
                    {
                        var item = ((TimelineNodeType.DurationAdjustmentsEvent)t).item;
                        var x = item.simulationPartition;
                        if (x.start <= instant)
                            return instant <= x.finish;
                        else
                            return false;
                    }
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                    // parentの方の処理を繰り返す
                    var p = node.parentNode;
                    if (p.Tag == 1)
                    {
                        node = p.Item;
                        break;
                    }
                    else
                        throw new Exception("impossible");
                default:
                    throw new Exception("impossible");
            }
        }
    }

    /// <summary>
    /// Same test as containsInstantInclusive but with both ends excluded: for [10, 20] only 11 to
    /// 19 give true. An instant node (tag 1) always gives false because it has no interior.
    /// </summary>
    public static bool containsInstantExclusive(int instant, TimelineNode node)
    {
        while (true)
        {
            var t = node.nodeType;
            switch (t.Tag)
            {
                case 0:
                    {
                        var item = ((TimelineNodeType.TimelinePeriod)t).item;
                        var x = item.simulationPartition;
                        if (x.start < instant)
                            return instant < x.finish;
                        else
                            return false;
                    }
                case 1:
                    return false;
                case 2:
                    {
                        var item = ((TimelineNodeType.ProgressInterval)t).item;
                        var x = item.simulationPartition;
                        if (x.start < instant)
                            return instant < x.finish;
                        else
                            return false;
                    }
                case 3:
                    {
                        var item = ((TimelineNodeType.ScheduleRevisedEvent)t).item;
                        var x = item.simulationPartition;
                        if (x.start < instant)
                            return instant < x.finish;
                        else
                            return false;
                    }
                case 4:
                    {
                        var item = ((TimelineNodeType.EngineEvent)t).item;
                        var x = item.simulationPartition;
                        if (x.start < instant)
                            return instant < x.finish;
                        else
                            return false;
                    }
                case 5:
                    {
                        var item = ((TimelineNodeType.ImproperProgressActualsEvent)t).item;
                        var x = item.simulationPartition;
                        if (x.start < instant)
                            return instant < x.finish;
                        else
                            return false;
                    }
                case 6:
                    {
                        var item = ((TimelineNodeType.DurationAdjustmentsEvent)t).item;
                        var x = item.simulationPartition;
                        if (x.start < instant)
                            return instant < x.finish;
                        else
                            return false;
                    }
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                    {
                        var p = node.parentNode;
                        if (p.Tag == 1)
                        {
                            node = p.Item;
                            break;
                        }
                        else
                            throw new Exception("impossible");
                    }
                default:
                    throw new Exception("impossible");
            }
        }
    }

    /// <summary>
    /// Start of the node's range: the partition start, or the instant itself for tag 1; tags 7–11
    /// report their nearest data-carrying ancestor's start.
    /// </summary>
    public static int getStartInstant(TimelineNode node)
    {
        while (true)
        {
            var t = node.nodeType;
            switch (t.Tag)
            {
                case 0:
                    {
                        var item = ((TimelineNodeType.TimelinePeriod)t).item;
                        return item.simulationPartition.start;
                    }
                case 1:
                    {
                        var item = ((TimelineNodeType.TimelineInstant)t).item;
                        return item.instant;
                    }
                case 2:
                    {
                        var item = ((TimelineNodeType.ProgressInterval)t).item;
                        return item.simulationPartition.start;
                    }
                case 3:
                    {
                        var item = ((TimelineNodeType.ScheduleRevisedEvent)t).item;
                        return item.simulationPartition.start;
                    }
                case 4:
                    {
                        var item = ((TimelineNodeType.EngineEvent)t).item;
                        return item.simulationPartition.start;
                    }
                case 5:
                    {
                        var item = ((TimelineNodeType.ImproperProgressActualsEvent)t).item;
                        return item.simulationPartition.start;
                    }
                case 6:
                    {
                        var item = ((TimelineNodeType.DurationAdjustmentsEvent)t).item;
                        return item.simulationPartition.start;
                    }
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                    {
                        var p = node.parentNode;
                        if (p.Tag == 1)
                        {
                            node = p.Item;
                            break;
                        }
                        else
                            throw new Exception("impossible");
                    }
                default:
                    throw new Exception("impossible");
            }
        }
    }

    /// <summary>
    /// Finish counterpart of getStartInstant; for an instant node, start and finish are the same
    /// value.
    /// </summary>
    public static int getFinishInstant(TimelineNode node)
    {
        while (true)
        {
            var t = node.nodeType;
            switch (t.Tag)
            {
                case 0:
                    {
                        var item = ((TimelineNodeType.TimelinePeriod)t).item;
                        return item.simulationPartition.finish;
                    }
                case 1:
                    {
                        var item = ((TimelineNodeType.TimelineInstant)t).item;
                        return item.instant;
                    }
                case 2:
                    {
                        var item = ((TimelineNodeType.ProgressInterval)t).item;
                        return item.simulationPartition.finish;
                    }
                case 3:
                    {
                        var item = ((TimelineNodeType.ScheduleRevisedEvent)t).item;
                        return item.simulationPartition.finish;
                    }
                case 4:
                    {
                        var item = ((TimelineNodeType.EngineEvent)t).item;
                        return item.simulationPartition.finish;
                    }
                case 5:
                    {
                        var item = ((TimelineNodeType.ImproperProgressActualsEvent)t).item;
                        return item.simulationPartition.finish;
                    }
                case 6:
                    {
                        var item = ((TimelineNodeType.DurationAdjustmentsEvent)t).item;
                        return item.simulationPartition.finish;
                    }
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                    {
                        var p = node.parentNode;
                        if (p.Tag == 1)
                        {
                            node = p.Item;
                            break;
                        }
                        else
                            throw new Exception("impossible");
                    }
                default:
                    throw new Exception("impossible");
            }
        }
    }

    /// <summary>
    /// Computed as finish minus start, so a partition [10, 20] has length 10 and an instant node
    /// has length 0; nothing checks that finish is not below start.
    /// </summary>
    public static int getLength(TimelineNode node)
    {
        while (true)
        {
            var t = node.nodeType;
            switch (t.Tag)
            {
                case 0:
                    {
                        var item = ((TimelineNodeType.TimelinePeriod)t).item;
                        var partition = item.simulationPartition;
                        return (partition.finish - partition.start);
                    }
                case 1:
                    return 0;
                case 2:
                    {
                        var item = ((TimelineNodeType.ProgressInterval)t).item;
                        var partition = item.simulationPartition;
                        return (partition.finish - partition.start);
                    }
                case 3:
                    {
                        var item = ((TimelineNodeType.ScheduleRevisedEvent)t).item;
                        var partition = item.simulationPartition;
                        return (partition.finish - partition.start);
                    }
                case 4:
                    {
                        var item = ((TimelineNodeType.EngineEvent)t).item;
                        var partition = item.simulationPartition;
                        return (partition.finish - partition.start);
                    }
                case 5:
                    {
                        var item = ((TimelineNodeType.ImproperProgressActualsEvent)t).item;
                        var partition = item.simulationPartition;
                        return (partition.finish - partition.start);
                    }
                case 6:
                    {
                        var item = ((TimelineNodeType.DurationAdjustmentsEvent)t).item;
                        var partition = item.simulationPartition;
                        return (partition.finish - partition.start);
                    }
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                    {
                        var p = node.parentNode;
                        if (p.Tag == 1)
                        {
                            node = p.Item;
                            break;
                        }
                        else
                            throw new Exception("impossible");
                    }
                default:
                    throw new Exception("impossible");
            }
        }
    }

    /// <summary>
    /// Shared scratch list. getProgressIntervalNodesIntersectingInstant clears it, and both
    /// collectProgressNodesIntersectingInstant and the boundary branch append to it. Its contents
    /// are copied out with ToArray, so the returned arrays do not alias it.
    /// </summary>
    internal static List<TimelineNode> progressEventNodesBuf { get; } = new List<TimelineNode>();

    /// <summary>
    /// Binary search over firstPeriodNodes between indexes low and high inclusive, ordered by start
    /// instant. On hitting a node that contains instant, it appends that node and up to two
    /// neighbours on each side that also contain instant to progressEventNodesBuf. It does not
    /// clear the buffer first.
    /// </summary>
    internal static void collectProgressNodesIntersectingInstant(int instant, TimelineNode[] firstPeriodNodes, int low, int high)
    {
        while (true)
        {
            // If the range is exhausted without a hit, this throws rather than returning nothing.
            if (low > high)
                throw new Exception("not found");
            // Example: nodes [0,10], [10,20], [20,30], instant 10, low 0, high 2. mid is 1, which
            // contains 10, so indexes -1 to 3 are tried. -1 and 3 are out of range and dropped by
            // TryItem, and [20,30] fails the filter, so nodes 0 and 1 are added in index order.
            var mid = (low + high) / 2;
            var node = firstPeriodNodes[mid];
            if (containsInstantInclusive(instant, node))
            {
                // Only the window mid−2..mid+2 is scanned, so matching nodes more than two places
                // away are not collected.
                for (int i = mid - 2; i <= mid + 2; ++i)
                {
                    // TryItem yields none for indexes outside the array, so the window needs no
                    // bounds clamping.
                    var x = UtilFs.Option.toValueOption(Microsoft.FSharp.Collections.ArrayModule.TryItem(i, firstPeriodNodes));
                    var found = Microsoft.FSharp.Core.ValueOption.Filter<TimelineNode>(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, bool>.FromConverter(candidate => containsInstantInclusive(instant, candidate)), x);
                    // Tag 0 is ValueNone: either the index was out of range or the node does not
                    // contain instant.
                    if (found.Tag == 0)
                        continue;
                    progressEventNodesBuf.Add(found.Item);
                }
                return;
            }
            // Here instant lies before mid's start, so the search moves to the lower half. The
            // reassignments leave every variable except high unchanged, and high becomes mid − 1.
            if (instant < getStartInstant(node))
            {
                var start = instant;
                var nodes = firstPeriodNodes;
                var finish = low;
                high = mid - 1;
                low = finish;
                firstPeriodNodes = nodes;
                instant = start;
                continue;
            }
            // Otherwise instant is at or past mid's start without being contained, so the search
            // continues in the upper half with low = mid + 1.
            var start_ = instant;
            var nodes_ = firstPeriodNodes;
            var finish_ = high;
            high = finish_;
            low = (mid + 1);
            firstPeriodNodes = nodes_;
            instant = start_;
            continue;
        }
    }

    /// <summary>
    /// Returns the progress nodes whose ranges include instant at both ends, taken from the first
    /// period whose root contains it. Throws if no period root contains the instant.
    /// </summary>
    public static TimelineNode[] getProgressIntervalNodesIntersectingInstant(int instant, Timeline timeline)
    {
        // TryFindIndex picks the first matching period, so an instant on a boundary shared by two
        // periods resolves to the earlier one; a null option means no period matched.
        var periodIndex = Microsoft.FSharp.Collections.ArrayModule.TryFindIndex<TimelineNode>(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, bool>.FromConverter(root => containsInstantInclusive(instant, root)), timeline.periodRoots.rawArrayUnsafe);
        if (periodIndex != null)
        {
            var i = periodIndex.Value;
            // Clearing here keeps the results of earlier calls out of this one.
            progressEventNodesBuf.Clear();
            var periodRoot = timeline.periodRoots.rawArrayUnsafe[i];
            var firstPeriodNodes = timeline.timelineEventNodesByPeriod.rawArrayUnsafe[i].progress;
            // At a period's finish the instant can also be the next period's start, and the binary
            // search covers only one period. So this case checks the ends of both arrays directly.
            if (instant == getFinishInstant(periodRoot))
            {
                // Tries the last two nodes of this period, which are the ones that can end at its
                // finish; with fewer than two nodes, the negative index is skipped by TryItem.
                for (int j = firstPeriodNodes.Length - 2; j < firstPeriodNodes.Length; ++j)
                {
                    var x = UtilFs.Option.toValueOption(Microsoft.FSharp.Collections.ArrayModule.TryItem(j, firstPeriodNodes));
                    var found = Microsoft.FSharp.Core.ValueOption.Filter<TimelineNode>(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, bool>.FromConverter(candidate => containsInstantInclusive(instant, candidate)), x);
                    if (found.Tag == 0)
                        continue;
                    progressEventNodesBuf.Add(found.Item);
                }
                // The first two progress nodes of the next period are tried only when a following
                // period exists.
                if (i < timeline.periodRoots.rawArrayUnsafe.Length - 1)
                {
                    var firstPeriodNodes_ = timeline.timelineEventNodesByPeriod.rawArrayUnsafe[i + 1].progress;
                    for (int k = 0; k < 2; ++k)
                    {
                        var x = UtilFs.Option.toValueOption(Microsoft.FSharp.Collections.ArrayModule.TryItem(k, firstPeriodNodes_));
                        var found = Microsoft.FSharp.Core.ValueOption.Filter<TimelineNode>(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, bool>.FromConverter(candidate => containsInstantInclusive(instant, candidate)), x);
                        if (found.Tag == 0)
                            continue;
                        progressEventNodesBuf.Add(found.Item);
                    }
                }
            }
            else
            {
                // For an interior instant, the whole progress array of this period is searched;
                // this throws "not found" if no node contains instant.
                var _end = firstPeriodNodes.Length - 1;
                var _start = 0;
                collectProgressNodesIntersectingInstant(instant, firstPeriodNodes, _start, _end);
            }
            // Results keep their append order, with this period's nodes before the next period's.
            return progressEventNodesBuf.ToArray();
        }
        throw new Exception("instant does not appear in timeline");
    }

    /// <summary>
    /// Searches only the revision array of period periodId for the first node whose synthetic batch
    /// id is present and equals batchId, returning ValueNone if none matches. periodId is used
    /// directly as an array index, so an out-of-range value throws.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpValueOption<TimelineNode> getScheduleRevisedEventNodeWithSyntheticBatchId(int periodId, int batchId, Timeline timeline)
    {
        return UtilFs.Option.toValueOption(Microsoft.FSharp.Collections.ArrayModule.TryFind(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, bool>.FromConverter(node =>
        {
            Microsoft.FSharp.Core.FSharpValueOption<int> match_element = node.tryGetSyntheticBatchId();
            // Tag 1 marks a present id; nodes without one never match.
            if (match_element.Tag == 1)
                return match_element.Value == batchId;
            return false;
        }), timeline.timelineEventNodesByPeriod.rawArrayUnsafe[periodId].revision));
    }

    /// <summary>
    /// Looks among the first containing period's root children for a node that starts exactly at
    /// instant and runs past it. Failing that, it takes a zero-length node at instant from the next
    /// period's root children. Throws if no period contains instant.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpValueOption<TimelineNode> getFirstScheduleRevisedEventNodeAtInstant(int instant, Timeline timeline)
    {
        var periodIndex = Microsoft.FSharp.Collections.ArrayModule.TryFindIndex<TimelineNode>(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, bool>.FromConverter(root => containsInstantInclusive(instant, root)), timeline.periodRoots.rawArrayUnsafe);
        if (periodIndex != null)
        {
            var i = periodIndex.Value;
            Microsoft.FSharp.Core.FSharpOption<TimelineNode> matchInPeriod = Microsoft.FSharp.Collections.SeqModule.TryFind<TimelineNode>(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, bool>.FromConverter(node =>
            {
                // Requires a positive-length range that begins at instant; zero-length nodes in
                // this period are not matched here.
                if ((TimelineModule.getStartInstant(node) == instant) && (TimelineModule.getFinishInstant(node) > instant))
                    return true;
                return false;
            }), timeline.periodRoots.rawArrayUnsafe[i].childNodes);
            Microsoft.FSharp.Core.FSharpOption<TimelineNode> matchInNextPeriod;
            // The next period is checked only if it exists; otherwise its option stays null, which
            // is F# None.
            if ((i + 1) < timeline.periodRoots.rawArrayUnsafe.Length)
            {
                var x = timeline.periodRoots;
                var i_ = i + 1;
                var x_ = x.rawArrayUnsafe[i_].childNodes;
                matchInNextPeriod = Microsoft.FSharp.Collections.SeqModule.TryFind<TimelineNode>(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, bool>.FromConverter(node =>
                {
                    if ((TimelineModule.getStartInstant(node) == instant) && (TimelineModule.getFinishInstant(node) == instant))
                        return true;
                    return false;
                }), x_);
            }
            else
                matchInNextPeriod = null;
            // OptionModule.OrElse(ifNone, option) returns option when it is Some, so matchInPeriod
            // wins and matchInNextPeriod is only the fallback.
            return UtilFs.Option.toValueOption<TimelineNode>(Microsoft.FSharp.Core.OptionModule.OrElse<TimelineNode>(matchInNextPeriod, matchInPeriod));
        }
        throw (new System.Exception("instant does not appear in timeline"));
    }

    /// <summary>
    /// Mirror of getFirstScheduleRevisedEventNodeAtInstant that searches from the end. It uses the
    /// last period containing instant and takes the last zero-length child at instant. Failing
    /// that, it takes the last child in the previous period that ends at instant after starting
    /// before it.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpValueOption<TimelineNode> getLastScheduleRevisedEventNodeAtInstant(int instant, Timeline timeline)
    {
        // TryFindIndexBack picks the later of two periods that share a boundary instant.
        var periodIndex = Microsoft.FSharp.Collections.ArrayModule.TryFindIndexBack<TimelineNode>(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, bool>.FromConverter(root => containsInstantInclusive(instant, root)), timeline.periodRoots.rawArrayUnsafe);
        if (periodIndex != null)
        {
            var i = periodIndex.Value;
            Microsoft.FSharp.Core.FSharpOption<TimelineNode> matchInPeriod = Microsoft.FSharp.Collections.SeqModule.TryFindBack<TimelineNode>(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, bool>.FromConverter(node =>
            {
                if ((TimelineModule.getStartInstant(node) == instant) && (TimelineModule.getFinishInstant(node) == instant))
                    return true;
                return false;
            }), timeline.periodRoots.rawArrayUnsafe[i].childNodes);
            Microsoft.FSharp.Core.FSharpOption<TimelineNode> matchInPrevPeriod;
            if ((i - 1) >= 0)
            {
                var x = timeline.periodRoots;
                var i_ = i - 1;
                var x_ = x.rawArrayUnsafe[i_].childNodes;
                matchInPrevPeriod = Microsoft.FSharp.Collections.SeqModule.TryFindBack<TimelineNode>(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, bool>.FromConverter(node =>
                {
                    // Here positive-length nodes ending exactly at instant qualify, the reverse of
                    // the next-period check in the first-node lookup.
                    if ((TimelineModule.getStartInstant(node) < instant) && (TimelineModule.getFinishInstant(node) == instant))
                        return true;
                    return false;
                }), x_);
            }
            else
                matchInPrevPeriod = null;
            // As above, the match in the period itself takes priority, and the previous-period
            // match is used only when it is none.
            return UtilFs.Option.toValueOption<TimelineNode>(Microsoft.FSharp.Core.OptionModule.OrElse<TimelineNode>(matchInPrevPeriod, matchInPeriod));
        }
        throw (new System.Exception("instant does not appear in timeline"));
    }

    /// <summary>
    /// Depth-first search of node's subtree for the first schedule revision node (tag 11) whose
    /// revision has the same kind and target as revision. Children are tried in order, and the
    /// first hit ends the search.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpValueOption<TimelineNode> getScheduleRevisionNodeWithKindAndTarget(AnnotatedSyntheticEvent revision, TimelineNode node)
    {
        var nodeType = node.nodeType;
        TimelineNodeType.ScheduleRevision revisionType;
        ScheduleRevisionProps props;
        // A revision node acts as a leaf for this search: its own children are not examined even
        // when it does not match.
        if (nodeType.Tag == 11)
        {
            revisionType = (TimelineNodeType.ScheduleRevision)nodeType;
            props = revisionType.item;
            if (AnnotatedSyntheticEventModule.haveSameKindAndTarget(props.revision, revision))
                return Microsoft.FSharp.Core.FSharpValueOption<TimelineNode>.NewValueSome(node);
            return Microsoft.FSharp.Core.FSharpValueOption<TimelineNode>.ValueNone;
        }
        else
        {
            var x = node.childNodes;
            return UtilFs.Collections.Seq.tryPickv(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, Microsoft.FSharp.Core.FSharpValueOption<TimelineNode>>.FromConverter(child => getScheduleRevisionNodeWithKindAndTarget(revision, child)), x);
        }
    }

    /// <summary>
    /// Looks only at the direct children of revisionRootNode and returns the first that is a
    /// revision group of the given kind.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpValueOption<TimelineNode> getScheduleRevisionGroupNodeOfKind(SyntheticEventKind kind, TimelineNode revisionRootNode)
    {
        return UtilFs.Option.toValueOption<TimelineNode>(Microsoft.FSharp.Collections.SeqModule.TryFind<TimelineNode>(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, bool>.FromConverter(node => node.nodeType.IsScheduleRevisionGroupOfKind(kind)), revisionRootNode.childNodes));
    }

    /// <summary>
    /// Lazy pre-order walk in which each node comes before its children and children keep list
    /// order; recursion depth grows with tree depth.
    /// </summary>
    public static IEnumerable<TimelineNode> iterateNodesDepthFirst(TimelineNode node) =>
        Enumerable.Concat(Enumerable.Repeat(node, 1), node.childNodes.SelectMany(iterateNodesDepthFirst));

    /// <summary>
    /// Climbs parent by parent from node while the list box reports a collapsed ancestor for the
    /// current node, and returns the first node for which it reports none.
    /// </summary>
    public static TimelineNode bubbleUpCollapsed(Timeline timeline, TimelineNode node)
    {
        var u = node;
        while (timeline.listBox.HasCollapsedAncestor(u.id))
        {
            var x = u.parentNode;
            u = x.Item;
        }
        return u;
    }

    /// <summary>
    /// Yields node's descendants in forward display order, recursing only into children that are
    /// expanded and have children. Expanded parents are yielded before their descendants only when
    /// includeExpandedParents is set; collapsed nodes and leaves are always yielded.
    /// </summary>
    internal static IEnumerable<TimelineNode> traverseExpandedDescendantsForward(bool includeExpandedParents, SuperListBoxController listBox, TimelineNode node)
    {
        foreach (var child in node.childNodes)
        {
            // An expanded node with no children is treated as a leaf, so it is still yielded when
            // expanded parents are excluded.
            var expanded = listBox.IsExpanded(child.id) && child.childNodes.Count > 0;
            if (includeExpandedParents || !expanded)
                yield return child;
            if (expanded)
            {
                foreach (var descendant in traverseExpandedDescendantsForward(includeExpandedParents, listBox, child))
                    yield return descendant;
            }
        }
    }

    /// <summary>
    /// Walks forward in display order from node without recursing up the ancestor chain. After
    /// emitting a node's visible subtree, it moves to the next sibling, climbs to the parent when
    /// the siblings run out, and at a period root moves on to the next period root. currentPeriod
    /// must be the index of node's period in periodRoots.
    /// </summary>
    internal static IEnumerable<TimelineNode> traverseExpandedFrontierForwardFrom(Timeline timeline, bool limitToCurrentPeriod, bool includeExpandedParents, int currentPeriod, SuperListBoxController listBox, bool includeSelf, TimelineNode node)
    {
        var current = node;
        var period = currentPeriod;
        // When includeSelf is false, the walk skips node and its descendants and starts with the
        // nodes after node's subtree.
        var emit = includeSelf;
        while (true)
        {
            if (emit)
            {
                var expanded = listBox.IsExpanded(current.id) && current.childNodes.Count > 0;
                if (includeExpandedParents || !expanded)
                    yield return current;
                if (expanded)
                {
                    foreach (var descendant in traverseExpandedDescendantsForward(includeExpandedParents, listBox, current))
                        yield return descendant;
                }
            }
            // Tag 0 means current has no parent, i.e. it is a period root.
            var parent = current.parentNode;
            if (parent.Tag == 0)
            {
                period = period + 1;
                // limitToCurrentPeriod stops the walk at the end of the starting period; otherwise
                // the walk ends after the last period root.
                if (limitToCurrentPeriod || period >= timeline.periodRoots.rawArrayUnsafe.Length)
                    yield break;
                current = timeline.periodRoots.rawArrayUnsafe[period];
                emit = true;
            }
            else
            {
                var siblings = parent.Item.childNodes;
                var index = 0;
                // Finds current among its siblings by reference; if it is missing, index reaches
                // Count and the walk climbs to the parent.
                while (index < siblings.Count && !ReferenceEquals(siblings[index], current))
                    ++index;
                if (index + 1 < siblings.Count)
                {
                    current = siblings[index + 1];
                    emit = true;
                }
                else
                {
                    // The parent was already emitted before its children, so climbing sets emit to
                    // false and the next pass only advances past it.
                    current = parent.Item;
                    emit = false;
                }
            }
        }
    }

    /// <summary>
    /// Starts with current itself included, at the period index reported by getPeriodId.
    /// </summary>
    public static IEnumerable<TimelineNode> traverseExpandedFrontierForward(Timeline timeline, bool limitToCurrentPeriod, bool includeExpandedParents, TimelineNode current) => traverseExpandedFrontierForwardFrom(timeline, limitToCurrentPeriod, includeExpandedParents, getPeriodId(current), timeline.listBox, true, current);

    /// <summary>
    /// Yields node's visible descendants in reverse display order. Children go from last to first,
    /// each preceded by its own expanded descendants, so the deepest last visible row comes first.
    /// Unlike the forward walk, expanded parents are always yielded, and expansion is not checked
    /// against child count.
    /// </summary>
    internal static IEnumerable<TimelineNode> traverseExpandedDescendantsBackward(SuperListBoxController listBox, TimelineNode node)
    {
        var children = node.childNodes;
        for (var i = children.Count - 1; i >= 0; --i)
        {
            var child = children[i];
            if (listBox.IsExpanded(child.id))
            {
                foreach (var descendant in traverseExpandedDescendantsBackward(listBox, child))
                    yield return descendant;
            }
            // The child follows its descendants because, in reverse order, a parent row comes
            // after the rows below it.
            yield return child;
        }
    }

    /// <summary>
    /// Continues the backward walk from node, excluding node itself. It yields the preceding
    /// siblings with their visible subtrees in reverse, then the parent, repeating up to the period
    /// root and then through the earlier period roots.
    /// </summary>
    internal static IEnumerable<TimelineNode> fit(Timeline timeline, SuperListBoxController listBox, TimelineNode node)
    {
        var current = node;
        while (true)
        {
            var parent = current.parentNode;
            if (parent.Tag == 0)
            {
                // For a root, the walk stops once it is in period 0. Otherwise it moves to the
                // previous period root, emits that root's visible subtree backward and then the
                // root, and loops with that root as current.
                var period = getPeriodId(current);
                if (period <= 0)
                    yield break;
                current = timeline.periodRoots.rawArrayUnsafe[period - 1];
                if (listBox.IsExpanded(current.id))
                {
                    foreach (var descendant in traverseExpandedDescendantsBackward(listBox, current))
                        yield return descendant;
                }
                yield return current;
            }
            else
            {
                var siblings = parent.Item.childNodes;
                var index = 0;
                while (index < siblings.Count && !ReferenceEquals(siblings[index], current))
                    ++index;
                // The siblings before current are visited nearest first.
                for (var i = index - 1; i >= 0; --i)
                {
                    var sibling = siblings[i];
                    if (listBox.IsExpanded(sibling.id))
                    {
                        foreach (var descendant in traverseExpandedDescendantsBackward(listBox, sibling))
                            yield return descendant;
                    }
                    yield return sibling;
                }
                // The parent is yielded after its earlier children and becomes the point from
                // which the walk continues upward.
                current = parent.Item;
                yield return current;
            }
        }
    }

    /// <summary>
    /// Backward walk that yields current itself first and then everything fit produces before it.
    /// </summary>
    internal static IEnumerable<TimelineNode> traverseExpandedFrontierBackward(Timeline timeline, TimelineNode current)
    {
        var listBox = timeline.listBox;
        yield return current;
        foreach (var node in fit(timeline, listBox, current))
            yield return node;
    }

    /// <summary>
    /// Scans forward from the first period root over all periods, skipping expanded parents, and
    /// returns the first node that isSelectable accepts and the list box reports fully visible, or
    /// ValueNone if there is none. periodRoots must not be empty.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpValueOption<TimelineNode> tryGetFirstVisibleSelectableNode(Timeline timeline) => UtilFs.Collections.Seq.tryHeadv<TimelineNode>(Microsoft.FSharp.Collections.SeqModule.Filter<TimelineNode>(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, bool>.FromConverter(node => isSelectable(node) && timeline.listBox.IsFullyVisible(node.id)), traverseExpandedFrontierForward(timeline, false, false, timeline.periodRoots.rawArrayUnsafe[0])));

    /// <summary>
    /// Returns up to n selectable, fully visible nodes before current, nearest first; Truncate
    /// stops the lazy walk once n have been found.
    /// </summary>
    public static TimelineNode[] tryGetPrevVisibleSelectableNodes(int n, TimelineNodePtr current)
    {
        var node = current.Node;
        // The starting node is filtered out because traverseExpandedFrontierBackward yields it
        // first.
        return Microsoft.FSharp.Collections.SeqModule.ToArray<TimelineNode>(Microsoft.FSharp.Collections.SeqModule.Truncate<TimelineNode>(n, Microsoft.FSharp.Collections.SeqModule.Filter<TimelineNode>(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, bool>.FromConverter(node_ => isSelectable(node_) && current.timeline.listBox.IsFullyVisible(node_.id) && (node_ != node)), traverseExpandedFrontierBackward(current.timeline, node))));
    }

    /// <summary>
    /// Forward counterpart: returns up to n selectable, fully visible nodes after current, nearest
    /// first. It excludes expanded parents, and excludes current itself, which the forward
    /// traversal yields first.
    /// </summary>
    public static TimelineNode[] tryGetNextVisibleSelectableNodes(int n, TimelineNodePtr current)
    {
        var node = current.Node;
        return Microsoft.FSharp.Collections.SeqModule.ToArray<TimelineNode>(Microsoft.FSharp.Collections.SeqModule.Truncate<TimelineNode>(n, Microsoft.FSharp.Collections.SeqModule.Filter<TimelineNode>(Microsoft.FSharp.Core.FSharpFunc<TimelineNode, bool>.FromConverter(node_ => isSelectable(node_) && current.timeline.listBox.IsFullyVisible(node_.id) && (node_ != node)), traverseExpandedFrontierForward(current.timeline, false, false, node))));
    }
}
