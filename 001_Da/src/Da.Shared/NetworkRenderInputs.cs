// NetworkRenderInputs and the vertex/edge data it holds, as
// their callers use them (Schedule.cs, Program.cs, Annotations.cs, TimelineDetails.cs).
using System;
using System.Collections.Generic;
using System.Windows;

namespace Da.Shared
{
    /// <summary>How a vertex is drawn; a vertex that only stands in for others is not a target of its own.</summary>
    public enum VertexStyle
    {
        Normal,
        SurrogatedOnly
    }

    /// <summary>
    /// Where a vertex is drawn. It converts to the WPF point the view uses; it is not one itself, so that the analysis
    /// that lays out the network does not need WPF.
    /// </summary>
    public readonly struct NetworkPoint
    {
        public readonly double X;
        public readonly double Y;

        public NetworkPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public static implicit operator Point(NetworkPoint p) => new Point(p.X, p.Y);
    }

    /// <summary>One vertex of the drawn network: where it is, how it is drawn, its label and its colour set.</summary>
    public sealed class VertexData
    {
        public NetworkPoint center;
        public VertexStyle style;
        public string label;
        public int colorSetId;

        public VertexData(NetworkPoint center, VertexStyle style)
        {
            this.center = center;
            this.style = style;
            this.label = "";
        }
    }

    /// <summary>One edge of the drawn network (its fixed geometry).</summary>
    public sealed class EdgeStaticData
    {
    }

    /// <summary>
    /// What the network view draws: the vertices and edges of a schedule's tree, and the colour sets the
    /// vertices use. A vertex's colorSetId is the index of its set among the registered ones.
    /// </summary>
    public sealed class NetworkRenderInputs
    {
        private readonly List<Color[]> colorSets = new List<Color[]>();

        public Guid Id { get; }

        public VertexData[] VertexData { get; }

        public EdgeStaticData[] EdgeStaticData { get; }

        public NetworkRenderInputs(Guid id, VertexData[] vertexData, EdgeStaticData[] edgeStaticData)
        {
            Id = id;
            VertexData = vertexData;
            EdgeStaticData = edgeStaticData;
        }

        public void ClearRegisteredColors() => colorSets.Clear();

        /// <summary>Registers a single colour; returns its colour set id.</summary>
        public int RegisterColor(Color color) => RegisterColorSet(color);

        /// <summary>Registers a gradient of colours (first to last); returns its colour set id.</summary>
        public int RegisterColorSet(params Color[] colors)
        {
            for (int i = 0; i < colorSets.Count; i++)
            {
                if (colorSets[i].AsSpan().SequenceEqual(colors))
                    return i;
            }

            colorSets.Add(colors);
            return colorSets.Count - 1;
        }
    }
}
