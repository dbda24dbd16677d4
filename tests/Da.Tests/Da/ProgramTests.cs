using System.Collections.Generic;
using System.ComponentModel;
using Da.Shared;
using Microsoft.FSharp.Core;
using Xunit;
using static Da.Program;
using Msg = Da.Program.Msg;

namespace Da.Tests.Da
{
    /// The WPF-free rules the Program's update rests on (its update itself takes the application context, which holds a
    /// WPF Window, and is not run here).
    public class ProgramTests
    {
        /// <summary>
        /// Five pane states; only the third one's collapsed flag varies, so two sets can differ by
        /// that flag alone.
        /// </summary>
        static PaneStates Panes(bool timelineCollapsed) =>
            new PaneStates(new ScreenPaneState(300.0, false), new ScreenPaneState(200.0, false),
                new ScreenPaneState(250.0, timelineCollapsed), new ScreenPaneState(null, false), new ScreenPaneState(150.0, true));

        static Model ModelOf(Annotations.DatasetModel<Gantt.GanttViewState> dataset) =>
            new Model("Belrovel Delay Analyzer", Panes(false), new GanttColumn[0], ModalDisplay.NoModal,
                FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(dataset), null, null, null, null, null, null,
                null, null, null, Screen.Network, true, FSharpValueOption<DatasetManagement.OpenProjectModel>.ValueNone, false, null, null,
                FSharpValueOption<string>.ValueNone);

        /// A dataset analysed (three weekly snapshots) whose settings are being edited: the near-critical threshold in hours.
        static Annotations.DatasetModel<Gantt.GanttViewState> EditedDataset(DelayCalculation.PartitionedDataset partitioned, double nearCriticalMaxHours) =>
            new Annotations.DatasetModel<Gantt.GanttViewState>(System.Guid.NewGuid(), "three weeks",
                new Annotations.SimulationSettings(global::Drarotro.Scheduling.Engine.BackwardPassTarget.ProjectFinish, default, true, nearCriticalMaxHours,
                    Simulation.ActivityProgressMode.RDReductions, true, false, null),
                null, partitioned, null, null, null, null, null, null, null);

        /// <summary>
        /// Each command entry takes a dispatch function. Running each with one that collects
        /// messages lists, in order, what it sends synchronously.
        /// </summary>
        static List<Msg> Dispatched(Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>> cmd)
        {
            var msgs = new List<Msg>();
            foreach (var sub in cmd)
            {
                sub.Invoke(FuncConvert.FromAction<Msg>(msgs.Add));
            }
            return msgs;
        }

        /// Cancelling a near-critical edit restores the threshold the last analysis ran with (its minutes, in hours) and
        /// ends the edit; the modal stays as it is and no command follows.
        [Fact]
        public void CancellingNearCriticalEditRestoresTheAnalysedThreshold()
        {
            var partitioned = DelayAnalysisTests.AnalyzeThreeWeeks();
            var dataset = EditedDataset(partitioned, 12.5);
            var result = update_restoreNearCriticalMax(ModelOf(dataset), dataset);
            var (model, cmd) = (result.Item1, result.Item2);

            var settings = model.dataset.Value.simulationSettings;
            // The analysis keeps the threshold in minutes and the settings keep hours: 480 minutes
            // restore as 8.0 hours.
            Assert.Equal(partitioned.simulated.simulationParameters.nearCriticalMax / 60.0, settings.nearCriticalMaxHours);
            Assert.False(settings.isEditingNearCritical);
            // The analysed dataset is kept as the same object, not recomputed.
            Assert.Same(partitioned, model.dataset.Value.partitioned);
            Assert.Equal(ModalDisplay.NoModal, model.modalDisplay);
            Assert.Empty(cmd);
        }

        /// Clearing the near-critical threshold sets it to zero, keeps the other settings and submits the edit.
        [Fact]
        public void ClearingNearCriticalThresholdSubmitsZero()
        {
            var dataset = EditedDataset(DelayAnalysisTests.AnalyzeThreeWeeks(), 12.5);
            var result = update_clearNearCriticalThreshold(ModelOf(dataset), dataset);
            var (model, cmd) = (result.Item1, result.Item2);

            var settings = model.dataset.Value.simulationSettings;
            Assert.Equal(0.0, settings.nearCriticalMaxHours);
            Assert.True(settings.isEditingNearCritical);
            Assert.Equal(Simulation.ActivityProgressMode.RDReductions, settings.activityProgressMode);
            // The cleared edit is submitted at once, as the one message of the command.
            Assert.Equal(new[] { Msg.SubmitNearCriticalEdit }, Dispatched(cmd));
        }

        /// The Msg tag table: each factory builds the case its tag names, across the chunks that hold the factories
        /// (Source/Da/Program.Msg.Factories.cs, App.cs, Da/Program.Msg.Constructors.cs) and those that hold the case classes.
        [Fact]
        public void FactoriesBuildTheCaseOfTheirTag()
        {
            // Tags are the union cases' indices, so adding, removing or reordering cases shifts
            // them. Each check of a case runs on a separate instance, not on the tuple's message.
            var cases = new (Msg msg, int tag, bool isIt)[]
            {
                (Msg.CheckLicense, 0, Msg.CheckLicense.IsCheckLicense),
                (Msg.NewGoToUrl("https://belrovel.example"), 7, Msg.NewGoToUrl("x").IsGoToUrl),
                (Msg.NewSelectScreen(Screen.Network), 13, Msg.NewSelectScreen(Screen.Network).IsSelectScreen),
                (Msg.NewSetGanttFilterIsActive(Gantt.BuiltInActivityFilter.Unstarted, true), 34, Msg.NewSetGanttFilterIsActive(Gantt.BuiltInActivityFilter.Unstarted, true).IsSetGanttFilterIsActive),
                (Msg.NewSetLabelsMode(LabelsMode.CodeAndName), 44, Msg.NewSetLabelsMode(LabelsMode.CodeAndName).IsSetLabelsMode),
                (Msg.NewSetColorsMode(ColorsMode.Calendar), 45, Msg.NewSetColorsMode(ColorsMode.Calendar).IsSetColorsMode),
                (Msg.NewEditNearCritical(8.0), 54, Msg.NewEditNearCritical(8.0).IsEditNearCritical),
                (Msg.SubmitNearCriticalEdit, 56, Msg.SubmitNearCriticalEdit.IsSubmitNearCriticalEdit),
                (Msg.NewUpdatePanes(Panes(false), "Gantt", new ScreenPaneState(300.0, false)), 61, true),
                (Msg.NewErrorOccurred(new System.Exception("boom")), 78, Msg.NewErrorOccurred(new System.Exception()).IsErrorOccurred),
                (Msg.NoOp, 80, Msg.NoOp.IsNoOp),
            };
            foreach (var (msg, tag, isIt) in cases)
            {
                Assert.Equal(tag, msg.Tag);
                Assert.True(isIt);
            }
            Assert.IsType<Msg.SetLabelsMode>(Msg.NewSetLabelsMode(LabelsMode.CodeOnly));
            // The payload is the very object passed to the factory.
            Assert.Same(ColorsMode.Calendar, ((Msg.SetColorsMode)Msg.NewSetColorsMode(ColorsMode.Calendar)).Item);
            var panes = (Msg.UpdatePanes)Msg.NewUpdatePanes(Panes(true), "Timeline", new ScreenPaneState(250.0, true));
            // The setting name and the pane state are kept as separate fields of the case.
            Assert.Equal("Timeline", panes.setting);
            Assert.True(panes.state.isCollapsed);
        }

        /// Two messages are equal when their case and payload are (the union's structural equality, which Elmish.WPF
        /// relies on to skip repeated messages); the label and colour modes and the pane states compare by value.
        [Fact]
        public void MessagesCompareByCaseAndPayload()
        {
            // Equal payloads of one case are equal; the same payload under another case is not.
            Assert.Equal(Msg.NewSetLabelsMode(LabelsMode.CodeOnly), Msg.NewSetLabelsMode(LabelsMode.CodeOnly));
            Assert.NotEqual(Msg.NewSetLabelsMode(LabelsMode.CodeOnly), Msg.NewSetLabelsMode(LabelsMode.CodeAndName));
            Assert.NotEqual(Msg.NewSetLabelsMode(LabelsMode.CodeOnly), Msg.NewSetColorsMode(ColorsMode.Wbs));
            Assert.Equal(Msg.NewSetNodeExpansion(3, true), Msg.NewSetNodeExpansion(3, true));
            Assert.NotEqual(Msg.NewSetNodeExpansion(3, true), Msg.NewSetNodeExpansion(3, false));
            Assert.Equal(Msg.NewUpdatePanes(Panes(false), "Gantt", new ScreenPaneState(300.0, false)),
                         Msg.NewUpdatePanes(Panes(false), "Gantt", new ScreenPaneState(300.0, false)));
            // Pane sets that differ in one collapsed flag make the messages differ.
            Assert.NotEqual(Msg.NewUpdatePanes(Panes(false), "Gantt", new ScreenPaneState(300.0, false)),
                            Msg.NewUpdatePanes(Panes(true), "Gantt", new ScreenPaneState(300.0, false)));
            // Equal messages also hash alike, even with a ValueNone payload, so hashing agrees
            // with equality.
            Assert.Equal(Msg.NewSetActivityToFind(FSharpValueOption<ElementHandle>.ValueNone, true).GetHashCode(),
                         Msg.NewSetActivityToFind(FSharpValueOption<ElementHandle>.ValueNone, true).GetHashCode());
        }

        /// The calculation-progress modal's view model takes each progress report of the pipeline and raises
        /// PropertyChanged for the stage properties that changed, and only those.
        [Fact]
        public void ProgressViewModelRaisesChangedStageProperties()
        {
            var vm = new CalculationProgressVM(8, "Test CPU");
            var changed = new List<string>();
            vm.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

            vm.UpdateProperties(new DelayCalculation.CalculationProgress(2, 6, "Simulating", 40));
            // The first report changes every value from its initial one, so all four properties
            // are raised, in this order.
            Assert.Equal(new[] { "StageNum", "NumStages", "StageName", "PercentComplete" }, changed);
            Assert.Equal((2, 6, "Simulating", 40), (vm.StageNum, vm.NumStages, vm.StageName, vm.PercentComplete));

            changed.Clear();
            vm.UpdateProperties(new DelayCalculation.CalculationProgress(2, 6, "Simulating", 75));
            // Only the percentage moved, so it alone is raised; unchanged values raise nothing.
            Assert.Equal(new[] { "PercentComplete" }, changed);
        }
    }
}
