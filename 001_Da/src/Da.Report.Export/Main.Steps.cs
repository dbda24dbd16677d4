/*
 * Adapts the curried worksheet exporter returned by Main.exportPeriodAsExcelWorksheet into a
 * function whose two stream parameters are typed as MemoryStream instead of Stream, and adds
 * helpers used during export. CancellationArgClosure captures the dispatcher, dataset, cache, DPI
 * scale, report data and flag, and calls the exporter once it receives a CancellationToken. Each
 * later wrapper then takes the next argument (paths, optional prefix, int, bool, tile stack, then
 * the streams), applies its stored function, and wraps the result in the next link of the chain.
 * IsSharingViolation classifies exceptions, DirectoryWorkbookPaths builds workbook paths with or
 * without a directory, and ReportSubProgress and ExportOverviewWorkbookStep hold the state for
 * progress reporting and the overview export step.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using OfficeOpenXml;
using Da;
using Da.Views;

namespace Da.Report.Export;

using ComputeTileGeometryArgs = Da.Views.GanttControlGeometry.ComputeTileGeometryArgs;
using ExportError = Core.ExportError;
using PartitionedDataset = DelayCalculation.PartitionedDataset;
using PeriodData = Core.PeriodData;
using PeriodRevisionInfo = ReportUtils.PeriodRevisionInfo;
using ReportData = Core.ReportData;
using ScheduleInputsOutputsCache = DelayCalculation.ScheduleInputsOutputsCache;
using WorkbookPathType = Core.WorkbookPathType;
using WorkbookPaths = Core.WorkbookPaths;

public static partial class Main
{
    internal sealed partial class PlusIconArgClosure : global::Microsoft.FSharp.Core.FSharpFunc<MemoryStream, FSharpFunc<MemoryStream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>
    {
        /// <summary>
        /// Passes the first MemoryStream to clo6, which expects a Stream; this needs no conversion
        /// because MemoryStream derives from Stream. The remaining function is wrapped in
        /// MinusIconArgClosure, so the next stream parameter is also exposed as MemoryStream.
        /// </summary>
        public override FSharpFunc<MemoryStream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>> Invoke(MemoryStream arg60)
        {
            FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>> clo7 = this.clo6.Invoke(arg60);
            return new Main.MinusIconArgClosure(clo7);
        }
    }

    /// <summary>
    /// Holds the exporter after the paths, prefix, int and bool arguments have been applied.
    /// Wrappers like this are required because FSharpFunc is a class, and C# variance applies only
    /// to interfaces and delegates. A function over Stream therefore cannot be used directly where
    /// a function over MemoryStream is required.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TileStackArgClosure : global::Microsoft.FSharp.Core.FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<MemoryStream, FSharpFunc<MemoryStream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>
    {
        /// <summary>
        /// The partially applied exporter. It is invoked on every call to Invoke, so one wrapper
        /// can be reused with different tile stacks.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>> clo5;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TileStackArgClosure(FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>> clo5)
        {
            this.clo5 = clo5;
        }

        /// <summary>
        /// Applies the tile geometry stack unchanged, then hands the result to PlusIconArgClosure,
        /// which narrows the two stream arguments that follow.
        /// </summary>
        public override FSharpFunc<MemoryStream, FSharpFunc<MemoryStream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>> Invoke(Stack<ComputeTileGeometryArgs> arg50)
        {
            FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>> clo7 = this.clo5.Invoke(arg50);
            return new Main.PlusIconArgClosure(clo7);
        }
    }

    /// <summary>
    /// Takes the bool argument of the chain. Like every wrapper here, it adds no logic beyond
    /// re-exposing the downstream stream parameters as MemoryStream.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IncludeFlagArgClosure : global::Microsoft.FSharp.Core.FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<MemoryStream, FSharpFunc<MemoryStream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>> clo4;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal IncludeFlagArgClosure(FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>> clo4)
        {
            this.clo4 = clo4;
        }

        /// <summary>
        /// The flag is passed through as is, and the returned TileStackArgClosure expects the
        /// Stack&lt;ComputeTileGeometryArgs&gt; next.
        /// </summary>
        public override FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<MemoryStream, FSharpFunc<MemoryStream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>> Invoke(bool arg40)
        {
            FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>> clo5 = this.clo4.Invoke(arg40);
            return new Main.TileStackArgClosure(clo5);
        }
    }

    /// <summary>
    /// Link of the chain that takes the int argument, which follows the optional string prefix and
    /// precedes the bool.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IntArgClosure : global::Microsoft.FSharp.Core.FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<MemoryStream, FSharpFunc<MemoryStream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>> clo3;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal IntArgClosure(FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>> clo3)
        {
            this.clo3 = clo3;
        }

        /// <summary>
        /// Forwards the int to clo3 without range checks, so any bounds rules are left to the
        /// wrapped function.
        /// </summary>
        public override FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<MemoryStream, FSharpFunc<MemoryStream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>> Invoke(int arg30)
        {
            FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>> clo4 = this.clo3.Invoke(arg30);
            return new Main.IncludeFlagArgClosure(clo4);
        }
    }

    /// <summary>
    /// Takes the optional prefix as an FSharpValueOption. ValueNone is a struct value rather than
    /// null, and the wrapped function decides what an absent prefix means.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PrefixArgClosure : global::Microsoft.FSharp.Core.FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<MemoryStream, FSharpFunc<MemoryStream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>>> clo2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PrefixArgClosure(FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>>> clo2)
        {
            this.clo2 = clo2;
        }

        public override FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<MemoryStream, FSharpFunc<MemoryStream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>> Invoke(FSharpValueOption<string> arg20)
        {
            FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>> clo3 = this.clo2.Invoke(arg20);
            return new Main.IntArgClosure(clo3);
        }
    }

    /// <summary>
    /// Takes the WorkbookPaths that the exporter uses to resolve file locations, and keeps the rest
    /// of the chain narrowed to MemoryStream.
    /// </summary>
    [global::System.Serializable]
    internal sealed class WorkbookPathsArgClosure : global::Microsoft.FSharp.Core.FSharpFunc<WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<MemoryStream, FSharpFunc<MemoryStream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>>>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>>>> clo1;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal WorkbookPathsArgClosure(FSharpFunc<WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>>>> clo1)
        {
            this.clo1 = clo1;
        }

        /// <summary>
        /// The WorkbookPaths instance is forwarded unchanged. Its GetPeriodPath and related methods
        /// are called by the wrapped function, not here.
        /// </summary>
        public override FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<MemoryStream, FSharpFunc<MemoryStream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>>> Invoke(WorkbookPaths arg10)
        {
            FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>>> clo2 = this.clo1.Invoke(arg10);
            return new Main.PrefixArgClosure(clo2);
        }
    }

    /// <summary>
    /// Start of the chain and the only wrapper that holds export state. The six captured values are
    /// fixed at construction, and every Invoke with a different CancellationToken builds a fresh
    /// exporter over the same state.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CancellationArgClosure : global::Microsoft.FSharp.Core.FSharpFunc<CancellationToken, FSharpFunc<WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<MemoryStream, FSharpFunc<MemoryStream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>>>>>
    {
        public global::System.Windows.Threading.Dispatcher dispatcher;

        public PartitionedDataset partitioned;

        public ScheduleInputsOutputsCache inputsOutputsCache;

        /// <summary>
        /// DpiScale is a struct, so this field holds its own copy, taken when the closure is
        /// constructed.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Windows.DpiScale dpiScale;

        public ReportData reportData;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool includeIntermediateLPs;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CancellationArgClosure(global::System.Windows.Threading.Dispatcher dispatcher, PartitionedDataset partitioned, ScheduleInputsOutputsCache inputsOutputsCache, global::System.Windows.DpiScale dpiScale, ReportData reportData, bool includeIntermediateLPs)
        {
            this.dispatcher = dispatcher;
            this.partitioned = partitioned;
            this.inputsOutputsCache = inputsOutputsCache;
            this.dpiScale = dpiScale;
            this.reportData = reportData;
            this.includeIntermediateLPs = includeIntermediateLPs;
        }

        public override FSharpFunc<WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<MemoryStream, FSharpFunc<MemoryStream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>>>> Invoke(CancellationToken arg00)
        {
            // Calls exportPeriodAsExcelWorksheet with the captured values in constructor order,
            // followed by the token. The token is therefore bound at this first step and cannot be
            // replaced by any later argument.
            FSharpFunc<WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>>>> clo1 = Main.exportPeriodAsExcelWorksheet(this.dispatcher, this.partitioned, this.inputsOutputsCache, this.dpiScale, this.reportData, this.includeIntermediateLPs, arg00);
            return new Main.WorkbookPathsArgClosure(clo1);
        }
    }

    /// <summary>
    /// Exception predicate with no fields, so the single shared Instance below serves all callers.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IsSharingViolation : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, bool>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal IsSharingViolation()
        {
        }

        public override bool Invoke(global::System.Exception exn)
        {
            // Any exception that is not an IOException, including a null argument, falls through
            // to the final return false.
            global::System.IO.IOException ioException = exn as global::System.IO.IOException;
            if (ioException != null)
            {
                // HResult packs facility and code bits. Masking with 65535 (0xFFFF) keeps the low
                // 16 bits: for example, 0x80070020 gives 0x20 = 32, the Win32 sharing-violation
                // code, and returns true, while 0x80070005 gives 5 and returns false.
                int errorCode = (ioException.HResult & 65535);
                bool result;
                switch (errorCode)
                {
                    case 32:
                        result = true;
                        break;
                    default:
                        result = false;
                        break;
                }
                return result;
            }
            return false;
        }

        /// <summary>
        /// Created once when the type is initialised. Because the class has no state, reusing it is
        /// equivalent to constructing a new one.
        /// </summary>
        internal static readonly Main.IsSharingViolation Instance = new Main.IsSharingViolation();
    }

    [global::System.Serializable]
    internal sealed partial class ReportSubProgress : global::Microsoft.FSharp.Core.FSharpFunc<int, Unit>
    {
        /// <summary>
        /// Outer progress callback that takes a whole-number percentage.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<int, Unit> reportProgressPercent;

        /// <summary>
        /// Dictionary keyed by function index. ExportOverviewWorkbookStep carries a dictionary of
        /// the same type, so several steps can be given one shared instance.
        /// </summary>
        public global::System.Collections.Generic.Dictionary<int, double> percentCompleteByFuncIndex;

        public double a;

        public double b;

        /// <summary>
        /// Key of this sub-step in percentCompleteByFuncIndex.
        /// </summary>
        public int index;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReportSubProgress(global::Microsoft.FSharp.Core.FSharpFunc<int, Unit> reportProgressPercent, global::System.Collections.Generic.Dictionary<int, double> percentCompleteByFuncIndex, double a, double b, int index)
        {
            this.reportProgressPercent = reportProgressPercent;
            this.percentCompleteByFuncIndex = percentCompleteByFuncIndex;
            this.a = a;
            this.b = b;
            this.index = index;
        }
    }

    /// <summary>
    /// Implements WorkbookPaths for one output directory. Each of the three getters returns either
    /// a bare file name (Tag 0) or that same name combined with directory, so both forms always end
    /// in the same file name.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DirectoryWorkbookPaths : WorkbookPaths
    {
        public bool enableMacros;

        public global::Microsoft.FSharp.Core.FSharpValueOption<string> exportPrefix;

        public string directory;

        string WorkbookPaths.GetOverviewPath(WorkbookPathType pathType)
        {
            // The name is built from exportPrefix and enableMacros by projectOverviewFileName.
            // With a non-zero tag and a directory of C:\Export, the result is Path.Combine applied
            // to C:\Export and that name.
            string path = pathType.Tag == 0 ? Main.projectOverviewFileName(this.exportPrefix, this.enableMacros) : global::System.IO.Path.Combine(this.directory, Main.projectOverviewFileName(this.exportPrefix, this.enableMacros));
            return path;
        }

        string WorkbookPaths.GetPeriodPath(WorkbookPathType pathType, PeriodData periodData)
        {
            // Same pattern as the overview path, except that the name also depends on periodData
            // through getPeriodFileName.
            string path = pathType.Tag == 0 ? Main.getPeriodFileName(this.exportPrefix, this.enableMacros, periodData) : global::System.IO.Path.Combine(this.directory, Main.getPeriodFileName(this.exportPrefix, this.enableMacros, periodData));
            return path;
        }

        string WorkbookPaths.GetProgressTablesLegendPath(WorkbookPathType pathType)
        {
            // Uses a fixed .xlsx name that ignores both exportPrefix and enableMacros. For
            // example, a non-zero tag with directory C:\Export returns C:\Export\Progress Tables
            // Legend.xlsx.
            string path = pathType.Tag == 0 ? "Progress Tables Legend.xlsx" : global::System.IO.Path.Combine(this.directory, "Progress Tables Legend.xlsx");
            return path;
        }
    }

    [global::System.Serializable]
    internal sealed partial class ExportOverviewWorkbookStep : FSharpFunc<Unit, FSharpValueOption<ExportError>>
    {
        /// <summary>
        /// State captured for the overview export step, a function from Unit to an optional
        /// ExportError.
        /// </summary>
        public global::System.Windows.Threading.Dispatcher dispatcher;
        public FSharpFunc<int, Unit> reportProgressPercent;
        public PartitionedDataset partitioned;
        public ReportData reportData;
        /// <summary>
        /// Stored as given, with no range check at construction.
        /// </summary>
        public int maxLongestPathFragments;
        public bool enableMacros;
        public bool includeProjectOverviewRevisions;
        public bool includeProjectOverviewLPs;
        public FSharpValueOption<string> exportPrefix;
        /// <summary>
        /// Export mode captured at construction.
        /// </summary>
        public ExportMode mode;
        public List<PeriodRevisionInfo> revisionOutputs;
        /// <summary>
        /// Same dictionary type as in ReportSubProgress. Passing one shared instance lets progress
        /// from several steps be kept under separate function indices.
        /// </summary>
        public Dictionary<int, double> percentCompleteByFuncIndex;
        public double a;
        public double b;
        /// <summary>
        /// The step holds the CancellationTokenSource itself rather than only a token.
        /// </summary>
        public CancellationTokenSource linkedCts;
        /// <summary>
        /// Path builder for the overview workbook. DirectoryWorkbookPaths is one implementation
        /// that can be supplied here.
        /// </summary>
        public WorkbookPaths workbookPaths;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ExportOverviewWorkbookStep(
            global::System.Windows.Threading.Dispatcher dispatcher,
            FSharpFunc<int, Unit> reportProgressPercent,
            PartitionedDataset partitioned,
            ReportData reportData,
            int maxLongestPathFragments,
            bool enableMacros,
            bool includeProjectOverviewRevisions,
            bool includeProjectOverviewLPs,
            FSharpValueOption<string> exportPrefix,
            ExportMode mode,
            List<PeriodRevisionInfo> revisionOutputs,
            Dictionary<int, double> percentCompleteByFuncIndex,
            double a,
            double b,
            CancellationTokenSource linkedCts,
            WorkbookPaths workbookPaths)
        {
            // The constructor only stores its sixteen arguments in fields of the same names, with
            // no checks or copying of the list or dictionary.
            this.dispatcher = dispatcher;
            this.reportProgressPercent = reportProgressPercent;
            this.partitioned = partitioned;
            this.reportData = reportData;
            this.maxLongestPathFragments = maxLongestPathFragments;
            this.enableMacros = enableMacros;
            this.includeProjectOverviewRevisions = includeProjectOverviewRevisions;
            this.includeProjectOverviewLPs = includeProjectOverviewLPs;
            this.exportPrefix = exportPrefix;
            this.mode = mode;
            this.revisionOutputs = revisionOutputs;
            this.percentCompleteByFuncIndex = percentCompleteByFuncIndex;
            this.a = a;
            this.b = b;
            this.linkedCts = linkedCts;
            this.workbookPaths = workbookPaths;
        }
    }
}
