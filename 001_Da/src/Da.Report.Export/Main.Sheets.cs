/*
 * Turns WPF controls into PNG images and supplies the small function objects used to write Excel
 * worksheets and render driving-path tiles. RenderProgressGauge and RenderTimescale each build a
 * control, measure it with unbounded height, arrange it, render it to a 96 DPI bitmap and encode
 * it as PNG into a caller-supplied MemoryStream. The two sheet-writer factories take five
 * per-sheet arguments and return a one-argument worksheet function. That function forwards
 * everything to writeProgressOrRevisionsSheet, with true for the progress-impacts sheet and false
 * for the revisions sheet. TryRenderPathTile and PairPathWithPooledTileArgs work on (path,
 * tile-args) pairs, taking tile arguments from a shared stack pool and skipping paths with no
 * activities.
 */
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
        internal sealed partial class RenderProgressGauge
        {
            /// <summary>
            /// Stores the gauge inputs and the target stream; nothing is rendered until Invoke
            /// runs.
            /// </summary>
            public RenderProgressGauge(double barScalar, int progressDelay, int progressRecovery, MemoryStream stream)
            {
                this.barScalar = barScalar;
                this.progressDelay = progressDelay;
                this.progressRecovery = progressRecovery;
                this.stream = stream;
            }

            /// <summary>
            /// Returns null, the F# unit value, so callers that treat this as a unit-returning
            /// function get no result. It creates a WPF control, so it must run on an STA thread
            /// like any WPF element construction.
            /// </summary>
            internal global::Microsoft.FSharp.Core.Unit Invoke()
            {
                // The summary takes the signed delay, the absolute recovery, the signed net total
                // and a days label for the absolute net. With progressDelay 5 and progressRecovery
                // -3, the arguments are 5, 3, 2 and getDaysString(2). With progressDelay 0 and
                // progressRecovery 0, they are 0, 0, 0 and getDaysString(0).
                PushPullSummary pushPullSummary = 
                   new PushPullSummary((double)this.progressDelay, 
                   (double)Math.Abs(this.progressRecovery), 
                   (double)(this.progressDelay + this.progressRecovery), 
                   Helpers.getDaysString(Math.Abs(this.progressDelay + this.progressRecovery)));
                // The width of 100 has to match the bitmap width of 100 below. If only one of them
                // changes, the image is either cropped or padded with transparent pixels.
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
                // Measuring against infinite height lets the gauge report its natural height, and
                // the arrange rectangle takes that height while keeping the fixed width.
                Rect rect = new Rect(new Size((double)100, gauge.DesiredSize.Height));
                // Arrange the control with a specific size
                gauge.Arrange(rect);
                // UpdateLayout completes the layout pass so that ActualHeight holds a settled
                // value before it sizes the bitmap.
                gauge.UpdateLayout();
                // Rounding the height up keeps the bottom edge from being cut off. A height of
                // 23.4 becomes a 24-pixel bitmap. At 96 DPI one device-independent unit equals one
                // pixel, so the control's sizes map directly to pixels.
                RenderTargetBitmap bitmap = 
                    new RenderTargetBitmap(100, 
                    (int)Math.Ceiling(gauge.ActualHeight), 96.0, 96.0, PixelFormats.Pbgra32);
                bitmap.Render(gauge);
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                // The PNG is written at the stream's current position. The stream is neither
                // rewound nor closed here, so the caller controls its position and its lifetime.
                encoder.Save(this.stream);
                return null;
            }
        }

        /// <summary>
        /// A curried sheet-writer factory. It captures eight export-wide values once and accepts
        /// the five per-sheet values in a single call through the optimized multi-argument
        /// FSharpFunc base.
        /// </summary>
        [Serializable]
        internal sealed class MakeProgressImpactsSheetWriter : OptimizedClosures.FSharpFunc<Core.WorkbookPaths, FSharpValueOption<string>, Stream, Core.PeriodData, Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>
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

            /// <summary>
            /// The scale factor passed through unchanged to writeProgressOrRevisionsSheet, the same
            /// named value that RenderProgressGauge gives its gauge.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public double barScalar;

            /// <summary>
            /// This cancellation token reaches the sheet writer through the worksheet function that
            /// Invoke creates.
            /// </summary>
            public CancellationToken token;

            [DebuggerNonUserCode]
            internal MakeProgressImpactsSheetWriter(Dispatcher dispatcher, DelayCalculation.PartitionedDataset partitioned, DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache, Core.ReportData reportData, bool enableMacros, ExportMode mode, double barScalar, CancellationToken token)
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

            /// <summary>
            /// Does not write anything yet. It returns a worksheet function bound to these
            /// arguments and to this factory as its parent, so the sheet is produced only when that
            /// function is applied to an ExcelWorksheet.
            /// </summary>
            [DebuggerNonUserCode]
            public override FSharpFunc<ExcelWorksheet, Unit> Invoke(Core.WorkbookPaths workbookPaths, FSharpValueOption<string> firstRevTableLabel, Stream periodSummaryTableLegend, Core.PeriodData period, Revisions.PrecomputedMetadata metadata)
            {
                // The captured values are copied into the child as well, but the child's Invoke
                // reads them from the parent reference passed here.
                return new WriteProgressImpactsSheet(dispatcher, partitioned, inputsOutputsCache, reportData, enableMacros, mode, barScalar, token, this, workbookPaths, firstRevTableLabel, periodSummaryTableLegend, period, metadata);
            }
        }

        /// <summary>
        /// The worksheet function that MakeProgressImpactsSheetWriter returns. Applying it to a
        /// worksheet writes the progress-impacts variant of the shared progress/revisions sheet.
        /// </summary>
        [Serializable]
        internal sealed class WriteProgressImpactsSheet : FSharpFunc<ExcelWorksheet, Unit>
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

            /// <summary>
            /// Invoke takes the eight export-wide values from this parent rather than from the
            /// same-named fields on this instance. Because these fields are public and mutable, a
            /// change made to the parent after construction is what the sheet writer sees.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public MakeProgressImpactsSheetWriter parent;

            public Core.WorkbookPaths workbookPaths;

            public FSharpValueOption<string> firstRevTableLabel;

            public Stream periodSummaryTableLegend;

            public Core.PeriodData period;

            public Revisions.PrecomputedMetadata metadata;

            [DebuggerNonUserCode]
            internal WriteProgressImpactsSheet(Dispatcher dispatcher, DelayCalculation.PartitionedDataset partitioned, DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache, Core.ReportData reportData, bool enableMacros, ExportMode mode, double barScalar, CancellationToken token, MakeProgressImpactsSheetWriter parent, Core.WorkbookPaths workbookPaths, FSharpValueOption<string> firstRevTableLabel, Stream periodSummaryTableLegend, Core.PeriodData period, Revisions.PrecomputedMetadata metadata)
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

            /// <summary>
            /// Copies the per-sheet fields into locals and makes one call, returning null as unit.
            /// Any exception from the sheet writer, including a cancellation raised by it, reaches
            /// the caller.
            /// </summary>
            public override Unit Invoke(ExcelWorksheet ws)
            {
                MakeProgressImpactsSheetWriter closure = parent;
                Core.WorkbookPaths inputWorkbookPath = workbookPaths;
                FSharpValueOption<string> firstRevTableLabel = this.firstRevTableLabel;
                Stream periodSummaryTableLegend = this.periodSummaryTableLegend;
                Core.PeriodData period = this.period;
                Revisions.PrecomputedMetadata metadata = this.metadata;
                // The literal true selects the progress-impacts form of
                // writeProgressOrRevisionsSheet. The arguments otherwise match those in
                // WriteRevisionsSheet, so this flag is the only thing that tells the two sheets
                // apart.
                writeProgressOrRevisionsSheet(closure.dispatcher, closure.partitioned, closure.inputsOutputsCache, closure.reportData, closure.enableMacros, closure.mode, closure.barScalar, closure.token, true, 
                    inputWorkbookPath, firstRevTableLabel, periodSummaryTableLegend, period, metadata,ws);
                return null;
            }
        }

        /// <summary>
        /// Has the same shape as MakeProgressImpactsSheetWriter. The only behavioural difference is
        /// that the worksheet function it returns passes false as the sheet-kind flag.
        /// </summary>
        [Serializable]
        internal sealed class MakeRevisionsSheetWriter : OptimizedClosures.FSharpFunc<Core.WorkbookPaths, FSharpValueOption<string>, Stream, Core.PeriodData, Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>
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
            internal MakeRevisionsSheetWriter(Dispatcher dispatcher, DelayCalculation.PartitionedDataset partitioned, DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache, Core.ReportData reportData, bool enableMacros, ExportMode mode, double barScalar, CancellationToken token)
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

            /// <summary>
            /// Binds the five per-sheet values to a new WriteRevisionsSheet and links that object
            /// back to this factory.
            /// </summary>
            [DebuggerNonUserCode]
            public override FSharpFunc<ExcelWorksheet, Unit> Invoke(Core.WorkbookPaths workbookPaths, FSharpValueOption<string> firstRevTableLabel, Stream periodSummaryTableLegend, Core.PeriodData period, Revisions.PrecomputedMetadata metadata)
            {
                return new WriteRevisionsSheet(dispatcher, partitioned, inputsOutputsCache, reportData, enableMacros, mode, barScalar, token, this, workbookPaths, firstRevTableLabel, periodSummaryTableLegend, period, metadata);
            }
        }

        /// <summary>
        /// The worksheet function for the revisions sheet. Like WriteProgressImpactsSheet, it reads
        /// the export-wide values through its parent.
        /// </summary>
        [Serializable]
        internal sealed class WriteRevisionsSheet : FSharpFunc<ExcelWorksheet, Unit>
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

            /// <summary>
            /// Invoke reads the shared values from this reference, not from this instance's own
            /// copies.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public MakeRevisionsSheetWriter parent;

            public Core.WorkbookPaths workbookPaths;

            public FSharpValueOption<string> firstRevTableLabel;

            public Stream periodSummaryTableLegend;

            public Core.PeriodData period;

            public Revisions.PrecomputedMetadata metadata;

            [DebuggerNonUserCode]
            internal WriteRevisionsSheet(Dispatcher dispatcher, DelayCalculation.PartitionedDataset partitioned, DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache, Core.ReportData reportData, bool enableMacros, ExportMode mode, double barScalar, CancellationToken token, MakeRevisionsSheetWriter parent, Core.WorkbookPaths workbookPaths, FSharpValueOption<string> firstRevTableLabel, Stream periodSummaryTableLegend, Core.PeriodData period, Revisions.PrecomputedMetadata metadata)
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
                MakeRevisionsSheetWriter closure = parent;
                Core.WorkbookPaths inputWorkbookPath = workbookPaths;
                FSharpValueOption<string> firstRevTableLabel = this.firstRevTableLabel;
                Stream periodSummaryTableLegend = this.periodSummaryTableLegend;
                Core.PeriodData period = this.period;
                Revisions.PrecomputedMetadata metadata = this.metadata;
                // The literal false selects the revisions form of writeProgressOrRevisionsSheet.
                // Swapping this flag with the one in WriteProgressImpactsSheet would swap the
                // contents of the two sheets.
                writeProgressOrRevisionsSheet(closure.dispatcher, closure.partitioned, closure.inputsOutputsCache, closure.reportData, closure.enableMacros, closure.mode, closure.barScalar, closure.token, false, 
                    inputWorkbookPath, firstRevTableLabel, periodSummaryTableLegend, period, metadata,ws);
                return null;
            }
        }
        /// <summary>
        /// This class and the seven that follow each map a DrivingPathActInfo to its actId and keep
        /// no state. Their names differ, but their behaviour is identical.
        /// </summary>
        [Serializable]
        internal sealed class FirstAfterActIdForAfterShared : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            /// <summary>
            /// With no state, a single shared instance serves every caller, so the selector is
            /// never allocated per use.
            /// </summary>
            internal static readonly FirstAfterActIdForAfterShared Instance = new FirstAfterActIdForAfterShared();

            [DebuggerNonUserCode]
            internal FirstAfterActIdForAfterShared()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        /// <summary>
        /// Like the other key selectors in this group, it returns the activity's actId without
        /// change.
        /// </summary>
        [Serializable]
        internal sealed class LastBeforeActIdForAfterShared : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            internal static readonly LastBeforeActIdForAfterShared Instance = new LastBeforeActIdForAfterShared();

            [DebuggerNonUserCode]
            internal LastBeforeActIdForAfterShared()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        /// <summary>
        /// Key selector that returns act.actId as it is.
        /// </summary>
        [Serializable]
        internal sealed class LastBeforeActIdForBeforeShared : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            internal static readonly LastBeforeActIdForBeforeShared Instance = new LastBeforeActIdForBeforeShared();

            [DebuggerNonUserCode]
            internal LastBeforeActIdForBeforeShared()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        /// <summary>
        /// Key selector that returns act.actId as it is.
        /// </summary>
        [Serializable]
        internal sealed class FirstAfterActIdForBeforeShared : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            internal static readonly FirstAfterActIdForBeforeShared Instance = new FirstAfterActIdForBeforeShared();

            [DebuggerNonUserCode]
            internal FirstAfterActIdForBeforeShared()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        /// <summary>
        /// Key selector that returns act.actId as it is.
        /// </summary>
        [Serializable]
        internal sealed class SecondToLastActIdForSecondToLastShared : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            internal static readonly SecondToLastActIdForSecondToLastShared Instance = new SecondToLastActIdForSecondToLastShared();

            [DebuggerNonUserCode]
            internal SecondToLastActIdForSecondToLastShared()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        /// <summary>
        /// Key selector that returns act.actId as it is.
        /// </summary>
        [Serializable]
        internal sealed class FirstActIdForSecondToLastShared : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            internal static readonly FirstActIdForSecondToLastShared Instance = new FirstActIdForSecondToLastShared();

            [DebuggerNonUserCode]
            internal FirstActIdForSecondToLastShared()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        /// <summary>
        /// Key selector that returns act.actId as it is.
        /// </summary>
        [Serializable]
        internal sealed class FirstActIdForFirstShared : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            internal static readonly FirstActIdForFirstShared Instance = new FirstActIdForFirstShared();

            [DebuggerNonUserCode]
            internal FirstActIdForFirstShared()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        /// <summary>
        /// Key selector that returns act.actId as it is, the last of the eight identical selectors.
        /// </summary>
        [Serializable]
        internal sealed class SecondToLastActIdForFirstShared : FSharpFunc<Core.DrivingPathActInfo, int>
        {
            internal static readonly SecondToLastActIdForFirstShared Instance = new SecondToLastActIdForFirstShared();

            [DebuggerNonUserCode]
            internal SecondToLastActIdForFirstShared()
            {
            }

            public override int Invoke(Core.DrivingPathActInfo act)
            {
                return act.actId;
            }
        }

        /// <summary>
        /// A stateless predicate over simulation events, kept as one shared instance.
        /// </summary>
        [Serializable]
        internal sealed class IsIntervalEvent : FSharpFunc<Simulation.SimulationEvent, bool>
        {
            internal static readonly IsIntervalEvent Instance = new IsIntervalEvent();

            [DebuggerNonUserCode]
            internal IsIntervalEvent()
            {
            }

            public override bool Invoke(Simulation.SimulationEvent simEvent)
            {
                // Only a detail union Tag of exactly 3 gives true. Every other tag falls to the
                // default branch and gives false.
                switch (simEvent.detail.Tag)
                {
                    default:
                        return false;
                    case 3:
                        return true;
                }
            }
        }

        /// <summary>
        /// Renders one driving path's tile from its index and a (path, tile-args) pair. It returns
        /// an optional list of (MemoryStream, int) pairs together with the tile-args object it was
        /// given.
        /// </summary>
        [Serializable]
        internal sealed class TryRenderPathTile : OptimizedClosures.FSharpFunc<int, global::System.ValueTuple<Core.DrivingPathInfo, ComputeTileGeometryArgs>, 
            global::System.ValueTuple<FSharpValueOption<List<global::System.ValueTuple<MemoryStream, int>>>, ComputeTileGeometryArgs>>
        {
            public DelayCalculation.PartitionedDataset partitioned;

            public DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache;

            public DpiScale dpiScale;

            public CancellationToken token;

            public DateTime baseDate;

            public Simulation.DiffSimulation simulation;

            /// <summary>
            /// Per-path lookup tables that are handed to renderPathTile unchanged, together with
            /// actYCoordinateLookups and laneShadingProfiles.
            /// </summary>
            public Dictionary<int, int>[] pathActIndexLookups;

            public List<int>[] actYCoordinateLookups;

            public LaneShadingProfile[] laneShadingProfiles;

            /// <summary>
            /// ISToRS and its partner RSToIS are passed through to renderPathTile unchanged.
            /// Nothing in this class applies them.
            /// </summary>
            public Matrix ISToRS;

            public Matrix RSToIS;

            [DebuggerNonUserCode]
            internal TryRenderPathTile(DelayCalculation.PartitionedDataset partitioned, DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache, DpiScale dpiScale, CancellationToken token, DateTime baseDate, Simulation.DiffSimulation simulation, Dictionary<int, int>[] pathActIndexLookups, List<int>[] actYCoordinateLookups, LaneShadingProfile[] laneShadingProfiles, Matrix ISToRS, Matrix RSToIS)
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
                // Cancellation is checked once per path before any rendering starts. A cancelled
                // export therefore stops at the next path with OperationCanceledException and does
                // not begin another tile.
                this.token.ThrowIfCancellationRequested();
                // A path with no activities produces ValueNone instead of being rendered. The
                // tile-args object is still returned, so the args object is handed back on both
                // paths through this method.
                if (path.Activities.Length == 0)
                {
                    return
                        new global::System.ValueTuple<FSharpValueOption<List<global::System.ValueTuple<MemoryStream, int>>>, ComputeTileGeometryArgs>
                        (FSharpValueOption<List<global::System.ValueTuple<MemoryStream, int>>>.ValueNone, tileCgArgs);
                }
                // Non-empty paths are passed on with their index and tile arguments. The token is
                // not among the arguments forwarded here, so this method's own check is the
                // cancellation point for each tile.
                return renderPathTile(this.partitioned, this.inputsOutputsCache, this.dpiScale, this.baseDate, this.simulation, this.pathActIndexLookups, 
                    this.actYCoordinateLookups, this.laneShadingProfiles, this.ISToRS, this.RSToIS, idx, path, tileCgArgs, null);
            }
        }

        /// <summary>
        /// Pairs each driving path with a ComputeTileGeometryArgs object, reusing instances from
        /// the shared stack where it can.
        /// </summary>
        [Serializable]
        internal sealed class PairPathWithPooledTileArgs : FSharpFunc<Core.DrivingPathInfo, global::System.ValueTuple<Core.DrivingPathInfo, ComputeTileGeometryArgs>>
        {
            /// <summary>
            /// The pool is shared by reference with whoever created this object. Stack&lt;T&gt; is
            /// not synchronized, so Invoke must not run on several threads at once against the same
            /// pool.
            /// </summary>
            public Stack<ComputeTileGeometryArgs> computeTileGeometryArgsPool;

            [DebuggerNonUserCode]
            internal PairPathWithPooledTileArgs(Stack<ComputeTileGeometryArgs> computeTileGeometryArgsPool)
            {
                this.computeTileGeometryArgsPool = computeTileGeometryArgsPool;
            }

            public override global::System.ValueTuple<Core.DrivingPathInfo, ComputeTileGeometryArgs> Invoke(Core.DrivingPathInfo info)
            {
                Core.DrivingPathInfo item = info;
                // When the pool is empty, a fresh args object is created. Otherwise the most
                // recently pushed one is popped and reused. For example, with two pooled objects,
                // the first two calls reuse them and the third call allocates.
                ComputeTileGeometryArgs item2 = ((this.computeTileGeometryArgsPool.Count == 0) ? new ComputeTileGeometryArgs() : this.computeTileGeometryArgsPool.Pop());
                return new global::System.ValueTuple<Core.DrivingPathInfo, ComputeTileGeometryArgs>(item, item2);
            }
        }

        /// <summary>
        /// Renders the timescale header to PNG. It follows the same measure, arrange, render and
        /// encode sequence as the gauge, at a fixed width of 330.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class RenderTimescale
        {
            public TimescaleRange timescaleRange;

            public MemoryStream stream;

            /// <summary>
            /// Captures the range to draw and the destination stream. The image is produced only
            /// when Invoke runs.
            /// </summary>
            public RenderTimescale(TimescaleRange timescaleRange, MemoryStream stream)
            {
                this.timescaleRange = timescaleRange;
                this.stream = stream;
            }

            internal global::Microsoft.FSharp.Core.Unit Invoke()
            {
                // Zero start and finish offsets and zero margin let the range fill the full
                // 330-unit width. PrimaryRowHeightFraction of 0.5 is set explicitly on the
                // control.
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
                // The width of 330 used for measure and arrange must equal the bitmap width below,
                // or the rendered scale is cropped or padded.
                Rect rect = new Rect(new Size((double)330, timescale.DesiredSize.Height));
                // Arrange the control with a specific size
                timescale.Arrange(rect);
                // Completes layout so that ActualHeight is final before the bitmap is sized from
                // it.
                timescale.UpdateLayout();
                // The height is rounded up to whole pixels. An ActualHeight of 40.2 becomes a
                // 41-pixel bitmap at 96 DPI.
                RenderTargetBitmap bitmap = 
                    new RenderTargetBitmap(330, 
                    (int)Math.Ceiling(timescale.ActualHeight), 96.0, 96.0, PixelFormats.Pbgra32);
                bitmap.Render(timescale);
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                // Writes the PNG at the caller's stream position and leaves the stream open and
                // unrewound. The method then returns null as the unit value.
                encoder.Save(this.stream);
                return null;
            }
        }
    }
}
