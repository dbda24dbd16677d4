/*
 * Holds a result record of integer arrays and critical-interval lists, a comparison on interval
 * starts, and three cache-entry structs. Each entry pairs an (int, int) key with a lazily built
 * value (schedule inputs, schedule outputs or a WbsOutputs) and a mutable reader count. Each
 * record gets value equality and hashing through the F# generic comparison helpers. Fields are
 * compared in declaration order and hashed in reverse order with the same shift-and-add mix. Each
 * record prints itself with F# structured formatting. The lists and Lazy values are compared and
 * hashed as objects, so comparing entries neither builds their payloads nor walks list contents.
 */
using Da.Shared;
using Microsoft.FSharp.Core;
using Drarotro.Scheduling;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Da
{
    public static partial class DelayCalculation
    {
        public sealed partial class WbsOutputs : System.IEquatable<WbsOutputs>, System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Record field 0. Each of the six public properties reads a backing member under a
            /// different name, and the constructor fills them in the same order, so nodeRemStarts
            /// is the value passed first and stored in ChildrenStartInWorkdays.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public UtilFs.Collections.TypedIndexArray<int> nodeRemStarts
            {
                // DebuggerNonUserCode lets the debugger step over this getter instead of stopping
                // in it.
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return ChildrenStartInWorkdays;
                }
            }

            /// <summary>
            /// Record field 1, stored in ChildrenFinishInWorkdays and given as the constructor's
            /// second argument.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public UtilFs.Collections.TypedIndexArray<int> nodeRemFinishes
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return ChildrenFinishInWorkdays;
                }
            }

            /// <summary>
            /// Record field 2, stored in ChildrenStartInWorkdaysCurrent and given as the
            /// constructor's third argument.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public UtilFs.Collections.TypedIndexArray<int> nodeActualStarts
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return ChildrenStartInWorkdaysCurrent;
                }
            }

            /// <summary>
            /// Record field 3, stored in ChildrenFinishInWorkdaysCurrent and given as the
            /// constructor's fourth argument.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public UtilFs.Collections.TypedIndexArray<int> nodeActualFinishes
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return ChildrenFinishInWorkdaysCurrent;
                }
            }

            /// <summary>
            /// Record field 4. The getter hands out the stored array itself, so filling one of its
            /// lists changes what every holder of this record sees.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public UtilFs.Collections.TypedIndexArray<System.Collections.Generic.List<CriticalInterval>> nodeDrivingPathsBuffers
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return CriticalIntervalLists;
                }
            }

            /// <summary>
            /// Record field 5, a single List&lt;CriticalInterval&gt; returned by reference like
            /// field 4. List&lt;T&gt; keeps object's Equals, so equality below compares this list
            /// by identity, not by its items.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public List<CriticalInterval> tempDrivingPathsBuffer
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return ProjectCriticalIntervals;
                }
            }

            /// <summary>
            /// Tells the trimmer to keep every public and non-public field and property of
            /// WbsOutputs, which reflection-based %A printing reads at run time.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WbsOutputs))]
            public WbsOutputs(UtilFs.Collections.TypedIndexArray<int> nodeRemStarts, UtilFs.Collections.TypedIndexArray<int> nodeRemFinishes, UtilFs.Collections.TypedIndexArray<int> nodeActualStarts, UtilFs.Collections.TypedIndexArray<int> nodeActualFinishes, UtilFs.Collections.TypedIndexArray<System.Collections.Generic.List<CriticalInterval>> nodeDrivingPathsBuffers, System.Collections.Generic.List<CriticalInterval> tempDrivingPathsBuffer)
            {
                // Arguments are stored as given, with no copy and no null check, so the record
                // aliases the caller's arrays and lists.
                ChildrenStartInWorkdays = nodeRemStarts;
                ChildrenFinishInWorkdays = nodeRemFinishes;
                ChildrenStartInWorkdaysCurrent = nodeActualStarts;
                ChildrenFinishInWorkdaysCurrent = nodeActualFinishes;
                CriticalIntervalLists = nodeDrivingPathsBuffers;
                ProjectCriticalIntervals = tempDrivingPathsBuffer;
            }

            /// <summary>
            /// %+A prints the record structurally with field names, reading the values through
            /// reflection; meant for diagnostics rather than parsing.
            /// </summary>
            public override string ToString()
            {
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Da.DelayCalculation.WbsOutputs, string>>((Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.DelayCalculation.WbsOutputs, string>, Microsoft.FSharp.Core.Unit, string, string>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.DelayCalculation.WbsOutputs, string>, Microsoft.FSharp.Core.Unit, string, string, Da.DelayCalculation.WbsOutputs>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Folds the fields last-to-first with a = -1640531527 + (fieldHash + (a &lt;&lt; 6) +
            /// (a &gt;&gt; 2)) in wrapping int arithmetic. Starting from a = 0, the first step
            /// yields -1640531527 + hash(ProjectCriticalIntervals), and each later field is mixed
            /// with the running value.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    int a = 0;
                    // A List<CriticalInterval> has only its object hash, so two lists with the
                    // same items usually hash apart; this agrees with equality, which also
                    // compares them by reference.
                    a = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Collections.Generic.List<CriticalInterval>>(comp, ProjectCriticalIntervals) + ((a << 6) + (a >> 2)));
                    a = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<System.Collections.Generic.List<CriticalInterval>>>(comp, CriticalIntervalLists) + ((a << 6) + (a >> 2)));
                    a = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<int>>(comp, ChildrenFinishInWorkdaysCurrent) + ((a << 6) + (a >> 2)));
                    a = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<int>>(comp, ChildrenStartInWorkdaysCurrent) + ((a << 6) + (a >> 2)));
                    a = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<int>>(comp, ChildrenFinishInWorkdays) + ((a << 6) + (a >> 2)));
                    a = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<int>>(comp, ChildrenStartInWorkdays) + ((a << 6) + (a >> 2)));
                    return a;
                }
                return 0;
            }

            /// <summary>
            /// Passes F#'s default generic equality comparer to the overload above, so both hash
            /// paths fold the fields identically.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares fields in declaration order and returns false at the first mismatch. A null
            /// obj gives false, and comp controls how nested values are compared.
            /// </summary>
            public bool Equals(WbsOutputs obj, System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<int>>(comp, ChildrenStartInWorkdays, obj.ChildrenStartInWorkdays))
                        {
                            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<int>>(comp, ChildrenFinishInWorkdays, obj.ChildrenFinishInWorkdays))
                            {
                                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<int>>(comp, ChildrenStartInWorkdaysCurrent, obj.ChildrenStartInWorkdaysCurrent))
                                {
                                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<int>>(comp, ChildrenFinishInWorkdaysCurrent, obj.ChildrenFinishInWorkdaysCurrent))
                                    {
                                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<System.Collections.Generic.List<CriticalInterval>>>(comp, CriticalIntervalLists, obj.CriticalIntervalLists))
                                        {
                                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Collections.Generic.List<CriticalInterval>>(comp, ProjectCriticalIntervals, obj.ProjectCriticalIntervals);
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Anything that is not a WbsOutputs, including null, makes the as-cast yield null and
            /// so gives false.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                WbsOutputs a = obj as WbsOutputs;
                if (a != null)
                {
                    return Equals(a, comp);
                }
                return false;
            }

            /// <summary>
            /// Same field order as the comparer overload, but uses ER equality, under which NaN
            /// equals itself. IEquatable&lt;WbsOutputs&gt; callers and the object override reach
            /// this overload.
            /// </summary>
            public bool Equals(WbsOutputs obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // How TypedIndexArray values compare, by elements or by reference, is left
                        // to F# generic equality for that type.
                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<int>>(ChildrenStartInWorkdays, obj.ChildrenStartInWorkdays))
                        {
                            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<int>>(ChildrenFinishInWorkdays, obj.ChildrenFinishInWorkdays))
                            {
                                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<int>>(ChildrenStartInWorkdaysCurrent, obj.ChildrenStartInWorkdaysCurrent))
                                {
                                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<int>>(ChildrenFinishInWorkdaysCurrent, obj.ChildrenFinishInWorkdaysCurrent))
                                    {
                                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<System.Collections.Generic.List<CriticalInterval>>>(CriticalIntervalLists, obj.CriticalIntervalLists))
                                        {
                                            // Decides the result only after the five earlier
                                            // fields matched; the two lists compare by reference
                                            // here.
                                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Collections.Generic.List<CriticalInterval>>(ProjectCriticalIntervals, obj.ProjectCriticalIntervals);
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Routes object.Equals through the typed ER overload, so null and foreign types give
            /// false and WbsOutputs values compare field by field.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                WbsOutputs a = obj as WbsOutputs;
                if (a != null)
                {
                    return Equals(a);
                }
                return false;
            }
        }

        /// <summary>
        /// Stateless holder for a comparison over CriticalInterval starts.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class StartComparer
        {
            /// <summary>
            /// Returns a.Start - b.Start, so a negative result puts a first. Starts 3 and 7 give
            /// -4, and 7 and 3 give 4. Equal starts give 0, so this ordering alone does not
            /// separate intervals that begin together.
            /// </summary>
            internal static int Invoke(CriticalInterval a, CriticalInterval b)
            {
                return a.Start - b.Start;
            }
        }

        [System.Serializable]
        [Struct]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public struct InputsCacheEntry : System.IEquatable<InputsCacheEntry>, System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Pair of ints identifying the entry, read through key and compared first in equality.
            /// </summary>
            internal (int, int) _key;
            /// <summary>
            /// Holds the Lazy rather than the value, so an entry can exist before its
            /// ScheduleInputs is built; the first .Value builds it and later reads reuse it.
            /// </summary>
            internal System.Lazy<Drarotro.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion>> _inputs;
            /// <summary>
            /// The only public, mutable field. Because this is a struct, changing it on a copy,
            /// such as a value read out of a collection, leaves the stored entry unchanged unless
            /// the copy is written back.
            /// </summary>
            public int _numReaders;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public readonly (int, int) key
            {
                [DebuggerNonUserCode]
                get
                {
                    return _key;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public readonly System.Lazy<Drarotro.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion>> inputs
            {
                [DebuggerNonUserCode]
                get
                {
                    return _inputs;
                }
            }

            /// <summary>
            /// Record field 2. Property and field share one storage, and only this property has a
            /// setter.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public int numReaders
            {
                [DebuggerNonUserCode]
                readonly get
                {
                    return _numReaders;
                }
                [DebuggerNonUserCode]
                set
                {
                    _numReaders = value;
                }
            }

            /// <summary>
            /// Keeps all fields and properties of InputsCacheEntry from being trimmed, for
            /// reflection-based printing.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(InputsCacheEntry))]
            public InputsCacheEntry((int, int) key, System.Lazy<Drarotro.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion>> inputs, int numReaders)
            {
                // The Lazy is stored as given, so entries built from the same Lazy share one
                // computed value.
                _key = key;
                _inputs = inputs;
                _numReaders = numReaders;
            }

            public override string ToString()
            {
                // %+A prints key, inputs and reader count with field names, for diagnostics.
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Da.DelayCalculation.InputsCacheEntry, string>>((Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.DelayCalculation.InputsCacheEntry, string>, Microsoft.FSharp.Core.Unit, string, string>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.DelayCalculation.InputsCacheEntry, string>, Microsoft.FSharp.Core.Unit, string, string, Da.DelayCalculation.InputsCacheEntry>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Same mix as WbsOutputs, over numReaders, then _inputs, then _key. With numReaders =
            /// 2 the first step gives -1640531527 + 2 = -1640531525. Because the reader count is
            /// mixed in, updating it changes the hash, so an entry used as a key in a hashed
            /// collection is no longer found after its count changes.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                int a = 0;
                a = -1640531527 + (_numReaders + ((a << 6) + (a >> 2)));
                // Hashing the Lazy uses its object hash and does not force the inputs to be built.
                a = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Lazy<Drarotro.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion>>>(comp, _inputs) + ((a << 6) + (a >> 2)));
                int c = -1640531527;
                var b = _key;
                a = c + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<(int, int)>(comp, b) + ((a << 6) + (a >> 2)));
                return a;
            }

            public override int GetHashCode()
            {
                // Uses F#'s default generic equality comparer, so this matches the comparer
                // overload given that comparer.
                return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// True only when the keys match, both hold the same Lazy instance, and the reader
            /// counts are equal. Two entries with one key but separately created Lazy objects are
            /// unequal even if both would produce the same inputs.
            /// </summary>
            public bool Equals(InputsCacheEntry obj, System.Collections.IEqualityComparer comp)
            {
                var a = _key;
                var b = obj._key;
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<(int, int)>(comp, a, b))
                {
                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Lazy<Drarotro.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion>>>(comp, _inputs, obj._inputs))
                    {
                        // The reader count is compared last as plain ints, so a snapshot taken
                        // before a count change no longer equals the entry.
                        return _numReaders == obj._numReaders;
                    }
                    return false;
                }
                return false;
            }

            /// <summary>
            /// A boxed InputsCacheEntry is unboxed and compared; anything else, including null,
            /// gives false.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                if (obj is InputsCacheEntry)
                {
                    var a = (InputsCacheEntry)obj;
                    return Equals(a, comp);
                }
                return false;
            }

            /// <summary>
            /// ER variant used by IEquatable and the object override. The fields are an int pair, a
            /// Lazy and an int, with no floating values, so it gives the same answers as the
            /// comparer overload.
            /// </summary>
            public bool Equals(InputsCacheEntry obj)
            {
                var a = _key;
                var b = obj._key;
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<(int, int)>(a, b))
                {
                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Lazy<Drarotro.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion>>>(_inputs, obj._inputs))
                    {
                        return _numReaders == obj._numReaders;
                    }
                    return false;
                }
                return false;
            }

            /// <summary>
            /// obj is InputsCacheEntry is false for null, so null never equals an entry.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is InputsCacheEntry)
                {
                    var a = (InputsCacheEntry)obj;
                    return Equals(a);
                }
                return false;
            }
        }

        [System.Serializable]
        [Struct]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public struct OutputsCacheEntry : System.IEquatable<OutputsCacheEntry>, System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Same key and rules as InputsCacheEntry; this entry caches a
            /// ScheduleCalculationOutputs instead of inputs.
            /// </summary>
            internal (int, int) _key;
            /// <summary>
            /// Built on the first .Value and reused after that; entries sharing this Lazy share the
            /// result.
            /// </summary>
            internal System.Lazy<ScheduleCalculationOutputs> _outputs;
            /// <summary>
            /// Public and mutable like the reader count in InputsCacheEntry. Writes to a copy of
            /// this struct do not reach the stored entry.
            /// </summary>
            public int _numReaders;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public readonly (int, int) key
            {
                [DebuggerNonUserCode]
                get
                {
                    return _key;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public readonly System.Lazy<Drarotro.Scheduling.ScheduleCalculationOutputs> outputs
            {
                [DebuggerNonUserCode]
                get
                {
                    return _outputs;
                }
            }

            /// <summary>
            /// Only field with a setter; it reads and writes _numReaders directly.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public int numReaders
            {
                [DebuggerNonUserCode]
                readonly get
                {
                    return _numReaders;
                }
                [DebuggerNonUserCode]
                set
                {
                    _numReaders = value;
                }
            }

            /// <summary>
            /// Keeps all fields and properties of OutputsCacheEntry for reflection-based printing.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutputsCacheEntry))]
            public OutputsCacheEntry((int, int) key, System.Lazy<Drarotro.Scheduling.ScheduleCalculationOutputs> outputs, int numReaders)
            {
                // No copy is made of the Lazy, so the entry and its creator share one pending
                // computation.
                _key = key;
                _outputs = outputs;
                _numReaders = numReaders;
            }

            public override string ToString()
            {
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Da.DelayCalculation.OutputsCacheEntry, string>>((Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.DelayCalculation.OutputsCacheEntry, string>, Microsoft.FSharp.Core.Unit, string, string>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.DelayCalculation.OutputsCacheEntry, string>, Microsoft.FSharp.Core.Unit, string, string, Da.DelayCalculation.OutputsCacheEntry>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Worked fold with numReaders = 0. The first step gives a = -1640531527. In the second
            /// step, a &lt;&lt; 6 wraps to -1914802624 and a &gt;&gt; 2 is -410132882; their sum
            /// wraps to 1970031790. Adding -1640531527 then leaves a = 329500263 + hash(_outputs),
            /// wrapped, before the key is mixed in.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                int a = 0;
                a = -1640531527 + (_numReaders + ((a << 6) + (a >> 2)));
                // Hashing the Lazy does not build the outputs; it uses the Lazy object's own hash.
                a = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Lazy<ScheduleCalculationOutputs>>(comp, _outputs) + ((a << 6) + (a >> 2)));
                int c = -1640531527;
                var b = _key;
                a = c + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<(int, int)>(comp, b) + ((a << 6) + (a >> 2)));
                return a;
            }

            public override int GetHashCode()
            {
                return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Keys, Lazy identity and reader counts must all match. A count change alone makes two
            /// otherwise identical entries unequal.
            /// </summary>
            public bool Equals(OutputsCacheEntry obj, System.Collections.IEqualityComparer comp)
            {
                var a = _key;
                var b = obj._key;
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<(int, int)>(comp, a, b))
                {
                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Lazy<Drarotro.Scheduling.ScheduleCalculationOutputs>>(comp, _outputs, obj._outputs))
                    {
                        return _numReaders == obj._numReaders;
                    }
                    return false;
                }
                return false;
            }

            /// <summary>
            /// Non-OutputsCacheEntry objects and null give false; matching boxes are unboxed and
            /// compared with comp.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                if (obj is OutputsCacheEntry)
                {
                    var a = (OutputsCacheEntry)obj;
                    return Equals(a, comp);
                }
                return false;
            }

            /// <summary>
            /// ER variant for IEquatable and the object override. With no floating fields, it
            /// agrees with the comparer overload.
            /// </summary>
            public bool Equals(OutputsCacheEntry obj)
            {
                var a = _key;
                var b = obj._key;
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<(int, int)>(a, b))
                {
                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Lazy<Drarotro.Scheduling.ScheduleCalculationOutputs>>(_outputs, obj._outputs))
                    {
                        return _numReaders == obj._numReaders;
                    }
                    return false;
                }
                return false;
            }

            /// <summary>
            /// The is-test rejects null and other types before the unboxing cast, so the cast
            /// cannot fail.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is OutputsCacheEntry)
                {
                    var a = (OutputsCacheEntry)obj;
                    return Equals(a);
                }
                return false;
            }
        }

        [System.Serializable]
        [Struct]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public partial struct WbsOutputsCacheEntry : System.IEquatable<WbsOutputsCacheEntry>, System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Pair of ints keying the WbsOutputs entry, compared first in equality.
            /// </summary>
            internal (int, int) _key;
            /// <summary>
            /// The WbsOutputs is built on the first .Value. It holds its lists by reference, so
            /// every reader of one entry works with the same buffers.
            /// </summary>
            internal System.Lazy<WbsOutputs> _wbsOutputs;
            /// <summary>
            /// Public mutable reader count. A struct copy's count is independent of the stored
            /// entry's count.
            /// </summary>
            public int _numReaders;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public readonly (int, int) key
            {
                [DebuggerNonUserCode]
                get
                {
                    return _key;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public readonly System.Lazy<DelayCalculation.WbsOutputs> wbsOutputs
            {
                [DebuggerNonUserCode]
                get
                {
                    return _wbsOutputs;
                }
            }

            /// <summary>
            /// Only field with a setter, backed directly by _numReaders.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public int numReaders
            {
                [DebuggerNonUserCode]
                readonly get
                {
                    return _numReaders;
                }
                [DebuggerNonUserCode]
                set
                {
                    _numReaders = value;
                }
            }

            /// <summary>
            /// Keeps all fields and properties of WbsOutputsCacheEntry from being trimmed, for
            /// reflection-based printing.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WbsOutputsCacheEntry))]
            public WbsOutputsCacheEntry((int, int) key, System.Lazy<DelayCalculation.WbsOutputs> wbsOutputs, int numReaders)
            {
                // Stores the Lazy without copying, so entries made from one Lazy share one
                // WbsOutputs.
                _key = key;
                _wbsOutputs = wbsOutputs;
                _numReaders = numReaders;
            }

            public override string ToString()
            {
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Da.DelayCalculation.WbsOutputsCacheEntry, string>>((Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.DelayCalculation.WbsOutputsCacheEntry, string>, Microsoft.FSharp.Core.Unit, string, string>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.DelayCalculation.WbsOutputsCacheEntry, string>, Microsoft.FSharp.Core.Unit, string, string, Da.DelayCalculation.WbsOutputsCacheEntry>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Folds numReaders, _wbsOutputs and _key in that order. With numReaders = 0 the first
            /// step gives -1640531527, and a changed count gives a different hash.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                int a = 0;
                a = -1640531527 + (_numReaders + ((a << 6) + (a >> 2)));
                // Uses the Lazy's object hash, so the WbsOutputs is not built and its arrays are
                // not walked.
                a = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Lazy<WbsOutputs>>(comp, _wbsOutputs) + ((a << 6) + (a >> 2)));
                int c = -1640531527;
                var b = _key;
                a = c + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<(int, int)>(comp, b) + ((a << 6) + (a >> 2)));
                return a;
            }

            public override int GetHashCode()
            {
                return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equal only with the same key, the same Lazy instance and the same reader count;
            /// separate Lazy objects never compare equal.
            /// </summary>
            public bool Equals(WbsOutputsCacheEntry obj, System.Collections.IEqualityComparer comp)
            {
                var a = _key;
                var b = obj._key;
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<(int, int)>(comp, a, b))
                {
                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Lazy<WbsOutputs>>(comp, _wbsOutputs, obj._wbsOutputs))
                    {
                        return _numReaders == obj._numReaders;
                    }
                    return false;
                }
                return false;
            }

            /// <summary>
            /// Unboxes a matching WbsOutputsCacheEntry and compares it with comp; any other object,
            /// including null, gives false.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                if (obj is WbsOutputsCacheEntry)
                {
                    var a = (WbsOutputsCacheEntry)obj;
                    return Equals(a, comp);
                }
                return false;
            }
        }
    }
}
