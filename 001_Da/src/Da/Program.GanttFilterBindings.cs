/*
 * Singleton F# function objects that connect Gantt and network view controls to the application
 * model. Every getter takes a (Model, DatasetModel<GanttViewState>) pair and reads one value from
 * it, mostly from the dataset's ganttView or networkView and once from the Model. Setters and
 * commands take one more leading argument, the new value or a command parameter, and express the
 * change as a Msg, or an optional Msg, returned to the caller. Commands check the parameter's
 * runtime type and, where they navigate, that no modal is open. They answer NoOp or ValueNone when
 * a check fails. The label and colour selectors convert between a mode and its position in the
 * shared labelModes and colorModes arrays.
 */
using static Da.Annotations;
using Da.Shared;
using static Da.Gantt;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using UtilFs.Collections;

namespace Da
{
    public static partial class Program
    {
        /// <summary>
        /// Reports whether the Unstarted built-in filter is switched on for the current dataset's
        /// Gantt view. The Model half of the pair is unpacked but not used.
        /// </summary>
        [System.Serializable]
        internal sealed class GetUnstartedFilterActive : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>
        {
            [DebuggerNonUserCode]
            internal GetUnstartedFilterActive() { }
            
            public override bool Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                // A filter counts as active only when its case is a member of activeFilters, so
                // the answer comes from a set lookup on the inner hash set.
                ReadOnlyHashSet<BuiltInActivityFilter> action = d.ganttView.options.activeFilters;
                return action.inner.Contains(BuiltInActivityFilter.Unstarted);
            }

            /// <summary>
            /// The class has no fields, so one shared instance serves every binding that needs it.
            /// </summary>
            internal static readonly GetUnstartedFilterActive Instance = new GetUnstartedFilterActive();
        }

        /// <summary>
        /// Builds the message that switches the Unstarted filter on or off. As a two-argument
        /// optimized closure, it can be called with both arguments at once without an intermediate
        /// closure being created. The model pair is ignored.
        /// </summary>
        [System.Serializable]
        internal sealed class SetUnstartedFilterActive : OptimizedClosures.FSharpFunc<bool, Tuple<Model, DatasetModel<GanttViewState>>, Msg>
        {
            [DebuggerNonUserCode]
            internal SetUnstartedFilterActive() { }
            
            public override Msg Invoke(bool isActive, Tuple<Model, DatasetModel<GanttViewState>> _arg17)
            {
                // One message case serves both directions: the filter case says which filter to
                // change and isActive says the new state, so false here asks for Unstarted to be
                // removed.
                return Msg.NewSetGanttFilterIsActive(BuiltInActivityFilter.Unstarted, isActive);
            }

            internal static readonly SetUnstartedFilterActive Instance = new SetUnstartedFilterActive();
        }

        /// <summary>
        /// Reports whether the InProgress filter is active, by the same membership test used for
        /// Unstarted.
        /// </summary>
        [System.Serializable]
        internal sealed class GetInProgressFilterActive : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>
        {
            [DebuggerNonUserCode]
            internal GetInProgressFilterActive() { }
            
            public override bool Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                ReadOnlyHashSet<BuiltInActivityFilter> action = d.ganttView.options.activeFilters;
                return action.inner.Contains(BuiltInActivityFilter.InProgress);
            }

            internal static readonly GetInProgressFilterActive Instance = new GetInProgressFilterActive();
        }

        /// <summary>
        /// Builds the message that turns the InProgress filter on or off. It ignores the model
        /// pair, as the Unstarted setter does.
        /// </summary>
        [System.Serializable]
        internal sealed class SetInProgressFilterActive : OptimizedClosures.FSharpFunc<bool, Tuple<Model, DatasetModel<GanttViewState>>, Msg>
        {
            [DebuggerNonUserCode]
            internal SetInProgressFilterActive() { }
            
            public override Msg Invoke(bool isActive, Tuple<Model, DatasetModel<GanttViewState>> _arg18)
            {
                return Msg.NewSetGanttFilterIsActive(BuiltInActivityFilter.InProgress, isActive);
            }

            internal static readonly SetInProgressFilterActive Instance = new SetInProgressFilterActive();
        }

        /// <summary>
        /// Reports whether the Complete filter is active, by the same membership test on
        /// activeFilters.
        /// </summary>
        [System.Serializable]
        internal sealed class GetCompleteFilterActive : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>
        {
            [DebuggerNonUserCode]
            internal GetCompleteFilterActive() { }
            
            public override bool Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                ReadOnlyHashSet<BuiltInActivityFilter> action = d.ganttView.options.activeFilters;
                return action.inner.Contains(BuiltInActivityFilter.Complete);
            }

            internal static readonly GetCompleteFilterActive Instance = new GetCompleteFilterActive();
        }

        /// <summary>
        /// Builds the message that turns the Complete filter on or off. Together with the two
        /// classes above it, this gives each of the three built-in filters its own get and set
        /// pair.
        /// </summary>
        [System.Serializable]
        internal sealed class SetCompleteFilterActive : OptimizedClosures.FSharpFunc<bool, Tuple<Model, DatasetModel<GanttViewState>>, Msg>
        {
            [DebuggerNonUserCode]
            internal SetCompleteFilterActive() { }
            
            public override Msg Invoke(bool isActive, Tuple<Model, DatasetModel<GanttViewState>> _arg19)
            {
                return Msg.NewSetGanttFilterIsActive(BuiltInActivityFilter.Complete, isActive);
            }

            internal static readonly SetCompleteFilterActive Instance = new SetCompleteFilterActive();
        }

        /// <summary>
        /// Reads the showAnnotations flag of the Gantt view, which the binding exposes as the
        /// dataset-marker visibility.
        /// </summary>
        [System.Serializable]
        internal sealed class GetShowDatasetMarkers : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>
        {
            [DebuggerNonUserCode]
            internal GetShowDatasetMarkers() { }
            
            public override bool Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                return d.ganttView.showAnnotations;
            }

            internal static readonly GetShowDatasetMarkers Instance = new GetShowDatasetMarkers();
        }

        /// <summary>
        /// Reads whether exception lines are shown in the Gantt view.
        /// </summary>
        [System.Serializable]
        internal sealed class GetShowExceptionLines : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>
        {
            [DebuggerNonUserCode]
            internal GetShowExceptionLines() { }
            
            public override bool Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                return d.ganttView.showExceptionLines;
            }

            internal static readonly GetShowExceptionLines Instance = new GetShowExceptionLines();
        }

        /// <summary>
        /// Turns a requested visibility into a message, but only while the Gantt screen is the
        /// current screen.
        /// </summary>
        [System.Serializable]
        internal sealed class SetShowExceptionLinesMsg : OptimizedClosures.FSharpFunc<bool, Tuple<Model, DatasetModel<GanttViewState>>, Msg>
        {
            [DebuggerNonUserCode]
            internal SetShowExceptionLinesMsg() { }
            
            public override Msg Invoke(bool show, Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model mdl = tupledArg.Item1;
                DatasetModel<GanttViewState> viewState = tupledArg.Item2;
                Screen action = mdl.screen;
                Screen y = Screen.Gantt;
                // Screen is compared with structural equality through F#'s generic comparer. For
                // example, if the current screen is Network, a request to show lines returns NoOp
                // and nothing changes.
                if (action.Equals(y, LanguagePrimitives.GenericEqualityComparer))
                {
                    return Msg.NewSetGanttShowExceptionLines(show);
                }

                return Msg.NoOp;
            }

            internal static readonly SetShowExceptionLinesMsg Instance = new SetShowExceptionLinesMsg();
        }

        /// <summary>
        /// Flips the exception-line flag. Unlike the setter, it takes no value and reads the
        /// current state to decide the new one.
        /// </summary>
        [System.Serializable]
        internal sealed class ToggleShowExceptionLines : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, Msg>
        {
            [DebuggerNonUserCode]
            internal ToggleShowExceptionLines() { }
            
            public override Msg Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model mdl = tupledArg.Item1;
                DatasetModel<GanttViewState> viewState = tupledArg.Item2;
                Screen action = mdl.screen;
                Screen y = Screen.Gantt;
                if (action.Equals(y, LanguagePrimitives.GenericEqualityComparer))
                {
                    // The new value is the negation of the flag in this dataset's view. If
                    // showExceptionLines is currently true, the message carries false; off the
                    // Gantt screen, NoOp is returned instead.
                    return Msg.NewSetGanttShowExceptionLines(!viewState.ganttView.showExceptionLines);
                }

                return Msg.NoOp;
            }

            internal static readonly ToggleShowExceptionLines Instance = new ToggleShowExceptionLines();
        }

        /// <summary>
        /// True whenever the Gantt view holds any selected row, whatever kind of row it is.
        /// </summary>
        [System.Serializable]
        internal sealed class GetGanttHasSelectedRow : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>
        {
            [DebuggerNonUserCode]
            internal GetGanttHasSelectedRow() { }
            
            public override bool Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                return d.ganttView.selectedRow.IsSome;
            }

            internal static readonly GetGanttHasSelectedRow Instance = new GetGanttHasSelectedRow();
        }

        /// <summary>
        /// Narrows a selection check to activity rows, so a selected WBS row answers false.
        /// </summary>
        [System.Serializable]
        internal sealed class GetGanttHasSelectedActivity : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>
        {
            [DebuggerNonUserCode]
            internal GetGanttHasSelectedActivity() { }
            
            public override bool Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                // The && stops early, so rows is indexed only when selectedRow has a value. That
                // value is used directly as a position in rows.
                return d.ganttView.selectedRow.IsSome && d.ganttView.rows[d.ganttView.selectedRow.Value].IsActivityRow;
            }

            internal static readonly GetGanttHasSelectedActivity Instance = new GetGanttHasSelectedActivity();
        }

        /// <summary>
        /// Mirror of the activity check: true only when the selected row is a WBS row.
        /// </summary>
        [System.Serializable]
        internal sealed class GetGanttHasSelectedWbsNode : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>
        {
            [DebuggerNonUserCode]
            internal GetGanttHasSelectedWbsNode() { }
            
            public override bool Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                return d.ganttView.selectedRow.IsSome && d.ganttView.rows[d.ganttView.selectedRow.Value].IsWbsRow;
            }

            internal static readonly GetGanttHasSelectedWbsNode Instance = new GetGanttHasSelectedWbsNode();
        }

        /// <summary>
        /// Returns the sub-view shown in the selected-activity details panel.
        /// </summary>
        [System.Serializable]
        internal sealed class GetSelectedActivitySubView : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, SelectedActivityDetailsSubView>
        {
            [DebuggerNonUserCode]
            internal GetSelectedActivitySubView() { }
            
            public override SelectedActivityDetailsSubView Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                // This value lives on the Model's details controller, not on the dataset, so it is
                // the one getter here that reads the Model half of the pair.
                return model.ganttSelectedActivityDetailsController.SubView;
            }

            internal static readonly GetSelectedActivitySubView Instance = new GetSelectedActivitySubView();
        }

        /// <summary>
        /// Wraps the chosen details sub-view in a change message. It does not check whether an
        /// activity is actually selected.
        /// </summary>
        [System.Serializable]
        internal sealed class SetSelectedActivitySubView : OptimizedClosures.FSharpFunc<SelectedActivityDetailsSubView, Tuple<Model, DatasetModel<GanttViewState>>, Msg>
        {
            [DebuggerNonUserCode]
            internal SetSelectedActivitySubView() { }
            
            public override Msg Invoke(SelectedActivityDetailsSubView subView, Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                return Msg.NewGanttChangeSelectedActivitySubView(subView);
            }

            internal static readonly SetSelectedActivitySubView Instance = new SetSelectedActivitySubView();
        }

        /// <summary>
        /// Resolves a find request to a navigation message. The parameter must be a FindNodeParams
        /// and no modal may be open, or the result is ValueNone.
        /// </summary>
        [System.Serializable]
        internal sealed class FindNodeCommand : OptimizedClosures.FSharpFunc<object, Tuple<Model, DatasetModel<GanttViewState>>, FSharpValueOption<Msg>>
        {
            [DebuggerNonUserCode]
            internal FindNodeCommand() { }
            
            public override FSharpValueOption<Msg> Invoke(object param, Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                if (param is FindNodeParams)
                {
                    ModalDisplay action = model.modalDisplay;
                    ModalDisplay y = ModalDisplay.NoModal;
                    if (action.Equals(y, LanguagePrimitives.GenericEqualityComparer))
                    {
                        FindNodeParams arg1 = (FindNodeParams)param;
                        // BarIdx is treated as a Gantt row id and mapped to an activity id. When
                        // the row holds no activity the result is ValueNone, and both navigation
                        // branches then yield ValueNone.
                        FSharpValueOption<int> matchValue = Gantt.getActIdFromRowId(d.ganttView, ((arg1.BarIdx) * 1));
                        // The request's target screen, not the current screen, picks the message.
                        // Network gives a network navigation, Gantt gives a Gantt navigation that
                        // zooms to the bar, and every other screen gives ValueNone.
                        switch (arg1.Screen.Tag)
                        {
                            case Screen.Tags.Network:
                                if (matchValue.IsSome)
                                {
                                    int actId = matchValue.Value;
                                    return FSharpValueOption<Msg>.NewValueSome(Msg.NewGoToNetworkActivity(FSharpValueOption<int>.NewValueSome(actId)));
                                }

                                return FSharpValueOption<Msg>.ValueNone;

                            case Screen.Tags.Gantt:
                                if (matchValue.IsSome)
                                {
                                    int actId = matchValue.Value;
                                    return FSharpValueOption<Msg>.NewValueSome(Msg.NewGoToGanttActivity(FSharpValueOption<int>.NewValueSome(actId), ActivityFocusBehavior.ZoomToBar));
                                }

                                return FSharpValueOption<Msg>.ValueNone;

                            default:
                                return FSharpValueOption<Msg>.ValueNone;
                        }
                    }
                }

                return FSharpValueOption<Msg>.ValueNone;
            }

            internal static readonly FindNodeCommand Instance = new FindNodeCommand();
        }

        /// <summary>
        /// Navigates the Gantt chart to an activity given by its code string, zooming to its bar.
        /// It acts only when the parameter is a string and no modal is open.
        /// </summary>
        [System.Serializable]
        internal sealed class GoToActivityByIdCommand : OptimizedClosures.FSharpFunc<object, Tuple<Model, DatasetModel<GanttViewState>>, FSharpValueOption<Msg>>
        {
            [DebuggerNonUserCode]
            internal GoToActivityByIdCommand() { }
            
            public override FSharpValueOption<Msg> Invoke(object param, Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                if (param is string)
                {
                    ModalDisplay action = model.modalDisplay;
                    ModalDisplay y = ModalDisplay.NoModal;
                    if (action.Equals(y, LanguagePrimitives.GenericEqualityComparer))
                    {
                        string activityId = (string)param;
                        // The string is turned into the integer activity id through the indexer of
                        // _activityIdsByCode on the dataset's revision data, so the code has to be
                        // one of that map's keys.
                        return FSharpValueOption<Msg>.NewValueSome(Msg.NewGoToGanttActivity(FSharpValueOption<int>.NewValueSome(d.unifiedSchedule.revisionData._activityIdsByCode[activityId]), ActivityFocusBehavior.ZoomToBar));
                    }
                }

                return FSharpValueOption<Msg>.ValueNone;
            }

            internal static readonly GoToActivityByIdCommand Instance = new GoToActivityByIdCommand();
        }

        /// <summary>
        /// Navigates to the activity shown on a given Gantt row. It needs an int parameter and no
        /// open modal.
        /// </summary>
        [System.Serializable]
        internal sealed class GoToRowCommand : OptimizedClosures.FSharpFunc<object, Tuple<Model, DatasetModel<GanttViewState>>, FSharpValueOption<Msg>>
        {
            [DebuggerNonUserCode]
            internal GoToRowCommand() { }
            
            public override FSharpValueOption<Msg> Invoke(object param, Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                if (param is int)
                {
                    ModalDisplay action = model.modalDisplay;
                    ModalDisplay y = ModalDisplay.NoModal;
                    if (action.Equals(y, LanguagePrimitives.GenericEqualityComparer))
                    {
                        int rowId = (int)param;
                        // rowId is used directly as a position in rows, so it has to lie within
                        // that array's bounds.
                        GanttRowData node = d.ganttView.rows[((rowId) * 1)];
                        // int.MinValue marks a row that is not an activity row, for example a WBS
                        // row. Only an ActivityRow supplies a real id, taken from its first field.
                        int actId = node is GanttRowData.ActivityRow activityRow ? activityRow.Item1 : int.MinValue;
                        // A sentinel result gives ValueNone, so clicking a non-activity row
                        // produces no navigation at all.
                        if (actId != int.MinValue)
                        {
                            return FSharpValueOption<Msg>.NewValueSome(Msg.NewGoToGanttActivity(FSharpValueOption<int>.NewValueSome(actId), ActivityFocusBehavior.ZoomToBar));
                        }

                        return FSharpValueOption<Msg>.ValueNone;
                    }
                }

                return FSharpValueOption<Msg>.ValueNone;
            }

            internal static readonly GoToRowCommand Instance = new GoToRowCommand();
        }

        /// <summary>
        /// Sets the current instant when the parameter has the right type. It always returns a Msg,
        /// using NoOp as the fallback instead of an option, and performs no modal check.
        /// </summary>
        [System.Serializable]
        internal sealed class SetCurrentInstantCommand : OptimizedClosures.FSharpFunc<object, Tuple<Model, DatasetModel<GanttViewState>>, Msg>
        {
            [DebuggerNonUserCode]
            internal SetCurrentInstantCommand() { }
            
            public override Msg Invoke(object param, Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                if (param is SetCurrentInstantParameter)
                {
                    // The parameter is passed on still typed as object, together with the dataset
                    // and a null third argument. The message is built by
                    // Program.setCurrentInstant.
                    return Program.setCurrentInstant(param, d, null);
                }

                return Msg.NoOp;
            }

            internal static readonly SetCurrentInstantCommand Instance = new SetCurrentInstantCommand();
        }

        /// <summary>
        /// Moves the current instant when the parameter has the right type, and otherwise returns
        /// NoOp.
        /// </summary>
        [System.Serializable]
        internal sealed class MoveCurrentInstantCommand : OptimizedClosures.FSharpFunc<object, Tuple<Model, DatasetModel<GanttViewState>>, Msg>
        {
            [DebuggerNonUserCode]
            internal MoveCurrentInstantCommand() { }
            
            public override Msg Invoke(object param, Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                if (param is MoveCurrentInstantParameter)
                {
                    // Unlike the set command, it also hands the whole Model to
                    // Program.moveCurrentInstant, along with the dataset and a null final
                    // argument.
                    return Program.moveCurrentInstant(param, model, d, null);
                }

                return Msg.NoOp;
            }

            internal static readonly MoveCurrentInstantCommand Instance = new MoveCurrentInstantCommand();
        }

        /// <summary>
        /// The network view's render inputs are reached through the same dataset model that carries
        /// the Gantt state, so network bindings can share this tuple shape.
        /// </summary>
        [System.Serializable]
        internal sealed class GetNetworkRenderInputs : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, NetworkRenderInputs>
        {
            [DebuggerNonUserCode]
            internal GetNetworkRenderInputs() { }
            
            public override NetworkRenderInputs Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                return d.networkView.renderInputs;
            }

            internal static readonly GetNetworkRenderInputs Instance = new GetNetworkRenderInputs();
        }

        /// <summary>
        /// Supplies the item list for the label-mode selector. It returns the shared labelModes
        /// array itself, and the index getter and setter below rely on that same order.
        /// </summary>
        [System.Serializable]
        internal sealed class GetLabelModes : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, LabelsMode[]>
        {
            [DebuggerNonUserCode]
            internal GetLabelModes() { }
            
            public override LabelsMode[] Invoke(Tuple<Model, DatasetModel<GanttViewState>> _arg22)
            {
                return labelModes;
            }

            internal static readonly GetLabelModes Instance = new GetLabelModes();
        }

        /// <summary>
        /// Predicate that is true for the mode equal to the dataset's current labelsMode. It stores
        /// the dataset in its field when created, so every index lookup compares against that
        /// lookup's own dataset.
        /// </summary>
        [System.Serializable]
        internal sealed class LabelModeMatches : FSharpFunc<LabelsMode, bool>
        {
            public DatasetModel<GanttViewState> d;
            
            [DebuggerNonUserCode]
            internal LabelModeMatches(DatasetModel<GanttViewState> d) { this.d = d; }
            
            public override bool Invoke(LabelsMode mode)
            {
                LabelsMode y = d.networkView.labelsMode;
                return mode.Equals(y, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        [System.Serializable]
        internal sealed class GetLabelModeIndex : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, int>
        {
            [DebuggerNonUserCode]
            internal GetLabelModeIndex() { }
            
            public override int Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                // A new predicate is built on each call. Array.findIndex returns the first
                // matching position and raises an exception when no element matches. For example,
                // if the current mode is the second entry of labelModes, the answer is 1.
                return ArrayModule.FindIndex(new LabelModeMatches(d), labelModes);
            }

            internal static readonly GetLabelModeIndex Instance = new GetLabelModeIndex();
        }

        /// <summary>
        /// Turns a selector index back into a label-mode message.
        /// </summary>
        [System.Serializable]
        internal sealed class SetLabelModeIndex : OptimizedClosures.FSharpFunc<int, Tuple<Model, DatasetModel<GanttViewState>>, Msg>
        {
            [DebuggerNonUserCode]
            internal SetLabelModeIndex() { }
            
            public override Msg Invoke(int idx, Tuple<Model, DatasetModel<GanttViewState>> _arg23)
            {
                // An index of -1 gives NoOp. Any other value indexes labelModes directly, so it
                // must be between 0 and the array length minus one. For example, 0 gives
                // SetLabelsMode(labelModes[0]).
                if (idx == -1)
                {
                    return Msg.NoOp;
                }
                else
                {
                    return Msg.NewSetLabelsMode(labelModes[idx]);
                }
            }

            internal static readonly SetLabelModeIndex Instance = new SetLabelModeIndex();
        }

        /// <summary>
        /// Reads whether the network legend pane is expanded.
        /// </summary>
        [System.Serializable]
        internal sealed class GetIsLegendPaneExpanded : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>
        {
            [DebuggerNonUserCode]
            internal GetIsLegendPaneExpanded() { }
            
            public override bool Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                return d.networkView.isLegendPaneExpanded;
            }

            internal static readonly GetIsLegendPaneExpanded Instance = new GetIsLegendPaneExpanded();
        }

        /// <summary>
        /// Wraps the requested expanded state in a message and ignores the model pair.
        /// </summary>
        [System.Serializable]
        internal sealed class SetIsLegendPaneExpanded : OptimizedClosures.FSharpFunc<bool, Tuple<Model, DatasetModel<GanttViewState>>, Msg>
        {
            [DebuggerNonUserCode]
            internal SetIsLegendPaneExpanded() { }
            
            public override Msg Invoke(bool isExpanded, Tuple<Model, DatasetModel<GanttViewState>> _arg24)
            {
                return Msg.NewSetIsLegendPaneExpanded(isExpanded);
            }

            internal static readonly SetIsLegendPaneExpanded Instance = new SetIsLegendPaneExpanded();
        }

        /// <summary>
        /// Colouring counts as enabled for every mode except ColorsMode.None. For example, None
        /// gives false, and any other mode gives true.
        /// </summary>
        [System.Serializable]
        internal sealed class GetColorsEnabled : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, bool>
        {
            [DebuggerNonUserCode]
            internal GetColorsEnabled() { }
            
            public override bool Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                ColorsMode action = d.networkView.colorsMode;
                ColorsMode y = ColorsMode.None;
                return !action.Equals(y, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly GetColorsEnabled Instance = new GetColorsEnabled();
        }

        /// <summary>
        /// Supplies the item list for the colour-mode selector. It returns colorModes, whose order
        /// the colour index getter and setter share.
        /// </summary>
        [System.Serializable]
        internal sealed class GetColorModes : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, ColorsMode[]>
        {
            [DebuggerNonUserCode]
            internal GetColorModes() { }
            
            public override ColorsMode[] Invoke(Tuple<Model, DatasetModel<GanttViewState>> _arg25)
            {
                return colorModes;
            }

            internal static readonly GetColorModes Instance = new GetColorModes();
        }

        /// <summary>
        /// Predicate that matches the dataset's current colorsMode. It is the colour counterpart of
        /// LabelModeMatches and is created fresh for each lookup.
        /// </summary>
        [System.Serializable]
        internal sealed class ColorModeMatches : FSharpFunc<ColorsMode, bool>
        {
            public DatasetModel<GanttViewState> d;
            
            [DebuggerNonUserCode]
            internal ColorModeMatches(DatasetModel<GanttViewState> d) { this.d = d; }
            
            public override bool Invoke(ColorsMode mode)
            {
                ColorsMode y = d.networkView.colorsMode;
                return mode.Equals(y, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        [System.Serializable]
        internal sealed class GetColorModeIndex : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, int>
        {
            [DebuggerNonUserCode]
            internal GetColorModeIndex() { }
            
            public override int Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                DatasetModel<GanttViewState> d = tupledArg.Item2;
                // Finds the position of the current colour mode in colorModes by the same
                // findIndex approach used for labels, so an unmatched mode raises an exception
                // instead of returning -1.
                return ArrayModule.FindIndex(new ColorModeMatches(d), colorModes);
            }

            internal static readonly GetColorModeIndex Instance = new GetColorModeIndex();
        }

        /// <summary>
        /// Converts a selector index into a colour-mode message. An index of -1 gives NoOp, and any
        /// other value must be a valid position in colorModes.
        /// </summary>
        [System.Serializable]
        internal sealed class SetColorModeIndex : OptimizedClosures.FSharpFunc<int, Tuple<Model, DatasetModel<GanttViewState>>, Msg>
        {
            [DebuggerNonUserCode]
            internal SetColorModeIndex() { }
            
            public override Msg Invoke(int idx, Tuple<Model, DatasetModel<GanttViewState>> _arg26)
            {
                if (idx == -1)
                {
                    return Msg.NoOp;
                }
                else
                {
                    return Msg.NewSetColorsMode(colorModes[idx]);
                }
            }

            internal static readonly SetColorModeIndex Instance = new SetColorModeIndex();
        }

        /// <summary>
        /// Projection that drops the Model and returns the dataset half of the pair unchanged, for
        /// bindings that need the whole dataset model as their value.
        /// </summary>
        [System.Serializable]
        internal sealed class GetDatasetModel : FSharpFunc<Tuple<Model, DatasetModel<GanttViewState>>, DatasetModel<GanttViewState>>
        {
            [DebuggerNonUserCode]
            internal GetDatasetModel() { }
            
            public override DatasetModel<GanttViewState> Invoke(Tuple<Model, DatasetModel<GanttViewState>> tupledArg)
            {
                Model _arg1 = tupledArg.Item1;
                DatasetModel<GanttViewState> viewState = tupledArg.Item2;
                return viewState;
            }

            internal static readonly GetDatasetModel Instance = new GetDatasetModel();
        }
    }
}
