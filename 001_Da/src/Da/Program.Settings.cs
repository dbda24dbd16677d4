// What the Program's near-critical and analysis-settings updates (Da.Cs/Program.Update.NearCritical.cs) call: the
// analysis settings view model's constructor (the F# primary constructor of SimulationSettingsVM, from its fields and
// its SetDefaultsCommand) and the details pane's wait for the Gantt (Da.Views/GanttController.cs).
using System.ComponentModel;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;

namespace Da
{
    public static partial class Annotations
    {
        public partial class SimulationSettingsVM
        {
            /// The settings a dataset was analysed with, as the dialog's initial and current values; its defaults are the
            /// database's (getSimulationParameterDefaults), which its SetDefaultsCommand writes.
            public SimulationSettingsVM(Types.DatabaseMetadata database, Simulation.ActivityProgressMode activityProgressMode,
                bool treatIrregularActualsAsProgress, bool useSyntheticActuals)
            {
                // getSimulationParameterDefaults returns a tuple. Only its first, third and fifth
                // items are read here.
                var defaults = getSimulationParameterDefaults(database);
                // Initial and current values start equal. The two differ only once a current value
                // is changed; the initial fields keep what was passed in.
                initialActivityProgressMode = this.activityProgressMode = activityProgressMode;
                initialTreatIrregularActualsAsProgress = this.treatIrregularActualsAsProgress = treatIrregularActualsAsProgress;
                initialUseSyntheticActuals = this.useSyntheticActuals = useSyntheticActuals;
                defaultUseSyntheticActuals = defaults.Item1;
                defaultActivityProgressMode = defaults.Item3;
                defaultTreatIrregularActualsAsProgress = defaults.Item5;
                ev = new FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs>();
                // The command has its own event, separate from the view model's PropertyChanged
                // event built above.
                setDefaultsCommand = new SetDefaultsCommand { vm = this, database = database, ev = new FSharpEvent<System.EventHandler, System.EventArgs>() };
                // Set last, after every other field has been assigned.
                init = 1;
            }
        }
    }
}

namespace Da.Views
{
    public partial class SelectedActivityDetailsController
    {
        /// The details pane fills synchronously (Update), so nothing of the Gantt is in progress when a reanalysis starts.
        public Task WaitForGanttToStopProcessing() => Task.CompletedTask;
    }
}
