/*
 * Exposes a static Program facade for the Elmish.WPF UI layer. Most members are expression-bodied
 * properties that re-read the same-named member of h.u.Program on every access, so they keep no
 * state of their own. The two timeline helpers take the currently selected timeline node, if there
 * is one, and map it through a lookup object built from a list box controller and a dataset model.
 * wbsNodeBindings builds the binding list that the view uses for each WBS tree node. Its Children
 * binding reuses that same list, so nodes nested at any depth get identical bindings.
 */
using System;
using Da.Shared;
using Elmish.WPF;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Elmish.WPF.Binding;
using SuperListBoxController = Controls.SuperListBoxController;
using WbsNodeView = WbsTrees.WbsNodeView;
using WbsNodeViewModel = WbsTrees.WbsNodeViewModel;

namespace Da;

public static partial class Program
{
    /// <summary>
    /// Forwards to h.u.Program on every read, and nothing is cached here.
    /// </summary>
    public static ElementHandle emptyHandle => h.u.Program.emptyHandle;

    public static LabelsMode[] labelModes => h.u.Program.labelModes;

    public static ColorsMode[] colorModes => h.u.Program.colorModes;

    public static TimelinePartitionScheme[] partitionSchemes => h.u.Program.partitionSchemes;

    /// <summary>
    /// When timelineState.selectedNode is ValueNone the result is ValueNone. Otherwise the selected
    /// pointer is passed to TimelineNodeLookup, which is constructed on every call even when no
    /// node is selected.
    /// </summary>
    public static FSharpValueOption<TimelineNode[]> getTwoPrevNodes<a>(SuperListBoxController listBox, Annotations.DatasetModel<a> datasetModel)
    {
        return ValueOption.Map<TimelineNodePtr,TimelineNode[]>(new TimelineNodeLookup<a>(listBox, datasetModel), datasetModel.timelineState.selectedNode);
    }

    /// <summary>
    /// Same shape as getTwoPrevNodes, but the selected pointer is mapped through
    /// TimelineNodeLookupAlt instead.
    /// </summary>
    public static FSharpValueOption<TimelineNode[]> getTwoNextNodes<a>(SuperListBoxController listBox, Annotations.DatasetModel<a> datasetModel)
    {
        return ValueOption.Map<TimelineNodePtr,TimelineNode[]>(new TimelineNodeLookupAlt<a>(listBox, datasetModel), datasetModel.timelineState.selectedNode);
    }

    /// <summary>
    /// The string given to each Invoke is the binding name the view refers to, so renaming one
    /// breaks the matching view binding.
    /// </summary>
    public static FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>> wbsNodeBindings<a>()
    {
        return FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>>.Cons(
            oneWay<Tuple<a, WbsNodeView>,string,Msg>(WbsNodeFilter<a>.Instance).Invoke("Code"),
            FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>>.Cons(
                twoWay<Tuple<a, WbsNodeView>,bool,Msg>(WbsNodeIsExpanded<a>.Instance, SetWbsNodeExpansion<a>.Instance, null).Invoke("IsExpanded"),
                FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>>.Cons(
                    cmd<Tuple<a, WbsNodeView>,Msg>(ToggleWbsNodeExpansion<a>.Instance, null).Invoke("ToggleExpansionCommand"),
                    FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>>.Cons(
                        oneWay<Tuple<a, WbsNodeView>,WbsNodeViewModel,Msg>(WbsNodeViewModelOf<a>.Instance).Invoke("VM"),
                        FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>>.Cons(
                            subModelSeq<Tuple<a, WbsNodeView>,FSharpList<WbsNodeView>,WbsNodeView,Tuple<a, WbsNodeView>,int,Msg,Msg>(WbsNodeChildren<a>.Instance, PairWithWbsNode<a>.Instance, WbsNodeId<a>.Instance, IndexedMsg.Instance, WbsNodeBindings<a>.Instance).Invoke("Children"),
                            FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>>.Cons(
                                oneWay<Tuple<a, WbsNodeView>,int,Msg>(WbsNodeGlobalFocusIndex<a>.Instance).Invoke("Depth"),
                                FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>>.Empty))))));
    }

    /// <summary>
    /// Each RevisionKey array property has a string label property with the same prefix, and each
    /// public pair has an internal Local counterpart. All of them forward to h.u.Program on every
    /// read.
    /// </summary>
    public static RevisionKey[] networkRevisedKeys => h.u.Program.networkRevisedKeys;
    public static string[] networkRevisedKeyLabels => h.u.Program.networkRevisedKeyLabels;
    internal static RevisionKey[] networkRevisedKeysLocal => h.u.Program.networkRevisedKeysLocal;
    internal static string[] networkRevisedKeyLabelsLocal => h.u.Program.networkRevisedKeyLabelsLocal;
    public static RevisionKey[] calendarDefinitionRevisedKeys => h.u.Program.calendarDefinitionRevisedKeys;
    public static string[] calendarDefinitionRevisedKeyLabels => h.u.Program.calendarDefinitionRevisedKeyLabels;
    internal static RevisionKey[] calendarDefinitionRevisedKeysLocal => h.u.Program.calendarDefinitionRevisedKeysLocal;
    internal static string[] calendarDefinitionRevisedKeyLabelsLocal => h.u.Program.calendarDefinitionRevisedKeyLabelsLocal;
    public static RevisionKey[] forecastDurationChangedKeys => h.u.Program.forecastDurationChangedKeys;
    public static string[] forecastDurationChangedKeyLabels => h.u.Program.forecastDurationChangedKeyLabels;
    internal static RevisionKey[] forecastDurationChangedKeysLocal => h.u.Program.forecastDurationChangedKeysLocal;
    internal static string[] forecastDurationChangedKeyLabelsLocal => h.u.Program.forecastDurationChangedKeyLabelsLocal;
    public static RevisionKey[] activityBeforeAfterFloatKeys => h.u.Program.activityBeforeAfterFloatKeys;
    public static string[] activityBeforeAfterFloatLabels => h.u.Program.activityBeforeAfterFloatLabels;
    internal static RevisionKey[] activityBeforeAfterFloatKeysLocal => h.u.Program.activityBeforeAfterFloatKeysLocal;
    internal static string[] activityBeforeAfterFloatLabelsLocal => h.u.Program.activityBeforeAfterFloatLabelsLocal;
    public static RevisionKey[] lagChangedKeys => h.u.Program.lagChangedKeys;
    public static string[] lagChangedKeyLabels => h.u.Program.lagChangedKeyLabels;
    internal static RevisionKey[] lagChangedKeysLocal => h.u.Program.lagChangedKeysLocal;
    internal static string[] lagChangedKeyLabelsLocal => h.u.Program.lagChangedKeyLabelsLocal;
}
