/*
 * Provides structural equality, hashing and printing for two record-style types, a view class that
 * raises property-change notifications, and a static table of selectable text encodings.
 * CalendarView and FileEncoding compare field by field and hash by folding each field into one
 * accumulator, so equal values always produce equal hashes. GlobalActivityView setters raise
 * PropertyChanged only when the new value differs from the stored one. The Defaults static
 * constructor registers the code-pages provider before it builds the encoding table, because most
 * of those code pages are otherwise unavailable on .NET Core.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using static System.Text.Encoding;
using static Da.Types;

namespace Da
{
    public static partial class Types
    {
        public sealed partial class CalendarView : IEquatable<CalendarView>, IStructuralEquatable
        {
            /// <summary>
            /// Formats the record through F# printf with "%+A", which prints each field by name.
            /// </summary>
            public override string ToString()
                => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CalendarView, string>>(
                    new PrintfFormat<FSharpFunc<CalendarView, string>, Unit, string, string, CalendarView>("%+A")).Invoke(this);
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // Each step computes -1640531527 + (fieldHash + (hash << 6) + (hash >> 2)), so
                // field order matters: color goes in first, then calendar. Starting from 0, the
                // first step yields -1640531527 + colorHash, and int arithmetic wraps on overflow
                // in the default unchecked context.
                hash = -1640531527 + (_color.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (_calendar.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            /// <summary>
            /// Delegates to the comparer overload with F#'s generic comparer, so both hash paths
            /// agree for the same value.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            /// <summary>
            /// Calendar is compared first. When obj is null that conjunct is false, and &amp;&amp;
            /// short-circuits before obj._color is read, so a null argument returns false rather
            /// than throwing.
            /// </summary>
            public bool Equals(CalendarView obj, IEqualityComparer comp)
                => ((this is not null) ? (obj is not null ? _calendar.Equals(obj._calendar, comp) : false) : !(obj is not null)) &&
                _color.Equals((object)obj._color, comp);
            /// <summary>
            /// A null argument or one of another type yields false instead of throwing.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) => ((obj is CalendarView w) ? this.Equals(w, comp) : false);

            /// <summary>
            /// Same rule as the comparer overload, but each field uses its own Equals.
            /// </summary>
            public bool Equals(CalendarView obj)
                => ((this is not null) ? (obj is not null ? _calendar.Equals(obj._calendar) : false) : !(obj is not null)) &&
                _color.Equals(obj._color);
            public sealed override bool Equals(object obj) => obj is CalendarView w && this.Equals(w);
        }

        [Serializable]
        public partial class GlobalActivityView : INotifyPropertyChanged
        {
            internal FSharpValueOption<int> id;
            internal string code;
            /// <summary>
            /// Event raised by the setters below with the name of the changed property.
            /// </summary>
            internal FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs> ev;
            internal bool exists;
            internal string name;
            internal bool isMilestone;
            internal bool isCalloutActive;
            internal Da.Shared.Color color;

            public string Name
            {
                set
                {
                    // string.Equals is ordinal and treats two nulls as equal, so setting null over
                    // null raises nothing.
                    if (!string.Equals((string)value, (string)name))
                    {
                        name = value;
                        ev.Trigger(this, new PropertyChangedEventArgs("Name"));
                    }
                }
            }
            public Da.Shared.Color Color
            {
                set
                {
                    var color_ = color;

                    // Compared with F#'s structural comparer, so a color equal in value to the
                    // current one neither replaces it nor raises Color.
                    if (!value.Equals((object)color_, LanguagePrimitives.GenericEqualityComparer))
                    {
                        color = value;
                        ev.Trigger(this, new PropertyChangedEventArgs("Color"));
                    }
                }
            }
        }

        /// <summary>
        /// Pairs an Encoding with a display name and a region label; the constructor sets all three
        /// fields and the public properties only read them.
        /// </summary>
        [Serializable]
        public sealed class FileEncoding : IEquatable<FileEncoding>, IStructuralEquatable
        {
            internal Encoding encoding_;
            internal string name_;
            internal string region_;

            public Encoding encoding
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get => encoding_;
            }
            public string name
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get => name_;
            }
            public string region
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get => region_;
            }

            /// <summary>
            /// Keeps FileEncoding's fields and properties from being trimmed, since "%+A" printing
            /// reads them through reflection.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FileEncoding))]
            public FileEncoding(Encoding encoding, string name, string region) { encoding_ = encoding; name_ = name; region_ = region; }

            public override string ToString()
                => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FileEncoding, string>>(
                    new PrintfFormat<FSharpFunc<FileEncoding, string>, Unit, string, string, FileEncoding>("%+A")).Invoke(this);
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // Folds region, then name, then encoding; a null string contributes 0 to its step.
                // The two strings use string.GetHashCode, and only the encoding goes through the
                // supplied comparer.
                hash = -1640531527 + (((region_ is not null) ? region_.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (((name_ is not null) ? name_.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Encoding>(comp, encoding_) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            /// <summary>
            /// True only when encoding, name and region all match; the strings compare ordinally,
            /// with two nulls counting as equal.
            /// </summary>
            public bool Equals(FileEncoding obj, IEqualityComparer comp)
                => ((this is not null) ? (obj is not null ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Encoding>(comp, encoding_, obj.encoding_) : false) : !(obj is not null)) &&
                ((this is not null) ? (obj is not null ? string.Equals((string)name_, (string)(obj.name_)) : false) : !(obj is not null)) &&
                ((this is not null) ? (obj is not null ? string.Equals((string)region_, (string)(obj.region_)) : false) : !(obj is not null));
            public bool Equals(object obj, IEqualityComparer comp) => ((obj is FileEncoding w) ? this.Equals(w, comp) : false);
            /// <summary>
            /// Compares the encoding with F#'s generic equality and no custom comparer; the strings
            /// compare the same way as in the comparer overload.
            /// </summary>
            public bool Equals(FileEncoding obj)
                => ((this is not null) ? (obj is not null ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Encoding>(encoding_, obj.encoding_) : false) : !(obj is not null)) &&
                ((this is not null) ? (obj is not null ? string.Equals((string)name_, (string)(obj.name_)) : false) : !(obj is not null)) &&
                ((this is not null) ? (obj is not null ? string.Equals((string)region_, (string)(obj.region_)) : false) : !(obj is not null));
            public sealed override bool Equals(object obj) => obj is FileEncoding w && this.Equals(w);
        }
    }
}

namespace Da.Defaults
{
    internal static class Types
    {
        /// <summary>
        /// Version triple, here 0.60.2.
        /// </summary>
        internal static readonly Tuple<int, int, int> version;
        internal static readonly FileEncoding[] fileEncodings;
        /// <summary>
        /// Not set by the static constructor, so it starts at 0.
        /// </summary>
        internal static int currentIndex;

        static Types()
        {
            version = new Tuple<int, int, int>(0, 60, 2);
            // Must run before the GetEncoding calls below, or code pages such as 1252 or 866
            // cannot be found.
            RegisterProvider(CodePagesEncodingProvider.Instance);
            // The first entry is Windows-1252 with its own default label; the rest are grouped by
            // region label. If any code page fails to resolve, the static constructor throws and
            // every later use of this class fails with a TypeInitializationException.
            fileEncodings = new FileEncoding[] {
                    new FileEncoding((GetEncoding(1252)), "Windows-1252", "Belrovel Default"),
                    new FileEncoding((GetEncoding(28596)), "ISO 8859-6", "Arabic"),
                    new FileEncoding((GetEncoding(1256)), "Windows-1256", "Arabic"),
                    new FileEncoding((GetEncoding(28594)), "ISO 8859-4", "Baltic"),
                    new FileEncoding((GetEncoding(28603)), "ISO 8859-13 (Estonian)", "Baltic"),
                    new FileEncoding((GetEncoding(775)), "OEM 775", "Baltic"),
                    new FileEncoding((GetEncoding(1257)), "Windows-1257", "Baltic"),
                    new FileEncoding((GetEncoding(28595)), "ISO 8859-5", "Cyrillic"),
                    new FileEncoding((GetEncoding(20866)), "KOI8-R (Russian)", "Cyrillic"),
                    new FileEncoding((GetEncoding(21866)), "KOI8-U (Ukrainian)", "Cyrillic"),
                    new FileEncoding((GetEncoding(855)), "OEM 855", "Cyrillic"),
                    new FileEncoding((GetEncoding(866)), "OEM 866", "Cyrillic"),
                    new FileEncoding((GetEncoding(1251)), "Windows-1251", "Cyrillic"),
                    new FileEncoding((GetEncoding(28592)), "ISO 8859-2", "Central European"),
                    new FileEncoding((GetEncoding(852)), "OEM 852", "Central European"),
                    new FileEncoding((GetEncoding(1250)), "Windows-1250", "Central European"),
                    new FileEncoding((GetEncoding(950)), "Big5 (Traditional)", "Chinese"),
                    new FileEncoding((GetEncoding(936)), "GB2312 (Simplified)", "Chinese"),
                    new FileEncoding((GetEncoding(28597)), "ISO 8859-7", "Greek"),
                    new FileEncoding((GetEncoding(737)), "OEM 737", "Greek"),
                    new FileEncoding((GetEncoding(869)), "OEM 869", "Greek"),
                    new FileEncoding((GetEncoding(1253)), "Windows-1253", "Greek"),
                    new FileEncoding((GetEncoding(28598)), "ISO 8859-8", "Hebrew"),
                    new FileEncoding((GetEncoding(862)), "OEM 862", "Hebrew"),
                    new FileEncoding((GetEncoding(1255)), "Windows-1255", "Hebrew"),
                    new FileEncoding((GetEncoding(932)), "Shift-JIS", "Japanese"),
                    new FileEncoding((GetEncoding(949)), "Windows 949", "Korean"),
                    new FileEncoding((GetEncoding(51949)), "EUC-KR", "Korean"),
                    new FileEncoding((GetEncoding(861)), "OEM 861 (Icelandic)", "North European"),
                    new FileEncoding((GetEncoding(865)), "OEM 865 (Nordic)", "North European"),
                    new FileEncoding((GetEncoding(874)), "Windows-874", "Thai"),
                    new FileEncoding((GetEncoding(28593)), "ISO 8859-3", "Turkish"),
                    new FileEncoding((GetEncoding(28599)), "ISO 8859-9", "Turkish"),
                    new FileEncoding((GetEncoding(857)), "OEM 857", "Turkish"),
                    new FileEncoding((GetEncoding(1254)), "Windows-1254", "Turkish"),
                    new FileEncoding((GetEncoding(28591)), "ISO 8859-1", "Western European"),
                    new FileEncoding((GetEncoding(28605)), "ISO 8859-15", "Western European"),
                    new FileEncoding((GetEncoding(850)), "OEM 850", "Western European"),
                    new FileEncoding((GetEncoding(858)), "OEM 858", "Western European"),
                    new FileEncoding((GetEncoding(860)), "OEM 860 (Portuguese)", "Western European"),
                    new FileEncoding((GetEncoding(863)), "OEM 863 (French Canadian)", "Western European"),
                    new FileEncoding((GetEncoding(1258)), "Windows-1258", "Vietnamese") };
        }
    }
}
