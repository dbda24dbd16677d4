/*
 * Builds per-row drawing data for a Gantt chart from packed schedule arrays, and holds the string
 * keys under which its view and export settings are named. SetRowLinks fills a row's incoming and
 * outgoing link lists and gives each link a style: inactive, non-driving, or driving. Driving
 * links go through the direction-named wrappers to DrivingLinkStyle, which decides whether the
 * link is drawn as critical. SetInProgressBarGeometry and SetCompletedBarGeometry fill a
 * RowGeometry's bar intervals, future-actual markers and shade, with a separate rule for actual
 * dates when the schedule runs in period forward-pass mode. Activity and relationship ids index
 * straight into the arrays passed in, so they must lie within those arrays.
 */
using Controls;
using Da.Shared;
using Drarotro;
using Drarotro.Scheduling;
using UtilFs.Collections;

namespace Da
{
    public static partial class Gantt
    {
        /// <summary>
        /// Keys naming Gantt display, sort, grouping, filter, collapse and export settings; the
        /// constant's text, not its name, is the key value.
        /// </summary>
        public const string GanttShowDelayAnnotationsSetting =
            "gantt show delay annotations";

        public const string GanttShowExceptionLinesSetting =
            "gantt show exception lines";

        public const string GanttSortFieldSetting =
            "gantt sort field";

        public const string GanttSortFieldIsAscendingSetting =
            "gantt sort field is ascending";

        public const string GanttIsGroupedByWbsSetting =
            "gantt is grouped by wbs";

        public const string GanttIsFilteringEnabledSetting =
            "gantt filtering enabled";

        public const string GanttMustMatchAllFiltersSetting =
            "gantt filtering must match all";

        public const string GanttBuiltInFilterDrivingPathSetting =
            "gantt built-in filter: driving path";

        public const string GanttBuiltInFilterDrivingPathPeriodSetting =
            "gantt built-in filter: any driving path in period";

        public const string GanttBuiltInFilterDrivingPathAllPeriodsSetting =
            "gantt built-in filter: any driving path in all periods";

        public const string GanttBuiltInFilterCriticalSetting =
            "gantt built-in filter: critical";

        public const string GanttBuiltInFilterNearCriticalSetting =
            "gantt built-in filter: near-critical";

        public const string GanttBuiltInFilterNonCriticalSetting =
            "gantt built-in filter: non-critical";

        public const string GanttBuiltInFilterUnstartedSetting =
            "gantt built-in filter: unstarted";

        public const string GanttBuiltInFilterInProgressSetting =
            "gantt built-in filter: in-progress";

        public const string GanttBuiltInFilterCompleteSetting =
            "gantt built-in filter: complete";

        public const string GanttCollapsedWbsIdsSetting =
            "gantt collapsed wbs ids";

        public const string GanttLastSuccessfulExportDirectory =
            "gantt last export directory";

        public const string GanttLastExportModeWasSelectedTimelineNode =
            "gantt export mode was selected timeline node";

        public const string GanttLastExportContainedPeriodStart =
            "gantt export period start";

        public const string GanttLastExportContainedHalfStep =
            "gantt export halfstep";

        /// <summary>
        /// The low three bits of an activity's packed type field give its kind; values 1 and 2 are
        /// the two milestone kinds that DrivingLinkStyle remaps links for.
        /// </summary>
        private const int ActivityTypeMask = 7;
        private const int StartMilestoneType = 1;
        private const int FinishMilestoneType = 2;

        /// <summary>
        /// Bits in WeakCriticality.data that mark an activity's start or finish as critical; both
        /// may be set at once.
        /// </summary>
        private const int StartCriticalBit = 4;
        private const int FinishCriticalBit = 8;

        /// <summary>
        /// A relationship's packed word holds its id in the bits below bit 25 and a two-bit
        /// relationship type starting at bit 25.
        /// </summary>
        private const int RelationshipIdMask = 33554431;
        private const int RelationshipTypeShift = 25;
        private const int RelationshipTypeMask = 3;

        /// <summary>
        /// Flag bits in an activity's packed flags word, tested only in period forward-pass mode.
        /// </summary>
        private const int StartedInFutureFlag = 8;
        private const int FinishedInFutureFlag = 16;

        /// <summary>
        /// Tag value of schedule.currentForwardPassMode that selects the period rules in both bar
        /// geometry methods.
        /// </summary>
        private const int PeriodForwardPassModeTag = 1;

        /// <summary>
        /// Sort fields in the order given by Da.Internal.Gantt.activityListFields.
        /// </summary>
        public static ActivitySortField[] orderedSortFields => Da.Internal.Gantt.activityListFields;

        // Style of a driving link: critical only when both the successor and the
        // predecessor end that the link attaches to are critical.
        private static LinkStyle DrivingLinkStyle(
            TypedIndexArray<ActivityInputs> activities,
            TypedIndexArray<WeakCriticality> actWeakCriticality,
            int succActId,
            int predActId,
            RelationshipType relType)
        {
            // The successor counts as critical if either its start bit or its finish bit is set.
            bool succIsCritical =
                (actWeakCriticality.rawArrayUnsafe[succActId].data & (StartCriticalBit | FinishCriticalBit)) != 0;

            RelationshipType effectiveType = relType;
            // A milestone has only one end, so a link tied to its other end is read against the
            // end it has: for a start milestone FS becomes SS and FF becomes SF, and for a finish
            // milestone SS becomes FS and SF becomes FF. Other activity kinds keep relType.
            switch (activities.rawArrayUnsafe[predActId].predsOffset_activityType & ActivityTypeMask)
            {
                case StartMilestoneType:
                    if (relType == RelationshipType.FS)
                        effectiveType = RelationshipType.SS;
                    else if (relType == RelationshipType.FF)
                        effectiveType = RelationshipType.SF;
                    break;
                case FinishMilestoneType:
                    if (relType == RelationshipType.SS)
                        effectiveType = RelationshipType.FS;
                    else if (relType == RelationshipType.SF)
                        effectiveType = RelationshipType.FF;
                    break;
            }

            WeakCriticality predCriticality = actWeakCriticality.rawArrayUnsafe[predActId];
            bool predStartIsCritical = (predCriticality.data & StartCriticalBit) == StartCriticalBit;
            bool predFinishIsCritical = (predCriticality.data & FinishCriticalBit) == FinishCriticalBit;

            bool predSideIsCritical;
            // The type's first letter names the predecessor end that is checked. Example: the
            // predecessor is a start milestone with data 4 and the link is FF, so it becomes SF
            // and predSideIsCritical is true; with successor data 8 the result is DrivingCritical.
            switch (effectiveType)
            {
                case RelationshipType.FS:
                case RelationshipType.FF:
                    predSideIsCritical = predFinishIsCritical;
                    break;
                case RelationshipType.SS:
                case RelationshipType.SF:
                    predSideIsCritical = predStartIsCritical;
                    break;
                // Any value outside the four types leaves the predecessor side non-critical, which
                // yields Driving.
                default:
                    predSideIsCritical = false;
                    break;
            }

            return predSideIsCritical && succIsCritical ? LinkStyle.DrivingCritical : LinkStyle.Driving;
        }

        /// <summary>
        /// The row activity is the successor here, so actId is passed in the successor position.
        /// </summary>
        internal static LinkStyle PredecessorLinkStyle(
            TypedIndexArray<ActivityInputs> activities,
            TypedIndexArray<WeakCriticality> actWeakCriticality,
            int actId,
            int predActId,
            RelationshipType relType)
        {
            return DrivingLinkStyle(activities, actWeakCriticality, actId, predActId, relType);
        }

        /// <summary>
        /// The row activity is the predecessor here, so the ids are swapped before the shared
        /// check.
        /// </summary>
        internal static LinkStyle SuccessorLinkStyle(
            TypedIndexArray<ActivityInputs> activities,
            TypedIndexArray<WeakCriticality> actWeakCriticality,
            int actId,
            int succActId,
            RelationshipType relType)
        {
            return DrivingLinkStyle(activities, actWeakCriticality, succActId, actId, relType);
        }

        /// <summary>
        /// Used by SetRowLinks for predecessor relationships, with the row activity as successor.
        /// </summary>
        internal static LinkStyle IncomingLinkStyle(
            TypedIndexArray<ActivityInputs> activities,
            TypedIndexArray<WeakCriticality> actWeakCriticality,
            int actId,
            int predActId,
            RelationshipType relType)
        {
            return DrivingLinkStyle(activities, actWeakCriticality, actId, predActId, relType);
        }

        /// <summary>
        /// Used by SetRowLinks for successor relationships; the ids are swapped as in
        /// SuccessorLinkStyle.
        /// </summary>
        internal static LinkStyle OutgoingLinkStyle(
            TypedIndexArray<ActivityInputs> activities,
            TypedIndexArray<WeakCriticality> actWeakCriticality,
            int actId,
            int succActId,
            RelationshipType relType)
        {
            return DrivingLinkStyle(activities, actWeakCriticality, succActId, actId, relType);
        }

        internal static LinkStyle PredecessorDrivingLinkStyle(
            TypedIndexArray<ActivityInputs> activities,
            TypedIndexArray<WeakCriticality> actWeakCriticality,
            int actId,
            int predActId,
            RelationshipType relType)
        {
            return DrivingLinkStyle(activities, actWeakCriticality, actId, predActId, relType);
        }

        private static LinkData CreateLinkData(
            RelationshipInputs rel,
            int relId,
            RelationshipType relType,
            LinkStyle style,
            TypedIndexArray<int> remLags,
            TypedIndexArray<int> relDrivingDates)
        {
            // A remaining lag of zero sets lagDate to NaN; any other lag puts it at the driving
            // date. Example: remLags 0 gives NaN, while remLags 480 with driving date 9000 gives
            // 9000.
            double drivingDate = relDrivingDates.rawArrayUnsafe[relId];
            double lagDate = remLags.rawArrayUnsafe[relId] == 0 ? double.NaN : drivingDate;
            // Only the sign bit of the packed word is tested for the exists flag.
            bool exists = (rel.exists_ignored_hasLag_unused_isFinal_relType_id & int.MinValue) != 0;
            return new LinkData(rel.relatedId, relType, lagDate, drivingDate, exists, style);
        }

        internal static void SetRowLinks(
            ScheduleInputs<Types.UnifiedCalendarVersion> schedule,
            TypedIndexArray<ActivityInputs> activities,
            TypedIndexArray<int> remLags,
            TypedIndexArray<int> relDrivingDates,
            TypedIndexArray<bool> relDrivingDateIsActive,
            TypedIndexArray<bool> relIsDriving,
            TypedIndexArray<WeakCriticality> actWeakCriticality,
            RowGeometry geom,
            int actId,
            ActivityInputs activity)
        {
            // The list is cleared before filling, so a reused RowGeometry keeps no links from an
            // earlier activity.
            geom.incomingLinks.Clear();
            foreach (RelationshipInputs rel in Drarotro.Helpers.getActivityPredecessorRelationships(schedule, activity))
            {
                // The id and type are unpacked with the masks and shift above; relId then indexes
                // every relationship array.
                int relId = rel.exists_ignored_hasLag_unused_isFinal_relType_id & RelationshipIdMask;
                RelationshipType relType = (RelationshipType)(rel.exists_ignored_hasLag_unused_isFinal_relType_id >> RelationshipTypeShift & RelationshipTypeMask);
                LinkStyle style;
                // Inactive takes priority over non-driving: a relationship with an inactive
                // driving date is styled Inactive even if relIsDriving is set. Only active driving
                // links reach the criticality check.
                if (!relDrivingDateIsActive.rawArrayUnsafe[relId])
                    style = LinkStyle.Inactive;
                else if (!relIsDriving.rawArrayUnsafe[relId])
                    style = LinkStyle.NonDriving;
                else
                    style = IncomingLinkStyle(activities, actWeakCriticality, actId, rel.relatedId, relType);
                geom.incomingLinks.Add(CreateLinkData(rel, relId, relType, style, remLags, relDrivingDates));
            }

            // Same steps for successors, with the row activity as predecessor and rel.relatedId as
            // successor.
            geom.outgoingLinks.Clear();
            foreach (RelationshipInputs rel in Drarotro.Helpers.getActivitySuccessorRelationships(schedule, activity))
            {
                int relId = rel.exists_ignored_hasLag_unused_isFinal_relType_id & RelationshipIdMask;
                RelationshipType relType = (RelationshipType)(rel.exists_ignored_hasLag_unused_isFinal_relType_id >> RelationshipTypeShift & RelationshipTypeMask);
                LinkStyle style;
                if (!relDrivingDateIsActive.rawArrayUnsafe[relId])
                    style = LinkStyle.Inactive;
                else if (!relIsDriving.rawArrayUnsafe[relId])
                    style = LinkStyle.NonDriving;
                else
                    style = OutgoingLinkStyle(activities, actWeakCriticality, actId, rel.relatedId, relType);
                geom.outgoingLinks.Add(CreateLinkData(rel, relId, relType, style, remLags, relDrivingDates));
            }
        }

        internal static void SetInProgressBarGeometry(
            ScheduleInputs<Types.UnifiedCalendarVersion> schedule,
            TypedIndexArray<int> actRemStarts,
            TypedIndexArray<int> actRemFinishes,
            int currentInstantMin,
            int mediumLinkMaxFloat,
            RowGeometry geom,
            int actId,
            ActivityInputs activity,
            int totalFloat)
        {
            // Packed flags word; bit 8 and bit 16 are read as started-in-future and
            // finished-in-future.
            int flags = activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes;
            int actualStart;
            double? futureActualStart;

            // In period mode, an activity flagged as started in the future has its actual part
            // begin at periodStartDataDate, and its real actual start is kept as a separate
            // marker.
            if (schedule.currentForwardPassMode.Tag == PeriodForwardPassModeTag)
            {
                bool startedInFuture = (flags & StartedInFutureFlag) != 0;
                actualStart = startedInFuture ? schedule.periodStartDataDate : activity.actualStartR;
                futureActualStart = startedInFuture ? (double?)activity.actualStartR : null;
            }
            else
            {
                actualStart = activity.actualStartR;
                // Outside period mode, a marker is set only when actualStartR is below
                // int.MaxValue and later than currentInstantMin. Example: currentInstantMin 1000
                // and actualStartR 1200 put the marker at 1200, and the actual part still begins
                // at 1200.
                futureActualStart =
                    activity.actualStartR < int.MaxValue && activity.actualStartR > currentInstantMin
                        ? (double?)activity.actualStartR
                        : null;
            }

            // The actual part runs from the chosen start to the current instant; the forecast part
            // comes from the remaining start and finish arrays for actId.
            geom.actualPartX = new CoordinateInterval(actualStart, currentInstantMin);
            geom.futureActualStartX = futureActualStart;
            // An in-progress bar has no actual finish, so a finish marker left on the geometry
            // from earlier use is cleared.
            geom.futureActualFinishX = null;
            geom.forecastPartX = new CoordinateInterval(actRemStarts.rawArrayUnsafe[actId], actRemFinishes.rawArrayUnsafe[actId]);

            // Shade comes from total float. Example: with mediumLinkMaxFloat 10, a float of 0 or
            // less gives Critical, 5 gives NearCritical, and 11 gives NonCritical.
            if (totalFloat <= 0)
                geom.barShade = BarShade.Critical;
            else if (totalFloat <= mediumLinkMaxFloat)
                geom.barShade = BarShade.NearCritical;
            else
                geom.barShade = BarShade.NonCritical;
        }

        internal static void SetCompletedBarGeometry(
            ScheduleInputs<Types.UnifiedCalendarVersion> schedule,
            RowGeometry geom,
            ActivityInputs activity)
        {
            // The same packed flags word as above, here tested for both the start and the finish
            // bits.
            int flags = activity.hasSuspension_hasExternalEarlyStart_isConstrained_wasStartedInFuture_wasFinishedInFuture_stableOnFinishMinutes;
            int actualStart;
            int actualFinish;
            double? futureActualStart;
            double? futureActualFinish;

            // In period mode, each actual date flagged as lying in the future is drawn at
            // periodStartDataDate, and its real value goes to the matching marker.
            if (schedule.currentForwardPassMode.Tag == PeriodForwardPassModeTag)
            {
                bool startedInFuture = (flags & StartedInFutureFlag) != 0;
                bool finishedInFuture = (flags & FinishedInFutureFlag) != 0;
                actualStart = startedInFuture ? schedule.periodStartDataDate : activity.actualStartR;
                actualFinish = finishedInFuture ? schedule.periodStartDataDate : activity.actualFinishR;
                futureActualStart = startedInFuture ? (double?)activity.actualStartR : null;
                futureActualFinish = finishedInFuture ? (double?)activity.actualFinishR : null;
            }
            else
            {
                // Outside period mode the recorded actual dates are drawn as they are, and no
                // future markers are set.
                actualStart = activity.actualStartR;
                actualFinish = activity.actualFinishR;
                futureActualStart = null;
                futureActualFinish = null;
            }

            geom.actualPartX = new CoordinateInterval(actualStart, actualFinish);
            geom.futureActualStartX = futureActualStart;
            geom.futureActualFinishX = futureActualFinish;
            // A completed bar has no forecast part, and its shade is always NonCritical whatever
            // its float.
            geom.forecastPartX = CoordinateInterval.Empty;
            geom.barShade = BarShade.NonCritical;
        }
    }
}
