namespace Da;

using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using static Da.Types;
using static Da.DatasetManagement;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Da.Shared;
using Elmish;
using FSharp.Collections.ParallelSeq;
using static Da.Database;
using Newtonsoft.Json;
using UtilFs;
using static Da.Program;

public static partial class Program
{
    public static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> update
        (ApplicationContext appCtx, Msg msg, Model model)
    {
        if (model.IsShuttingDown)
        {
            if (!msg.Equals(Msg.ShutDown))
            {
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
            }
        }

        switch (msg.Tag)
        {
            case 0:
                bool hasLicense = appCtx.TelemetryPrompter.CheckLicense(appCtx.MainWindow, false, true);
                if (hasLicense)
                {
                    return Tuple.Create
                    ( model
                    , Cmd.OfFunc.result(Msg.OpenDataset)
                    );
                }
                else
                {
                    return Tuple.Create
                    ( model
                    , Cmd.OfFunc.result(Msg.Exit)
                    );
                }
            case 1:
                hasLicense = appCtx.TelemetryPrompter.CheckLicense(appCtx.MainWindow, true, false);
                if (hasLicense)
                {
                    return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
                }
                else
                {
                    return Tuple.Create(model, Cmd.OfFunc.result(Msg.Exit));
                }
            case 2:
                appCtx.TelemetryPrompter.ShowTelemetryPrompt(appCtx.MainWindow);
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
            case 5:
                var newVersionDetectedMsg = (Msg.NewVersionDetected) msg;
                var newVersion = newVersionDetectedMsg.item;
                return Tuple.Create
                    ( new Model
                        ( model.WindowTitle
                        , model.PaneStates
                        , model.GanttColumns
                        , model.ModalDisplay
                        , model.WindowsTaskbarInfo
                        , model.ProjectFinishChartSeriesMode
                        , model.ProjectFinishChartXAxisMode
                        , model.ProjectRemDurChartSeriesMode
                        , model.ProjectRemDurChartXAxisMode
                        , model.ShowDelayAnnotations
                        , model.ExportBarChartModel
                        , model.ExportNetworkModel
                        , model.ReportExportParameters
                        , model.WorkStatusMap
                        , model.SelectedScreen
                        , model.PreviousDataset
                        , model.OpenProjectModel
                        , model.IsShuttingDown
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , FSharpValueOption<string>.NewValueSome(newVersion)
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    );
            case 6:
                try
                {
                    var psi = new ProcessStartInfo("https://releases.example/release_notes.php?prod=sda");
                    psi.UseShellExecute = true;
                    var p = Process.Start(psi);
                    if (p is not null)
                    {
                        p.Dispose();
                    }
                }
                catch (Exception e)
                {}
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);

            case 7:
                var goToUrlMsg = (Msg.GoToUrl) msg;
                var url = goToUrlMsg._url;
                try
                {
                    var psi = new ProcessStartInfo(url);
                    psi.UseShellExecute = true;
                    var p = Process.Start(psi);
                    if (p is not null)
                    {
                       p.Dispose();
                    }
                }
                catch (Exception e)
                {}
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);

            // Dataset Management

            case 3:
                hasLicense = appCtx.TelemetryPrompter.CheckLicense(appCtx.MainWindow, false, true);
                if (!hasLicense)
                {
                    return Tuple.Create(model, Cmd.OfFunc.result (Msg.Exit));
                }
                var c = model.OpenProjectModel;
                if (c.IsSome)
                {
                    return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
                }
                return Tuple.Create 
                    ( new Model
                        ( model.WindowTitle
                        , model.PaneStates
                        , model.GanttColumns
                        , model.ModalDisplay
                        , model.WindowsTaskbarInfo
                        , model.ProjectFinishChartSeriesMode
                        , model.ProjectFinishChartXAxisMode
                        , model.ProjectRemDurChartSeriesMode
                        , model.ProjectRemDurChartXAxisMode
                        , model.ShowDelayAnnotations
                        , model.ExportBarChartModel
                        , model.ExportNetworkModel
                        , model.ReportExportParameters
                        , model.WorkStatusMap
                        , model.SelectedScreen
                        , model.PreviousDataset
                        , FSharpValueOption<OpenProjectModel>.NewValueSome
                            (emptyOpenProjectModel(appCtx.Database))
                        , model.IsShuttingDown
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , model.NewVersionAvailable
                        )
                    , Cmd.OfFunc.result (Msg.NewDatasetManagement(DatasetManagement.Msg.LoadDialog))
                    );
            case 4:
                var dmMsg = (Msg.DatasetManagement) msg;
                var datasetMgmtMsg = dmMsg.item;

                var openProjectModelValueOpt = model.OpenProjectModel;
                if (openProjectModelValueOpt.IsNone)
                {
                    return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
                }
                var openProjectModel = openProjectModelValueOpt.Value;
                if (datasetMgmtMsg.IsExternal)
                {
                    var externalDatasetMgmtMsg = ((DatasetManagement.Msg.External) datasetMgmtMsg).item;
        
                    DispatcherOperation op = Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                        {
                        }), DispatcherPriority.Background);

                    switch (externalDatasetMgmtMsg)
                    {
                        case DatasetManagement.ExternalMsg.DatasetLoaded { _storedDataset: var storedDataset
                                                                         , item3: var loadedDataset
                                                                         , _datasetName: var datasetName
                                                                         }:
                            var progress = new Progress<DelayCalculation.CalculationProgress>(p =>
                            {
                                DelayCalculation.mutateCalculationProgressForDisplay(p, model.ModalDisplay);
                            });
                            return Tuple.Create(new Model
                            ( $"Belrovel Delay Analyzer 0.60.2  ♢  {datasetName}"
                            , model.PaneStates
                            , model.GanttColumns
                            , ModalDisplay.CalculationProgress
                            , model.WindowsTaskbarInfo
                            , model.ProjectFinishChartSeriesMode
                            , model.ProjectFinishChartXAxisMode
                            , model.ProjectRemDurChartSeriesMode
                            , model.ProjectRemDurChartXAxisMode
                            , model.ShowDelayAnnotations
                            , model.ExportBarChartModel
                            , model.ExportNetworkModel
                            , model.ReportExportParameters
                            , model.WorkStatusMap
                            , model.SelectedScreen
                            , model.PreviousDataset
                            , FSharpValueOption<OpenProjectModel>.ValueNone
                            , model.IsShuttingDown
                            , model.WorkQueue
                            , model.ProgramToLicense
                            , model.NewVersionAvailable
                            )
                            , Cmd.OfAsync.either
                                ( FuncConvert.FromFunc((Unit _) => DelayCalculation.performCalculationAsync
                                    ( appCtx
                                    , model
                                    , openProjectModel
                                    , storedDataset
                                    , loadedDataset
                                    , progress
                                    ))
                                , null
                                , FuncConvert.FromFunc((Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>> calcResults) =>
                                    NewSetCalculationInputsFromNewosGeneratedDataset(storedDataset, loadedDataset, datasetName, calcResults))
                                , FuncConvert.FromFunc((Exception ex) => Msg.NewErrorOccurred(ex))
                                )
                            );
                        case DatasetManagement.ExternalMsg.ErrorOccurred { item: var error }:
                            var newModel = new Model
                                ( model.WindowTitle
                                , model.PaneStates
                                , model.GanttColumns
                                , model.ModalDisplay
                                , model.WindowsTaskbarInfo
                                , model.ProjectFinishChartSeriesMode
                                , model.ProjectFinishChartXAxisMode
                                , model.ProjectRemDurChartSeriesMode
                                , model.ProjectRemDurChartXAxisMode
                                , model.ShowDelayAnnotations
                                , model.ExportBarChartModel
                                , model.ExportNetworkModel
                                , model.ReportExportParameters
                                , model.WorkStatusMap
                                , model.SelectedScreen
                                , model.PreviousDataset
                                , FSharpValueOption<OpenProjectModel>.ValueNone
                                , model.IsShuttingDown
                                , model.WorkQueue
                                , model.ProgramToLicense
                                , model.NewVersionAvailable
                                );
                            return Tuple.Create
                                ( newModel
                                , Cmd.OfFunc.result(Msg.NewErrorOccurred(error))
                                );
                        default:
                            return Tuple.Create
                                ( new Model
                                    ( model.WindowTitle
                                    , model.PaneStates
                                    , model.GanttColumns
                                    , model.ModalDisplay
                                    , model.WindowsTaskbarInfo
                                    , model.ProjectFinishChartSeriesMode
                                    , model.ProjectFinishChartXAxisMode
                                    , model.ProjectRemDurChartSeriesMode
                                    , model.ProjectRemDurChartXAxisMode
                                    , model.ShowDelayAnnotations
                                    , model.ExportBarChartModel
                                    , model.ExportNetworkModel
                                    , model.ReportExportParameters
                                    , model.WorkStatusMap
                                    , model.SelectedScreen
                                    , model.PreviousDataset
                                    , FSharpValueOption<OpenProjectModel>.ValueNone
                                    , model.IsShuttingDown
                                    , model.WorkQueue
                                    , model.ProgramToLicense
                                    , model.NewVersionAvailable
                                    )
                                , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                                );
                    }
                }
                else
                {
                    var t = DatasetManagement.update(appCtx, datasetManagementCallback, datasetMgmtMsg, openProjectModel);
                    var newModel = new Model
                        ( model.WindowTitle
                        , model.PaneStates
                        , model.GanttColumns
                        , model.ModalDisplay
                        , model.WindowsTaskbarInfo
                        , model.ProjectFinishChartSeriesMode
                        , model.ProjectFinishChartXAxisMode
                        , model.ProjectRemDurChartSeriesMode
                        , model.ProjectRemDurChartXAxisMode
                        , model.ShowDelayAnnotations
                        , model.ExportBarChartModel
                        , model.ExportNetworkModel
                        , model.ReportExportParameters
                        , model.WorkStatusMap
                        , model.SelectedScreen
                        , model.PreviousDataset
                        , FSharpValueOption<OpenProjectModel>.NewValueSome(t.Item1)
                        , model.IsShuttingDown
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , model.NewVersionAvailable
                        );
                    return Tuple.Create(newModel, Cmd.map(FuncConvert.FromFunc<DatasetManagement.Msg, Msg>(Msg.NewDatasetManagement), t.Item2));
                }

            // Simulation
                            
            case 8:
                return updateSimulation(appCtx, msg, model, null);

            // Activities Calculation

            case 9:
                return updateActivitiesCalculation(appCtx, msg, model, null);

            // Timeline

            case 10:
                var selectTimelineNodeMsg = (Msg.SelectTimelineNode) msg;
                var opt = selectTimelineNodeMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 11:
                var selectActivityMsg = (Msg.SelectActivity) msg;
                var selectActivityArgs = selectActivityMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => Timeline.selectActivityAndGotoScreenCmd(model, selectActivityArgs)), model);

            case 12:
                var findActivityMsg = (Msg.FindActivity) msg;
                var findActivityArgs = findActivityMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => Timeline.findActivityAndGotoScreenCmd(model, findActivityArgs)), model);

            case 13:
                var selectScreenMsg = (Msg.SelectScreen) msg;
                var newScreen = selectScreenMsg.item;
                return Tuple.Create
                    ( new Model
                        ( model.WindowTitle
                        , model.PaneStates
                        , model.GanttColumns
                        , model.ModalDisplay
                        , model.WindowsTaskbarInfo
                        , model.ProjectFinishChartSeriesMode
                        , model.ProjectFinishChartXAxisMode
                        , model.ProjectRemDurChartSeriesMode
                        , model.ProjectRemDurChartXAxisMode
                        , model.ShowDelayAnnotations
                        , model.ExportBarChartModel
                        , model.ExportNetworkModel
                        , model.ReportExportParameters
                        , model.WorkStatusMap
                        , newScreen
                        , model.PreviousDataset
                        , model.OpenProjectModel
                        , model.IsShuttingDown
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , model.NewVersionAvailable
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    );

            // Project Finish Report

            case 14:
                var goToReportSectionMsg = (Msg.GoToReportSection) msg;
                var sectionId = goToReportSectionMsg._sectionId;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => Timeline.gotoReportSectionAndGotoScreenCmd(model, sectionId)), model);
            
            case 15:
                var setProjectFinishChartSeriesModeMsg = (Msg.SetProjectFinishChartSeriesMode) msg;
                var seriesMode = setProjectFinishChartSeriesModeMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    Tuple.Create
                    ( new Model
                        ( model.WindowTitle
                        , model.PaneStates
                        , model.GanttColumns
                        , model.ModalDisplay
                        , model.WindowsTaskbarInfo
                        , seriesMode
                        , model.ProjectFinishChartXAxisMode
                        , model.ProjectRemDurChartSeriesMode
                        , model.ProjectRemDurChartXAxisMode
                        , model.ShowDelayAnnotations
                        , model.ExportBarChartModel
                        , model.ExportNetworkModel
                        , model.ReportExportParameters
                        , model.WorkStatusMap
                        , model.SelectedScreen
                        , model.PreviousDataset
                        , model.OpenProjectModel
                        , model.IsShuttingDown
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , model.NewVersionAvailable
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    )), model);
                
            case 16:
                var setProjectFinishChartXAxisModeMsg = (Msg.SetProjectFinishChartXAxisMode) msg;
                var xAxisMode = setProjectFinishChartXAxisModeMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    Tuple.Create
                    ( new Model
                        ( model.WindowTitle
                        , model.PaneStates
                        , model.GanttColumns
                        , model.ModalDisplay
                        , model.WindowsTaskbarInfo
                        , model.ProjectFinishChartSeriesMode
                        , xAxisMode
                        , model.ProjectRemDurChartSeriesMode
                        , model.ProjectRemDurChartXAxisMode
                        , model.ShowDelayAnnotations
                        , model.ExportBarChartModel
                        , model.ExportNetworkModel
                        , model.ReportExportParameters
                        , model.WorkStatusMap
                        , model.SelectedScreen
                        , model.PreviousDataset
                        , model.OpenProjectModel
                        , model.IsShuttingDown
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , model.NewVersionAvailable
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    )), model);
            
            // Remaining Duration Report
            
            case 17:
                var setProjectRemDurChartSeriesModeMsg = (Msg.SetProjectRemDurChartSeriesMode) msg;
                seriesMode = setProjectRemDurChartSeriesModeMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    Tuple.Create
                    ( new Model
                        ( model.WindowTitle
                        , model.PaneStates
                        , model.GanttColumns
                        , model.ModalDisplay
                        , model.WindowsTaskbarInfo
                        , model.ProjectFinishChartSeriesMode
                        , model.ProjectFinishChartXAxisMode
                        , seriesMode
                        , model.ProjectRemDurChartXAxisMode
                        , model.ShowDelayAnnotations
                        , model.ExportBarChartModel
                        , model.ExportNetworkModel
                        , model.ReportExportParameters
                        , model.WorkStatusMap
                        , model.SelectedScreen
                        , model.PreviousDataset
                        , model.OpenProjectModel
                        , model.IsShuttingDown
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , model.NewVersionAvailable
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    )), model);

            case 18:
                var setProjectRemDurChartXAxisModeMsg = (Msg.SetProjectRemDurChartXAxisMode) msg;
                xAxisMode = setProjectRemDurChartXAxisModeMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    Tuple.Create
                    ( new Model
                        ( model.WindowTitle
                        , model.PaneStates
                        , model.GanttColumns
                        , model.ModalDisplay
                        , model.WindowsTaskbarInfo
                        , model.ProjectFinishChartSeriesMode
                        , model.ProjectFinishChartXAxisMode
                        , model.ProjectRemDurChartSeriesMode
                        , xAxisMode
                        , model.ShowDelayAnnotations
                        , model.ExportBarChartModel
                        , model.ExportNetworkModel
                        , model.ReportExportParameters
                        , model.WorkStatusMap
                        , model.SelectedScreen
                        , model.PreviousDataset
                        , model.OpenProjectModel
                        , model.IsShuttingDown
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , model.NewVersionAvailable
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    )), model);
        
            // Export
        
            case 19:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                {
                    var t = Report.Core.update(model, msg);
                    return Tuple.Create
                    (
                    new Model
                    ( model.WindowTitle
                    , model.PaneStates
                    , model.GanttColumns
                    , model.ModalDisplay
                    , model.WindowsTaskbarInfo
                    , model.ProjectFinishChartSeriesMode
                    , model.ProjectFinishChartXAxisMode
                    , model.ProjectRemDurChartSeriesMode
                    , model.ProjectRemDurChartXAxisMode
                    , model.ShowDelayAnnotations
                    , t.Item1
                    , model.ExportNetworkModel
                    , model.ReportExportParameters
                    , model.WorkStatusMap
                    , model.SelectedScreen
                    , model.PreviousDataset
                    , model.OpenProjectModel
                    , model.IsShuttingDown
                    , model.WorkQueue
                    , model.ProgramToLicense
                    , model.NewVersionAvailable
                    )
                    , Cmd.map(FuncConvert.FromFunc<Report.Core.Msg, Msg>(Msg.NewExportBarChartScreenshot), t.Item2)
                    );
                }), model);
            
            case 20:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                    
            case 21:
                var onReportExportCompleteMsg = (Msg.OnReportExportComplete) msg;
                var exportResult = onReportExportCompleteMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    Tuple.Create
                    ( new Model
                        ( model.WindowTitle
                        , model.PaneStates
                        , model.GanttColumns
                        , model.ModalDisplay
                        , model.WindowsTaskbarInfo
                        , model.ProjectFinishChartSeriesMode
                        , model.ProjectFinishChartXAxisMode
                        , model.ProjectRemDurChartSeriesMode
                        , model.ProjectRemDurChartXAxisMode
                        , model.ShowDelayAnnotations
                        , new ExportBarChartModel
                            ( ExportDestination.WebBrowser
                            , FSharpValueOption<Types.Cancellable<FSharpValueOption<Report.Core.ExportError>>>
                                .NewValueSome(exportResult)
                            )
                        , model.ExportNetworkModel
                        , model.ReportExportParameters
                        , model.WorkStatusMap
                        , model.SelectedScreen
                        , model.PreviousDataset
                        , model.OpenProjectModel
                        , model.IsShuttingDown
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , model.NewVersionAvailable
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    )), model);

            // Multi-select

            case 22:
                model.WorkQueue.TryCancelCurrentSession();
                return Tuple.Create
                    ( model
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    );
            case 23:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    { 
                        var t = MultiSelectModal.update(msg, model);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<MultiSelectModal.Msg, Msg>(Msg.NewMultiSelectModal), t.Item2));
                    }), model);

            // Timeline Document Export (Gantt)

            case 24:
                var ganttSelectRowMsg = (Msg.GanttSelectRow) msg;
                FSharpValueOption<int> selectedActivity = ganttSelectRowMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 25:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 26:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 27:
                var ganttChangeSelectedActivitySubView = (Msg.GanttChangeSelectedActivitySubView) msg;
                var subView = ganttChangeSelectedActivitySubView.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
            
            case 28:
                var setGanttLockMsg = (Msg.SetGanttLock) msg;
                var isEnabled = setGanttLockMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 29:
                var setGanttSortFieldMsg = (Msg.SetGanttSortField) msg;
                var ganttSortField = setGanttSortFieldMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 30:
                var setGanttSortFieldIsAscendingMsg = (Msg.SetGanttSortFieldIsAscending) msg;
                var fieldIsAscending = setGanttSortFieldIsAscendingMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 31:
                var setGanttIsGroupedByWbs = (Msg.SetGanttIsGroupedByWbs) msg;
                var isGrouped = setGanttIsGroupedByWbs.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);

            case 32:
                var setGanttIsFilteringEnabled = (Msg.SetGanttIsFilteringEnabled) msg;
                var isEnabled2 = setGanttIsFilteringEnabled.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 33:
                var setGanttMustAllFiltersMatch = (Msg.SetGanttMustAllFiltersMatch) msg;
                var mustMatch = setGanttMustAllFiltersMatch.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 34:
                var setGanttFilterIsActive = (Msg.SetGanttFilterIsActive) msg;
                var isActive = setGanttFilterIsActive.item2;
                var builtInFilter = setGanttFilterIsActive.item1;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 35:
                var setGanttShowExceptionLines = (Msg.SetGanttShowExceptionLines) msg;
                var showExceptionLines = setGanttShowExceptionLines.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 36:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 37:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 38:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 39:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 40:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);

            case 41:
                var onGanttExportCompleteMsg = (Msg.OnGanttExportComplete) msg;
                Types.Cancellable<FSharpValueOption<Gantt.ExportError>> onGanttExportCompleteMsgResult = onGanttExportCompleteMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    Tuple.Create
                    ( new Model
                        ( model.WindowTitle
                        , model.PaneStates
                        , model.GanttColumns
                        , model.ModalDisplay
                        , model.WindowsTaskbarInfo
                        , model.ProjectFinishChartSeriesMode
                        , model.ProjectFinishChartXAxisMode
                        , model.ProjectRemDurChartSeriesMode
                        , model.ProjectRemDurChartXAxisMode
                        , model.ShowDelayAnnotations
                        , model.ExportBarChartModel
                        , model.ExportNetworkModel
                        , new ReportExportParameters
                            ( WhenExportComplete.NewRaiseModal
                                (ExportModalResult.NewGantt(onGanttExportCompleteMsgResult))
                            , model.ReportExportParameters.ScreenWhereExportBegan
                            , model.ReportExportParameters.ProjectNetworkReportExcludedSections
                            , model.ReportExportParameters.ProjectRemainingDurationReportExcludedSections
                            , model.ReportExportParameters.ProjectFinishPersonalizeModel
                            )
                        , model.WorkStatusMap
                        , model.SelectedScreen
                        , model.PreviousDataset
                        , model.OpenProjectModel
                        , model.IsShuttingDown
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , model.NewVersionAvailable
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    )), model);

            case 42:
                model.WorkQueue.TryCancelCurrentSession();
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);

            case 43:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            // Settings Modal

            case 44:
                var labelsModeMsg = (Msg.SetLabelsMode) msg;
                var setLabelsMode = labelsModeMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    { 
                        var t = Settings.update(msg, model, Settings.Msg.DoNothing, false);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Settings.Msg, Msg>(Msg.NewSettings), t.Item2));
                    }), model);
                
            case 46:
                var setIsLegendPaneExpandedMsg = (Msg.SetIsLegendPaneExpanded) msg;
                var isExpanded = setIsLegendPaneExpandedMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    { 
                        var t = Settings.update(msg, model, Settings.Msg.DoNothing, false);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Settings.Msg, Msg>(Msg.NewSettings), t.Item2));
                    }), model);
                
            case 45:
                var setColorsModeMsg = (Msg.SetColorsMode) msg;
                var colorsMode = setColorsModeMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    { 
                        var t = Settings.update(msg, model, Settings.Msg.DoNothing, false);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Settings.Msg, Msg>(Msg.NewSettings), t.Item2));
                    }), model);
                
            case 47:
                var setPartitionSchemeMsg = (Msg.SetPartitionScheme) msg;
                var timelinePartitionScheme = setPartitionSchemeMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    { 
                        var t = Settings.update(msg, model, Settings.Msg.DoNothing, false);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Settings.Msg, Msg>(Msg.NewSettings), t.Item2));
                    }), model);
                
            case 48:
                var setShowDelayAnnotationsMsg = (Msg.SetShowDelayAnnotations) msg;
                var showDelayAnnotations = setShowDelayAnnotationsMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    Tuple.Create
                        ( new Model
                            ( model.WindowTitle
                            , model.PaneStates
                            , model.GanttColumns
                            , model.ModalDisplay
                            , model.WindowsTaskbarInfo
                            , model.ProjectFinishChartSeriesMode
                            , model.ProjectFinishChartXAxisMode
                            , model.ProjectRemDurChartSeriesMode
                            , model.ProjectRemDurChartXAxisMode
                            , showDelayAnnotations
                            , model.ExportBarChartModel
                            , model.ExportNetworkModel
                            , model.ReportExportParameters
                            , model.WorkStatusMap
                            , model.SelectedScreen
                            , model.PreviousDataset
                            , model.OpenProjectModel
                            , model.IsShuttingDown
                            , model.WorkQueue
                            , model.ProgramToLicense
                            , model.NewVersionAvailable
                            )
                        , Cmd.none<Program.Msg>()
                        )), model);
                
            case 49:
                var setNodeExpansionMsg = (Msg.SetNodeExpansion) msg;
                int node = setNodeExpansionMsg.item1;
                bool b = setNodeExpansionMsg.item2;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    { 
                        var t = Settings.update(msg, model, Settings.Msg.DoNothing, false);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Settings.Msg, Msg>(Msg.NewSettings), t.Item2));
                    }), model);

            // Find Activity

            case 50:
                var setIsFindActiveMsg = (Msg.SetIsFindActive) msg;
                bool openSearchAutomatically = setIsFindActiveMsg._openSearchAutomatically;
                var isActive2 = setIsFindActiveMsg._isActive;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);

            case 51:
                var setActivityToFindMsg = (Msg.SetActivityToFind) msg;
                var actToFind = setActivityToFindMsg.item1;
                var focusActivity = setActivityToFindMsg._focusOnActivity;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => 
                    {
                        var (updatedModel, cmds) = Timeline.update(model, msg);
                        return Tuple.Create(updatedModel, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), cmds));
                    }), model);

            case 52:
                var setTargetActivityViewMsg = (Msg.SetTargetActivityView) msg;
                var elementHandle = setTargetActivityViewMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => 
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);

            case 53:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 54:
                var editNearCriticalMsg = (Msg.EditNearCritical) msg;
                var distanceToCriticalUi = editNearCriticalMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => 
                    { 
                        var t = Settings.update(msg, model, Settings.Msg.DoNothing, false);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Settings.Msg, Msg>(Msg.NewSettings), t.Item2));
                    }), model);

            case 55:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => 
                    { 
                        var t = Settings.update(msg, model, Settings.Msg.DoNothing, false);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Settings.Msg, Msg>(Msg.NewSettings), t.Item2));
                    }), model);

            case 56:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => 
                    { 
                        var t = Settings.update(msg, model, Settings.Msg.DoNothing, false);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Settings.Msg, Msg>(Msg.NewSettings), t.Item2));
                    }), model);

            case 57:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);

            case 58:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    { 
                        var t = Settings.update(msg, model, Settings.Msg.DoNothing, false);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Settings.Msg, Msg>(Msg.NewSettings), t.Item2));
                    }), model);
                
            case 59:
                return Tuple.Create
                    ( new Model
                        ( model.WindowTitle
                        , model.PaneStates
                        , model.GanttColumns
                        , ModalDisplay.NoModal
                        , model.WindowsTaskbarInfo
                        , model.ProjectFinishChartSeriesMode
                        , model.ProjectFinishChartXAxisMode
                        , model.ProjectRemDurChartSeriesMode
                        , model.ProjectRemDurChartXAxisMode
                        , model.ShowDelayAnnotations
                        , model.ExportBarChartModel
                        , model.ExportNetworkModel
                        , model.ReportExportParameters
                        , model.WorkStatusMap
                        , model.SelectedScreen
                        , model.PreviousDataset
                        , model.OpenProjectModel
                        , model.IsShuttingDown
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , model.NewVersionAvailable
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    );
                
            case 60:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    { 
                        var t = Settings.confirmAnalysisSettingsUpdate(msg, model, model.OpenProjectModel.Value);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Settings.Msg, Msg>(Msg.NewSettings), t.Item2));
                    }), model);

            // Window layout

            case 61:
                var updatePanesMsg = (Msg.UpdatePanes) msg;
                var setting = updatePanesMsg._setting;
                ScreenPaneState screenPaneStates = updatePanesMsg._state;
                PaneStates paneStates = updatePanesMsg.item1;
                var serializedStates = Serialization.ScreenPaneState.serialize(screenPaneStates);
                tryWriteGlobalSetting(appCtx.Database, setting, serializedStates);
                return Tuple.Create
                    ( new Model
                        ( model.WindowTitle
                        , paneStates
                        , model.GanttColumns
                        , model.ModalDisplay
                        , model.WindowsTaskbarInfo
                        , model.ProjectFinishChartSeriesMode
                        , model.ProjectFinishChartXAxisMode
                        , model.ProjectRemDurChartSeriesMode
                        , model.ProjectRemDurChartXAxisMode
                        , model.ShowDelayAnnotations
                        , model.ExportBarChartModel
                        , model.ExportNetworkModel
                        , model.ReportExportParameters
                        , model.WorkStatusMap
                        , model.SelectedScreen
                        , model.PreviousDataset
                        , model.OpenProjectModel
                        , model.IsShuttingDown
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , model.NewVersionAvailable
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    );

            // Gantt Column Upate

            case 62:
                var updateGanttColumnsMsg = (Msg.UpdateGanttColumns) msg;
                GanttColumn[] ganttColumns = updateGanttColumnsMsg.item;
                var x = Serialization.GanttColumns.serialize(ganttColumns);
                tryWriteGlobalSetting(appCtx.Database, "gantt columns", x);
                return Tuple.Create
                    ( new Model
                        ( model.WindowTitle
                        , model.PaneStates
                        , ganttColumns
                        , model.ModalDisplay
                        , model.WindowsTaskbarInfo
                        , model.ProjectFinishChartSeriesMode
                        , model.ProjectFinishChartXAxisMode
                        , model.ProjectRemDurChartSeriesMode
                        , model.ProjectRemDurChartXAxisMode
                        , model.ShowDelayAnnotations
                        , model.ExportBarChartModel
                        , model.ExportNetworkModel
                        , model.ReportExportParameters
                        , model.WorkStatusMap
                        , model.SelectedScreen
                        , model.PreviousDataset
                        , model.OpenProjectModel
                        , model.IsShuttingDown
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , model.NewVersionAvailable
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    );

            case 63:
                var reanalysisCompletedAfterTargetChangedMsg = (Msg.ReanalysisCompletedAfterTargetChanged) msg;
                var partitionedDataset = reanalysisCompletedAfterTargetChangedMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    DelayCalculation.gotoFilteredActivitiesAfterAnalysis(appCtx, model, partitionedDataset)),
                    model);

            case 64:
                var reanalysisCompletedAfterNearCriticalEditMsg = (Msg.ReanalysisCompletedAfterNearCriticalEdit) msg;
                partitionedDataset = reanalysisCompletedAfterNearCriticalEditMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    DelayCalculation.gotoFilteredActivitiesAfterAnalysis(appCtx, model, partitionedDataset)),
                    model);

            case 65:
                var reanalysisCompletedAfterAnalysisSettingsUpdatedMsg =
                    (Msg.ReanalysisCompletedAfterAnalysisSettingsUpdated) msg;
                partitionedDataset = reanalysisCompletedAfterAnalysisSettingsUpdatedMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    DelayCalculation.gotoFilteredActivitiesAfterAnalysisSettingUpdate(appCtx, model, partitionedDataset)),
                    model);

            case 66:
                var selectNetworkNodeMsg = (Msg.SelectNetworkNode) msg;
                NodeClickType nodeClickType = selectNetworkNodeMsg.item1;
                int sNetRepPosUid = selectNetworkNodeMsg.item2;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);

            // Annotation pages
            case 67:
                var moveActivityToPageMsg = (Msg.SetAnnotationPages) msg;
                var annotationPages = moveActivityToPageMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Settings.update(msg, model, Settings.Msg.DoNothing, false);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Settings.Msg, Msg>(Msg.NewSettings), t.Item2));
                    }), model);
                
            case 68:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => 
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);

            case 69:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => 
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);
                
            case 70:
                var goToNetworkActivityMsg = (Msg.GoToNetworkActivity) msg;
                FSharpValueOption<int> networkActivityIdx = goToNetworkActivityMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => Timeline.updateAndGotoActivityNetwork(model, networkActivityIdx)),
                    model);

            case 71:
                var goToGanttActivityMsg = (Msg.GoToGanttActivity) msg;
                var focusBehvaior = goToGanttActivityMsg._focusBehvaior;
                FSharpValueOption<int> ganttIdx = goToGanttActivityMsg.item1;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() => Timeline.updateAndGotoActivityGantt(model, focusBehvaior, ganttIdx)),
                    model);

            case 72:
                var changeRevisionSortKeyMsg = (Msg.ChangeRevisionSortKey) msg;
                SyntheticEventKind syntheticEventKind = changeRevisionSortKeyMsg.item1;
                int keyNumber = changeRevisionSortKeyMsg._keyNumber;
                var revisionKey = changeRevisionSortKeyMsg.item3;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);

            case 73:
                var changeRevisionSortKeyDirectionMsg = (Msg.ChangeRevisionSortKeyDirection) msg;
                syntheticEventKind = changeRevisionSortKeyDirectionMsg.item1;
                keyNumber = changeRevisionSortKeyDirectionMsg._keyNumber;
                var revisionKeyDirection = changeRevisionSortKeyDirectionMsg.item3;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc(() =>
                    {
                        var t = Timeline.update(model, msg);
                        return Tuple.Create(t.Item1, Cmd.map(FuncConvert.FromFunc<Timeline.Msg, Msg>(Msg.NewTimeline), t.Item2));
                    }), model);

            // Telemetry
            
            case 74:
                return Tuple.Create
                    ( new Model
                        ( model.WindowTitle
                        , model.PaneStates
                        , model.GanttColumns
                        , ModalDisplay.NewSimpleMessage("Sending Logs")
                        , model.WindowsTaskbarInfo
                        , model.ProjectFinishChartSeriesMode
                        , model.ProjectFinishChartXAxisMode
                        , model.ProjectRemDurChartSeriesMode
                        , model.ProjectRemDurChartXAxisMode
                        , model.ShowDelayAnnotations
                        , model.ExportBarChartModel
                        , model.ExportNetworkModel
                        , model.ReportExportParameters
                        , model.WorkStatusMap
                        , model.SelectedScreen
                        , model.PreviousDataset
                        , model.OpenProjectModel
                        , model.IsShuttingDown
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , model.NewVersionAvailable
                        )
                    , Cmd.OfAsync.perform<Unit, int, Msg>
                        ( FuncConvert.FromFunc<Unit, FSharpAsync<int>>(appCtx.TelemetryPrompter.DrainTelemetryEmailsAsync)
                        , null as Unit
                        , FuncConvert.FromFunc((int i) => Msg.NewSendLogsResult(i))
                        )
                    );
                
            case 75:
                return Tuple.Create
                    ( new Model
                        ( model.WindowTitle
                        , model.PaneStates
                        , model.GanttColumns
                        , ModalDisplay.NoModal
                        , model.WindowsTaskbarInfo
                        , model.ProjectFinishChartSeriesMode
                        , model.ProjectFinishChartXAxisMode
                        , model.ProjectRemDurChartSeriesMode
                        , model.ProjectRemDurChartXAxisMode
                        , model.ShowDelayAnnotations
                        , model.ExportBarChartModel
                        , model.ExportNetworkModel
                        , model.ReportExportParameters
                        , model.WorkStatusMap
                        , model.SelectedScreen
                        , model.PreviousDataset
                        , model.OpenProjectModel
                        , model.IsShuttingDown
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , model.NewVersionAvailable
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    );

            case 76:
                return Tuple.Create
                    ( new Model
                        ( model.WindowTitle
                        , model.PaneStates
                        , model.GanttColumns
                        , ModalDisplay.NewSimpleMessage("Saving")
                        , model.WindowsTaskbarInfo
                        , model.ProjectFinishChartSeriesMode
                        , model.ProjectFinishChartXAxisMode
                        , model.ProjectRemDurChartSeriesMode
                        , model.ProjectRemDurChartXAxisMode
                        , model.ShowDelayAnnotations
                        , model.ExportBarChartModel
                        , model.ExportNetworkModel
                        , model.ReportExportParameters
                        , model.WorkStatusMap
                        , model.SelectedScreen
                        , model.PreviousDataset
                        , model.OpenProjectModel
                        , true
                        , model.WorkQueue
                        , model.ProgramToLicense
                        , model.NewVersionAvailable
                        )
                    , Cmd.OfAsync.perform<Unit, Unit, Msg>
                        ( FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(appCtx.TelemetryPrompter.AbortTelemetryAsync)
                        , null as Unit
                        , FuncConvert.FromFunc((Unit unit) => Msg.ShutDown)
                        )
                    );
                
            case 77:
                System.Windows.Application.Current.Shutdown();
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
   
            // Aggregate
            
            case 78:
                var errorOccurredMsg = (Msg.ErrorOccurred) msg;
                var exn = errorOccurredMsg.item;

                if (causedBySimulationDidNotHalt(exn)) {
                    System.Windows.MessageBox.Show("The simulation is hung in one or more periods. Please contact Belrovel.");
                }
                else
                {
                    System.Windows.MessageBox.Show((exn.ToString()));
                }
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
                
            case 79:
                var compoundMsg = (Msg.CompoundMsg) msg;
                IEnumerable<Msg> msgs = compoundMsg.item;

                return Tuple.Create
                    ( model
                    , Cmd.batch<IEnumerable<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>, Msg>
                        ( msgs.Select(m => Cmd.OfFunc.result(m)) )
                    );
            default:
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
        }
    }
}
