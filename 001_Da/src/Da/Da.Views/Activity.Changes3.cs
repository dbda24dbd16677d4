/*
 * Holds one immutable event record with a source project number, an activity id and the actual
 * start after the change, held as an optional integer. Either ValueNone or ValueSome of a number
 * can be recorded. Ordering, hashing and equality all run over the three fields, and the option is
 * handled by FSharpValueOption's own structural comparison, hashing and equality.
 */
using System;
using System.Collections.Generic;
using Da;
namespace Da
{
    /// <summary>The ISD changed improperly.</summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class ActualStartImproperlyChangedEvent : IComparable, IComparable<ActualStartImproperlyChangedEvent>, System.Collections.IStructuralComparable, System.Collections.IStructuralEquatable, IEquatable<ActualStartImproperlyChangedEvent>
    {
        /// <summary>
        /// Hidden from the debugger; read-only properties with field indices 0 to 2 expose them.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int _sourceProject;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int _actId;
        /// <summary>
        /// FSharpValueOption is a struct, so this field always holds either ValueNone or ValueSome
        /// and is never null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Microsoft.FSharp.Core.FSharpValueOption<int> _afterActualStart;
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int sourceProject => _sourceProject;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int actId => _actId;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        [System.Diagnostics.DebuggerNonUserCode]
        public Microsoft.FSharp.Core.FSharpValueOption<int> afterActualStart => _afterActualStart;

        /// <summary>
        /// Preserves the fields and properties against trimming so reflection over them, as in %+A
        /// printing, keeps working.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ActualStartImproperlyChangedEvent))]
        public ActualStartImproperlyChangedEvent(int sourceProject, int actId, Microsoft.FSharp.Core.FSharpValueOption<int> afterActualStart)
        {
            // Sets each field once; no member of this type writes them afterwards.
            this._sourceProject = sourceProject;
            this._actId = actId;
            this._afterActualStart = afterActualStart;
        }

        public override string ToString()
        {
            // Uses FSharp.Core's %+A structured formatter, which prints each field by name, the
            // option as ValueNone or ValueSome.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ActualStartImproperlyChangedEvent, string>, global::Microsoft.FSharp.Core.Unit, string, string, ActualStartImproperlyChangedEvent>("%+A")).Invoke(this);
        }

        public int CompareTo(ActualStartImproperlyChangedEvent obj)
        {
            // Supplies FSharp.Core's generic comparer for the option comparison in the overload
            // below.
            return CompareTo(obj, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((ActualStartImproperlyChangedEvent)obj);
        }

        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            // Null sorts below any instance; a non-matching type throws InvalidCastException at
            // the cast.
            ActualStartImproperlyChangedEvent other = (ActualStartImproperlyChangedEvent)obj;
            if (other == null)
                return 1;
            // The project number decides first, then actId, then the option. Comparing (2, 9,
            // ValueSome 5) with (2, 9, ValueSome 8) ties on the first two keys, so the option
            // comparison decides.
            int result = this._sourceProject.CompareTo(other._sourceProject);
            if (result != 0)
                return result;
            result = this._actId.CompareTo(other._actId);
            if (result != 0)
                return result;
            // Both options are copied into locals and compared through their structural CompareTo
            // with the supplied comparer, which orders two ValueSome values by their integers, 5
            // before 8.
            Microsoft.FSharp.Core.FSharpValueOption<int> thisStart = this._afterActualStart;
            Microsoft.FSharp.Core.FSharpValueOption<int> otherStart = other._afterActualStart;
            return thisStart.CompareTo((object)otherStart, comp);
        }

        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            // The option is hashed first through its structural GetHashCode under comp, then actId
            // and sourceProject are folded in. With hash 0, the first step gives -1640531527 plus
            // the option's hash.
            int hash = 0;
            Microsoft.FSharp.Core.FSharpValueOption<int> start = this._afterActualStart;
            hash = -1640531527 + (start.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._actId + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this._sourceProject + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            // Hashes through FSharp.Core's generic equality comparer so the option's hash matches
            // its generic equality.
            return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ActualStartImproperlyChangedEvent obj, System.Collections.IEqualityComparer comp)
        {
            // The option's structural Equals under comp makes ValueSome 5 equal only ValueSome 5,
            // and ValueNone equal only ValueNone.
            return obj != null && (this._sourceProject == obj._sourceProject && (this._actId == obj._actId && this._afterActualStart.Equals((object)obj._afterActualStart, comp)));
        }

        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            // Null or another type gives false.
            return obj is ActualStartImproperlyChangedEvent other ? Equals(other, comp) : false;
        }

        public bool Equals(ActualStartImproperlyChangedEvent obj)
        {
            // Compares the option with FSharp.Core's generic equality in its ER form instead of a
            // passed comparer. With an int payload, this gives the same answer as the comparer
            // overload.
            return obj != null && (this._sourceProject == obj._sourceProject && (this._actId == obj._actId && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpValueOption<int>>(this._afterActualStart, obj._afterActualStart)));
        }

        public override bool Equals(object obj)
        {
            // Type test first, then the typed comparison of all three fields.
            return obj is ActualStartImproperlyChangedEvent other ? this.Equals(other) : false;
        }
    }
}
