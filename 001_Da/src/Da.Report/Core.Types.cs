// The types of Report.Core, in the shape their callers read: the report's
// validation errors, project overview, progress tables and driving paths (read by Da.Cs/Report/Core.cs,
// Da.Report/Core.Closures.cs, Da/ReportExcel.Core.cs, Da.Cs/Core.cs and the report export), the rest of the view models, and
// the report's Msg.
using System;
using System.Collections;
using System.ComponentModel;
using Da.Shared;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da.Report
{
    public static partial class Core
    {
        /// The dates of a snapshot's xer file that do not match the calculated ones: the project finish (expected =
        /// the xer's, actual = calculated; early or late) and the activities whose xer finish differs (xer finish, id,
        /// name, calculated finish).
        [Serializable]
        public sealed class XerDateValidationError : IEquatable<XerDateValidationError>, IStructuralEquatable, IComparable, IStructuralComparable
        {
            public FSharpValueOption<DateTime> DataDate { get; }
            public DateTime FileDate { get; }
            public ValueTuple<DateTime, string, string, DateTime>[] Activities { get; }
            public int PeriodIndex { get; }
            public FSharpValueOption<DateTime> ExpectedDate { get; }
            public DateTime ActualDate { get; }
            public bool IsEarly { get; }
            public bool IsLate { get; }

            public XerDateValidationError(FSharpValueOption<DateTime> dataDate, DateTime fileDate, ValueTuple<DateTime, string, string, DateTime>[] activities,
                int periodIndex, FSharpValueOption<DateTime> expectedDate, DateTime actualDate, bool isEarly, bool isLate)
            {
                DataDate = dataDate;
                FileDate = fileDate;
                Activities = activities;
                PeriodIndex = periodIndex;
                ExpectedDate = expectedDate;
                ActualDate = actualDate;
                IsEarly = isEarly;
                IsLate = isLate;
            }

            public bool Equals(XerDateValidationError obj) => obj is not null && EqualsXerDateValidationError(this, obj, LanguagePrimitives.GenericEqualityERComparer, null);
            public override bool Equals(object obj) => obj is XerDateValidationError other && Equals(other);
            public bool Equals(object obj, IEqualityComparer comp) => obj is XerDateValidationError other && EqualsXerDateValidationError(this, other, comp, null);
            public int GetHashCode(IEqualityComparer comp) => HashXerDateValidationError(comp, this, null);
            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            /// <summary>
            /// The cast throws InvalidCastException when obj is of another type, so only compare
            /// errors with each other.
            /// </summary>
            public int CompareTo(object obj) => CompareXerDateValidationError(this, (XerDateValidationError)obj, null);
            public int CompareTo(object obj, IComparer comp) => CompareXerDateValidationErrorWith(comp, this, (XerDateValidationError)obj, null);
        }

        /// A period's target finish does not meet the next period's start.
        [Serializable]
        public sealed class DateAligmentValidationError : IEquatable<DateAligmentValidationError>, IStructuralEquatable, IComparable, IStructuralComparable
        {
            public DateTime periodFinish { get; }
            public DateTime nextPeriodStart { get; }

            public DateAligmentValidationError(DateTime periodFinish, DateTime nextPeriodStart)
            {
                this.periodFinish = periodFinish;
                this.nextPeriodStart = nextPeriodStart;
            }

            public bool Equals(DateAligmentValidationError obj) => obj is not null && periodFinish == obj.periodFinish && nextPeriodStart == obj.nextPeriodStart;
            public override bool Equals(object obj) => obj is DateAligmentValidationError other && Equals(other);
            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
            /// <summary>
            /// Hashes the same two fields that Equals compares, so equal errors hash alike. A field
            /// added to one must be added to the other, and the same holds for
            /// ImpactValidationError and DrivingPathActInfo.
            /// </summary>
            public override int GetHashCode() => HashCode.Combine(periodFinish, nextPeriodStart);
            public int GetHashCode(IEqualityComparer comp) => GetHashCode();
            /// <summary>
            /// Orders by period finish, then by next period start. The cast throws
            /// InvalidCastException for any other type, and a null obj throws
            /// NullReferenceException.
            /// </summary>
            public int CompareTo(object obj)
            {
                var other = (DateAligmentValidationError)obj;
                int c = periodFinish.CompareTo(other.periodFinish);
                return c != 0 ? c : nextPeriodStart.CompareTo(other.nextPeriodStart);
            }
            public int CompareTo(object obj, IComparer comp) => CompareTo(obj);
        }

        /// The target finish moved from start to finish by other than the impact the events account for.
        [Serializable]
        public sealed class ImpactValidationError : IEquatable<ImpactValidationError>, IStructuralEquatable, IComparable, IStructuralComparable
        {
            public DateTime start { get; }
            public DateTime finish { get; }
            public int impact { get; }

            public ImpactValidationError(DateTime start, DateTime finish, int impact)
            {
                this.start = start;
                this.finish = finish;
                this.impact = impact;
            }

            public bool Equals(ImpactValidationError obj) => obj is not null && start == obj.start && finish == obj.finish && impact == obj.impact;
            public override bool Equals(object obj) => obj is ImpactValidationError other && Equals(other);
            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
            public override int GetHashCode() => HashCode.Combine(start, finish, impact);
            public int GetHashCode(IEqualityComparer comp) => GetHashCode();
            /// <summary>
            /// Orders by start, then finish, then impact minutes. The same cast rules as the other
            /// errors apply.
            /// </summary>
            public int CompareTo(object obj)
            {
                var other = (ImpactValidationError)obj;
                int c = start.CompareTo(other.start);
                if (c != 0) return c;
                c = finish.CompareTo(other.finish);
                return c != 0 ? c : impact.CompareTo(other.impact);
            }
            public int CompareTo(object obj, IComparer comp) => CompareTo(obj);
        }

        /// A period's validation errors: the progress, revision and net impacts that do not match the dates, the xer
        /// date errors of its two snapshots, its finish not meeting the next start, and the impact (minutes) of the
        /// events that no cause accounts for.
        [Serializable]
        public sealed class PeriodValidationErrors : IEquatable<PeriodValidationErrors>, IStructuralEquatable, IComparable, IStructuralComparable
        {
            public FSharpValueOption<ImpactValidationError> StartImpactError { get; }
            public FSharpValueOption<ImpactValidationError> FinishImpactError { get; }
            public FSharpValueOption<ImpactValidationError> DurationImpactError { get; }
            public FSharpValueOption<XerDateValidationError> StartDateError { get; }
            public FSharpValueOption<XerDateValidationError> FinishDateError { get; }
            public FSharpValueOption<DateAligmentValidationError> AlignmentError { get; }
            public int UnaccountedImpact { get; }

            public PeriodValidationErrors(FSharpValueOption<ImpactValidationError> startImpactError, FSharpValueOption<ImpactValidationError> finishImpactError,
                FSharpValueOption<ImpactValidationError> durationImpactError, FSharpValueOption<XerDateValidationError> startDateError,
                FSharpValueOption<XerDateValidationError> finishDateError, FSharpValueOption<DateAligmentValidationError> alignmentError, int unaccountedImpact)
            {
                StartImpactError = startImpactError;
                FinishImpactError = finishImpactError;
                DurationImpactError = durationImpactError;
                StartDateError = startDateError;
                FinishDateError = finishDateError;
                AlignmentError = alignmentError;
                UnaccountedImpact = unaccountedImpact;
            }

            /// Any of the errors, or impact that no cause accounts for.
            public bool HasPeriodError =>
                StartImpactError.IsSome || FinishImpactError.IsSome || DurationImpactError.IsSome || StartDateError.IsSome
                || FinishDateError.IsSome || AlignmentError.IsSome || UnaccountedImpact > 0;

            public bool Equals(PeriodValidationErrors obj) => obj is not null && EqualsPeriodValidationErrors(this, obj, LanguagePrimitives.GenericEqualityERComparer, null);
            public override bool Equals(object obj) => obj is PeriodValidationErrors other && Equals(other);
            public bool Equals(object obj, IEqualityComparer comp) => obj is PeriodValidationErrors other && EqualsPeriodValidationErrors(this, other, comp, null);
            public int GetHashCode(IEqualityComparer comp) => HashPeriodValidationErrors(comp, this, null);
            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            public int CompareTo(object obj) => ComparePeriodValidationErrors(this, (PeriodValidationErrors)obj, null);
            public int CompareTo(object obj, IComparer comp) => ComparePeriodValidationErrorsWith(comp, this, (PeriodValidationErrors)obj, 0, null);
        }

        /// The report's project overview: the dataset, the periods and their errors, the target, the counts of the
        /// import notifications, and the project finish and remaining duration charts with their modes.
        [Serializable]
        public sealed partial class ProjectOverviewData
        {
            public string ProjectName { get; }
            public TypedIndexArray<PeriodValidationErrors> PeriodErrors { get; }
            public FSharpValueOption<string> TargetActivityId { get; }
            public int FirstPeriodIndex { get; }
            public int LastPeriodIndex { get; }
            public FSharpValueOption<string> NearCriticalThreshold { get; }
            public DateTime StartDate { get; }
            public DateTime FinishDate { get; }
            public int NumPeriodsWithErrors { get; }
            public int NumResourceDependentActivities { get; }
            public int NumActivities { get; }
            public int NumUnalignedActivities { get; }
            public int PeriodCount { get; }
            public int NumXerDateErrors { get; }
            public ProjectFinishIntervalValues[] ProjectFinishIntervals { get; }
            public ProjectRemDurIntervalValues[] ProjectRemDurIntervals { get; }
            public CurCumChartSeriesMode ProjectFinishChartSeriesMode { get; }
            public CurCumChartXAxisMode ProjectFinishChartXAxisMode { get; }
            public CurCumChartSeriesMode ProjectRemDurChartSeriesMode { get; }
            public CurCumChartXAxisMode ProjectRemDurChartXAxisMode { get; }
            public CurCumChartXAxisMode ProjectCompressionChartXAxisMode { get; }

            public ProjectOverviewData(string projectName, TypedIndexArray<PeriodValidationErrors> periodErrors, FSharpValueOption<string> targetActivityId,
                int firstPeriodIndex, int lastPeriodIndex, FSharpValueOption<string> nearCriticalThreshold, DateTime startDate, DateTime finishDate,
                int numPeriodsWithErrors, int numResourceDependentActivities, int numActivities, int numUnalignedActivities, int periodCount,
                int numXerDateErrors, ProjectFinishIntervalValues[] projectFinishIntervals, ProjectRemDurIntervalValues[] projectRemDurIntervals,
                CurCumChartSeriesMode projectFinishChartSeriesMode, CurCumChartXAxisMode projectFinishChartXAxisMode,
                CurCumChartSeriesMode projectRemDurChartSeriesMode, CurCumChartXAxisMode projectRemDurChartXAxisMode,
                CurCumChartXAxisMode projectCompressionChartXAxisMode)
            {
                ProjectName = projectName;
                PeriodErrors = periodErrors;
                TargetActivityId = targetActivityId;
                FirstPeriodIndex = firstPeriodIndex;
                LastPeriodIndex = lastPeriodIndex;
                NearCriticalThreshold = nearCriticalThreshold;
                StartDate = startDate;
                FinishDate = finishDate;
                NumPeriodsWithErrors = numPeriodsWithErrors;
                NumResourceDependentActivities = numResourceDependentActivities;
                NumActivities = numActivities;
                NumUnalignedActivities = numUnalignedActivities;
                PeriodCount = periodCount;
                NumXerDateErrors = numXerDateErrors;
                ProjectFinishIntervals = projectFinishIntervals;
                ProjectRemDurIntervals = projectRemDurIntervals;
                ProjectFinishChartSeriesMode = projectFinishChartSeriesMode;
                ProjectFinishChartXAxisMode = projectFinishChartXAxisMode;
                ProjectRemDurChartSeriesMode = projectRemDurChartSeriesMode;
                ProjectRemDurChartXAxisMode = projectRemDurChartXAxisMode;
                ProjectCompressionChartXAxisMode = projectCompressionChartXAxisMode;
            }

            public int GetHashCode(IEqualityComparer comp) => HashProjectOverviewData(comp, this, null);
        }

        /// The rest of ProjectOverviewData's equality (after the fields its Equals compares itself).
        internal static bool projectOverviewDataEqualsRest(ProjectOverviewData @this, ProjectOverviewData obj, IEqualityComparer comp) =>
            @this.StartDate == obj.StartDate && @this.FinishDate == obj.FinishDate && @this.NumPeriodsWithErrors == obj.NumPeriodsWithErrors
            && @this.NumResourceDependentActivities == obj.NumResourceDependentActivities && @this.NumActivities == obj.NumActivities
            && @this.NumUnalignedActivities == obj.NumUnalignedActivities && @this.PeriodCount == obj.PeriodCount
            && @this.NumXerDateErrors == obj.NumXerDateErrors
            && StructuralComparisons.StructuralEqualityComparer.Equals(@this.ProjectFinishIntervals, obj.ProjectFinishIntervals)
            && StructuralComparisons.StructuralEqualityComparer.Equals(@this.ProjectRemDurIntervals, obj.ProjectRemDurIntervals)
            && @this.ProjectFinishChartSeriesMode == obj.ProjectFinishChartSeriesMode && @this.ProjectFinishChartXAxisMode == obj.ProjectFinishChartXAxisMode
            && @this.ProjectRemDurChartSeriesMode == obj.ProjectRemDurChartSeriesMode && @this.ProjectRemDurChartXAxisMode == obj.ProjectRemDurChartXAxisMode
            && @this.ProjectCompressionChartXAxisMode == obj.ProjectCompressionChartXAxisMode;

        /// One row of a period's progress table: an activity that progressed in the period, the working days it
        /// progressed (its actual duration in the period less idle and suspended time), its stats and timeline.
        [Serializable]
        public sealed class ProgressTableEntry : IEquatable<ProgressTableEntry>, IStructuralEquatable
        {
            public bool IsCritical { get; }
            public int ActivityId { get; }
            public string ActivityCode { get; }
            public string ActivityName { get; }
            public double Progress { get; }
            public TimelineAggregation.ActivityProgressStats Stats { get; }
            public ActivityTimelineData Timeline { get; }
            public FSharpValueOption<string> Comment { get; }
            public ReportDataVM ReportData { get; }

            public ProgressTableEntry(bool isCritical, int activityId, string activityCode, string activityName, double progress,
                TimelineAggregation.ActivityProgressStats stats, ActivityTimelineData timeline, FSharpValueOption<string> comment, ReportDataVM reportData)
            {
                IsCritical = isCritical;
                ActivityId = activityId;
                ActivityCode = activityCode;
                ActivityName = activityName;
                Progress = progress;
                Stats = stats;
                Timeline = timeline;
                Comment = comment;
                ReportData = reportData;
            }

            /// <summary>
            /// Both Equals overloads check IsCritical themselves before the rest of the fields. A
            /// change to how one of them compares needs the same change in the other.
            /// </summary>
            public bool Equals(ProgressTableEntry obj) => obj is not null && @IsCritical == obj.IsCritical && EqualsProgressTableEntry(this, obj, null);
            public override bool Equals(object obj) => obj is ProgressTableEntry other && Equals(other);
            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is ProgressTableEntry other && IsCritical == other.IsCritical && EqualsProgressTableEntryWith(this, other, comp, null);
            public int GetHashCode(IEqualityComparer comp) => HashProgressTableEntry(comp, this, null);
            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// An activity's progress in a period whatever its sign (the progress table shows those that did not go
        /// backwards), with its remaining durations at the period's start and finish (minutes).
        [Serializable]
        public sealed class FullProgressTableEntry
        {
            public ProgressTableEntry entry { get; }
            public int remainingDurationAtStart { get; }
            public int remainingDurationAtFinish { get; }

            public FullProgressTableEntry(ProgressTableEntry entry, int remainingDurationAtStart, int remainingDurationAtFinish)
            {
                this.entry = entry;
                this.remainingDurationAtStart = remainingDurationAtStart;
                this.remainingDurationAtFinish = remainingDurationAtFinish;
            }
        }

        /// An activity of a driving path, and whether it is shared with the path shown before and after it.
        [Serializable]
        public sealed class DrivingPathActInfo : IEquatable<DrivingPathActInfo>, IStructuralEquatable
        {
            public int actId { get; }
            public bool sharedWithPrevious { get; }
            public bool sharedWithNext { get; }

            public DrivingPathActInfo(int actId, bool sharedWithPrevious, bool sharedWithNext)
            {
                this.actId = actId;
                this.sharedWithPrevious = sharedWithPrevious;
                this.sharedWithNext = sharedWithNext;
            }

            public bool Equals(DrivingPathActInfo obj) =>
                obj is not null && actId == obj.actId && sharedWithPrevious == obj.sharedWithPrevious && sharedWithNext == obj.sharedWithNext;
            public override bool Equals(object obj) => obj is DrivingPathActInfo other && Equals(other);
            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
            public override int GetHashCode() => HashCode.Combine(actId, sharedWithPrevious, sharedWithNext);
            public int GetHashCode(IEqualityComparer comp) => GetHashCode();
        }

        /// The driving paths of one stretch of a period's simulation: its label and dates, its first and last
        /// activities, its length (working minutes of the longest path), its index in the period, whether it drives the
        /// target, its activities, and whether it is the period's first or last.
        [Serializable]
        public sealed class DrivingPathInfo : IEquatable<DrivingPathInfo>, IStructuralEquatable, IComparable, IStructuralComparable
        {
            public string Name { get; }
            public DateTime Start { get; }
            public DateTime Finish { get; }
            public FSharpValueOption<int> StartActivityId { get; }
            public FSharpValueOption<int> FinishActivityId { get; }
            public int Length { get; }
            public int Index { get; }
            public bool IsDriving { get; }
            public DrivingPathActInfo[] Activities { get; }
            public bool IsFirst { get; }
            public bool IsLast { get; }

            public DrivingPathInfo(string name, DateTime start, DateTime finish, FSharpValueOption<int> startActivityId, FSharpValueOption<int> finishActivityId,
                int length, int index, bool isDriving, DrivingPathActInfo[] activities, bool isFirst, bool isLast)
            {
                Name = name;
                Start = start;
                Finish = finish;
                StartActivityId = startActivityId;
                FinishActivityId = finishActivityId;
                Length = length;
                Index = index;
                IsDriving = isDriving;
                Activities = activities;
                IsFirst = isFirst;
                IsLast = isLast;
            }

            /// <summary>
            /// Name, Start and Finish are checked here after drivingPathInfoEquals, and both must
            /// agree for two paths to be equal. The comparer overload below repeats the same
            /// checks, so a change to one needs the same in the other.
            /// </summary>
            public bool Equals(DrivingPathInfo obj) => obj is not null && drivingPathInfoEquals(this, obj, LanguagePrimitives.GenericEqualityERComparer, null)
                && string.Equals(Name, obj.Name) && Start == obj.Start && Finish == obj.Finish;
            public override bool Equals(object obj) => obj is DrivingPathInfo other && Equals(other);
            public bool Equals(object obj, IEqualityComparer comp) => obj is DrivingPathInfo other && drivingPathInfoEquals(this, other, comp, null)
                && string.Equals(Name, other.Name) && Start == other.Start && Finish == other.Finish;
            public int GetHashCode(IEqualityComparer comp) => HashDrivingPathInfo(comp, this, null);
            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            public int CompareTo(object obj) => CompareDrivingPathInfo(this, (DrivingPathInfo)obj, null);
            public int CompareTo(object obj, IComparer comp) => CompareDrivingPathInfoWith(comp, this, (DrivingPathInfo)obj, null);
        }

        /// The rest of DrivingPathInfo's comparison after its finish, first and last activity and length.
        internal static int CompareDrivingPathInfoRemainder(DrivingPathInfo @this, DrivingPathInfo obj, Unit unitVar) =>
            CompareDrivingPathInfoRemainderWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);

        internal static int CompareDrivingPathInfoRemainderWith(IComparer comp, DrivingPathInfo @this, DrivingPathInfo obj, Unit unitVar)
        {
            // Ties are broken in this order: index, driving flag, number of activities, first
            // flag, then last flag. For the flags, false sorts before true.
            int c = @this.Index.CompareTo(obj.Index);
            if (c != 0) return c;
            c = @this.IsDriving.CompareTo(obj.IsDriving);
            if (c != 0) return c;
            // Activities are compared by how many there are, not by which ones. Two paths with the
            // same index, driving flag, activity count and first/last flags compare as 0 here even
            // if their activities differ. A null Activities array throws NullReferenceException.
            c = @this.Activities.Length.CompareTo(obj.Activities.Length);
            if (c != 0) return c;
            c = @this.IsFirst.CompareTo(obj.IsFirst);
            return c != 0 ? c : @this.IsLast.CompareTo(obj.IsLast);
        }

        /// How many paths run through an activity: a count, or too many to count.
        [Serializable]
        public abstract class NumPaths : IEquatable<NumPaths>, IStructuralEquatable, IComparable, IStructuralComparable
        {
            public abstract int Tag { get; }

            [Serializable]
            public sealed class Count : NumPaths
            {
                internal readonly int item;
                internal Count(int item) { this.item = item; }
                public override int Tag => 0;
            }

            [Serializable]
            public sealed class _TooMany : NumPaths
            {
                public override int Tag => 1;
            }

            public static NumPaths NewCount(int item) => new Count(item);
            /// <summary>
            /// Each NewCount call makes a new object, so compare NumPaths values with Equals, which
            /// goes by Tag and count, rather than by reference.
            /// </summary>
            public static readonly NumPaths TooMany = new _TooMany();

            /// The count (of a Count).
            public int Item => ((Count)this).item;

            /// <summary>
            /// All TooMany values equal one another. The Tag check runs first, so Item, which casts
            /// to Count, is only read when both sides are counts; reading Item on TooMany throws
            /// InvalidCastException.
            /// </summary>
            public bool Equals(NumPaths obj) => obj is not null && Tag == obj.Tag && (Tag == 1 || Item == obj.Item);
            public override bool Equals(object obj) => obj is NumPaths other && Equals(other);
            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
            /// <summary>
            /// TooMany hashes to -1 and a count hashes to itself, so NewCount(-1) shares TooMany's
            /// hash. That only costs a collision, since Equals still tells them apart by Tag.
            /// </summary>
            public override int GetHashCode() => Tag == 1 ? -1 : Item;
            public int GetHashCode(IEqualityComparer comp) => GetHashCode();
            public int CompareTo(object obj)
            {
                var other = (NumPaths)obj;
                // Tags are only 0 and 1, so differing tags give -1 or 1. Every count sorts before
                // TooMany however large it is, and two TooMany values compare as 0.
                if (Tag != other.Tag) return Tag - other.Tag;
                return Tag == 1 ? 0 : Item.CompareTo(other.Item);
            }
            public int CompareTo(object obj, IComparer comp) => CompareTo(obj);
        }

        /// The driving paths at one point of a period (its start or half step): whether the list was cut short, how
        /// many activities are on them, those activities, and how many paths there are.
        [Serializable]
        public sealed partial class PeriodSummaryDrivingPathsInfo : IComparable
        {
            internal readonly bool _isTruncated;
            internal readonly int _numActivities;
            internal readonly int[] _activities;
            internal readonly NumPaths _numPaths;

            public PeriodSummaryDrivingPathsInfo(bool isTruncated, int numActivities, int[] activities, NumPaths numPaths)
            {
                _isTruncated = isTruncated;
                _numActivities = numActivities;
                _activities = activities;
                _numPaths = numPaths;
            }

            public bool isTruncated => _isTruncated;
            public int numActivities => _numActivities;
            public int[] activities => _activities;
            public NumPaths numPaths => _numPaths;

            /// <summary>
            /// Delegates to the comparer overload, using F#'s generic comparer.
            /// </summary>
            public int CompareTo(object obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        /// The report view model's state: the period it shows and the visible part of its activity timelines.
        public partial class ReportDataVM
        {
            public ReportDataVM(DateTime periodStart, DateTime periodFinish)
            {
                // The event is created first, so handlers can be attached as soon as the object
                // exists.
                ev = new FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs>();
                this.periodStart = periodStart;
                this.periodFinish = periodFinish;
                currentTransform = ActivityTimelineTransform.identity;
                // The visible range starts as the whole period, with no transform applied.
                currentRange = new TimescaleRange(periodStart, periodFinish);
            }

            public event PropertyChangedEventHandler PropertyChanged
            {
                add => ev.Publish.AddHandler(value);
                remove => ev.Publish.RemoveHandler(value);
            }

            public ActivityTimelineToolTipData CurrentToolTipData
            {
                get => currentToolTipData;
                set
                {
                    currentToolTipData = value;
                    // Raised on every set, even when the value is unchanged.
                    ev.Trigger(this, new PropertyChangedEventArgs("CurrentToolTipData"));
                }
            }
        }

        /// The export screen's view model; its settings start from the dataset's last successful export.
        public partial class ExportVM
        {
            public ExportVM(bool isInConsolidatedMode, string consolidatedPath, string separatedDirectory, string exportPrefix, bool useExportPrefix,
                bool enableMacros, bool includeIntermediateLongestPaths, bool includeProjectOverviewRevisions, bool includeProjectOverviewLongestPaths)
            {
                // The reference cell is created holding null and is pointed at this object on the
                // next line. Anything that reads @this before then gets null.
                @this = new FSharpRef<ExportVM>(null);
                @this.contents = this;
                ev = new FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs>();
                // The command keeps this view model and reads its mode, paths and macro flag only
                // when executed. That is why it can be built before the fields below are assigned.
                browseCommand = new BrowseExportPathCommand(this);
                this.isInConsolidatedMode = isInConsolidatedMode;
                this.consolidatedPath = consolidatedPath;
                this.separatedDirectory = separatedDirectory;
                this.exportPrefix = exportPrefix;
                this.useExportPrefix = useExportPrefix;
                this.enableMacros = enableMacros;
                this.includeIntermediateLongestPaths = includeIntermediateLongestPaths;
                this.includeProjectOverviewRevisions = includeProjectOverviewRevisions;
                this.includeProjectOverviewLongestPaths = includeProjectOverviewLongestPaths;
                // autoOpen is not among the settings passed in, so every new view model starts
                // with it on.
                autoOpen = true;
                // The result message starts as the empty string rather than null.
                resultMessage = "";
                // Assigned last, once every field above holds its value.
                init = 1;
            }

            public event PropertyChangedEventHandler PropertyChanged
            {
                add => ev.Publish.AddHandler(value);
                remove => ev.Publish.RemoveHandler(value);
            }

            /// A new consolidated path; with macros the workbook is an .xlsm, otherwise an .xlsx.
            internal void updateConsolidatedPath(string value)
            {
                consolidatedPath = value;
                ev.Trigger(this, new PropertyChangedEventArgs("ConsolidatedPath"));
                // CanExport is raised with every path change so that anything bound to it reads it
                // again.
                ev.Trigger(this, new PropertyChangedEventArgs("CanExport"));
            }

            /// Turns macros on or off, and changes the consolidated path's extension to match (.xlsm or .xlsx).
            internal void updateEnableMacros(bool value)
            {
                enableMacros = value;
                ev.Trigger(this, new PropertyChangedEventArgs("EnableMacros"));
                // With a null or empty consolidated path there is nothing to rename, so only
                // EnableMacros is raised. Otherwise the renamed path goes through
                // updateConsolidatedPath, which also raises ConsolidatedPath and CanExport.
                if (!string.IsNullOrEmpty(consolidatedPath))
                {
                    // Path.ChangeExtension replaces the last extension or appends one when there
                    // is none. With macros on, "plan.xlsx" becomes "plan.xlsm" and "plan" becomes
                    // "plan.xlsm".
                    updateConsolidatedPath(System.IO.Path.ChangeExtension(consolidatedPath, value ? ".xlsm" : ".xlsx"));
                }
            }

            public bool IncludeProjectOverviewRevisions
            {
                get => includeProjectOverviewRevisions;
                set
                {
                    includeProjectOverviewRevisions = value;
                    ev.Trigger(this, new PropertyChangedEventArgs("IncludeProjectOverviewRevisions"));
                }
            }

            public bool IncludeProjectOverviewLongestPaths
            {
                get => includeProjectOverviewLongestPaths;
                set
                {
                    includeProjectOverviewLongestPaths = value;
                    ev.Trigger(this, new PropertyChangedEventArgs("IncludeProjectOverviewLongestPaths"));
                }
            }

            public string ResultMessage
            {
                get => resultMessage;
                set
                {
                    resultMessage = value;
                    ev.Trigger(this, new PropertyChangedEventArgs("ResultMessage"));
                }
            }

            public bool ResultMessageIsError
            {
                get => resultMessageIsError;
                set
                {
                    resultMessageIsError = value;
                    ev.Trigger(this, new PropertyChangedEventArgs("ResultMessageIsError"));
                }
            }
        }

        /// Asks where to export: a workbook file in consolidated mode, a directory otherwise.
        public partial class BrowseExportPathCommand
        {
            public BrowseExportPathCommand(ExportVM vm)
            {
                this.vm = vm;
                ev = new FSharpEvent<EventHandler, EventArgs>();
            }

            public event EventHandler CanExecuteChanged
            {
                add => ev.Publish.AddHandler(value);
                remove => ev.Publish.RemoveHandler(value);
            }

            /// <summary>
            /// This command always reports that it can run; nothing here disables browsing.
            /// </summary>
            public bool CanExecute(object parameter) => true;

            public void Execute(object parameter)
            {
                if (vm.IsInConsolidatedMode)
                {
                    // The filter follows EnableMacros, so the dialog offers the same extension
                    // that updateEnableMacros gives the path.
                    var dialog = new Microsoft.Win32.SaveFileDialog
                    {
                        FileName = vm.ConsolidatedPath,
                        Filter = vm.EnableMacros ? "Excel Macro-Enabled Workbook (*.xlsm)|*.xlsm" : "Excel Workbook (*.xlsx)|*.xlsx",
                    };
                    // ShowDialog returns a nullable bool. Only an explicit true writes the choice
                    // back, so cancelling or closing the dialog leaves the path as it was.
                    if (dialog.ShowDialog() == true)
                    {
                        vm.ConsolidatedPath = dialog.FileName;
                    }
                }
                else
                {
                    var dialog = new Microsoft.Win32.OpenFolderDialog { InitialDirectory = vm.SeparatedDirectory };
                    // As above, only a confirmed choice replaces the directory.
                    if (dialog.ShowDialog() == true)
                    {
                        vm.SeparatedDirectory = dialog.FolderName;
                    }
                }
            }
        }

        /// Measures text in a font, for the widths of the export's columns.
        public partial class TextMeasurer
        {
            public TextMeasurer(string fontFamily, float emSize)
            {
                // This Font constructor takes the size in points. The font holds a GDI+ handle
                // until Dispose is called.
                font = new System.Drawing.Font(fontFamily, emSize);
            }

            /// <summary>
            /// After this the font is released, and measuring with this object is an error.
            /// </summary>
            public void Dispose() => font.Dispose();
        }

        /// The report's messages: go to a section (the project overview or a period).
        [Serializable]
        public abstract class Msg
        {
            public abstract int Tag { get; }

            [Serializable]
            public sealed class GoToSection : Msg
            {
                internal readonly int item;
                internal GoToSection(int item) { this.item = item; }
                public int Item => item;
                public override int Tag => 0;
            }

            public static Msg NewGoToSection(int item) => new GoToSection(item);
        }
    }
}

namespace Da.Report
{
    public static partial class Core
    {
        /// The fields of traverseActsForTarget's closure (Da.Report/Core.Closures.cs holds its constructor and body).
        internal sealed partial class TraverseTargetPredecessors
        {
            public DelayCalculation.PartitionedDataset partitioned;
            public FSharpValueOption<int> targetActivityId;
            public Types.ScheduleSnapshot snapshot;
            public FSharpFunc<int, Unit> g;
        }
    }
}
