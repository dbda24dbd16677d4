using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Da.Shared;
using Da.Views;
using static Da.Views.GanttControlGeometry;
using Microsoft.FSharp.Core;
using Color = System.Windows.Media.Color;
using OfficeOpenXml;

namespace Da.Report.Export
{
    public static partial class Main
    {
        internal sealed partial class avz
        {
            public avz(double barScalar, int progressDelay, int progressRecovery, MemoryStream stream)
            {
                this.barScalar = barScalar;
                this.progressDelay = progressDelay;
                this.progressRecovery = progressRecovery;
                this.stream = stream;
            }

            internal global::Microsoft.FSharp.Core.Unit Invoke()
            {
                PushPullSummary pushPullSummary = 
                   new PushPullSummary((double)this.progressDelay, 
                   (double)Math.Abs(this.progressRecovery), 
                   (double)(this.progressDelay + this.progressRecovery), 
                   Helpers.getDaysString(Math.Abs(this.progressDelay + this.progressRecovery)));
                PushPullSummaryGauge gauge = 
                    new PushPullSummaryGauge
                    {
                       PushPullSummary = new global::System.Nullable<PushPullSummary>(pushPullSummary),
                       BarScalar = this.barScalar,
                       Width = 100,
                       ScaleStroke = Color.FromRgb(227, 223, 205),
                       Foreground = Brushes.Black,
                       SnapsToDevicePixels = true
                    };
                // Measure the control's desired size
                gauge.Measure(new Size(100, double.PositiveInfinity));
                Rect rect = new Rect(new Size((double)100, gauge.DesiredSize.Height));
                // Arrange the control with a specific size
                gauge.Arrange(rect);
                gauge.UpdateLayout();
                RenderTargetBitmap bitmap = 
                    new RenderTargetBitmap(100, 
                    (int)Math.Ceiling(gauge.ActualHeight), 96.0, 96.0, PixelFormats.Pbgra32);
                bitmap.Render(gauge);
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                encoder.Save(this.stream);
                return null;
            }
        }

        [Serializable]
        internal sealed class awa : OptimizedClosures.FSharpFunc<Core.WorkbookPaths, FSharpValueOption<string>, Stream, Core.PeriodData, Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Dispatcher dispatcher;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public DelayCalculation.PartitionedDataset partitioned;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Core.ReportData reportData;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool enableMacros;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ExportMode mode;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public double barScalar;

            public CancellationToken token;

            [DebuggerNonUserCode]
            internal awa(Dispatcher dispatcher, DelayCalculation.PartitionedDataset partitioned, DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache, Core.ReportData reportData, bool enableMacros, ExportMode mode, double barScalar, CancellationToken token)
            {
                this.dispatcher = dispatcher;
                this.partitioned = partitioned;
                this.inputsOutputsCache = inputsOutputsCache;
                this.reportData = reportData;
                this.enableMacros = enableMacros;
                this.mode = mode;
                this.barScalar = barScalar;
                this.token = token;
            }

            [DebuggerNonUserCode]
            public override FSharpFunc<ExcelWorksheet, Unit> Invoke(Core.WorkbookPaths workbookPaths, FSharpValueOption<string> firstRevTableLabel, Stream periodSummaryTableLegend, Core.PeriodData period, Revisions.PrecomputedMetadata metadata)
            {
                return new awb(dispatcher, partitioned, inputsOutputsCache, reportData, enableMacros, mode, barScalar, token, this, workbookPaths, firstRevTableLabel, periodSummaryTableLegend, period, metadata);
            }
        }

        [Serializable]
        internal sealed class awb : FSharpFunc<ExcelWorksheet, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Dispatcher dispatcher;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public DelayCalculation.PartitionedDataset partitioned;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Core.ReportData reportData;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool enableMacros;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ExportMode mode;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public double barScalar;

            public CancellationToken token;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public awa parent;

            public Core.WorkbookPaths workbookPaths;

            public FSharpValueOption<string> firstRevTableLabel;

            public Stream periodSummaryTableLegend;

            public Core.PeriodData period;

            public Revisions.PrecomputedMetadata metadata;

            [DebuggerNonUserCode]
            internal awb(Dispatcher dispatcher, DelayCalculation.PartitionedDataset partitioned, DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache, Core.ReportData reportData, bool enableMacros, ExportMode mode, double barScalar, CancellationToken token, awa parent, Core.WorkbookPaths workbookPaths, FSharpValueOption<string> firstRevTableLabel, Stream periodSummaryTableLegend, Core.PeriodData period, Revisions.PrecomputedMetadata metadata)
            {
                this.dispatcher = dispatcher;
                this.partitioned = partitioned;
                this.inputsOutputsCache = inputsOutputsCache;
                this.reportData = reportData;
                this.enableMacros = enableMacros;
                this.mode = mode;
                this.barScalar = barScalar;
                this.token = token;
                this.parent = parent;
                this.workbookPaths = workbookPaths;
                this.firstRevTableLabel = firstRevTableLabel;
                this.periodSummaryTableLegend = periodSummaryTableLegend;
                this.period = period;
                this.metadata = metadata;
            }

            public override Unit Invoke(ExcelWorksheet ws)
            {
                awa closure = parent;
                Core.WorkbookPaths inputWorkbookPath = workbookPaths;
                FSharpValueOption<string> firstRevTableLabel = this.firstRevTableLabel;
                Stream periodSummaryTableLegend = this.periodSummaryTableLegend;
                Core.PeriodData period = this.period;
                Revisions.PrecomputedMetadata metadata = this.metadata;
                eaf(closure.dispatcher, closure.partitioned, closure.inputsOutputsCache, closure.reportData, closure.enableMacros, closure.mode, closure.barScalar, closure.token, true, 
                    inputWorkbookPath, firstRevTableLabel, periodSummaryTableLegend, period, metadata,ws);
                return null;
            }
        }

        [Serializable]
        internal sealed class awc : OptimizedClosures.FSharpFunc<Core.WorkbookPaths, FSharpValueOption<string>, Stream, Core.PeriodData, Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Dispatcher dispatcher;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public DelayCalculation.PartitionedDataset partitioned;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Core.ReportData reportData;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool enableMacros;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ExportMode mode;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public double barScalar;

            public CancellationToken token;

            [DebuggerNonUserCode]
            internal awc(Dispatcher dispatcher, DelayCalculation.PartitionedDataset partitioned, DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache, Core.ReportData reportData, bool enableMacros, ExportMode mode, double barScalar, CancellationToken token)
            {
                this.dispatcher = dispatcher;
                this.partitioned = partitioned;
                this.inputsOutputsCache = inputsOutputsCache;
                this.reportData = reportData;
                this.enableMacros = enableMacros;
                this.mode = mode;
                this.barScalar = barScalar;
                this.token = token;
            }

            [DebuggerNonUserCode]
            public override FSharpFunc<ExcelWorksheet, Unit> Invoke(Core.WorkbookPaths workbookPaths, FSharpValueOption<string> firstRevTableLabel, Stream periodSummaryTableLegend, Core.PeriodData period, Revisions.PrecomputedMetadata metadata)
            {
                return new awd(dispatcher, partitioned, inputsOutputsCache, reportData, enableMacros, mode, barScalar, token, this, workbookPaths, firstRevTableLabel, periodSummaryTableLegend, period, metadata);
            }
        }

        [Serializable]
        internal sealed class awd : FSharpFunc<ExcelWorksheet, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Dispatcher dispatcher;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public DelayCalculation.PartitionedDataset partitioned;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Core.ReportData reportData;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool enableMacros;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ExportMode mode;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public double barScalar;

            public CancellationToken token;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public awc parent;

            public Core.WorkbookPaths workbookPaths;

            public FSharpValueOption<string> firstRevTableLabel;

            public Stream periodSummaryTableLegend;

            public Core.PeriodData period;

            public Revisions.PrecomputedMetadata metadata;

            [DebuggerNonUserCode]
            internal awd(Dispatcher dispatcher, DelayCalculation.PartitionedDataset partitioned, DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache, Core.ReportData reportData, bool enableMacros, ExportMode mode, double barScalar, CancellationToken token, awc parent, Core.WorkbookPaths workbookPaths, FSharpValueOption<string> firstRevTableLabel, Stream periodSummaryTableLegend, Core.PeriodData period, Revisions.PrecomputedMetadata metadata)
            {
                this.dispatcher = dispatcher;
                this.partitioned = partitioned;
                this.inputsOutputsCache = inputsOutputsCache;
                this.reportData = reportData;
                this.enableMacros = enableMacros;
                this.mode = mode;
                this.barScalar = barScalar;
                this.token = token;
                this.parent = parent;
                this.workbookPaths = workbookPaths;
                this.firstRevTableLabel = firstRevTableLabel;
                this.periodSummaryTableLegend = periodSummaryTableLegend;
                this.period = period;
                this.metadata = metadata;
            }

            public override Unit Invoke(ExcelWorksheet ws)
            {
                awc closure = parent;
                Core.WorkbookPaths inputWorkbookPath = workbookPaths;
                FSharpValueOption<string> firstRevTableLabel = this.firstRevTableLabel;
                Stream periodSummaryTableLegend = this.periodSummaryTableLegend;
                Core.PeriodData period = this.period;
                Revisions.PrecomputedMetadata metadata = this.metadata;
                eaf(closure.dispatcher, closure.partitioned, closure.inputsOutputsCache, closure.reportData, closure.enableMacros, closure.mode, closure.barScalar, closure.token, false, 
                    inputWorkbookPath, firstRevTableLabel, periodSummaryTableLegend, period, metadata,ws);
                return null;
            }
        }
        [Serializable]
        internal sealed class awe : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            internal static readonly awe ebq = new awe();

            [DebuggerNonUserCode]
            internal awe()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        [Serializable]
        internal sealed class awf : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            internal static readonly awf ebr = new awf();

            [DebuggerNonUserCode]
            internal awf()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        [Serializable]
        internal sealed class awg : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            internal static readonly awg ebs = new awg();

            [DebuggerNonUserCode]
            internal awg()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        [Serializable]
        internal sealed class awh : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            internal static readonly awh ebt = new awh();

            [DebuggerNonUserCode]
            internal awh()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        [Serializable]
        internal sealed class awi : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            internal static readonly awi ebu = new awi();

            [DebuggerNonUserCode]
            internal awi()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        [Serializable]
        internal sealed class awj : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            internal static readonly awj ebv = new awj();

            [DebuggerNonUserCode]
            internal awj()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        [Serializable]
        internal sealed class awk : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            internal static readonly awk ebw = new awk();

            [DebuggerNonUserCode]
            internal awk()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        [Serializable]
        internal sealed class awl : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            internal static readonly awl ebx = new awl();

            [DebuggerNonUserCode]
            internal awl()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        [Serializable]
        internal sealed class awm : FSharpFunc<Simulation.SimulationEvent, bool>
        {
            internal static readonly awm eby = new awm();

            [DebuggerNonUserCode]
            internal awm()
            {
            }

            public override bool Invoke(Simulation.SimulationEvent simEvent)
            {
                switch (simEvent.detail.Tag)
                {
                    default:
                        return false;
                    case 3:
                        return true;
                }
            }
        }

        [Serializable]
        internal sealed class awn : OptimizedClosures.FSharpFunc<int, global::System.ValueTuple<Core.DrivingPathInfo, ComputeTileGeometryArgs>, 
            global::System.ValueTuple<FSharpValueOption<List<global::System.ValueTuple<MemoryStream, int>>>, ComputeTileGeometryArgs>>
        {
            public DelayCalculation.PartitionedDataset partitioned;

            public DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache;

            public DpiScale dpiScale;

            public CancellationToken token;

            public DateTime baseDate;

            public Simulation.DiffSimulation simulation;

            public Dictionary<int, int>[] pathActIndexLookups;

            public List<int>[] actYCoordinateLookups;

            public LaneShadingProfile[] laneShadingProfiles;

            public Matrix ISToRS;

            public Matrix RSToIS;

            [DebuggerNonUserCode]
            internal awn(DelayCalculation.PartitionedDataset partitioned, DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache, DpiScale dpiScale, CancellationToken token, DateTime baseDate, Simulation.DiffSimulation simulation, Dictionary<int, int>[] pathActIndexLookups, List<int>[] actYCoordinateLookups, LaneShadingProfile[] laneShadingProfiles, Matrix ISToRS, Matrix RSToIS)
            {
                this.partitioned = partitioned;
                this.inputsOutputsCache = inputsOutputsCache;
                this.dpiScale = dpiScale;
                this.token = token;
                this.baseDate = baseDate;
                this.simulation = simulation;
                this.pathActIndexLookups = pathActIndexLookups;
                this.actYCoordinateLookups = actYCoordinateLookups;
                this.laneShadingProfiles = laneShadingProfiles;
                this.ISToRS = ISToRS;
                this.RSToIS = RSToIS;
            }

            public override global::System.ValueTuple<FSharpValueOption<List<global::System.ValueTuple<MemoryStream, int>>>, ComputeTileGeometryArgs> 
                Invoke(int idx, global::System.ValueTuple<Core.DrivingPathInfo, ComputeTileGeometryArgs> _arg1)
            {
                Core.DrivingPathInfo path = _arg1.Item1;
                ComputeTileGeometryArgs tileCgArgs = _arg1.Item2;
                this.token.ThrowIfCancellationRequested();
                if (path.Activities.Length == 0)
                {
                    return
                        new global::System.ValueTuple<FSharpValueOption<List<global::System.ValueTuple<MemoryStream, int>>>, ComputeTileGeometryArgs>
                        (FSharpValueOption<List<global::System.ValueTuple<MemoryStream, int>>>.ValueNone, tileCgArgs);
                }
                return eao(this.partitioned, this.inputsOutputsCache, this.dpiScale, this.baseDate, this.simulation, this.pathActIndexLookups, 
                    this.actYCoordinateLookups, this.laneShadingProfiles, this.ISToRS, this.RSToIS, idx, path, tileCgArgs, null);
            }
        }

        [Serializable]
        internal sealed class awo : FSharpFunc<Core.DrivingPathInfo, global::System.ValueTuple<Core.DrivingPathInfo, ComputeTileGeometryArgs>>
        {
            public Stack<ComputeTileGeometryArgs> computeTileGeometryArgsPool;

            [DebuggerNonUserCode]
            internal awo(Stack<ComputeTileGeometryArgs> computeTileGeometryArgsPool)
            {
                this.computeTileGeometryArgsPool = computeTileGeometryArgsPool;
            }

            public override global::System.ValueTuple<Core.DrivingPathInfo, ComputeTileGeometryArgs> Invoke(Core.DrivingPathInfo info)
            {
                Core.DrivingPathInfo item = info;
                ComputeTileGeometryArgs item2 = ((this.computeTileGeometryArgsPool.Count == 0) ? new ComputeTileGeometryArgs() : this.computeTileGeometryArgsPool.Pop());
                return new global::System.ValueTuple<Core.DrivingPathInfo, ComputeTileGeometryArgs>(item, item2);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class awp
        {
            public TimescaleRange timescaleRange;

            public MemoryStream stream;

            public awp(TimescaleRange timescaleRange, MemoryStream stream)
            {
                this.timescaleRange = timescaleRange;
                this.stream = stream;
            }

            internal global::Microsoft.FSharp.Core.Unit Invoke()
            {
                TimescaleControl timescale = 
                    new TimescaleControl
                    {
                        Range = this.timescaleRange,
                        RangeStartOffset = 0.0,
                        RangeFinishOffset = 0.0,
                        InvertRows = false,
                        PrimaryRowHeightFraction = 0.5,
                        Margin = new 
                        global::System.Windows.Thickness(0.0, 0.0, 0.0, 0.0)
                    };
                // Measure the control's desired size
                timescale.Measure(new Size((double)330, double.PositiveInfinity));
                Rect rect = new Rect(new Size((double)330, timescale.DesiredSize.Height));
                // Arrange the control with a specific size
                timescale.Arrange(rect);
                timescale.UpdateLayout();
                RenderTargetBitmap bitmap = 
                    new RenderTargetBitmap(330, 
                    (int)Math.Ceiling(timescale.ActualHeight), 96.0, 96.0, PixelFormats.Pbgra32);
                bitmap.Render(timescale);
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                encoder.Save(this.stream);
                return null;
            }
        }
    }
}
