/*
 * Holds one immutable record of an activity's type change: the source project number, the activity
 * id and the type before and after. The constructor sets all four fields once, and read-only
 * properties expose them. Equality, hashing and ordering all work over the same four fields, so
 * two events with equal fields are equal, hash alike and compare as 0. That lets them serve as
 * keys in sets, dictionaries and sorted collections.
 */
using System;
using System.Collections.Generic;
using Da;
namespace Da
{
    /// <summary>An activity's type changed.</summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class ActivityTypeChangedEvent : IComparable, IComparable<ActivityTypeChangedEvent>, System.Collections.IStructuralComparable, System.Collections.IStructuralEquatable, IEquatable<ActivityTypeChangedEvent>
    {
        /// <summary>
        /// The backing fields are hidden from the debugger so only the properties show there; the
        /// field indices 0 to 3 on the properties follow constructor order.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int _sourceProject;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int _actId;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Drarotro.ActivityType _beforeType;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Drarotro.ActivityType _afterType;
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int sourceProject => _sourceProject;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int actId => _actId;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        [System.Diagnostics.DebuggerNonUserCode]
        public Drarotro.ActivityType beforeType => _beforeType;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        [System.Diagnostics.DebuggerNonUserCode]
        public Drarotro.ActivityType afterType => _afterType;

        /// <summary>
        /// Keeps this type's public and non-public fields and properties from being trimmed away,
        /// so reflection over them, as in the %+A printing below, still finds them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ActivityTypeChangedEvent))]
        public ActivityTypeChangedEvent(int sourceProject, int actId, Drarotro.ActivityType beforeType, Drarotro.ActivityType afterType)
        {
            // No member of this type writes these fields after construction.
            this._sourceProject = sourceProject;
            this._actId = actId;
            this._beforeType = beforeType;
            this._afterType = afterType;
        }

        public override string ToString()
        {
            // Renders the whole record through FSharp.Core's %+A structured formatter, which lists
            // each field by name with its value.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ActivityTypeChangedEvent, string>, global::Microsoft.FSharp.Core.Unit, string, string, ActivityTypeChangedEvent>("%+A")).Invoke(this);
        }

        public int CompareTo(ActivityTypeChangedEvent obj)
        {
            // A null argument sorts before any instance, so every instance compares greater than
            // null.
            if (obj == null)
                return 1;
            // Fields decide in turn and the first nonzero result wins. Comparing (1, 5, ...) with
            // (1, 7, ...) ties on sourceProject, then 5.CompareTo(7) is negative, and the types
            // are never read.
            int result = this._sourceProject.CompareTo(obj._sourceProject);
            if (result != 0)
                return result;
            result = this._actId.CompareTo(obj._actId);
            if (result != 0)
                return result;
            // Activity types are compared by their integer values, so the numbers behind the types
            // set the order, not their names.
            result = ((int)this._beforeType).CompareTo((int)obj._beforeType);
            if (result != 0)
                return result;
            return ((int)this._afterType).CompareTo((int)obj._afterType);
        }

        public int CompareTo(object obj)
        {
            // A null argument casts to a null reference and takes the null branch; an object of
            // another type throws InvalidCastException here.
            return CompareTo((ActivityTypeChangedEvent)obj);
        }

        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            // Orders exactly as the typed overload does, field by field.
            ActivityTypeChangedEvent other = (ActivityTypeChangedEvent)obj;
            return CompareTo(other);
        }

        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            // Folds the fields in reverse declaration order. Each step adds the field's integer
            // value and a shifted mix of the running hash to a fixed constant. With hash 0 both
            // shifts give 0, so the first step yields -1640531527 + (int)afterType. Records with
            // equal fields run the same steps and get equal hashes.
            int hash = 0;
            hash = -1640531527 + ((int)this._afterType + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)this._beforeType + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._actId + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._sourceProject + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            // All four fields are hashed as integers, so the comparer passed here plays no part in
            // the result.
            return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ActivityTypeChangedEvent obj, System.Collections.IEqualityComparer comp)
        {
            // Null never equals an instance. Otherwise all four fields must match, and && stops at
            // the first mismatch.
            return obj != null && (this._sourceProject == obj._sourceProject && (this._actId == obj._actId && (this._beforeType == obj._beforeType && this._afterType == obj._afterType)));
        }

        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            // Null or another type gives false instead of throwing, unlike the cast in
            // CompareTo(object).
            return obj is ActivityTypeChangedEvent other ? Equals(other, comp) : false;
        }

        public bool Equals(ActivityTypeChangedEvent obj)
        {
            // Uses the same test as the comparer overload, and it agrees with CompareTo: equal
            // records compare as 0.
            return obj != null && (this._sourceProject == obj._sourceProject && (this._actId == obj._actId && (this._beforeType == obj._beforeType && this._afterType == obj._afterType)));
        }

        public override bool Equals(object obj)
        {
            return obj is ActivityTypeChangedEvent other ? this.Equals(other) : false;
        }
    }
}
