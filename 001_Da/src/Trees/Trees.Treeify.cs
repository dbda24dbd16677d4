// Trees.treeify (treeify): the schedule's network as the tree the network view draws, for its caller
// (DelayCalculation.analyzeStructureOfDataset), over the Trees types.
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using Da;

public static partial class Trees
{
	/**
	Treeify the active network (the activities whose gatesOut and the relationships whose gatesIn are set), given
	its activities in topological order.
	- Simple chains: an activity continues its predecessor's chain when its only active predecessor relationship
	  comes from an activity whose only active successor relationship it is (level of effort and WBS summary
	  activities stand alone). A chain of one activity is an Activity node, a longer one a SimpleChain node.
	- The tree grows from the Root (the finish side) towards the predecessors: a node's parent is the node of one
	  of its last activity's successors, the one whose relationships have the greatest relsMeasure; a node
	  without successors hangs from the Root.
	- Edges: the tree edges are a node's twrChildEdges, the other relationships between nodes its
	  calculationChildEdges (held by the successor's node). Drawn edges are numbered tree edges first, then the
	  others; the edges from the Root are not drawn (-1). A relationship inside a chain is Collapsed in its node.
	*/
	public static TreeifiedSchedule treeify(
		FSharpFunc<IReadOnlyList<Types.UnifiedRel>, int> relsMeasure,
		int[] order,
		TypedIndexArray<bool> gatesOut,
		TypedIndexArray<bool> gatesIn,
		TypedIndexArray<Drarotro.ActivityType> typeOfActivity,
		Types.UnifiedNetwork network)
	{
		// Activity ids and relationship ids index these raw arrays directly. Every id in the
		// network must therefore be below the length of its array.
		var actIsActive = gatesOut.rawArrayUnsafe;
		var relIsActive = gatesIn.rawArrayUnsafe;

		// A relationship counts only when it and both of its ends are active. Deactivating an
		// activity therefore removes all its relationships from the tree.
		bool isActiveRel(Types.UnifiedRel rel) =>
			relIsActive[rel.id] && actIsActive[rel.predActId] && actIsActive[rel.succActId];

		List<Types.UnifiedRel> activeSuccessors(int actId)
		{
			var rels = new List<Types.UnifiedRel>();
			foreach (var rel in Helpers.GlobalNetwork.getSuccessors(network, actId))
				if (isActiveRel(rel))
					rels.Add(rel);
			return rels;
		}

		List<Types.UnifiedRel> activePredecessors(int actId)
		{
			var rels = new List<Types.UnifiedRel>();
			foreach (var rel in Helpers.GlobalNetwork.getPredecessors(network, actId))
				if (isActiveRel(rel))
					rels.Add(rel);
			return rels;
		}

		bool isChainable(int actId)
		{
			var type = typeOfActivity.rawArrayUnsafe[actId];
			// Level of effort and WBS summary activities never join a chain, either as the new
			// link or as the link before it.
			return type != Drarotro.ActivityType.LevelOfEffort && type != Drarotro.ActivityType.WBSSummary;
		}

		// The simple chains, in the order of their first activity.
		var chains = new List<List<ChainLink>>();
		var chainOfAct = new Dictionary<int, int>();
		foreach (var actId in order)
		{
			if (!actIsActive[actId])
				continue;

			var preds = activePredecessors(actId);
			if (preds.Count == 1)
			{
				var predActId = preds[0].predActId;
				// The predecessor must have exactly one active successor, so chains never fork. An
				// activity with two active successors always ends its chain.
				if (isChainable(actId) && isChainable(predActId) && activeSuccessors(predActId).Count == 1)
				{
					// This lookup relies on the topological order: the predecessor has already
					// been given a chain. Any other order can throw KeyNotFoundException here.
					var chainIdx = chainOfAct[predActId];
					chains[chainIdx].Add(new ChainLink(actId, FSharpValueOption<int>.NewValueSome(preds[0].id)));
					chainOfAct[actId] = chainIdx;
					continue;
				}
			}

			chainOfAct[actId] = chains.Count;
			chains.Add(new List<ChainLink> { new ChainLink(actId, FSharpValueOption<int>.ValueNone) });
		}

		// Node 0 is the Root; the chains follow in reverse order, so a parent (a successor) comes before its children.
		var nodes = new TreeNode[chains.Count + 1];
		nodes[0] = new TreeNode(0, NodeType.Root, new List<TreeEdge>(), new List<TreeEdge>());
		// Example: with 3 chains, chain 0 becomes node 3 and chain 2 becomes node 1. Node 0 stays
		// the Root.
		int nodeOfChain(int chainIdx) => chains.Count - chainIdx;
		for (var chainIdx = 0; chainIdx < chains.Count; chainIdx++)
		{
			var links = chains[chainIdx];
			NodeType type = links.Count == 1 ? new NodeType.Activity(links[0].activityId) : new NodeType.SimpleChain(links.ToArray());
			var node = nodeOfChain(chainIdx);
			nodes[node] = new TreeNode(node, type, new List<TreeEdge>(), new List<TreeEdge>());
		}

		var geometry = new Dictionary<int, RelationshipGeometry>();
		var treeRelIds = new HashSet<int>();
		var edgeCount = 0;

		// Tree edges, parents first.
		for (var node = 1; node < nodes.Length; node++)
		{
			// This is the inverse of nodeOfChain: node n holds chain chains.Count - n.
			var links = chains[chains.Count - node];
			var lastActId = links[links.Count - 1].activityId;

			var relsByParent = new Dictionary<int, List<Types.UnifiedRel>>();
			var parents = new List<int>();
			foreach (var rel in activeSuccessors(lastActId))
			{
				var parent = nodeOfChain(chainOfAct[rel.succActId]);
				if (!relsByParent.TryGetValue(parent, out var rels))
				{
					rels = new List<Types.UnifiedRel>();
					relsByParent[parent] = rels;
					parents.Add(parent);
				}

				rels.Add(rel);
			}

			if (parents.Count == 0)
			{
				// An edge from the Root carries -1 for both its relationship and its index. It
				// consumes no edge index and gets no geometry entry.
				nodes[0].twrChildEdges.Add(new TreeEdge(nodes[0], nodes[node], -1, -1));
				continue;
			}

			// The strict greater-than keeps the earlier parent on a tie, in the order
			// getSuccessors lists the relationships.
			var bestParent = parents[0];
			var bestMeasure = relsMeasure.Invoke(relsByParent[bestParent]);
			for (var i = 1; i < parents.Count; i++)
			{
				var measure = relsMeasure.Invoke(relsByParent[parents[i]]);
				if (measure > bestMeasure)
				{
					bestParent = parents[i];
					bestMeasure = measure;
				}
			}

			// Only the first relationship to the chosen parent becomes the tree edge. The rest of
			// that group are numbered as non-tree edges in the next pass.
			var treeRel = relsByParent[bestParent][0];
			var edgeIdx = edgeCount++;
			nodes[bestParent].twrChildEdges.Add(new TreeEdge(nodes[bestParent], nodes[node], treeRel.id, edgeIdx));
			geometry[treeRel.id] = new RelationshipGeometry.TreeEdge(edgeIdx);
			treeRelIds.Add(treeRel.id);
		}

		// The other active relationships: inside a chain, or drawn as non-tree edges.
		foreach (var actId in order)
		{
			if (!actIsActive[actId])
				continue;

			var childNode = nodeOfChain(chainOfAct[actId]);
			foreach (var rel in activeSuccessors(actId))
			{
				// Tree relationships already have an index and a geometry entry. Taking them again
				// would give them a second edge.
				if (treeRelIds.Contains(rel.id))
					continue;

				var parentNode = nodeOfChain(chainOfAct[rel.succActId]);
				// Both ends in the same node means the relationship links two activities of one
				// chain.
				if (parentNode == childNode)
				{
					geometry[rel.id] = new RelationshipGeometry.Collapsed(childNode);
					continue;
				}

				var edgeIdx = edgeCount++;
				nodes[parentNode].calculationChildEdges.Add(new TreeEdge(nodes[parentNode], nodes[childNode], rel.id, edgeIdx));
				geometry[rel.id] = new RelationshipGeometry.NonTreeEdge(edgeIdx);
			}
		}

		return new TreeifiedSchedule(new TypedIndexArray<TreeNode>(nodes), geometry);
	}
}
