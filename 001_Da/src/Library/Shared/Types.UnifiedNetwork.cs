using System.Collections;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da
{
    public static partial class Types
    {
        public sealed partial class UnifiedNetwork
        {
            public UtilFs.Collections.TypedIndexArray<UnifiedRel> predecessorRels => gfo;
            public UnifiedRel[] successorRels => gfp;
            public UtilFs.Collections.TypedIndexArray<RelsHandle> predecessorHandles => gfr;
            public UtilFs.Collections.TypedIndexArray<RelsHandle> successorHandles => gfs;

            public bool Equals(UnifiedNetwork obj, IEqualityComparer comp) =>
                obj != null && gfl == obj.gfl && gfm == obj.gfm
                && GenericEqualityWithComparerIntrinsic(comp, gfn, obj.gfn) && GenericEqualityWithComparerIntrinsic(comp, gfo, obj.gfo)
                && GenericEqualityWithComparerIntrinsic(comp, gfp, obj.gfp) && GenericEqualityWithComparerIntrinsic(comp, gfq, obj.gfq)
                && GenericEqualityWithComparerIntrinsic(comp, gfr, obj.gfr) && GenericEqualityWithComparerIntrinsic(comp, gfs, obj.gfs)
                && GenericEqualityWithComparerIntrinsic(comp, gft, obj.gft) && GenericEqualityWithComparerIntrinsic(comp, gfu, obj.gfu)
                && GenericEqualityWithComparerIntrinsic(comp, gfv, obj.gfv) && GenericEqualityWithComparerIntrinsic(comp, gfw, obj.gfw);

            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as UnifiedNetwork, comp);

            public bool Equals(UnifiedNetwork obj) => Equals(obj, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityERComparer);

            public override bool Equals(object obj) => Equals(obj as UnifiedNetwork);

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                foreach (object field in new object[] { gfw, gfv, gfu, gft, gfs, gfr, gfq, gfp, gfo, gfn, gfm, gfl })
                    hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, field) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode() => GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
