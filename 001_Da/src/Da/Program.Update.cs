/*
 * Computes the application's next state and follow-up commands in the Elmish style: given the
 * application context, one message and the current model, update returns a new model plus a
 * command list. A switch on the message's union tag picks each case. Most cases rebuild the
 * immutable Model with one or two fields changed and every other field copied. Many cases instead
 * hand a callback to ifDatasetExists, which calls it with the loaded dataset model. Side effects
 * run here too: license checks, shell launches of addresses, writes of global settings to the
 * database, and async commands for the dataset calculation, telemetry and shutdown. Once the
 * shutdown sequence has set isShuttingDown, update drops every message except ShutDown.
 */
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
    /// <summary>
    /// Returns the next model paired with a command list, where each command is a function that
    /// receives the dispatch function. An empty list means no follow-up. A command built with
    /// Cmd.OfFunc.result dispatches its message right away, so that message comes back through
    /// update as a separate call. Every branch returns, so nothing after the switch is needed.
    /// </summary>
    public static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> update
        (ApplicationContext appCtx, Msg msg, Model model)
    {
        // Shutdown guard. Tag 76 sets isShuttingDown to true. From then on, any message not equal
        // to Msg.ShutDown returns the model unchanged with no commands, so no late result can
        // restart work. ShutDown itself falls through to the switch below.
        if (model.isShuttingDown)
        {
            // Equals compares against the ShutDown union value. A case that carries no fields is
            // matched exactly by this comparison.
            if (!msg.Equals(Msg.ShutDown))
            {
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
            }
        }

        // Tag is the integer index of the Msg union case. The case labels are not in numeric
        // order, for example 3 and 4 come after 7 and 46 comes before 45, which has no effect on
        // matching. Any tag without a label reaches the default branch and leaves the model
        // unchanged.
        switch (msg.Tag)
        {
            // Tag 0 checks the license with the flags false, true. On success it queues
            // OpenDataset; otherwise it queues Exit. In both outcomes the model is unchanged.
            case 0:
                // Variables declared in one switch section are in scope for the whole switch
                // block. That is why the Tag 1 and Tag 3 cases below assign hasLicense without
                // declaring it again.
                bool hasLicense = appCtx.TelemetryPrompter.CheckLicense(appCtx.mainWindow, false, true);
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
            // Tag 1 checks the license with the opposite flags, true, false. Success only keeps
            // the current state, while failure queues Exit.
            case 1:
                hasLicense = appCtx.TelemetryPrompter.CheckLicense(appCtx.mainWindow, true, false);
                if (hasLicense)
                {
                    return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
                }
                else
                {
                    return Tuple.Create(model, Cmd.OfFunc.result(Msg.Exit));
                }
            case 2:
                // Tag 2 shows the telemetry prompt synchronously, owned by the main window, before
                // update returns. The model is not changed.
                appCtx.TelemetryPrompter.ShowTelemetryPrompt(appCtx.mainWindow);
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
            case 5:
                // Tag 5 stores the reported version string in newVersion as ValueSome. The other
                // twenty fields are copied over.
                var newVersionDetectedMsg = (Msg.NewVersionDetected) msg;
                var newVersion = newVersionDetectedMsg.item;
                // Model is built through a positional constructor with 21 arguments. The argument
                // order must stay in step with the constructor, because swapping two arguments of
                // the same type, such as two controllers, still compiles.
                return Tuple.Create
                    ( new Model
                        ( model.title
                        , model.paneStates
                        , model.ganttColumns
                        , model.modalDisplay
                        , model.dataset
                        , model.ganttController
                        , model.ganttSelectedActivityDetailsController
                        , model.ganttSelectedWbsNodeDetailsController
                        , model.ganttPredecessorsController
                        , model.ganttSuccessorsController
                        , model.ganttSlimController
                        , model.ganttScheduleDetailsController
                        , model.timelineListBox
                        , model.reportTableOfContentsListBox
                        , model.screen
                        , model.isNetworkScreenEnabled
                        , model.openProjectModel
                        , model.isShuttingDown
                        , model.cancellationSessionManager
                        , model.calculationProgressVM
                        , FSharpValueOption<string>.NewValueSome(newVersion)
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    );
            // Tag 6 opens a fixed release-notes address and leaves the model as it was.
            case 6:
                try
                {
                    var psi = new ProcessStartInfo("https://releases.example/release_notes.php?prod=sda");
                    // With UseShellExecute set to true, the operating system's default handler
                    // opens the address. Without it, Process.Start would try to run the address as
                    // an executable file.
                    psi.UseShellExecute = true;
                    // Process.Start can return null when no new process is started, for example
                    // when an existing handler process takes the request. Only a non-null handle
                    // is disposed.
                    var p = Process.Start(psi);
                    if (p is not null)
                    {
                        p.Dispose();
                    }
                }
                catch (Exception e)
                {}
                // The command list is empty whether or not the launch succeeded, because any
                // exception from starting the process is caught above.
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);

            case 7:
                // Tag 7 is the same as Tag 6, except that the shell opens the address carried in
                // the message's _url field.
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
                // Tag 3 opens the dataset dialog. The license is checked again with the same flags
                // as Tag 0, and a failed check queues Exit before any dialog state is created.
                hasLicense = appCtx.TelemetryPrompter.CheckLicense(appCtx.mainWindow, false, true);
                if (!hasLicense)
                {
                    return Tuple.Create(model, Cmd.OfFunc.result (Msg.Exit));
                }
                var c = model.openProjectModel;
                // A Some value means a dataset-management dialog model already exists. A second
                // request is ignored, so the existing dialog state is not replaced.
                if (c.IsSome)
                {
                    return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
                }
                // This installs a fresh emptyOpenProjectModel built from the application database
                // and queues LoadDialog. LoadDialog is wrapped by NewDatasetManagement, so it
                // arrives back through the Tag 4 branch.
                return Tuple.Create 
                    ( new Model
                        ( model.title
                        , model.paneStates
                        , model.ganttColumns
                        , model.modalDisplay
                        , model.dataset
                        , model.ganttController
                        , model.ganttSelectedActivityDetailsController
                        , model.ganttSelectedWbsNodeDetailsController
                        , model.ganttPredecessorsController
                        , model.ganttSuccessorsController
                        , model.ganttSlimController
                        , model.ganttScheduleDetailsController
                        , model.timelineListBox
                        , model.reportTableOfContentsListBox
                        , model.screen
                        , model.isNetworkScreenEnabled
                        , FSharpValueOption<OpenProjectModel>.NewValueSome
                            (emptyOpenProjectModel(appCtx.database))
                        , model.isShuttingDown
                        , model.cancellationSessionManager
                        , model.calculationProgressVM
                        , model.newVersion
                        )
                    , Cmd.OfFunc.result (Msg.NewDatasetManagement(DatasetManagement.Msg.LoadDialog))
                    );
            case 4:
                // Tag 4 routes messages for the dataset-management child. Internal messages go to
                // the child's own update, and external messages are handled by this parent.
                var dmMsg = (Msg.DatasetManagement) msg;
                var datasetMgmtMsg = dmMsg.item;

                var openProjectModelValueOpt = model.openProjectModel;
                // The message is dropped when no dialog model exists or when it is the NoOp case.
                // This means child messages that arrive after the dialog was closed are discarded
                // here.
                if (openProjectModelValueOpt.IsNone || datasetMgmtMsg.IsNoOp)
                {
                    return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
                }
                var openProjectModel = openProjectModelValueOpt.Value;
                // External messages are ones the child emits for the parent to act on. In every
                // branch below, the dialog model is cleared to ValueNone.
                if (datasetMgmtMsg.IsExternal)
                {
                    var externalDatasetMgmtMsg = ((DatasetManagement.Msg.External) datasetMgmtMsg).item;
        
                    DispatcherOperation op = Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                        {
                        }), DispatcherPriority.Background);

                    // Property patterns take the needed fields out of each external case. Any case
                    // not matched falls to the default branch.
                    switch (externalDatasetMgmtMsg)
                    {
                        // A loaded dataset closes the dialog, shows the calculation-progress
                        // modal, retitles the window and starts the calculation asynchronously.
                        case DatasetManagement.ExternalMsg.DatasetLoaded { _storedDataset: var storedDataset
                                                                         , item3: var loadedDataset
                                                                         , _datasetName: var datasetName
                                                                         }:
                            var progress = new Progress<DelayCalculation.CalculationProgress>(p =>
                            {
                                // Progress<T> captures the synchronization context that is current
                                // when it is constructed and posts each report there. Each report
                                // then builds a CalculationProgressReporter over the model as it
                                // was before this update and invokes it.
                                new CalculationProgressReporter(model).Invoke(p);
                            });
                            // The title joins a fixed prefix with the dataset name. For a dataset
                            // named "Tower B", the title ends in "♢  Tower B".
                            return Tuple.Create(new Model
                            ( $"Belrovel Delay Analyzer 0.60.2  ♢  {datasetName}"
                            , model.paneStates
                            , model.ganttColumns
                            , ModalDisplay.CalculationProgress
                            , model.dataset
                            , model.ganttController
                            , model.ganttSelectedActivityDetailsController
                            , model.ganttSelectedWbsNodeDetailsController
                            , model.ganttPredecessorsController
                            , model.ganttSuccessorsController
                            , model.ganttSlimController
                            , model.ganttScheduleDetailsController
                            , model.timelineListBox
                            , model.reportTableOfContentsListBox
                            , model.screen
                            , model.isNetworkScreenEnabled
                            , FSharpValueOption<OpenProjectModel>.ValueNone
                            , model.isShuttingDown
                            , model.cancellationSessionManager
                            , model.calculationProgressVM
                            , model.newVersion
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
                                , new CalculationResultToMsg(model, storedDataset, loadedDataset, datasetName)
                                , FuncConvert.FromFunc((Exception ex) => Msg.NewErrorOccurred(ex))
                                )
                            );
                        // An error from the child closes the dialog and is dispatched again as the
                        // top-level ErrorOccurred message. Tag 78 then shows it in a message box.
                        case DatasetManagement.ExternalMsg.ErrorOccurred { item: var error }:
                            var newModel = new Model
                                ( model.title
                                , model.paneStates
                                , model.ganttColumns
                                , model.modalDisplay
                                , model.dataset
                                , model.ganttController
                                , model.ganttSelectedActivityDetailsController
                                , model.ganttSelectedWbsNodeDetailsController
                                , model.ganttPredecessorsController
                                , model.ganttSuccessorsController
                                , model.ganttSlimController
                                , model.ganttScheduleDetailsController
                                , model.timelineListBox
                                , model.reportTableOfContentsListBox
                                , model.screen
                                , model.isNetworkScreenEnabled
                                , FSharpValueOption<OpenProjectModel>.ValueNone
                                , model.isShuttingDown
                                , model.cancellationSessionManager
                                , model.calculationProgressVM
                                , model.newVersion
                                );
                            return Tuple.Create
                                ( newModel
                                , Cmd.OfFunc.result(Msg.NewErrorOccurred(error))
                                );
                        // Any other external message only closes the dialog, with no follow-up
                        // command.
                        default:
                            return Tuple.Create
                                ( new Model
                                    ( model.title
                                    , model.paneStates
                                    , model.ganttColumns
                                    , model.modalDisplay
                                    , model.dataset
                                    , model.ganttController
                                    , model.ganttSelectedActivityDetailsController
                                    , model.ganttSelectedWbsNodeDetailsController
                                    , model.ganttPredecessorsController
                                    , model.ganttSuccessorsController
                                    , model.ganttSlimController
                                    , model.ganttScheduleDetailsController
                                    , model.timelineListBox
                                    , model.reportTableOfContentsListBox
                                    , model.screen
                                    , model.isNetworkScreenEnabled
                                    , FSharpValueOption<OpenProjectModel>.ValueNone
                                    , model.isShuttingDown
                                    , model.cancellationSessionManager
                                    , model.calculationProgressVM
                                    , model.newVersion
                                    )
                                , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                                );
                    }
                }
                else
                {
                    // Internal messages are passed to DatasetManagement.update together with the
                    // current dialog model. The call returns the child's new model in Item1 and
                    // the child's commands in Item2.
                    var t = DatasetManagement.update(appCtx, DispatchDatasetManagementMsg.Instance, datasetMgmtMsg, openProjectModel);
                    var newModel = new Model
                        ( model.title
                        , model.paneStates
                        , model.ganttColumns
                        , model.modalDisplay
                        , model.dataset
                        , model.ganttController
                        , model.ganttSelectedActivityDetailsController
                        , model.ganttSelectedWbsNodeDetailsController
                        , model.ganttPredecessorsController
                        , model.ganttSuccessorsController
                        , model.ganttSlimController
                        , model.ganttScheduleDetailsController
                        , model.timelineListBox
                        , model.reportTableOfContentsListBox
                        , model.screen
                        , model.isNetworkScreenEnabled
                        , FSharpValueOption<OpenProjectModel>.NewValueSome(t.Item1)
                        , model.isShuttingDown
                        , model.cancellationSessionManager
                        , model.calculationProgressVM
                        , model.newVersion
                        );
                    // Cmd.map wraps each message the child dispatches in NewDatasetManagement.
                    // Those messages re-enter update as Tag 4 and reach the child again, which
                    // closes the child's message loop.
                    return Tuple.Create(newModel, Cmd.map(FuncConvert.FromFunc<DatasetManagement.Msg, Msg>(Msg.NewDatasetManagement), t.Item2));
                }

            // Simulation
                            
            case 8:
                // Tag 8 delegates entirely to updateSimulation, passing null as the last argument.
                return updateSimulation(appCtx, msg, model, null);

            // Activities Calculation

            case 9:
                // Tag 9 delegates to handleCancelDatasetProcessing with the same argument shape as
                // the simulation case.
                return handleCancelDatasetProcessing(appCtx, msg, model, null);

            // Timeline

            case 10:
                // Tag 10 and most later tags follow the same pattern. The callback, either an
                // update object built from the model and the message payload or an F# function,
                // receives the dataset model and returns the same model-and-commands pair that
                // update returns.
                var selectTimelineNodeMsg = (Msg.SelectTimelineNode) msg;
                var opt = selectTimelineNodeMsg.item;
                return ifDatasetExists<Msg>(new SelectTimelineNodeUpdate(model, opt), model);
                
            case 11:
                // Tag 11 selects an activity, with the arguments the message carries.
                var selectActivityMsg = (Msg.SelectActivity) msg;
                var selectActivityArgs = selectActivityMsg.item;
                return ifDatasetExists<Msg>(new SelectActivity(model, selectActivityArgs), model);

            case 12:
                // Tag 12 runs the find step with the find arguments the message carries.
                var findActivityMsg = (Msg.FindActivity) msg;
                var findActivityArgs = findActivityMsg.item;
                return ifDatasetExists<Msg>(new FindActivity(model, findActivityArgs), model);

            case 13:
                // Tag 13 switches the screen without going through ifDatasetExists. Only the
                // screen field changes.
                var selectScreenMsg = (Msg.SelectScreen) msg;
                var newScreen = selectScreenMsg.item;
                return Tuple.Create
                    ( new Model
                        ( model.title
                        , model.paneStates
                        , model.ganttColumns
                        , model.modalDisplay
                        , model.dataset
                        , model.ganttController
                        , model.ganttSelectedActivityDetailsController
                        , model.ganttSelectedWbsNodeDetailsController
                        , model.ganttPredecessorsController
                        , model.ganttSuccessorsController
                        , model.ganttSlimController
                        , model.ganttScheduleDetailsController
                        , model.timelineListBox
                        , model.reportTableOfContentsListBox
                        , newScreen
                        , model.isNetworkScreenEnabled
                        , model.openProjectModel
                        , model.isShuttingDown
                        , model.cancellationSessionManager
                        , model.calculationProgressVM
                        , model.newVersion
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    );

            // Project Finish Report

            case 14:
                // Tag 14 moves the report view to the section whose id the message carries.
                var goToReportSectionMsg = (Msg.GoToReportSection) msg;
                var sectionId = goToReportSectionMsg._sectionId;
                return ifDatasetExists<Msg>(new GoToSection(model, sectionId), model);
            
            case 15:
                // Tags 15 and 16 change the project-finish chart's series mode and x-axis mode.
                // Unlike the section jump, their update objects also receive the application
                // context.
                var setProjectFinishChartSeriesModeMsg = (Msg.SetProjectFinishChartSeriesMode) msg;
                var seriesMode = setProjectFinishChartSeriesModeMsg.item;
                return ifDatasetExists<Msg>(new UpdateFinishChartSeriesMode(appCtx, model, seriesMode), model);
                
            case 16:
                var setProjectFinishChartXAxisModeMsg = (Msg.SetProjectFinishChartXAxisMode) msg;
                var xAxisMode = setProjectFinishChartXAxisModeMsg.item;
                return ifDatasetExists<Msg>(new UpdateFinishChartXAxisMode(appCtx, model, xAxisMode), model);
            
            // Remaining Duration Report
            
            case 17:
                // Tags 17 and 18 do the same for the remaining-duration chart. They reuse the
                // seriesMode and xAxisMode variables declared in the finish-chart cases through
                // plain assignment.
                var setProjectRemDurChartSeriesModeMsg = (Msg.SetProjectRemDurChartSeriesMode) msg;
                seriesMode = setProjectRemDurChartSeriesModeMsg.item;
                return ifDatasetExists<Msg>(new UpdateRemDurChartSeriesMode(appCtx, model, seriesMode), model);

            case 18:
                var setProjectRemDurChartXAxisModeMsg = (Msg.SetProjectRemDurChartXAxisMode) msg;
                xAxisMode = setProjectRemDurChartXAxisModeMsg.item;
                return ifDatasetExists<Msg>(new UpdateRemDurChartXAxisMode(appCtx, model, xAxisMode), model);
        
            // Export
        
            case 19:
                // Report export moves through four steps. Tag 19 shows it, Tag 20 starts it with
                // the application context, Tag 21 finishes it with the result from the message,
                // and Tag 23 hides it.
                return ifDatasetExists<Msg>(new ShowReportExport(model), model);
            
            case 20:
                return ifDatasetExists<Msg>(new StartReportExport(appCtx, model), model);
                    
            case 21:
                var onReportExportCompleteMsg = (Msg.OnReportExportComplete) msg;
                var exportResult = onReportExportCompleteMsg.item;
                return ifDatasetExists<Msg>(new FinishReportExport(model, exportResult), model);

            // Multi-select

            case 22:
                // Tag 22 asks the shared cancellation session manager to cancel the current
                // session. The manager is an object held in the model, so the model itself is
                // returned unchanged.
                model.cancellationSessionManager.TryCancelCurrentSession();
                return Tuple.Create
                    ( model
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    );
            case 23:
                return ifDatasetExists<Msg>(new HideReportExport(model), model);

            // Timeline Document Export (Gantt)

            case 24:
                var ganttSelectRowMsg = (Msg.GanttSelectRow) msg;
                // The selected row is a value option of int, so it can carry either a row or
                // ValueNone.
                FSharpValueOption<int> selectedActivity = ganttSelectRowMsg.item;
                return ifDatasetExists<Msg>(new SelectGanttRow(model, selectedActivity), model);
                
            case 25:
                // Tags 25 and 26 move the Gantt selection down or up by means of their own update
                // objects.
                return ifDatasetExists<Msg>(new MoveGanttSelectionDown(model), model);
                
            case 26:
                return ifDatasetExists<Msg>(new MoveGanttSelectionUp(model), model);
                
            case 27:
                var ganttChangeSelectedActivitySubView = (Msg.GanttChangeSelectedActivitySubView) msg;
                var subView = ganttChangeSelectedActivitySubView.item;
                // Tag 27 switches which sub-view the selected-activity details pane shows.
                return ifDatasetExists<Msg>(new SetSelectedActivityDetailsSubView(model, subView), model);
            
            case 28:
                var setGanttLockMsg = (Msg.SetGanttLock) msg;
                var isEnabled = setGanttLockMsg.item;
                // Tags 28 through 34 pass the result of ifDatasetExists to
                // thenUpdateGanttStructure. The Gantt structure is therefore recomputed from the
                // model after the lock, sort, grouping or filter change has been applied.
                return thenUpdateGanttStructure(ifDatasetExists<Msg>(new SetLockFilterSortGroup(model, isEnabled), model));
                
            case 29:
                var setGanttSortFieldMsg = (Msg.SetGanttSortField) msg;
                var ganttSortField = setGanttSortFieldMsg.item;
                // Tag 29 sets the sort field. Tag 30 sets whether that sort field is ascending.
                return thenUpdateGanttStructure(ifDatasetExists<Msg>(new SetSortField(appCtx, model, ganttSortField), model));
                
            case 30:
                var setGanttSortFieldIsAscendingMsg = (Msg.SetGanttSortFieldIsAscending) msg;
                var fieldIsAscending = setGanttSortFieldIsAscendingMsg.item;
                return thenUpdateGanttStructure(ifDatasetExists<Msg>(new SetSortFieldIsAscending(appCtx, model, fieldIsAscending), model));
                
            case 31:
                var setGanttIsGroupedByWbs = (Msg.SetGanttIsGroupedByWbs) msg;
                var isGrouped = setGanttIsGroupedByWbs.item;
                // Tag 31 turns grouping by WBS on or off.
                return thenUpdateGanttStructure(ifDatasetExists<Msg>(new SetIsGroupedByWbs(appCtx, model, isGrouped), model));

            case 32:
                var setGanttIsFilteringEnabled = (Msg.SetGanttIsFilteringEnabled) msg;
                var isEnabled2 = setGanttIsFilteringEnabled.item;
                // Tags 32 and 33 turn filtering on or off and choose whether all filters or only
                // some must match.
                return thenUpdateGanttStructure(ifDatasetExists<Msg>(new SetIsFilteringEnabled(appCtx, model, isEnabled2), model));
                
            case 33:
                var setGanttMustAllFiltersMatch = (Msg.SetGanttMustAllFiltersMatch) msg;
                var mustMatch = setGanttMustAllFiltersMatch.item;
                return thenUpdateGanttStructure(ifDatasetExists<Msg>(new SetMustMatchAllFilters(appCtx, model, mustMatch), model));
                
            case 34:
                var setGanttFilterIsActive = (Msg.SetGanttFilterIsActive) msg;
                var isActive = setGanttFilterIsActive.item2;
                var builtInFilter = setGanttFilterIsActive.item1;
                // The message stores the filter in item1 and the active flag in item2. The
                // constructor takes them in the reverse order, active flag first.
                return thenUpdateGanttStructure(ifDatasetExists<Msg>(new SetFilterIsActive(appCtx, model, isActive, builtInFilter), model));
                
            case 35:
                var setGanttShowExceptionLines = (Msg.SetGanttShowExceptionLines) msg;
                var showExceptionLines = setGanttShowExceptionLines.item;
                // Showing exception lines changes only the display, so this result is not passed
                // through thenUpdateGanttStructure.
                return ifDatasetExists<Msg>(new SetShowExceptionLines(appCtx, model, showExceptionLines), model);
                
            case 36:
                // Tag 36 builds a DatasetModelUpdate from the model alone.
                return ifDatasetExists<Msg>(new DatasetModelUpdate(model), model);
                
            case 37:
                // Tags 37 and 38 collapse or expand every Gantt group by means of their update
                // objects.
                return ifDatasetExists<Msg>(new GanttCollapseAll(model), model);
                
            case 38:
                return ifDatasetExists<Msg>(new GanttExpandAll(model), model);
                
            case 39:
                // Gantt export follows the same steps as report export. Tag 39 shows it, Tag 41
                // finishes it with a Cancellable result, Tag 42 cancels it and Tag 43 hides it.
                return ifDatasetExists<Msg>(new ShowGanttExport(model), model);
                
            case 40:
                // Tag 40 builds a DatasetContextUpdate from the application context and the model.
                return ifDatasetExists<Msg>(new DatasetContextUpdate(appCtx, model), model);

            case 41:
                var onGanttExportCompleteMsg = (Msg.OnGanttExportComplete) msg;
                // The export result is Cancellable, wrapping an optional export error. ValueNone
                // inside it means no error was reported.
                Types.Cancellable<FSharpValueOption<Gantt.ExportError>> onGanttExportCompleteMsgResult = onGanttExportCompleteMsg.item;
                return ifDatasetExists<Msg>(new FinishGanttExport(model, onGanttExportCompleteMsgResult), model);

            case 42:
                // Tag 42 cancels through the same session manager as Tag 22 and also leaves the
                // model unchanged.
                model.cancellationSessionManager.TryCancelCurrentSession();
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);

            case 43:
                return ifDatasetExists<Msg>(new HideGanttExport(model), model);
                
            // Settings Modal

            case 44:
                var labelsModeMsg = (Msg.SetLabelsMode) msg;
                var setLabelsMode = labelsModeMsg.item;
                // Tags 44 through 48 apply network and timeline display settings: labels mode,
                // legend pane expansion, colors mode, partition scheme and delay annotations.
                return ifDatasetExists<Msg>(new SetNetworkLabelsMode(model, setLabelsMode), model);
                
            case 46:
                var setIsLegendPaneExpandedMsg = (Msg.SetIsLegendPaneExpanded) msg;
                var isExpanded = setIsLegendPaneExpandedMsg.item;
                return ifDatasetExists<Msg>(new SetLegendPaneExpanded(model, isExpanded), model);
                
            case 45:
                var setColorsModeMsg = (Msg.SetColorsMode) msg;
                var colorsMode = setColorsModeMsg.item;
                return ifDatasetExists<Msg>(new SetNetworkColorsMode(model, colorsMode), model);
                
            case 47:
                var setPartitionSchemeMsg = (Msg.SetPartitionScheme) msg;
                var timelinePartitionScheme = setPartitionSchemeMsg.item;
                return ifDatasetExists<Msg>(new ApplyPartitionScheme(model, timelinePartitionScheme), model);
                
            case 48:
                var setShowDelayAnnotationsMsg = (Msg.SetShowDelayAnnotations) msg;
                var showDelayAnnotations = setShowDelayAnnotationsMsg.item;
                return ifDatasetExists<Msg>(new SetDelayAnnotationsShown(appCtx, model, showDelayAnnotations), model);
                
            case 49:
                var setNodeExpansionMsg = (Msg.SetNodeExpansion) msg;
                int node = setNodeExpansionMsg.item1;
                bool b = setNodeExpansionMsg.item2;
                // The node id is read from item1 and the expanded flag from item2. The constructor
                // takes the flag first and the node second.
                return ifDatasetExists<Msg>(new UpdateWbsNodeExpansion(model, b, node), model);

            // Find Activity

            case 50:
                var setIsFindActiveMsg = (Msg.SetIsFindActive) msg;
                bool openSearchAutomatically = setIsFindActiveMsg._openSearchAutomatically;
                var isActive2 = setIsFindActiveMsg._isActive;
                // Tag 50 passes both named fields, the auto-open flag and the active flag, to the
                // search activation update.
                return ifDatasetExists<Msg>(new SearchActivationUpdate(model, openSearchAutomatically, isActive2), model);

            case 51:
                var setActivityToFindMsg = (Msg.SetActivityToFind) msg;
                var actToFind = setActivityToFindMsg.item1;
                var focusActivity = setActivityToFindMsg._focusOnActivity;
                // Tag 51 passes the activity to find and whether to focus on it.
                return ifDatasetExists<Msg>(new StartActivityUpdate(model, actToFind, focusActivity), model);

            case 52:
                var setTargetActivityViewMsg = (Msg.SetTargetActivityView) msg;
                var elementHandle = setTargetActivityViewMsg.item;
                // Tag 52 changes the target activity view and receives the application context,
                // because the change can lead to reanalysis. Tag 63 handles the message that
                // reports that reanalysis.
                return ifDatasetExists<Msg>(new ChangeTargetUpdate(appCtx, model, elementHandle), model);

            case 53:
                // Tags 53 and 55 through 58 and 60 use plain functions wrapped by
                // FuncConvert.FromFunc, not update objects. Each passes the dataset model on to a
                // named helper.
                return ifDatasetExists<Msg>(FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> d) => update_startNearCriticalEdit(model, d)), model);
                
            case 54:
                var editNearCriticalMsg = (Msg.EditNearCritical) msg;
                var distanceToCriticalUi = editNearCriticalMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> _) => 
                    { 
                        // Tag 54 hands the whole message to Settings.update with
                        // Settings.Msg.DoNothing and false. Only the first two items of its result
                        // are kept, because the callback must return a model-and-commands pair.
                        var t = Settings.update(msg, model, Settings.Msg.DoNothing, false);
                        return Tuple.Create(t.Item1, t.Item2);
                    }), model);

            case 55:
                // Tag 55 restores the near-critical maximum, Tag 56 completes the near-critical
                // edit with the application context, and Tag 57 clears the near-critical
                // threshold.
                return ifDatasetExists<Msg>(FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> d) => update_restoreNearCriticalMax(model, d)), model);

            case 56:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> d) => update_nearcriticalEditCompleted(appCtx, model, d)), model);

            case 57:
                return ifDatasetExists<Msg>(FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> d) => update_clearNearCriticalThreshold(model, d)), model);

            case 58:
                // Tag 58 opens the analysis options, again with the application context.
                return ifDatasetExists<Msg>(FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> d) => update_openAnalysisOptions(appCtx, model, d)), model);
                
            case 59:
                // Tag 59 closes whatever modal is showing by setting it to NoModal. This happens
                // without a dataset check, so it also works before any dataset is loaded.
                return Tuple.Create
                    ( new Model
                        ( model.title
                        , model.paneStates
                        , model.ganttColumns
                        , ModalDisplay.NoModal
                        , model.dataset
                        , model.ganttController
                        , model.ganttSelectedActivityDetailsController
                        , model.ganttSelectedWbsNodeDetailsController
                        , model.ganttPredecessorsController
                        , model.ganttSuccessorsController
                        , model.ganttSlimController
                        , model.ganttScheduleDetailsController
                        , model.timelineListBox
                        , model.reportTableOfContentsListBox
                        , model.screen
                        , model.isNetworkScreenEnabled
                        , model.openProjectModel
                        , model.isShuttingDown
                        , model.cancellationSessionManager
                        , model.calculationProgressVM
                        , model.newVersion
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    );
                
            case 60:
                // Tag 60 applies the analysis settings using the application context and the
                // dataset model.
                return ifDatasetExists<Msg>(FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> d) => applyAnalysisSettings(appCtx, model, d)), model);

            // Window layout

            case 61:
                // Tag 61 carries three things: the setting key, the pane state of one screen, and
                // the full PaneStates. Only the single screen's state is persisted, while the
                // model takes the full set.
                var updatePanesMsg = (Msg.UpdatePanes) msg;
                var setting = updatePanesMsg._setting;
                ScreenPaneState screenPaneStates = updatePanesMsg._state;
                PaneStates paneStates = updatePanesMsg.item1;
                var serializedStates = Serialization.ScreenPaneState.serialize(screenPaneStates);
                // The state is written to the database before the new model is built. The setting
                // key comes from the message, so each screen's layout is stored under its own key.
                tryWriteGlobalSetting(appCtx.database, setting, serializedStates);
                return Tuple.Create
                    ( new Model
                        ( model.title
                        , paneStates
                        , model.ganttColumns
                        , model.modalDisplay
                        , model.dataset
                        , model.ganttController
                        , model.ganttSelectedActivityDetailsController
                        , model.ganttSelectedWbsNodeDetailsController
                        , model.ganttPredecessorsController
                        , model.ganttSuccessorsController
                        , model.ganttSlimController
                        , model.ganttScheduleDetailsController
                        , model.timelineListBox
                        , model.reportTableOfContentsListBox
                        , model.screen
                        , model.isNetworkScreenEnabled
                        , model.openProjectModel
                        , model.isShuttingDown
                        , model.cancellationSessionManager
                        , model.calculationProgressVM
                        , model.newVersion
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    );

            // Gantt Column Upate

            case 62:
                var updateGanttColumnsMsg = (Msg.UpdateGanttColumns) msg;
                GanttColumn[] ganttColumns = updateGanttColumnsMsg.item;
                // Tag 62 serializes the column array and persists it under the fixed key "gantt
                // columns". It then stores the same array in the model.
                var x = Serialization.GanttColumns.serialize(ganttColumns);
                tryWriteGlobalSetting(appCtx.database, "gantt columns", x);
                return Tuple.Create
                    ( new Model
                        ( model.title
                        , model.paneStates
                        , ganttColumns
                        , model.modalDisplay
                        , model.dataset
                        , model.ganttController
                        , model.ganttSelectedActivityDetailsController
                        , model.ganttSelectedWbsNodeDetailsController
                        , model.ganttPredecessorsController
                        , model.ganttSuccessorsController
                        , model.ganttSlimController
                        , model.ganttScheduleDetailsController
                        , model.timelineListBox
                        , model.reportTableOfContentsListBox
                        , model.screen
                        , model.isNetworkScreenEnabled
                        , model.openProjectModel
                        , model.isShuttingDown
                        , model.cancellationSessionManager
                        , model.calculationProgressVM
                        , model.newVersion
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    );

            case 63:
                // Tags 63, 64 and 65 each carry the partitioned dataset produced by a finished
                // reanalysis. Tags 63 and 64 both go to gotoFilteredActivitiesAfterAnalysis, while
                // Tag 65 goes to applyReanalysisResult.
                var reanalysisCompletedAfterTargetChangedMsg = (Msg.ReanalysisCompletedAfterTargetChanged) msg;
                var partitionedDataset = reanalysisCompletedAfterTargetChangedMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> d) =>
                    gotoFilteredActivitiesAfterAnalysis(appCtx, model, partitionedDataset, d)),
                    model);

            case 64:
                var reanalysisCompletedAfterNearCriticalEditMsg = (Msg.ReanalysisCompletedAfterNearCriticalEdit) msg;
                // The partitionedDataset variable declared in the Tag 63 case is reused here
                // through assignment.
                partitionedDataset = reanalysisCompletedAfterNearCriticalEditMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> d) =>
                    gotoFilteredActivitiesAfterAnalysis(appCtx, model, partitionedDataset, d)),
                    model);

            case 65:
                var reanalysisCompletedAfterAnalysisSettingsUpdatedMsg =
                    (Msg.ReanalysisCompletedAfterAnalysisSettingsUpdated) msg;
                partitionedDataset = reanalysisCompletedAfterAnalysisSettingsUpdatedMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> d) =>
                    applyReanalysisResult(appCtx, model, partitionedDataset, d)),
                    model);

            case 66:
                // Tag 66 handles a click on a network node, using the click type and the node's
                // position uid.
                var selectNetworkNodeMsg = (Msg.SelectNetworkNode) msg;
                NodeClickType nodeClickType = selectNetworkNodeMsg.item1;
                int sNetRepPosUid = selectNetworkNodeMsg.item2;
                // The visual structures passed to handleNodeClick are those of the selected
                // timeline period. They are indexed by selectedTimelineEventPtr.period, so period
                // 2 selects the third entry.
                return ifDatasetExists<Msg>(FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> d) =>
                    handleNodeClick(model, sNetRepPosUid, nodeClickType, d, d.partitioned.analyzed.structures.rawArrayUnsafe[d.timelineState.selectedTimelineEventPtr.period].visual, null)), model);

            // Annotation pages
            case 67:
                // Tag 67 updates the annotation pages through the same Settings.update path as Tag
                // 54, with the whole message passed in.
                var moveActivityToPageMsg = (Msg.SetAnnotationPages) msg;
                var annotationPages = moveActivityToPageMsg.item;
                return ifDatasetExists<Msg>(FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> _) =>
                    {
                        var t = Settings.update(msg, model, Settings.Msg.DoNothing, false);
                        return Tuple.Create(t.Item1, t.Item2);
                    }), model);
                
            case 68:
                // Tag 68 cycles backward only when a timeline node is selected. The selected-node
                // option itself is passed on. With no selection, the model is returned unchanged
                // with no commands.
                return ifDatasetExists<Msg>(FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> d) =>
                    d.timelineState.selectedNode.IsSome ? cycleAnnotationBackward(model, d, d.timelineState.selectedNode, null) : Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty)), model);

            case 69:
                // Tag 69 is the forward counterpart of Tag 68, with the same selected-node check.
                return ifDatasetExists<Msg>(FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> d) =>
                    d.timelineState.selectedNode.IsSome ? cycleAnnotationForward(model, d, d.timelineState.selectedNode, null) : Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty)), model);
                
            case 70:
                // Tag 70 shows the network screen, optionally focused on the activity index the
                // message carries.
                var goToNetworkActivityMsg = (Msg.GoToNetworkActivity) msg;
                FSharpValueOption<int> networkActivityIdx = goToNetworkActivityMsg.item;
                return ifDatasetExists<Msg>(new ShowNetworkScreen(model, networkActivityIdx),
                    model);

            case 71:
                var goToGanttActivityMsg = (Msg.GoToGanttActivity) msg;
                // The field name _focusBehvaior is used exactly as the message type spells it.
                var focusBehvaior = goToGanttActivityMsg._focusBehvaior;
                FSharpValueOption<int> ganttIdx = goToGanttActivityMsg.item1;
                return ifDatasetExists<Msg>(new ShowGanttScreen(model, focusBehvaior, ganttIdx),
                    model);

            case 72:
                // Tags 72 and 73 change one revision sort key for a given synthetic event kind.
                // The key number picks which key, and the third item is the new key or its
                // direction.
                var changeRevisionSortKeyMsg = (Msg.ChangeRevisionSortKey) msg;
                SyntheticEventKind syntheticEventKind = changeRevisionSortKeyMsg.item1;
                int keyNumber = changeRevisionSortKeyMsg._keyNumber;
                var revisionKey = changeRevisionSortKeyMsg.item3;
                return ifDatasetExists<Msg>(new UpdateRevisionKey(model, syntheticEventKind, keyNumber, revisionKey), model);

            case 73:
                var changeRevisionSortKeyDirectionMsg = (Msg.ChangeRevisionSortKeyDirection) msg;
                syntheticEventKind = changeRevisionSortKeyDirectionMsg.item1;
                keyNumber = changeRevisionSortKeyDirectionMsg._keyNumber;
                var revisionKeyDirection = changeRevisionSortKeyDirectionMsg.item3;
                return ifDatasetExists<Msg>(new UpdateRevisionKeyDirection(model, syntheticEventKind, keyNumber, revisionKeyDirection), model);

            // Telemetry
            
            case 74:
                // Tag 74 shows a "Sending Logs" modal and runs DrainTelemetryEmailsAsync. The int
                // result is discarded, and the command then dispatches FlushLogsCompleted. The
                // null argument is the Unit input to the async function.
                return Tuple.Create
                    ( new Model
                        ( model.title
                        , model.paneStates
                        , model.ganttColumns
                        , ModalDisplay.NewSimpleMessage("Sending Logs")
                        , model.dataset
                        , model.ganttController
                        , model.ganttSelectedActivityDetailsController
                        , model.ganttSelectedWbsNodeDetailsController
                        , model.ganttPredecessorsController
                        , model.ganttSuccessorsController
                        , model.ganttSlimController
                        , model.ganttScheduleDetailsController
                        , model.timelineListBox
                        , model.reportTableOfContentsListBox
                        , model.screen
                        , model.isNetworkScreenEnabled
                        , model.openProjectModel
                        , model.isShuttingDown
                        , model.cancellationSessionManager
                        , model.calculationProgressVM
                        , model.newVersion
                        )
                    , Cmd.OfAsync.perform<Unit, int, Msg>
                        ( FuncConvert.FromFunc<Unit, FSharpAsync<int>>(appCtx.TelemetryPrompter.DrainTelemetryEmailsAsync)
                        , null as Unit
                        , FuncConvert.FromFunc((int i) => Msg.FlushLogsCompleted)
                        )
                    );
                
            case 75:
                // Tag 75 clears the modal with NoModal and changes nothing else.
                return Tuple.Create
                    ( new Model
                        ( model.title
                        , model.paneStates
                        , model.ganttColumns
                        , ModalDisplay.NoModal
                        , model.dataset
                        , model.ganttController
                        , model.ganttSelectedActivityDetailsController
                        , model.ganttSelectedWbsNodeDetailsController
                        , model.ganttPredecessorsController
                        , model.ganttSuccessorsController
                        , model.ganttSlimController
                        , model.ganttScheduleDetailsController
                        , model.timelineListBox
                        , model.reportTableOfContentsListBox
                        , model.screen
                        , model.isNetworkScreenEnabled
                        , model.openProjectModel
                        , model.isShuttingDown
                        , model.cancellationSessionManager
                        , model.calculationProgressVM
                        , model.newVersion
                        )
                    , FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty
                    );

            case 76:
                // Tag 76 begins shutdown. It shows a "Saving" modal and passes true as the
                // isShuttingDown argument, which is the eighteenth position. It then runs
                // AbortTelemetryAsync and dispatches ShutDown, which the guard at the top of
                // update lets through.
                return Tuple.Create
                    ( new Model
                        ( model.title
                        , model.paneStates
                        , model.ganttColumns
                        , ModalDisplay.NewSimpleMessage("Saving")
                        , model.dataset
                        , model.ganttController
                        , model.ganttSelectedActivityDetailsController
                        , model.ganttSelectedWbsNodeDetailsController
                        , model.ganttPredecessorsController
                        , model.ganttSuccessorsController
                        , model.ganttSlimController
                        , model.ganttScheduleDetailsController
                        , model.timelineListBox
                        , model.reportTableOfContentsListBox
                        , model.screen
                        , model.isNetworkScreenEnabled
                        , model.openProjectModel
                        , true
                        , model.cancellationSessionManager
                        , model.calculationProgressVM
                        , model.newVersion
                        )
                    , Cmd.OfAsync.perform<Unit, Unit, Msg>
                        ( FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(appCtx.TelemetryPrompter.AbortTelemetryAsync)
                        , null as Unit
                        , FuncConvert.FromFunc((Unit unit) => Msg.ShutDown)
                        )
                    );
                
            case 77:
                // Tag 77 asks the WPF application to shut down through
                // Application.Current.Shutdown. A tuple is still returned because the signature
                // requires one.
                System.Windows.Application.Current.Shutdown();
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
   
            // Aggregate
            
            case 78:
                var errorOccurredMsg = (Msg.ErrorOccurred) msg;
                var exn = errorOccurredMsg.item;

                // A hung simulation gets a fixed text. Every other exception is shown in full
                // through ToString, which includes its type, message and stack trace.
                if (isHungSimulation(exn)) {
                    System.Windows.MessageBox.Show("The simulation is hung in one or more periods. Please contact Belrovel.");
                }
                else
                {
                    // MessageBox.Show is modal and blocks this call until the user closes the box.
                    // The model is then returned unchanged.
                    System.Windows.MessageBox.Show((exn.ToString()));
                }
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
                
            case 79:
                // Tag 79 expands a compound message into one immediate command per inner message,
                // batched in enumeration order. Each inner message then passes through update
                // separately, including the shutdown guard. An empty sequence yields an empty
                // batch.
                var compoundMsg = (Msg.CompoundMsg) msg;
                IEnumerable<Msg> msgs = compoundMsg.item;

                return Tuple.Create
                    ( model
                    , Cmd.batch<IEnumerable<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>, Msg>
                        ( msgs.Select(m => Cmd.OfFunc.result(m)) )
                    );
            // Tags with no label of their own, including a tag not in this switch, are ignored,
            // and the current model is kept.
            default:
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
        }
    }
}
