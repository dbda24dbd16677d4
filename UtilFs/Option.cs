using Microsoft.FSharp.Core;

namespace UtilFs
{
    public static partial class Option
    {
        public static FSharpValueOption<T> toValueOption<T>(FSharpOption<T> option) =>
            option == null ? FSharpValueOption<T>.ValueNone : FSharpValueOption<T>.NewValueSome(option.Value);
    }

    public static class ValueOption
    {
        public static T getOrElse<T>(T defaultValue, FSharpValueOption<T> option) => option.IsSome ? option.Value : defaultValue;
        public static FSharpOption<T> toOption<T>(FSharpValueOption<T> option) => option.IsSome ? FSharpOption<T>.Some(option.Value) : null;
    }
}
