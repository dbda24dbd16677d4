/*
 * Decides whether two simulation events carry the same set of activity intervals, and wraps the
 * event-group merge as a reusable two-argument closure. SameIntervalSets checks that both sets
 * have the same length and loads the first event's intervals into a shared dictionary keyed by
 * activity id. It then has MatchesPriorInterval look up every interval of the second event in that
 * dictionary.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Da {
public static partial class Simulation
{
    internal sealed partial class IndexedEventSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, SimulationEvent[], SimulationEvent>
    {
        internal static readonly IndexedEventSelector Instance = new IndexedEventSelector();

        /// <summary>
        /// A fresh MergeEventGroup is built on every call, while the static Instance spares callers
        /// from allocating the selector itself.
        /// </summary>
        public override SimulationEvent Invoke(int idx, SimulationEvent[] group) => new MergeEventGroup().Invoke(idx, group);
    }

    [Serializable]
    internal sealed class MatchesPriorInterval : FSharpFunc<ActivityInterval, bool>
    {
        public Dictionary<int, (IntervalStatus, Criticality)> intervals1ByActId;

        [System.Diagnostics.DebuggerNonUserCode]
        internal MatchesPriorInterval(Dictionary<int, (IntervalStatus, Criticality)> intervals1ByActId) {
            this.intervals1ByActId = intervals1ByActId;
        }

        /// <summary>
        /// Matches only when the id exists and both status and criticality agree, so order is
        /// irrelevant: ids {1,2} against {2,1} with equal fields gives true.
        /// </summary>
        public override bool Invoke(ActivityInterval interval2) =>
            intervals1ByActId.TryGetValue(interval2.activityId, out var prior)
            && interval2.status == prior.Item1
            && interval2.criticality.Equals(prior.Item2, LanguagePrimitives.GenericEqualityComparer);
    }

    [Serializable]
    internal sealed class SameIntervalSets : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<SimulationEvent, SimulationEvent, bool>
    {
        public Dictionary<int,(IntervalStatus, Criticality)> intervals1ByActId;

        [System.Diagnostics.DebuggerNonUserCode]
        internal SameIntervalSets(Dictionary<int, (IntervalStatus, Criticality)> intervals1ByActId) {
            this.intervals1ByActId = intervals1ByActId;
        }

        public override bool Invoke(SimulationEvent simEvent1, SimulationEvent simEvent2) {
            if (simEvent1.detail is SimulationEventDetail.Interval { item: var intervals1 }
                && simEvent2.detail is SimulationEventDetail.Interval { item: var intervals2 }) {
                if (intervals1.Length != intervals2.Length) {
                    return false;
                }
                // The dictionary is reused across calls, so leftover entries from an earlier
                // comparison must go or they could produce false matches.
                intervals1ByActId.Clear();
                foreach (var interval1 in intervals1) {
                    // Add throws if the first event repeats an activity id.
                    intervals1ByActId.Add(interval1.activityId, (interval1.status, interval1.criticality));
                }
                return ArrayModule.ForAll<ActivityInterval>(new MatchesPriorInterval(intervals1ByActId), intervals2);
            }
            // Any pair where either event is not an interval detail counts as different.
            return false;
        }
    }
}
}
