/*
 * Helpers for delay reporting over schedule data. They pick one path through a successor graph by
 * its index, rewrite lists of driving-path intervals around a simulation's halfStepIdx, total
 * durations over activity ranges, walk predecessor relationships back from a target activity, and
 * build label and discrepancy text. Most methods write into buffers or accumulators that the
 * caller owns: lists, hash sets, FSharpRef totals and the maxAtComplete span. Some clear these
 * first and others only add to them, so the caller decides when to reset them. describePath relies
 * on buildPath, which needs a numPaths entry for every successor it meets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da.Report {
  public static partial class Core {

    /// <summary>
    /// Structural equality for DrivingPathInfo. The optional start and finish ids are compared with
    /// the supplied comparer, then the scalar fields, and the Activities array element by element
    /// through the same comparer. The &amp;&amp; chain stops at the first field that differs.
    /// </summary>
    internal static bool drivingPathInfoEquals(Core.DrivingPathInfo @this, Core.DrivingPathInfo obj, IEqualityComparer comp, Unit unitVar) {
      FSharpValueOption<int> left = @this.StartActivityId;
      FSharpValueOption<int> right = obj.StartActivityId;
      if (left.Equals((object) right, comp)) {
        left = @this.FinishActivityId;
        right = obj.FinishActivityId;
        if (left.Equals((object) right, comp))
          return @this.Length == obj.Length && @this.Index == obj.Index && @this.IsDriving == obj.IsDriving && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Core.DrivingPathActInfo[]>(comp, @this.Activities, obj.Activities) && @this.IsFirst == obj.IsFirst && @this.IsLast == obj.IsLast;
      }
      return false;
    }

    /// <summary>
    /// Follows one path from actId by treating pathIdx as a position among all paths below each
    /// node. A node's successors split that range in list order, each taking as many slots as its
    /// numPaths count. The loop ends at a node whose successor list is empty. Every node visited
    /// needs an entry in pathsSuccs, or the dictionary lookup throws.
    /// </summary>
    internal static void buildPath(Dictionary<int, List<int>> pathsSuccs, Dictionary<int, Core.NumPaths> numPaths, int actId, int pathIdx, List<int> path) {
      while (true) {
        path.Add(actId);
        List<int> succs = pathsSuccs[actId];
        if (succs.Count == 0)
          return;
        // Example: successors [A, B] with counts 3 and 2 and pathIdx 4. A is skipped (4 >= 3),
        // leaving 1, and 1 < 2 selects B, so the walk continues at B with pathIdx 1. With pathIdx
        // 5, B is skipped as well and the exception below is thrown.
        int remaining = pathIdx;
        bool searching = true;
        int index = 0;
        while (index < succs.Count && searching) {
          Core.NumPaths succPaths = numPaths[succs[index]];
          // A successor whose NumPaths tag is 1 carries no count, so the search stops there and
          // takes it with the current remaining value.
          if (succPaths.Tag != 1) {
            int count = succPaths.Item;
            if (remaining >= count) {
              remaining -= count;
              ++index;
            } else
              searching = false;
          } else
            searching = false;
        }
        if (searching)
          throw new Exception("that pathIdx does not exist");
        actId = succs[index];
        pathIdx = remaining;
      }
    }

    /// <summary>
    /// Clears and reuses both caller-owned buffers, then returns a new array copy, so the buffers
    /// can be used again on the next call. Each tuple pairs an activity's code with its name, which
    /// is read through the inputs' name index into the network's string table.
    /// </summary>
    internal static ValueTuple<string, string>[] describePath(Types.UnifiedNetwork network, DelayCalculation.CachedScheduleInputsAndOutputs inputsAndOutputs, Dictionary<int, List<int>> pathsSuccs, Dictionary<int, Core.NumPaths> numPaths, List<int> path, List<ValueTuple<string, string>> pathStrings, int actId, int pathIdx) {
      path.Clear();
      Core.buildPath(pathsSuccs, numPaths, actId, pathIdx, path);
      pathStrings.Clear();
      foreach (int act in path)
        pathStrings.Add(new ValueTuple<string, string>(network._activityCodes.rawArrayUnsafe[act], network._strings.rawArrayUnsafe[inputsAndOutputs.inputs.activityNames.rawArrayUnsafe[act]]));
      return pathStrings.ToArray();
    }

    /// <summary>
    /// Replaces the last interval with a copy whose third field is set to halfStepIdx - 1. It then
    /// appends two single-point intervals, at halfStepIdx and at afterRevisionsIdx, both dated at
    /// the after-diff dataDate with both flags true. Example: three intervals, halfStepIdx 40 and
    /// afterRevisionsIdx 41 give [r0, r1, r2 ending at 39, 40..40, 41..41]. raw must not be empty.
    /// </summary>
    internal static Simulation.PostprocessedDrivingPathsInterval[] appendRevisionIntervals(
      Simulation.DiffSimulation simulation,
      Simulation.PostprocessedDrivingPathsInterval[] raw,
      int afterRevisionsIdx,
      Unit unitVar)
    {
      Simulation.PostprocessedDrivingPathsInterval last = raw[raw.Length - 1];
      Simulation.PostprocessedDrivingPathsInterval truncatedLast = new Simulation.PostprocessedDrivingPathsInterval(last.paths, last.firstEventIdx, FSharpValueOption<int>.NewValueSome(simulation.halfStepIdx - 1), last.start, last.finish, last.hasSpecialEvent, last.isPedantic);
      Simulation.PostprocessedDrivingPathsInterval revisionsInterval = new Simulation.PostprocessedDrivingPathsInterval(last.paths, FSharpValueOption<int>.NewValueSome(simulation.halfStepIdx), FSharpValueOption<int>.NewValueSome(simulation.halfStepIdx), simulation.diff.after.dataDate, simulation.diff.after.dataDate, true, true);
      Simulation.PostprocessedDrivingPathsInterval afterRevisionsInterval = new Simulation.PostprocessedDrivingPathsInterval(last.paths, FSharpValueOption<int>.NewValueSome(afterRevisionsIdx), FSharpValueOption<int>.NewValueSome(afterRevisionsIdx), simulation.diff.after.dataDate, simulation.diff.after.dataDate, true, true);
      int headCount = Math.Max(raw.Length - 1, 0);
      Simulation.PostprocessedDrivingPathsInterval[] head = new Simulation.PostprocessedDrivingPathsInterval[headCount];
      Array.Copy(raw, head, headCount);
      return ArrayModule.Append<Simulation.PostprocessedDrivingPathsInterval>(head, new Simulation.PostprocessedDrivingPathsInterval[]
      {
        truncatedLast,
        revisionsInterval,
        afterRevisionsInterval
      });
    }

    /// <summary>
    /// Like appendRevisionIntervals but with no separate revisions interval. The last interval's
    /// third field becomes halfStepIdx itself rather than halfStepIdx - 1, and only the
    /// afterRevisionsIdx point is appended, so the result has one more element than raw.
    /// </summary>
    internal static Simulation.PostprocessedDrivingPathsInterval[] appendAfterRevisionsInterval(
      Simulation.DiffSimulation simulation,
      Simulation.PostprocessedDrivingPathsInterval[] raw,
      int afterRevisionsIdx,
      Unit unitVar)
    {
      Simulation.PostprocessedDrivingPathsInterval last = raw[raw.Length - 1];
      Simulation.PostprocessedDrivingPathsInterval truncatedLast = new Simulation.PostprocessedDrivingPathsInterval(last.paths, last.firstEventIdx, FSharpValueOption<int>.NewValueSome(simulation.halfStepIdx), last.start, last.finish, last.hasSpecialEvent, last.isPedantic);
      Simulation.PostprocessedDrivingPathsInterval afterRevisionsInterval = new Simulation.PostprocessedDrivingPathsInterval(last.paths, FSharpValueOption<int>.NewValueSome(afterRevisionsIdx), FSharpValueOption<int>.NewValueSome(afterRevisionsIdx), simulation.diff.after.dataDate, simulation.diff.after.dataDate, true, true);
      int headCount = Math.Max(raw.Length - 1, 0);
      Simulation.PostprocessedDrivingPathsInterval[] head = new Simulation.PostprocessedDrivingPathsInterval[headCount];
      Array.Copy(raw, head, headCount);
      return ArrayModule.Append<Simulation.PostprocessedDrivingPathsInterval>(head, new Simulation.PostprocessedDrivingPathsInterval[]
      {
        truncatedLast,
        afterRevisionsInterval
      });
    }

    /// <summary>
    /// Works on the second-to-last interval and keeps the final one unchanged at the end. The
    /// second-to-last ends at halfStepIdx - 1, and a single-point interval at halfStepIdx is placed
    /// before the final one. raw needs at least two elements.
    /// </summary>
    internal static Simulation.PostprocessedDrivingPathsInterval[] splitRevisionInterval(
      Simulation.DiffSimulation simulation,
      Simulation.PostprocessedDrivingPathsInterval[] raw,
      Unit unitVar)
    {
      Simulation.PostprocessedDrivingPathsInterval secondLast = raw[raw.Length - 2];
      Simulation.PostprocessedDrivingPathsInterval truncatedSecondLast = new Simulation.PostprocessedDrivingPathsInterval(secondLast.paths, secondLast.firstEventIdx, FSharpValueOption<int>.NewValueSome(simulation.halfStepIdx - 1), secondLast.start, secondLast.finish, secondLast.hasSpecialEvent, secondLast.isPedantic);
      Simulation.PostprocessedDrivingPathsInterval revisionsInterval = new Simulation.PostprocessedDrivingPathsInterval(secondLast.paths, FSharpValueOption<int>.NewValueSome(simulation.halfStepIdx), FSharpValueOption<int>.NewValueSome(simulation.halfStepIdx), simulation.diff.after.dataDate, simulation.diff.after.dataDate, true, true);
      int headCount = Math.Max(raw.Length - 2, 0);
      Simulation.PostprocessedDrivingPathsInterval[] head = new Simulation.PostprocessedDrivingPathsInterval[headCount];
      Array.Copy(raw, head, headCount);
      return ArrayModule.Append<Simulation.PostprocessedDrivingPathsInterval>(head, new Simulation.PostprocessedDrivingPathsInterval[]
      {
        truncatedSecondLast,
        revisionsInterval,
        raw[raw.Length - 1]
      });
    }

    /// <summary>
    /// Adds ids1 to the caller's set, then removes every id found in ids2, which leaves the set
    /// difference. The set is not cleared first, so earlier contents stay unless ids2 removes them.
    /// Duplicate ids collapse to one.
    /// </summary>
    internal static void collectUniqueIds<T>(T[] ids1, T[] ids2, HashSet<T> uniqueTo1) {
      uniqueTo1.UnionWith(ids1);
      for (int index = 0; index < ids2.Length; ++index)
        uniqueTo1.Remove(ids2[index]);
    }

    /// <summary>
    /// ArrayModule.SortBy returns a new sorted array and leaves paths unchanged. Each id's sort key
    /// comes from BeforeOrderingKey over beforeOrdering.
    /// </summary>
    internal static int[] sortPathsByBeforeOrdering(UtilFs.Collections.TypedIndexArray<int> beforeOrdering, int[] paths) {
      return ArrayModule.SortBy<int, int>(new Core.BeforeOrderingKey(beforeOrdering), paths);
    }

    /// <summary>
    /// Returns the sum of remaining durations for the span, the sum of retained logic impacts for the span, and the maxAtComplete sum for the span.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1, 1, 1})]
    public static ValueTuple<long, long, long> sumSpanDurations<T>(Drarotro.Scheduling.ScheduleInputs<T> inputs, ValueTuple<int, int> range, UtilFsCandidates.TypedIndexSpan<int> maxAtCompleteBuf, UtilFsCandidates.TypedIndexSpan<bool> actInclusion) {
      // range is inclusive at both ends, and only activities whose actInclusion flag is true are
      // counted. maxAtCompleteBuf is read and then updated for each counted activity, so its
      // values carry over from one call to the next.
      int last = range.Item2;
      int first = range.Item1;
      UtilFs.Collections.TypedIndexArray<Drarotro.Scheduling.ActivityInputs> activities = inputs.activities;
      UtilFs.Collections.TypedIndexArray<Drarotro.Scheduling.Calendars.ProcessedCalendar> calendars = inputs.calendars;
      long remainingSum = 0L;
      long retainedSum = 0L;
      long maxAtCompleteSum = 0L;
      for (int actIdx = first; actIdx <= last; ++actIdx) {
        if (actInclusion.rawSpanUnsafe[actIdx]) {
          Drarotro.Scheduling.ActivityInputs act = activities.rawArrayUnsafe[actIdx];
          int prevMaxAtComplete = maxAtCompleteBuf.rawSpanUnsafe[actIdx];
          int amount;
          // The sign bit of exists_activityConstraint selects the full calculation. When that bit
          // is clear, the activity adds its stored maxAtComplete value to the sum and its buffer
          // entry stays unchanged.
          if ((act.exists_activityConstraint & int.MinValue) != 0) {
            remainingSum += act.rd;
            Drarotro.Scheduling.Calendars.ProcessedCalendar calendar = calendars.rawArrayUnsafe[act.calendarId];
            int actualWork;
            // int.MaxValue marks an actual date that is missing. Working minutes are counted up to
            // the data date: to the actual finish when there is one, otherwise to the data date
            // from the actual start, and zero when the activity has not started.
            if (act.actualFinishR < int.MaxValue)
              actualWork = calendar.GetWorkingMinutesBetween(Math.Min(inputs.dataDate, act.actualStartR), Math.Min(inputs.dataDate, act.actualFinishR));
            else if (act.actualStartR < int.MaxValue)
              actualWork = calendar.GetWorkingMinutesBetween(Math.Min(inputs.dataDate, act.actualStartR), inputs.dataDate);
            else
              actualWork = 0;
            // Example: previous value 600, actual work 200, rd 300. The buffer becomes max(500,
            // 600) = 600 and the retained amount is max(600 - 200, 300) = 400, so retainedSum and
            // maxAtCompleteSum each grow by 400 and remainingSum by 300.
            maxAtCompleteBuf.rawSpanUnsafe[actIdx] = Math.Max(actualWork + act.rd, prevMaxAtComplete);
            // A finished activity still adds its rd to remainingSum and updates the buffer, but
            // adds nothing to the retained or maxAtComplete sums.
            if (act.actualFinishR < int.MaxValue)
              amount = 0;
            else {
              int retained = Math.Max(prevMaxAtComplete - actualWork, act.rd);
              retainedSum += retained;
              amount = retained;
            }
          } else
            amount = prevMaxAtComplete;
          maxAtCompleteSum += amount;
        }
      }
      return new ValueTuple<long, long, long>(remainingSum, retainedSum, maxAtCompleteSum);
    }

    [CompilationArgumentCounts(new int[] {1, 1, 1, 1})]
    public static void traverseActsForTarget(DelayCalculation.PartitionedDataset partitioned, FSharpValueOption<int> targetActivityId, Types.ScheduleSnapshot snapshot, [InlineIfLambda] FSharpFunc<int, Unit> g) {
      // With no target, g is called once for each activity index from 0 to numActivities - 1. With
      // a target, the work is handed to the TraverseTargetPredecessors closure, which is invoked
      // once.
      if (targetActivityId.IsNone) {
        int actCount = partitioned._unified._schedule._revisionData._numActivities;
        for (int index = 0; index < actCount; ++index)
          g.Invoke(index);
      } else
        new Core.TraverseTargetPredecessors(partitioned, targetActivityId, snapshot, g).Invoke(null);
    }

    /// <summary>
    /// Both dates are minute offsets from baseDate, so a dataDate of 1440 gives baseDate plus one
    /// day. The escaped quote in "\\'yy" prints a literal apostrophe before the two-digit year. Day
    /// and month are italic and the year is regular. Month names follow the current culture.
    /// </summary>
    internal static Da.Shared.TextFragment[] periodLabel(DateTime baseDate, int idx, Customization.CustomizedDiff diff) {
      DateTime dateTime1 = baseDate.AddMinutes((double) diff.before.dataDate);
      DateTime dateTime2 = baseDate.AddMinutes((double) diff.after.dataDate);
      return new Da.Shared.TextFragment[5]
      {
        new Da.Shared.TextFragment(dateTime1.ToString("d MMM "), Da.Shared.TextFragmentEmphasis.Italic),
        new Da.Shared.TextFragment(dateTime1.ToString("\\'yy"), Da.Shared.TextFragmentEmphasis.Regular),
        new Da.Shared.TextFragment(" to ", Da.Shared.TextFragmentEmphasis.Italic),
        new Da.Shared.TextFragment(dateTime2.ToString("d MMM "), Da.Shared.TextFragmentEmphasis.Italic),
        new Da.Shared.TextFragment(dateTime2.ToString("\\'yy"), Da.Shared.TextFragmentEmphasis.Regular)
      };
    }

    internal static string discrepancyMessage(
      DelayCalculation.PartitionedDataset partitioned,
      DateTime baseDate,
      FSharpValueOption<string> targetActivityIdString,
      int idx,
      Simulation.DiffSimulation sim,
      TargetFinishStats targetFinishStats,
      int cumStart,
      int cumFinish,
      int impactUnaccountedFor,
      FSharpValueOption<int> xerCumStart,
      FSharpValueOption<int> xerCumFinish,
      bool startMatchesPrevFinish,
      bool startDatesMatch,
      bool finishDatesMatch,
      bool netAgreesWithDates,
      Unit unitVar) {
      // Each check that fails adds its own sentence or paragraph, followed by an empty line from
      // the extra AppendLine. A closing sentence is always added.
      StringBuilder stringBuilder = new StringBuilder();
      if (!startMatchesPrevFinish) {
        // This reads the previous simulation's final target finish, so it expects idx >= 1
        // whenever startMatchesPrevFinish is false.
        int prevFinish = partitioned._simulated.simulations.rawArrayUnsafe[idx - 1].finalTargetFinish;
        DateTime dateTime1 = baseDate.AddMinutes((double) prevFinish);
        DateTime dateTime2 = baseDate.AddMinutes((double) cumStart);
        stringBuilder.AppendLine($"The calculated target finish date at the end of the previous period ({dateTime1.ToString()}) does not match the calculated target finish date at the start of the current period ({dateTime2.ToString()}).").AppendLine();
      }
      if (!startDatesMatch) {
        DateTime calculated = baseDate.AddMinutes((double) cumStart);
        if (targetActivityIdString.IsNone) {
          // xerCumStart and xerCumFinish are read with .Value, so each must hold a value whenever
          // its date check fails.
          DateTime xerDate = baseDate.AddMinutes((double) xerCumStart.Value);
          stringBuilder.Append($"Calculated project finish date at period start is {calculated.ToString()}, which does not match xer date of {xerDate.ToString()}. ");
        } else {
          string str = targetActivityIdString.Value;
          DateTime xerDate = baseDate.AddMinutes((double) xerCumStart.Value);
          stringBuilder.Append($"Calculated target finish date at period start is {calculated.ToString()}, which does not match xer date for activity '{str}' of {xerDate.ToString()}. ");
        }
        stringBuilder.AppendLine("Please verify that the .xer file (" + sim.diff.before.xerProject.ContainingFile + ") has up-to-date dates (i.e. the schedule was recalculated before exporting).").AppendLine();
      }
      if (!finishDatesMatch) {
        DateTime calculated = baseDate.AddMinutes((double) cumFinish);
        if (targetActivityIdString.IsNone) {
          DateTime xerDate = baseDate.AddMinutes((double) xerCumFinish.Value);
          stringBuilder.Append($"Calculated project finish date at period finish is {calculated.ToString()}, which does not match xer date of {xerDate.ToString()}. ");
        } else {
          string str = targetActivityIdString.Value;
          DateTime xerDate = baseDate.AddMinutes((double) xerCumFinish.Value);
          stringBuilder.Append($"Calculated target finish date at period finish is {calculated.ToString()}, which does not match xer date for activity '{str}' of {xerDate.ToString()}. ");
        }
        stringBuilder.AppendLine("Please verify that the .xer file (" + sim.diff.after.xerProject.ContainingFile + ") has up-to-date dates (i.e. the schedule was recalculated before exporting).").AppendLine();
      }
      if (!netAgreesWithDates || impactUnaccountedFor > 0) {
        if (!netAgreesWithDates) {
          // Minutes are turned into days by dividing by 1440 and printed with at most one decimal
          // place. For example, 2160 minutes prints as "1.5".
          string netDays = (targetFinishStats.net / 1440d).ToString("0.#");
          string deltaDays = ((cumFinish - cumStart) / 1440d).ToString("0.#");
          stringBuilder.AppendLine($"The calculated net impact to the target finish date ({netDays} days) does not match the actual delta of that date from period start to period finish ({deltaDays} days).").AppendLine();
        } else if (impactUnaccountedFor > 0) {
          stringBuilder.AppendLine("There are " + (impactUnaccountedFor / 1440d).ToString("0.#") + " days of impact in this period that have not been assigned a cause).").AppendLine();
        }
      }
      // The closing sentence depends only on the net-impact check and the unassigned impact. A
      // failure in the date checks alone gets the softer closing.
      if (!netAgreesWithDates || impactUnaccountedFor > 0)
        stringBuilder.Append("Please contact Belrovel.");
      else
        stringBuilder.Append("Please contact Belrovel if the source of the problem is not apparent.");
      return stringBuilder.ToString();
    }

    internal static void sumTargetRemainingDuration(
      DelayCalculation.PartitionedDataset partitioned,
      FSharpValueOption<int> targetActivityId,
      Types.ScheduleSnapshot snap,
      UtilFs.Collections.TypedIndexArray<bool> actExists,
      UtilFs.Collections.TypedIndexArray<int> actRemDur,
      FSharpRef<long> totalRemDur,
      Unit unitVar) {
      // Depth-first walk over predecessor relationships from the target, which must be set because
      // .Value is read. Each predecessor is pushed at most once, since visited.Add returns false
      // for a repeat. The walk starts only if the target exists in the snapshot.
      int waypoint = targetActivityId.Value;
      HashSet<int> visited = new HashSet<int>();
      Stack<int> stack = new Stack<int>();
      if (snap.activityExists.rawArrayUnsafe[waypoint])
        stack.Push(waypoint);
      // Only relationships that exist in the snapshot are followed. Predecessors are pushed
      // whether or not they exist, and actExists decides whose remaining duration is added.
      UtilFs.Collections.TypedIndexArray<bool> included = snap.relationshipExists;
      UtilFs.Collections.TypedIndexArray<Types.RelsHandle> relsByAct = partitioned._unified._schedule._revisionData._predecessorHandles;
      Span<Types.UnifiedRel> rels = partitioned._unified._schedule._revisionData._predecessorRels.rawArrayUnsafe.AsSpan<Types.UnifiedRel>();
      while (stack.Count > 0) {
        int actIdx = stack.Pop();
        if (actExists.rawArrayUnsafe[actIdx])
          totalRemDur.contents += (long) actRemDur.rawArrayUnsafe[actIdx];
        // Each activity's handle gives an offset and count into one flat array of predecessor
        // relationships, and the slice holds that activity's predecessors.
        Types.RelsHandle relsHandle = relsByAct.rawArrayUnsafe[actIdx];
        Span<Types.UnifiedRel> actRels = rels.Slice(relsHandle.offset, relsHandle.count);
        for (int index = 0; index < actRels.Length; ++index) {
          Types.UnifiedRel unifiedRel = actRels[index];
          if (included.rawArrayUnsafe[unifiedRel.id] && visited.Add(unifiedRel.predActId))
            stack.Push(unifiedRel.predActId);
        }
      }
    }

    internal static void sumTargetProgressChanges(
      DelayCalculation.PartitionedDataset partitioned,
      FSharpValueOption<int> targetActivityId,
      Types.ScheduleSnapshot periodStartSnapshot,
      DelayCalculation.CachedScheduleInputsAndOutputs halfStepInputsOutputs,
      HashSet<int> periodStartTraversedActivities,
      FSharpRef<long> progressIncreases,
      FSharpRef<long> progressDecreases,
      Unit unitVar) {
      // Uses the same guarded depth-first walk as sumTargetRemainingDuration, but follows the
      // period-start snapshot's relationships. Every existing activity it reaches is recorded in
      // periodStartTraversedActivities.
      int waypoint = targetActivityId.Value;
      HashSet<int> visited = new HashSet<int>();
      Stack<int> stack = new Stack<int>();
      if (periodStartSnapshot.activityExists.rawArrayUnsafe[waypoint])
        stack.Push(waypoint);
      UtilFs.Collections.TypedIndexArray<bool> included = periodStartSnapshot.relationshipExists;
      UtilFs.Collections.TypedIndexArray<Types.RelsHandle> relsByAct = partitioned._unified._schedule._revisionData._predecessorHandles;
      Span<Types.UnifiedRel> rels = partitioned._unified._schedule._revisionData._predecessorRels.rawArrayUnsafe.AsSpan<Types.UnifiedRel>();
      while (stack.Count > 0) {
        int actIdx = stack.Pop();
        if (periodStartSnapshot.activityExists.rawArrayUnsafe[actIdx]) {
          periodStartTraversedActivities.Add(actIdx);
          Drarotro.Scheduling.ActivityInputs activityInputs = halfStepInputsOutputs.inputs.activities.rawArrayUnsafe[actIdx];
          // Compares the remaining duration at period start with the half-step inputs' rd. A lower
          // rd counts as a progress increase: 480 falling to 300 adds 180. A higher rd adds the
          // gap to progressDecreases instead. Both totals only accumulate.
          long startRemaining = (long) periodStartSnapshot.activityRemainingDuration.rawArrayUnsafe[actIdx];
          long rd = (long) activityInputs.rd;
          if (startRemaining < rd)
            progressIncreases.contents += rd - startRemaining;
          else if (startRemaining > rd)
            progressDecreases.contents += startRemaining - rd;
        }
        Types.RelsHandle relsHandle = relsByAct.rawArrayUnsafe[actIdx];
        Span<Types.UnifiedRel> actRels = rels.Slice(relsHandle.offset, relsHandle.count);
        for (int index = 0; index < actRels.Length; ++index) {
          Types.UnifiedRel unifiedRel = actRels[index];
          if (included.rawArrayUnsafe[unifiedRel.id] && visited.Add(unifiedRel.predActId))
            stack.Push(unifiedRel.predActId);
        }
      }
    }
  }
}
