/*
 * Holds string setting keys and fixed worksheet row and column positions for the report module,
 * along with structural comparison, hashing and equality helpers for its validation-error,
 * overview, progress-entry and driving-path records. Comparers check fields in a fixed order and
 * return the first nonzero result, so that field order sets the sort order. Every hasher starts
 * from zero and folds its fields into one int with the same shift-and-add step. The "With"
 * variants use the caller's IComparer or IEqualityComparer for nested values, while the others use
 * F#'s generic comparer or plain field equality. The trailing Unit parameters carry no data.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Da.Report
{
    [CompilationMapping(SourceConstructFlags.Module)]
    [AutoOpen]
    public static partial class Core
    {

        /// <summary>
        /// These are setting keys for the last successful export. Like any C# const, each string is
        /// copied into the code that refers to it, so changing a value means rebuilding every
        /// caller.
        /// </summary>
        public const string ReportDatasetLastSuccessfulExportWasConsolidated = "report last export was consolidated";
        public const string ReportDatasetLastSuccessfulExportHadMacrosEnabled = "report last export had macros enabled";
        public const string ReportDatasetLastSuccessfulExportPath = "report last export path";
        public const string ReportDatasetLastSuccessfulExportDirectory = "report last export directory";
        public const string ReportDatasetLastSuccessfulExportUsedExportPrefix = "report last export used prefix";
        public const string ReportDatasetLastSuccessfulExportPrefix = "report last export prefix";
        public const string ReportDatasetLastSuccessfulExportIncludedIntermediateLongestPaths = "report last export included intermediate LPs";
        public const string ReportDatasetLastSuccessfulExportIncludedProjectOverviewRevisions = "report last export included project overview revisions";
        public const string ReportDatasetLastSuccessfulExportIncludedProjectOverviewLongestPaths = "report last export included project overview LPs";

        /// <summary>
        /// These are keys for the series and x-axis modes of the project finish, remaining-duration
        /// and compression charts. The compression chart has only an x-axis key.
        /// </summary>
        public const string ReportProjectFinishChartSeriesMode = "report overall chart series mode";
        public const string ReportProjectFinishChartXAxisMode = "report overall chart x axis mode";

        public const string ReportProjectRemDurChartSeriesMode = "report proj rem dur chart series mode";
        public const string ReportProjectRemDurChartXAxisMode = "report proj rem dur chart x axis mode";

        public const string ReportProjectCompressionChartXAxisMode = "report proj compression chart x axis mode";

        /// <summary>
        /// The overview sheet has header rows 21 and 22, and its content starts at row 24, so row
        /// 23 sits between the headers and the first content row. The table begins at column 2, and
        /// column 6 holds the period link.
        /// </summary>
        public const int OverviewMajorHeaderRow = 21;
        public const int OverviewMinorHeaderRow = 22;
        public const int OverviewFirstContentRow = 24;
        public const int OverviewTableStartCol = 2;
        public const int OverviewTablePeriodLinkCol = 6;

        /// <summary>
        /// In period tables the major and minor headers sit on rows 2 and 3, content follows
        /// directly from row 4, and the table starts at column 3.
        /// </summary>
        public const int PeriodMajorHeaderRow = 2;
        public const int PeriodMinorHeaderRow = 3;
        public const int PeriodFirstContentRow = 4;
        public const int PeriodTableStartCol = 3;

        /// <summary>
        /// Revisions tables add a title row above the headers, which moves the headers down to rows
        /// 3 and 4 and the content to row 5.
        /// </summary>
        public const int RevisionsTableTitleRow = 2;
        public const int RevisionsTableMajorHeaderRow = 3;
        public const int RevisionsTableMinorHeaderRow = 4;
        public const int RevisionsTableFirstContentRow = 5;

        public const int PathsTableMajorHeaderRow = 2;

/// <summary>
/// Orders by PeriodIndex, then ExpectedDate, ActualDate, IsEarly and IsLate. Activities, FileDate
/// and DataDate are not used for ordering, although hashing and equality below do include them.
/// </summary>
internal static int CompareXerDateValidationError(XerDateValidationError @this, XerDateValidationError obj, Unit unitVar)
{
  int num;
  int periodIndex = @this.PeriodIndex;
  int periodIndex1 = obj.PeriodIndex;
  // The sign is computed as (greater) minus (less) instead of subtracting the two indices, so the
  // result stays within -1..1 and cannot overflow. For indices 3 and 7 it gives 0 - 1 = -1.
  num = (periodIndex > periodIndex1 ? 1 : 0) - (periodIndex < periodIndex1 ? 1 : 0);
  if (num != 0)
    return num;
  // No comparer is passed into this variant, so the optional ExpectedDate is compared with F#'s
  // generic comparer.
  IComparer genericComparer = LanguagePrimitives.GenericComparer;
  FSharpValueOption<DateTime> expectedDate = @this.ExpectedDate;
  FSharpValueOption<DateTime> expectedDate1 = obj.ExpectedDate;
  periodIndex = expectedDate.CompareTo((object) expectedDate1, genericComparer);
  if (periodIndex != 0)
    return periodIndex;
  // DateTime.Compare orders the two dates by their ticks.
  periodIndex1 = DateTime.Compare(@this.ActualDate, obj.ActualDate);
  if (periodIndex1 != 0)
    return periodIndex1;
  int num1;
  bool isEarly = @this.IsEarly;
  bool isEarly1 = obj.IsEarly;
  // Each boolean becomes 0 or 1 and the two are subtracted, so false sorts before true. For
  // example, IsEarly true against false gives 1 - 0 = 1.
  num1 = (isEarly ? 1 : 0) - (isEarly1 ? 1 : 0);
  if (num1 != 0)
    return num1;
  isEarly = @this.IsLate;
  isEarly1 = obj.IsLate;
  return (isEarly ? 1 : 0) - (isEarly1 ? 1 : 0);
}

/// <summary>
/// This has the same field order and results as CompareXerDateValidationError. The only difference
/// is that ExpectedDate is compared with the comparer the caller passes in.
/// </summary>
internal static int CompareXerDateValidationErrorWith(IComparer comp, XerDateValidationError @this, XerDateValidationError objTemp, Unit unitVar)
{
  int periodIndex = @this.PeriodIndex;
  int periodIndex1 = objTemp.PeriodIndex;
  int num = (periodIndex > periodIndex1 ? 1 : 0) - (periodIndex < periodIndex1 ? 1 : 0);
  if (num != 0)
    return num;
  FSharpValueOption<DateTime> expectedDate = @this.ExpectedDate;
  FSharpValueOption<DateTime> expectedDate1 = objTemp.ExpectedDate;
  periodIndex = expectedDate.CompareTo((object) expectedDate1, comp);
  if (periodIndex != 0)
    return periodIndex;
  periodIndex1 = DateTime.Compare(@this.ActualDate, objTemp.ActualDate);
  if (periodIndex1 != 0)
    return periodIndex1;
  int num1;
  bool isEarly = @this.IsEarly;
  bool isEarly1 = objTemp.IsEarly;
  num1 = (isEarly ? 1 : 0) - (isEarly1 ? 1 : 0);
  if (num1 != 0)
    return num1;
  isEarly = @this.IsLate;
  isEarly1 = objTemp.IsLate;
  return (isEarly ? 1 : 0) - (isEarly1 ? 1 : 0);
}

/// <summary>
/// Hashes eight fields, starting from zero. Each step adds the field's hash to the running value
/// shifted left by 6 plus the running value shifted right by 2, then adds a fixed constant. Because
/// every step depends on the one before, reordering the steps changes every result.
/// </summary>
internal static int HashXerDateValidationError(IEqualityComparer comp, XerDateValidationError @this, Unit unitVar)
{
  int num = 0;
  // When IsLate is true, the first step gives -1640531527 + 1 = -1640531526. Later steps can
  // overflow, and they wrap because C# int arithmetic is unchecked by default.
  num = -1640531527 + ((@this.IsLate ? 1 : 0) + ((num << 6) + (num >> 2)));
  num = -1640531527 + ((@this.IsEarly ? 1 : 0) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, @this.ActualDate) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.ExpectedDate.GetHashCode(comp) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.PeriodIndex + ((num << 6) + (num >> 2)));
  // The Activities array is hashed through comp rather than by calling GetHashCode on the array.
  num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<DateTime, string, string, DateTime>[]>(comp, @this.Activities) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, @this.FileDate) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.DataDate.GetHashCode(comp) + ((num << 6) + (num >> 2)));
  return num;
}

/// <summary>
/// Every one of the eight fields must match, and &amp;&amp; stops at the first mismatch, beginning
/// with DataDate. DateTime.Equals compares ticks only, so dates with equal ticks but different Kind
/// count as equal.
/// </summary>
internal static bool EqualsXerDateValidationError(XerDateValidationError @this, XerDateValidationError obj, IEqualityComparer comp, Unit unitVar)
{
  FSharpValueOption<DateTime> dataDate = @this.DataDate;
  FSharpValueOption<DateTime> dataDate1 = obj.DataDate;
  return dataDate.Equals((object) dataDate1, comp) && DateTime.Equals(@this.FileDate, obj.FileDate) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<DateTime, string, string, DateTime>[]>(comp, @this.Activities, obj.Activities) && @this.PeriodIndex == obj.PeriodIndex && @this.ExpectedDate.Equals((object) obj.ExpectedDate, comp) && DateTime.Equals(@this.ActualDate, obj.ActualDate) && @this.IsEarly == obj.IsEarly && @this.IsLate == obj.IsLate;
}

/// <summary>
/// Orders by StartDateError, FinishDateError, AlignmentError and then UnaccountedImpact. The three
/// impact-error fields play no part in ordering but are included in hashing and equality.
/// </summary>
internal static int ComparePeriodValidationErrors(PeriodValidationErrors @this, PeriodValidationErrors obj, Unit unitVar)
{
  int num;
  IComparer genericComparer = LanguagePrimitives.GenericComparer;
  FSharpValueOption<XerDateValidationError> startDateError = @this.StartDateError;
  FSharpValueOption<XerDateValidationError> startDateError1 = obj.StartDateError;
  // The optional error records are compared with F#'s generic comparer.
  num = startDateError.CompareTo((object) startDateError1, genericComparer);
  if (num != 0)
    return num;
  startDateError = @this.FinishDateError;
  startDateError1 = obj.FinishDateError;
  int num1 = startDateError.CompareTo((object) startDateError1, genericComparer);
  if (num1 != 0)
    return num1;
  int num2;
  FSharpValueOption<DateAligmentValidationError> alignmentError = @this.AlignmentError;
  FSharpValueOption<DateAligmentValidationError> alignmentError1 = obj.AlignmentError;
  num2 = alignmentError.CompareTo((object) alignmentError1, genericComparer);
  if (num2 != 0)
    return num2;
  int periodIndex = @this.UnaccountedImpact;
  int periodIndex1 = obj.UnaccountedImpact;
  return (periodIndex > periodIndex1 ? 1 : 0) - (periodIndex < periodIndex1 ? 1 : 0);
}

/// <summary>
/// This takes an extra int n that the other comparers lack. Any positive n is returned unchanged
/// before any field is read; zero or a negative n lets the field comparison run. After that check
/// it matches ComparePeriodValidationErrors, except that the optional fields use the caller's
/// comparer.
/// </summary>
internal static int ComparePeriodValidationErrorsWith(IComparer comp, PeriodValidationErrors @this, PeriodValidationErrors objTemp, int n, Unit unitVar)
{
  if (n > 0)
    return n;
  FSharpValueOption<XerDateValidationError> startDateError = @this.StartDateError;
  FSharpValueOption<XerDateValidationError> startDateError1 = objTemp.StartDateError;
  int num = startDateError.CompareTo((object) startDateError1, comp);
  if (num != 0)
    return num;
  startDateError = @this.FinishDateError;
  startDateError1 = objTemp.FinishDateError;
  int num1 = startDateError.CompareTo((object) startDateError1, comp);
  if (num1 != 0)
    return num1;
  int num2;
  FSharpValueOption<DateAligmentValidationError> alignmentError = @this.AlignmentError;
  FSharpValueOption<DateAligmentValidationError> alignmentError1 = objTemp.AlignmentError;
  num2 = alignmentError.CompareTo((object) alignmentError1, comp);
  if (num2 != 0)
    return num2;
  int periodIndex = @this.UnaccountedImpact;
  int periodIndex1 = objTemp.UnaccountedImpact;
  return (periodIndex > periodIndex1 ? 1 : 0) - (periodIndex < periodIndex1 ? 1 : 0);
}

/// <summary>
/// Hashes seven fields with the same fold as the other hashers. It begins with UnaccountedImpact
/// and ends with StartImpactError, and the optional fields are hashed through comp.
/// </summary>
internal static int HashPeriodValidationErrors(IEqualityComparer comp, PeriodValidationErrors @this, Unit unitVar)
{
  int num = 0;
  num = -1640531527 + (@this.UnaccountedImpact + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.AlignmentError.GetHashCode(comp) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.FinishDateError.GetHashCode(comp) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.StartDateError.GetHashCode(comp) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.DurationImpactError.GetHashCode(comp) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.FinishImpactError.GetHashCode(comp) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.StartImpactError.GetHashCode(comp) + ((num << 6) + (num >> 2)));
  return num;
}

/// <summary>
/// The nested checks act as a single &amp;&amp; chain. The three impact errors, the two date errors
/// and the alignment error are compared in turn, and UnaccountedImpact decides the result only when
/// all six match.
/// </summary>
internal static bool EqualsPeriodValidationErrors(PeriodValidationErrors @this, PeriodValidationErrors obj, IEqualityComparer comp, Unit unitVar)
{
  {
    FSharpValueOption<ImpactValidationError> impactError = @this.StartImpactError;
    FSharpValueOption<ImpactValidationError> impactError1 = obj.StartImpactError;
    if (impactError.Equals((object) impactError1, comp))
    {
      impactError = @this.FinishImpactError;
      impactError1 = obj.FinishImpactError;
      if (impactError.Equals((object) impactError1, comp))
      {
        impactError = @this.DurationImpactError;
        impactError1 = obj.DurationImpactError;
        if (impactError.Equals((object) impactError1, comp))
        {
          FSharpValueOption<XerDateValidationError> dateError = @this.StartDateError;
          FSharpValueOption<XerDateValidationError> dateError1 = obj.StartDateError;
          if (dateError.Equals((object) dateError1, comp))
          {
            dateError = @this.FinishDateError;
            dateError1 = obj.FinishDateError;
            if (dateError.Equals((object) dateError1, comp))
            {
              FSharpValueOption<DateAligmentValidationError> alignmentError = @this.AlignmentError;
              FSharpValueOption<DateAligmentValidationError> alignmentError1 = obj.AlignmentError;
              if (alignmentError.Equals((object) alignmentError1, comp))
                return @this.UnaccountedImpact == obj.UnaccountedImpact;
            }
          }
        }
      }
    }
    // This is reached as soon as any of the six optional fields differs.
    return false;
  }
}

/// <summary>
/// Folds fifteen fields, from LastPeriodIndex to ProjectName. ProjectFinishChartSeriesMode is cast
/// to int and contributes its underlying number, and the PeriodErrors collection is hashed through
/// comp.
/// </summary>
internal static int HashProjectOverviewData(IEqualityComparer comp, ProjectOverviewData @this, Unit unitVar)
{
  int num = 0;
  num = -1640531527 + (@this.LastPeriodIndex + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.FirstPeriodIndex + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.PeriodCount + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.NumActivities + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.NumUnalignedActivities + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.NumResourceDependentActivities + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.NumPeriodsWithErrors + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.NumXerDateErrors + ((num << 6) + (num >> 2)));
  num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, @this.FinishDate) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.TargetActivityId.GetHashCode(comp) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, @this.StartDate) + ((num << 6) + (num >> 2)));
  num = -1640531527 + ((int) @this.ProjectFinishChartSeriesMode + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.NearCriticalThreshold.GetHashCode(comp) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<PeriodValidationErrors>>(comp, @this.PeriodErrors) + ((num << 6) + (num >> 2)));
  string projectName = @this.ProjectName;
  // ProjectName is hashed with string.GetHashCode instead of comp, so comp has no effect on this
  // field, and a null name contributes 0.
  num = -1640531527 + ((projectName == null ? 0 : projectName.GetHashCode()) + ((num << 6) + (num >> 2)));
  return num;
}

      /// <summary>
      /// Gives this module access to the empty timescale range by reading
      /// Startup.Core.emptyTimescaleRange on each access.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Value)]
      public static Da.Shared.TimescaleRange emptyRange
      {
        get
        {
          return Startup.Core.emptyTimescaleRange;
        }
      }

/// <summary>
/// Folds nine fields, from ReportData to IsCritical. The double Progress and the nested values are
/// hashed through comp, while the two strings use their own GetHashCode, with null contributing 0.
/// </summary>
internal static int HashProgressTableEntry(IEqualityComparer comp, ProgressTableEntry @this, Unit unitVar)
{
  int num = 0;
  num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ReportDataVM>(comp, @this.ReportData) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.Comment.GetHashCode(comp) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.Timeline.GetHashCode(comp) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.Stats.GetHashCode(comp) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, @this.Progress) + ((num << 6) + (num >> 2)));
  string activityName = @this.ActivityName;
  num = -1640531527 + ((activityName == null ? 0 : activityName.GetHashCode()) + ((num << 6) + (num >> 2)));
  string activityCode = @this.ActivityCode;
  num = -1640531527 + ((activityCode == null ? 0 : activityCode.GetHashCode()) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.ActivityId + ((num << 6) + (num >> 2)));
  num = -1640531527 + ((@this.IsCritical ? 1 : 0) + ((num << 6) + (num >> 2)));
  return num;
}

/// <summary>
/// Equality with a caller-supplied comparer over all nine fields. IsCritical, ActivityId and the
/// two strings are checked before Progress and the nested values. String.Equals compares ordinally
/// and accepts nulls. Progress is compared with ==, so two entries whose Progress is NaN are
/// unequal here.
/// </summary>
internal static bool EqualsProgressTableEntryWith(ProgressTableEntry @this, ProgressTableEntry obj, IEqualityComparer comp, Unit unitVar)
{
  return @this.IsCritical == obj.IsCritical && @this.ActivityId == obj.ActivityId && String.Equals(@this.ActivityCode, obj.ActivityCode) && String.Equals(@this.ActivityName, obj.ActivityName) && @this.Progress == obj.Progress && @this.Stats.Equals(obj.Stats, comp) && @this.Timeline.Equals((object) obj.Timeline, comp) && @this.Comment.Equals((object) obj.Comment, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ReportDataVM>(comp, @this.ReportData, obj.ReportData);
}

/// <summary>
/// Compares the same nine fields without a caller comparer. Comment, an optional string, and
/// ReportData use F#'s generic equality instead.
/// </summary>
internal static bool EqualsProgressTableEntry(ProgressTableEntry @this, ProgressTableEntry obj, Unit unitVar)
{
  // The Progress term counts as equal when the two values are ==, or when both are NaN, because x
  // != x holds only for NaN. So two entries with NaN Progress can be equal here but not in
  // EqualsProgressTableEntryWith.
  return @this.IsCritical == obj.IsCritical && @this.ActivityId == obj.ActivityId && String.Equals(@this.ActivityCode, obj.ActivityCode) && String.Equals(@this.ActivityName, obj.ActivityName) && ((@this.Progress == obj.Progress ? 1 : (@this.Progress != @this.Progress ? (obj.Progress != obj.Progress ? 1 : 0) : 0)) != 0 && @this.Stats.Equals(obj.Stats) && @this.Timeline.Equals(obj.Timeline) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<string>>(@this.Comment, obj.Comment) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ReportDataVM>(@this.ReportData, obj.ReportData));
}

/// <summary>
/// Orders by Finish, then StartActivityId, FinishActivityId and Length, and passes any remaining
/// tie to CompareDrivingPathInfoRemainder.
/// </summary>
internal static int CompareDrivingPathInfo(DrivingPathInfo @this, DrivingPathInfo obj, Unit unitVar)
{
  int num;
  num = DateTime.Compare(@this.Finish, obj.Finish);
  if (num != 0)
    return num;
  IComparer genericComparer = LanguagePrimitives.GenericComparer;
  int num1;
  FSharpValueOption<int> activityId = @this.StartActivityId;
  FSharpValueOption<int> activityId1 = obj.StartActivityId;
  num1 = activityId.CompareTo((object) activityId1, genericComparer);
  if (num1 != 0)
    return num1;
  activityId = @this.FinishActivityId;
  activityId1 = obj.FinishActivityId;
  int num2 = activityId.CompareTo((object) activityId1, genericComparer);
  if (num2 != 0)
    return num2;
  int num3;
  int length = @this.Length;
  int length1 = obj.Length;
  // Length uses the same overflow-free sign step: lengths 5 and 2 give 1 - 0 = 1.
  num3 = (length > length1 ? 1 : 0) - (length < length1 ? 1 : 0);
  if (num3 != 0)
    return num3;
  // null is passed for the Unit argument, since F# represents unit as null at runtime.
  return CompareDrivingPathInfoRemainder(@this, obj, null);
}

/// <summary>
/// Uses the same order as CompareDrivingPathInfo, but the optional activity ids and the tie-break
/// call both receive the caller's comparer.
/// </summary>
internal static int CompareDrivingPathInfoWith(IComparer comp, DrivingPathInfo @this, DrivingPathInfo objTemp, Unit unitVar)
{
  int num = DateTime.Compare(@this.Finish, objTemp.Finish);
  if (num != 0)
    return num;
  FSharpValueOption<int> activityId = @this.StartActivityId;
  FSharpValueOption<int> activityId1 = objTemp.StartActivityId;
  int num1 = activityId.CompareTo((object) activityId1, comp);
  if (num1 != 0)
    return num1;
  activityId = @this.FinishActivityId;
  activityId1 = objTemp.FinishActivityId;
  int num2 = activityId.CompareTo((object) activityId1, comp);
  if (num2 != 0)
    return num2;
  int length = @this.Length;
  int length1 = objTemp.Length;
  int num3 = (length > length1 ? 1 : 0) - (length < length1 ? 1 : 0);
  if (num3 != 0)
    return num3;
  return CompareDrivingPathInfoRemainderWith(comp, @this, objTemp, null);
}

/// <summary>
/// Folds eleven fields, from IsLast to Name. The dates and the Activities array go through comp,
/// while Name uses string.GetHashCode, with null contributing 0.
/// </summary>
internal static int HashDrivingPathInfo(IEqualityComparer comp, DrivingPathInfo @this, Unit unitVar)
{
  int num = 0;
  num = -1640531527 + ((@this.IsLast ? 1 : 0) + ((num << 6) + (num >> 2)));
  num = -1640531527 + ((@this.IsFirst ? 1 : 0) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DrivingPathActInfo[]>(comp, @this.Activities) + ((num << 6) + (num >> 2)));
  num = -1640531527 + ((@this.IsDriving ? 1 : 0) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.Index + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.Length + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.FinishActivityId.GetHashCode(comp) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (@this.StartActivityId.GetHashCode(comp) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, @this.Finish) + ((num << 6) + (num >> 2)));
  num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, @this.Start) + ((num << 6) + (num >> 2)));
  string name = @this.Name;
  num = -1640531527 + ((name == null ? 0 : name.GetHashCode()) + ((num << 6) + (num >> 2)));
  return num;
}
    }
}
