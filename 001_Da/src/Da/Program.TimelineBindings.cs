/*
 * Provides the closure objects behind the Elmish.WPF bindings for the timeline and report views.
 * Each closure receives a tuple of the application Model and the current dataset, and it either
 * reads a value to display or turns a UI parameter into a Msg for the update loop. Command
 * closures that take an untyped object parameter type-test it and return Msg.NoOp, or ValueNone,
 * when it does not match. Stateless closures share one static Instance, while
 * PartitionSchemeMatches and IsEngineEventWithMode hold a captured value and are created per use.
 * GetPartitionSchemeIndex and SetPartitionSchemeByIndex convert in both directions between the
 * current scheme and its position in Program.partitionSchemes.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Elmish.WPF;
using Controls;
using Da.Shared;
using static Da.Report.Core;
using UtilFs.Collections;
using Drarotro.Scheduling;

namespace Da
{
    public static partial class Program
    {
        /// <summary>
        /// Predicate that compares a candidate scheme with the scheme currently set on the captured
        /// dataset's partitioned timeline. GetPartitionSchemeIndex passes it to
        /// ArrayModule.FindIndex.
        /// </summary>
        [Serializable]
        internal sealed class PartitionSchemeMatches : FSharpFunc<TimelinePartitionScheme, bool>
        {
            /// <summary>
            /// Captured when the predicate is built. The current scheme is read from it on every
            /// Invoke, not at construction time.
            /// </summary>
            public Annotations.DatasetModel<Gantt.GanttViewState> dataset;

            internal PartitionSchemeMatches(Annotations.DatasetModel<Gantt.GanttViewState> dataset)
            {
                this.dataset = dataset;
            }

            public override bool Invoke(TimelinePartitionScheme mode)
            {
                TimelinePartitionScheme current = dataset.partitioned.timeline.partitionScheme;
                // Uses the scheme type's own Equals, so a match depends on value equality rather
                // than on reference identity.
                return mode.Equals(current);
            }
        }

        /// <summary>
        /// Returns the position of the dataset's current scheme in Program.partitionSchemes, and
        /// ignores the Model. For example, with three schemes where the current one equals the
        /// second, FindIndex returns 1. If no scheme matches, ArrayModule.FindIndex raises an
        /// exception instead of returning -1.
        /// </summary>
        [Serializable]
        internal sealed class GetPartitionSchemeIndex : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, int>
        {
            internal GetPartitionSchemeIndex()
            {
            }

            public override int Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                Annotations.DatasetModel<Gantt.GanttViewState> dataset = tupledArg.Item2;
                // A new predicate is built on each call because it must capture this call's
                // dataset.
                return ArrayModule.FindIndex<TimelinePartitionScheme>(new PartitionSchemeMatches(dataset), Program.partitionSchemes);
            }

            /// <summary>
            /// The closure holds no state, so every binding can reuse this single instance.
            /// </summary>
            internal static readonly GetPartitionSchemeIndex Instance = new GetPartitionSchemeIndex();
        }

        /// <summary>
        /// Two-argument curried function based on OptimizedClosures, so Invoke receives the index
        /// and the tuple in one call.
        /// </summary>
        [Serializable]
        internal sealed class SetPartitionSchemeByIndex : OptimizedClosures.FSharpFunc<int, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal SetPartitionSchemeByIndex()
            {
            }

            public override Msg Invoke(int idx, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> _arg2)
            {
                // An index of -1 produces NoOp without touching the array. Any other index goes
                // straight to array indexing, so it must lie within partitionSchemes.
                if (idx == -1)
                {
                    return Msg.NoOp;
                }
                return Msg.NewSetPartitionScheme(Program.partitionSchemes[idx]);
            }

            internal static readonly SetPartitionSchemeByIndex Instance = new SetPartitionSchemeByIndex();
        }

        /// <summary>
        /// Builds a selection message from the nodes returned by getTwoPrevNodes for the model's
        /// timeline list box and the dataset. With one or more nodes, it selects the first node's
        /// id in SeekCenter mode. With none, it returns NoOp.
        /// </summary>
        [Serializable]
        internal sealed class SelectPreviousNode : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal SelectPreviousNode()
            {
            }

            public override Msg Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                Annotations.DatasetModel<Gantt.GanttViewState> dataset = tupledArg.Item2;
                // The list box control is taken from the model and passed together with the
                // dataset.
                FSharpValueOption<TimelineNode[]> nodes = Program.getTwoPrevNodes<Gantt.GanttViewState>(model.timelineListBox, dataset);
                if (nodes.IsSome && nodes.Item.Length > 0)
                {
                    TimelineNode[] found = nodes.Item;
                    // When exactly one node comes back, the list is scrolled to the top before the
                    // message is returned. This scroll runs as a side effect inside the binding
                    // call, ahead of any update. Example: a result of [a] scrolls to the top and
                    // then selects a.id.
                    if (found.Length == 1)
                    {
                        model.timelineListBox.ScrollToTop();
                    }
                    // Tuple fields, in order: ValueNone, false, the chosen node's id, and
                    // SeekCenter.
                    return Msg.NewSelectTimelineNode(
                        FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(
                            new ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>(
                                FSharpValueOption<int>.ValueNone, false, found[0].id, SuperListBoxSelectionOffsetMode.SeekCenter)));
                }
                // An empty or missing result still scrolls to the top, then returns NoOp so the
                // selection stays unchanged.
                model.timelineListBox.ScrollToTop();
                return Msg.NoOp;
            }

            internal static readonly SelectPreviousNode Instance = new SelectPreviousNode();
        }

        /// <summary>
        /// Mirror of SelectPreviousNode. It calls getTwoNextNodes and scrolls to the bottom in the
        /// cases where the previous variant scrolls to the top.
        /// </summary>
        [Serializable]
        internal sealed class SelectNextNode : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal SelectNextNode()
            {
            }

            public override Msg Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                Annotations.DatasetModel<Gantt.GanttViewState> dataset = tupledArg.Item2;
                FSharpValueOption<TimelineNode[]> nodes = Program.getTwoNextNodes<Gantt.GanttViewState>(model.timelineListBox, dataset);
                if (nodes.IsSome && nodes.Item.Length > 0)
                {
                    TimelineNode[] found = nodes.Item;
                    // A single returned node triggers ScrollToBottom before that node is selected.
                    if (found.Length == 1)
                    {
                        model.timelineListBox.ScrollToBottom();
                    }
                    return Msg.NewSelectTimelineNode(
                        FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(
                            new ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>(
                                FSharpValueOption<int>.ValueNone, false, found[0].id, SuperListBoxSelectionOffsetMode.SeekCenter)));
                }
                // No next node: scroll to the bottom and dispatch nothing.
                model.timelineListBox.ScrollToBottom();
                return Msg.NoOp;
            }

            internal static readonly SelectNextNode Instance = new SelectNextNode();
        }

        /// <summary>
        /// Reads the revision sort keys from the dataset's timeline state. The Model half of the
        /// tuple is not used.
        /// </summary>
        [Serializable]
        internal sealed class GetRevisionSortKeys : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, TimelineModule.RevisionSortKeys>
        {
            internal GetRevisionSortKeys()
            {
            }

            public override TimelineModule.RevisionSortKeys Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                return tupledArg.Item2.timelineState.revisionSortKeys;
            }

            internal static readonly GetRevisionSortKeys Instance = new GetRevisionSortKeys();
        }

        /// <summary>
        /// Unit-taking thunk that returns the sub-bindings for the revision sort keys. Each call
        /// delegates to revisionSortKeyBindings, specialised to Model and this dataset type.
        /// </summary>
        [Serializable]
        internal sealed class GetRevisionSortKeyBindings : FSharpFunc<Unit, FSharpList<Binding<Tuple<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, TimelineModule.RevisionSortKeys>, Msg>>>
        {
            internal GetRevisionSortKeyBindings()
            {
            }

            public override FSharpList<Binding<Tuple<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, TimelineModule.RevisionSortKeys>, Msg>> Invoke(Unit unitVar)
            {
                return Program.revisionSortKeyBindings<Model, Annotations.DatasetModel<Gantt.GanttViewState>>();
            }

            internal static readonly GetRevisionSortKeyBindings Instance = new GetRevisionSortKeyBindings();
        }

        /// <summary>
        /// Unwraps the optional callout data on the node details and falls back to
        /// GeometryCalloutDataModule.empty. The bound value is therefore a GeometryCalloutData
        /// whether or not a callout is present.
        /// </summary>
        [Serializable]
        internal sealed class GetCalloutData : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, GeometryCalloutData>
        {
            internal GetCalloutData()
            {
            }

            public override GeometryCalloutData Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                FSharpValueOption<GeometryCalloutData> calloutData = tupledArg.Item2.timelineState.nodeDetails.CalloutData;
                if (calloutData.IsSome)
                {
                    return calloutData.Item;
                }
                return GeometryCalloutDataModule.empty;
            }

            internal static readonly GetCalloutData Instance = new GetCalloutData();
        }

        /// <summary>
        /// Exposes the same nodeDetails object that GetCalloutData reads CalloutData from, typed as
        /// ITimelineNodeDetails.
        /// </summary>
        [Serializable]
        internal sealed class GetNodeDetails : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, ITimelineNodeDetails>
        {
            internal GetNodeDetails()
            {
            }

            public override ITimelineNodeDetails Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                return tupledArg.Item2.timelineState.nodeDetails;
            }

            internal static readonly GetNodeDetails Instance = new GetNodeDetails();
        }

        /// <summary>
        /// Command handler that needs an ActivateActivityCommandOptions parameter with an actId. It
        /// forwards the model, the dataset, the options and the actId to activateActivityWithId.
        /// </summary>
        [Serializable]
        internal sealed class ActivateActivity : OptimizedClosures.FSharpFunc<object, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal ActivateActivity()
            {
            }

            public override Msg Invoke(object param, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                Annotations.DatasetModel<Gantt.GanttViewState> dataset = tupledArg.Item2;
                // The as cast yields null both for a null parameter and for a parameter of another
                // type, so both cases end in NoOp.
                ActivateActivityCommandOptions options = param as ActivateActivityCommandOptions;
                if (options != null)
                {
                    FSharpValueOption<int> actId = options.actId;
                    // Options without an actId also give NoOp, so activateActivityWithId only ever
                    // receives an actId that holds a value.
                    if (actId.IsSome)
                    {
                        // The final argument is passed as null.
                        return Program.activateActivityWithId(model, dataset, options, actId, null);
                    }
                    return Msg.NoOp;
                }
                return Msg.NoOp;
            }

            internal static readonly ActivateActivity Instance = new ActivateActivity();
        }

        /// <summary>
        /// Predicate over timeline nodes that is true only for EngineEvent nodes whose newMode
        /// equals the captured mode. Every other node type gives false.
        /// </summary>
        [Serializable]
        internal sealed class IsEngineEventWithMode : FSharpFunc<TimelineNode, bool>
        {
            /// <summary>
            /// The mode to match. It is fixed at construction and compared on each Invoke.
            /// </summary>
            public ForwardPassMode mode;

            internal IsEngineEventWithMode(ForwardPassMode mode)
            {
                this.mode = mode;
            }

            public override bool Invoke(TimelineNode node)
            {
                TimelineNodeType nodeType = node.nodeType;

                if (nodeType.IsEngineEvent)
                {
                    // The cast comes right after the IsEngineEvent test, so the node is known to
                    // be the EngineEvent case.
                    EngineEventProps item = ((TimelineNodeType.EngineEvent)nodeType).item;
                    // Compared with F# generic equality, which gives structural comparison for F#
                    // union and record values.
                    return item.newMode.Equals(mode, LanguagePrimitives.GenericEqualityComparer);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Command handler that needs a ForwardPassMode parameter. It hands that mode, together
        /// with the model's optional dataset, to selectProjectFinishOnGantt.
        /// </summary>
        [Serializable]
        internal sealed class SelectEngineEventByMode : OptimizedClosures.FSharpFunc<object, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal SelectEngineEventByMode()
            {
            }

            public override Msg Invoke(object param, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                // A null parameter, or one of another type, falls through to the final NoOp.
                ForwardPassMode mode = param as ForwardPassMode;
                if (mode != null)
                {
                    int viewTag = model.modalDisplay.Tag;
                    // Modal display tags 2 and 3 suppress the command. Every other tag, including
                    // the tag of the no-modal state, lets it continue.
                    if (viewTag == 2 || viewTag == 3)
                    {
                        return Msg.NoOp;
                    }

                    // The dataset is read from model.dataset rather than from the tuple, and the
                    // whole value option is passed on once it is known to hold a value.
                    FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>> dataset = model.dataset;
                    if (dataset.IsSome)
                    {
                        return Program.selectProjectFinishOnGantt(mode, dataset, null);
                    }
                    return Msg.NoOp;
                }
                else
                {
                    return Msg.NoOp;
                }
            }

            internal static readonly SelectEngineEventByMode Instance = new SelectEngineEventByMode();
        }

        /// <summary>
        /// Returns the dataset's entire report view for the report bindings to read from.
        /// </summary>
        [Serializable]
        internal sealed class GetReportData : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, ReportData>
        {
            internal GetReportData()
            {
            }

            public override ReportData Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                return tupledArg.Item2.reportView;
            }

            internal static readonly GetReportData Instance = new GetReportData();
        }

        /// <summary>
        /// Getter for the project-finish chart series mode, read from the report overview.
        /// </summary>
        [Serializable]
        internal sealed class GetProjectFinishSeriesMode : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, CurCumChartSeriesMode>
        {
            internal GetProjectFinishSeriesMode()
            {
            }

            public override CurCumChartSeriesMode Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                return tupledArg.Item2.reportView.overview.ProjectFinishChartSeriesMode;
            }

            internal static readonly GetProjectFinishSeriesMode Instance = new GetProjectFinishSeriesMode();
        }

        /// <summary>
        /// Setter paired with the getter above. It ignores the tuple and wraps the chosen mode in a
        /// message, so the displayed mode only changes after update handles
        /// SetProjectFinishChartSeriesMode.
        /// </summary>
        [Serializable]
        internal sealed class SetProjectFinishSeriesMode : OptimizedClosures.FSharpFunc<CurCumChartSeriesMode, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal SetProjectFinishSeriesMode()
            {
            }

            public override Msg Invoke(CurCumChartSeriesMode mode, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                return Msg.NewSetProjectFinishChartSeriesMode(mode);
            }

            internal static readonly SetProjectFinishSeriesMode Instance = new SetProjectFinishSeriesMode();
        }

        /// <summary>
        /// Getter for the project-finish chart x-axis mode, read from the report overview.
        /// </summary>
        [Serializable]
        internal sealed class GetProjectFinishXAxisMode : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, CurCumChartXAxisMode>
        {
            internal GetProjectFinishXAxisMode()
            {
            }

            public override CurCumChartXAxisMode Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                return tupledArg.Item2.reportView.overview.ProjectFinishChartXAxisMode;
            }

            internal static readonly GetProjectFinishXAxisMode Instance = new GetProjectFinishXAxisMode();
        }

        /// <summary>
        /// Setter that wraps the chosen x-axis mode in SetProjectFinishChartXAxisMode. No state is
        /// read.
        /// </summary>
        [Serializable]
        internal sealed class SetProjectFinishXAxisMode : OptimizedClosures.FSharpFunc<CurCumChartXAxisMode, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal SetProjectFinishXAxisMode()
            {
            }

            public override Msg Invoke(CurCumChartXAxisMode mode, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                return Msg.NewSetProjectFinishChartXAxisMode(mode);
            }

            internal static readonly SetProjectFinishXAxisMode Instance = new SetProjectFinishXAxisMode();
        }

        /// <summary>
        /// Getter for the remaining-duration chart series mode, read from the report overview.
        /// </summary>
        [Serializable]
        internal sealed class GetRemDurSeriesMode : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, CurCumChartSeriesMode>
        {
            internal GetRemDurSeriesMode()
            {
            }

            public override CurCumChartSeriesMode Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                return tupledArg.Item2.reportView.overview.ProjectRemDurChartSeriesMode;
            }

            internal static readonly GetRemDurSeriesMode Instance = new GetRemDurSeriesMode();
        }

        /// <summary>
        /// Setter that wraps the chosen mode in SetProjectRemDurChartSeriesMode, independent of the
        /// current state.
        /// </summary>
        [Serializable]
        internal sealed class SetRemDurSeriesMode : OptimizedClosures.FSharpFunc<CurCumChartSeriesMode, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal SetRemDurSeriesMode()
            {
            }

            public override Msg Invoke(CurCumChartSeriesMode mode, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                return Msg.NewSetProjectRemDurChartSeriesMode(mode);
            }

            internal static readonly SetRemDurSeriesMode Instance = new SetRemDurSeriesMode();
        }

        /// <summary>
        /// Getter for the remaining-duration chart x-axis mode, read from the report overview.
        /// </summary>
        [Serializable]
        internal sealed class GetRemDurXAxisMode : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, CurCumChartXAxisMode>
        {
            internal GetRemDurXAxisMode()
            {
            }

            public override CurCumChartXAxisMode Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                return tupledArg.Item2.reportView.overview.ProjectRemDurChartXAxisMode;
            }

            internal static readonly GetRemDurXAxisMode Instance = new GetRemDurXAxisMode();
        }

        /// <summary>
        /// Setter that wraps the chosen mode in SetProjectRemDurChartXAxisMode, independent of the
        /// current state.
        /// </summary>
        [Serializable]
        internal sealed class SetRemDurXAxisMode : OptimizedClosures.FSharpFunc<CurCumChartXAxisMode, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal SetRemDurXAxisMode()
            {
            }

            public override Msg Invoke(CurCumChartXAxisMode mode, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                return Msg.NewSetProjectRemDurChartXAxisMode(mode);
            }

            internal static readonly SetRemDurXAxisMode Instance = new SetRemDurXAxisMode();
        }

        /// <summary>
        /// Returns the constant LaunchReportExport message whatever the model or dataset holds.
        /// </summary>
        [Serializable]
        internal sealed class LaunchReportExport : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal LaunchReportExport()
            {
            }

            public override Msg Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                return Msg.LaunchReportExport;
            }

            internal static readonly LaunchReportExport Instance = new LaunchReportExport();
        }

        /// <summary>
        /// Returns the constant ExportReport message. Any guarding against the current state is
        /// left to the update function.
        /// </summary>
        [Serializable]
        internal sealed class ExportReport : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal ExportReport()
            {
            }

            public override Msg Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                return Msg.ExportReport;
            }

            internal static readonly ExportReport Instance = new ExportReport();
        }

        /// <summary>
        /// Returns the constant CancelReportExport message.
        /// </summary>
        [Serializable]
        internal sealed class CancelReportExport : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal CancelReportExport()
            {
            }

            public override Msg Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                return Msg.CancelReportExport;
            }

            internal static readonly CancelReportExport Instance = new CancelReportExport();
        }

        /// <summary>
        /// Returns the constant CloseReportExport message.
        /// </summary>
        [Serializable]
        internal sealed class CloseReportExport : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal CloseReportExport()
            {
            }

            public override Msg Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                return Msg.CloseReportExport;
            }

            internal static readonly CloseReportExport Instance = new CloseReportExport();
        }

        /// <summary>
        /// Classifies the loaded report section. A Period case maps to ReportSectionType.Period,
        /// and every other case maps to Summary. Example: if loadedSection is 2 and sections[2] is
        /// a Period, the result is Period.
        /// </summary>
        [Serializable]
        internal sealed class GetReportSectionType : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, ReportSectionType>
        {
            internal GetReportSectionType()
            {
            }

            public override ReportSectionType Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                ReportData report = tupledArg.Item2.reportView;
                TypedIndexArray<LoadedReportSection> sections = report.sections;
                int index = report.loadedSection;
                // rawArrayUnsafe is plain array indexing, so loadedSection must lie within the
                // sections array.
                if (sections.rawArrayUnsafe[index] is LoadedReportSection.Period)
                {
                    return ReportSectionType.Period;
                }
                return ReportSectionType.Summary;
            }

            internal static readonly GetReportSectionType Instance = new GetReportSectionType();
        }

        /// <summary>
        /// Returns the data for the loaded section as object, so a single binding can carry either
        /// a PeriodData or the overview. It branches on the same Period test as
        /// GetReportSectionType, so the reported type and the returned data agree.
        /// </summary>
        [Serializable]
        internal sealed class GetReportSectionData : FSharpFunc<Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, object>
        {
            internal GetReportSectionData()
            {
            }

            public override object Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                ReportData report = tupledArg.Item2.reportView;
                TypedIndexArray<LoadedReportSection> sections = report.sections;
                LoadedReportSection section = sections.rawArrayUnsafe[report.loadedSection];
                if (section is LoadedReportSection.Period period)
                {
                    TypedIndexArray<PeriodData> periods = report.periods;
                    // The Period case's item is itself an index into the periods array. Example:
                    // Period 4 returns periods[4].
                    return periods.rawArrayUnsafe[period.item];
                }
                // Every section that is not a Period shows the report overview.
                return report.overview;
            }

            internal static readonly GetReportSectionData Instance = new GetReportSectionData();
        }

        /// <summary>
        /// Returns an optional message. It yields GoToReportSection only when the parameter is an
        /// int and the modal display equals NoModal. Otherwise it yields ValueNone, so no message
        /// is sent.
        /// </summary>
        [Serializable]
        internal sealed class GoToReportSection : OptimizedClosures.FSharpFunc<object, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, FSharpValueOption<Msg>>
        {
            internal GoToReportSection()
            {
            }

            public override FSharpValueOption<Msg> Invoke(object param, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                if (param is int sectionIndex)
                {
                    // Unlike SelectEngineEventByMode, which blocks only tags 2 and 3, this handler
                    // is blocked by any modal display other than NoModal.
                    if (model.modalDisplay.Equals(ModalDisplay.NoModal, LanguagePrimitives.GenericEqualityComparer))
                    {
                        return FSharpValueOption<Msg>.NewValueSome(Msg.NewGoToReportSection(sectionIndex));
                    }
                }
                return FSharpValueOption<Msg>.ValueNone;
            }

            internal static readonly GoToReportSection Instance = new GoToReportSection();
        }

        /// <summary>
        /// Handler that checks only that the parameter is an int. It then forwards the boxed
        /// parameter and the model to selectPeriodStartOnGantt, with null as the last argument. It
        /// applies no modal check and does not read the dataset.
        /// </summary>
        [Serializable]
        internal sealed class GoToReportSectionByIndex : OptimizedClosures.FSharpFunc<object, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal GoToReportSectionByIndex()
            {
            }

            public override Msg Invoke(object param, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                Model model = tupledArg.Item1;
                if (param is int)
                {
                    return Program.selectPeriodStartOnGantt(param, model, null);
                }
                return Msg.NoOp;
            }

            internal static readonly GoToReportSectionByIndex Instance = new GoToReportSectionByIndex();
        }

        /// <summary>
        /// Wraps a SelectActivityArgs parameter in a SelectActivity message. A null parameter or
        /// one of any other type gives NoOp.
        /// </summary>
        [Serializable]
        internal sealed class SelectActivityMsg : OptimizedClosures.FSharpFunc<object, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal SelectActivityMsg()
            {
            }

            public override Msg Invoke(object args, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                SelectActivityArgs selectArgs = args as SelectActivityArgs;
                if (selectArgs != null)
                {
                    return Msg.NewSelectActivity(selectArgs);
                }
                return Msg.NoOp;
            }

            internal static readonly SelectActivityMsg Instance = new SelectActivityMsg();
        }

        /// <summary>
        /// Wraps a FindActivityArgs parameter in a FindActivity message. A null parameter or one of
        /// any other type gives NoOp.
        /// </summary>
        [Serializable]
        internal sealed class FindActivityMsg : OptimizedClosures.FSharpFunc<object, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Msg>
        {
            internal FindActivityMsg()
            {
            }

            public override Msg Invoke(object args, Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg)
            {
                FindActivityArgs findArgs = args as FindActivityArgs;
                if (findArgs != null)
                {
                    return Msg.NewFindActivity(findArgs);
                }
                return Msg.NoOp;
            }

            internal static readonly FindActivityMsg Instance = new FindActivityMsg();
        }
    }
}
