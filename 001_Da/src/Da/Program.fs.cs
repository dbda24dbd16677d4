/*
 * These are the function objects behind an Elmish-style update step for the open dataset. Most
 * take the current DatasetModel, rebuild it with one part changed, and return a new Model with
 * that dataset in its dataset slot, plus a list of commands. Others move focus or highlighting in
 * the network or Gantt views. Changing the backward-pass target shows the calculation-progress
 * modal and starts an async reanalysis, whose outcome is turned back into a message by
 * ReanalysisResultToMsg or ErrorToMsg. SimulationStep, SimulationWithSession and
 * SimulationContinuation are the steps of a task that opens a cancellation session, waits for the
 * Gantt stopping task, then resimulates.
 */
using static Da.Annotations;
using Da.Shared;
using static Da.DelayCalculation;
using FSharp.Control.Tasks;
using TaskBuilder = FSharp.Control.Tasks.TaskBuilder;
using static Da.Gantt;
using static Da.Helpers;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Da.Simulation;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using static Trees;
using BackwardPassTarget = Drarotro.Scheduling.Engine.BackwardPassTarget;
using MsgCommands = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;
using UpdateResult = System.Tuple<Da.Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>;
using Unit = Microsoft.FSharp.Core.Unit;

namespace Da
{
    public static partial class Program
    {
        internal sealed partial class SearchActivationUpdate : FSharpFunc<DatasetModel<GanttViewState>, UpdateResult>
        {
            /// <summary>
            /// Compares the dataset's current find state with the requested isActive. A change from
            /// active to inactive clears the network and Gantt highlights. A change from inactive
            /// to active refocuses the found activity, but only when both a timeline node is
            /// selected and an activity to find is set. If isActive equals the current state,
            /// neither branch runs and only the stored flags are replaced. No commands are
            /// returned.
            /// </summary>
            public override UpdateResult Invoke(DatasetModel<GanttViewState> dataset)
            {
                if (dataset.activityFind.isActive && !isActive)
                {
                    // ValueNone and a null row index clear the highlight in both views, so no
                    // stale highlight stays once search is switched off.
                    dataset.networkView.view.SetHighlightedVertex(FSharpValueOption<int>.ValueNone, true);
                    model.ganttController.SetHighlightedRow(default(int?), true);
                }
                else if (!dataset.activityFind.isActive && isActive)
                {
                    FSharpValueOption<TimelineNodePtr> node = dataset.timelineState.selectedNode;
                    FSharpValueOption<ActivityToFind> activityToFind = dataset.activityFind.activity;
                    if (node.IsSome && activityToFind.IsSome)
                    {
                        // This is called only for its effect on the views; nothing from it goes
                        // into the returned model.
                        Program.focusFoundActivity(model, dataset, node.Item, activityToFind.Item, null);
                    }
                }
                // The found activity is carried over unchanged; only the active flag and the
                // auto-open flag take the requested values.
                ActivityFindState findState = new ActivityFindState(isActive, openSearchAutomatically, dataset.activityFind.activity);
                // Every other field is copied in constructor order, so a dataset field added later
                // must be threaded through here and in each rebuild below.
                DatasetModel<GanttViewState> newDataset = new DatasetModel<GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, findState);
                // The new model copies every field of the old one except the dataset slot, which
                // becomes ValueSome of the rebuilt dataset.
                return new UpdateResult(
                    new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<DatasetModel<GanttViewState>>.NewValueSome(newDataset), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion),
                    MsgCommands.Empty);
            }
        }

        ///<returns>The vertex id if it could be found.</returns>
        [Serializable]
        internal sealed class VertexIdOfGeometry : FSharpFunc<ActivityGeometry, int>
        {
            internal VertexIdOfGeometry()
            {
            }

            /// <summary>
            /// Reads the geometry's box field and uses it directly as the vertex id; no lookup is
            /// done and no failure case exists.
            /// </summary>
            public override int Invoke(ActivityGeometry geom)
            {
                return geom.box;
            }

            /// <summary>
            /// Holds no state, so one shared instance serves every call.
            /// </summary>
            internal static readonly VertexIdOfGeometry Instance = new VertexIdOfGeometry();
        }

        /// <summary>
        /// Returns its argument unchanged, for calls that need a function from an id to an id.
        /// </summary>
        [Serializable]
        internal sealed class IdentityOfId : FSharpFunc<int, int>
        {
            internal IdentityOfId()
            {
            }

            public override int Invoke(int value)
            {
                return value;
            }

            internal static readonly IdentityOfId Instance = new IdentityOfId();
        }

        /// <summary>
        /// Holds the model, dataset, structure and both optional ids so that focusing can run later
        /// against the screen the model held when this object was built.
        /// </summary>
        [Serializable]
        internal sealed class FocusGraphElement
        {
            public Program.Model model;
            public DatasetModel<GanttViewState> dataset;
            public ScheduleStructure.StructureModel structure;
            public FSharpValueOption<int> vertexId;
            public FSharpValueOption<int> barId;

            public FocusGraphElement(Program.Model model, DatasetModel<GanttViewState> dataset, ScheduleStructure.StructureModel structure, FSharpValueOption<int> vertexId, FSharpValueOption<int> barId)
            {
                this.model = model;
                this.dataset = dataset;
                this.structure = structure;
                this.vertexId = vertexId;
                this.barId = barId;
            }

            /// <summary>
            /// Acts only on the current screen. The Network screen needs both a vertex id and a
            /// graph in the structure. The Gantt screen needs a bar id. Any other screen, or a
            /// missing value, does nothing.
            /// </summary>
            internal void Invoke()
            {
                switch (model.screen.Tag)
                {
                    case Screen.Tags.Network:
                        if (vertexId.IsSome && OptionModule.IsSome(structure.Graph))
                        {
                            dataset.networkView.view.FocusOnVertex(vertexId.Item);
                        }
                        break;
                    case Screen.Tags.Gantt:
                        if (barId.IsSome)
                        {
                            // Asks the Gantt controller to focus the bar with the given id, using
                            // the FocusOnBar behaviour.
                            model.ganttController.FocusOnBar(new BarFocusArgs(barId.Item, BarFocusBehavior.FocusOnBar));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Starts finding the activity named by the handle inside the dataset.
        /// </summary>
        [Serializable]
        internal sealed class StartActivityUpdate : FSharpFunc<DatasetModel<GanttViewState>, UpdateResult>
        {
            public Program.Model model;
            public FSharpValueOption<ElementHandle> handle;
            public bool focusOnActivity;

            internal StartActivityUpdate(Program.Model model, FSharpValueOption<ElementHandle> handle, bool focusOnActivity)
            {
                this.model = model;
                this.handle = handle;
                this.focusOnActivity = focusOnActivity;
            }

            /// <summary>
            /// Both a selected timeline node and a handle are needed to start at an activity. If
            /// either one is missing, the find target is cleared instead, so the find state never
            /// points at an activity without a node to place it in.
            /// </summary>
            public override UpdateResult Invoke(DatasetModel<GanttViewState> dataset)
            {
                FSharpValueOption<TimelineNodePtr> node = dataset.timelineState.selectedNode;
                if (node.IsSome && handle.IsSome)
                {
                    return Program.startActivityAt(model, focusOnActivity, dataset, node.Item, handle.Item, null);
                }
                return Program.clearActivityToFind(model, dataset, null);
            }
        }

        /// <summary>
        /// Forwards each progress report to the model's calculation progress view model.
        /// </summary>
        [Serializable]
        internal sealed class CalculationProgressReporter
        {
            public Program.Model model;

            public CalculationProgressReporter(Program.Model model)
            {
                this.model = model;
            }

            internal void Invoke(CalculationProgress progress)
            {
                model.calculationProgressVM.UpdateProperties(progress);
            }
        }

        /// <summary>
        /// Resumes the simulation task once the awaited Gantt stopping task has finished.
        /// </summary>
        [Serializable]
        internal sealed class SimulationContinuation : FSharpFunc<Unit, TaskBuilder.Step<Types.Cancellable<PartitionedDataset>>>
        {
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public DatasetModel<GanttViewState> dataset;
            public IProgress<CalculationProgress> progress;
            public CancellationSession cancellationSession;
            public SimulationParameters simParams;
            public TimelinePartitionScheme partitionScheme;
            public ConfiguredTaskAwaitable.ConfiguredTaskAwaiter awt;

            internal SimulationContinuation(Types.ApplicationContext appCtx, Program.Model model, DatasetModel<GanttViewState> dataset, IProgress<CalculationProgress> progress, CancellationSession cancellationSession, SimulationParameters simParams, TimelinePartitionScheme partitionScheme, ConfiguredTaskAwaitable.ConfiguredTaskAwaiter awt)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.dataset = dataset;
                this.progress = progress;
                this.cancellationSession = cancellationSession;
                this.simParams = simParams;
                this.partitionScheme = partitionScheme;
                this.awt = awt;
            }

            /// <summary>
            /// GetResult rethrows any exception or cancellation from the awaited task, so a failed
            /// stop ends the task here and resimulation does not start.
            /// </summary>
            public override TaskBuilder.Step<Types.Cancellable<PartitionedDataset>> Invoke(Unit unitVar0)
            {
                awt.GetResult();
                return Program.resimulateForBackwardPassTarget(appCtx, model, dataset, progress, cancellationSession, simParams, partitionScheme, null);
            }
        }

        /// <summary>
        /// Runs inside an open cancellation session and builds the simulation parameters for the
        /// new target.
        /// </summary>
        [Serializable]
        internal sealed class SimulationWithSession : FSharpFunc<CancellationSession, TaskBuilder.Step<Types.Cancellable<PartitionedDataset>>>
        {
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public DatasetModel<GanttViewState> dataset;
            public BackwardPassTarget newTarget;
            public IProgress<CalculationProgress> progress;
            public Task ganttStoppingTask;

            internal SimulationWithSession(Types.ApplicationContext appCtx, Program.Model model, DatasetModel<GanttViewState> dataset, BackwardPassTarget newTarget, IProgress<CalculationProgress> progress, Task ganttStoppingTask)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.dataset = dataset;
                this.newTarget = newTarget;
                this.progress = progress;
                this.ganttStoppingTask = ganttStoppingTask;
            }

            public override TaskBuilder.Step<Types.Cancellable<PartitionedDataset>> Invoke(CancellationSession cancellationSession)
            {
                // Only the target comes from the new request. nearCriticalMax is read from the
                // parameters of the last simulation result, not from the settings'
                // nearCriticalMaxHours. The progress mode and the two actuals flags come from the
                // current settings.
                SimulationParameters simParams = new SimulationParameters(newTarget, dataset.partitioned.simulated.simulationParameters.nearCriticalMax, dataset.simulationSettings.activityProgressMode, dataset.simulationSettings.treatIrregularActualsAsProgress, dataset.simulationSettings.createSyntheticActuals);
                // The current timeline's partition scheme is reused, so the resimulated data is
                // split the same way as before.
                TimelinePartitionScheme partitionScheme = dataset.partitioned.timeline.partitionScheme;
                // ConfigureAwait(false) lets the continuation run without returning to the
                // captured synchronization context.
                ConfiguredTaskAwaitable.ConfiguredTaskAwaiter awaiter = ganttStoppingTask.ConfigureAwait(false).GetAwaiter();
                // If the stop has already finished, the result is taken at once and resimulation
                // starts synchronously. Otherwise an Await step is returned, and
                // SimulationContinuation carries on with the same values once the awaiter
                // completes.
                if (awaiter.IsCompleted)
                {
                    awaiter.GetResult();
                    return Program.resimulateForBackwardPassTarget(appCtx, model, dataset, progress, cancellationSession, simParams, partitionScheme, null);
                }
                return TaskBuilder.Step<Types.Cancellable<PartitionedDataset>>.NewAwait(awaiter, new SimulationContinuation(appCtx, model, dataset, progress, cancellationSession, simParams, partitionScheme, awaiter));
            }
        }

        /// <summary>
        /// Entry step of the resimulation task.
        /// </summary>
        [Serializable]
        internal sealed class SimulationStep : FSharpFunc<Unit, TaskBuilder.Step<Types.Cancellable<PartitionedDataset>>>
        {
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public DatasetModel<GanttViewState> dataset;
            public BackwardPassTarget newTarget;
            public IProgress<CalculationProgress> progress;
            public Task ganttStoppingTask;

            internal SimulationStep(Types.ApplicationContext appCtx, Program.Model model, DatasetModel<GanttViewState> dataset, BackwardPassTarget newTarget, IProgress<CalculationProgress> progress, Task ganttStoppingTask)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.dataset = dataset;
                this.newTarget = newTarget;
                this.progress = progress;
                this.ganttStoppingTask = ganttStoppingTask;
            }

            public override TaskBuilder.Step<Types.Cancellable<PartitionedDataset>> Invoke(Unit unitVar)
            {
                // The using builder starts a cancellation session before anything else and
                // disposes it when the inner step's task ends. Waiting for the Gantt stop and the
                // resimulation itself therefore both run inside that one session.
                return TaskBuilder.@using<CancellationSession, Types.Cancellable<PartitionedDataset>>(model.cancellationSessionManager.StartCancellationSession(), new SimulationWithSession(appCtx, model, dataset, newTarget, progress, ganttStoppingTask));
            }
        }

        /// <summary>
        /// Holds the inputs for one backward-pass target resimulation and, when invoked, starts it
        /// as a Task.
        /// </summary>
        [Serializable]
        internal sealed class ReanalysisTaskFactory
        {
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public DatasetModel<GanttViewState> dataset;
            public BackwardPassTarget newTarget;
            public IProgress<CalculationProgress> progress;
            public Task ganttStoppingTask;

            public ReanalysisTaskFactory(Types.ApplicationContext appCtx, Program.Model model, DatasetModel<GanttViewState> dataset, BackwardPassTarget newTarget, IProgress<CalculationProgress> progress, Task ganttStoppingTask)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.dataset = dataset;
                this.newTarget = newTarget;
                this.progress = progress;
                this.ganttStoppingTask = ganttStoppingTask;
            }

            internal Task<Types.Cancellable<PartitionedDataset>> Invoke()
            {
                return Program.runBackwardPassTargetResimulation(appCtx, model, dataset, newTarget, progress, ganttStoppingTask, null);
            }
        }

        ///<summary>Increases a certain activity's hours and reschedules the project.</summary>
        [Serializable]
        internal sealed class ReanalysisAsync : FSharpFunc<Unit, FSharpAsync<Types.Cancellable<PartitionedDataset>>>
        {
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public DatasetModel<GanttViewState> dataset;
            public BackwardPassTarget newTarget;

            internal ReanalysisAsync(Types.ApplicationContext appCtx, Program.Model model, DatasetModel<GanttViewState> dataset, BackwardPassTarget newTarget)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.dataset = dataset;
                this.newTarget = newTarget;
            }

            /// <summary>
            /// Starts the backward-pass target resimulation and wraps the running work as an F#
            /// async, so the Elmish async command can await it.
            /// </summary>
            public override FSharpAsync<Types.Cancellable<PartitionedDataset>> Invoke(Unit x)
            {
                return Program.awaitReanalysis(Program.startBackwardPassTargetResimulation(appCtx, model, dataset, newTarget, x));
            }
        }

        /// <summary>
        /// Maps the reanalysis outcome to the next message.
        /// </summary>
        [Serializable]
        internal sealed class ReanalysisResultToMsg : FSharpFunc<Types.Cancellable<PartitionedDataset>, Program.Msg>
        {
            public DatasetModel<GanttViewState> dataset;

            internal ReanalysisResultToMsg(DatasetModel<GanttViewState> dataset)
            {
                this.dataset = dataset;
            }

            /// <summary>
            /// A Complete result carries the new partitioned dataset. Any other case leads to
            /// CancelDatasetProcessing, which restores the target and handle held in the captured
            /// dataset's settings. ChangeTargetUpdate passes the dataset from before the change, so
            /// this is the old target. For example, if the old target was ProjectFinish and
            /// activity 17 was requested, a cancelled run restores ProjectFinish.
            /// </summary>
            public override Program.Msg Invoke(Types.Cancellable<PartitionedDataset> partitioned)
            {
                if (partitioned is Types.Cancellable<PartitionedDataset>.Complete complete)
                {
                    return Program.Msg.NewReanalysisCompletedAfterTargetChanged(complete.item);
                }
                return Program.Msg.NewCancelDatasetProcessing(Program.RestorationStep.NewRestoreBackwardPassTarget(dataset.simulationSettings.target, dataset.simulationSettings.targetHandle));
            }
        }

        /// <summary>
        /// Turns any exception raised by the async reanalysis into an ErrorOccurred message.
        /// </summary>
        [Serializable]
        internal sealed class ErrorToMsg : FSharpFunc<Exception, Program.Msg>
        {
            internal ErrorToMsg()
            {
            }

            public override Program.Msg Invoke(Exception Item)
            {
                return Program.Msg.NewErrorOccurred(Item);
            }

            /// <summary>
            /// Holds no state, so one shared instance serves every call.
            /// </summary>
            internal static readonly ErrorToMsg Instance = new ErrorToMsg();
        }

        /// <summary>
        /// Switches the backward-pass target to the activity named by the handle and starts
        /// reanalysis.
        /// </summary>
        [Serializable]
        internal sealed class ChangeTargetUpdate : FSharpFunc<DatasetModel<GanttViewState>, UpdateResult>
        {
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public ElementHandle handle;

            internal ChangeTargetUpdate(Types.ApplicationContext appCtx, Program.Model model, ElementHandle handle)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.handle = handle;
            }

            /// <summary>
            /// The target is chosen by whether the handle's activity view has an id. An id of 17
            /// gives Activity 17, while a view with no id falls back to ProjectFinish. The handle
            /// is stored in the settings in both cases.
            /// </summary>
            public override UpdateResult Invoke(DatasetModel<GanttViewState> dataset)
            {
                Types.GlobalActivityView activityView = dataset.scheduleElementViews.activityViews.GetActivityView(handle);
                FSharpValueOption<int> activityId = activityView.id;
                BackwardPassTarget newTarget = activityId.IsSome
                    ? BackwardPassTarget.NewActivity(activityId.Item)
                    : BackwardPassTarget.ProjectFinish;
                SimulationSettings settings = dataset.simulationSettings;
                SimulationSettings newSettings = new SimulationSettings(newTarget, handle, settings.isEditingNearCritical, settings.nearCriticalMaxHours, settings.activityProgressMode, settings.treatIrregularActualsAsProgress, settings.createSyntheticActuals, settings.settingsVM);
                DatasetModel<GanttViewState> newDataset = new DatasetModel<GanttViewState>(dataset.id, dataset.name, newSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
                // While the reanalysis runs, the modal is set to CalculationProgress. The
                // partitioned data is left unchanged until the completion message brings the new
                // result.
                return new UpdateResult(
                    new Program.Model(model.title, model.paneStates, model.ganttColumns, Program.ModalDisplay.CalculationProgress, FSharpValueOption<DatasetModel<GanttViewState>>.NewValueSome(newDataset), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion),
                    Elmish.Cmd.OfAsync.either<Unit, Types.Cancellable<PartitionedDataset>, Program.Msg>(new ReanalysisAsync(appCtx, model, dataset, newTarget), null, new ReanalysisResultToMsg(dataset), ErrorToMsg.Instance));
            }
        }

        /// <summary>
        /// Turns on near-critical editing in the settings.
        /// </summary>
        [Serializable]
        internal sealed class RecalculateFloatUpdate : FSharpFunc<DatasetModel<GanttViewState>, UpdateResult>
        {
            public Program.Model model;

            internal RecalculateFloatUpdate(Program.Model model)
            {
                this.model = model;
            }

            /// <summary>
            /// Only isEditingNearCritical changes, and it is set to true whatever its earlier
            /// value. No command is issued and the simulation result is left as it is.
            /// </summary>
            public override UpdateResult Invoke(DatasetModel<GanttViewState> dataset)
            {
                SimulationSettings settings = dataset.simulationSettings;
                SimulationSettings newSettings = new SimulationSettings(settings.target, settings.targetHandle, true, settings.nearCriticalMaxHours, settings.activityProgressMode, settings.treatIrregularActualsAsProgress, settings.createSyntheticActuals, settings.settingsVM);
                DatasetModel<GanttViewState> newDataset = new DatasetModel<GanttViewState>(dataset.id, dataset.name, newSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
                return new UpdateResult(
                    new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<DatasetModel<GanttViewState>>.NewValueSome(newDataset), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion),
                    MsgCommands.Empty);
            }
        }

        /// <summary>
        /// Stores a new near-critical maximum in hours.
        /// </summary>
        [Serializable]
        internal sealed class SetHoursUpdate : FSharpFunc<DatasetModel<GanttViewState>, UpdateResult>
        {
            public Program.Model model;
            public double hours;

            internal SetHoursUpdate(Program.Model model, double hours)
            {
                this.model = model;
                this.hours = hours;
            }

            /// <summary>
            /// The value is stored as given, with no range check, and no command or resimulation
            /// follows. A reanalysis started by a target change reads nearCriticalMax from the last
            /// simulation result, so this value does not reach that path directly.
            /// </summary>
            public override UpdateResult Invoke(DatasetModel<GanttViewState> dataset)
            {
                SimulationSettings settings = dataset.simulationSettings;
                SimulationSettings newSettings = new SimulationSettings(settings.target, settings.targetHandle, settings.isEditingNearCritical, hours, settings.activityProgressMode, settings.treatIrregularActualsAsProgress, settings.createSyntheticActuals, settings.settingsVM);
                DatasetModel<GanttViewState> newDataset = new DatasetModel<GanttViewState>(dataset.id, dataset.name, newSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
                return new UpdateResult(
                    new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, FSharpValueOption<DatasetModel<GanttViewState>>.NewValueSome(newDataset), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion),
                    MsgCommands.Empty);
            }
        }

    }
}
