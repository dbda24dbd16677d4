using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Da.Cs;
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
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly LoadedReportSection _unique_ProjectOverview = new _ProjectOverview();

        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicFields |
            DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes,
            typeof(LoadedReportSection))]
        [DebuggerNonUserCode]
        internal LoadedReportSection()
        {
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static LoadedReportSection ProjectOverview
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_ProjectOverview; }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsProjectOverview
        {
            [DebuggerNonUserCode]
            get { return this is _ProjectOverview; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static LoadedReportSection NewPeriod(int item)
        {
            return new Period(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPeriod
        {
            [DebuggerNonUserCode]
            get { return this is Period; }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get { return this is Period ? 1 : 0; }
        }

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return PrintfModule.PrintFormatToString(
                new PrintfFormat<FSharpFunc<LoadedReportSection, string>, Unit, string, string, string>(
                    "%+0.8A")).Invoke(
                this);
        }

        public override string ToString()
        {
            return PrintfModule.PrintFormatToString(
                new PrintfFormat<FSharpFunc<LoadedReportSection, string>, Unit, string, string, LoadedReportSection>(
                    "%+A")).Invoke(
                this);
        }

        public int CompareTo(LoadedReportSection obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var num = this is Period ? 1 : 0;

                    var num2 = obj is Period ? 1 : 0;

                    if (num == num2)
                    {
                        var loadedReportSection = this;
                        var loadedReportSection2 = obj;
                        if (loadedReportSection is Period period)
                        {
                            var item = period.item;
                            var item2 = ((Period)loadedReportSection2).item;

                            return Operators.Compare(item, item2);
                        }

                        return 0;
                    }

                    return num - num2;
                }

                return 1;
            }

            if (obj != null)
            {
                return -1;
            }

            return 0;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((LoadedReportSection)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            var loadedReportSection = (LoadedReportSection)obj;
            if (this != null)
            {
                if ((LoadedReportSection)obj != null)
                {
                    var num = this is Period ? 1 : 0;

                    var num2 = loadedReportSection is Period ? 1 : 0;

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

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                var loadedReportSection = this;
                if (loadedReportSection is Period period)
                {
                    var item = period.item;
                    num = 1;
                    return -1640531527 + (item + (((num << 6) + (num >> 2))));
                }

                return loadedReportSection is Period ? 1 : 0;
            }

            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(LoadedReportSection obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var num = this is Period ? 1 : 0;

                    var num2 = obj is Period ? 1 : 0;

                    if (num == num2)
                    {
                        var loadedReportSection = this;
                        var loadedReportSection2 = obj;
                        if (loadedReportSection is Period period)
                        {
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

        public bool Equals(LoadedReportSection obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var num = this is Period ? 1 : 0;

                    var num2 = obj is Period ? 1 : 0;

                    if (num == num2)
                    {
                        var loadedReportSection = this;
                        var loadedReportSection2 = obj;
                        if (loadedReportSection is Period period)
                        {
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
    
    public sealed partial class PeriodData : IEquatable<PeriodData>, IStructuralEquatable
    {
        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicFields |
            DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields,
            typeof(PeriodData))]
        public PeriodData(int diffId, int reportSectionId, int periodNumber, DateTime periodStart, DateTime periodFinish,
            TextFragment[] rangeFragments, FSharpValueOption<string> targetActivityId,
            FSharpValueOption<string> nearCriticalThreshold, PushPullSummary progressPushPullSummary,
            PushPullSummary revisionPushPullSummary, PushPullSummary netPushPullSummary, double pushPullSummaryScalar,
            double progressImpactDays, double revisionImpactDays, double netImpactDays, DateTime targetFinishAtStart,
            DateTime targetFinishAtHalfStep, DateTime targetFinishAtFinish, int numScheduleRevisions,
            ProgressTableEntry[] progressTableEntries, int[] progressTableActivities,
            FullProgressTableEntry[] fullProgressTableEntries, bool includesActualAdjustments,
            bool includesRemDurationIncreases, PeriodSummaryDrivingPaths summaryDrivingPaths,
            DrivingPathInfo[] drivingPaths, ImpactChartData impactChartData, ReportDataVM vm)
        {
            esn = diffId;
            eso = reportSectionId;
            esp = periodNumber;
            esq = periodStart;
            esr = periodFinish;
            ess = rangeFragments;
            est = targetActivityId;
            esu = nearCriticalThreshold;
            esv = progressPushPullSummary;
            esw = revisionPushPullSummary;
            esx = netPushPullSummary;
            esy = pushPullSummaryScalar;
            esz = progressImpactDays;
            eta = revisionImpactDays;
            etb = netImpactDays;
            etc = targetFinishAtStart;
            etd = targetFinishAtHalfStep;
            ete = targetFinishAtFinish;
            etf = numScheduleRevisions;
            etg = progressTableEntries;
            eth = progressTableActivities;
            eti = fullProgressTableEntries;
            etj = includesActualAdjustments;
            etk = includesRemDurationIncreases;
            etl = summaryDrivingPaths;
            etm = drivingPaths;
            etn = impactChartData;
            eto = vm;
        }

        public override string ToString()
        {
            return PrintfModule.PrintFormatToString(
                new PrintfFormat<FSharpFunc<PeriodData, string>, Unit, string, string, PeriodData>("%+A")).Invoke(
                this);
        }
        
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, eto) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (etn.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, etm) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (etl.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((etk ? 1 : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((etj ? 1 : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, eti) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, eth) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, etg) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (etf + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ete) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, etd) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, etc) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, etb) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, eta) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, esz) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, esy) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (esx.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (esw.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (esv.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (esu.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (est.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ess) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, esr) + ((num << 6) + (num >> 2)));
                num = -1640531527 +
                      (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, esq) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (esp + ((num << 6) + (num >> 2)));
                num = -1640531527 + (eso + ((num << 6) + (num >> 2)));
                return -1640531527 + (esn + ((num << 6) + (num >> 2)));
            }

            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(PeriodData obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (esn == obj.esn)
                    {
                        if (eso == obj.eso)
                        {
                            if (esp == obj.esp)
                            {
                                if (DateTime.Equals(esq, obj.esq))
                                {
                                    if (DateTime.Equals(esr, obj.esr))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ess,
                                                obj.ess))
                                        {
                                            var fSharpValueOption = est;
                                            var fSharpValueOption2 = obj.est;
                                            if (fSharpValueOption.Equals((object)fSharpValueOption2, comp))
                                            {
                                                fSharpValueOption = esu;
                                                fSharpValueOption2 = obj.esu;
                                                if (fSharpValueOption.Equals((object)fSharpValueOption2, comp))
                                                {
                                                    var pushPullSummary = esv;
                                                    var pushPullSummary2 = obj.esv;
                                                    if (pushPullSummary.Equals((object)pushPullSummary2, comp))
                                                    {
                                                        pushPullSummary = esw;
                                                        pushPullSummary2 = obj.esw;
                                                        if (pushPullSummary.Equals((object)pushPullSummary2, comp))
                                                        {
                                                            pushPullSummary = esx;
                                                            pushPullSummary2 = obj.esx;
                                                            if (pushPullSummary.Equals((object)pushPullSummary2, comp))
                                                            {
                                                                var num = esy;
                                                                var num2 = obj.esy;
                                                                if (num == num2)
                                                                {
                                                                    num = esz;
                                                                    num2 = obj.esz;
                                                                    if (num == num2)
                                                                    {
                                                                        num = eta;
                                                                        num2 = obj.eta;
                                                                        if (num == num2)
                                                                        {
                                                                            num = etb;
                                                                            num2 = obj.etb;
                                                                            if (num == num2)
                                                                            {
                                                                                if (DateTime.Equals(etc, obj.etc))
                                                                                {
                                                                                    if (DateTime.Equals(etd, obj.etd))
                                                                                    {
                                                                                        if (DateTime.Equals(ete, obj.ete))
                                                                                        {
                                                                                            if (etf == obj.etf)
                                                                                            {
                                                                                                if (LanguagePrimitives
                                                                                                        .HashCompare
                                                                                                        .GenericEqualityWithComparerIntrinsic(
                                                                                                            comp, etg,
                                                                                                            obj.etg))
                                                                                                {
                                                                                                    if (LanguagePrimitives
                                                                                                            .HashCompare
                                                                                                            .GenericEqualityWithComparerIntrinsic(
                                                                                                                comp,
                                                                                                                eth,
                                                                                                                obj.eth))
                                                                                                    {
                                                                                                        if (LanguagePrimitives
                                                                                                                .HashCompare
                                                                                                                .GenericEqualityWithComparerIntrinsic(
                                                                                                                    comp,
                                                                                                                    eti,
                                                                                                                    obj.eti))
                                                                                                        {
                                                                                                            if (etj ==
                                                                                                                obj.etj)
                                                                                                            {
                                                                                                                if (etk ==
                                                                                                                    obj.etk)
                                                                                                                {
                                                                                                                    var periodSummaryDrivingPaths =
                                                                                                                        etl;
                                                                                                                    var periodSummaryDrivingPaths2 =
                                                                                                                        obj.etl;
                                                                                                                    if (periodSummaryDrivingPaths
                                                                                                                        .Equals(
                                                                                                                            periodSummaryDrivingPaths2,
                                                                                                                            comp))
                                                                                                                    {
                                                                                                                        if (LanguagePrimitives
                                                                                                                                .HashCompare
                                                                                                                                .GenericEqualityWithComparerIntrinsic(
                                                                                                                                    comp,
                                                                                                                                    etm,
                                                                                                                                    obj.etm))
                                                                                                                        {
                                                                                                                            var impactChartData =
                                                                                                                                etn;
                                                                                                                            var impactChartData2 =
                                                                                                                                obj.etn;
                                                                                                                            if (impactChartData
                                                                                                                                .Equals(
                                                                                                                                    (object)impactChartData2,
                                                                                                                                    comp))
                                                                                                                            {
                                                                                                                                return LanguagePrimitives
                                                                                                                                    .HashCompare
                                                                                                                                    .GenericEqualityWithComparerIntrinsic(
                                                                                                                                        comp,
                                                                                                                                        eto,
                                                                                                                                        obj.eto);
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

            return !(obj != null);
        }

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
        public bool HasOnlyProgressImpact => esz != 0.0 && eta == 0.0;

        /// <summary>
        /// Has only Revision impact - zero ProgressImpactDays and non-zero RevisionImpactDays
        /// </summary>
        public bool HasOnlyRevisionImpact => esz == 0.0 && eta != 0.0;

        /// <summary>
        /// Has both Progress and Revision impact - non-zero ProgressImpactDays and non-zero RevisionImpactDays
        /// </summary>
        public bool HasBothProgressAndRevisionImpact => esz != 0.0 && eta != 0.0;

        /// <summary>
        /// Has neither Progress nor Revision impact (both ProgressImpactDays and RevisionImpactDays are zero)
        /// </summary>
        public bool HasNeitherProgressNorRevisionImpact => esz == 0.0 && eta == 0.0;

        /// <summary>
        /// Includes actual adjustments or remaining duration increases.
        /// </summary>
        public bool IncludesActualAdjustmentsOrRemDurationIncreases => etj || etk;

        public bool Equals(PeriodData obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (esn == obj.esn)
                    {
                        if (eso == obj.eso)
                        {
                            if (esp == obj.esp)
                            {
                                if (DateTime.Equals(esq, obj.esq))
                                {
                                    if (DateTime.Equals(esr, obj.esr))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(ess, obj.ess))
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(est, obj.est))
                                            {
                                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(esu,
                                                        obj.esu))
                                                {
                                                    var pushPullSummary = esv;
                                                    if (pushPullSummary.Equals(obj.esv))
                                                    {
                                                        pushPullSummary = esw;
                                                        if (pushPullSummary.Equals(obj.esw))
                                                        {
                                                            pushPullSummary = esx;
                                                            if (pushPullSummary.Equals(obj.esx))
                                                            {
                                                                var num = esy;
                                                                var num2 = obj.esy;
                                                                if (num == num2 || num != num && num2 != num2)
                                                                {
                                                                    num = esz;
                                                                    num2 = obj.esz;
                                                                    if (num == num2 || num != num && num2 != num2)
                                                                    {
                                                                        num = eta;
                                                                        num2 = obj.eta;
                                                                        if (num == num2 || num != num && num2 != num2)
                                                                        {
                                                                            num = etb;
                                                                            num2 = obj.etb;
                                                                            if (num == num2 || num != num && num2 != num2)
                                                                            {
                                                                                if (DateTime.Equals(etc, obj.etc))
                                                                                {
                                                                                    if (DateTime.Equals(etd, obj.etd))
                                                                                    {
                                                                                        if (DateTime.Equals(ete, obj.ete))
                                                                                        {
                                                                                            if (etf == obj.etf)
                                                                                            {
                                                                                                if (LanguagePrimitives
                                                                                                        .HashCompare
                                                                                                        .GenericEqualityERIntrinsic(
                                                                                                            etg,
                                                                                                            obj.etg))
                                                                                                {
                                                                                                    if (LanguagePrimitives
                                                                                                            .HashCompare
                                                                                                            .GenericEqualityERIntrinsic(
                                                                                                                eth,
                                                                                                                obj.eth))
                                                                                                    {
                                                                                                        if (LanguagePrimitives
                                                                                                                .HashCompare
                                                                                                                .GenericEqualityERIntrinsic(
                                                                                                                    eti,
                                                                                                                    obj.eti))
                                                                                                        {
                                                                                                            if (etj ==
                                                                                                                obj.etj)
                                                                                                            {
                                                                                                                if (etk ==
                                                                                                                    obj.etk)
                                                                                                                {
                                                                                                                    if (etl
                                                                                                                        .Equals(
                                                                                                                            obj.etl))
                                                                                                                    {
                                                                                                                        if (LanguagePrimitives
                                                                                                                                .HashCompare
                                                                                                                                .GenericEqualityERIntrinsic(
                                                                                                                                    etm,
                                                                                                                                    obj.etm))
                                                                                                                        {
                                                                                                                            if (etn
                                                                                                                                .Equals(
                                                                                                                                    obj.etn))
                                                                                                                            {
                                                                                                                                return LanguagePrimitives
                                                                                                                                    .HashCompare
                                                                                                                                    .GenericEqualityERIntrinsic(
                                                                                                                                        eto,
                                                                                                                                        obj.eto);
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

            return !(obj != null);
        }

        public sealed override bool Equals(object obj)
        {
            if (obj is PeriodData obj2)
            {
                return Equals(obj2);
            }

            return false;
        }
    }
}
