/*
 * Provides the function objects that the timeline module passes to collection functions, each
 * carrying the values it needs as fields. Three predicates test timeline nodes against the filter
 * state held by a timeline's list box, and one tests a node against a captured instant. A
 * partitioning function splits a simulation by the chosen scheme, then runs a map-fold step over
 * the partitions to pair each one with target-finish statistics. A selector reads the larger push
 * or pull total from a period node. A record type holds thirty read-only pairs of revision key and
 * direction.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Da.Shared;

namespace Da
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class TimelineModule
  {
    internal sealed partial class IsNotFilteredOut : FSharpFunc<TimelineNode, bool>
    {
      /// <summary>
      /// Keeps the timeline so that each call reads the list box's filter state as it is at call
      /// time, not as it was when this object was built.
      /// </summary>
      [DebuggerNonUserCode]
      internal IsNotFilteredOut(Timeline timeline)
      {
        this.timeline = timeline;
      }
      /// <summary>
      /// Returns true when the list box does not mark this node's id as filtered out, so passing
      /// this to a filter or search keeps only visible nodes.
      /// </summary>
      public override bool Invoke(TimelineNode node)
      {
        return !this.timeline.listBox.GetIsFilteredOut(node.id);
      }
    }

    /// <summary>
    /// Matches any node whose id differs from the captured node's id and which the list box does
    /// not filter out. A search with this predicate can never return the node it started from.
    /// </summary>
    [Serializable]
    internal sealed class IsUnfilteredPrevCandidate : FSharpFunc<TimelineNode, bool>
    {
      /// <summary>
      /// The filter state is read through this pointer's timeline, so it must refer to a timeline
      /// with a list box.
      /// </summary>
      public TimelineNodePtr current;
      /// <summary>
      /// Only this node's id is used; it is the node to skip.
      /// </summary>
      public TimelineNode currentNode;
      [DebuggerNonUserCode]
      internal IsUnfilteredPrevCandidate(TimelineNodePtr current, TimelineNode currentNode)
      {
        this.current = current;
        this.currentNode = currentNode;
      }
      public override bool Invoke(TimelineNode node)
      {
        // The comparison uses id, not reference, so another node object that carries the same id
        // is skipped too.
        if (node.id != this.currentNode.id)
        {
          return !this.current.timeline.listBox.GetIsFilteredOut(node.id);
        }
        return false;
      }
    }

    /// <summary>
    /// Applies the same test as the previous-candidate predicate: a node passes only when its id
    /// differs from the captured node's id and the list box does not filter it out.
    /// </summary>
    [Serializable]
    internal sealed class IsUnfilteredNextCandidate : FSharpFunc<TimelineNode, bool>
    {
      public TimelineNodePtr current;
      public TimelineNode currentNode;
      [DebuggerNonUserCode]
      internal IsUnfilteredNextCandidate(TimelineNodePtr current, TimelineNode currentNode)
      {
        this.current = current;
        this.currentNode = currentNode;
      }
      public override bool Invoke(TimelineNode node)
      {
        // Rejecting the captured node's id first means the list box is never asked about that
        // node.
        if (node.id != this.currentNode.id)
        {
          return !this.current.timeline.listBox.GetIsFilteredOut(node.id);
        }
        return false;
      }
    }

    /// <summary>
    /// Captures one instant and, for each node, returns the result of containsInstantInclusive with
    /// the instant first and the node second.
    /// </summary>
    [Serializable]
    internal sealed class NodeContainsInstant : FSharpFunc<TimelineNode, bool>
    {
      /// <summary>
      /// The instant is fixed at construction, so one object tests every node against the same
      /// point.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int instant;
      [DebuggerNonUserCode]
      internal NodeContainsInstant(int instant)
      {
        this.instant = instant;
      }
      public override bool Invoke(TimelineNode node)
      {
        return TimelineModule.containsInstantInclusive(this.instant, node);
      }
    }

    /// <summary>
    /// A map-fold step whose state is the running target finish. For each partition it builds
    /// statistics from the current state, then moves the state forward by their net change. For
    /// example, a state of 100 and a partition whose stats report net 5 give the pair (stats, 105),
    /// and the next partition starts from 105.
    /// </summary>
    [Serializable]
    internal sealed class AccumulateTargetFinishStats : OptimizedClosures.FSharpFunc<int, SimulationEventPartition, Tuple<TargetFinishStats, int>>
    {
      /// <summary>
      /// The same simulation is passed to every compileTargetFinishStats call in one fold.
      /// </summary>
      public Simulation.DiffSimulation sim;
      [DebuggerNonUserCode]
      internal AccumulateTargetFinishStats(Simulation.DiffSimulation sim)
      {
        this.sim = sim;
      }
      public override Tuple<TargetFinishStats, int> Invoke(int targetFinish, SimulationEventPartition evt)
      {
        // The statistics are computed against the target finish as it stands before this
        // partition's net change is added.
        TargetFinishStats stats = TimelineModule.compileTargetFinishStats(this.sim, targetFinish, evt);
        // The first item becomes this partition's output element, and the second becomes the state
        // for the next partition.
        return new Tuple<TargetFinishStats, int>(stats, targetFinish + stats.net);
      }
    }

    /// <summary>
    /// Turns one simulation into three values: its partitions, an index-aligned array of
    /// target-finish statistics, and the simulation itself. The partitioning step must run first,
    /// because the statistics fold walks the partitions it produces in order.
    /// </summary>
    [Serializable]
    internal sealed class PartitionSimulationWithStats : FSharpFunc<Simulation.DiffSimulation, ValueTuple<SimulationEventPartition[], TargetFinishStats[], Simulation.DiffSimulation>>
    {
      /// <summary>
      /// Selects the partitioning function by integer value: 0 is compressed, 1 is daily, 2 is
      /// weekly.
      /// </summary>
      public TimelinePartitionScheme partitionScheme;
      /// <summary>
      /// Used only by the daily and weekly partitioning; compressed partitioning ignores it.
      /// </summary>
      public DateTime baseDate;
      [DebuggerNonUserCode]
      internal PartitionSimulationWithStats(TimelinePartitionScheme partitionScheme, DateTime baseDate)
      {
        this.partitionScheme = partitionScheme;
        this.baseDate = baseDate;
      }
      public override ValueTuple<SimulationEventPartition[], TargetFinishStats[], Simulation.DiffSimulation> Invoke(Simulation.DiffSimulation sim)
      {
        SimulationEventPartition[] partitions;
        // The switch uses the scheme's integer value. Value 0 and any value outside 0 to 2 both
        // fall to the compressed branch, so an unexpected scheme never throws here.
        switch ((int)this.partitionScheme)
        {
          case 0:
          default:
            {
              partitions = TimelineModule.partitionSimulationCompressed(sim);
              break;
            }
          case 1:
            {
              partitions = TimelineModule.partitionSimulationDaily(this.baseDate, sim);
              break;
            }
          case 2:
            {
              partitions = TimelineModule.partitionSimulationWeekly(this.baseDate, sim);
              break;
            }
        }
        // MapFold starts from sim.initialTargetFinish and visits the partitions in order. Item1
        // holds one statistics entry per partition, at the same index as its partition, and the
        // final accumulated target finish in Item2 is discarded. With no partitions, the
        // statistics array is empty.
        return new ValueTuple<SimulationEventPartition[], TargetFinishStats[], Simulation.DiffSimulation>(partitions, ArrayModule.MapFold<SimulationEventPartition, int, TargetFinishStats>((FSharpFunc<int, FSharpFunc<SimulationEventPartition, Tuple<TargetFinishStats, int>>>)new TimelineModule.AccumulateTargetFinishStats(sim), sim.initialTargetFinish, partitions).Item1, sim);
      }
    }

    /// <summary>
    /// Maps a period node to the larger of its two totals: progress plus synthetic push, and
    /// progress plus synthetic pull. For example, push 3 + 2 = 5 and pull 4 + 4 = 8 give 8. When
    /// the totals are equal, the push total is returned, which has the same value.
    /// </summary>
    [Serializable]
    internal sealed class GetPeriodPushPullSize : FSharpFunc<TimelineNode, int>
    {
      /// <summary>
      /// The selector holds no state, so one shared instance serves every caller.
      /// </summary>
      internal static readonly TimelineModule.GetPeriodPushPullSize Instance = new TimelineModule.GetPeriodPushPullSize();
      [DebuggerNonUserCode]
      internal GetPeriodPushPullSize()
      {
      }
      public override int Invoke(TimelineNode node)
      {
        TimelineNodeType nodeType = node.nodeType;
        // Tag 0 is the TimelinePeriod case. That case is the only one that carries
        // targetFinishStats, so the cast below relies on this check.
        if (nodeType.Tag == 0)
        {
          TimelineNodeType.TimelinePeriod period = (TimelineNodeType.TimelinePeriod)(object)nodeType;
          TimelinePeriodProps props = period.item;
          int firstTotal;
          {
            TargetFinishStats stats = props.targetFinishStats;
            firstTotal = stats.progressPush + stats.syntheticPush;
            stats = props.targetFinishStats;
            // The pull total is computed from a fresh read of targetFinishStats and compared
            // against the push total computed just above.
            int secondTotal = stats.progressPull + stats.syntheticPull;
            if (firstTotal < secondTotal)
            {
              return secondTotal;
            }
          }
          return firstTotal;
        }
        // Any node type other than a period reaches this throw, so callers must pass only period
        // nodes, for example after filtering by type.
        throw new Exception("impossible");
      }
    }

    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed partial class RevisionSortKeys : IEquatable<RevisionSortKeys>, IStructuralEquatable, IComparable<RevisionSortKeys>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Each of the thirty fields pairs a RevisionKey with a RevisionKeyDirection. The type
      /// declares structural equality and comparison interfaces, so instances can be compared and
      /// used as sort keys. Fields are set only from inside the assembly, and outside code reads
      /// them through the getters below.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> networkRevised1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> networkRevised2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> networkRevised3;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> calendarDefinitionRevised1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> calendarAssignmentRevised1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> calendarAssignmentRevised2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> activityTypeRevised1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> activityTypeRevised2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> constraintRevised1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> constraintRevised2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> actualStartRevised1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> actualStartRevised2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> actualFinishRevised1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> actualFinishRevised2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> remainingDurationRevised1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> remainingDurationRevised2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> remainingDurationRevised3;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> suspendResumeRevised1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> suspendResumeRevised2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> externalEarlyStartRevised1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> externalEarlyStartRevised2;

      /// <summary>
      /// The two externalPredModified entries are stored apart from the externalEarlyStart pair
      /// before them. Each field keeps its own index in the mapping attributes on its property.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> externalPredModified1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> externalPredModified2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> wbsAssignmentRevised1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> wbsAssignmentRevised2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> activityRenamed1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> activityRenamed2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> lagRevised1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> lagRevised2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> lagRevised3;

      /// <summary>
      /// The number in each CompilationMapping attribute gives the field's position in the record,
      /// running from 0 for this property to 29 for LagRevised3. Any code that relies on field
      /// order follows these indices.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> NetworkRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.networkRevised1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> NetworkRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.networkRevised2;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> NetworkRevised3
      {
        [DebuggerNonUserCode]
        get
        {
          return this.networkRevised3;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> CalendarDefinitionRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.calendarDefinitionRevised1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> CalendarAssignmentRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.calendarAssignmentRevised1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> CalendarAssignmentRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.calendarAssignmentRevised2;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActivityTypeRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.activityTypeRevised1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActivityTypeRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.activityTypeRevised2;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 8)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ConstraintRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.constraintRevised1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 9)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ConstraintRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.constraintRevised2;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 10)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActualStartRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.actualStartRevised1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 11)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActualStartRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.actualStartRevised2;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 12)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActualFinishRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.actualFinishRevised1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 13)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActualFinishRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.actualFinishRevised2;
        }
      }

      /// <summary>
      /// The remaining-duration group has three entries, at indices 14 to 16, like the network and
      /// lag groups. Most other groups have two entries, and the calendar definition group has one.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 14)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> RemainingDurationRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.remainingDurationRevised1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 15)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> RemainingDurationRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.remainingDurationRevised2;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 16)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> RemainingDurationRevised3
      {
        [DebuggerNonUserCode]
        get
        {
          return this.remainingDurationRevised3;
        }
      }

      /// <summary>
      /// The property name is spelled SuspedResumeRevised1, while its backing field is
      /// suspendResumeRevised1. Code outside the type must use the property spelling.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 17)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> SuspedResumeRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.suspendResumeRevised1;
        }
      }

      /// <summary>
      /// The second suspend/resume entry uses the same property spelling and reads
      /// suspendResumeRevised2 at index 18.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 18)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> SuspedResumeRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.suspendResumeRevised2;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 19)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ExternalEarlyStartRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.externalEarlyStartRevised1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 20)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ExternalEarlyStartRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.externalEarlyStartRevised2;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 21)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ExternalPredModified1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.externalPredModified1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 22)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ExternalPredModified2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.externalPredModified2;
        }
      }

      /// <summary>
      /// The WBS assignment pair sits at indices 23 and 24, directly after the external predecessor
      /// entries.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 23)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> WbsAssignmentRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.wbsAssignmentRevised1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 24)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> WbsAssignmentRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.wbsAssignmentRevised2;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 25)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActivityRenamed1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.activityRenamed1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 26)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActivityRenamed2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.activityRenamed2;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 27)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> LagRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.lagRevised1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 28)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> LagRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.lagRevised2;
        }
      }

      /// <summary>
      /// LagRevised3 is the last entry, at index 29. Adding a field after it means giving it index
      /// 30 so the existing positions stay unchanged.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 29)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> LagRevised3
      {
        [DebuggerNonUserCode]
        get
        {
          return this.lagRevised3;
        }
      }
    }
  }
}
