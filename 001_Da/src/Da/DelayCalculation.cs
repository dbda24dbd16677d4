/*
 * Defines the chain of immutable dataset stages a delay calculation passes through: a unified
 * dataset, a diffed one built on it, a structure-analyzed one, a customized one and a simulated
 * one. Each later stage's constructor takes references to the earlier stages plus the stage's own
 * results and a TimeSpan, so a simulated dataset carries the whole history of the pipeline.
 * Equality and hashing are structural and compose: a stage compares its own fields and calls
 * Equals or GetHashCode on the stage objects it holds. The customized stage is the exception,
 * since it defines no equality of its own and is compared by reference.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Da;

namespace Da
{ /// <summary>
  /// General result state of delay calculation
  /// </summary>
    public static partial class DelayCalculation
    {
        /// <summary>
        /// Unified dataset (result of unification pipeline)
        /// </summary>
        public sealed partial class UnifiedDataset : IEquatable<UnifiedDataset>, System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Non-generic structural overload. A null argument or any argument that is not a
            /// UnifiedDataset gives false. Otherwise the comparison is forwarded to the typed
            /// overload with the same comparer.
            /// </summary>
            public bool Equals(Object obj, System.Collections.IEqualityComparer comp) => 
                (obj is UnifiedDataset other) ? Equals(other, comp) : false;

            /// <summary>
            /// Returns a fixed tag rather than any field contents, so printing a dataset never
            /// walks its snapshot arrays.
            /// </summary>
            public override string ToString() =>"[UnifiedDataset]";

            /// <summary>
            /// Comparer-free equality used by Equals(object). A null argument is unequal. Otherwise
            /// the fields are compared through F# generic equality rather than by reference
            /// identity of the fields.
            /// </summary>
            public bool Equals(UnifiedDataset? obj)
            {
            // Each nested ?: acts as an and-chain over _schedule, _snapshots, _loaded,
            // _activityIdsBySnapshot and _time, in that order. A false at any level collapses the
            // result to false, and later fields are not compared at all.
            return (this != null) ? ((obj != null) && (this._schedule.Equals(obj._schedule) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot>>(this._snapshots, obj._snapshots) ? 
                this._loaded.Equals(obj._loaded) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<UtilFs.Collections.TypedIndexArray<int>>>(this._activityIdsBySnapshot, obj._activityIdsBySnapshot) ? 
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TimeSpan>(this._time, obj._time) : false : false : false : false)) : (obj == null);
            }
            /// <summary>
            /// Routes object equality to the typed overload. Anything that is not a UnifiedDataset,
            /// including null, is unequal.
            /// </summary>
            public sealed override bool Equals(Object? obj) => 
                (obj is UnifiedDataset other) ? Equals(other) : false;
        }

        /// <summary>
        /// Analysis-ready dataset (result of differentiation and default customization)
        /// </summary>
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed class DiffedDataset : IEquatable<DiffedDataset>, System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Backing fields are internal and hidden from the debugger view. The constructor
            /// assigns them, and the read-only properties below expose them.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UnifiedDataset _unified;

            /// <summary>
            /// Diff results are kept in one TypedIndexArray, which is compared and hashed as a
            /// whole through F# generic equality and hashing.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UtilFs.Collections.TypedIndexArray<DiffedSnapshots>  _diffs;

            /// <summary>
            /// Duration recorded for this stage. It takes part in equality and hashing, so two
            /// datasets with identical contents but different times are unequal.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
             internal TimeSpan _time;

            /// <summary>
            /// The CompilationMapping indexes 0, 1 and 2 give the record field order seen by F#
            /// reflection. They have to stay in step with the constructor's parameter order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public DelayCalculation.UnifiedDataset unified 
            { 
                [DebuggerNonUserCode]
                get => this._unified;
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public UtilFs.Collections.TypedIndexArray<DiffedSnapshots> diffs
            {
                [DebuggerNonUserCode]
                get => this._diffs; 
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public TimeSpan time { 
                [DebuggerNonUserCode]
                get => this._time;
            }

            /// <summary>
            /// DynamicDependency keeps all fields and properties of this type when the assembly is
            /// trimmed, since reflection reaches them without a static reference.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DelayCalculation.DiffedDataset))]
            public DiffedDataset(DelayCalculation.UnifiedDataset unified, UtilFs.Collections.TypedIndexArray<DiffedSnapshots> diffs, TimeSpan time)
            {
                // Stores the three arguments as given. No null check is made here, and unified and
                // diffs are not checked against each other.
                this._unified = unified; 
                this._diffs = diffs; 
                this._time = time; 
            }
            /// <summary>
            /// Structural hash through the supplied comparer. Fields are combined in reverse
            /// declaration order: time first, then diffs, then the unified stage.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp) 
            {
                if (this != null)
                {
                    int num = 0;
                    // Each step adds a fixed constant, the field hash and a mix of the running
                    // value, (num << 6) + (num >> 2). From num = 0 the first step is just the
                    // constant plus the time hash. For a running value of 8, the mix adds 512 + 2
                    // = 514 before the next field hash. Because each step feeds the next,
                    // reordering the fields changes the result.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TimeSpan>(comp, this._time) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<DiffedSnapshots>>(comp, this._diffs) + ((num << 6) + (num >> 2)));
                    // Delegates to UnifiedDataset.GetHashCode(comp), so this stage's hash changes
                    // whenever anything hashed in the unified stage does.
                    num = -1640531527 + (this._unified.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }
            /// <summary>
            /// The parameterless hash passes the F# generic equality comparer into the
            /// comparer-based overload, so both routes produce the same value.
            /// </summary>
            public sealed override int GetHashCode()=>GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            /// <summary>
            /// Comparer-based equality compares unified first, then diffs, then time, each through
            /// the supplied comparer. A null argument is unequal.
            /// </summary>
            public bool Equals(DelayCalculation.DiffedDataset? obj, System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        DelayCalculation.UnifiedDataset thisUnified = this._unified;
                        DelayCalculation.UnifiedDataset otherUnified = obj._unified;
                        // Short-circuits: diffs are compared only once the unified stages match,
                        // and time only after that.
                        return (thisUnified.Equals(otherUnified, comp) ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<DiffedSnapshots>>(comp, this._diffs, obj._diffs) ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TimeSpan>(comp, this._time, obj._time) : false : false);
                    }

                    return false;
                }

                return obj == null;
            }
            /// <summary>
            /// Non-generic entry point of IStructuralEquatable. The as cast turns null or any other
            /// type into false instead of throwing.
            /// </summary>
            public bool Equals(Object obj, System.Collections.IEqualityComparer comp)
            {
                DelayCalculation.DiffedDataset? other = obj as DelayCalculation.DiffedDataset;
                if (other != null)
                {
                    return Equals(other, comp);
                }

                return false;
            }
            /// <summary>
            /// Fixed tag, same as the other stages; no contents are printed.
            /// </summary>
            public override string ToString() => "[DiffedDataset]";

            /// <summary>
            /// Comparer-free variant with the same field order, using UnifiedDataset.Equals and F#
            /// generic equality without a comparer.
            /// </summary>
            public bool Equals(DelayCalculation.DiffedDataset? obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return this._unified.Equals(obj._unified) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<DiffedSnapshots>>(this._diffs, obj._diffs) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TimeSpan>(this._time, obj._time) : false : false;
                    }

                    return false;
                }

                return obj == null;
            }
            /// <summary>
            /// A DiffedDataset is never equal to a bare UnifiedDataset, even when it wraps an equal
            /// one, because the cast fails first.
            /// </summary>
            public sealed override bool Equals(Object? obj)
            {
                DelayCalculation.DiffedDataset? other = obj as DelayCalculation.DiffedDataset;
                if (other != null)
                {
                    return Equals(other);
                }

                return false;
            }

        }
        /// <summary>
        /// Analysis ready dataset with structure analysis
        /// </summary>
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed class StructureAnalyzedDataset : IEquatable<StructureAnalyzedDataset>, System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// An earlier stage, held alongside a separate unified reference. Both take part in
            /// equality and hashing independently.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DelayCalculation.DiffedDataset _diffed;

            /// <summary>
            /// Kept apart from _diffed.unified and compared on its own. Nothing here checks that
            /// the two refer to the same unified dataset.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DelayCalculation.UnifiedDataset _unified;

            /// <summary>
            /// _structures and _structuresByProject share an element type, but equality and hashing
            /// treat them as distinct fields. Swapping their contents therefore changes the result.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UtilFs.Collections.TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual>  _structures;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UtilFs.Collections.TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual>  _structuresByProject;

            /// <summary>
            /// Stage duration. It is part of equality and hashing, like every other field.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TimeSpan _time;

            /// <summary>
            /// Field indexes 0 to 4 give the record order for F# reflection and match the
            /// constructor parameters.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public DelayCalculation.DiffedDataset diffed 
            { 
                [DebuggerNonUserCode]
                get => this._diffed; 
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public DelayCalculation.UnifiedDataset unified 
            { 
                [DebuggerNonUserCode]
                get => this._unified; 
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public UtilFs.Collections.TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual> structures
            {
                [DebuggerNonUserCode]
                get => this._structures;
            }
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public UtilFs.Collections.TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual> structuresByProject
            {
                [DebuggerNonUserCode]
                get => this._structuresByProject;
            }
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public TimeSpan time
            {
                [DebuggerNonUserCode]
                get => this._time;
            }

            /// <summary>
            /// Preserves all fields and properties of this type against trimming for
            /// reflection-based access.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DelayCalculation.StructureAnalyzedDataset))]
            public StructureAnalyzedDataset(DelayCalculation.DiffedDataset diffed, DelayCalculation.UnifiedDataset unified, UtilFs.Collections.TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual> structures, UtilFs.Collections.TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual> structuresByProject, TimeSpan time)
            {
                // Plain assignment of all five values. The diffed and unified arguments are stored
                // without being compared.
                this._diffed = diffed;
                this._unified = unified;
                this._structures = structures;
                this._structuresByProject = structuresByProject;
                this._time = time;
            }
            /// <summary>
            /// Hashes five fields in reverse order: time, structuresByProject, structures, unified,
            /// diffed. The last two use the stage objects' own comparer-based hashes. Since
            /// DiffedDataset hashes its own unified stage, unified data enters this hash twice.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp) 
            {
                if (this != null)
                {
                    int num = 0;
                    // Uses the same mixing step as DiffedDataset: constant plus field hash plus
                    // (num << 6) + (num >> 2), with each result feeding the next step.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TimeSpan>(comp, this._time) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual>>(comp, this._structuresByProject) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual>>(comp, this._structures) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this._unified.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this._diffed.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }
            /// <summary>
            /// The parameterless hash uses the F# generic equality comparer so it agrees with the
            /// comparer-based overload.
            /// </summary>
            public sealed override int GetHashCode() =>GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            /// <summary>
            /// Comparer-based equality compares diffed first, then unified, structures,
            /// structuresByProject and time. It returns false at the first mismatch or for a null
            /// argument.
            /// </summary>
            public bool Equals(DelayCalculation.StructureAnalyzedDataset? obj, System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        DelayCalculation.DiffedDataset thisDiffed = this._diffed;
                        DelayCalculation.DiffedDataset otherDiffed = obj._diffed;
                        // A diffed mismatch ends the check before the unified stage and the two
                        // structure arrays are touched.
                        if (thisDiffed.Equals(otherDiffed, comp))
                        {
                            DelayCalculation.UnifiedDataset thisUnified = this._unified;
                            DelayCalculation.UnifiedDataset otherUnified = obj._unified;
                            return (thisUnified.Equals(otherUnified, comp) ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual>>(comp, this._structures, obj._structures) ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual>>(comp, this._structuresByProject, obj._structuresByProject) ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TimeSpan>(comp, this._time, obj._time) : false : false : false);
                        }

                        return false;
                    }

                    return false;
                }

                return obj == null;
            }
            /// <summary>
            /// Non-generic route. The as cast makes null or a foreign type unequal rather than
            /// throwing.
            /// </summary>
            public bool Equals(Object obj, System.Collections.IEqualityComparer comp)
            {
                DelayCalculation.StructureAnalyzedDataset? other = obj as DelayCalculation.StructureAnalyzedDataset;
                if (other != null)
                {
                    return Equals(other, comp);
                }

                return false;
            }
            /// <summary>
            /// Fixed tag only.
            /// </summary>
            public override string ToString() => "[StructureAnalyzedDataset]";

            /// <summary>
            /// Comparer-free equality with the same field order, used by Equals(object).
            /// </summary>
            public bool Equals(DelayCalculation.StructureAnalyzedDataset? obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // DiffedDataset.Equals already compares its own unified stage, so the
                        // unified data is compared once through _diffed and again directly on the
                        // next line.
                        if (this._diffed.Equals(obj._diffed))
                        {
                            return this._unified.Equals(obj._unified) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual>>(this._structures, obj._structures) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual>>(this._structuresByProject, obj._structuresByProject) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TimeSpan>(this._time, obj._time) : false : false : false;
                        }

                        return false;
                    }

                    return false;
                }

                return obj == null;
            }
            /// <summary>
            /// Object equality accepts only a StructureAnalyzedDataset; any other type, including
            /// null, gives false.
            /// </summary>
            public sealed override bool Equals(Object? obj)
            {
                DelayCalculation.StructureAnalyzedDataset? other = obj as DelayCalculation.StructureAnalyzedDataset;
                if (other != null)
                {
                    return Equals(other);
                }

                return false;
            }

        }
        /// <summary>
        /// Dataset with user customizations
        /// </summary>
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        [ReferenceEquality]
        public sealed class CustomizedDataset
        {

            /// <summary>
            /// The class carries ReferenceEquality and overrides neither Equals nor GetHashCode.
            /// Two CustomizedDataset instances are therefore equal only when they are the same
            /// object, whatever their fields hold.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
           internal DelayCalculation.StructureAnalyzedDataset _analyzed;
            
             /// <summary>
             /// Keeps diffed and unified as fields of their own, even though the analyzed stage
             /// also holds references of both types. Nothing here checks them against each other.
             /// </summary>
             [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal DelayCalculation.DiffedDataset _diffed;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal DelayCalculation.UnifiedDataset _unified;
                /// <summary>
                /// Snapshot array with the same element type that UnifiedDataset compares, held
                /// here as a separate field.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot>  _snapshots;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtilFs.Collections.TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual>  _structuresByProject;
                 /// <summary>
                 /// Customized diffs use Customization.CustomizedDiff as the element type, where
                 /// DiffedDataset uses DiffedSnapshots.
                 /// </summary>
                 [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                 internal UtilFs.Collections.TypedIndexArray<Customization.CustomizedDiff>  _diffs;
                    /// <summary>
                    /// Stage duration. It is not used for equality, since this type compares by
                    /// reference.
                    /// </summary>
                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    internal TimeSpan _time;

            /// <summary>
            /// Field indexes 0 to 6 give the record order for F# reflection and match the
            /// constructor parameter order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public DelayCalculation.StructureAnalyzedDataset analyzed 
            { 
                [DebuggerNonUserCode]
                get => this._analyzed; 
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public DelayCalculation.DiffedDataset diffed
            {
                [DebuggerNonUserCode]
                get => this._diffed;
            }
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public DelayCalculation.UnifiedDataset unified 
            {
                [DebuggerNonUserCode]
                get => this._unified;
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot> snapshots
                { [DebuggerNonUserCode]
    get => this._snapshots;
}
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public UtilFs.Collections.TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual> structuresByProject
            {
                [DebuggerNonUserCode]
                get => this._structuresByProject;
            }
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public UtilFs.Collections.TypedIndexArray<Customization.CustomizedDiff> diffs
        { [DebuggerNonUserCode]
    get => this._diffs; }
            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public TimeSpan time
            {
                [DebuggerNonUserCode]
                get => this._time;
            }

            /// <summary>
            /// Preserves all fields and properties of this type against trimming.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DelayCalculation.CustomizedDataset))]
            public CustomizedDataset(DelayCalculation.StructureAnalyzedDataset analyzed, DelayCalculation.DiffedDataset diffed, DelayCalculation.UnifiedDataset unified, UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot> snapshots, UtilFs.Collections.TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual> structuresByProject, UtilFs.Collections.TypedIndexArray<Customization.CustomizedDiff> diffs, TimeSpan time)
            {
                // Assigns the seven values as passed, with no null or consistency checks.
                this._analyzed = analyzed;
                this._diffed = diffed;
                this._unified = unified;
                this._snapshots = snapshots;
                this._structuresByProject = structuresByProject;
                this._diffs = diffs;
                this._time = time;
            }
            /// <summary>
            /// Fixed tag only.
            /// </summary>
            public override string ToString() => "[CustomizedDataset]";

        }
        /// <summary>
        /// Dataset with simulated starts and finishes
        /// </summary>
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed partial class SimulatedDataset : IEquatable<SimulatedDataset>, System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Holds every earlier stage, customized, analyzed, diffed and unified, each as its own
            /// field beside the simulation results.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DelayCalculation.CustomizedDataset _customized;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DelayCalculation.StructureAnalyzedDataset _analyzed;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DelayCalculation.DiffedDataset _diffed;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DelayCalculation.UnifiedDataset _unified;

            /// <summary>
            /// Simulation settings. They are hashed through their own GetHashCode(comp).
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Simulation.SimulationParameters _simulationParameters;

            /// <summary>
            /// Simulation results in one TypedIndexArray, hashed as a single field through F#
            /// generic hashing.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UtilFs.Collections.TypedIndexArray<Simulation.DiffSimulation>  _simulations;

            /// <summary>
            /// Boolean array named for driving-path membership. It is hashed as one field.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UtilFs.Collections.TypedIndexArray<bool>  _isActInAnyDrivingPath;

            /// <summary>
            /// Stage duration. It is the first value fed into the hash.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TimeSpan _time;


            /// <summary>
            /// Field indexes 0 to 7 give the record order for F# reflection and match the
            /// constructor parameters.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public DelayCalculation.CustomizedDataset customized 
            { 
                [DebuggerNonUserCode]
                get => this._customized; 
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public DelayCalculation.StructureAnalyzedDataset analyzed
            {
                [DebuggerNonUserCode]
                get => this._analyzed;
            }
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public DelayCalculation.DiffedDataset diffed
            {
                [DebuggerNonUserCode]
                get => this._diffed;
            }
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public DelayCalculation.UnifiedDataset unified
            {
                [DebuggerNonUserCode]
                get => this._unified;
            }
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public Simulation.SimulationParameters simulationParameters
            {
                [DebuggerNonUserCode]
                get => this._simulationParameters;
            }
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public UtilFs.Collections.TypedIndexArray<Simulation.DiffSimulation> simulations
            {
                [DebuggerNonUserCode]
                get => this._simulations;
            }
            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public UtilFs.Collections.TypedIndexArray<bool> isActInAnyDrivingPath
{
                [DebuggerNonUserCode]
                get => this._isActInAnyDrivingPath;
            }
            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public TimeSpan time
            {
                [DebuggerNonUserCode]
                get => this._time;
            }

            /// <summary>
            /// Preserves all fields and properties of this type against trimming for
            /// reflection-based access.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DelayCalculation.SimulatedDataset))]
            public SimulatedDataset(
                DelayCalculation.CustomizedDataset customized, 
                DelayCalculation.StructureAnalyzedDataset analyzed, 
                DelayCalculation.DiffedDataset diffed,
                DelayCalculation.UnifiedDataset unified,
                Simulation.SimulationParameters simulationParameters,
                UtilFs.Collections.TypedIndexArray<Simulation.DiffSimulation> simulations,
                UtilFs.Collections.TypedIndexArray<bool> isActInAnyDrivingPath,
                TimeSpan time)
            {
                // Assigns all eight values as passed. The stage references are not checked against
                // each other.
                this._customized = customized;
                this._analyzed = analyzed; 
                this._diffed = diffed;
                this._unified = unified;
                this._simulationParameters = simulationParameters;
                this._simulations = simulations;
                this._isActInAnyDrivingPath = isActInAnyDrivingPath;
                this._time = time;
            }
            /// <summary>
            /// Hashes all eight fields in reverse order, from time back to customized, through the
            /// supplied comparer.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp) 
            {
                if (this != null)
                {
                    int num = 0;
                    // Same mixing step as the other stages. Reordering the lines below changes
                    // every resulting hash.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TimeSpan>(comp, this._time) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<bool>>(comp, this._isActInAnyDrivingPath) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<Simulation.DiffSimulation>>(comp, this._simulations) + ((num << 6) + (num >> 2)));
                    // Simulation parameters and the stage objects are hashed through their own
                    // GetHashCode(comp). The unified data therefore enters this hash several
                    // times: directly, through diffed and through analyzed.
                    num = -1640531527 + (this._simulationParameters.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this._unified.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this._diffed.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this._analyzed.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    // CustomizedDataset has no structural hash, so F# generic hashing falls back
                    // to its object GetHashCode, which follows identity. Two simulations built
                    // over equal but distinct customized datasets will usually hash differently.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DelayCalculation.CustomizedDataset>(comp, this._customized) + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }
            /// <summary>
            /// The parameterless hash forwards the F# generic equality comparer to the
            /// comparer-based overload.
            /// </summary>
            public sealed override int GetHashCode() =>GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
