/*
 * Defines four key types nested in the static ScheduleMerge class. Each is an F# record-style
 * class that pairs a path string with integer ids, plus extra calendar fields in the full calendar
 * key, so that values can serve as keys in hashed or sorted collections. Every type sorts first by
 * ordinal comparison of the path and then by its id fields. As a result, keys that share a path
 * end up next to each other when sorted. Equality checks the same fields with ordinal string
 * equality, and the three smaller keys hash exactly the fields their equality checks.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class ScheduleMerge
    {
        public sealed partial class CalendarFullLookupKey : IEquatable<ScheduleMerge.CalendarFullLookupKey>, IStructuralEquatable, IComparable<ScheduleMerge.CalendarFullLookupKey>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The Field index gives this property's position in the record's declared field order,
            /// which F# reflection and %A printing follow.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int clndrId
            {
                // DebuggerNonUserCode makes the debugger step over this trivial getter instead of
                // into it.
                [DebuggerNonUserCode]
                get
                {
                    return this._clndrId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string calName
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._calName;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public string projectId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._projectId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public string baseClndr
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._baseClndr;
                }
            }

            /// <summary>
            /// This is a value option: either no timestamp or a DateTime. Two empty options are
            /// equal, and present values compare as ordinary DateTime values.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public FSharpValueOption<DateTime> lastChange
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._lastChange;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public string clndrType
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._clndrType;
                }
            }

            /// <summary>
            /// DynamicDependency keeps every field and property of this type when the app is
            /// trimmed, because the %+A printing in ToString reads them through reflection.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CalendarFullLookupKey))]
            public CalendarFullLookupKey(string path, int clndrId, string calName, string projectId, string baseClndr, FSharpValueOption<DateTime> lastChange, string clndrType)
            {
                // Arguments are stored exactly as given with no validation, so null strings and
                // any int value are accepted.
                this._path = path;
                this._clndrId = clndrId;
                this._calName = calName;
                this._projectId = projectId;
                this._baseClndr = baseClndr;
                this._lastChange = lastChange;
                this._clndrType = clndrType;
            }

            /// <summary>
            /// %+A prints the record structurally with field names, which makes it suited to
            /// logging and debugging rather than parsing.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CalendarFullLookupKey, string>>(new PrintfFormat<FSharpFunc<CalendarFullLookupKey, string>, Unit, string, string>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by path, then by clndrId, then by the remaining fields. Paths use ordinal
            /// comparison, so "Z" sorts before "a" because character 90 is less than 97.
            /// </summary>
            public int CompareTo(ScheduleMerge.CalendarFullLookupKey obj)
            {
                // A non-null key sorts after a null argument (returns 1). The other branch gives
                // -1 against a non-null argument and 0 when both sides are null.
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num;
                        // CompareOrdinal can return any negative or positive magnitude, not only
                        // -1 or 1, and that value is passed through unchanged. Callers must
                        // therefore test only the sign.
                        num = string.CompareOrdinal(this._path, obj._path);
                        if (num < 0) return num;
                        else if (num > 0) return num;
                        int itemCompareTo;
                        int num1 = this._clndrId;
                        int num2 = obj._clndrId;
                        // Computing (a>b)-(a<b) gives -1, 0 or 1 and cannot overflow, unlike a-b.
                        // For example, with a=int.MinValue and b=1 it yields -1, whereas
                        // subtraction would wrap to int.MaxValue.
                        itemCompareTo = (num1 > num2 ? 1 : 0) - (num1 < num2 ? 1 : 0);
                        if (itemCompareTo < 0) return itemCompareTo;
                        else if (itemCompareTo > 0) return itemCompareTo;
                        // Reached only when both path and clndrId tie;
                        // compareCalendarFullLookupKeyTail then decides the order.
                        return ScheduleMerge.compareCalendarFullLookupKeyTail(this, obj);
                    }
                    else return 1;
                }
                else return obj != null ? -1 : 0;
            }

            /// <summary>
            /// Casts directly, so a non-null argument of another type throws InvalidCastException.
            /// A null argument casts fine and yields 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((ScheduleMerge.CalendarFullLookupKey) obj);
            }

            /// <summary>
            /// The comparer argument is not consulted. Because the result follows the same field
            /// sequence as the typed CompareTo, structural and plain sorting agree.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                ScheduleMerge.CalendarFullLookupKey calendarFullLookupKey = (ScheduleMerge.CalendarFullLookupKey) obj;
                if (this != null)
                {
                    if (calendarFullLookupKey != null)
                    {
                        int itemCompareTo = string.CompareOrdinal(this._path, calendarFullLookupKey._path);
                        if (itemCompareTo < 0) return itemCompareTo;
                        else if (itemCompareTo > 0) return itemCompareTo;
                        int num1;
                        int num2 = this._clndrId;
                        int num3 = calendarFullLookupKey._clndrId;
                        num1 = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
                        if (num1 < 0) return num1;
                        else if (num1 > 0) return num1;
                        return ScheduleMerge.compareCalendarFullLookupKeyTail(this, calendarFullLookupKey);
                    }
                    else return 1;
                }
                else return calendarFullLookupKey != null ? -1 : 0;
            }

            /// <summary>
            /// Hashing is delegated to hashCalendarFullLookupKey, which receives the comparer along
            /// with this key.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return ScheduleMerge.hashCalendarFullLookupKey(comp, this);
                }
                else return 0;
            }

            /// <summary>
            /// Routes through F#'s generic equality comparer so that the plain hash and the
            /// structural hash come from the same computation.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Fields are tested in the order path, clndrId, calName, projectId, baseClndr,
            /// lastChange, clndrType, stopping at the first mismatch. String tests are ordinal and
            /// case-sensitive, so "Abc" and "abc" differ.
            /// </summary>
            public bool Equals(ScheduleMerge.CalendarFullLookupKey obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        string gen0_;
                        string gen1_;
                        int num1;
                        int num2;
                        gen0_ = this._path;
                        gen1_ = obj._path;
                        // The static string.Equals returns true when both strings are null and
                        // false when only one is.
                        if (string.Equals(gen0_, gen1_))
                        {
                            num1 = this._clndrId;
                            num2 = obj._clndrId;
                            if (num1 == num2)
                            {
                                gen1_ = this._calName;
                                gen0_ = obj._calName;
                                if (string.Equals(gen1_, gen0_))
                                {
                                    gen0_ = this._projectId;
                                    gen1_ = obj._projectId;
                                    if (string.Equals(gen0_, gen1_))
                                    {
                                        gen1_ = this._baseClndr;
                                        gen0_ = obj._baseClndr;
                                        if (string.Equals(gen1_, gen0_))
                                        {
                                            FSharpValueOption<DateTime> gen2_ = this._lastChange;
                                            FSharpValueOption<DateTime> gen4_ = obj._lastChange;
                                            // lastChange is the only field checked through the
                                            // supplied comparer. It is boxed so the value option's
                                            // structural Equals(object, IEqualityComparer) can be
                                            // used.
                                            if (gen2_.Equals((object) gen4_, comp))
                                            {
                                                gen0_ = this._clndrType;
                                                gen1_ = obj._clndrType;
                                                return string.Equals(gen0_, gen1_);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Reached whenever any earlier field differs.
                        return false;
                    }
                    else return false;
                }
                else return (object) obj == null;
            }

            /// <summary>
            /// Any argument that is not this key type, including null, yields false before field
            /// checks run.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (obj is  ScheduleMerge.CalendarFullLookupKey calendarFullLookupKey)
                {
                    return this.Equals(calendarFullLookupKey, comp);
                }
                return false;
            }

            /// <summary>
            /// Checks the same fields in the same order as the comparer overload, but compares
            /// lastChange with F# equivalence-relation equality instead of a supplied comparer.
            /// </summary>
            public bool Equals(ScheduleMerge.CalendarFullLookupKey obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(this._path, obj._path))
                        {
                            if (this._clndrId == obj._clndrId)
                            {
                                if (string.Equals(this._calName, obj._calName))
                                {
                                    if (string.Equals(this._projectId, obj._projectId))
                                    {
                                        if (string.Equals(this._baseClndr, obj._baseClndr))
                                        {
                                            // Equivalence-relation semantics treat every value as
                                            // equal to itself. For DateTime payloads this matches
                                            // ordinary DateTime equality.
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._lastChange, obj._lastChange))
                                            {
                                                return string.Equals(this._clndrType, obj._clndrType);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        return false;
                    }
                    else return false;
                }
                else return (object) obj == null;
            }

            /// <summary>
            /// Collections that use default equality end up here. The type test rejects null and
            /// other types before the typed Equals runs.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                return obj is  ScheduleMerge.CalendarFullLookupKey calendarFullLookupKey && this.Equals(calendarFullLookupKey);
            }
        }

        /// <summary>
        /// Record of a path and a calendar id. Two keys are equal exactly when both fields match,
        /// and they sort by path first.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class CalendarLookupKey : IEquatable<ScheduleMerge.CalendarLookupKey>, IStructuralEquatable, IComparable<ScheduleMerge.CalendarLookupKey>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Backing fields must not change after a key is placed in a hashed or sorted
            /// collection, because the hash and the ordering are derived from them.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _path;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _clndrId;

            /// <summary>
            /// Index 0 puts path first in the declared field order used by reflection and printing.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string path
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._path;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int clndrId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._clndrId;
                }
            }

            /// <summary>
            /// Keeps this type's fields and properties for the reflection-based %+A printing in
            /// ToString.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CalendarLookupKey))]
            public CalendarLookupKey(string path, int clndrId)
            {
                // No null check: a null path is stored, compares before any non-null path, and
                // hashes as 0.
                this._path = path;
                this._clndrId = clndrId;
            }

            /// <summary>
            /// Prints both fields by name through F# structured formatting.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CalendarLookupKey, string>>(new PrintfFormat<FSharpFunc<CalendarLookupKey, string>, Unit, string, string>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Path decides first, so ("a",99) sorts before ("b",1). Within one path, ids compare
            /// numerically, so ("a",2) sorts before ("a",10).
            /// </summary>
            public int CompareTo(ScheduleMerge.CalendarLookupKey obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num;
                        num = string.CompareOrdinal(this._path, obj._path);
                        if (num < 0) return num;
                        else if (num > 0) return num;
                        int num1 = this._clndrId;
                        int num2 = obj._clndrId;
                        // The sign-only difference avoids the overflow that subtracting two ints
                        // could cause.
                        return (num1 > num2 ? 1 : 0) - (num1 < num2 ? 1 : 0);
                    }
                    else return 1;
                }
                else return obj != null ? -1 : 0;
            }

            /// <summary>
            /// A non-null argument of another type throws InvalidCastException.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((ScheduleMerge.CalendarLookupKey) obj);
            }

            /// <summary>
            /// Same order as the typed CompareTo; the comparer argument is ignored.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                ScheduleMerge.CalendarLookupKey calendarLookupKey = (ScheduleMerge.CalendarLookupKey) obj;
                if (this != null)
                {
                    if (calendarLookupKey != null)
                    {
                        int num1 = string.CompareOrdinal(this._path, calendarLookupKey._path);
                        if (num1 < 0) return num1;
                        else if (num1 > 0) return num1;
                        int num2 = this._clndrId;
                        int num3 = calendarLookupKey._clndrId;
                        return (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
                    }
                    else return 1;
                }
                else return calendarLookupKey != null ? -1 : 0;
            }

            /// <summary>
            /// The comparer argument is ignored; both fields are hashed directly. Each step
            /// computes h = C + fieldHash + (h&lt;&lt;6) + (h&gt;&gt;2) in wrapping int arithmetic.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    // Fields are folded last-declared first: clndrId, then path.
                    int num = 0;
                    int gen2_ = this._clndrId;
                    // Because num starts at 0, the shift terms vanish, so clndrId 5 gives
                    // -1640531527 + 5 = -1640531522.
                    num = -1640531527 + gen2_ + ((num << 6) + (num >> 2));
                    int gen0_ = -1640531527;
                    string gen1_ = this._path;
                    int gen3_;
                    // A null path contributes 0. Otherwise the string's own hash is used, which on
                    // .NET varies between process runs, so these hashes must not be stored or
                    // compared across runs.
                    if (gen1_ == null) gen3_ = 0; else gen3_ = ((object) gen1_).GetHashCode();
                    num = gen0_ + gen3_ + ((num << 6) + (num >> 2));
                    return num;
                }
                else return 0;
            }

            /// <summary>
            /// The plain hash equals the structural one, keeping Equals and GetHashCode consistent
            /// for Dictionary and HashSet.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// The comparer argument is unused; path is tested ordinally, then clndrId.
            /// </summary>
            public bool Equals(ScheduleMerge.CalendarLookupKey obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        string gen0_;
                        string gen1_;
                        int num1;
                        int num2;
                        gen0_ = this._path;
                        gen1_ = obj._path;
                        if (string.Equals(gen0_, gen1_))
                        {
                            num1 = this._clndrId;
                            num2 = obj._clndrId;
                            return num1 == num2;
                        }
                        return false;
                    }
                    else return false;
                }
                else return (object) obj == null;
            }

            /// <summary>
            /// Non-key arguments and null give false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (obj is  ScheduleMerge.CalendarLookupKey calendarLookupKey)
                {
                    return this.Equals(calendarLookupKey, comp);
                }
                return false;
            }

            /// <summary>
            /// Matches when the paths are ordinally equal (both null counts as equal) and the ids
            /// are equal.
            /// </summary>
            public bool Equals(ScheduleMerge.CalendarLookupKey obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(this._path, obj._path)) return this._clndrId == obj._clndrId;
                        return false;
                    }
                    else return false;
                }
                else return (object) obj == null;
            }

            /// <summary>
            /// Rejects null and foreign types, then defers to the typed Equals.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                return obj is  ScheduleMerge.CalendarLookupKey calendarLookupKey && this.Equals(calendarLookupKey);
            }
        }

        /// <summary>
        /// Record of a path and two int ids. Ordering and equality use path, then projectId, then
        /// schedoptionsId.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class SOLookupKey : IEquatable<ScheduleMerge.SOLookupKey>, IStructuralEquatable, IComparable<ScheduleMerge.SOLookupKey>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Must stay unchanged while the key sits in a hashed or sorted collection, since the
            /// hash and the ordering read these fields.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _path;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _projectId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _schedoptionsId;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string path
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._path;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int projectId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._projectId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public int schedoptionsId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._schedoptionsId;
                }
            }

            /// <summary>
            /// Keeps all members for the reflection-based %+A printing.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SOLookupKey))]
            public SOLookupKey(string path, int projectId, int schedoptionsId)
            {
                // Stored without checks; any ints and a null path are accepted.
                this._path = path;
                this._projectId = projectId;
                this._schedoptionsId = schedoptionsId;
            }

            /// <summary>
            /// Structured %+A output listing path, projectId and schedoptionsId by name.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SOLookupKey, string>>(new PrintfFormat<FSharpFunc<SOLookupKey, string>, Unit, string, string>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Three-level ordering: ("p",1,9) sorts before ("p",2,0) because projectId decides
            /// before schedoptionsId is reached.
            /// </summary>
            public int CompareTo(ScheduleMerge.SOLookupKey obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num;
                        num = string.CompareOrdinal(this._path, obj._path);
                        if (num < 0) return num;
                        else if (num > 0) return num;
                        int itemCompareTo1;
                        int num1 = this._projectId;
                        int num2 = obj._projectId;
                        itemCompareTo1 = (num1 > num2 ? 1 : 0) - (num1 < num2 ? 1 : 0);
                        // Only a tie on projectId lets schedoptionsId affect the result.
                        if (itemCompareTo1 < 0) return itemCompareTo1;
                        else if (itemCompareTo1 > 0) return itemCompareTo1;
                        int num3 = this._schedoptionsId;
                        int num4 = obj._schedoptionsId;
                        // The final id comparison returns -1, 0 or 1 without overflow.
                        return (num3 > num4 ? 1 : 0) - (num3 < num4 ? 1 : 0);
                    }
                    else return 1;
                }
                else return obj != null ? -1 : 0;
            }

            /// <summary>
            /// Throws InvalidCastException for a non-null argument of another type; null yields 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((ScheduleMerge.SOLookupKey) obj);
            }

            /// <summary>
            /// Ignores the comparer and repeats the typed ordering.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                ScheduleMerge.SOLookupKey soLookupKey = (ScheduleMerge.SOLookupKey) obj;
                if (this != null)
                {
                    if (soLookupKey != null)
                    {
                        int itemCompareTo1 = string.CompareOrdinal(this._path, soLookupKey._path);
                        if (itemCompareTo1 < 0) return itemCompareTo1;
                        else if (itemCompareTo1 > 0) return itemCompareTo1;
                        int num1;
                        int num2 = this._projectId;
                        int num3 = soLookupKey._projectId;
                        num1 = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
                        if (num1 < 0) return num1;
                        else if (num1 > 0) return num1;
                        int num4 = this._schedoptionsId;
                        int num5 = soLookupKey._schedoptionsId;
                        return (num4 > num5 ? 1 : 0) - (num4 < num5 ? 1 : 0);
                    }
                    else return 1;
                }
                else return soLookupKey != null ? -1 : 0;
            }

            /// <summary>
            /// Folds schedoptionsId, projectId and path in that order with the same mixing step.
            /// The comparer argument is not used.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    int gen2_ = this._schedoptionsId;
                    // Starting from 0, schedoptionsId 3 gives -1640531527 + 3 = -1640531524.
                    num = -1640531527 + gen2_ + ((num << 6) + (num >> 2));
                    int gen0_ = -1640531527;
                    int gen1_ = this._projectId;
                    // Right shift on int is arithmetic, so a negative running hash keeps its sign
                    // bit. Overflow simply wraps.
                    num = gen0_ + gen1_ + ((num << 6) + (num >> 2));
                    string gen3_ = this._path;
                    int gen4_;
                    // A null path adds 0, matching the equality rule that two null paths are
                    // equal.
                    if (gen3_ == null) gen4_ = 0; else gen4_ = ((object) gen3_).GetHashCode();
                    num = gen0_ + gen4_ + ((num << 6) + (num >> 2));
                    return num;
                }
                else return 0;
            }

            /// <summary>
            /// Delegates to the structural hash so that both hash paths agree.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Tests path ordinally, then projectId, then schedoptionsId, stopping at the first
            /// difference.
            /// </summary>
            public bool Equals(ScheduleMerge.SOLookupKey obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        string gen0_;
                        string gen1_;
                        int num1;
                        int num2;
                        int num3;
                        int num4;
                        gen0_ = this._path;
                        gen1_ = obj._path;
                        if (string.Equals(gen0_, gen1_))
                        {
                            num1 = this._projectId;
                            num2 = obj._projectId;
                            if (num1 == num2)
                            {
                                num3 = this._schedoptionsId;
                                num4 = obj._schedoptionsId;
                                return num3 == num4;
                            }
                        }
                        return false;
                    }
                    else return false;
                }
                else return (object) obj == null;
            }

            /// <summary>
            /// Null or a foreign type returns false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (obj is  ScheduleMerge.SOLookupKey soLookupKey)
                {
                    return this.Equals(soLookupKey, comp);
                }
                return false;
            }

            /// <summary>
            /// True only when all three fields match, with two null paths counting as equal.
            /// </summary>
            public bool Equals(ScheduleMerge.SOLookupKey obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(this._path, obj._path))
                        {
                            if (this._projectId == obj._projectId) return this._schedoptionsId == obj._schedoptionsId;
                        }
                        return false;
                    }
                    else return false;
                }
                else return (object) obj == null;
            }

            /// <summary>
            /// Type test first, then the typed field-by-field Equals.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                return obj is  ScheduleMerge.SOLookupKey soLookupKey && this.Equals(soLookupKey);
            }
        }

        /// <summary>
        /// Record of a path and an int projectId. Unlike CalendarFullLookupKey, whose projectId is
        /// a string, this key carries the project id as an int.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ProjNameLookupKey : IEquatable<ScheduleMerge.ProjNameLookupKey>, IStructuralEquatable, IComparable<ScheduleMerge.ProjNameLookupKey>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Treated as fixed once stored, since ordering and hashing depend on it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _path;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _projectId;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string path
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._path;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int projectId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._projectId;
                }
            }

            /// <summary>
            /// Preserves members for the reflection-based printing in ToString.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ProjNameLookupKey))]
            public ProjNameLookupKey(string path, int projectId)
            {
                // No validation; a null path is allowed and hashes as 0.
                this._path = path;
                this._projectId = projectId;
            }

            /// <summary>
            /// Prints path and projectId by name.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProjNameLookupKey, string>>(new PrintfFormat<FSharpFunc<ProjNameLookupKey, string>, Unit, string, string>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Path decides first; projectId breaks ties numerically, so ("x",3) sorts before
            /// ("x",12).
            /// </summary>
            public int CompareTo(ScheduleMerge.ProjNameLookupKey obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num;
                        num = string.CompareOrdinal(this._path, obj._path);
                        if (num < 0) return num;
                        else if (num > 0) return num;
                        int num1 = this._projectId;
                        int num2 = obj._projectId;
                        // The sign-only result cannot overflow for extreme ids.
                        return (num1 > num2 ? 1 : 0) - (num1 < num2 ? 1 : 0);
                    }
                    else return 1;
                }
                else return obj != null ? -1 : 0;
            }

            /// <summary>
            /// Direct cast; the wrong type throws and null yields 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((ScheduleMerge.ProjNameLookupKey) obj);
            }

            /// <summary>
            /// The comparer is ignored, so this gives the same order as the typed CompareTo.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                ScheduleMerge.ProjNameLookupKey projNameLookupKey = (ScheduleMerge.ProjNameLookupKey) obj;
                if (this != null)
                {
                    if (projNameLookupKey != null)
                    {
                        int num1 = string.CompareOrdinal(this._path, projNameLookupKey._path);
                        if (num1 < 0) return num1;
                        else if (num1 > 0) return num1;
                        int num2 = this._projectId;
                        int num3 = projNameLookupKey._projectId;
                        return (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
                    }
                    else return 1;
                }
                else return projNameLookupKey != null ? -1 : 0;
            }

            /// <summary>
            /// Mixes projectId first, then path, each through h = C + fieldHash + (h&lt;&lt;6) +
            /// (h&gt;&gt;2).
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    int gen2_ = this._projectId;
                    // From a zero start, projectId 7 gives -1640531527 + 7 = -1640531520.
                    num = -1640531527 + gen2_ + ((num << 6) + (num >> 2));
                    int gen0_ = -1640531527;
                    string gen1_ = this._path;
                    int gen3_;
                    // Null contributes 0; other strings use their per-process hash.
                    if (gen1_ == null) gen3_ = 0; else gen3_ = ((object) gen1_).GetHashCode();
                    num = gen0_ + gen3_ + ((num << 6) + (num >> 2));
                    return num;
                }
                else return 0;
            }

            /// <summary>
            /// Keeps the plain hash equal to the structural hash.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Ordinal path test, then projectId; the comparer argument is unused.
            /// </summary>
            public bool Equals(ScheduleMerge.ProjNameLookupKey obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        string gen0_;
                        string gen1_;
                        int num1;
                        int num2;
                        gen0_ = this._path;
                        gen1_ = obj._path;
                        if (string.Equals(gen0_, gen1_))
                        {
                            num1 = this._projectId;
                            num2 = obj._projectId;
                            return num1 == num2;
                        }
                        return false;
                    }
                    else return false;
                }
                else return (object) obj == null;
            }

            /// <summary>
            /// Null and foreign types give false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (obj is  ScheduleMerge.ProjNameLookupKey projNameLookupKey)
                {
                    return this.Equals(projNameLookupKey, comp);
                }
                return false;
            }

            /// <summary>
            /// Equal exactly when the paths match ordinally and the projectIds are the same.
            /// </summary>
            public bool Equals(ScheduleMerge.ProjNameLookupKey obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(this._path, obj._path)) return this._projectId == obj._projectId;
                        return false;
                    }
                    else return false;
                }
                else return (object) obj == null;
            }

            /// <summary>
            /// Rejects non-keys, then defers to the typed Equals.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                return obj is  ScheduleMerge.ProjNameLookupKey projNameLookupKey && this.Equals(projNameLookupKey);
            }
        }
    }
}
