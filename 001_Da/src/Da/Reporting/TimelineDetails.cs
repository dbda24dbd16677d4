/*
 * These classes are small function objects, each deriving from an FSharp function type, so F# code
 * can pass them around and call them through Invoke. Most turn an integer minute offset, or the
 * Date minutes inside an ExternalEarlyStartDate, into an absolute DateTime by adding the minutes
 * to a base date captured at construction. Some then format that date with
 * Helpers.getNiceDateTimeString. Others look up a calendar name by index, pull activity geometries
 * from a visual tree, order impact pairs by TotalImpact, or read and sum four-part
 * structure-change counts from schedule revision nodes. The DiffType members give that union
 * ordering, equality and hashing based only on its _tag.
 */
using System;
using Da.Shared;
using static Da.Types;
using static Da.ScheduleStructure;
using static TimelineAggregation;
using System.Collections.Generic;
using Drarotro.Scheduling;
using static Trees;
using UtilFs.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;


namespace Da;

public static partial class TimelineDetails {
    internal partial struct DiffType : System.IEquatable<DiffType>, System.Collections.IStructuralEquatable, System.IComparable<DiffType>, System.IComparable, System.Collections.IStructuralComparable {
        /// <summary>
        /// Formats the value with the F# "%+A" structured printer, so the text comes from F#
        /// printing rules and not from code here.
        /// </summary>
        public override string ToString() {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Da.TimelineDetails.DiffType, string>>(new
                Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.TimelineDetails.DiffType, string>, Microsoft.FSharp.Core.Unit, string, string, Da.TimelineDetails.DiffType>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Orders purely by _tag and reads nothing else. For example, tags 0 and 2 give -1, tags 2
        /// and 0 give 1, and equal tags give 0, so the order of tags decides the sort order of
        /// DiffType values.
        /// </summary>
        public int CompareTo(DiffType obj) {
            {
                var tag1 = this._tag;
                var tag2 = obj._tag;
                if (tag1 == tag2) {
                    return 0;
                }
                else {
                    return (tag1 < tag2) ? -1 : 1;
                }
            }
        }

        /// <summary>
        /// The unboxing cast throws InvalidCastException for an object of another type and
        /// NullReferenceException for null; it does not return a sentinel value.
        /// </summary>
        public int CompareTo(object obj) {
            return this.CompareTo((DiffType)obj);
        }

        /// <summary>
        /// The comparer argument is never consulted, so a custom IComparer cannot change the
        /// result. The ordering is the same tag comparison as CompareTo(DiffType).
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp) {
            DiffType other = (DiffType)obj;
            {
                var tag1 = this._tag;
                var tag2 = other._tag;
                if (tag1 == tag2) {
                    return 0;
                }
                else {
                    return (tag1 < tag2) ? -1 : 1;
                }
            }
        }

        /// <summary>
        /// The hash is the tag value itself, which keeps it consistent with Equals: equal tags give
        /// equal hashes. The comparer argument is ignored.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            return this._tag;
        }

        public override int GetHashCode() {
            // Goes through the structural overload with F#'s generic equality comparer; because
            // that overload ignores the comparer, the result is still just _tag.
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Two values are equal exactly when their tags match, which is the same test used for
        /// hashing and comparison.
        /// </summary>
        internal bool Equals(DiffType obj, System.Collections.IEqualityComparer comp) {
            if (this._tag == obj._tag) {
                return true;
            }
            else {
                return false;
            }
        }
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            // Returns false for null or for any non-DiffType object instead of throwing, unlike
            // CompareTo(object).
            return (obj is DiffType) && this.Equals((DiffType)obj, comp);
        }

        public bool Equals(DiffType obj) {
            return this._tag == obj._tag;
        }

        /// <summary>
        /// Same tag-only equality for the object overload; a boxed DiffType with the same tag
        /// compares equal.
        /// </summary>
        public override bool Equals(object obj) {
            return (obj is DiffType) && this.Equals((DiffType)obj);
        }
    }

    /// <summary>
    /// Maps a minute offset to an absolute time by adding it to baseDateTime. For example, a base
    /// of 08:00 and an input of 90 gives 09:30 the same day, and -30 gives 07:30. AddMinutes throws
    /// ArgumentOutOfRangeException if the result falls outside the DateTime range.
    /// </summary>
    [Serializable]
    internal sealed class RealTimeToDateTime1 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        /// <summary>
        /// Hidden from debugger variable views and set only by the constructor; every Invoke
        /// measures offsets from this value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public DateTime baseDateTime;

        [System.Diagnostics.DebuggerNonUserCode]
        internal RealTimeToDateTime1(DateTime baseDateTime) {
            this.baseDateTime = baseDateTime;
        }

        public override DateTime Invoke(int realTimeMin) {
            return this.baseDateTime.AddMinutes(realTimeMin);
        }
    }

    /// <summary>
    /// Same minute-offset conversion as RealTimeToDateTime1, measured from its own captured
    /// baseDateTime.
    /// </summary>
    [Serializable]
    internal sealed class RealTimeToDateTime2 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public DateTime baseDateTime;

        [System.Diagnostics.DebuggerNonUserCode]
        internal RealTimeToDateTime2(DateTime baseDateTime) {
            this.baseDateTime = baseDateTime;
        }

        public override DateTime Invoke(int realTimeMin) {
            return this.baseDateTime.AddMinutes(realTimeMin);
        }
    }

    /// <summary>
    /// Same minute-offset conversion as RealTimeToDateTime1; a separate instance holds its own
    /// base.
    /// </summary>
    [Serializable]
    internal sealed class RealTimeToDateTime3 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public DateTime baseDateTime;

        [System.Diagnostics.DebuggerNonUserCode]
        internal RealTimeToDateTime3(DateTime baseDateTime) {
            this.baseDateTime = baseDateTime;
        }

        public override DateTime Invoke(int realTimeMin) {
            return this.baseDateTime.AddMinutes(realTimeMin);
        }
    }

    /// <summary>
    /// Same minute-offset conversion as RealTimeToDateTime1, with the base fixed at construction.
    /// </summary>
    [Serializable]
    internal sealed class RealTimeToDateTime4 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public DateTime baseDateTime;

        [System.Diagnostics.DebuggerNonUserCode]
        internal RealTimeToDateTime4(DateTime baseDateTime) {
            this.baseDateTime = baseDateTime;
        }

        public override DateTime Invoke(int realTimeMin) {
            return this.baseDateTime.AddMinutes(realTimeMin);
        }
    }

    /// <summary>
    /// Same minute-offset conversion as RealTimeToDateTime1; a zero input returns baseDateTime
    /// unchanged.
    /// </summary>
    [Serializable]
    internal sealed class RealTimeToDateTime5 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public DateTime baseDateTime;

        [System.Diagnostics.DebuggerNonUserCode]
        internal RealTimeToDateTime5(DateTime baseDateTime) {
            this.baseDateTime = baseDateTime;
        }

        public override DateTime Invoke(int realTimeMin) {
            return this.baseDateTime.AddMinutes(realTimeMin);
        }
    }

    /// <summary>
    /// Turns a calendar id into its display name by using the id directly as a position in the
    /// schedule's calendar definitions. No range check is made here, so an id outside the stored
    /// calendars fails at the indexer rather than returning a default name.
    /// </summary>
    [Serializable]
    internal sealed class CalendarNameOf<T> : Microsoft.FSharp.Core.FSharpFunc<int, string> {
        public UnifiedSchedule<T> unifiedSchedule;

        [System.Diagnostics.DebuggerNonUserCode]
        internal CalendarNameOf(UnifiedSchedule<T> unifiedSchedule) {
            this.unifiedSchedule = unifiedSchedule;
        }

        public override string Invoke(int calId) {
            // The calendar table is fetched from the schedule on every call rather than stored at
            // construction, so the lookup reflects whatever Definitions the held schedule exposes
            // at that moment.
            TypedIndexArray<UnifiedCalendar> calendars2 = this.unifiedSchedule.Definitions.calendars;
            return calendars2.rawArrayUnsafe[calId].name;
        }
    }

    /// <summary>
    /// Same minute-offset conversion as RealTimeToDateTime1, from its own captured base.
    /// </summary>
    [Serializable]
    internal sealed class RealTimeToDateTime6 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public DateTime baseDateTime;

        [System.Diagnostics.DebuggerNonUserCode]
        internal RealTimeToDateTime6(DateTime baseDateTime) {
            this.baseDateTime = baseDateTime;
        }

        public override DateTime Invoke(int realTimeMin) {
            return this.baseDateTime.AddMinutes(realTimeMin);
        }
    }

    /// <summary>
    /// Has no state, so one shared Instance serves every caller. It maps a visual structure to the
    /// dictionary that activityGeometries builds from its tree, keyed by int.
    /// </summary>
    [Serializable]
    internal sealed class ActivityGeometriesOf : Microsoft.FSharp.Core.FSharpFunc<VisualStructure, Dictionary<int, ActivityGeometry>> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ActivityGeometriesOf() {
        }

        public override Dictionary<int, ActivityGeometry> Invoke(VisualStructure visual) {
            return activityGeometries(visual.tree);
        }

        internal static readonly ActivityGeometriesOf Instance = new ActivityGeometriesOf();
    }

    /// <summary>
    /// Comparison function for (int, Impacts) pairs used in ordering.
    /// </summary>
    [Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class CompareImpacts {
        /// <summary>
        /// Compares only the TotalImpact of each pair and ignores the int key. For example, totals
        /// 3 and 5 give a negative result, so an ascending sort puts the smaller impact first.
        /// Pairs with equal totals compare as 0 whatever their keys.
        /// </summary>
        internal static int Invoke(ValueTuple<int, Impacts> _arg3, ValueTuple<int, Impacts> _arg2) {
            Impacts impacts3 = _arg3.Item2;
            Impacts impacts4 = _arg2.Item2;
            return impacts3.TotalImpact.CompareTo(impacts4.TotalImpact);
        }
    }

    /// <summary>
    /// Adds two four-part count tuples position by position, e.g. (1,0,2,0) plus (0,1,0,3) gives
    /// (1,1,2,3). With (0,0,0,0) as the starting value it works as a fold or reduce step over the
    /// tuples produced by StructureCountsOf1. It has no state, so one shared Instance is used.
    /// </summary>
    [Serializable]
    internal sealed class AddStructureCounts1 : OptimizedClosures.FSharpFunc<ValueTuple<int, int, int, int>, ValueTuple<int, int, int, int>, ValueTuple<int, int, int, int>> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal AddStructureCounts1() {
        }

        public override ValueTuple<int, int, int, int> Invoke(ValueTuple<int, int, int, int> _arg2, ValueTuple<int, int, int, int> _arg1) {
            // The locals unpack each tuple from Item4 down to Item1, but the result is rebuilt in
            // Item1..Item4 order, so every position is added only to the same position of the
            // other tuple.
            int item = _arg2.Item4;
            int item2 = _arg2.Item3;
            int item3 = _arg2.Item2;
            int item4 = _arg2.Item1;
            int item5 = _arg1.Item4;
            int item6 = _arg1.Item3;
            int item7 = _arg1.Item2;
            int item8 = _arg1.Item1;
            // Plain int addition; in the default unchecked context, a sum past int.MaxValue wraps
            // around instead of throwing.
            return new ValueTuple<int, int, int, int>(item4 + item8, item3 + item7, item2 + item6, item + item5);
        }

        internal static readonly AddStructureCounts1 Instance = new AddStructureCounts1();
    }

    /// <summary>
    /// Projects a timeline node to (added activities, removed activities, added relations, removed
    /// relations), the same position order that AddStructureCounts1 sums.
    /// </summary>
    [Serializable]
    internal sealed class StructureCountsOf1 : Microsoft.FSharp.Core.FSharpFunc<TimelineNode, ValueTuple<int, int, int, int>> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal StructureCountsOf1() {
        }

        public override ValueTuple<int, int, int, int> Invoke(TimelineNode child) {
            TimelineNodeType tp2= child.nodeType;
            // Only ScheduleRevision nodes whose targetProps is a StructureChange yield counts.
            // Callers must pass only such nodes, since every other shape reaches the throw below.
            if (tp2 is TimelineNodeType.ScheduleRevision sr) {
                if (sr.item.targetProps is RevisionTargetProps.StructureChange sc) {
                    var sc2 = sc.item;
                    return new ValueTuple<int, int, int, int>(sc2.numAddedActs, sc2.numRemovedActs, sc2.numAddedRels, sc2.numRemovedRels);
                }
            }
            // Any other node type, or a revision with different target props, raises a general
            // Exception instead of producing zero counts.
            throw new System.Exception("impossible");
        }

        internal static readonly StructureCountsOf1 Instance = new StructureCountsOf1();
    }

    /// <summary>
    /// Same position-by-position sum of four counts as AddStructureCounts1, with its own shared
    /// Instance.
    /// </summary>
    [Serializable]
    internal sealed class AddStructureCounts2 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<ValueTuple<int, int, int, int>, ValueTuple<int, int, int, int>, ValueTuple<int, int, int, int>> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal AddStructureCounts2() {
        }

        public override ValueTuple<int, int, int, int> Invoke(ValueTuple<int, int, int, int> _arg2, ValueTuple<int, int, int, int> _arg1) {
            int item = _arg2.Item4;
            int item2 = _arg2.Item3;
            int item3 = _arg2.Item2;
            int item4 = _arg2.Item1;
            int item5 = _arg1.Item4;
            int item6 = _arg1.Item3;
            int item7 = _arg1.Item2;
            int item8 = _arg1.Item1;
            return new ValueTuple<int, int, int, int>(item4 + item8, item3 + item7, item2 + item6, item + item5);
        }

        internal static readonly AddStructureCounts2 Instance = new AddStructureCounts2();
    }

    /// <summary>
    /// Same projection as StructureCountsOf1, with the same requirement that the node be a
    /// structure-change schedule revision.
    /// </summary>
    [Serializable]
    internal sealed class StructureCountsOf2 : Microsoft.FSharp.Core.FSharpFunc<TimelineNode, ValueTuple<int, int, int, int>> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal StructureCountsOf2() {
        }

        public override ValueTuple<int, int, int, int> Invoke(TimelineNode child) {
            TimelineNodeType tp2= child.nodeType;
            if (tp2 is TimelineNodeType.ScheduleRevision sr) {
                if (sr.item.targetProps is RevisionTargetProps.StructureChange sc) {
                    var sc2 = sc.item;
                    return new ValueTuple<int, int, int, int>(sc2.numAddedActs, sc2.numRemovedActs, sc2.numAddedRels, sc2.numRemovedRels);
                }
            }
            // Non-matching nodes throw here just as in StructureCountsOf1.
            throw new System.Exception("impossible");
        }

        internal static readonly StructureCountsOf2 Instance = new StructureCountsOf2();
    }

    /// <summary>
    /// Adds a minute offset to baseDate, e.g. 1440 moves the base forward exactly one day. Unlike
    /// the RealTimeToDateTime classes, its field stays visible in the debugger.
    /// </summary>
    [Serializable]
    internal sealed class MinToDate1 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal MinToDate1(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(int min) {
            return this.baseDate.AddMinutes(min);
        }
    }

    /// <summary>
    /// Same minute-to-DateTime conversion as MinToDate1, from its own captured baseDate.
    /// </summary>
    [Serializable]
    internal sealed class MinToDate2 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal MinToDate2(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(int min) {
            return this.baseDate.AddMinutes(min);
        }
    }

    /// <summary>
    /// Same minute-to-DateTime conversion as MinToDate1.
    /// </summary>
    [Serializable]
    internal sealed class MinToDate3 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal MinToDate3(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(int min) {
            return this.baseDate.AddMinutes(min);
        }
    }

    /// <summary>
    /// Same minute-to-DateTime conversion as MinToDate1; out-of-range results throw from
    /// AddMinutes.
    /// </summary>
    [Serializable]
    internal sealed class MinToDate4 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal MinToDate4(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(int min) {
            return this.baseDate.AddMinutes(min);
        }
    }

    /// <summary>
    /// Converts a minute offset to a DateTime from baseDate, then to display text via
    /// Helpers.getNiceDateTimeString, so the output format is whatever that helper produces.
    /// </summary>
    [Serializable]
    internal sealed class MinToNiceString1 : Microsoft.FSharp.Core.FSharpFunc<int, string> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal MinToNiceString1(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override string Invoke(int x) {
            return Helpers.getNiceDateTimeString(this.baseDate.AddMinutes(x));
        }
    }

    /// <summary>
    /// Same offset-to-text conversion as MinToNiceString1.
    /// </summary>
    [Serializable]
    internal sealed class MinToNiceString2 : Microsoft.FSharp.Core.FSharpFunc<int, string> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal MinToNiceString2(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override string Invoke(int x) {
            return Helpers.getNiceDateTimeString(this.baseDate.AddMinutes(x));
        }
    }

    /// <summary>
    /// Holds a one-string function and forwards each argument to it unchanged, returning its
    /// result.
    /// </summary>
    [Serializable]
    internal sealed class FormatArg1 : Microsoft.FSharp.Core.FSharpFunc<string, string> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, string> clo2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal FormatArg1(Microsoft.FSharp.Core.FSharpFunc<string, string> clo2) {
            this.clo2 = clo2;
        }

        public override string Invoke(string arg20) {
            return this.clo2.Invoke(arg20);
        }
    }

    /// <summary>
    /// Curried two-string function. Applying the first string runs clo1 to get a partial function,
    /// which is wrapped in FormatArg1. So f.Invoke(a).Invoke(b) equals clo1.Invoke(a).Invoke(b),
    /// and each first application allocates a new wrapper.
    /// </summary>
    [Serializable]
    internal sealed class FormatCurried1 : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> clo1;

        [System.Diagnostics.DebuggerNonUserCode]
        internal FormatCurried1(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> clo1) {
            this.clo1 = clo1;
        }

        public override Microsoft.FSharp.Core.FSharpFunc<string, string> Invoke(string arg10) {
            // The first argument is applied right away, so any work clo1 does for it happens here
            // and not when the second string is supplied.
            Microsoft.FSharp.Core.FSharpFunc<string, string> clo2 = this.clo1.Invoke(arg10);
            return new FormatArg1(clo2);
        }
    }

    /// <summary>
    /// Same offset-to-text conversion as MinToNiceString1, from its own base.
    /// </summary>
    [Serializable]
    internal sealed class MinToNiceString3 : Microsoft.FSharp.Core.FSharpFunc<int, string> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal MinToNiceString3(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override string Invoke(int x) {
            return Helpers.getNiceDateTimeString(this.baseDate.AddMinutes(x));
        }
    }

    /// <summary>
    /// Same offset-to-text conversion as MinToNiceString1.
    /// </summary>
    [Serializable]
    internal sealed class MinToNiceString4 : Microsoft.FSharp.Core.FSharpFunc<int, string> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal MinToNiceString4(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override string Invoke(int x) {
            return Helpers.getNiceDateTimeString(this.baseDate.AddMinutes(x));
        }
    }

    /// <summary>
    /// Forwarding wrapper with the same behaviour as FormatArg1.
    /// </summary>
    [Serializable]
    internal sealed class FormatArg2 : Microsoft.FSharp.Core.FSharpFunc<string, string> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, string> clo2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal FormatArg2(Microsoft.FSharp.Core.FSharpFunc<string, string> clo2) {
            this.clo2 = clo2;
        }

        public override string Invoke(string arg20) {
            return this.clo2.Invoke(arg20);
        }
    }

    /// <summary>
    /// Same curried two-step application as FormatCurried1, but it wraps partial results in
    /// FormatArg2.
    /// </summary>
    [Serializable]
    internal sealed class FormatCurried2 : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> clo1;

        [System.Diagnostics.DebuggerNonUserCode]
        internal FormatCurried2(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> clo1) {
            this.clo1 = clo1;
        }

        public override Microsoft.FSharp.Core.FSharpFunc<string, string> Invoke(string arg10) {
            Microsoft.FSharp.Core.FSharpFunc<string, string> clo2 = this.clo1.Invoke(arg10);
            return new FormatArg2(clo2);
        }
    }

    /// <summary>
    /// Same minute-to-DateTime conversion as MinToDate1.
    /// </summary>
    [Serializable]
    internal sealed class MinToDate5 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal MinToDate5(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(int min) {
            return this.baseDate.AddMinutes(min);
        }
    }

    /// <summary>
    /// Same minute-to-DateTime conversion as MinToDate1.
    /// </summary>
    [Serializable]
    internal sealed class MinToDate6 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal MinToDate6(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(int min) {
            return this.baseDate.AddMinutes(min);
        }
    }

    /// <summary>
    /// Same minute-to-DateTime conversion as MinToDate1.
    /// </summary>
    [Serializable]
    internal sealed class MinToDate7 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal MinToDate7(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(int min) {
            return this.baseDate.AddMinutes(min);
        }
    }

    /// <summary>
    /// Same minute-to-DateTime conversion as MinToDate1.
    /// </summary>
    [Serializable]
    internal sealed class MinToDate8 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal MinToDate8(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(int min) {
            return this.baseDate.AddMinutes(min);
        }
    }

    /// <summary>
    /// Reads the minute offset stored in the early-start record's Date and adds it to baseDate.
    /// Other data in the record does not affect the result.
    /// </summary>
    [Serializable]
    internal sealed class EarlyStartToDate1 : Microsoft.FSharp.Core.FSharpFunc<ExternalEarlyStartDate, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal EarlyStartToDate1(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(ExternalEarlyStartDate ees) {
            // Date is an int minute count relative to baseDate, not a DateTime, which is why the
            // conversion is needed.
            int item = ees.Date;
            return this.baseDate.AddMinutes(item);
        }
    }

    /// <summary>
    /// Same early-start conversion as EarlyStartToDate1.
    /// </summary>
    [Serializable]
    internal sealed class EarlyStartToDate2 : Microsoft.FSharp.Core.FSharpFunc<ExternalEarlyStartDate, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal EarlyStartToDate2(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(ExternalEarlyStartDate ees) {
            int item = ees.Date;
            return this.baseDate.AddMinutes(item);
        }
    }

    /// <summary>
    /// Converts the early-start record's Date minutes to a DateTime from baseDate, then formats it
    /// with Helpers.getNiceDateTimeString.
    /// </summary>
    [Serializable]
    internal sealed class EarlyStartToNiceString1 : Microsoft.FSharp.Core.FSharpFunc<ExternalEarlyStartDate, string> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal EarlyStartToNiceString1(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override string Invoke(ExternalEarlyStartDate ees) {
            int item = ees.Date;
            return Helpers.getNiceDateTimeString(this.baseDate.AddMinutes(item));
        }
    }

    /// <summary>
    /// Same early-start-to-text conversion as EarlyStartToNiceString1.
    /// </summary>
    [Serializable]
    internal sealed class EarlyStartToNiceString2 : Microsoft.FSharp.Core.FSharpFunc<ExternalEarlyStartDate, string> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal EarlyStartToNiceString2(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override string Invoke(ExternalEarlyStartDate ees) {
            int item = ees.Date;
            return Helpers.getNiceDateTimeString(this.baseDate.AddMinutes(item));
        }
    }

    /// <summary>
    /// Same early-start conversion as EarlyStartToDate1.
    /// </summary>
    [Serializable]
    internal sealed class EarlyStartToDate3 : Microsoft.FSharp.Core.FSharpFunc<ExternalEarlyStartDate, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal EarlyStartToDate3(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(ExternalEarlyStartDate ees) {
            int item = ees.Date;
            return this.baseDate.AddMinutes(item);
        }
    }

    /// <summary>
    /// Same early-start conversion as EarlyStartToDate1; a Date of 0 yields baseDate itself.
    /// </summary>
    [Serializable]
    internal sealed class EarlyStartToDate4 : Microsoft.FSharp.Core.FSharpFunc<ExternalEarlyStartDate, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal EarlyStartToDate4(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(ExternalEarlyStartDate ees) {
            int item = ees.Date;
            return this.baseDate.AddMinutes(item);
        }
    }

    /// <summary>
    /// Adds a minute offset to baseDate, e.g. -60 gives one hour before the base. This is the same
    /// arithmetic as the RealTimeToDateTime classes, but the field is visible in the debugger.
    /// </summary>
    [Serializable]
    internal sealed class RealTimeToDate1 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal RealTimeToDate1(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(int realTimeMin) {
            return this.baseDate.AddMinutes(realTimeMin);
        }
    }

    /// <summary>
    /// Same minute-offset conversion as RealTimeToDate1.
    /// </summary>
    [Serializable]
    internal sealed class RealTimeToDate2 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal RealTimeToDate2(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(int realTimeMin) {
            return this.baseDate.AddMinutes(realTimeMin);
        }
    }

    /// <summary>
    /// Same minute-offset conversion as RealTimeToDate1.
    /// </summary>
    [Serializable]
    internal sealed class RealTimeToDate3 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal RealTimeToDate3(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(int realTimeMin) {
            return this.baseDate.AddMinutes(realTimeMin);
        }
    }

    /// <summary>
    /// Same minute-offset conversion as RealTimeToDate1.
    /// </summary>
    [Serializable]
    internal sealed class RealTimeToDate4 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal RealTimeToDate4(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(int realTimeMin) {
            return this.baseDate.AddMinutes(realTimeMin);
        }
    }

    /// <summary>
    /// Same minute-offset conversion as RealTimeToDate1.
    /// </summary>
    [Serializable]
    internal sealed class RealTimeToDate5 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal RealTimeToDate5(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(int realTimeMin) {
            return this.baseDate.AddMinutes(realTimeMin);
        }
    }

    /// <summary>
    /// Same minute-offset conversion as RealTimeToDate1.
    /// </summary>
    [Serializable]
    internal sealed class RealTimeToDate6 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal RealTimeToDate6(DateTime baseDate) {
            this.baseDate = baseDate;
        }

        public override DateTime Invoke(int realTimeMin) {
            return this.baseDate.AddMinutes(realTimeMin);
        }
    }

    [Serializable]
    internal sealed partial class RealTimeToDate7 : Microsoft.FSharp.Core.FSharpFunc<int, DateTime> {
        /// <summary>
        /// The base date is captured once by the constructor in the same way as in RealTimeToDate1
        /// through RealTimeToDate6.
        /// </summary>
        public DateTime baseDate;

        [System.Diagnostics.DebuggerNonUserCode]
        internal RealTimeToDate7(DateTime baseDate) {
            this.baseDate = baseDate;
        }
    }

}
