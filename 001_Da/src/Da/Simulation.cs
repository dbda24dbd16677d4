/*
 * Defines small immutable value types that describe what a simulation found about each activity:
 * how critical it is, start and finish jumps, what it did over an interval, progress made out of
 * band, and early actuals. Every record struct gives value equality, hashing and ordering by
 * visiting its fields in declaration order. Ordering compares the first field and moves to the
 * next only on a tie, so the types can serve as dictionary keys, set members or sorted elements.
 * Hashes fold the same fields in reverse order with shifts and an additive constant. Criticality
 * supplies the tag that ActivityInterval compares, hashes and tests.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

namespace Da;

public static partial class Simulation
{
    public partial struct Criticality : IEquatable<Criticality>, IStructuralEquatable, IComparable<Criticality>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case tag that drives all comparison, equality and hashing: 0 for Critical, 1 for
        /// NearCritical, 2 for NonCritical.
        /// </summary>
        internal readonly int _tag;
        internal Criticality(int _tag) { this._tag = _tag; }
        public int Tag { get => _tag; }
        /// <summary>
        /// Each access builds a fresh value, but equality depends only on the tag, so two separate
        /// reads of Critical are still equal.
        /// </summary>
        public static Criticality Critical => new (0);
        public static Criticality NearCritical => new (1);
        public bool IsNearCritical => Tag == 1;
        public static Criticality NonCritical => new (2);
        public bool IsNonCritical => Tag == 2;

        /// <summary>
        /// Formats through F# printf with the "%+A" specifier, so the text is the case name as the
        /// F# runtime renders it.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Criticality, string>>(new PrintfFormat<FSharpFunc<Criticality, string>, Unit, string, string, Criticality>("%+A")).Invoke(this);
        /// <summary>
        /// Returns the raw tag difference, not -1/0/1; Critical against NonCritical gives 0 - 2 =
        /// -2, so callers must test only the sign. Order runs Critical, NearCritical, NonCritical.
        /// </summary>
        public int CompareTo(Criticality obj) { var a = _tag; var b = obj._tag; return a == b ? 0 : a - b; }
        /// <summary>
        /// Unboxes without a type check, so an argument that is not a boxed Criticality throws
        /// instead of returning a value.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((Criticality)obj);
        /// <summary>
        /// The comparer argument is ignored; the result is the same tag difference as the typed
        /// overload.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) { Criticality me = (Criticality)obj; var a = _tag; var b = me._tag; return a == b ? 0 : a - b; }
        /// <summary>
        /// The tag itself is the hash, so the three cases hash to 0, 1 and 2 whatever comparer is
        /// passed.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => _tag;
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// Equality is tag equality, which matches the hash above: equal values always share a
        /// hash.
        /// </summary>
        public bool Equals(Criticality obj, IEqualityComparer comp) => _tag == obj._tag;
        public bool Equals(object obj, IEqualityComparer comp) { if (obj is Criticality objTC) return Equals(objTC, comp); return false; }
        public bool Equals(Criticality obj) => _tag == obj._tag;
        public override bool Equals(object obj) => obj is Criticality objTC ? Equals(objTC) : false;
    }

    /// <summary>
    /// Records one jump at an activity's start, keyed by activity id and two flags; ordering,
    /// equality and hashing all use these three fields.
    /// </summary>
    [Serializable]
    [Struct]
    public readonly struct StartJump : IEquatable<StartJump>, IStructuralEquatable, IComparable<StartJump>, IComparable, IStructuralComparable
    {
        internal readonly int activityId;
        internal readonly bool isPostponement;
        internal readonly bool isPartialDriver;

        /// <summary>
        /// Orders by activity id ascending, then false before true on isPostponement, then false
        /// before true on isPartialDriver; ids are compared with relational operators, so the
        /// result is always -1, 0 or 1 and cannot overflow.
        /// </summary>
        public int CompareTo(StartJump obj)
        {
            var cmp = LanguagePrimitives.GenericComparer;
            var a = activityId; var b = obj.activityId; var c = a < b ? -1 : a > b ? 1 : 0;
            if (c < 0) return c;
            if (c > 0) return c;
            cmp = LanguagePrimitives.GenericComparer;
            // For booleans a true value sorts after false: (true, false) gives 1, (false, true)
            // gives -1.
            var a_ = isPostponement; var b_ = obj.isPostponement; var c_ = a_ == b_ ? 0 : a_ ? 1 : -1;
            if (c_ < 0) return c_;
            if (c_ > 0) return c_;
            cmp = LanguagePrimitives.GenericComparer;
            var a_1 = isPartialDriver;  var b_1 = obj.isPartialDriver; return a_1 == b_1 ? 0 : a_1 ? 1 : -1;
        }

        /// <summary>
        /// Throws if obj is not a boxed StartJump rather than treating it as unequal.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((StartJump)obj);
        /// <summary>
        /// Same field order and results as the typed CompareTo; the comparer argument plays no
        /// part.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            StartJump me = (StartJump)obj;

            int c;
            var a = activityId; var b = me.activityId; c = a < b ? -1 : a > b ? 1 : 0; if (c != 0) return c;
            var ap = isPostponement; var bp = me.isPostponement;
            var cp = ap == bp ? 0 : ap ? 1 : -1; if (cp != 0) return cp;
            var ap1 = isPartialDriver; var bp1 = me.isPartialDriver;
            return ap1 == bp1 ? 0 : ap1 ? 1 : -1;
        }

        /// <summary>
        /// Each step computes constant + field + (hash &lt;&lt; 6) + (hash &gt;&gt; 2), folding
        /// fields from last to first; the integer arithmetic wraps on overflow and the comparer is
        /// unused.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            var hash = 0;
            // With hash still 0 the shift terms vanish, so this step gives the constant plus 1
            // when isPartialDriver is true and the constant alone when it is false.
            hash = -1640531527 + ((isPartialDriver ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((isPostponement ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (activityId + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Compares the same three fields as the hash, so values that are equal here always hash
        /// alike.
        /// </summary>
        public bool Equals(StartJump obj, IEqualityComparer comp) => (activityId == obj.activityId) && (isPostponement == obj.isPostponement) && (isPartialDriver == obj.isPartialDriver);

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is StartJump objTC) return Equals(objTC, comp); return false;
        }
        /// <summary>
        /// Plain field assignment with no validation; any id, negative or zero included, is
        /// accepted.
        /// </summary>
        public StartJump(int activityId, bool isPostponement, bool isPartialDriver)
        {
            this.activityId = activityId;
            this.isPostponement = isPostponement;
            this.isPartialDriver = isPartialDriver;
        }
        public int ActivityId { get => activityId; }
        public bool IsPostponement { get => isPostponement; }
        public bool IsPartialDriver { get => isPartialDriver; }
        public bool Equals(StartJump obj) => (activityId == obj.activityId) && (isPostponement == obj.isPostponement) && (isPartialDriver == obj.isPartialDriver);

        public override bool Equals(object obj) => obj is StartJump objTC ? Equals(objTC) : false;
    }

    /// <summary>
    /// Mirrors StartJump field for field for an activity's finish; compare, equality and hash
    /// behave identically, but the two types never equal each other.
    /// </summary>
    [Serializable]
    [Struct]
    public readonly struct FinishJump : IEquatable<FinishJump>, IStructuralEquatable, IComparable<FinishJump>, IComparable, IStructuralComparable
    {
        internal readonly int activityId;
        internal readonly bool isPostponement;
        internal readonly bool isPartialDriver;

        /// <summary>
        /// Same ordering as StartJump: activity id, then isPostponement, then isPartialDriver, with
        /// false before true.
        /// </summary>
        public int CompareTo(FinishJump obj)
        {
            var cmp = LanguagePrimitives.GenericComparer;
            var a = activityId;
            var b = obj.activityId;
            var c = a < b ? -1 : a > b ? 1 : 0;
            if (c < 0) return c;
            if (c > 0) return c;
            cmp = LanguagePrimitives.GenericComparer;
            var a_ = isPostponement;
            var b_ = obj.isPostponement;
            var c_ = a_ == b_ ? 0 : a_ ? 1 : -1;
            if (c_ < 0) return c_;
            if (c_ > 0) return c_;
            cmp = LanguagePrimitives.GenericComparer;
            var a_0 = isPartialDriver;
            var b_0 = obj.isPartialDriver;
            return a_0 == b_0 ? 0 : a_0 ? 1 : -1;
        }

        public int CompareTo(object obj) => CompareTo((FinishJump)obj);
        /// <summary>
        /// Ignores the comparer and throws if obj is not a boxed FinishJump.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            FinishJump me = (FinishJump)obj;
            int c;
            var a = activityId;
            var b = me.activityId;
            c = a < b ? -1 : a > b ? 1 : 0;
            if (c != 0) return c;
            var a_ = isPostponement;
            var b_ = me.isPostponement;
            var c_ = a_ == b_ ? 0 : a_ ? 1 : -1;
            if (c_ != 0) return c_;
            var a_0 = isPartialDriver;
            var b_0 = me.isPartialDriver;
            return a_0 == b_0 ? 0 : a_0 ? 1 : -1;
        }

        /// <summary>
        /// Folds isPartialDriver, isPostponement and activityId in that order with the same
        /// shift-and-add mixing used by StartJump.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            var hash = 0;
            hash = -1640531527 + ((isPartialDriver ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((isPostponement ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (activityId + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(FinishJump obj, IEqualityComparer comp) => (activityId == obj.activityId) && (isPostponement == obj.isPostponement) && (isPartialDriver == obj.isPartialDriver);

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is FinishJump objTC) return Equals(objTC, comp); return false;
        }
        public FinishJump(int activityId, bool isPostponement, bool isPartialDriver)
        {
            this.activityId = activityId;
            this.isPostponement = isPostponement;
            this.isPartialDriver = isPartialDriver;
        }
        public int ActivityId { get => activityId; }
        public bool IsPostponement { get => isPostponement; }
        public bool IsPartialDriver { get => isPartialDriver; }
        public bool Equals(FinishJump obj) => (activityId == obj.activityId) && (isPostponement == obj.isPostponement) && (isPartialDriver == obj.isPartialDriver);

        public override bool Equals(object obj) => obj is FinishJump objTC ? Equals(objTC) : false;
    }

    /// <summary>What an activity did over a simulation interval.</summary>
    public enum IntervalStatus
    {
        /// <summary>
        /// The underlying values 0 to 3 follow declaration order; ActivityInterval sorts by them
        /// and tests 2 and 3 in HasImpact, so reordering or inserting members changes both.
        /// </summary>
        Postponing,
        Stalling,
        ExecutingNormally,
        ExecutingOutOfSequence
    }

    /// <summary>
    /// Pairs an activity with its interval status and criticality; ordering, equality and hashing
    /// cover all three.
    /// </summary>
    [Serializable]
    [Struct]
    public readonly struct ActivityInterval : IEquatable<ActivityInterval>, IStructuralEquatable, IComparable<ActivityInterval>, IComparable, IStructuralComparable
    {
        internal readonly int activityId;
        internal readonly IntervalStatus status;
        internal readonly Criticality criticality;

        /// <summary>
        /// Orders by activity id, then by the status's underlying number, then by criticality;
        /// because Criticality's CompareTo returns a tag difference, the last step can yield values
        /// such as -2.
        /// </summary>
        public int CompareTo(ActivityInterval obj)
        {
            var cmp = LanguagePrimitives.GenericComparer;
            var a = activityId;
            var b = obj.activityId;
            var c = a < b ? -1 : a > b ? 1 : 0;
            if (c < 0) return c;
            if (c > 0) return c;
            cmp = LanguagePrimitives.GenericComparer;
            // Status is cast to int so, for example, Stalling (1) sorts before ExecutingNormally
            // (2).
            var a_ = (int)status;
            var b_ = (int)obj.status;
            var c_ = a_ == b_ ? 0 : (a_ < b_) ? -1 : 1;
            if (c_ < 0) return c_;
            if (c_ > 0) return c_;
            cmp = LanguagePrimitives.GenericComparer;
            // Delegates to Criticality's comparer overload, which ignores the comparer passed.
            return criticality.CompareTo(obj.criticality, cmp);
        }

        public int CompareTo(object obj) => CompareTo((ActivityInterval)obj);
        /// <summary>
        /// Unboxes obj without a check; the comparer reaches Criticality but changes nothing there.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ActivityInterval me = (ActivityInterval)obj;
            int c;
            var a = activityId;
            var b = me.activityId;
            c = a < b ? -1 : a > b ? 1 : 0;
            if (c != 0) return c;
            var a_ = (int)status;
            var b_ = (int)me.status;
            var c_ = a_ == b_ ? 0 : (a_ < b_) ? -1 : 1;
            if (c_ != 0) return c_;
            return criticality.CompareTo(me.criticality, comp);
        }

        /// <summary>
        /// Starts the fold with the criticality hash, which is just its tag, then status, then
        /// activity id.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            var hash = 0;
            hash = -1640531527 + (criticality.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)status + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (activityId + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Criticality equality is tag equality, so this is a field-by-field match of all three
        /// values.
        /// </summary>
        public bool Equals(ActivityInterval obj, IEqualityComparer comp) => (activityId == obj.activityId) && (status == obj.status) && (criticality.Equals(obj.criticality, comp));
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is ActivityInterval objTC) return Equals(objTC, comp); return false;
        }
        public ActivityInterval(int activityId, IntervalStatus status, Criticality criticality)
        {
            this.activityId = activityId;
            this.status = status;
            this.criticality = criticality;
        }
        public int ActivityId { get => activityId; }
        public IntervalStatus Status { get => status; }
        public Criticality Criticality { get => criticality; }
        /// <summary>
        /// True only when the activity is executing, normally (2) or out of sequence (3), and its
        /// criticality is Critical (tag 0); Postponing or Stalling intervals and near- or
        /// non-critical ones never count. For example, status 3 with tag 1 gives false.
        /// </summary>
        public bool HasImpact => (((int)status == 2 && criticality.Tag == 0) || ((int)status == 3 && criticality.Tag == 0));
        public bool Equals(ActivityInterval obj) => (activityId == obj.activityId) && (status == obj.status) && (criticality.Equals(obj.criticality));

        public override bool Equals(object obj) => obj is ActivityInterval objTC ? Equals(objTC) : false;
    }

    /// <summary>
    /// Records progress an activity made outside the normal interval flow: a 16-bit amount plus two
    /// flags, all of them part of ordering, equality and hashing.
    /// </summary>
    [Serializable]
    [Struct]
    public readonly struct OutOfBandActivityProgress : IEquatable<OutOfBandActivityProgress>, IStructuralEquatable, IComparable<OutOfBandActivityProgress>, IComparable, IStructuralComparable
    {
        internal readonly int activityId;
        /// <summary>
        /// A short, so any amount must fit in -32768 to 32767 before construction.
        /// </summary>
        internal readonly short progressAmount;
        internal readonly bool hasImpact;
        internal readonly bool isAllProgressOos;

        /// <summary>
        /// Orders by activity id, then progress amount ascending, then hasImpact, then
        /// isAllProgressOos, with false before true for both flags.
        /// </summary>
        public int CompareTo(OutOfBandActivityProgress obj)
        {
            var cmp = LanguagePrimitives.GenericComparer;
            var a = activityId;
            var b = obj.activityId;
            var c = a < b ? -1 : a > b ? 1 : 0;
            if (c < 0) return c;
            if (c > 0) return c;
            cmp = LanguagePrimitives.GenericComparer;
            var a_ = progressAmount;
            var b_ = obj.progressAmount;
            var c_ = a_ < b_ ? -1 : a_ > b_ ? 1 : 0;
            if (c_ < 0) return c_;
            if (c_ > 0) return c_;
            cmp = LanguagePrimitives.GenericComparer;
            var a_0 = hasImpact;
            var b_0 = obj.hasImpact;
            var c_0 = a_0 == b_0 ? 0 : a_0 ? 1 : -1;
            if (c_0 < 0) return c_0;
            if (c_0 > 0) return c_0;
            cmp = LanguagePrimitives.GenericComparer;
            var a_1 = isAllProgressOos;
            var b_1 = obj.isAllProgressOos;
            return a_1 == b_1 ? 0 : a_1 ? 1 : -1;
        }

        public int CompareTo(object obj) => CompareTo((OutOfBandActivityProgress)obj);
        /// <summary>
        /// Same order as the typed overload; the comparer is unused and a non-matching obj throws
        /// on unboxing.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            OutOfBandActivityProgress me = (OutOfBandActivityProgress)obj;
            int c;
            var a = activityId;
            var b = me.activityId;
            c = a < b ? -1 : a > b ? 1 : 0;
            if (c != 0) return c;
            var ap_ = progressAmount;
            var bp_ = me.progressAmount;
            var cp_ = ap_ < bp_ ? -1 : ap_ > bp_ ? 1 : 0;
            if (cp_ != 0) return cp_;
            var ap = hasImpact;
            var bp = me.hasImpact;
            var cp = ap == bp ? 0 : ap ? 1 : -1;
            if (cp != 0) return cp;
            var ap1 = isAllProgressOos;
            var bp1 = me.isAllProgressOos;
            return ap1 == bp1 ? 0 : ap1 ? 1 : -1;
        }

        /// <summary>
        /// Folds isAllProgressOos, hasImpact, the widened progress amount and finally activityId.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            var hash = 0;
            hash = -1640531527 + ((isAllProgressOos ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((hasImpact ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            // Copies the 16-bit amount into both halves of an int: 3 becomes 3 | (3 << 16) =
            // 196611, and -1 becomes 65535 | -65536 = -1.
            hash = -1640531527 + (((ushort)progressAmount | progressAmount << 16) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (activityId + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Equality covers the same four fields as the hash, keeping the two consistent.
        /// </summary>
        public bool Equals(OutOfBandActivityProgress obj, IEqualityComparer comp) => (activityId == obj.activityId) && (progressAmount == obj.progressAmount) && (hasImpact == obj.hasImpact) && (isAllProgressOos == obj.isAllProgressOos);

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is OutOfBandActivityProgress objTC) return Equals(objTC, comp); return false;
        }
        /// <summary>
        /// Stores the four values as given; nothing links hasImpact or isAllProgressOos to the
        /// amount.
        /// </summary>
        public OutOfBandActivityProgress(int activityId, short progressAmount, bool hasImpact, bool isAllProgressOos)
        {
            this.activityId = activityId;
            this.progressAmount = progressAmount;
            this.hasImpact = hasImpact;
            this.isAllProgressOos = isAllProgressOos;
        }
        public int ActivityId { get => activityId; }
        public short ProgressAmount { get => progressAmount; }
        public bool HasImpact { get => hasImpact; }
        public bool IsAllProgressOos { get => isAllProgressOos; }
        public bool Equals(OutOfBandActivityProgress obj) => (activityId == obj.activityId) && (progressAmount == obj.progressAmount) && (hasImpact == obj.hasImpact) && (isAllProgressOos == obj.isAllProgressOos);

        public override bool Equals(object obj) => obj is OutOfBandActivityProgress objTC ? Equals(objTC) : false;
    }

    [Serializable]
    [Struct]
    public readonly partial struct EarlyActual : IEquatable<EarlyActual>, IStructuralEquatable, IComparable<EarlyActual>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Ordering compares these six fields in the order they are declared here, so reordering
        /// them changes how values sort.
        /// </summary>
        internal readonly int activityId;
        internal readonly int forecast;
        internal readonly int workingTimeDelta;
        internal readonly bool isStart;
        internal readonly bool forcedStart;
        internal readonly bool hasImpact;

        /// <summary>
        /// Compares activity id, forecast and workingTimeDelta numerically, then isStart,
        /// forcedStart and hasImpact with false before true, returning at the first difference.
        /// </summary>
        public int CompareTo(EarlyActual obj)
        {
            var cmp = LanguagePrimitives.GenericComparer;
            var a = activityId;
            var b = obj.activityId;
            var c = a < b ? -1 : a > b ? 1 : 0;
            if (c < 0) return c;
            if (c > 0) return c;
            cmp = LanguagePrimitives.GenericComparer;
            var a_ = forecast;
            var b_ = obj.forecast;
            var c_ = a_ < b_ ? -1 : a_ > b_ ? 1 : 0;
            if (c_ < 0) return c_;
            if (c_ > 0) return c_;
            cmp = LanguagePrimitives.GenericComparer;
            var a_0 = workingTimeDelta;
            var b_0 = obj.workingTimeDelta;
            var c_0 = a_0 < b_0 ? -1 : a_0 > b_0 ? 1 : 0;
            if (c_0 < 0) return c_0;
            if (c_0 > 0) return c_0;
            cmp = LanguagePrimitives.GenericComparer;
            var a_1 = isStart;
            var b_1 = obj.isStart;
            // From here on the fields are booleans, so a value with isStart true sorts after an
            // otherwise equal one with isStart false.
            var c_1 = a_1 == b_1 ? 0 : a_1 ? 1 : -1;
            if (c_1 < 0) return c_1;
            if (c_1 > 0) return c_1;
            cmp = LanguagePrimitives.GenericComparer;
            var a_2 = forcedStart;
            var b_2 = obj.forcedStart;
            var c_2 = a_2 == b_2 ? 0 : a_2 ? 1 : -1;
            if (c_2 < 0) return c_2;
            if (c_2 > 0) return c_2;
            cmp = LanguagePrimitives.GenericComparer;
            var a_3 = hasImpact;
            var b_3 = obj.hasImpact;
            return a_3 == b_3 ? 0 : a_3 ? 1 : -1;
        }

        /// <summary>
        /// Unboxes without a type check, so any object that is not a boxed EarlyActual throws.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((EarlyActual)obj);
    }
}
