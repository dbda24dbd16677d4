// The WBS tree expansion and the report export's run, as the update's closure files call them
// (Da/Program.DatasetContextUpdate.cs UpdateWbsNodeExpansion, Da/Program.ReportAndGanttClosures.cs StartReportExport/FinishReportExport/HideReportExport).
using System;
using Microsoft.FSharp.Core;
using Da;

public static partial class WbsTrees
{
	// Da/Program.DatasetContextUpdate.cs (UpdateWbsNodeExpansion, SetNodeExpansion): the WBS tree with the node `id` expanded or collapsed.
	public static WbsNodeView setIsExpanded(int id, bool isExpanded, WbsNodeView view) =>
		new WbsNodeView(view.node, view.code, view.id == id ? isExpanded : view.isExpanded,
			Microsoft.FSharp.Collections.ListModule.Map(Microsoft.FSharp.Core.FuncConvert.FromFunc<WbsNodeView, WbsNodeView>(child => setIsExpanded(id, isExpanded, child)), view.children));
}

namespace Da.Report
{
	using Da.Report;
	public static partial class Core
	{
		// The report export's run, as Da/Program.ReportAndGanttClosures.cs drives it (as Gantt.ExportVM's): started, stopped with
		// its result, the result shown (ResultMessage) or cleared.
		public partial class ExportVM
		{
			public void StartExport()
			{
				// The previous message is cleared first, so it does not stay visible while the new
				// export runs.
				ClearResult();
				PercentComplete = 0;
				IsExporting = true;
			}

			public void StopExport(Types.Cancellable<FSharpValueOption<ExportError>> exportResult)
			{
				// IsExporting is cleared even when the result is a cancellation.
				IsExporting = false;
				SetResult(exportResult);
			}

			/// <summary>
			/// StartReportExport also calls this directly for a failed directory scan, without
			/// StartExport or StopExport, so IsExporting is left as it was.
			/// </summary>
			public void SetResult(Types.Cancellable<FSharpValueOption<ExportError>> exportResult)
			{
				if (exportResult is Types.Cancellable<FSharpValueOption<ExportError>>.Complete complete)
				{
					var error = complete.item;
					ResultMessageIsError = error.IsSome;
					ResultMessage = error.IsSome ? "The export failed: " + describe(error.Item) : "The export is complete.";
				}
				else
				{
					// Any result that is not Complete is treated as a cancellation and is not
					// flagged as an error.
					ResultMessageIsError = false;
					ResultMessage = "The export was canceled.";
				}
			}

			// What went wrong, from the error's case (its %+A ToString is not usable here).
			static string describe(ExportError error) =>
				error.IsCouldNotCreateDirectory ? "the folder could not be created."
				: error.IsDirectoryOverwriteScanFailed ? "the folder could not be read."
				: error.IsSaveAsFailedLockedByOtherProcess ? "a workbook is open in another program."
				: error.IsSaveAsFailedDueToExtensionNotXLSM ? "a workbook with macros must end in .xlsm."
				: error.IsSaveAsFailedDueToExtensionNotXLSX ? "a workbook must end in .xlsx."
				: "an unknown error occurred.";

			public void ClearResult()
			{
				ResultMessage = "";
				ResultMessageIsError = false;
			}
		}
	}

	namespace Export
	{
		public static partial class Main
		{
			// Da/Program.ReportAndGanttClosures.cs (StartReportExport): how many of the files a separated export writes (the project overview and one
			// workbook per period) stand in the directory already; ValueNone when the directory cannot be read.
			public static FSharpValueOption<int> getNumberOfFilesToOverwriteInSeparatedMode(Core.ReportData report, FSharpValueOption<string> exportPrefix, string directory)
			{
				// Any exception from building a path gives ValueNone, which the caller treats as a
				// failed scan. For example, if the overview exists and 2 of 5 period files exist,
				// the result is 3.
				try
				{
					bool enableMacros = report.exportVM.EnableMacros;
					// The file names must match what the export writes, so the prefix and
					// EnableMacros are applied exactly as there.
					int count = System.IO.File.Exists(System.IO.Path.Combine(directory, projectOverviewFileName(exportPrefix, enableMacros))) ? 1 : 0;
					foreach (var period in report.periods.rawArrayUnsafe)
						if (System.IO.File.Exists(System.IO.Path.Combine(directory, getPeriodFileName(exportPrefix, enableMacros, period))))
							count++;
					return FSharpValueOption<int>.NewValueSome(count);
				}
				catch (Exception)
				{
					return FSharpValueOption<int>.ValueNone;
				}
			}
		}
	}
}
