/*
 * Defines immutable-looking data records for the Simulation module: an irregular actual finish, a
 * two-case phase marker, a grouping of start and finish actual arrays under a phase, and a
 * duration adjustment. IrregularActualFinish, IrregularActualsPhase and IrregularActuals implement
 * structural equality, hashing and ordering that walk their fields in a fixed order. For nested
 * arrays they use FSharp.Core's generic comparison and hashing, and IrregularActualFinish ordering
 * is handed to shared Simulation comparison helpers. IrregularActuals composes the others: it
 * ranks by phase first, then by its start array, then by its finish array. Each type renders
 * itself through F#'s structured printf formatting, and phase values come from two cached shared
 * instances.
 */
using System;
using System.Collections;
using Da;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;


namespace Da
{
    public static partial class Simulation
    {
        // IrregularActualFinish class
        public sealed partial class IrregularActualFinish: IEquatable<IrregularActualFinish>, IStructuralEquatable,
            IComparable<IrregularActualFinish>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Exposes the four values stored by the constructor; the equality, hashing and
            /// ordering members below read through these properties rather than the fields.
            /// </summary>
            public ActivityIrregularFinishEvent finishEvent => finishEventField;
            public int beforeFloat => beforeFloatField;
            public int afterFloat => afterFloatField;
            public bool hasImpact => hasImpactField;

            /// <summary>
            /// DynamicDependency stops trimming from removing this type's fields and properties,
            /// which the reflection-based "%+A" printing in ToString needs to reach.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IrregularActualFinish))]
            public IrregularActualFinish(ActivityIrregularFinishEvent finishEvent, int beforeFloat, int afterFloat,
                bool hasImpact)
            {
                finishEventField = finishEvent;
                beforeFloatField = beforeFloat;
                afterFloatField = afterFloat;
                hasImpactField = hasImpact;
            }

            /// <summary>
            /// Formats this instance with the "%+A" structured printer, so the text names each
            /// property with its value; a new format object is built on every call.
            /// </summary>
            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<IrregularActualFinish, string>, Unit, string, string, IrregularActualFinish>("%+A")).Invoke(this);
            /// <summary>
            /// Null ranks below any instance: a value compared with null gives 1. Otherwise the
            /// decision is passed to Simulation.CompareIrregularActualFinish with a null third
            /// argument.
            /// </summary>
            public int CompareTo(IrregularActualFinish obj)
            {
                if (this != null)
                {
                    return obj == null ?
                        1
                        : Simulation.CompareIrregularActualFinish(this, obj, null);
                }

                return obj == null ? 0 : -1;
            }

            /// <summary>
            /// The cast means a non-null object of another type throws InvalidCastException, while
            /// a null argument passes through and yields 1.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((IrregularActualFinish)obj);


            /// <summary>
            /// Structural overload: the cast happens first, so another type throws here. The
            /// untyped and typed forms plus the caller's comparer then go to
            /// Simulation.CompareIrregularActualFinishWith, so nested comparisons can follow that
            /// comparer.
            /// </summary>
            public int CompareTo(object obj, System.Collections.IComparer comp)
            {
                IrregularActualFinish obj2 = (IrregularActualFinish)obj;
                if (this != null)
                {
                    return Simulation.CompareIrregularActualFinishWith(comp, this, obj, obj2, null);
                }

                return (object)((IrregularActualFinish)obj) == null ? 0 : -1;
            }

            /// <summary>
            /// Folds the fields into one int starting from 0, in the order hasImpact, afterFloat,
            /// beforeFloat, finishEvent. Each step computes -1640531527 + ((num &lt;&lt; 6) + (num
            /// &gt;&gt; 2) + field), and under C#'s default unchecked arithmetic any overflow wraps
            /// rather than throwing.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    // Worked first step: with num at 0 the shifts add nothing. If hasImpact is
                    // true, num becomes -1640531527 + 1 = -1640531526; if false, it stays at
                    // -1640531527.
                    num = (-1640531527 + ((((num << 6) + (num >> 2)) + (this.hasImpact ? 1 : 0))));
                    num = (-1640531527 + ((((num << 6) + (num >> 2)) + this.afterFloat)));
                    num = (-1640531527 + ((((num << 6) + (num >> 2)) + this.beforeFloat)));
                    // The hash mixes exactly the fields Equals compares, and finishEvent uses the
                    // same comparer. A field hashed here but left out of Equals would let equal
                    // values hash differently.
                    num = (-1640531527 + ((((num << 6) + (num >> 2)) + (this.finishEvent.GetHashCode(comp)))));
                    return num;
                }

                return 0;
            }

            /// <summary>
            /// The parameterless hash uses the library's generic equality comparer, so it agrees
            /// with the comparer-free Equals that dictionaries and sets call.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Short-circuit chain, event first, so the first mismatch ends the check. The event is
            /// compared through the supplied comparer, while the two ints and the bool compare
            /// directly.
            /// </summary>
            public bool Equals(IrregularActualFinish obj, System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    return obj != null &&
                           this.finishEvent.Equals(obj.finishEvent, comp) &&
                           (int)this.beforeFloat == (int)obj.beforeFloat &&
                           (int)this.afterFloat == (int)obj.afterFloat &&
                           (bool)this.hasImpact == (bool)obj.hasImpact;
                }

                return (object)obj == null;
            }

            /// <summary>
            /// Returns false when obj is null or not an IrregularActualFinish, rather than throwing
            /// as the CompareTo overloads do for a foreign type.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                IrregularActualFinish obj2 = this;
                IrregularActualFinish obj3 = obj as IrregularActualFinish;
                return (object)obj3 != null && obj2.Equals(obj3, comp);
            }

            /// <summary>
            /// Same field chain as the comparer overload, but finishEvent uses its own Equals; this
            /// is the path IEquatable-aware collections take.
            /// </summary>
            public bool Equals(IrregularActualFinish obj)
            {
                if (this != null)
                {
                    return obj != null &&
                           this.finishEvent.Equals(obj.finishEvent) &&
                           (int)this.beforeFloat == (int)obj.beforeFloat &&
                           (int)this.afterFloat == (int)obj.afterFloat &&
                           (bool)this.hasImpact == (bool)obj.hasImpact;
                }

                return (object)obj == null;
            }

            /// <summary>
            /// Routes object equality through the typed overload. The == operator is not overloaded
            /// here, so it remains reference equality while Equals is structural.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                IrregularActualFinish obj2 = obj as IrregularActualFinish;
                return (object)obj2 != null && Equals(obj2);
            }
        }

        // IrregularActualsPhase type
        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public sealed class IrregularActualsPhase : IEquatable<IrregularActualsPhase>, IStructuralEquatable,
            IComparable<IrregularActualsPhase>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Case number: 0 for PastActuals and 1 for FutureActuals. Comparison, equality and
            /// hashing of a phase all reduce to this value.
            /// </summary>
            readonly int _tag;

            /// <summary>
            /// Cached tag-0 instance. Because the constructor is internal, code outside the
            /// assembly can only obtain phases through PastActuals and FutureActuals.
            /// </summary>
            internal static readonly IrregularActualsPhase _unique_PastActuals = new IrregularActualsPhase(0);

            /// <summary>
            /// Keeps fields, properties and nested types from being trimmed, because the structured
            /// printing used by ToString and the debugger display reaches them by reflection.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IrregularActualsPhase))]
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal IrregularActualsPhase(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Returns the cached instance, so every read gives the same reference.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public static IrregularActualsPhase PastActuals
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute]
                get
                {
                    return _unique_PastActuals;
                }
            }


            /// <summary>
            /// True only for tag 0.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsPastActuals
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute]
                get
                {
                    return this._tag == 0;
                }
            }


            /// <summary>
            /// Cached tag-1 instance, returned by FutureActuals.
            /// </summary>
            internal static readonly IrregularActualsPhase _unique_FutureActuals = new IrregularActualsPhase(1);


            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public static IrregularActualsPhase FutureActuals
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute]
                get
                {
                    return _unique_FutureActuals;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsFutureActuals
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute]
                get
                {
                    return this._tag == 1;
                }
            }

            /// <summary>
            /// Exposes the raw case number, so callers can switch on 0 or 1 instead of testing the
            /// two Is properties in turn.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public int Tag
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute]
                get
                {
                    return this._tag;
                }
            }

            /// <summary>
            /// Backs the DebuggerDisplay attribute on the class, so debugger windows show the
            /// formatted case instead of the type name.
            /// </summary>
            [System.Runtime.CompilerServices.SpecialName]
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<IrregularActualsPhase, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<IrregularActualsPhase, string>, Unit, string, string, IrregularActualsPhase>("%+A")).Invoke(this);

            /// <summary>
            /// Orders by tag, so PastActuals sorts before FutureActuals. PastActuals against
            /// FutureActuals gives -1, the reverse gives 1, and the same case gives 0; null sorts
            /// first.
            /// </summary>
            public int CompareTo(IrregularActualsPhase obj)
            {
                if (this != null)
                {
                    if (obj == null)
                    {
                        return 1;
                    }
                    else
                    {
                        int tag1 = this._tag;
                        int tag2 = obj._tag;
                        // An explicit three-way test rather than subtracting the tags, so the
                        // result is only ever -1, 0 or 1.
                        return tag1 == tag2 ? 0 : tag1 < tag2 ? -1 : 1;
                    }
                }
                return obj == null ? 0 : -1;
            }
            public int CompareTo(object obj) => CompareTo((IrregularActualsPhase)obj);


            /// <summary>
            /// The comparer goes unused because a bare tag has nothing nested to compare. The cast
            /// makes an argument of another type throw InvalidCastException.
            /// </summary>
            public int CompareTo(object obj, System.Collections.IComparer comp)
            {
                IrregularActualsPhase objTyped = (IrregularActualsPhase)obj;
                if (this != null)
                {
                    if ((IrregularActualsPhase)obj == null)
                    {
                        return 1;
                    }
                    else
                    {
                        int tag1 = this._tag;
                        int tag2 = objTyped._tag;
                        return tag1 == tag2 ? 0 : tag1 < tag2 ? -1 : 1;
                    }
                }
                return (IrregularActualsPhase)obj == null ? 0 : -1;
            }

            /// <summary>
            /// The hash is the tag itself, 0 or 1, which matches Equals comparing tags only.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    return this._tag;
                }

                return 0;
            }

            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Two phases are equal exactly when their tags match. An instance built elsewhere in
            /// the assembly with tag 0 therefore equals PastActuals even though it is a different
            /// reference.
            /// </summary>
            public bool Equals(IrregularActualsPhase obj, System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj == null)
                    {
                        return false;
                    }
                    else
                    {
                        if (this._tag == obj._tag)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return (IrregularActualsPhase)obj == null;
            }

            /// <summary>
            /// A null or non-phase argument gives false. The comparer plays no part, since the
            /// typed overload it calls never reads it.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                IrregularActualsPhase objTyped = this;
                IrregularActualsPhase otherPhase = obj as IrregularActualsPhase;
                return otherPhase != null && objTyped.Equals(otherPhase, comp);
            }

            public bool Equals(IrregularActualsPhase obj)
            {
                if (this != null)
                {
                    if (obj == null)
                    {
                        return false;
                    }
                    else
                    {
                        if (this._tag == obj._tag)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return (IrregularActualsPhase)obj == null;
            }

            /// <summary>
            /// Object-level equality goes through the typed overload, so boxing a phase keeps
            /// tag-based equality.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                IrregularActualsPhase otherPhase = obj as IrregularActualsPhase;
                return otherPhase != null && Equals(otherPhase);
            }
        }

        // IrregularActuals class
        [Serializable]
        public sealed class IrregularActuals : IEquatable<IrregularActuals>, IStructuralEquatable,
            IComparable<IrregularActuals>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// These fields are internal and not readonly, so code in the assembly can reassign
            /// them. Doing so changes this object's Equals, GetHashCode and CompareTo results,
            /// including while it is held as a dictionary or set key.
            /// </summary>
            internal IrregularActualsPhase _phase;
            /// <summary>
            /// The arrays are stored by reference, not copied. Writing into the caller's array
            /// later therefore changes this value's equality, hash and ordering.
            /// </summary>
            internal IrregularActualStart[] _actualStarts;
            internal IrregularActualFinish[] _actualFinishes;

            public IrregularActualsPhase phase => _phase;
            public IrregularActualStart[] actualStarts => _actualStarts;
            public IrregularActualFinish[] actualFinishes => _actualFinishes;

            /// <summary>
            /// Keeps fields and properties from being trimmed, since the "%+A" printing in ToString
            /// reads them by reflection.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IrregularActuals))]
            public IrregularActuals(IrregularActualsPhase phase, IrregularActualStart[] actualStarts, IrregularActualFinish[] actualFinishes)
            {
                this._phase = phase;
                this._actualStarts = actualStarts;
                this._actualFinishes = actualFinishes;
            }

            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<IrregularActuals, string>, Unit, string, string, IrregularActuals>("%+A")).Invoke(this);

            /// <summary>
            /// Lexicographic order over phase, then actualStarts, then actualFinishes, each
            /// compared with the library's default generic comparer. The first nonzero result is
            /// returned unchanged, so callers should test only its sign.
            /// </summary>
            public int CompareTo(IrregularActuals obj)
            {
                if (this != null)
                {
                    if (obj == null)
                    {
                        return 1;
                    }
                    else
                    {
                        int num;
                        IComparer comp = LanguagePrimitives.GenericComparer;
                        IrregularActualsPhase phase = this.phase;
                        IrregularActualsPhase obj2 = obj.phase;
                        // The phase is compared by tag, so any PastActuals grouping ranks before
                        // any FutureActuals grouping regardless of its arrays.
                        num = phase.CompareTo((object)obj2, comp);

                        if (num < 0)
                        {
                            return num;
                        }

                        if (num > 0)
                        {
                            return num;
                        }

                        // Generic array comparison checks length before elements. For example, a
                        // one-element start array ranks below a two-element one without any
                        // element being compared, and equal lengths fall back to
                        // element-by-element order.
                        int temp5 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, this.actualStarts, obj.actualStarts);
                        if ((int)temp5 < 0)
                        {
                            return temp5;
                        }

                        if ((int)temp5 > 0)
                        {
                            return temp5;
                        }

                        // Reached only when phase and start arrays tie, so the finish arrays
                        // settle the order.
                        int temp6 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, this.actualFinishes, obj.actualFinishes);
                        if ((int)temp6 < 0)
                        {
                            return temp6;
                        }

                        if ((int)temp6 > 0)
                        {
                            return temp6;
                        }

                        // All three parts tie, which for consistent comparers coincides with
                        // Equals returning true.
                        return 0;
                    }
                }

                return obj == null ? 0 : -1;
            }

            public int CompareTo(object obj) => CompareTo((IrregularActuals)obj);


            /// <summary>
            /// Same three-step order as the typed CompareTo, but the caller's comparer is passed
            /// into the phase and both array comparisons, so it also governs how nested elements
            /// rank.
            /// </summary>
            public int CompareTo(object obj, System.Collections.IComparer comp)
            {
                IrregularActuals objTyped = (IrregularActuals)obj;
                if (this != null)
                {
                    if ((IrregularActuals)obj == null)
                    {
                        return 1;
                    }
                    else
                    {
                        int temp7 = this.phase.CompareTo((object)objTyped.phase, comp);
                        if (temp7 < 0)
                        {
                            return temp7;
                        }

                        if (temp7 > 0)
                        {
                            return temp7;
                        }

                        int temp8 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.actualStarts, objTyped.actualStarts);
                        if ((int)temp8 < 0)
                        {
                            return temp8;
                        }

                        if ((int)temp8 > 0)
                        {
                            return temp8;
                        }

                        int temp9 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.actualFinishes, objTyped.actualFinishes);
                        if ((int)temp9 < 0)
                        {
                            return temp9;
                        }

                        if ((int)temp9 > 0)
                        {
                            return temp9;
                        }

                        return 0;
                    }
                }

                return (IrregularActuals)obj == null ? 0 : -1;
            }

            /// <summary>
            /// Mixes the finishes hash, then the starts hash, then the phase, using the same
            /// shift-and-add step as IrregularActualFinish. The arrays are hashed by content
            /// through the comparer, so two distinct arrays holding equal elements hash alike.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    num = (-1640531527 + ((((num << 6) + (num >> 2)) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.actualFinishes))));
                    num = (-1640531527 + ((((num << 6) + (num >> 2)) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.actualStarts))));
                    // The phase contributes its tag, 0 or 1, in the final step.
                    num = (-1640531527 + ((((num << 6) + (num >> 2)) + this.phase.GetHashCode(comp))));
                    return num;
                }

                return 0;
            }

            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Checks phase, then starts, then finishes, and stops at the first mismatch. The
            /// arrays are compared element by element through comp, so arrays of different lengths
            /// are never equal.
            /// </summary>
            public bool Equals(IrregularActuals obj, System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj == null)
                    {
                        return false;
                    }
                    else
                    {
                        if (this.phase.Equals(obj.phase, comp))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.actualStarts, obj.actualStarts))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.actualFinishes, obj.actualFinishes))
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return (IrregularActuals)obj == null;
            }

            /// <summary>
            /// A null argument, or one that is not an IrregularActuals, yields false rather than an
            /// exception.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                IrregularActuals otherActuals = obj as IrregularActuals;
                return otherActuals != null && Equals(otherActuals, comp);
            }

            /// <summary>
            /// Uses the library's equivalence-relation equality for the arrays, the mode it applies
            /// for Equals so that every value equals itself. The comparer overload above instead
            /// defers to whatever comp decides.
            /// </summary>
            public bool Equals(IrregularActuals obj)
            {
                if (this != null)
                {
                    if (obj == null)
                    {
                        return false;
                    }
                    else
                    {
                        if (this.phase.Equals(obj.phase))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.actualStarts, obj.actualStarts))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.actualFinishes, obj.actualFinishes))
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return (IrregularActuals)obj == null;
            }

            /// <summary>
            /// Object-level Equals goes through the typed overload, so a boxed IrregularActuals
            /// still compares by content.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                IrregularActuals otherActuals = obj as IrregularActuals;
                return otherActuals != null && Equals(otherActuals);
            }
        }

        // DurationAdjustment class
        [Serializable]
        public sealed partial class DurationAdjustment : IEquatable<DurationAdjustment>, IStructuralEquatable,
            IComparable<DurationAdjustment>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Six values set by the constructor; they are internal and assignable within the
            /// assembly. The before and after pairs hold whatever the caller passed, and nothing
            /// here checks that they differ or that hasImpact matches them.
            /// </summary>
            internal int _actId, _beforeRemainingDuration, _afterRemainingDuration, _beforeFloat, _afterFloat;
            internal bool _hasImpact;

            public int actId => _actId;
            public int beforeRemainingDuration => _beforeRemainingDuration;
            public int afterRemainingDuration => _afterRemainingDuration;
            public int beforeFloat => _beforeFloat;
            public int afterFloat => _afterFloat;
            public bool hasImpact => _hasImpact;

            /// <summary>
            /// Keeps this type's fields and properties from being trimmed, for the reflection-based
            /// printing in ToString.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DurationAdjustment))]
            public DurationAdjustment(int actId, int beforeRemainingDuration, int afterRemainingDuration,
                int beforeFloat, int afterFloat, bool hasImpact)
            {
                this._actId = actId;
                this._beforeRemainingDuration = beforeRemainingDuration;
                this._afterRemainingDuration = afterRemainingDuration;
                this._beforeFloat = beforeFloat;
                this._afterFloat = afterFloat;
                this._hasImpact = hasImpact;
            }

            /// <summary>
            /// Renders the adjustment with the same "%+A" structured printing as the other records,
            /// listing each property by name.
            /// </summary>
            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DurationAdjustment, string>, Unit, string, string, DurationAdjustment>("%+A")).Invoke(this);
        }
    }
}
