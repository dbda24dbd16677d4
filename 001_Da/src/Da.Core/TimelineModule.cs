/*
 * Assigns each schedule revision entry and revision group in the Timeline a numeric order by its
 * revision kind, and caches sort key arrays per kind. Group rows get their order and column
 * headers from addScheduleRevisionGroupItem, which appends a list box item to the shared
 * addToListBoxBuf buffer. Revision items get their order from scheduleRevisionItemOrder. For most
 * kinds an item's order is ten above its group's order.
 */
using System;
using System.Collections.Generic;
using Key = Da.Shared.RevisionKey;
using KeyDir = Da.Shared.RevisionKeyDirection;

namespace Da;
using static UtilFs.General;
using KeyValue = ValueTuple<Key, KeyDir>;


public static partial class TimelineModule {
    /// <summary>
    /// Returns the revision item, its order and a true flag. The order is chosen by the tag of the
    /// kind computed from the item's revision, not from a stored kind.
    /// </summary>
    internal static (object, int, bool) scheduleRevisionItemOrder(TimelineNodeType matchValue) {
        var i = ((TimelineNodeType.ScheduleRevision)matchValue).Item;
        switch (AnnotatedSyntheticEventModule.getKind(i.revision).Tag) {
            case 0: // StructureChanged
            case 1: // StructureInverted
            // Tags 0 and 1 and any tag not listed share the structure order, 1010.
            default:
                return (i, 1010, true);
            // Each item order matches a group order below. For example, CalendarEdited is 810 here
            // and 800 for its group, and ActivityTypeChanged is 670 here and 660 for its group.
            case 2: // CalendarEdited
                return (i, 810, true);
            case 3: // CalendarReassigned
                return (i, 670, true);
            case 4: // ActivityTypeChanged
                return (i, 670, true);
            case 5: // ConstraintChanged
                return (i, 670, true);
            case 6: // ActualStartImproperlyChanged
                return (i, 670, true);
            case 8: // ForecastDurationChanged
                return (i, 710, true);
            case 7: // ActualFinishImproperlyChanged
                return (i, 670, true);
            case 9: // SuspendResumeChanged
                return (i, 670, true);
            case 10: // ActivityWbsNodeChanged
                return (i, 670, true);
            // The external predecessor and lag kinds have the highest orders: 1130 and 1110 for
            // items, against 1120 and 1100 for their groups.
            case 13: // ActivityExternalPredecessorModified
                return (i, 1130, true);
            case 11: // ActivityNameChanged
                return (i, 670, true);
            case 12: // ActivityExternalEarlyStartChanged
                return (i, 670, true);
            case 14: // LagChanged
                return (i, 1110, true);
            case 16: // WbsNodeNameChanged
                return (i, 910, true);
            case 15: // WbsNodeAddedOrRemoved
                // WBS add or remove is 915 for an item and 905 for its group.
                // SchedulingOptionChanged is 903 for an item and 900 for its group.
                return (i, 915, true);
            case 17: // SchedulingOptionChanged
                return (i, 903, true);
        }
    }

    /// <summary>
    /// Unlike the item method, this switches on the kind stored on the group (revisionKind). It
    /// records the group's row in addToListBoxBuf instead of returning a value.
    /// </summary>
    internal static void addScheduleRevisionGroupItem(TimelineNode node, TimelineNodeType matchValue) {
        var i = ((TimelineNodeType.ScheduleRevisionGroup)matchValue).Item;
        int order;
        object headers;
        switch (i.revisionKind.Tag) {
            case 0: // StructureChanged
            case 1: // StructureInverted
            default:
                // Tags 0 and 1 and any unlisted tag use the network revision headers at order
                // 1000.
                order = 1000; headers = networkRevisedHeaders; break;
            case 2: // CalendarEdited
                // CalendarEdited gets an empty string as its headers, so it shows no descriptor
                // text.
                order = 800; headers = ""; break;
            case 3: // CalendarReassigned
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case 4: // ActivityTypeChanged
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case 5: // ConstraintChanged
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case 6: // ActualStartImproperlyChanged
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case 8: // ForecastDurationChanged
                order = 700; headers = forecastDurationChangedHeaders; break;
            case 7: // ActualFinishImproperlyChanged
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case 9: // SuspendResumeChanged
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case 10: // ActivityWbsNodeChanged
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case 11: // ActivityNameChanged
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case 12: // ActivityExternalEarlyStartChanged
                order = 660; headers = activityFloatBeforeAndAfterHeaders; break;
            case 13: // ActivityExternalPredecessorModified
                order = 1120; headers = externalPredModifiedHeaders; break;
            case 14: // LagChanged
                order = 1100; headers = lagRevisedHeaders; break;
            case 15: // WbsNodeAddedOrRemoved
                order = 905;
                // These headers are built as an anonymous object with a schema string and its
                // description. WbsNodeNameChanged builds the same shape at order 900.
                headers = new {
                    timelineNodeTextSchemaString = "wbs node",
                    timelineNodeTextSchemaStringDescriptorTypes = "The WBS ID and (changed) name. Drag the left border of the Timeline pane to increase the amount of visible text."
                };
                break;
            case 16: // WbsNodeNameChanged
                order = 900;
                headers = new {
                    timelineNodeTextSchemaString = "wbs node",
                    timelineNodeTextSchemaStringDescriptorTypes = "The WBS ID and (changed) name. Drag the left border of the Timeline pane to increase the amount of visible text."
                };
                break;
            // SchedulingOptionChanged shares order 900 with WbsNodeNameChanged but uses "option"
            // headers.
            case 17: // SchedulingOptionChanged
                order = 900;
                headers = new {
                    timelineNodeTextSchemaString = "option",
                    timelineNodeTextSchemaStringDescriptorTypes = "The scheduling option that was revised"
                };
                break;
        }
        // The row is keyed by the group's column header node id and links back to node.id. All
        // five trailing flags are passed as false.
        addToListBoxBuf.Add(new Controls.SuperListBoxItem(i.columnHeaderNodeId, headers, node.id, order, false, false, false, false, false));
    }

    /// <summary>
    /// Returns the sort key list for a kind. The list is built once and then reused from
    /// sortKeyArraysByKind, so later calls for the same kind get the same list instance.
    /// </summary>
    internal static List<KeyValue> getOrAddSortKeyArray(RevisionSortKeys sortKeys, Dictionary<SyntheticEventKind, List<KeyValue>> sortKeyArraysByKind, SyntheticEventKind kind) {
        var x = __neced109b72586d28fcac4bd5(sortKeyArraysByKind, kind);
        // On a hit, the cached list is returned and getKeyArray is not called again.
        if (x.IsValueSome) {
            return x.Value;
        }
        var z = getKeyArray(kind, sortKeys);
        // Add is reached only after the lookup finds no value for this kind. The new list is
        // stored before it is returned.
        sortKeyArraysByKind.Add(kind, z);
        return z;
    }
}
