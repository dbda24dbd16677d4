using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace UtilFs
{
    public static partial class General
    {
        public static FSharpValueOption<T> VSome<T>(T value) => FSharpValueOption<T>.NewValueSome(value);

        public static FSharpValueOption<T> VNone<T>() => FSharpValueOption<T>.ValueNone;

        /// <summary>The value of <paramref name="key"/> in <paramref name="dictionary"/>, if it holds the key.</summary>
        public static FSharpValueOption<V> __neced109b72586d28fcac4bd5<K, V>(Dictionary<K, V> dictionary, K key) =>
            dictionary.TryGetValue(key, out V value) ? FSharpValueOption<V>.NewValueSome(value) : FSharpValueOption<V>.ValueNone;

        /// <summary>The least of ten values.</summary>
        public static T min10<T>(T a, T b, T c, T d, T e, T f, T g, T h, T i, T j) where T : System.IComparable<T>
        {
            static T min(T x, T y) => y.CompareTo(x) < 0 ? y : x;
            return min(min(min(min(min(min(min(min(min(a, b), c), d), e), f), g), h), i), j);
        }
    }
}
