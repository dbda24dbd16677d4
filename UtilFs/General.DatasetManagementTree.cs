using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace UtilFs
{
    // Array helpers the dataset dialog's tree (DatasetManagement) calls.
    public static partial class General
    {
        /// <summary>The values the chooser gives (ValueSome) for the elements of the array, in order.</summary>
        public static U[] choosev<T, U>(FSharpFunc<T, FSharpValueOption<U>> chooser, T[] array)
        {
            var chosen = new List<U>(array.Length);
            foreach (var x in array)
            {
                var result = chooser.Invoke(x);
                if (result.IsSome) chosen.Add(result.Item);
            }
            return chosen.ToArray();
        }

        /// <summary>A copy of the array without its element at index idx.</summary>
        public static T[] removeAt<T>(int idx, T[] array)
        {
            var result = new T[array.Length - 1];
            System.Array.Copy(array, 0, result, 0, idx);
            System.Array.Copy(array, idx + 1, result, idx, array.Length - idx - 1);
            return result;
        }
    }
}
