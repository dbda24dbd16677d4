/*
 * Gives value equality, hashing and ordering to small records that tie activity positions to byte
 * strings and that name relationships and worksheet cells. ActivityStrings is compared on an id
 * plus three ByteStringSet2 sets. ActivityStringLookup pairs one shared ActivityStrings with its
 * own ByteStringRef2 arrays, so a lookup first reads the local array and then indexes the shared
 * set. RelationshipIdentity and LineageWorksheetRef are readonly structs ordered field by field,
 * and LinkedPoolProjectTrackingInfo holds an optional destination cell with a mutable list of
 * source cells. Each hash shown here folds fields from last to first using the same shift-and-add
 * step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Drarotro;
using Drarotro.Cs;


using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using static Microsoft.FSharp.Core.Operators;
namespace Da {
  public static partial class ExternalsProject {
    public sealed partial class ActivityStrings : IEquatable<ActivityStrings>, global::System.Collections.IStructuralEquatable {
      /// <summary>
      /// Checks run in a fixed order: _id, then _actIds, _actNames and _actIdNames. The first
      /// mismatch ends the method with false. The caller's comparer is passed to every set
      /// comparison, so a custom comparer changes how the sets match.
      /// </summary>
      public bool Equals(ActivityStrings obj, global::System.Collections.IEqualityComparer comp) {
        // If this is null, the result is true only when obj is also null. A non-null this against
        // a null obj is always false.
        if ((object) this != null) {
          if ((object) obj != null) {
            if (this._id == obj._id) {
              if (HashCompare.GenericEqualityWithComparerIntrinsic<ByteStringSet2>(comp, this._actIds, obj._actIds))
                return HashCompare.GenericEqualityWithComparerIntrinsic<ByteStringSet2>(comp, this._actNames, obj._actNames)
                  ? HashCompare.GenericEqualityWithComparerIntrinsic<ByteStringSet2>(comp, this._actIdNames, obj._actIdNames)
                  : false;
              return false;
            }
            return false;
          }
          return false;
        }
        return (object) obj == null;
      }
      /// <summary>
      /// Anything that is not an ActivityStrings, including null, gives false rather than throwing.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
        if (obj is ActivityStrings a)
          return this.Equals(a, comp);
        return false;
      }
      /// <summary>
      /// Checks the same fields in the same order as the comparer overload, but uses the library's
      /// ER equality in place of a caller-supplied comparer.
      /// </summary>
      public bool Equals(ActivityStrings obj) {
        if ((object) this != null) {
          if ((object) obj != null) {
            if (this._id == obj._id) {
              if (HashCompare.GenericEqualityERIntrinsic<ByteStringSet2>(this._actIds, obj._actIds))
                return HashCompare.GenericEqualityERIntrinsic<ByteStringSet2>(this._actNames, obj._actNames)
                  ? HashCompare.GenericEqualityERIntrinsic<ByteStringSet2>(this._actIdNames, obj._actIdNames)
                  : false;
              return false;
            }
            return false;
          }
          return false;
        }
        return (object) obj == null;
      }
      /// <summary>
      /// Routes through the typed Equals, so both overloads agree for the same pair of values.
      /// </summary>
      public sealed override bool Equals(object obj) {
        if (obj is ActivityStrings a)
          return this.Equals(a);
        return false;
      }
    }

    /// <summary>
    /// Maps positions to activity ids and names without owning the strings. Each position holds a
    /// ByteStringRef2 that is only meaningful against the ActivityStrings in _strings.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class ActivityStringLookup : IEquatable<ActivityStringLookup>, global::System.Collections.IStructuralEquatable {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ActivityStrings _strings;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ByteStringRef2[] _actIds;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ByteStringRef2[] _actNames;
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public ActivityStrings strings {
        [DebuggerNonUserCode] get => this._strings;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public ByteStringRef2[] actIds {
        [DebuggerNonUserCode] get => this._actIds;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public ByteStringRef2[] actNames {
        [DebuggerNonUserCode] get => this._actNames;
      }

      [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicProperties, typeof (ActivityStringLookup))]
      public ActivityStringLookup(ActivityStrings strings, ByteStringRef2[] actIds, ByteStringRef2[] actNames) {
        this._strings = strings;
        this._actIds = actIds;
        this._actNames = actNames;
      }

      /// <summary>
      /// Formats with F#'s "%+A" structured printer, which lists the field names and values.
      /// </summary>
      public override string ToString() => PrintFormatToString(new PrintfFormat<FSharpFunc<ActivityStringLookup, string>, Unit, string, string, ActivityStringLookup>("%+A")).Invoke(this);

      /// <summary>
      /// Folds in _actNames, then _actIds, then _strings. Each step computes num = constant +
      /// (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)), so with num starting at 0 the first
      /// step is just constant + hash(_actNames). Because the order of steps feeds the shifts,
      /// reordering them changes every hash.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
        if ((object) this != null) {
          int num = 0;
          num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, this._actNames) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, this._actIds) + ((num << 6) + (num >> 2)));
          // Calls into _strings with no null guard, so a lookup built with a null strings argument
          // throws here.
          num = -1640531527 + (this._strings.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          return num;
        }
        return 0;
      }

      public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Compares _strings first and only then both arrays. The arrays go through the library's
      /// generic equality with the caller's comparer, which compares them element by element.
      /// </summary>
      public bool Equals(ActivityStringLookup obj, global::System.Collections.IEqualityComparer comp) {
        if ((object) this != null) {
          if ((object) obj != null) {
            ActivityStrings activityStrings1 = this._strings;
            ActivityStrings activityStrings2 = obj._strings;
            return activityStrings1.Equals(activityStrings2, comp) && HashCompare.GenericEqualityWithComparerIntrinsic<ByteStringRef2[]>(comp, this._actIds, obj._actIds) && HashCompare.GenericEqualityWithComparerIntrinsic<ByteStringRef2[]>(comp, this._actNames, obj._actNames);
          }
          return false;
        }
        return (object) obj == null;
      }

      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
        if (obj is ActivityStringLookup a)
          return this.Equals(a, comp);
        return false;
      }

      /// <summary>
      /// Two-step lookup. For example, GetActId(2) reads _actIds[2] to get a ByteStringRef2, then
      /// uses that ref to index _strings._actIds and returns the span found there. An index outside
      /// _actIds throws from the array access before the set is touched.
      /// </summary>
      public ReadOnlySpan<byte> GetActId(int index) => this._strings._actIds[this._actIds[index]];

      /// <summary>
      /// Same two-step path as GetActId, but through _actNames and the shared _actNames set.
      /// </summary>
      public ReadOnlySpan<byte> GetActName(int index) => this._strings._actNames[this._actNames[index]];

      /// <summary>
      /// Uses the same check order as the comparer overload: _strings.Equals first, then ER
      /// equality on _actIds and on _actNames.
      /// </summary>
      public bool Equals(ActivityStringLookup obj) {
        if ((object) this != null) {
          if ((object) obj != null)
            return this._strings.Equals(obj._strings) && HashCompare.GenericEqualityERIntrinsic<ByteStringRef2[]>(this._actIds, obj._actIds) && HashCompare.GenericEqualityERIntrinsic<ByteStringRef2[]>(this._actNames, obj._actNames);
          return false;
        }
        return (object) obj == null;
      }

      public sealed override bool Equals(object obj) {
        if (obj is ActivityStringLookup a)
          return this.Equals(a);
        return false;
      }
    }

    /// <summary>
    /// Identifies a relationship by predecessor index, successor index, relationship type and a
    /// direction flag. A default instance has both indices 0, the zero enum value and false.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.StructAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public readonly struct RelationshipIdentity : IEquatable<RelationshipIdentity>, global::System.Collections.IStructuralEquatable, IComparable<RelationshipIdentity>, IComparable, global::System.Collections.IStructuralComparable {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _predActIdIndex;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _succActIdIndex;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly RelationshipType _relType;
      /// <summary>
      /// Chooses which end RelatedActIdIndex reports, and FlipDirection changes only this field.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly bool _isExternalPredRel;
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int predActIdIndex {
        [DebuggerNonUserCode] get => this._predActIdIndex;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int succActIdIndex {
        [DebuggerNonUserCode] get => this._succActIdIndex;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public RelationshipType relType {
        [DebuggerNonUserCode] get => this._relType;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public bool isExternalPredRel {
        [DebuggerNonUserCode] get => this._isExternalPredRel;
      }

      [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicProperties, typeof (RelationshipIdentity))]
      public RelationshipIdentity(int predActIdIndex, int succActIdIndex, RelationshipType relType, bool isExternalPredRel) {
        this._predActIdIndex = predActIdIndex;
        this._succActIdIndex = succActIdIndex;
        this._relType = relType;
        this._isExternalPredRel = isExternalPredRel;
      }

      public override string ToString() => PrintFormatToString(new PrintfFormat<FSharpFunc<RelationshipIdentity, string>, Unit, string, string, RelationshipIdentity>("%+A")).Invoke(this);

      /// <summary>
      /// Orders lexicographically by pred, then succ, then relType, then the flag. Each step gets
      /// its sign as (a &gt; b) − (a &lt; b), giving −1, 0 or 1 without a subtraction that could
      /// overflow. For example, pred 3 against pred 5 gives 0 − 1 = −1, which is returned at once.
      /// </summary>
      public int CompareTo(RelationshipIdentity obj) {
        int pred1 = this._predActIdIndex;
        int pred2 = obj._predActIdIndex;
        int num1 = (pred1 > pred2 ? 1 : 0) - (pred1 < pred2 ? 1 : 0);
        if (num1 < 0)
          return num1;
        if (num1 > 0)
          return num1;
        int succ1 = this._succActIdIndex;
        int succ2 = obj._succActIdIndex;
        int num2 = (succ1 > succ2 ? 1 : 0) - (succ1 < succ2 ? 1 : 0);
        if (num2 < 0)
          return num2;
        if (num2 > 0)
          return num2;
        RelationshipType relationshipType1 = this._relType;
        RelationshipType relationshipType2 = obj._relType;
        // Enum values are compared by their underlying numbers, so the declaration order of
        // RelationshipType decides this step.
        int num3 = (relationshipType1 > relationshipType2 ? 1 : 0) - (relationshipType1 < relationshipType2 ? 1 : 0);
        if (num3 < 0)
          return num3;
        if (num3 > 0)
          return num3;
        // As the last tiebreak, false sorts before true: true against false gives 1 − 0 = 1.
        return (this._isExternalPredRel ? 1 : 0) - (obj._isExternalPredRel ? 1 : 0);
      }

      /// <summary>
      /// Casts by unboxing. A null argument or any other type throws instead of returning a sign.
      /// </summary>
      public int CompareTo(object obj) => this.CompareTo((RelationshipIdentity) obj);

      /// <summary>
      /// Produces exactly the same order as CompareTo(RelationshipIdentity), checking the same four
      /// fields in the same sequence.
      /// </summary>
      public int CompareTo(object obj, global::System.Collections.IComparer comp) {
        RelationshipIdentity relationshipIdentity = (RelationshipIdentity) obj;
        int pred1 = this._predActIdIndex;
        int pred2 = relationshipIdentity._predActIdIndex;
        int num1 = (pred1 > pred2 ? 1 : 0) - (pred1 < pred2 ? 1 : 0);
        if (num1 < 0)
          return num1;
        if (num1 > 0)
          return num1;
        int succ1 = this._succActIdIndex;
        int succ2 = relationshipIdentity._succActIdIndex;
        int num2 = (succ1 > succ2 ? 1 : 0) - (succ1 < succ2 ? 1 : 0);
        if (num2 < 0)
          return num2;
        if (num2 > 0)
          return num2;
        RelationshipType relationshipType1 = this._relType;
        RelationshipType relationshipType2 = relationshipIdentity._relType;
        int num3 = (relationshipType1 > relationshipType2 ? 1 : 0) - (relationshipType1 < relationshipType2 ? 1 : 0);
        if (num3 < 0)
          return num3;
        if (num3 > 0)
          return num3;
        return (this._isExternalPredRel ? 1 : 0) - (relationshipIdentity._isExternalPredRel ? 1 : 0);
      }

      /// <summary>
      /// Folds the flag, relType, succ and pred into the hash, last-declared field first. Since all
      /// four fields feed the hash and Equals compares those same four, equal values always hash
      /// equally.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
        int num = 0;
        num = -1640531527 + ((this._isExternalPredRel ? 1 : 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((int) this._relType + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this._succActIdIndex + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this._predActIdIndex + ((num << 6) + (num >> 2)));
        return num;
      }

      public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Two values are equal only when all four fields match, which is the same case in which
      /// CompareTo returns 0.
      /// </summary>
      public bool Equals(RelationshipIdentity obj, global::System.Collections.IEqualityComparer comp) {
        if (this._predActIdIndex == obj._predActIdIndex && this._succActIdIndex == obj._succActIdIndex && this._relType == obj._relType)
          return this._isExternalPredRel == obj._isExternalPredRel;
        return false;
      }

      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
        return obj is RelationshipIdentity && this.Equals((RelationshipIdentity) obj, comp);
      }

      /// <summary>
      /// Returns pred when the flag is set and succ otherwise. For example, with pred 4 and succ 9
      /// the result is 4 if the flag is true and 9 if it is false.
      /// </summary>
      public int RelatedActIdIndex => !this._isExternalPredRel ? this._succActIdIndex : this._predActIdIndex;

      /// <summary>
      /// Keeps both indices and the type and inverts only the flag, so RelatedActIdIndex switches
      /// to the other end. The result is a new value and the original is left as it was. Flipping
      /// twice gives a value equal to the start.
      /// </summary>
      public RelationshipIdentity FlipDirection() {
        RelationshipIdentity relationshipIdentity = this;
        return new RelationshipIdentity(relationshipIdentity._predActIdIndex, relationshipIdentity._succActIdIndex, relationshipIdentity._relType, !this._isExternalPredRel);
      }

      public bool Equals(RelationshipIdentity obj) {
        if (this._predActIdIndex == obj._predActIdIndex && this._succActIdIndex == obj._succActIdIndex && this._relType == obj._relType)
          return this._isExternalPredRel == obj._isExternalPredRel;
        return false;
      }

      public override bool Equals(object obj) {
        return obj is RelationshipIdentity && this.Equals((RelationshipIdentity) obj);
      }
    }

    /// <summary>
    /// Names a cell by lineage index, row and column. Values order by lineage first, then row, then
    /// column, so cells of one lineage sort together in row-major order.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.StructAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public readonly struct LineageWorksheetRef : IEquatable<LineageWorksheetRef>, global::System.Collections.IStructuralEquatable, IComparable<LineageWorksheetRef>, IComparable, global::System.Collections.IStructuralComparable {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _lineageIdx;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _row;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _col;
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int lineageIdx {
        [DebuggerNonUserCode] get => this._lineageIdx;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int row {
        [DebuggerNonUserCode] get => this._row;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public int col {
        [DebuggerNonUserCode] get => this._col;
      }

      [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicProperties, typeof (LineageWorksheetRef))]
      public LineageWorksheetRef(int lineageIdx, int row, int col) {
        this._lineageIdx = lineageIdx;
        this._row = row;
        this._col = col;
      }

      public override string ToString() => PrintFormatToString(new PrintfFormat<FSharpFunc<LineageWorksheetRef, string>, Unit, string, string, LineageWorksheetRef>("%+A")).Invoke(this);

      /// <summary>
      /// Uses the same sign-per-field pattern as RelationshipIdentity. For example, (1,2,7) against
      /// (1,3,0) stops at row with −1, and the column is never read.
      /// </summary>
      public int CompareTo(LineageWorksheetRef obj) {
        int lineage1 = this._lineageIdx;
        int lineage2 = obj._lineageIdx;
        int num1 = (lineage1 > lineage2 ? 1 : 0) - (lineage1 < lineage2 ? 1 : 0);
        if (num1 < 0)
          return num1;
        if (num1 > 0)
          return num1;
        int row1 = this._row;
        int row2 = obj._row;
        int num2 = (row1 > row2 ? 1 : 0) - (row1 < row2 ? 1 : 0);
        if (num2 < 0)
          return num2;
        if (num2 > 0)
          return num2;
        int col1 = this._col;
        int col2 = obj._col;
        return (col1 > col2 ? 1 : 0) - (col1 < col2 ? 1 : 0);
      }

      public int CompareTo(object obj) => this.CompareTo((LineageWorksheetRef) obj);

      /// <summary>
      /// Casts by unboxing, so null or a different type throws. The ordering is the same as the
      /// typed CompareTo.
      /// </summary>
      public int CompareTo(object obj, global::System.Collections.IComparer comp) {
        LineageWorksheetRef lineageWorksheetRef = (LineageWorksheetRef) obj;
        int lineage1 = this._lineageIdx;
        int lineage2 = lineageWorksheetRef._lineageIdx;
        int num1 = (lineage1 > lineage2 ? 1 : 0) - (lineage1 < lineage2 ? 1 : 0);
        if (num1 < 0)
          return num1;
        if (num1 > 0)
          return num1;
        int row1 = this._row;
        int row2 = lineageWorksheetRef._row;
        int num2 = (row1 > row2 ? 1 : 0) - (row1 < row2 ? 1 : 0);
        if (num2 < 0)
          return num2;
        if (num2 > 0)
          return num2;
        int col1 = this._col;
        int col2 = lineageWorksheetRef._col;
        return (col1 > col2 ? 1 : 0) - (col1 < col2 ? 1 : 0);
      }

      /// <summary>
      /// Folds col, then row, then lineageIdx, reversing the declaration order, in step with Equals
      /// on these three fields.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
        int num = 0;
        num = -1640531527 + (this._col + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this._row + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this._lineageIdx + ((num << 6) + (num >> 2)));
        return num;
      }

      public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Matches only when lineage, row and column are all equal, which agrees with CompareTo
      /// returning 0.
      /// </summary>
      public bool Equals(LineageWorksheetRef obj, global::System.Collections.IEqualityComparer comp) {
        if (this._lineageIdx == obj._lineageIdx && this._row == obj._row)
          return this._col == obj._col;
        return false;
      }

      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
        return obj is LineageWorksheetRef && this.Equals((LineageWorksheetRef) obj, comp);
      }

      public bool Equals(LineageWorksheetRef obj) {
        if (this._lineageIdx == obj._lineageIdx && this._row == obj._row)
          return this._col == obj._col;
        return false;
      }

      public override bool Equals(object obj) {
        return obj is LineageWorksheetRef && this.Equals((LineageWorksheetRef) obj);
      }
    }

    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed partial class LinkedPoolProjectTrackingInfo : IEquatable<LinkedPoolProjectTrackingInfo>, global::System.Collections.IStructuralEquatable {
      /// <summary>
      /// The one field here open to change from outside, both directly and through the destination
      /// setter. ValueNone stands for no destination cell.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpValueOption<LineageWorksheetRef> _destination;
      /// <summary>
      /// Held by reference. Callers that add to or remove from the list returned by sources change
      /// this object in place, and so change its hash.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal List<LineageWorksheetRef> _sources;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpValueOption<LineageWorksheetRef> destination {
        [DebuggerNonUserCode] get => this._destination;
        [DebuggerNonUserCode] set => this._destination = value;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public List<LineageWorksheetRef> sources {
        [DebuggerNonUserCode] get => this._sources;
      }

      [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicProperties, typeof (LinkedPoolProjectTrackingInfo))]
      public LinkedPoolProjectTrackingInfo(FSharpValueOption<LineageWorksheetRef> destination, List<LineageWorksheetRef> sources) {
        this._destination = destination;
        this._sources = sources;
      }

      public override string ToString() => PrintFormatToString(new PrintfFormat<FSharpFunc<LinkedPoolProjectTrackingInfo, string>, Unit, string, string, LinkedPoolProjectTrackingInfo>("%+A")).Invoke(this);

      /// <summary>
      /// Hashes _sources first and then _destination, using the same shift-and-add step as the
      /// other records. Because both fields can change after construction, the hash of a stored
      /// instance can change with them.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
        if ((object) this != null) {
          int num = 0;
          num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, this._sources) + ((num << 6) + (num >> 2)));
          // Reads the field into a local before calling GetHashCode(comp) on that value.
          FSharpValueOption<LineageWorksheetRef> fsharpValueOption = this._destination;
          num = -1640531527 + (fsharpValueOption.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          return num;
        }
        return 0;
      }

      /// <summary>
      /// Uses the library's generic equality comparer, so it gives the same result as
      /// GetHashCode(comp) called with that comparer.
      /// </summary>
      public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
  }
}
