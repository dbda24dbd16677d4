/*
 * Fills a grid with one selected activity's predecessor or successor relationships and mirrors
 * those rows into a Gantt controller so the two panes line up. UpdateDataset must run before
 * SetRowsForSelectedActivity, and SetRowsForSelectedActivity before UpdateGanttSlimControlRows;
 * otherwise each throws. Grid row ids encode three cases. A non-negative relationship id marks the
 * first row for a given activity, the bitwise complement of the id marks a repeat row for the same
 * activity, and Int32.MinValue marks the selected activity's own row. Alongside sit a
 * copy-on-write set wrapper and the relationship table's column kinds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Controls;
using Da.Views;
using Microsoft.FSharp.Core;
using Drarotro;
using static Da.DelayCalculation;

namespace Da;

public static partial class Gantt {
    [Serializable]
    public partial class ReadOnlyHashSet<a> : IEquatable<ReadOnlyHashSet<a>>, IEnumerable<a> {
        internal HashSet<a> inner;
        internal HashSet<a> Inner => inner;
        /// <summary>
        /// Copies the whole set, adds to the copy and wraps it, leaving this instance unchanged;
        /// the bool from Add is ignored, so adding an existing item still returns a new instance
        /// with equal contents.
        /// </summary>
        public ReadOnlyHashSet<a> Add(a item) {
            var clone = new HashSet<a>(inner);
            var r = clone.Add(item);
            return new ReadOnlyHashSet<a>(clone);
        }
        /// <summary>
        /// Same copy-then-change pattern as Add; removing an absent item returns an equal but
        /// separate instance.
        /// </summary>
        public ReadOnlyHashSet<a> Remove(a item) {
            var clone = new HashSet<a>(inner);
            var r = clone.Remove(item);
            return new ReadOnlyHashSet<a>(clone);
        }
        public bool Contains(a item) => inner.Contains(item);
        public int Count => inner.Count;

        /// <summary>
        /// Content equality goes through the explicit IEquatable implementation; any other type,
        /// including null, gives false.
        /// </summary>
        public override bool Equals(object other) {
            if (other is ReadOnlyHashSet<a> ro)
                return ((IEquatable<ReadOnlyHashSet<a>>)this).Equals(ro);
            return false;
        }
        /// <summary>
        /// Throws on every call, so instances cannot be stored as keys of a Dictionary or HashSet
        /// even though Equals is overridden.
        /// </summary>
        public override int GetHashCode() {
            throw new Exception("don't use hash code");
        }

        #region "IEnumerable"
        System.Collections.IEnumerator System.Collections.IEnumerable.
            GetEnumerator() => inner.GetEnumerator();

        IEnumerator<a> IEnumerable<a>.
            GetEnumerator() => inner.GetEnumerator();
        #endregion

        #region "IEquatable"
        /// <summary>
        /// Equal counts plus every item of this set being found in the other means the two sets
        /// hold the same items. The loop keeps running after a miss, so the cost is always linear
        /// in Count.
        /// </summary>
        bool IEquatable<ReadOnlyHashSet<a>>.Equals(ReadOnlyHashSet<a> other) {
            var otherInner = other.inner;
            if (inner.Count != otherInner.Count) return false;
            var output = true;
            foreach (var item in inner)
                if (!otherInner.Contains(item)) 
                    output = false;
            return output;
        }
        #endregion
    }

    [Serializable]
    [RequireQualifiedAccess]
    public sealed partial class BuiltInActivityFilter : IEquatable<BuiltInActivityFilter> {
        internal readonly int _tag;
    }

    public abstract partial class RelationshipsTableColumn :
        IEquatable<RelationshipsTableColumn> {

        /// <summary>
        /// Each column case wraps one kind value. Relationship describes the link itself, while
        /// PredecessorActivity and SuccessorActivity describe the activity at either end.
        /// </summary>
        [Serializable]
        public class Relationship : RelationshipsTableColumn {
            internal readonly RelationshipColumnKind item;
            internal Relationship(RelationshipColumnKind item) {
                this.item = item;
            }
            public RelationshipColumnKind Item => item;
        }

        [Serializable]
        public class PredecessorActivity : RelationshipsTableColumn {
            internal readonly ActivityColumnKind item;
            internal PredecessorActivity(ActivityColumnKind item) {
                this.item = item;
            }
            public ActivityColumnKind Item => item;
        }

        [Serializable]
        public class SuccessorActivity : RelationshipsTableColumn {
            internal readonly ActivityColumnKind item;
            internal SuccessorActivity(ActivityColumnKind item) {
                this.item = item;
            }
            public ActivityColumnKind Item => item;
        }

    }

    [Serializable]
    public partial class RelationshipsTableManager : Controls.ISuperGridBoxDataSource{
        internal GanttWbsActivityUnificationTree wbsUnificationTree;
        internal bool isUsingWbs;
        internal bool isShowingPreds;

        /// <summary>
        /// Set only at the end of SetRowsForSelectedActivity, and UpdateGanttSlimControlRows
        /// refuses to run while it is unset.
        /// </summary>
        internal FSharpValueOption<int> currentActId;

        internal ScheduleInputsOutputsCache inputsOutputsCache;
        internal GanttSlimController ganttSlimController;

        internal SuperGridBoxController controller;
        internal List<RelationshipsTableColumn> columns;
        internal Dictionary<RelationshipsTableColumn, object> columnIdLookup;

        /// <summary>
        /// Scratch buffers kept across calls and cleared before each use, so rebuilding rows does
        /// not allocate new lists.
        /// </summary>
        internal List<Types.UnifiedRel> relsSortBuf;
        internal List<Controls.SuperListBoxItem> controllerRowsBuf;
        internal List<Controls.SuperGridBoxColumn> controllerColumnsBuf;
        /// <summary>
        /// Activity ids already given a row in the current build; a failed Add means a repeat, and
        /// that row gets a complemented id.
        /// </summary>
        internal HashSet<int> actIdGrouper;
        internal List<Controls.SuperGridBoxCell> cellBuffer;

        /// <summary>
        /// intBuffer2 receives the grid's ordered row ids, and intBuffer receives the matching
        /// Gantt row ids translated from them.
        /// </summary>
        internal List<int> intBuffer;
        internal List<int> intBuffer2;

        internal FSharpValueOption<PartitionedDataset> partitionedDataset;
        internal FSharpValueOption<Simulation.SimulationPtr> simEventPtr;
        public bool IsUsingWbs => isUsingWbs;
        public FSharpValueOption<int> CurrentActId => currentActId;
        public bool IsShowingPreds => isShowingPreds;
        internal void UpdateIsUsingWbs(bool isUsing) {
            isUsingWbs = isUsing;
        }

        /// <summary>
        /// Replaces the dataset but leaves currentActId alone, so rows built earlier keep pointing
        /// at the old selection until SetRowsForSelectedActivity runs again.
        /// </summary>
        internal void UpdateDataset(PartitionedDataset newPartitionedDataset, Simulation.SimulationPtr newSimulationEventPtr) {
            partitionedDataset = FSharpValueOption<PartitionedDataset>.NewValueSome(newPartitionedDataset);
            simEventPtr = FSharpValueOption<Simulation.SimulationPtr>.NewValueSome(newSimulationEventPtr);
        }

        /// <summary>
        /// Rebuilds the grid rows for actId from its predecessors or successors, depending on
        /// isShowingPreds.
        /// </summary>
        public void SetRowsForSelectedActivity(int actId) {
            relsSortBuf.Clear();
            controllerRowsBuf.Clear();
            actIdGrouper.Clear();
            if (partitionedDataset.IsNone)
                throw new Exception("can't call this before setting dataset");
            var pds = partitionedDataset.Value;

            var ug = pds.unified.schedule.revisionData;
            // Topological ordinals from the first analyzed structure become the primary sort key,
            // so linked activities appear in schedule order.
            var ordinals = pds.analyzed.structures.rawArrayUnsafe[0].topoSortOrdinals;
            if (isShowingPreds) {
                // The handle gives an offset and count into the flat predecessor array, where
                // actId's relationships form one contiguous slice.
                var offsetStart = ug.predecessorHandles.rawArrayUnsafe[actId];

                foreach(ref var unifiedRel in ug.predecessorRels.rawArrayUnsafe.AsSpan().Slice(offsetStart.offset, offsetStart.count)) {
                    relsSortBuf.Add(unifiedRel);
                }
                // Sorting by ordinal, then activity id, then relationship type keeps every
                // relationship to the same activity adjacent. For example, relationships 7 and 9
                // to the same predecessor become rows 7 and ~9 = -10.
                relsSortBuf.Sort((rel1, rel2) => (ordinals.rawArrayUnsafe[rel1.predActId], rel1.predActId, rel1.relType)
                    .CompareTo((ordinals.rawArrayUnsafe[rel2.predActId], rel2.predActId, rel2.relType)));
                foreach(var rel in relsSortBuf) {
                    var itemId = actIdGrouper.Add(rel.predActId) 
                        ? rel.id 
                        : ~rel.id;
                    controllerRowsBuf.Add(new Controls.SuperListBoxItem(itemId, "", -1, 0, true, false, false, false, false));
                }
                // The selected activity's own row goes after its predecessors, so it sits below
                // them.
                controllerRowsBuf.Add(new Controls.SuperListBoxItem(Int32.MinValue, "", -1, 0, true, false, false, false, false));
            } else {
                // For successors the selected activity's row comes first, so it sits above them.
                controllerRowsBuf.Add(new Controls.SuperListBoxItem(Int32.MinValue, "", -1, 0, true, false, false, false, false));
                var offsetStart = ug.successorHandles.rawArrayUnsafe[actId];
                foreach(ref var unifiedRel in ug.successorRels.AsSpan().Slice(offsetStart.offset, offsetStart.count)) {
                    relsSortBuf.Add(unifiedRel);
                }
                relsSortBuf.Sort((rel1, rel2) => (ordinals.rawArrayUnsafe[rel1.succActId], rel1.succActId, rel1.relType)
                    .CompareTo((ordinals.rawArrayUnsafe[rel2.succActId], rel2.succActId, rel2.relType)));
                foreach(var rel in relsSortBuf) {
                    var itemId = actIdGrouper.Add(rel.succActId) 
                        ? rel.id
                        : ~rel.id;
                    controllerRowsBuf.Add(new Controls.SuperListBoxItem(itemId, "", -1, 0, true, false, false, false, false));
                }
            }
            // Rows are replaced wholesale, and only then is the new selection recorded.
            controller.Rows.Clear();
            controller.Rows.AddRange(controllerRowsBuf);
            currentActId = FSharpValueOption<int>.NewValueSome(actId);
        }

        /// <summary>
        /// Converts each grid row id, in display order, into a Gantt row id and pushes the list to
        /// the Gantt controller. Repeat rows keep a complemented value.
        /// </summary>
        public void UpdateGanttSlimControlRows() {
            if (partitionedDataset.IsSome && currentActId.IsSome) {
                var pds1 = partitionedDataset.Value;
                var actId = currentActId.Value;

                // With WBS on, Item1 of an activity's segment is the index into
                // flattenedActivityRowIds that holds that activity's Gantt row id.
                var wbsUnifierLookup = wbsUnificationTree.activityRowSegments;

                var unifiedWbsNodes = wbsUnificationTree.flattenedActivityRowIds;
                var unifiedRels = pds1.unified.schedule.revisionData._relationships;
                intBuffer.Clear();
                intBuffer2.Clear();
                // intBuffer2 holds the row ids of the grid
                controller.Rows.CollectOrderedIds(intBuffer2);
                if (isShowingPreds) {
                    foreach(var rowId in intBuffer2) {
                        // We need to ensure that the actIdTable built below GanttSlimController matches the input rows of Super Grid Box
                        // We ensure this is the case by reordering the IDs so that any ROWS with negative keys (i.e. declaration duplicates)
                        // ALSO result in EDGES with negative keys.
                        intBuffer.Add(
                            isUsingWbs ? rowId switch {
                                Int32.MinValue => unifiedWbsNodes[wbsUnifierLookup.rawArrayUnsafe[actId].Item1],
                                >= 0 => unifiedWbsNodes[wbsUnifierLookup.rawArrayUnsafe[unifiedRels.rawArrayUnsafe[rowId].predActId].Item1],
                                _ => ~unifiedWbsNodes[wbsUnifierLookup.rawArrayUnsafe[unifiedRels.rawArrayUnsafe[~rowId].predActId].Item1]
                            } : rowId switch {
                                Int32.MinValue => actId,
                                >= 0 => unifiedRels.rawArrayUnsafe[rowId].predActId,
                                _ => ~unifiedRels.rawArrayUnsafe[~rowId].predActId
                            }
                        );
                    }
                } else {
                    // Mirror of the predecessor branch using succActId. For example, row -10
                    // decodes to relationship ~(-10) = 9; if that relationship's successor is
                    // activity 4, the Gantt row becomes ~4 = -5.
                    foreach(var rowId in intBuffer2) {
                        intBuffer.Add(
                            isUsingWbs ? rowId switch {
                                Int32.MinValue => unifiedWbsNodes[wbsUnifierLookup.rawArrayUnsafe[actId].Item1],
                                >= 0 => unifiedWbsNodes[wbsUnifierLookup.rawArrayUnsafe[unifiedRels.rawArrayUnsafe[rowId].succActId].Item1],
                                _ => ~unifiedWbsNodes[wbsUnifierLookup.rawArrayUnsafe[unifiedRels.rawArrayUnsafe[~rowId].succActId].Item1]
                            } : rowId switch {
                                Int32.MinValue => actId,
                                >= 0 => unifiedRels.rawArrayUnsafe[rowId].succActId,
                                _ => ~unifiedRels.rawArrayUnsafe[~rowId].succActId
                            }
                        );
                    }
                }
                // The existing Gantt rows are cleared first, so AddRows yields exactly one Gantt
                // row per grid row.
                ganttSlimController.ClearRows();
                // We need the left/right to align, so we do this:
                ganttSlimController.SetViewportTopY(controller.Rows.ViewportTopY);
                // Negative activity ids are the declaration dups
                ganttSlimController.AddRows(intBuffer);
            } else {
                // Reached when the dataset has never been set or no activity has been selected
                // yet.
                throw new Exception("cannot call when either partitionedDataset or currentActId is missing");
            }
        }
        /// <summary>
        /// Only redraws the grid; it does not rebuild rows or touch the Gantt controller.
        /// </summary>
        public void Refresh() {
            controller.Refresh();
        }
    }
}
