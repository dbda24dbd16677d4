using System.Collections;
using System.Collections.Generic;
using Drarotro.Scheduling;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Drarotro.Scheduling.Engine;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da
{
    // Functions of the Simulation module that its chunks call: the rest of
    // the structural comparisons of IrregularActualStart/IrregularActualFinish/ScheduleRevisionBatch (field by field,
    // in declaration order), the recovery matcher of the event-sequence comparison, and the target finish of a pass.
    public static partial class Simulation
    {
        /// <summary>
        /// The order is the before float, then the after float, then impact, where false sorts
        /// before true.
        /// </summary>
        static int compareFloatsAndImpact(int beforeFloat1, int afterFloat1, bool hasImpact1, int beforeFloat2, int afterFloat2, bool hasImpact2)
        {
            int result = beforeFloat1.CompareTo(beforeFloat2);
            if (result != 0) return result;
            result = afterFloat1.CompareTo(afterFloat2);
            return result != 0 ? result : hasImpact1.CompareTo(hasImpact2);
        }

        /// <summary>
        /// y is passed as both obj and the typed argument, and obj is not read by the comparison.
        /// </summary>
        internal static int CompareIrregularActualStart(IrregularActualStart x, IrregularActualStart y, Unit unitVar) =>
            CompareIrregularActualStartWith(LanguagePrimitives.GenericComparer, x, y, y, unitVar);

        internal static int CompareIrregularActualStartWith(IComparer comp, IrregularActualStart x, object obj, IrregularActualStart y, Unit unitVar)
        {
            // Any value orders after null.
            if (y == null) return 1;
            // A differing event decides the order before any float is compared.
            int result = GenericComparisonWithComparerIntrinsic(comp, x.startEvent, y.startEvent);
            return result != 0 ? result : compareFloatsAndImpact(x.beforeFloat, x.afterFloat, x.hasImpact, y.beforeFloat, y.afterFloat, y.hasImpact);
        }

        internal static int CompareIrregularActualFinish(IrregularActualFinish x, IrregularActualFinish y, Unit unitVar) =>
            CompareIrregularActualFinishWith(LanguagePrimitives.GenericComparer, x, y, y, unitVar);

        internal static int CompareIrregularActualFinishWith(IComparer comp, IrregularActualFinish x, object obj, IrregularActualFinish y, Unit unitVar)
        {
            if (y == null) return 1;
            int result = GenericComparisonWithComparerIntrinsic(comp, x.finishEvent, y.finishEvent);
            return result != 0 ? result : compareFloatsAndImpact(x.beforeFloat, x.afterFloat, x.hasImpact, y.beforeFloat, y.afterFloat, y.hasImpact);
        }

        /// <summary>
        /// These are the fields after inputBatch, in declaration order. The first nonzero
        /// comparison decides.
        /// </summary>
        static int compareAfterInputBatch(IComparer comp, ScheduleRevisionBatch x, ScheduleRevisionBatch y)
        {
            int result = GenericComparisonWithComparerIntrinsic(comp, x.generatedSyntheticEvents, y.generatedSyntheticEvents);
            if (result != 0) return result;
            result = GenericComparisonWithComparerIntrinsic(comp, x.annotatedEvents, y.annotatedEvents);
            if (result != 0) return result;
            result = x.targetFinishPush.CompareTo(y.targetFinishPush);
            return result != 0 ? result : x.targetFinishPull.CompareTo(y.targetFinishPull);
        }

        /// the order after inputBatch, whose comparison gave result (not negative)
        internal static int CompareScheduleRevisionBatchRest(ScheduleRevisionBatch x, ScheduleRevisionBatch y, int result, Unit unitVar) =>
            result > 0 ? result : compareAfterInputBatch(LanguagePrimitives.GenericComparer, x, y);

        internal static int CompareScheduleRevisionBatchWith(IComparer comp, ScheduleRevisionBatch x, ScheduleRevisionBatch y, Unit unitVar)
        {
            // inputBatch is compared first, and the remaining fields decide only on a tie.
            int result = GenericComparisonWithComparerIntrinsic(comp, x.inputBatch, y.inputBatch);
            return result != 0 ? result : compareAfterInputBatch(comp, x, y);
        }

        /// whether the second recovery holds the same out-of-band progress and early actuals as the first, in any order
        internal static bool recoveryDetailsMatch(Dictionary<int, (int, int, bool, bool, bool)> actuals1ByActId, Dictionary<int, (short, bool, bool)> progresses1ByActId,
            RecoveryDetails recovery2, RecoveryDetails recovery1, Unit unitVar)
        {
            // Differing counts can never match, so the dictionaries are not filled for them.
            if (recovery1.outOfBandProgress.Length != recovery2.outOfBandProgress.Length
                || recovery1.earlyActuals.Length != recovery2.earlyActuals.Length) {
                return false;
            }
            // Both dictionaries are caller-owned buffers, cleared and refilled on every call. Add
            // throws if recovery1 lists the same activity id twice.
            progresses1ByActId.Clear();
            foreach (var progress in recovery1.outOfBandProgress) {
                progresses1ByActId.Add(progress.activityId, (progress.progressAmount, progress.hasImpact, progress.isAllProgressOos));
            }
            actuals1ByActId.Clear();
            foreach (var actual in recovery1.earlyActuals) {
                actuals1ByActId.Add(actual.activityId, (actual.forecast, actual.workingTimeDelta, actual.isStart, actual.forcedStart, actual.hasImpact));
            }
            // Each entry of recovery2 is looked up by its activity id among recovery1's entries,
            // so the order of either array does not matter.
            return ArrayModule.ForAll(new OutOfBandProgressMatcher(progresses1ByActId), recovery2.outOfBandProgress)
                && ArrayModule.ForAll(new EarlyActualMatcher(actuals1ByActId), recovery2.earlyActuals);
        }

        /// the target's finish after a forward pass: the target activity's remaining early finish, or the project finish
        internal static int getTargetFinish<T>(BackwardPassTarget target, ScheduleInputs<T> scheduleInputs, ForwardPassOutput forwardPass) =>
            target is BackwardPassTarget.Activity activity
                ? forwardPass.actRemEarlyFinishes.rawArrayUnsafe[activity.Item]
                : forwardPass.projectFinish;
    }
}
