using Microsoft.FSharp.Core;

namespace Da;

/// <summary>The rest of ImproperProgressActualProps' order, equality and hash, field by field in declaration order.</summary>
internal static class ImproperProgressActualPropsOps
{
    internal static int CompareAfterActId(ImproperProgressActualProps x, ImproperProgressActualProps y, Unit unitVar)
    {
        int result = x.beforeDate.CompareTo(y.beforeDate);
        if (result != 0) return result;
        result = x.trueBeforeDate.CompareTo(y.trueBeforeDate);
        if (result != 0) return result;
        result = x.afterDate.CompareTo(y.afterDate);
        if (result != 0) return result;
        result = string.CompareOrdinal(x.actCode, y.actCode);
        if (result != 0) return result;
        result = string.CompareOrdinal(x.actName, y.actName);
        if (result != 0) return result;
        result = x.beforeFloat.CompareTo(y.beforeFloat);
        if (result != 0) return result;
        result = x.afterFloat.CompareTo(y.afterFloat);
        return result != 0 ? result : x.hasImpact.CompareTo(y.hasImpact);
    }

    internal static int CompareAfterIsStart(ImproperProgressActualProps x, ImproperProgressActualProps y, Unit unitVar)
    {
        int result = x.actId.CompareTo(y.actId);
        return result != 0 ? result : CompareAfterActId(x, y, unitVar);
    }

    internal static bool EqualsAfterIsStart(ImproperProgressActualProps x, ImproperProgressActualProps y, Unit unitVar) =>
        x.actId == y.actId && x.beforeDate == y.beforeDate && x.trueBeforeDate == y.trueBeforeDate
        && x.afterDate == y.afterDate && string.Equals(x.actCode, y.actCode) && string.Equals(x.actName, y.actName)
        && x.beforeFloat == y.beforeFloat && x.afterFloat == y.afterFloat && x.hasImpact == y.hasImpact;

    internal static bool EqualsAllFields(ImproperProgressActualProps x, ImproperProgressActualProps y, Unit unitVar) =>
        x.isStart == y.isStart && EqualsAfterIsStart(x, y, unitVar);

    internal static int HashFields(ImproperProgressActualProps x, Unit unitVar)
    {
        int hash = 0;
        hash = -1640531527 + ((x.hasImpact ? 1 : 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (x.afterFloat + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (x.beforeFloat + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((x.actName?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((x.actCode?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (x.afterDate + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (x.trueBeforeDate + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (x.beforeDate + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (x.actId + ((hash << 6) + (hash >> 2)));
        return -1640531527 + ((x.isStart ? 1 : 0) + ((hash << 6) + (hash >> 2)));
    }
}
