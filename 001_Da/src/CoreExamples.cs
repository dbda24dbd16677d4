/*
 * Holds report state as get-only data: two section kinds, one with no data and one carrying an
 * int, and a ReportData record holding the overview, the periods, the loaded section number, the
 * sections, stored timeline adjustments and two view models. ReportData gives value equality and
 * hashing over all seven of its fields, either with a comparer the caller supplies or with F#
 * generic equality, and prints itself with F# structured formatting. Hashing and equality read the
 * same fields, so objects that compare equal also hash equally.
 */
namespace Da.Report;

using System;
using System.Collections;

using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

public static partial class Core
{
    public abstract partial class LoadedReportSection
    {
        /// <summary>
        /// A section kind with no data; its internal constructor keeps creation inside this
        /// assembly.
        /// </summary>
        [Serializable]
        internal class _ProjectOverview : LoadedReportSection
        {
            internal _ProjectOverview()
            {
            }
        }

        /// <summary>
        /// A section kind carrying one int, exposed read-only through Item.
        /// </summary>
        [Serializable]
        public class Period : LoadedReportSection
        {
            internal readonly int item;

            internal Period(int item)
            {
                this.item = item;
            }

            public int Item => item;
        }
    }

    [Serializable]
    public sealed class ReportData : IEquatable<ReportData>, IStructuralEquatable
    {
        public ProjectOverviewData overview { get; }
        public TypedIndexArray<PeriodData> periods { get; }
        public int loadedSection { get; }
        public TypedIndexArray<LoadedReportSection> sections { get; }
        /// <summary>
        /// Pairs of a timeline transform and a timescale range, keyed by int; an F# Map is
        /// persistent, so an update builds a new map rather than changing this one.
        /// </summary>
        public FSharpMap<int, (ActivityTimelineTransform, TimescaleRange)> storedTimelineAdjustments { get; }
        public ReportDataVM vm { get; }
        public ExportVM exportVM { get; }

        public ReportData(
            ProjectOverviewData overview,
            TypedIndexArray<PeriodData> periods,
            int loadedSection,
            TypedIndexArray<LoadedReportSection> sections,
            FSharpMap<int, (ActivityTimelineTransform, TimescaleRange)> storedTimelineAdjustments,
            ReportDataVM vm,
            ExportVM exportVM)
        {
            this.overview = overview;
            this.periods = periods;
            this.loadedSection = loadedSection;
            this.sections = sections;
            this.storedTimelineAdjustments = storedTimelineAdjustments;
            this.vm = vm;
            this.exportVM = exportVM;
        }

        /// <summary>
        /// Uses F# printf with the "%+A" structured format, so the text is built from the record's
        /// field values.
        /// </summary>
        public override string ToString()
        {
            var format = new PrintfFormat<FSharpFunc<ReportData, string>, Unit, string, string, ReportData>("%+A");
            return ExtraTopLevelOperators
                .PrintFormatToString<FSharpFunc<ReportData, string>>(format)
                .Invoke(this);
        }

        /// <summary>
        /// Folds one field hash into the running total as a fixed constant, plus the hash, plus the
        /// accumulator shifted left 6 and right 2; for example, Mix(0, 5) gives -1640531527 + 5 =
        /// -1640531522. Because the accumulator is shifted, the order in which fields are mixed
        /// changes the result.
        /// </summary>
        private static int Mix(int accumulator, int hash) =>
            -1640531527 + (hash + ((accumulator << 6) + (accumulator >> 2)));

        public int GetHashCode(IEqualityComparer comp)
        {
            // Fields are mixed from exportVM back to overview, so reordering these lines changes
            // every hash value.
            int hash = 0;
            hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, exportVM));
            hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, vm));
            hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, storedTimelineAdjustments));
            hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, sections));
            // The int is mixed in directly, with no comparer.
            hash = Mix(hash, loadedSection);
            hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, periods));
            // The overview hashes itself with the same comparer, rather than going through the
            // generic helper used for the other fields.
            hash = Mix(hash, overview.GetHashCode(comp));
            return hash;
        }

        /// <summary>
        /// Passes F# generic equality to the comparer overload, so both hash paths give the same
        /// result.
        /// </summary>
        public override int GetHashCode() =>
            GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Compares the fields in order with the given comparer and stops at the first mismatch; a
        /// null argument is never equal.
        /// </summary>
        public bool Equals(ReportData obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            return overview.Equals(obj.overview, comp)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, periods, obj.periods)
                && loadedSection == obj.loadedSection
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, sections, obj.sections)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, storedTimelineAdjustments, obj.storedTimelineAdjustments)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, vm, obj.vm)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, exportVM, obj.exportVM);
        }

        /// <summary>
        /// Any object that is not a ReportData, null included, is unequal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) =>
            obj is ReportData other && Equals(other, comp);

        /// <summary>
        /// Checks the fields in the same order as the comparer overload, but with F# ER equality,
        /// under which a NaN float counts as equal to itself.
        /// </summary>
        public bool Equals(ReportData obj)
        {
            if (obj == null)
            {
                return false;
            }

            return overview.Equals(obj.overview)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(periods, obj.periods)
                && loadedSection == obj.loadedSection
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(sections, obj.sections)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(storedTimelineAdjustments, obj.storedTimelineAdjustments)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(vm, obj.vm)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(exportVM, obj.exportVM);
        }

        public override bool Equals(object obj) =>
            obj is ReportData other && Equals(other);
    }
}
