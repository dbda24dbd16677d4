// The Program's update: what the update (Da/Program.Update.cs) and its closures call: the empty dataset dialog model
// (OpenDataset), the Gantt columns' serialization
// (UpdateGanttColumns; the inverse of Serialization.GanttColumns.deserialize), the near-critical edit's start and value
// (StartNearCriticalEdit, EditNearCritical). ShowNetworkScreen's fields are in Da/Program.Update.ShowNetworkScreen.cs.
using System;
using System.Globalization;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MsgCmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Da
{
    public static partial class Program
    {
        /// The dataset dialog's model when it opens (OpenDataset): no file or folder yet, the stored analysis sets not yet
        /// loaded (LoadDialog loads them into its list box), XER files read with the default encoding.
        internal static DatasetManagement.OpenProjectModel emptyOpenProjectModel(Types.DatabaseMetadata database) =>
            new DatasetManagement.OpenProjectModel(database, new Shared.IOpenedDatasetNode[0], SetModule.Empty<int>(), 0, false,
                MapModule.Empty<int, Tuple<string, string>>(), MapModule.Empty<int, Tuple<string, string>>(), false,
                DatasetManagement.newAnalysisSetStats.nameSuggestion, false, false, null, DatasetManagement.newAnalysisSetStats,
                new DatasetManagement.StoredDataset[0], null, new Controls.SuperListBoxController(),
                new DatasetManagement.StoredDatasetsSearchProvider(), default, default, default, default, 0, default, 0,
                DatasetManagement.defaultEncodingIndex, DatasetManagement.defaultEncodingIndex);

        /// <summary>
        /// A copy of the settings with only the editing flag and the threshold hours replaced; the
        /// target, the progress options and the settings view model are kept.
        /// </summary>
        static Annotations.SimulationSettings withNearCritical(Annotations.SimulationSettings s, bool isEditing, double hours) =>
            new Annotations.SimulationSettings(s.target, s.targetHandle, isEditing, hours, s.activityProgressMode,
                s.treatIrregularActualsAsProgress, s.createSyntheticActuals, s.settingsVM);

        /// StartNearCriticalEdit: the near-critical threshold becomes editable (SubmitNearCriticalEdit,
        /// CancelNearCriticalEdit end the edit: Da.Cs/Program.Update.NearCritical.cs).
        public static Tuple<Model, MsgCmd> update_startNearCriticalEdit(Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset)
        {
            // Starting the edit seeds the edited value with the stored maximum hours, so the edit
            // begins from the current threshold.
            var settings = dataset.simulationSettings;
            return Tuple.Create(withEditedDataset(model, model.modalDisplay,
                withSettings(dataset, withNearCritical(settings, true, settings.nearCriticalMaxHours))), MsgCmd.Empty);
        }

        /// EditNearCritical: the threshold (hours) being edited; the analysis runs again when the edit is submitted.
        public static Tuple<Model, MsgCmd> update_editNearCritical(Model model, Annotations.DatasetModel<Gantt.GanttViewState> dataset, double hours)
        {
            // The editing flag is carried over rather than set, so an EditNearCritical outside an
            // edit changes the hours without starting one.
            var settings = dataset.simulationSettings;
            return Tuple.Create(withEditedDataset(model, model.modalDisplay,
                withSettings(dataset, withNearCritical(settings, settings.isEditingNearCritical, hours))), MsgCmd.Empty);
        }
    }

    public static partial class Serialization
    {
        public static partial class GanttColumns
        {
            /// "V1 " then, per column, "kind,width,state": the width "d" (default) or a number, the state "r" (removed) or
            /// "d" (displayed), the columns separated by spaces: what deserialize reads back.
            public static string serialize(Shared.GanttColumn[] columns) =>
                "V1 " + string.Join(" ", columns.Select(c =>
                    serializeKind(c.kind) + "," + (c.width.HasValue ? c.width.Value.ToString(CultureInfo.CurrentCulture) : "d") + "," + (c.isRemoved ? "r" : "d")));
        }
    }
}
