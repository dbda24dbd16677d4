// Helpers of the TimelineDetails module: the calendar diff labels and lines, the activity geometries and callouts,
// as the TimelineDetails chunks call them (Da.Cs/TimelineDetails.cs, Da/Reporting/TimelineDetails.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Da.Shared;
using Controls;
using Drarotro;

namespace Da
{
    public static partial class TimelineDetails
    {
        /// The hash of a CalendarDiffLabeledShiftsDataContext (its GetHashCode(comp)): its fields, last first, combined
        /// as F# combines a record's.
        internal static int calendarDiffLabeledShiftsHash(IEqualityComparer comp, CalendarDiffLabeledShiftsDataContext @this, Unit unitVar)
        {
            // Each step adds the next field's hash to the running hash shifted left by 6 and right
            // by 2, plus a fixed constant, and the sum wraps on overflow. The steps do not
            // commute, so reordering the fields changes every hash. The fields here must match the
            // ones calendarDiffLabeledShiftsEquals compares, or equal contexts could hash
            // differently.
            int hash = 0;
            hash = -1640531527 + (@this._leftIndentation.GetHashCode() + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((@this._areShiftLabelsMonospace ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            // The shift labels hash structurally through the comparer. Two lists with equal labels
            // therefore give the same value, in line with the structural equality used in
            // calendarDiffLabeledShiftsEquals.
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this._shiftLabels) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((@this._isEmphasized ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this._labelMinWidth.GetHashCode() + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((@this._isLabelMonospace ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            // A null label adds 0 instead of throwing.
            hash = -1640531527 + ((@this._label == null ? 0 : @this._label.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// The equality of two CalendarDiffLabeledShiftsDataContexts (its Equals(obj)): field by field.
        internal static bool calendarDiffLabeledShiftsEquals(CalendarDiffLabeledShiftsDataContext @this, CalendarDiffLabeledShiftsDataContext obj, Unit unitVar) =>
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
            // Keyed by activity id. If a later node names the same id, its vertex replaces the
            // earlier one.
            var geometries = new Dictionary<int, Trees.ActivityGeometry>();
            foreach (Trees.TreeNode node in tree.nodes.rawArrayUnsafe)
            {
                if (node.nodeType is Trees.NodeType.Activity activity)
                {
                    geometries[activity.item] = new Trees.ActivityGeometry(node.node);
                }
                else if (node.nodeType is Trees.NodeType.SimpleChain chain)
                {
                    // Every activity of a simple chain maps to the chain's one vertex, so their
                    // callouts share a position.
                    foreach (Trees.ChainLink link in chain.item)
                    {
                        geometries[link.activityId] = new Trees.ActivityGeometry(node.node);
                    }
                }
            }
            return geometries;
        }
            /// The external early start before, as a date (minutes from the project start).
        [Serializable]
        internal sealed class OldExternalEarlyStartDate : FSharpFunc<int, DateTime>
        {
            public DateTime baseDate;
            internal OldExternalEarlyStartDate(DateTime baseDate) => this.baseDate = baseDate;
            /// <summary>
            /// x is in minutes. With baseDate at 08:00 and x = 90, the result is 09:30 the same
            /// day. The minutes are added as plain time, with no work calendar applied.
            /// </summary>
            public override DateTime Invoke(int x) => this.baseDate.AddMinutes(x);
        }

        /// The external early start after, as a date (minutes from the project start).
        [Serializable]
        internal sealed class NewExternalEarlyStartDate : FSharpFunc<int, DateTime>
        {
            public DateTime baseDate;
            internal NewExternalEarlyStartDate(DateTime baseDate) => this.baseDate = baseDate;
            /// <summary>
            /// Same rule as OldExternalEarlyStartDate: plain minutes added to baseDate, with no
            /// work calendar.
            /// </summary>
            public override DateTime Invoke(int x) => this.baseDate.AddMinutes(x);
        }

        // The buffers the calendar diffs reuse (the details are built on the UI thread, one at a time).
        /// The changed shifts of the last day diffed (diffShifts): empty when the day did not change.
        internal static readonly List<CalendarDiffShiftLabel> calendarDiffBuf = new List<CalendarDiffShiftLabel>();
        /// The exceptions of the calendar before that the calendar after does not have (their indexes).
        internal static readonly List<int> removedExceptionIdxs = new List<int>();
        /// The exceptions of the calendar after that the calendar before does not have (their indexes).
        internal static readonly List<int> addedExceptionIdxs = new List<int>();
        /// The exceptions on a date both calendars have: their indexes before and after.
        internal static readonly List<ValueTuple<int, int>> retainedExceptionIdxPairs = new List<ValueTuple<int, int>>();
        /// The retained exceptions whose shifts did not change (their indexes after).
        internal static readonly List<int> unchangedExceptionAfterIdxs = new List<int>();

        /// <summary>
        /// Turns shift minutes into hh:mm. StartMinute 480 and FinishMinute 1020 give
        /// "08:00–17:00". hh keeps only the hour within a day, so a finish at minute 1440 prints
        /// "00:00".
        /// </summary>
        static string shiftText(WorkShift shift) =>
            TimeSpan.FromMinutes(shift.StartMinute).ToString(@"hh\:mm") + "–" + TimeSpan.FromMinutes(shift.FinishMinute).ToString(@"hh\:mm");

        /// The changes from one day's shifts to another's into buf: the shifts removed, then the shifts added (a shift
        /// that stands in both is unchanged and not listed).
        internal static void diffShifts(WorkShift[] before, WorkShift[] after, List<CalendarDiffShiftLabel> buf)
        {
            // Appends to buf without clearing it, so callers clear it first. Array.IndexOf matches
            // by the shift's Equals. A shift repeated in one array is not listed when the other
            // array holds it once.
            foreach (WorkShift shift in before)
            {
                if (Array.IndexOf(after, shift) < 0)
                    buf.Add(new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.Removed, shiftText(shift)));
            }
            // Removed entries always come before added ones in buf.
            foreach (WorkShift shift in after)
            {
                if (Array.IndexOf(before, shift) < 0)
                    buf.Add(new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.Added, shiftText(shift)));
            }
        }

        /// The line of one calendar day (a week day or an exception's date) under parentIdx: its label and its shifts,
        /// the unchanged ones, the removed and the added (a side's suffix, e.g. "(std.)", follows its shifts). The changes
        /// stay in calendarDiffBuf for the caller to count; a day with changes is emphasized.
        internal static void createItemsForCalendarDay(bool showWeekDayLetters, WorkShift[] before, FSharpValueOption<string> beforeSuffix,
            WorkShift[] after, FSharpValueOption<string> afterSuffix, string label, double labelMinWidth, int parentIdx, double leftIndentation,
            List<SuperListBoxItem> items)
        {
            // calendarDiffBuf is cleared here and left filled on return. Callers read its Count
            // right after this call, and the next call overwrites it.
            calendarDiffBuf.Clear();
            diffShifts(before, after, calendarDiffBuf);
            var labels = new List<CalendarDiffShiftLabel>();
            // Unchanged shifts come first, in the order of the after day.
            foreach (WorkShift shift in after)
            {
                if (Array.IndexOf(before, shift) >= 0)
                    labels.Add(new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.Unchanged, shiftText(shift)));
            }
            bool anyRemoved = false;
            foreach (CalendarDiffShiftLabel change in calendarDiffBuf)
            {
                if (change.type == CalendarDiffShiftLabelType.Removed)
                {
                    labels.Add(change);
                    anyRemoved = true;
                }
            }
            // A suffix is shown only next to shifts it qualifies, so beforeSuffix is dropped when
            // no shift was removed.
            if (anyRemoved && beforeSuffix.IsSome)
                labels.Add(new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.SecondaryText, beforeSuffix.Value));
            bool anyAdded = false;
            foreach (CalendarDiffShiftLabel change in calendarDiffBuf)
            {
                if (change.type == CalendarDiffShiftLabelType.Added)
                {
                    labels.Add(change);
                    anyAdded = true;
                }
            }
            if (anyAdded && afterSuffix.IsSome)
                labels.Add(new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.SecondaryText, afterSuffix.Value));
            // A day with no shifts on either side still gets one label, so the line is never
            // blank.
            if (labels.Count == 0)
                labels.Add(new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.SecondaryText, "non-work"));
            // showWeekDayLetters goes in as the label's monospace flag. The shift labels are
            // always monospace.
            var day = new CalendarDiffLabeledShiftsDataContext(label, showWeekDayLetters, labelMinWidth, calendarDiffBuf.Count > 0, labels, true, leftIndentation);
            // Row at level 3 under parentIdx. The eighth flag is set only for a day with no
            // changes.
            items.Add(new SuperListBoxItem(items.Count, day, parentIdx, 3, false, false, false, calendarDiffBuf.Count == 0, false));
        }

        /// An external relationship as the details show it: the other project and activity, type, lag and the date it drives.
        internal static ExternalRelationshipDetails mapExternalRelationshipDetails<T>(Types.UnifiedSchedule<T> unified, Types.ExternalRelationshipWithDrivingDate rel) =>
            new ExternalRelationshipDetails(rel.relationship.ProjectCode, rel.relationship.ActivityCode, rel.relationship.RelationshipType,
                rel.relationship.Lag, unified.projectStart.AddMinutes(rel.drivingDate));

        /// The callout of one activity: at its vertex, its code and name, and one line of text.
        internal static GeometryCalloutData getSimpleActivityCalloutData(NetworkRenderInputs rendering, Guid annotationSetId, int calloutId, int box,
            double calloutBarScalar, Types.GlobalActivityView activityView, string text)
        {
            var subannotation = new GeometrySubannotation(activityView.code, activityView.name, GeometrySubannotationIcon.None,
                new[] { new GeometrySubannotationItem(text, GeometrySubannotationMeasurement.NewContribution(0)) });
            // box indexes rendering.VertexData, so it must come from geometries built for this
            // same rendering.
            var annotation = new GeometryAnnotation(box, GeometryType.Node, rendering.VertexData[box].center, new[] { subannotation });
            return new GeometryCalloutData(rendering.Id, annotationSetId, calloutId, calloutBarScalar, new[] { annotation });
        }

        /// Where a relationship's callout stands: edges carry no geometry, so midway between the centres of the vertices
        /// of its predecessor and its successor.
        internal static NetworkPoint getEdgeAnnotationPosition(NetworkRenderInputs rendering, Dictionary<int, Trees.ActivityGeometry> geometries, int predId, int succId)
        {
            // Throws KeyNotFoundException when either id has no geometry. Example: centres (10,
            // 20) and (30, 60) put the callout at (20, 40).
            NetworkPoint pred = rendering.VertexData[geometries[predId].box].center;
            NetworkPoint succ = rendering.VertexData[geometries[succId].box].center;
            return new NetworkPoint((pred.X + succ.X) / 2.0, (pred.Y + succ.Y) / 2.0);
        }
    }
}
