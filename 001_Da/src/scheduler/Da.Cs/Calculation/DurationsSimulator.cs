/*
 * Packages two scheduling computations as one-argument F# function values. Each class keeps its
 * extra inputs in fields, and Invoke passes them, along with its argument, to a function from the
 * opened Engine or ScheduleStructure modules.
 */
using System;
using Microsoft.FSharp.Core;
using Drarotro.Scheduling;
using static Drarotro.Scheduling.Engine;
using static Da.ScheduleStructure;
using UtilFs.Collections;

namespace Da {
public static partial class Simulation
{
    [Serializable]
    internal sealed class TargetFinishOfForwardPass : FSharpFunc<ForwardPassOutput, int>
    {
        public ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public BackwardPassTarget target;

        [System.Diagnostics.DebuggerNonUserCode]
        internal TargetFinishOfForwardPass(ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs, BackwardPassTarget target) {
            this.scheduleInputs = scheduleInputs;
            this.target = target;
        }

        /// <summary>
        /// Target and inputs stay fixed, so only the forward pass output varies between calls.
        /// </summary>
        public override int Invoke(ForwardPassOutput forwardPass) => getTargetFinish(target, scheduleInputs, forwardPass);
    }

    [Serializable]
    internal sealed partial class ChangeBatchFloatMeasure : FSharpFunc<StructureChangeBatch, int>
    {
        /// <summary>
        /// This class has no constructor, so these fields and network are set by assignment and
        /// must be filled before Invoke runs.
        /// </summary>
        public TypedIndexArray<int> beforeStartFloat;
        public TypedIndexArray<int> beforeFinishFloat;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Types.UnifiedNetwork network;

        public override int Invoke(StructureChangeBatch batch) => getBatchMinBeforeActivityFloat(network, beforeStartFloat, beforeFinishFloat, batch);
    }
}
}
