// WbsTrees.WbsNodeView: the view of a WBS node the program's WBS tree and the network's WBS colours show. Missing from
// the first commit; written from its users (Annotations.ScheduleElementViews, the program's WBS bindings).
using System;
using Microsoft.FSharp.Collections;
using Da;

public static partial class WbsTrees
{
    /// A WBS node as the views show it: the node, its code, whether it is expanded in the tree, its children's views and
    /// its depth.
    [Serializable]
    public sealed class WbsNodeView
    {
        public readonly Types.UnifiedWbsNode node;
        public readonly string code;
        public readonly bool isExpanded;
        public readonly FSharpList<WbsNodeView> children;

        public WbsNodeView(Types.UnifiedWbsNode node, string code, bool isExpanded, FSharpList<WbsNodeView> children)
        {
            this.node = node;
            this.code = code;
            this.isExpanded = isExpanded;
            this.children = children;
        }

        public int id => node.id;
        public int depth => node.depth;
    }
}
