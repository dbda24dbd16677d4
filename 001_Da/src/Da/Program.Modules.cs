// Modules and members the Program calls, as its files call them (only the members called).
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    /// <summary>The application context's licence and telemetry prompter, as the Program's update reads it
    /// (`appCtx.TelemetryPrompter`): the one its AppManager holds.</summary>
    public static class ApplicationContextExtensions
    {
        extension(Types.ApplicationContext appCtx)
        {
            // This reads through appManager on every access and caches nothing, so a replaced
            // prompter is seen at once.
            public Framework.TelemetryPrompter TelemetryPrompter => appCtx.appManager.TelemetryPrompter;
        }
    }

    /// <summary>The report export's multi-select modal (the sections to export), as the Program's update calls it.</summary>
    public static class MultiSelectModal
    {
        /// <summary>CloseReportExport closes the modal (the export's own messages are the update's); any other message
        /// leaves the model as it is.</summary>
        public static Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> update(Program.Msg msg, Program.Model model)
        {
            // The modal closes only when the message is CloseReportExport and a report export is
            // actually showing. The copy changes only modalDisplay. The arguments follow the Model
            // constructor's field order, so any field added to Model has to be added here in the
            // same position.
            var next = msg.IsCloseReportExport && model.modalDisplay.IsReportExport
                ? new Program.Model(model.title, model.paneStates, model.ganttColumns, Program.ModalDisplay.NoModal, model.dataset,
                    model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController,
                    model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController,
                    model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen,
                    model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager,
                    model.calculationProgressVM, model.newVersion)
                : model;
            // No command is ever issued, and an unmatched message returns the same model instance.
            return Tuple.Create(next, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty);
        }
    }
}

namespace Da
{
    public static partial class ScheduleStructure
    {
        /// <summary>The schedule's structure as the Program's focus closure reads it (Da/Program.fs.cs FocusGraphElement):
        /// the network's visual structure, when the network is built.</summary>
        [Serializable]
        public sealed class StructureModel
        {
            public StructureModel(FSharpOption<VisualStructure> graph)
            {
                // The graph stays None until the network is built.
                Graph = graph;
            }

            public FSharpOption<VisualStructure> Graph { get; }
        }
    }
}

public static partial class WbsTrees
{
    /// <summary>What a WBS tree item shows (the WBS bindings' "VM": Da.Cs/DaProgram.cs, Da/Program.Update.ScreenClosures.cs): the
    /// node's id, code, name, colour, depth and whether it is expanded.</summary>
    public sealed class WbsNodeViewModel
    {
        /// <summary>
        /// The values are copied once, so later changes to the view do not reach an existing view
        /// model.
        /// </summary>
        public WbsNodeViewModel(WbsNodeView view)
        {
            Id = view.id;
            Code = view.code;
            Name = view.node.name;
            Color = view.node.color;
            Depth = view.depth;
            IsExpanded = view.isExpanded;
        }

        public int Id { get; }
        public string Code { get; }
        public string Name { get; }
        public Da.Shared.Color Color { get; }
        public int Depth { get; }
        public bool IsExpanded { get; }
    }
}

/// <summary>The view model of a WBS node view, as the WBS bindings read it (`view.viewModel`).</summary>
public static class WbsNodeViewExtensions
{
    extension(WbsTrees.WbsNodeView view)
    {
        // Each read builds a new view model, so two reads never give the same instance.
        public WbsTrees.WbsNodeViewModel viewModel => new WbsTrees.WbsNodeViewModel(view);
    }
}
