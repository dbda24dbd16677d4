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
    [Serializable]
    internal sealed class gv : FSharpFunc<string, FSharpValueOption<bool>>
    {
        [DebuggerNonUserCode]
        internal gv()
        {
        }

        public override FSharpValueOption<bool> Invoke(string str) => Serialization.Bool.deserialize(str);

        internal static readonly gv Instance = new gv();
    }

    [Serializable]
    internal sealed class gw : FSharpFunc<string, bool>
    {
        [DebuggerNonUserCode]
        internal gw()
        {
        }

        public override bool Invoke(string x) => !string.IsNullOrEmpty(x);

        internal static readonly gw Instance = new gw();
    }

    [Serializable]
    internal sealed class gx : FSharpFunc<Unit, TaskBuilder.Step<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>>
    {
        public Types.ApplicationContext appCtx;

        public Model model;

        public DatasetManagement.StoredDataset storedDataset;

        public DelayCalculation.LoadedDataset loadedDataset;

        public Progress<DelayCalculation.CalculationProgress> progress;

        public Helpers.CancellationSession cancellationSession;

        public DatasetManagement.OpenProjectModel openProjectModel;

        [DebuggerNonUserCode]
        internal gx(Types.ApplicationContext appCtx, Model model, DatasetManagement.StoredDataset storedDataset, DelayCalculation.LoadedDataset loadedDataset, Progress<DelayCalculation.CalculationProgress> progress, Helpers.CancellationSession cancellationSession, DatasetManagement.OpenProjectModel openProjectModel)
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
            var defaults = Annotations.getSimulationParameterDefaults(appCtx.database);

            int nearCritical = UtilFs.ValueOption.getOrElse<int>(defaults.Item2, ValueOption.Bind<string, int>(UtilFs.General.tryParseInt, Database.tryReadDatasetSetting(appCtx.database, storedDataset.id, "near critical threshold (minutes)")));

            Simulation.ActivityProgressMode depictionProgressMode;

            FSharpValueOption<Simulation.ActivityProgressMode> activityProgressMode = ValueOption.Bind<string, Simulation.ActivityProgressMode>(gt.Instance, Database.tryReadDatasetSetting(appCtx.database, storedDataset.id, "activity progress mode (RD changes)"));

            if (activityProgressMode.IsNone)
            {
                Database.tryWriteDatasetSetting(appCtx.database, storedDataset.id, "activity progress mode (RD changes)", Serialization.ActivityProgressMode.serialize(defaults.Item3));
                depictionProgressMode = defaults.Item3;
            }
            else depictionProgressMode = activityProgressMode.Value;

            bool irregularProgressHandling;

            FSharpValueOption<bool> storedIrregularProgressHandling = ValueOption.Bind<string, bool>(gu.Instance, Database.tryReadDatasetSetting(appCtx.database, storedDataset.id, "treat irregular actuals as progress"));

            if (storedIrregularProgressHandling.IsNone)
            {
                Database.tryWriteDatasetSetting(appCtx.database, storedDataset.id, "treat irregular actuals as progress", defaults.Item5 ? "true" : "false");
                irregularProgressHandling = defaults.Item5;
            }
            else irregularProgressHandling = storedIrregularProgressHandling.Value;

            bool createSynthActuals;

            FSharpValueOption<bool> storedCreateSynthActuals = ValueOption.Bind<string, bool>(gv.Instance, Database.tryReadDatasetSetting(appCtx.database, storedDataset.id, "create synthetic actuals"));

            if (storedCreateSynthActuals.IsNone)
            {
                Database.tryWriteDatasetSetting(appCtx.database, storedDataset.id, "create synthetic actuals", defaults.Item1 ? "true" : "false");
                createSynthActuals = defaults.Item1;
            }
            else createSynthActuals = storedCreateSynthActuals.Value;

            FSharpValueOption<string> target = ValueOption.Filter<string>(gw.Instance, Database.tryReadDatasetSetting(appCtx.database, storedDataset.id, "target activity code"));

            Simulation.SimulationParameters @params = new Simulation.SimulationParameters(Drarotro.Scheduling.Engine.BackwardPassTarget.ProjectFinish, nearCritical, depictionProgressMode, irregularProgressHandling, createSynthActuals);

            DelayCalculation.LoadedDataset loadedDataset = new DelayCalculation.LoadedDataset(this.loadedDataset.snapshots, this.loadedDataset.schedules, this.loadedDataset.baseDate, this.loadedDataset.snapshotsWithConvertedRdas, this.loadedDataset.earliestExternalDates, this.loadedDataset.rdaActivityCounts, openProjectModel.alignActivities, this.loadedDataset.parseTime, this.loadedDataset.cycleDetectionTime, this.loadedDataset.loadTime);

            return TaskBuilder.Step<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>.NewReturn(DelayCalculation.initialPipeline(cancellationSession.token, progress, appCtx, @params, target, model.timelineListBox, Da.Shared.TimelinePartitionScheme.Weekly, loadedDataset));
        }
    }

    [Serializable]
    internal sealed class gy : FSharpFunc<Helpers.CancellationSession, TaskBuilder.Step<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>>
    {
        public Types.ApplicationContext appCtx;

        public Model model;

        public DatasetManagement.OpenProjectModel openProjectModel;

        public DatasetManagement.StoredDataset storedDataset;

        public DelayCalculation.LoadedDataset loadedDataset;

        public Progress<DelayCalculation.CalculationProgress> progress;

        [DebuggerNonUserCode]
        internal gy(Types.ApplicationContext appCtx, Model model, DatasetManagement.OpenProjectModel openProjectModel, DatasetManagement.StoredDataset storedDataset, DelayCalculation.LoadedDataset loadedDataset, Progress<DelayCalculation.CalculationProgress> progress)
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
            HashSet<int> ids = new HashSet<int>(SeqModule.Map<DelayCalculation.SnapshotToLoad, int>(gs.Instance, loadedDataset.snapshots));
            DatasetManagement.OpenProjectModel openProjectModel = DatasetManagement.setLastSuccessfulLoadTimes(ids, FSharpValueOption<DateTime>.NewValueSome(DateTime.UtcNow), this.openProjectModel);
            System.Threading.Tasks.Task<Unit> task = DatasetManagement.Persistence.saveDataset(storedDataset, openProjectModel);

            FSharpFunc<Unit, TaskBuilder.Step<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>> func = new gx(appCtx, model, storedDataset, loadedDataset, progress, cancellationSession, openProjectModel);

            return TaskBuilder.BindS.op_GreaterGreaterEquals<Unit, Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>(TaskBuilder.BindS.Priority1, task).Invoke(func);
        }
    }

    [Serializable]
    internal sealed class gz : FSharpFunc<Unit, TaskBuilder.Step<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>>
    {
        public Types.ApplicationContext appCtx;

        public Model model;

        public DatasetManagement.OpenProjectModel openProjectModel;

        public DatasetManagement.StoredDataset storedDataset;

        public DelayCalculation.LoadedDataset loadedDataset;

        public Progress<DelayCalculation.CalculationProgress> progress;

        [DebuggerNonUserCode]
        internal gz(Types.ApplicationContext appCtx, Model model, DatasetManagement.OpenProjectModel openProjectModel, DatasetManagement.StoredDataset storedDataset, DelayCalculation.LoadedDataset loadedDataset, Progress<DelayCalculation.CalculationProgress> progress)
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
            return TaskBuilder.@using<Helpers.CancellationSession, Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>(model.cancellationSessionManager.StartCancellationSession(), new gy(appCtx, model, openProjectModel, storedDataset, loadedDataset, progress));
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ha
    {
        public Types.ApplicationContext appCtx;

        public Model model;

        public DatasetManagement.OpenProjectModel openProjectModel;

        public DatasetManagement.StoredDataset storedDataset;

        public DelayCalculation.LoadedDataset loadedDataset;

        public Progress<DelayCalculation.CalculationProgress> progress;

        public ha(Types.ApplicationContext appCtx, Model model, DatasetManagement.OpenProjectModel openProjectModel, DatasetManagement.StoredDataset storedDataset, DelayCalculation.LoadedDataset loadedDataset, Progress<DelayCalculation.CalculationProgress> progress)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.openProjectModel = openProjectModel;
            this.storedDataset = storedDataset;
            this.loadedDataset = loadedDataset;
            this.progress = progress;
        }

        internal System.Threading.Tasks.Task<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>> Invoke()
        {
            return TaskBuilder.run(new gz(appCtx, model, openProjectModel, storedDataset, loadedDataset, progress));
        }
    }

    [Serializable]
    internal sealed class hb : FSharpFunc<Unit, FSharpAsync<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>>>
    {
        public Types.ApplicationContext appCtx;

        public Model model;

        public DatasetManagement.OpenProjectModel openProjectModel;

        public DatasetManagement.StoredDataset storedDataset;

        public DelayCalculation.LoadedDataset loadedDataset;

        public Progress<DelayCalculation.CalculationProgress> progress;

        [DebuggerNonUserCode]
        internal hb(Types.ApplicationContext appCtx, Model model, DatasetManagement.OpenProjectModel openProjectModel, DatasetManagement.StoredDataset storedDataset, DelayCalculation.LoadedDataset loadedDataset, Progress<DelayCalculation.CalculationProgress> progress)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.openProjectModel = openProjectModel;
            this.storedDataset = storedDataset;
            this.loadedDataset = loadedDataset;
            this.progress = progress;
        }

        public override FSharpAsync<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>> Invoke(Unit x) => Program.awaitCalculationTask(Program.cap(appCtx, model, openProjectModel, storedDataset, loadedDataset, progress, x));
    }

    [Serializable]
    internal sealed class hc : FSharpFunc<Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>, Msg>
    {
        public Model model;

        public DatasetManagement.StoredDataset storedDataset;

        public DelayCalculation.LoadedDataset loadedDataset;

        public string datasetName;

        [DebuggerNonUserCode]
        internal hc(Model model, DatasetManagement.StoredDataset storedDataset, DelayCalculation.LoadedDataset loadedDataset, string datasetName)
        {
            this.model = model;
            this.storedDataset = storedDataset;
            this.loadedDataset = loadedDataset;
            this.datasetName = datasetName;
        }

        public override Msg Invoke(Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>> partitioned)
        {
            if (partitioned is Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>._Canceled)
            {
                return Msg.NewCancelDatasetProcessing(RestorationStep.NewRestorePrevTitle(model.title));
            }

            Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>.Complete complete = (Types.Cancellable<Tuple<DelayCalculation.PartitionedDataset, DelayCalculation.ScheduleInputsOutputsCache>>.Complete)partitioned;

            return Msg.NewDatasetInitialized(loadedDataset.loadTime, storedDataset.id, datasetName, complete.item.Item2, complete.item.Item1);
        }
    }

    [Serializable]
    internal sealed class hd : FSharpFunc<Exception, Msg>
    {
        [DebuggerNonUserCode]
        internal hd()
        {
        }

        public override Msg Invoke(Exception Item) => Msg.NewErrorOccurred(Item);

        internal static readonly hd Instance = new hd();
    }

    [Serializable]
    internal sealed class he : FSharpFunc<DatasetManagement.Msg, Unit>
    {
        [DebuggerNonUserCode]
        internal he()
        {
        }

        public override Unit Invoke(DatasetManagement.Msg msg)
        {
            Program.dispatchExternalMsg(Msg.NewDatasetManagement(msg));
            return null;
        }

        internal static readonly he Instance = new he();
    }

    [Serializable]
    internal sealed class hf : FSharpFunc<DatasetManagement.Msg, Msg>
    {
        [DebuggerNonUserCode]
        internal hf()
        {
        }

        public override Msg Invoke(DatasetManagement.Msg Item) => Msg.NewDatasetManagement(Item);

        internal static readonly hf Instance = new hf();
    }

    [Serializable]
    internal sealed class hg : FSharpFunc<IEnumerable<Types.CalendarView>, int>
    {
        [DebuggerNonUserCode]
        internal hg()
        {
        }

        public override int Invoke(IEnumerable<Types.CalendarView> versions) => SeqModule.Head(versions).calendar.firstProject;

        internal static readonly hg Instance = new hg();
    }

    [Serializable]
    internal sealed class hh : FSharpFunc<Types.CalendarView, int>
    {
        [DebuggerNonUserCode]
        internal hh()
        {
        }

        public override int Invoke(Types.CalendarView view) => view.calendar.firstProject;

        internal static readonly hh Instance = new hh();
    }

    [Serializable]
    internal sealed class hi : FSharpFunc<Tuple<string, IEnumerable<Types.CalendarView>>, IEnumerable<Types.CalendarView>>
    {
        [DebuggerNonUserCode]
        internal hi()
        {
        }

        public override IEnumerable<Types.CalendarView> Invoke(Tuple<string, IEnumerable<Types.CalendarView>> tupledArg)
        {
            var (text, versions) = tupledArg;

            return SeqModule.SortBy<Types.CalendarView, int>(hh.Instance, versions);
        }

        internal static readonly hi Instance = new hi();
    }

    [Serializable]
    internal sealed class hj : FSharpFunc<Types.CalendarView, string>
    {
        [DebuggerNonUserCode]
        internal hj()
        {
        }

        public override string Invoke(Types.CalendarView view) => view.calendar.calName;

        internal static readonly hj Instance = new hj();
    }

    [Serializable]
    internal sealed class hk : FSharpFunc<Simulation.DiffSimulation, int>
    {
        [DebuggerNonUserCode]
        internal hk()
        {
        }

        public override int Invoke(Simulation.DiffSimulation s) => s.maxProjectFinish;

        internal static readonly hk Instance = new hk();
    }

    [Serializable]
    internal sealed class hl : FSharpFunc<Simulation.DiffSimulation, int>
    {
        [DebuggerNonUserCode]
        internal hl()
        {
        }

        public override int Invoke(Simulation.DiffSimulation s) => s.maxActivityFloat;

        internal static readonly hl Instance = new hl();
    }

    [Serializable]
    internal sealed class hm : FSharpFunc<ScheduleStructure.TreeifiedScheduleWithVisual, bool>
    {
        [DebuggerNonUserCode]
        internal hm()
        {
        }

        public override bool Invoke(ScheduleStructure.TreeifiedScheduleWithVisual structure) => structure.visual.Tag == 1;

        internal static readonly hm Instance = new hm();
    }

    [Serializable]
    internal sealed class hn : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Gantt.GanttViewState>
    {
        [DebuggerNonUserCode]
        internal hn()
        {
        }

        public override Gantt.GanttViewState Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset) => dataset.ganttView;

        internal static readonly hn Instance = new hn();
    }

    [Serializable]
    internal sealed class ho : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode]
        internal ho()
        {
        }

        public override Unit Invoke(Unit unitVar0)
        {
            Program.dispatchExternalMsg(Msg.UpdateGanttStructure);
            return null;
        }

        internal static readonly ho Instance = new ho();
    }

    [Serializable]
    internal sealed class hp : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode]
        internal hp()
        {
        }

        public override Unit Invoke(Unit unitVar0)
        {
            Program.dispatchExternalMsg(Msg.GanttExpandAll);
            return null;
        }

        internal static readonly hp Instance = new hp();
    }

    [Serializable]
    internal sealed class hq : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode]
        internal hq()
        {
        }

        public override Unit Invoke(Unit unitVar0)
        {
            Program.dispatchExternalMsg(Msg.GanttCollapseAll);
            return null;
        }

        internal static readonly hq Instance = new hq();
    }

    [Serializable]
    internal sealed class hr : FSharpFunc<TimelineNodePtr, int>
    {
        [DebuggerNonUserCode]
        internal hr()
        {
        }

        public override int Invoke(TimelineNodePtr nodePtr) => nodePtr.nodeId;

        internal static readonly hr Instance = new hr();
    }

    [Serializable]
    internal sealed class hs : FSharpFunc<ScheduleStructure.VisualStructure, Da.Shared.NetworkRenderInputs>
    {
        [DebuggerNonUserCode]
        internal hs()
        {
        }

        public override Da.Shared.NetworkRenderInputs Invoke(ScheduleStructure.VisualStructure visual) => visual.rendering;

        internal static readonly hs Instance = new hs();
    }

    [Serializable]
    internal sealed partial class ht : FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>>
    {
        public Model model;

        public FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>> props;

        [DebuggerNonUserCode]
        internal ht(Model model, FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>> props)
        {
            this.model = model;
            this.props = props;
        }
    }
}
