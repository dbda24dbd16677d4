/*
 * Holds shared Da backend settings: a version triple and an encoding table copied from
 * Defaults.Types, a pair of connection strings, and lookups that turn a code page or an encoding
 * name into a position in that table.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;

using UtilFs;
using UtilFs.Collections;
using Collections = UtilFs.Collections;

namespace Da
{
    /// <summary>
    /// <para> Da types </para>
    /// </summary>

    public static partial class Types
    {
        public static Tuple<int, int, int> version { get; } = Defaults.Types.version;

        [Serializable]
        public sealed partial class ConnectionStrings : IEquatable<ConnectionStrings>, IStructuralEquatable, IComparable<ConnectionStrings>, IComparable, IStructuralComparable
        {
            public string main { get; }
            public string cache { get; }

            /// <summary>
            /// Keeps every field and property of ConnectionStrings when the app is trimmed, so
            /// members reached only through reflection are not removed.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ConnectionStrings))]
            public ConnectionStrings(string main, string cache) { this.main = main; this.cache = cache; }

            /// <summary>
            /// With main "a" and cache "b", this gives { main = "a" then a line break and two
            /// spaces, then cache = "b" }.
            /// </summary>
            public override string ToString() => $"{{ main = \"{main}\"\n  cache = \"{cache}\" }}";
        }

        public static FileEncoding[] encodings { get; } = Defaults.Types.fileEncodings;

        /// <summary>
        /// Gives the index in encodings of the first entry whose CodePage equals codePage, or
        /// ValueNone if none matches.
        /// </summary>
        public static FSharpValueOption<int> tryGetEncodingIdxByCodePage(int codePage) =>
          UtilFs.Option.toValueOption(ArrayModule.TryFindIndex(FSharpFunc<FileEncoding, bool>.FromConverter(encoding => encoding.encoding.CodePage == codePage), encodings));

        /// <summary>
        /// Works the same way, but needs the name to match exactly, with case counted.
        /// </summary>
        public static FSharpValueOption<int> tryGetEncodingIdxByName(string name) =>
          UtilFs.Option.toValueOption(ArrayModule.TryFindIndex(FSharpFunc<FileEncoding, bool>.FromConverter(encoding => encoding.name == name), encodings));
    }

}
