/*
 * Runs a dataset calculation and supplies the small F# function objects that the message loop uses
 * to turn results into `Msg` values. The calculation passes through a chain of steps.
 * `RunCalculationAsync` or `RunCalculationTask` starts it. `RunInCancellationSession` opens a
 * cancellation session. `SaveLoadTimesThenRunPipeline` stamps load times and saves the project
 * model. `RunInitialPipeline` then resolves the simulation settings and calls
 * `DelayCalculation.initialPipeline`. `CalculationResultToMsg` and `ExceptionToErrorMsg` map the
 * outcome or a failure to a message. Each step copies the same captured values into the next,
 * except `openProjectModel`, which is swapped for the updated copy before the pipeline runs.
 * Function objects with no fields share one static `Instance`.
 */
namespace Da;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FSharp.Control.Tasks;
using TaskBuilder = FSharp.Control.Tasks.TaskBuilder;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;


public static partial class Program
{
    /// <summary>
    /// Parses the stored "create synthetic actuals" text. It is used with `ValueOption.Bind`, so if
    /// this returns ValueNone the setting counts as absent and the default is written back.
    /// </summary>
    [Serializable]
    internal sealed class DeserializeCreateSynthActuals : FSharpFunc<string, FSharpValueOption<bool>>
    {
        [DebuggerNonUserCode]
        internal DeserializeCreateSynthActuals()
        {
        }

        public override FSharpValueOption<bool> Invoke(string str) => Serialization.Bool.deserialize(str);

        /// <summary>
        /// Holds no state, so one shared instance serves every call.
        /// </summary>
        internal static readonly DeserializeCreateSynthActuals Instance = new DeserializeCreateSynthActuals();
    }

    /// <summary>
    /// Used as a `ValueOption.Filter` predicate, so a stored empty or null target activity code
    /// becomes ValueNone, the same as no setting at all.
    /// </summary>
    [Serializable]
    internal sealed class IsNonEmptyTargetCode : FSharpFunc<string, bool>
    {
        [DebuggerNonUserCode]
        internal IsNonEmptyTargetCode()
        {
        }

        public override bool Invoke(string x) => !string.IsNullOrEmpty(x);

        internal static readonly IsNonEmptyTargetCode Instance = new IsNonEmptyTargetCode();
    }

    /// <summary>
    /// Last step of the calculation chain. It reads per-dataset simulation settings, persists
    /// defaults for any that are missing or unreadable, and then runs the initial pipeline. It
    /// returns the `Cancellable` result wrapped in a task step.
    /// </summary>
    [Serializable]
    internal sealed class RunInitialPipeline : FSharpFunc<Unit, TaskBuilder.Step<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>>
    {
        public Types.ApplicationContext appCtx;

        public Model model;

        public DatasetManagement.StoredDataset storedDataset;

        public DelayCalculation.LoadedDataset loadedDataset;

        public Progress<DelayCalculation.CalculationProgress> progress;

        /// <summary>
        /// The session opened by `RunInCancellationSession`; its token is what `initialPipeline`
        /// gets, so cancelling the session cancels this run.
        /// </summary>
        public Helpers.CancellationSession cancellationSession;

        /// <summary>
        /// This is the copy with fresh load times made in `SaveLoadTimesThenRunPipeline`, not the
        /// model the chain started with.
        /// </summary>
        public DatasetManagement.OpenProjectModel openProjectModel;

        [DebuggerNonUserCode]
        internal RunInitialPipeline(Types.ApplicationContext appCtx, Model model, DatasetManagement.StoredDataset storedDataset, DelayCalculation.LoadedDataset loadedDataset, Progress<DelayCalculation.CalculationProgress> progress, Helpers.CancellationSession cancellationSession, DatasetManagement.OpenProjectModel openProjectModel)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.storedDataset = storedDataset;
            this.loadedDataset = loadedDataset;
            this.progress = progress;
            this.cancellationSession = cancellationSession;
            this.openProjectModel = openProjectModel;
        }

        public override TaskBuilder.Step<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>> Invoke(Unit _arg2)
        {
            // From the uses below: `Item1` is the synthetic-actuals flag, `Item2` the
            // near-critical minutes, `Item3` the progress mode and `Item5` the irregular-actuals
            // flag. `Item4` is not read here.
            var defaults = Annotations.getSimulationParameterDefaults(appCtx.database);

            // Bound through `tryParseInt`, so a missing setting or one that `tryParseInt` rejects
            // falls back to `defaults.Item2`. Unlike the next three settings, the default is not
            // written back to the database.
            int nearCritical = UtilFs.ValueOption.getOrElse<int>(defaults.Item2, ValueOption.Bind<string, int>(UtilFs.General.tryParseInt, Database.tryReadDatasetSetting(appCtx.database, storedDataset.id, "near critical threshold (minutes)")));

            Simulation.ActivityProgressMode depictionProgressMode;

            FSharpValueOption<Simulation.ActivityProgressMode> activityProgressMode = ValueOption.Bind<string, Simulation.ActivityProgressMode>(DeserializeActivityProgressMode.Instance, Database.tryReadDatasetSetting(appCtx.database, storedDataset.id, "activity progress mode (RD changes)"));

            // A missing or undeserializable mode is replaced by the default, and the default is
            // stored. Later loads of this dataset then read the stored value rather than whatever
            // the defaults are at that time.
            if (activityProgressMode.IsNone)
            {
                Database.tryWriteDatasetSetting(appCtx.database, storedDataset.id, "activity progress mode (RD changes)", Serialization.ActivityProgressMode.serialize(defaults.Item3));
                depictionProgressMode = defaults.Item3;
            }
            else depictionProgressMode = activityProgressMode.Value;

            bool irregularProgressHandling;

            FSharpValueOption<bool> storedIrregularProgressHandling = ValueOption.Bind<string, bool>(DeserializeIrregularActualsAsProgress.Instance, Database.tryReadDatasetSetting(appCtx.database, storedDataset.id, "treat irregular actuals as progress"));

            if (storedIrregularProgressHandling.IsNone)
            {
                // The flag is stored as the literal text "true" or "false".
                Database.tryWriteDatasetSetting(appCtx.database, storedDataset.id, "treat irregular actuals as progress", defaults.Item5 ? "true" : "false");
                irregularProgressHandling = defaults.Item5;
            }
            else irregularProgressHandling = storedIrregularProgressHandling.Value;

            // Resolved the same way as the two settings above: a stored value wins; otherwise the
            // default is used and persisted.
            bool createSynthActuals;

            FSharpValueOption<bool> storedCreateSynthActuals = ValueOption.Bind<string, bool>(DeserializeCreateSynthActuals.Instance, Database.tryReadDatasetSetting(appCtx.database, storedDataset.id, "create synthetic actuals"));

            if (storedCreateSynthActuals.IsNone)
            {
                Database.tryWriteDatasetSetting(appCtx.database, storedDataset.id, "create synthetic actuals", defaults.Item1 ? "true" : "false");
                createSynthActuals = defaults.Item1;
            }
            else createSynthActuals = storedCreateSynthActuals.Value;

            // ValueNone when the setting is missing or empty. The target goes to `initialPipeline`
            // as its own argument and does not go into the simulation parameters.
            FSharpValueOption<string> target = ValueOption.Filter<string>(IsNonEmptyTargetCode.Instance, Database.tryReadDatasetSetting(appCtx.database, storedDataset.id, "target activity code"));

            // The backward pass always targets `ProjectFinish` here, whatever target activity code
            // is stored.
            Simulation.SimulationParameters @params = new Simulation.SimulationParameters(Drarotro.Scheduling.Engine.BackwardPassTarget.ProjectFinish, nearCritical, depictionProgressMode, irregularProgressHandling, createSynthActuals);

            // A local copy that keeps every field of the captured dataset except the
            // align-activities slot, which comes from `openProjectModel.alignActivities`. Because
            // this local shadows the field, the source values are read through `this.`.
            DelayCalculation.LoadedDataset loadedDataset = new DelayCalculation.LoadedDataset(this.loadedDataset.snapshots, this.loadedDataset.schedules, this.loadedDataset.baseDate, this.loadedDataset.snapshotsWithConvertedRdas, this.loadedDataset.earliestExternalDates, this.loadedDataset.rdaActivityCounts, openProjectModel.alignActivities, this.loadedDataset.parseTime, this.loadedDataset.cycleDetectionTime, this.loadedDataset.loadTime);

            // `initialPipeline` is called inside this step and its `Cancellable` result is wrapped
            // with `NewReturn`. The partition scheme is fixed to weekly, and the timeline list box
            // from the model is passed in.
            return TaskBuilder.Step<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>.NewReturn(DelayCalculation.initialPipeline(cancellationSession.token, progress, appCtx, @params, target, model.timelineListBox, Da.Shared.TimelinePartitionScheme.Weekly, loadedDataset));
        }
    }

    /// <summary>
    /// Body of the `using` block in `RunInCancellationSession`, so it receives the session that was
    /// just started. It updates and saves the project model first, and only after the save task
    /// completes does it run `RunInitialPipeline`.
    /// </summary>
    [Serializable]
    internal sealed class SaveLoadTimesThenRunPipeline : FSharpFunc<Helpers.CancellationSession, TaskBuilder.Step<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>>
    {
        public Types.ApplicationContext appCtx;

        public Model model;

        public DatasetManagement.OpenProjectModel openProjectModel;

        public DatasetManagement.StoredDataset storedDataset;

        public DelayCalculation.LoadedDataset loadedDataset;

        public Progress<DelayCalculation.CalculationProgress> progress;

        [DebuggerNonUserCode]
        internal SaveLoadTimesThenRunPipeline(Types.ApplicationContext appCtx, Model model, DatasetManagement.OpenProjectModel openProjectModel, DatasetManagement.StoredDataset storedDataset, DelayCalculation.LoadedDataset loadedDataset, Progress<DelayCalculation.CalculationProgress> progress)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.openProjectModel = openProjectModel;
            this.storedDataset = storedDataset;
            this.loadedDataset = loadedDataset;
            this.progress = progress;
        }

        public override TaskBuilder.Step<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>> Invoke(Helpers.CancellationSession cancellationSession)
        {
            // The set gets one int per snapshot through `gs`; equal values collapse into one
            // entry.
            HashSet<int> ids = new HashSet<int>(SeqModule.Map<DelayCalculation.SnapshotToLoad, int>(gs.Instance, loadedDataset.snapshots));
            // Builds a new project model with those ids stamped with the current UTC time. The
            // captured field keeps the old model.
            DatasetManagement.OpenProjectModel openProjectModel = DatasetManagement.setLastSuccessfulLoadTimes(ids, FSharpValueOption<DateTime>.NewValueSome(DateTime.UtcNow), this.openProjectModel);
            // Saves the stamped model. The bind below waits for this task before the pipeline step
            // runs.
            System.Threading.Tasks.Task<Unit> task = DatasetManagement.Persistence.saveDataset(storedDataset, openProjectModel);

            // Passes the local, stamped `openProjectModel` on, so the pipeline reads
            // `alignActivities` from the saved version.
            FSharpFunc<Unit, TaskBuilder.Step<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>> func = new RunInitialPipeline(appCtx, model, storedDataset, loadedDataset, progress, cancellationSession, openProjectModel);

            // Binds the save task to the pipeline step: `func` runs with the save's unit result
            // once `task` has completed.
            return TaskBuilder.BindS.op_GreaterGreaterEquals<Unit, Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>(TaskBuilder.BindS.Priority1, task).Invoke(func);
        }
    }

    /// <summary>
    /// Opens a fresh cancellation session on each invocation and scopes it with
    /// `TaskBuilder.using`, so the session is disposed when the save-then-pipeline body finishes.
    /// </summary>
    [Serializable]
    internal sealed class RunInCancellationSession : FSharpFunc<Unit, TaskBuilder.Step<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>>
    {
        public Types.ApplicationContext appCtx;

        public Model model;

        public DatasetManagement.OpenProjectModel openProjectModel;

        public DatasetManagement.StoredDataset storedDataset;

        public DelayCalculation.LoadedDataset loadedDataset;

        public Progress<DelayCalculation.CalculationProgress> progress;

        [DebuggerNonUserCode]
        internal RunInCancellationSession(Types.ApplicationContext appCtx, Model model, DatasetManagement.OpenProjectModel openProjectModel, DatasetManagement.StoredDataset storedDataset, DelayCalculation.LoadedDataset loadedDataset, Progress<DelayCalculation.CalculationProgress> progress)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.openProjectModel = openProjectModel;
            this.storedDataset = storedDataset;
            this.loadedDataset = loadedDataset;
            this.progress = progress;
        }

        public override TaskBuilder.Step<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>> Invoke(Unit unitVar)
        {
            // `StartCancellationSession` is called when this step executes, not when the object is
            // built.
            return TaskBuilder.@using<Helpers.CancellationSession, Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>(model.cancellationSessionManager.StartCancellationSession(), new SaveLoadTimesThenRunPipeline(appCtx, model, openProjectModel, storedDataset, loadedDataset, progress));
        }
    }

    /// <summary>
    /// A plain holder of the six captured values; it is not an `FSharpFunc`. `Invoke` builds the
    /// task for the whole chain.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RunCalculationTask
    {
        public Types.ApplicationContext appCtx;

        public Model model;

        public DatasetManagement.OpenProjectModel openProjectModel;

        public DatasetManagement.StoredDataset storedDataset;

        public DelayCalculation.LoadedDataset loadedDataset;

        public Progress<DelayCalculation.CalculationProgress> progress;

        public RunCalculationTask(Types.ApplicationContext appCtx, Model model, DatasetManagement.OpenProjectModel openProjectModel, DatasetManagement.StoredDataset storedDataset, DelayCalculation.LoadedDataset loadedDataset, Progress<DelayCalculation.CalculationProgress> progress)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.openProjectModel = openProjectModel;
            this.storedDataset = storedDataset;
            this.loadedDataset = loadedDataset;
            this.progress = progress;
        }

        /// <summary>
        /// `TaskBuilder.run` starts the chain when `Invoke` is called. Each call starts a new run
        /// with its own cancellation session.
        /// </summary>
        internal System.Threading.Tasks.Task<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>> Invoke()
        {
            return TaskBuilder.run(new RunInCancellationSession(appCtx, model, openProjectModel, storedDataset, loadedDataset, progress));
        }
    }

    /// <summary>
    /// Async form of the calculation. The task is only created when the async's `Invoke` runs, and
    /// `awaitCalculationTask` adapts it to `FSharpAsync`.
    /// </summary>
    [Serializable]
    internal sealed class RunCalculationAsync : FSharpFunc<Unit, FSharpAsync<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>>
    {
        public Types.ApplicationContext appCtx;

        public Model model;

        public DatasetManagement.OpenProjectModel openProjectModel;

        public DatasetManagement.StoredDataset storedDataset;

        public DelayCalculation.LoadedDataset loadedDataset;

        public Progress<DelayCalculation.CalculationProgress> progress;

        [DebuggerNonUserCode]
        internal RunCalculationAsync(Types.ApplicationContext appCtx, Model model, DatasetManagement.OpenProjectModel openProjectModel, DatasetManagement.StoredDataset storedDataset, DelayCalculation.LoadedDataset loadedDataset, Progress<DelayCalculation.CalculationProgress> progress)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.openProjectModel = openProjectModel;
            this.storedDataset = storedDataset;
            this.loadedDataset = loadedDataset;
            this.progress = progress;
        }

        /// <summary>
        /// The unit argument is passed straight through to `calculationTask` along with the
        /// captured values.
        /// </summary>
        public override FSharpAsync<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>> Invoke(Unit x) => Program.awaitCalculationTask(Program.calculationTask(appCtx, model, openProjectModel, storedDataset, loadedDataset, progress, x));
    }

    /// <summary>
    /// Maps the calculation outcome to a message, using the captured dataset id, name and load time
    /// for a completed run.
    /// </summary>
    [Serializable]
    internal sealed class CalculationResultToMsg : FSharpFunc<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>, Msg>
    {
        public Model model;

        public DatasetManagement.StoredDataset storedDataset;

        public DelayCalculation.LoadedDataset loadedDataset;

        /// <summary>
        /// The display name placed in `DatasetInitialized`; it is not read from `storedDataset`
        /// here.
        /// </summary>
        public string datasetName;

        [DebuggerNonUserCode]
        internal CalculationResultToMsg(Model model, DatasetManagement.StoredDataset storedDataset, DelayCalculation.LoadedDataset loadedDataset, string datasetName)
        {
            this.model = model;
            this.storedDataset = storedDataset;
            this.loadedDataset = loadedDataset;
            this.datasetName = datasetName;
        }

        public override Msg Invoke(Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>> partitioned)
        {
            // On cancellation, the title captured in `model` is handed back so it can be restored;
            // no dataset data goes into the message.
            if (partitioned is Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>._Canceled)
            {
                return Msg.NewCancelDatasetProcessing(RestorationStep.NewRestorePrevTitle(model.title));
            }

            // Every value that is not `_Canceled` is treated as `Complete`.
            Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>.Complete complete = (Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>.Complete)partitioned;

            // The tuple is unpacked in reverse: the cache (`Item2`) comes before the partitioned
            // dataset (`Item1`), matching the parameter order of `NewDatasetInitialized`.
            return Msg.NewDatasetInitialized(loadedDataset.loadTime, storedDataset.id, datasetName, complete.item.Item2, complete.item.Item1);
        }
    }

    /// <summary>
    /// Wraps any exception from the calculation in an `ErrorOccurred` message.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToErrorMsg : FSharpFunc<Exception, Msg>
    {
        [DebuggerNonUserCode]
        internal ExceptionToErrorMsg()
        {
        }

        public override Msg Invoke(Exception Item) => Msg.NewErrorOccurred(Item);

        internal static readonly ExceptionToErrorMsg Instance = new ExceptionToErrorMsg();
    }

    /// <summary>
    /// Re-dispatches a dataset-management message through `Program.dispatchExternalMsg`. It works
    /// as a callback that takes a message and returns nothing.
    /// </summary>
    [Serializable]
    internal sealed class DispatchDatasetManagementMsg : FSharpFunc<DatasetManagement.Msg, Unit>
    {
        [DebuggerNonUserCode]
        internal DispatchDatasetManagementMsg()
        {
        }

        public override Unit Invoke(DatasetManagement.Msg msg)
        {
            Program.dispatchExternalMsg(Msg.NewDatasetManagement(msg));
            // Null is how F# unit is represented, so this is the normal return value.
            return null;
        }

        internal static readonly DispatchDatasetManagementMsg Instance = new DispatchDatasetManagementMsg();
    }

    /// <summary>
    /// Only wraps the message and dispatches nothing; it is for places that expect a `Msg` value
    /// rather than a side effect.
    /// </summary>
    [Serializable]
    internal sealed class DatasetManagementMsgToMsg : FSharpFunc<DatasetManagement.Msg, Msg>
    {
        [DebuggerNonUserCode]
        internal DatasetManagementMsgToMsg()
        {
        }

        public override Msg Invoke(DatasetManagement.Msg Item) => Msg.NewDatasetManagement(Item);

        internal static readonly DatasetManagementMsgToMsg Instance = new DatasetManagementMsgToMsg();
    }

    /// <summary>
    /// Key for a group of calendar versions: the first project of the group's first element.
    /// `Seq.head` throws ArgumentException on an empty group.
    /// </summary>
    [Serializable]
    internal sealed class CalendarGroupFirstProject : FSharpFunc<IEnumerable<Types.CalendarView>, int>
    {
        [DebuggerNonUserCode]
        internal CalendarGroupFirstProject()
        {
        }

        public override int Invoke(IEnumerable<Types.CalendarView> versions) => SeqModule.Head(versions).calendar.firstProject;

        internal static readonly CalendarGroupFirstProject Instance = new CalendarGroupFirstProject();
    }

    /// <summary>
    /// Sort key used by `SortCalendarVersionsByFirstProject`.
    /// </summary>
    [Serializable]
    internal sealed class CalendarFirstProject : FSharpFunc<Types.CalendarView, int>
    {
        [DebuggerNonUserCode]
        internal CalendarFirstProject()
        {
        }

        public override int Invoke(Types.CalendarView view) => view.calendar.firstProject;

        internal static readonly CalendarFirstProject Instance = new CalendarFirstProject();
    }

    /// <summary>
    /// Drops the group's string key and returns its versions ordered by `firstProject`.
    /// `Seq.sortBy` is stable, so versions with equal keys keep their input order.
    /// </summary>
    [Serializable]
    internal sealed class SortCalendarVersionsByFirstProject : FSharpFunc<Tuple<string, IEnumerable<Types.CalendarView>>, IEnumerable<Types.CalendarView>>
    {
        [DebuggerNonUserCode]
        internal SortCalendarVersionsByFirstProject()
        {
        }

        public override IEnumerable<Types.CalendarView> Invoke(Tuple<string, IEnumerable<Types.CalendarView>> tupledArg)
        {
            var (text, versions) = tupledArg;

            return SeqModule.SortBy<Types.CalendarView, int>(CalendarFirstProject.Instance, versions);
        }

        internal static readonly SortCalendarVersionsByFirstProject Instance = new SortCalendarVersionsByFirstProject();
    }

    /// <summary>
    /// Projects a calendar view to its calendar name.
    /// </summary>
    [Serializable]
    internal sealed class CalendarViewName : FSharpFunc<Types.CalendarView, string>
    {
        [DebuggerNonUserCode]
        internal CalendarViewName()
        {
        }

        public override string Invoke(Types.CalendarView view) => view.calendar.calName;

        internal static readonly CalendarViewName Instance = new CalendarViewName();
    }

    /// <summary>
    /// Projects a simulation to its `maxProjectFinish` value.
    /// </summary>
    [Serializable]
    internal sealed class SimulationMaxProjectFinish : FSharpFunc<Simulation.DiffSimulation, int>
    {
        [DebuggerNonUserCode]
        internal SimulationMaxProjectFinish()
        {
        }

        public override int Invoke(Simulation.DiffSimulation s) => s.maxProjectFinish;

        internal static readonly SimulationMaxProjectFinish Instance = new SimulationMaxProjectFinish();
    }

    /// <summary>
    /// Projects a simulation to its `maxActivityFloat` value.
    /// </summary>
    [Serializable]
    internal sealed class SimulationMaxActivityFloat : FSharpFunc<Simulation.DiffSimulation, int>
    {
        [DebuggerNonUserCode]
        internal SimulationMaxActivityFloat()
        {
        }

        public override int Invoke(Simulation.DiffSimulation s) => s.maxActivityFloat;

        internal static readonly SimulationMaxActivityFloat Instance = new SimulationMaxActivityFloat();
    }

    /// <summary>
    /// True only when the `visual` union value has tag 1; every other case yields false.
    /// </summary>
    [Serializable]
    internal sealed class StructureHasVisual : FSharpFunc<ScheduleStructure.TreeifiedScheduleWithVisual, bool>
    {
        [DebuggerNonUserCode]
        internal StructureHasVisual()
        {
        }

        public override bool Invoke(ScheduleStructure.TreeifiedScheduleWithVisual structure) => structure.visual.Tag == 1;

        internal static readonly StructureHasVisual Instance = new StructureHasVisual();
    }

    /// <summary>
    /// Selects the Gantt view state from a dataset model.
    /// </summary>
    [Serializable]
    internal sealed class DatasetGanttView : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Gantt.GanttViewState>
    {
        [DebuggerNonUserCode]
        internal DatasetGanttView()
        {
        }

        public override Gantt.GanttViewState Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset) => dataset.ganttView;

        internal static readonly DatasetGanttView Instance = new DatasetGanttView();
    }

    /// <summary>
    /// Each invocation dispatches `UpdateGanttStructure` through the external dispatcher and
    /// returns unit.
    /// </summary>
    [Serializable]
    internal sealed class DispatchUpdateGanttStructure : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode]
        internal DispatchUpdateGanttStructure()
        {
        }

        public override Unit Invoke(Unit unitVar0)
        {
            Program.dispatchExternalMsg(Msg.UpdateGanttStructure);
            return null;
        }

        internal static readonly DispatchUpdateGanttStructure Instance = new DispatchUpdateGanttStructure();
    }

    /// <summary>
    /// Dispatches `GanttExpandAll` with the same pattern as `DispatchUpdateGanttStructure`.
    /// </summary>
    [Serializable]
    internal sealed class DispatchGanttExpandAll : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode]
        internal DispatchGanttExpandAll()
        {
        }

        public override Unit Invoke(Unit unitVar0)
        {
            Program.dispatchExternalMsg(Msg.GanttExpandAll);
            return null;
        }

        internal static readonly DispatchGanttExpandAll Instance = new DispatchGanttExpandAll();
    }

    /// <summary>
    /// Dispatches `GanttCollapseAll`, the counterpart of `DispatchGanttExpandAll`.
    /// </summary>
    [Serializable]
    internal sealed class DispatchGanttCollapseAll : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode]
        internal DispatchGanttCollapseAll()
        {
        }

        public override Unit Invoke(Unit unitVar0)
        {
            Program.dispatchExternalMsg(Msg.GanttCollapseAll);
            return null;
        }

        internal static readonly DispatchGanttCollapseAll Instance = new DispatchGanttCollapseAll();
    }

    /// <summary>
    /// Projects a timeline node pointer to its `nodeId`.
    /// </summary>
    [Serializable]
    internal sealed class TimelineNodePtrId : FSharpFunc<TimelineNodePtr, int>
    {
        [DebuggerNonUserCode]
        internal TimelineNodePtrId()
        {
        }

        public override int Invoke(TimelineNodePtr nodePtr) => nodePtr.nodeId;

        internal static readonly TimelineNodePtrId Instance = new TimelineNodePtrId();
    }

    /// <summary>
    /// Selects the `rendering` inputs of a visual structure.
    /// </summary>
    [Serializable]
    internal sealed class VisualRenderInputs : FSharpFunc<ScheduleStructure.VisualStructure, Da.Shared.NetworkRenderInputs>
    {
        [DebuggerNonUserCode]
        internal VisualRenderInputs()
        {
        }

        public override Da.Shared.NetworkRenderInputs Invoke(ScheduleStructure.VisualStructure visual) => visual.rendering;

        internal static readonly VisualRenderInputs Instance = new VisualRenderInputs();
    }

    [Serializable]
    internal sealed partial class SelectTimelineNodeUpdate : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>>
    {
        /// <summary>
        /// The model as it was when this update was created.
        /// </summary>
        public Model model;

        /// <summary>
        /// Optional: ValueNone carries no values. Otherwise it holds a struct tuple of an optional
        /// int, a bool, an int and a `SuperListBoxSelectionOffsetMode`.
        /// </summary>
        public FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>> props;

        [DebuggerNonUserCode]
        internal SelectTimelineNodeUpdate(Model model, FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>> props)
        {
            this.model = model;
            this.props = props;
        }
    }
}
