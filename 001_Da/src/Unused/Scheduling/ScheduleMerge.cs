/*
 * Defines three closed sets of cases: FieldMismatchType, whose cases are MissingFields (carrying
 * one string) and a payload-free FieldNameMismatch; issueType, with Table, File and Record; and
 * Severity, with Fatal, Significant and Inform. Each instance is identified by an integer tag, and
 * payload-free cases are handed out as shared static instances through static properties.
 * Equality, ordering and hashing first compare tags, then for MissingFields compare the carried
 * string. Text for ToString and the debugger comes from the FSharp.Core format-to-string helpers.
 * Fields are readonly and set only in constructors, so instances do not change after creation and
 * no call order is required.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class ScheduleMerge
    {
        /// <summary>fields don't match</summary>
        public abstract partial class FieldMismatchType : IEquatable<FieldMismatchType>, IComparable<FieldMismatchType>, IComparable, IStructuralEquatable, IStructuralComparable
        {
            /// <summary>
            /// True only for the MissingFields subclass; this is a type test, so it does not read
            /// Tag.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsMissingFields => this is FieldMismatchType.MissingFields;

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public static FieldMismatchType FieldNameMismatch
            {
                // Marked as union case 1, which matches the value Tag returns for this case.
                [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 1)] get
                {
                    // Returns the instance stored in _unique_FieldNameMismatch, so callers get
                    // that stored object rather than a new one on each read.
                    return FieldMismatchType._unique_FieldNameMismatch;
                }
            }

            /// <summary>
            /// A type test against the internal _FieldNameMismatch class, which outside code cannot
            /// name directly.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsFieldNameMismatch => this is FieldMismatchType._FieldNameMismatch;

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    // Tag is 1 for _FieldNameMismatch and 0 for any other instance, such as
                    // MissingFields. Ordering, equality and hashing below all rely on this split.
                    return this is FieldMismatchType._FieldNameMismatch ? 1 : 0;
                }
            }

            /// <summary>
            /// Called by the DebuggerDisplay attributes on the case classes; the nq option there
            /// drops the quotes around the returned text.
            /// </summary>
            [SpecialName, DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                // Builds the debugger text with the FSharp.Core structured %A formatter, using the
                // flags and precision given in this format string.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FieldMismatchType, string>>(new PrintfFormat<FSharpFunc<FieldMismatchType, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                // Uses the same structured formatter with "%+A", so the printed text is produced
                // by FSharp.Core rather than written out here.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FieldMismatchType, string>>(new PrintfFormat<FSharpFunc<FieldMismatchType, string>, Unit, string, string, FieldMismatchType>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by tag first, then by payload. For example,
            /// MissingFields("x").CompareTo(FieldNameMismatch) gives 0 - 1 = -1, so MissingFields
            /// values sort before FieldNameMismatch.
            /// </summary>
            public int CompareTo(FieldMismatchType obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num1 = this is FieldMismatchType._FieldNameMismatch ? 1 : 0;
                        int num2 = obj is FieldMismatchType._FieldNameMismatch ? 1 : 0;
                        // Differing tags decide the result at once; the difference is always -1 or
                        // 1 because tags are only 0 or 1.
                        if (num1 != num2)
                            return num1 - num2;
                        FieldMismatchType fieldMismatchType = this;
                        // Equal tags with this being MissingFields means obj is also treated as
                        // MissingFields and cast to it.
                        if (fieldMismatchType is FieldMismatchType.MissingFields)
                        {
                            FieldMismatchType.MissingFields missingFields1 = (FieldMismatchType.MissingFields)fieldMismatchType;
                            FieldMismatchType.MissingFields missingFields2 = (FieldMismatchType.MissingFields)obj;
                            // Ordinal, case-sensitive comparison of the carried strings. For
                            // example, "Date" sorts before "date" because 'D' has a lower code
                            // than 'd'. A null item sorts before any non-null string.
                            return string.CompareOrdinal(missingFields1.item, missingFields2.item);
                        }
                        // Two FieldNameMismatch values carry nothing, so they compare as equal.
                        return 0;
                    }
                    // A non-null value is greater than null, so null sorts first.
                    return 1;
                }
                if (obj != null)
                    return -1;
                return 0;
            }

            /// <summary>
            /// The cast throws InvalidCastException for a non-null argument of another type. A null
            /// argument becomes a null FieldMismatchType, which gives 1.
            /// </summary>
            public int CompareTo(object obj) => this.CompareTo((FieldMismatchType)obj);

            /// <summary>
            /// Structural comparison entry point: it follows the same tag-then-ordinal-string rules
            /// as CompareTo(FieldMismatchType).
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                // The direct cast throws for objects of other types instead of returning a result.
                FieldMismatchType fieldMismatchType1 = (FieldMismatchType)obj;
                if (this != null)
                {
                    if (fieldMismatchType1 != null)
                    {
                        int num1 = this is FieldMismatchType._FieldNameMismatch ? 1 : 0;
                        int num2 = fieldMismatchType1 is FieldMismatchType._FieldNameMismatch ? 1 : 0;
                        if (num1 != num2)
                            return num1 - num2;
                        FieldMismatchType fieldMismatchType2 = this;
                        if (fieldMismatchType2 is FieldMismatchType.MissingFields)
                        {
                            FieldMismatchType.MissingFields missingFields1 = (FieldMismatchType.MissingFields)fieldMismatchType2;
                            FieldMismatchType.MissingFields missingFields2 = (FieldMismatchType.MissingFields)fieldMismatchType1;
                            return string.CompareOrdinal(missingFields1.item, missingFields2.item);
                        }
                        return 0;
                    }
                    return 1;
                }
                if (fieldMismatchType1 != null)
                    return -1;
                return 0;
            }

            /// <summary>
            /// Hash codes follow the same data that Equals compares, so values that are equal give
            /// the same hash.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    if (this is FieldMismatchType.MissingFields)
                    {
                        FieldMismatchType.MissingFields missingFields = (FieldMismatchType.MissingFields)this;
                        // num is still 0 here, so both shift terms add nothing and the hash is
                        // -1640531527 plus the item's hash. A null item therefore hashes to
                        // exactly -1640531527.
                        num = -1640531527 + (missingFields.item != null ? missingFields.item.GetHashCode() : 0) + (num << 6) + (num >> 2);
                        return num;
                    }
                    // FieldNameMismatch hashes to 1 and carries no payload, so every
                    // FieldNameMismatch value gets the same hash.
                    return this is FieldMismatchType._FieldNameMismatch ? 1 : 0;
                }
                return 0;
            }

            /// <summary>
            /// Sealed, so case subclasses cannot replace it; it passes FSharp.Core's generic
            /// equality comparer to the structural overload.
            /// </summary>
            public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Differing tags mean not equal. MissingFields pairs are equal when their strings are
            /// equal under string.Equals, which is ordinal and treats two nulls as equal.
            /// FieldNameMismatch pairs are always equal.
            /// </summary>
            public bool Equals(FieldMismatchType obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num1 = this is FieldMismatchType._FieldNameMismatch ? 1 : 0;
                        int num2 = obj is FieldMismatchType._FieldNameMismatch ? 1 : 0;
                        if (num1 != num2)
                            return false;
                        FieldMismatchType fieldMismatchType = this;
                        if (fieldMismatchType is FieldMismatchType.MissingFields)
                        {
                            FieldMismatchType.MissingFields missingFields1 = (FieldMismatchType.MissingFields)fieldMismatchType;
                            FieldMismatchType.MissingFields missingFields2 = (FieldMismatchType.MissingFields)obj;
                            return string.Equals(missingFields1.item, missingFields2.item);
                        }
                        return true;
                    }
                    return false;
                }
                // Reached only when this is null; it is equal only to another null.
                return obj == null;
            }

            /// <summary>
            /// Uses an as-cast, so null or an object of another type gives false instead of
            /// throwing, unlike CompareTo(object).
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                FieldMismatchType fieldMismatchType1 = this;
                FieldMismatchType fieldMismatchType2 = obj as FieldMismatchType;
                if (fieldMismatchType2 != null)
                    return fieldMismatchType1.Equals(fieldMismatchType2, comp);
                return false;
            }

            /// <summary>
            /// Same rules as the comparer overload: tag first, then an ordinal string match for
            /// MissingFields.
            /// </summary>
            public bool Equals(FieldMismatchType obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num1 = this is FieldMismatchType._FieldNameMismatch ? 1 : 0;
                        int num2 = obj is FieldMismatchType._FieldNameMismatch ? 1 : 0;
                        if (num1 != num2)
                            return false;
                        FieldMismatchType fieldMismatchType = this;
                        if (fieldMismatchType is FieldMismatchType.MissingFields)
                        {
                            FieldMismatchType.MissingFields missingFields1 = (FieldMismatchType.MissingFields)fieldMismatchType;
                            FieldMismatchType.MissingFields missingFields2 = (FieldMismatchType.MissingFields)obj;
                            return string.Equals(missingFields1.item, missingFields2.item);
                        }
                        return true;
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// Sealed, and also uses an as-cast, so it returns false for null or foreign types
            /// rather than throwing.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                FieldMismatchType fieldMismatchType = obj as FieldMismatchType;
                if (fieldMismatchType != null)
                    return this.Equals(fieldMismatchType);
                return false;
            }

            /// <summary>
            /// Case carrying one string. Its DebuggerTypeProxy shows Item in the debugger instead
            /// of the raw field.
            /// </summary>
            [SpecialName]
            [Serializable]
            [DebuggerTypeProxy(typeof(FieldMismatchType.MissingFieldsDebugProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class MissingFields : FieldMismatchType
            {
                /// <summary>
                /// Set once in the constructor and never changed. Nothing rejects null, and the
                /// comparison, hash and equality code above all handle a null item.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                /// <summary>
                /// Tells the trimmer to keep FieldMismatchType's fields and properties whenever
                /// this constructor is kept, so debugger and formatting code can still reach them.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FieldMismatchType))]
                [DebuggerNonUserCode]
                internal MissingFields(string item)
                  : base()
                {
                    // The constructor is internal, so MissingFields values can only be created
                    // inside this assembly.
                    this.item = item;
                }

                /// <summary>
                /// Public read-only view of item; it returns the same reference that was stored at
                /// construction.
                /// </summary>
                [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Payload-free case. It is internal, so outside code reaches it only through the
            /// FieldNameMismatch property and tests for it with IsFieldNameMismatch.
            /// </summary>
            [SpecialName]
            [Serializable]
            [DebuggerTypeProxy(typeof(FieldMismatchType.FieldNameMismatchDebugProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            internal class _FieldNameMismatch : FieldMismatchType
            {
                /// <summary>
                /// Same trimming hint as the MissingFields constructor: FieldMismatchType's members
                /// stay reachable while this case exists.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FieldMismatchType))]
                [DebuggerNonUserCode]
                internal _FieldNameMismatch()
                  : base()
                {
                }
            }

            /// <summary>
            /// Debugger view for MissingFields, wrapping the instance so the debugger shows Item
            /// rather than the hidden field.
            /// </summary>
            [SpecialName]
            internal class MissingFieldsDebugProxy
            {
                /// <summary>
                /// The wrapped case value; it is hidden from the debugger so only Item appears.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FieldMismatchType.MissingFields _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FieldMismatchType))]
                [DebuggerNonUserCode]
                public MissingFieldsDebugProxy(FieldMismatchType.MissingFields obj) => this._obj = obj;

                [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // Reads the internal field directly, so the debugger view shows exactly
                        // what Item would return.
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger view for FieldNameMismatch; it exposes no members because the case carries
            /// no data.
            /// </summary>
            [SpecialName]
            internal class FieldNameMismatchDebugProxy
            {
                /// <summary>
                /// Holds the wrapped value but is hidden, so the debugger shows nothing beneath the
                /// display string.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FieldMismatchType._FieldNameMismatch _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FieldMismatchType))]
                [DebuggerNonUserCode]
                public FieldNameMismatchDebugProxy(FieldMismatchType._FieldNameMismatch obj) => this._obj = obj;
            }
        }

        /// <summary>
        /// Payload-free cases stored as an integer tag. The class is sealed, and the three shared
        /// static instances are returned by the case properties.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed class issueType : IEquatable<issueType>, IComparable<issueType>, IComparable, IStructuralEquatable, IStructuralComparable
        {
            /// <summary>
            /// 0 means Table, 1 means File and 2 means Record. Every query, comparison and hash
            /// below reads only this value.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// The three shared instances are created once, when the type is first initialised, and
            /// every read of a case property returns the same object.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly issueType _unique_Table = new issueType(0);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly issueType _unique_File = new issueType(1);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly issueType _unique_Record = new issueType(2);

            /// <summary>
            /// The constructor is internal, so code outside the assembly can only obtain the three
            /// shared cases.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(issueType)), DebuggerNonUserCode]
            internal issueType(int _tag)
              : base()
            {
                this._tag = _tag;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public static issueType Table
            {
                [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 0)] get
                {
                    return issueType._unique_Table;
                }
            }

            /// <summary>
            /// Compares Tag rather than the object reference, so any instance with tag 0 counts as
            /// Table.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsTable => this.Tag == 0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public static issueType File
            {
                [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 1)] get
                {
                    return issueType._unique_File;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsFile => this.Tag == 1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public static issueType Record
            {
                [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 2)] get
                {
                    return issueType._unique_Record;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsRecord => this.Tag == 2;

            /// <summary>
            /// Exposes _tag unchanged; it is the value all the Is* properties test.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public int Tag => this._tag;

            /// <summary>
            /// Debugger text from the FSharp.Core structured formatter, used through the class's
            /// DebuggerDisplay attribute.
            /// </summary>
            [SpecialName, DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<issueType, string>>(new PrintfFormat<FSharpFunc<issueType, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<issueType, string>>(new PrintfFormat<FSharpFunc<issueType, string>, Unit, string, string, issueType>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by tag difference, so Table &lt; File &lt; Record. For example,
            /// Record.CompareTo(Table) gives 2 - 0 = 2. A non-null value is greater than null.
            /// </summary>
            public int CompareTo(issueType obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int tag = this._tag;
                        int num = obj._tag;
                        if (tag != num)
                            return tag - num;
                        return 0;
                    }
                    return 1;
                }
                if (obj != null)
                    return -1;
                return 0;
            }

            /// <summary>
            /// The cast throws InvalidCastException for non-null arguments of other types.
            /// </summary>
            public int CompareTo(object obj) => this.CompareTo((issueType)obj);

            /// <summary>
            /// Structural comparison uses the same tag-difference ordering as CompareTo(issueType).
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                issueType issueType1 = (issueType)obj;
                if (this != null)
                {
                    if (issueType1 != null)
                    {
                        int tag = this._tag;
                        int num = issueType1._tag;
                        if (tag != num)
                            return tag - num;
                        return 0;
                    }
                    return 1;
                }
                if (issueType1 != null)
                    return -1;
                return 0;
            }

            /// <summary>
            /// The hash is the tag itself: Table hashes to 0, File to 1 and Record to 2.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                    return this._tag;
                return 0;
            }

            /// <summary>
            /// Sealed and routed through the comparer overload, so it gives the same tag value.
            /// </summary>
            public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Two values are equal exactly when their tags match; no other state exists to
            /// compare.
            /// </summary>
            public bool Equals(issueType obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int tag = this._tag;
                        int num = obj._tag;
                        return tag == num;
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// The as-cast returns false for null or foreign types instead of throwing.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                issueType issueType1 = this;
                issueType issueType2 = obj as issueType;
                if (issueType2 != null)
                    return issueType1.Equals(issueType2, comp);
                return false;
            }

            /// <summary>
            /// Same tag-only equality as the comparer overload.
            /// </summary>
            public bool Equals(issueType obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int tag = this._tag;
                        int num = obj._tag;
                        return tag == num;
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// Sealed override that delegates to the typed Equals after a safe as-cast.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                issueType issueType = obj as issueType;
                if (issueType != null)
                    return this.Equals(issueType);
                return false;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed partial class Severity : IEquatable<Severity>, IComparable<Severity>, IComparable, IStructuralEquatable, IStructuralComparable
        {
            /// <summary>
            /// 0 means Fatal, 1 means Significant and 2 means Inform. Case tests compare this value
            /// through Tag.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// Shared instances built once at type initialisation, with tags 0, 1 and 2 in
            /// declaration order.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Severity _unique_Fatal = new Severity(0);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Severity _unique_Significant = new Severity(1);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Severity _unique_Inform = new Severity(2);

            /// <summary>
            /// The constructor is internal; outside the assembly, callers use the shared case
            /// instances.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Severity)), DebuggerNonUserCode()]
            internal Severity(int _tag)
              : base()
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Returns the shared tag-0 instance, so every read gives the same object.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public static Severity Fatal
            {
                [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 0)] get
                {
                    return Severity._unique_Fatal;
                }
            }

            /// <summary>
            /// True for any Severity whose Tag is 0, whether or not it is the shared Fatal
            /// instance.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsFatal => this.Tag == 0;

            /// <summary>
            /// Returns the shared tag-1 instance created in _unique_Significant.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public static Severity Significant
            {
                [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 1)] get
                {
                    return Severity._unique_Significant;
                }
            }
        }
    }
}
