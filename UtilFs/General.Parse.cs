using Microsoft.FSharp.Core;

namespace UtilFs
{
    // The parsing the Program's dataset calculation (performCalculationAsync) calls.
    public static partial class General
    {
        /// <summary>The int a string spells, if it spells one (a dataset setting read back from the database).</summary>
        public static FSharpFunc<string, FSharpValueOption<int>> tryParseInt { get; } =
            FuncConvert.FromFunc<string, FSharpValueOption<int>>(s =>
                int.TryParse(s, out var i) ? FSharpValueOption<int>.NewValueSome(i) : FSharpValueOption<int>.ValueNone);
    }
}
