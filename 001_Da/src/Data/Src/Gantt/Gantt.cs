/*
 * Defines the value types used to tag Gantt columns and rows, giving each one equality, ordering,
 * hashing and text formatting that depend only on the values it holds. The two column-kind structs
 * wrap one integer tag, and every comparison, hash and equality check reads that tag. GanttRowData
 * is a two-case row key, either an activity row (an int plus an optional int) or a WBS row (one
 * int), and its members first match the case and then compare the fields. Text output goes through
 * the F# core structured printer, so no formatting state is shared between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Da;

public static partial class Gantt {
    // Enum of all of the possible column kinds.
    public readonly partial struct ActivityColumnKind : IEquatable<ActivityColumnKind>, IStructuralEquatable,
                                                        IComparable<ActivityColumnKind>, IComparable,
                                                        IStructuralComparable {
        /// <summary>
        /// Each IsX property is only a tag test, so two values built separately with the same tag
        /// give the same answers here and in Equals.
        /// </summary>
        public bool IsOnLongestPath => Tag == 10;

        /// <summary>
        /// Every read of Navigation builds a new value with tag 11; these copies are equal to each
        /// other because equality and hashing look only at the tag.
        /// </summary>
        public static ActivityColumnKind Navigation => new ActivityColumnKind(11);

        public bool IsNavigation => Tag == 11;

        /// <summary>
        /// The constructor is internal, so outside code gets values only through the static
        /// properties; the tag is stored without any range check.
        /// </summary>
        internal ActivityColumnKind(int _tag) {
            this._tag = _tag;
        }

        public int Tag => _tag;

        /// <summary>
        /// Formats the value with the F# structured printer using the "%+0.8A" pattern, for
        /// debugger display; ToString below uses the plain "%+A" pattern.
        /// </summary>
        internal object __DebugDisplay() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators
               .PrintFormatToString(new PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<ActivityColumnKind, string>, Unit,
                    string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators
               .PrintFormatToString(new PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<ActivityColumnKind, string>, Unit,
                    string, string, ActivityColumnKind>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Ordering follows the tag numbers. For example, Navigation (11) compared with
        /// OnLongestPath (10) gives 11 - 10 = 1, so Navigation sorts after it.
        /// </summary>
        public int CompareTo(ActivityColumnKind obj) {
            int a = _tag;
            int b = obj._tag;
            return a == b ? 0 : a - b;
        }

        /// <summary>
        /// The unboxing cast throws for null or for any other type, so this overload is only for
        /// boxed ActivityColumnKind values.
        /// </summary>
        public int CompareTo(object obj) {
            return this.CompareTo((ActivityColumnKind) obj);
        }

        /// <summary>
        /// The comparer argument is not used; the result is the same tag difference as the typed
        /// overload.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            var objTemp = (ActivityColumnKind) (obj);
            int num = _tag;
            int num2 = objTemp._tag;
            return num == num2 ? 0 : num - num2;
        }

        /// <summary>
        /// The hash is the tag itself, so values that are equal under Equals always get the same
        /// hash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            return _tag;
        }

        /// <summary>
        /// Goes through the F# generic comparer for consistency with the structural overload, which
        /// ignores it and returns the tag.
        /// </summary>
        public override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The comparer is unused because the single int tag is compared directly.
        /// </summary>
        public bool Equals(ActivityColumnKind obj, IEqualityComparer comp) {
            int a = _tag;
            int b = obj._tag;
            return a == b;
        }

        /// <summary>
        /// A null or a value of another type gives false here instead of throwing, unlike
        /// CompareTo(object).
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (obj is ActivityColumnKind other) {
                return this.Equals(other, comp);
            }

            return false;
        }

        public bool Equals(ActivityColumnKind obj) {
            int num = _tag;
            int num2 = obj._tag;
            return num == num2;
        }

        public override bool Equals(object obj) {
            if (obj is ActivityColumnKind other) {
                return this.Equals(other);
            }

            return false;
        }
    }

    // Enum of all of the possible column kinds.
    [Serializable]
    [Struct]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public readonly struct RelationshipColumnKind : IEquatable<RelationshipColumnKind>, IStructuralEquatable,
                                                    IComparable<RelationshipColumnKind>, IComparable,
                                                    IStructuralComparable {
        /// <summary>
        /// The only state. Tags 0, 1 and 2 select RelType, Lag and IsDriving, and every member
        /// below reads nothing else.
        /// </summary>
        internal readonly int _tag;

        public static RelationshipColumnKind RelType => new RelationshipColumnKind(0);

        public bool IsRelType => Tag == 0;

        /// <summary>
        /// Like the other static kinds, this builds a fresh copy on each access; copies compare
        /// equal by tag.
        /// </summary>
        public static RelationshipColumnKind Lag => new RelationshipColumnKind(1);

        public bool IsLag => Tag == 1;

        /// <summary>
        /// One kind is itself called IsDriving, so its case test reads IsIsDriving.
        /// </summary>
        public static RelationshipColumnKind IsDriving => new RelationshipColumnKind(2);

        public bool IsIsDriving => Tag == 2;

        internal RelationshipColumnKind(int _tag) {
            this._tag = _tag;
        }

        public int Tag => _tag;

        /// <summary>
        /// Called through the DebuggerDisplay attribute with "nq", so the debugger shows the
        /// printed text without surrounding quotes.
        /// </summary>
        internal object __DebugDisplay() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators
               .PrintFormatToString(new PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<RelationshipColumnKind, string>,
                    Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators
               .PrintFormatToString(new PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<RelationshipColumnKind, string>,
                    Unit, string, string, RelationshipColumnKind>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Example: Lag (1) compared with IsDriving (2) gives 1 - 2 = -1, so Lag sorts first.
        /// </summary>
        public int CompareTo(RelationshipColumnKind obj) {
            int a = _tag;
            int b = obj._tag;
            return a == b ? 0 : a - b;
        }

        public int CompareTo(object obj) {
            return this.CompareTo((RelationshipColumnKind) obj);
        }

        /// <summary>
        /// The cast throws for null or other types; comp is ignored and the tag difference is
        /// returned.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            var objTemp = (RelationshipColumnKind) (obj);
            int num = _tag;
            int num2 = objTemp._tag;
            return num == num2 ? 0 : num - num2;
        }

        /// <summary>
        /// Returns the raw tag, which matches tag-only equality.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            return _tag;
        }

        public override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(RelationshipColumnKind obj, IEqualityComparer comp) {
            int a = _tag;
            int b = obj._tag;
            return a == b;
        }

        /// <summary>
        /// A non-matching object gives false rather than an exception.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (obj is RelationshipColumnKind other) {
                return this.Equals(other, comp);
            }

            return false;
        }

        public bool Equals(RelationshipColumnKind obj) {
            int num = _tag;
            int num2 = obj._tag;
            return num == num2;
        }

        public override bool Equals(object obj) {
            if (obj is RelationshipColumnKind other) {
                return this.Equals(other);
            }

            return false;
        }
    }

    // Base class for Gantt row data
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract partial class GanttRowData : IEquatable<GanttRowData>, IStructuralEquatable,
                                                 IComparable<GanttRowData>, IComparable, IStructuralComparable {
        /// <summary>
        /// The constructor is internal, so only types in this assembly, such as the nested
        /// ActivityRow and WbsRow cases, can derive from this class.
        /// </summary>
        internal GanttRowData() {
        }

        /// <summary>
        /// item2 is an F# value option, so an activity row can be built with or without its second
        /// number.
        /// </summary>
        public static GanttRowData NewActivityRow(int item1, FSharpValueOption<int> item2) {
            return new GanttRowData.ActivityRow(item1, item2);
        }

        public bool IsActivityRow => this is GanttRowData.ActivityRow;

        public static GanttRowData NewWbsRow(int item) {
            return new GanttRowData.WbsRow(item);
        }

        public bool IsWbsRow => this is GanttRowData.WbsRow;

        /// <summary>
        /// The tag comes from the runtime type: WbsRow reads 1 and everything else reads 0.
        /// Comparison and equality use this same split.
        /// </summary>
        public int Tag => this is GanttRowData.WbsRow ? 1 : 0;

        internal object __DebugDisplay() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators
               .PrintFormatToString(new PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<GanttRowData, string>, Unit, string,
                    string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators
               .PrintFormatToString(new PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<GanttRowData, string>, Unit, string,
                    string, GanttRowData>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders first by case, then by fields: activity rows by item1 and then item2, WBS rows by
        /// item. A null argument sorts before any row.
        /// </summary>
        public int CompareTo(GanttRowData obj) {
            if (this != null) {
                if (obj != null) {
                    int num =
                        this is GanttRowData.WbsRow
                            ? 1
                            : 0;
                    int num2 =
                        obj is GanttRowData.WbsRow
                            ? 1
                            : 0;
                    if (num == num2) {
                        if (this is GanttRowData.ActivityRow activityRow) {
                            var activityRow2 = (GanttRowData.ActivityRow) (obj);
                            IComparer genericComparer = LanguagePrimitives.GenericComparer;
                            int item = activityRow.item1;
                            int item2 = activityRow2.item1;
                            // Computing (a > b) - (a < b) gives -1, 0 or 1 and cannot overflow.
                            // For example, item1 values 3 and 7 give 0 - 1 = -1.
                            int num3 = (item > item2 ? 1 : 0) - (item < item2 ? 1 : 0);
                            if (num3 < 0) {
                                return num3;
                            }

                            if (num3 > 0) {
                                return num3;
                            }

                            // item1 is equal, so the optional second number breaks the tie through
                            // the value option's own comparison.
                            genericComparer = LanguagePrimitives.GenericComparer;
                            FSharpValueOption<int> item3 = activityRow.item2;
                            FSharpValueOption<int> item4 = activityRow2.item2;
                            return item3.CompareTo(item4, genericComparer);
                        }

                        // Both tags are 1 and the row is not an activity row, so both casts to
                        // WbsRow succeed.
                        var wbsRow =
                            (GanttRowData.WbsRow) (this);
                        var wbsRow2 = (GanttRowData.WbsRow) (obj);
                        {
                            IComparer genericComparer = LanguagePrimitives.GenericComparer;
                            int item5 = wbsRow.item;
                            int item6 = wbsRow2.item;
                            return (item5 > item6 ? 1 : 0) - (item5 < item6 ? 1 : 0);
                        }
                    }

                    // The cases differ. An activity row (0) against a WBS row (1) gives -1, so
                    // activity rows always sort before WBS rows.
                    return num - num2;
                }

                // A non-null row against a null argument returns 1, which places null first.
                return 1;
            }

            if (obj != null) {
                return -1;
            }

            return 0;
        }

        public int CompareTo(object obj) {
            return this.CompareTo((GanttRowData) obj);
        }

        /// <summary>
        /// Same ordering as the typed overload, except that the caller's comparer is passed on to
        /// the value-option comparison of item2.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            var objTemp = (GanttRowData) (obj);
            if (this != null) {
                if (objTemp != null) {
                    int num =
                        this is GanttRowData.WbsRow
                            ? 1
                            : 0;
                    int num2 =
                        objTemp is
                            GanttRowData.WbsRow
                            ? 1
                            : 0;
                    if (num == num2) {
                        if (this is GanttRowData.ActivityRow activityRow) {
                            var activityRow2 = (GanttRowData.ActivityRow) (objTemp);
                            int item = activityRow.item1;
                            int item2 = activityRow2.item1;
                            int num3 = (item > item2 ? 1 : 0) - (item < item2 ? 1 : 0);
                            if (num3 < 0) {
                                return num3;
                            }

                            if (num3 > 0) {
                                return num3;
                            }

                            FSharpValueOption<int> item3 = activityRow.item2;
                            FSharpValueOption<int> item4 = activityRow2.item2;
                            return item3.CompareTo(item4, comp);
                        }

                        var wbsRow =
                            (GanttRowData.WbsRow) (this);
                        var wbsRow2 = (GanttRowData.WbsRow) (objTemp);
                        {
                            int item5 = wbsRow.item;
                            int item6 = wbsRow2.item;
                            return (item5 > item6 ? 1 : 0) - (item5 < item6 ? 1 : 0);
                        }
                    }

                    return num - num2;
                }

                return 1;
            }

            if (objTemp != null) {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Mixes each field into the running value with shifts and an added constant, starting from
        /// the case number. This keeps equal rows on equal hashes.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this != null) {
                int num = 0;
                if (this is GanttRowData.ActivityRow activityRow) {
                    num = 0;
                    var num2 = -1640531527;
                    FSharpValueOption<int> item = activityRow.item2;
                    // num is still 0 at this point, so this step is just the constant plus the
                    // hash of item2.
                    num = num2 + (item.GetHashCode(comp) + (num << 6) + (num >> 2));
                    // item1 is mixed in last. Rows that differ only in item1 therefore usually get
                    // different hashes.
                    num = -1640531527 + (activityRow.item1 + (num << 6) + (num >> 2));
                    return num;
                }

                var wbsRow =
                    (GanttRowData.WbsRow) (this);
                {
                    num = 1;
                    // Example: WbsRow(5) gives -1640531527 + (5 + (1 << 6) + (1 >> 2)) =
                    // -1640531527 + 69 = -1640531458.
                    num = -1640531527 + (wbsRow.item + (num << 6) + (num >> 2));
                    return num;
                }
            }

            return 0;
        }

        /// <summary>
        /// Sealed so that no subclass can make hashing differ from the structural Equals below.
        /// </summary>
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Rows are equal only when the case and every field match. The caller's comparer is used
        /// only for the item2 value option.
        /// </summary>
        public bool Equals(GanttRowData obj, IEqualityComparer comp) {
            if (this != null) {
                if (obj != null) {
                    int num =
                        this is GanttRowData.WbsRow
                            ? 1
                            : 0;
                    int num2 =
                        obj is GanttRowData.WbsRow
                            ? 1
                            : 0;
                    if (num == num2) {
                        if (this is GanttRowData.ActivityRow activityRow) {
                            var activityRow2 = (GanttRowData.ActivityRow) (obj);
                            // The item1 check comes first, so the option comparison runs only when
                            // the first numbers match.
                            if (activityRow.item1 == activityRow2.item1) {
                                FSharpValueOption<int> item = activityRow.item2;
                                FSharpValueOption<int> item2 = activityRow2.item2;
                                return item.Equals(item2, comp);
                            }

                            return false;
                        }

                        var wbsRow =
                            (GanttRowData.WbsRow) (this);
                        var wbsRow2 = (GanttRowData.WbsRow) (obj);
                        return wbsRow.item == wbsRow2.item;
                    }

                    return false;
                }

                return false;
            }

            // Equality here is false whenever only one side is null.
            if (obj != null) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Anything that is not a GanttRowData, including null, is unequal here.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (obj is GanttRowData other) {
                return this.Equals(other, comp);
            }

            return false;
        }

        public bool Equals(GanttRowData obj) {
            if (this != null) {
                if (obj != null) {
                    int num =
                        this is GanttRowData.WbsRow
                            ? 1
                            : 0;
                    int num2 =
                        obj is GanttRowData.WbsRow
                            ? 1
                            : 0;
                    if (num == num2) {
                        if (this is GanttRowData.ActivityRow activityRow) {
                            var activityRow2 = (GanttRowData.ActivityRow) (obj);
                            if (activityRow.item1 == activityRow2.item1) {
                                // Uses F#'s ER-mode generic equality on the optional second
                                // number. This can differ from the comparer-based overload only
                                // for floating-point values, and never for these int fields.
                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(activityRow.item2, activityRow2.item2);
                            }

                            return false;
                        }

                        var wbsRow =
                            (GanttRowData.WbsRow) (this);
                        var wbsRow2 = (GanttRowData.WbsRow) (obj);
                        return wbsRow.item == wbsRow2.item;
                    }

                    return false;
                }

                return false;
            }

            if (obj != null) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sealed like GetHashCode, so every subclass uses this field-by-field equality.
        /// </summary>
        public sealed override bool Equals(object obj) {
            if (obj is GanttRowData other) {
                return this.Equals(other);
            }

            return false;
        }
    }
}
