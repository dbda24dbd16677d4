// The UtilFs.General members the report export calls (Da's Report.Export.Main and ReportUtils).
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace UtilFs
{
    public static partial class General
    {
        /// The value at key, or none.
        public static FSharpValueOption<V> getValFromDictionary<K, V>(Dictionary<K, V> dictionary, K key) =>
            dictionary.TryGetValue(key, out var value) ? FSharpValueOption<V>.NewValueSome(value) : FSharpValueOption<V>.ValueNone;

        /// The largest of five values.
        public static T max5<T>(T a, T b, T c, T d, T e) where T : System.IComparable<T>
        {
            T m = a;
            if (b.CompareTo(m) > 0) m = b;
            if (c.CompareTo(m) > 0) m = c;
            if (d.CompareTo(m) > 0) m = d;
            if (e.CompareTo(m) > 0) m = e;
            return m;
        }
    }
}
