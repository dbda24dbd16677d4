// The Gantt's row types (ActivityOrWbsNode, the fields of WbsNodeStructureInfo)
// and the cells of the relationship tables (RelationshipsTableManager.GetCells).
using System;
using System.Collections.Generic;
using Controls;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Gantt
    {
        /// A row of the Gantt grouped by WBS: an activity (activityIdx, under the WBS node wbsIdx) or a WBS node
        /// (activityIdx = int.MinValue).
        [Serializable]
        public readonly struct ActivityOrWbsNode : IEquatable<ActivityOrWbsNode>
        {
            public readonly int activityIdx;
            public readonly int wbsIdx;

            public ActivityOrWbsNode(int activityIdx, int wbsIdx)
            {
                this.activityIdx = activityIdx;
                this.wbsIdx = wbsIdx;
            }

            /// <summary>
            /// An activityIdx of int.MinValue marks a WBS-node row, so that value cannot name an
            /// activity.
            /// </summary>
            public bool IsWbsNode => activityIdx == int.MinValue;

            /// <summary>
            /// Both fields are compared, so two WBS-node rows differ only by wbsIdx. GetHashCode
            /// combines the same two fields to stay consistent with this.
            /// </summary>
            public bool Equals(ActivityOrWbsNode other) => activityIdx == other.activityIdx && wbsIdx == other.wbsIdx;
            public override bool Equals(object obj) => obj is ActivityOrWbsNode other && Equals(other);
            public override int GetHashCode() => HashCode.Combine(activityIdx, wbsIdx);
        }

        public readonly partial struct WbsNodeStructureInfo
        {
            internal readonly int dce;
            internal readonly int dcf;
            internal readonly int dcg;
            internal readonly int dch;

            public WbsNodeStructureInfo(int dce, int dcf, int dcg, int dch)
            {
                this.dce = dce;
                this.dcf = dcf;
                this.dcg = dcg;
                this.dch = dch;
            }
        }

        public partial class RelationshipsTableManager
        {
            /// The cells of a row of the table: the relationship (link id; its complement for a repeated activity) or the
            /// selected activity itself (int.MinValue), one per column, in the dataset's terms.
            public IReadOnlyList<SuperGridBoxCell> GetCells(int rowId)
            {
                // The same buffer is cleared and returned on every call. A caller that keeps the
                // cells must copy them before calling again.
                cellBuffer.Clear();
                // With no dataset or no selected activity, the row gets no cells at all, not empty
                // ones.
                if (partitionedDataset.IsNone || currentActId.IsNone)
                    return cellBuffer;
                var network = partitionedDataset.Value.unified.schedule.revisionData;
                // int.MinValue is the selected activity's own row. A negative id is the complement
                // of a relationship id, so -4 reads relationship 3.
                FSharpValueOption<Types.UnifiedRel> rel = rowId == int.MinValue
                    ? FSharpValueOption<Types.UnifiedRel>.ValueNone
                    : FSharpValueOption<Types.UnifiedRel>.NewValueSome(network._relationships.rawArrayUnsafe[rowId >= 0 ? rowId : ~rowId]);
                foreach (var column in columns)
                {
                    // Columns that match no case get an empty cell. These include relationship
                    // columns other than the type, and the type column on the activity's own row.
                    string text = "";
                    switch (column)
                    {
                        case RelationshipsTableColumn.Relationship relColumn when rel.IsSome && relColumn.item.IsRelType:
                            text = rel.Value.relType.ToString();
                            break;
                        case RelationshipsTableColumn.PredecessorActivity actColumn:
                            // On the activity's own row, both the predecessor and successor
                            // columns show the selected activity.
                            text = activityText(network, rel.IsSome ? rel.Value.predActId : currentActId.Value, actColumn.item);
                            break;
                        case RelationshipsTableColumn.SuccessorActivity actColumn:
                            text = activityText(network, rel.IsSome ? rel.Value.succActId : currentActId.Value, actColumn.item);
                            break;
                    }
                    cellBuffer.Add(new SuperGridBoxCell(columnIdLookup[column], text));
                }
                return cellBuffer;
            }

            /// <summary>
            /// Tag 0 shows the code and tag 1 the initial name. Any other kind is blank.
            /// </summary>
            private static string activityText(Types.UnifiedNetwork network, int actId, ActivityColumnKind kind) =>
                kind.Tag switch
                {
                    0 => network._activityCodes.rawArrayUnsafe[actId],
                    1 => network._strings.rawArrayUnsafe[network._activityInitialNames.rawArrayUnsafe[actId]],
                    _ => ""
                };
        }
    }
}

namespace Da
{
    public static partial class Gantt
    {
        public partial class ReadOnlyHashSet<a>
        {
            public ReadOnlyHashSet(System.Collections.Generic.HashSet<a> inner)
            {
                // The set is wrapped, not copied, so later changes to inner show through.
                this.inner = inner;
            }
        }

        /// The structural hash of a unification tree (the hash helper F# generates for the record).
        internal static int hashUnificationTree(System.Collections.IEqualityComparer comp, GanttWbsActivityUnificationTree tree, object _)
        {
            // Each field is mixed into the previous h in turn. The same field order always gives
            // the same hash, and reordering the lines changes every hash.
            int h = 0;
            h = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, tree._activityRowSegments) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, tree._flattenedActivityRowIds) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, tree._wbsNodeStructure) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, tree._flattenedNodeActivityBuffers) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, tree._fadeWhenExpandedInfo) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, tree._wbsRowLookup) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, tree._rowDirectory) + ((h << 6) + (h >> 2)));
            return h;
        }
    }
}
