// Settings: the network display settings of the Program's update (Da/Program.Update.cs calls
// `Settings.update(msg, model, Settings.Msg.DoNothing, false)` for them), as its
// callers use it. The work is the update closures' (Da/Program.DatasetContextUpdate.cs SetNetworkLabelsMode, SetNetworkColorsMode, SetLegendPaneExpanded, ApplyPartitionScheme, UpdateWbsNodeExpansion, their Invoke in
// Da/Program.Update.Closures.cs): Settings.update hands each message to its closure
// on the opened dataset. Its commands are the Program's (the Msg union has no Settings case).
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using UpdateResult = System.Tuple<Da.Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>;
using DatasetUpdate = Microsoft.FSharp.Core.FSharpFunc<Da.Annotations.DatasetModel<Da.Gantt.GanttViewState>, System.Tuple<Da.Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>;

namespace Da
{
    public static class Settings
    {
        /// <summary>The settings' follow-up message: the update's callers pass DoNothing (none).</summary>
        public sealed class Msg
        {
            /// <summary>
            /// The constructor is private, so DoNothing is the only instance any caller can pass.
            /// </summary>
            Msg() { }
            public static Msg DoNothing { get; } = new Msg();
        }

        /// <summary>The network display settings: labels, colours, legend pane, partition scheme, WBS node expansion, the
        /// near-critical threshold being edited and the annotation pages, each applied to the opened dataset (none opened: the model stays). `andThen` and
        /// `fromModal` are the callers' (DoNothing, false: nothing follows).</summary>
        public static UpdateResult update(Program.Msg msg, Program.Model model, Msg andThen, bool fromModal)
        {
            // Only these seven messages are handled here; any other message maps to null and takes
            // the no-op branch below.
            DatasetUpdate f = msg switch
            {
                Program.Msg.SetLabelsMode m => new Program.SetNetworkLabelsMode(model, m.item),
                Program.Msg.SetColorsMode m => new Program.SetNetworkColorsMode(model, m.item),
                Program.Msg.SetIsLegendPaneExpanded m => new Program.SetLegendPaneExpanded(model, m.item),
                Program.Msg.SetPartitionScheme m => new Program.ApplyPartitionScheme(model, m.item),
                Program.Msg.SetNodeExpansion m => new Program.UpdateWbsNodeExpansion(model, m.item2, m.item1),
                Program.Msg.EditNearCritical m => FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> d) => Program.update_editNearCritical(model, d, m.item)),
                Program.Msg.SetAnnotationPages m => FuncConvert.FromFunc((Annotations.DatasetModel<Gantt.GanttViewState> d) => Program.updateAnnotationPages(model, m.item, d)),
                _ => null
            };
            // An unhandled message returns the model unchanged with no commands. A handled one
            // runs only through ifDatasetExists, which applies it to the opened dataset.
            return f == null
                ? new UpdateResult(model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty)
                : Program.ifDatasetExists<Program.Msg>(f, model);
        }
    }
}
