using System;
using Microsoft.FSharp.Core;

namespace UtilFs
{
    // Helpers the dataset dialog (DatasetManagement) calls.
    public static partial class General
    {
        /// <summary>Whether two values are the same object (reference equality), as a curried function.</summary>
        public static FSharpFunc<T, FSharpFunc<T, bool>> isSameObject<T>() =>
            FuncConvert.FromFunc<T, T, bool>((a, b) => ReferenceEquals(a, b));

        /// <summary>The Guid a string spells, if it spells one.</summary>
        public static FSharpFunc<string, FSharpValueOption<Guid>> tryParseGuid { get; } =
            FuncConvert.FromFunc<string, FSharpValueOption<Guid>>(s =>
                Guid.TryParse(s, out var guid) ? FSharpValueOption<Guid>.NewValueSome(guid) : FSharpValueOption<Guid>.ValueNone);
    }
}
