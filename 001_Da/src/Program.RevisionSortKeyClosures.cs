/*
 * Supplies small F# function values that link revision-sort-key controls and Gantt timeline
 * readouts to the Program model and its messages. For the WBS-node slot 2, activity-name slots 1
 * and 2 and lag slots 1 to 3, each function takes a tuple whose second part is
 * TimelineModule.RevisionSortKeys. Index functions find the position of a slot's current
 * RevisionKey in a shared key array. SelectIndex functions turn a chosen position back into a
 * ChangeRevisionSortKey message. IsAscending functions read a slot's direction, and SetAscending
 * functions turn a bool into a ChangeRevisionSortKeyDirection message. The remaining functions
 * read dates, a push/pull scale and the partition scheme list from a Gantt dataset model, and only
 * the Matches predicates carry per-call state.
 */
using System;
using Da.Shared;
using Microsoft.FSharp.Core;
using static Da.Program;

namespace Da {
  public static partial class Program {
    /// <summary>
    /// A two-argument F# function (an index, then the keys tuple) that ignores the tuple. It builds
    /// a ChangeRevisionSortKey message for ActivityWbsNodeChangedKind at slot 2, taking the key at
    /// that index in activityBeforeAfterFloatKeys.
    /// </summary>
    internal sealed class WbsNodeKey2SelectIndex<T1, T2> : OptimizedClosures.FSharpFunc<int, System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Program.Msg> {
      internal WbsNodeKey2SelectIndex() {
      }
      public override Program.Msg Invoke(int idx, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> _arg110) {
        // This is plain C# array access, so an index below zero, or at or past the array length,
        // throws IndexOutOfRangeException instead of producing a message. For example, with a
        // three-element key array, idx 2 picks the last key and idx 3 throws.
        return Program.Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActivityWbsNodeChangedKind, 2, Da.Program.activityBeforeAfterFloatKeys[idx]);
      }

      /// <summary>
      /// There is one shared instance per pair of type arguments, because a static field of a
      /// generic class exists separately for each closed type. The constructor does no setup, so
      /// every instance behaves alike.
      /// </summary>
      internal static readonly WbsNodeKey2SelectIndex<T1, T2> Instance = new WbsNodeKey2SelectIndex<T1, T2>();
    }

    /// <summary>
    /// Reports whether the WBS-assignment revision slot 2 currently sorts ascending. It pairs with
    /// WbsNodeKey2SetAscending, which writes the same slot back through a message.
    /// </summary>
    internal sealed class WbsNodeKey2IsAscending<T1, T2> : FSharpFunc<System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, bool> {
      internal WbsNodeKey2IsAscending() {
      }
      public override bool Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
        Tuple<T1, T2> item1 = tupledArg.Item1;
        TimelineModule.RevisionSortKeys item2 = tupledArg.Item2;
        RevisionKeyDirection item3;
        {
          // WbsAssignmentRevised2 is a key-and-direction pair, and only the direction half (Item2)
          // is read here.
          var tuple = item2.WbsAssignmentRevised2;
          item3 = tuple.Item2;
        }
        RevisionKeyDirection item4 = RevisionKeyDirection.Ascending;
        // F# generic equality is used, so the result is true only when the direction equals
        // Ascending, and false for Descending or any other value.
        return item3.Equals(item4, LanguagePrimitives.GenericEqualityComparer);
      }

      internal static readonly WbsNodeKey2IsAscending<T1, T2> Instance = new WbsNodeKey2IsAscending<T1, T2>();
    }

    /// <summary>
    /// Maps a bool to a direction and wraps it with the same event kind and slot 2 that
    /// WbsNodeKey2SelectIndex sends. Feeding it the result of WbsNodeKey2IsAscending therefore
    /// reproduces an Ascending or Descending setting unchanged. The tuple argument is not read.
    /// </summary>
    internal sealed class WbsNodeKey2SetAscending<T1, T2> : OptimizedClosures.FSharpFunc<bool, System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Program.Msg> {
      internal WbsNodeKey2SetAscending() {
      }
      public override Program.Msg Invoke(bool isAsc, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> _arg112) {
        SyntheticEventKind item1 = SyntheticEventKind.ActivityWbsNodeChangedKind;
        int item2 = 2;
        RevisionKeyDirection direction;
        // True gives Ascending and false gives Descending. These are the only two directions this
        // function can produce.
        if (isAsc) {
          direction = RevisionKeyDirection.Ascending;
        }
        else {
          direction = RevisionKeyDirection.Descending;
        }
        return Program.Msg.NewChangeRevisionSortKeyDirection(item1, item2, direction);
      }

      internal static readonly WbsNodeKey2SetAscending<T1, T2> Instance = new WbsNodeKey2SetAscending<T1, T2>();
    }

    /// <summary>
    /// Ignores its argument and returns the activityBeforeAfterFloatLabels array itself, not a
    /// copy. Changing an element through the result changes it for every caller.
    /// </summary>
    internal sealed class FloatKeyLabels<T1, T2> : FSharpFunc<System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, string[]> {
      internal FloatKeyLabels() {
      }
      public override string[] Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> _arg113) {
        return Da.Program.activityBeforeAfterFloatLabels;
      }

      internal static readonly FloatKeyLabels<T1, T2> Instance = new FloatKeyLabels<T1, T2>();
    }

    /// <summary>
    /// Predicate over RevisionKey that holds one RevisionSortKeys value. The Index function builds
    /// a new one for each lookup, so unlike the other classes it has no shared Instance.
    /// </summary>
    internal sealed class MatchesNameKey1 : FSharpFunc<RevisionKey, bool> {
      /// <summary>
      /// Set once by the constructor and read on every call to the predicate.
      /// </summary>
      public TimelineModule.RevisionSortKeys r;

      internal MatchesNameKey1(TimelineModule.RevisionSortKeys r) {
        this.r = r;
      }

      public override bool Invoke(RevisionKey key) {
        RevisionKey selected;
        {
          var tuple = r.ActivityRenamed1;
          selected = tuple.Item1;
        }
        // True when the candidate equals the key half (Item1) of ActivityRenamed1, using F#
        // structural equality.
        return key.Equals(selected, LanguagePrimitives.GenericEqualityComparer);
      }
    }

    /// <summary>
    /// Finds where name slot 1's key sits in activityBeforeAfterFloatKeys, the same array
    /// NameKey1SelectIndex indexes, so the two map a key to a position and back again.
    /// </summary>
    internal sealed class NameKey1Index<T1, T2> : FSharpFunc<System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, int> {
      internal NameKey1Index() {
      }
      public override int Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
        Tuple<T1, T2> item1 = tupledArg.Item1;
        TimelineModule.RevisionSortKeys item2 = tupledArg.Item2;
        // Array.findIndex returns the first match, so a key listed twice resolves to its lower
        // position. It raises KeyNotFoundException when no element matches the slot's key. For
        // example, if ActivityRenamed1 holds the key at position 1, the result is 1, and
        // NameKey1SelectIndex given 1 sends that same key.
        return global::Microsoft.FSharp.Collections.ArrayModule.FindIndex<RevisionKey>(new MatchesNameKey1(item2), Da.Program.activityBeforeAfterFloatKeys);
      }

      internal static readonly NameKey1Index<T1, T2> Instance = new NameKey1Index<T1, T2>();
    }

    /// <summary>
    /// Same pattern as WbsNodeKey2SelectIndex, but tagged ActivityNameChangedKind with slot 1. An
    /// out-of-range index throws on the array access.
    /// </summary>
    internal sealed class NameKey1SelectIndex<T1, T2> : OptimizedClosures.FSharpFunc<int, System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Program.Msg> {
      internal NameKey1SelectIndex() {
      }
      public override Program.Msg Invoke(int idx, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> _arg115) {
        // The slot number 1 here must agree with the 1 sent by NameKey1SetAscending, so that the
        // key and the direction messages address the same name slot.
        return Program.Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActivityNameChangedKind, 1, Da.Program.activityBeforeAfterFloatKeys[idx]);
      }

      internal static readonly NameKey1SelectIndex<T1, T2> Instance = new NameKey1SelectIndex<T1, T2>();
    }

    /// <summary>
    /// Reads the direction half of ActivityRenamed1 and returns true only for Ascending.
    /// </summary>
    internal sealed class NameKey1IsAscending<T1, T2> : FSharpFunc<System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, bool> {
      internal NameKey1IsAscending() {
      }
      public override bool Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
        Tuple<T1, T2> item1 = tupledArg.Item1;
        TimelineModule.RevisionSortKeys item2 = tupledArg.Item2;
        RevisionKeyDirection item3;
        {
          var tuple = item2.ActivityRenamed1;
          item3 = tuple.Item2;
        }
        RevisionKeyDirection item4 = RevisionKeyDirection.Ascending;
        return item3.Equals(item4, LanguagePrimitives.GenericEqualityComparer);
      }

      internal static readonly NameKey1IsAscending<T1, T2> Instance = new NameKey1IsAscending<T1, T2>();
    }

    /// <summary>
    /// Builds a ChangeRevisionSortKeyDirection message for name slot 1. True maps to Ascending and
    /// false to Descending, and the tuple is ignored.
    /// </summary>
    internal sealed class NameKey1SetAscending<T1, T2> : OptimizedClosures.FSharpFunc<bool, System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Program.Msg> {
      internal NameKey1SetAscending() {
      }
      public override Program.Msg Invoke(bool isAsc, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> _arg117) {
        SyntheticEventKind item1 = SyntheticEventKind.ActivityNameChangedKind;
        int item2 = 1;
        RevisionKeyDirection direction;
        if (isAsc) {
          direction = RevisionKeyDirection.Ascending;
        }
        else {
          direction = RevisionKeyDirection.Descending;
        }
        return Program.Msg.NewChangeRevisionSortKeyDirection(item1, item2, direction);
      }

      internal static readonly NameKey1SetAscending<T1, T2> Instance = new NameKey1SetAscending<T1, T2>();
    }

    /// <summary>
    /// Same predicate as MatchesNameKey1, but it compares against the key half of ActivityRenamed2.
    /// </summary>
    internal sealed class MatchesNameKey2 : FSharpFunc<RevisionKey, bool> {
      public TimelineModule.RevisionSortKeys r;

      internal MatchesNameKey2(TimelineModule.RevisionSortKeys r) {
        this.r = r;
      }

      public override bool Invoke(RevisionKey key) {
        RevisionKey selected;
        {
          var tuple = r.ActivityRenamed2;
          selected = tuple.Item1;
        }
        return key.Equals(selected, LanguagePrimitives.GenericEqualityComparer);
      }
    }

    /// <summary>
    /// Looks up name slot 2's key in activityBeforeAfterFloatKeys, the same array that name slot 1
    /// searches. Each slot can therefore hold any key from it, and both may hold the same one. A
    /// missing key raises KeyNotFoundException.
    /// </summary>
    internal sealed class NameKey2Index<T1, T2> : FSharpFunc<System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, int> {
      internal NameKey2Index() {
      }
      public override int Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
        Tuple<T1, T2> item1 = tupledArg.Item1;
        TimelineModule.RevisionSortKeys item2 = tupledArg.Item2;
        return global::Microsoft.FSharp.Collections.ArrayModule.FindIndex<RevisionKey>(new MatchesNameKey2(item2), Da.Program.activityBeforeAfterFloatKeys);
      }

      internal static readonly NameKey2Index<T1, T2> Instance = new NameKey2Index<T1, T2>();
    }

    /// <summary>
    /// Sends the key at idx in activityBeforeAfterFloatKeys as name slot 2 of
    /// ActivityNameChangedKind. It shares the range rule of the other SelectIndex functions.
    /// </summary>
    internal sealed class NameKey2SelectIndex<T1, T2> : OptimizedClosures.FSharpFunc<int, System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Program.Msg> {
      internal NameKey2SelectIndex() {
      }
      public override Program.Msg Invoke(int idx, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> _arg119) {
        return Program.Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActivityNameChangedKind, 2, Da.Program.activityBeforeAfterFloatKeys[idx]);
      }

      internal static readonly NameKey2SelectIndex<T1, T2> Instance = new NameKey2SelectIndex<T1, T2>();
    }

    /// <summary>
    /// Reads the direction half of ActivityRenamed2 and returns true only for Ascending.
    /// </summary>
    internal sealed class NameKey2IsAscending<T1, T2> : FSharpFunc<System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, bool> {
      internal NameKey2IsAscending() {
      }
      public override bool Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
        Tuple<T1, T2> item1 = tupledArg.Item1;
        TimelineModule.RevisionSortKeys item2 = tupledArg.Item2;
        RevisionKeyDirection item3;
        {
          var tuple = item2.ActivityRenamed2;
          item3 = tuple.Item2;
        }
        RevisionKeyDirection item4 = RevisionKeyDirection.Ascending;
        return item3.Equals(item4, LanguagePrimitives.GenericEqualityComparer);
      }

      internal static readonly NameKey2IsAscending<T1, T2> Instance = new NameKey2IsAscending<T1, T2>();
    }

    /// <summary>
    /// Builds the direction message for name slot 2, with the same kind and slot number that
    /// NameKey2SelectIndex uses.
    /// </summary>
    internal sealed class NameKey2SetAscending<T1, T2> : OptimizedClosures.FSharpFunc<bool, System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Program.Msg> {
      internal NameKey2SetAscending() {
      }
      public override Program.Msg Invoke(bool isAsc, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> _arg121) {
        SyntheticEventKind item1 = SyntheticEventKind.ActivityNameChangedKind;
        int item2 = 2;
        RevisionKeyDirection direction;
        if (isAsc) {
          direction = RevisionKeyDirection.Ascending;
        }
        else {
          direction = RevisionKeyDirection.Descending;
        }
        return Program.Msg.NewChangeRevisionSortKeyDirection(item1, item2, direction);
      }

      internal static readonly NameKey2SetAscending<T1, T2> Instance = new NameKey2SetAscending<T1, T2>();
    }

    /// <summary>
    /// Ignores its argument and returns the shared lagChangedKeyLabels array itself. That is the
    /// label list whose name pairs it with lagChangedKeys, the array searched and indexed by the
    /// lag Index and SelectIndex functions.
    /// </summary>
    internal sealed class LagKeyLabels<T1, T2> : FSharpFunc<System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, string[]> {
      internal LagKeyLabels() {
      }
      public override string[] Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> _arg122) {
        return Da.Program.lagChangedKeyLabels;
      }

      internal static readonly LagKeyLabels<T1, T2> Instance = new LagKeyLabels<T1, T2>();
    }

    /// <summary>
    /// Predicate that compares each candidate key with the key half of LagRevised1, held in r. A
    /// new one is built for each lookup.
    /// </summary>
    internal sealed class MatchesLagKey1 : FSharpFunc<RevisionKey, bool> {
      public TimelineModule.RevisionSortKeys r;

      internal MatchesLagKey1(TimelineModule.RevisionSortKeys r) {
        this.r = r;
      }

      public override bool Invoke(RevisionKey key) {
        RevisionKey selected;
        {
          var tuple = r.LagRevised1;
          selected = tuple.Item1;
        }
        return key.Equals(selected, LanguagePrimitives.GenericEqualityComparer);
      }
    }

    /// <summary>
    /// Position of lag slot 1's key in lagChangedKeys. The first match wins, and
    /// KeyNotFoundException is raised if LagRevised1 holds a key that is not in that array.
    /// </summary>
    internal sealed class LagKey1Index<T1, T2> : FSharpFunc<System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, int> {
      internal LagKey1Index() {
      }
      public override int Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
        Tuple<T1, T2> item1 = tupledArg.Item1;
        TimelineModule.RevisionSortKeys item2 = tupledArg.Item2;
        return global::Microsoft.FSharp.Collections.ArrayModule.FindIndex<RevisionKey>(new MatchesLagKey1(item2), Da.Program.lagChangedKeys);
      }

      internal static readonly LagKey1Index<T1, T2> Instance = new LagKey1Index<T1, T2>();
    }

    /// <summary>
    /// Sends lagChangedKeys[idx] as lag slot 1 of LagChangedKind. An index outside the array throws
    /// IndexOutOfRangeException.
    /// </summary>
    internal sealed class LagKey1SelectIndex<T1, T2> : OptimizedClosures.FSharpFunc<int, System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Program.Msg> {
      internal LagKey1SelectIndex() {
      }
      public override Program.Msg Invoke(int idx, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> _arg124) {
        return Program.Msg.NewChangeRevisionSortKey(SyntheticEventKind.LagChangedKind, 1, Da.Program.lagChangedKeys[idx]);
      }

      internal static readonly LagKey1SelectIndex<T1, T2> Instance = new LagKey1SelectIndex<T1, T2>();
    }

    /// <summary>
    /// Reads the direction half of LagRevised1 and returns true only for Ascending.
    /// </summary>
    internal sealed class LagKey1IsAscending<T1, T2> : FSharpFunc<System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, bool> {
      internal LagKey1IsAscending() {
      }
      public override bool Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
        Tuple<T1, T2> item1 = tupledArg.Item1;
        TimelineModule.RevisionSortKeys item2 = tupledArg.Item2;
        RevisionKeyDirection item3;
        {
          var tuple = item2.LagRevised1;
          item3 = tuple.Item2;
        }
        RevisionKeyDirection item4 = RevisionKeyDirection.Ascending;
        return item3.Equals(item4, LanguagePrimitives.GenericEqualityComparer);
      }

      internal static readonly LagKey1IsAscending<T1, T2> Instance = new LagKey1IsAscending<T1, T2>();
    }

    /// <summary>
    /// Builds the direction message for lag slot 1 of LagChangedKind. True gives Ascending and
    /// false gives Descending.
    /// </summary>
    internal sealed class LagKey1SetAscending<T1, T2> : OptimizedClosures.FSharpFunc<bool, System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Program.Msg> {
      internal LagKey1SetAscending() {
      }
      public override Program.Msg Invoke(bool isAsc, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> _arg126) {
        SyntheticEventKind item1 = SyntheticEventKind.LagChangedKind;
        int item2 = 1;
        RevisionKeyDirection direction;
        if (isAsc) {
          direction = RevisionKeyDirection.Ascending;
        }
        else {
          direction = RevisionKeyDirection.Descending;
        }
        return Program.Msg.NewChangeRevisionSortKeyDirection(item1, item2, direction);
      }

      internal static readonly LagKey1SetAscending<T1, T2> Instance = new LagKey1SetAscending<T1, T2>();
    }

    /// <summary>
    /// Same predicate as MatchesLagKey1, but it reads the key half of LagRevised2.
    /// </summary>
    internal sealed class MatchesLagKey2 : FSharpFunc<RevisionKey, bool> {
      public TimelineModule.RevisionSortKeys r;

      internal MatchesLagKey2(TimelineModule.RevisionSortKeys r) {
        this.r = r;
      }

      public override bool Invoke(RevisionKey key) {
        RevisionKey selected;
        {
          var tuple = r.LagRevised2;
          selected = tuple.Item1;
        }
        return key.Equals(selected, LanguagePrimitives.GenericEqualityComparer);
      }
    }

    /// <summary>
    /// Position of lag slot 2's key in lagChangedKeys. All three lag slots search this one array,
    /// so a duplicate entry always resolves to its first position.
    /// </summary>
    internal sealed class LagKey2Index<T1, T2> : FSharpFunc<System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, int> {
      internal LagKey2Index() {
      }
      public override int Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
        Tuple<T1, T2> item1 = tupledArg.Item1;
        TimelineModule.RevisionSortKeys item2 = tupledArg.Item2;
        return global::Microsoft.FSharp.Collections.ArrayModule.FindIndex<RevisionKey>(new MatchesLagKey2(item2), Da.Program.lagChangedKeys);
      }

      internal static readonly LagKey2Index<T1, T2> Instance = new LagKey2Index<T1, T2>();
    }

    /// <summary>
    /// Sends lagChangedKeys[idx] as lag slot 2. The key array and the index range are shared with
    /// the other lag slots.
    /// </summary>
    internal sealed class LagKey2SelectIndex<T1, T2> : OptimizedClosures.FSharpFunc<int, System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Program.Msg> {
      internal LagKey2SelectIndex() {
      }
      public override Program.Msg Invoke(int idx, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> _arg128) {
        return Program.Msg.NewChangeRevisionSortKey(SyntheticEventKind.LagChangedKind, 2, Da.Program.lagChangedKeys[idx]);
      }

      internal static readonly LagKey2SelectIndex<T1, T2> Instance = new LagKey2SelectIndex<T1, T2>();
    }

    /// <summary>
    /// Reads the direction half of LagRevised2 and returns true only for Ascending.
    /// </summary>
    internal sealed class LagKey2IsAscending<T1, T2> : FSharpFunc<System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, bool> {
      internal LagKey2IsAscending() {
      }
      public override bool Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
        Tuple<T1, T2> item1 = tupledArg.Item1;
        TimelineModule.RevisionSortKeys item2 = tupledArg.Item2;
        RevisionKeyDirection item3;
        {
          var tuple = item2.LagRevised2;
          item3 = tuple.Item2;
        }
        RevisionKeyDirection item4 = RevisionKeyDirection.Ascending;
        return item3.Equals(item4, LanguagePrimitives.GenericEqualityComparer);
      }

      internal static readonly LagKey2IsAscending<T1, T2> Instance = new LagKey2IsAscending<T1, T2>();
    }

    /// <summary>
    /// Builds the direction message for lag slot 2, matching the slot number that
    /// LagKey2SelectIndex sends.
    /// </summary>
    internal sealed class LagKey2SetAscending<T1, T2> : OptimizedClosures.FSharpFunc<bool, System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Program.Msg> {
      internal LagKey2SetAscending() {
      }
      public override Program.Msg Invoke(bool isAsc, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> _arg130) {
        SyntheticEventKind item1 = SyntheticEventKind.LagChangedKind;
        int item2 = 2;
        RevisionKeyDirection direction;
        if (isAsc) {
          direction = RevisionKeyDirection.Ascending;
        }
        else {
          direction = RevisionKeyDirection.Descending;
        }
        return Program.Msg.NewChangeRevisionSortKeyDirection(item1, item2, direction);
      }

      internal static readonly LagKey2SetAscending<T1, T2> Instance = new LagKey2SetAscending<T1, T2>();
    }

    /// <summary>
    /// Same predicate as the other lag matchers, but it reads the key half of LagRevised3.
    /// </summary>
    internal sealed class MatchesLagKey3 : FSharpFunc<RevisionKey, bool> {
      public TimelineModule.RevisionSortKeys r;

      internal MatchesLagKey3(TimelineModule.RevisionSortKeys r) {
        this.r = r;
      }

      public override bool Invoke(RevisionKey key) {
        RevisionKey selected;
        {
          var tuple = r.LagRevised3;
          selected = tuple.Item1;
        }
        return key.Equals(selected, LanguagePrimitives.GenericEqualityComparer);
      }
    }

    /// <summary>
    /// Position of lag slot 3's key in lagChangedKeys. It raises KeyNotFoundException when
    /// LagRevised3's key is absent from the array.
    /// </summary>
    internal sealed class LagKey3Index<T1, T2> : FSharpFunc<System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, int> {
      internal LagKey3Index() {
      }
      public override int Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
        Tuple<T1, T2> item1 = tupledArg.Item1;
        TimelineModule.RevisionSortKeys item2 = tupledArg.Item2;
        return global::Microsoft.FSharp.Collections.ArrayModule.FindIndex<RevisionKey>(new MatchesLagKey3(item2), Da.Program.lagChangedKeys);
      }

      internal static readonly LagKey3Index<T1, T2> Instance = new LagKey3Index<T1, T2>();
    }

    /// <summary>
    /// Sends lagChangedKeys[idx] as lag slot 3, the highest slot number these lag functions send.
    /// </summary>
    internal sealed class LagKey3SelectIndex<T1, T2> : OptimizedClosures.FSharpFunc<int, System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Program.Msg> {
      internal LagKey3SelectIndex() {
      }
      public override Program.Msg Invoke(int idx, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> _arg132) {
        return Program.Msg.NewChangeRevisionSortKey(SyntheticEventKind.LagChangedKind, 3, Da.Program.lagChangedKeys[idx]);
      }

      internal static readonly LagKey3SelectIndex<T1, T2> Instance = new LagKey3SelectIndex<T1, T2>();
    }

    /// <summary>
    /// Reads the direction half of LagRevised3 and returns true only for Ascending.
    /// </summary>
    internal sealed class LagKey3IsAscending<T1, T2> : FSharpFunc<System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, bool> {
      internal LagKey3IsAscending() {
      }
      public override bool Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
        Tuple<T1, T2> item1 = tupledArg.Item1;
        TimelineModule.RevisionSortKeys item2 = tupledArg.Item2;
        RevisionKeyDirection item3;
        {
          var tuple = item2.LagRevised3;
          item3 = tuple.Item2;
        }
        RevisionKeyDirection item4 = RevisionKeyDirection.Ascending;
        return item3.Equals(item4, LanguagePrimitives.GenericEqualityComparer);
      }

      internal static readonly LagKey3IsAscending<T1, T2> Instance = new LagKey3IsAscending<T1, T2>();
    }

    /// <summary>
    /// Builds the direction message for lag slot 3 of LagChangedKind. True gives Ascending and
    /// false gives Descending.
    /// </summary>
    internal sealed class LagKey3SetAscending<T1, T2> : OptimizedClosures.FSharpFunc<bool, System.Tuple<System.Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Program.Msg> {
      internal LagKey3SetAscending() {
      }
      public override Program.Msg Invoke(bool isAsc, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> _arg134) {
        SyntheticEventKind item1 = SyntheticEventKind.LagChangedKind;
        int item2 = 3;
        RevisionKeyDirection direction;
        if (isAsc) {
          direction = RevisionKeyDirection.Ascending;
        }
        else {
          direction = RevisionKeyDirection.Descending;
        }
        return Program.Msg.NewChangeRevisionSortKeyDirection(item1, item2, direction);
      }

      internal static readonly LagKey3SetAscending<T1, T2> Instance = new LagKey3SetAscending<T1, T2>();
    }

    /// <summary>
    /// Takes a (Model, DatasetModel) pair, ignores the Model, and returns the instant field of the
    /// dataset's timelineState.
    /// </summary>
    internal sealed class GanttStartDate : FSharpFunc<System.Tuple<Program.Model, Annotations.DatasetModel<Gantt.GanttViewState>>, System.DateTime> {
      internal GanttStartDate() {
      }
      public override DateTime Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg) {
        Model item1 = tupledArg.Item1;
        Annotations.DatasetModel<Gantt.GanttViewState> item2 = tupledArg.Item2;
        return item2.timelineState.instant;
      }

      internal static readonly GanttStartDate Instance = new GanttStartDate();
    }

    /// <summary>
    /// Returns targetFinish from the same timelineState record that GanttStartDate reads, so the
    /// two dates always come from one state.
    /// </summary>
    internal sealed class GanttEndDate : FSharpFunc<System.Tuple<Program.Model, Annotations.DatasetModel<Gantt.GanttViewState>>, System.DateTime> {
      internal GanttEndDate() {
      }
      public override DateTime Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg) {
        Model item1 = tupledArg.Item1;
        Annotations.DatasetModel<Gantt.GanttViewState> item2 = tupledArg.Item2;
        return item2.timelineState.targetFinish;
      }

      internal static readonly GanttEndDate Instance = new GanttEndDate();
    }

    /// <summary>
    /// Computes a multiplier from the partitioned timeline's maxPushPullSize. It always returns a
    /// finite double, with or without pushes and pulls.
    /// </summary>
    internal sealed class PushPullScale : FSharpFunc<System.Tuple<Program.Model, Annotations.DatasetModel<Gantt.GanttViewState>>, double> {
      internal PushPullScale() {
      }
      public override double Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> tupledArg) {
        Model item1 = tupledArg.Item1;
        Annotations.DatasetModel<Gantt.GanttViewState> item2 = tupledArg.Item2;
        // Dividing by a zero maximum would give infinity rather than throw, so a zero maximum maps
        // to a scale of 1 instead.
        if (item2.partitioned.timeline.maxPushPullSize == 0) {
          return 1;
        }

        // Reciprocal of the largest push/pull size, so multiplying the largest size by this value
        // gives 1. For example, a maximum of 4 gives 0.25, and a size of 2 then scales to 0.5.
        return 1d / item2.partitioned.timeline.maxPushPullSize;
      }

      internal static readonly PushPullScale Instance = new PushPullScale();
    }

    /// <summary>
    /// Ignores the (Model, DatasetModel) pair and returns the shared partitionSchemes array itself,
    /// not a copy.
    /// </summary>
    internal sealed class PartitionSchemeOptions : FSharpFunc<System.Tuple<Program.Model, Annotations.DatasetModel<Gantt.GanttViewState>>, Da.Shared.TimelinePartitionScheme[]> {
      internal PartitionSchemeOptions() {
      }
      public override Da.Shared.TimelinePartitionScheme[] Invoke(Tuple<Model, Annotations.DatasetModel<Gantt.GanttViewState>> _arg1) {
        return Da.Program.partitionSchemes;
      }

      internal static readonly PartitionSchemeOptions Instance = new PartitionSchemeOptions();
    }
  }
}
