using System;
using System.Collections;
using System.Collections.Generic;
using Drarotro;
using Drarotro.Scheduling;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da
{
    // Pieces of the DelayCalculation module's types and closures: members of the stage types and the closures' Invoke.
    public static partial class DelayCalculation
    {
        public sealed partial class UnifiedDataset
        {
            internal readonly Types.UnifiedSchedule<Calendars.ProcessedCalendar> _schedule;
            internal readonly TypedIndexArray<Types.ScheduleSnapshot> _snapshots;
            internal readonly LoadedDataset _loaded;
            internal readonly TypedIndexArray<TypedIndexArray<int>> _activityIdsBySnapshot;
            internal readonly TimeSpan _time;

            public UnifiedDataset(Types.UnifiedSchedule<Calendars.ProcessedCalendar> schedule, TypedIndexArray<Types.ScheduleSnapshot> snapshots,
                LoadedDataset loaded, TypedIndexArray<TypedIndexArray<int>> activityIdsBySnapshot, TimeSpan time)
            {
                _schedule = schedule;
                _snapshots = snapshots;
                _loaded = loaded;
                _activityIdsBySnapshot = activityIdsBySnapshot;
                _time = time;
            }

            /// The unified network, WBS and calendars of all snapshots.
            public Types.UnifiedSchedule<Calendars.ProcessedCalendar> schedule => _schedule;
            /// Each snapshot over the unified network, in data-date order.
            public TypedIndexArray<Types.ScheduleSnapshot> snapshots => _snapshots;
            public LoadedDataset loaded => _loaded;
            /// For each snapshot, the unified id of each of its activities.
            public TypedIndexArray<TypedIndexArray<int>> activityIdsBySnapshot => _activityIdsBySnapshot;
            public TimeSpan time => _time;

            /// <summary>
            /// The comparer is ignored.
            /// </summary>
            public bool Equals(UnifiedDataset obj, IEqualityComparer comp) => Equals(obj);
            /// <summary>
            /// Combines all five fields. The IEqualityComparer overload below returns the same
            /// value.
            /// </summary>
            public override int GetHashCode() => HashCode.Combine(_schedule, _snapshots, _loaded, _activityIdsBySnapshot, _time);
            public int GetHashCode(IEqualityComparer comp) => GetHashCode();
        }

        public partial class CachedScheduleOutputs
        {
            /// <summary>
            /// Each call runs the creator's callback with this object.
            /// </summary>
            public void Dispose() => onDispose.Invoke(this);
        }

        public partial class CachedScheduleInputs
        {
            public void Dispose() => onDispose.Invoke(this);
        }

        public partial class CachedScheduleInputsAndOutputs
        {
            public void Dispose() => onDispose.Invoke(this);
        }

        internal sealed partial class ReportPeriodFraction
        {
            /// Records this period's fraction done and reports the whole simulation's percentage.
            public override Unit Invoke(double fraction)
            {
                double total;
                // Several periods may report at once. The write and the sum are taken under one
                // lock, so the total matches a single state of the dictionary.
                lock (fractionCompleteByPeriod)
                {
                    fractionCompleteByPeriod[periodId] = fraction;
                    total = 0.0;
                    foreach (var done in fractionCompleteByPeriod.Values) total += done;
                }
                // The cast truncates. For example, with 4 periods at 1.0, 0.5, 0 and 0, the total
                // is 1.5, and 1.5 × 0.25 × 100 reports 37.
                reportPercent.Invoke((int)(total * invNumPeriods * 100.0));
                return null;
            }
        }

        internal sealed partial class SnapshotDateDefault
        {
            /// <summary>
            /// A snapshot with no data date falls back to DateTime.MinValue.
            /// </summary>
            public override DateTime Invoke(ValueTuple<int, ParsedEntry<bool, XerParser.Output>> indexed) =>
                UtilFs.ValueOption.getOrElse(DateTime.MinValue, indexed.Item2.output.Schedule.ProjectInfo.DataDate);
        }

        internal sealed partial class DateTimeToMin5
        {
            /// <summary>
            /// Converted relative to the captured baseDate, so every value shares one origin.
            /// </summary>
            public override int Invoke(DateTime dt) => Calendars.dateTimeToMin(baseDate, dt);
        }
    }
}
