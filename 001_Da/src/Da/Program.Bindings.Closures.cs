// What the Program's binding closures (Da/Program.RevisionSortKeyBindings.cs, Da/Program.TimelineBindings.cs, Da/Program.GanttFilterBindings.cs, Da.Gui/Views/Program.cs,
// main/Da/Program.cs) and Da.Cs/DaProgram.cs call: the revision groups' sort-key closures, the Gantt row's activity,
// the Gantt export's mode, the Gantt's expand/collapse commands and the network's command parameters.
using System;
using System.Linq;
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Program
    {
        // The revision groups' sort-key bindings (Da/Program.RevisionSortKeyBindings.cs revisionSortKeyBindings) that have no closure in
        // Frontend/da-csharp/Da.cs or Program.RevisionSortKeyClosures.cs: the closures of a group's key, by the group's event kind and the
        // key's number (1..3), read and written through TimelineModule.getKeyArray and the ChangeRevisionSortKey(Direction)
        // messages, as those twins do.

        /// The keys a revision group sorts by: the network's, the calendar definitions', the remaining durations' and the
        /// lags' have their own lists; every group of activity changes sorts by the floats before and after and the id.
        internal static RevisionKey[] revisionKeysOfKind(SyntheticEventKind kind) => kind.Tag switch
        {
            0 or 1 => networkRevisedKeys,
            2 => calendarDefinitionRevisedKeys,
            8 => forecastDurationChangedKeys,
            14 => lagChangedKeys,
            _ => activityBeforeAfterFloatKeys,
        };

        /// <summary>
        /// Must keep the same arms, in the same order, as revisionKeysOfKind. The index getter and
        /// setter below count positions in the key list while the view shows this label list, so
        /// the label at position i has to name the key at position i. Tags 0 and 1 share the
        /// network's lists, and every tag not listed falls to the activity before/after float
        /// lists.
        /// </summary>
        internal static string[] revisionKeyLabelsOfKind(SyntheticEventKind kind) => kind.Tag switch
        {
            0 or 1 => networkRevisedKeyLabels,
            2 => calendarDefinitionRevisedKeyLabels,
            8 => forecastDurationChangedKeyLabels,
            14 => lagChangedKeyLabels,
            _ => activityBeforeAfterFloatLabels,
        };

        /// <summary>
        /// Gives the view the labels of one kind's keys. The labels depend only on the kind fixed
        /// at construction, so the state passed in is ignored. A and B are whatever the binding's
        /// state tuple carries and play no part.
        /// </summary>
        internal sealed class RevisionKeyLabelsGetter<A, B> : FSharpFunc<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, string[]>
        {
            readonly SyntheticEventKind kind;
            internal RevisionKeyLabelsGetter(SyntheticEventKind kind) { this.kind = kind; }
            public override string[] Invoke(Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys> _) => revisionKeyLabelsOfKind(kind);
        }

        /// <summary>
        /// Turns the key stored in one slot of the group's sort keys into its position in the
        /// kind's key list. That is the position the view selects in the label list.
        /// </summary>
        internal sealed class RevisionKeyIndexGetter<A, B> : FSharpFunc<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int>
        {
            readonly SyntheticEventKind kind;
            readonly int keyNumber;
            internal RevisionKeyIndexGetter(SyntheticEventKind kind, int keyNumber) { this.kind = kind; this.keyNumber = keyNumber; }
            public override int Invoke(Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys> state)
            {
                // keyNumber counts from 1, so slot 1 is element 0. getKeyArray has to return at
                // least keyNumber entries for this kind, else the read throws
                // IndexOutOfRangeException. Item1 is the key and Item2 its direction.
                RevisionKey selected = TimelineModule.getKeyArray(kind, state.Item2)[keyNumber - 1].Item1;
                // Array.findIndex throws KeyNotFoundException when no element matches. The stored
                // key must therefore be one of this kind's list: a key from another kind's list
                // fails here rather than reading as no selection. Matching uses the key's Equals.
                return ArrayModule.FindIndex(FSharpFunc<RevisionKey, bool>.FromConverter(key => key.Equals(selected)), revisionKeysOfKind(kind));
            }
        }

        /// <summary>
        /// The reverse of the index getter: the view's selected position becomes the key at that
        /// position, sent as a ChangeRevisionSortKey message. Nothing is changed here; `update`
        /// applies the message.
        /// </summary>
        internal sealed class RevisionKeyIndexSetter<A, B> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, Msg>
        {
            readonly SyntheticEventKind kind;
            readonly int keyNumber;
            internal RevisionKeyIndexSetter(SyntheticEventKind kind, int keyNumber) { this.kind = kind; this.keyNumber = keyNumber; }
            /// <summary>
            /// idx must lie within the kind's key list. A negative or too large position throws
            /// IndexOutOfRangeException before any message is built.
            /// </summary>
            public override Msg Invoke(int idx, Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys> _) =>
                Msg.NewChangeRevisionSortKey(kind, keyNumber, revisionKeysOfKind(kind)[idx]);
        }

        /// <summary>
        /// Reads the direction of one slot as a check box value: true only for Ascending, false for
        /// any other direction.
        /// </summary>
        internal sealed class RevisionKeyIsAscendingGetter<A, B> : FSharpFunc<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool>
        {
            readonly SyntheticEventKind kind;
            readonly int keyNumber;
            internal RevisionKeyIsAscendingGetter(SyntheticEventKind kind, int keyNumber) { this.kind = kind; this.keyNumber = keyNumber; }
            /// <summary>
            /// GenericEqualityComparer gives F# structural equality, so the result does not hang on
            /// the reference identity of the direction value.
            /// </summary>
            public override bool Invoke(Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys> state) =>
                TimelineModule.getKeyArray(kind, state.Item2)[keyNumber - 1].Item2.Equals(RevisionKeyDirection.Ascending, LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Maps the check box back for the same kind and 1-based slot: true sends Ascending and
        /// false sends Descending. As with the index setter, the state is not read.
        /// </summary>
        internal sealed class RevisionKeyIsAscendingSetter<A, B> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, Msg>
        {
            readonly SyntheticEventKind kind;
            readonly int keyNumber;
            internal RevisionKeyIsAscendingSetter(SyntheticEventKind kind, int keyNumber) { this.kind = kind; this.keyNumber = keyNumber; }
            public override Msg Invoke(bool isAsc, Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys> _) =>
                Msg.NewChangeRevisionSortKeyDirection(kind, keyNumber, isAsc ? RevisionKeyDirection.Ascending : RevisionKeyDirection.Descending);
        }

        /// <summary>
        /// One shared closure per kind, slot and role. Each generic static class holds its instance
        /// in a static readonly field, so every (A, B) pair gets its own instance, made once on
        /// first use. The slot numbers given to a kind must not exceed the length getKeyArray
        /// returns for it. Here the network and forecast duration groups have slots 1 to 3, the
        /// calendar definition group has slot 1, and the others have slots 1 and 2.
        /// </summary>
        internal static class NetworkRevisedKeysGetter<A, B> { internal static readonly RevisionKeyLabelsGetter<A, B> Instance = new(SyntheticEventKind.StructureChangedKind); }
        internal static class NetworkRevised1IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.StructureChangedKind, 1); }
        internal static class NetworkRevised1IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.StructureChangedKind, 1); }
        internal static class NetworkRevised1IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.StructureChangedKind, 1); }
        internal static class NetworkRevised1IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.StructureChangedKind, 1); }
        internal static class NetworkRevised2IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.StructureChangedKind, 2); }
        internal static class NetworkRevised2IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.StructureChangedKind, 2); }
        internal static class NetworkRevised2IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.StructureChangedKind, 2); }
        internal static class NetworkRevised2IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.StructureChangedKind, 2); }
        internal static class NetworkRevised3IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.StructureChangedKind, 3); }
        internal static class NetworkRevised3IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.StructureChangedKind, 3); }
        internal static class NetworkRevised3IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.StructureChangedKind, 3); }
        internal static class NetworkRevised3IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.StructureChangedKind, 3); }
        /// <summary>
        /// Only slot 1 is bound for calendar definition groups, so only their first key can be read
        /// or changed through these closures.
        /// </summary>
        internal static class CalendarDefinitionRevisedKeysGetter<A, B> { internal static readonly RevisionKeyLabelsGetter<A, B> Instance = new(SyntheticEventKind.CalendarEditedKind); }
        internal static class CalendarDefinitionRevised1IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.CalendarEditedKind, 1); }
        internal static class CalendarDefinitionRevised1IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.CalendarEditedKind, 1); }
        internal static class CalendarDefinitionRevised1IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.CalendarEditedKind, 1); }
        internal static class CalendarDefinitionRevised1IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.CalendarEditedKind, 1); }
        internal static class CalendarAssignmentRevisedKeysGetter<A, B> { internal static readonly RevisionKeyLabelsGetter<A, B> Instance = new(SyntheticEventKind.CalendarReassignedKind); }
        internal static class CalendarAssignmentRevised1IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.CalendarReassignedKind, 1); }
        internal static class CalendarAssignmentRevised1IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.CalendarReassignedKind, 1); }
        internal static class CalendarAssignmentRevised1IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.CalendarReassignedKind, 1); }
        internal static class CalendarAssignmentRevised1IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.CalendarReassignedKind, 1); }
        internal static class CalendarAssignmentRevised2IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.CalendarReassignedKind, 2); }
        internal static class CalendarAssignmentRevised2IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.CalendarReassignedKind, 2); }
        internal static class CalendarAssignmentRevised2IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.CalendarReassignedKind, 2); }
        internal static class CalendarAssignmentRevised2IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.CalendarReassignedKind, 2); }
        internal static class ActivityTypeRevisedKeysGetter<A, B> { internal static readonly RevisionKeyLabelsGetter<A, B> Instance = new(SyntheticEventKind.ActivityTypeChangedKind); }
        internal static class ActivityTypeRevised1IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.ActivityTypeChangedKind, 1); }
        internal static class ActivityTypeRevised1IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.ActivityTypeChangedKind, 1); }
        internal static class ActivityTypeRevised1IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.ActivityTypeChangedKind, 1); }
        internal static class ActivityTypeRevised1IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.ActivityTypeChangedKind, 1); }
        internal static class ActivityTypeRevised2IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.ActivityTypeChangedKind, 2); }
        internal static class ActivityTypeRevised2IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.ActivityTypeChangedKind, 2); }
        internal static class ActivityTypeRevised2IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.ActivityTypeChangedKind, 2); }
        internal static class ActivityTypeRevised2IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.ActivityTypeChangedKind, 2); }
        internal static class ConstraintRevisedKeysGetter<A, B> { internal static readonly RevisionKeyLabelsGetter<A, B> Instance = new(SyntheticEventKind.ConstraintChangedKind); }
        internal static class ConstraintRevised1IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.ConstraintChangedKind, 1); }
        internal static class ConstraintRevised1IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.ConstraintChangedKind, 1); }
        internal static class ConstraintRevised1IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.ConstraintChangedKind, 1); }
        internal static class ConstraintRevised1IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.ConstraintChangedKind, 1); }
        internal static class ConstraintRevised2IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.ConstraintChangedKind, 2); }
        internal static class ConstraintRevised2IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.ConstraintChangedKind, 2); }
        internal static class ConstraintRevised2IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.ConstraintChangedKind, 2); }
        internal static class ConstraintRevised2IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.ConstraintChangedKind, 2); }
        internal static class ActualStartRevisedKeysGetter<A, B> { internal static readonly RevisionKeyLabelsGetter<A, B> Instance = new(SyntheticEventKind.ActualStartImproperlyChangedKind); }
        internal static class ActualStartRevised1IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.ActualStartImproperlyChangedKind, 1); }
        internal static class ActualStartRevised1IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.ActualStartImproperlyChangedKind, 1); }
        internal static class ActualStartRevised1IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.ActualStartImproperlyChangedKind, 1); }
        internal static class ActualStartRevised1IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.ActualStartImproperlyChangedKind, 1); }
        internal static class ActualStartRevised2IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.ActualStartImproperlyChangedKind, 2); }
        internal static class ActualStartRevised2IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.ActualStartImproperlyChangedKind, 2); }
        internal static class ActualStartRevised2IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.ActualStartImproperlyChangedKind, 2); }
        internal static class ActualStartRevised2IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.ActualStartImproperlyChangedKind, 2); }
        internal static class ActualFinishRevisedKeysGetter<A, B> { internal static readonly RevisionKeyLabelsGetter<A, B> Instance = new(SyntheticEventKind.ActualFinishImproperlyChangedKind); }
        internal static class ActualFinishRevised1IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.ActualFinishImproperlyChangedKind, 1); }
        internal static class ActualFinishRevised1IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.ActualFinishImproperlyChangedKind, 1); }
        internal static class ActualFinishRevised1IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.ActualFinishImproperlyChangedKind, 1); }
        internal static class ActualFinishRevised1IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.ActualFinishImproperlyChangedKind, 1); }
        internal static class ActualFinishRevised2IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.ActualFinishImproperlyChangedKind, 2); }
        internal static class ActualFinishRevised2IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.ActualFinishImproperlyChangedKind, 2); }
        internal static class ActualFinishRevised2IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.ActualFinishImproperlyChangedKind, 2); }
        internal static class ActualFinishRevised2IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.ActualFinishImproperlyChangedKind, 2); }
        internal static class ForecastDurationChangedKeysGetter<A, B> { internal static readonly RevisionKeyLabelsGetter<A, B> Instance = new(SyntheticEventKind.ForecastDurationChangedKind); }
        internal static class ForecastDurationChanged1IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.ForecastDurationChangedKind, 1); }
        internal static class ForecastDurationChanged1IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.ForecastDurationChangedKind, 1); }
        internal static class ForecastDurationChanged1IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.ForecastDurationChangedKind, 1); }
        internal static class ForecastDurationChanged1IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.ForecastDurationChangedKind, 1); }
        internal static class ForecastDurationChanged2IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.ForecastDurationChangedKind, 2); }
        internal static class ForecastDurationChanged2IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.ForecastDurationChangedKind, 2); }
        internal static class ForecastDurationChanged2IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.ForecastDurationChangedKind, 2); }
        internal static class ForecastDurationChanged2IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.ForecastDurationChangedKind, 2); }
        internal static class ForecastDurationChanged3IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.ForecastDurationChangedKind, 3); }
        internal static class ForecastDurationChanged3IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.ForecastDurationChangedKind, 3); }
        internal static class ForecastDurationChanged3IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.ForecastDurationChangedKind, 3); }
        internal static class ForecastDurationChanged3IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.ForecastDurationChangedKind, 3); }
        internal static class SuspedResumeRevisedKeysGetter<A, B> { internal static readonly RevisionKeyLabelsGetter<A, B> Instance = new(SyntheticEventKind.SuspendResumeChangedKind); }
        internal static class SuspedResumeRevised1IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.SuspendResumeChangedKind, 1); }
        internal static class SuspedResumeRevised1IndexSetter<A, B> { internal static readonly RevisionKeyIndexSetter<A, B> Instance = new(SyntheticEventKind.SuspendResumeChangedKind, 1); }
        internal static class SuspedResumeRevised1IsAscendingGetter<A, B> { internal static readonly RevisionKeyIsAscendingGetter<A, B> Instance = new(SyntheticEventKind.SuspendResumeChangedKind, 1); }
        internal static class SuspedResumeRevised1IsAscendingSetter<A, B> { internal static readonly RevisionKeyIsAscendingSetter<A, B> Instance = new(SyntheticEventKind.SuspendResumeChangedKind, 1); }
        internal static class SuspedResumeRevised2IndexGetter<A, B> { internal static readonly RevisionKeyIndexGetter<A, B> Instance = new(SyntheticEventKind.SuspendResumeChangedKind, 2); }
    }

    public static partial class Gantt
    {
        /// The activity of a row of the Gantt (row id = index; FindNodeCommand), or none for a WBS row.
        public static FSharpValueOption<int> getActIdFromRowId(GanttViewState gvs, int rowId) =>
            gvs.rows[rowId] is GanttRowData.ActivityRow row ? FSharpValueOption<int>.NewValueSome(row.Item1) : FSharpValueOption<int>.ValueNone;

        /// What the Gantt export exports: the selected node's snapshot, or one snapshot per period (at its start or at
        /// its half step: LaunchGanttExportForPeriodStartCommand/LaunchGanttExportForHalfStepCommand).
        public enum ExportMode
        {
            /// <summary>
            /// SelectedNode is the zero value, and so it is the default of any ExportMode field or
            /// property left unset. Reordering the members changes that default.
            /// </summary>
            SelectedNode,
            PerPeriodSnapshots
        }

        public partial class ExportVM
        {
            public ExportMode ExportMode { get; set; }
            /// <summary>
            /// Both flags start false until set.
            /// </summary>
            public bool ExportStartOfPeriod { get; set; }
            public bool ExportHalfStep { get; set; }
        }
    }
}

namespace Da.Views
{
    public partial class GanttController
    {
        /// <summary>
        /// Each command is created on the first read of its property (??=) and then kept, so every
        /// binding that reads the property gets the same command object.
        /// </summary>
        CommandManagerCommand collapseAllCommand;
        CommandManagerCommand expandAllCommand;

        /// The Gantt's collapse-all and expand-all commands (GanttCollapseAllCommand, GanttExpandAllCommand): they ask for it.
        public CommandManagerCommand CollapseAllCommand => collapseAllCommand ??= new CommandManagerCommand(_ => ExpandAllRequested?.Invoke(false), null);
        /// <summary>
        /// ExpandAllRequested carries true for expand and false for collapse. With no handler
        /// attached, the command does nothing. init attaches the handler that dispatches the
        /// Gantt's expand-all or collapse-all message.
        /// </summary>
        public CommandManagerCommand ExpandAllCommand => expandAllCommand ??= new CommandManagerCommand(_ => ExpandAllRequested?.Invoke(true), null);
    }

    public partial class SelectedActivityDetailsController
    {
        /// The sub-view the selected activity's details pane shows (GanttSelectedActivityCurrentSubView).
        public SelectedActivityDetailsSubView SubView { get; set; }
    }
}

namespace Da.Shared
{
    /// The parameter of the network's SelectNodeCommand: how the node was clicked and which.
    public sealed class NodeClickParameters
    {
        public NodeClickType clickType { get; set; }
        public int nodeId { get; set; }
    }

    /// The parameter of FindNodeCommand: the bar (the Gantt's row id) and the screen to find it on.
    public sealed class FindNodeParams
    {
        /// <summary>
        /// getActIdFromRowId uses this as a direct index into GanttViewState.rows, so it must be a
        /// valid row index of the current view state. An activity row yields its activity; any
        /// other row yields none.
        /// </summary>
        public int BarIdx { get; set; }
        public Screen Screen { get; set; }
    }
}
