using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Types
    {
        /// <summary>A relationship with an activity of another project, with the date it drives its activity to.</summary>
        [Serializable]
        public sealed class ExternalRelationshipWithDrivingDate : IEquatable<ExternalRelationshipWithDrivingDate>, IStructuralEquatable, IComparable, IStructuralComparable
        {
            public readonly Drarotro.ExternalRelationship relationship;
            public readonly int drivingDate;

            public ExternalRelationshipWithDrivingDate(Drarotro.ExternalRelationship relationship, int drivingDate)
            {
                this.relationship = relationship;
                this.drivingDate = drivingDate;
            }

            /// <summary>
            /// obj must be this type: another type throws InvalidCastException, and null throws on
            /// other.relationship. Ordering is by relationship first, then by drivingDate.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (ExternalRelationshipWithDrivingDate)obj;
                int result = relationship.CompareTo(other.relationship, comp);
                return result != 0 ? result : drivingDate.CompareTo(other.drivingDate);
            }

            public int CompareTo(object obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = relationship.GetHashCode(comp);
                // With a relationship hash of 0 and drivingDate 5, the result is -1640531527 + 5 =
                // -1640531522.
                return -1640531527 + (drivingDate + ((hash << 6) + (hash >> 2)));
            }

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is ExternalRelationshipWithDrivingDate other && relationship.Equals(other.relationship, comp) && drivingDate == other.drivingDate;

            public bool Equals(ExternalRelationshipWithDrivingDate obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// A non-matching type becomes null here, and the comparer overload then returns false.
            /// </summary>
            public override bool Equals(object obj) => Equals(obj as ExternalRelationshipWithDrivingDate);
        }
    }
}
