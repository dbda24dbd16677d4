// Program: what its bindings, init, subscriptions and run call: the external message dispatch, the start-up task,
// the revision node selection's closures and the pane state's deserialization.
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Step = FSharp.Control.Tasks.TaskBuilder.Step<Da.Program.Msg>;

namespace Da
{
  public static partial class Program
  {
    /// dispatchExternalMsg's action on the WPF dispatcher: raises externalMsgDispatched with the message (InitialEffect
    /// subscribed the Elmish dispatch to it).
    [Serializable]
    internal sealed class TriggerExternalMsgDispatched
    {
      public Msg msg;

      internal TriggerExternalMsgDispatched(Msg msg) => this.msg = msg;

      /// <summary>
      /// Event.Trigger runs the subscribed handlers synchronously, so the Elmish dispatch receives
      /// the message on the thread that calls Invoke.
      /// </summary>
      internal void Invoke() => externalMsgDispatched.Trigger(msg);
    }

    /// runStartupTask's body: the start-up task asks whether a newer version is out (checkForUpdate, Da.Cs/Program.Effects.cs).
    [Serializable]
    internal sealed class ew : FSharpFunc<Unit, Step>
    {
      /// <summary>
      /// The closure captures nothing, so this one shared instance serves every run.
      /// </summary>
      internal static readonly ew Instance = new ew();

      /// <summary>
      /// ReturnFrom passes the task through, so the Msg that checkForUpdate yields becomes the
      /// start-up task's own result.
      /// </summary>
      public override Step Invoke(Unit unitVar) => Step.NewReturnFrom(checkForUpdate());
    }

    /// loadApp's steps: run the start-up task (startStartupTask) and await it as an F# async (awaitStartupTask).
    internal static System.Threading.Tasks.Task<Msg> startStartupTask(Unit x) => runStartupTask(x);

    /// <summary>
    /// A faulted start-up task rethrows its exception when this async runs, and a cancelled one
    /// raises cancellation.
    /// </summary>
    internal static FSharpAsync<Msg> awaitStartupTask(System.Threading.Tasks.Task<Msg> startupTask) => FSharpAsync.AwaitTask(startupTask);

    /// selectRevisionNode: the pointer to a node of the next dataset's timeline at the data date.
    [Serializable]
    internal sealed class MakeTimelineNodePtr : FSharpFunc<TimelineNode, TimelineNodePtr>
    {
      public DelayCalculation.PartitionedDataset nextPartitionedDataset;
      public int dataDate;

      internal MakeTimelineNodePtr(DelayCalculation.PartitionedDataset nextPartitionedDataset, int dataDate)
      {
        this.nextPartitionedDataset = nextPartitionedDataset;
        this.dataDate = dataDate;
      }

      /// <summary>
      /// The pointer always names the next dataset's timeline, never the node's own, so node.id
      /// must be a node of that timeline. The captured dataDate goes in unchanged.
      /// </summary>
      public override TimelineNodePtr Invoke(TimelineNode node) => new TimelineNodePtr(nextPartitionedDataset._timeline, node.id, dataDate);
    }

    /// selectRevisionNode: the revision group of the given kind under a schedule-revised node.
    [Serializable]
    internal sealed class GetRevisionGroupNodeOfKind : FSharpFunc<TimelineNode, FSharpValueOption<TimelineNode>>
    {
      public SyntheticEventKind revisionKind;

      internal GetRevisionGroupNodeOfKind(SyntheticEventKind revisionKind) => this.revisionKind = revisionKind;

      public override FSharpValueOption<TimelineNode> Invoke(TimelineNode node) => TimelineModule.getScheduleRevisionGroupNodeOfKind(revisionKind, node);
    }

    /// findNodeAfterPeriod: whether a node's type satisfies the predicate.
    [Serializable]
    internal sealed class NodeTypeSatisfies : FSharpFunc<TimelineNode, bool>
    {
      public FSharpFunc<TimelineNodeType, bool> pred;

      internal NodeTypeSatisfies(FSharpFunc<TimelineNodeType, bool> pred) => this.pred = pred;

      /// <summary>
      /// Only the node's type reaches the predicate; a predicate on other node fields has to be
      /// written against TimelineNode instead.
      /// </summary>
      public override bool Invoke(TimelineNode node) => pred.Invoke(node.nodeType);
    }
  }

  public static partial class Serialization
  {
    public static partial class ScreenPaneState
    {
      /// The pane state as `serialize` writes it ("<length or default> <collapsed|expanded>"), ValueNone if it does not parse.
      public static FSharpValueOption<Da.Shared.ScreenPaneState> deserialize(string str)
      {
        // The first space splits the length from the state, so "250 expanded" gives spaceIdx 3.
        // str must not be null, because IndexOf is called on it directly.
        int spaceIdx = str.IndexOf(' ');
        // A string with no space is ValueNone without any parsing.
        return spaceIdx < 0 ? FSharpValueOption<Da.Shared.ScreenPaneState>.ValueNone : parseLengthAndState(str, spaceIdx, null);
      }
    }
  }
}
