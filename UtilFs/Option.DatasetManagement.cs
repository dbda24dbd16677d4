using Microsoft.FSharp.Core;

namespace UtilFs
{
    public static partial class Option
    {
        /// F# `Option.orElse ifNone option`: the option when it is Some, else `ifNone`.
        public static FSharpOption<T> orElse<T>(FSharpOption<T> ifNone, FSharpOption<T> option) => option != null ? option : ifNone;
    }
}
