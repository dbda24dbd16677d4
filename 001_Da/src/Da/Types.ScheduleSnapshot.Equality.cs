using System.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da
{
    // The rest of ScheduleSnapshot's equality, which its class calls by these names.
    public static partial class Types
    {
        /// <summary>
        /// Both equality helpers slice this array by position: index 4 is _xerProjectFinish and
        /// index 9 is _activityCalendarId. Inserting, removing or reordering a field shifts what
        /// each helper compares. Each call builds a new array. The first helper compares element by
        /// element with the given comparer. The second uses F#'s ER equality, under which NaN
        /// equals NaN.
        /// </summary>
        static object[] fields(ScheduleSnapshot x) => new object[]
        {
                x._projectId, x._xerProject, x._snapshotId, x._dataDate, x._xerProjectFinish, x._wbsNodeExists,
                x._wbsNodeName, x._calendarVersion, x._activityExists, x._activityCalendarId, x._activityType, x._activityConstraint,
                x._activityCalculationConstraint, x._activityOriginalDuration, x._activityRemainingDuration, x._activityPhysicalPercentComplete, x._activityActualStart, x._activityActualFinish,
                x._activityWbsNode, x._activityName, x._activitySuspendResume, x._activityExternalEarlyStarts, x._activityExplicitExternalEarlyStarts, x._alapActivities,
                x._relationshipExists, x._relationshipLag, x._externalActivityPredecessors, x._externalActivitySuccessors, x._externalProjects, x._ignoreExternalRelationships,
                x._useExpectedFinishes, x._startToStartLagMode, x._progressedSchedulingMode, x._migratedResourceDependentActivities, x._alignedActivities, x._activityXerIds,
                x._activityXerFinishes
        };

        /// <summary>ScheduleSnapshot's equality with a comparer, from the project's finish on.</summary>
        internal static bool equalsScheduleSnapshotFromProjectFinish(ScheduleSnapshot x, ScheduleSnapshot y, IEqualityComparer comp, Unit unitVar) =>
            GenericEqualityWithComparerIntrinsic(comp, fields(x)[4..], fields(y)[4..]);

        /// <summary>ScheduleSnapshot's equality from the activities' calendar ids on.</summary>
        internal static bool equalsScheduleSnapshotFromActivityCalendarIds(ScheduleSnapshot x, ScheduleSnapshot y, Unit unitVar) =>
            GenericEqualityERIntrinsic(fields(x)[9..], fields(y)[9..]);
    }
}
