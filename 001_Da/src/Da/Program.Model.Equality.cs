// The tails of Program.Model's equality that the record in system/dependency_rules/Da/Program.cs calls
// (F# splits a long record's generated Equals into helpers): modelEqualsAfterDataset compares the fields after `dataset` with the
// comparer, modelEqualsERAfterSlimController the fields after `ganttSlimController` with ER semantics. Also the comparer-taking GetHashCode of
// Da.Shared.ScreenPaneState and TimelinePartitionScheme that PaneStates and Msg hash with.
using System.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da
{
    public static partial class Program
    {
        /// <summary>
        /// Fields are compared in record order, and &amp;&amp; stops at the first difference.
        /// _screen, _openProjectModel and _newVersion are compared by their own comparer-taking
        /// Equals. The last parameter is never read.
        /// </summary>
        internal static bool modelEqualsAfterDataset(Model a, Model b, IEqualityComparer comp, object _) =>
            GenericEqualityWithComparerIntrinsic(comp, a._ganttController, b._ganttController)
            && GenericEqualityWithComparerIntrinsic(comp, a._ganttSelectedActivityDetailsController, b._ganttSelectedActivityDetailsController)
            && GenericEqualityWithComparerIntrinsic(comp, a._ganttSelectedWbsNodeDetailsController, b._ganttSelectedWbsNodeDetailsController)
            && GenericEqualityWithComparerIntrinsic(comp, a._ganttPredecessorsController, b._ganttPredecessorsController)
            && GenericEqualityWithComparerIntrinsic(comp, a._ganttSuccessorsController, b._ganttSuccessorsController)
            && GenericEqualityWithComparerIntrinsic(comp, a._ganttSlimController, b._ganttSlimController)
            && GenericEqualityWithComparerIntrinsic(comp, a._ganttScheduleDetailsController, b._ganttScheduleDetailsController)
            && GenericEqualityWithComparerIntrinsic(comp, a._timelineListBox, b._timelineListBox)
            && GenericEqualityWithComparerIntrinsic(comp, a._reportTableOfContentsListBox, b._reportTableOfContentsListBox)
            && a._screen.Equals(b._screen, comp)
            && a._isNetworkScreenEnabled == b._isNetworkScreenEnabled
            && a._openProjectModel.Equals(b._openProjectModel, comp)
            && a._isShuttingDown == b._isShuttingDown
            && GenericEqualityWithComparerIntrinsic(comp, a._cancellationSessionManager, b._cancellationSessionManager)
            && GenericEqualityWithComparerIntrinsic(comp, a._calculationProgressVM, b._calculationProgressVM)
            && a._newVersion.Equals(b._newVersion, comp);

        /// <summary>
        /// This starts at _ganttScheduleDetailsController, the field after _ganttSlimController, so
        /// the fields before it have to be compared by the caller. Under ER equality a NaN compares
        /// equal to itself.
        /// </summary>
        internal static bool modelEqualsERAfterSlimController(Model a, Model b, object _) =>
            GenericEqualityERIntrinsic(a._ganttScheduleDetailsController, b._ganttScheduleDetailsController)
            && GenericEqualityERIntrinsic(a._timelineListBox, b._timelineListBox)
            && GenericEqualityERIntrinsic(a._reportTableOfContentsListBox, b._reportTableOfContentsListBox)
            && a._screen.Equals(b._screen)
            && a._isNetworkScreenEnabled == b._isNetworkScreenEnabled
            && GenericEqualityERIntrinsic(a._openProjectModel, b._openProjectModel)
            && a._isShuttingDown == b._isShuttingDown
            && GenericEqualityERIntrinsic(a._cancellationSessionManager, b._cancellationSessionManager)
            && GenericEqualityERIntrinsic(a._calculationProgressVM, b._calculationProgressVM)
            && GenericEqualityERIntrinsic(a._newVersion, b._newVersion);
    }

    internal static class ProgramStructuralHashes16
    {
        /// <summary>
        /// comp is ignored, so two states that are structurally equal must also agree under the
        /// state's own GetHashCode.
        /// </summary>
        internal static int GetHashCode(this Da.Shared.ScreenPaneState state, IEqualityComparer comp) => state.GetHashCode();

        /// <summary>
        /// The hash is the enum's underlying value, so a scheme whose value is 2 hashes to 2. comp
        /// is ignored.
        /// </summary>
        internal static int GetHashCode(this Da.Shared.TimelinePartitionScheme scheme, IEqualityComparer comp) => (int)scheme;
    }
}
