/*
 * Holds one immutable record of a constraint change on an activity. It keeps the activity id, plus
 * a constraint value and an integer calculation constraint from before and from after the change.
 * The constructor fills all five fields once. Ordering, hashing and equality each walk the same
 * five fields and hand the two constraint values to their own structural comparison, hashing and
 * equality through the comparer supplied. The typed CompareTo and the parameterless GetHashCode
 * route into their comparer overloads with FSharp.Core's generic comparers, so each rule has one
 * implementation.
 */
using System;
using System.Collections.Generic;
using Da;
namespace Da
{
    /// <summary>Constraint changed.</summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class ConstraintChangedEvent : IComparable, IComparable<ConstraintChangedEvent>, System.Collections.IStructuralComparable, System.Collections.IStructuralEquatable, IEquatable<ConstraintChangedEvent>
    {
        /// <summary>
        /// Hidden from the debugger; the read-only properties below expose them with field indices
        /// 0 to 4 in constructor order.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int _actId;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Drarotro.ActivityConstraint _beforeConstraint;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int _beforeCalculationConstraint;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Drarotro.ActivityConstraint _afterConstraint;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int _afterCalculationConstraint;
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int actId => _actId;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        [System.Diagnostics.DebuggerNonUserCode]
        public Drarotro.ActivityConstraint beforeConstraint => _beforeConstraint;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int beforeCalculationConstraint => _beforeCalculationConstraint;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        [System.Diagnostics.DebuggerNonUserCode]
        public Drarotro.ActivityConstraint afterConstraint => _afterConstraint;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int afterCalculationConstraint => _afterCalculationConstraint;

        /// <summary>
        /// Keeps this type's fields and properties from being trimmed, so reflection-based use such
        /// as the %+A printing still sees them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ConstraintChangedEvent))]
        public ConstraintChangedEvent(int actId, Drarotro.ActivityConstraint beforeConstraint, int beforeCalculationConstraint, Drarotro.ActivityConstraint afterConstraint, int afterCalculationConstraint)
        {
            // These are the only assignments to the fields in this type.
            this._actId = actId;
            this._beforeConstraint = beforeConstraint;
            this._beforeCalculationConstraint = beforeCalculationConstraint;
            this._afterConstraint = afterConstraint;
            this._afterCalculationConstraint = afterCalculationConstraint;
        }

        public override string ToString()
        {
            // Prints the record with FSharp.Core's %+A structured formatter, naming each field
            // with its value.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ConstraintChangedEvent, string>, global::Microsoft.FSharp.Core.Unit, string, string, ConstraintChangedEvent>("%+A")).Invoke(this);
        }

        public int CompareTo(ConstraintChangedEvent obj)
        {
            // Passes FSharp.Core's generic comparer, so the constraint fields are ordered by their
            // structural comparison.
            return CompareTo(obj, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            // A non-matching type throws InvalidCastException at the cast; null passes through as
            // a null reference.
            return CompareTo((ConstraintChangedEvent)obj);
        }

        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            ConstraintChangedEvent other = (ConstraintChangedEvent)obj;
            // Any instance sorts after null.
            if (other == null)
                return 1;
            // The keys run in order: actId, beforeConstraint, beforeCalculationConstraint,
            // afterConstraint, afterCalculationConstraint. Take two events on activity 4 with
            // equal before constraints and before calculation values 2 and 3: they compare
            // negative at the third key, and the after values are never read.
            int result = this._actId.CompareTo(other._actId);
            if (result != 0)
                return result;
            // Constraint values go through GenericComparisonWithComparer with the supplied
            // comparer, so their structural ordering decides rather than reference identity.
            result = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparisonWithComparer(comp, this._beforeConstraint, other._beforeConstraint);
            if (result != 0)
                return result;
            result = this._beforeCalculationConstraint.CompareTo(other._beforeCalculationConstraint);
            if (result != 0)
                return result;
            result = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparisonWithComparer(comp, this._afterConstraint, other._afterConstraint);
            if (result != 0)
                return result;
            return this._afterCalculationConstraint.CompareTo(other._afterCalculationConstraint);
        }

        /// <summary>
        /// Folds the five fields in reverse order with the same shift-and-add step at each stage.
        /// The integers are added directly, and the constraints contribute their structural hash
        /// under the same comparer, which keeps the hash consistent with Equals(obj, comp).
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (this._afterCalculationConstraint + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._afterConstraint.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._beforeCalculationConstraint + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._beforeConstraint.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._actId + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            // Uses FSharp.Core's generic equality comparer for the constraint hashes.
            return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ConstraintChangedEvent obj, System.Collections.IEqualityComparer comp)
        {
            // Constraints are tested with structural Equals under comp and the integers with ==.
            // The chain stops at the first difference and rejects null first.
            return obj != null && (this._actId == obj._actId && (this._beforeConstraint.Equals((object)obj._beforeConstraint, comp) && (this._beforeCalculationConstraint == obj._beforeCalculationConstraint && (this._afterConstraint.Equals((object)obj._afterConstraint, comp) && this._afterCalculationConstraint == obj._afterCalculationConstraint))));
        }

        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            // Null or another type yields false rather than an exception.
            return obj is ConstraintChangedEvent other ? Equals(other, comp) : false;
        }

        public bool Equals(ConstraintChangedEvent obj)
        {
            // This comparer-free form is what ordinary .NET equality uses, such as dictionary key
            // lookup. Here each constraint's own Equals decides its field.
            return obj != null && (this._actId == obj._actId && (this._beforeConstraint.Equals(obj._beforeConstraint) && (this._beforeCalculationConstraint == obj._beforeCalculationConstraint && (this._afterConstraint.Equals(obj._afterConstraint) && this._afterCalculationConstraint == obj._afterCalculationConstraint))));
        }

        public override bool Equals(object obj)
        {
            // Type check first, then the typed field-by-field comparison.
            return obj is ConstraintChangedEvent other ? this.Equals(other) : false;
        }
    }
}
