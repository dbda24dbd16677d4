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
    internal sealed partial class bmx : FSharpFunc<TimelineNode, bool>
    {
      [DebuggerNonUserCode]
      internal bmx(Timeline timeline)
      {
        this.timeline = timeline;
      }
      public override bool Invoke(TimelineNode node)
      {
        return !this.timeline.listBox.GetIsFilteredOut(node.id);
      }
    }

    [Serializable]
    internal sealed class bmy : FSharpFunc<TimelineNode, bool>
    {
      public TimelineNodePtr current;
      public TimelineNode currentNode;
      [DebuggerNonUserCode]
      internal bmy(TimelineNodePtr current, TimelineNode currentNode)
      {
        this.current = current;
        this.currentNode = currentNode;
      }
      public override bool Invoke(TimelineNode node)
      {
        if (node.id != this.currentNode.id)
        {
          return !this.current.timeline.listBox.GetIsFilteredOut(node.id);
        }
        return false;
      }
    }

    [Serializable]
    internal sealed class bmz : FSharpFunc<TimelineNode, bool>
    {
      public TimelineNodePtr current;
      public TimelineNode currentNode;
      [DebuggerNonUserCode]
      internal bmz(TimelineNodePtr current, TimelineNode currentNode)
      {
        this.current = current;
        this.currentNode = currentNode;
      }
      public override bool Invoke(TimelineNode node)
      {
        if (node.id != this.currentNode.id)
        {
          return !this.current.timeline.listBox.GetIsFilteredOut(node.id);
        }
        return false;
      }
    }

    [Serializable]
    internal sealed class bna : FSharpFunc<TimelineNode, bool>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int instant;
      [DebuggerNonUserCode]
      internal bna(int instant)
      {
        this.instant = instant;
      }
      public override bool Invoke(TimelineNode node)
      {
        return TimelineModule.containsInstantInclusive(this.instant, node);
      }
    }

    [Serializable]
    internal sealed class bnb : OptimizedClosures.FSharpFunc<int, SimulationEventPartition, Tuple<TargetFinishStats, int>>
    {
      public Simulation.DiffSimulation sim;
      [DebuggerNonUserCode]
      internal bnb(Simulation.DiffSimulation sim)
      {
        this.sim = sim;
      }
      public override Tuple<TargetFinishStats, int> Invoke(int targetFinish, SimulationEventPartition evt)
      {
        TargetFinishStats stats = TimelineModule.compileTargetFinishStats(this.sim, targetFinish, evt);
        return new Tuple<TargetFinishStats, int>(stats, targetFinish + stats.net);
      }
    }

    [Serializable]
    internal sealed class bnc : FSharpFunc<Simulation.DiffSimulation, ValueTuple<SimulationEventPartition[], TargetFinishStats[], Simulation.DiffSimulation>>
    {
      public TimelinePartitionScheme partitionScheme;
      public DateTime baseDate;
      [DebuggerNonUserCode]
      internal bnc(TimelinePartitionScheme partitionScheme, DateTime baseDate)
      {
        this.partitionScheme = partitionScheme;
        this.baseDate = baseDate;
      }
      public override ValueTuple<SimulationEventPartition[], TargetFinishStats[], Simulation.DiffSimulation> Invoke(Simulation.DiffSimulation sim)
      {
        SimulationEventPartition[] partitions;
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
        return new ValueTuple<SimulationEventPartition[], TargetFinishStats[], Simulation.DiffSimulation>(partitions, ArrayModule.MapFold<SimulationEventPartition, int, TargetFinishStats>((FSharpFunc<int, FSharpFunc<SimulationEventPartition, Tuple<TargetFinishStats, int>>>)new TimelineModule.bnb(sim), sim.initialTargetFinish, partitions).Item1, sim);
      }
    }

    [Serializable]
    internal sealed class bnd : FSharpFunc<TimelineNode, int>
    {
      internal static readonly TimelineModule.bnd fkm = new TimelineModule.bnd();
      [DebuggerNonUserCode]
      internal bnd()
      {
      }
      public override int Invoke(TimelineNode node)
      {
        TimelineNodeType nodeType = node.nodeType;
        if (nodeType.Tag == 0)
        {
          TimelineNodeType.TimelinePeriod period = (TimelineNodeType.TimelinePeriod)(object)nodeType;
          TimelinePeriodProps props = period.item;
          int firstTotal;
          {
            TargetFinishStats stats = props.targetFinishStats;
            firstTotal = stats.progressPush + stats.syntheticPush;
            stats = props.targetFinishStats;
            int secondTotal = stats.progressPull + stats.syntheticPull;
            if (firstTotal < secondTotal)
            {
              return secondTotal;
            }
          }
          return firstTotal;
        }
        throw new Exception("impossible");
      }
    }

    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed partial class RevisionSortKeys : IEquatable<RevisionSortKeys>, IStructuralEquatable, IComparable<RevisionSortKeys>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fkn;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fko;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fkp;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fkq;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fkr;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fks;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fkt;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fku;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fkv;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fkw;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fkx;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fky;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fkz;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fla;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> flb;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> flc;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fle;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> flf;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> flg;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> flh;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fli;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> flj;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> flk;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fll;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> flm;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> fln;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> flo;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> flp;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> flq;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ValueTuple<RevisionKey, RevisionKeyDirection> flr;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> NetworkRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fkn;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> NetworkRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fko;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> NetworkRevised3
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fkp;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> CalendarDefinitionRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fkq;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> CalendarAssignmentRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fkr;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> CalendarAssignmentRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fks;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActivityTypeRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fkt;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActivityTypeRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fku;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 8)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ConstraintRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fkv;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 9)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ConstraintRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fkw;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 10)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActualStartRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fkx;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 11)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActualStartRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fky;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 12)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActualFinishRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fkz;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 13)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActualFinishRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fla;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 14)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> RemainingDurationRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.flb;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 15)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> RemainingDurationRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.flc;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 16)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> RemainingDurationRevised3
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fle;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 17)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> SuspedResumeRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.flf;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 18)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> SuspedResumeRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.flg;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 19)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ExternalEarlyStartRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.flh;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 20)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ExternalEarlyStartRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fli;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 21)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ExternalPredModified1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.flj;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 22)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ExternalPredModified2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.flk;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 23)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> WbsAssignmentRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fll;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 24)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> WbsAssignmentRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.flm;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 25)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActivityRenamed1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.fln;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 26)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> ActivityRenamed2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.flo;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 27)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> LagRevised1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.flp;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 28)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> LagRevised2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.flq;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 29)]
      public ValueTuple<RevisionKey, RevisionKeyDirection> LagRevised3
      {
        [DebuggerNonUserCode]
        get
        {
          return this.flr;
        }
      }
    }
  }
}
