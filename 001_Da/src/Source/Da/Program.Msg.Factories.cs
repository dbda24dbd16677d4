/*
 * Defines the program's message values as one class where every case is told apart by an integer
 * tag set at construction. Cases that carry no data are kept as one shared instance each in a
 * static field, and some of these are exposed through a public property. Cases that carry data are
 * built by New… factory methods, which pass the arguments to a nested case type named after the
 * message. Each Is… property only compares Tag against a fixed number. That number must match the
 * tag the case was built with, or the check quietly returns false.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Da.Shared;

namespace Da;

/// <summary>
/// A module that represents the program.
/// </summary>
public static partial class Program
{
	/// <summary>
	/// A type that represents the messages that drive the program.
	/// </summary>
	public partial class Msg
	{
		/// <summary>
		/// The DynamicDependency attribute tells the trimmer to keep Msg's fields, properties and
		/// nested types, so reflection over messages still finds them in trimmed builds. The
		/// constructor is internal, so only this assembly can create cases, and each case fixes its
		/// tag here.
		/// </summary>
		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
		[DebuggerNonUserCode]
		internal Msg(int _tag)
		{
			// The stored tag is the only state this constructor sets, and Tag is read back from
			// it. For example, new(3) builds the OpenDataset instance, and IsOpenDataset then
			// tests Tag == 3.
			this._tag = _tag;
		}

		/// <summary>
		/// The instance is created once, when the type initializes. Every read of CheckLicense
		/// returns this same object, so sending the message allocates nothing.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_CheckLicense = new(0);

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static Msg CheckLicense => _unique_CheckLicense;

		/// <summary>
		/// The check looks at the tag, not the reference, so any Msg whose tag is 0 reports true,
		/// not only the shared instance.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsCheckLicense => Tag == 0;

		/// <summary>
		/// The shared instance for tag 1 follows the same pattern as tag 0: one object, handed out
		/// by the property below.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_ManageLicense = new(1);

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static Msg ManageLicense => _unique_ManageLicense;

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsManageLicense => Tag == 1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_ChangeReportingSetting = new(2);

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static Msg ChangeReportingSetting => _unique_ChangeReportingSetting;

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsChangeReportingSetting => Tag == 2;

		/// <summary>
		/// Tag 3 is the last data-free case before the run of cases that carry data, from tag 4
		/// through tag 18.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_OpenDataset = new(3);

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static Msg OpenDataset => _unique_OpenDataset;

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsOpenDataset => Tag == 3;

		/// <summary>
		/// The message from the dataset-management component is wrapped whole and kept as the
		/// payload. IsDatasetManagement reports true only if the object built here carries tag 4.
		/// </summary>
		[DebuggerNonUserCode]
		public static Msg NewDatasetManagement(Da.DatasetManagement.Msg item)
		{
			return new DatasetManagement(item);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsDatasetManagement => Tag == 4;

		/// <summary>
		/// The string is stored as given. Nothing here checks it for null or empty.
		/// </summary>
		[DebuggerNonUserCode]
		public static Msg NewNewVersionDetected(string item)
		{
			return new NewVersionDetected(item);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsNewVersionDetected => Tag == 5;

		/// <summary>
		/// Only the boolean flag is passed on, so the caller decides whether the current version
		/// gets highlighted.
		/// </summary>
		[DebuggerNonUserCode]
		public static Msg NewGoToVersionsWebpage(bool _highlightCurrentVersion)
		{
			return new GoToVersionsWebpage(_highlightCurrentVersion);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsGoToVersionsWebpage => Tag == 6;

		/// <summary>
		/// The URL text is passed through as is. No format check happens at this point.
		/// </summary>
		[DebuggerNonUserCode]
		public static Msg NewGoToUrl(string _url)
		{
			return new GoToUrl(_url);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsGoToUrl => Tag == 7;

		/// <summary>
		/// The five values are handed on in the same order. Swapping two arguments of the same type
		/// would still compile but would store them in the wrong slots.
		/// </summary>
		[DebuggerNonUserCode]
		public static Msg NewDatasetInitialized(TimeSpan item1, Guid item2, string item3, DelayCalculation.ScheduleInputsOutputsCache item4, DelayCalculation.PartitionedDataset item5)
		{
			return new DatasetInitialized(item1, item2, item3, item4, item5);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsDatasetInitialized => Tag == 8;

		[DebuggerNonUserCode]
		public static Msg NewCancelDatasetProcessing(RestorationStep item)
		{
			return new CancelDatasetProcessing(item);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsCancelDatasetProcessing => Tag == 9;

		/// <summary>
		/// The whole optional tuple becomes the payload, and ValueNone is accepted and stored as it
		/// is. The inner optional int, flag, int and offset mode keep their positions.
		/// </summary>
		[DebuggerNonUserCode]
		public static Msg NewSelectTimelineNode(FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>> item)
		{
			return new SelectTimelineNode(item);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsSelectTimelineNode => Tag == 10;

		/// <summary>
		/// Selection details travel as one SelectActivityArgs value instead of separate parameters.
		/// </summary>
		[DebuggerNonUserCode]
		public static Msg NewSelectActivity(SelectActivityArgs item)
		{
			return new SelectActivity(item);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsSelectActivity => Tag == 11;

		[DebuggerNonUserCode]
		public static Msg NewFindActivity(FindActivityArgs item)
		{
			return new FindActivity(item);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsFindActivity => Tag == 12;

		[DebuggerNonUserCode]
		public static Msg NewSelectScreen(Screen item)
		{
			return new SelectScreen(item);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsSelectScreen => Tag == 13;

		/// <summary>
		/// The section id is kept as a plain int. No range check is applied here.
		/// </summary>
		[DebuggerNonUserCode]
		public static Msg NewGoToReportSection(int _sectionId)
		{
			return new GoToReportSection(_sectionId);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsGoToReportSection => Tag == 14;

		/// <summary>
		/// The project-finish chart and the remaining-duration chart each get their own pair of
		/// mode messages: series mode and x-axis mode, tags 15–18. Both pairs share the
		/// CurCumChartSeriesMode and CurCumChartXAxisMode types.
		/// </summary>
		[DebuggerNonUserCode]
		public static Msg NewSetProjectFinishChartSeriesMode(CurCumChartSeriesMode item)
		{
			return new SetProjectFinishChartSeriesMode(item);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsSetProjectFinishChartSeriesMode => Tag == 15;

		[DebuggerNonUserCode]
		public static Msg NewSetProjectFinishChartXAxisMode(CurCumChartXAxisMode item)
		{
			return new SetProjectFinishChartXAxisMode(item);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsSetProjectFinishChartXAxisMode => Tag == 16;

		[DebuggerNonUserCode]
		public static Msg NewSetProjectRemDurChartSeriesMode(CurCumChartSeriesMode item)
		{
			return new SetProjectRemDurChartSeriesMode(item);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsSetProjectRemDurChartSeriesMode => Tag == 17;

		[DebuggerNonUserCode]
		public static Msg NewSetProjectRemDurChartXAxisMode(CurCumChartXAxisMode item)
		{
			return new SetProjectRemDurChartXAxisMode(item);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsSetProjectRemDurChartXAxisMode => Tag == 18;

		/// <summary>
		/// Tags 19 and 20 return to data-free cases held in shared instances, each with a public
		/// property and an Is… check.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_LaunchReportExport = new(19);

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static Msg LaunchReportExport => _unique_LaunchReportExport;

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsLaunchReportExport => Tag == 19;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_ExportReport = new(20);

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static Msg ExportReport => _unique_ExportReport;

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsExportReport => Tag == 20;

		/// <summary>
		/// From here on, data-free cases are kept only as internal shared instances. Their tag
		/// values step unevenly: 20, then 22, 23, 25, 26, then 36. Code that tests them has to use
		/// these exact numbers and cannot assume tags run in sequence.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_CancelReportExport = new(22);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_CloseReportExport = new(23);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_GanttMoveSelectionDown = new(25);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_GanttMoveSelectionUp = new(26);

		/// <summary>
		/// The Gantt structure, collapse, expand and export cases use tags 36 to 43, again with
		/// gaps between them. Each instance is created once and reused.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_UpdateGanttStructure = new(36);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_GanttCollapseAll = new(37);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_GanttExpandAll = new(38);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_LaunchGanttExport = new(39);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_ExportGantt = new(40);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_CancelGanttExport = new(42);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_CloseGanttExport = new(43);

		/// <summary>
		/// The near-critical edit cases use tags 53, 55, 56 and 57. This matters to any code that
		/// matches on these values.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_StartNearCriticalEdit = new(53);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_CancelNearCriticalEdit = new(55);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_SubmitNearCriticalEdit = new(56);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_ClearNearCritical = new(57);

		/// <summary>
		/// The analysis-settings open, close and update cases use the consecutive tags 58, 59 and
		/// 60.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_OpenAnalysisSettings = new(58);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_CloseAnalysisSettings = new(59);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_UpdateAnalysisSettings = new(60);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_PrevAnnotationPage = new(68);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_NextAnnotationPage = new(69);

		/// <summary>
		/// FlushLogs and FlushLogsCompleted use the adjacent tags 74 and 75.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_FlushLogs = new(74);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_FlushLogsCompleted = new(75);

		/// <summary>
		/// The Exit and ShutDown shared instances use tags 76 and 77.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_Exit = new(76);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_ShutDown = new(77);

		/// <summary>
		/// NoOp uses tag 80, the highest tag assigned in this file.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Msg _unique_NoOp = new(80);
	}
}
