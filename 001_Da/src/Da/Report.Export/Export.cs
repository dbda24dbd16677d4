/*
 * Exports a report to Excel: `export` derives a bar scale from the project-finish deltas,
 * precomputes table metadata, then hands everything to either a single-workbook export or a
 * per-workbook export in a directory, chosen by `ExportMode`. Progress goes through
 * `reportProgressPercent`: 0 at the start, 10 once metadata is ready, with later steps handled by
 * the chosen export path. The outcome is logged with its elapsed time and returned wrapped in
 * `Cancellable`. The smaller members are helpers used during export: curried worksheet builders,
 * rendering the longest-path image on the UI dispatcher, flattening exception chains,
 * chart-inclusion checks and sub-range progress reporters. `ExportMode` is a two-case union
 * carrying a path or a directory, with value equality, hashing and ordering.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Da.Shared;
using Da.Views;
using Framework;
using Microsoft.FSharp.Core;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using OfficeOpenXml.Drawing.Chart;
using OfficeOpenXml.Table;

namespace Da.Report.Export
{
    public static partial class Main
    {
        /// <summary>
        /// Captures the shared export context (dispatcher, partitioned data, cache, DPI, report
        /// data, flag, token) in an `ApplyLongestPathsSheetOptions` object and returns it as a
        /// curried F# function. The caller then supplies the remaining arguments one at a time,
        /// ending with the target worksheet, and the final call returns unit.
        /// </summary>
        internal static FSharpFunc<Core.WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<bool, FSharpFunc<Stack<Da.Views.GanttControlGeometry.ComputeTileGeometryArgs>, FSharpFunc<Stream, FSharpFunc<Stream, FSharpFunc<Core.PeriodData, FSharpFunc<ExcelWorksheet, Unit>>>>>>>>>
            exportPeriodAsExcelWorksheet(
                Dispatcher dispatcher,
                DelayCalculation.PartitionedDataset partitioned,
                DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache,
                DpiScale dpiScale,
                Core.ReportData reportData,
                bool includeIntermediateLPs,
                CancellationToken token)
        {
            return new ApplyLongestPathsSheetOptions(
                dispatcher,
                partitioned,
                inputsOutputsCache,
                dpiScale,
                reportData,
                includeIntermediateLPs,
                token);
        }

        /// <summary>
        /// `unitVar0` only makes this an F# function taking unit; it is not read.
        /// </summary>
        internal static MemoryStream renderLongestPathImage(Dispatcher dispatcher, bool showNearCritical, Unit unitVar0)
        {
            // The stream is created here, so it outlives the dispatcher call and goes back to the
            // caller, who owns and disposes it.
            MemoryStream outputStream = new MemoryStream();
            // `Dispatcher.Invoke` runs the render synchronously on the dispatcher's thread, so the
            // stream is filled before this method returns.
            dispatcher.Invoke<Unit>
                (() =>
                {
                    NextGenGanttControl.RenderLongestPathToExcel(showNearCritical, outputStream);
                    // F# unit is represented as null in C#, so returning null satisfies
                    // `Invoke<Unit>`.
                    return null;
                });
            return outputStream;
        }

        /// <summary>
        /// Flattens an exception and its nested `InnerException` links into a list, outermost
        /// first; for example A wrapping B wrapping C gives [A, B, C]. Only the single
        /// `InnerException` link is followed, so an AggregateException's other inner exceptions are
        /// not listed. A null root throws when its `InnerException` is read.
        /// </summary>
        internal static List<Exception> exceptionChain(Exception root)
        {
            List<Exception> res = new() { root };
            Exception current = root;

            while (current.InnerException != null)
            {
                res.Add(current.InnerException);
                current = current.InnerException;
            }

            return res;
        }

        /// <summary>
        /// The Gantt chart is included only when the period has no period-level validation error.
        /// </summary>
        internal static bool IncludeGanttChartExcel(Core.PeriodValidationErrors errors)
        {
            return
                !errors.HasPeriodError;
        }

        /// <summary>
        /// Uses the same rule as the Gantt chart, so both charts are included or left out together.
        /// </summary>
        internal static bool IncludeLPChartExcel(Core.PeriodValidationErrors errors)
        {
            return
                !errors.HasPeriodError;
        }

        /// <summary>
        /// Builds a progress callback for one sub-task at `index`, covering the overall percent
        /// range from `rangeStart` to `rangeEnd`. The dictionary is passed by reference, so every
        /// callback built with the same dictionary reads and writes the same per-index entries.
        /// </summary>
        internal static FSharpFunc<int, Unit> reportPartialProgress(
            FSharpFunc<int, Unit> reportProgressPercent,
            Dictionary<int, double> percentCompleteByFuncIndex,
            double rangeStart,
            double rangeEnd,
            int index)
        {
            return new ReportSubProgress(reportProgressPercent, percentCompleteByFuncIndex, rangeStart, rangeEnd, index);
        }

        /// <summary>
        /// Ensures the output directory exists before any workbook is written, then delegates to
        /// the per-workbook export with the same arguments.
        /// </summary>
        internal static FSharpValueOption<Core.ExportError> exportSeparated(
            Dispatcher dispatcher,
            CancellationToken token,
            FSharpFunc<int, Unit> reportProgressPercent,
            Types.DatabaseMetadata database,
            Guid datasetId,
            DelayCalculation.PartitionedDataset partitioned,
            bool showNearCritical,
            DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache,
            DpiScale dpiScale,
            Core.ReportData reportData,
            int maxLongestPathFragments,
            bool enableMacros,
            bool includeProjectOverviewRevisions,
            bool includeProjectOverviewLPs,
            bool includeIntermediateLPs,
            FSharpValueOption<string> exportPrefix,
            ExportMode mode,
            double barScalar,
            FSharpFunc<Core.WorkbookPaths, FSharpFunc<FSharpValueOption<string>, FSharpFunc<int, FSharpFunc<Core.PeriodData, FSharpFunc<int, FSharpFunc<int, FSharpFunc<List<ValueTuple<bool, ExcelShape>>, FSharpFunc<ExcelWorksheet, Unit>>>>>>>> buildPeriodTableOfContents,
            Revisions.PrecomputedMetadata metadata,
            string directory)
        {
            FSharpValueOption<Core.ExportError> createDirectoryResult;
            try
            {
                // `Directory.CreateDirectory` also creates missing parent directories, so a nested
                // target path works in one step.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                createDirectoryResult = FSharpValueOption<Core.ExportError>.ValueNone;
            }
            catch (Exception)
            {
                // Any failure, such as access denied or an invalid path, is reported as
                // `CouldNotCreateDirectory` instead of being thrown.
                createDirectoryResult = FSharpValueOption<Core.ExportError>.NewValueSome(Core.ExportError.CouldNotCreateDirectory);
            }

            // On a directory error the export stops here, so no workbook is attempted.
            if (createDirectoryResult.IsSome)
            {
                return createDirectoryResult;
            }

            return exportSeparatedWorkbooks(dispatcher, token, reportProgressPercent, database, datasetId, partitioned,
                showNearCritical, inputsOutputsCache, dpiScale, reportData, maxLongestPathFragments, enableMacros,
                includeProjectOverviewRevisions, includeProjectOverviewLPs, includeIntermediateLPs, exportPrefix, mode,
                barScalar, buildPeriodTableOfContents, metadata, directory, null);
        }

        /// <summary>
        /// Entry point for a report export. The token is checked only after the chosen export
        /// returns, so a cancelled run still finishes, logs, and then reports `Canceled` in place
        /// of its result.
        /// </summary>
        public static Types.Cancellable<FSharpValueOption<Core.ExportError>> export(
            Dispatcher dispatcher,
            CancellationToken token,
            FSharpFunc<int, Unit> reportProgressPercent,
            Types.DatabaseMetadata database,
            Guid datasetId,
            DelayCalculation.PartitionedDataset partitioned,
            bool showNearCritical,
            DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache,
            DpiScale dpiScale,
            Core.ReportData reportData,
            int maxLongestPathFragments,
            bool enableMacros,
            bool includeProjectOverviewRevisions,
            bool includeProjectOverviewLPs,
            bool includeIntermediateLPs,
            FSharpValueOption<string> exportPrefix,
            ExportMode mode)
        {

            // Starting at 1 keeps the divisor positive: with no intervals, or with every delta at
            // most 1, the scale stays 1.
            int maxOfPeriodsRelDeltaNums = 1;
            foreach (ProjectFinishIntervalValues intervalValues in reportData.overview.ProjectFinishIntervals)
            {
                // Takes the largest primary or secondary delta, positive or negative, across all
                // intervals.
                maxOfPeriodsRelDeltaNums = UtilFs.General.max5<int>(
                    maxOfPeriodsRelDeltaNums,
                    intervalValues.curPositiveDelta.primary,
                    intervalValues.curNegativeDelta.primary,
                    intervalValues.curPositiveDelta.secondary,
                    intervalValues.curNegativeDelta.secondary);
            }

            // Scales bars so the largest delta maps to 1; for example, a maximum delta of 4 gives
            // a scalar of 0.25.
            double barScalar = 1d / maxOfPeriodsRelDeltaNums;

            var buildPeriodTableOfContents = BuildPeriodTableOfContentsFunc.Instance;

            Stopwatch stopwatch = Stopwatch.StartNew();

            // Progress starts at 0 before the metadata step, which is reported as reaching 10.
            reportProgressPercent.Invoke(0);

            Revisions.PrecomputedMetadata metadata;

            { //report progress percentages
                var sw = Stopwatch.StartNew();

                // Metadata is computed once here and passed to whichever export path runs, so both
                // modes share the same precomputed tables.
                Revisions.PrecomputedMetadata metadata2 = Revisions.precomputeTableMetadata(partitioned, reportData, inputsOutputsCache);

                Log.Information($"metadata in {sw.ElapsedMilliseconds} ms");

                metadata = metadata2;

                reportProgressPercent.Invoke(10);
            }

            // The mode picks the path; the cast to the matching case reads its payload, a file
            // path for consolidated or a directory for separated.
            var result =
                mode.IsConsolidated
                    ? exportConsolidated(dispatcher, token, reportProgressPercent, database, datasetId, partitioned,
                        showNearCritical, inputsOutputsCache, dpiScale, reportData, maxLongestPathFragments,
                        enableMacros, includeProjectOverviewRevisions, includeProjectOverviewLPs, includeIntermediateLPs,
                        exportPrefix,
                        mode, barScalar,
                        buildPeriodTableOfContents, metadata, ((ExportMode.Consolidated)mode)._path)
                    : exportSeparated(dispatcher, token, reportProgressPercent, database, datasetId, partitioned,
                        showNearCritical, inputsOutputsCache, dpiScale, reportData, maxLongestPathFragments,
                        enableMacros, includeProjectOverviewRevisions, includeProjectOverviewLPs, includeIntermediateLPs,
                        exportPrefix,
                        mode, barScalar,
                        buildPeriodTableOfContents, metadata, ((ExportMode.Separated)mode)._directory);

            if (result.IsSome)
            {
                // Maps the error tag to a log reason. Any tag not listed, including 0, logs
                // "couldn't create output dir".
                Log.Logger.Error("report export failed after {reportExportTimeMs} ms for reason: {reportExportFailureReason}",
                    stopwatch.ElapsedMilliseconds,
                    result.Item.Tag switch
                    {
                        1 => "dir scan failed",
                        2 => "process lock",
                        3 => "unknown save as",
                        4 => "save as failed due to file extension not xlsm",
                        5 => "save as failed due to file extension not xlsx",
                        6 => "unkown",
                        _ => "couldn't create output dir",
                    });
            }
            else
            {
                // A successful export logs the number of period roots, the number of activities
                // and the elapsed time.
                Log.Information("report exported with {numDatasetPeriods} periods with {numDatasetActivities} in {reportExportTimeMs} ms",
                    partitioned.timeline.periodRoots.rawArrayUnsafe.Length,
                    reportData.overview.NumActivities,
                    stopwatch.ElapsedMilliseconds);
            }

            // A cancelled token overrides both success and failure, and the computed result is
            // discarded.
            if (token.IsCancellationRequested)
            {
                return Types.Cancellable<FSharpValueOption<Core.ExportError>>.Canceled;
            }

            return Types.Cancellable<FSharpValueOption<Core.ExportError>>.NewComplete(result);
        }

        /// <summary>
        /// Two-case union: `Consolidated` holds a single output path (Tag 0), and `Separated` holds
        /// an output directory (Tag 1). Equality and ordering compare the case first, then the
        /// string payload.
        /// </summary>
        [Serializable]
        public abstract class ExportMode :
            IEquatable<ExportMode>,
            IStructuralEquatable,
            IComparable<ExportMode>,
            IComparable,
            IStructuralComparable
        {
            [Serializable]
            public class Consolidated : ExportMode
            {
                /// <summary>
                /// Target path for the single-workbook export; `export` reads this field directly.
                /// </summary>
                internal readonly string _path;

                internal Consolidated(string _path)
                {
                    this._path = _path;
                }

                public string path => _path;
            }

            [Serializable]
            public class Separated : ExportMode
            {
                /// <summary>
                /// Target directory for the per-workbook export; `exportSeparated` creates it if it
                /// does not exist.
                /// </summary>
                internal readonly string _directory;

                internal Separated(string _directory)
                {
                    this._directory = _directory;
                }

                public string directory => _directory;
            }

            /// <summary>
            /// Formats the value with F#'s `%+A` structured printer, showing the case name and its
            /// string.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators
                    .PrintFormatToString<FSharpFunc<ExportMode, string>>(
                        new PrintfFormat<FSharpFunc<ExportMode, string>, Unit, string, string, ExportMode>(
                            "%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by case, then ordinally by payload. `Consolidated` sorts before `Separated`
            /// because their 0/1 flags give -1 or 1. Two values of the same case compare their
            /// strings ordinally, and a null argument sorts below any value.
            /// </summary>
            public int CompareTo(ExportMode? obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num = this is Separated ? 1 : 0;
                        int num2 = obj is Separated ? 1 : 0;
                        if (num == num2)
                        {
                            var consolidated = this as Consolidated;
                            Consolidated consolidated2;
                            if ((object)consolidated != null)
                            {
                                // The case flags matched, so `obj` is a `Consolidated` and this
                                // cast succeeds.
                                consolidated2 = (Consolidated)obj;
                                return string.CompareOrdinal(consolidated._path, consolidated2._path);
                            }

                            Separated separated = (Separated)this;
                            Separated separated2 = (Separated)obj;
                            return string.CompareOrdinal(separated._directory, separated2._directory);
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

            /// <summary>
            /// An argument that is not an `ExportMode` makes the cast throw `InvalidCastException`;
            /// null falls through to the null branch and returns 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((ExportMode?)obj);
            }

            /// <summary>
            /// Orders exactly as `CompareTo(ExportMode)` does, using ordinal string comparison;
            /// `comp` plays no part in the result.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                ExportMode exportMode = (ExportMode?)obj;
                if (this != null)
                {
                    if ((ExportMode?)obj != null)
                    {
                        int num = this is Separated ? 1 : 0;
                        int num2 = exportMode is Separated ? 1 : 0;
                        if (num == num2)
                        {
                            var consolidated = this as Consolidated;
                            Consolidated consolidated2;
                            if ((object)consolidated != null)
                            {
                                consolidated2 = (Consolidated)exportMode;
                                return string.CompareOrdinal(consolidated._path, consolidated2._path);
                            }

                            Separated separated = (Separated)this;
                            Separated separated2 = (Separated)exportMode;
                            return string.CompareOrdinal(separated._directory, separated2._directory);
                        }

                        return num - num2;
                    }

                    return 1;
                }

                if ((ExportMode?)obj != null)
                {
                    return -1;
                }

                return 0;
            }

            /// <summary>
            /// Hash mixes a per-case seed (0 or 1) with the payload's string hash, and a null
            /// payload contributes 0. For `Consolidated` the result is the constant plus the string
            /// hash. For `Separated`, 1&lt;&lt;6 adds 64 and 1&gt;&gt;2 adds 0, so the result is
            /// the constant plus the string hash plus 64.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    if (this is Consolidated consolidated)
                    {
                        num = 0;
                        int num2 = -1640531527;
                        string? path = consolidated._path;
                        int num3;
                        if (path == null)
                        {
                            num3 = 0;
                        }
                        else
                        {
                            object obj = path;
                            num3 = ((object?)obj).GetHashCode();
                        }

                        num = num2 + (num3 + (num << 6) + (num >> 2));

                        return num;
                    }

                    Separated separated = (Separated)this;
                    num = 1;
                    int num4 = -1640531527;
                    string? directory = separated._directory;
                    int num5;
                    if (directory == null)
                    {
                        num5 = 0;
                    }
                    else
                    {
                        object obj2 = directory;
                        num5 = ((object?)obj2).GetHashCode();
                    }

                    num = num4 + (num5 + (num << 6) + (num >> 2));

                    return num;
                }

                return 0;
            }

            /// <summary>
            /// Sealed so every `ExportMode` hashes through the structural path above, keeping it
            /// consistent with the sealed `Equals`.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Values are equal only if they are the same case with equal strings, compared
            /// ordinally by `string.Equals`. A null argument gives false, and `comp` is not
            /// consulted.
            /// </summary>
            public bool Equals(ExportMode? obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num = this is Separated ? 1 : 0;
                        int num2 = obj is Separated ? 1 : 0;
                        if (num == num2)
                        {
                            var consolidated = this as Consolidated;
                            Consolidated consolidated2;
                            if ((object)consolidated != null)
                            {
                                consolidated2 = (Consolidated)obj;
                                return string.Equals(consolidated._path, consolidated2._path);
                            }

                            Separated separated = (Separated)this;
                            Separated separated2 = (Separated)obj;
                            return string.Equals(separated._directory, separated2._directory);
                        }

                        return false;
                    }

                    return false;
                }

                return (ExportMode?)obj == null;
            }

            /// <summary>
            /// Any argument that is not an `ExportMode`, including null, is unequal.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                ExportMode exportMode = this;
                ExportMode? exportMode2 = obj as ExportMode;
                if (exportMode2 != null)
                {
                    return exportMode.Equals(exportMode2, comp);
                }

                return false;
            }

            /// <summary>
            /// Same case-then-payload rule as the comparer overload, so the two equality paths
            /// always agree.
            /// </summary>
            public bool Equals(ExportMode? obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num = this is Separated ? 1 : 0;
                        int num2 = obj is Separated ? 1 : 0;
                        if (num == num2)
                        {
                            var consolidated = this as Consolidated;
                            Consolidated consolidated2;
                            if ((object)consolidated != null)
                            {
                                consolidated2 = (Consolidated)obj;
                                return string.Equals(consolidated._path, consolidated2._path);
                            }

                            Separated separated = (Separated)this;
                            Separated separated2 = (Separated)obj;
                            return string.Equals(separated._directory, separated2._directory);
                        }

                        return false;
                    }

                    return false;
                }

                return (ExportMode?)obj == null;
            }

            /// <summary>
            /// Routes object equality to the typed `Equals`; values of any other type return false.
            /// </summary>
            public sealed override bool Equals(object? obj)
            {
                ExportMode? exportMode = obj as ExportMode;
                if (exportMode != null)
                {
                    return Equals(exportMode);
                }

                return false;
            }

            /// <summary>
            /// Case number, matching the 0/1 flags used in comparison and hashing; `export`'s error
            /// log uses a different enum's `Tag`.
            /// </summary>
            public int Tag
            {
                get
                {
                    if (this is Separated)
                    {
                        return 1;
                    }

                    return 0;
                }
            }

            /// <summary>
            /// Factory methods are the public way to build values, since the case constructors are
            /// internal.
            /// </summary>
            public static ExportMode NewConsolidated(string _path)
            {
                return new Consolidated(_path);
            }

            public static ExportMode NewSeparated(string _directory)
            {
                return new Separated(_directory);
            }

            /// <summary>
            /// `export` uses `IsConsolidated` to choose its branch, so every value that is not
            /// `Consolidated` goes to the separated path.
            /// </summary>
            public bool IsConsolidated => this is Consolidated;

            public bool IsSeparated => this is Separated;

            /// <summary>
            /// The internal constructor keeps other assemblies from adding cases beyond the two
            /// nested classes.
            /// </summary>
            internal ExportMode()
            {
            }
        }
    }
}
