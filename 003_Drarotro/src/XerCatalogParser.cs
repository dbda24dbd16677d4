/*
 * Holds the data shapes used while reading a catalog: a relationship record linking a predecessor
 * and a successor (each an id plus a project number), per-project task lists, a task table made of
 * two int-keyed dictionaries, an exception that carries no data, and a result union whose shown
 * parts are a shared cycle marker and an int-array case. The records are immutable after
 * construction. They compare and hash field by field through FSharp.Core's generic equality and
 * comparison helpers, so two instances built from equal inputs are treated as equal. Lists and
 * dictionaries are stored as the very references handed to the constructors, so any later change
 * to them shows through the records. The three IsMissingIndex predicates each flag a string-to-int
 * pair whose value is -1, and each exposes one shared Instance.
 */
namespace Drarotro;

[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class XerCatalogParser
{
    /// <summary>
    /// Immutable record of one relationship: the predecessor's id and project, the successor's id
    /// and project, a relationship type and two optional dates. Equality covers all seven fields.
    /// Ordering looks at predId, then predProj, then succId, and hands any tie on those three to
    /// compareExternalRelFields.
    /// </summary>
    [@System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class ExternalRel : object, global::System.IEquatable<global::Drarotro.XerCatalogParser.ExternalRel>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Drarotro.XerCatalogParser.ExternalRel>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// The backing fields are internal, so CompareTo, Equals and GetHashCode read the other
        /// instance's fields directly instead of going through the getters. In this class only the
        /// constructor assigns them.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int _predId;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int _predProj;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int _succId;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int _succProj;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Drarotro.RelationshipType _relType;

        /// <summary>
        /// FSharpValueOption is a struct, so a missing date is ValueNone rather than null and needs
        /// no allocation. Code that reads the date must check for ValueNone first.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpValueOption<global::System.DateTime> _relEarlyFinish;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpValueOption<global::System.DateTime> _relLateStart;

        /// <summary>
        /// The CompilationMapping index marks this as record field 0. The indices 0 to 6 follow the
        /// constructor's parameter order, so adding a field means extending both in step.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public int predId
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _predId;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public int predProj
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _predProj;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public int succId
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _succId;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public int succProj
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _succProj;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        public global::Drarotro.RelationshipType relType
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _relType;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
        public global::Microsoft.FSharp.Core.FSharpValueOption<global::System.DateTime> relEarlyFinish
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _relEarlyFinish;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
        public global::Microsoft.FSharp.Core.FSharpValueOption<global::System.DateTime> relLateStart
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _relLateStart;
            }
        }

        /// <summary>
        /// DynamicDependency keeps this type's fields and properties through trimming, so
        /// reflection-based formatting such as the %+A used in ToString can still find them.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Drarotro.XerCatalogParser.ExternalRel))]
        public ExternalRel(int predId, int predProj, int succId, int succProj, global::Drarotro.RelationshipType relType, global::Microsoft.FSharp.Core.FSharpValueOption<global::System.DateTime> relEarlyFinish, global::Microsoft.FSharp.Core.FSharpValueOption<global::System.DateTime> relLateStart)
        {
            // Each argument is stored exactly as given, with no validation. Ids may be zero or
            // negative, and either date may be ValueNone.
            this._predId = predId;
            this._predProj = predProj;
            this._succId = succId;
            this._succProj = succProj;
            this._relType = relType;
            this._relEarlyFinish = relEarlyFinish;
            this._relLateStart = relLateStart;
        }

        /// <summary>
        /// %+A formats the record through FSharp.Core's reflection-based printer on every call, and
        /// prints the field names along with the values.
        /// </summary>
        public override string ToString()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Drarotro.XerCatalogParser.ExternalRel, global::System.String>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Drarotro.XerCatalogParser.ExternalRel, global::System.String>, global::Microsoft.FSharp.Core.Unit, global::System.String, global::System.String, global::Drarotro.XerCatalogParser.ExternalRel>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by predId, then predProj, then succId, each mapped to -1, 0 or 1. Only when all
        /// three are equal does compareExternalRelFields decide, called with the generic comparer
        /// and 0. For example, predId 5 against predId 7 gives -1 at once, and the later fields are
        /// never read.
        /// </summary>
        public int CompareTo(global::Drarotro.XerCatalogParser.ExternalRel obj)
        {
            if (this is object)
            {
                if (obj is object)
                {
                    var num = 0;
                    global::System.Collections.IComparer gennericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    int obj2 = _predId;
                    int i = obj._predId;
                    // The nested ternary yields exactly -1, 0 or 1 instead of subtracting.
                    // Subtraction would overflow: int.MinValue compared with 1 would wrap to a
                    // large positive number and reverse the order.
                    int num2 = (obj2 > i) ? 1 : ((obj2 < i) ? (-1) : 0);
                    num = num2;
                    // Checking num2 >= 0 and then num2 <= 0 is a tie test. Any nonzero result
                    // skips the remaining keys and is returned as num.
                    if (num2 >= 0)
                    {
                        if (num2 <= 0)
                        {
                            gennericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            obj2 = _predProj;
                            i = obj._predProj;
                            num2 = (obj2 > i) ? 1 : ((obj2 < i) ? (-1) : 0);
                            num = num2;
                            if (num2 >= 0)
                            {
                                if (num2 <= 0)
                                {
                                    gennericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                                    obj2 = _succId;
                                    i = obj._succId;
                                    num2 = (obj2 > i) ? 1 : ((obj2 < i) ? (-1) : 0);
                                    num = num2;
                                    if (num2 >= 0)
                                    {
                                        if (num2 <= 0)
                                        {
                                            // All three int keys tie here, so
                                            // compareExternalRelFields supplies the final order,
                                            // using FSharp.Core's generic comparer.
                                            return XerCatalogParser.compareExternalRelFields(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this, obj, 0, null);
                                        }

                                        return num;
                                    }

                                    return num;
                                }

                                return num;
                            }

                            return num;
                        }

                        return num;
                    }

                    return num;
                }

                // A non-null instance compared with null returns 1, so in an ascending sort nulls
                // come first.
                return 1;
            }

            if (obj is object)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// The cast throws InvalidCastException when obj is some other type. A null obj casts to
        /// null and then compares as smaller than this instance.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((global::Drarotro.XerCatalogParser.ExternalRel)obj);
        }

        /// <summary>
        /// Comparison that takes a caller-supplied comparer. The first three int keys are compared
        /// the same way as in the typed CompareTo. A negative succId result returns at once;
        /// otherwise that result x and comp go to compareExternalRelFields, which produces the
        /// value returned.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            // The cast comes before the null check: a null obj casts without error and is then
            // caught below, while a wrong type throws here.
            global::Drarotro.XerCatalogParser.ExternalRel externalRel = (global::Drarotro.XerCatalogParser.ExternalRel)obj;
            if (this is object)
            {
                if (obj is null)
                {
                    // A null argument ranks below any instance, which matches the typed CompareTo.
                    return 1;
                }

                int num = _predId;
                int x = externalRel._predId;
                int num2 = (num > x) ? 1 : ((num < x) ? (-1) : 0);
                if (num2 < 0)
                {
                    return num2;
                }

                if (num2 > 0)
                {
                    return num2;
                }

                x = _predProj;
                int y = externalRel._predProj;
                num = ((x > y) ? 1 : ((x < y) ? (-1) : 0));
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                y = _succId;
                int y2 = externalRel._succId;
                x = ((y > y2) ? 1 : ((y < y2) ? (-1) : 0));
                if (x < 0)
                {
                    return x;
                }

                return XerCatalogParser.compareExternalRelFields(comp, this, externalRel, x, null);
            }

            if (obj is not null)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Fields are folded in reverse declaration order, starting from 0. Each step computes num
        /// = -1640531527 + fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2), and the int arithmetic
        /// wraps silently. For example, with a running value of 8 the shift terms add 512 + 2 =
        /// 514, so the next value is -1640531527 + fieldHash + 514.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this is object)
            {
                var num = 0;
                // Only the two optional dates are hashed through comp. The ints and the enum go in
                // as their raw values, so comp cannot change how those fields hash.
                num = -1640531527 + (_relLateStart.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (_relEarlyFinish.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                // The enum is cast to its underlying int, so two relationship types hash
                // differently whenever their numeric values differ.
                num = -1640531527 + ((int)_relType + ((num << 6) + (num >> 2)));
                num = -1640531527 + (_succProj + ((num << 6) + (num >> 2)));
                num = -1640531527 + (_succId + ((num << 6) + (num >> 2)));
                num = -1640531527 + (_predProj + ((num << 6) + (num >> 2)));
                return -1640531527 + (_predId + ((num << 6) + (num >> 2)));
            }

            return 0;
        }

        /// <summary>
        /// Uses FSharp.Core's generic equality comparer so that the default hash agrees with the
        /// default Equals. Equal records hold equal field values and so produce equal hashes.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The ints and relType are compared with ==, and the two dates through comp. The
        /// &amp;&amp; chain stops at the first field that differs, and a null obj gives false.
        /// </summary>
        public bool Equals(global::Drarotro.XerCatalogParser.ExternalRel obj, global::System.Collections.IEqualityComparer comp)
        {
            if (this is object)
            {
                if (obj is object && _predId == obj._predId && _predProj == obj._predProj && _succId == obj._succId && _succProj == obj._succProj && _relType == obj._relType && _relEarlyFinish.Equals((object)obj._relEarlyFinish, comp))
                {
                    return _relLateStart.Equals((object)obj._relLateStart, comp);
                }

                return false;
            }

            return !(obj is object);
        }

        /// <summary>
        /// Any argument that is not an ExternalRel, null included, returns false without reaching
        /// the typed overload.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            if (obj is global::Drarotro.XerCatalogParser.ExternalRel)
            {
                return Equals((global::Drarotro.XerCatalogParser.ExternalRel)obj, comp);
            }

            return false;
        }

        /// <summary>
        /// The default equality compares the dates with FSharp.Core's generic equality. Two
        /// ValueNone values are equal, and two ValueSome dates are compared by DateTime equality,
        /// which compares ticks and ignores DateTimeKind.
        /// </summary>
        public bool Equals(global::Drarotro.XerCatalogParser.ExternalRel obj)
        {
            if (this is object)
            {
                if (obj is object && _predId == obj._predId && _predProj == obj._predProj && _succId == obj._succId && _succProj == obj._succProj && _relType == obj._relType && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_relEarlyFinish, obj._relEarlyFinish))
                {
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_relLateStart, obj._relLateStart);
                }

                return false;
            }

            return !(obj is object);
        }

        public sealed override bool Equals(object obj)
        {
            if (obj is global::Drarotro.XerCatalogParser.ExternalRel)
            {
                return Equals((global::Drarotro.XerCatalogParser.ExternalRel)obj);
            }

            return false;
        }
    }

    /// <summary>
    /// Predicate over string-to-int pairs that is true exactly when the value is -1. The string key
    /// is never read.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IsMissingIndexA : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.KeyValuePair<string, int>, bool>
    {
        /// <summary>
        /// The class holds no fields, so the single instance created in the static constructor
        /// serves every caller and no new closure object is allocated per use.
        /// </summary>
        internal static readonly global::Drarotro.XerCatalogParser.IsMissingIndexA Instance;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal IsMissingIndexA()
        {
        }

        public override bool Invoke(global::System.Collections.Generic.KeyValuePair<string, int> kvp)
        {
            return kvp.Value == -1;
        }

        static IsMissingIndexA()
        {
            global::Drarotro.XerCatalogParser.IsMissingIndexA.Instance = new global::Drarotro.XerCatalogParser.IsMissingIndexA();
        }
    }

    /// <summary>
    /// Applies the same -1 test as IsMissingIndexA, packaged as a separate type with its own shared
    /// Instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IsMissingIndexB : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.KeyValuePair<string, int>, bool>
    {
        internal static readonly global::Drarotro.XerCatalogParser.IsMissingIndexB Instance;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal IsMissingIndexB()
        {
        }

        public override bool Invoke(global::System.Collections.Generic.KeyValuePair<string, int> kvp)
        {
            return kvp.Value == -1;
        }

        static IsMissingIndexB()
        {
            global::Drarotro.XerCatalogParser.IsMissingIndexB.Instance = new global::Drarotro.XerCatalogParser.IsMissingIndexB();
        }
    }

    /// <summary>
    /// Pairs a list of CatalogActivity2 with a list of ints. Unlike ExternalRel, it implements no
    /// ordering interfaces, so it supports equality and hashing but not CompareTo.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class ProcessedProjectTasks : object, global::System.IEquatable<global::Drarotro.XerCatalogParser.ProcessedProjectTasks>, global::System.Collections.IStructuralEquatable
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.Collections.Generic.List<global::Drarotro.XerCatalogParser.CatalogActivity2> _acts;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.Collections.Generic.List<int> _actIdNameIndices;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public global::System.Collections.Generic.List<global::Drarotro.XerCatalogParser.CatalogActivity2> acts
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _acts;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public global::System.Collections.Generic.List<int> actIdNameIndices
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _actIdNameIndices;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Drarotro.XerCatalogParser.ProcessedProjectTasks))]
        public ProcessedProjectTasks(global::System.Collections.Generic.List<global::Drarotro.XerCatalogParser.CatalogActivity2> acts, global::System.Collections.Generic.List<int> actIdNameIndices)
        {
            // The lists are kept by reference, not copied. Adding to or removing from them after
            // construction changes what this record holds, and also its hash, which matters if the
            // record is stored as a dictionary key or in a set.
            this._acts = acts;
            this._actIdNameIndices = actIdNameIndices;
        }

        public override string ToString()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Drarotro.XerCatalogParser.ProcessedProjectTasks, global::System.String>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Drarotro.XerCatalogParser.ProcessedProjectTasks, global::System.String>, global::Microsoft.FSharp.Core.Unit, global::System.String, global::System.String, global::Drarotro.XerCatalogParser.ProcessedProjectTasks>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Uses the same mixing step as ExternalRel, folding actIdNameIndices first and then acts,
        /// each hashed through comp by FSharp.Core's generic helper.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this is object)
            {
                var num = 0;
                num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _actIdNameIndices) + ((num << 6) + (num >> 2)));
                return -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _acts) + ((num << 6) + (num >> 2)));
            }

            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Checks acts before actIdNameIndices, both through comp. What counts as equal for two
        /// lists is left to FSharp.Core's generic equality, and a null obj gives false.
        /// </summary>
        public bool Equals(global::Drarotro.XerCatalogParser.ProcessedProjectTasks obj, global::System.Collections.IEqualityComparer comp)
        {
            if (this is object)
            {
                if (obj is object && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _acts, obj._acts))
                {
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _actIdNameIndices, obj._actIdNameIndices);
                }

                return false;
            }

            return !(obj is object);
        }

        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            if (obj is global::Drarotro.XerCatalogParser.ProcessedProjectTasks)
            {
                return Equals((global::Drarotro.XerCatalogParser.ProcessedProjectTasks)obj, comp);
            }

            return false;
        }

        /// <summary>
        /// The default equality uses FSharp.Core's generic equality helper on each list in turn and
        /// stops at the first mismatch.
        /// </summary>
        public bool Equals(global::Drarotro.XerCatalogParser.ProcessedProjectTasks obj)
        {
            if (this is object)
            {
                if (obj is object && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_acts, obj._acts))
                {
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_actIdNameIndices, obj._actIdNameIndices);
                }

                return false;
            }

            return !(obj is object);
        }

        public sealed override bool Equals(object obj)
        {
            if (obj is global::Drarotro.XerCatalogParser.ProcessedProjectTasks)
            {
                return Equals((global::Drarotro.XerCatalogParser.ProcessedProjectTasks)obj);
            }

            return false;
        }
    }

    /// <summary>
    /// Two dictionaries keyed by int: one maps an int to an int, and the other maps an int to a
    /// ProcessedProjectTasks. Like ProcessedProjectTasks, it has equality and hashing but no
    /// ordering.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class ProcessedTaskTable : object, global::System.IEquatable<global::Drarotro.XerCatalogParser.ProcessedTaskTable>, global::System.Collections.IStructuralEquatable
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.Collections.Generic.Dictionary<int, int> _taskIdToActIdIndex;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.Collections.Generic.Dictionary<int, global::Drarotro.XerCatalogParser.ProcessedProjectTasks> _projectTasks;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public global::System.Collections.Generic.Dictionary<int, int> taskIdToActIdIndex
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _taskIdToActIdIndex;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public global::System.Collections.Generic.Dictionary<int, global::Drarotro.XerCatalogParser.ProcessedProjectTasks> projectTasks
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _projectTasks;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Drarotro.XerCatalogParser.ProcessedTaskTable))]
        public ProcessedTaskTable(global::System.Collections.Generic.Dictionary<int, int> taskIdToActIdIndex, global::System.Collections.Generic.Dictionary<int, global::Drarotro.XerCatalogParser.ProcessedProjectTasks> projectTasks)
        {
            // Both dictionaries are stored as the references passed in. Entries added later
            // through any other reference also appear here.
            this._taskIdToActIdIndex = taskIdToActIdIndex;
            this._projectTasks = projectTasks;
        }

        public override string ToString()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Drarotro.XerCatalogParser.ProcessedTaskTable, global::System.String>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Drarotro.XerCatalogParser.ProcessedTaskTable, global::System.String>, global::Microsoft.FSharp.Core.Unit, global::System.String, global::System.String, global::Drarotro.XerCatalogParser.ProcessedTaskTable>("%+A")).Invoke(this);
        }

        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this is object)
            {
                var num = 0;
                // Folds projectTasks first and then taskIdToActIdIndex, the reverse of declaration
                // order, with the same shift-and-add step as the other records.
                num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _projectTasks) + ((num << 6) + (num >> 2)));
                return -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _taskIdToActIdIndex) + ((num << 6) + (num >> 2)));
            }

            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(global::Drarotro.XerCatalogParser.ProcessedTaskTable obj, global::System.Collections.IEqualityComparer comp)
        {
            if (this is object)
            {
                // taskIdToActIdIndex is compared first. projectTasks is examined only when the
                // first dictionaries are judged equal by comp.
                if (obj is object && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _taskIdToActIdIndex, obj._taskIdToActIdIndex))
                {
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _projectTasks, obj._projectTasks);
                }

                return false;
            }

            return !(obj is object);
        }

        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            if (obj is global::Drarotro.XerCatalogParser.ProcessedTaskTable)
            {
                return Equals((global::Drarotro.XerCatalogParser.ProcessedTaskTable)obj, comp);
            }

            return false;
        }

        public bool Equals(global::Drarotro.XerCatalogParser.ProcessedTaskTable obj)
        {
            if (this is object)
            {
                if (obj is object && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_taskIdToActIdIndex, obj._taskIdToActIdIndex))
                {
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_projectTasks, obj._projectTasks);
                }

                return false;
            }

            return !(obj is object);
        }

        public sealed override bool Equals(object obj)
        {
            if (obj is global::Drarotro.XerCatalogParser.ProcessedTaskTable)
            {
                return Equals((global::Drarotro.XerCatalogParser.ProcessedTaskTable)obj);
            }

            return false;
        }
    }

    /// <summary>
    /// Applies the same -1 test as IsMissingIndexA and IsMissingIndexB, again with one shared
    /// stateless Instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IsMissingIndexC : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.KeyValuePair<string, int>, bool>
    {
        internal static readonly global::Drarotro.XerCatalogParser.IsMissingIndexC Instance;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal IsMissingIndexC()
        {
        }

        public override bool Invoke(global::System.Collections.Generic.KeyValuePair<string, int> kvp)
        {
            return kvp.Value == -1;
        }

        static IsMissingIndexC()
        {
            global::Drarotro.XerCatalogParser.IsMissingIndexC.Instance = new global::Drarotro.XerCatalogParser.IsMissingIndexC();
        }
    }

    /// <summary>
    /// Exception that carries no data beyond what System.Exception holds. Its constructor is
    /// internal, so only code in this assembly can create one. All instances count as equal to each
    /// other.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Exception)]
    internal class CycleDetectedException : global::System.Exception, global::System.Collections.IStructuralEquatable
    {
        internal CycleDetectedException()
        {
        }

        /// <summary>
        /// Serialization constructor: it restores the base Exception state from info and context
        /// and adds nothing of its own.
        /// </summary>
        protected CycleDetectedException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Message is not stored text. Each read formats the exception itself with %+A.
        /// </summary>
        public override string Message
        {
            get
            {
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Drarotro.XerCatalogParser.CycleDetectedException, global::System.String>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Drarotro.XerCatalogParser.CycleDetectedException, global::System.String>, global::Microsoft.FSharp.Core.Unit, global::System.String, global::System.String, global::Drarotro.XerCatalogParser.CycleDetectedException>("%+A")).Invoke(this);
            }
        }

        /// <summary>
        /// Returns 0 for every instance. This agrees with Equals, which treats any two instances of
        /// this type as equal, so they can share a hash bucket without breaking the hash contract.
        /// </summary>
        public virtual int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this is object)
            {
                return 0;
            }

            return 0;
        }

        public override int GetHashCode()
        {
            return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns true for any other CycleDetectedException, including a subclass, and false for
        /// null or any other exception type. No field is compared because the type has none.
        /// </summary>
        internal bool Equals(global::System.Exception obj, global::System.Collections.IEqualityComparer comp)
        {
            if (this is object)
            {
                if (obj is not null)
                {
                    return obj is global::Drarotro.XerCatalogParser.CycleDetectedException;
                }

                return false;
            }

            return !(obj is object);
        }

        /// <summary>
        /// An argument that is not an Exception returns false before the comparer overload runs.
        /// </summary>
        public virtual bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            global::Drarotro.XerCatalogParser.CycleDetectedException x = this;
            if (obj is global::System.Exception)
            {
                return x.Equals((global::System.Exception)obj, comp);
            }

            return false;
        }

        internal bool Equals(global::System.Exception obj)
        {
            if (this is object)
            {
                if (obj is not null)
                {
                    return obj is global::Drarotro.XerCatalogParser.CycleDetectedException;
                }

                return false;
            }

            return !(obj is object);
        }

        /// <summary>
        /// The default Equals follows the same rule as the comparer form: a match on type alone.
        /// </summary>
        public override bool Equals(object obj)
        {
            global::Drarotro.XerCatalogParser.CycleDetectedException x = this;
            if (obj is global::System.Exception)
            {
                return x.Equals((global::System.Exception)obj);
            }

            return false;
        }
    }

    [global::System.SerializableAttribute]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public abstract partial class ActualLastActivitiesResult : global::System.IEquatable<global::Drarotro.XerCatalogParser.ActualLastActivitiesResult>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Drarotro.XerCatalogParser.ActualLastActivitiesResult>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// The CycleDetected case carries no data, so one instance is built once in the static
        /// initializer and shared. Every CycleDetected result can then point to this one object.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::Drarotro.XerCatalogParser.ActualLastActivitiesResult _unique_CycleDetected = new global::Drarotro.XerCatalogParser.ActualLastActivitiesResult._CycleDetected();

        /// <summary>
        /// The internal constructor means that only code in this assembly can derive cases, so
        /// outside callers cannot add new cases to the union.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Drarotro.XerCatalogParser.ActualLastActivitiesResult))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ActualLastActivitiesResult()
        {
        }

        /// <summary>
        /// Factory for union case 0. It hands the given array straight to the ActualIds constructor
        /// and does no null or length check itself.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static global::Drarotro.XerCatalogParser.ActualLastActivitiesResult NewActualIds(int[] item)
        {
            return new global::Drarotro.XerCatalogParser.ActualLastActivitiesResult.ActualIds(item);
        }
    }
}
