using System;
using Da.Shared;
using Da.Views;
using Elmish.WPF;
using static Da.Gantt;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Da.Annotations;

namespace Da
{
    public static partial class Program
    {
        public static FSharpList<Binding<Tuple<Model, DatasetModel<GanttViewState>>, Msg>> datasetBindings() =>
            ListModule.OfArray(
                new[] {
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, DateTime, Msg>(
                        GetRenderedInstant)
                        .Invoke("RenderedInstant"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, DateTime, Msg>(
                        GetRenderedTargetFinish)
                        .Invoke("RenderedTargetFinish"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, double, Msg>(
                        GetPushPullSummaryScalar)
                        .Invoke("PushPullSummaryScalar"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, TimelinePartitionScheme[], Msg>(
                        GetTimelinePartitionSchemes)
                        .Invoke("TimelinePartitionSchemes"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, int, Msg>(
                        GetSelectedTimelinePartitionSchemeIndex,
                        SetSelectedTimelinePartitionSchemeIndex,
                        null)
                        .Invoke("SelectedTimelinePartitionSchemeIndex"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        StepBackMsg,
                        null)
                        .Invoke("StepBackCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        StepForwardMsg,
                        null)
                        .Invoke("StepForwardCommand"),
                    Binding.subModel<Tuple<Model, DatasetModel<GanttViewState>>, TimelineModule.RevisionSortKeys, Msg>(
                        GetRevisionSortKeys,
                        RevisionSortKeysBindings)
                        .Invoke("RevisionSortKeys"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, GeometryCalloutData, Msg>(
                        GetGeometryCalloutData)
                        .Invoke("GeometryCalloutData"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, ITimelineNodeDetails, Msg>(
                        GetSelectedTimelineNodeDetails)
                        .Invoke("SelectedTimelineNodeDetails"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        ActivateActivityMsg,
                        null)
                        .Invoke("ActivateActivityCommand"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        GoToSchedulingModeChangeMsg,
                        null)
                        .Invoke("GoToSchedulingModeChange"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, Report.Core.ReportData, Msg>(
                        GetReportData)
                        .Invoke("ReportData"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, CurCumChartSeriesMode, Msg>(
                        GetProjectFinishChartSeriesMode,
                        SetProjectFinishChartSeriesMode,
                        null)
                        .Invoke("ProjectFinishChartSeriesMode"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, CurCumChartXAxisMode, Msg>(
                        GetProjectFinishChartXAxisMode,
                        SetProjectFinishChartXAxisMode,
                        null)
                        .Invoke("ProjectFinishChartXAxisMode"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, CurCumChartSeriesMode, Msg>(
                        GetProjectRemDurChartSeriesMode,
                        SetProjectRemDurChartSeriesMode,
                        null)
                        .Invoke("ProjectRemDurChartSeriesMode"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, CurCumChartXAxisMode, Msg>(
                        GetProjectRemDurChartXAxisMode,
                        SetProjectRemDurChartXAxisMode,
                        null)
                        .Invoke("ProjectRemDurChartXAxisMode"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        LaunchReportExportMsg,
                        null)
                        .Invoke("LaunchReportExportCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        ExportReportMsg,
                        null)
                        .Invoke("ExportReportCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        CancelReportExportMsg,
                        null)
                        .Invoke("CancelReportExportCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        CloseReportExportMsg,
                        null)
                        .Invoke("CloseReportExportCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, ReportSectionType, Msg>(
                        GetLoadedSectionType)
                        .Invoke("LoadedSectionType"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, object, Msg>(
                        GetLoadedSectionData)
                        .Invoke("LoadedSectionData"),
                    Binding.cmdParamIf<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        NavigateToSectionMsg,
                        null,
                        null)
                        .Invoke("NavigateToSectionCommand"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        GoToRevisionsTimelineNodeMsg,
                        null)
                        .Invoke("GoToRevisionsTimelineNodeCommand"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        SelectActivityMsg,
                        null)
                        .Invoke("SelectActivityCommand"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FindActivityMsg,
                        null)
                        .Invoke("FindActivityCommand"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetGanttIsLocked,
                        SetGanttIsLocked,
                        null)
                        .Invoke("GanttIsLocked"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        ToggleGanttLockMsg,
                        null)
                        .Invoke("ToggleGanttLockCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, ActivitySortField[], Msg>(
                        GetGanttSortFields)
                        .Invoke("GanttSortFields"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, int, Msg>(
                        GetSelectedGanttSortFieldIndex,
                        SetSelectedGanttSortFieldIndex,
                        null)
                        .Invoke("SelectedGanttSortFieldIndex"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetGanttSortFieldIsAscending,
                        SetGanttSortFieldIsAscending,
                        null)
                        .Invoke("GanttSortFieldIsAscending"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetGanttIsGroupedByWbs,
                        SetGanttIsGroupedByWbs,
                        null)
                        .Invoke("GanttIsGroupedByWbs"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetGanttIsFilteringEnabled,
                        SetGanttIsFilteringEnabled,
                        null)
                        .Invoke("GanttIsFilteringEnabled"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetGanttMustAllFiltersMatch,
                        SetGanttMustAllFiltersMatch,
                        null)
                        .Invoke("GanttMustAllFiltersMatch"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetGanttIsCustomSortOrGroupApplied)
                        .Invoke("GanttIsCustomSortOrGroupApplied"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetGanttHasCustomOptions)
                        .Invoke("GanttHasCustomOptions"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, ExportVM, Msg>(
                        GetGanttExportVM)
                        .Invoke("GanttExportVM"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        LaunchGanttExportMsg,
                        null)
                        .Invoke("LaunchGanttExportCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        LaunchGanttExportForHalfStepMsg,
                        null)
                        .Invoke("LaunchGanttExportForHalfStepCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        LaunchGanttExportForPeriodStartMsg,
                        null)
                        .Invoke("LaunchGanttExportForPeriodStartCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        ExportGanttMsg,
                        null)
                        .Invoke("ExportGanttCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        CancelGanttExportMsg,
                        null)
                        .Invoke("CancelGanttExportCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        CloseGanttExportMsg,
                        null)
                        .Invoke("CloseGanttExportCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, CommandManagerCommand, Msg>(
                        GetGanttCollapseAllCommand)
                        .Invoke("GanttCollapseAllCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, CommandManagerCommand, Msg>(
                        GetGanttExpandAllCommand)
                        .Invoke("GanttExpandAllCommand"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetGanttDrivingPathFilterIsActive,
                      SetGanttDrivingPathFilterIsActive,
                      null)
                      .Invoke("GanttDrivingPathFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetGanttPeriodDrivingPathFilterIsActive,
                      SetGanttPeriodDrivingPathFilterIsActive,
                      null)
                      .Invoke("GanttPeriodDrivingPathFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetGanttAllPeriodsDrivingPathFilterIsActive,
                      SetGanttAllPeriodsDrivingPathFilterIsActive,
                      null)
                      .Invoke("GanttAllPeriodsDrivingPathFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetGanttCriticalFilterIsActive,
                      SetGanttCriticalFilterIsActive,
                      null)
                      .Invoke("GanttCriticalFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetGanttNearCriticalFilterIsActive,
                      SetGanttNearCriticalFilterIsActive,
                      null)
                      .Invoke("GanttNearCriticalFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetGanttNonCriticalFilterIsActive,
                      SetGanttNonCriticalFilterIsActive,
                      null)
                      .Invoke("GanttNonCriticalFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetGanttUnstartedFilterIsActive,
                      SetGanttUnstartedFilterIsActive,
                      null)
                      .Invoke("GanttUnstartedFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetGanttInProgressFilterIsActive,
                      SetGanttInProgressFilterIsActive,
                      null)
                      .Invoke("GanttInProgressFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetGanttCompleteFilterIsActive,
                      SetGanttCompleteFilterIsActive,
                      null)
                      .Invoke("GanttCompleteFilterIsActive"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetShowBarHistory)
                      .Invoke("ShowBarHistory"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetShowExceptionLines,
                      SetShowExceptionLines,
                      null)
                      .Invoke("ShowExceptionLines"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        ToggleShowExceptionLinesMsg,
                        null)
                        .Invoke("ToggleShowExceptionLinesCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetGanttHasSelectedRow)
                        .Invoke("GanttHasSelectedRow"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetGanttHasSelectedActivity)
                        .Invoke("GanttHasSelectedActivity"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetGanttHasSelectedWbsNode)
                        .Invoke("GanttHasSelectedWbsNode"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(_ => Msg.GanttMoveSelectionDown),
                        null)
                        .Invoke("GanttMoveSelectionDownCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(_ => Msg.GanttMoveSelectionUp),
                        null)
                        .Invoke("GanttMoveSelectionUpCommand"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, SelectedActivityDetailsSubView, Msg>(
                        GetGanttSelectedActivityCurrentSubView,
                        SetGanttSelectedActivityCurrentSubView,
                        null)
                        .Invoke("GanttSelectedActivityCurrentSubView"),
                    Binding.cmdParamIf<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FindNodeMsg,
                        null,
                        null)
                        .Invoke("FindNodeCommand"),
                    Binding.cmdParamIf<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FindActivityBarByCodeMsg,
                        null,
                        null)
                        .Invoke("FindActivityBarByCodeCommand"),
                    Binding.cmdParamIf<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FindActiveActivityRowByInactiveRowIdMsg,
                        null,
                        null)
                        .Invoke("FindActiveActivityRowByInactiveRowIdCommand"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        SetCurrentInstantMsg,
                        null)
                        .Invoke("SetCurrentInstantCommand"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        MoveCurrentInstantMsg,
                        null)
                        .Invoke("MoveCurrentInstantCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, NetworkRenderInputs, Msg>(
                        GetNetworkRenderInputs)
                        .Invoke("NetworkRenderInputs"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, LabelsMode[], Msg>(
                        GetLabelModes)
                        .Invoke("LabelModes"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, int, Msg>(
                        GetSelectedLabelModeIndex,
                        SetSelectedLabelModeIndex,
                        null)
                        .Invoke("SelectedLabelModeIndex"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetIsLegendPaneExpanded,
                        SetIsLegendPaneExpanded,
                        null)
                        .Invoke("IsLegendPaneExpanded"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetIsColorModeSet)
                        .Invoke("IsColorModeSet"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, ColorsMode[], Msg>(
                        GetColorModes)
                        .Invoke("ColorModes"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, int, Msg>(
                        GetSelectedColorModeIndex,
                        SetSelectedColorModeIndex,
                        null)
                        .Invoke("SelectedColorModeIndex"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, DatasetModel<GanttViewState>, Msg>(
                        GetVertexHoverDataLookup)
                        .Invoke("VertexHoverDataLookup"),
                    Binding.cmdParamIf<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        SelectNodeMsg,
                        null,
                        null)
                        .Invoke("SelectNodeCommand"),
                    Binding.cmdParamIf<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        ActivityNameClickedMsg,
                        null,
                        null)
                        .Invoke("ActivityNameClickedCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetIsWbsTreeVisible)
                        .Invoke("IsWbsTreeVisible"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetAreCalendarViewsVisible)
                        .Invoke("AreCalendarViewsVisible"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetAreConstraintViewsVisible)
                        .Invoke("AreConstraintViewsVisible"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetAreTimeRangeViewsVisible)
                        .Invoke("AreTimeRangeViewsVisible"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetShowDelayAnnotations,
                        SetShowDelayAnnotations,
                        null)
                        .Invoke("ShowDelayAnnotations"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        ToggleShowDelayAnnotationsMsg,
                        null)
                        .Invoke("ToggleShowDelayAnnotationsCommand"),
                    Binding.twoWayOpt<Tuple<Model, DatasetModel<GanttViewState>>, AnnotationPage[], Msg>(
                        GetAnnotationPages,
                        SetAnnotationPages,
                        null)
                        .Invoke("AnnotationPages"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, int, Msg>(
                        GetSelectedAnnotationPageNumber)
                        .Invoke("SelectedAnnotationPageNumber"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, int, Msg>(
                        GetSelectedAnnotationPageNumberOffset)
                        .Invoke("SelectedAnnotationPageNumberOffset"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, AnnotationPage, Msg>(
                        GetSelectedAnnotationPage)
                        .Invoke("SelectedAnnotationPage"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        PrevAnnotationPageMsg,
                        null)
                        .Invoke("PrevAnnotationPageCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        NextAnnotationPageMsg,
                        null)
                        .Invoke("NextAnnotationPageCommand"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, ElementHandle, Msg>(
                        GetSelectedActivityViewHandle,
                        SetSelectedActivityViewHandle,
                        null)
                        .Invoke("SelectedActivityViewHandle"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetIsEditingNearCritical)
                        .Invoke("IsEditingNearCritical"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, double, Msg>(
                        GetNearCriticalHours,
                        SetNearCriticalHours,
                        null)
                        .Invoke("NearCriticalHours"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        StartNearCriticalEditMsg,
                        null)
                        .Invoke("StartNearCriticalEditCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        CancelNearCriticalEditMsg,
                        null)
                        .Invoke("CancelNearCriticalEditCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        SubmitNearCriticalEditMsg,
                        null)
                        .Invoke("SubmitNearCriticalEditCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        ClearNearCriticalMsg,
                        null)
                        .Invoke("ClearNearCriticalCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, SimulationSettingsVM, Msg>(
                        GetAnalysisSettingsVM)
                        .Invoke("AnalysisSettingsVM"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        OpenAnalysisSettingsMsg,
                        null)
                        .Invoke("OpenAnalysisSettingsCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        UpdateAnalysisSettingsMsg,
                        null)
                        .Invoke("UpdateAnalysisSettingsCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        CloseAnalysisSettingsMsg,
                        null)
                        .Invoke("CloseAnalysisSettingsCommand"),
                    Binding.subModelSeq<Tuple<Model, DatasetModel<GanttViewState>>, WbsTrees.WbsNodeView[], WbsTrees.WbsNodeView, int, Msg>(
                        GetWbsRootNodes,
                        GetWbsNodeId,
                        WbsNodeBindings)
                        .Invoke("WbsRootNodes"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, ActivityConstraintView[], Msg>(
                        GetConstraintViews)
                        .Invoke("ConstraintViews"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, Types.CalendarView[], Msg>(
                        GetCalendarViews)
                        .Invoke("CalendarViews"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, TimeRangeView[], Msg>(
                        GetTimeRangeViews)
                        .Invoke("TimeRangeViews"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, GlobalActivityViews, Msg>(
                        GetActivityViews)
                        .Invoke("ActivityViews"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetOpenSearchWhenGainingVisibility)
                        .Invoke("OpenSearchWhenGainingVisibility"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetIsFindActive,
                        SetIsFindActive,
                        null)
                        .Invoke("IsFindActive"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetIsFindHighlighting)
                        .Invoke("IsFindHighlighting"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        ToggleIsFindActiveMsg,
                        null)
                        .Invoke("ToggleIsFindActiveCommand"),
                    Binding.twoWayOpt<Tuple<Model, DatasetModel<GanttViewState>>, ElementHandle, Msg>(
                        GetActivityViewToFindHandle,
                        SetActivityViewToFindHandle,
                        null)
                        .Invoke("ActivityViewToFindHandle"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FocusOnFoundActivityMsg,
                        null)
                        .Invoke("FocusOnFoundActivityCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, Screen, Msg>(
                        GetScreen)
                        .Invoke("Screen"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        CopyTextMsg,
                        null)
                        .Invoke("CopyTextCommand"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        GoToUrlMsg,
                        null)
                        .Invoke("GoToUrlCommand")
                });
    }
}
