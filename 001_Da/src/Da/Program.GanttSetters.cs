/*
 * Builds the update steps for the Gantt view of an open dataset. Most are F# function objects that
 * take the current dataset and return a new application model plus a list of follow-up commands.
 * The flag setters ask Gantt to compute a new Gantt view state from the database, the dataset id
 * and, for most of them, the partitioned schedule and the selected timeline event. They then
 * rebuild the model with only that view replaced. Expand, collapse and the export dialog act on
 * the Gantt controller or on the export view model, and they either keep the model or change only
 * its modal state. Smaller objects report export progress, await the export task, and turn its
 * outcome or an exception into messages.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

namespace Da {
    public static partial class Program {
        internal sealed partial class SetIsGroupedByWbs : Microsoft.FSharp.Core.FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>> {
            /// <summary>
            /// Returns the model with the dataset's Gantt view recomputed for the grouping flag.
            /// Every other model and dataset field is passed through unchanged. The command list is
            /// empty, so no message follows. The result is built from the captured model rather
            /// than a later one, so it reflects the model as it was when this object was created,
            /// with the dataset taken from the argument.
            /// </summary>
            public override System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
                // The selected timeline event pointer and the partitioned schedule are passed
                // alongside the flag, so the recomputed view depends on the timeline's current
                // selection as well as on the flag. The old ganttView is passed as the starting
                // state.
                Gantt.GanttViewState a = Gantt.setIsGroupedByWbs(appCtx.database, dataset.id, dataset.partitioned, dataset.timelineState.selectedTimelineEventPtr, isGrouped, dataset.ganttView);
                // Model and DatasetModel are rebuilt by position. The dataset goes fifth, wrapped
                // in ValueSome, and the new view goes tenth in DatasetModel. Adding or reordering
                // a field in either type means editing this call and each copy of it in this file.
                return new System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, Microsoft.FSharp.Core.FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, a, dataset.scheduleElementViews, dataset.activityFind)), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            }
        }

        /// <summary>
        /// Turns activity filtering on or off for the Gantt view. It captures the application
        /// context, the model and the wanted flag, and its Invoke replaces only the dataset's
        /// ganttView, like the grouping setter.
        /// </summary>
        [System.Serializable]
        internal sealed class SetIsFilteringEnabled : Microsoft.FSharp.Core.FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>> {
            /// <summary>
            /// Only its database is read, as the first argument to the Gantt setter.
            /// </summary>
            public Types.ApplicationContext appCtx;
            /// <summary>
            /// Snapshot that the returned model is copied from. Fields changed in a newer model
            /// after this object was made are not seen here.
            /// </summary>
            public Program.Model model;
            public bool isEnabled;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal SetIsFilteringEnabled(Types.ApplicationContext appCtx, Program.Model model, bool isEnabled) {
                this.appCtx = appCtx;
                this.model = model;
                this.isEnabled = isEnabled;
            }

            public override System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
                // Calls setIsFilteringEnabled with the same inputs as the grouping setter. The
                // result replaces ganttView only; scheduleCache, timelineState and the other
                // dataset fields stay as they were.
                Gantt.GanttViewState a = Gantt.setIsFilteringEnabled(appCtx.database, dataset.id, dataset.partitioned, dataset.timelineState.selectedTimelineEventPtr, isEnabled, dataset.ganttView);
                // The rebuilt dataset is wrapped in ValueSome. After this step the model always
                // holds a dataset, namely the one passed in, whatever model.dataset held before.
                return new System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, Microsoft.FSharp.Core.FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, a, dataset.scheduleElementViews, dataset.activityFind)), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            }
        }

        /// <summary>
        /// Captures the mustMatchAllFilters flag and applies it to the Gantt view in the same way
        /// as the other flag setters, replacing only ganttView.
        /// </summary>
        [System.Serializable]
        internal sealed class SetMustMatchAllFilters : Microsoft.FSharp.Core.FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>> {
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public bool mustMatchAllFilters;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal SetMustMatchAllFilters(Types.ApplicationContext appCtx, Program.Model model, bool mustMatchAllFilters) {
                this.appCtx = appCtx;
                this.model = model;
                this.mustMatchAllFilters = mustMatchAllFilters;
            }

            public override System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
                // The flag takes the same argument slot that the enable flag uses for
                // setIsFilteringEnabled, between the selected event pointer and the current view.
                Gantt.GanttViewState a = Gantt.setMustMatchAllFilters(appCtx.database, dataset.id, dataset.partitioned, dataset.timelineState.selectedTimelineEventPtr, mustMatchAllFilters, dataset.ganttView);
                // Same positional rebuild as the other setters. The empty list means this update
                // triggers no command.
                return new System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, Microsoft.FSharp.Core.FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, a, dataset.scheduleElementViews, dataset.activityFind)), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            }
        }

        /// <summary>
        /// Switches a single built-in filter's active state. Unlike the other setters, it captures
        /// two values besides context and model: the new state and the filter it applies to.
        /// </summary>
        [System.Serializable]
        internal sealed class SetFilterIsActive : Microsoft.FSharp.Core.FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>> {
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public bool isActive;
            /// <summary>
            /// Identifies the built-in filter whose active state is set.
            /// </summary>
            public Gantt.BuiltInActivityFilter filter;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal SetFilterIsActive(Types.ApplicationContext appCtx, Program.Model model, bool isActive, Gantt.BuiltInActivityFilter filter) {
                this.appCtx = appCtx;
                this.model = model;
                this.isActive = isActive;
                this.filter = filter;
            }

            public override System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
                // The argument order here is filter, then isActive, which is the reverse of the
                // constructor's order (isActive, then filter).
                Gantt.GanttViewState a = Gantt.setFilterIsActive(appCtx.database, dataset.id, dataset.partitioned, dataset.timelineState.selectedTimelineEventPtr, filter, isActive, dataset.ganttView);
                return new System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, Microsoft.FSharp.Core.FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, a, dataset.scheduleElementViews, dataset.activityFind)), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            }
        }

        /// <summary>
        /// Sets whether exception lines are shown in the Gantt view. It captures context, model and
        /// the flag, like the other setters.
        /// </summary>
        [System.Serializable]
        internal sealed class SetShowExceptionLines : Microsoft.FSharp.Core.FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>> {
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public bool show;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal SetShowExceptionLines(Types.ApplicationContext appCtx, Program.Model model, bool show) {
                this.appCtx = appCtx;
                this.model = model;
                this.show = show;
            }

            public override System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
                // Unlike the other setters, this passes neither the partitioned schedule nor the
                // selected timeline event. The new view depends only on the database, the dataset
                // id, the flag and the present view.
                Gantt.GanttViewState a = Gantt.setShowExceptionLines(appCtx.database, dataset.id, show, dataset.ganttView);
                return new System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(new Program.Model(model.title, model.paneStates, model.ganttColumns, model.modalDisplay, Microsoft.FSharp.Core.FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(new Annotations.DatasetModel<Gantt.GanttViewState>(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, a, dataset.scheduleElementViews, dataset.activityFind)), model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            }
        }

        [System.Serializable]
        internal sealed partial class DatasetModelUpdate : Microsoft.FSharp.Core.FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>> {
            /// <summary>
            /// The model captured at construction. It is the only state this object holds.
            /// </summary>
            public Program.Model model;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal DatasetModelUpdate(Program.Model model) {
                this.model = model;
            }
        }

        /// <summary>
        /// Expands every row of the Gantt through its controller, but only while no modal dialog is
        /// open. The model itself is returned unchanged.
        /// </summary>
        [System.Serializable]
        internal sealed class GanttExpandAll : Microsoft.FSharp.Core.FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>> {
            public Program.Model model;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal GanttExpandAll(Program.Model model) {
                this.model = model;
            }

            public override System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
                Program.ModalDisplay a = model.modalDisplay;
                // The comparison below uses F#'s generic structural equality, so only the NoModal
                // case itself matches.
                Program.ModalDisplay b = Program.ModalDisplay.NoModal;

                // With any dialog showing, such as the GanttExport modal, the expand request is
                // dropped rather than deferred.
                if (a.Equals(b, LanguagePrimitives.GenericEqualityComparer)) {
                    // The controller changes the grid directly. Nothing in the returned model
                    // records this change.
                    model.ganttController.ExpandAll(true);
                }

                // Returns the captured model object itself, not a rebuilt one, with no commands.
                return new System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            }
        }

        /// <summary>
        /// Mirror of GanttExpandAll: collapses all rows through the controller under the same
        /// no-modal check, and returns the model unchanged.
        /// </summary>
        [System.Serializable]
        internal sealed class GanttCollapseAll : Microsoft.FSharp.Core.FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>> {
            public Program.Model model;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal GanttCollapseAll(Program.Model model) {
                this.model = model;
            }

            public override System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
                Program.ModalDisplay a = model.modalDisplay;
                Program.ModalDisplay b = Program.ModalDisplay.NoModal;

                // Same NoModal guard as expand, so both act only when no dialog is open.
                if (a.Equals(b, LanguagePrimitives.GenericEqualityComparer)) {
                    model.ganttController.CollapseAll(true);
                }

                return new System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            }
        }

        /// <summary>
        /// Fills the export view model from the selected timeline event, then returns a model whose
        /// modal state is the Gantt export.
        /// </summary>
        [System.Serializable]
        internal sealed class ShowGanttExport : Microsoft.FSharp.Core.FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>> {
            public Program.Model model;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ShowGanttExport(Program.Model model) {
                this.model = model;
            }

            public override System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
                // Every value written to the export view model below comes from this one selected
                // event: its dataDate, its period and its eventIdx.
                TimelineEventPtr selectedEvent = dataset.timelineState.selectedTimelineEventPtr;
                Gantt.ExportVM exportVM = dataset.ganttView.exportVM;
                // The project start is the base date; the event's dataDate is added to it as a
                // count of minutes.
                System.DateTime planStart = dataset.unifiedSchedule._projectStart;
                // The shown data date is the project start plus dataDate minutes; for example, a
                // dataDate of 2880 gives a date two days after the start. The dd-MMM-yy pattern
                // drops the time of day and takes the month abbreviation from the current culture.
                exportVM.SelectedNodeDataDate = planStart.AddMinutes(selectedEvent.dataDate).ToString("dd-MMM-yy");

                // Timeline nodes are grouped per period. The selected event's period picks the
                // group, and its eventIdx picks the node within that group's all array.
                UtilFs.Collections.TypedIndexArray<PeriodTimelineEventNodes> nodesByPeriod = dataset.partitioned._timeline.timelineEventNodesByPeriod;
                // Both indices are used as direct array positions. The period must be a valid
                // period of this partitioned timeline, and eventIdx must be valid within that
                // period's nodes.
                UtilFs.Collections.TypedIndexArray<TimelineNode> periodNodes = nodesByPeriod.rawArrayUnsafe[selectedEvent.period].all;
                TimelineNodeType nodeType = periodNodes.rawArrayUnsafe[selectedEvent.eventIdx].nodeType;

                // Starts as false. Any node type other than the two handled below, and any engine
                // event whose detail is not a forward pass mode change, leaves it false.
                bool isSelectedNodeFromProgress = false;
                // A progress interval node always counts as coming from progress.
                if (nodeType.IsProgressInterval) {
                    isSelectedNodeFromProgress = true;
                } else if (nodeType.IsEngineEvent) {
                    // An engine event node carries its own timelineEventIdx. That index points
                    // into the simulation events of the same period, not into the timeline nodes.
                    EngineEventProps engineEvent = ((TimelineNodeType.EngineEvent)nodeType).item;
                    UtilFs.Collections.TypedIndexArray<Simulation.DiffSimulation> simulations = dataset.partitioned._simulated.simulations;
                    // Simulations are indexed by the same period as the timeline, so timeline
                    // period k is read from simulation k.
                    UtilFs.Collections.TypedIndexArray<Simulation.SimulationEvent> events = simulations.rawArrayUnsafe[selectedEvent.period].events;
                    Simulation.SimulationEventDetail eventDetail = events.rawArrayUnsafe[engineEvent.timelineEventIdx].detail;

                    // The numeric tag test depends on the case order of SimulationEventDetail;
                    // reordering its cases would change which detail matches here.
                    if (eventDetail.Tag == 5 /* ForwardPassModeChangedTo */) {
                        Simulation.SimulationEventDetail.ForwardPassModeChangedTo modeChanged = (Simulation.SimulationEventDetail.ForwardPassModeChangedTo)eventDetail;
                        // The node counts as from progress only when the mode switched to P6. A
                        // switch to any other mode leaves the flag false.
                        isSelectedNodeFromProgress = modeChanged.item.Tag == Drarotro.Scheduling.ForwardPassMode.Tags.P6;
                    }
                }

                // These writes go to the export view model held by the dataset's Gantt view, not
                // to a rebuilt dataset, so model.dataset is not replaced.
                dataset.ganttView.exportVM.IsSelectedNodeFromProgress = isSelectedNodeFromProgress;
                // Period is zero-based here and shown one-based: period 0 is shown as 1, and
                // period 3 as 4.
                dataset.ganttView.exportVM.SelectedNodePeriodNumber = selectedEvent.period + 1;
                // Only modalDisplay changes, to GanttExport. The dataset is passed through as
                // model.dataset, and the export view model has already been filled in above.
                return new System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(new Program.Model(model.title, model.paneStates, model.ganttColumns, Program.ModalDisplay.GanttExport, model.dataset, model.ganttController, model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController, model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox, model.reportTableOfContentsListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM, model.newVersion), Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            }
        }

        /// <summary>
        /// Writes export progress into a dataset's export view model. Unlike most objects here, it
        /// is a plain class with an Invoke method rather than an F# function value.
        /// </summary>
        [System.Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Runtime.CompilerServices.SpecialName, Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SetExportPercentComplete {
            /// <summary>
            /// Captured at construction. Updates go to this dataset's exportVM even if the model
            /// later holds a different dataset.
            /// </summary>
            public Annotations.DatasetModel<Gantt.GanttViewState> dataset;

            public SetExportPercentComplete(Annotations.DatasetModel<Gantt.GanttViewState> dataset) {
                this.dataset = dataset;
            }

            internal void Invoke(int percent) {
                {
                    var _progress = percent;
                    // The percent is stored exactly as given; nothing here clamps it to the range
                    // 0 to 100.
                    dataset.ganttView.exportVM.PercentComplete = _progress;
                }
            }
        }

        /// <summary>
        /// Adapts an IProgress&lt;int&gt; into an F# function from int to unit, so code that
        /// expects a callback can report export progress.
        /// </summary>
        [System.Serializable]
        internal sealed class ReportExportProgress : Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit> {
            public System.IProgress<int> progress;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ReportExportProgress(System.IProgress<int> progress) {
                this.progress = progress;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(int percent) {
                {
                    var _progress = percent;
                    // Each call forwards the percent unchanged. Where and when Report handles the
                    // value depends on the IProgress implementation passed in.
                    progress.Report(_progress);
                    // F# unit is represented as null in .NET, so returning null yields the unit
                    // result.
                    return null;
                }
            }
        }

        [System.Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Runtime.CompilerServices.SpecialName, Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class RunGanttExport {
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public Annotations.DatasetModel<Gantt.GanttViewState> dataset;
            public System.IProgress<int> progress;

            /// <summary>
            /// Captures what an export run needs up front: the application context, the model and
            /// dataset at the moment the export starts, and the progress sink that receives percent
            /// updates.
            /// </summary>
            public RunGanttExport(Types.ApplicationContext appCtx, Program.Model model,
                      Annotations.DatasetModel<Gantt.GanttViewState> dataset, System.IProgress<int> progress) {
                this.appCtx = appCtx;
                this.model = model;
                this.dataset = dataset;
                this.progress = progress;
            }
        }

        /// <summary>
        /// Turns an already created export task into an F# async computation when invoked. The unit
        /// argument only delays the call.
        /// </summary>
        [System.Serializable]
        internal sealed class AwaitGanttExport : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Types.Cancellable<Microsoft.FSharp.Core.FSharpValueOption<Gantt.ExportError>>>> {
            /// <summary>
            /// The task is captured once, so each invocation awaits this same task rather than
            /// starting another export.
            /// </summary>
            public System.Threading.Tasks.Task<Types.Cancellable<Microsoft.FSharp.Core.FSharpValueOption<Gantt.ExportError>>> task;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal AwaitGanttExport(System.Threading.Tasks.Task<Types.Cancellable<Microsoft.FSharp.Core.FSharpValueOption<Gantt.ExportError>>> task) {
                this.task = task;
            }

            public override Microsoft.FSharp.Control.FSharpAsync<Types.Cancellable<Microsoft.FSharp.Core.FSharpValueOption<Gantt.ExportError>>> Invoke(Microsoft.FSharp.Core.Unit x) {
                // The outcome is a Cancellable of an optional ExportError, passed on as
                // awaitGanttExportTask produces it.
                return Program.awaitGanttExportTask(task);
            }
        }

        /// <summary>
        /// Maps an export outcome to the OnGanttExportComplete message without inspecting it.
        /// Cancellation and errors are both left to whatever handles that message.
        /// </summary>
        [System.Serializable]
        internal sealed class ToGanttExportCompleteMsg : Microsoft.FSharp.Core.FSharpFunc<Types.Cancellable<Microsoft.FSharp.Core.FSharpValueOption<Gantt.ExportError>>, Program.Msg> {
            [System.Diagnostics.DebuggerNonUserCode()]
            internal ToGanttExportCompleteMsg() {
            }

            public override Program.Msg
                Invoke(Types.Cancellable<Microsoft.FSharp.Core.FSharpValueOption<Gantt.ExportError>> Item) {
                // The Cancellable value is carried into the message unchanged.
                return Program.Msg.NewOnGanttExportComplete(Item);
            }

            /// <summary>
            /// The object holds no state, so one shared instance serves every use.
            /// </summary>
            internal static readonly Program.ToGanttExportCompleteMsg Instance = new Program.ToGanttExportCompleteMsg();
        }

        /// <summary>
        /// Wraps any exception in an ErrorOccurred message, with no filtering by exception type.
        /// </summary>
        [System.Serializable]
        internal sealed class ToErrorOccurredMsg : Microsoft.FSharp.Core.FSharpFunc<System.Exception, Program.Msg> {
            [System.Diagnostics.DebuggerNonUserCode()]
            internal ToErrorOccurredMsg() {
            }

            public override Program.Msg Invoke(System.Exception Item) {
                return Program.Msg.NewErrorOccurred(Item);
            }

            /// <summary>
            /// Shared stateless instance, like the one for export completion.
            /// </summary>
            internal static readonly Program.ToErrorOccurredMsg Instance = new Program.ToErrorOccurredMsg();
        }

        [System.Serializable]
        internal sealed partial class DatasetContextUpdate : Microsoft.FSharp.Core.FSharpFunc<Annotations.DatasetModel<Gantt.GanttViewState>, System.Tuple<Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>> {
            public Types.ApplicationContext appCtx;
            public Program.Model model;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal DatasetContextUpdate(Types.ApplicationContext appCtx, Program.Model model) {
                this.appCtx = appCtx;
                this.model = model;
            }
        }
    }
}
