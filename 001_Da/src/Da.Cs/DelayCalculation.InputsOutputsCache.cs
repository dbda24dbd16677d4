/*
 * Holds the state and helpers behind three least-recently-used caches of schedule inputs, schedule
 * calculation outputs and WBS outputs, each keyed by an (event index, data date) pair. Every cache
 * pairs a dictionary from key to linked-list node with a recency list and a stack of unused
 * instances, and the inputs and outputs caches also track write-access checkouts. The helpers
 * either build a fresh instance or reuse a pooled one: inputs are rewound to a period start and a
 * simulation is played back onto them, the engine then fills outputs from those inputs, and WBS
 * outputs are derived from both.
 */
using Drarotro;
using Drarotro.Scheduling;
using static Drarotro.Scheduling.Calendars;
using System;
using System.Collections.Generic;

namespace Da
{
    public static partial class DelayCalculation
    {
        public partial struct WbsOutputsCacheEntry : IEquatable<WbsOutputsCacheEntry>
        {
            /// <summary>
            /// Two entries are equal only when key, stored WBS outputs and reader count all match;
            /// the outputs go through object.Equals, so two null outputs count as equal.
            /// </summary>
            public bool Equals(WbsOutputsCacheEntry obj)
            {
                return _key.Equals(obj._key) &&
                       object.Equals(_wbsOutputs, obj._wbsOutputs) &&
                       _numReaders == obj._numReaders;
            }

            public override bool Equals(object obj)
            {
                // The pattern match returns false for null or any other type, and unboxes a boxed
                // entry before the typed comparison.
                if (obj is WbsOutputsCacheEntry other)
                {
                    return Equals(other);
                }
                return false;
            }
        }

        [Serializable]
        public partial class ScheduleInputsOutputsCache
        {
            internal Types.UnifiedSchedule<ProcessedCalendar> unifiedSchedule;

            // TO BE USED FOR INPUTS ONLY
            internal int targetInputsInstances;

            // State backing the Least Recently Used (LRU) cache itself is divided into three parts: dictionary, linked list, and unused pool.
            // 1. Dictionary provides O(1) lookup times
            internal Dictionary<(int, int), LinkedListNode<InputsCacheEntry>> inputsCache;

            // 2. Linked List makes very recently used items easy to find: they are at the front of the list
            internal LinkedList<InputsCacheEntry> inputsCacheRecency;

            /// <summary>
            /// Only the number of keys here feeds totalInputsInstances, not the int values stored
            /// against them.
            /// </summary>
            internal Dictionary<(int, int), int> inputsWriteAccessCheckOuts;

            // POOL OF UNUSED INPUTS INSTANCES
            internal Stack<ScheduleInputs<Types.UnifiedCalendarVersion>> inputsUnusedPool;

            // TO BE USED FOR OUTPUTS ONLY
            internal int targetOutputsInstances;

            // State backing the Least Recently Used (LRU) cache itself is divided into three parts: dictionary, linked list, and unused pool.
            // 1. Dictionary provides O(1) lookup times
            internal Dictionary<(int, int), LinkedListNode<OutputsCacheEntry>> outputsCache;

            // 2. Linked List makes very recently used items easy to find: they are at the front of the list
            internal LinkedList<OutputsCacheEntry> outputsCacheRecency;

            internal Dictionary<(int, int), int> outputsWriteAccessCheckOuts;

            // POOL OF UNUSED OUTPUTS INSTANCES
            internal Stack<ScheduleCalculationOutputs> outputsUnusedPool;

            // TO BE USED FOR WBS OUTPUTS ONLY
            internal int targetWbsOutputsInstances;

            /// <summary>
            /// WBS outputs have no checkout dictionary, so their instance total counts only cached
            /// and pooled entries.
            /// </summary>
            internal Dictionary<(int, int), LinkedListNode<WbsOutputsCacheEntry>> wbsOutputsCache;

            internal LinkedList<WbsOutputsCacheEntry> wbsOutputsCacheRecency;

            internal Stack<WbsOutputs> wbsOutputsUnusedPool;

            public void PrintDebugInfo() => this.writeDebug();

            // Compute the total number of instances there ought to be including those checked out.
            internal int totalInputsInstances() => this.inputsCache.Count + this.inputsUnusedPool.Count + this.inputsWriteAccessCheckOuts.Count;
            internal int totalOutputsInstances() => this.outputsCache.Count + this.outputsUnusedPool.Count + this.outputsWriteAccessCheckOuts.Count;
            internal int totalWbsOutputsInstances() => this.wbsOutputsCache.Count + this.wbsOutputsUnusedPool.Count;

            /// <summary>
            /// A pointer with no event index gets -1 in place of the index, so a pointer with no
            /// event at data date 7 becomes (-1, 7) and cannot collide with any event key, whose
            /// index is 0 or more.
            /// </summary>
            internal (int, int) simPtrToKey(Simulation.SimulationPtr simPtr) => (UtilFs.ValueOption.getOrElse<int>(-1, simPtr.simEventIdx), simPtr.dataDate);

            internal ScheduleInputs<Types.UnifiedCalendarVersion> createInputsAtSimPtr(CustomizedDataset dataset, Simulation.SimulationPtr simPtr)
            {
                // The new inputs start at the period named by the simulation's diff id, and
                // playback then advances them to the pointer's position.
                ScheduleInputs<Types.UnifiedCalendarVersion> inputs = createScheduleInputs(dataset, simPtr.simulation.diff.id);
                Simulation.playBackSimulation(unifiedSchedule, dataset.snapshots, dataset.analyzed.structuresByProject, simPtr, inputs);
                return inputs;
            }

            internal ScheduleInputs<Types.UnifiedCalendarVersion> createInputsAtPeriodStart(CustomizedDataset dataset, int periodId)
                => createScheduleInputs(dataset, periodId);

            /// <summary>
            /// Gives the same state as createInputsAtSimPtr but reuses an existing instance: it is
            /// rewound in place to the diff's period start before playback, and the same object is
            /// returned.
            /// </summary>
            internal ScheduleInputs<Types.UnifiedCalendarVersion> setInputsToSimPtr(CustomizedDataset dataset, Simulation.SimulationPtr simPtr, ScheduleInputs<Types.UnifiedCalendarVersion> inputs)
            {
                rewindScheduleInputs<Types.UnifiedCalendarVersion>(dataset, simPtr.simulation.diff.id, inputs);
                Simulation.playBackSimulation(unifiedSchedule, dataset.snapshots, dataset.analyzed.structuresByProject, simPtr, inputs);
                return inputs;
            }

            /// <summary>
            /// Unlike the other input helpers, this is generic over the calendar type; the inputs
            /// are mutated in place and returned.
            /// </summary>
            internal ScheduleInputs<a> setInputsToPeriodStart<a>(CustomizedDataset dataset, int periodId, ScheduleInputs<a> inputs)
            {
                rewindScheduleInputs<a>(dataset, periodId, inputs);
                return inputs;
            }

            /// <summary>
            /// Engine.schedule overwrites the existing buffers and forward and backward pass
            /// results in place, so the outputs must already be sized for the current network.
            /// </summary>
            internal ScheduleCalculationOutputs updateOutputs<a>(Simulation.DiffSimulation simulation, ScheduleInputs<a> inputs, ScheduleCalculationOutputs outputs)
            {
                Engine.schedule<a>(simulation.parameters.target, inputs, outputs.buffers, outputs.forwardPass, outputs.backwardPass);
                return outputs;
            }

            internal ScheduleCalculationOutputs createUpdatedOutputs<a>(CustomizedDataset dataset, Simulation.DiffSimulation simulation, ScheduleInputs<a> inputs)
            {
                Types.UnifiedNetwork unifiedNetwork = this.unifiedSchedule._revisionData;
                // The new outputs are sized from the revision network's activity and relationship
                // counts, which is the sizing updateOutputs relies on when it reuses an instance.
                ScheduleCalculationOutputs outputs = DelayCalculation.createScheduleOutputs(unifiedNetwork._numActivities, unifiedNetwork._numRelationships);
                Engine.schedule<a>(simulation.parameters.target, inputs, outputs.buffers, outputs.forwardPass, outputs.backwardPass);
                return outputs;
            }

            internal WbsOutputs updateWbsOutputs<a>(Types.UnifiedWbs unifiedWbs, int nearCriticalMax, ScheduleInputs<a> inputs, ScheduleCalculationOutputs outputs, WbsOutputs wbsOutputs)
            {
                // Fills the given WBS outputs in place from inputs and outputs already computed
                // for the same position, with nearCriticalMax passed through unchanged.
                DelayCalculation.calculateWbsOutputs<a, int>(inputs, outputs, unifiedWbs, nearCriticalMax, wbsOutputs);
                return wbsOutputs;
            }

            internal WbsOutputs createUpdatedWbsOutputs<a>(Types.UnifiedWbs unifiedWbs, int nearCriticalMax, ScheduleInputs<a> inputs, ScheduleCalculationOutputs outputs)
            {
                // Allocates storage shaped by the WBS structure before filling it.
                WbsOutputs wbsOutputs = DelayCalculation.createWbsOutputs(unifiedWbs);
                DelayCalculation.calculateWbsOutputs<a, int>(inputs, outputs, unifiedWbs, nearCriticalMax, wbsOutputs);
                return wbsOutputs;
            }
        }

        [Serializable]
        public sealed partial class CacheMode
        {
            /// <summary>
            /// Tag 0 means use the cache and tag 1 means no cache; the internal constructor accepts
            /// any int, and any other tag makes both IsUseCache and IsNoCache false.
            /// </summary>
            internal readonly int tag;

            internal static readonly CacheMode useCache = new CacheMode(0);

            internal static readonly CacheMode noCache = new CacheMode(1);

            internal CacheMode(int tag)
            {
                this.tag = tag;
            }

            public static CacheMode UseCache => useCache;

            public bool IsUseCache => Tag == 0;

            public static CacheMode NoCache => noCache;

            public bool IsNoCache => Tag == 1;

            public int Tag => tag;

            /// <summary>
            /// Any tag other than 0, including values other than 1, prints as NoCache.
            /// </summary>
            public override string ToString() => IsUseCache ? "UseCache" : "NoCache";
        }
    }
}
