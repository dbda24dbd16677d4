// WbsTrees: the module of WBS tree helpers, for its callers
// (DelayCalculation's structure analysis).
using Microsoft.FSharp.Core;
using Da;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class WbsTrees
{
	/** The deepest WBS node that is an ancestor of (or is) both nodes: climb from the deeper node to the
	other's depth, then climb both together until they meet. */
	public static Types.UnifiedWbsNode getDeepestCommonAncestor(Types.UnifiedWbsNode node1, Types.UnifiedWbsNode node2)
	{
		var a = node1;
		var b = node2;
		while (a.depth > b.depth)
			a = a.parent.Value;
		while (b.depth > a.depth)
			b = b.parent.Value;
		while (a.id != b.id)
		{
			a = a.parent.Value;
			b = b.parent.Value;
		}

		return a;
	}
}
