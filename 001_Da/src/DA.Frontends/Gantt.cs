/*
 * Defines option types for a Gantt view: a fixed set of built-in activity filters, a record of
 * filter, group and sort settings that holds a set of those filters, and an export error type.
 * Each filter case is one shared instance that carries an integer tag, and its equality, hashing
 * and ordering all come down to comparing tags. The settings record compares and hashes every one
 * of its six fields, including the filter set. HasCustomGroupOrSort reports whether the grouping
 * and sorting differ from grouping by WBS with ascending activity ID order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using Microsoft.FSharp.Core;

using Da.Shared;

#nullable enable

namespace Da
{
    public static partial class Gantt
    {
        /// <summary>Built-in filters that apply to the <c>activeFilters</c> of <c>FilterGroupSortOptions</c></summary>
        public sealed partial class BuiltInActivityFilter
            : System.IEquatable<BuiltInActivityFilter>
            , System.Collections.IStructuralEquatable
            , System.IComparable<BuiltInActivityFilter>
            , System.IComparable
            , System.Collections.IStructuralComparable {

            /// <summary>
            /// Tags run from 0 to 8 in declaration order, and CompareTo sorts filters in this
            /// order.
            /// </summary>
            internal static readonly BuiltInActivityFilter _unique_DrivingPath = new BuiltInActivityFilter(0);
            /// <summary>Returns the (stateless) singleton instance of the <c>BuiltInActivityFilter.DrivingPath</c> discriminated union case.</summary>
            public static BuiltInActivityFilter DrivingPath { get { return _unique_DrivingPath; } }
            /// <summary>Returns true if this is a <c>DrivingPath</c> value.</summary>
            public bool IsDrivingPath { get { return (Tag == 0); } }

            internal static readonly BuiltInActivityFilter _unique_DrivingPathFromPeriod = new BuiltInActivityFilter(1);
            /// <summary>Returns the (stateless) singleton instance of the <c>BuiltInActivityFilter.DrivingPathFromPeriod</c> discriminated union case.</summary>
            public static BuiltInActivityFilter DrivingPathFromPeriod { get { return _unique_DrivingPathFromPeriod; } }
            /// <summary>Returns true if this is a <c>DrivingPathFromPeriod</c> value.</summary>
            public bool IsDrivingPathFromPeriod { get { return (Tag == 1); } }

            internal static readonly BuiltInActivityFilter _unique_DrivingPathFromAllPeriods = new BuiltInActivityFilter(2);
            /// <summary>Returns the (stateless) singleton instance of the <c>BuiltInActivityFilter.DrivingPathFromAllPeriods</c> discriminated union case.</summary>
            public static BuiltInActivityFilter DrivingPathFromAllPeriods { get { return _unique_DrivingPathFromAllPeriods; } }
            /// <summary>Returns true if this is a <c>DrivingPathFromAllPeriods</c> value.</summary>
            public bool IsDrivingPathFromAllPeriods { get { return (Tag == 2); } }

            internal static readonly BuiltInActivityFilter _unique_Critical = new BuiltInActivityFilter(3);
            /// <summary>Returns the (stateless) singleton instance of the <c>BuiltInActivityFilter.Critical</c> discriminated union case.</summary>
            public static BuiltInActivityFilter Critical { get { return _unique_Critical; } }
            /// <summary>Returns true if this is a <c>Critical</c> value.</summary>
            public bool IsCritical { get { return (Tag == 3); } }

            internal static readonly BuiltInActivityFilter _unique_NearCritical = new BuiltInActivityFilter(4);
            /// <summary>Returns the (stateless) singleton instance of the <c>BuiltInActivityFilter.NearCritical</c> discriminated union case.</summary>
            public static BuiltInActivityFilter NearCritical { get { return _unique_NearCritical; } }
            /// <summary>Returns true if this is a <c>NearCritical</c> value.</summary>
            public bool IsNearCritical { get { return (Tag == 4); } }

            internal static readonly BuiltInActivityFilter _unique_NonCritical = new BuiltInActivityFilter(5);
            /// <summary>Returns the (stateless) singleton instance of the <c>BuiltInActivityFilter.NonCritical</c> discriminated union case.</summary>
            public static BuiltInActivityFilter NonCritical { get { return _unique_NonCritical; } }
            /// <summary>Returns true if this is a <c>NonCritical</c> value.</summary>
            public bool IsNonCritical { get { return (Tag == 5); } }

            internal static readonly BuiltInActivityFilter _unique_Unstarted = new BuiltInActivityFilter(6);
            /// <summary>Returns the (stateless) singleton instance of the <c>BuiltInActivityFilter.Unstarted</c> discriminated union case.</summary>
            public static BuiltInActivityFilter Unstarted { get { return _unique_Unstarted; } }
            /// <summary>Returns true if this is a <c>Unstarted</c> value.</summary>
            public bool IsUnstarted { get { return (Tag == 6); } }

            internal static readonly BuiltInActivityFilter _unique_InProgress = new BuiltInActivityFilter(7);
            /// <summary>Returns the (stateless) singleton instance of the <c>BuiltInActivityFilter.InProgress</c> discriminated union case.</summary>
            public static BuiltInActivityFilter InProgress { get { return _unique_InProgress; } }
            /// <summary>Returns true if this is a <c>InProgress</c> value.</summary>
            public bool IsInProgress { get { return (Tag == 7); } }

            internal static readonly BuiltInActivityFilter _unique_Complete = new BuiltInActivityFilter(8);
            /// <summary>Returns the (stateless) singleton instance of the <c>BuiltInActivityFilter.Complete</c> discriminated union case.</summary>
            public static BuiltInActivityFilter Complete { get { return _unique_Complete; } }
            /// <summary>Returns true if this is a <c>Complete</c> value.</summary>
            public bool IsComplete { get { return (Tag == 8); } }
            /// <summary>
            /// The constructor is internal, so code outside this assembly reaches the cases only
            /// through the static properties.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            internal BuiltInActivityFilter(int _tag) { this._tag = _tag; }

            /// <summary>
            /// The IsXxx properties and every comparison method below read this tag.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Tag { get { return _tag; } }
            [System.Runtime.CompilerServices.SpecialName]
            [System.Diagnostics.DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                // Builds the debugger display text with F# %A structured printing, using extra
                // format flags.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<BuiltInActivityFilter, string>>(new PrintfFormat<FSharpFunc<BuiltInActivityFilter, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                // Uses F# %A printing, so the text follows the union case layout rather than a
                // hand-written format.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<BuiltInActivityFilter, string>>(new PrintfFormat<FSharpFunc<BuiltInActivityFilter, string>, Microsoft.FSharp.Core.Unit, string, string, BuiltInActivityFilter>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders two filters by the difference of their tags. For example, Critical (3)
            /// against Unstarted (6) gives 3 - 6 = -3, so Critical sorts first. A null argument
            /// counts as smaller than any instance and returns 1.
            /// </summary>
            public int CompareTo(BuiltInActivityFilter obj) {
                if (this == null)
                    return obj == null? 0: -1;
                else
                if (obj == null)
                    return 1;
                else {
                    // Tags lie between 0 and 8, so the subtraction cannot overflow and its sign
                    // gives the order.
                    int num = _tag;
                    int num2 = obj._tag;
                    if (num == num2)
                        return 0;
                    else
                        return num - num2;
                }
            }

            public int CompareTo(object obj) {
                // A null argument casts to null and reaches the null branch. An object of any
                // other type makes the cast throw InvalidCastException.
                return this.CompareTo((BuiltInActivityFilter)obj);
            }

            /// <summary>
            /// The comparer argument is not used. The result is the same tag difference that the
            /// typed CompareTo returns.
            /// </summary>
            public int CompareTo(object obj, System.Collections.IComparer comp) {
                // This cast throws for objects of other types, as in CompareTo(object).
                BuiltInActivityFilter other = (BuiltInActivityFilter)obj;
                if (this == null)
                    return other == null? 0: -1;
                else
                if (other == null)
                    return 1;
                else {
                    int tag1 = _tag;
                    int tag2 = other._tag;
                    if (tag1 == tag2)
                        return 0;
                    else
                        return tag1 - tag2;
                }
            }

            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                // The tag itself is the hash. Equal tags therefore give equal hashes, and each of
                // the nine cases gets its own hash.
                return this == null? 0: _tag;
            }

            public override sealed int GetHashCode()
            {
                // Delegates to the comparer overload, which ignores its comparer, so both
                // overloads return the same value.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Two filters are equal exactly when their tags match. The comparer is not consulted.
            /// </summary>
            public bool Equals(BuiltInActivityFilter obj, System.Collections.IEqualityComparer comp)
            {
                // Returns true only when both sides are null.
                if (this == null)
                    return !(obj != null);
                else
                if (obj == null)
                    return false;
                else {
                    int num = _tag;
                    int num2 = obj._tag;
                    return num == num2;
                }
            }

            public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
                // A null or non-filter argument makes the type test fail, so the result is false
                // without any cast.
                return obj is BuiltInActivityFilter && this.Equals((BuiltInActivityFilter)obj, comp);
            }

            /// <summary>
            /// Tag equality matches CompareTo, which returns 0 exactly when this returns true.
            /// </summary>
            public bool Equals(BuiltInActivityFilter obj) {
                if (this == null)
                    return !(obj != null);
                else
                if (obj == null)
                    return false;
                else {
                    int num = _tag;
                    int num2 = obj._tag;
                    return num == num2;
                }
            }

            /// <summary>
            /// Uses the same type test as the comparer overload, then the typed tag comparison.
            /// </summary>
            public override sealed bool Equals(object obj)
            {
                return obj is BuiltInActivityFilter && this.Equals((BuiltInActivityFilter)obj);
            }
        }

        /// <summary>
        /// Groups the settings for sorting, WBS grouping and filtering of activities. The six
        /// values are exposed through get-only properties whose backing fields are assigned in the
        /// constructor.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class FilterGroupSortOptions
            : IEquatable<FilterGroupSortOptions>
            , System.Collections.IStructuralEquatable {

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal ActivitySortField _sortField;
            /// <summary>
            /// The field to sort activities by. HasCustomGroupOrSort checks it against
            /// ActivitySortField.ActivityId.
            /// </summary>
            public ActivitySortField sortField {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this._sortField; }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool _sortAscending;
            public bool sortAscending {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this._sortAscending; }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool _groupByWbs;
            public bool groupByWbs {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this._groupByWbs; }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool _enableFiltering;
            /// <summary>
            /// Exposed as stored. Equality and hashing include it, but HasCustomGroupOrSort does
            /// not.
            /// </summary>
            public bool enableFiltering {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this._enableFiltering; }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool _mustMatchAllFilters;
            /// <summary>
            /// Like enableFiltering, this takes part in equality and hashing only.
            /// </summary>
            public bool mustMatchAllFilters {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this._mustMatchAllFilters; }
            }

            /// <summary>
            /// The filters in force. Equality compares this set with F# generic equality, and the
            /// hash of the record includes its hash.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal ReadOnlyHashSet<BuiltInActivityFilter> _activeFilters;
            public ReadOnlyHashSet<BuiltInActivityFilter> activeFilters {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this._activeFilters; }
            }

            /// <summary>
            /// DynamicDependency tells the trimmer to keep this type's fields and properties, so
            /// reflection-based code such as %A printing can still find them.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
                | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
                | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
                | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(FilterGroupSortOptions))]
            public FilterGroupSortOptions(
                ActivitySortField sortField,
                bool sortAscending,
                bool groupByWbs,
                bool enableFiltering,
                bool mustMatchAllFilters,
                ReadOnlyHashSet<BuiltInActivityFilter> activeFilters) {
                // No checks are made. Every argument is stored as given, including a null
                // activeFilters reference.
                this._sortField = sortField;
                this._sortAscending = sortAscending;
                this._groupByWbs = groupByWbs;
                this._enableFiltering = enableFiltering;
                this._mustMatchAllFilters = mustMatchAllFilters;
                this._activeFilters = activeFilters;
            }


            public override string ToString() {
                // F# %A printing lists the record's fields by name.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FilterGroupSortOptions, string>>(new PrintfFormat<FSharpFunc<FilterGroupSortOptions, string>, Microsoft.FSharp.Core.Unit, string, string, FilterGroupSortOptions>("%+A")).Invoke(this);
            }


            /// <summary>
            /// Folds the six fields into one int. Each step shifts and adds the running value
            /// before the next field's hash is added, so the result depends on the order of the
            /// fields.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp) {
                if (this != null) {
                    int num = 0;
                    // Traced from num = 0: both shift terms are 0, so num becomes the set's hash
                    // plus the constant. In C#'s default unchecked context, any overflow in these
                    // additions wraps around rather than throwing. A null comparer falls back to
                    // F#'s generic equality comparer.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ReadOnlyHashSet<BuiltInActivityFilter>>(comp ?? LanguagePrimitives.GenericEqualityComparer, this._activeFilters) + ((num << 6) + (num >> 2)));
                    // Each bool adds 1 or 0 before the mixing, so flipping any single flag changes
                    // the input to every later step.
                    num = -1640531527 + ((this._mustMatchAllFilters ? 1 : 0) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + ((this._enableFiltering ? 1 : 0) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + ((this._groupByWbs ? 1 : 0) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + ((this._sortAscending ? 1 : 0) + ((num << 6) + (num >> 2)));
                    // sortField is folded in last, using its own comparer-aware hash. Reordering
                    // these steps would change the values produced, though equal records would
                    // still get equal hashes.
                    num = -1640531527 + (this._sortField.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
                else {
                    return 0;
                }
            }
            public override sealed int GetHashCode() {
                // Uses F#'s generic equality comparer, the same comparer that Equals(obj, comp)
                // falls back to when it is given null.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Compares the cheap scalar fields first and returns false on the first mismatch. The
            /// filter set is compared only when all of them match, using the given comparer, or
            /// F#'s generic equality comparer when that is null.
            /// </summary>
            public bool Equals(FilterGroupSortOptions obj, System.Collections.IEqualityComparer comp) {
                if (this != null) {
                    if (!(obj != null))
                        return false;
                    else if (this._sortField.Equals(obj._sortField, comp) && this._sortAscending == obj._sortAscending && this._groupByWbs == obj._groupByWbs && this._enableFiltering == obj._enableFiltering && this._mustMatchAllFilters == obj._mustMatchAllFilters)
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ReadOnlyHashSet<BuiltInActivityFilter>>(comp ?? LanguagePrimitives.GenericEqualityComparer, this._activeFilters, obj._activeFilters);
                    else
                        return false;
                }
                else {
                    // Returns true only when both sides are null.
                    return !(obj != null);
                }
            }
            public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
                // A null or non-record argument fails the type test and returns false.
                return obj is FilterGroupSortOptions && this.Equals((FilterGroupSortOptions)obj, comp);
            }

            /// <summary>
            /// Returns false only for the combination groupByWbs true, sortField ActivityId and
            /// sortAscending true. For example, changing just sortAscending to false makes it true.
            /// The filtering fields play no part in the result.
            /// </summary>
            public bool HasCustomGroupOrSort => (this.groupByWbs == true && this.sortField.Equals(ActivitySortField.ActivityId, LanguagePrimitives.GenericEqualityComparer) && this.sortAscending == true) == false;

            /// <summary>
            /// Has the same structure as the comparer overload, but compares sortField with its
            /// plain Equals and the filter set with F#'s generic equality helper, with no comparer.
            /// </summary>
            public bool Equals(FilterGroupSortOptions obj) {
                if (this != null) {
                    if (!(obj != null))
                        return false;
                    else if (this._sortField.Equals(obj._sortField) && this._sortAscending == obj._sortAscending && this._groupByWbs == obj._groupByWbs && this._enableFiltering == obj._enableFiltering && this._mustMatchAllFilters == obj._mustMatchAllFilters)
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ReadOnlyHashSet<BuiltInActivityFilter>>(this._activeFilters, obj._activeFilters);
                    else
                        return false;
                }
                else {
                    // Returns true only when both sides are null.
                    return !(obj != null);
                }
            }

            public override sealed bool Equals(object obj) {
                // Sends typed arguments to the comparer-free Equals, so object.Equals and
                // IEquatable give the same answer.
                return obj is FilterGroupSortOptions && this.Equals((FilterGroupSortOptions)obj);
            }
        }

        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.SumType)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public partial class ExportError
            : System.IEquatable<ExportError>
            , System.Collections.IStructuralEquatable {
            /// <summary>
            /// Holds the case number of the error. It is readonly and set only by the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// Cases that carry no data share one instance each, and the instance's tag identifies
            /// the case.
            /// </summary>
            internal static readonly ExportError _unique_CouldNotCreateDirectory = new ExportError(0);

            internal static readonly ExportError _unique_DirectoryOverwriteScanFailed = new ExportError(1);

            /// <summary>
            /// The Unknown case uses tag 3.
            /// </summary>
            internal static readonly ExportError _unique_Unknown = new ExportError(3);
            /// <summary>
            /// Internal, so code outside this assembly gets errors only through members of this
            /// type.
            /// </summary>
            [DebuggerNonUserCode]
            internal ExportError(int _tag) { this._tag = _tag; }
        }


    }
}
