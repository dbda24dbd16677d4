using System;
using System.Collections;
using System.Collections.Generic;
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    // TimelineModule's model, messages and update, with the column header records of the
    // revision groups, the rest of RevisionSortKeys and of the closure IsNotFilteredOut, the partitioning of a period's simulation events
    // by scheme (which Da/TimelineModule.Closures.cs's PartitionSimulationWithStats calls), the push pull summary of a node's stats, and the questions on
    // a node (its period, its event index, its batch, whether it is selectable).
    public static partial class TimelineModule
    {
        // IsNotFilteredOut (Da/TimelineModule.Closures.cs): the timeline its constructor captures
        internal sealed partial class IsNotFilteredOut
        {
            internal Timeline timeline;
        }

        /// Revisions, forward pass mode changes, irregular actuals and duration adjustments stand alone in the timeline;
        /// the other events (jumps, recoveries, intervals) are progress.
        static bool isProgressEvent(Simulation.SimulationEvent evt) => evt.detail.Tag <= 3;

        /// One partition per stand-alone event and one per run of progress events (a run also breaks at the half step).
        internal static SimulationEventPartition[] partitionSimulationCompressed(Simulation.DiffSimulation sim) =>
            partitionSimulation(sim, null);

        /// As compressed, with the progress runs cut at midnights.
        internal static SimulationEventPartition[] partitionSimulationDaily(DateTime baseDate, Simulation.DiffSimulation sim) =>
            partitionSimulation(sim, instant =>
            {
                DateTime date = baseDate.AddMinutes(instant);
                // The next midnight strictly after the instant, in minutes from baseDate. If
                // baseDate is at 06:00, instant 0 gives 1080, and an instant lying on a midnight
                // gives the following one.
                return (int)(date.Date.AddDays(1) - baseDate).TotalMinutes;
            });

        /// As compressed, with the progress runs cut at the starts of the weeks (Mondays at midnight).
        internal static SimulationEventPartition[] partitionSimulationWeekly(DateTime baseDate, Simulation.DiffSimulation sim) =>
            partitionSimulation(sim, instant =>
            {
                DateTime date = baseDate.AddMinutes(instant);
                // Days from date's weekday to Monday. For example, Wednesday gives (1 − 3 + 7) % 7
                // = 5, and Sunday gives 1.
                int daysToMonday = ((int)DayOfWeek.Monday - (int)date.DayOfWeek + 7) % 7;
                // On a Monday the cut is the next Monday, 7 days on. The boundary is therefore
                // always after the instant, and the window loop in partitionSimulation always
                // advances.
                return (int)(date.Date.AddDays(daysToMonday == 0 ? 7 : daysToMonday) - baseDate).TotalMinutes;
            });

        /// `nextBoundary` gives the first cut after an instant; none for the compressed scheme.
        static SimulationEventPartition[] partitionSimulation(Simulation.DiffSimulation sim, Func<int, int> nextBoundary)
        {
            Simulation.SimulationEvent[] events = sim.events.rawArrayUnsafe;
            var partitions = new List<SimulationEventPartition>();
            int idx = 0;
            while (idx < events.Length)
            {
                if (!isProgressEvent(events[idx]))
                {
                    // A stand-alone event is a partition of its own, with its span and idx as both
                    // first and last index.
                    partitions.Add(new SimulationEventPartition(events[idx].start, events[idx].finish, idx, idx));
                    idx++;
                    continue;
                }
                int last = idx;
                // The event at halfStepIdx never extends a run. A run therefore always ends just
                // before the half step, and that event starts the next run.
                while (last + 1 < events.Length && isProgressEvent(events[last + 1]) && last + 1 != sim.halfStepIdx)
                {
                    last++;
                }
                int runStart = events[idx].start;
                int runFinish = events[last].finish;
                // A run with no length gets a single partition. The window loop below would not
                // run for it, and its events would be lost.
                if (nextBoundary == null || runStart == runFinish)
                {
                    partitions.Add(new SimulationEventPartition(runStart, runFinish, idx, last));
                }
                else
                {
                    int windowStart = runStart;
                    while (windowStart < runFinish)
                    {
                        // Windows end at each boundary, and the last one is clamped to the run's
                        // finish. Example, daily, with baseDate at midnight: a run from 1000 to
                        // 3000 gives 1000–1440, 1440–2880 and 2880–3000, and an event from 1400 to
                        // 1500 is in the first two.
                        int windowFinish = Math.Min(nextBoundary(windowStart), runFinish);
                        bool isLastWindow = windowFinish == runFinish;
                        int firstIdx = -1;
                        int lastIdx = -1;
                        for (int evtIdx = idx; evtIdx <= last; evtIdx++)
                        {
                            Simulation.SimulationEvent evt = events[evtIdx];
                            // Events with length belong to every window they overlap, so a long
                            // event can appear in several partitions and their index ranges can
                            // overlap. An instant event goes to the window whose start it falls on
                            // or after, so one lying on a cut lands in the later window. The last
                            // window also takes instant events at the run's finish, which no later
                            // window would hold.
                            bool inWindow = evt.start < evt.finish
                                ? evt.start < windowFinish && evt.finish > windowStart
                                : evt.start >= windowStart && (evt.start < windowFinish || (isLastWindow && evt.start == windowFinish));
                            if (inWindow)
                            {
                                if (firstIdx < 0) firstIdx = evtIdx;
                                lastIdx = evtIdx;
                            }
                        }
                        // A window that holds no event adds no partition, so the partitions of a
                        // run need not cover all of it.
                        if (firstIdx >= 0)
                        {
                            partitions.Add(new SimulationEventPartition(windowStart, windowFinish, firstIdx, lastIdx));
                        }
                        windowStart = windowFinish;
                    }
                }
                // The next pass starts after the run, so every event index is visited once by this
                // loop.
                idx = last + 1;
            }
            return partitions.ToArray();
        }


        /// The push and pull of the stats in minutes, with the net change in days as the gauge's label.
        internal static PushPullSummary toFullNetworkStats(TargetFinishStats stats) =>
            new PushPullSummary(stats.TotalPush, stats.TotalPull, stats.net, (Math.Abs(stats.net) / 1440d).ToString("0.#") + "d");

        /// The period of a node: the id of the period root above it (the index of the root in the timeline's period roots).
        public static int getPeriodId(TimelineNode node)
        {
            // Climbs to the root. Every root must be a TimelinePeriod, or the cast below throws.
            while (node.parentNode.IsSome)
            {
                node = node.parentNode.Value;
            }
            return ((TimelineNodeType.TimelinePeriod)node.nodeType).Item.periodId;
        }

        /// The index, among its period's event nodes, of the event a node stands in (a child of the period root: itself;
        /// below: the event above it); for a period root, its last event.
        public static int getLastEventIdx(TimelineNode node)
        {
            // For a root this is its last child, and a root with no children gives -1.
            if (node.parentNode.IsNone)
            {
                return node.childNodes.Count - 1;
            }
            // Stops at the child of the root. For root → A (sibling index 2) → B → C, C gives 2.
            while (node.parentNode.Value.parentNode.IsSome)
            {
                node = node.parentNode.Value;
            }
            return node.siblingIndex;
        }

        /// Whether an event node's partition holds the instant (of a node pointer).
        internal static bool isPartitionEvent(int instant, TimelineNode node) => containsInstantInclusive(instant, node);

        /// Whether the list box selects a node: the groups (of revisions, of irregular actuals) only gather their children.
        public static bool isSelectable(TimelineNode node) =>
            !(node.nodeType.IsScheduleRevisionGroup || node.nodeType.IsImproperProgressActualsGroup);

        /// The synthetic batch of a schedule revised event node.
        internal static FSharpValueOption<int> tryGetSyntheticBatchId(this TimelineNode node) =>
            node.nodeType is TimelineNodeType.ScheduleRevisedEvent revised
                ? FSharpValueOption<int>.NewValueSome(revised.Item.batchId)
                : FSharpValueOption<int>.ValueNone;

        /// Whether a node type is the group of the revisions of a kind.
        internal static bool IsScheduleRevisionGroupOfKind(this TimelineNodeType nodeType, SyntheticEventKind kind) =>
            nodeType is TimelineNodeType.ScheduleRevisionGroup group && group.Item.revisionKind.Equals(kind);

        /// Two columns (short header and tool tip each) over a group of revisions that show the float before and after.
        [Serializable]
        public sealed class RevisionGroup2ColumnHeaders : IEquatable<RevisionGroup2ColumnHeaders>, IStructuralEquatable, IComparable<RevisionGroup2ColumnHeaders>, IComparable, IStructuralComparable
        {
            public string Header1 { get; }
            public string Header2 { get; }
            public string Header3 { get; }
            public string Header4 { get; }

            public RevisionGroup2ColumnHeaders(string header1, string header2, string header3, string header4)
            {
                Header1 = header1;
                Header2 = header2;
                Header3 = header3;
                Header4 = header4;
            }

            string[] headers() => new[] { Header1, Header2, Header3, Header4 };

            public bool Equals(RevisionGroup2ColumnHeaders obj) => obj is not null && string.Equals(Header1, obj.Header1) && string.Equals(Header2, obj.Header2) && string.Equals(Header3, obj.Header3) && string.Equals(Header4, obj.Header4);

            public override bool Equals(object obj) => Equals(obj as RevisionGroup2ColumnHeaders);

            /// <summary>
            /// The comparer argument is ignored, so structural equality is plain equality.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as RevisionGroup2ColumnHeaders);

            public override int GetHashCode() => HashCode.Combine(Header1, Header2, Header3, Header4);

            public int GetHashCode(IEqualityComparer comp) => GetHashCode();

            /// <summary>
            /// Ordinal, header by header, and null sorts before any instance.
            /// </summary>
            public int CompareTo(RevisionGroup2ColumnHeaders obj)
            {
                if (obj is null) return 1;
                for (int i = 0; i < 4; i++)
                {
                    int c = string.CompareOrdinal(headers()[i], obj.headers()[i]);
                    if (c != 0) return c;
                }
                return 0;
            }

            /// <summary>
            /// A value of another type makes the cast throw InvalidCastException, and the comparer
            /// argument of the overload below is ignored.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((RevisionGroup2ColumnHeaders)obj);

            public int CompareTo(object obj, IComparer comp) => CompareTo((RevisionGroup2ColumnHeaders)obj);
        }

        /// Three columns (short header and tool tip each): float before, float after and the change of a duration or lag. The comparison and hash of the rest of the fields are TimelineModule's compareGroup3Headers and hashGroup3Headers.
        [Serializable]
        public sealed class RevisionGroup3ColumnHeaders : IEquatable<RevisionGroup3ColumnHeaders>, IStructuralEquatable, IComparable<RevisionGroup3ColumnHeaders>, IComparable, IStructuralComparable
        {
            public string Header1 { get; }
            public string Header2 { get; }
            public string Header3 { get; }
            public string Header4 { get; }
            public string Header5 { get; }
            public string Header6 { get; }

            public RevisionGroup3ColumnHeaders(string header1, string header2, string header3, string header4, string header5, string header6)
            {
                Header1 = header1;
                Header2 = header2;
                Header3 = header3;
                Header4 = header4;
                Header5 = header5;
                Header6 = header6;
            }

            /// <summary>
            /// Equality compares all six headers here, while the hash and the order past Header1
            /// come from hashGroup3Headers and compareGroup3Headers. A change to the headers must
            /// reach both places, or equal values could hash differently.
            /// </summary>
            public bool Equals(RevisionGroup3ColumnHeaders obj) => obj is not null && string.Equals(Header1, obj.Header1) && string.Equals(Header2, obj.Header2) && string.Equals(Header3, obj.Header3) && string.Equals(Header4, obj.Header4) && string.Equals(Header5, obj.Header5) && string.Equals(Header6, obj.Header6);

            public override bool Equals(object obj) => Equals(obj as RevisionGroup3ColumnHeaders);

            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as RevisionGroup3ColumnHeaders);

            public override int GetHashCode() => hashGroup3Headers(this, null);

            public int GetHashCode(IEqualityComparer comp) => GetHashCode();

            public int CompareTo(RevisionGroup3ColumnHeaders obj)
            {
                if (obj is null) return 1;
                int c = string.CompareOrdinal(Header1, obj.Header1);
                return c != 0 ? c : compareGroup3Headers(this, obj, null);
            }

            public int CompareTo(object obj) => CompareTo((RevisionGroup3ColumnHeaders)obj);

            public int CompareTo(object obj, IComparer comp) => CompareTo((RevisionGroup3ColumnHeaders)obj);
        }

        /// Six columns (short header and tool tip each) over a network revision batch: activities and relationships added and removed, float before and after. The comparison, equality and hash of the rest of the fields are TimelineModule's compareGroup6Headers, equalsGroup6Headers and hashGroup6Headers.
        [Serializable]
        public sealed class RevisionGroup6ColumnHeaders : IEquatable<RevisionGroup6ColumnHeaders>, IStructuralEquatable, IComparable<RevisionGroup6ColumnHeaders>, IComparable, IStructuralComparable
        {
            public string Header1 { get; }
            public string Header2 { get; }
            public string Header3 { get; }
            public string Header4 { get; }
            public string Header5 { get; }
            public string Header6 { get; }
            public string Header7 { get; }
            public string Header8 { get; }
            public string Header9 { get; }
            public string Header10 { get; }
            public string Header11 { get; }
            public string Header12 { get; }

            public RevisionGroup6ColumnHeaders(string header1, string header2, string header3, string header4, string header5, string header6, string header7, string header8, string header9, string header10, string header11, string header12)
            {
                Header1 = header1;
                Header2 = header2;
                Header3 = header3;
                Header4 = header4;
                Header5 = header5;
                Header6 = header6;
                Header7 = header7;
                Header8 = header8;
                Header9 = header9;
                Header10 = header10;
                Header11 = header11;
                Header12 = header12;
            }

            /// <summary>
            /// Only Header1 and Header2 are compared here; equalsGroup6Headers decides the rest.
            /// Equality, hash and order must keep agreeing when a header is added.
            /// </summary>
            public bool Equals(RevisionGroup6ColumnHeaders obj) => obj is not null && string.Equals(Header1, obj.Header1) && string.Equals(Header2, obj.Header2) && equalsGroup6Headers(this, obj, null);

            public override bool Equals(object obj) => Equals(obj as RevisionGroup6ColumnHeaders);

            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as RevisionGroup6ColumnHeaders);

            public override int GetHashCode() => hashGroup6Headers(this, null);

            public int GetHashCode(IEqualityComparer comp) => GetHashCode();

            public int CompareTo(RevisionGroup6ColumnHeaders obj)
            {
                if (obj is null) return 1;
                int c = string.CompareOrdinal(Header1, obj.Header1);
                if (c != 0) return c;
                c = string.CompareOrdinal(Header2, obj.Header2);
                if (c != 0) return c;
                c = string.CompareOrdinal(Header3, obj.Header3);
                if (c < 0) return c;
                return compareGroup6Headers(this, obj, c, null);
            }

            public int CompareTo(object obj) => CompareTo((RevisionGroup6ColumnHeaders)obj);

            public int CompareTo(object obj, IComparer comp) => CompareTo((RevisionGroup6ColumnHeaders)obj);
        }

        // RevisionSortKeys: the constructor and the equality and comparison its declaration (Da/TimelineModule.Closures.cs)
        // names, field by field in declaration order.
        public sealed partial class RevisionSortKeys
        {
            public RevisionSortKeys(
            ValueTuple<RevisionKey, RevisionKeyDirection> networkRevised1,
            ValueTuple<RevisionKey, RevisionKeyDirection> networkRevised2,
            ValueTuple<RevisionKey, RevisionKeyDirection> networkRevised3,
            ValueTuple<RevisionKey, RevisionKeyDirection> calendarDefinitionRevised1,
            ValueTuple<RevisionKey, RevisionKeyDirection> calendarAssignmentRevised1,
            ValueTuple<RevisionKey, RevisionKeyDirection> calendarAssignmentRevised2,
            ValueTuple<RevisionKey, RevisionKeyDirection> activityTypeRevised1,
            ValueTuple<RevisionKey, RevisionKeyDirection> activityTypeRevised2,
            ValueTuple<RevisionKey, RevisionKeyDirection> constraintRevised1,
            ValueTuple<RevisionKey, RevisionKeyDirection> constraintRevised2,
            ValueTuple<RevisionKey, RevisionKeyDirection> actualStartRevised1,
            ValueTuple<RevisionKey, RevisionKeyDirection> actualStartRevised2,
            ValueTuple<RevisionKey, RevisionKeyDirection> actualFinishRevised1,
            ValueTuple<RevisionKey, RevisionKeyDirection> actualFinishRevised2,
            ValueTuple<RevisionKey, RevisionKeyDirection> remainingDurationRevised1,
            ValueTuple<RevisionKey, RevisionKeyDirection> remainingDurationRevised2,
            ValueTuple<RevisionKey, RevisionKeyDirection> remainingDurationRevised3,
            ValueTuple<RevisionKey, RevisionKeyDirection> suspendResumeRevised1,
            ValueTuple<RevisionKey, RevisionKeyDirection> suspendResumeRevised2,
            ValueTuple<RevisionKey, RevisionKeyDirection> externalEarlyStartRevised1,
            ValueTuple<RevisionKey, RevisionKeyDirection> externalEarlyStartRevised2,
            ValueTuple<RevisionKey, RevisionKeyDirection> externalPredModified1,
            ValueTuple<RevisionKey, RevisionKeyDirection> externalPredModified2,
            ValueTuple<RevisionKey, RevisionKeyDirection> wbsAssignmentRevised1,
            ValueTuple<RevisionKey, RevisionKeyDirection> wbsAssignmentRevised2,
            ValueTuple<RevisionKey, RevisionKeyDirection> activityRenamed1,
            ValueTuple<RevisionKey, RevisionKeyDirection> activityRenamed2,
            ValueTuple<RevisionKey, RevisionKeyDirection> lagRevised1,
            ValueTuple<RevisionKey, RevisionKeyDirection> lagRevised2,
            ValueTuple<RevisionKey, RevisionKeyDirection> lagRevised3)
            {
                this.networkRevised1 = networkRevised1;
                this.networkRevised2 = networkRevised2;
                this.networkRevised3 = networkRevised3;
                this.calendarDefinitionRevised1 = calendarDefinitionRevised1;
                this.calendarAssignmentRevised1 = calendarAssignmentRevised1;
                this.calendarAssignmentRevised2 = calendarAssignmentRevised2;
                this.activityTypeRevised1 = activityTypeRevised1;
                this.activityTypeRevised2 = activityTypeRevised2;
                this.constraintRevised1 = constraintRevised1;
                this.constraintRevised2 = constraintRevised2;
                this.actualStartRevised1 = actualStartRevised1;
                this.actualStartRevised2 = actualStartRevised2;
                this.actualFinishRevised1 = actualFinishRevised1;
                this.actualFinishRevised2 = actualFinishRevised2;
                this.remainingDurationRevised1 = remainingDurationRevised1;
                this.remainingDurationRevised2 = remainingDurationRevised2;
                this.remainingDurationRevised3 = remainingDurationRevised3;
                this.suspendResumeRevised1 = suspendResumeRevised1;
                this.suspendResumeRevised2 = suspendResumeRevised2;
                this.externalEarlyStartRevised1 = externalEarlyStartRevised1;
                this.externalEarlyStartRevised2 = externalEarlyStartRevised2;
                this.externalPredModified1 = externalPredModified1;
                this.externalPredModified2 = externalPredModified2;
                this.wbsAssignmentRevised1 = wbsAssignmentRevised1;
                this.wbsAssignmentRevised2 = wbsAssignmentRevised2;
                this.activityRenamed1 = activityRenamed1;
                this.activityRenamed2 = activityRenamed2;
                this.lagRevised1 = lagRevised1;
                this.lagRevised2 = lagRevised2;
                this.lagRevised3 = lagRevised3;
            }

            /// <summary>
            /// Fields in declaration order. Equality, hash and ordering all walk this array, so a
            /// new field must be added here as well as to the constructor, and its position sets
            /// its weight in CompareTo.
            /// </summary>
            ValueTuple<RevisionKey, RevisionKeyDirection>[] fields() => new[] { networkRevised1, networkRevised2, networkRevised3, calendarDefinitionRevised1, calendarAssignmentRevised1, calendarAssignmentRevised2, activityTypeRevised1, activityTypeRevised2, constraintRevised1, constraintRevised2, actualStartRevised1, actualStartRevised2, actualFinishRevised1, actualFinishRevised2, remainingDurationRevised1, remainingDurationRevised2, remainingDurationRevised3, suspendResumeRevised1, suspendResumeRevised2, externalEarlyStartRevised1, externalEarlyStartRevised2, externalPredModified1, externalPredModified2, wbsAssignmentRevised1, wbsAssignmentRevised2, activityRenamed1, activityRenamed2, lagRevised1, lagRevised2, lagRevised3 };

            public bool Equals(RevisionSortKeys obj)
            {
                if (obj is null) return false;
                ValueTuple<RevisionKey, RevisionKeyDirection>[] these = fields(), those = obj.fields();
                for (int i = 0; i < these.Length; i++)
                {
                    if (!these[i].Equals(those[i])) return false;
                }
                return true;
            }

            public override bool Equals(object obj) => Equals(obj as RevisionSortKeys);

            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as RevisionSortKeys);

            public override int GetHashCode()
            {
                int num = 0;
                foreach (ValueTuple<RevisionKey, RevisionKeyDirection> field in fields())
                {
                    // Folds the fields in order, so swapping two values changes the hash. In the
                    // default unchecked context the sums wrap on overflow.
                    num = -1640531527 + (field.GetHashCode() + ((num << 6) + (num >> 2)));
                }
                return num;
            }

            public int GetHashCode(IEqualityComparer comp) => GetHashCode();

            /// <summary>
            /// Lexicographic over the fields, and null sorts before any instance.
            /// </summary>
            public int CompareTo(RevisionSortKeys obj)
            {
                if (obj is null) return 1;
                ValueTuple<RevisionKey, RevisionKeyDirection>[] these = fields(), those = obj.fields();
                for (int i = 0; i < these.Length; i++)
                {
                    int c = these[i].CompareTo(those[i]);
                    if (c != 0) return c;
                }
                return 0;
            }

            public int CompareTo(object obj) => CompareTo((RevisionSortKeys)obj);

            public int CompareTo(object obj, IComparer comp) => CompareTo((RevisionSortKeys)obj);
        }

        /// The messages the program's update hands to the timeline (Da/Program.Update.cs: `Timeline.update(model, msg)`, its
        /// commands mapped back with Msg.NewTimeline). The program's Model and Msg live in the Program module, outside the
        /// build: these are the timeline's own cases of them, over the types that exist: the selection of a node (the
        /// instant, whether the list box takes the focus, the node's id, how the list box scrolls to it) and the changes of
        /// a revision group's sort keys.
        public abstract class Msg
        {
            public static class Tags
            {
                /// <summary>
                /// Each constant must match the tag its nested case passes to the base constructor.
                /// </summary>
                public const int SelectTimelineNode = 0;
                public const int ChangeRevisionSortKey = 1;
                public const int ChangeRevisionSortKeyDirection = 2;
            }

            /// <summary>
            /// Private, so only the nested cases can derive, and Tag is always one of Tags.
            /// </summary>
            Msg(int tag) { Tag = tag; }

            public int Tag { get; }

            public sealed class SelectTimelineNode : Msg
            {
                /// <summary>
                /// ValueNone clears the selection. An instant of ValueNone means the node's start
                /// instant.
                /// </summary>
                public readonly FSharpValueOption<(FSharpValueOption<int> instant, bool requestFocus, int nodeId, Controls.SuperListBoxSelectionOffsetMode mode)> item;

                public SelectTimelineNode(FSharpValueOption<(FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode)> item)
                    : base(Tags.SelectTimelineNode) { this.item = item; }
            }

            public sealed class ChangeRevisionSortKey : Msg
            {
                public readonly SyntheticEventKind kind;
                public readonly int keyNumber;
                public readonly RevisionKey key;

                public ChangeRevisionSortKey(SyntheticEventKind kind, int keyNumber, RevisionKey key)
                    : base(Tags.ChangeRevisionSortKey) { (this.kind, this.keyNumber, this.key) = (kind, keyNumber, key); }
            }

            public sealed class ChangeRevisionSortKeyDirection : Msg
            {
                public readonly SyntheticEventKind kind;
                public readonly int keyNumber;
                public readonly RevisionKeyDirection direction;

                public ChangeRevisionSortKeyDirection(SyntheticEventKind kind, int keyNumber, RevisionKeyDirection direction)
                    : base(Tags.ChangeRevisionSortKeyDirection) { (this.kind, this.keyNumber, this.direction) = (kind, keyNumber, direction); }
            }
        }

        /// The timeline's part of the program's model: the timeline, its selected node and the revision groups' sort keys.
        public sealed class Model
        {
            /// <summary>
            /// The fields are readonly, so each update builds a new Model rather than changing this
            /// one.
            /// </summary>
            public readonly Timeline timeline;
            public readonly FSharpValueOption<TimelineNodePtr> selectedNode;
            public readonly RevisionSortKeys revisionSortKeys;

            public Model(Timeline timeline, FSharpValueOption<TimelineNodePtr> selectedNode, RevisionSortKeys revisionSortKeys)
                => (this.timeline, this.selectedNode, this.revisionSortKeys) = (timeline, selectedNode, revisionSortKeys);
        }

        /// Selects a node in the timeline's list box (the pointer's instant is the message's, or else the node's start), or
        /// clears the selection; sets a revision group's sort key or its direction (updateRevisionKey,
        /// updateRevisionKeyDirection). No command follows.
        public static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> update(Model model, Msg msg)
        {
            Model updated;
            switch (msg)
            {
                // The guarded case must stay above the plain one, which is then left with only the
                // ValueNone message.
                case Msg.SelectTimelineNode select when select.item.IsSome:
                {
                    var (instant, requestFocus, nodeId, mode) = select.item.Value;
                    // The list box is selected first; the model only records the pointer.
                    model.timeline.listBox.Select(nodeId, mode, requestFocus);
                    // nodeId indexes nodesLookup directly, so it must be a node id of this
                    // timeline.
                    TimelineNode node = model.timeline.nodesLookup.rawArrayUnsafe[nodeId];
                    var ptr = new TimelineNodePtr(model.timeline, nodeId, instant.IsSome ? instant.Value : getStartInstant(node));
                    updated = new Model(model.timeline, FSharpValueOption<TimelineNodePtr>.NewValueSome(ptr), model.revisionSortKeys);
                    break;
                }
                case Msg.SelectTimelineNode:
                    // Clears without scrolling the list box.
                    model.timeline.listBox.Select(null, Controls.SuperListBoxSelectionOffsetMode.NoViewportTracking);
                    updated = new Model(model.timeline, FSharpValueOption<TimelineNodePtr>.ValueNone, model.revisionSortKeys);
                    break;
                case Msg.ChangeRevisionSortKey change:
                    // The selection is kept. Only the kind's key at keyNumber changes.
                    updated = new Model(model.timeline, model.selectedNode,
                        updateRevisionKey(change.kind, change.keyNumber, change.key, model.revisionSortKeys));
                    break;
                case Msg.ChangeRevisionSortKeyDirection change:
                    updated = new Model(model.timeline, model.selectedNode,
                        updateRevisionKeyDirection(change.kind, change.keyNumber, change.direction, model.revisionSortKeys));
                    break;
                // Any other message leaves the model as it is.
                default:
                    updated = model;
                    break;
            }
            // The timeline never issues commands, so the list is always empty.
            return Tuple.Create(updated, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
        }
    }
}
