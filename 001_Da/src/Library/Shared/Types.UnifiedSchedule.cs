// UnifiedSchedule<T>: a unified schedule: its project start, network, calendars and WBS
// (field order and types as gfx, gfy, gfz, gga and their readable names are used).
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da
{
    public static partial class Types
    {
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed partial class UnifiedSchedule<T> : IEquatable<UnifiedSchedule<T>>, IStructuralEquatable
        {
            internal DateTime gfx;
            internal UnifiedNetwork gfy;
            internal UnifiedCalendars<T> gfz;
            internal UnifiedWbs gga;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public DateTime projectStart => gfx;
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public UnifiedNetwork revisionData => gfy;
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public UnifiedCalendars<T> Definitions => gfz;
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public UnifiedWbs wbs => gga;

            public UnifiedSchedule(DateTime projectStart, UnifiedNetwork revisionData, UnifiedCalendars<T> Definitions, UnifiedWbs wbs)
            {
                gfx = projectStart;
                gfy = revisionData;
                gfz = Definitions;
                gga = wbs;
            }

            public bool Equals(UnifiedSchedule<T> obj, IEqualityComparer comp) =>
                obj != null && gfx.Equals(obj.gfx)
                && GenericEqualityWithComparerIntrinsic(comp, gfy, obj.gfy) && GenericEqualityWithComparerIntrinsic(comp, gfz, obj.gfz)
                && GenericEqualityWithComparerIntrinsic(comp, gga, obj.gga);

            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as UnifiedSchedule<T>, comp);

            public bool Equals(UnifiedSchedule<T> obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

            public override bool Equals(object obj) => Equals(obj as UnifiedSchedule<T>);

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                foreach (object field in new object[] { gga, gfz, gfy, gfx })
                    hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, field) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
