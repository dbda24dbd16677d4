using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using Da.Shared;

namespace Da
{
    // The leaves of the timeline's revision groups: one ScheduleRevision node per revision of the group's kind, with the
    // target the timeline's columns show and sort by (ScheduleRevisionProps' Code, Name, PredCode, ... and the structure
    // counts), worked out from the revision's event and the period's diff.
    public static partial class DelayCalculation
    {
        /// Adds under `group` (a ScheduleRevisionGroup just made, its column header id taken) one ScheduleRevision node per
        /// revision of the batch of the group's kind, in the batch's order. Called by makeEventNode.
        static void addRevisionNodes(UnifiedDataset unified, List<TimelineNode> nodesLookup, Simulation.DiffSimulation sim,
            TimelineNode group, AnnotatedSyntheticEvent[] revisions)
        {
            // Only revisions of the group's kind are added, so this reads the kind back from the
            // group's own props.
            SyntheticEventKind kind = ((TimelineNodeType.ScheduleRevisionGroup)group.nodeType).Item.revisionKind;
            // makeEventNode always creates a group's children as a List, so this cast holds for
            // every group it builds.
            var children = (List<TimelineNode>)group.childNodes;
            var parent = FSharpValueOption<TimelineNode>.NewValueSome(group);
            foreach (AnnotatedSyntheticEvent revision in revisions)
            {
                // Each group scans the whole batch. With k groups and n revisions that is k × n
                // checks.
                if (!AnnotatedSyntheticEventModule.getKind(revision).Equals(kind))
                    continue;
                var props = new ScheduleRevisionProps(revision, revisionTarget(unified, sim, revision));
                // The sibling index is taken before the add, so it equals the node's position in
                // children. These node ids follow the group's column header id, because the header
                // id is reserved first.
                children.Add(addNode(nodesLookup, TimelineNodeType.NewScheduleRevision(props), parent, children.Count, new List<TimelineNode>()));
            }
        }

        /// What a revision revised, by its event's kind: the activity (an activity's external predecessor with the
        /// relationship), the relationship, the WBS node, the calendar, the counts of a structure change or the scheduling option.
        static RevisionTargetProps revisionTarget(UnifiedDataset unified, Simulation.DiffSimulation sim, AnnotatedSyntheticEvent revision)
        {
            Types.UnifiedNetwork network = unified.schedule.revisionData;
            // The activity's code is read from the unified network by its index; its name comes
            // from whichever snapshot still holds the activity.
            RevisionTargetProps activity(int actId) =>
                RevisionTargetProps.NewActivity(new Fields2<string, string>(network._activityCodes.rawArrayUnsafe[actId], activityName(network, sim, actId)));
            switch (revision)
            {
                case AnnotatedSyntheticEvent.AnnotatedStructureChanged r:
                    // A single batch is wrapped in an array so both structure kinds are counted by
                    // the same loop.
                    return structureCounts(new[] { r.item.@event.batch });
                case AnnotatedSyntheticEvent.AnnotatedStructureInverted r:
                    return structureCounts(r.item.@event.batches);
                case AnnotatedSyntheticEvent.AnnotatedCalendarEdited r:
                    return RevisionTargetProps.NewCalendar(new Fields1<string>(
                        unified.schedule.Definitions.calendars.rawArrayUnsafe[r.item.@event.calId].name));
                case AnnotatedSyntheticEvent.AnnotatedCalendarReassigned r: return activity(r.item.@event.actId);
                case AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged r: return activity(r.item.@event.actId);
                case AnnotatedSyntheticEvent.AnnotatedConstraintChanged r: return activity(r.item.@event.actId);
                case AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged r: return activity(r.item.@event.actId);
                case AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged r: return activity(r.item.@event.actId);
                case AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged r: return activity(r.item.@event.actId);
                case AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged r: return activity(r.item.@event.actId);
                case AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged r: return activity(r.item.@event.actId);
                case AnnotatedSyntheticEvent.AnnotatedActivityNameChanged r: return activity(r.item.@event.actId);
                case AnnotatedSyntheticEvent.AnnotatedActivityExternalEarlyStartChanged r: return activity(r.item.@event.actId);
                case AnnotatedSyntheticEvent.AnnotatedActivityExternalPredecessorModified r:
                {
                    // the external predecessor (its activity code, its project's code) driving the activity
                    ActivityExternalPredecessorModifiedEvent e = r.item.@event;
                    // For any other change, external stays null, and the predecessor's code,
                    // project code and relationship type are left null.
                    Types.ExternalRelationshipWithDrivingDate external = e.change switch
                    {
                        ExternalRelationshipChange.ExternalRelAdded c => c.item,
                        ExternalRelationshipChange.ExternalRelRemoved c => c.item,
                        ExternalRelationshipChange.ExternalRelModified c => c.item.after,
                        _ => null,
                    };
                    string code = network._activityCodes.rawArrayUnsafe[e.actId];
                    string name = activityName(network, sim, e.actId);
                    // The activity's code and name fill both the first two fields and the last
                    // two.
                    return RevisionTargetProps.NewActivityWithExternal(new Fields7<string, string, string, string, string, string, string>(
                        code, name, external?.relationship.ActivityCode, external?.relationship.ProjectCode,
                        external == null ? null : Helpers.printRelTypeAbbrev(external.relationship.RelationshipType), code, name));
                }
                case AnnotatedSyntheticEvent.AnnotatedLagChanged r:
                {
                    // The relationship is looked up by relId. Its predecessor and successor are
                    // then named like any activity.
                    Types.UnifiedRel rel = network._relationships.rawArrayUnsafe[r.item.@event.relId];
                    return RevisionTargetProps.NewRelationship(new Fields5<string, string, string, string, string>(
                        network._activityCodes.rawArrayUnsafe[rel.predActId], activityName(network, sim, rel.predActId), Helpers.printRelTypeAbbrev(rel.relType),
                        network._activityCodes.rawArrayUnsafe[rel.succActId], activityName(network, sim, rel.succActId)));
                }
                case AnnotatedSyntheticEvent.AnnotatedWbsNodeAddedOrRemoved r:
                {
                    // an added node is named as the period ends, a removed one as it begins
                    int wbsNodeId = r.item.wbsNodeId;
                    Types.ScheduleSnapshot snapshot = r.item.isAdded ? sim.diff.after : sim.diff.before;
                    // This value is a name id: it indexes wbs.nodeNames, not a string.
                    return wbsNode(unified, wbsNodeId, snapshot.wbsNodeName.rawArrayUnsafe[wbsNodeId]);
                }
                case AnnotatedSyntheticEvent.AnnotatedWbsNodeNameChanged r:
                    // inputDataIndex serves as the WBS node's index, and newName as the name id.
                    return wbsNode(unified, r.item.inputDataIndex, r.item.newName);
                case AnnotatedSyntheticEvent.AnnotatedStartToStartLagModeChanged:
                    return RevisionTargetProps.NewSchedulingOptions(new Fields1<string>("Start-to-Start Lag Mode"));
                case AnnotatedSyntheticEvent.AnnotatedAreExternalRelationshipsActiveChanged:
                    return RevisionTargetProps.NewSchedulingOptions(new Fields1<string>("External Relationships Active"));
                // Every kind not matched above gets this label.
                default:
                    return RevisionTargetProps.NewSchedulingOptions(new Fields1<string>("Progressed Scheduling Mode"));
            }
        }

        /// An activity's name as the period ends (as it began, for an activity the period removed).
        static string activityName(Types.UnifiedNetwork network, Simulation.DiffSimulation sim, int actId)
        {
            // The after snapshot is used whenever the activity exists at period end; otherwise the
            // before snapshot is used.
            Types.ScheduleSnapshot snapshot = sim.diff.after.activityExists.rawArrayUnsafe[actId] ? sim.diff.after : sim.diff.before;
            // A snapshot's activityName holds an index into the network's string table, not the
            // text.
            return network._strings.rawArrayUnsafe[snapshot.activityName.rawArrayUnsafe[actId]];
        }

        static RevisionTargetProps wbsNode(UnifiedDataset unified, int wbsNodeId, int nameId) =>
            RevisionTargetProps.NewWbsNode(new Fields2<string, string>(unified.schedule.wbs.nodes.rawArrayUnsafe[wbsNodeId].fullCode,
                unified.schedule.wbs.nodeNames.rawArrayUnsafe[nameId]));

        /// The activities and relationships a structure change added and removed: its fragnets' activities and
        /// relationships (internal and to the rest of the network) and its single relationships.
        static RevisionTargetProps structureCounts(IEnumerable<ScheduleStructure.StructureChangeBatch> batches)
        {
            // With no batches, or only empty ones, all four counts stay 0.
            int numAddedActs = 0, numAddedRels = 0, numRemovedActs = 0, numRemovedRels = 0;
            foreach (ScheduleStructure.StructureChangeBatch batch in batches)
            {
                numAddedActs += batch.addedFragnets.Sum(f => f.activities.Length);
                // A fragnet's relationships are its internal, external-predecessor and
                // external-successor ones. For example, 3 + 1 + 2, plus 4 single relationships,
                // gives 10.
                numAddedRels += batch.addedFragnets.Sum(numRels) + batch.addedSingleRelationships.Length;
                numRemovedActs += batch.removedFragnets.Sum(f => f.activities.Length);
                numRemovedRels += batch.removedFragnets.Sum(numRels) + batch.removedSingleRelationships.Length;
            }
            return RevisionTargetProps.NewStructureChange(new Fields4<int, int, int, int>(numAddedActs, numAddedRels, numRemovedActs, numRemovedRels));
        }

        static int numRels(ScheduleStructure.Fragnet fragnet) =>
            fragnet.internalRelationships.Length + fragnet.externalPredRelationships.Length + fragnet.externalSuccRelationships.Length;
    }
}
