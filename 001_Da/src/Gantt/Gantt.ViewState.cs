// The Gantt's view state of an analysed dataset (GanttViewState) and the functions the program changes it with
// (Gantt.set*, updateViewStateAfterReanalysis), as the program calls them
// (Da/Program.GanttSetters.cs, Da/Program.AnnotationPages.cs), the setting names (Data/Src/Gantt/Gantt.cs) and FilterGroupSortOptions.
using System;
using System.Collections.Generic;
using System.Linq;
using Da.Shared;
using Drarotro;
using Drarotro.Scheduling;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Gantt
    {
        /// The Gantt of a dataset: how its activities are sorted, grouped and filtered, whether that is locked (the rows
        /// then keep their order when the selected event changes), what is drawn, the rows it shows (row id = index),
        /// the selected row and the export dialog.
        [Serializable]
        public sealed class GanttViewState
        {
            public readonly FilterGroupSortOptions options;
            public readonly bool isLocked;
            public readonly bool showAnnotations;
            public readonly bool showExceptionLines;
            public readonly GanttRowData[] rows;
            public readonly FSharpValueOption<int> selectedRow;
            public readonly ExportVM exportVM;

            public GanttViewState(FilterGroupSortOptions options, bool isLocked, bool showAnnotations, bool showExceptionLines,
                GanttRowData[] rows, FSharpValueOption<int> selectedRow, ExportVM exportVM)
            {
                this.options = options;
                this.isLocked = isLocked;
                this.showAnnotations = showAnnotations;
                this.showExceptionLines = showExceptionLines;
                this.rows = rows;
                this.selectedRow = selectedRow;
                this.exportVM = exportVM;
            }

            /// <summary>
            /// A null argument keeps the current value. Passing rows clears the selection, because
            /// a row id is an index into rows and could name a different row afterwards.
            /// </summary>
            internal GanttViewState With(FilterGroupSortOptions options = null, bool? isLocked = null, bool? showAnnotations = null,
                bool? showExceptionLines = null, GanttRowData[] rows = null) =>
                new GanttViewState(options ?? this.options, isLocked ?? this.isLocked, showAnnotations ?? this.showAnnotations,
                    showExceptionLines ?? this.showExceptionLines, rows ?? this.rows,
                    rows == null ? selectedRow : FSharpValueOption<int>.ValueNone, exportVM);
        }

        /// The built-in filters with the names of their settings.
        internal static readonly (BuiltInActivityFilter, string)[] builtInFilterSettings =
        {
            (BuiltInActivityFilter.DrivingPath, GanttBuiltInFilterDrivingPathSetting),
            (BuiltInActivityFilter.DrivingPathFromPeriod, GanttBuiltInFilterDrivingPathPeriodSetting),
            (BuiltInActivityFilter.DrivingPathFromAllPeriods, GanttBuiltInFilterDrivingPathAllPeriodsSetting),
            (BuiltInActivityFilter.Critical, GanttBuiltInFilterCriticalSetting),
            (BuiltInActivityFilter.NearCritical, GanttBuiltInFilterNearCriticalSetting),
            (BuiltInActivityFilter.NonCritical, GanttBuiltInFilterNonCriticalSetting),
            (BuiltInActivityFilter.Unstarted, GanttBuiltInFilterUnstartedSetting),
            (BuiltInActivityFilter.InProgress, GanttBuiltInFilterInProgressSetting),
            (BuiltInActivityFilter.Complete, GanttBuiltInFilterCompleteSetting),
        };

        /// The Gantt of a dataset just analysed, at the event: the options stored for the dataset (default: by activity
        /// id, ascending, grouped by WBS, no filter), unlocked.
        public static GanttViewState createViewState(Types.DatabaseMetadata database, Guid datasetId,
            DelayCalculation.PartitionedDataset partitioned, TimelineEventPtr eventPtr)
        {
            bool readBool(string name, bool defaultValue)
            {
                var value = Database.tryReadDatasetSetting(database, datasetId, name);
                // Any stored value other than "true" reads as false. The default applies only when
                // the setting is missing.
                return value.IsSome ? value.Value == "true" : defaultValue;
            }
            var sortSetting = Database.tryReadDatasetSetting(database, datasetId, GanttSortFieldSetting);
            // The sort field is stored by its tag's name. A missing or unknown name falls back to
            // sorting by activity id.
            var sortField = Da.Internal.Gantt.activityListFields.FirstOrDefault(field => sortSetting.IsSome && field.Tag.ToString() == sortSetting.Value)
                ?? ActivitySortField.ActivityId;
            var activeFilters = new HashSet<BuiltInActivityFilter>(
                builtInFilterSettings.Where(filter => readBool(filter.Item2, false)).Select(filter => filter.Item1));
            var options = new FilterGroupSortOptions(sortField, readBool(GanttSortFieldIsAscendingSetting, true),
                readBool(GanttIsGroupedByWbsSetting, true), readBool(GanttIsFilteringEnabledSetting, false),
                readBool(GanttMustMatchAllFiltersSetting, false), new ReadOnlyHashSet<BuiltInActivityFilter>(activeFilters));
            var exportDirectory = Database.tryReadDatasetSetting(database, datasetId, GanttLastSuccessfulExportDirectory);
            // With no stored export folder, the path is empty.
            var exportVM = new ExportVM(exportDirectory.IsSome ? exportDirectory.Value : "", true);
            // A new view state is always unlocked and has no selected row.
            return new GanttViewState(options, false, readBool(GanttShowDelayAnnotationsSetting, true),
                readBool(GanttShowExceptionLinesSetting, false), computeRows(partitioned, eventPtr, options),
                FSharpValueOption<int>.ValueNone, exportVM);
        }

        /// The rows of the Gantt at the event: the activities of the event's period that pass the filters (when
        /// filtering is enabled and a filter is active: all of them, or any of them, must match), sorted by the sort
        /// field (ties by activity id), either flat or under their WBS nodes (each node followed by its sub-nodes and
        /// then its activities; nodes without a shown activity below them are left out).
        public static GanttRowData[] computeRows(DelayCalculation.PartitionedDataset partitioned, TimelineEventPtr eventPtr,
            FilterGroupSortOptions options)
        {
            int period = eventPtr.period;
            var unified = partitioned.unified;
            var network = unified.schedule.revisionData;
            // Only eventPtr's period is used here, so every event within one period gives the same
            // rows.
            var snapshot = unified.snapshots.rawArrayUnsafe[period];
            var simulation = partitioned.simulated.simulations.rawArrayUnsafe[period];
            // the schedule at the start of the event's period
            var cache = new DelayCalculation.ScheduleInputsOutputsCache(unified.schedule);
            // Filters and sort keys see the schedule at the period's start, not at the event
            // itself.
            var inputs = cache.createInputsAtPeriodStart(partitioned.customized, period);
            var outputs = cache.createUpdatedOutputs(partitioned.customized, simulation, inputs);
            var forward = outputs.forwardPass;
            var backward = outputs.backwardPass;
            int nearCriticalMax = simulation.parameters.nearCriticalMax;
            string[] codes = network._activityCodes.rawArrayUnsafe;

            // The smaller of the start and finish floats counts, so an activity is critical when
            // either end is.
            int totalFloat(int actId) =>
                Math.Min(backward.actStartTotalFloats.rawArrayUnsafe[actId], backward.actFinishTotalFloats.rawArrayUnsafe[actId]);
            bool matches(BuiltInActivityFilter filter, int actId)
            {
                int tf = totalFloat(actId);
                switch (filter.Tag)
                {
                    // Both driving-path filters test the same condition here: no float, with that
                    // float driven by the project finish.
                    case 0: // DrivingPath
                    case 1: // DrivingPathFromPeriod
                        return tf <= 0 && backward.actTotalFloatDrivenByProjectFinish.rawArrayUnsafe[actId];
                    case 2: return partitioned.simulated.isActInAnyDrivingPath.rawArrayUnsafe[actId];
                    case 3: return tf <= 0;
                    // Near critical means float above 0 up to nearCriticalMax inclusive. With a
                    // maximum of 2400, float 2400 matches and 2401 does not.
                    case 4: return tf > 0 && tf <= nearCriticalMax;
                    case 5: return tf > nearCriticalMax;
                    case 6: return forward.actStatuses.rawArrayUnsafe[actId] == ActivityStatus.Unstarted;
                    case 7: return forward.actStatuses.rawArrayUnsafe[actId] == ActivityStatus.InProgress;
                    // Complete, and any tag beyond those above, lands here.
                    default: return forward.actStatuses.rawArrayUnsafe[actId] == ActivityStatus.Complete;
                }
            }
            bool isShown(int actId)
            {
                // Activities absent from this period's snapshot are never shown, whatever the
                // filters.
                if (!snapshot.activityExists.rawArrayUnsafe[actId])
                    return false;
                // Filtering enabled with no active filter shows every existing activity.
                if (!options.enableFiltering || options.activeFilters.Count == 0)
                    return true;
                return options.mustMatchAllFilters
                    ? options.activeFilters.All(filter => matches(filter, actId))
                    : options.activeFilters.Any(filter => matches(filter, actId));
            }
            int sortKey(int actId)
            {
                switch (options.sortField.Tag)
                {
                    case ActivitySortField.Tags.TopoOrdinal:
                        return partitioned.analyzed.structures.rawArrayUnsafe[period].topoSortOrdinals.rawArrayUnsafe[actId];
                    case ActivitySortField.Tags.RemainingEarlyStart: return forward.actRemEarlyStarts.rawArrayUnsafe[actId];
                    case ActivitySortField.Tags.RemainingEarlyFinish: return forward.actRemEarlyFinishes.rawArrayUnsafe[actId];
                    // Other sort fields all get key 0, so only the activity code orders them.
                    default: return 0;
                }
            }
            int compare(int act1, int act2)
            {
                int byField = sortKey(act1).CompareTo(sortKey(act2));
                // Ties fall back to ordinal code order, which does not depend on culture.
                int result = byField != 0 ? byField : string.CompareOrdinal(codes[act1], codes[act2]);
                // Descending negates the whole result, so tied activities are also in reverse code
                // order.
                return options.sortAscending ? result : -result;
            }

            var shown = Enumerable.Range(0, network.numActivities).Where(isShown).ToList();
            shown.Sort(compare);
            if (!options.groupByWbs)
                return shown.Select(actId => GanttRowData.NewActivityRow(actId, FSharpValueOption<int>.ValueNone)).ToArray();

            // Activities are grouped by their WBS node in this period's snapshot. A node with no
            // shown activity yields an empty sequence.
            var activitiesByNode = shown.ToLookup(actId => snapshot.activityWbsNode.rawArrayUnsafe[actId]);
            var rows = new List<GanttRowData>();
            bool addNode(Types.UnifiedWbsNode node)
            {
                // The header's index is kept so the header can be removed when nothing below it is
                // shown.
                int headerIdx = rows.Count;
                rows.Add(GanttRowData.NewWbsRow(node.id));
                bool hasActivities = false;
                // Sub-nodes come before the node's own activities.
                foreach (var child in node.children)
                    hasActivities |= addNode(child);
                foreach (int actId in activitiesByNode[node.id])
                {
                    rows.Add(GanttRowData.NewActivityRow(actId, FSharpValueOption<int>.NewValueSome(node.id)));
                    hasActivities = true;
                }
                if (!hasActivities)
                    rows.RemoveAt(headerIdx);
                return hasActivities;
            }
            // The root is treated like any other node, so its header row stays only when some
            // activity is shown.
            addNode(unified.schedule.wbs.rootNode);
            return rows.ToArray();
        }

        static GanttViewState setOptions(Types.DatabaseMetadata database, Guid datasetId, DelayCalculation.PartitionedDataset partitioned,
            TimelineEventPtr eventPtr, string settingName, string settingValue, FilterGroupSortOptions options, GanttViewState gvs)
        {
            // The choice is stored for the dataset first. Recomputing the rows then clears the
            // selected row.
            Database.tryWriteDatasetSetting(database, datasetId, settingName, settingValue);
            return gvs.With(options: options, rows: computeRows(partitioned, eventPtr, options));
        }

        /// <summary>
        /// Lowercase "true" is the only value readBool reads as true.
        /// </summary>
        static string settingOf(bool value) => value ? "true" : "false";

        public static GanttViewState setSortField(Types.DatabaseMetadata database, Guid datasetId, DelayCalculation.PartitionedDataset partitioned,
            TimelineEventPtr eventPtr, ActivitySortField field, GanttViewState gvs)
        {
            var o = gvs.options;
            // The field is stored by its tag's name, which createViewState matches against the
            // list of fields.
            return setOptions(database, datasetId, partitioned, eventPtr, GanttSortFieldSetting, field.Tag.ToString(),
                new FilterGroupSortOptions(field, o.sortAscending, o.groupByWbs, o.enableFiltering, o.mustMatchAllFilters, o.activeFilters), gvs);
        }

        public static GanttViewState setSortFieldIsAscending(Types.DatabaseMetadata database, Guid datasetId, DelayCalculation.PartitionedDataset partitioned,
            TimelineEventPtr eventPtr, bool isAscending, GanttViewState gvs)
        {
            var o = gvs.options;
            return setOptions(database, datasetId, partitioned, eventPtr, GanttSortFieldIsAscendingSetting, settingOf(isAscending),
                new FilterGroupSortOptions(o.sortField, isAscending, o.groupByWbs, o.enableFiltering, o.mustMatchAllFilters, o.activeFilters), gvs);
        }

        public static GanttViewState setIsGroupedByWbs(Types.DatabaseMetadata database, Guid datasetId, DelayCalculation.PartitionedDataset partitioned,
            TimelineEventPtr eventPtr, bool isGrouped, GanttViewState gvs)
        {
            var o = gvs.options;
            return setOptions(database, datasetId, partitioned, eventPtr, GanttIsGroupedByWbsSetting, settingOf(isGrouped),
                new FilterGroupSortOptions(o.sortField, o.sortAscending, isGrouped, o.enableFiltering, o.mustMatchAllFilters, o.activeFilters), gvs);
        }

        public static GanttViewState setIsFilteringEnabled(Types.DatabaseMetadata database, Guid datasetId, DelayCalculation.PartitionedDataset partitioned,
            TimelineEventPtr eventPtr, bool isEnabled, GanttViewState gvs)
        {
            var o = gvs.options;
            return setOptions(database, datasetId, partitioned, eventPtr, GanttIsFilteringEnabledSetting, settingOf(isEnabled),
                new FilterGroupSortOptions(o.sortField, o.sortAscending, o.groupByWbs, isEnabled, o.mustMatchAllFilters, o.activeFilters), gvs);
        }

        public static GanttViewState setMustMatchAllFilters(Types.DatabaseMetadata database, Guid datasetId, DelayCalculation.PartitionedDataset partitioned,
            TimelineEventPtr eventPtr, bool mustMatchAllFilters, GanttViewState gvs)
        {
            var o = gvs.options;
            return setOptions(database, datasetId, partitioned, eventPtr, GanttMustMatchAllFiltersSetting, settingOf(mustMatchAllFilters),
                new FilterGroupSortOptions(o.sortField, o.sortAscending, o.groupByWbs, o.enableFiltering, mustMatchAllFilters, o.activeFilters), gvs);
        }

        public static GanttViewState setFilterIsActive(Types.DatabaseMetadata database, Guid datasetId, DelayCalculation.PartitionedDataset partitioned,
            TimelineEventPtr eventPtr, BuiltInActivityFilter filter, bool isActive, GanttViewState gvs)
        {
            var o = gvs.options;
            var filters = isActive ? o.activeFilters.Add(filter) : o.activeFilters.Remove(filter);
            // Each filter has exactly one setting. First throws for a filter missing from
            // builtInFilterSettings.
            string settingName = builtInFilterSettings.First(entry => entry.Item1.Equals(filter)).Item2;
            return setOptions(database, datasetId, partitioned, eventPtr, settingName, settingOf(isActive),
                new FilterGroupSortOptions(o.sortField, o.sortAscending, o.groupByWbs, o.enableFiltering, o.mustMatchAllFilters, filters), gvs);
        }

        /// Locks (or unlocks) the filtered, sorted and grouped rows: while locked they keep their order when the selected
        /// event changes; unlocking sorts and filters them at the event again.
        public static GanttViewState setLockFilterSortGroup(DelayCalculation.PartitionedDataset partitioned, TimelineEventPtr eventPtr,
            bool isLocked, GanttViewState gvs) =>
            isLocked ? gvs.With(isLocked: true) : gvs.With(isLocked: false, rows: computeRows(partitioned, eventPtr, gvs.options));

        public static GanttViewState setShowExceptionLines(Types.DatabaseMetadata database, Guid datasetId, bool show, GanttViewState gvs)
        {
            Database.tryWriteDatasetSetting(database, datasetId, GanttShowExceptionLinesSetting, settingOf(show));
            // This only changes drawing: the rows and the selection stay as they are.
            return gvs.With(showExceptionLines: show);
        }

        public static GanttViewState setShowAnnotations(Types.DatabaseMetadata database, Guid datasetId, bool show, GanttViewState gvs)
        {
            Database.tryWriteDatasetSetting(database, datasetId, GanttShowDelayAnnotationsSetting, settingOf(show));
            return gvs.With(showAnnotations: show);
        }

        /// The view state over a dataset analysed again: the rows at the event (the first event of the dataset when none
        /// is given), handed to the Gantt's controller with their bars.
        public static GanttViewState updateViewStateAfterReanalysis(Da.Views.GanttController controller, DelayCalculation.PartitionedDataset partitioned,
            FSharpValueOption<TimelineEventPtr> eventPtr, GanttViewState gvs)
        {
            // Without an event, the pointer is built with zeros, giving the timeline's first
            // event.
            var ptr = eventPtr.IsSome ? eventPtr.Value : new TimelineEventPtr(partitioned.timeline, 0, 0, 0);
            // Reanalysis recomputes the rows whatever isLocked is, and this clears the selection.
            var updated = gvs.With(rows: computeRows(partitioned, ptr, gvs.options));
            // The bars are computed from the new rows, so the rows and bars stay aligned by index.
            controller.SetRows(updated.rows, computeRowBars(partitioned, ptr, updated.rows));
            return updated;
        }
    }
}
