using System;
using System.Collections.Generic;
using Key = Da.Shared.RevisionKey;
using KeyDir = Da.Shared.RevisionKeyDirection;

namespace Da;
using static UtilFs.General;
using KeyValue = ValueTuple<Key, KeyDir>;


public static partial class TimelineModule {
    internal static (object, int, bool) scheduleRevisionItemOrder(TimelineNodeType matchValue) {
        var i = ((TimelineNodeType.ScheduleRevision)matchValue).Item;
        switch (i.Kind.Tag) {
            case SyntheticEventKind.Tags.NetworkModifyTaskPredecessorLink_Added:
            case SyntheticEventKind.Tags.NetworkModifyTaskPredecessorLink_AddedWithRemainingDurationChange:
            default:
                return (i, 1010, true);
            case SyntheticEventKind.Tags.WbsActivities_Added:
                return (i, 810, true);
            case SyntheticEventKind.Tags.WbsActivities_Removed:
                return (i, 670, true);
            case SyntheticEventKind.Tags.Schedule_ProjectFinishDateChanged:
                return (i, 670, true);
            case SyntheticEventKind.Tags.Schedule_ProjectStartDateChanged:
                return (i, 670, true);
            case SyntheticEventKind.Tags.WbsActivities_ScheduleOptionChanged:
                return (i, 670, true);
            case SyntheticEventKind.Tags.WbsActivities_ScheduleOptionChangedWithDurationChange:
                return (i, 710, true);
            case SyntheticEventKind.Tags.WbsActivities_ScheduleOptionChangedWithOtherPropertyChanges:
                return (i, 670, true);
            case SyntheticEventKind.Tags.NetworkModifyTaskCalendarAssignment:
                return (i, 670, true);
            case SyntheticEventKind.Tags.NetworkModifyTaskPreferences:
                return (i, 670, true);
            case SyntheticEventKind.Tags.ExternalPredecessor_TaskModified:
                return (i, 1130, true);
            case SyntheticEventKind.Tags.NetworkModifyTaskSuccessorLink_AddedWithRemainingDurationChange:
                return (i, 670, true);
            case SyntheticEventKind.Tags.NetworkModifyTaskSuccessorLink_Added:
                return (i, 670, true);
            case SyntheticEventKind.Tags.NetworkModifyTaskPreferences_TaskForecastEvent:
                return (i, 1110, true);
            case SyntheticEventKind.Tags.ScheduleRevision_MultiValuePropertyChanged:
                return (i, 910, true);
            case SyntheticEventKind.Tags.WbsActivities_DurationsChanged:
                return (i, 915, true);
            case SyntheticEventKind.Tags.NetworkModifyTaskPredecessorLink_Removed:
            case SyntheticEventKind.Tags.External_PredecessorConnectionWasRemoved:
            case SyntheticEventKind.Tags.NetworkModifyTaskSuccessorLink_Removed:
                return (i, 903, true);
        }
    }

    internal static void addScheduleRevisionGroupItem(TimelineNode node, TimelineNodeType matchValue) {
        var i = ((TimelineNodeType.ScheduleRevisionGroup)matchValue).Item;
        int order;
        object headers;
        switch (i.Kind.Tag) {
            case SyntheticEventKind.Tags.NetworkModifyTaskPredecessorLink_Added:
            case SyntheticEventKind.Tags.NetworkModifyTaskPredecessorLink_AddedWithRemainingDurationChange:
            default:
                order = 1000; headers = networkRevisedHeaders; break;
            case SyntheticEventKind.Tags.WbsActivities_Added:
                order = 800; headers = ""; break;
            case SyntheticEventKind.Tags.WbsActivities_Removed:
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case SyntheticEventKind.Tags.Schedule_ProjectFinishDateChanged:
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case SyntheticEventKind.Tags.Schedule_ProjectStartDateChanged:
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case SyntheticEventKind.Tags.WbsActivities_ScheduleOptionChanged:
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case SyntheticEventKind.Tags.WbsActivities_ScheduleOptionChangedWithDurationChange:
                order = 700; headers = forecastDurationChangedHeaders; break;
            case SyntheticEventKind.Tags.WbsActivities_ScheduleOptionChangedWithOtherPropertyChanges:
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case SyntheticEventKind.Tags.NetworkModifyTaskCalendarAssignment:
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case SyntheticEventKind.Tags.NetworkModifyTaskPreferences:
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case SyntheticEventKind.Tags.NetworkModifyTaskSuccessorLink_AddedWithRemainingDurationChange:
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case SyntheticEventKind.Tags.NetworkModifyTaskSuccessorLink_Added:
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case SyntheticEventKind.Tags.ExternalPredecessor_TaskModified:
                order = 1120; headers = externalPredModifiedHeaders; break;
            case SyntheticEventKind.Tags.NetworkModifyTaskPreferences_TaskForecastEvent:
                order = 1100; headers = lagRevisedHeaders; break;
            case SyntheticEventKind.Tags.WbsActivities_DurationsChanged:
                order = 905;
                headers = new {
                    timelineNodeTextSchemaString = "wbs node",
                    timelineNodeTextSchemaStringDescriptorTypes = "The WBS ID and (changed) name. Drag the left border of the Timeline pane to increase the amount of visible text."
                };
                break;
            case SyntheticEventKind.Tags.ScheduleRevision_MultiValuePropertyChanged:
                order = 900;
                headers = new {
                    timelineNodeTextSchemaString = "wbs node",
                    timelineNodeTextSchemaStringDescriptorTypes = "The WBS ID and (changed) name. Drag the left border of the Timeline pane to increase the amount of visible text."
                };
                break;
            case SyntheticEventKind.Tags.NetworkModifyTaskPredecessorLink_Removed:
                order = 900;
                headers = new {
                    timelineNodeTextSchemaString = "option",
                    timelineNodeTextSchemaStringDescriptorTypes = "The scheduling option that was revised"
                };
                break;
        }
        addToListBoxBuf.Add(new Controls.SuperListBoxItem(i.Title, headers, node.Id, order, false, false, false, false, false));
    }

    internal static List<KeyValue> getOrAddSortKeyArray(RevisionSortKeys sortKeys, Dictionary<SyntheticEventKind, List<KeyValue>> sortKeyArraysByKind, SyntheticEventKind kind) {
        var x = tryGetValueOfGeneralDictionary(sortKeyArraysByKind, kind);
        if (x.IsValueSome) {
            return x.Value;
        }
        var z = getKeyArray(kind, sortKeys);
        sortKeyArraysByKind.Add(kind, z);
        return z;
    }
}
