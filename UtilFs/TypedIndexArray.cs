using System;

namespace UtilFs.Collections
{
    /// <summary>
    /// An array indexed by a typed id (the F# original carries the id's unit of measure, erased here):
    /// a thin struct around the raw array, which callers read and write through <see cref="rawArrayUnsafe"/>.
    /// </summary>
    [Serializable]
    public readonly struct TypedIndexArray<T>
    {
        public readonly T[] rawArrayUnsafe;

        public TypedIndexArray(T[] rawArray)
        {
            rawArrayUnsafe = rawArray;
        }

        public static TypedIndexArray<T> Empty => new TypedIndexArray<T>(Array.Empty<T>());
    }
}
