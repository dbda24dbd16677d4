/*
 * Models report sections as a closed two-case union and gives PeriodData its equality, hashing and
 * text formatting. A LoadedReportSection is either the one shared ProjectOverview value or a
 * Period that carries an int. Sections sort ProjectOverview first, then periods by their int, and
 * they hash and compare by case and item rather than by reference. PeriodData has two equality
 * paths that check the same fields in the same order: one takes an IEqualityComparer and compares
 * doubles with ==, the other uses F# equivalence-relation equality, under which two NaN values
 * count as equal. Both GetHashCode overloads fold every field that equality compares, so equal
 * records produce equal hashes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Da.Shared;
using Microsoft.FSharp.Core;


namespace Da.Report;

public static partial class Core
{
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class LoadedReportSection : IEquatable<LoadedReportSection>, IStructuralEquatable,
        IComparable<LoadedReportSection>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The one object that ProjectOverview hands out. The case carries no data, so every caller
        /// shares this instance. Equality and ordering still test the case type and never rely on
        /// reference identity, so a second instance of the case would compare equal to this one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly LoadedReportSection _unique_ProjectOverview = new _ProjectOverview();

        /// <summary>
        /// DynamicDependency is the standard .NET trimming hint. It keeps the listed member kinds
        /// of LoadedReportSection, including nested types, when the assembly is trimmed.
        /// Reflection-based formatting such as the %A calls below can then still see them. Because
        /// the constructor is internal, only types in this assembly can derive from the class, so
        /// outside code cannot add cases beyond ProjectOverview and Period.
        /// </summary>
        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicFields |
            DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes,
            typeof(LoadedReportSection))]
        [DebuggerNonUserCode]
        internal LoadedReportSection()
        {
        }

        /// <summary>
        /// Getter for the shared ProjectOverview case. It always returns the same static instance
        /// and never allocates, so reference comparisons against it hold. Equals is still the right
        /// test, because it also accepts any other ProjectOverview-typed instance.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static LoadedReportSection ProjectOverview
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_ProjectOverview; }
        }

        /// <summary>
        /// True when this value is the ProjectOverview case. The check is a type test, not a
        /// reference comparison with the static singleton. Any instance of the case type answers
        /// true.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsProjectOverview
        {
            [DebuggerNonUserCode]
            get { return this is _ProjectOverview; }
        }

        /// <summary>
        /// Builds a fresh Period for any int, including zero and negative numbers, with no range
        /// check. Two calls with the same number give distinct objects. Equals, GetHashCode and
        /// CompareTo still treat them as the same value, because all three look only at the case
        /// and the item.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static LoadedReportSection NewPeriod(int item)
        {
            return new Period(item);
        }

        /// <summary>
        /// True only for the Period case. It is the complement of IsProjectOverview for every value
        /// this class can produce.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPeriod
        {
            [DebuggerNonUserCode]
            get { return this is Period; }
        }

        /// <summary>
        /// The case number: 1 for Period and 0 for anything else, so ProjectOverview maps to 0.
        /// CompareTo derives the same numbers, so ordering by Tag matches the order CompareTo
        /// gives.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get { return this is Period ? 1 : 0; }
        }

        /// <summary>
        /// Backs the DebuggerDisplay attribute on the class, and the nq specifier drops the
        /// surrounding quotes in the debugger. It formats the value through F# structured printing
        /// with the "%+0.8A" format. The text therefore follows the same printer as ToString but
        /// with a different format string.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Builds an F# format object, turns it into a function from the section to a string,
            // and applies that function to this instance.
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<LoadedReportSection, string>, Unit, string, string, string>(
                    "%+0.8A")).Invoke(
                this);
        }

        /// <summary>
        /// Produces the F# structured text of the section with the "%+A" format. The case name is
        /// printed, followed by the item for a Period.
        /// </summary>
        public override string ToString()
        {
            // PrintFormatToString returns a curried function. Invoke(this) supplies the single
            // argument that the %A placeholder consumes.
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<LoadedReportSection, string>, Unit, string, string, LoadedReportSection>(
                    "%+A")).Invoke(
                this);
        }

        /// <summary>
        /// Orders sections by case first and item second. ProjectOverview (0) sorts before every
        /// Period (1), and periods sort by their int. Examples: Period 3 vs Period 7 gives a
        /// negative result; Period 7 vs Period 7 gives 0; ProjectOverview vs Period 2 gives 0 - 1 =
        /// -1.
        /// </summary>
        public int CompareTo(LoadedReportSection obj)
        {
            // The null branches follow the usual comparison rule that null sorts before any
            // non-null value and null equals null.
            if (this != null)
            {
                // A non-null instance compared with a null argument returns 1, so null values sort
                // first.
                if (obj != null)
                {
                    // Derives the case number the same way Tag does, which gives 1 for Period and
                    // 0 otherwise.
                    var num = this is Period ? 1 : 0;

                    var num2 = obj is Period ? 1 : 0;

                    // The item is compared only when both sides are the same case. Otherwise the
                    // case numbers alone decide the order.
                    if (num == num2)
                    {
                        var loadedReportSection = this;
                        var loadedReportSection2 = obj;
                        // The cast of the other side to Period cannot fail here, because the case
                        // numbers matched and this side is a Period.
                        if (loadedReportSection is Period period)
                        {
                            var item = period.item;
                            var item2 = ((Period)loadedReportSection2).item;

                            // Operators.Compare on two ints returns a negative, zero or positive
                            // value, as a standard int comparison does.
                            return Operators.Compare(item, item2);
                        }

                        // Both sides are ProjectOverview, which carries no data, so they are equal
                        // in ordering.
                        return 0;
                    }

                    // The case numbers differ here, so the result is 0 - 1 = -1 when this is
                    // ProjectOverview and 1 - 0 = 1 when this is a Period.
                    return num - num2;
                }

                return 1;
            }

            // A null left side against a non-null right side gives -1, and null against null gives
            // 0.
            if (obj != null)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Non-generic IComparable entry point. The cast throws InvalidCastException for an object
        /// of any other type. A null argument passes the cast and yields 1 from the typed overload.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((LoadedReportSection)obj);
        }

        /// <summary>
        /// Structural comparison entry point, with the same ordering rules as the typed CompareTo.
        /// The comparer argument is not consulted, and the int items are compared with
        /// Operators.Compare.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // The cast runs before any null check, so an argument of another type throws
            // InvalidCastException before any branch is reached.
            var loadedReportSection = (LoadedReportSection)obj;
            if (this != null)
            {
                // A null argument makes a non-null instance sort after it, returning 1.
                if ((LoadedReportSection)obj != null)
                {
                    var num = this is Period ? 1 : 0;

                    var num2 = loadedReportSection is Period ? 1 : 0;

                    // With equal case numbers, only a Period pair needs its items compared; two
                    // ProjectOverview values fall through to 0.
                    if (num == num2)
                    {
                        var loadedReportSection2 = this;
                        var loadedReportSection3 = loadedReportSection;
                        if (loadedReportSection2 is Period period)
                        {
                            var item = period.item;
                            var item2 = ((Period)loadedReportSection3).item;

                            return Operators.Compare(item, item2);
                        }

                        return 0;
                    }

                    // The case numbers differ, so the result is -1 or 1 and puts ProjectOverview
                    // ahead of every Period.
                    return num - num2;
                }

                return 1;
            }

            if ((LoadedReportSection)obj != null)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Hashes by case and item, consistent with Equals: equal sections always give equal
        /// hashes. The comparer argument is not used, because the only payload is an int.
        /// ProjectOverview hashes to 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                // The seed is the case number, set to 1 just below for a Period before the item is
                // mixed in.
                var num = 0;
                var loadedReportSection = this;
                if (loadedReportSection is Period period)
                {
                    var item = period.item;
                    num = 1;
                    // Worked example for Period 5: num is 1, so (1 << 6) + (1 >> 2) = 64 + 0 = 64.
                    // Then 5 + 64 = 69, and -1640531527 + 69 = -1640531458. Different items always
                    // shift this result, so the hash follows the item exactly.
                    return -1640531527 + (item + (((num << 6) + (num >> 2))));
                }

                // Reached only by the ProjectOverview case, for which the type test gives 0. All
                // ProjectOverview values therefore share hash 0.
                return loadedReportSection is Period ? 1 : 0;
            }

            return 0;
        }

        /// <summary>
        /// Sealed, so a case type cannot replace the hash and break its agreement with Equals. It
        /// forwards to the comparer overload with F#'s generic equality comparer.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Comparer-based equality, used when a section sits inside a structurally compared
        /// container. Same-case values are equal when the case carries no data, or when the Period
        /// items match with plain int ==. The comparer is not needed for an int.
        /// </summary>
        public bool Equals(LoadedReportSection obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // The case numbers must match before any payload is read. This guard also
                    // makes the Period cast below safe.
                    var num = this is Period ? 1 : 0;

                    var num2 = obj is Period ? 1 : 0;

                    if (num == num2)
                    {
                        var loadedReportSection = this;
                        var loadedReportSection2 = obj;
                        if (loadedReportSection is Period period)
                        {
                            // The other side is known to be a Period here, because its case number
                            // matched this Period's.
                            return period.item == ((Period)loadedReportSection2).item;
                        }

                        return true;
                    }

                    return false;
                }

                return false;
            }

            // Returns true only when both sides are null, and false when just the argument is
            // non-null.
            return !(obj != null);
        }

        /// <summary>
        /// An argument that is null or not a LoadedReportSection gives false without reaching the
        /// typed comparison.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            var y = this;
            var y2 = obj as LoadedReportSection;
            if (y2 != null)
            {
                return y.Equals(y2, comp);
            }

            return false;
        }

        /// <summary>
        /// IEquatable path, used by generic collections. It follows the same case-then-item rule as
        /// the comparer overload: two ProjectOverview values are equal, and Period 4 equals another
        /// Period 4.
        /// </summary>
        public bool Equals(LoadedReportSection obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Case number 1 for Period and 0 otherwise, matching Tag. Mismatched cases are
                    // unequal whatever their items.
                    var num = this is Period ? 1 : 0;

                    var num2 = obj is Period ? 1 : 0;

                    if (num == num2)
                    {
                        var loadedReportSection = this;
                        var loadedReportSection2 = obj;
                        if (loadedReportSection is Period period)
                        {
                            // Plain int comparison of the two Period payloads.
                            return period.item == ((Period)loadedReportSection2).item;
                        }

                        return true;
                    }

                    return false;
                }

                return false;
            }

            return !(obj != null);
        }

        /// <summary>
        /// Sealed override of object.Equals. A null argument, or one of any other type, returns
        /// false, and everything else goes to the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var y = obj as LoadedReportSection;
            if (y != null)
            {
                return Equals(y);
            }

            return false;
        }
    }
    
    public sealed partial record PeriodData : IEquatable<PeriodData>, IStructuralEquatable
    {
        /// <summary>
        /// Formats the record through F# structured printing with "%+A". The printed text therefore
        /// follows the F# printer rather than the default record formatting.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<PeriodData, string>, Unit, string, string, PeriodData>("%+A")).Invoke(
                this);
        }
        
        /// <summary>
        /// Folds a hash over every field that both Equals overloads compare, in the reverse of
        /// their comparison order, from vm down to diffId. Collections, options and other values
        /// are hashed through the supplied comparer, so nested data hashes structurally. Any field
        /// added to this fold must also be compared in both Equals overloads. Otherwise two records
        /// that compare equal could hash differently.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                // The accumulator starts at 0. Each step computes -1640531527 + (fieldHash + (num
                // << 6) + (num >> 2)), so earlier fields are shifted and mixed into later ones and
                // field order changes the result.
                var num = 0;
                // First step, worked: with num = 0 the shift terms are 0. A vm hash of 10 gives
                // num = -1640531527 + 10 = -1640531517, which seeds the shifts for
                // impactChartData.
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, vm) + ((num << 6) + (num >> 2)));
                // These fields are hashed through their own GetHashCode(comp), which passes the
                // comparer down to their nested fields.
                num = -1640531527 + (impactChartData.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, drivingPaths) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (summaryDrivingPaths.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                // Booleans contribute 1 for true and 0 for false, so flipping either flag changes
                // the hash.
                num = -1640531527 + ((includesRemDurationIncreases ? 1 : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((includesActualAdjustments ? 1 : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, fullProgressTableEntries) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, progressTableActivities) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, progressTableEntries) + ((num << 6) + (num >> 2)));
                // The int field is added directly, with no further hashing, as are periodNumber,
                // reportSectionId and diffId below.
                num = -1640531527 + (numScheduleRevisions + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, targetFinishAtFinish) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, targetFinishAtHalfStep) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, targetFinishAtStart) + ((num << 6) + (num >> 2)));
                // The three impact-day values go through the generic comparer hash. Values that
                // the comparer treats as equal therefore hash alike.
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, netImpactDays) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, revisionImpactDays) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, progressImpactDays) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, pushPullSummaryScalar) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (netPushPullSummary.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (revisionPushPullSummary.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (progressPushPullSummary.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (nearCriticalThreshold.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (targetActivityId.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, rangeFragments) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, periodFinish) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, periodStart) + ((num << 6) + (num >> 2)));
                // The final three steps mix in the integer identifiers directly. diffId is folded
                // last, so it shifts nothing after it and its value is simply added to the mixed
                // accumulator.
                num = -1640531527 + (periodNumber + ((num << 6) + (num >> 2)));
                num = -1640531527 + (reportSectionId + ((num << 6) + (num >> 2)));
                return -1640531527 + (diffId + ((num << 6) + (num >> 2)));
            }

            return 0;
        }

        /// <summary>
        /// Sealed, so the hash can't be replaced independently of Equals. It uses F#'s generic
        /// equality comparer, which hashes nested collections by content.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Comparer-based equality that checks the same fields as the hash. The cheap integer
        /// identifiers and dates come first, then collections, summaries, flags and finally vm. It
        /// returns false at the first mismatch. Doubles here use plain ==, so a NaN field never
        /// equals anything, not even another NaN. The overload without a comparer treats NaN as
        /// equal to NaN.
        /// </summary>
        public bool Equals(PeriodData obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Checking diffId, reportSectionId and periodNumber first rejects records from
                    // different sections or periods before any collection is walked.
                    if (diffId == obj.diffId)
                    {
                        if (reportSectionId == obj.reportSectionId)
                        {
                            if (periodNumber == obj.periodNumber)
                            {
                                // DateTime.Equals compares Ticks only, so two dates with the same
                                // ticks but different Kind count as equal.
                                if (DateTime.Equals(periodStart, obj.periodStart))
                                {
                                    if (DateTime.Equals(periodFinish, obj.periodFinish))
                                    {
                                        // rangeFragments is compared structurally through the
                                        // comparer, element by element for collections, rather
                                        // than by reference.
                                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, rangeFragments,
                                                obj.rangeFragments))
                                        {
                                            // Both optional values are compared through their own
                                            // Equals(object, comp), which hands the comparer to
                                            // their contents.
                                            var fSharpValueOption = targetActivityId;
                                            var fSharpValueOption2 = obj.targetActivityId;
                                            if (fSharpValueOption.Equals((object)fSharpValueOption2, comp))
                                            {
                                                fSharpValueOption = nearCriticalThreshold;
                                                fSharpValueOption2 = obj.nearCriticalThreshold;
                                                if (fSharpValueOption.Equals((object)fSharpValueOption2, comp))
                                                {
                                                    // The three push-pull summaries are compared in the
                                                    // order progress, revision, net, each through its
                                                    // own comparer-aware Equals.
                                                    var pushPullSummary = progressPushPullSummary;
                                                    var pushPullSummary2 = obj.progressPushPullSummary;
                                                    if (pushPullSummary.Equals((object)pushPullSummary2, comp))
                                                    {
                                                        pushPullSummary = revisionPushPullSummary;
                                                        pushPullSummary2 = obj.revisionPushPullSummary;
                                                        if (pushPullSummary.Equals((object)pushPullSummary2, comp))
                                                        {
                                                            pushPullSummary = netPushPullSummary;
                                                            pushPullSummary2 = obj.netPushPullSummary;
                                                            if (pushPullSummary.Equals((object)pushPullSummary2, comp))
                                                            {
                                                                // Plain double ==: 2.0 vs 2.0 passes and 0.0 vs -0.0
                                                                // passes, but NaN vs NaN fails here.
                                                                var num = pushPullSummaryScalar;
                                                                var num2 = obj.pushPullSummaryScalar;
                                                                if (num == num2)
                                                                {
                                                                    num = progressImpactDays;
                                                                    num2 = obj.progressImpactDays;
                                                                    if (num == num2)
                                                                    {
                                                                        num = revisionImpactDays;
                                                                        num2 = obj.revisionImpactDays;
                                                                        if (num == num2)
                                                                        {
                                                                            num = netImpactDays;
                                                                            num2 = obj.netImpactDays;
                                                                            if (num == num2)
                                                                            {
                                                                                // The three target-finish dates must all match
                                                                                // exactly by ticks.
                                                                                if (DateTime.Equals(targetFinishAtStart, obj.targetFinishAtStart))
                                                                                {
                                                                                    if (DateTime.Equals(targetFinishAtHalfStep, obj.targetFinishAtHalfStep))
                                                                                    {
                                                                                        if (DateTime.Equals(targetFinishAtFinish, obj.targetFinishAtFinish))
                                                                                        {
                                                                                            if (numScheduleRevisions == obj.numScheduleRevisions)
                                                                                            {
                                                                                                // The three progress-table collections are compared
                                                                                                // by content through the comparer. Two different
                                                                                                // list objects with equal entries pass.
                                                                                                if (LanguagePrimitives
                                                                                                        .HashCompare
                                                                                                        .GenericEqualityWithComparerIntrinsic(
                                                                                                            comp, progressTableEntries,
                                                                                                            obj.progressTableEntries))
                                                                                                {
                                                                                                    if (LanguagePrimitives
                                                                                                            .HashCompare
                                                                                                            .GenericEqualityWithComparerIntrinsic(
                                                                                                                comp,
                                                                                                                progressTableActivities,
                                                                                                                obj.progressTableActivities))
                                                                                                    {
                                                                                                        if (LanguagePrimitives
                                                                                                                .HashCompare
                                                                                                                .GenericEqualityWithComparerIntrinsic(
                                                                                                                    comp,
                                                                                                                    fullProgressTableEntries,
                                                                                                                    obj.fullProgressTableEntries))
                                                                                                        {
                                                                                                            // Both flags must match. They also drive
                                                                                                            // IncludesActualAdjustmentsOrRemDurationIncreases.
                                                                                                            if (includesActualAdjustments ==
                                                                                                                obj.includesActualAdjustments)
                                                                                                            {
                                                                                                                if (includesRemDurationIncreases ==
                                                                                                                    obj.includesRemDurationIncreases)
                                                                                                                {
                                                                                                                    // summaryDrivingPaths uses its own Equals(x, comp)
                                                                                                                    // overload, so its nested fields follow the same
                                                                                                                    // comparer.
                                                                                                                    var periodSummaryDrivingPaths =
                                                                                                                        summaryDrivingPaths;
                                                                                                                    var periodSummaryDrivingPaths2 =
                                                                                                                        obj.summaryDrivingPaths;
                                                                                                                    if (periodSummaryDrivingPaths
                                                                                                                        .Equals(
                                                                                                                            periodSummaryDrivingPaths2,
                                                                                                                            comp))
                                                                                                                    {
                                                                                                                        if (LanguagePrimitives
                                                                                                                                .HashCompare
                                                                                                                                .GenericEqualityWithComparerIntrinsic(
                                                                                                                                    comp,
                                                                                                                                    drivingPaths,
                                                                                                                                    obj.drivingPaths))
                                                                                                                        {
                                                                                                                            var impactChartData1 =
                                                                                                                                impactChartData;
                                                                                                                            var impactChartData2 =
                                                                                                                                obj.impactChartData;
                                                                                                                            if (impactChartData1
                                                                                                                                .Equals(
                                                                                                                                    (object)impactChartData2,
                                                                                                                                    comp))
                                                                                                                            {
                                                                                                                                // vm is the last field checked, and its
                                                                                                                                // comparer-based result is the final answer when
                                                                                                                                // every earlier field matched.
                                                                                                                                return LanguagePrimitives
                                                                                                                                    .HashCompare
                                                                                                                                    .GenericEqualityWithComparerIntrinsic(
                                                                                                                                        comp,
                                                                                                                                        vm,
                                                                                                                                        obj.vm);
                                                                                                                            }

                                                                                                                            return false;
                                                                                                                        }

                                                                                                                        return
                                                                                                                            false;
                                                                                                                    }

                                                                                                                    return
                                                                                                                        false;
                                                                                                                }

                                                                                                                return false;
                                                                                                            }

                                                                                                            return false;
                                                                                                        }

                                                                                                        return false;
                                                                                                    }

                                                                                                    return false;
                                                                                                }

                                                                                                return false;
                                                                                            }

                                                                                            return false;
                                                                                        }

                                                                                        return false;
                                                                                    }

                                                                                    return false;
                                                                                }

                                                                                return false;
                                                                            }

                                                                            return false;
                                                                        }

                                                                        return false;
                                                                    }

                                                                    return false;
                                                                }

                                                                return false;
                                                            }

                                                            return false;
                                                        }

                                                        return false;
                                                    }

                                                    return false;
                                                }

                                                return false;
                                            }

                                            return false;
                                        }

                                        return false;
                                    }

                                    return false;
                                }

                                return false;
                            }

                            return false;
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            // Returns true only when both sides are null.
            return !(obj != null);
        }

        /// <summary>
        /// Entry point for IStructuralEquatable callers. An argument that is not a PeriodData,
        /// including null, fails the pattern match and gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            var y = this;
            if (obj is PeriodData obj2)
            {
                return y.Equals(obj2, comp);
            }

            return false;
        }
        
        /// <summary>
        /// Has only Progress impact - non-zero ProgressImpactDays and zero RevisionImpactDays
        /// </summary>
        public bool HasOnlyProgressImpact => progressImpactDays != 0.0 && revisionImpactDays == 0.0;

        /// <summary>
        /// Has only Revision impact - zero ProgressImpactDays and non-zero RevisionImpactDays
        /// </summary>
        public bool HasOnlyRevisionImpact => progressImpactDays == 0.0 && revisionImpactDays != 0.0;

        /// <summary>
        /// Has both Progress and Revision impact - non-zero ProgressImpactDays and non-zero RevisionImpactDays
        /// </summary>
        public bool HasBothProgressAndRevisionImpact => progressImpactDays != 0.0 && revisionImpactDays != 0.0;

        /// <summary>
        /// Has neither Progress nor Revision impact (both ProgressImpactDays and RevisionImpactDays are zero)
        /// </summary>
        public bool HasNeitherProgressNorRevisionImpact => progressImpactDays == 0.0 && revisionImpactDays == 0.0;

        /// <summary>
        /// Includes actual adjustments or remaining duration increases.
        /// </summary>
        public bool IncludesActualAdjustmentsOrRemDurationIncreases => includesActualAdjustments || includesRemDurationIncreases;

        /// <summary>
        /// IEquatable path with the same field order as the comparer overload, but it uses F#'s
        /// equivalence-relation equality. Collections and options are compared by content, and two
        /// NaN doubles count as equal, so this relation is reflexive even when a field is NaN.
        /// </summary>
        public bool Equals(PeriodData obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Identifiers come first here too, so records from different sections or
                    // periods fail fast.
                    if (diffId == obj.diffId)
                    {
                        if (reportSectionId == obj.reportSectionId)
                        {
                            if (periodNumber == obj.periodNumber)
                            {
                                if (DateTime.Equals(periodStart, obj.periodStart))
                                {
                                    if (DateTime.Equals(periodFinish, obj.periodFinish))
                                    {
                                        // Equivalence-relation equality compares collections and
                                        // options by content and treats NaN inside them as equal
                                        // to NaN.
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(rangeFragments, obj.rangeFragments))
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(targetActivityId, obj.targetActivityId))
                                            {
                                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(nearCriticalThreshold,
                                                        obj.nearCriticalThreshold))
                                                {
                                                    var pushPullSummary = progressPushPullSummary;
                                                    // The push-pull summaries use their single-argument
                                                    // Equals, so they stay on the same comparer-free
                                                    // path as this method.
                                                    if (pushPullSummary.Equals(obj.progressPushPullSummary))
                                                    {
                                                        pushPullSummary = revisionPushPullSummary;
                                                        if (pushPullSummary.Equals(obj.revisionPushPullSummary))
                                                        {
                                                            pushPullSummary = netPushPullSummary;
                                                            if (pushPullSummary.Equals(obj.netPushPullSummary))
                                                            {
                                                                var num = pushPullSummaryScalar;
                                                                var num2 = obj.pushPullSummaryScalar;
                                                                // Two doubles match when they are equal or both NaN;
                                                                // NaN is the only value for which num != num.
                                                                // Examples: 1.5 vs 1.5 passes, NaN vs NaN passes,
                                                                // and NaN vs 1.5 fails.
                                                                if (num == num2 || num != num && num2 != num2)
                                                                {
                                                                    num = progressImpactDays;
                                                                    num2 = obj.progressImpactDays;
                                                                    if (num == num2 || num != num && num2 != num2)
                                                                    {
                                                                        num = revisionImpactDays;
                                                                        num2 = obj.revisionImpactDays;
                                                                        if (num == num2 || num != num && num2 != num2)
                                                                        {
                                                                            num = netImpactDays;
                                                                            num2 = obj.netImpactDays;
                                                                            if (num == num2 || num != num && num2 != num2)
                                                                            {
                                                                                // The target-finish dates are compared by ticks, as
                                                                                // in the comparer overload.
                                                                                if (DateTime.Equals(targetFinishAtStart, obj.targetFinishAtStart))
                                                                                {
                                                                                    if (DateTime.Equals(targetFinishAtHalfStep, obj.targetFinishAtHalfStep))
                                                                                    {
                                                                                        if (DateTime.Equals(targetFinishAtFinish, obj.targetFinishAtFinish))
                                                                                        {
                                                                                            if (numScheduleRevisions == obj.numScheduleRevisions)
                                                                                            {
                                                                                                if (LanguagePrimitives
                                                                                                        .HashCompare
                                                                                                        .GenericEqualityERIntrinsic(
                                                                                                            progressTableEntries,
                                                                                                            obj.progressTableEntries))
                                                                                                {
                                                                                                    if (LanguagePrimitives
                                                                                                            .HashCompare
                                                                                                            .GenericEqualityERIntrinsic(
                                                                                                                progressTableActivities,
                                                                                                                obj.progressTableActivities))
                                                                                                    {
                                                                                                        if (LanguagePrimitives
                                                                                                                .HashCompare
                                                                                                                .GenericEqualityERIntrinsic(
                                                                                                                    fullProgressTableEntries,
                                                                                                                    obj.fullProgressTableEntries))
                                                                                                        {
                                                                                                            if (includesActualAdjustments ==
                                                                                                                obj.includesActualAdjustments)
                                                                                                            {
                                                                                                                if (includesRemDurationIncreases ==
                                                                                                                    obj.includesRemDurationIncreases)
                                                                                                                {
                                                                                                                    // summaryDrivingPaths is compared with its own
                                                                                                                    // single-argument Equals.
                                                                                                                    if (summaryDrivingPaths
                                                                                                                        .Equals(
                                                                                                                            obj.summaryDrivingPaths))
                                                                                                                    {
                                                                                                                        if (LanguagePrimitives
                                                                                                                                .HashCompare
                                                                                                                                .GenericEqualityERIntrinsic(
                                                                                                                                    drivingPaths,
                                                                                                                                    obj.drivingPaths))
                                                                                                                        {
                                                                                                                            if (impactChartData
                                                                                                                                .Equals(
                                                                                                                                    obj.impactChartData))
                                                                                                                            {
                                                                                                                                // vm decides the result once every earlier field has
                                                                                                                                // matched, again under equivalence-relation
                                                                                                                                // equality.
                                                                                                                                return LanguagePrimitives
                                                                                                                                    .HashCompare
                                                                                                                                    .GenericEqualityERIntrinsic(
                                                                                                                                        vm,
                                                                                                                                        obj.vm);
                                                                                                                            }

                                                                                                                            return
                                                                                                                                false;
                                                                                                                        }

                                                                                                                        return
                                                                                                                            false;
                                                                                                                    }

                                                                                                                    return
                                                                                                                        false;
                                                                                                                }

                                                                                                                return false;
                                                                                                            }

                                                                                                            return false;
                                                                                                        }

                                                                                                        return false;
                                                                                                    }

                                                                                                    return false;
                                                                                                }

                                                                                                return false;
                                                                                            }

                                                                                            return false;
                                                                                        }

                                                                                        return false;
                                                                                    }

                                                                                    return false;
                                                                                }

                                                                                return false;
                                                                            }

                                                                            return false;
                                                                        }

                                                                        return false;
                                                                    }

                                                                    return false;
                                                                }

                                                                return false;
                                                            }

                                                            return false;
                                                        }

                                                        return false;
                                                    }

                                                    return false;
                                                }

                                                return false;
                                            }

                                            return false;
                                        }

                                        return false;
                                    }

                                    return false;
                                }

                                return false;
                            }

                            return false;
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            // Returns true only when both sides are null, and false when just the argument is
            // non-null.
            return !(obj != null);
        }

    }
}
