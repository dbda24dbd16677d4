/*
 * Immutable F# function objects that drive the revision sort-key pickers for several synthetic
 * event kinds: suspend/resume, external early start, external predecessor modified and WBS node.
 * For a key slot, one closure finds where the stored key sits in the shared
 * activityBeforeAfterFloatKeys array, and another turns a picked position back into a
 * ChangeRevisionSortKey message. A further pair reads the stored direction as a bool and turns a
 * toggled bool back into a ChangeRevisionSortKeyDirection message. Every closure reads only Item2,
 * the RevisionSortKeys, of its tuple state, and the key and label arrays they share must stay
 * index-aligned for those round trips to hold.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Da.Shared;

namespace Da
{
    public static partial class Program
    {
        /// <summary>
        /// Maps a picked index to a message that sets slot 2 of the suspend/resume kind. It derives
        /// from the two-argument optimized closure, so a caller passing both arguments reaches
        /// Invoke directly without building an intermediate function.
        /// </summary>
        internal sealed class SuspendResumeKey2Selected<TA, TB> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, Msg>
        {
            /// <summary>
            /// The state argument is ignored, so the message depends only on idx and the static key
            /// array.
            /// </summary>
            public override Msg Invoke(int idx, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> _)
            {
                // idx must be a valid position in activityBeforeAfterFloatKeys, otherwise the
                // array access throws IndexOutOfRangeException; positions come from the same array
                // the labels are aligned with.
                return Msg.NewChangeRevisionSortKey(SyntheticEventKind.SuspendResumeChangedKind, 2, activityBeforeAfterFloatKeys[idx]);
            }

            /// <summary>
            /// The closure captures nothing, so one shared instance per closed TA/TB combination is
            /// enough; a static field on a generic class exists once per type instantiation.
            /// </summary>
            internal static readonly SuspendResumeKey2Selected<TA, TB> Instance = new SuspendResumeKey2Selected<TA, TB>();
        }

        /// <summary>
        /// Tells the direction control whether slot 2 of the suspend/resume kind currently sorts
        /// ascending.
        /// </summary>
        internal sealed class SuspendResumeKey2IsAscending<TA, TB> : FSharpFunc<Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, bool>
        {
            public override bool Invoke(Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> state)
            {
                // SuspedResumeRevised2 is a (key, direction) pair; Item2 is the direction half.
                RevisionKeyDirection direction = state.Item2.SuspedResumeRevised2.Item2;
                // Uses F# structural equality, so any direction other than Ascending yields false.
                return direction.Equals(RevisionKeyDirection.Ascending, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly SuspendResumeKey2IsAscending<TA, TB> Instance = new SuspendResumeKey2IsAscending<TA, TB>();
        }

        /// <summary>
        /// Inverse of the IsAscending closure above: it turns the control's bool back into a
        /// direction message for the same kind and slot.
        /// </summary>
        internal sealed class SuspendResumeKey2DirectionSelected<TA, TB> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, Msg>
        {
            public override Msg Invoke(bool isAsc, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> _)
            {
                // true maps to Ascending and false to Descending, so a value read by IsAscending
                // and fed straight back produces the direction already stored whenever that
                // direction is Ascending or Descending.
                RevisionKeyDirection direction = isAsc ? RevisionKeyDirection.Ascending : RevisionKeyDirection.Descending;
                return Msg.NewChangeRevisionSortKeyDirection(SyntheticEventKind.SuspendResumeChangedKind, 2, direction);
            }

            internal static readonly SuspendResumeKey2DirectionSelected<TA, TB> Instance = new SuspendResumeKey2DirectionSelected<TA, TB>();
        }

        /// <summary>
        /// Supplies the display labels for the external early start picker; they are the same array
        /// the other kinds use, which keeps label positions aligned with
        /// activityBeforeAfterFloatKeys.
        /// </summary>
        internal sealed class ExternalEarlyStartKeyLabels<TA, TB> : FSharpFunc<Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, string[]>
        {
            public override string[] Invoke(Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> _)
            {
                return activityBeforeAfterFloatLabels;
            }

            internal static readonly ExternalEarlyStartKeyLabels<TA, TB> Instance = new ExternalEarlyStartKeyLabels<TA, TB>();
        }

        /// <summary>
        /// Predicate handed to Array.findIndex; it holds the current sort keys because, unlike the
        /// other closures here, it needs state while scanning the key array.
        /// </summary>
        internal sealed class ExternalEarlyStartKey1Matches : FSharpFunc<RevisionKey, bool>
        {
            /// <summary>
            /// Set once by the constructor and read on every Invoke; a new instance is built for
            /// each lookup.
            /// </summary>
            public TimelineModule.RevisionSortKeys sortKeys;

            internal ExternalEarlyStartKey1Matches(TimelineModule.RevisionSortKeys sortKeys)
            {
                this.sortKeys = sortKeys;
            }

            /// <summary>
            /// Compares one candidate key with the key stored in slot 1 of the external early start
            /// pair, using F# structural equality rather than reference identity.
            /// </summary>
            public override bool Invoke(RevisionKey key)
            {
                return key.Equals(sortKeys.ExternalEarlyStartRevised1.Item1, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Gives the picker the position of the currently stored slot 1 key within
        /// activityBeforeAfterFloatKeys.
        /// </summary>
        internal sealed class ExternalEarlyStartKey1Index<TA, TB> : FSharpFunc<Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, int>
        {
            public override int Invoke(Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> state)
            {
                // Array.findIndex returns the first matching position and throws
                // KeyNotFoundException when no element matches, so the stored key must be one of
                // the array's entries. Example: if the stored key equals
                // activityBeforeAfterFloatKeys[2], the result is 2, and selecting 2 again through
                // the Selected closure reproduces the same key.
                return ArrayModule.FindIndex<RevisionKey>(new ExternalEarlyStartKey1Matches(state.Item2), activityBeforeAfterFloatKeys);
            }

            internal static readonly ExternalEarlyStartKey1Index<TA, TB> Instance = new ExternalEarlyStartKey1Index<TA, TB>();
        }

        /// <summary>
        /// Inverse of the Index closure for slot 1 of the external early start kind: a picked
        /// position becomes a sort-key change message.
        /// </summary>
        internal sealed class ExternalEarlyStartKey1Selected<TA, TB> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, Msg>
        {
            public override Msg Invoke(int idx, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> _)
            {
                // The second message argument selects slot 1; the matching slot 2 closure below
                // passes 2 with the same kind.
                return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActivityExternalEarlyStartChangedKind, 1, activityBeforeAfterFloatKeys[idx]);
            }

            internal static readonly ExternalEarlyStartKey1Selected<TA, TB> Instance = new ExternalEarlyStartKey1Selected<TA, TB>();
        }

        /// <summary>
        /// Reads the stored direction for slot 1 of the external early start kind and reports
        /// whether it equals Ascending.
        /// </summary>
        internal sealed class ExternalEarlyStartKey1IsAscending<TA, TB> : FSharpFunc<Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, bool>
        {
            public override bool Invoke(Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> state)
            {
                RevisionKeyDirection direction = state.Item2.ExternalEarlyStartRevised1.Item2;
                return direction.Equals(RevisionKeyDirection.Ascending, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly ExternalEarlyStartKey1IsAscending<TA, TB> Instance = new ExternalEarlyStartKey1IsAscending<TA, TB>();
        }

        /// <summary>
        /// Builds the direction-change message for slot 1 of the external early start kind from the
        /// control's bool.
        /// </summary>
        internal sealed class ExternalEarlyStartKey1DirectionSelected<TA, TB> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, Msg>
        {
            public override Msg Invoke(bool isAsc, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> _)
            {
                // true gives Ascending and false gives Descending; the kind and slot are fixed, so
                // only the direction varies.
                RevisionKeyDirection direction = isAsc ? RevisionKeyDirection.Ascending : RevisionKeyDirection.Descending;
                return Msg.NewChangeRevisionSortKeyDirection(SyntheticEventKind.ActivityExternalEarlyStartChangedKind, 1, direction);
            }

            internal static readonly ExternalEarlyStartKey1DirectionSelected<TA, TB> Instance = new ExternalEarlyStartKey1DirectionSelected<TA, TB>();
        }

        /// <summary>
        /// Same matching rule as the slot 1 predicate, but against ExternalEarlyStartRevised2, so
        /// both slots can be located independently in the one key array.
        /// </summary>
        internal sealed class ExternalEarlyStartKey2Matches : FSharpFunc<RevisionKey, bool>
        {
            public TimelineModule.RevisionSortKeys sortKeys;

            internal ExternalEarlyStartKey2Matches(TimelineModule.RevisionSortKeys sortKeys)
            {
                this.sortKeys = sortKeys;
            }

            public override bool Invoke(RevisionKey key)
            {
                return key.Equals(sortKeys.ExternalEarlyStartRevised2.Item1, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Position lookup for slot 2 of the external early start kind; it shares the precondition
        /// that the stored key appears in the array.
        /// </summary>
        internal sealed class ExternalEarlyStartKey2Index<TA, TB> : FSharpFunc<Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, int>
        {
            public override int Invoke(Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> state)
            {
                // A fresh predicate is built per call so it sees the sort keys from the state
                // passed in now, not a stale copy.
                return ArrayModule.FindIndex<RevisionKey>(new ExternalEarlyStartKey2Matches(state.Item2), activityBeforeAfterFloatKeys);
            }

            internal static readonly ExternalEarlyStartKey2Index<TA, TB> Instance = new ExternalEarlyStartKey2Index<TA, TB>();
        }

        /// <summary>
        /// Turns a picked position into a slot 2 sort-key message for the external early start
        /// kind; an out-of-range idx throws.
        /// </summary>
        internal sealed class ExternalEarlyStartKey2Selected<TA, TB> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, Msg>
        {
            public override Msg Invoke(int idx, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> _)
            {
                return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActivityExternalEarlyStartChangedKind, 2, activityBeforeAfterFloatKeys[idx]);
            }

            internal static readonly ExternalEarlyStartKey2Selected<TA, TB> Instance = new ExternalEarlyStartKey2Selected<TA, TB>();
        }

        /// <summary>
        /// Slot 2 counterpart of the ascending test, reading the direction half of
        /// ExternalEarlyStartRevised2.
        /// </summary>
        internal sealed class ExternalEarlyStartKey2IsAscending<TA, TB> : FSharpFunc<Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, bool>
        {
            public override bool Invoke(Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> state)
            {
                RevisionKeyDirection direction = state.Item2.ExternalEarlyStartRevised2.Item2;
                return direction.Equals(RevisionKeyDirection.Ascending, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly ExternalEarlyStartKey2IsAscending<TA, TB> Instance = new ExternalEarlyStartKey2IsAscending<TA, TB>();
        }

        /// <summary>
        /// Slot 2 direction message for the external early start kind; true means Ascending, false
        /// means Descending.
        /// </summary>
        internal sealed class ExternalEarlyStartKey2DirectionSelected<TA, TB> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, Msg>
        {
            public override Msg Invoke(bool isAsc, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> _)
            {
                RevisionKeyDirection direction = isAsc ? RevisionKeyDirection.Ascending : RevisionKeyDirection.Descending;
                return Msg.NewChangeRevisionSortKeyDirection(SyntheticEventKind.ActivityExternalEarlyStartChangedKind, 2, direction);
            }

            internal static readonly ExternalEarlyStartKey2DirectionSelected<TA, TB> Instance = new ExternalEarlyStartKey2DirectionSelected<TA, TB>();
        }

        /// <summary>
        /// Hands the external predecessor picker the key array itself rather than labels; it is the
        /// same array the Index and Selected closures use, so positions agree.
        /// </summary>
        internal sealed class ExternalPredecessorKeys<TA, TB> : FSharpFunc<Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, RevisionKey[]>
        {
            public override RevisionKey[] Invoke(Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> _)
            {
                return activityBeforeAfterFloatKeys;
            }

            internal static readonly ExternalPredecessorKeys<TA, TB> Instance = new ExternalPredecessorKeys<TA, TB>();
        }

        /// <summary>
        /// Matches a candidate key against the slot 1 key of the external predecessor pair using F#
        /// structural equality.
        /// </summary>
        internal sealed class ExternalPredecessorKey1Matches : FSharpFunc<RevisionKey, bool>
        {
            public TimelineModule.RevisionSortKeys sortKeys;

            internal ExternalPredecessorKey1Matches(TimelineModule.RevisionSortKeys sortKeys)
            {
                this.sortKeys = sortKeys;
            }

            public override bool Invoke(RevisionKey key)
            {
                return key.Equals(sortKeys.ExternalPredModified1.Item1, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Finds the stored slot 1 external predecessor key in activityBeforeAfterFloatKeys; the
        /// first match wins if the array held duplicates.
        /// </summary>
        internal sealed class ExternalPredecessorKey1Index<TA, TB> : FSharpFunc<Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, int>
        {
            public override int Invoke(Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> state)
            {
                // Throws KeyNotFoundException rather than returning -1 when the stored key is
                // absent, so state and array must stay in step.
                return ArrayModule.FindIndex<RevisionKey>(new ExternalPredecessorKey1Matches(state.Item2), activityBeforeAfterFloatKeys);
            }

            internal static readonly ExternalPredecessorKey1Index<TA, TB> Instance = new ExternalPredecessorKey1Index<TA, TB>();
        }

        /// <summary>
        /// Maps a picked position to a slot 1 sort-key message for the external predecessor
        /// modified kind.
        /// </summary>
        internal sealed class ExternalPredecessorKey1Selected<TA, TB> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, Msg>
        {
            public override Msg Invoke(int idx, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> _)
            {
                return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActivityExternalPredecessorModifiedKind, 1, activityBeforeAfterFloatKeys[idx]);
            }

            internal static readonly ExternalPredecessorKey1Selected<TA, TB> Instance = new ExternalPredecessorKey1Selected<TA, TB>();
        }

        /// <summary>
        /// Reports whether the stored slot 1 direction for the external predecessor kind equals
        /// Ascending.
        /// </summary>
        internal sealed class ExternalPredecessorKey1IsAscending<TA, TB> : FSharpFunc<Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, bool>
        {
            public override bool Invoke(Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> state)
            {
                RevisionKeyDirection direction = state.Item2.ExternalPredModified1.Item2;
                return direction.Equals(RevisionKeyDirection.Ascending, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly ExternalPredecessorKey1IsAscending<TA, TB> Instance = new ExternalPredecessorKey1IsAscending<TA, TB>();
        }

        /// <summary>
        /// Turns the control's bool into a slot 1 direction message for the external predecessor
        /// kind.
        /// </summary>
        internal sealed class ExternalPredecessorKey1DirectionSelected<TA, TB> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, Msg>
        {
            public override Msg Invoke(bool isAsc, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> _)
            {
                RevisionKeyDirection direction = isAsc ? RevisionKeyDirection.Ascending : RevisionKeyDirection.Descending;
                return Msg.NewChangeRevisionSortKeyDirection(SyntheticEventKind.ActivityExternalPredecessorModifiedKind, 1, direction);
            }

            internal static readonly ExternalPredecessorKey1DirectionSelected<TA, TB> Instance = new ExternalPredecessorKey1DirectionSelected<TA, TB>();
        }

        /// <summary>
        /// Slot 2 predicate for the external predecessor kind; it differs from the slot 1 version
        /// only in reading ExternalPredModified2.
        /// </summary>
        internal sealed class ExternalPredecessorKey2Matches : FSharpFunc<RevisionKey, bool>
        {
            public TimelineModule.RevisionSortKeys sortKeys;

            internal ExternalPredecessorKey2Matches(TimelineModule.RevisionSortKeys sortKeys)
            {
                this.sortKeys = sortKeys;
            }

            public override bool Invoke(RevisionKey key)
            {
                return key.Equals(sortKeys.ExternalPredModified2.Item1, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Locates the stored slot 2 external predecessor key; the result feeds the picker's
        /// current selection.
        /// </summary>
        internal sealed class ExternalPredecessorKey2Index<TA, TB> : FSharpFunc<Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, int>
        {
            public override int Invoke(Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> state)
            {
                return ArrayModule.FindIndex<RevisionKey>(new ExternalPredecessorKey2Matches(state.Item2), activityBeforeAfterFloatKeys);
            }

            internal static readonly ExternalPredecessorKey2Index<TA, TB> Instance = new ExternalPredecessorKey2Index<TA, TB>();
        }

        /// <summary>
        /// Picked position to slot 2 sort-key message for the external predecessor modified kind;
        /// idx must be in range.
        /// </summary>
        internal sealed class ExternalPredecessorKey2Selected<TA, TB> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, Msg>
        {
            public override Msg Invoke(int idx, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> _)
            {
                return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActivityExternalPredecessorModifiedKind, 2, activityBeforeAfterFloatKeys[idx]);
            }

            internal static readonly ExternalPredecessorKey2Selected<TA, TB> Instance = new ExternalPredecessorKey2Selected<TA, TB>();
        }

        /// <summary>
        /// Slot 2 ascending test for the external predecessor kind, based on the direction half of
        /// ExternalPredModified2.
        /// </summary>
        internal sealed class ExternalPredecessorKey2IsAscending<TA, TB> : FSharpFunc<Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, bool>
        {
            public override bool Invoke(Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> state)
            {
                RevisionKeyDirection direction = state.Item2.ExternalPredModified2.Item2;
                return direction.Equals(RevisionKeyDirection.Ascending, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly ExternalPredecessorKey2IsAscending<TA, TB> Instance = new ExternalPredecessorKey2IsAscending<TA, TB>();
        }

        /// <summary>
        /// Slot 2 direction message for the external predecessor kind from the control's bool.
        /// </summary>
        internal sealed class ExternalPredecessorKey2DirectionSelected<TA, TB> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, Msg>
        {
            public override Msg Invoke(bool isAsc, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> _)
            {
                RevisionKeyDirection direction = isAsc ? RevisionKeyDirection.Ascending : RevisionKeyDirection.Descending;
                return Msg.NewChangeRevisionSortKeyDirection(SyntheticEventKind.ActivityExternalPredecessorModifiedKind, 2, direction);
            }

            internal static readonly ExternalPredecessorKey2DirectionSelected<TA, TB> Instance = new ExternalPredecessorKey2DirectionSelected<TA, TB>();
        }

        /// <summary>
        /// Labels for the WBS node picker, drawn from the same shared array so their indices line
        /// up with activityBeforeAfterFloatKeys.
        /// </summary>
        internal sealed class WbsNodeKeyLabels<TA, TB> : FSharpFunc<Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, string[]>
        {
            public override string[] Invoke(Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> _)
            {
                return activityBeforeAfterFloatLabels;
            }

            internal static readonly WbsNodeKeyLabels<TA, TB> Instance = new WbsNodeKeyLabels<TA, TB>();
        }

        /// <summary>
        /// Matches candidates against the slot 1 key of WbsAssignmentRevised1; it is the only WBS
        /// field these closures read for slot 1.
        /// </summary>
        internal sealed class WbsNodeKey1Matches : FSharpFunc<RevisionKey, bool>
        {
            public TimelineModule.RevisionSortKeys sortKeys;

            internal WbsNodeKey1Matches(TimelineModule.RevisionSortKeys sortKeys)
            {
                this.sortKeys = sortKeys;
            }

            public override bool Invoke(RevisionKey key)
            {
                return key.Equals(sortKeys.WbsAssignmentRevised1.Item1, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Position of the stored slot 1 WBS key in the shared key array; it throws if the key is
        /// not present.
        /// </summary>
        internal sealed class WbsNodeKey1Index<TA, TB> : FSharpFunc<Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, int>
        {
            public override int Invoke(Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> state)
            {
                return ArrayModule.FindIndex<RevisionKey>(new WbsNodeKey1Matches(state.Item2), activityBeforeAfterFloatKeys);
            }

            internal static readonly WbsNodeKey1Index<TA, TB> Instance = new WbsNodeKey1Index<TA, TB>();
        }

        /// <summary>
        /// Picked position to slot 1 sort-key message for the WBS node changed kind.
        /// </summary>
        internal sealed class WbsNodeKey1Selected<TA, TB> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, Msg>
        {
            public override Msg Invoke(int idx, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> _)
            {
                return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActivityWbsNodeChangedKind, 1, activityBeforeAfterFloatKeys[idx]);
            }

            internal static readonly WbsNodeKey1Selected<TA, TB> Instance = new WbsNodeKey1Selected<TA, TB>();
        }

        /// <summary>
        /// Reports whether the stored slot 1 WBS direction equals Ascending.
        /// </summary>
        internal sealed class WbsNodeKey1IsAscending<TA, TB> : FSharpFunc<Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, bool>
        {
            public override bool Invoke(Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> state)
            {
                RevisionKeyDirection direction = state.Item2.WbsAssignmentRevised1.Item2;
                return direction.Equals(RevisionKeyDirection.Ascending, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly WbsNodeKey1IsAscending<TA, TB> Instance = new WbsNodeKey1IsAscending<TA, TB>();
        }

        /// <summary>
        /// Turns the control's bool into a slot 1 direction message for the WBS node changed kind.
        /// </summary>
        internal sealed class WbsNodeKey1DirectionSelected<TA, TB> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, Msg>
        {
            public override Msg Invoke(bool isAsc, Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> _)
            {
                RevisionKeyDirection direction = isAsc ? RevisionKeyDirection.Ascending : RevisionKeyDirection.Descending;
                return Msg.NewChangeRevisionSortKeyDirection(SyntheticEventKind.ActivityWbsNodeChangedKind, 1, direction);
            }

            internal static readonly WbsNodeKey1DirectionSelected<TA, TB> Instance = new WbsNodeKey1DirectionSelected<TA, TB>();
        }

        /// <summary>
        /// Slot 2 predicate for the WBS kind, comparing against WbsAssignmentRevised2's key half.
        /// </summary>
        internal sealed class WbsNodeKey2Matches : FSharpFunc<RevisionKey, bool>
        {
            public TimelineModule.RevisionSortKeys sortKeys;

            internal WbsNodeKey2Matches(TimelineModule.RevisionSortKeys sortKeys)
            {
                this.sortKeys = sortKeys;
            }

            public override bool Invoke(RevisionKey key)
            {
                return key.Equals(sortKeys.WbsAssignmentRevised2.Item1, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Position of the stored slot 2 WBS key in activityBeforeAfterFloatKeys, used as the
        /// picker's current selection.
        /// </summary>
        internal sealed class WbsNodeKey2Index<TA, TB> : FSharpFunc<Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys>, int>
        {
            public override int Invoke(Tuple<Tuple<TA, TB>, TimelineModule.RevisionSortKeys> state)
            {
                // As with the other lookups, an absent key raises KeyNotFoundException from
                // Array.findIndex.
                return ArrayModule.FindIndex<RevisionKey>(new WbsNodeKey2Matches(state.Item2), activityBeforeAfterFloatKeys);
            }

            internal static readonly WbsNodeKey2Index<TA, TB> Instance = new WbsNodeKey2Index<TA, TB>();
        }
    }
}
