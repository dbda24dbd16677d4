using UtilFs.Collections;

namespace Da;

public static partial class ScheduleStructure
{
    /// The groups of a schedule's structure: for each WBS node, the group (clone set) it belongs to.
    public sealed class StructureCloneSet
    {
        public TypedIndexArray<int> wbsGroups;

        /// <summary>
        /// Keeps the caller's array by reference, so later writes through either side are seen by
        /// both.
        /// </summary>
        public StructureCloneSet(TypedIndexArray<int> wbsGroups) { this.wbsGroups = wbsGroups; }
    }
}
