using System.Collections;
using Microsoft.FSharp.Core;

namespace Da;

/// <summary>The rest of LagChangedEvent's order, after its relationship: predecessor, successor, lag before, lag after.</summary>
internal static class LagChangedEventOrder
{
    internal static int CompareRemaining(LagChangedEvent x, LagChangedEvent y, Unit unitVar)
    {
        int result = x._predId.CompareTo(y._predId);
        if (result != 0) return result;
        result = x._succId.CompareTo(y._succId);
        if (result != 0) return result;
        result = x._beforeLag.CompareTo(y._beforeLag);
        return result != 0 ? result : x._afterLag.CompareTo(y._afterLag);
    }

    internal static int CompareRemainingStructural(LagChangedEvent x, LagChangedEvent y, Unit unitVar) => CompareRemaining(x, y, null);
}
