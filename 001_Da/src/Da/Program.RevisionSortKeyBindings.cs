/*
 * Builds the Elmish.WPF bindings for the revision sort-key settings that the view can read and
 * change. The bindings come in 14 groups, each named after a revision category such as network,
 * calendar, constraint, lag or activity name. Each group starts with a one-way list of key
 * choices. It then has one, two or three numbered sort levels, and each level has a two-way
 * selected index and a two-way ascending flag. Every getter and setter is a shared singleton
 * passed through its Instance field. Values read from the view go out as Program.Msg messages
 * rather than being written to the model directly.
 */
using System;
using Microsoft.FSharp.Collections;
using Elmish.WPF;

namespace Da
{
    public static partial class Program
    {
        /// <summary>
        /// Returns the full binding list for a model shaped as a pair whose second item is the
        /// TimelineModule.RevisionSortKeys. The first item is a pair of the type parameters A and
        /// B, which this method never inspects, so the same list fits any such outer pair. The
        /// string given to each Invoke call is the property name the view binds to, so renaming one
        /// here means renaming the matching view binding. Most key lists are string arrays, but
        /// ExternalPredModifiedKeys exposes Da.Shared.RevisionKey values instead.
        /// </summary>
        public static FSharpList<Binding<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, Program.Msg>> revisionSortKeyBindings<A, B>()
        {
            // Each Binding.oneWay or Binding.twoWay call returns a function, and Invoke applies it
            // to the binding name. ListModule.OfArray then turns the array into an F# list in the
            // same order. Within a category, the number after the category name is the sort level,
            // and each level adds an int index binding and a bool IsAscending binding. For
            // example, Network adds 1 + 3 × 2 = 7 bindings, while CalendarDefinition, with a
            // single level, adds 1 + 1 × 2 = 3. Adding a sort level to a category means adding
            // both of its twoWay entries with their own getter and setter instances.
            return ListModule.OfArray(new[]
            {
                Binding.oneWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, string[], Program.Msg>(NetworkRevisedKeysGetter<A, B>.Instance).Invoke("NetworkRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(NetworkRevised1IndexGetter<A, B>.Instance, NetworkRevised1IndexSetter<A, B>.Instance, null).Invoke("NetworkRevised1Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(NetworkRevised1IsAscendingGetter<A, B>.Instance, NetworkRevised1IsAscendingSetter<A, B>.Instance, null).Invoke("NetworkRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(NetworkRevised2IndexGetter<A, B>.Instance, NetworkRevised2IndexSetter<A, B>.Instance, null).Invoke("NetworkRevised2Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(NetworkRevised2IsAscendingGetter<A, B>.Instance, NetworkRevised2IsAscendingSetter<A, B>.Instance, null).Invoke("NetworkRevised2IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(NetworkRevised3IndexGetter<A, B>.Instance, NetworkRevised3IndexSetter<A, B>.Instance, null).Invoke("NetworkRevised3Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(NetworkRevised3IsAscendingGetter<A, B>.Instance, NetworkRevised3IsAscendingSetter<A, B>.Instance, null).Invoke("NetworkRevised3IsAscending"),

                Binding.oneWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, string[], Program.Msg>(CalendarDefinitionRevisedKeysGetter<A, B>.Instance).Invoke("CalendarDefinitionRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(CalendarDefinitionRevised1IndexGetter<A, B>.Instance, CalendarDefinitionRevised1IndexSetter<A, B>.Instance, null).Invoke("CalendarDefinitionRevised1Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(CalendarDefinitionRevised1IsAscendingGetter<A, B>.Instance, CalendarDefinitionRevised1IsAscendingSetter<A, B>.Instance, null).Invoke("CalendarDefinitionRevised1IsAscending"),

                Binding.oneWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, string[], Program.Msg>(CalendarAssignmentRevisedKeysGetter<A, B>.Instance).Invoke("CalendarAssignmentRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(CalendarAssignmentRevised1IndexGetter<A, B>.Instance, CalendarAssignmentRevised1IndexSetter<A, B>.Instance, null).Invoke("CalendarAssignmentRevised1Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(CalendarAssignmentRevised1IsAscendingGetter<A, B>.Instance, CalendarAssignmentRevised1IsAscendingSetter<A, B>.Instance, null).Invoke("CalendarAssignmentRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(CalendarAssignmentRevised2IndexGetter<A, B>.Instance, CalendarAssignmentRevised2IndexSetter<A, B>.Instance, null).Invoke("CalendarAssignmentRevised2Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(CalendarAssignmentRevised2IsAscendingGetter<A, B>.Instance, CalendarAssignmentRevised2IsAscendingSetter<A, B>.Instance, null).Invoke("CalendarAssignmentRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, string[], Program.Msg>(ActivityTypeRevisedKeysGetter<A, B>.Instance).Invoke("ActivityTypeRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(ActivityTypeRevised1IndexGetter<A, B>.Instance, ActivityTypeRevised1IndexSetter<A, B>.Instance, null).Invoke("ActivityTypeRevised1Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(ActivityTypeRevised1IsAscendingGetter<A, B>.Instance, ActivityTypeRevised1IsAscendingSetter<A, B>.Instance, null).Invoke("ActivityTypeRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(ActivityTypeRevised2IndexGetter<A, B>.Instance, ActivityTypeRevised2IndexSetter<A, B>.Instance, null).Invoke("ActivityTypeRevised2Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(ActivityTypeRevised2IsAscendingGetter<A, B>.Instance, ActivityTypeRevised2IsAscendingSetter<A, B>.Instance, null).Invoke("ActivityTypeRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, string[], Program.Msg>(ConstraintRevisedKeysGetter<A, B>.Instance).Invoke("ConstraintRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(ConstraintRevised1IndexGetter<A, B>.Instance, ConstraintRevised1IndexSetter<A, B>.Instance, null).Invoke("ConstraintRevised1Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(ConstraintRevised1IsAscendingGetter<A, B>.Instance, ConstraintRevised1IsAscendingSetter<A, B>.Instance, null).Invoke("ConstraintRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(ConstraintRevised2IndexGetter<A, B>.Instance, ConstraintRevised2IndexSetter<A, B>.Instance, null).Invoke("ConstraintRevised2Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(ConstraintRevised2IsAscendingGetter<A, B>.Instance, ConstraintRevised2IsAscendingSetter<A, B>.Instance, null).Invoke("ConstraintRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, string[], Program.Msg>(ActualStartRevisedKeysGetter<A, B>.Instance).Invoke("ActualStartRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(ActualStartRevised1IndexGetter<A, B>.Instance, ActualStartRevised1IndexSetter<A, B>.Instance, null).Invoke("ActualStartRevised1Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(ActualStartRevised1IsAscendingGetter<A, B>.Instance, ActualStartRevised1IsAscendingSetter<A, B>.Instance, null).Invoke("ActualStartRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(ActualStartRevised2IndexGetter<A, B>.Instance, ActualStartRevised2IndexSetter<A, B>.Instance, null).Invoke("ActualStartRevised2Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(ActualStartRevised2IsAscendingGetter<A, B>.Instance, ActualStartRevised2IsAscendingSetter<A, B>.Instance, null).Invoke("ActualStartRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, string[], Program.Msg>(ActualFinishRevisedKeysGetter<A, B>.Instance).Invoke("ActualFinishRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(ActualFinishRevised1IndexGetter<A, B>.Instance, ActualFinishRevised1IndexSetter<A, B>.Instance, null).Invoke("ActualFinishRevised1Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(ActualFinishRevised1IsAscendingGetter<A, B>.Instance, ActualFinishRevised1IsAscendingSetter<A, B>.Instance, null).Invoke("ActualFinishRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(ActualFinishRevised2IndexGetter<A, B>.Instance, ActualFinishRevised2IndexSetter<A, B>.Instance, null).Invoke("ActualFinishRevised2Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(ActualFinishRevised2IsAscendingGetter<A, B>.Instance, ActualFinishRevised2IsAscendingSetter<A, B>.Instance, null).Invoke("ActualFinishRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, string[], Program.Msg>(ForecastDurationChangedKeysGetter<A, B>.Instance).Invoke("ForecastDurationChangedKeys"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(ForecastDurationChanged1IndexGetter<A, B>.Instance, ForecastDurationChanged1IndexSetter<A, B>.Instance, null).Invoke("ForecastDurationChanged1Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(ForecastDurationChanged1IsAscendingGetter<A, B>.Instance, ForecastDurationChanged1IsAscendingSetter<A, B>.Instance, null).Invoke("ForecastDurationChanged1IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(ForecastDurationChanged2IndexGetter<A, B>.Instance, ForecastDurationChanged2IndexSetter<A, B>.Instance, null).Invoke("ForecastDurationChanged2Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(ForecastDurationChanged2IsAscendingGetter<A, B>.Instance, ForecastDurationChanged2IsAscendingSetter<A, B>.Instance, null).Invoke("ForecastDurationChanged2IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(ForecastDurationChanged3IndexGetter<A, B>.Instance, ForecastDurationChanged3IndexSetter<A, B>.Instance, null).Invoke("ForecastDurationChanged3Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(ForecastDurationChanged3IsAscendingGetter<A, B>.Instance, ForecastDurationChanged3IsAscendingSetter<A, B>.Instance, null).Invoke("ForecastDurationChanged3IsAscending"),

                Binding.oneWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, string[], Program.Msg>(SuspedResumeRevisedKeysGetter<A, B>.Instance).Invoke("SuspedResumeRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(SuspedResumeRevised1IndexGetter<A, B>.Instance, SuspedResumeRevised1IndexSetter<A, B>.Instance, null).Invoke("SuspedResumeRevised1Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(SuspedResumeRevised1IsAscendingGetter<A, B>.Instance, SuspedResumeRevised1IsAscendingSetter<A, B>.Instance, null).Invoke("SuspedResumeRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(SuspedResumeRevised2IndexGetter<A, B>.Instance, SuspendResumeKey2Selected<A, B>.Instance, null).Invoke("SuspedResumeRevised2Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(SuspendResumeKey2IsAscending<A, B>.Instance, SuspendResumeKey2DirectionSelected<A, B>.Instance, null).Invoke("SuspedResumeRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, string[], Program.Msg>(ExternalEarlyStartKeyLabels<A, B>.Instance).Invoke("ExternalEarlyStartRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(ExternalEarlyStartKey1Index<A, B>.Instance, ExternalEarlyStartKey1Selected<A, B>.Instance, null).Invoke("ExternalEarlyStartRevised1Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(ExternalEarlyStartKey1IsAscending<A, B>.Instance, ExternalEarlyStartKey1DirectionSelected<A, B>.Instance, null).Invoke("ExternalEarlyStartRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(ExternalEarlyStartKey2Index<A, B>.Instance, ExternalEarlyStartKey2Selected<A, B>.Instance, null).Invoke("ExternalEarlyStartRevised2Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(ExternalEarlyStartKey2IsAscending<A, B>.Instance, ExternalEarlyStartKey2DirectionSelected<A, B>.Instance, null).Invoke("ExternalEarlyStartRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, Da.Shared.RevisionKey[], Program.Msg>(ExternalPredecessorKeys<A, B>.Instance).Invoke("ExternalPredModifiedKeys"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(ExternalPredecessorKey1Index<A, B>.Instance, ExternalPredecessorKey1Selected<A, B>.Instance, null).Invoke("ExternalPredModified1Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(ExternalPredecessorKey1IsAscending<A, B>.Instance, ExternalPredecessorKey1DirectionSelected<A, B>.Instance, null).Invoke("ExternalPredModified1IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(ExternalPredecessorKey2Index<A, B>.Instance, ExternalPredecessorKey2Selected<A, B>.Instance, null).Invoke("ExternalPredModified2Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(ExternalPredecessorKey2IsAscending<A, B>.Instance, ExternalPredecessorKey2DirectionSelected<A, B>.Instance, null).Invoke("ExternalPredModified2IsAscending"),

                Binding.oneWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, string[], Program.Msg>(WbsNodeKeyLabels<A, B>.Instance).Invoke("WbsAssignmentRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(WbsNodeKey1Index<A, B>.Instance, WbsNodeKey1Selected<A, B>.Instance, null).Invoke("WbsAssignmentRevised1Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(WbsNodeKey1IsAscending<A, B>.Instance, WbsNodeKey1DirectionSelected<A, B>.Instance, null).Invoke("WbsAssignmentRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(WbsNodeKey2Index<A, B>.Instance, WbsNodeKey2SelectIndex<A, B>.Instance, null).Invoke("WbsAssignmentRevised2Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(WbsNodeKey2IsAscending<A, B>.Instance, WbsNodeKey2SetAscending<A, B>.Instance, null).Invoke("WbsAssignmentRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, string[], Program.Msg>(FloatKeyLabels<A, B>.Instance).Invoke("ActivityNameChangedKeys"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(NameKey1Index<A, B>.Instance, NameKey1SelectIndex<A, B>.Instance, null).Invoke("ActivityNameChanged1Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(NameKey1IsAscending<A, B>.Instance, NameKey1SetAscending<A, B>.Instance, null).Invoke("ActivityNameChanged1IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(NameKey2Index<A, B>.Instance, NameKey2SelectIndex<A, B>.Instance, null).Invoke("ActivityNameChanged2Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(NameKey2IsAscending<A, B>.Instance, NameKey2SetAscending<A, B>.Instance, null).Invoke("ActivityNameChanged2IsAscending"),

                Binding.oneWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, string[], Program.Msg>(LagKeyLabels<A, B>.Instance).Invoke("LagChangedKeys"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(LagKey1Index<A, B>.Instance, LagKey1SelectIndex<A, B>.Instance, null).Invoke("LagChanged1Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(LagKey1IsAscending<A, B>.Instance, LagKey1SetAscending<A, B>.Instance, null).Invoke("LagChanged1IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(LagKey2Index<A, B>.Instance, LagKey2SelectIndex<A, B>.Instance, null).Invoke("LagChanged2Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(LagKey2IsAscending<A, B>.Instance, LagKey2SetAscending<A, B>.Instance, null).Invoke("LagChanged2IsAscending"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, int, Program.Msg>(LagKey3Index<A, B>.Instance, LagKey3SelectIndex<A, B>.Instance, null).Invoke("LagChanged3Index"),
                Binding.twoWay<Tuple<Tuple<A, B>, TimelineModule.RevisionSortKeys>, bool, Program.Msg>(LagKey3IsAscending<A, B>.Instance, LagKey3SetAscending<A, B>.Instance, null).Invoke("LagChanged3IsAscending"),
            });
        }
    }

}
