/*
 * Holds small calendar and snapshot helpers and three record-shaped types for the delay
 * calculation: the equality members of SimulatedDataset, the immutable PartitionedDataset, and the
 * partly mutable UnificationActivity. PartitionedDataset bundles the simulated, customized,
 * analyzed, diffed and unified datasets with timeline data, per-calendar working intervals and a
 * time span, all set once by its constructor. Each type compares and hashes field by field. The
 * overloads that take an IEqualityComparer pass it down to nested datasets, while the
 * parameterless Equals overloads use F#'s ER-mode generic equality. UnificationActivity links to
 * its predecessor activities and has settable earliestActualFinish and visitState, so its equality
 * and hash follow those live values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.FSharp.Core;
using Drarotro;
using Da.Shared;

namespace Da
{
    public static partial class DelayCalculation
    {                
        /// <summary>
        /// A day counts as non-working exactly when its shift array is empty; a null array throws
        /// instead of returning true.
        /// </summary>
        static bool hasNoWorkingDay(Drarotro.WorkShift[] dayShifts) { return dayShifts.Length == 0; }

        /// <summary>
        /// All is vacuously true, so a calendar whose StandardShifts sequence is empty also counts
        /// as having no working days. For example, days [[], []] give true, while [[], [shift]]
        /// give false.
        /// </summary>
        static bool hasNoWorkingDays(Drarotro.Calendar cal) { return cal.StandardShifts.All(hasNoWorkingDay); }

        /// <summary>
        /// A snapshot's date is its project's DataDate, not a load or file time.
        /// </summary>
        static DateTime snapshotDate(DelayCalculation.SnapshotToLoad s) { return s.Project.DataDate; }

        /// <summary>
        /// The project's ProjectId doubles as the snapshot's display name.
        /// </summary>
        static string snapshotName(DelayCalculation.SnapshotToLoad s) { return s.Project.ProjectId; }

        public sealed partial class SimulatedDataset : IEquatable<SimulatedDataset>, IStructuralEquatable
        {
            /// <summary>
            /// Checks fields in this order and stops at the first mismatch, so the later, more
            /// expensive comparisons of simulations and driving-path flags only run when the
            /// earlier fields match. A null argument gives false; the comparer reaches every nested
            /// comparison.
            /// </summary>
            public bool Equals(DelayCalculation.SimulatedDataset obj,
              IEqualityComparer comp) =>
                null != obj &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DelayCalculation.CustomizedDataset>(comp, _customized, obj._customized) &&
                _analyzed.Equals(obj._analyzed, comp) && _diffed.Equals(obj._diffed, comp) &&
                _unified.Equals(obj._unified, comp) && _simulationParameters.Equals(obj._simulationParameters, comp) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<Simulation.DiffSimulation>>(comp, _simulations,
                  obj._simulations) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<bool>>(comp, _isActInAnyDrivingPath,
                  obj._isActInAnyDrivingPath) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TimeSpan>(comp, _time, obj._time);

            /// <summary>
            /// Anything that is not a SimulatedDataset, including null, compares unequal without
            /// throwing.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is DelayCalculation.SimulatedDataset && Equals((DelayCalculation.SimulatedDataset)obj, comp);

            /// <summary>
            /// Prints a fixed tag rather than field contents, so logs do not try to render the
            /// large nested datasets.
            /// </summary>
            public override string ToString() => "[SimulatedDataset]";

            /// <summary>
            /// Same field order as the comparer overload, but it uses ER-mode generic equality,
            /// under which NaN values inside nested data compare equal to themselves.
            /// </summary>
            public bool Equals(DelayCalculation.SimulatedDataset obj) =>
                null != obj &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DelayCalculation.CustomizedDataset>(_customized, obj._customized) &&
                _analyzed.Equals(obj._analyzed) && _diffed.Equals(obj._diffed) &&
                _unified.Equals(obj._unified) && _simulationParameters.Equals(obj._simulationParameters) &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<Simulation.DiffSimulation>>(_simulations,
                  obj._simulations) &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<bool>>(_isActInAnyDrivingPath,
                  obj._isActInAnyDrivingPath) &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TimeSpan>(_time, obj._time);

            /// <summary>
            /// Routes object equality to the typed ER overload, so collections that use default
            /// equality get ER semantics.
            /// </summary>
            public sealed override bool Equals(object obj) =>
                obj is DelayCalculation.SimulatedDataset && Equals((DelayCalculation.SimulatedDataset)obj);
        }

        /// <summary>
        /// Immutable record that keeps the simulated result together with every earlier stage it
        /// came from, plus timeline and calendar interval data. Equality and hashing cover all nine
        /// fields.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed class PartitionedDataset : IEquatable<PartitionedDataset>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly DelayCalculation.SimulatedDataset _simulated;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly DelayCalculation.CustomizedDataset _customized;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly DelayCalculation.StructureAnalyzedDataset _analyzed;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly DelayCalculation.DiffedDataset _diffed;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly DelayCalculation.UnifiedDataset _unified;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Timeline _timeline;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly TimelineAggregation.TimelineIntervalsAndInstants _timelineIntervalsAndInstants;

            /// <summary>
            /// Holds one read-only memory slice of CalendarWorkingInterval per entry of the typed
            /// index array. Element comparison is left to the generic equality helpers.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly UtilFs.Collections.TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>> _calendarWorkingIntervals;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly TimeSpan _time;

            /// <summary>
            /// The indices 0 to 8 in these CompilationMapping attributes record the field order for
            /// F# reflection and printing. They must stay in step with the constructor's parameter
            /// order if fields are added or reordered.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public DelayCalculation.SimulatedDataset simulated
            {
                [DebuggerNonUserCode]
                get
                { return this._simulated; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public DelayCalculation.CustomizedDataset customized
            {
                [DebuggerNonUserCode]
                get
                { return this._customized; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public DelayCalculation.StructureAnalyzedDataset analyzed
            {
                [DebuggerNonUserCode]
                get
                { return this._analyzed; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public DelayCalculation.DiffedDataset diffed
            {
                [DebuggerNonUserCode]
                get
                { return this._diffed; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public DelayCalculation.UnifiedDataset unified
            {
                [DebuggerNonUserCode]
                get
                { return this._unified; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public Timeline timeline
            {
                [DebuggerNonUserCode]
                get
                { return this._timeline; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public TimelineAggregation.TimelineIntervalsAndInstants timelineIntervalsAndInstants
            {
                [DebuggerNonUserCode]
                get
                { return this._timelineIntervalsAndInstants; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public UtilFs.Collections.TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>> calendarWorkingIntervals
            {
                [DebuggerNonUserCode]
                get
                { return this._calendarWorkingIntervals; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public TimeSpan time
            {
                [DebuggerNonUserCode]
                get
                { return this._time; }
            }

            /// <summary>
            /// DynamicDependency keeps every field and property of this type when trimming, because
            /// reflection-based printing and comparison read them. The constructor stores the
            /// references exactly as passed and does no checks. simulated, analyzed, diffed,
            /// unified and timelineIntervalsAndInstants must not be null, because hashing and the
            /// Equals overloads call instance methods on them.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PartitionedDataset))]
            public PartitionedDataset(DelayCalculation.SimulatedDataset simulated,
              DelayCalculation.CustomizedDataset customized,
              DelayCalculation.StructureAnalyzedDataset analyzed,
              DelayCalculation.DiffedDataset diffed,
              DelayCalculation.UnifiedDataset unified, Timeline timeline,
              TimelineAggregation.TimelineIntervalsAndInstants timelineIntervalsAndInstants,
              UtilFs.Collections.TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>> calendarWorkingIntervals,
              TimeSpan time)
            {
                {
                    this._simulated = simulated;
                    this._customized = customized;
                    this._analyzed = analyzed;
                    this._diffed = diffed;
                    this._unified = unified;
                    this._timeline = timeline;
                    this._timelineIntervalsAndInstants = timelineIntervalsAndInstants;
                    this._calendarWorkingIntervals = calendarWorkingIntervals;
                    this._time = time;
                }
            }

            /// <summary>
            /// Folds the field hashes from the last field (_time) back to the first (_simulated).
            /// Each step feeds the running result into combine, so the same values in a different
            /// field order give a different hash. Every field that Equals compares is hashed here,
            /// which keeps equal instances on equal hashes as long as the nested types do the same.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                // Mixes the running hash with shifted copies of itself before adding the field
                // hash and the constant. For example, combine(0, 5) is -1640531527 + 5 =
                // -1640531522.
                int combine(int hash, int field) => -1640531527 + (field + ((hash << 6) + (hash >> 2)));

                int result = combine(0, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TimeSpan>(comp, _time));
                result = combine(result, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>>>(comp, _calendarWorkingIntervals));
                result = combine(result, _timelineIntervalsAndInstants.GetHashCode(comp));
                result = combine(result, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Timeline>(comp, _timeline));
                result = combine(result, _unified.GetHashCode(comp));
                result = combine(result, _diffed.GetHashCode(comp));
                result = combine(result, _analyzed.GetHashCode(comp));
                result = combine(result, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DelayCalculation.CustomizedDataset>(comp, _customized));
                return combine(result, _simulated.GetHashCode(comp));
            }

            /// <summary>
            /// Uses F#'s GenericEqualityComparer, so the default hash matches what
            /// GetHashCode(comp) gives for that comparer.
            /// </summary>
            public sealed override int GetHashCode() =>
              GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Stops at the first mismatch. Timeline and the calendar intervals go through the
            /// generic helpers with comp, while the dataset fields use their own comparer-taking
            /// Equals.
            /// </summary>
            public bool Equals(DelayCalculation.PartitionedDataset obj,
              IEqualityComparer comp) =>
                null != obj &&
                _simulated.Equals(obj._simulated, comp) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DelayCalculation.CustomizedDataset>(comp, _customized, obj._customized) &&
                _analyzed.Equals(obj._analyzed, comp) && _diffed.Equals(obj._diffed, comp) &&
                _unified.Equals(obj._unified, comp) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Timeline>(comp, _timeline, obj._timeline) &&
                _timelineIntervalsAndInstants.Equals(obj._timelineIntervalsAndInstants, comp) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>>>(comp, _calendarWorkingIntervals,
                  obj._calendarWorkingIntervals) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TimeSpan>(comp, _time, obj._time);

            /// <summary>
            /// A null or foreign-typed obj gives false instead of an invalid cast.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is DelayCalculation.PartitionedDataset && Equals((DelayCalculation.PartitionedDataset)obj, comp);

            /// <summary>
            /// Fixed tag only, so calendar interval memory and nested datasets are never formatted.
            /// </summary>
            public override string ToString() => "[PartitionedDataset]";

            /// <summary>
            /// ER-mode counterpart of the comparer overload, with the same field order and early
            /// exit.
            /// </summary>
            public bool Equals(DelayCalculation.PartitionedDataset obj) =>
                null != obj && _simulated.Equals(obj._simulated) &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DelayCalculation.CustomizedDataset>(_customized, obj._customized) &&
                _analyzed.Equals(obj._analyzed) && _diffed.Equals(obj._diffed) && _unified.Equals(obj._unified) &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Timeline>(_timeline, obj._timeline) && _timelineIntervalsAndInstants.Equals(obj._timelineIntervalsAndInstants) &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>>>(_calendarWorkingIntervals,
                  obj._calendarWorkingIntervals) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TimeSpan>(_time, obj._time);

            /// <summary>
            /// Sends untyped equality to the ER overload above.
            /// </summary>
            public sealed override bool Equals(object obj) =>
                obj is DelayCalculation.PartitionedDataset && this.Equals((DelayCalculation.PartitionedDataset)obj);
        }

        /// <summary>
        /// Activity node used during unification. It has a code, a set of names, an earliest actual
        /// finish, typed links to predecessor activities and a visit state. Only
        /// earliestActualFinish and visitState can change after construction. The names set and the
        /// predecessor list are stored by reference, so changes the caller makes to them later show
        /// up here as well.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed class UnificationActivity : IEquatable<UnificationActivity>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _code;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly HashSet<string> _names;

            /// <summary>
            /// A public, writable field behind the earliestActualFinish setter, so it can be
            /// updated in place without rebuilding the record.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public DateTime _earliestActualFinish;

            /// <summary>
            /// Backing store for predecessors. Each entry pairs another UnificationActivity with
            /// the RelationshipType of the link, so activities form a graph of shared references
            /// rather than a tree of copies.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly List<(UnificationActivity, RelationshipType)> eys;

            /// <summary>
            /// A public, writable visit marker that a graph walk can update in place, alongside the
            /// visitState property.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public DelayCalculation.VisitState _visitState;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string code
            {
                [DebuggerNonUserCode]
                get
                { return this._code; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public HashSet<string> names
            {
                [DebuggerNonUserCode]
                get
                { return this._names; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public DateTime earliestActualFinish
            {
                [DebuggerNonUserCode]
                get
                { return this._earliestActualFinish; }
                [DebuggerNonUserCode]
                set
                { this._earliestActualFinish = value; }
            }

            /// <summary>
            /// Returns the live list, so adding to it changes this activity's links, and with them
            /// its equality and hash.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public List<(UnificationActivity, RelationshipType)> predecessors
            {
                [DebuggerNonUserCode]
                get
                { return this.eys; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public DelayCalculation.VisitState visitState
            {
                [DebuggerNonUserCode]
                get
                { return this._visitState; }
                [DebuggerNonUserCode]
                set
                { this._visitState = value; }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UnificationActivity))]
            public UnificationActivity(string code, HashSet<string> names, DateTime earliestActualFinish,
              List<(UnificationActivity, RelationshipType)> predecessors,
              DelayCalculation.VisitState visitState)
            {
                {
                    this._code = code;
                    this._names = names;
                    this._earliestActualFinish = earliestActualFinish;
                    this.eys = predecessors;
                    this._visitState = visitState;
                }
            }

            /// <summary>
            /// Formats the whole record with F#'s %+A structured printing. This walks the fields,
            /// including predecessor activities, so long predecessor chains make long strings.
            /// </summary>
            public override string ToString() =>
              ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<UnificationActivity, string>, Unit, string, string, UnificationActivity>("%+A")).Invoke(this);

            /// <summary>
            /// Starts from _visitState and folds in the predecessors, earliest finish, names and
            /// code. The code hash uses string.GetHashCode directly, with 0 for null, and ignores
            /// comp. Because visitState and earliestActualFinish are settable, the hash changes
            /// when they change. An activity should therefore not be changed while it is a key in a
            /// hash-based collection.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int combine(int hash, int field) => -1640531527 + (field + ((hash << 6) + (hash >> 2)));

                int result = combine(0, _visitState.GetHashCode(comp));
                result = combine(result, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<List<(UnificationActivity, RelationshipType)>>(comp, eys));
                result = combine(result, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, _earliestActualFinish));
                result = combine(result, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<HashSet<string>>(comp, _names));
                return combine(result, _code == null ? 0 : _code.GetHashCode());
            }

            public sealed override int GetHashCode() =>
              GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Compares code with ordinal, null-safe string equality. DateTime.Equals compares only
            /// ticks, so two finishes with the same ticks but different DateTimeKind count as
            /// equal. Predecessors and names go through the generic comparer, and the visit state
            /// through its own comparer-taking Equals.
            /// </summary>
            public bool Equals(DelayCalculation.UnificationActivity obj, IEqualityComparer comp) =>
                null != obj && string.Equals(_code, obj._code) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<HashSet<string>>(comp, _names, obj._names) &&
                DateTime.Equals(_earliestActualFinish, obj._earliestActualFinish) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<List<(UnificationActivity, RelationshipType)>>(comp, eys, obj.eys) &&
                _visitState.Equals(obj._visitState, comp);

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is DelayCalculation.UnificationActivity && Equals((DelayCalculation.UnificationActivity)obj, comp);

            /// <summary>
            /// ER-mode version with the same order: code first, then names, finish, predecessors
            /// and visit state, stopping at the first difference.
            /// </summary>
            public bool Equals(UnificationActivity obj) =>
              null != obj && string.Equals(_code, obj._code) &&
              LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<HashSet<string>>(_names, obj._names) &&
              DateTime.Equals(_earliestActualFinish, obj._earliestActualFinish) &&
              LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<List<(UnificationActivity, RelationshipType)>>(eys, obj.eys) &&
              _visitState.Equals(obj._visitState);

            /// <summary>
            /// Untyped equality falls back to the typed ER overload; null or other types give
            /// false.
            /// </summary>
            public sealed override bool Equals(object obj) =>
                obj is DelayCalculation.UnificationActivity && Equals((DelayCalculation.UnificationActivity)obj);
        }
    }
}
