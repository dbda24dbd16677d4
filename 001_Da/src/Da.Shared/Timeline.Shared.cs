using System;
using System.Collections;

namespace Da.Shared
{
    /// <summary>
    /// A key the timeline sorts a group of schedule revisions by (TimelineModule.compareKeyValues): the target's code, the
    /// counts of a network revision batch, the change of a duration or lag (signed or absolute), the float before or
    /// after, the number of activities on an edited calendar. Comparison and hashing by tag.
    /// </summary>
    [Serializable]
    public sealed class RevisionKey : IEquatable<RevisionKey>, IStructuralEquatable, IComparable<RevisionKey>, IComparable
    {
        public static class Tags
        {
            public const int ActivityId = 0;
            public const int Code = 1;
            public const int NumAddedActivities = 2;
            public const int NumRemovedActivities = 3;
            public const int NumAddedRelationships = 4;
            public const int NumRemovedRelationships = 5;
            public const int Delta = 6;
            public const int DeltaAbsValue = 7;
            public const int FloatBefore = 8;
            public const int FloatAfter = 9;
            public const int NumActivitiesOnCalendarAfter = 10;
        }

        RevisionKey(int tag) { Tag = tag; }

        public int Tag { get; }

        public static RevisionKey ActivityId { get; } = new(Tags.ActivityId);
        public static RevisionKey Code { get; } = new(Tags.Code);
        public static RevisionKey NumAddedActivities { get; } = new(Tags.NumAddedActivities);
        public static RevisionKey NumRemovedActivities { get; } = new(Tags.NumRemovedActivities);
        public static RevisionKey NumAddedRelationships { get; } = new(Tags.NumAddedRelationships);
        public static RevisionKey NumRemovedRelationships { get; } = new(Tags.NumRemovedRelationships);
        public static RevisionKey Delta { get; } = new(Tags.Delta);
        public static RevisionKey DeltaAbsValue { get; } = new(Tags.DeltaAbsValue);
        public static RevisionKey FloatBefore { get; } = new(Tags.FloatBefore);
        public static RevisionKey FloatAfter { get; } = new(Tags.FloatAfter);
        public static RevisionKey NumActivitiesOnCalendarAfter { get; } = new(Tags.NumActivitiesOnCalendarAfter);

        public bool Equals(RevisionKey other) => other is not null && Tag == other.Tag;

        public override bool Equals(object obj) => Equals(obj as RevisionKey);

        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as RevisionKey);

        public override int GetHashCode() => Tag;

        public int GetHashCode(IEqualityComparer comp) => Tag;

        public int CompareTo(RevisionKey other) => other is null ? 1 : Tag.CompareTo(other.Tag);

        public int CompareTo(object obj) => CompareTo(obj as RevisionKey);
    }

    /// <summary>The direction the timeline sorts a revision key in (a descending key negates the comparison).</summary>
    [Serializable]
    public sealed class RevisionKeyDirection : IEquatable<RevisionKeyDirection>, IStructuralEquatable, IComparable<RevisionKeyDirection>, IComparable
    {
        public static class Tags
        {
            public const int Ascending = 0;
            public const int Descending = 1;
        }

        RevisionKeyDirection(int tag) { Tag = tag; }

        public int Tag { get; }

        public static RevisionKeyDirection Ascending { get; } = new(Tags.Ascending);
        public static RevisionKeyDirection Descending { get; } = new(Tags.Descending);

        public bool IsAscending => Tag == Tags.Ascending;
        public bool IsDescending => Tag == Tags.Descending;

        public bool Equals(RevisionKeyDirection other) => other is not null && Tag == other.Tag;

        public override bool Equals(object obj) => Equals(obj as RevisionKeyDirection);

        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as RevisionKeyDirection);

        public override int GetHashCode() => Tag;

        public int GetHashCode(IEqualityComparer comp) => Tag;

        public int CompareTo(RevisionKeyDirection other) => other is null ? 1 : Tag.CompareTo(other.Tag);

        public int CompareTo(object obj) => CompareTo(obj as RevisionKeyDirection);
    }

    /// <summary>The icon a network revision detail row shows beside its activity.</summary>
    public enum IconMode
    {
        None,
        Successor,
        Alert
    }
}
