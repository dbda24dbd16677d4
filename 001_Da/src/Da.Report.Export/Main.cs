/*
 * Renders small WPF visuals (a period-table legend and plus/cross icons) to PNG memory streams,
 * and builds F# function objects that carry report-export state into worksheet writers for an
 * EPPlus package. ApplyLongestPathsSheetOptions holds the shared export state; applying it to
 * paths, a label, a path count, an alignment flag and a tile-args pool yields a
 * WriteLongestPathsSheet holding all of it, which then takes two streams, period data and a
 * worksheet. The ProgressImpacts closures form a chain in which each level applies its inner
 * function to one argument and wraps the result in the next level, down to the worksheet.
 * ConsolidatedWorkbookPaths answers every path request with one of two stored strings. The
 * rendering code constructs WPF elements, so it must run on a thread that can host them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.OptimizedClosures;
using OfficeOpenXml;
using Core = Da.Report.Core;
using static Da.DelayCalculation;
using Da.Views;

namespace Da.Report.Export;

#nullable enable
public static partial class Main
{
    /// <summary>
    /// First stage of the longest-paths sheet writer, built on the five-argument optimized F#
    /// function base so callers can supply all five arguments in one Invoke. It keeps no per-call
    /// results: each Invoke returns a fresh WriteLongestPathsSheet.
    /// </summary>
    [Serializable]
    internal sealed class ApplyLongestPathsSheetOptions
        : FSharpFunc<Core.WorkbookPaths, FSharpValueOption<string>, int, bool, Stack<GanttControlGeometry.ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<Core.PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>
    {
        /// <summary>
        /// These seven fields are captured once and handed unchanged to every
        /// WriteLongestPathsSheet this object creates.
        /// </summary>
        public Dispatcher dispatcher;

        public PartitionedDataset partitioned;

        public ScheduleInputsOutputsCache inputsOutputsCache;

        public DpiScale dpiScale;

        public Core.ReportData reportData;

        public bool includeIntermediateLPs;

        /// <summary>
        /// CancellationToken is a struct, so copies made in each WriteLongestPathsSheet still
        /// observe the same cancellation source.
        /// </summary>
        public CancellationToken token;

        /// <summary>
        /// Stores the arguments as given, with no null checks, so a null dispatcher, dataset or
        /// cache is only noticed when a later stage uses it.
        /// </summary>
        [DebuggerNonUserCode]
        internal ApplyLongestPathsSheetOptions(Dispatcher dispatcher, PartitionedDataset partitioned, ScheduleInputsOutputsCache inputsOutputsCache, DpiScale dpiScale, Core.ReportData reportData, bool includeIntermediateLPs, CancellationToken token)
        {
            this.dispatcher = dispatcher;
            this.partitioned = partitioned;
            this.inputsOutputsCache = inputsOutputsCache;
            this.dpiScale = dpiScale;
            this.reportData = reportData;
            this.includeIntermediateLPs = includeIntermediateLPs;
            this.token = token;
        }

        /// <summary>
        /// Touches no worksheet itself; it combines the captured state, these five arguments and a
        /// reference to this object into the next stage, which still needs two streams, period data
        /// and a worksheet.
        /// </summary>
        [DebuggerNonUserCode]
        public override FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<Core.PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>> Invoke(Core.WorkbookPaths workbookPaths, FSharpValueOption<string> firstRevTableLabel, int maxNumPaths, bool alignVertically, Stack<GanttControlGeometry.ComputeTileGeometryArgs> computeTileGeometryArgsPool)
        {
            return new WriteLongestPathsSheet(dispatcher, partitioned, inputsOutputsCache, dpiScale, reportData, includeIntermediateLPs, token, this, workbookPaths, firstRevTableLabel, maxNumPaths, alignVertically, computeTileGeometryArgsPool);
        }
    }

    [Serializable]
    internal sealed partial class WriteLongestPathsSheet
        : FSharpFunc<Stream, Stream, Core.PeriodData, ExcelWorksheet, Unit>
    {
        /// <summary>
        /// The first seven fields are copies taken at construction, so reassigning a field on the
        /// parent later does not reach an instance that already exists.
        /// </summary>
        public Dispatcher dispatcher;

        public PartitionedDataset partitioned;

        public ScheduleInputsOutputsCache inputsOutputsCache;

        public DpiScale dpiScale;

        public Core.ReportData reportData;

        public bool includeIntermediateLPs;

        public CancellationToken token;

        /// <summary>
        /// Back-reference to the options object that created this writer; hidden from debugger
        /// views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ApplyLongestPathsSheetOptions parent;

        public Core.WorkbookPaths workbookPaths;

        public FSharpValueOption<string> firstRevTableLabel;

        public int maxNumPaths;

        public bool alignVertically;

        /// <summary>
        /// Held by reference, so every writer built with the same stack shares it; Stack&lt;T&gt;
        /// is not thread-safe, so concurrent writers need outside coordination.
        /// </summary>
        public Stack<GanttControlGeometry.ComputeTileGeometryArgs> computeTileGeometryArgsPool;

        /// <summary>
        /// The parentClosure argument is stored as parent; all other arguments map one-to-one onto
        /// the fields of the same name.
        /// </summary>
        [DebuggerNonUserCode]
        internal WriteLongestPathsSheet(Dispatcher dispatcher, PartitionedDataset partitioned, ScheduleInputsOutputsCache inputsOutputsCache, DpiScale dpiScale, Core.ReportData reportData, bool includeIntermediateLPs, CancellationToken token, ApplyLongestPathsSheetOptions parentClosure, Core.WorkbookPaths workbookPaths, FSharpValueOption<string> firstRevTableLabel, int maxNumPaths, bool alignVertically, Stack<GanttControlGeometry.ComputeTileGeometryArgs> computeTileGeometryArgsPool)
        {
            this.dispatcher = dispatcher;
            this.partitioned = partitioned;
            this.inputsOutputsCache = inputsOutputsCache;
            this.dpiScale = dpiScale;
            this.reportData = reportData;
            this.includeIntermediateLPs = includeIntermediateLPs;
            this.token = token;
            parent = parentClosure;
            this.workbookPaths = workbookPaths;
            this.firstRevTableLabel = firstRevTableLabel;
            this.maxNumPaths = maxNumPaths;
            this.alignVertically = alignVertically;
            this.computeTileGeometryArgsPool = computeTileGeometryArgsPool;
        }
    }

    /// <summary>
    /// Deferred render of the period-table legend: it captures the near-critical flag and the
    /// target stream, and the work happens only when Invoke is called.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class RenderPeriodTableLegend
    {
        public bool showNearCritical;

        /// <summary>
        /// Owned by the caller; Invoke appends the PNG at the current position and neither rewinds
        /// nor disposes the stream.
        /// </summary>
        public MemoryStream stream;

        public RenderPeriodTableLegend(bool showNearCritical, MemoryStream stream)
        {
            this.showNearCritical = showNearCritical;
            this.stream = stream;
        }

        /// <summary>
        /// Lays out a fresh legend control and encodes it as a PNG into stream; returns null, which
        /// stands for F# Unit.
        /// </summary>
        internal Unit Invoke()
        {
            // The legend's data context is a TaskCompletionNotifier<double>, so the flag becomes a
            // number: true gives 1.0, false gives 0.0.
            double showNearCriticalValue = showNearCritical ? 1.0 : 0.0;
            TaskCompletionNotifier<double> dataContext = new TaskCompletionNotifier<double>(showNearCriticalValue);
            ReportControlPeriodTableLegend reportControlPeriodTableLegend = new ReportControlPeriodTableLegend();
            FrameworkElement frameworkElement = (FrameworkElement)reportControlPeriodTableLegend;
            frameworkElement.DataContext = dataContext;
            UIElement element = (UIElement)frameworkElement;
            // An unbounded measure lets the control take its natural size; Arrange at DesiredSize
            // then fixes that size, and UpdateLayout makes ActualWidth and ActualHeight valid
            // before the bitmap is sized from them.
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            element.Arrange(new Rect(element.DesiredSize));
            element.UpdateLayout();
            // Ceiling avoids clipping the right and bottom edges, e.g. a 120.3 by 40.5 layout
            // becomes a 121 by 41 pixel bitmap. At 96 DPI one layout unit is one pixel, so the
            // captured DPI scale plays no part here.
            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)System.Math.Ceiling(frameworkElement.ActualWidth), (int)System.Math.Ceiling(frameworkElement.ActualHeight), 96.0, 96.0, PixelFormats.Pbgra32);
            bitmap.Render(element);
            BitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            // After Save the stream position sits at the end of the PNG, so a reader must seek
            // back to 0 first.
            encoder.Save(stream);
            return null;
        }
    }

    /// <summary>
    /// Draws two 18 by 18 round badges, a white plus on green and a white cross on red, and returns
    /// each as its own PNG stream.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal static class RenderPlusCrossIcons
    {
        internal static (MemoryStream plusStream, MemoryStream crossStream) Invoke()
        {
            // The ellipse fills the whole 18 by 18 grid cell, so the badge is a circle centred at
            // (9, 9).
            Grid plusGrid = new Grid();
            plusGrid.Children.Add((UIElement)new Ellipse
            {
                Width = 18.0,
                Height = 18.0,
                Fill = Brushes.Green
            });
            plusGrid.Children.Add((UIElement)new Line
            {
                // Horizontal bar at the centre height y = 9, running from 4 to 14, which leaves 4
                // units of green on each side.
                X1 = 4.0,
                Y1 = 9.0,
                X2 = 14.0,
                Y2 = 9.0,
                Stroke = Brushes.White,
                StrokeThickness = 2.0
            });
            plusGrid.Children.Add((UIElement)new Line
            {
                // Vertical bar mirroring the horizontal one at x = 9, so the two strokes cross
                // exactly at the centre.
                X1 = 9.0,
                Y1 = 4.0,
                X2 = 9.0,
                Y2 = 14.0,
                Stroke = Brushes.White,
                StrokeThickness = 2.0
            });
            ((UIElement)plusGrid).Measure(new Size(18.0, 18.0));
            ((UIElement)plusGrid).Arrange(new Rect(new Size(18.0, 18.0)));
            ((UIElement)plusGrid).UpdateLayout();
            // Bitmap size matches the 18 by 18 layout at 96 DPI, so each layout unit maps to
            // exactly one pixel with no scaling.
            RenderTargetBitmap plusBitmap = new RenderTargetBitmap(18, 18, 96.0, 96.0, PixelFormats.Pbgra32);
            plusBitmap.Render((Visual)plusGrid);
            PngBitmapEncoder plusEncoder = new PngBitmapEncoder();
            plusEncoder.Frames.Add(BitmapFrame.Create(plusBitmap));
            // Created here and handed to the caller, who is responsible for disposing it; it is
            // left positioned at the end.
            MemoryStream plusStream = new MemoryStream();
            plusEncoder.Save(plusStream);
            // Same construction as the plus badge, but red, with diagonal strokes.
            Grid crossGrid = new Grid();
            crossGrid.Children.Add((UIElement)new Ellipse
            {
                Width = 18.0,
                Height = 18.0,
                Fill = Brushes.Red
            });
            crossGrid.Children.Add((UIElement)new Line
            {
                // Diagonals run from 5 to 13 on each axis, which is 4 units either side of the
                // centre 9, so the cross is symmetric inside the circle.
                X1 = 5.0,
                Y1 = 5.0,
                X2 = 13.0,
                Y2 = 13.0,
                Stroke = Brushes.White,
                StrokeThickness = 2.0
            });
            crossGrid.Children.Add((UIElement)new Line
            {
                X1 = 5.0,
                Y1 = 13.0,
                X2 = 13.0,
                Y2 = 5.0,
                Stroke = Brushes.White,
                StrokeThickness = 2.0
            });
            ((UIElement)crossGrid).Measure(new Size(18.0, 18.0));
            ((UIElement)crossGrid).Arrange(new Rect(new Size(18.0, 18.0)));
            ((UIElement)crossGrid).UpdateLayout();
            RenderTargetBitmap crossBitmap = new RenderTargetBitmap(18, 18, 96.0, 96.0, PixelFormats.Pbgra32);
            crossBitmap.Render((Visual)crossGrid);
            PngBitmapEncoder crossEncoder = new PngBitmapEncoder();
            crossEncoder.Frames.Add(BitmapFrame.Create(crossBitmap));
            MemoryStream crossStream = new MemoryStream();
            crossEncoder.Save(crossStream);
            // Both streams come back unrewound; rewind each before reading it or inserting it into
            // a sheet.
            return (plusStream: plusStream, crossStream: crossStream);
        }
    }

    /// <summary>
    /// WorkbookPaths that send every overview, period and legend request to the same pair of
    /// values, so all output lands in one consolidated destination.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ConsolidatedWorkbookPaths
        : Core.WorkbookPaths
    {
        /// <summary>
        /// No constructor sets these two fields, so they stay null until assigned.
        /// </summary>
        public string path;

        public string fileName;

        /// <summary>
        /// Union case 0 selects fileName, and every other case selects path.
        /// </summary>
        string Core.WorkbookPaths.GetOverviewPath(Core.WorkbookPathType pathType)
        {
            if (pathType.Tag != 0)
            {
                return path;
            }
            return fileName;
        }

        /// <summary>
        /// The period argument is ignored, so every period resolves to the same value as the
        /// overview.
        /// </summary>
        string Core.WorkbookPaths.GetPeriodPath(Core.WorkbookPathType pathType, Core.PeriodData _arg1)
        {
            if (pathType.Tag != 0)
            {
                return path;
            }
            return fileName;
        }

        string Core.WorkbookPaths.GetProgressTablesLegendPath(Core.WorkbookPathType pathType)
        {
            if (pathType.Tag != 0)
            {
                return path;
            }
            return fileName;
        }
    }

    /// <summary>
    /// Wraps the Add method of a worksheet collection as an F# function from sheet name to the new
    /// sheet.
    /// </summary>
    [Serializable]
    internal sealed class AddWorksheet : FSharpFunc<string, ExcelWorksheet>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ExcelWorksheets objectArg;

        [DebuggerNonUserCode]
        internal AddWorksheet(ExcelWorksheets objectArg)
        {
            this.objectArg = objectArg;
        }

        public override ExcelWorksheet Invoke(string Name)
        {
            // Each call adds a sheet with the given name to the captured collection and returns
            // it, so calling twice adds two sheets.
            return objectArg.Add(Name);
        }
    }

    /// <summary>
    /// Last link of the progress-impacts chain: it forwards the worksheet to the inner function and
    /// returns its Unit.
    /// </summary>
    [Serializable]
    internal sealed class ProgressImpactsWorksheetArgClosure : FSharpFunc<ExcelWorksheet, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<ExcelWorksheet, Unit> inner;

        [DebuggerNonUserCode]
        internal ProgressImpactsWorksheetArgClosure(FSharpFunc<ExcelWorksheet, Unit> inner)
        {
            this.inner = inner;
        }

        public override Unit Invoke(ExcelWorksheet worksheet)
        {
            return inner.Invoke(worksheet);
        }
    }

    /// <summary>
    /// Applies the inner function to the precomputed metadata, then wraps the resulting worksheet
    /// function in the final link.
    /// </summary>
    [Serializable]
    internal sealed class ProgressImpactsMetadataArgClosure : FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>> inner;

        [DebuggerNonUserCode]
        internal ProgressImpactsMetadataArgClosure(FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>> inner)
        {
            this.inner = inner;
        }

        public override FSharpFunc<ExcelWorksheet, Unit> Invoke(Revisions.PrecomputedMetadata metadata)
        {
            FSharpFunc<ExcelWorksheet, Unit> arg = inner.Invoke(metadata);
            return new ProgressImpactsWorksheetArgClosure(arg);
        }
    }

    /// <summary>
    /// Applies the inner function to the period data and wraps the result so the next step takes
    /// metadata.
    /// </summary>
    [Serializable]
    internal sealed class ProgressImpactsPeriodArgClosure : FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>> inner;

        [DebuggerNonUserCode]
        internal ProgressImpactsPeriodArgClosure(FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>> inner)
        {
            this.inner = inner;
        }

        public override FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>> Invoke(Core.PeriodData periodData)
        {
            FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>> arg = inner.Invoke(periodData);
            return new ProgressImpactsMetadataArgClosure(arg);
        }
    }

    /// <summary>
    /// Presents an inner function that takes any Stream as one that takes only MemoryStream. A
    /// MemoryStream is a Stream, so the argument passes through unchanged and only the declared
    /// parameter type narrows.
    /// </summary>
    [Serializable]
    internal sealed class ProgressImpactsStreamArgClosure : FSharpFunc<MemoryStream, FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>>
    {
        /// <summary>
        /// Typed on Stream while Invoke accepts MemoryStream; that mismatch is the reason for this
        /// adapter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Stream, FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>> inner;

        [DebuggerNonUserCode]
        internal ProgressImpactsStreamArgClosure(FSharpFunc<Stream, FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>> inner)
        {
            this.inner = inner;
        }

        public override FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>> Invoke(MemoryStream stream)
        {
            FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>> arg = inner.Invoke(stream);
            return new ProgressImpactsPeriodArgClosure(arg);
        }
    }

    /// <summary>
    /// The inner result expects a Stream; wrapping it in ProgressImpactsStreamArgClosure gives it
    /// the MemoryStream-typed signature this class declares.
    /// </summary>
    [Serializable]
    internal sealed class ProgressImpactsLabelArgClosure : FSharpFunc<FSharpValueOption<string>, FSharpFunc<MemoryStream, FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpValueOption<string>, FSharpFunc<Stream, FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>>> inner;

        [DebuggerNonUserCode]
        internal ProgressImpactsLabelArgClosure(FSharpFunc<FSharpValueOption<string>, FSharpFunc<Stream, FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>>> inner)
        {
            this.inner = inner;
        }

        public override FSharpFunc<MemoryStream, FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>> Invoke(FSharpValueOption<string> firstRevTableLabel)
        {
            FSharpFunc<Stream, FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>> arg = inner.Invoke(firstRevTableLabel);
            return new ProgressImpactsStreamArgClosure(arg);
        }
    }

    /// <summary>
    /// Outermost of these adapters. A full application (paths, label, stream, period, metadata,
    /// worksheet) allocates five wrapper objects before the innermost function finally runs on the
    /// worksheet.
    /// </summary>
    [Serializable]
    internal sealed class ProgressImpactsWorkbookPathsArgClosure : FSharpFunc<Core.WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<MemoryStream, FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Core.WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<Stream, FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>>>> inner;

        [DebuggerNonUserCode]
        internal ProgressImpactsWorkbookPathsArgClosure(FSharpFunc<Core.WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<Stream, FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>>>> inner)
        {
            this.inner = inner;
        }

        public override FSharpFunc<FSharpValueOption<string>, FSharpFunc<MemoryStream, FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>>> Invoke(Core.WorkbookPaths workbookPaths)
        {
            FSharpFunc<FSharpValueOption<string>, FSharpFunc<Stream, FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>>> arg = inner.Invoke(workbookPaths);
            return new ProgressImpactsLabelArgClosure(arg);
        }
    }

    [Serializable]
    internal sealed partial class ProgressImpactsCancellationArgClosure : FSharpFunc<CancellationToken, FSharpFunc<Core.WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<MemoryStream, FSharpFunc<Core.PeriodData, FSharpFunc<Revisions.PrecomputedMetadata, FSharpFunc<ExcelWorksheet, Unit>>>>>>>
    {
        /// <summary>
        /// Captured state for a function that takes a CancellationToken first and then the same
        /// six-argument chain that ProgressImpactsWorkbookPathsArgClosure adapts.
        /// </summary>
        public Dispatcher dispatcher;

        public PartitionedDataset partitioned;

        public ScheduleInputsOutputsCache inputsOutputsCache;

        public Core.ReportData reportData;

        public bool enableMacros;

        /// <summary>
        /// Hidden from debugger views like the other captured back-values; it is stored alongside
        /// the macro flag and bar scale.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ExportMode mode;

        public double barScalar;
    }
}
