using System.Collections;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da
{
    public static partial class Types
    {
        public sealed partial class UnifiedNetwork
        {
            public UtilFs.Collections.TypedIndexArray<UnifiedRel> predecessorRels => _predecessorRels;
            public UnifiedRel[] successorRels => _successorRels;
            public UtilFs.Collections.TypedIndexArray<RelsHandle> predecessorHandles => _predecessorHandles;
            public UtilFs.Collections.TypedIndexArray<RelsHandle> successorHandles => _successorHandles;

            /// <summary>
            /// Counts are compared first, so networks of different size fail before any array is
            /// walked, and a null argument is unequal. Any field added here must also go into
            /// GetHashCode, or equal networks could hash differently.
            /// </summary>
            public bool Equals(UnifiedNetwork obj, IEqualityComparer comp) =>
                obj != null && _numActivities == obj._numActivities && _numRelationships == obj._numRelationships
                && GenericEqualityWithComparerIntrinsic(comp, _relationships, obj._relationships) && GenericEqualityWithComparerIntrinsic(comp, _predecessorRels, obj._predecessorRels)
                && GenericEqualityWithComparerIntrinsic(comp, _successorRels, obj._successorRels) && GenericEqualityWithComparerIntrinsic(comp, _successorRelIndices, obj._successorRelIndices)
                && GenericEqualityWithComparerIntrinsic(comp, _predecessorHandles, obj._predecessorHandles) && GenericEqualityWithComparerIntrinsic(comp, _successorHandles, obj._successorHandles)
                && GenericEqualityWithComparerIntrinsic(comp, _activityCodes, obj._activityCodes) && GenericEqualityWithComparerIntrinsic(comp, _activityIdsByCode, obj._activityIdsByCode)
                && GenericEqualityWithComparerIntrinsic(comp, _strings, obj._strings) && GenericEqualityWithComparerIntrinsic(comp, _activityInitialNames, obj._activityInitialNames);

            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as UnifiedNetwork, comp);

            /// <summary>
            /// The ER comparer treats NaN as equal to NaN, so a network always equals itself.
            /// </summary>
            public bool Equals(UnifiedNetwork obj) => Equals(obj, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityERComparer);

            public override bool Equals(object obj) => Equals(obj as UnifiedNetwork);

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // Each step mixes the previous hash with shifts and wraps on overflow. Field order
                // fixes the result: with hash 0, the first step yields -1640531527 plus the hash
                // of _activityInitialNames. Reordering changes every hash but not Equals.
                foreach (object field in new object[] { _activityInitialNames, _strings, _activityIdsByCode, _activityCodes, _successorHandles, _predecessorHandles, _successorRelIndices, _successorRels, _predecessorRels, _relationships, _numRelationships, _numActivities })
                    hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, field) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode() => GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
