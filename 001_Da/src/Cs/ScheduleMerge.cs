/*
 * Defines three immutable key types nested in ScheduleMerge: ProjLookupKey, PredLookupKey and
 * WbsLookupKey. Each pairs a path string with integer ids, and some also carry names or dates, so
 * that instances can be compared, hashed and ordered as whole values. Each key's values are set by
 * its constructor into internal fields and read back through get-only properties. Ordering always
 * begins with an ordinal comparison of path, then one or more leading integer fields, and passes
 * remaining ties to ScheduleMerge helpers such as compareProjLookupKeyTail. The typed equality
 * methods check every field of their key, while hashing is delegated to helpers for ProjLookupKey
 * and WbsLookupKey and computed inline for PredLookupKey.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Drarotro;

namespace Da {
  public static partial class ScheduleMerge {
    /// <summary>
    /// Key built from a path, project and calendar ids, a short name, three DateTime values and a
    /// scope level, marked as an F# record type so that equality, hashing, ordering and printing
    /// work structurally over its fields.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ProjLookupKey : IEquatable<ProjLookupKey>, IStructuralEquatable, IComparable<ProjLookupKey>, IComparable, IStructuralComparable {
      /// <summary>
      /// Within this class the fields are written only by the constructor, so a key's equality and
      /// hash stay fixed while it is held in a hashed or sorted collection.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _path;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _projectId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _calendarId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _shortName;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal DateTime _projStart;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal DateTime _projEnd;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal DateTime _dataDate;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _scopeLevel;
      /// <summary>
      /// The number in CompilationMapping is the field's position in the record, which F#
      /// structured printing and F# reflection follow when listing fields.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string path {
        [DebuggerNonUserCode]
        get {
          return this._path;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int projectId {
        [DebuggerNonUserCode]
        get {
          return this._projectId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public int calendarId {
        [DebuggerNonUserCode]
        get {
          return this._calendarId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public string shortName {
        [DebuggerNonUserCode]
        get {
          return this._shortName;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public DateTime projStart {
        [DebuggerNonUserCode]
        get {
          return this._projStart;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public DateTime projEnd {
        [DebuggerNonUserCode]
        get {
          return this._projEnd;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public DateTime dataDate {
        [DebuggerNonUserCode]
        get {
          return this._dataDate;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public int scopeLevel {
        [DebuggerNonUserCode]
        get {
          return this._scopeLevel;
        }
      }
      /// <summary>
      /// Stores every argument as given, with no null or range checks, so null strings are
      /// accepted. DynamicDependency keeps the fields and properties from being trimmed away, which
      /// matters because %+A printing reads them by reflection.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ProjLookupKey))]
      public ProjLookupKey(string path, int projectId, int calendarId, string shortName, DateTime projStart, DateTime projEnd, DateTime dataDate, int scopeLevel) {
        this._path = path;
        this._projectId = projectId;
        this._calendarId = calendarId;
        this._shortName = shortName;
        this._projStart = projStart;
        this._projEnd = projEnd;
        this._dataDate = dataDate;
        this._scopeLevel = scopeLevel;
      }

      /// <summary>
      /// %+A prints the record with field names and values, for example { path = ...; projectId =
      /// 1; ... }. It is meant for logging and debugging, not for parsing back.
      /// </summary>
      public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProjLookupKey, string>>(new PrintfFormat<FSharpFunc<ProjLookupKey, string>, Unit, string, string, ProjLookupKey>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Orders by path, then projectId, then calendarId. Only a full tie on those three is settled
      /// by compareProjLookupKeyTail.
      /// </summary>
      public int CompareTo(ProjLookupKey obj) {
        if (this != null) {
          if (obj != null) {
            // CompareOrdinal compares character codes without culture and can return any negative
            // or positive magnitude, which is passed back unchanged, so callers should test only
            // the sign. Two null paths tie, and a null path sorts before any non-null one.
            int ordinal1 = string.CompareOrdinal(this._path, obj._path);
            if (ordinal1 < 0)
              return ordinal1;
            if (ordinal1 > 0)
              return ordinal1;
            int projectId1 = this._projectId;
            int projectId2 = obj._projectId;
            // (a > b) - (a < b) yields only -1, 0 or 1 and never overflows as a - b would for
            // int.MinValue against 1. For example, projectId 5 against 3 gives 1 - 0 = 1, and 3
            // against 5 gives 0 - 1 = -1.
            int num1 = projectId1 > projectId2 ? 1 : 0;
            int num2 = projectId1 < projectId2 ? 1 : 0;
            int num3 = num1 - num2;
            if (num3 < 0)
              return num3;
            if (num3 > 0)
              return num3;
            int calendarId1 = this._calendarId;
            int calendarId2 = obj._calendarId;
            int num4 = calendarId1 > calendarId2 ? 1 : 0;
            int num5 = calendarId1 < calendarId2 ? 1 : 0;
            int num6 = num4 - num5;
            if (num6 < 0)
              return num6;
            // The same sign trick is used for calendarId. Reaching compareProjLookupKeyTail means
            // path, projectId and calendarId are all equal.
            return num6 > 0 ? num6 : ScheduleMerge.compareProjLookupKeyTail(this, obj, null);
          }
          // A null argument sorts first: any key compared with null returns 1.
          return 1;
        }
        else
          return obj != null ? -1 : 0;
      }

      /// <summary>
      /// The cast throws InvalidCastException for an object of another type. A null argument casts
      /// through and yields 1.
      /// </summary>
      public int CompareTo(object obj) {
        return this.CompareTo((ProjLookupKey) obj);
      }

      /// <summary>
      /// Gives the same order as CompareTo(ProjLookupKey). The comp argument is never consulted, so
      /// passing a custom IComparer does not change how the fields are ordered.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) {
        ProjLookupKey obj1 = (ProjLookupKey) obj;
        if (this != null) {
          var projLookupKey = (ProjLookupKey) obj;
          if (projLookupKey != null) {
            int ordinal1 = string.CompareOrdinal(this._path, obj1._path);
            if (ordinal1 < 0)
              return ordinal1;
            if (ordinal1 > 0)
              return ordinal1;
            int projectId1 = this._projectId;
            int projectId2 = obj1._projectId;
            int num1 = projectId1 > projectId2 ? 1 : 0;
            int num2 = projectId1 < projectId2 ? 1 : 0;
            int num3 = num1 - num2;
            if (num3 < 0)
              return num3;
            if (num3 > 0)
              return num3;
            int calendarId1 = this._calendarId;
            int calendarId2 = obj1._calendarId;
            int num4 = calendarId1 > calendarId2 ? 1 : 0;
            int num5 = calendarId1 < calendarId2 ? 1 : 0;
            int num6 = num4 - num5;
            if (num6 < 0)
              return num6;
            return num6 > 0 ? num6 : ScheduleMerge.compareProjLookupKeyTail(this, obj1, null);
          }
          return 1;
        }
        else
          return obj != null ? -1 : 0;
      }

      /// <summary>
      /// Keys that are Equal must hash alike, so hashProjLookupKey has to stay consistent with the
      /// eight fields Equals checks. comp is passed through to it.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        if (this != null)
          return ScheduleMerge.hashProjLookupKey(comp, this, null);
        else
          return 0;
      }

      /// <summary>
      /// Uses F#'s generic equality comparer, so a Dictionary or HashSet keyed on this type gets
      /// the same hash as F# structural equality.
      /// </summary>
      public sealed override int GetHashCode() {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Strings are compared ordinally and case-sensitively. DateTime.Equals compares ticks only,
      /// so two dates that differ only in Kind (Utc against Local) count as equal. comp is not
      /// used.
      /// </summary>
      public bool Equals(ProjLookupKey obj, IEqualityComparer comp) {
        if (this != null)
          return obj != null ? string.Equals(this._path, obj._path) && this._projectId == obj._projectId && (this._calendarId == obj._calendarId && string.Equals(this._shortName, obj._shortName)) && DateTime.Equals(this._projStart, obj._projStart) && (DateTime.Equals(this._projEnd, obj._projEnd) && DateTime.Equals(this._dataDate, obj._dataDate)) && this._scopeLevel == obj._scopeLevel : false;
        else
          return obj == null;
      }

      public bool Equals(object obj, IEqualityComparer comp) {
        return obj is ProjLookupKey projLookupKey && this.Equals(projLookupKey, comp);
      }

      /// <summary>
      /// Performs the same field-by-field test as the comparer overload, so both overloads always
      /// agree.
      /// </summary>
      public bool Equals(ProjLookupKey obj) {
        if (this != null)
          return obj != null ? string.Equals(this._path, obj._path) && this._projectId == obj._projectId && (this._calendarId == obj._calendarId && string.Equals(this._shortName, obj._shortName)) && DateTime.Equals(this._projStart, obj._projStart) && (DateTime.Equals(this._projEnd, obj._projEnd) && DateTime.Equals(this._dataDate, obj._dataDate)) && this._scopeLevel == obj._scopeLevel : false;
        else
          return obj == null;
      }

      /// <summary>
      /// Any object that is not a ProjLookupKey, including null, is unequal.
      /// </summary>
      public sealed override bool Equals(object obj) {
        return obj is ProjLookupKey projLookupKey && this.Equals(projLookupKey);
      }
    }

    /// <summary>
    /// Key made of a path, two ids (succId, predId), two project ids (succProj, predProj) and a
    /// RelationshipType. Ordering uses path and succId before deferring to
    /// comparePredLookupKeyTail, and the hash is mixed inline.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class PredLookupKey : IEquatable<PredLookupKey>, IStructuralEquatable, IComparable<PredLookupKey>, IComparable, IStructuralComparable {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _path;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _succId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _predId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _succProj;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _predProj;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal RelationshipType _relType;
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string path {
        [DebuggerNonUserCode]
        get {
          return this._path;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int succId {
        [DebuggerNonUserCode]
        get {
          return this._succId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public int predId {
        [DebuggerNonUserCode]
        get {
          return this._predId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public int succProj {
        [DebuggerNonUserCode]
        get {
          return this._succProj;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public int predProj {
        [DebuggerNonUserCode]
        get {
          return this._predProj;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public RelationshipType relType {
        [DebuggerNonUserCode]
        get {
          return this._relType;
        }
      }
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PredLookupKey))]
      public PredLookupKey(string path, int succId, int predId, int succProj, int predProj, RelationshipType relType) {
        this._path = path;
        this._succId = succId;
        this._predId = predId;
        this._succProj = succProj;
        this._predProj = predProj;
        this._relType = relType;
      }

      public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PredLookupKey, string>>(new PrintfFormat<FSharpFunc<PredLookupKey, string>, Unit, string, string, PredLookupKey>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Compares path ordinally, then succId with the overflow-free -1/0/1 test. Only a tie on
      /// both reaches comparePredLookupKeyTail, and a null argument returns 1.
      /// </summary>
      public int CompareTo(PredLookupKey obj) {
        if (this != null) {
          if (obj != null) {
            int ordinal1 = string.CompareOrdinal(this._path, obj._path);
            if (ordinal1 < 0)
              return ordinal1;
            if (ordinal1 > 0)
              return ordinal1;
            int succId1 = this._succId;
            int succId2 = obj._succId;
            int num1 = succId1 > succId2 ? 1 : 0;
            int num2 = succId1 < succId2 ? 1 : 0;
            int num3 = num1 - num2;
            if (num3 < 0)
              return num3;
            return num3 > 0 ? num3 : ScheduleMerge.comparePredLookupKeyTail(this, obj, null);
          }
          return 1;
        }
        else
          return obj != null ? -1 : 0;
      }

      public int CompareTo(object obj) {
        return this.CompareTo((PredLookupKey) obj);
      }

      /// <summary>
      /// Same order as CompareTo(PredLookupKey), and comp is ignored. A non-PredLookupKey argument
      /// throws InvalidCastException at the cast.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) {
        PredLookupKey obj1 = (PredLookupKey) obj;
        if (this != null) {
          var predLookupKey = (PredLookupKey) obj;
          if (predLookupKey != null) {
            int ordinal1 = string.CompareOrdinal(this._path, obj1._path);
            if (ordinal1 < 0)
              return ordinal1;
            if (ordinal1 > 0)
              return ordinal1;
            int succId1 = this._succId;
            int succId2 = obj1._succId;
            int num1 = succId1 > succId2 ? 1 : 0;
            int num2 = succId1 < succId2 ? 1 : 0;
            int num3 = num1 - num2;
            if (num3 < 0)
              return num3;
            return num3 > 0 ? num3 : ScheduleMerge.comparePredLookupKeyTail(this, obj1, null);
          }
          return 1;
        }
        else
          return obj != null ? -1 : 0;
      }

      /// <summary>
      /// Folds the fields in reverse declaration order: relType, predProj, succProj, predId,
      /// succId, then path. Each step adds the field to (num &lt;&lt; 6) + (num &gt;&gt; 2) plus a
      /// fixed constant, so position matters and swapping the succId and predId values usually
      /// changes the hash. Sums wrap silently in unchecked arithmetic, and comp is not used.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        if (this != null) {
          int num = 0;
          // Starting from num = 0 both shifts give 0, so num becomes the constant plus relType's
          // underlying int. For example, a relType of 1 gives -1640531526.
          num = -1640531527 + ((int) this._relType + ((num << 6) + (num >> 2)));
          num = -1640531527 + (this._predProj + ((num << 6) + (num >> 2)));
          num = -1640531527 + (this._succProj + ((num << 6) + (num >> 2)));
          num = -1640531527 + (this._predId + ((num << 6) + (num >> 2)));
          num = -1640531527 + (this._succId + ((num << 6) + (num >> 2)));
          // A null path contributes 0. On .NET Core and later, string.GetHashCode is randomized
          // per process, so this hash must not be persisted or compared across runs.
          int x = this._path == null ? 0 : this._path.GetHashCode();
          num = -1640531527 + (x + ((num << 6) + (num >> 2)));
          return num;
        }
        else
          return 0;
      }

      public sealed override int GetHashCode() {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Compares all six fields: path ordinally and case-sensitively, the rest by plain integer
      /// and enum equality. comp is unused, and a null argument is unequal.
      /// </summary>
      public bool Equals(PredLookupKey obj, IEqualityComparer comp) {
        if (this != null)
          return obj != null ? string.Equals(this._path, obj._path) && this._succId == obj._succId && (this._predId == obj._predId && (this._succProj == obj._succProj && (this._predProj == obj._predProj && this._relType == obj._relType))) : false;
        else
          return obj == null;
      }

      public bool Equals(object obj, IEqualityComparer comp) {
        return obj is PredLookupKey predLookupKey && this.Equals(predLookupKey, comp);
      }

      public bool Equals(PredLookupKey obj) {
        if (this != null)
          return obj != null ? string.Equals(this._path, obj._path) && this._succId == obj._succId && (this._predId == obj._predId && (this._succProj == obj._succProj && (this._predProj == obj._predProj && this._relType == obj._relType))) : false;
        else
          return obj == null;
      }

      public sealed override bool Equals(object obj) {
        return obj is PredLookupKey predLookupKey && this.Equals(predLookupKey);
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class WbsLookupKey : IEquatable<WbsLookupKey>, IStructuralEquatable, IComparable<WbsLookupKey>, IComparable, IStructuralComparable {
      /// <summary>
      /// WbsLookupKey holds a path, projId, lineageId, origWbsId, shortName, wbsName and parentId.
      /// It orders by path and projId before its tail helper, and its hashing comes from
      /// hashWbsLookupKey.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _path;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _projId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _lineageId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _origWbsId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _shortName;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _wbsName;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _parentId;
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string path {
        [DebuggerNonUserCode]
        get {
          return this._path;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int projId {
        [DebuggerNonUserCode]
        get {
          return this._projId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public int lineageId {
        [DebuggerNonUserCode]
        get {
          return this._lineageId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public int origWbsId {
        [DebuggerNonUserCode]
        get {
          return this._origWbsId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public string shortName {
        [DebuggerNonUserCode]
        get {
          return this._shortName;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public string wbsName {
        [DebuggerNonUserCode]
        get {
          return this._wbsName;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public int parentId {
        [DebuggerNonUserCode]
        get {
          return this._parentId;
        }
      }
      /// <summary>
      /// Stores all seven values exactly as given, without validation, so null names and paths are
      /// allowed.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WbsLookupKey))]
      public WbsLookupKey(string path, int projId, int lineageId, int origWbsId, string shortName, string wbsName, int parentId) {
        this._path = path;
        this._projId = projId;
        this._lineageId = lineageId;
        this._origWbsId = origWbsId;
        this._shortName = shortName;
        this._wbsName = wbsName;
        this._parentId = parentId;
      }

      public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WbsLookupKey, string>>(new PrintfFormat<FSharpFunc<WbsLookupKey, string>, Unit, string, string, WbsLookupKey>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Compares path ordinally, then projId, then lineageId, each integer with the overflow-free
      /// -1/0/1 test. A null argument returns 1.
      /// </summary>
      public int CompareTo(WbsLookupKey obj) {
        if (this != null) {
          if (obj != null) {
            int ordinal1 = string.CompareOrdinal(this._path, obj._path);
            if (ordinal1 < 0)
              return ordinal1;
            if (ordinal1 > 0)
              return ordinal1;
            int projId1 = this._projId;
            int projId2 = obj._projId;
            int num1 = projId1 > projId2 ? 1 : 0;
            int num2 = projId1 < projId2 ? 1 : 0;
            int num3 = num1 - num2;
            if (num3 < 0)
              return num3;
            if (num3 > 0)
              return num3;
            int lineageId1 = this._lineageId;
            int lineageId2 = obj._lineageId;
            int num4 = lineageId1 > lineageId2 ? 1 : 0;
            int num5 = lineageId1 < lineageId2 ? 1 : 0;
            int num6 = num4 - num5;
            // A negative lineageId result returns at once. Otherwise compareWbsLookupKeyTail
            // receives it as 0 (tie) or 1 (this lineageId larger) and the final sign is decided
            // there.
            return num6 < 0 ? num6 : ScheduleMerge.compareWbsLookupKeyTail(this, obj, num6, null);
          }
          return 1;
        }
        else
          return obj != null ? -1 : 0;
      }

      public int CompareTo(object obj) {
        return this.CompareTo((WbsLookupKey) obj);
      }

      /// <summary>
      /// Follows CompareTo(WbsLookupKey) through path and projId. After a projId tie it calls
      /// compareWbsLookupKeyTail with 0 as the carried value, without comparing lineageId here, and
      /// comp is not used.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) {
        WbsLookupKey obj1 = (WbsLookupKey) obj;
        if (this != null) {
          var wbsLookupKey = (WbsLookupKey) obj;
          if (wbsLookupKey != null) {
            int ordinal1 = string.CompareOrdinal(this._path, obj1._path);
            if (ordinal1 < 0)
              return ordinal1;
            if (ordinal1 > 0)
              return ordinal1;
            int projId1 = this._projId;
            int projId2 = obj1._projId;
            int num1 = projId1 > projId2 ? 1 : 0;
            int num2 = projId1 < projId2 ? 1 : 0;
            int num3 = num1 - num2;
            if (num3 < 0)
              return num3;
            if (num3 > 0)
              return num3;
            // The third argument is the carried comparison result, fixed here at 0.
            return ScheduleMerge.compareWbsLookupKeyTail(this, obj1, 0, null);
          }
          return 1;
        }
        else
          return obj != null ? -1 : 0;
      }

      /// <summary>
      /// Hash comes from hashWbsLookupKey with null in place of comp, so a custom comparer has no
      /// effect on the result.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        if (this != null)
          return ScheduleMerge.hashWbsLookupKey(this, null);
        else
          return 0;
      }

      public sealed override int GetHashCode() {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Checks all seven fields, with strings compared ordinally and case-sensitively. comp is
      /// unused, and a null argument is unequal to any key.
      /// </summary>
      public bool Equals(WbsLookupKey obj, IEqualityComparer comp) {
        if (this != null)
          return obj != null ? string.Equals(this._path, obj._path) && this._projId == obj._projId && (this._lineageId == obj._lineageId && (this._origWbsId == obj._origWbsId && string.Equals(this._shortName, obj._shortName))) && (string.Equals(this._wbsName, obj._wbsName) && this._parentId == obj._parentId) : false;
        else
          return obj == null;
      }
    }
  }
}
