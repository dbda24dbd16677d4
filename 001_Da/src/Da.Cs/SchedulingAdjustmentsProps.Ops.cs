using Microsoft.FSharp.Core;

namespace Da;

/// <summary>The rest of DurationAdjustmentProps' order after its durations, and its hash.</summary>
internal static class DurationAdjustmentPropsOps
{
    internal static int CompareRemainingFields(DurationAdjustmentProps x, DurationAdjustmentProps y, Unit unitVar)
    {
        int result = string.CompareOrdinal(x.actCode, y.actCode);
        if (result != 0) return result;
        result = string.CompareOrdinal(x.actName, y.actName);
        if (result != 0) return result;
        result = x.beforeFloat.CompareTo(y.beforeFloat);
        if (result != 0) return result;
        result = x.afterFloat.CompareTo(y.afterFloat);
        return result != 0 ? result : x.hasImpact.CompareTo(y.hasImpact);
    }

    internal static int HashFields(DurationAdjustmentProps x, Unit unitVar)
    {
        int hash = 0;
        hash = -1640531527 + ((x.hasImpact ? 1 : 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (x.afterFloat + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (x.beforeFloat + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((x.actName?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((x.actCode?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (x.afterDuration + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (x.beforeDuration + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (x.actId + ((hash << 6) + (hash >> 2)));
        return hash;
    }
}
