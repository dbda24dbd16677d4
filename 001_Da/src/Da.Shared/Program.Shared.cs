// Da.Shared types the Program module names: the screen, the network click, the Gantt focus and the select/find
// arguments, as their callers use them
// (Program.Msg factories and case classes, the Program's update, Da.Views/Program.cs handleNodeClick,
// Da/Program.TimelineBindings.cs and Da/Program.GanttFilterBindings.cs bindings), in the shape of the unions in Da.Shared/Shared.cs.
using System;
using System.Collections;

namespace Da.Shared
{
    /// <summary>The screen the main window shows.</summary>
    [Serializable]
    public sealed class Screen : IEquatable<Screen>, IStructuralEquatable
    {
        /// <summary>
        /// The tag is the whole identity of a Screen. Equals and GetHashCode read only the tag, so
        /// these three constants must stay distinct.
        /// </summary>
        public static class Tags
        {
            public const int Report = 0;
            public const int Gantt = 1;
            public const int Network = 2;
        }

        /// <summary>
        /// The constructor is private, so other code gets only the three static instances. A copy
        /// made by serialization still equals them, because Equals compares tags, not references.
        /// </summary>
        Screen(int tag) { Tag = tag; }

        public int Tag { get; }

        public static Screen Report { get; } = new(Tags.Report);
        public static Screen Gantt { get; } = new(Tags.Gantt);
        public static Screen Network { get; } = new(Tags.Network);

        public bool IsReport => Tag == Tags.Report;
        public bool IsGantt => Tag == Tags.Gantt;
        public bool IsNetwork => Tag == Tags.Network;

        /// <summary>
        /// A null other is never equal. Two Screens are equal exactly when their tags match.
        /// </summary>
        public bool Equals(Screen other) => other is not null && Tag == other.Tag;
        public override bool Equals(object obj) => Equals(obj as Screen);
        /// <summary>
        /// The comparer is ignored, so structural equality is the same tag comparison as Equals.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as Screen);
        /// <summary>
        /// The hash is the tag itself (0, 1 or 2), which keeps it consistent with Equals.
        /// </summary>
        public override int GetHashCode() => Tag;
        public int GetHashCode(IEqualityComparer comp) => Tag;
    }

    /// <summary>How a click on a network node was made: a single click selects its activity, a double click finds it
    /// (and focuses on it), "set as target" makes it the target activity of the analysis.</summary>
    [Serializable]
    public sealed class NodeClickType : IEquatable<NodeClickType>, IStructuralEquatable
    {
        /// <summary>
        /// As with Screen, the tag alone identifies the click type and drives both Equals and
        /// GetHashCode.
        /// </summary>
        public static class Tags
        {
            public const int SingleClick = 0;
            public const int DoubleClick = 1;
            public const int SetAsTarget = 2;
        }

        /// <summary>
        /// Private, so only SingleClick, DoubleClick and SetAsTarget exist, compared by tag.
        /// </summary>
        NodeClickType(int tag) { Tag = tag; }

        public int Tag { get; }

        public static NodeClickType SingleClick { get; } = new(Tags.SingleClick);
        public static NodeClickType DoubleClick { get; } = new(Tags.DoubleClick);
        public static NodeClickType SetAsTarget { get; } = new(Tags.SetAsTarget);

        public bool Equals(NodeClickType other) => other is not null && Tag == other.Tag;
        public override bool Equals(object obj) => Equals(obj as NodeClickType);
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as NodeClickType);
        public override int GetHashCode() => Tag;
        public int GetHashCode(IEqualityComparer comp) => Tag;
    }

    /// <summary>How the Gantt focuses on an activity it goes to: only scroll to its row, or also zoom to its bar.</summary>
    [Serializable]
    public sealed class ActivityFocusBehavior : IEquatable<ActivityFocusBehavior>, IStructuralEquatable
    {
        /// <summary>
        /// The tag alone identifies the behaviour: ScrollToRow is 0 and ZoomToBar is 1.
        /// </summary>
        public static class Tags
        {
            public const int ScrollToRow = 0;
            public const int ZoomToBar = 1;
        }

        ActivityFocusBehavior(int tag) { Tag = tag; }

        public int Tag { get; }

        public static ActivityFocusBehavior ScrollToRow { get; } = new(Tags.ScrollToRow);
        public static ActivityFocusBehavior ZoomToBar { get; } = new(Tags.ZoomToBar);

        public bool Equals(ActivityFocusBehavior other) => other is not null && Tag == other.Tag;
        public override bool Equals(object obj) => Equals(obj as ActivityFocusBehavior);
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as ActivityFocusBehavior);
        public override int GetHashCode() => Tag;
        public int GetHashCode(IEqualityComparer comp) => Tag;
    }

    /// <summary>The command parameter of "select activity" (the view passes it as an object): the activity and whether
    /// the view focuses on it.</summary>
    public sealed class SelectActivityArgs
    {
        /// <summary>
        /// The id may be null. FocusOnActivity starts false and is the only part set after
        /// construction.
        /// </summary>
        public SelectActivityArgs(int? activityId) { ActivityId = activityId; }
        public int? ActivityId { get; }
        public bool FocusOnActivity { get; set; }
    }

    /// <summary>The command parameter of "find activity": the activity and whether the view focuses on it.</summary>
    public sealed class FindActivityArgs
    {
        /// <summary>
        /// Same shape as SelectActivityArgs: a nullable id, plus a settable focus flag that
        /// defaults to false.
        /// </summary>
        public FindActivityArgs(int? activityId) { ActivityId = activityId; }
        public int? ActivityId { get; }
        public bool FocusOnActivity { get; set; }
    }
}
