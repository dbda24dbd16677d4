// The rest of Program.Msg's equality: the typed and untyped Equals over the structural
// Equals(Msg, IEqualityComparer) of Da/Program.Msg.Comparison.cs (the F# union's generated pair).
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Program
    {
        public partial class Msg
        {
            /// <summary>
            /// Compares structurally, using F#'s generic equality comparer.
            /// </summary>
            public bool Equals(Msg obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// The `as` cast passes any non-Msg argument, and null, on as null.
            /// </summary>
            public sealed override bool Equals(object obj) => Equals(obj as Msg);
        }
    }
}
