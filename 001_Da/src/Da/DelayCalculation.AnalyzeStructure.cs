/*
 * Finds the separate network structures a schedule passes through across its snapshots, and builds
 * WBS helpers for delay analysis. analyzeStructureOfDataset walks the diffs in order and adds each
 * diff's additions to working existence arrays. Whenever the growing network fails
 * isValidSchedule, it closes the current structure period with a topological order and, for
 * networks of at most 4000 activities, a treeified schedule, then restarts from the snapshot after
 * that diff. The recorded periods are mapped in parallel to visual structures and spread over
 * every snapshot index. Smaller helpers compute WBS ancestor depth, build customized facet arrays,
 * allocate WBS output buffers and search linked lists, and VisitState is the marker type that
 * isValidSchedule and topologicalSortSchedule share through visitStates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Da.Shared;
using FSharp.Collections.ParallelSeq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Drarotro.Scheduling.Calendars;
using static UtilFs.General;
using Serilog;
using static Da.Types;
using UtilFs;
using UtilFs.Collections;

namespace Da
{
    public static partial class DelayCalculation
    {
        /// <summary>
        /// Maps both ends of a relationship to their WBS nodes through actWbsNodes, which is
        /// indexed by activity id. It returns the depth of the deepest WBS node that contains both,
        /// so a relationship inside one branch scores deeper than one that crosses branches.
        /// </summary>
        internal static int relCommonWbsAncestorDepth(
          TypedIndexArray<UnifiedWbsNode> globalWbsNodes,
          TypedIndexArray<int> actWbsNodes,
          UnifiedRel succRel)
        {
            int index1 = succRel.predActId;
            int index2 = actWbsNodes.rawArrayUnsafe[index1];
            return WbsTrees.getDeepestCommonAncestor(
                globalWbsNodes.rawArrayUnsafe[index2],
                globalWbsNodes.rawArrayUnsafe[actWbsNodes.rawArrayUnsafe[succRel.succActId]])._depth;
        }

        /// <summary>
        /// Wraps the two lookup arrays in a function object so Trees.treeify can score groups of
        /// relationships against the WBS of the snapshot that was passed in.
        /// </summary>
        internal static FSharpFunc<IEnumerable<UnifiedRel>, int> relsWbsMeasure(
          TypedIndexArray<UnifiedWbsNode> globalWbsNodes,
          TypedIndexArray<int> actWbsNodes)
        {
            return new RelsWbsMeasure(globalWbsNodes, actWbsNodes);
        }

        internal static FSharpFunc<int, string> wbsNodeNameOfActivity(
          TypedIndexArray<UnifiedWbsNode> globalWbsNodes,
          TypedIndexArray<int> actWbsNodes)
        {
            return new WbsNodeNameOfActivity(globalWbsNodes, actWbsNodes);
        }

        internal static FSharpFunc<Trees.ChainLink[], string> wbsNodeNameOfChain(
          TypedIndexArray<UnifiedWbsNode> globalWbsNodes,
          TypedIndexArray<int> actWbsNodes)
        {
            return new WbsNodeNameOfChain(globalWbsNodes, actWbsNodes);
        }

        /// <summary>
        /// Averages the per-structure completion values and maps the average onto the last 20
        /// points of the progress bar, after the 0 to 80 used by the diff scan. For example, values
        /// 0.5 and 1.0 average to 0.75 and report 95. An empty dictionary divides by zero and gives
        /// NaN before the int cast.
        /// </summary>
        internal static void reportStructurePercent(
          FSharpFunc<int, Unit> reportPercent,
          Dictionary<int, double> percentCompleteByStructure, Unit unitVar0)
        {
            double num1 = 0.0;
            foreach (KeyValuePair<int, double> valuePair in percentCompleteByStructure)
                num1 += valuePair.Value;
            double num2 = num1 / percentCompleteByStructure.Count;
            reportPercent.Invoke((int)(num2 * 20.0 + 80.0));
        }

        [CompilationArgumentCounts(new int[] {1, 1, 1})]
        public static StructureAnalyzedDataset analyzeStructureOfDataset(
          CancellationToken token,
          FSharpFunc<int, Unit> reportPercent,
          DiffedDataset dataset)
        {
            // Progress value reported once every structure period is recorded and before the
            // parallel mapping starts.
            double buf = 80.0;
            Stopwatch stopwatch1 = Stopwatch.StartNew();
            reportPercent.Invoke(0);
            UnifiedNetwork network = dataset.unified._schedule._revisionData;
            Stack<int> succStack = new Stack<int>();
            // default(VisitState) has tag 0, so every activity starts as NotVisited without
            // explicit initialisation.
            TypedIndexArray<VisitState> visitStates = new TypedIndexArray<VisitState>(new VisitState[network._numActivities]);
            TypedIndexArray<UnifiedWbsNode> wbsNodes = dataset.unified._schedule._wbs.nodes;
            // gatesOut and gatesIn are copies of snapshot 0's existence flags, so the additions
            // applied below never change the dataset's own snapshot arrays.
            TypedIndexArray<bool> rawArrayUnsafe1 = dataset.unified._snapshots.rawArrayUnsafe[0].activityExists;
            bool[] dst1 = new bool[rawArrayUnsafe1.rawArrayUnsafe.Length];
            Array.Copy((Array)rawArrayUnsafe1.rawArrayUnsafe, (Array)dst1, dst1.Length);
            TypedIndexArray<bool> gatesOut = new TypedIndexArray<bool>(dst1);
            TypedIndexArray<bool> rawArrayUnsafe2 = dataset.unified._snapshots.rawArrayUnsafe[0].relationshipExists;
            bool[] dst2 = new bool[rawArrayUnsafe2.rawArrayUnsafe.Length];
            Array.Copy((Array)rawArrayUnsafe2.rawArrayUnsafe, (Array)dst2, dst2.Length);
            TypedIndexArray<bool> gatesIn = new TypedIndexArray<bool>(dst2);
            // These two buffers hold the network as it stood before the current diff's additions,
            // so a period that turns out invalid can still be sorted in its last accepted state.
            TypedIndexArray<bool> typedIndexArray1 = new TypedIndexArray<bool>(new bool[gatesOut.rawArrayUnsafe.Length]);
            TypedIndexArray<bool> typedIndexArray2 = new TypedIndexArray<bool>(new bool[gatesIn.rawArrayUnsafe.Length]);
            // Each entry is (first snapshot index of a structure period, topological order,
            // optional treeified schedule).
            List<Tuple<int, int[], FSharpValueOption<Trees.TreeifiedSchedule>>> tupleList = new List<Tuple<int, int[], FSharpValueOption<Trees.TreeifiedSchedule>>>();
            int periodId = 0;
            // Treeifying is done only for networks of at most 4000 activities; larger ones carry
            // ValueNone in their period entry.
            bool flag1 = dataset.unified._schedule._revisionData._numActivities <= 4000;
            Stopwatch stopwatch2 = new Stopwatch();
            Stopwatch stopwatch3 = new Stopwatch();
            Stopwatch stopwatch4 = new Stopwatch();
            Stopwatch stopwatch5 = new Stopwatch();
            Stopwatch stopwatch6 = new Stopwatch();
            Stopwatch stopwatch7 = new Stopwatch();
            stopwatch2.Start();
            int upperBound1 = dataset.diffs.rawArrayUnsafe.Length - 1;
            for (int index1 = 0; index1 <= upperBound1; ++index1)
            {
                // Spreads the diff scan over 0 to 80 percent. With 3 diffs it reports 0, 20 and 40
                // here, then 60 after the loop.
                reportPercent.Invoke((int)((double)index1 / ((double)dataset.diffs.rawArrayUnsafe.Length + 1.0) * 80.0));
                DiffedSnapshots diffedSnapshots = dataset.diffs.rawArrayUnsafe[index1];
                token.ThrowIfCancellationRequested();
                // Diffs with no structure change leave the accumulated network as it is and start
                // no new period.
                if (diffedSnapshots.structureChangeBatches.Length == 0)
                    continue;
                stopwatch4.Start();
                // Saves the accumulated state before this diff's additions are applied, because
                // the topological sort below needs it if the combined network is rejected.
                Array.Copy((Array)gatesOut.rawArrayUnsafe, (Array)typedIndexArray1.rawArrayUnsafe, gatesOut.rawArrayUnsafe.Length);
                Array.Copy((Array)gatesIn.rawArrayUnsafe, (Array)typedIndexArray2.rawArrayUnsafe, gatesIn.rawArrayUnsafe.Length);
                stopwatch4.Stop();
                stopwatch3.Start();
                foreach (ScheduleStructure.StructureChangeBatch structureChangeBatch in diffedSnapshots.structureChangeBatches)
                    ScheduleStructure.applyBatchAdditions(structureChangeBatch, gatesOut, gatesIn);
                stopwatch3.Stop();
                stopwatch6.Start();
                // A valid result keeps accumulating into the same period. An invalid one ends the
                // period at the state saved before this diff.
                if (!isValidSchedule(network, succStack, visitStates, gatesOut, gatesIn))
                {
                    stopwatch6.Stop();
                    stopwatch7.Start();
                    // Sorts the pre-diff backup, not gatesOut and gatesIn, which now hold the
                    // rejected additions.
                    int[] indexesInTopologicalOrder = topologicalSortSchedule(network, succStack, visitStates, typedIndexArray1, typedIndexArray2);
                    stopwatch7.Stop();
                    FSharpValueOption<Trees.TreeifiedSchedule> fsharpValueOption;
                    if (flag1)
                    {
                        // Activity types and WBS nodes come from the snapshot that opened the
                        // period, indexed by periodId.
                        TypedIndexArray<Drarotro.ActivityType> typeOfActivity = dataset.unified._snapshots.rawArrayUnsafe[periodId].activityType;
                        TypedIndexArray<int> wbsNodeOfActivity = dataset.unified._snapshots.rawArrayUnsafe[periodId].activityWbsNode;
                        stopwatch5.Start();
                        FSharpFunc<IEnumerable<UnifiedRel>, int> func = relsWbsMeasure(wbsNodes, wbsNodeOfActivity);
                        Trees.TreeifiedSchedule treeifiedSchedule = Trees.treeify(new ReadOnlyRelsAdapter1(func), indexesInTopologicalOrder, typedIndexArray1, typedIndexArray2, typeOfActivity, network);
                        stopwatch5.Stop();
                        fsharpValueOption = FSharpValueOption<Trees.TreeifiedSchedule>.NewValueSome(treeifiedSchedule);
                    }
                    else
                        fsharpValueOption = FSharpValueOption<Trees.TreeifiedSchedule>.ValueNone;

                    tupleList.Add(new Tuple<int, int[], FSharpValueOption<Trees.TreeifiedSchedule>>(periodId, indexesInTopologicalOrder, fsharpValueOption));
                    stopwatch4.Start();
                    // Restarts accumulation from the full after-snapshot of this diff, dropping
                    // the rejected combination.
                    Array.Copy((Array)diffedSnapshots.after.activityExists.rawArrayUnsafe, (Array)gatesOut.rawArrayUnsafe, gatesOut.rawArrayUnsafe.Length);
                    Array.Copy((Array)diffedSnapshots.after.relationshipExists.rawArrayUnsafe, (Array)gatesIn.rawArrayUnsafe, gatesIn.rawArrayUnsafe.Length);
                    stopwatch4.Stop();
                    // after.projectId becomes the index of the snapshot that opens the next
                    // period, and later lines use it to index _snapshots.
                    periodId = diffedSnapshots.after.projectId;
                }
                else
                    stopwatch6.Stop();
            }
            stopwatch2.Stop();
            // Logs elapsed milliseconds per phase: batch additions, array copies, treeify,
            // validity check and topological sort.
            Log.Verbose("total = {tot}, ba = {ba}, copy = {copy}, treeify = {treeify}, cycle = {cycle}, topo = {topo}", (object)stopwatch2.ElapsedMilliseconds, (object)stopwatch3.ElapsedMilliseconds, (object)stopwatch4.ElapsedMilliseconds, (object)stopwatch5.ElapsedMilliseconds, (object)stopwatch6.ElapsedMilliseconds, (object)stopwatch7.ElapsedMilliseconds);
            // Reports n/(n+1) of 80 percent, so with 4 diffs this is 64.
            reportPercent.Invoke((int)((double)dataset.diffs.rawArrayUnsafe.Length / ((double)dataset.diffs.rawArrayUnsafe.Length + 1.0) * 80.0));
            // The last period is sorted from the live working arrays, since nothing rejected them.
            // This entry is added even when no diff had structure changes, so tupleList always has
            // at least one entry.
            int[] numArray = topologicalSortSchedule(network, succStack, visitStates, gatesOut, gatesIn);
            FSharpValueOption<Trees.TreeifiedSchedule> fsharpValueOption2;
            if (flag1)
            {
                TypedIndexArray<Drarotro.ActivityType> typeOfActivity = dataset.unified._snapshots.rawArrayUnsafe[periodId].activityType;
                TypedIndexArray<int> wbsNodeOfActivity = dataset.unified._snapshots.rawArrayUnsafe[periodId].activityWbsNode;
                FSharpFunc<IEnumerable<UnifiedRel>, int> func = relsWbsMeasure(wbsNodes, wbsNodeOfActivity);
                fsharpValueOption2 = FSharpValueOption<Trees.TreeifiedSchedule>.NewValueSome(Trees.treeify(new ReadOnlyRelsAdapter2(func), numArray, gatesOut, gatesIn, typeOfActivity, network));
            }
            else
                fsharpValueOption2 = FSharpValueOption<Trees.TreeifiedSchedule>.ValueNone;

            tupleList.Add(new Tuple<int, int[], FSharpValueOption<Trees.TreeifiedSchedule>>(periodId, numArray, fsharpValueOption2));
            reportPercent.Invoke((int)buf);
            Dictionary<int, double> percentCompleteByStructure = new Dictionary<int, double>();
            // Fills percentCompleteByStructure from the period list, with the entry's position
            // passed alongside each entry. reportStructurePercent reads this dictionary.
            SeqModule.IterateIndexed(new InitPercentComplete(percentCompleteByStructure), (IEnumerable<Tuple<int, int[], FSharpValueOption<Trees.TreeifiedSchedule>>>)tupleList);
            // ordered keeps the output in tupleList order even though the mapping runs in
            // parallel. withCancellation lets the token stop the parallel work.
            TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual> rawArrayUnsafe4 = new TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual>(SeqModule.ToArray(PSeqModule.mapi(new StructurePercentClosure(reportPercent, dataset, network, wbsNodes, percentCompleteByStructure), PSeqModule.withCancellation(token, PSeqModule.ordered((IEnumerable<Tuple<int, int[], FSharpValueOption<Trees.TreeifiedSchedule>>>)tupleList)))));
            int length = dataset.unified._snapshots.rawArrayUnsafe.Length;
            TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual> typedIndexArray3 = new TypedIndexArray<ScheduleStructure.TreeifiedScheduleWithVisual>(new ScheduleStructure.TreeifiedScheduleWithVisual[length]);
            // Each period, except the last, covers snapshot indexes from its firstProject up to
            // one before the next period's firstProject. For example, firstProject values 0, 3 and
            // 7 over 10 snapshots give 0–2, 3–6 and 7–9. The last period is handled below.
            int upperBound2 = rawArrayUnsafe4.rawArrayUnsafe.Length - 2;
            for (int index3 = 0; index3 <= upperBound2; ++index3)
            {
                ScheduleStructure.TreeifiedScheduleWithVisual bps1 = rawArrayUnsafe4.rawArrayUnsafe[index3];
                int fze2 = rawArrayUnsafe4.rawArrayUnsafe[index3 + 1].firstProject - 1;
                for (int fze1 = bps1.firstProject; fze1 <= fze2; ++fze1)
                    typedIndexArray3.rawArrayUnsafe[fze1] = bps1;
            }
            ScheduleStructure.TreeifiedScheduleWithVisual[] rawArrayUnsafe5 = rawArrayUnsafe4.rawArrayUnsafe;
            // The last period runs to the end of the snapshot array. At least one period exists,
            // because the entry added after the loop is always present.
            ScheduleStructure.TreeifiedScheduleWithVisual bps2 = rawArrayUnsafe5[rawArrayUnsafe5.Length - 1];
            for (int fze = bps2.firstProject; fze < typedIndexArray3.rawArrayUnsafe.Length; ++fze)
                typedIndexArray3.rawArrayUnsafe[fze] = bps2;
            return new StructureAnalyzedDataset(dataset, dataset.unified, rawArrayUnsafe4, typedIndexArray3, stopwatch1.Elapsed);
        }

        /// <summary>
        /// Picks the array for one facet of a customized snapshot. An uncustomized facet returns
        /// the uncustomized snapshot's array itself, and a customized facet with no changes reuses
        /// the previous customized array. Otherwise it copies the previous customized array and
        /// writes the changes in list order, so a later duplicate index overwrites an earlier one.
        /// </summary>
        internal static TypedIndexArray<T> customizeFacetArray<T>(
          HashSet<SnapshotFacet> isCustomized,
          ScheduleSnapshot prevCustomizedSnapshot,
          ScheduleSnapshot uncustomizedSnapshot,
          SnapshotFacet facet,
          List<(int, T)> changes,
          FSharpFunc<ScheduleSnapshot, TypedIndexArray<T>> bufSelector)
        {
            if (!isCustomized.Contains(facet))
                return bufSelector.Invoke(uncustomizedSnapshot);
            if (changes.Count == 0)
                return bufSelector.Invoke(prevCustomizedSnapshot);
            TypedIndexArray<T> rawArrayUnsafe = bufSelector.Invoke(prevCustomizedSnapshot);
            T[] dst = new T[rawArrayUnsafe.rawArrayUnsafe.Length];
            Array.Copy((Array)rawArrayUnsafe.rawArrayUnsafe, (Array)dst, dst.Length);
            TypedIndexArray<T> gatesInCustomizations = new TypedIndexArray<T>(dst);
            foreach ((int index, T obj) in changes)
                gatesInCustomizations.rawArrayUnsafe[index] = obj;
            return gatesInCustomizations;
        }

        /// <summary>
        /// Resolves a calendar version to its processed calendar through the version's processedId
        /// index.
        /// </summary>
        internal static ProcessedCalendar processedCalendarOfVersion(
          UnifiedSchedule<ProcessedCalendar> schedule,
          UnifiedCalendarVersion calVersion)
        {
            return schedule._definitions.processedCalendars.rawArrayUnsafe[calVersion.processedId];
        }

        /// <summary>
        /// Allocates one slot per WBS node in each of four int arrays. Two start at int.MaxValue
        /// and two at int.MinValue, so any real int compares below or above them. Each node gets
        /// its own empty CriticalInterval list, and one more separate list is passed as the last
        /// argument.
        /// </summary>
        public static WbsOutputs createWbsOutputs(UnifiedWbs unifiedWbs)
        {
            TypedIndexArray<int> typedIndexArray1 = new TypedIndexArray<int>(ArrayModule.Create<int>(unifiedWbs.nodes.rawArrayUnsafe.Length, int.MaxValue));
            TypedIndexArray<int> typedIndexArray2 = new TypedIndexArray<int>(ArrayModule.Create<int>(unifiedWbs.nodes.rawArrayUnsafe.Length, int.MinValue));
            TypedIndexArray<int> typedIndexArray3 = new TypedIndexArray<int>(ArrayModule.Create<int>(unifiedWbs.nodes.rawArrayUnsafe.Length, int.MaxValue));
            TypedIndexArray<int> typedIndexArray4 = new TypedIndexArray<int>(ArrayModule.Create<int>(unifiedWbs.nodes.rawArrayUnsafe.Length, int.MinValue));
            List<CriticalInterval>[] array = new List<CriticalInterval>[unifiedWbs.nodes.rawArrayUnsafe.Length];
            for (int index = 0; index < array.Length; ++index)
                array[index] = new List<CriticalInterval>();
            return new WbsOutputs(typedIndexArray1, typedIndexArray2, typedIndexArray3, typedIndexArray4, new TypedIndexArray<List<CriticalInterval>>(array), new List<CriticalInterval>());
        }

        [CompilationArgumentCounts(new int[] {1, 1})]
        internal static FSharpValueOption<LinkedListNode<T>> tryFindNode<T>(
          [InlineIfLambda] FSharpFunc<LinkedListNode<T>, bool> f,
          LinkedList<T> list)
        {
            // Walks the list from First and stops at the first node for which f returns true. An
            // empty list, or one where no node matches, leaves node null and gives ValueNone.
            bool flag = true;
            LinkedListNode<T> node = list.First;
            while (flag && node != null)
            {
                if (f.Invoke(node))
                    flag = false;
                else
                    node = node.Next;
            }

            return node == null ? VNone<LinkedListNode<T>>() : VSome<LinkedListNode<T>>(node);
        }

        /// <summary>
        /// Wraps the progress callback, the shared per-period fraction dictionary, the reciprocal
        /// of the period count and this period's id into a function object that takes a fraction.
        /// </summary>
        internal static FSharpFunc<double, Unit> reportPeriodFraction(
          FSharpFunc<int, Unit> reportPercent,
          Dictionary<int, double> fractionCompleteByPeriod,
          double invNumPeriods,
          int periodId)
        {
            return new ReportPeriodFraction(reportPercent, fractionCompleteByPeriod, invNumPeriods, periodId);
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Size = 1, CharSet = CharSet.Auto)]
        [Struct]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public partial struct VisitState : IEquatable<VisitState>, IStructuralEquatable, IComparable<VisitState>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Case number: 0 is NotVisited, 1 is Visiting and 2 is Visited.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _tag;

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static VisitState NotVisited
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                [DebuggerNonUserCode]
                get => new VisitState(0);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNotVisited
            {
                [DebuggerNonUserCode]
                get => _tag == 0;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static VisitState Visiting
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                [DebuggerNonUserCode]
                get => new VisitState(1);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsVisiting
            {
                [DebuggerNonUserCode]
                get => _tag == 1;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static VisitState Visited
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
                [DebuggerNonUserCode]
                get => new VisitState(2);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsVisited
            {
                [DebuggerNonUserCode]
                get => _tag == 2;
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(VisitState))]
            [DebuggerNonUserCode]
            internal VisitState(int _tag)
            {
                this._tag = _tag;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [DebuggerNonUserCode]
                get => _tag;
            }

            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return
                    ExtraTopLevelOperators
                        .PrintFormatToString<FSharpFunc<VisitState, string>>(new PrintfFormat<FSharpFunc<VisitState, string>, Unit, string, string, string>("%+0.8A"))
                            .Invoke(this);
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<VisitState, string>>(new PrintfFormat<FSharpFunc<VisitState, string>, Unit, string, string,
                    VisitState>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders states by tag, so NotVisited &lt; Visiting &lt; Visited.
            /// </summary>
            public int CompareTo(VisitState obj)
            {
                int index = this._tag, _tag = obj._tag;
                return index == _tag ? 0 : index < _tag ? -1 : 1;
            }

            public int CompareTo(object obj)
            {
                return CompareTo((VisitState)obj);
            }

            /// <summary>
            /// Returns the tag difference instead of -1 or 1, for example Visited against
            /// NotVisited gives 2. Callers should test only the sign.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                VisitState visitState = (VisitState)obj;
                int index1 = this._tag, _tag = visitState._tag;
                return index1 == _tag ? 0 : index1 - _tag;
            }

            /// <summary>
            /// The tag alone is the hash, which matches equality by tag.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                return this._tag;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is VisitState visitState && Equals(visitState, comp);
            }

            public bool Equals(VisitState obj, IEqualityComparer comp)
            {
                return this._tag == obj._tag;
            }

            public bool Equals(VisitState obj)
            {
                return this._tag == obj._tag;
            }
        }
    }
}
