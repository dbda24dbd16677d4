// The members of Da.Shared that the Program's start-up values (Da/internal/Program.cs, the StartupCode) and its
// bindings call: the annotation page's ids, the network's "None" colours and labels modes, the revision key labels.
namespace Da.Shared
{
    public sealed partial class AnnotationPage
    {
        /// <summary>The annotations shown together on the page (ids into the annotation set).</summary>
        public readonly int[] annotationIds;

        public AnnotationPage(int[] annotationIds) => this.annotationIds = annotationIds;
    }

    public sealed partial class ColorsMode
    {
        public static partial class Tags
        {
            /// <summary>Vertices not coloured (the first of the network's colour modes, labelModes' twin).</summary>
            public const int None = 5;
        }

        public static ColorsMode None { get; } = new ColorsMode(Tags.None);
    }

    public sealed partial class LabelsMode
    {
        public static partial class Tags
        {
            /// <summary>Vertices not labelled (the first of the network's label modes).</summary>
            public const int None = 2;
        }

        public static LabelsMode None { get; } = new LabelsMode(Tags.None);
    }

    public static class Helpers
    {
        /// <summary>The label of a revision sort key in the timeline's sort-key choices (the column names of the
        /// revision groups, TimelineModule's column headers).</summary>
        public static string getRevisionKeyLabel(RevisionKey key) =>
            key.Tag switch
            {
                RevisionKey.Tags.ActivityId => "Activity ID",
                RevisionKey.Tags.Code => "Code",
                RevisionKey.Tags.NumAddedActivities => "Activities Added",
                RevisionKey.Tags.NumRemovedActivities => "Activities Removed",
                RevisionKey.Tags.NumAddedRelationships => "Relationships Added",
                RevisionKey.Tags.NumRemovedRelationships => "Relationships Removed",
                RevisionKey.Tags.Delta => "Δ\u2009dur",
                RevisionKey.Tags.DeltaAbsValue => "|Δ\u2009dur|",
                RevisionKey.Tags.FloatBefore => "Float Before",
                RevisionKey.Tags.FloatAfter => "Float After",
                _ => "Activities on Calendar",
            };
    }
}
