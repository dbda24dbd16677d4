// The Program module: the restyling of the drawn network for a structure change batch.
using System.Collections.Generic;

namespace Da
{
    public static partial class Program
    {
        /// Restyles the drawn network for a structure change batch (StructureChangeApplier, Da/Program_Functions.cs):
        /// the edges of the relationships the batch adds are shown and those of the relationships it removes are hidden
        /// (a tree edge and a non-tree edge index the same edge arrays, as in TimelineDetails.getLagCalloutData); the
        /// vertices of the activities it adds are drawn in full and those of the activities it removes as surrogates only.
        /// Relationships and activities that are not drawn (no geometry, or collapsed into a node) are left alone.
        internal static void applyStructureChangeStyles(Da.Shared.VertexData[] vertices, Da.Shared.EdgeStyle[] edgeStyles, bool[] edgeVisibility,
            Dictionary<int, Trees.ActivityGeometry> actGeoLookup, Dictionary<int, Trees.RelationshipGeometry> relGeoLookup,
            ScheduleStructure.StructureChangeBatch batch)
        {
            void setRelationship(int relId, bool isAdded)
            {
                // Relationships without geometry are not drawn, so they are skipped.
                if (!relGeoLookup.TryGetValue(relId, out var geometry))
                    return;
                int edge;
                // Only tree and non-tree edges own an edge index. Any other geometry leaves both
                // edge arrays untouched.
                if (geometry is Trees.RelationshipGeometry.TreeEdge tree)
                    edge = tree._treeEdgeId;
                else if (geometry is Trees.RelationshipGeometry.NonTreeEdge nonTree)
                    edge = nonTree._nonTreeEdgeId;
                else
                    return;
                edgeVisibility[edge] = isAdded;
                // The style is reset to Normal whether the edge is shown or hidden, so any earlier
                // styling is cleared and visibility alone carries the change.
                edgeStyles[edge] = Da.Shared.EdgeStyle.Normal;
            }

            void setFragnet(ScheduleStructure.Fragnet fragnet, bool isAdded)
            {
                // Activities missing from actGeoLookup keep their current vertex style.
                foreach (var actId in fragnet.activities)
                    if (actGeoLookup.TryGetValue(actId, out var geometry))
                        vertices[geometry.box].style = isAdded ? Da.Shared.VertexStyle.Normal : Da.Shared.VertexStyle.SurrogatedOnly;
                foreach (var relId in fragnet.internalRelationships)
                    setRelationship(relId, isAdded);
                foreach (var relId in fragnet.externalPredRelationships)
                    setRelationship(relId, isAdded);
                foreach (var relId in fragnet.externalSuccRelationships)
                    setRelationship(relId, isAdded);
            }

            // Removals run before additions. An id that one batch both removes and adds therefore
            // ends up shown and Normal, because the later write wins.
            foreach (var fragnet in batch.removedFragnets)
                setFragnet(fragnet, false);
            foreach (var relId in batch.removedSingleRelationships)
                setRelationship(relId, false);
            foreach (var fragnet in batch.addedFragnets)
                setFragnet(fragnet, true);
            foreach (var relId in batch.addedSingleRelationships)
                setRelationship(relId, true);
        }
    }
}
