/*
 * For one activity, computes how much of its remaining duration is left after recorded progress,
 * and returns the id paired with that amount so results can be matched back to activities.
 */
using System;
using Microsoft.FSharp.Core;
using Drarotro.Scheduling;
using UtilFs.Collections;

namespace Da {

public static partial class Simulation
{
    [Serializable]
    internal sealed class RemainingDurationAfterProgress : FSharpFunc<int, Tuple<int, int>>
    {
        public Customization.CustomizedDiff diff;
        public ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs;

        [System.Diagnostics.DebuggerNonUserCode]
        internal RemainingDurationAfterProgress(Customization.CustomizedDiff diff, ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs) {
            this.diff = diff;
            this.scheduleInputs = scheduleInputs;
        }

        public override Tuple<int, int> Invoke(int actId) {
            var progressed = diff.progress.elapsedDurations.rawArrayUnsafe[actId];
            var remaining = scheduleInputs.activities.rawArrayUnsafe[actId].rd - progressed;
            // Clamped at zero: rd 10 with 4 elapsed gives 6, but 12 elapsed gives 0 rather than
            // -2.
            return new Tuple<int, int>(actId, (0 < remaining) ? remaining : 0);
        }
    }
}
}
