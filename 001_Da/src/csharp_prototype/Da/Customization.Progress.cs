using UtilFs.Collections;

namespace Da
{
    // The progress of a customized diff, read by the simulation (SimulationCalculator's RemainingDurationAfterProgress).
    public static partial class Customization
    {
        /// <summary>What the activities progressed during a diff's period.</summary>
        public sealed class DiffProgress
        {
            /// <summary>By activity: the working duration consumed during the period, before's remaining duration
            /// minus after's, not below 0.</summary>
            public TypedIndexArray<int> elapsedDurations { get; }

            public DiffProgress(TypedIndexArray<int> elapsedDurations)
            {
                this.elapsedDurations = elapsedDurations;
            }
        }

        public sealed partial class CustomizedDiff
        {
            DiffProgress progressValue;

            public DiffProgress progress => progressValue ??= computeProgress(before, after);

            static DiffProgress computeProgress(Types.ScheduleSnapshot before, Types.ScheduleSnapshot after)
            {
                int[] beforeRemaining = before.activityRemainingDuration.rawArrayUnsafe;
                int[] afterRemaining = after.activityRemainingDuration.rawArrayUnsafe;
                int[] elapsed = new int[beforeRemaining.Length];
                for (int actId = 0; actId < elapsed.Length; actId++)
                {
                    int consumed = beforeRemaining[actId] - afterRemaining[actId];
                    elapsed[actId] = consumed > 0 ? consumed : 0;
                }
                return new DiffProgress(new TypedIndexArray<int>(elapsed));
            }
        }
    }
}
