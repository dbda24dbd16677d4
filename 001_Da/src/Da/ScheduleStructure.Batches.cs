using UtilFs.Collections;

namespace Da;

public static partial class ScheduleStructure
{
	/** Opens the gates of the activities and relationships the batch adds (its fragnets' activities and
	relationships, and its single relationships). */
	public static void applyBatchAdditions(StructureChangeBatch batch, TypedIndexArray<bool> gatesOut, TypedIndexArray<bool> gatesIn)
	{
		// Gates are only set to true here, never cleared, so an id that repeats across fragnets or
		// single relationships does no harm.
		foreach (var actId in batch.IterateAllAddedActivities())
			gatesOut.rawArrayUnsafe[actId] = true;

		foreach (var relId in batch.IterateAllAddedRelationships())
			gatesIn.rawArrayUnsafe[relId] = true;
	}
}
