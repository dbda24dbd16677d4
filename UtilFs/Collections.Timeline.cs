using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace UtilFs.Collections
{
    // The sequence and resize array helpers the timeline names (UtilFs.Collections.Seq / ResizeArray), value option
    // versions of FSharp.Core's. (An `Array` module is not written: a type UtilFs.Collections.Array would make `Array`
    // ambiguous in every file that opens both System and UtilFs.Collections; its callers use FSharp.Core's ArrayModule.)
    public static partial class Seq
    {
        /// <summary>The first value the chooser returns for an element of the sequence.</summary>
        public static FSharpValueOption<U> tryPickv<T, U>(FSharpFunc<T, FSharpValueOption<U>> chooser, IEnumerable<T> source)
        {
            foreach (T item in source)
            {
                FSharpValueOption<U> picked = chooser.Invoke(item);
                if (picked.IsSome)
                {
                    return picked;
                }
            }
            return FSharpValueOption<U>.ValueNone;
        }

        /// <summary>The first element of the sequence, if any.</summary>
        public static FSharpValueOption<T> tryHeadv<T>(IEnumerable<T> source)
        {
            foreach (T item in source)
            {
                return FSharpValueOption<T>.NewValueSome(item);
            }
            return FSharpValueOption<T>.ValueNone;
        }
    }

    public static partial class ResizeArray
    {
        /// <summary>The index of the first element of the list that satisfies the predicate, if any.</summary>
        public static FSharpOption<int> tryFindIndex<T>(FSharpFunc<T, bool> predicate, List<T> list)
        {
            int index = list.FindIndex(item => predicate.Invoke(item));
            return index < 0 ? null : FSharpOption<int>.Some(index);
        }
    }
}
