// Members of the TimelineDetails module that no first-commit file holds, written from their callers in the
// TimelineDetails chunks (Da.Cs/TimelineDetails.cs, Da/Reporting/TimelineDetails.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Da.Shared;

namespace Da
{
    public static partial class TimelineDetails
    {
        /// The hash of a CalendarDiffLabeledShiftsDataContext (its GetHashCode(comp)): its fields, last first, combined
        /// as F# combines a record's.
        internal static int dtc(IEqualityComparer comp, CalendarDiffLabeledShiftsDataContext @this, Unit unitVar)
        {
            int hash = 0;
            hash = -1640531527 + (@this._leftIndentation.GetHashCode() + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((@this._areShiftLabelsMonospace ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this._shiftLabels) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((@this._isEmphasized ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this._labelMinWidth.GetHashCode() + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((@this._isLabelMonospace ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((@this._label == null ? 0 : @this._label.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// The equality of two CalendarDiffLabeledShiftsDataContexts (its Equals(obj)): field by field.
        internal static bool dtd(CalendarDiffLabeledShiftsDataContext @this, CalendarDiffLabeledShiftsDataContext obj, Unit unitVar) =>
            string.Equals(@this._label, obj._label)
            && @this._isLabelMonospace == obj._isLabelMonospace
            && @this._labelMinWidth.Equals(obj._labelMinWidth)
            && @this._isEmphasized == obj._isEmphasized
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._shiftLabels, obj._shiftLabels)
            && @this._areShiftLabelsMonospace == obj._areShiftLabelsMonospace
            && @this._leftIndentation.Equals(obj._leftIndentation);

        /// Where each activity of a treeified schedule is drawn: the vertex (tree node) of its Activity or SimpleChain node
        /// (ActivityGeometriesOf, the activity geometry lookup of the details' callouts).
        internal static Dictionary<int, Trees.ActivityGeometry> activityGeometries(Trees.TreeifiedSchedule tree)
        {
            var geometries = new Dictionary<int, Trees.ActivityGeometry>();
            foreach (Trees.TreeNode node in tree.gbc.rawArrayUnsafe)
            {
                if (node.gak is Trees.NodeType.Activity activity)
                {
                    geometries[activity.item] = new Trees.ActivityGeometry(node.node);
                }
                else if (node.gak is Trees.NodeType.SimpleChain chain)
                {
                    foreach (Trees.ChainLink link in chain.item)
                    {
                        geometries[link.activityId] = new Trees.ActivityGeometry(node.node);
                    }
                }
            }
            return geometries;
        }
    }
}
