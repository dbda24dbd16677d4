/*
 * Defines three comparable records for simulation metrics and the timeline legend: per-resource
 * deviation totals that can be added together, event partitions bounded by time and event index,
 * and legend descriptions built from text fragment arrays. Each record orders its instances field
 * by field in declaration order, so a sort is decided by the first field that differs. The
 * description record replaces default record equality, which would compare its arrays by
 * reference, with element-wise equality and a matching hash.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Da
{
    /// <summary>
    /// Accumulated absolute deviations from target finishes of events, for each resource, at a
    /// specific iteration / recording timestamp.
    /// </summary>
    [Serializable]
    public sealed partial record TargetFinishStats (int initial, int progressPush, int syntheticPush,
                                            int progressPull, int syntheticPull, int net)
        : IComparable<TargetFinishStats>, IComparable
    {
        /// <summary>
        /// Sum over progress and synthetic push columns.
        /// </summary>
        public int TotalPush =>
            progressPush + syntheticPush;
        /// <summary>
        /// Sum over progress and synthetic pull columns.
        /// </summary>
        public int TotalPull =>
            progressPull + syntheticPull;
        /// <summary>
        /// Final override deviations in the last stage.
        /// </summary>
        public int Final =>
            initial + net;

        /// <summary>
        /// Adding two snapshots keeps the smaller initial value instead of summing it, while every
        /// other column is summed. For example, initial 5 and 3 with net 2 and -1 gives initial 3
        /// and net 1, so Final is 4.
        /// </summary>
        public static TargetFinishStats operator + (
            TargetFinishStats stats1, TargetFinishStats stats2
        ) =>
            new TargetFinishStats (
                Math.Min (stats1.initial, stats2.initial),
                stats1.progressPush    + stats2.progressPush,
                stats1.syntheticPush   + stats2.syntheticPush,
                stats1.progressPull    + stats2.progressPull,
                stats1.syntheticPull   + stats2.syntheticPull,
                stats1.net             + stats2.net
            );

        /// <summary>
        /// Lexicographic order over the six columns in declaration order; the derived TotalPush,
        /// TotalPull and Final play no part. A null other sorts before this instance.
        /// </summary>
        public int CompareTo (TargetFinishStats other)
        {
            if (other is null)
                return 1;
            int result = initial.CompareTo (other.initial);
            if (result != 0)
                return result;
            result = progressPush.CompareTo (other.progressPush);
            if (result != 0)
                return result;
            result = syntheticPush.CompareTo (other.syntheticPush);
            if (result != 0)
                return result;
            result = progressPull.CompareTo (other.progressPull);
            if (result != 0)
                return result;
            result = syntheticPull.CompareTo (other.syntheticPull);
            if (result != 0)
                return result;
            return net.CompareTo (other.net);
        }

        /// <summary>
        /// An object of another type throws InvalidCastException, while a null obj casts to null
        /// and so returns 1.
        /// </summary>
        public int CompareTo (object obj) =>
            CompareTo ((TargetFinishStats) obj);
    };

    /// <summary>
    /// A partition of simulation events given by its start and finish and the indices of its
    /// first and last event.
    /// </summary>
    [Serializable]
    public readonly partial record struct SimulationEventPartition
        (int start, int finish, int firstIdx, int lastIdx)
        : IComparable<SimulationEventPartition>, IComparable
    {
        /// <summary>
        /// Length of the partition in minutes.
        /// </summary>
        public int LengthInMinutes =>
            finish - start;

        /// <summary>
        /// Partitions that share a start are ordered by earlier finish first, and only then by
        /// their event indices.
        /// </summary>
        public int CompareTo (SimulationEventPartition other)
        {
            int result = start.CompareTo (other.start);
            if (result != 0)
                return result;
            result = finish.CompareTo (other.finish);
            if (result != 0)
                return result;
            result = firstIdx.CompareTo (other.firstIdx);
            if (result != 0)
                return result;
            return lastIdx.CompareTo (other.lastIdx);
        }

        /// <summary>
        /// The unboxing cast throws for a null obj or an object of another type.
        /// </summary>
        public int CompareTo (object obj) =>
            CompareTo ((SimulationEventPartition) obj);
    }

    /// <summary>
    /// Descriptive and tool tip strings for the timeline legend.
    /// </summary>
    [Serializable]
    public readonly partial record struct TimelineNodeDescription
        (Shared.TextFragment[] normalFragments, string normalToolTip,
         Shared.TextFragment[] detailFragments)
        : IComparable<TimelineNodeDescription>, IComparable
    {
        /// <summary>
        /// Arrays are compared element by element, so two descriptions holding distinct but equal
        /// fragment arrays are equal; the tool tip uses ordinal equality.
        /// </summary>
        public bool Equals (TimelineNodeDescription other) =>
            StructuralComparisons.StructuralEqualityComparer.Equals (normalFragments, other.normalFragments)
            && string.Equals (normalToolTip, other.normalToolTip)
            && StructuralComparisons.StructuralEqualityComparer.Equals (detailFragments, other.detailFragments);

        public override int GetHashCode ()
        {
            int hash = 0;
            // Each part is mixed into the running value with shifts and a fixed constant, in the
            // order detail, tool tip, normal. Any field added to Equals must also be mixed in
            // here, or equal values could hash differently.
            hash = -1640531527 + (StructuralComparisons.StructuralEqualityComparer.GetHashCode (detailFragments) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((normalToolTip?.GetHashCode () ?? 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (StructuralComparisons.StructuralEqualityComparer.GetHashCode (normalFragments) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Orders by normal fragments, then the tool tip in ordinal order, then the detail
        /// fragments.
        /// </summary>
        public int CompareTo (TimelineNodeDescription other)
        {
            int result = CompareFragments (normalFragments, other.normalFragments);
            if (result != 0)
                return result;
            result = string.CompareOrdinal (normalToolTip, other.normalToolTip);
            if (result != 0)
                return result;
            return CompareFragments (detailFragments, other.detailFragments);
        }

        public int CompareTo (object obj) =>
            CompareTo ((TimelineNodeDescription) obj);

        /// <summary>
        /// Null arrays sort first. A shorter array sorts before a longer one whatever its contents,
        /// so one fragment sorts before two. Arrays of equal length are compared element by element
        /// with the default TextFragment comparer until one pair differs.
        /// </summary>
        private static int CompareFragments (Shared.TextFragment[] fragments1, Shared.TextFragment[] fragments2)
        {
            if (ReferenceEquals (fragments1, fragments2))
                return 0;
            if (fragments1 is null)
                return -1;
            if (fragments2 is null)
                return 1;
            int result = fragments1.Length.CompareTo (fragments2.Length);
            if (result != 0)
                return result;
            var comparer = Comparer<Shared.TextFragment>.Default;
            for (int i = 0; i < fragments1.Length; i++)
            {
                result = comparer.Compare (fragments1[i], fragments2[i]);
                if (result != 0)
                    return result;
            }
            return 0;
        }
    }
}
