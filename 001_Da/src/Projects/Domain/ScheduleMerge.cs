/*
 * Holds a MergeError record made of a message string, an ErrorFormat and an optional FSharpList of
 * TableValuesUsed name/value string pairs. An ErrorFormat in turn pairs a Severity tag with an
 * optional color string. Each of the four types defines structural equality, hashing and ordering
 * over its fields and delegates down the chain: MergeError compares its message, then asks
 * ErrorFormat, which asks Severity to compare tags, and the list of pairs is compared element by
 * element through TableValuesUsed's own CompareTo. The three record types set their fields only in
 * their constructors and only read them afterwards, so their hash codes stay stable while they sit
 * in sets or dictionary keys. ToString on each type renders through FSharp.Core's structured %A
 * printf formatting.
 */
using System;
using System.Collections.Generic;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using System.Collections;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using System.Diagnostics.CodeAnalysis;

namespace Da
{
    public static partial class ScheduleMerge
    {
        public sealed partial class Severity : IEquatable<Severity>, IStructuralEquatable,
            IComparable<Severity>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Every Severity member reads the same _tag integer: tag 1 means the Significant case
            /// and tag 2 the Inform case. Equality, hashing and ordering below all rest on that
            /// number alone, so two Severity instances with the same tag are interchangeable.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsSignificant
            {
                [DebuggerNonUserCode]
                get
                {
                    return _tag == 1;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Severity Inform
            {
                // Returns the shared _unique_Inform instance rather than allocating one. The
                // UnionCase index 2 here matches the tag that IsInform tests, so FSharp.Core
                // reflection and pattern matching agree with the tag checks.
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.UnionCase,
                    2)]
                get
                {
                    return _unique_Inform;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsInform
            {
                [DebuggerNonUserCode]
                get
                {
                    return _tag == 2;
                }
            }

            /// <summary>
            /// Exposes the raw tag so callers can switch on it. It is the same number that
            /// CompareTo subtracts, so reordering cases would change both the tags and the sort
            /// order.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    return _tag;
                }
            }


            /// <summary>
            /// The debugger calls this to show the value. It uses a different printf format spec
            /// from ToString but the same structured printer.
            /// </summary>
            [DebuggerNonUserCode]
            [SpecialName]
            internal object __DebugDisplay()
            {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<Severity, string>, Unit, string,
                    string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                return
                    PrintFormatToString(new PrintfFormat<FSharpFunc<Severity, string>, Unit, string,
                        string, Severity>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by tag alone. A null argument yields 1. Equal tags give 0; otherwise the tag
            /// difference gives the sign.
            /// </summary>
            public int CompareTo(Severity obj)
            {
                if (this == null)
                {
                    if (obj == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if (obj == null)
                {
                    return 1;
                }

                var num = _tag;
                var tag = obj._tag;
                if (num == tag)
                {
                    return 0;
                }

                // For example, Significant (tag 1) compared with Inform (tag 2) gives 1 - 2 = -1,
                // so Significant sorts first. Because tags are small, the subtraction cannot
                // overflow.
                return num - tag;
            }

            /// <summary>
            /// The cast throws InvalidCastException for an object that is not a Severity. A null
            /// passes the cast and reaches the null branch, which returns 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((Severity) obj);
            }

            /// <summary>
            /// The comparer argument is never consulted. The result always matches the typed
            /// CompareTo, which keeps ErrorFormat's comparer-based ordering consistent with its
            /// plain ordering.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var severity = (Severity) obj;
                if (this == null)
                {
                    if ((Severity) obj == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if ((Severity) obj == null)
                {
                    return 1;
                }

                var num = _tag;
                var tag = severity._tag;
                if (num == tag)
                {
                    return 0;
                }

                return num - tag;
            }

            /// <summary>
            /// The hash is the tag itself, matching Equals, which also looks only at the tag. Equal
            /// instances therefore always hash alike.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                return this == null ? 0 : _tag;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(GenericEqualityComparer);
            }

            /// <summary>
            /// The comparer is ignored here as well, so structural and plain equality give the same
            /// answer.
            /// </summary>
            public bool Equals(Severity obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj == null)
                {
                    return false;
                }

                var num = _tag;
                var tag = obj._tag;
                return num == tag;
            }

            /// <summary>
            /// A null or a non-Severity argument returns false instead of throwing.
            /// CompareTo(object) does not do this; it throws on a wrong type.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                var a = this;
                var b = obj as Severity;
                return b != null && a.Equals(b, comp);
            }

            public bool Equals(Severity obj)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj == null)
                {
                    return false;
                }

                var num = _tag;
                var tag = obj._tag;
                return num == tag;
            }

            /// <summary>
            /// Same behavior as the structural overload: a wrong type or null gives false, and
            /// otherwise only the tags are compared.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                var b = obj as Severity;
                return b != null && Equals(b);
            }
        }

        /// <summary>
        /// Pairs a Severity with an optional color string. Ordering puts severity first, so all
        /// errors of one severity group together before the color decides. _severity must not be
        /// null, because CompareTo, Equals and GetHashCode all call methods on it without a check.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ErrorFormat : IEquatable<ErrorFormat>, IStructuralEquatable,
            IComparable<ErrorFormat>, IComparable, IStructuralComparable
        {
#pragma warning disable 649
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Severity _severity;

            /// <summary>
            /// An FSharpOption None is represented as null. Test it with
            /// FSharpOption&lt;string&gt;.get_IsSome or get_IsNone rather than reading .Value,
            /// which fails on None.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<string> _color;
#pragma warning restore 649


            /// <summary>
            /// The Field indices 0 and 1 fix the order in which FSharp.Core reflection and %A
            /// printing list the fields.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public Severity Severity
            {
                [DebuggerNonUserCode]
                get
                {
                    return _severity;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpOption<string> Color
            {
                [DebuggerNonUserCode]
                get
                {
                    return _color;
                }
            }

            /// <summary>
            /// DynamicDependency tells the trimmer to keep this type's fields and properties.
            /// Without it, the reflection-based %A printing in ToString could lose them in a
            /// trimmed build.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
                               DynamicallyAccessedMemberTypes.NonPublicFields |
                               DynamicallyAccessedMemberTypes.PublicProperties | 
                               DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ErrorFormat))]
            public ErrorFormat(Severity severity, FSharpOption<string> color)
            {
                _severity = severity;
                _color = color;
            }

            public override string ToString()
            {
                return
                    PrintFormatToString(new PrintfFormat<FSharpFunc<ErrorFormat, string>,
                        Unit, string, string, ErrorFormat>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Compares severity tags first; only when they are equal does the color decide. In F#
            /// generic comparison, None sorts before any Some, so an uncolored format precedes a
            /// colored one of the same severity.
            /// </summary>
            public int CompareTo(ErrorFormat obj)
            {
                if (this == null)
                {
                    if (obj == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if (obj == null)
                {
                    return 1;
                }

                var compObj = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                var num = _severity.CompareTo(obj._severity, compObj);
                if (num != 0)
                {
                    return num;
                }

                // Some colors compare with ordinal string comparison through the generic comparer.
                return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, _color, obj._color);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((ErrorFormat) obj);
            }

            /// <summary>
            /// The supplied comparer is passed to Severity, which ignores it, and to the color
            /// comparison. With FSharp.Core's generic comparer the result equals the typed
            /// overload's result.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var b = (ErrorFormat) obj;
                if (this == null)
                {
                    if ((ErrorFormat) obj == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if ((ErrorFormat) obj == null)
                {
                    return 1;
                }

                var num = _severity.CompareTo(b._severity, comp);
                if (num != 0)
                {
                    return num;
                }

                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, _color, b._color);
            }

            /// <summary>
            /// Folds the fields into the hash in reverse declaration order: color first, then
            /// severity. Each step adds the field hash to a shifted copy of the running value and
            /// to a fixed constant.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    var hash = 0;
                    // The running value starts at 0, so both shift terms vanish here. After this
                    // step the hash is -1640531527 plus the color hash, where None hashes to 0.
                    hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, _color) +
                                          ((hash << 6) + (hash >> 2)));
                    // This step mixes in the severity tag. For example, with no color the running
                    // value is -1640531527, and it is shifted left 6 and right 2 before the tag
                    // and the constant are added.
                    hash = -1640531527 + (_severity.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    return hash;
                }

                return 0;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(GenericEqualityComparer);
            }

            /// <summary>
            /// Short-circuits: color is compared only when the severities match. Two None colors
            /// are equal to each other.
            /// </summary>
            public bool Equals(ErrorFormat obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj == null)
                {
                    return false;
                }

                var result1 = _severity.Equals(obj._severity, comp);
                if (result1)
                {
                    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, 
                        _color, obj._color);
                }

                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                var other = obj as ErrorFormat;
                return other != null && Equals(other, comp);
            }

            public bool Equals(ErrorFormat obj)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj == null)
                {
                    return false;
                }

                var result1 = _severity.Equals(obj._severity);
                if (result1)
                {
                    // Uses FSharp.Core's equivalence-relation equality for the option. For string
                    // contents this gives the same result as the comparer-based overload above.
                    return HashCompare.GenericEqualityERIntrinsic(_color, obj._color);
                }

                return false;
            }

            public sealed override bool Equals(object obj)
            {
                var other = obj as ErrorFormat;
                return other != null && Equals(other);
            }
        }
        
        /// <summary>
        /// Holds an option name and an option value as plain strings. Ordering, equality and
        /// hashing are all ordinal and case-sensitive, and name takes priority over value. Either
        /// string may be null.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class TableValuesUsed : IEquatable<TableValuesUsed>, IStructuralEquatable,
            IComparable<TableValuesUsed>, IComparable, IStructuralComparable
        {
#pragma warning disable 649
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _optionName;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _optionValue;
#pragma warning restore 649

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string OptionName
            {
                [DebuggerNonUserCode]
                get
                {
                    return _optionName;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string OptionValue
            {
                [DebuggerNonUserCode]
                get
                {
                    return _optionValue;
                }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
                               DynamicallyAccessedMemberTypes.NonPublicFields |
                               DynamicallyAccessedMemberTypes.PublicProperties | 
                               DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TableValuesUsed))]
            public TableValuesUsed(string optionName, string optionValue)
            {
                _optionName = optionName;
                _optionValue = optionValue;
            }

            public override string ToString()
            {
                return
                    PrintFormatToString(new PrintfFormat<FSharpFunc<TableValuesUsed, string>,
                        Unit, string, string, TableValuesUsed>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Compares names first, then values, both with string.CompareOrdinal. For example,
            /// "Alpha" vs "alpha" compares 'A' (65) with 'a' (97) and returns a negative number.
            /// CompareOrdinal ranks null before any non-null string and two nulls as equal.
            /// </summary>
            public int CompareTo(TableValuesUsed obj)
            {
                if (this == null)
                {
                    if (obj == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if (obj == null)
                {
                    return 1;
                }

                var result1 = string.CompareOrdinal(_optionName, obj._optionName);
                if (result1 != 0)
                {
                    return result1;
                }

                return string.CompareOrdinal(_optionValue, obj._optionValue);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((TableValuesUsed) obj);
            }

            /// <summary>
            /// The comparer is unused, so structural ordering always equals the typed ordinal
            /// ordering.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var b = (TableValuesUsed) obj;
                if (this == null)
                {
                    if ((TableValuesUsed) obj == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if ((TableValuesUsed) obj == null)
                {
                    return 1;
                }

                var result1 = string.CompareOrdinal(_optionName, b._optionName);
                if (result1 != 0)
                {
                    return result1;
                }

                return string.CompareOrdinal(_optionValue, b._optionValue);
            }

            /// <summary>
            /// Hashes the value first, then the name. A null string contributes 0: with both
            /// strings null, the first step gives -1640531527 and the second mixes that value's
            /// shifts with 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    var hash = 0;
                    // string.GetHashCode is randomized per process on .NET, where
                    // DynamicDependency lives. These hash codes must not be persisted or compared
                    // across runs.
                    var valueHash = _optionValue == null ? 0 : _optionValue.GetHashCode();
                    hash = -1640531527 + (valueHash + ((hash << 6) + (hash >> 2)));
                    var nameHash = _optionName == null ? 0 : _optionName.GetHashCode();
                    hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
                    return hash;
                }

                return 0;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(GenericEqualityComparer);
            }

            /// <summary>
            /// The static string.Equals is ordinal and null-tolerant, so two null names count as
            /// equal. The value is checked only after the names match.
            /// </summary>
            public bool Equals(TableValuesUsed obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj == null)
                {
                    return false;
                }

                var result1 = string.Equals(_optionName, obj._optionName);
                if (result1)
                {
                    return string.Equals(_optionValue, obj._optionValue);
                }

                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                var a = this;
                var b = obj as TableValuesUsed;
                return b != null && a.Equals(b, comp);
            }

            public bool Equals(TableValuesUsed obj)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj == null)
                {
                    return false;
                }

                var result1 = string.Equals(_optionName, obj._optionName);
                if (result1)
                {
                    return string.Equals(_optionValue, obj._optionValue);
                }

                return false;
            }

            public sealed override bool Equals(object obj)
            {
                var other = obj as TableValuesUsed;
                return other != null && Equals(other);
            }
        }

        
        /// <summary>
        /// Combines a message, an ErrorFormat and an optional list of name/value pairs. Instances
        /// order by message text first, then format, then the pair list, so sorting a collection of
        /// errors is mainly alphabetical by message. _format must not be null, because the
        /// comparison, equality and hash paths call into it without checking.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class MergeError : IEquatable<MergeError>, IStructuralEquatable, IComparable<MergeError>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _message;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ErrorFormat _format;
            
            /// <summary>
            /// None and Some of an empty list are distinct values: None is null, so generic
            /// equality reports them unequal and generic comparison sorts None first.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<FSharpList<TableValuesUsed>> _tableValuesOption;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string Message
            {
                [DebuggerNonUserCode]
                get
                {
                    return _message;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public ErrorFormat Format
            {
                [DebuggerNonUserCode]
                get
                {
                    return _format;
                }
            }

            /// <summary>
            /// Field index 2 places the pair list last in reflection order and in %A output.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public FSharpOption<FSharpList<TableValuesUsed>> TableValuesOption
            {
                [DebuggerNonUserCode]
                get
                {
                    return _tableValuesOption;
                }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
                               DynamicallyAccessedMemberTypes.NonPublicFields |
                               DynamicallyAccessedMemberTypes.PublicProperties | 
                               DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(MergeError))]
            public MergeError(string message, ErrorFormat format,
                FSharpOption<FSharpList<TableValuesUsed>> tableValuesOption)
            {
                _message = message;
                _format = format;
                _tableValuesOption = tableValuesOption;
            }

            public override string ToString()
            {
                return
                    PrintFormatToString(new PrintfFormat<FSharpFunc<MergeError, string>,
                        Unit, string, string, MergeError>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Compares the message ordinally, then the format, then the optional pair lists. Each
            /// step is reached only when the previous one ties.
            /// </summary>
            public int CompareTo(MergeError obj)
            {
                if (this == null)
                {
                    if (obj == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if (obj == null)
                {
                    return 1;
                }

                var compObj = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;

                var result1 = string.CompareOrdinal(_message, obj._message);
                if (result1 != 0)
                {
                    return result1;
                }

                compObj = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                var num = _format.CompareTo(obj._format, compObj);
                if (num != 0)
                {
                    return num;
                }

                // Two Some lists are compared element by element using TableValuesUsed's ordering,
                // and the first unequal pair decides. When one list is a prefix of the other, the
                // shorter one sorts first.
                return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, _tableValuesOption, obj._tableValuesOption);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((MergeError) obj);
            }

            /// <summary>
            /// The comparer is forwarded to ErrorFormat and to the list comparison. TableValuesUsed
            /// ignores it, so the pair ordering stays ordinal.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var b = (MergeError) obj;
                if (this == null)
                {
                    if ((MergeError) obj == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if ((MergeError) obj == null)
                {
                    return 1;
                }

                var result1 = string.CompareOrdinal(_message, b._message);
                if (result1 != 0)
                {
                    return result1;
                }

                var num = _format.CompareTo(b._format, comp);
                if (num != 0)
                {
                    return num;
                }

                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, _tableValuesOption, b._tableValuesOption);
            }

            /// <summary>
            /// Folds in reverse field order: the pair list, then the format, then the message, with
            /// the same shift-and-add step as the other records. A None list and a null message
            /// each contribute 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    var hash = 0;
                    hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, _tableValuesOption) +
                                          ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (_format.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    // The message hash comes from string.GetHashCode, so a MergeError hash is only
                    // meaningful within one process.
                    var messageHash = _message == null ? 0 : _message.GetHashCode();
                    hash = -1640531527 + (messageHash + ((hash << 6) + (hash >> 2)));
                    return hash;
                }

                return 0;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(GenericEqualityComparer);
            }

            /// <summary>
            /// Checks the message, then the format, then the pair lists, stopping at the first
            /// mismatch. List equality compares length and each pair through
            /// TableValuesUsed.Equals.
            /// </summary>
            public bool Equals(MergeError obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj == null)
                {
                    return false;
                }

                var result1 = string.Equals(_message, obj._message);
                if (result1)
                {
                    var result2 = _format.Equals(obj._format, comp);
                    if (result2)
                    {
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _tableValuesOption,
                            obj._tableValuesOption);
                    }

                    return false;
                }

                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                var other = obj as MergeError;
                return other != null && Equals(other, comp);
            }

            /// <summary>
            /// Uses the typed ErrorFormat.Equals and equivalence-relation equality for the list.
            /// For strings this agrees with the comparer-based overload, so both equality paths
            /// give the same answer.
            /// </summary>
            public bool Equals(MergeError obj)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj == null)
                {
                    return false;
                }

                var result1 = string.Equals(_message, obj._message);
                if (result1)
                {
                    var result2 = _format.Equals(obj._format);
                    if (result2)
                    {
                        return HashCompare.GenericEqualityERIntrinsic(_tableValuesOption, obj._tableValuesOption);
                    }

                    return false;
                }

                return false;
            }

            /// <summary>
            /// A non-MergeError or a null argument returns false rather than throwing.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                var other = obj as MergeError;
                return other != null && Equals(other);
            }
        }
    }
}
