/*
 * Defines value records for a parsed catalog: activity rows made of integer fields, relationships
 * between activities grouped under a project number, and a project record that carries dates,
 * calendars and these arrays. Each struct orders its fields lexicographically in CompareTo and
 * checks the same fields in Equals, so instances can be sorted and compared by content.
 * GetHashCode folds the same fields in reverse order. The overloads that take an IComparer or
 * IEqualityComparer are the ones F#'s structural comparison and hashing call, and they pass that
 * comparer on to option and array fields; the plain overloads use F#'s generic defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Drarotro;

public static partial class XerCatalogParser
{
    public readonly partial struct CatalogExternalRelationship : IEquatable<CatalogExternalRelationship>, IStructuralEquatable, IComparable<CatalogExternalRelationship>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Orders relationships by activity index, then related activity index, then relationship
        /// type, then early finish, then late start. Each step returns as soon as the fields
        /// differ, so later fields only break ties. For example, indices (2, 9) sort before (3, 0)
        /// because the first field already decides, and the second field is never read.
        /// </summary>
        public int CompareTo(CatalogExternalRelationship obj)
        {
            int num = 0;
            num = Operators.Compare<int>(this._actIdIndex, obj._actIdIndex);
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            num = Operators.Compare<int>(this._relatedActIdIndex, obj._relatedActIdIndex);
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            // The type is compared through its int value, so the order follows the numeric values
            // of its members, not their names.
            num = Operators.Compare<int>((int)this._relType, (int)obj._relType);
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            // The optional dates go through F#'s generic comparer, which also ranks a missing date
            // against a present one.
            FSharpValueOption<DateTime> own = this._relEarlyFinish;
            num = own.CompareTo((object)obj._relEarlyFinish, LanguagePrimitives.GenericComparer);
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            own = this._relLateStart;
            return own.CompareTo((object)obj._relLateStart, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// Unboxes and delegates to the typed overload. A null or a value of another type throws
        /// instead of returning an ordering, unlike Equals(object), which returns false.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((CatalogExternalRelationship)obj);
        }

        /// <summary>
        /// Uses the same field order as the typed CompareTo, but the supplied comparer is used for
        /// the two optional dates, so a caller's structural comparer reaches them. The int fields
        /// ignore it.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            CatalogExternalRelationship catalogExternalRelationship = (CatalogExternalRelationship)obj;
            int num = 0;
            num = Operators.Compare<int>(this._actIdIndex, catalogExternalRelationship._actIdIndex);
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            num = Operators.Compare<int>(this._relatedActIdIndex, catalogExternalRelationship._relatedActIdIndex);
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            num = Operators.Compare<int>((int)this._relType, (int)catalogExternalRelationship._relType);
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            FSharpValueOption<DateTime> own = this._relEarlyFinish;
            num = own.CompareTo((object)catalogExternalRelationship._relEarlyFinish, comp);
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            own = this._relLateStart;
            return own.CompareTo((object)catalogExternalRelationship._relLateStart, comp);
        }

        /// <summary>
        /// Starts at zero. For each field, it adds the running value shifted left by 6, the running
        /// value shifted right by 2, the field's hash and a fixed constant, relying on int
        /// arithmetic wrapping on overflow. Fields are folded in the reverse of the comparison
        /// order: late start first, activity index last. Any field mixed in here must also be
        /// checked in Equals, or equal values could hash differently.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            var num = 0;
            FSharpValueOption<DateTime> option = this._relLateStart;
            num = -1640531527 + (option.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            option = this._relEarlyFinish;
            num = -1640531527 + (option.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            // Int fields contribute their raw value and the type its numeric value, so the
            // comparer only affects the two dates.
            num = -1640531527 + ((int)this._relType + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this._relatedActIdIndex + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this._actIdIndex + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Delegates to the comparer overload with F#'s default generic equality comparer.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Checks the int fields first and the optional dates last, stopping at the first mismatch.
        /// The dates are matched with the supplied comparer.
        /// </summary>
        public bool Equals(CatalogExternalRelationship obj, IEqualityComparer comp)
        {
            if (this._actIdIndex == obj._actIdIndex)
                if (this._relatedActIdIndex == obj._relatedActIdIndex)
                    if (this._relType == obj._relType)
                    {
                        FSharpValueOption<DateTime> own = this._relEarlyFinish;
                        if (own.Equals((object)obj._relEarlyFinish, comp))
                        {
                            own = this._relLateStart;
                            return own.Equals((object)obj._relLateStart, comp);
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                else
                    return false;
            else
                return false;
        }

        /// <summary>
        /// Anything that is not this struct, null included, counts as unequal rather than raising
        /// an error.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is CatalogExternalRelationship)
                return this.Equals((CatalogExternalRelationship)obj, comp);
            else
                return false;
        }

        /// <summary>
        /// Unlike the comparer overload, the dates here use F#'s equivalence-relation generic
        /// equality instead of a caller-supplied comparer.
        /// </summary>
        public bool Equals(CatalogExternalRelationship obj)
        {
            if (this._actIdIndex == obj._actIdIndex)
                if (this._relatedActIdIndex == obj._relatedActIdIndex)
                    if (this._relType == obj._relType)
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<DateTime>>(this._relEarlyFinish, obj._relEarlyFinish))
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<DateTime>>(this._relLateStart, obj._relLateStart);
                        else
                            return false;
                    else
                        return false;
                else
                    return false;
            else
                return false;
        }

        public override bool Equals(object obj)
        {
            if (obj is CatalogExternalRelationship)
                return this.Equals((CatalogExternalRelationship)obj);
            else
                return false;
        }
    }

    /// <summary>
    /// Groups one project number with two relationship arrays, named for predecessors and
    /// successors. The struct keeps only references to the arrays passed in. Changing an array's
    /// elements after construction therefore also changes this value's equality, ordering and hash.
    /// </summary>
    [Serializable]
    [Struct]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public readonly struct CatalogExternalProjectRelationships : IEquatable<CatalogExternalProjectRelationships>, IStructuralEquatable, IComparable<CatalogExternalProjectRelationships>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _project;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly CatalogExternalRelationship[] _predRelationships;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly CatalogExternalRelationship[] _succRelationships;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int project
        {
            [DebuggerNonUserCode] get
            { return _project; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public CatalogExternalRelationship[] predRelationships
        {
            [DebuggerNonUserCode] get
            { return _predRelationships; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public CatalogExternalRelationship[] succRelationships
        {
            [DebuggerNonUserCode] get
            { return _succRelationships; }
        }
        /// <summary>
        /// Stores the arguments as given, keeping the caller's array references rather than copies.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CatalogExternalProjectRelationships))]
        public CatalogExternalProjectRelationships(int project, CatalogExternalRelationship[] predRelationships, CatalogExternalRelationship[] succRelationships)
        {
            this._project = project;
            this._predRelationships = predRelationships;
            this._succRelationships = succRelationships;
        }
        /// <summary>
        /// Renders the value with F#'s %+A structured formatting, which lists the record's fields
        /// by name.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CatalogExternalProjectRelationships, string>>(new PrintfFormat<FSharpFunc<CatalogExternalProjectRelationships, string>, Unit, string, string, CatalogExternalProjectRelationships>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Orders by project number first. Only on a tie are the predecessor arrays compared, and
        /// then the successor arrays. Both go through F#'s generic comparer, which compares arrays
        /// by content and uses CatalogExternalRelationship's ordering for their elements.
        /// </summary>
        public int CompareTo(CatalogExternalProjectRelationships obj)
        {
            int num = 0;
            num = Operators.Compare<int>(this._project, obj._project);
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<CatalogExternalRelationship[]>(LanguagePrimitives.GenericComparer, this._predRelationships, obj._predRelationships);
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            else
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<CatalogExternalRelationship[]>(LanguagePrimitives.GenericComparer, this._succRelationships, obj._succRelationships);
        }
        /// <summary>
        /// A null or a value of another type throws here, because the argument is unboxed without a
        /// type check.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((CatalogExternalProjectRelationships)obj);
        }
        /// <summary>
        /// Works like the typed overload, but the supplied comparer is handed to both array
        /// comparisons and through them to the elements.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            CatalogExternalProjectRelationships catalogExternalProjectRelationships = (CatalogExternalProjectRelationships)obj;
            int num = 0;
            num = Operators.Compare<int>(this._project, catalogExternalProjectRelationships._project);
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<CatalogExternalRelationship[]>(comp, this._predRelationships, catalogExternalProjectRelationships._predRelationships);
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            else
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<CatalogExternalRelationship[]>(comp, this._succRelationships, catalogExternalProjectRelationships._succRelationships);
        }
        /// <summary>
        /// Uses the same shift-and-add step as the relationship hash, folding successors, then
        /// predecessors, then the project number. The arrays are hashed by content through the
        /// supplied comparer, so separate arrays with equal contents give the same hash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            var num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CatalogExternalRelationship[]>(comp, this._succRelationships) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CatalogExternalRelationship[]>(comp, this._predRelationships) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this._project + ((num << 6) + (num >> 2)));
            return num;
        }
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Project numbers must match before any array is examined, so records for different
        /// projects are rejected without walking their arrays.
        /// </summary>
        public bool Equals(CatalogExternalProjectRelationships obj, IEqualityComparer comp)
        {
            if (this._project == obj._project)
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CatalogExternalRelationship[]>(comp, this._predRelationships, obj._predRelationships))
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CatalogExternalRelationship[]>(comp, this._succRelationships, obj._succRelationships);
                else
                    return false;
            else
                return false;
        }
        /// <summary>
        /// Null or a value of any other type yields false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is CatalogExternalProjectRelationships)
                return this.Equals((CatalogExternalProjectRelationships)obj, comp);
            else
                return false;
        }
        /// <summary>
        /// Arrays are matched by content with F#'s equivalence-relation equality, not by reference.
        /// Two values built from separate but equal arrays are therefore equal.
        /// </summary>
        public bool Equals(CatalogExternalProjectRelationships obj)
        {
            if (this._project == obj._project)
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<CatalogExternalRelationship[]>(this._predRelationships, obj._predRelationships))
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<CatalogExternalRelationship[]>(this._succRelationships, obj._succRelationships);
                else
                    return false;
            else
                return false;
        }
        public override bool Equals(object obj)
        {
            if (obj is CatalogExternalProjectRelationships)
                return this.Equals((CatalogExternalProjectRelationships)obj);
            else
                return false;
        }
    }

    /// <summary>
    /// Holds five integers per activity, two of them named as indices. With no reference fields,
    /// every copy is independent, and equality, ordering and hashing depend only on these five
    /// values.
    /// </summary>
    [Serializable]
    [Struct]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public readonly struct CatalogActivity2 : IEquatable<CatalogActivity2>, IStructuralEquatable, IComparable<CatalogActivity2>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _idIdx;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _nameIdx;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _remStart;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _remFinish;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _calId;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int idIdx
        {
            [DebuggerNonUserCode] get
            { return _idIdx; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int nameIdx
        {
            [DebuggerNonUserCode] get
            { return _nameIdx; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int remStart
        {
            [DebuggerNonUserCode] get
            { return _remStart; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int remFinish
        {
            [DebuggerNonUserCode] get
            { return _remFinish; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public int calId
        {
            [DebuggerNonUserCode] get
            { return _calId; }
        }
        /// <summary>
        /// Stores the five ints in declaration order. That order is also the tie-breaking order
        /// CompareTo uses.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CatalogActivity2))]
        public CatalogActivity2(int idIdx, int nameIdx, int remStart, int remFinish, int calId)
        {
            this._idIdx = idIdx;
            this._nameIdx = nameIdx;
            this._remStart = remStart;
            this._remFinish = remFinish;
            this._calId = calId;
        }
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CatalogActivity2, string>>(new PrintfFormat<FSharpFunc<CatalogActivity2, string>, Unit, string, string, CatalogActivity2>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Lexicographic order over idIdx, nameIdx, remStart, remFinish and calId. For example, (1,
        /// 4, 10, 20, 0) sorts before (1, 5, 0, 0, 0) because nameIdx decides before the remaining
        /// fields are read.
        /// </summary>
        public int CompareTo(CatalogActivity2 obj)
        {
            int num = 0;
            num = Operators.Compare<int>(this._idIdx, obj._idIdx);
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            else
            {
                num = Operators.Compare<int>(this._nameIdx, obj._nameIdx);
                if (num < 0)
                    return num;
                else if (num > 0)
                    return num;
                else
                {
                    num = Operators.Compare<int>(this._remStart, obj._remStart);
                    if (num < 0)
                        return num;
                    else if (num > 0)
                        return num;
                    else
                    {
                        num = Operators.Compare<int>(this._remFinish, obj._remFinish);
                        if (num < 0)
                            return num;
                        else if (num > 0)
                            return num;
                        else
                            return Operators.Compare<int>(this._calId, obj._calId);
                    }
                }
            }
        }
        public int CompareTo(object obj)
        {
            return this.CompareTo((CatalogActivity2)obj);
        }
        /// <summary>
        /// Unboxes the argument and then ignores the comparer, since every field is an int, so the
        /// result matches the typed overload.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            CatalogActivity2 catalogActivity = (CatalogActivity2)obj;
            int num = 0;
            num = Operators.Compare<int>(this._idIdx, catalogActivity._idIdx);
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            else
            {
                num = Operators.Compare<int>(this._nameIdx, catalogActivity._nameIdx);
                if (num < 0)
                    return num;
                else if (num > 0)
                    return num;
                else
                {
                    num = Operators.Compare<int>(this._remStart, catalogActivity._remStart);
                    if (num < 0)
                        return num;
                    else if (num > 0)
                        return num;
                    else
                    {
                        num = Operators.Compare<int>(this._remFinish, catalogActivity._remFinish);
                        if (num < 0)
                            return num;
                        else if (num > 0)
                            return num;
                        else
                            return Operators.Compare<int>(this._calId, catalogActivity._calId);
                    }
                }
            }
        }
        /// <summary>
        /// Folds calId first and idIdx last with the same shift-and-add step. The comparer goes
        /// unused because all fields are ints.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            var num = 0;
            num = -1640531527 + (this._calId + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this._remFinish + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this._remStart + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this._nameIdx + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this._idIdx + ((num << 6) + (num >> 2)));
            return num;
        }
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// The comparer goes unused here too, so this overload and the plain Equals always give the
        /// same answer.
        /// </summary>
        public bool Equals(CatalogActivity2 obj, IEqualityComparer comp)
        {
            if (this._idIdx == obj._idIdx)
                if (this._nameIdx == obj._nameIdx)
                    if (this._remStart == obj._remStart)
                        if (this._remFinish == obj._remFinish)
                            return this._calId == obj._calId;
                        else
                            return false;
                    else
                        return false;
                else
                    return false;
            else
                return false;
        }
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is CatalogActivity2)
                return this.Equals((CatalogActivity2)obj, comp);
            else
                return false;
        }
        public bool Equals(CatalogActivity2 obj)
        {
            if (this._idIdx == obj._idIdx)
                if (this._nameIdx == obj._nameIdx)
                    if (this._remStart == obj._remStart)
                        if (this._remFinish == obj._remFinish)
                            return this._calId == obj._calId;
                        else
                            return false;
                    else
                        return false;
                else
                    return false;
            else
                return false;
        }
        /// <summary>
        /// Null or a value of another type is unequal rather than an error.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is CatalogActivity2)
                return this.Equals((CatalogActivity2)obj);
            else
                return false;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class CatalogProject2 : IEquatable<CatalogProject2>, IStructuralEquatable
    {
        /// <summary>
        /// Unlike the structs above, this record is a class, and its backing fields are not
        /// readonly, so code in this assembly can change them after construction. It declares
        /// equality interfaces but no comparison interfaces, so it cannot be sorted with the
        /// default comparer.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _xerId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _containingFile;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _projectId;
        /// <summary>
        /// A missing project name is ValueNone rather than a null string.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpValueOption<string> _projectName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal XerParsingHelpers.ParsedDateTime _dataDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal XerParsingHelpers.ParsedDateTime _rawDataDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal XerParsingHelpers.ParsedDateTime _plannedStart;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal XerParsingHelpers.ParsedDateTime _currentFinish;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal XerParsingHelpers.ParsedDateTime _mustFinishBy;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool _isExternalStub;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DateTime _baseDate;
        /// <summary>
        /// Calendars keyed by an int. The record holds the dictionary by reference, so changes made
        /// through another reference to it are visible here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Dictionary<int, Calendar> _calendars;
        /// <summary>
        /// Stored as an array reference, like the other array fields, so the elements stay
        /// changeable by whoever else holds the array.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal CatalogActivity2[] _activities;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int[] _activityIdNameIndices;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal CatalogExternalProjectRelationships[] _externalRelationshipProjects;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int XerId
        {
            [DebuggerNonUserCode] get
            { return this._xerId; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string ContainingFile
        {
            [DebuggerNonUserCode] get
            { return this._containingFile; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string ProjectId
        {
            [DebuggerNonUserCode] get
            { return this._projectId; }
        }
        /// <summary>
        /// Returned as a value option, so callers must handle ValueNone instead of testing for
        /// null.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpValueOption<string> ProjectName
        {
            [DebuggerNonUserCode] get
            { return this._projectName; }
        }
    }
}
