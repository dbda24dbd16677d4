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
    public static ElementHandle emptyHandle => ProgramStartup.emptyHandle;

    public static LabelsMode[] labelModes => ProgramStartup.labelModes;

    public static ColorsMode[] colorModes => ProgramStartup.colorModes;

    public static TimelinePartitionScheme[] partitionSchemes => ProgramStartup.partitionSchemes;

    public static FSharpValueOption<TimelineNode[]> getTwoPrevNodes<a>(SuperListBoxController listBox, Annotations.DatasetModel<a> datasetModel)
    {
        return ValueOption.Map<TimelineNodePtr,TimelineNode[]>(new TwoPrevNodesLookup<a>(listBox, datasetModel), datasetModel.selection.currentNode);
    }

    public static FSharpValueOption<TimelineNode[]> getTwoNextNodes<a>(SuperListBoxController listBox, Annotations.DatasetModel<a> datasetModel)
    {
        return ValueOption.Map<TimelineNodePtr,TimelineNode[]>(new TwoNextNodesLookup<a>(listBox, datasetModel), datasetModel.selection.currentNode);
    }

    public static FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>> wbsNodeBindings<a>()
    {
        return FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>>.Cons(
            oneWay<Tuple<a, WbsNodeView>,string,Msg>(WbsCodeGetter<a>.Instance).Invoke("Code"),
            FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>>.Cons(
                twoWay<Tuple<a, WbsNodeView>,bool,Msg>(WbsIsExpandedGetter<a>.Instance, WbsIsExpandedSetter<a>.Instance, null).Invoke("IsExpanded"),
                FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>>.Cons(
                    cmd<Tuple<a, WbsNodeView>,Msg>(WbsToggleExpansion<a>.Instance, null).Invoke("ToggleExpansionCommand"),
                    FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>>.Cons(
                        oneWay<Tuple<a, WbsNodeView>,WbsNodeViewModel,Msg>(WbsViewModelGetter<a>.Instance).Invoke("VM"),
                        FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>>.Cons(
                            subModelSeq<Tuple<a, WbsNodeView>,FSharpList<WbsNodeView>,WbsNodeView,Tuple<a, WbsNodeView>,int,Msg,Msg>(WbsChildrenGetter<a>.Instance, WbsChildModel<a>.Instance, WbsChildId<a>.Instance, WbsChildMsg.Instance, WbsChildBindings<a>.Instance).Invoke("Children"),
                            FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>>.Cons(
                                oneWay<Tuple<a, WbsNodeView>,int,Msg>(WbsDepthGetter<a>.Instance).Invoke("Depth"),
                                FSharpList<Binding<Tuple<a, WbsNodeView>,Msg>>.Empty))))));
    }

    public static RevisionKey[] networkRevisedKeys => ProgramStartup.networkRevisedKeys;
    public static string[] networkRevisedKeyLabels => ProgramStartup.networkRevisedKeyLabels;
    internal static RevisionKey[] networkRevisedKeysLocal => ProgramStartup.networkRevisedKeysLocal;
    internal static string[] networkRevisedKeyLabelsLocal => ProgramStartup.networkRevisedKeyLabelsLocal;
    public static RevisionKey[] calendarDefinitionRevisedKeys => ProgramStartup.calendarDefinitionRevisedKeys;
    public static string[] calendarDefinitionRevisedKeyLabels => ProgramStartup.calendarDefinitionRevisedKeyLabels;
    internal static RevisionKey[] calendarDefinitionRevisedKeysLocal => ProgramStartup.calendarDefinitionRevisedKeysLocal;
    internal static string[] calendarDefinitionRevisedKeyLabelsLocal => ProgramStartup.calendarDefinitionRevisedKeyLabelsLocal;
    public static RevisionKey[] forecastDurationChangedKeys => ProgramStartup.forecastDurationChangedKeys;
    public static string[] forecastDurationChangedKeyLabels => ProgramStartup.forecastDurationChangedKeyLabels;
    internal static RevisionKey[] forecastDurationChangedKeysLocal => ProgramStartup.forecastDurationChangedKeysLocal;
    internal static string[] forecastDurationChangedKeyLabelsLocal => ProgramStartup.forecastDurationChangedKeyLabelsLocal;
    public static RevisionKey[] activityBeforeAfterFloatKeys => ProgramStartup.activityBeforeAfterFloatKeys;
    public static string[] activityBeforeAfterFloatLabels => ProgramStartup.activityBeforeAfterFloatLabels;
    internal static RevisionKey[] activityBeforeAfterFloatKeysLocal => ProgramStartup.activityBeforeAfterFloatKeysLocal;
    internal static string[] activityBeforeAfterFloatLabelsLocal => ProgramStartup.activityBeforeAfterFloatLabelsLocal;
    public static RevisionKey[] lagChangedKeys => ProgramStartup.lagChangedKeys;
    public static string[] lagChangedKeyLabels => ProgramStartup.lagChangedKeyLabels;
    internal static RevisionKey[] lagChangedKeysLocal => ProgramStartup.lagChangedKeysLocal;
    internal static string[] lagChangedKeyLabelsLocal => ProgramStartup.lagChangedKeyLabelsLocal;
}
