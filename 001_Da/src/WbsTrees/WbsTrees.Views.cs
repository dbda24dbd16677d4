// WbsTrees.WbsNodeView: the view of a WBS node the program's WBS tree and the network's WBS colours show, as its
// users read it (Annotations.ScheduleElementViews, the program's WBS bindings).
using System;
using Microsoft.FSharp.Collections;
using Da;

public static partial class WbsTrees
{
    /// A WBS node as the views show it: the unified node's id and depth, its name, its colour and the id of the ancestor
    /// whose colour it shows (Annotations' WBS colours read them).
    [Serializable]
    public sealed class WbsNode
    {
        public readonly int id;
        public readonly int depth;
        public readonly string name;
        public readonly Da.Shared.Color color;
        public readonly int colorAncestorId;

        public WbsNode(int id, int depth, string name, Da.Shared.Color color, int colorAncestorId)
        {
            this.id = id;
            this.depth = depth;
            this.name = name;
            this.color = color;
            this.colorAncestorId = colorAncestorId;
        }
    }

    /// A WBS node as the views show it: the node, its code, whether it is expanded in the tree, its children's views and
    /// its depth.
    [Serializable]
    public sealed class WbsNodeView
    {
        public readonly WbsNode node;
        public readonly string code;
        public readonly bool isExpanded;
        public readonly FSharpList<WbsNodeView> children;

        public WbsNodeView(WbsNode node, string code, bool isExpanded, FSharpList<WbsNodeView> children)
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
