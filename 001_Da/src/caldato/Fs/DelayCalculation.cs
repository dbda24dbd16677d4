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
        static bool hasNoWorkingDay(Drarotro.WorkShift[] dayShifts) { return dayShifts.Length == 0; }

        static bool hasNoWorkingDays(Drarotro.Calendar cal) { return cal.StandardShifts.All(hasNoWorkingDay); }

        static DateTime snapshotDate(DelayCalculation.SnapshotToLoad s) { return s.Project.DataDate; }

        static string snapshotName(DelayCalculation.SnapshotToLoad s) { return s.Project.ProjectId; }

        public sealed partial class SimulatedDataset : IEquatable<SimulatedDataset>, IStructuralEquatable
        {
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

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is DelayCalculation.SimulatedDataset && Equals((DelayCalculation.SimulatedDataset)obj, comp);

            public override string ToString() => "[SimulatedDataset]";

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

            public sealed override bool Equals(object obj) =>
                obj is DelayCalculation.SimulatedDataset && Equals((DelayCalculation.SimulatedDataset)obj);
        }

        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed class PartitionedDataset : IEquatable<PartitionedDataset>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly DelayCalculation.SimulatedDataset eyg;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly DelayCalculation.CustomizedDataset eyh;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly DelayCalculation.StructureAnalyzedDataset eyi;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly DelayCalculation.DiffedDataset eyj;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly DelayCalculation.UnifiedDataset eyk;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Timeline eyl;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly TimelineAggregation.TimelineIntervalsAndInstants eym;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly UtilFs.Collections.TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>> eyn;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly TimeSpan eyo;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public DelayCalculation.SimulatedDataset simulated
            {
                [DebuggerNonUserCode]
                get
                { return this.eyg; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public DelayCalculation.CustomizedDataset customized
            {
                [DebuggerNonUserCode]
                get
                { return this.eyh; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public DelayCalculation.StructureAnalyzedDataset analyzed
            {
                [DebuggerNonUserCode]
                get
                { return this.eyi; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public DelayCalculation.DiffedDataset diffed
            {
                [DebuggerNonUserCode]
                get
                { return this.eyj; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public DelayCalculation.UnifiedDataset unified
            {
                [DebuggerNonUserCode]
                get
                { return this.eyk; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public Timeline timeline
            {
                [DebuggerNonUserCode]
                get
                { return this.eyl; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public TimelineAggregation.TimelineIntervalsAndInstants timelineIntervalsAndInstants
            {
                [DebuggerNonUserCode]
                get
                { return this.eym; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public UtilFs.Collections.TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>> calendarWorkingIntervals
            {
                [DebuggerNonUserCode]
                get
                { return this.eyn; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public TimeSpan time
            {
                [DebuggerNonUserCode]
                get
                { return this.eyo; }
            }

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
                    this.eyg = simulated;
                    this.eyh = customized;
                    this.eyi = analyzed;
                    this.eyj = diffed;
                    this.eyk = unified;
                    this.eyl = timeline;
                    this.eym = timelineIntervalsAndInstants;
                    this.eyn = calendarWorkingIntervals;
                    this.eyo = time;
                }
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int combine(int hash, int field) => -1640531527 + (field + ((hash << 6) + (hash >> 2)));

                int result = combine(0, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TimeSpan>(comp, eyo));
                result = combine(result, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>>>(comp, eyn));
                result = combine(result, eym.GetHashCode(comp));
                result = combine(result, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Timeline>(comp, eyl));
                result = combine(result, eyk.GetHashCode(comp));
                result = combine(result, eyj.GetHashCode(comp));
                result = combine(result, eyi.GetHashCode(comp));
                result = combine(result, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DelayCalculation.CustomizedDataset>(comp, eyh));
                return combine(result, eyg.GetHashCode(comp));
            }

            public sealed override int GetHashCode() =>
              GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(DelayCalculation.PartitionedDataset obj,
              IEqualityComparer comp) =>
                null != obj &&
                eyg.Equals(obj.eyg, comp) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DelayCalculation.CustomizedDataset>(comp, eyh, obj.eyh) &&
                eyi.Equals(obj.eyi, comp) && eyj.Equals(obj.eyj, comp) &&
                eyk.Equals(obj.eyk, comp) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Timeline>(comp, eyl, obj.eyl) &&
                eym.Equals(obj.eym, comp) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>>>(comp, eyn,
                  obj.eyn) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TimeSpan>(comp, eyo, obj.eyo);

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is DelayCalculation.PartitionedDataset && Equals((DelayCalculation.PartitionedDataset)obj, comp);

            public override string ToString() => "[PartitionedDataset]";

            public bool Equals(DelayCalculation.PartitionedDataset obj) =>
                null != obj && eyg.Equals(obj.eyg) &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DelayCalculation.CustomizedDataset>(eyh, obj.eyh) &&
                eyi.Equals(obj.eyi) && eyj.Equals(obj.eyj) && eyk.Equals(obj.eyk) &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Timeline>(eyl, obj.eyl) && eym.Equals(obj.eym) &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>>>(eyn,
                  obj.eyn) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TimeSpan>(eyo, obj.eyo);

            public sealed override bool Equals(object obj) =>
                obj is DelayCalculation.PartitionedDataset && this.Equals((DelayCalculation.PartitionedDataset)obj);
        }

        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed class UnificationActivity : IEquatable<UnificationActivity>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string eyp;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly HashSet<string> eyq;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public DateTime eyr;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly List<(UnificationActivity, RelationshipType)> eys;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public DelayCalculation.VisitState eyt;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string code
            {
                [DebuggerNonUserCode]
                get
                { return this.eyp; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public HashSet<string> names
            {
                [DebuggerNonUserCode]
                get
                { return this.eyq; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public DateTime earliestActualFinish
            {
                [DebuggerNonUserCode]
                get
                { return this.eyr; }
                [DebuggerNonUserCode]
                set
                { this.eyr = value; }
            }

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
                { return this.eyt; }
                [DebuggerNonUserCode]
                set
                { this.eyt = value; }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UnificationActivity))]
            public UnificationActivity(string code, HashSet<string> names, DateTime earliestActualFinish,
              List<(UnificationActivity, RelationshipType)> predecessors,
              DelayCalculation.VisitState visitState)
            {
                {
                    this.eyp = code;
                    this.eyq = names;
                    this.eyr = earliestActualFinish;
                    this.eys = predecessors;
                    this.eyt = visitState;
                }
            }

            public override string ToString() =>
              ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<UnificationActivity, string>, Unit, string, string, UnificationActivity>("%+A")).Invoke(this);

            public int GetHashCode(IEqualityComparer comp)
            {
                int combine(int hash, int field) => -1640531527 + (field + ((hash << 6) + (hash >> 2)));

                int result = combine(0, eyt.GetHashCode(comp));
                result = combine(result, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<List<(UnificationActivity, RelationshipType)>>(comp, eys));
                result = combine(result, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, eyr));
                result = combine(result, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<HashSet<string>>(comp, eyq));
                return combine(result, eyp == null ? 0 : eyp.GetHashCode());
            }

            public sealed override int GetHashCode() =>
              GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(DelayCalculation.UnificationActivity obj, IEqualityComparer comp) =>
                null != obj && string.Equals(eyp, obj.eyp) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<HashSet<string>>(comp, eyq, obj.eyq) &&
                DateTime.Equals(eyr, obj.eyr) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<List<(UnificationActivity, RelationshipType)>>(comp, eys, obj.eys) &&
                eyt.Equals(obj.eyt, comp);

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is DelayCalculation.UnificationActivity && Equals((DelayCalculation.UnificationActivity)obj, comp);

            public bool Equals(UnificationActivity obj) =>
              null != obj && string.Equals(eyp, obj.eyp) &&
              LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<HashSet<string>>(eyq, obj.eyq) &&
              DateTime.Equals(eyr, obj.eyr) &&
              LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<List<(UnificationActivity, RelationshipType)>>(eys, obj.eys) &&
              eyt.Equals(obj.eyt);

            public sealed override bool Equals(object obj) =>
                obj is DelayCalculation.UnificationActivity && Equals((DelayCalculation.UnificationActivity)obj);
        }
    }
}
