/*
 * Defines immutable value types whose equality, hashing and ordering use helpers from the F# core
 * library. CalendarView pairs a calendar version with a display colour. ScheduleSnapshot compares
 * its cheap identifying fields first and stops at the first mismatch. Cancellable<T> is a two-case
 * result: Complete carries an item, and Canceled is exposed as one shared instance. The
 * parameterless GetHashCode overloads forward to the comparer-taking ones with the library's
 * generic equality comparer, while the parameterless Equals and CompareTo overloads repeat the
 * same logic with fixed library comparisons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Types
    {
        [System.Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed partial class CalendarView : IEquatable<CalendarView>, IStructuralEquatable
        {
            /// <summary>
            /// Backing field for calendar; it is set in the constructor and read only through the
            /// getter below.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UnifiedCalendarVersion _calendar;
            /// <summary>
            /// Backing field for color, hidden from the debugger so the color property is displayed
            /// instead of the raw field.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Da.Shared.Color _color;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public UnifiedCalendarVersion calendar
            {
                [DebuggerNonUserCode]
                get
                {
                    return _calendar;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Da.Shared.Color color
            {
                [DebuggerNonUserCode]
                get
                {
                    return _color;
                }
            }
            /// <summary>
            /// DynamicDependency keeps this type's fields and properties from being trimmed away,
            /// so code that reflects over the record still finds them after trimming.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CalendarView))]
            public CalendarView(UnifiedCalendarVersion calendar, Da.Shared.Color color)
            {
                // No validation is done: calendar and color are stored exactly as passed, null
                // included.
                this._calendar = calendar;
                this._color = color;
            }
        }

        public sealed partial class ScheduleSnapshot : IEquatable<ScheduleSnapshot>, IStructuralEquatable
        {
            /// <summary>
            /// Folds one hash per field into a single int, starting from _activityXerFinishes and
            /// ending with _projectId. Each step computes constant + fieldHash + (num &lt;&lt; 6) +
            /// (num &gt;&gt; 2), so earlier results are shifted and mixed into later ones, and the
            /// field order affects every result. Most fields go through the library's generic hash
            /// with the given comparer. Enums are cast to int, bools add 1 or 0, and the integer
            /// fields add their raw value.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                // unchecked lets the additions and shifts wrap around on overflow instead of
                // throwing, which happens routinely once num holds large values.
                unchecked
                {
                    if (this != null)
                    {
                        int num = 0;
                        // Worked example: if the first field hashes to 5, then num = -1640531527 +
                        // 5 + (0 << 6) + (0 >> 2) = -1640531522. The next line shifts that value
                        // left by 6 and right by 2 before adding the next field's hash.
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityXerFinishes) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityXerIds) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _alignedActivities) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _migratedResourceDependentActivities) + (num << 6) + (num >> 2);
                        // The enum is cast to its underlying integer, so its numeric value, not
                        // its name, enters the hash.
                        num = -1640531527 + (int)_progressedSchedulingMode + (num << 6) + (num >> 2);
                        num = -1640531527 + (int)_startToStartLagMode + (num << 6) + (num >> 2);
                        // Booleans contribute 1 for true and 0 for false, so the two flags below
                        // are mixed in the same way.
                        num = -1640531527 + (_useExpectedFinishes ? 1 : 0) + (num << 6) + (num >> 2);
                        num = -1640531527 + (_ignoreExternalRelationships ? 1 : 0) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _externalProjects) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _externalActivitySuccessors) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _externalActivityPredecessors) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _relationshipLag) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _relationshipExists) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _alapActivities) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityExplicitExternalEarlyStarts) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityExternalEarlyStarts) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activitySuspendResume) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityName) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityWbsNode) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityActualFinish) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityActualStart) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityPhysicalPercentComplete) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityRemainingDuration) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityOriginalDuration) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityCalculationConstraint) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityConstraint) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityType) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityCalendarId) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityExists) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _calendarVersion) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _wbsNodeName) + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _wbsNodeExists) + (num << 6) + (num >> 2);
                        // _xerProjectFinish hashes through its own GetHashCode(comp), passing the
                        // caller's comparer down rather than using the generic helper.
                        num = -1640531527 + _xerProjectFinish.GetHashCode(comp) + (num << 6) + (num >> 2);
                        // _dataDate is added directly as an integer, so its raw value enters the
                        // mix.
                        num = -1640531527 + _dataDate + (num << 6) + (num >> 2);
                        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _snapshotId) + (num << 6) + (num >> 2);
                        // _xerProject also hashes through its own comparer-taking GetHashCode,
                        // with the same comparer as the rest.
                        num = -1640531527 + _xerProject.GetHashCode(comp) + (num << 6) + (num >> 2);
                        num = -1640531527 + _projectId + (num << 6) + (num >> 2);
                        // Reordering, adding or removing any of the steps above changes every hash
                        // produced. Any field that takes part in equality needs to feed this hash,
                        // so that equal snapshots keep equal hashes.
                        return num;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Forwards to the comparer overload with the library's generic equality comparer.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Checks the identifying fields in order: project id, then project info with the same
            /// comparer, then snapshot id, then data date. The first mismatch returns false at
            /// once. Only when all four agree are the two snapshots handed to
            /// equalsScheduleSnapshotFromProjectFinish, with the same comparer, for the remaining
            /// fields. A null argument gives false.
            /// </summary>
            public bool Equals(ScheduleSnapshot obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // _projectId is an integer compared with ==, the cheapest test, so it runs
                        // before the structural checks.
                        if (_projectId == obj._projectId)
                        {
                            ProjectInfoSDA a = _xerProject;
                            ProjectInfoSDA b = obj._xerProject;

                            if (a.Equals(b, comp))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _snapshotId, obj._snapshotId))
                                {
                                    if (_dataDate == obj._dataDate)
                                    {
                                        // Reached only after the four identifying fields agree;
                                        // this call's result becomes the overall answer.
                                        return equalsScheduleSnapshotFromProjectFinish(this, obj, comp, null);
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
            /// Accepts any object. Null, or anything that is not a ScheduleSnapshot, fails the type
            /// test and yields false. A match forwards to the typed overload with the same
            /// comparer.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (obj is ScheduleSnapshot a)
                {
                    return Equals(a, comp);
                }

                return false;
            }

            /// <summary>
            /// Uses the same early-exit chain as the comparer overload, but with the library's ER
            /// equality, under which NaN equals NaN. It also checks more fields inline before
            /// passing the rest to equalsScheduleSnapshotFromActivityCalendarIds: project finish,
            /// WBS node existence and names, calendar versions, and activity existence.
            /// </summary>
            public bool Equals(ScheduleSnapshot obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (_projectId == obj._projectId)
                        {
                            // _xerProject uses its own comparer-free Equals here, matching the
                            // comparer-free path of this overload.
                            if (_xerProject.Equals(obj._xerProject))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_snapshotId, obj._snapshotId))
                                {
                                    if (_dataDate == obj._dataDate)
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_xerProjectFinish, obj._xerProjectFinish))
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_wbsNodeExists, obj._wbsNodeExists))
                                            {
                                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_wbsNodeName, obj._wbsNodeName))
                                                {
                                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_calendarVersion, obj._calendarVersion))
                                                    {
                                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_activityExists, obj._activityExists))
                                                        {
                                                            return equalsScheduleSnapshotFromActivityCalendarIds(this, obj, null);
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
            /// Overrides object.Equals through the typed overload, so dictionaries and sets see the
            /// same field-by-field rules as direct callers.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                if (obj is ScheduleSnapshot a)
                {
                    return Equals(a);
                }

                return false;
            }
        }

        /// <summary>
        /// A two-case union. Complete holds an item of T and has tag 0; Canceled holds nothing and
        /// has tag 1. No tag field is stored: every member tells the cases apart with type tests.
        /// </summary>
        [System.Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        public abstract class Cancellable<T> : IEquatable<Cancellable<T>>, IStructuralEquatable, IComparable<Cancellable<T>>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// One shared Canceled instance, returned by the Canceled property on every call.
            /// Equality and ordering test the type, not the reference, so any _Canceled instance
            /// behaves identically.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Cancellable<T> _unique_Canceled = new _Canceled();
            
            /// <summary>
            /// The internal constructor stops code outside this assembly from deriving new cases,
            /// so the type tests below only meet Complete and _Canceled from external callers.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes, typeof(Cancellable<>))]
            [DebuggerNonUserCode]
            internal Cancellable()
            {
            }

            /// <summary>
            /// Wraps item in a new Complete, storing it as given; null is accepted for reference
            /// types.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            public static Cancellable<T> NewComplete(T item)
            {
                return new Complete(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsComplete
            {
                [DebuggerNonUserCode]
                get
                {
                    return this is Complete;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Cancellable<T> Canceled
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                [DebuggerNonUserCode]
                get
                {
                    return _unique_Canceled;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsCanceled
            {
                [DebuggerNonUserCode]
                get
                {
                    return this is _Canceled;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    int result;
                    // Tag is 1 for Canceled and 0 otherwise, the Complete case; CompareTo uses the
                    // same numbering.
                    if (this is _Canceled)
                    {
                        result = 1;
                    }
                    else
                    {
                        result = 0;
                    }

                    return result;
                }
            }

            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                // Builds the debugger text with structured %A formatting; the class-level
                // DebuggerDisplay attribute calls this method.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Cancellable<T>, string>>(new PrintfFormat<FSharpFunc<Cancellable<T>, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                // ToString uses structured %A formatting without the debugger-specific width and
                // precision options.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Cancellable<T>, string>>(new PrintfFormat<FSharpFunc<Cancellable<T>, string>, Unit, string, string, Cancellable<T>>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders first by case, then by item. Complete sorts before Canceled, two Canceled
            /// values are equal, and two Complete values compare their items with the library's
            /// generic comparer. Worked example: Complete(3) against Canceled gives num = 0 and
            /// num2 = 1, so the result is 0 - 1 = -1. Complete(3) against Complete(5) compares 3
            /// with 5 and returns a negative number.
            /// </summary>
            public int CompareTo(Cancellable<T> obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num;
                        Cancellable<T> cancellable = this;
                        // num and num2 are 1 for Canceled and 0 for Complete, so their difference
                        // orders the cases.
                        num = ((cancellable is _Canceled) ? 1 : 0);
                        int num2;
                        Cancellable<T> cancellable2 = obj;
                        num2 = ((cancellable2 is _Canceled) ? 1 : 0);
                        if (num == num2)
                        {
                            if (this is Complete v)
                            {
                                // num equals num2 and this is Complete, so obj is a Complete too
                                // and the cast holds.
                                Complete obj2 = (Complete)obj;
                                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                                T item = v.item;
                                T item2 = obj2.item;
                                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(genericComparer, item, item2);
                            }

                            return 0;
                        }

                        return num - num2;
                    }

                    // A non-null value sorts after a null argument.
                    return 1;
                }

                if (obj != null)
                {
                    return -1;
                }

                return 0;
            }

            public int CompareTo(object obj)
            {
                // The cast throws InvalidCastException when obj is not a Cancellable<T>. A null
                // obj casts to null and compares as 1.
                return CompareTo((Cancellable<T>)obj);
            }

            /// <summary>
            /// Same ordering as the typed CompareTo, but items are compared with the caller's
            /// comparer instead of the library's generic one, so structural comparison can pass a
            /// custom comparer down to T.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                // A non-Cancellable argument makes this cast throw; null passes through and ranks
                // below this value.
                Cancellable<T> other = (Cancellable<T>)obj;
                if (this != null)
                {
                    if (other != null)
                    {
                        int num;
                        Cancellable<T> cancellable = this;
                        num = ((cancellable is _Canceled) ? 1 : 0);
                        int num2;
                        Cancellable<T> cancellable2 = other;
                        num2 = ((cancellable2 is _Canceled) ? 1 : 0);
                        if (num == num2)
                        {
                            if (this is Complete v)
                            {
                                Complete obj2 = (Complete)other;
                                T item = v.item;
                                T item2 = obj2.item;
                                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, item, item2);
                            }

                            return 0;
                        }

                        return num - num2;
                    }

                    return 1;
                }

                if (other != null)
                {
                    return -1;
                }

                return 0;
            }

            /// <summary>
            /// A Complete value hashes to the constant plus its item's hash, because num starts at
            /// 0 and both shifts add nothing. A Canceled value hashes to 1. Worked example: an item
            /// hashing to 10 gives -1640531527 + 10 = -1640531517.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                unchecked
                {
                    if (this != null)
                    {
                        int num = 0;
                        if (this is Complete obj)
                        {
                            num = 0;
                            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, obj.item) + (num << 6) + (num >> 2);
                            return num;
                        }

                        // Only the Canceled case gets past the Complete test above, so this
                        // returns 1 for it.
                        Cancellable<T> cancellable = this;
                        return (cancellable is _Canceled) ? 1 : 0;
                    }

                    return 0;
                }
            }

            /// <summary>
            /// Forwards to the comparer overload with the library's generic equality comparer.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Two values are equal when they are the same case. Complete values then compare their
            /// items with the supplied comparer, and two Canceled values are always equal. A null
            /// argument is unequal to any non-null value.
            /// </summary>
            public bool Equals(Cancellable<T> obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num;
                        Cancellable<T> cancellable = this;
                        // Here num is 1 for Complete and 0 for Canceled, the reverse of CompareTo,
                        // but only whether num equals num2 matters.
                        num = ((!(cancellable is _Canceled)) ? 1 : 0);
                        int num2;
                        Cancellable<T> cancellable2 = obj;
                        num2 = ((!(cancellable2 is _Canceled)) ? 1 : 0);
                        if (num == num2)
                        {
                            if (this is Complete v)
                            {
                                // Both values passed the same case test and this is Complete, so
                                // obj is a Complete as well.
                                Complete obj2 = (Complete)obj;
                                T item = v.item;
                                T item2 = obj2.item;
                                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, item2);
                            }

                            return true;
                        }

                        return false;
                    }

                    return false;
                }

                return obj == null;
            }

            /// <summary>
            /// Null and objects that are not Cancellable&lt;T&gt;, including a Cancellable of
            /// another T, give false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (obj is Cancellable<T> a)
                {
                    return Equals(a, comp);
                }

                return false;
            }

            /// <summary>
            /// Same case test as the comparer overload, but items are compared with the library's
            /// ER equality, under which NaN equals NaN.
            /// </summary>
            public bool Equals(Cancellable<T> obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num;
                        Cancellable<T> cancellable = this;
                        num = ((!(cancellable is _Canceled)) ? 1 : 0);
                        int num2;
                        Cancellable<T> cancellable2 = obj;
                        num2 = ((!(cancellable2 is _Canceled)) ? 1 : 0);
                        if (num == num2)
                        {
                            if (this is Complete v)
                            {
                                Complete obj2 = (Complete)obj;
                                T item = v.item;
                                T item2 = obj2.item;
                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(item, item2);
                            }

                            return true;
                        }

                        return false;
                    }

                    return false;
                }

                return obj == null;
            }

            /// <summary>
            /// Type-tests obj and then delegates to the typed overload, so a Cancellable of a
            /// different T is never equal to this one.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                if (obj is Cancellable<T> a)
                {
                    return Equals(a);
                }

                return false;
            }

            /// <summary>
            /// The Complete case. Its item is readonly, so a Complete value keeps the same item
            /// after construction.
            /// </summary>
            [SpecialName]
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Cancellable<>.CompleteDebugView))]
            public class Complete : Cancellable<T>
            {
                /// <summary>
                /// Stored item, hidden from the debugger in favour of the Item property and the
                /// debug proxy.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly T item;
                
                /// <summary>
                /// The constructor is internal, so code outside the assembly creates Complete
                /// values only through NewComplete.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Cancellable<>))]
                [DebuggerNonUserCode]
                internal Complete(T item)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public T Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item;
                    }
                }
            }

            /// <summary>
            /// The Canceled case carries no data; callers reach it through the shared instance
            /// returned by Canceled.
            /// </summary>
            [SpecialName]
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Cancellable<>.CanceledDebugView))]
            internal class _Canceled : Cancellable<T>
            {
                /// <summary>
                /// The constructor is internal, so code outside the assembly cannot create more
                /// Canceled instances.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Cancellable<>))]
                [DebuggerNonUserCode]
                internal _Canceled()
                {
                }
            }

            /// <summary>
            /// Debugger proxy for Complete; it shows only Item, read from the wrapped case.
            /// </summary>
            [SpecialName]
            internal class CompleteDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Complete _obj;
                
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Cancellable<>))]
                [DebuggerNonUserCode]
                public CompleteDebugView(Complete obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Reads the wrapped case's item field directly, so the debugger shows the stored
                /// value.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public T Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger proxy for Canceled. Its only field is hidden, so the debugger shows no
            /// members to expand.
            /// </summary>
            [SpecialName]
            internal class CanceledDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal _Canceled _obj;
                
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Cancellable<>))]
                [DebuggerNonUserCode]
                public CanceledDebugView(_Canceled obj)
                {
                    _obj = obj;
                }
            }
            
        }
    }
}
