/*
 * Builds the Elmish.WPF binding list for a view of a single dataset. Every binding reads from a
 * tuple that pairs the application Model with a DatasetModel of GanttViewState. Commands and
 * two-way setters return Msg values, which go back through the Elmish dispatch loop. The getters
 * and setters are either singleton function objects reached through Instance, or functions from
 * Gantt and Annotations that FuncConvert wraps as F# functions. The string given to each Invoke
 * call is the property name the view binds to, so renaming one also requires the same change in
 * the view.
 */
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
        /// <summary>
        /// Each Binding factory call returns an F# function from a name to a binding, and Invoke
        /// applies that name. ListModule.OfArray turns the finished array into the FSharpList that
        /// Elmish.WPF expects. The cmdParamIf getters return FSharpValueOption of Msg, and a
        /// ValueNone result both sends nothing and leaves the command unable to execute. The
        /// twoWayOpt bindings turn ValueNone into a null value in the view. WbsRootNodes is a
        /// subModelSeq. For it, wbsNodeId gives each WbsNodeView an int key so that child view
        /// models can be matched across updates. wbsNodeSubBindings binds each node together with
        /// the parent tuple. The two GanttMoveSelection commands ignore the model and always send a
        /// fixed message.
        /// </summary>
        public static FSharpList<Binding<Tuple<Model, DatasetModel<GanttViewState>>, Msg>> datasetBindings() =>
            ListModule.OfArray(
                new[] {
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, DateTime, Msg>(
                        GanttStartDate.Instance)
                        .Invoke("RenderedInstant"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, DateTime, Msg>(
                        GanttEndDate.Instance)
                        .Invoke("RenderedTargetFinish"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, double, Msg>(
                        PushPullScale.Instance)
                        .Invoke("PushPullSummaryScalar"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, TimelinePartitionScheme[], Msg>(
                        PartitionSchemeOptions.Instance)
                        .Invoke("TimelinePartitionSchemes"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, int, Msg>(
                        GetPartitionSchemeIndex.Instance,
                        SetPartitionSchemeByIndex.Instance,
                        null)
                        .Invoke("SelectedTimelinePartitionSchemeIndex"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        SelectPreviousNode.Instance,
                        null)
                        .Invoke("StepBackCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        SelectNextNode.Instance,
                        null)
                        .Invoke("StepForwardCommand"),
                    Binding.subModel<Tuple<Model, DatasetModel<GanttViewState>>, TimelineModule.RevisionSortKeys, Msg>(
                        GetRevisionSortKeys.Instance,
                        GetRevisionSortKeyBindings.Instance)
                        .Invoke("RevisionSortKeys"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, GeometryCalloutData, Msg>(
                        GetCalloutData.Instance)
                        .Invoke("GeometryCalloutData"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, ITimelineNodeDetails, Msg>(
                        GetNodeDetails.Instance)
                        .Invoke("SelectedTimelineNodeDetails"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        ActivateActivity.Instance,
                        null)
                        .Invoke("ActivateActivityCommand"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        SelectEngineEventByMode.Instance,
                        null)
                        .Invoke("GoToSchedulingModeChange"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, Report.Core.ReportData, Msg>(
                        GetReportData.Instance)
                        .Invoke("ReportData"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, CurCumChartSeriesMode, Msg>(
                        GetProjectFinishSeriesMode.Instance,
                        SetProjectFinishSeriesMode.Instance,
                        null)
                        .Invoke("ProjectFinishChartSeriesMode"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, CurCumChartXAxisMode, Msg>(
                        GetProjectFinishXAxisMode.Instance,
                        SetProjectFinishXAxisMode.Instance,
                        null)
                        .Invoke("ProjectFinishChartXAxisMode"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, CurCumChartSeriesMode, Msg>(
                        GetRemDurSeriesMode.Instance,
                        SetRemDurSeriesMode.Instance,
                        null)
                        .Invoke("ProjectRemDurChartSeriesMode"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, CurCumChartXAxisMode, Msg>(
                        GetRemDurXAxisMode.Instance,
                        SetRemDurXAxisMode.Instance,
                        null)
                        .Invoke("ProjectRemDurChartXAxisMode"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        LaunchReportExport.Instance,
                        null)
                        .Invoke("LaunchReportExportCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        ExportReport.Instance,
                        null)
                        .Invoke("ExportReportCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        CancelReportExport.Instance,
                        null)
                        .Invoke("CancelReportExportCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        CloseReportExport.Instance,
                        null)
                        .Invoke("CloseReportExportCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, ReportSectionType, Msg>(
                        GetReportSectionType.Instance)
                        .Invoke("LoadedSectionType"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, object, Msg>(
                        GetReportSectionData.Instance)
                        .Invoke("LoadedSectionData"),
                    Binding.cmdParamIf<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        GoToReportSection.Instance,
                        null,
                        null)
                        .Invoke("NavigateToSectionCommand"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        GoToReportSectionByIndex.Instance,
                        null)
                        .Invoke("GoToRevisionsTimelineNodeCommand"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        SelectActivityMsg.Instance,
                        null)
                        .Invoke("SelectActivityCommand"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FindActivityMsg.Instance,
                        null)
                        .Invoke("FindActivityCommand"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetIsGanttLocked.Instance,
                        SetIsGanttLocked.Instance,
                        null)
                        .Invoke("GanttIsLocked"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        ToggleGanttLock.Instance,
                        null)
                        .Invoke("ToggleGanttLockCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, ActivitySortField[], Msg>(
                        GetSortFields.Instance)
                        .Invoke("GanttSortFields"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, int, Msg>(
                        GetSortFieldIndex.Instance,
                        SetSortFieldIndex.Instance,
                        null)
                        .Invoke("SelectedGanttSortFieldIndex"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetIsSortAscending.Instance,
                        SetIsSortAscending.Instance,
                        null)
                        .Invoke("GanttSortFieldIsAscending"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetIsGroupedByWbs.Instance,
                        SetGanttIsGroupedByWbs.Instance,
                        null)
                        .Invoke("GanttIsGroupedByWbs"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetIsFilteringEnabled.Instance,
                        SetGanttIsFilteringEnabled.Instance,
                        null)
                        .Invoke("GanttIsFilteringEnabled"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetMustAllFiltersMatch.Instance,
                        SetMustAllFiltersMatch.Instance,
                        null)
                        .Invoke("GanttMustAllFiltersMatch"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetHasCustomGroupOrSort.Instance)
                        .Invoke("GanttIsCustomSortOrGroupApplied"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetIsExportControlDisabled.Instance)
                        .Invoke("GanttHasCustomOptions"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, ExportVM, Msg>(
                        GetExportVM.Instance)
                        .Invoke("GanttExportVM"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        LaunchExport.Instance,
                        null)
                        .Invoke("LaunchGanttExportCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        LaunchHalfStepSnapshotExport.Instance,
                        null)
                        .Invoke("LaunchGanttExportForHalfStepCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        LaunchStartOfPeriodSnapshotExport.Instance,
                        null)
                        .Invoke("LaunchGanttExportForPeriodStartCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        Export.Instance,
                        null)
                        .Invoke("ExportGanttCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        CancelExport.Instance,
                        null)
                        .Invoke("CancelGanttExportCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        CloseExport.Instance,
                        null)
                        .Invoke("CloseGanttExportCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, CommandManagerCommand, Msg>(
                        GetGanttCollapseAllCommand.Instance)
                        .Invoke("GanttCollapseAllCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, CommandManagerCommand, Msg>(
                        GetGanttExpandAllCommand.Instance)
                        .Invoke("GanttExpandAllCommand"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetIsDrivingPathFilterActive.Instance,
                      SetIsDrivingPathFilterActive.Instance,
                      null)
                      .Invoke("GanttDrivingPathFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetIsDrivingPathFromPeriodFilterActive.Instance,
                      SetIsDrivingPathFromPeriodFilterActive.Instance,
                      null)
                      .Invoke("GanttPeriodDrivingPathFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetIsDrivingPathFromAllPeriodsFilterActive.Instance,
                      SetIsDrivingPathFromAllPeriodsFilterActive.Instance,
                      null)
                      .Invoke("GanttAllPeriodsDrivingPathFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetIsCriticalFilterActive.Instance,
                      SetIsCriticalFilterActive.Instance,
                      null)
                      .Invoke("GanttCriticalFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetIsNearCriticalFilterActive.Instance,
                      SetIsNearCriticalFilterActive.Instance,
                      null)
                      .Invoke("GanttNearCriticalFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetIsNonCriticalFilterActive.Instance,
                      SetIsNonCriticalFilterActive.Instance,
                      null)
                      .Invoke("GanttNonCriticalFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetUnstartedFilterActive.Instance,
                      SetUnstartedFilterActive.Instance,
                      null)
                      .Invoke("GanttUnstartedFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetInProgressFilterActive.Instance,
                      SetInProgressFilterActive.Instance,
                      null)
                      .Invoke("GanttInProgressFilterIsActive"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetCompleteFilterActive.Instance,
                      SetCompleteFilterActive.Instance,
                      null)
                      .Invoke("GanttCompleteFilterIsActive"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetShowDatasetMarkers.Instance)
                      .Invoke("ShowBarHistory"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                      GetShowExceptionLines.Instance,
                      SetShowExceptionLinesMsg.Instance,
                      null)
                      .Invoke("ShowExceptionLines"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        ToggleShowExceptionLines.Instance,
                        null)
                        .Invoke("ToggleShowExceptionLinesCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetGanttHasSelectedRow.Instance)
                        .Invoke("GanttHasSelectedRow"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetGanttHasSelectedActivity.Instance)
                        .Invoke("GanttHasSelectedActivity"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetGanttHasSelectedWbsNode.Instance)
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
                        GetSelectedActivitySubView.Instance,
                        SetSelectedActivitySubView.Instance,
                        null)
                        .Invoke("GanttSelectedActivityCurrentSubView"),
                    Binding.cmdParamIf<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FindNodeCommand.Instance,
                        null,
                        null)
                        .Invoke("FindNodeCommand"),
                    Binding.cmdParamIf<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        GoToActivityByIdCommand.Instance,
                        null,
                        null)
                        .Invoke("FindActivityBarByCodeCommand"),
                    Binding.cmdParamIf<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        GoToRowCommand.Instance,
                        null,
                        null)
                        .Invoke("FindActiveActivityRowByInactiveRowIdCommand"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        SetCurrentInstantCommand.Instance,
                        null)
                        .Invoke("SetCurrentInstantCommand"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        MoveCurrentInstantCommand.Instance,
                        null)
                        .Invoke("MoveCurrentInstantCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, NetworkRenderInputs, Msg>(
                        GetNetworkRenderInputs.Instance)
                        .Invoke("NetworkRenderInputs"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, LabelsMode[], Msg>(
                        GetLabelModes.Instance)
                        .Invoke("LabelModes"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, int, Msg>(
                        GetLabelModeIndex.Instance,
                        SetLabelModeIndex.Instance,
                        null)
                        .Invoke("SelectedLabelModeIndex"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetIsLegendPaneExpanded.Instance,
                        SetIsLegendPaneExpanded.Instance,
                        null)
                        .Invoke("IsLegendPaneExpanded"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        GetColorsEnabled.Instance)
                        .Invoke("IsColorModeSet"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, ColorsMode[], Msg>(
                        GetColorModes.Instance)
                        .Invoke("ColorModes"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, int, Msg>(
                        GetColorModeIndex.Instance,
                        SetColorModeIndex.Instance,
                        null)
                        .Invoke("SelectedColorModeIndex"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, DatasetModel<GanttViewState>, Msg>(
                        GetDatasetModel.Instance)
                        .Invoke("VertexHoverDataLookup"),
                    Binding.cmdParamIf<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<object, Tuple<Model, DatasetModel<GanttViewState>>, FSharpValueOption<Msg>>(selectNetworkNode),
                        null,
                        null)
                        .Invoke("SelectNodeCommand"),
                    Binding.cmdParamIf<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<object, Tuple<Model, DatasetModel<GanttViewState>>, FSharpValueOption<Msg>>(goToGanttActivity),
                        null,
                        null)
                        .Invoke("ActivityNameClickedCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>(isWbsColors))
                        .Invoke("IsWbsTreeVisible"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>(isCalendarColors))
                        .Invoke("AreCalendarViewsVisible"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>(isConstraintColors))
                        .Invoke("AreConstraintViewsVisible"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>(isDateColors))
                        .Invoke("AreTimeRangeViewsVisible"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>(showDelayAnnotations),
                        FuncConvert.FromFunc<bool, Tuple<Model, DatasetModel<GanttViewState>>, Msg>(setShowDelayAnnotations),
                        null)
                        .Invoke("ShowDelayAnnotations"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(toggleDelayAnnotations),
                        null)
                        .Invoke("ToggleShowDelayAnnotationsCommand"),
                    Binding.twoWayOpt<Tuple<Model, DatasetModel<GanttViewState>>, AnnotationPage[], Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, FSharpValueOption<AnnotationPage[]>>(annotationPages),
                        FuncConvert.FromFunc<FSharpValueOption<AnnotationPage[]>, Tuple<Model, DatasetModel<GanttViewState>>, Msg>(setAnnotationPages),
                        null)
                        .Invoke("AnnotationPages"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, int, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, int>(annotationPageIndex))
                        .Invoke("SelectedAnnotationPageNumber"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, int, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, int>(annotationPageNumber))
                        .Invoke("SelectedAnnotationPageNumberOffset"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, AnnotationPage, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, AnnotationPage>(currentAnnotationPage))
                        .Invoke("SelectedAnnotationPage"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(prevAnnotationPage),
                        null)
                        .Invoke("PrevAnnotationPageCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(nextAnnotationPage),
                        null)
                        .Invoke("NextAnnotationPageCommand"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, ElementHandle, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, ElementHandle>(targetActivityView),
                        FuncConvert.FromFunc<ElementHandle, Tuple<Model, DatasetModel<GanttViewState>>, Msg>(setTargetActivityView),
                        null)
                        .Invoke("SelectedActivityViewHandle"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>(isEditingNearCritical))
                        .Invoke("IsEditingNearCritical"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, double, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, double>(nearCritical),
                        FuncConvert.FromFunc<double, Tuple<Model, DatasetModel<GanttViewState>>, Msg>(editNearCritical),
                        null)
                        .Invoke("NearCriticalHours"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(startNearCriticalEdit),
                        null)
                        .Invoke("StartNearCriticalEditCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(cancelNearCriticalEdit),
                        null)
                        .Invoke("CancelNearCriticalEditCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(submitNearCriticalEdit),
                        null)
                        .Invoke("SubmitNearCriticalEditCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(clearNearCritical),
                        null)
                        .Invoke("ClearNearCriticalCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, SimulationSettingsVM, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, SimulationSettingsVM>(simulationSettings))
                        .Invoke("AnalysisSettingsVM"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(openAnalysisSettings),
                        null)
                        .Invoke("OpenAnalysisSettingsCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(updateAnalysisSettings),
                        null)
                        .Invoke("UpdateAnalysisSettingsCommand"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(closeAnalysisSettings),
                        null)
                        .Invoke("CloseAnalysisSettingsCommand"),
                    Binding.subModelSeq<Tuple<Model, DatasetModel<GanttViewState>>, WbsTrees.WbsNodeView[], WbsTrees.WbsNodeView, int, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, WbsTrees.WbsNodeView[]>(wbsRoots),
                        FuncConvert.FromFunc<WbsTrees.WbsNodeView, int>(wbsNodeId),
                        FuncConvert.FromFunc<Unit, FSharpList<Binding<Tuple<Tuple<Model, DatasetModel<GanttViewState>>, WbsTrees.WbsNodeView>, Msg>>>(wbsNodeSubBindings))
                        .Invoke("WbsRootNodes"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, ActivityConstraintView[], Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, ActivityConstraintView[]>(activityConstraints))
                        .Invoke("ConstraintViews"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, Types.CalendarView[], Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Types.CalendarView[]>(calendars))
                        .Invoke("CalendarViews"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, TimeRangeView[], Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, TimeRangeView[]>(yearViews))
                        .Invoke("TimeRangeViews"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, GlobalActivityViews, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, GlobalActivityViews>(globalActivityViews))
                        .Invoke("ActivityViews"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>(isFindVisible))
                        .Invoke("OpenSearchWhenGainingVisibility"),
                    Binding.twoWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>(isFindActive),
                        FuncConvert.FromFunc<bool, Tuple<Model, DatasetModel<GanttViewState>>, Msg>(setIsFindActive),
                        null)
                        .Invoke("IsFindActive"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, bool, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>(hasActivityToFind))
                        .Invoke("IsFindHighlighting"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(toggleFind),
                        null)
                        .Invoke("ToggleIsFindActiveCommand"),
                    Binding.twoWayOpt<Tuple<Model, DatasetModel<GanttViewState>>, ElementHandle, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, FSharpValueOption<ElementHandle>>(activityToFind),
                        FuncConvert.FromFunc<FSharpValueOption<ElementHandle>, Tuple<Model, DatasetModel<GanttViewState>>, Msg>(setActivityToFind),
                        null)
                        .Invoke("ActivityViewToFindHandle"),
                    Binding.cmd<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(findActivity),
                        null)
                        .Invoke("FocusOnFoundActivityCommand"),
                    Binding.oneWay<Tuple<Model, DatasetModel<GanttViewState>>, Screen, Msg>(
                        FuncConvert.FromFunc<Tuple<Model, DatasetModel<GanttViewState>>, Screen>(screenOfDataset))
                        .Invoke("Screen"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<object, Tuple<Model, DatasetModel<GanttViewState>>, Msg>(copyTextOfDataset),
                        null)
                        .Invoke("CopyTextCommand"),
                    Binding.cmdParam<Tuple<Model, DatasetModel<GanttViewState>>, Msg>(
                        FuncConvert.FromFunc<object, Tuple<Model, DatasetModel<GanttViewState>>, Msg>(goToUrlOfDataset),
                        null)
                        .Invoke("GoToUrlCommand")
                });
    }
}
