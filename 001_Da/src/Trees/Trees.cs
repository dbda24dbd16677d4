// Trees: the module that turns a schedule's network into the tree the network view draws.
// Its types are those its callers use (Schedule.cs,
// Program*.cs, Annotations.cs, TimelineDetails*.cs, DelayCalculation*.cs). Its functions
// (treeify, ...) come with the DelayCalculation pipeline.
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class Trees
{
	/** One activity of a simple chain, with the relationship that leads into it (none for the first). */
	[System.Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class ChainLink
	{
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public int activityId { get; }

		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public FSharpValueOption<int> relationshipId { get; }

		public ChainLink(int activityId, FSharpValueOption<int> relationshipId)
		{
			this.activityId = activityId;
			this.relationshipId = relationshipId;
		}
	}

	/** What a tree node stands for. */
	[System.Serializable]
	[CompilationMapping(SourceConstructFlags.SumType)]
	public abstract class NodeType
	{
		/// <summary>
		/// These numbers must match the UnionCase indexes on the getters and the tags each case
		/// class passes to the base constructor. The Is* properties compare against them.
		/// </summary>
		public static class Tags
		{
			public const int Activity = 0;
			public const int SimpleChain = 1;
			public const int PrLogicNode = 2;
			public const int StatusNode = 3;
			public const int Root = 4;
		}

		internal NodeType(int tag)
		{
			Tag = tag;
		}

		public int Tag { get; }

		/// <summary>
		/// PrLogicNode, StatusNode and Root are single shared instances. treeify gives node 0 the
		/// Root instance.
		/// </summary>
		public static NodeType PrLogicNode
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 2)]
			get;
		} = new _PrLogicNode();

		public bool IsPrLogicNode => Tag == Tags.PrLogicNode;

		public static NodeType StatusNode
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 3)]
			get;
		} = new _StatusNode();

		public bool IsStatusNode => Tag == Tags.StatusNode;

		public static NodeType Root
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 4)]
			get;
		} = new _Root();

		[System.Serializable]
		public class Activity : NodeType
		{
			/// <summary>
			/// item is the activity id of a chain that holds only this activity.
			/// </summary>
			internal Activity(int item) : base(Tags.Activity)
			{
				this.item = item;
			}

			[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
			internal readonly int item;
		}

		[System.Serializable]
		public class SimpleChain : NodeType
		{
			/// <summary>
			/// item holds the chain's links in order. The first link's relationshipId is ValueNone,
			/// and each later link names the relationship coming from the link before it.
			/// </summary>
			internal SimpleChain(ChainLink[] item) : base(Tags.SimpleChain)
			{
				this.item = item;
			}

			[CompilationMapping(SourceConstructFlags.Field, 1, 0)]
			internal readonly ChainLink[] item;
		}

		[System.Serializable]
		internal class _PrLogicNode : NodeType
		{
			internal _PrLogicNode() : base(Tags.PrLogicNode) { }
		}

		[System.Serializable]
		internal class _StatusNode : NodeType
		{
			internal _StatusNode() : base(Tags.StatusNode) { }
		}

		[System.Serializable]
		internal class _Root : NodeType
		{
			internal _Root() : base(Tags.Root) { }
		}
	}

	/** An edge of the tree, from a parent node to one of its children. */
	[System.Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class TreeEdge
	{
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public TreeNode parentNode { get; }

		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public TreeNode childNode { get; }

		/** -1 when the edge stands for no relationship. */
		[CompilationMapping(SourceConstructFlags.Field, 2)]
		public int relationshipId { get; }

		/** -1 when the parent has no edge of its own (it is the root). */
		[CompilationMapping(SourceConstructFlags.Field, 3)]
		public int parentEdgeIdx { get; }

		public TreeEdge(TreeNode parentNode, TreeNode childNode, int relationshipId, int parentEdgeIdx)
		{
			this.parentNode = parentNode;
			this.childNode = childNode;
			this.relationshipId = relationshipId;
			this.parentEdgeIdx = parentEdgeIdx;
		}
	}

	/** A node of the tree; `node` is its id, the index of its vertex. */
	[System.Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class TreeNode
	{
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public int node { get; }

		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public NodeType nodeType { get; }

		/// <summary>
		/// Both lists are filled after the node is built. treeify adds each tree edge to the
		/// parent's twrChildEdges and every other relationship between nodes to the successor
		/// node's calculationChildEdges.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 2)]
		public List<TreeEdge> twrChildEdges { get; }

		[CompilationMapping(SourceConstructFlags.Field, 3)]
		public List<TreeEdge> calculationChildEdges { get; }

		public TreeNode(int node, NodeType nodeType, List<TreeEdge> twrChildEdges, List<TreeEdge> calculationChildEdges)
		{
			this.node = node;
			this.nodeType = nodeType;
			this.twrChildEdges = twrChildEdges;
			this.calculationChildEdges = calculationChildEdges;
		}
	}

	/** Where an activity is drawn: the vertex (box) that shows it. */
	[System.Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class ActivityGeometry
	{
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public int box { get; }

		public ActivityGeometry(int box)
		{
			this.box = box;
		}
	}

	/** Where a relationship is drawn: a tree edge, a non-tree edge, or inside a collapsed node. */
	[System.Serializable]
	[CompilationMapping(SourceConstructFlags.SumType)]
	public abstract class RelationshipGeometry
	{
		/// <summary>
		/// The subclasses pass literal tags: TreeEdge 0, NonTreeEdge 1, Collapsed 2.
		/// </summary>
		internal RelationshipGeometry(int tag)
		{
			Tag = tag;
		}

		public int Tag { get; }

		[System.Serializable]
		public class TreeEdge : RelationshipGeometry
		{
			internal TreeEdge(int treeEdgeId) : base(0)
			{
				_treeEdgeId = treeEdgeId;
			}

			/// <summary>
			/// Tree and non-tree edges draw from one counter in treeify, so an index is unique
			/// across both kinds. Tree edges take the lower numbers.
			/// </summary>
			[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
			internal readonly int _treeEdgeId;
		}

		[System.Serializable]
		public class NonTreeEdge : RelationshipGeometry
		{
			internal NonTreeEdge(int nonTreeEdgeId) : base(1)
			{
				_nonTreeEdgeId = nonTreeEdgeId;
			}

			[CompilationMapping(SourceConstructFlags.Field, 1, 0)]
			internal readonly int _nonTreeEdgeId;
		}

		[System.Serializable]
		public class Collapsed : RelationshipGeometry
		{
			internal Collapsed(int nodeId) : base(2)
			{
				_nodeId = nodeId;
			}

			/// <summary>
			/// _nodeId is the node whose chain contains the relationship.
			/// </summary>
			[CompilationMapping(SourceConstructFlags.Field, 2, 0)]
			internal readonly int _nodeId;
		}
	}

	/** A schedule's network as a tree: its nodes by node id, and where each relationship is drawn. */
	[System.Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class TreeifiedSchedule : IStructuralEquatable
	{
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public UtilFs.Collections.TypedIndexArray<TreeNode> nodes { get; }

		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public Dictionary<int, RelationshipGeometry> relationshipGeometries { get; }

		public TreeifiedSchedule(UtilFs.Collections.TypedIndexArray<TreeNode> nodes, Dictionary<int, RelationshipGeometry> relationshipGeometries)
		{
			this.nodes = nodes;
			this.relationshipGeometries = relationshipGeometries;
		}

		/// <summary>
		/// The fold starts at 0, takes relationshipGeometries first and then nodes. Values equal
		/// under a comparer must hash alike under that same comparer.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp)
		{
			var hash = 0;
			hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, relationshipGeometries));
			hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, nodes));
			return hash;
		}

		public override int GetHashCode() =>
			GetHashCode(LanguagePrimitives.GenericEqualityComparer);

		public bool Equals(TreeifiedSchedule obj, IEqualityComparer comp) =>
			obj is not null
			&& GenericEqualityWithComparerIntrinsic(comp, nodes, obj.nodes)
			&& GenericEqualityWithComparerIntrinsic(comp, relationshipGeometries, obj.relationshipGeometries);

		public bool Equals(object obj, IEqualityComparer comp) =>
			obj is TreeifiedSchedule other && Equals(other, comp);

		/// <summary>
		/// Equals(object) uses the ER comparer, while GetHashCode() uses GenericEqualityComparer.
		/// </summary>
		public override bool Equals(object obj) =>
			obj is TreeifiedSchedule other && Equals(other, LanguagePrimitives.GenericEqualityERComparer);
	}

	/// <summary>
	/// The arithmetic is unchecked, so overflow wraps without an exception. Example: CombineHash(0,
	/// 5) = -1640531527 + 5 = -1640531522. CombineHash(4, 0) adds (4 &lt;&lt; 6) + (4 &gt;&gt; 2) =
	/// 257, which gives -1640531270.
	/// </summary>
	private static int CombineHash(int accumulated, int hash) =>
		-1640531527 + (hash + ((accumulated << 6) + (accumulated >> 2)));
}
