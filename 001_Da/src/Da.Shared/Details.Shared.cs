// The shared types of the timeline-node details and the network hover data (Annotations, TimelineDetails):
// as their callers use them (Annotations.cs, the TimelineDetails chunks, Program).
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Da.Shared
{
    /// <summary>The details shown for a selected timeline node; some carry a callout drawn over the network.</summary>
    public interface ITimelineNodeDetails
    {
        FSharpValueOption<GeometryCalloutData> CalloutData { get; }
    }

    /// <summary>The description part of a timeline node's details.</summary>
    public interface ITimelineEventDescription
    {
    }

    /// <summary>The line items (lists of activities or relationships) of a timeline node's details.</summary>
    public interface ITimelineEventLineItems
    {
    }

    /// <summary>Where an element stands in a sectioned list: its section and its index within it.</summary>
    public readonly struct ElementHandle : IEquatable<ElementHandle>, IStructuralEquatable, IComparable<ElementHandle>, IComparable, IStructuralComparable
    {
        public readonly int sectionIdx;
        public readonly int elementIdx;

        public ElementHandle(int sectionIdx, int elementIdx)
        {
            this.sectionIdx = sectionIdx;
            this.elementIdx = elementIdx;
        }

        public bool Equals(ElementHandle other) => sectionIdx == other.sectionIdx && elementIdx == other.elementIdx;
        public override bool Equals(object obj) => obj is ElementHandle other && Equals(other);
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
        public override int GetHashCode() => (sectionIdx * 397) ^ elementIdx;
        public int GetHashCode(IEqualityComparer comp) => GetHashCode();

        public int CompareTo(ElementHandle other)
        {
            int c = sectionIdx.CompareTo(other.sectionIdx);
            return c != 0 ? c : elementIdx.CompareTo(other.elementIdx);
        }
        public int CompareTo(object obj) => CompareTo((ElementHandle)obj);
        public int CompareTo(object obj, IComparer comp) => CompareTo((ElementHandle)obj);
    }

    /// <summary>What a geometry annotation points at in the network: a vertex or an edge.</summary>
    public enum GeometryType
    {
        Node,
        Edge
    }

    /// <summary>The icon shown beside a sub-annotation.</summary>
    public enum GeometrySubannotationIcon
    {
        None,
        Successor,
        Alert
    }

    /// <summary>What a sub-annotation line measures: a contribution (in the callout bar's units).</summary>
    public abstract class GeometrySubannotationMeasurement
    {
        public int Tag { get; }
        internal GeometrySubannotationMeasurement(int tag) => Tag = tag;

        public static GeometrySubannotationMeasurement NewContribution(int item) => new Contribution(item);

        public sealed class Contribution : GeometrySubannotationMeasurement
        {
            public readonly int item;
            internal Contribution(int item) : base(0) => this.item = item;
        }
    }

    /// <summary>One line of a sub-annotation: its text and what it measures.</summary>
    public sealed class GeometrySubannotationItem
    {
        public readonly string text;
        public readonly GeometrySubannotationMeasurement measurement;

        public GeometrySubannotationItem(string text, GeometrySubannotationMeasurement measurement)
        {
            this.text = text;
            this.measurement = measurement;
        }
    }

    /// <summary>A titled block of a callout: code line, name line, icon and its lines.</summary>
    public sealed class GeometrySubannotation
    {
        public readonly string codes;
        public readonly string names;
        public readonly GeometrySubannotationIcon icon;
        public readonly GeometrySubannotationItem[] items;

        public GeometrySubannotation(string codes, string names, GeometrySubannotationIcon icon, GeometrySubannotationItem[] items)
        {
            this.codes = codes;
            this.names = names;
            this.icon = icon;
            this.items = items;
        }
    }

    /// <summary>A callout anchored on a vertex or an edge of the drawn network, at a position.</summary>
    public sealed class GeometryAnnotation
    {
        public readonly int id;
        public readonly GeometryType type;
        public readonly NetworkPoint position;
        public readonly GeometrySubannotation[] subannotations;

        public GeometryAnnotation(int id, GeometryType type, NetworkPoint position, GeometrySubannotation[] subannotations)
        {
            this.id = id;
            this.type = type;
            this.position = position;
            this.subannotations = subannotations;
        }

        /// <summary>For the callers that work in WPF points (the lag callout).</summary>
        public GeometryAnnotation(int id, GeometryType type, System.Windows.Point position, GeometrySubannotation[] subannotations)
            : this(id, type, new NetworkPoint(position.X, position.Y), subannotations)
        {
        }
    }

    /// <summary>The callouts of a timeline node drawn over one rendering of the network.</summary>
    public sealed class GeometryCalloutData
    {
        public readonly Guid renderingId;
        public readonly Guid annotationSetId;
        public readonly int calloutId;
        public readonly double calloutBarScalar;
        public readonly GeometryAnnotation[] annotations;

        public GeometryCalloutData(Guid renderingId, Guid annotationSetId, int calloutId, double calloutBarScalar, GeometryAnnotation[] annotations)
        {
            this.renderingId = renderingId;
            this.annotationSetId = annotationSetId;
            this.calloutId = calloutId;
            this.calloutBarScalar = calloutBarScalar;
            this.annotations = annotations;
        }

        public bool Equals(object obj, IEqualityComparer comp) => ReferenceEquals(this, obj);
        public int GetHashCode(IEqualityComparer comp) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
    }

    public static class GeometryCalloutDataModule
    {
        /// <summary>No callout: no rendering, no annotations.</summary>
        public static GeometryCalloutData empty { get; } = new GeometryCalloutData(Guid.Empty, Guid.Empty, -1, 1.0, Array.Empty<GeometryAnnotation>());
    }

    /// <summary>A page of an annotation set (the callouts shown together).</summary>
    public sealed partial class AnnotationPage
    {
    }

    /// <summary>What colours the network's vertices.</summary>
    public sealed partial class ColorsMode
    {
        public static partial class Tags
        {
            public const int Wbs = 0;
            public const int Calendar = 1;
            public const int Constraint = 2;
            public const int StartDate = 3;
            public const int FinishDate = 4;
        }

        public int Tag { get; }
        private ColorsMode(int tag) => Tag = tag;

        public static ColorsMode Wbs { get; } = new ColorsMode(Tags.Wbs);
        public static ColorsMode Calendar { get; } = new ColorsMode(Tags.Calendar);
        public static ColorsMode Constraint { get; } = new ColorsMode(Tags.Constraint);
        public static ColorsMode StartDate { get; } = new ColorsMode(Tags.StartDate);
        public static ColorsMode FinishDate { get; } = new ColorsMode(Tags.FinishDate);

        public bool Equals(object obj, IEqualityComparer comp) => obj is ColorsMode other && other.Tag == Tag;
        public int GetHashCode(IEqualityComparer comp) => Tag;
    }

    /// <summary>What the network's vertices are labelled with.</summary>
    public sealed partial class LabelsMode
    {
        public static partial class Tags
        {
            public const int CodeOnly = 0;
            public const int CodeAndName = 1;
        }

        public int Tag { get; }
        private LabelsMode(int tag) => Tag = tag;

        public static LabelsMode CodeOnly { get; } = new LabelsMode(Tags.CodeOnly);
        public static LabelsMode CodeAndName { get; } = new LabelsMode(Tags.CodeAndName);

        public bool Equals(object obj, IEqualityComparer comp) => obj is LabelsMode other && other.Tag == Tag;
        public int GetHashCode(IEqualityComparer comp) => Tag;
    }

    /// <summary>How a vertex glows in the hover overlay.</summary>
    public enum OverlayNodeGlowStyle
    {
        None,
        Critical
    }

    /// <summary>How the edge to a vertex's predecessor is drawn in the hover overlay.</summary>
    public enum OverlayEdgeStyle
    {
        None,
        Normal,
        Critical
    }

    /// <summary>A vertex and the edge that leads to it (none for the WBS root).</summary>
    public readonly struct VertexEdgeIdPair
    {
        public readonly int vertexId;
        public readonly int? edgeId;

        public VertexEdgeIdPair(int vertexId, int? edgeId)
        {
            this.vertexId = vertexId;
            this.edgeId = edgeId;
        }
    }

    /// <summary>What the hover overlay shows for one activity.</summary>
    public sealed class ActivityViewModel
    {
        public readonly FSharpValueOption<int> id;
        public readonly string code;
        public readonly string name;
        public readonly Color color;
        public readonly string wbsCode;
        public readonly string wbsName;
        public readonly string calendarName;
        public readonly string constraintLabel;
        public readonly DateTime start;
        public readonly DateTime finish;
        public readonly bool showActualStart;
        public readonly bool showActualFinish;
        public readonly int totalFloat;
        public readonly int remainingDuration;
        public readonly OverlayNodeGlowStyle glowStyle;
        public readonly OverlayEdgeStyle predEdgeStyle;
        public readonly bool isFound;

        public ActivityViewModel(FSharpValueOption<int> id, string code, string name, Color color, string wbsCode, string wbsName, string calendarName, string constraintLabel, DateTime start, DateTime finish, bool showActualStart, bool showActualFinish, int totalFloat, int remainingDuration, OverlayNodeGlowStyle glowStyle, OverlayEdgeStyle predEdgeStyle, bool isFound)
        {
            this.id = id;
            this.code = code;
            this.name = name;
            this.color = color;
            this.wbsCode = wbsCode;
            this.wbsName = wbsName;
            this.calendarName = calendarName;
            this.constraintLabel = constraintLabel;
            this.start = start;
            this.finish = finish;
            this.showActualStart = showActualStart;
            this.showActualFinish = showActualFinish;
            this.totalFloat = totalFloat;
            this.remainingDuration = remainingDuration;
            this.glowStyle = glowStyle;
            this.predEdgeStyle = predEdgeStyle;
            this.isFound = isFound;
        }
    }

    /// <summary>The activities of a chain vertex, first to last.</summary>
    public sealed class ActivityChainViewModel
    {
        public readonly ActivityViewModel[] activities;
        public ActivityChainViewModel(ActivityViewModel[] activities) => this.activities = activities;
    }

    /// <summary>What the hover overlay shows for a vertex: one activity or a chain of them.</summary>
    public abstract class VertexViewModel
    {
        public int Tag { get; }
        internal VertexViewModel(int tag) => Tag = tag;

        public static VertexViewModel NewActivityViewModel(ActivityViewModel item) => new ActivityViewModelCase(item);
        public static VertexViewModel NewActivityChainViewModel(ActivityChainViewModel item) => new ActivityChainViewModelCase(item);

        public sealed class ActivityViewModelCase : VertexViewModel
        {
            public readonly ActivityViewModel item;
            internal ActivityViewModelCase(ActivityViewModel item) : base(0) => this.item = item;
        }

        public sealed class ActivityChainViewModelCase : VertexViewModel
        {
            public readonly ActivityChainViewModel item;
            internal ActivityChainViewModelCase(ActivityChainViewModel item) : base(1) => this.item = item;
        }
    }

    /// <summary>What the network shows when a vertex is hovered: its view model and the edges to its neighbours.</summary>
    public sealed class VertexHoverData
    {
        public readonly VertexViewModel viewModel;
        public readonly VertexEdgeIdPair[] predecessorIdPairs;
        public readonly VertexEdgeIdPair[] successorIdPairs;

        public VertexHoverData(VertexViewModel viewModel, VertexEdgeIdPair[] predecessorIdPairs, VertexEdgeIdPair[] successorIdPairs)
        {
            this.viewModel = viewModel;
            this.predecessorIdPairs = predecessorIdPairs;
            this.successorIdPairs = successorIdPairs;
        }
    }

    /// <summary>Answers the network's hover queries.</summary>
    public interface IVertexHoverDataLookup
    {
        VertexHoverData Query(int vertexId);
    }

    /// <summary>What a structure-changes line shows: an activity or a relationship, added or removed.</summary>
    public enum StructureChangesLineItemType
    {
        Activity,
        Relationship
    }

    /// <summary>How a calendar-diff label is shown.</summary>
    public enum CalendarDiffShiftLabelType
    {
        SecondaryText,
        Added,
        Removed,
        Unchanged
    }

    /// <summary>One label of a calendar-diff line: a shift (or a note) and how it is shown.</summary>
    public sealed class CalendarDiffShiftLabel
    {
        public readonly CalendarDiffShiftLabelType type;
        public readonly string text;

        public CalendarDiffShiftLabel(CalendarDiffShiftLabelType type, string text)
        {
            this.type = type;
            this.text = text;
        }
    }
}

namespace Da.Shared
{
    /// <summary>The impacts of one cause on the project finish; the details rank causes by their total.</summary>
    public sealed class Impacts
    {
        public readonly double TotalImpact;
        public Impacts(double totalImpact) => TotalImpact = totalImpact;
    }
}
