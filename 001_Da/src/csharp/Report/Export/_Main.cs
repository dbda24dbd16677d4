/*
 * Wraps export steps as F# function objects and drives them. Each step calls one workbook export
 * with the arguments it holds, plus a progress callback from reportPartialProgress. If that export
 * returns an error, the step cancels the shared linkedCts, which signals every export that was
 * given its token, and then returns the error. RunExportStep runs a step, ExportErrorCode turns an
 * error's union tag into an integer code, and ToExportErrorOption changes the value option result
 * into a reference option.
 */
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using static Da.DelayCalculation;
using Microsoft.FSharp.Core;
using UtilFs;
#nullable disable
namespace Da.Report.Export;

#nullable enable
public static partial class Main
{
  internal sealed partial class ExportOverviewWorkbookStep : FSharpFunc<Unit, FSharpValueOption<Core.ExportError>>
  {
    /// <summary>
    /// Runs the overview workbook export. It passes 0 as the progress index to
    /// reportPartialProgress, where period steps pass their period number, so the overview's
    /// progress is recorded in percentCompleteByFuncIndex apart from the periods.
    /// </summary>
    public override FSharpValueOption<Core.ExportError> Invoke(Unit unitVar0)
    {
      FSharpValueOption<Core.ExportError> result = exportOverviewWorkbook(dispatcher, partitioned, reportData,
        maxLongestPathFragments, enableMacros, includeProjectOverviewRevisions, includeProjectOverviewLPs,
        exportPrefix, mode, revisionOutputs, linkedCts.Token, reportPartialProgress(reportProgressPercent,
          percentCompleteByFuncIndex, a, b, 0), workbookPaths);
      FSharpValueOption<Core.ExportError> voption = result;
      FSharpValueOption<Core.ExportError> result1;
      if (voption.IsValueSome)
      {
        Core.ExportError exportError = voption.Value;
        // Cancelling the linked source before returning signals every export that was given
        // linkedCts.Token. The error still goes back to the caller, so a failure is both reported
        // and spreads as cancellation.
        linkedCts.Cancel();
        result1 = FSharpValueOption<Core.ExportError>.NewValueSome(exportError);
      }
      else
        result1 = FSharpValueOption<Core.ExportError>.ValueNone;
      return result1;
    }
  }

  /// <summary>
  /// Holds everything needed to export one period's workbook. The constructor sets each field, and
  /// Invoke only reads them.
  /// </summary>
  [Serializable]
  internal sealed class ExportPeriodWorkbookStep : FSharpFunc<Unit, FSharpValueOption<Core.ExportError>>
  {
    public Dispatcher dispatcher;
    public FSharpFunc<int, Unit> reportProgressPercent;
    public PartitionedDataset partitioned;
    public ScheduleInputsOutputsCache inputsOutputsCache;
    public DpiScale dpiScale;
    public Core.ReportData reportData;
    public bool enableMacros;
    public bool includeIntermediateLPs;
    public FSharpValueOption<string> exportPrefix;
    public ExportMode mode;
    public double barScalar;
    /// <summary>
    /// Curried builder that takes workbook paths, an optional prefix, an int, the period data, two
    /// more ints, a list of (bool, shape) pairs and a worksheet. It is passed to
    /// exportPeriodWorkbook unchanged.
    /// </summary>
    public FSharpFunc<Core.WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<Core.PeriodData, FSharpFunc<int, FSharpFunc<int, FSharpFunc<List<ValueTuple<bool, ExcelShape>>, FSharpFunc<ExcelWorksheet, Unit>>>>>>>> buildPeriodTableOfContents;
    public Revisions.PrecomputedMetadata metadata;
    public byte[] plusIcon;
    public byte[] minusIcon;
    public byte[] periodSummaryTableLegend;
    public List<ReportUtils.PeriodRevisionInfo> revisionOutputs;
    /// <summary>
    /// Shared across steps and passed with a and b to reportPartialProgress, which receives the
    /// step's index as its last argument.
    /// </summary>
    public Dictionary<int, double> percentCompleteByFuncIndex;
    public double a;
    public double b;
    public CancellationTokenSource linkedCts;
    public Core.WorkbookPaths workbookPaths;
    public Core.PeriodData period;

    [DebuggerNonUserCode]
    internal ExportPeriodWorkbookStep(Dispatcher dispatcher, FSharpFunc<int, Unit> reportProgressPercent, PartitionedDataset partitioned, ScheduleInputsOutputsCache inputsOutputsCache, DpiScale dpiScale, Core.ReportData reportData, bool enableMacros, bool includeIntermediateLPs, FSharpValueOption<string> exportPrefix, ExportMode mode, double barScalar, FSharpFunc<Core.WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<Core.PeriodData, FSharpFunc<int, FSharpFunc<int, FSharpFunc<List<ValueTuple<bool, ExcelShape>>, FSharpFunc<ExcelWorksheet, Unit>>>>>>>> buildPeriodTableOfContents, Revisions.PrecomputedMetadata metadata, byte[] plusIcon, byte[] minusIcon, byte[] periodSummaryTableLegend, List<ReportUtils.PeriodRevisionInfo> revisionOutputs, Dictionary<int, double> percentCompleteByFuncIndex, double a, double b, CancellationTokenSource linkedCts, Core.WorkbookPaths workbookPaths, Core.PeriodData period)
    {
      this.dispatcher = dispatcher;
      this.reportProgressPercent = reportProgressPercent;
      this.partitioned = partitioned;
      this.inputsOutputsCache = inputsOutputsCache;
      this.dpiScale = dpiScale;
      this.reportData = reportData;
      this.enableMacros = enableMacros;
      this.includeIntermediateLPs = includeIntermediateLPs;
      this.exportPrefix = exportPrefix;
      this.mode = mode;
      this.barScalar = barScalar;
      this.buildPeriodTableOfContents = buildPeriodTableOfContents;
      this.metadata = metadata;
      this.plusIcon = plusIcon;
      this.minusIcon = minusIcon;
      this.periodSummaryTableLegend = periodSummaryTableLegend;
      this.revisionOutputs = revisionOutputs;
      this.percentCompleteByFuncIndex = percentCompleteByFuncIndex;
      this.a = a;
      this.b = b;
      this.linkedCts = linkedCts;
      this.workbookPaths = workbookPaths;
      this.period = period;
    }

    public override FSharpValueOption<Core.ExportError> Invoke(Unit unitVar0)
    {
      // The progress callback is keyed by period.periodNumber, so each period step reports under
      // its own index.
      FSharpValueOption<Core.ExportError> result = exportPeriodWorkbook(dispatcher, partitioned, inputsOutputsCache,
        dpiScale, reportData, enableMacros, includeIntermediateLPs, exportPrefix, mode, barScalar,
        buildPeriodTableOfContents, metadata, plusIcon, minusIcon, periodSummaryTableLegend,
        revisionOutputs, linkedCts.Token, reportPartialProgress(reportProgressPercent, percentCompleteByFuncIndex, a, b,
          period.periodNumber), workbookPaths, period);
      FSharpValueOption<Core.ExportError> voption = result;
      FSharpValueOption<Core.ExportError> result1;
      if (voption.IsValueSome)
      {
        Core.ExportError exportError = voption.Value;
        // Same rule as the overview step: an error cancels the shared token source and is then
        // returned.
        linkedCts.Cancel();
        result1 = FSharpValueOption<Core.ExportError>.NewValueSome(exportError);
      }
      else
        result1 = FSharpValueOption<Core.ExportError>.ValueNone;
      return result1;
    }
  }

  /// <summary>
  /// Applies a step closure to unit and returns its result. It is stateless, so the single Instance
  /// is reused.
  /// </summary>
  [Serializable]
  internal sealed class RunExportStep : FSharpFunc<FSharpFunc<Unit, FSharpValueOption<Core.ExportError>>, FSharpValueOption<Core.ExportError>>
  {
    [DebuggerNonUserCode]
    internal RunExportStep()
    {
    }

    public override FSharpValueOption<Core.ExportError> Invoke(FSharpFunc<Unit, FSharpValueOption<Core.ExportError>> func)
    {
      // F# represents the unit value as null, so passing null is how a Unit argument is supplied
      // from C#.
      return func.Invoke(null);
    }

    internal static readonly RunExportStep Instance = new RunExportStep();
  }

  [Serializable]
  internal sealed class ExportErrorCode : FSharpFunc<Core.ExportError, int>
  {
    [DebuggerNonUserCode]
    internal ExportErrorCode()
    {
    }

    /// <summary>
    /// Maps the error's union tag to an integer code. Tag 2 gives 1, tag 3 gives 3, tags 4 and 5
    /// both give 2, and tag 6 gives 4. Every other tag, including 0 and 1, falls through to 0. For
    /// example, an error with tag 5 yields 2, the same as tag 4.
    /// </summary>
    public override int Invoke(Core.ExportError err)
    {
      switch (err.Tag)
      {
        case 2:
          return 1;
        case 3:
          return 3;
        case 4:
        case 5:
          return 2;
        case 6:
          return 4;
        default:
          return 0;
      }
    }

    internal static readonly ExportErrorCode Instance = new ExportErrorCode();
  }

  [Serializable]
  internal sealed class ToExportErrorOption : FSharpFunc<FSharpValueOption<Core.ExportError>, FSharpOption<Core.ExportError>>
  {
    [DebuggerNonUserCode]
    internal ToExportErrorOption()
    {
    }

    /// <summary>
    /// Converts a struct value option to an F# reference option: ValueSome e becomes Some e and
    /// ValueNone becomes None.
    /// </summary>
    public override FSharpOption<Core.ExportError> Invoke(FSharpValueOption<Core.ExportError> _arg1)
    {
      return UtilFs.ValueOption.toOption<Core.ExportError>(_arg1);
    }

    internal static readonly ToExportErrorOption Instance = new ToExportErrorOption();
  }
}
