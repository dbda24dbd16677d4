/*
 * Wraps report-building steps as F# function objects. Small converters turn strings into value
 * options through the Serialization helpers, and CreateProgressTableEntry turns an (activity,
 * stats) pair into a progress table row. That row step windows the activity's calendar and
 * timeline data to one period, then converts the working minutes the activity spent inside the
 * period, less idle and suspended time, into days. Other members pair driving-path snapshots,
 * filter rows by progress, measure text width, and model relative versus absolute workbook paths
 * with tag-based equality and ordering. Converters with no captured state each share one static
 * Instance, while CreateProgressTableEntry and CreatePeriodData take their context once through
 * the constructor.
 */
using System;
using Microsoft.FSharp.Core;

#nullable enable

namespace Da.Report
{
    public static partial class Core
    {
        /// <summary>
        /// Stateless converter from a string to an optional series mode; it hands the string
        /// straight to Serialization.CurCumChartSeriesMode.deserialize, so an unrecognised string
        /// comes back as whatever that deserializer returns for no value.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeserializeSeriesModeA : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.CurCumChartSeriesMode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DeserializeSeriesModeA()
            {
            }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.CurCumChartSeriesMode> Invoke(string str)
            {
                return Serialization.CurCumChartSeriesMode.deserialize(str);
            }

            /// <summary>
            /// One shared instance is enough because the object holds no fields, so callers can
            /// pass Instance wherever a string-to-series-mode function is needed instead of
            /// allocating.
            /// </summary>
            internal static readonly DeserializeSeriesModeA Instance = new DeserializeSeriesModeA();
        }

        /// <summary>
        /// Same shape as the series-mode converter, but for the x-axis mode: the string goes to
        /// Serialization.CurCumChartXAxisMode.deserialize and the value option it returns is passed
        /// through unchanged.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeserializeXAxisModeA : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.CurCumChartXAxisMode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DeserializeXAxisModeA()
            {
            }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.CurCumChartXAxisMode> Invoke(string str)
            {
                return Serialization.CurCumChartXAxisMode.deserialize(str);
            }

            internal static readonly DeserializeXAxisModeA Instance = new DeserializeXAxisModeA();
        }

        /// <summary>
        /// Behaves exactly like DeserializeSeriesModeA; it is a separate type with its own shared
        /// Instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeserializeSeriesModeB : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.CurCumChartSeriesMode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DeserializeSeriesModeB()
            {
            }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.CurCumChartSeriesMode> Invoke(string str)
            {
                return Serialization.CurCumChartSeriesMode.deserialize(str);
            }

            internal static readonly DeserializeSeriesModeB Instance = new DeserializeSeriesModeB();
        }

        /// <summary>
        /// Behaves exactly like DeserializeXAxisModeA, with its own shared Instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeserializeXAxisModeB : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.CurCumChartXAxisMode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DeserializeXAxisModeB()
            {
            }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.CurCumChartXAxisMode> Invoke(string str)
            {
                return Serialization.CurCumChartXAxisMode.deserialize(str);
            }

            internal static readonly DeserializeXAxisModeB Instance = new DeserializeXAxisModeB();
        }

        /// <summary>
        /// Behaves exactly like DeserializeXAxisModeA and DeserializeXAxisModeB, with its own
        /// shared Instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeserializeXAxisModeC : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.CurCumChartXAxisMode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DeserializeXAxisModeC()
            {
            }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.CurCumChartXAxisMode> Invoke(string str)
            {
                return Serialization.CurCumChartXAxisMode.deserialize(str);
            }

            internal static readonly DeserializeXAxisModeC Instance = new DeserializeXAxisModeC();
        }

        /// <summary>
        /// Builds one ProgressTableEntry per (activity index, progress stats) pair. All the
        /// per-activity arrays and sets below are indexed by that activity number, so each must
        /// cover every activity the caller passes in. The state is fixed at construction, so one
        /// object can map a whole sequence of activities for a single diff and period.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CreateProgressTableEntry : global::Microsoft.FSharp.Core.FSharpFunc<global::System.ValueTuple<int, global::TimelineAggregation.ActivityProgressStats>, global::Da.Report.Core.ProgressTableEntry>
        {
            public global::Da.DelayCalculation.PartitionedDataset partitioned;

            public global::System.DateTime baseDate;

            /// <summary>
            /// Passed unchanged into every entry this object creates.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpValueOption<string> nearCriticalThreshold;

            public global::UtilFs.Collections.TypedIndexArray<string> codes;

            public global::UtilFs.Collections.TypedIndexArray<string> names;

            /// <summary>
            /// Indexed by UnifiedCalendarVersion.processedId, not by activity.
            /// </summary>
            public global::UtilFs.Collections.TypedIndexArray<global::Drarotro.Scheduling.Calendars.ProcessedCalendar> processedCalendars;

            public global::Da.Report.Core.ReportDataVM vm;

            public global::Da.Customization.CustomizedDiff diff;

            /// <summary>
            /// With periodFinish, bounds the range whose working minutes count toward an entry's
            /// duration; this range is separate from fullPeriodPartition, which bounds the timeline
            /// data.
            /// </summary>
            public int periodStart;

            public int periodFinish;

            /// <summary>
            /// Its start and finish are the window to which calendar intervals, activity intervals
            /// and instants are clipped.
            /// </summary>
            public global::Da.SimulationEventPartition fullPeriodPartition;

            /// <summary>
            /// Maps an activity to a calendar version index, which then selects both
            /// calendarWorkingIntervals in partitioned and an entry of calVersions.
            /// </summary>
            public global::UtilFs.Collections.TypedIndexArray<int> actCalendars;

            public global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendarVersion> calVersions;

            /// <summary>
            /// Activities listed here take their actual start from beforeActualStarts; all others
            /// read afterActualStarts.
            /// </summary>
            public global::System.Collections.Generic.HashSet<int> actsWithImproperStarts;

            /// <summary>
            /// Same rule as actsWithImproperStarts, applied to finishes with the before/after
            /// finish arrays.
            /// </summary>
            public global::System.Collections.Generic.HashSet<int> actsWithImproperFinishes;

            public global::UtilFs.Collections.TypedIndexArray<int> beforeActualStarts;

            public global::UtilFs.Collections.TypedIndexArray<int> beforeActualFinishes;

            public global::UtilFs.Collections.TypedIndexArray<int> afterActualStarts;

            public global::UtilFs.Collections.TypedIndexArray<int> afterActualFinishes;

            /// <summary>
            /// Maps an activity to an index into names, so the displayed name is looked up through
            /// this indirection rather than by activity number.
            /// </summary>
            public global::UtilFs.Collections.TypedIndexArray<int> beforeNameIds;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CreateProgressTableEntry(global::Da.DelayCalculation.PartitionedDataset partitioned, global::System.DateTime baseDate, global::Microsoft.FSharp.Core.FSharpValueOption<string> nearCriticalThreshold, global::UtilFs.Collections.TypedIndexArray<string> codes, global::UtilFs.Collections.TypedIndexArray<string> names, global::UtilFs.Collections.TypedIndexArray<global::Drarotro.Scheduling.Calendars.ProcessedCalendar> processedCalendars, global::Da.Report.Core.ReportDataVM vm, global::Da.Customization.CustomizedDiff diff, int periodStart, int periodFinish, global::Da.SimulationEventPartition fullPeriodPartition, global::UtilFs.Collections.TypedIndexArray<int> actCalendars, global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendarVersion> calVersions, global::System.Collections.Generic.HashSet<int> actsWithImproperStarts, global::System.Collections.Generic.HashSet<int> actsWithImproperFinishes, global::UtilFs.Collections.TypedIndexArray<int> beforeActualStarts, global::UtilFs.Collections.TypedIndexArray<int> beforeActualFinishes, global::UtilFs.Collections.TypedIndexArray<int> afterActualStarts, global::UtilFs.Collections.TypedIndexArray<int> afterActualFinishes, global::UtilFs.Collections.TypedIndexArray<int> beforeNameIds)
            {
                this.partitioned = partitioned;
                this.baseDate = baseDate;
                this.nearCriticalThreshold = nearCriticalThreshold;
                this.codes = codes;
                this.names = names;
                this.processedCalendars = processedCalendars;
                this.vm = vm;
                this.diff = diff;
                this.periodStart = periodStart;
                this.periodFinish = periodFinish;
                this.fullPeriodPartition = fullPeriodPartition;
                this.actCalendars = actCalendars;
                this.calVersions = calVersions;
                this.actsWithImproperStarts = actsWithImproperStarts;
                this.actsWithImproperFinishes = actsWithImproperFinishes;
                this.beforeActualStarts = beforeActualStarts;
                this.beforeActualFinishes = beforeActualFinishes;
                this.afterActualStarts = afterActualStarts;
                this.afterActualFinishes = afterActualFinishes;
                this.beforeNameIds = beforeNameIds;
            }

            /// <summary>
            /// Assembles the entry in three stages: pick the actual start and finish, clip the
            /// timeline data to the full-period window, then measure working time inside
            /// periodStart..periodFinish and convert it to days.
            /// </summary>
            public override global::Da.Report.Core.ProgressTableEntry Invoke(global::System.ValueTuple<int, global::TimelineAggregation.ActivityProgressStats> _arg1)
            {
                global::TimelineAggregation.ActivityProgressStats stats = _arg1.Item2;
                int activity = _arg1.Item1;

                // Membership in the improper set switches the source array. For example, activity
                // 7 in actsWithImproperStarts reads beforeActualStarts[7]; otherwise it reads
                // afterActualStarts[7].
                int actualStart = this.actsWithImproperStarts.Contains(activity)
                    ? this.beforeActualStarts.rawArrayUnsafe[activity]
                    : this.afterActualStarts.rawArrayUnsafe[activity];
                int actualFinish = this.actsWithImproperFinishes.Contains(activity)
                    ? this.beforeActualFinishes.rawArrayUnsafe[activity]
                    : this.afterActualFinishes.rawArrayUnsafe[activity];

                int windowStart = this.fullPeriodPartition.start;
                int windowFinish = this.fullPeriodPartition.finish;
                // One index serves two lookups: the calendar's working intervals and, further
                // down, its calendar version.
                int calendarVersionIndex = this.actCalendars.rawArrayUnsafe[activity];

                // The calendar's working intervals are cut to the window, so the timeline data
                // only carries time between windowStart and windowFinish.
                global::System.ReadOnlyMemory<global::Da.Shared.CalendarWorkingInterval> calendarIntervals =
                    global::TimelineAggregation.windowCalendarWorkingIntervals(windowStart, windowFinish, this.partitioned.calendarWorkingIntervals.rawArrayUnsafe[calendarVersionIndex]);
                global::System.ReadOnlyMemory<global::Da.Shared.ActivityTimelineInterval> activityIntervals =
                    global::TimelineAggregation.windowActivityTimelineIntervals(windowStart, windowFinish, this.partitioned.timelineIntervalsAndInstants.ActivityIntervals.rawArrayUnsafe[activity]);

                // These flags tell the instant windowing whether this diff is the first or the
                // last in the customized diff list; with a single diff, both are true.
                bool isFirstDiff = this.diff.id == 0;
                bool isLastDiff = this.diff.id == this.partitioned.customized.diffs.rawArrayUnsafe.Length - 1;
                global::System.ReadOnlyMemory<global::Da.Shared.ActivityTimelineInstant> activityInstants =
                    global::TimelineAggregation.windowActivityTimelineInstants(windowStart, isFirstDiff, windowFinish, isLastDiff, this.partitioned.timelineIntervalsAndInstants.ActivityInstants.rawArrayUnsafe[activity]);

                // The chosen actual start and finish go in alongside the windowed data, so the
                // timeline and the duration below use the same dates.
                global::Da.Shared.ActivityTimelineData activityTimelineData = new global::Da.Shared.ActivityTimelineData(activity, this.baseDate, windowStart, windowFinish, calendarIntervals, activityIntervals, activityInstants, actualStart, actualFinish);

                global::Da.Types.UnifiedCalendarVersion calendarVersion = this.calVersions.rawArrayUnsafe[calendarVersionIndex];
                // The calendar version's processedId selects the processed calendar that counts
                // working minutes, and the same version supplies the hours-per-day factor used for
                // the day conversion.
                global::Drarotro.Scheduling.Calendars.ProcessedCalendar calendar = this.processedCalendars.rawArrayUnsafe[calendarVersion.processedId];
                global::Drarotro.TimeConversionFactors timeConversionFactors = calendarVersion.conversionFactors;

                int workingMinutes;
                // Both comparisons include equality, so an activity that only touches the period,
                // such as actualFinish equal to periodStart, counts zero working minutes.
                if (actualStart >= this.periodFinish || actualFinish <= this.periodStart)
                {
                    workingMinutes = 0;
                }
                else
                {
                    // Clamps the activity to the period. With periodStart 100, periodFinish 500,
                    // actualStart 50 and actualFinish 300, from becomes 100 and to becomes 300.
                    int from = this.periodStart < actualStart ? actualStart : this.periodStart;
                    int to = this.periodFinish < actualFinish ? this.periodFinish : actualFinish;
                    workingMinutes = calendar.GetWorkingMinutesBetween(from, to);
                }

                string id = this.codes.rawArrayUnsafe[activity];
                // The name comes from names at the activity's beforeNameIds entry, while id comes
                // straight from codes at the activity index.
                string name = this.names.rawArrayUnsafe[this.beforeNameIds.rawArrayUnsafe[activity]];
                // Idle and suspended minutes come out of the in-period working time. This can go
                // below zero if they exceed it, because nothing here clamps the result.
                int actualDuration = workingMinutes - stats.idleMinutes - stats.suspendedMinutes;
                // The int is divided by a double, so the result is fractional. For example, 480
                // working minutes minus 60 idle gives 420; with 8 hours per day that is 420 / 480
                // = 0.875 days.
                double durationInDays = actualDuration / (timeConversionFactors.HoursPerDay * 60.0);
                // The leading false is a fixed flag passed for every entry built here.
                return new global::Da.Report.Core.ProgressTableEntry(false, activity, id, name, durationInDays, stats, activityTimelineData, this.nearCriticalThreshold, this.vm);
            }
        }

        /// <summary>
        /// Turns a (previous, current) pair of driving-path snapshots into one change record.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CreateDrivingPathsChange : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Report.Core.DrivingPathInfo, global::Da.Report.Core.DrivingPathInfo>, global::Da.Shared.ImpactChartDrivingPathsChange>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CreateDrivingPathsChange()
            {
            }

            public override global::Da.Shared.ImpactChartDrivingPathsChange Invoke(global::System.Tuple<global::Da.Report.Core.DrivingPathInfo, global::Da.Report.Core.DrivingPathInfo> tupledArg)
            {
                global::Da.Report.Core.DrivingPathInfo previous = tupledArg.Item1;
                global::Da.Report.Core.DrivingPathInfo current = tupledArg.Item2;
                // The driving flag comes only from the current snapshot; the lengths are kept in
                // order, previous first and current second.
                return new global::Da.Shared.ImpactChartDrivingPathsChange(current.IsDriving, previous.Length, current.Length);
            }

            internal static readonly CreateDrivingPathsChange Instance = new CreateDrivingPathsChange();
        }

        /// <summary>
        /// Predicate used to keep progress table entries; it reads the entry's Progress value, not
        /// the duration computed in CreateProgressTableEntry.
        /// </summary>
        [global::System.Serializable]
        internal sealed class HasNonNegativeDuration : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Report.Core.ProgressTableEntry, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal HasNonNegativeDuration()
            {
            }

            public override bool Invoke(global::Da.Report.Core.ProgressTableEntry entry)
            {
                // Zero passes. A NaN Progress fails, because any comparison with NaN is false.
                return entry.Progress >= 0.0;
            }

            internal static readonly HasNonNegativeDuration Instance = new HasNonNegativeDuration();
        }

        [global::System.Serializable]
        internal sealed partial class CreatePeriodData : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, global::Da.Customization.CustomizedDiff, global::Da.Report.Core.PeriodData>
        {
            /// <summary>
            /// The fields below hold everything captured at construction; they are assigned once
            /// and never reassigned in this code.
            /// </summary>
            public global::Da.DelayCalculation.ScheduleInputsOutputsCache scheduleCache;

            public global::Da.DelayCalculation.PartitionedDataset partitioned;

            public global::System.DateTime baseDate;

            public global::Microsoft.FSharp.Core.FSharpValueOption<string> targetActivityIdString;

            public global::Microsoft.FSharp.Core.FSharpValueOption<string> nearCriticalThreshold;

            /// <summary>
            /// Holds one TextFragment array per index.
            /// </summary>
            public global::UtilFs.Collections.TypedIndexArray<global::Da.Shared.TextFragment[]> periodFragments;

            public global::UtilFs.Collections.TypedIndexArray<string> codes;

            public global::UtilFs.Collections.TypedIndexArray<string> names;

            public global::UtilFs.Collections.TypedIndexArray<global::Drarotro.Scheduling.Calendars.ProcessedCalendar> processedCalendars;

            public global::Da.Report.Core.ReportDataVM vm;

            /// <summary>
            /// Per-index offsets, kept alongside the single shared impactChartSamples memory.
            /// </summary>
            public global::UtilFs.Collections.TypedIndexArray<int> periodImpactChartSamplesOffset;

            /// <summary>
            /// Stored as ReadOnlyMemory, so holders of this object can read the samples but cannot
            /// change them through it.
            /// </summary>
            public global::System.ReadOnlyMemory<global::Da.Shared.ImpactChartSample> impactChartSamples;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CreatePeriodData(global::Da.DelayCalculation.ScheduleInputsOutputsCache scheduleCache, global::Da.DelayCalculation.PartitionedDataset partitioned, global::System.DateTime baseDate, global::Microsoft.FSharp.Core.FSharpValueOption<string> targetActivityIdString, global::Microsoft.FSharp.Core.FSharpValueOption<string> nearCriticalThreshold, global::UtilFs.Collections.TypedIndexArray<global::Da.Shared.TextFragment[]> periodFragments, global::UtilFs.Collections.TypedIndexArray<string> codes, global::UtilFs.Collections.TypedIndexArray<string> names, global::UtilFs.Collections.TypedIndexArray<global::Drarotro.Scheduling.Calendars.ProcessedCalendar> processedCalendars, global::Da.Report.Core.ReportDataVM vm, global::UtilFs.Collections.TypedIndexArray<int> periodImpactChartSamplesOffset, global::System.ReadOnlyMemory<global::Da.Shared.ImpactChartSample> impactChartSamples)
            {
                this.scheduleCache = scheduleCache;
                this.partitioned = partitioned;
                this.baseDate = baseDate;
                this.targetActivityIdString = targetActivityIdString;
                this.nearCriticalThreshold = nearCriticalThreshold;
                this.periodFragments = periodFragments;
                this.codes = codes;
                this.names = names;
                this.processedCalendars = processedCalendars;
                this.vm = vm;
                this.periodImpactChartSamplesOffset = periodImpactChartSamplesOffset;
                this.impactChartSamples = impactChartSamples;
            }
        }

        /// <summary>
        /// Stateless string-to-optional-bool converter that defers entirely to
        /// Serialization.Bool.deserialize; DeserializeBoolB through DeserializeBoolF below have the
        /// same body, each with its own shared Instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeserializeBoolA : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpValueOption<bool>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DeserializeBoolA()
            {
            }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<bool> Invoke(string str)
            {
                return Serialization.Bool.deserialize(str);
            }

            internal static readonly DeserializeBoolA Instance = new DeserializeBoolA();
        }

        /// <summary>
        /// Same behaviour as DeserializeBoolA.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeserializeBoolB : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpValueOption<bool>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DeserializeBoolB()
            {
            }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<bool> Invoke(string str)
            {
                return Serialization.Bool.deserialize(str);
            }

            internal static readonly DeserializeBoolB Instance = new DeserializeBoolB();
        }

        /// <summary>
        /// Same behaviour as DeserializeBoolA.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeserializeBoolC : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpValueOption<bool>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DeserializeBoolC()
            {
            }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<bool> Invoke(string str)
            {
                return Serialization.Bool.deserialize(str);
            }

            internal static readonly DeserializeBoolC Instance = new DeserializeBoolC();
        }

        /// <summary>
        /// Same behaviour as DeserializeBoolA.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeserializeBoolD : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpValueOption<bool>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DeserializeBoolD()
            {
            }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<bool> Invoke(string str)
            {
                return Serialization.Bool.deserialize(str);
            }

            internal static readonly DeserializeBoolD Instance = new DeserializeBoolD();
        }

        /// <summary>
        /// Same behaviour as DeserializeBoolA.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeserializeBoolE : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpValueOption<bool>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DeserializeBoolE()
            {
            }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<bool> Invoke(string str)
            {
                return Serialization.Bool.deserialize(str);
            }

            internal static readonly DeserializeBoolE Instance = new DeserializeBoolE();
        }

        /// <summary>
        /// Same behaviour as DeserializeBoolA.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeserializeBoolF : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpValueOption<bool>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DeserializeBoolF()
            {
            }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<bool> Invoke(string str)
            {
                return Serialization.Bool.deserialize(str);
            }

            internal static readonly DeserializeBoolF Instance = new DeserializeBoolF();
        }

        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public partial class TextMeasurer : global::System.IDisposable
        {
            /// <summary>
            /// Font used for every measurement; width results depend on it.
            /// </summary>
            internal global::System.Drawing.Font font;

            /// <summary>
            /// Returns the width in pixels that Windows Forms would use to draw text in the stored
            /// font.
            /// </summary>
            public int GetSingleLineWidth(string text)
            {
                // MeasureText is called with the default formatting flags, so the width reflects
                // TextRenderer's default layout rules.
                global::System.Drawing.Size size = global::System.Windows.Forms.TextRenderer.MeasureText(text, this.font);
                return size.Width;
            }
        }

        /// <summary>
        /// Two-case union, Relative with tag 0 and Absolute with tag 1. Equality, hashing and
        /// ordering all look only at the tag.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
        public sealed class WorkbookPathType : global::System.IEquatable<global::Da.Report.Core.WorkbookPathType>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Da.Report.Core.WorkbookPathType>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// Shared instance handed out by the Relative property, so repeated reads of Relative
            /// return the same object.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static readonly global::Da.Report.Core.WorkbookPathType _unique_Relative = new global::Da.Report.Core.WorkbookPathType(0);

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static readonly global::Da.Report.Core.WorkbookPathType _unique_Absolute = new global::Da.Report.Core.WorkbookPathType(1);

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.Report.Core.WorkbookPathType))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal WorkbookPathType(int _tag)
            {
                this._tag = _tag;
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static global::Da.Report.Core.WorkbookPathType Relative
            {
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return Core.WorkbookPathType._unique_Relative;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsRelative
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Reads the tag through the Tag property; 0 means Relative.
                    return this.Tag == 0;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static global::Da.Report.Core.WorkbookPathType Absolute
            {
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return Core.WorkbookPathType._unique_Absolute;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsAbsolute
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.Tag == 1;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public int Tag
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._tag;
                }
            }

            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                // Debugger text, built with F# structured printing of this value.
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Report.Core.WorkbookPathType, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Report.Core.WorkbookPathType, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                // Uses F# structured printing, so the text follows the case name.
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Report.Core.WorkbookPathType, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Report.Core.WorkbookPathType, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Da.Report.Core.WorkbookPathType>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Ordering follows the tag, so Relative sorts before Absolute: 0 - 1 gives -1. Null
            /// sorts before any non-null value, and two nulls compare equal.
            /// </summary>
            public int CompareTo(global::Da.Report.Core.WorkbookPathType obj)
            {
                if ((object)this != null)
                {
                    if ((object)obj != null)
                    {
                        int tag = this._tag;
                        int otherTag = obj._tag;
                        if (tag == otherTag)
                        {
                            return 0;
                        }
                        // With only two tags, the difference is always -1, 0 or 1.
                        return tag - otherTag;
                    }
                    return 1;
                }
                if ((object)obj != null)
                {
                    return -1;
                }
                return 0;
            }

            public int CompareTo(object obj)
            {
                // The cast throws InvalidCastException if obj is a different type; a null obj
                // passes the cast and is handled as null.
                return this.CompareTo((global::Da.Report.Core.WorkbookPathType)obj);
            }

            public int CompareTo(object obj, global::System.Collections.IComparer comp)
            {
                // Same ordering as the typed CompareTo; the comparer argument is not used.
                global::Da.Report.Core.WorkbookPathType workbookPathType = (global::Da.Report.Core.WorkbookPathType)obj;
                if ((object)this != null)
                {
                    if ((object)obj != null)
                    {
                        int tag = this._tag;
                        int otherTag = workbookPathType._tag;
                        if (tag == otherTag)
                        {
                            return 0;
                        }
                        return tag - otherTag;
                    }
                    return 1;
                }
                if ((object)obj != null)
                {
                    return -1;
                }
                return 0;
            }

            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if ((object)this != null)
                {
                    // The hash is the tag itself, so Relative hashes to 0 and Absolute to 1, in
                    // line with tag-only equality.
                    return this._tag;
                }
                return 0;
            }

            public sealed override int GetHashCode()
            {
                // Defers to the comparer overload, which ignores the comparer and returns the tag.
                return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(global::Da.Report.Core.WorkbookPathType obj, global::System.Collections.IEqualityComparer comp)
            {
                if ((object)this != null)
                {
                    if ((object)obj != null)
                    {
                        int tag = this._tag;
                        int otherTag = obj._tag;
                        return tag == otherTag;
                    }
                    return false;
                }
                // Reached only when this is null; in that case only a null argument counts as
                // equal.
                return (object)obj == null;
            }

            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
            {
                global::Da.Report.Core.WorkbookPathType self = this;
                // A value of any other type, or null, makes this overload return false.
                global::Da.Report.Core.WorkbookPathType workbookPathType = obj as global::Da.Report.Core.WorkbookPathType;
                if (workbookPathType != null)
                {
                    return self.Equals(workbookPathType, comp);
                }
                return false;
            }

            public bool Equals(global::Da.Report.Core.WorkbookPathType obj)
            {
                if ((object)this != null)
                {
                    if ((object)obj != null)
                    {
                        int tag = this._tag;
                        int otherTag = obj._tag;
                        return tag == otherTag;
                    }
                    return false;
                }
                return (object)obj == null;
            }

            public sealed override bool Equals(object obj)
            {
                // Objects of other types are unequal rather than an error, unlike
                // CompareTo(object), which throws on them.
                global::Da.Report.Core.WorkbookPathType workbookPathType = obj as global::Da.Report.Core.WorkbookPathType;
                if (workbookPathType != null)
                {
                    return this.Equals(workbookPathType);
                }
                return false;
            }
        }

        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public partial class BrowseExportPathCommand : global::System.Windows.Input.ICommand
        {
            /// <summary>
            /// View model the command works against.
            /// </summary>
            internal global::Da.Report.Core.ExportVM vm;

            /// <summary>
            /// Event source with the EventHandler/EventArgs shape.
            /// </summary>
            internal global::Microsoft.FSharp.Control.FSharpEvent<global::System.EventHandler, global::System.EventArgs> ev;
        }

        /// <summary>
        /// Supplies the file path for each workbook the report writes; every method takes a
        /// WorkbookPathType, so one implementation can give either the relative or the absolute
        /// form.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public interface WorkbookPaths
        {
            /// <summary>
            /// Path of the overview workbook in the requested form.
            /// </summary>
            string GetOverviewPath(global::Da.Report.Core.WorkbookPathType workbookPathType);

            /// <summary>
            /// Path of the workbook for the given period, in the requested form.
            /// </summary>
            string GetPeriodPath(global::Da.Report.Core.WorkbookPathType workbookPathType, global::Da.Report.Core.PeriodData periodData);

            /// <summary>
            /// Path of the progress tables legend workbook, in the requested form.
            /// </summary>
            string GetProgressTablesLegendPath(global::Da.Report.Core.WorkbookPathType workbookPathType);
        }
    }
}
