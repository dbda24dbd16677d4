// UnifiedSchedule<T>: a unified schedule: its project start, network, calendars and WBS
// (field order and types as _projectStart, _revisionData, _definitions, _wbs and their readable names are used).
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
            internal DateTime _projectStart;
            internal UnifiedNetwork _revisionData;
            internal UnifiedCalendars<T> _definitions;
            internal UnifiedWbs _wbs;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public DateTime projectStart => _projectStart;
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public UnifiedNetwork revisionData => _revisionData;
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public UnifiedCalendars<T> Definitions => _definitions;
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public UnifiedWbs wbs => _wbs;

            /// <summary>
            /// No argument is checked, so null parts are stored as given. Two schedules holding
            /// null in the same place compare equal there.
            /// </summary>
            public UnifiedSchedule(DateTime projectStart, UnifiedNetwork revisionData, UnifiedCalendars<T> Definitions, UnifiedWbs wbs)
            {
                _projectStart = projectStart;
                _revisionData = revisionData;
                _definitions = Definitions;
                _wbs = wbs;
            }

            /// <summary>
            /// DateTime.Equals compares ticks only, so starts that differ only in Kind count as
            /// equal. A null argument is unequal.
            /// </summary>
            public bool Equals(UnifiedSchedule<T> obj, IEqualityComparer comp) =>
                obj != null && _projectStart.Equals(obj._projectStart)
                && GenericEqualityWithComparerIntrinsic(comp, _revisionData, obj._revisionData) && GenericEqualityWithComparerIntrinsic(comp, _definitions, obj._definitions)
                && GenericEqualityWithComparerIntrinsic(comp, _wbs, obj._wbs);

            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as UnifiedSchedule<T>, comp);

            /// <summary>
            /// The ER comparer treats NaN as equal to NaN, so equality stays reflexive for any
            /// floating values inside the parts.
            /// </summary>
            public bool Equals(UnifiedSchedule<T> obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

            public override bool Equals(object obj) => Equals(obj as UnifiedSchedule<T>);

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // Exactly the four fields compared in Equals are hashed, which keeps equal
                // schedules at equal hashes. They are visited in reverse declaration order, and
                // changing that order changes every hash value.
                foreach (object field in new object[] { _wbs, _definitions, _revisionData, _projectStart })
                    hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, field) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
