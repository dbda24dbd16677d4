using System.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da
{
    /// <summary>The bodies of RevisionTargetProps' structural comparison, hashing and equality of two cases of one tag: by their items.</summary>
    internal static class UnionOps
    {
        static object itemOf(RevisionTargetProps x) => x switch
        {
            RevisionTargetProps.Activity c => c.item,
            RevisionTargetProps.ActivityWithExternal c => c.item,
            RevisionTargetProps.Relationship c => c.item,
            RevisionTargetProps.WbsNode c => c.item,
            RevisionTargetProps.Calendar c => c.item,
            RevisionTargetProps.StructureChange c => c.item,
            RevisionTargetProps.SchedulingOptions c => c.item,
            _ => null
        };

        internal static int Compare(RevisionTargetProps x, RevisionTargetProps y, Unit unitVar) =>
            GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, itemOf(x), itemOf(y));

        internal static int CompareWith(IComparer comp, RevisionTargetProps x, RevisionTargetProps y, Unit unitVar) =>
            GenericComparisonWithComparerIntrinsic(comp, itemOf(x), itemOf(y));

        internal static int HashWith(IEqualityComparer comp, RevisionTargetProps x, Unit unitVar) =>
            -1640531527 + (GenericHashWithComparerIntrinsic(comp, itemOf(x)) + ((x._tag << 6) + (x._tag >> 2)));

        internal static bool EqualsWith(RevisionTargetProps x, RevisionTargetProps y, IEqualityComparer comp, Unit unitVar) =>
            GenericEqualityWithComparerIntrinsic(comp, itemOf(x), itemOf(y));

        internal static bool EqualsStrict(RevisionTargetProps x, RevisionTargetProps y, Unit unitVar) =>
            GenericEqualityERIntrinsic(itemOf(x), itemOf(y));
    }
}
