namespace Da
{
    public static partial class Serialization
    {
        /// <summary>
        /// The simulation parameters as the simulations cache keys them (the
        /// `sim_params` column of the cache database's `simulations` table). A target activity is written by its code,
        /// which stays the same across re-unifications of a dataset, not by its index.
        /// </summary>
        public static class Simulation
        {
            public static byte[] serializeSimParams<T>(Types.UnifiedSchedule<T> unified, bool wereActivitiesAligned, Da.Simulation.SimulationParameters simParams)
            {
                using var stream = new System.IO.MemoryStream();
                using (var writer = new System.IO.BinaryWriter(stream, System.Text.Encoding.UTF8)) {
                    // A leading flag tells an activity target from any other target, and any other
                    // target writes nothing more.
                    if (simParams.target is Drarotro.Scheduling.Engine.BackwardPassTarget.Activity activity) {
                        writer.Write(true);
                        // The code is written rather than the index, so the key still matches
                        // after the dataset is unified again.
                        writer.Write(unified.revisionData._activityCodes.rawArrayUnsafe[activity.Item]);
                    }
                    else {
                        writer.Write(false);
                    }
                    // The order of these writes is the key's format. Changing it stops earlier
                    // cached rows from matching.
                    writer.Write(simParams.nearCriticalMax);
                    writer.Write(ActivityProgressMode.serialize(simParams.progressMode));
                    writer.Write(simParams.treatIrregularActualsAsProgress);
                    writer.Write(simParams.createSyntheticActuals);
                    writer.Write(wereActivitiesAligned);
                }
                // ToArray comes after the writer is disposed, so the writer's buffered bytes are
                // already flushed into the stream.
                return stream.ToArray();
            }
        }
    }
}
