/*
 * Orders schedule revisions by a user-chosen list of sort keys and supplies the column-header sets
 * used to show them. compareKeyValues compares two revisions under one key. compareByKey walks a
 * key list from a start index, so later keys break ties and each key's direction can flip the
 * order. updateRevisionKey and updateRevisionKeyDirection edit the key list for one event kind:
 * they read it with getKeyArray, change it in place and pass it to setKeyArray, which builds the
 * returned RevisionSortKeys. Ordinal comparison, equality and hashing helpers cover the three- and
 * six-group header records, and properties expose header values held on h.TimelineStatics.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using UtilFs;
using Controls;
using Da.Shared;
namespace Da {
  public static partial class TimelineModule {
    /// <summary>
    /// Compares two revisions under a single sort key and returns the sign of first versus second,
    /// before any direction is applied. Keys that only make sense for one revision kind return 0
    /// when either side is another kind, so compareByKey moves on to the next key.
    /// </summary>
    [CompilationArgumentCounts(new[] { 1, 1, 1 })]
    internal static int compareKeyValues(ScheduleRevisionProps revisionProps1, ScheduleRevisionProps revisionProps2, Da.Shared.RevisionKey key) {
      // Every listed case returns inside the switch. Key tags 0 and 1, and any tag not listed,
      // fall through to the comparison by Code at the end.
      switch (key.Tag) {
        case 2:
          var revisionProps1_ = revisionProps1.targetProps;
          var revisionProps2_ = revisionProps2.targetProps;
          // Both target props must be structure changes (tag 5). If only one is, the result is 0
          // rather than ranking structure changes against other kinds.
          if (revisionProps1_.Tag == 5 && revisionProps2_.Tag == 5) {
            var structure_change = (RevisionTargetProps.StructureChange)revisionProps2_;
            var structure_change2 = (RevisionTargetProps.StructureChange)revisionProps1_;
            // The first revision's count is compared with the second's. For example, 3 added acts
            // against 1 gives a positive result, which puts the first revision later under an
            // unflipped direction.
            return structure_change2.item.numAddedActs.CompareTo(structure_change.item.numAddedActs);
          }
          return 0;
        // Key tags 3, 4 and 5 repeat the key-2 pattern, comparing numRemovedActs, numAddedRels and
        // numRemovedRels in turn.
        case 3:
          revisionProps1_ = revisionProps1.targetProps;
          revisionProps2_ = revisionProps2.targetProps;
          if (revisionProps1_.Tag == 5 && revisionProps2_.Tag == 5) {
            var structure_change3 = (RevisionTargetProps.StructureChange)revisionProps2_;
            var structure_change4 = (RevisionTargetProps.StructureChange)revisionProps1_;
            return structure_change4.item.numRemovedActs.CompareTo(structure_change3.item.numRemovedActs);
          }
          return 0;
        case 4:
          revisionProps1_ = revisionProps1.targetProps;
          revisionProps2_ = revisionProps2.targetProps;
          if (revisionProps1_.Tag == 5 && revisionProps2_.Tag == 5) {
            var structure_change5 = (RevisionTargetProps.StructureChange)revisionProps2_;
            var structure_change6 = (RevisionTargetProps.StructureChange)revisionProps1_;
            return structure_change6.item.numAddedRels.CompareTo(structure_change5.item.numAddedRels);
          }
          return 0;
        case 5:
          revisionProps1_ = revisionProps1.targetProps;
          revisionProps2_ = revisionProps2.targetProps;
          if (revisionProps1_.Tag == 5 && revisionProps2_.Tag == 5) {
            var structure_change7 = (RevisionTargetProps.StructureChange)revisionProps2_;
            var structure_change8 = (RevisionTargetProps.StructureChange)revisionProps1_;
            return structure_change8.item.numRemovedRels.CompareTo(structure_change7.item.numRemovedRels);
          }
          return 0;
        // Key 6 ranks by signed change (after minus before), for both forecast-duration changes
        // (tag 8) and lag changes (tag 14). For example, a remaining duration going from 10 to 4
        // gives -6, and one going from 3 to 5 gives +2, so the shrink sorts first.
        case 6: {
          var synthEvent_ = revisionProps1.revision;
          var synthEvent_2 = revisionProps2.revision;
          // A forecast change compared with a lag change, or either compared with another event
          // kind, breaks out of the switch and returns 0.
          switch (synthEvent_.Tag) {
            case 8: {
              if (synthEvent_2.Tag == 8) {
                var forecastDurationChanged = (AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged)synthEvent_;
                var forecastDurationChanged2 = (AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged)synthEvent_2;
                var newDuration = forecastDurationChanged.item.@event.afterRemDur;
                ForecastDurationChangedEvent @event = forecastDurationChanged.item.@event;
                var num = newDuration - @event.beforeRemDur;
                newDuration = forecastDurationChanged2.item.@event.afterRemDur;
                @event = forecastDurationChanged2.item.@event;
                return num.CompareTo(newDuration - @event.beforeRemDur);
              }
              break;
            }
            case 14: {
              if (synthEvent_2.Tag == 14) {
                var LagChanged = (AnnotatedSyntheticEvent.AnnotatedLagChanged)synthEvent_;
                var LagChanged2 = (AnnotatedSyntheticEvent.AnnotatedLagChanged)synthEvent_2;
                var newLag = LagChanged.item.@event.afterLag;
                LagChangedEvent @event = LagChanged.item.@event;
                var num2 = newLag - @event.beforeLag;
                newLag = LagChanged2.item.@event.afterLag;
                @event = LagChanged2.item.@event;
                return num2.CompareTo(newLag - @event.beforeLag);
              }
              break;
            }
          }
          return 0;
        }
        // Key 7 ranks by the size of the change, ignoring its sign. With the same example as key
        // 6, |−6| = 6 beats |+2| = 2, so the shrink now sorts after the growth.
        case 7: {
          var synthEvent_ = revisionProps1.revision;
          var synthEvent_2 = revisionProps2.revision;
          switch (synthEvent_.Tag) {
            case 8: {
              if (synthEvent_2.Tag == 8) {
                var forecastDurationChanged = (AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged)synthEvent_;
                var forecastDurationChanged2 = (AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged)synthEvent_2;
                var @event = forecastDurationChanged.item.@event;
                int num = Math.Abs(@event.afterRemDur - @event.beforeRemDur);
                @event = forecastDurationChanged2.item.@event;
                return num.CompareTo(Math.Abs(@event.afterRemDur - @event.beforeRemDur));
              }
              break;
            }
            case 14: {
              if (synthEvent_2.Tag == 14) {
                var LagChanged = (AnnotatedSyntheticEvent.AnnotatedLagChanged)synthEvent_;
                var LagChanged2 = (AnnotatedSyntheticEvent.AnnotatedLagChanged)synthEvent_2;
                var @event = LagChanged.item.@event;
                int num2 = Math.Abs(@event.afterLag - @event.beforeLag);
                @event = LagChanged2.item.@event;
                return num2.CompareTo(Math.Abs(@event.afterLag - @event.beforeLag));
              }
              break;
            }
          }
          return 0;
        }
        // Keys 8 and 9 are handed to compareBeforeFloat and compareAfterFloat, which receive both
        // revisions whole.
        case 8:
          return compareBeforeFloat(revisionProps1, revisionProps2, null);
        case 9:
          return compareAfterFloat(revisionProps1, revisionProps2, null);
        // Both revisions must be calendar edits (tag 2). They are then ranked by
        // numActivitiesAfter, first against second. Any other pairing returns 0.
        case 10: {
          var synthEvent2_ = revisionProps1.revision;
          var synthEvent2_2 = revisionProps2.revision;
          if (synthEvent2_.Tag == 2) {
            var calEdited = (AnnotatedSyntheticEvent.AnnotatedCalendarEdited)synthEvent2_;
            if (synthEvent2_2.Tag == 2) {
              var calEdited2 = (AnnotatedSyntheticEvent.AnnotatedCalendarEdited)synthEvent2_2;
              var edit = calEdited2.item;
              var edit2 = calEdited.item;
              int numActivitiesAfter = edit2.numActivitiesAfter;
              return numActivitiesAfter.CompareTo(edit.numActivitiesAfter);
            }
          }
          return 0;
        }
      }
      // This is the fallback ordering for keys without kind-specific logic.
      return revisionProps1.Code.CompareTo(revisionProps2.Code);
    }
    /// <summary>
    /// Decides whether two keys occupy the same slot in a key list. Equal tags from 0 to 10 match,
    /// and tags 6 and 7 match each other, because both rank the same events by amount of change.
    /// </summary>
    [CompilationArgumentCounts(new[] { 1, 1 })]
    internal static bool areEquivalentKeys(Da.Shared.RevisionKey key1, Da.Shared.RevisionKey key2) {
      var value = new System.ValueTuple<Da.Shared.RevisionKey, Da.Shared.RevisionKey>(key1, key2);
      switch (value.Item1.Tag) {
        case 0:
          if (value.Item2.Tag == 0) {
            return true;
          }
          break;
        case 1:
          if (value.Item2.Tag == 1) {
            return true;
          }
          break;
        case 2:
          if (value.Item2.Tag == 2) {
            return true;
          }
          break;
        case 3:
          if (value.Item2.Tag == 3) {
            return true;
          }
          break;
        case 4:
          if (value.Item2.Tag == 4) {
            return true;
          }
          break;
        case 5:
          if (value.Item2.Tag == 5) {
            return true;
          }
          break;
        // Either order of 6 and 7 is a match. So choosing key 7 when key 6 is already in the list
        // moves that entry rather than adding a second change-based key.
        case 6:
        case 7:
          switch (value.Item2.Tag) {
            case 6:
            case 7:
              return true;
            default:
              break;
          }
          break;
        case 8:
          if (value.Item2.Tag == 8) {
            return true;
          }
          break;
        case 9:
          if (value.Item2.Tag == 9) {
            return true;
          }
          break;
        case 10:
          if (value.Item2.Tag == 10) {
            return true;
          }
          break;
      }
      // Differing tags, and any tag outside 0 to 10 even when both keys share it, are not
      // equivalent.
      return false;
    }
    /// <summary>
    /// Places key at 1-based position keyNum in the key list for kind, keeping the list's length.
    /// An equivalent key already in the list is moved rather than duplicated.
    /// </summary>
    [CompilationArgumentCounts(new[] { 1, 1, 1, 1 })]
    public static RevisionSortKeys updateRevisionKey(SyntheticEventKind kind, int keyNum, Da.Shared.RevisionKey key, RevisionSortKeys sortKeys) {
      var keyArray = getKeyArray(kind, sortKeys);
      FSharpOption<int> result = UtilFs.Collections.ResizeArray.tryFindIndex(FSharpFunc<System.ValueTuple<Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection>, bool>.FromConverter(delegate (System.ValueTuple<Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection> x) {
         return areEquivalentKeys(x.Item1, key);}),
  keyArray);
      // No equivalent key exists, so the key is inserted with its default direction and the last
      // entry is dropped. Example: [A,B,C] with new key D at keyNum 2 becomes [A,D,B,C] and then
      // [A,D,B].
      if (result == null) {
        keyArray.Insert(keyNum - 1, new System.ValueTuple<Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection>(key, getDefaultKeyDirection(key)));
        // Removing the tail entry keeps the list's length after the insert. Whatever key was last
        // is discarded.
        keyArray.RemoveAt(keyArray.Count - 1);
      }
      else {
        // An equivalent key sits at this index. It is removed and reinserted at keyNum - 1.
        // Example: [A,B,C] with C' equivalent to C at keyNum 1 becomes [A,B] and then [C',A,B].
        // Because the list is one shorter after RemoveAt, a keyNum above the original count makes
        // Insert throw ArgumentOutOfRangeException.
        var value = result.Value;
        var value2 = keyArray[value];
        var item = value2.Item2;
        keyArray.RemoveAt(value);
        // The passed key replaces the stored one (so 7 can replace 6), but the direction the user
        // set earlier is kept.
        keyArray.Insert(keyNum - 1, new System.ValueTuple<Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection>(key, item));
      }
      // The edited list is written back through setKeyArray, and its result is what callers
      // receive.
      return setKeyArray(kind, keyArray, sortKeys);
    }
    /// <summary>
    /// Replaces only the direction at 1-based position keyNum and keeps that entry's key. A keyNum
    /// below 1 or above the list's count throws from the List indexer.
    /// </summary>
    [CompilationArgumentCounts(new[] { 1, 1, 1, 1 })]
    public static RevisionSortKeys updateRevisionKeyDirection(SyntheticEventKind kind, int keyNum, Da.Shared.RevisionKeyDirection keyDir, RevisionSortKeys sortKeys) {
      var keyArray = getKeyArray(kind, sortKeys);
      keyArray[keyNum - 1] = new System.ValueTuple<Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection>(keyArray[keyNum - 1].Item1, keyDir);
      return setKeyArray(kind, keyArray, sortKeys);
    }
    /// <summary>
    /// Multi-key comparison over the second items of two tuples. The first tuple items are ignored,
    /// so callers can carry any payload alongside the props. It starts at keyIdx, which must be a
    /// valid index, so an empty list throws.
    /// </summary>
    [CompilationArgumentCounts(new[] { 1, 1, 1, 1 })]
    internal static int compareByKey<a, b>(List<System.ValueTuple<Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection>> keyArray, int keyIdx, System.ValueTuple<a, ScheduleRevisionProps> tup1, System.ValueTuple<b, ScheduleRevisionProps> tup2) {
      while (true) {
        var key = keyArray[keyIdx];
        var item = key.Item1;
        var item2 = key.Item2;
        int num = compareKeyValues(tup1.Item2, tup2.Item2, item);
        if (num != 0) {
          // Direction tag 1 negates the result and reverses that key's order. Any other direction
          // keeps compareKeyValues' sign.
          if (item2.Tag == 1) {
            return -num;
          }
          return num;
        }
        // Every key through the last one tied, so the two revisions are treated as equal.
        if (keyIdx == keyArray.Count - 1) {
          break;
        }
        keyIdx = keyIdx + 1;
      }
      return 0;
    }
    /// <summary>
    /// Returns the two-group header value for the activity float before and after columns, read
    /// from h.TimelineStatics on each access.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static RevisionGroup2ColumnHeaders activityFloatBeforeAndAfterHeaders {
      get {
        return h.TimelineStatics.ActivityFloatColumnHeaders;
      }
    }
    /// <summary>
    /// Orders two three-group header records by ordinal comparison of Header2 through Header6,
    /// stopping at the first difference. Header1 takes no part in the ordering.
    /// </summary>
    internal static int compareGroup3HeadersGeneric(RevisionGroup3ColumnHeaders @this, RevisionGroup3ColumnHeaders obj, Unit unitVar) {
      int r;
      r = System.String.CompareOrdinal(@this.Header2, obj.Header2);
      if (r < 0) {
        return r;
      }
      if (r > 0) {
        return r;
      }
      int num = System.String.CompareOrdinal(@this.Header3, obj.Header3);
      if (num < 0) {
        return num;
      }
      if (num > 0) {
        return num;
      }
      int num2 = System.String.CompareOrdinal(@this.Header4, obj.Header4);
      if (num2 < 0) {
        return num2;
      }
      if (num2 > 0) {
        return num2;
      }
      int num3 = System.String.CompareOrdinal(@this.Header5, obj.Header5);
      if (num3 < 0) {
        return num3;
      }
      if (num3 > 0) {
        return num3;
      }
      return System.String.CompareOrdinal(@this.Header6, obj.Header6);
    }
    /// <summary>
    /// Gives the same field order and result as compareGroup3HeadersGeneric: Header2 to Header6,
    /// ordinal, first difference wins.
    /// </summary>
    internal static int compareGroup3Headers(RevisionGroup3ColumnHeaders @this, RevisionGroup3ColumnHeaders objTemp, Unit unitVar) {
      int num = System.String.CompareOrdinal(@this.Header2, objTemp.Header2);
      if (num < 0) {
        return num;
      }
      if (num > 0) {
        return num;
      }
      int num2 = System.String.CompareOrdinal(@this.Header3, objTemp.Header3);
      if (num2 < 0) {
        return num2;
      }
      if (num2 > 0) {
        return num2;
      }
      int num3 = System.String.CompareOrdinal(@this.Header4, objTemp.Header4);
      if (num3 < 0) {
        return num3;
      }
      if (num3 > 0) {
        return num3;
      }
      int num4 = System.String.CompareOrdinal(@this.Header5, objTemp.Header5);
      if (num4 < 0) {
        return num4;
      }
      if (num4 > 0) {
        return num4;
      }
      return System.String.CompareOrdinal(@this.Header6, objTemp.Header6);
    }
    /// <summary>
    /// Folds Header6 down to Header1 into one hash, so field order changes the result. A null
    /// header contributes 0. String hash codes are not guaranteed to stay the same between
    /// processes, so these values should not be stored.
    /// </summary>
    internal static int hashGroup3Headers(RevisionGroup3ColumnHeaders @this, Unit unitVar) {
      int num = 0;
      var num2 = -1640531527;
      string str = @this.Header6;
      int num3;
      if (str == null) {
        num3 = 0;
      }
      else {
        num3 = str.GetHashCode();
      }
      // Each step adds the fixed constant, the field hash and a shifted copy of the running value.
      // Arithmetic wraps on overflow in the default unchecked context.
      num = num2 + (num3 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header5;
      int num4;
      if (str == null) {
        num4 = 0;
      }
      else {
        num4 = str.GetHashCode();
      }
      num = num2 + (num4 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header4;
      int num5;
      if (str == null) {
        num5 = 0;
      }
      else {
        num5 = str.GetHashCode();
      }
      num = num2 + (num5 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header3;
      int num6;
      if (str == null) {
        num6 = 0;
      }
      else {
        num6 = str.GetHashCode();
      }
      num = num2 + (num6 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header2;
      int num7;
      if (str == null) {
        num7 = 0;
      }
      else {
        num7 = str.GetHashCode();
      }
      num = num2 + (num7 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header1;
      int num8;
      if (str == null) {
        num8 = 0;
      }
      else {
        num8 = str.GetHashCode();
      }
      num = num2 + (num8 + ((num << 6) + (num >> 2)));
      return num;
    }
    /// <summary>
    /// Returns the three-group header value for the remaining-duration columns, read from
    /// h.TimelineStatics.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static RevisionGroup3ColumnHeaders forecastDurationChangedHeaders {
      get {
        return h.TimelineStatics.RemainingDurationColumnHeaders;
      }
    }
    /// <summary>
    /// Orders six-group header records on Header8 through Header12 only. It is the final stage of
    /// compareGroup6HeadersGeneric.
    /// </summary>
    internal static int compareGroup6HeadersTailGeneric(RevisionGroup6ColumnHeaders @this, RevisionGroup6ColumnHeaders obj, Unit unitVar) {
      int r;
      r = System.String.CompareOrdinal(@this.Header8, obj.Header8);
      if (r < 0) {
        return r;
      }
      if (r > 0) {
        return r;
      }
      int num = System.String.CompareOrdinal(@this.Header9, obj.Header9);
      if (num < 0) {
        return num;
      }
      if (num > 0) {
        return num;
      }
      int num2 = System.String.CompareOrdinal(@this.Header10, obj.Header10);
      if (num2 < 0) {
        return num2;
      }
      if (num2 > 0) {
        return num2;
      }
      int num3 = System.String.CompareOrdinal(@this.Header11, obj.Header11);
      if (num3 < 0) {
        return num3;
      }
      if (num3 > 0) {
        return num3;
      }
      return System.String.CompareOrdinal(@this.Header12, obj.Header12);
    }
    /// <summary>
    /// A positive n is returned at once, so a difference already found by the caller wins. A zero
    /// or negative n goes on to compare Header4 through Header7 ordinally, then the tail. Header1
    /// to Header3 are not compared here.
    /// </summary>
    internal static int compareGroup6HeadersGeneric(RevisionGroup6ColumnHeaders @this, RevisionGroup6ColumnHeaders obj, int n, Unit unitVar) {
      if (n > 0) {
        return n;
      }
      int r;
      r = System.String.CompareOrdinal(@this.Header4, obj.Header4);
      if (r < 0) {
        return r;
      }
      if (r > 0) {
        return r;
      }
      int num = System.String.CompareOrdinal(@this.Header5, obj.Header5);
      if (num < 0) {
        return num;
      }
      if (num > 0) {
        return num;
      }
      int num2 = System.String.CompareOrdinal(@this.Header6, obj.Header6);
      if (num2 < 0) {
        return num2;
      }
      if (num2 > 0) {
        return num2;
      }
      int num3 = System.String.CompareOrdinal(@this.Header7, obj.Header7);
      if (num3 < 0) {
        return num3;
      }
      if (num3 > 0) {
        return num3;
      }
      return compareGroup6HeadersTailGeneric(@this, obj, null);
    }
    /// <summary>
    /// Gives the same ordering as compareGroup6HeadersTailGeneric, on Header8 through Header12.
    /// </summary>
    internal static int compareGroup6HeadersTail(RevisionGroup6ColumnHeaders @this, RevisionGroup6ColumnHeaders objTemp, Unit unitVar) {
      int num = System.String.CompareOrdinal(@this.Header8, objTemp.Header8);
      if (num < 0) {
        return num;
      }
      if (num > 0) {
        return num;
      }
      int num2 = System.String.CompareOrdinal(@this.Header9, objTemp.Header9);
      if (num2 < 0) {
        return num2;
      }
      if (num2 > 0) {
        return num2;
      }
      int num3 = System.String.CompareOrdinal(@this.Header10, objTemp.Header10);
      if (num3 < 0) {
        return num3;
      }
      if (num3 > 0) {
        return num3;
      }
      int num4 = System.String.CompareOrdinal(@this.Header11, objTemp.Header11);
      if (num4 < 0) {
        return num4;
      }
      if (num4 > 0) {
        return num4;
      }
      return System.String.CompareOrdinal(@this.Header12, objTemp.Header12);
    }
    /// <summary>
    /// Mirrors compareGroup6HeadersGeneric: it short-circuits on a positive n, then compares
    /// Header4 through Header7 and hands the rest to compareGroup6HeadersTail.
    /// </summary>
    internal static int compareGroup6Headers(RevisionGroup6ColumnHeaders @this, RevisionGroup6ColumnHeaders objTemp, int n, Unit unitVar) {
      if (n > 0) {
        return n;
      }
      int num = System.String.CompareOrdinal(@this.Header4, objTemp.Header4);
      if (num < 0) {
        return num;
      }
      if (num > 0) {
        return num;
      }
      int num2 = System.String.CompareOrdinal(@this.Header5, objTemp.Header5);
      if (num2 < 0) {
        return num2;
      }
      if (num2 > 0) {
        return num2;
      }
      int num3 = System.String.CompareOrdinal(@this.Header6, objTemp.Header6);
      if (num3 < 0) {
        return num3;
      }
      if (num3 > 0) {
        return num3;
      }
      int num4 = System.String.CompareOrdinal(@this.Header7, objTemp.Header7);
      if (num4 < 0) {
        return num4;
      }
      if (num4 > 0) {
        return num4;
      }
      return compareGroup6HeadersTail(@this, objTemp, null);
    }
    /// <summary>
    /// Uses the same folding scheme as hashGroup3Headers, over Header12 down to Header1, so all
    /// twelve headers affect the hash.
    /// </summary>
    internal static int hashGroup6Headers(RevisionGroup6ColumnHeaders @this, Unit unitVar) {
      int num = 0;
      var num2 = -1640531527;
      string str = @this.Header12;
      int num3;
      if (str == null) {
        num3 = 0;
      }
      else {
        num3 = str.GetHashCode();
      }
      num = num2 + (num3 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header11;
      int num4;
      if (str == null) {
        num4 = 0;
      }
      else {
        num4 = str.GetHashCode();
      }
      num = num2 + (num4 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header10;
      int num5;
      if (str == null) {
        num5 = 0;
      }
      else {
        num5 = str.GetHashCode();
      }
      num = num2 + (num5 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header9;
      int num6;
      if (str == null) {
        num6 = 0;
      }
      else {
        num6 = str.GetHashCode();
      }
      num = num2 + (num6 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header8;
      int num7;
      if (str == null) {
        num7 = 0;
      }
      else {
        num7 = str.GetHashCode();
      }
      num = num2 + (num7 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header7;
      int num8;
      if (str == null) {
        num8 = 0;
      }
      else {
        num8 = str.GetHashCode();
      }
      num = num2 + (num8 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header6;
      int num9;
      if (str == null) {
        num9 = 0;
      }
      else {
        num9 = str.GetHashCode();
      }
      num = num2 + (num9 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header5;
      int num10;
      if (str == null) {
        num10 = 0;
      }
      else {
        num10 = str.GetHashCode();
      }
      num = num2 + (num10 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header4;
      int num11;
      if (str == null) {
        num11 = 0;
      }
      else {
        num11 = str.GetHashCode();
      }
      num = num2 + (num11 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header3;
      int num12;
      if (str == null) {
        num12 = 0;
      }
      else {
        num12 = str.GetHashCode();
      }
      num = num2 + (num12 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header2;
      int num13;
      if (str == null) {
        num13 = 0;
      }
      else {
        num13 = str.GetHashCode();
      }
      num = num2 + (num13 + ((num << 6) + (num >> 2)));
      num2 = -1640531527;
      str = @this.Header1;
      int num14;
      if (str == null) {
        num14 = 0;
      }
      else {
        num14 = str.GetHashCode();
      }
      num = num2 + (num14 + ((num << 6) + (num >> 2)));
      return num;
    }
    /// <summary>
    /// Checks Header4 through Header12 with ordinal String.Equals, where two nulls count as equal.
    /// It stops at the first mismatch.
    /// </summary>
    internal static bool equalsGroup6HeadersTail(RevisionGroup6ColumnHeaders @this, RevisionGroup6ColumnHeaders obj, Unit unitVar) {
      if (System.String.Equals(@this.Header4, obj.Header4)) {
        if (System.String.Equals(@this.Header5, obj.Header5)) {
          if (System.String.Equals(@this.Header6, obj.Header6)) {
            if (System.String.Equals(@this.Header7, obj.Header7)) {
              if (System.String.Equals(@this.Header8, obj.Header8)) {
                if (System.String.Equals(@this.Header9, obj.Header9)) {
                  if (System.String.Equals(@this.Header10, obj.Header10)) {
                    if (System.String.Equals(@this.Header11, obj.Header11)) {
                      return System.String.Equals(@this.Header12, obj.Header12);
                    }
                  }
                }
              }
            }
          }
        }
      }
      return false;
    }
    /// <summary>
    /// Checks Header3 through Header12 in the same way. Header1 and Header2 are not checked, so
    /// records differing only there count as equal.
    /// </summary>
    internal static bool equalsGroup6Headers(RevisionGroup6ColumnHeaders @this, RevisionGroup6ColumnHeaders obj, Unit unitVar) {
      if (System.String.Equals(@this.Header3, obj.Header3)) {
        if (System.String.Equals(@this.Header4, obj.Header4)) {
          if (System.String.Equals(@this.Header5, obj.Header5)) {
            if (System.String.Equals(@this.Header6, obj.Header6)) {
              if (System.String.Equals(@this.Header7, obj.Header7)) {
                if (System.String.Equals(@this.Header8, obj.Header8)) {
                  if (System.String.Equals(@this.Header9, obj.Header9)) {
                    if (System.String.Equals(@this.Header10, obj.Header10)) {
                      if (System.String.Equals(@this.Header11, obj.Header11)) {
                        return System.String.Equals(@this.Header12, obj.Header12);
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      return false;
    }
    /// <summary>
    /// Returns the six-group header value for network-revision columns, read from
    /// h.TimelineStatics.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static RevisionGroup6ColumnHeaders networkRevisedHeaders {
      get {
        return h.TimelineStatics.NetworkRevisionColumnHeaders;
      }
    }
    /// <summary>
    /// Returns the three-group header value for lag columns, read from h.TimelineStatics.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static RevisionGroup3ColumnHeaders lagRevisedHeaders {
      get {
        return h.TimelineStatics.LagColumnHeaders;
      }
    }
    /// <summary>
    /// Returns the two-group header value for external successor columns, read from
    /// h.TimelineStatics.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static RevisionGroup2ColumnHeaders externalPredModifiedHeaders {
      get {
        return h.TimelineStatics.ExternalSuccessorColumnHeaders;
      }
    }
    /// <summary>
    /// Returns the list box item list held as EmptyListBoxItems on h.TimelineStatics.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static List<SuperListBoxItem> addToListBoxBuf {
      get {
        return h.TimelineStatics.EmptyListBoxItems;
      }
    }
  }
}
