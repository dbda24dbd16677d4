/*
 * Defines immutable data records: a network revision activity context, a calendar diff category, a
 * label with its calendar diff shift labels and layout values, a calendar assignment revision root
 * node, and an internal two-case Addition/Removal tag. Each record keeps its constructor arguments
 * in readonly fields, exposes them through getter properties, and implements value equality and
 * hashing over those fields. Each record has two equality paths: a comparer-taking overload for
 * structural equality, and a plain overload for IEquatable and object.Equals. The calendar diff
 * category also defines a total ordering. Text forms come from FSharp.Core structured printing,
 * not hand-written formatting.
 */
using static Da.Types;
using Da.Shared;
using Microsoft.FSharp.Core;
using Drarotro;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Da {

  public static partial class TimelineDetails
  {
    public sealed partial class NetworkRevisionDetailActivityDataContext : IEquatable<NetworkRevisionDetailActivityDataContext>, IStructuralEquatable {
      /// <summary>
      /// Produces the record's text through FSharp.Core's %+A structured formatting, the same text
      /// sprintf with that format would give.
      /// </summary>
      public override string ToString() =>
           PrintFormatToString(
        new PrintfFormat<FSharpFunc<NetworkRevisionDetailActivityDataContext, string>, Unit, string, string, NetworkRevisionDetailActivityDataContext>(
          "%+A")).Invoke(this);

      /// <summary>
      /// Folds each field into the running value as hash = -1640531527 + (fieldHash + (hash
      /// &lt;&lt; 6) + (hash &gt;&gt; 2)), in the order successorType, iconMode, activityView, so
      /// the result depends on field order as well as field values. On the first step hash is still
      /// 0, so a successorType whose int value is 2 gives -1640531525. In the default unchecked
      /// context the shifts and additions wrap instead of throwing.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        if (this != null) {
          int result;
          int hash;
          hash = 0;
          hash = -1640531527 + ((int) this.successorType + ((hash << 6) + (hash >> 2)));
          hash = -1640531527 + ((int) this.iconMode + ((hash << 6) + (hash >> 2)));
          hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<GlobalActivityView>(comp, this.activityView) + ((hash << 6) + (hash >> 2)));
          result = hash;
          return result;
        }
        else {
          return 0;
        }

      }

      /// <summary>
      /// Hashes with the F# generic equality comparer, so it agrees with the comparer-taking
      /// overload when that comparer is passed.
      /// </summary>
      public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Checks activityView through the caller's comparer, then the two remaining fields with ==,
      /// and stops at the first mismatch.
      /// </summary>
      public bool Equals(NetworkRevisionDetailActivityDataContext obj, IEqualityComparer comp) {
        if (this != null) {
          if (obj != null) {
            return
             LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<GlobalActivityView>(comp, this.activityView, obj.activityView) &&
             this.iconMode == obj.iconMode &&
             this.successorType == obj.successorType;
          }
          else {
            return false;
          }
        }
        else {
          return obj == null;
        }
      }

      /// <summary>
      /// Any argument that is not this record type, null included, gives false before the comparer
      /// is consulted.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) {
        var self = this;
        var other = obj as NetworkRevisionDetailActivityDataContext;
        if (other != null) {
          return self.Equals(other, comp);
        }
        return false;
      }

      /// <summary>
      /// Same field checks as the comparer overload, but activityView goes through F# generic
      /// equality with no caller-supplied comparer.
      /// </summary>
      public bool Equals(NetworkRevisionDetailActivityDataContext obj) {
        if (this != null) {
          if (obj != null) {
            return
             LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.activityView, obj.activityView) &&
             this.iconMode == obj.iconMode &&
             this.successorType == obj.successorType;
          }
          else {
            return false;
          }
        }
        else {
          return obj == null;
        }
      }

      /// <summary>
      /// A null or differently typed argument returns false instead of throwing.
      /// </summary>
      public sealed override bool Equals(object obj) {
        var other = obj as NetworkRevisionDetailActivityDataContext;
        if (other != null) {
          return Equals(other);
        }
        return false;
      }
    }

    /// <summary>
    /// Compared first by isStandard and then by numEditedDays, with equality and hashing over the
    /// same two fields.
    /// </summary>
    [Serializable]
    public sealed class CalendarDiffCategoryDataContext : IEquatable<CalendarDiffCategoryDataContext>, IStructuralEquatable, IComparable<CalendarDiffCategoryDataContext>, IComparable, IStructuralComparable {
      /// <summary>
      /// These fields are set only in the constructor, and CompareTo, Equals and GetHashCode read
      /// them directly rather than through the properties.
      /// </summary>
      internal readonly bool _isStandard;
      internal readonly int _numEditedDays;

      public bool isStandard =>
            this._isStandard;

      public int numEditedDays =>
              this._numEditedDays;

      /// <summary>
      /// DynamicDependency makes a trimmer keep this type's public and non-public fields and
      /// properties whenever the constructor is kept, so reflection-based printing still finds
      /// them.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CalendarDiffCategoryDataContext))]
      public CalendarDiffCategoryDataContext(bool isStandard, int numEditedDays) {
        this._isStandard = isStandard;
        this._numEditedDays = numEditedDays;
      }

      public override string ToString() =>
           PrintFormatToString(
        new PrintfFormat<FSharpFunc<CalendarDiffCategoryDataContext, string>, Unit, string, string, CalendarDiffCategoryDataContext>(
          "%+A")).Invoke(this);

      /// <summary>
      /// Orders records by isStandard, with false before true, and breaks ties by ascending
      /// numEditedDays. A null argument sorts before any instance.
      /// </summary>
      public int CompareTo(CalendarDiffCategoryDataContext obj) {
        if (this != null) {
          if (obj != null) {
            int result;
            // Converting each flag to 0 or 1 turns the flag check into a subtraction: this false
            // against other true gives 0 - 1 = -1.
            result = (this._isStandard ? 1 : 0) - (obj._isStandard ? 1 : 0);
            if (result < 0) {
              return result;
            }
            else if (result > 0) {
              return result;
            }
            int left;
            left = this._numEditedDays;
            var right = obj._numEditedDays;
            // Yields exactly -1, 0 or 1 without subtracting the counts, so extremes such as
            // int.MinValue against 1 cannot overflow into the wrong sign. For example, 2 against 7
            // gives 0 - 1 = -1.
            return (left > right ? 1 : 0) - (left < right ? 1 : 0);
          }
          else {
            return 1;
          }
        }
        else if (obj != null) {
          return -1;
        }
        return 0;
      }

      /// <summary>
      /// An argument of another type makes the cast throw InvalidCastException. A null argument
      /// casts to null and returns 1.
      /// </summary>
      public int CompareTo(object obj) => CompareTo((CalendarDiffCategoryDataContext) obj);

      /// <summary>
      /// Applies the same ordering as the typed CompareTo. Both fields are primitives, so the
      /// result does not depend on comp.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) {
        var other = (CalendarDiffCategoryDataContext) obj;
        if (this != null) {
          if ((CalendarDiffCategoryDataContext) obj != null) {
            int result;
            result = (this._isStandard ? 1 : 0) - (other._isStandard ? 1 : 0);
            if (result < 0) {
              return result;
            }
            else if (result > 0) {
              return result;
            }
            else {
              var left = this._numEditedDays;
              var right = other._numEditedDays;
              return (left > right ? 1 : 0) - (left < right ? 1 : 0);
            }
          }
          else {
            return 1;
          }
        }
        else if ((CalendarDiffCategoryDataContext) obj != null) {
          return -1;
        }
        else {
          return 0;
        }
      }

      /// <summary>
      /// Mixes numEditedDays first and isStandard (as 0 or 1) second, with the same shift-and-add
      /// step as the other records. For example, with 3 edited days the first step gives
      /// -1640531527 + 3 = -1640531524, and then the flag is mixed into that value.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        if (this != null) {
          int result;
          int hash;
          hash = 0;
          hash = -1640531527 + (this._numEditedDays + ((hash << 6) + (hash >> 2)));
          hash = -1640531527 + ((this._isStandard ? 1 : 0) + ((hash << 6) + (hash >> 2)));
          result = hash;
          return result;
        }
        else {
          return 0;
        }

      }

      public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Both fields are primitives, so this overload and the plain Equals return the same answer
      /// for any comparer.
      /// </summary>
      public bool Equals(CalendarDiffCategoryDataContext obj, IEqualityComparer comp) {
        if (this != null) {
          if (obj != null) {
            return this._isStandard == obj._isStandard ? this._numEditedDays == obj._numEditedDays : false;
          }
          else {
            return false;
          }
        }
        else {
          return obj == null;
        }
      }

      public bool Equals(object obj, IEqualityComparer comp) {
        var self = this;
        var other = obj as CalendarDiffCategoryDataContext;
        if (other != null) {
          return self.Equals(other, comp);
        }
        return false;
      }

      public bool Equals(CalendarDiffCategoryDataContext obj) {
        if (this != null) {
          if (obj != null) {
            return this._isStandard == obj._isStandard ? this._numEditedDays == obj._numEditedDays : false;
          }
          else {
            return false;
          }
        }
        else {
          return obj == null;
        }
      }

      public sealed override bool Equals(object obj) {
        var other = obj as CalendarDiffCategoryDataContext;
        if (other != null) {
          return Equals(other);
        }
        return false;
      }
    }

    /// <summary>
    /// Holds one label and its shift labels along with display values: two monospace flags, a
    /// minimum label width, an emphasis flag and a left indentation.
    /// </summary>
    [Serializable]
    public sealed class CalendarDiffLabeledShiftsDataContext : IEquatable<CalendarDiffLabeledShiftsDataContext>, IStructuralEquatable {
      internal readonly string _label;
      internal readonly bool _isLabelMonospace;
      internal readonly double _labelMinWidth;
      internal readonly bool _isEmphasized;
      /// <summary>
      /// Stored by reference as passed in, so a mutable or lazy sequence stays shared with the
      /// caller, and equality examines whatever it yields at that time.
      /// </summary>
      internal readonly IEnumerable<CalendarDiffShiftLabel> _shiftLabels;
      internal readonly bool _areShiftLabelsMonospace;
      internal readonly double _leftIndentation;

      public string label =>
            this._label;

      public bool isLabelMonospace =>
            this._isLabelMonospace;

      public double labelMinWidth =>
            this._labelMinWidth;

      public bool isEmphasized =>
            this._isEmphasized;

      public IEnumerable<CalendarDiffShiftLabel> shiftLabels =>
            this._shiftLabels;

      public bool areShiftLabelsMonospace =>
            this._areShiftLabelsMonospace;

      public double leftIndentation =>
            this._leftIndentation;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CalendarDiffLabeledShiftsDataContext))]
      public CalendarDiffLabeledShiftsDataContext(string label, bool isLabelMonospace, double labelMinWidth, bool isEmphasized, IEnumerable<CalendarDiffShiftLabel> shiftLabels, bool areShiftLabelsMonospace, double leftIndentation) {
        this._label = label;
        this._isLabelMonospace = isLabelMonospace;
        this._labelMinWidth = labelMinWidth;
        this._isEmphasized = isEmphasized;
        this._shiftLabels = shiftLabels;
        this._areShiftLabelsMonospace = areShiftLabelsMonospace;
        this._leftIndentation = leftIndentation;
      }

      public override string ToString() =>
           PrintFormatToString(
        new PrintfFormat<FSharpFunc<CalendarDiffLabeledShiftsDataContext, string>, Unit, string, string, CalendarDiffLabeledShiftsDataContext>(
          "%+A")).Invoke(this);

      /// <summary>
      /// Hashing is delegated to calendarDiffLabeledShiftsHash with the caller's comparer, this
      /// record and null. The parameterless GetHashCode supplies the F# generic equality comparer.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        return this != null ? TimelineDetails.calendarDiffLabeledShiftsHash(comp, this, null) : 0;
      }

      public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Compares all seven fields in declaration order and stops at the first mismatch. Labels use
      /// ordinal string.Equals, so two null labels are equal. The doubles use ==, so a NaN width or
      /// indentation makes this overload return false even against the same instance. Only
      /// shiftLabels goes through comp.
      /// </summary>
      public bool Equals(CalendarDiffLabeledShiftsDataContext obj, IEqualityComparer comp) {
        if (this != null) {
          if (obj != null) {
            return
             string.Equals(this._label, obj._label) &&
             this._isLabelMonospace == obj._isLabelMonospace &&
             this._labelMinWidth == obj._labelMinWidth &&
             this._isEmphasized == obj._isEmphasized &&
             LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IEnumerable<CalendarDiffShiftLabel>>(comp, this._shiftLabels, obj._shiftLabels) &&
             this._areShiftLabelsMonospace == obj._areShiftLabelsMonospace &&
             this._leftIndentation == obj._leftIndentation;
          }
          else {
            return false;
          }
        }
        else {
          return obj == null;
        }
      }

      public bool Equals(object obj, IEqualityComparer comp) {
        var self = this;
        var other = obj as CalendarDiffLabeledShiftsDataContext;
        if (other != null) {
          return self.Equals(other, comp);
        }
        return false;
      }

      /// <summary>
      /// A non-null argument is handed to calendarDiffLabeledShiftsEquals with null as the third
      /// argument. This overload does not use the field-by-field comparison above.
      /// </summary>
      public bool Equals(CalendarDiffLabeledShiftsDataContext obj) {
        if (this != null) {
          return obj != null ? TimelineDetails.calendarDiffLabeledShiftsEquals(this, obj, null) : false;
        }
        else {
          return obj == null;
        }
      }

      public sealed override bool Equals(object obj) {
        var other = obj as CalendarDiffLabeledShiftsDataContext;
        if (other != null) {
          return Equals(other);
        }
        return false;
      }
    }

    /// <summary>
    /// Holds an activity view typed only as object, together with the calendar names before and
    /// after. Either name may be null, and both hashing and equality accept that.
    /// </summary>
    [Serializable]
    public sealed class CalendarAssigmentRevisedRootNodeDataContext : IEquatable<CalendarAssigmentRevisedRootNodeDataContext>, IStructuralEquatable {
      internal readonly object _activityView;
      internal readonly string _beforeCalendarName;
      internal readonly string _afterCalendarName;

      public object activityView =>
            this._activityView;

      public string beforeCalendarName =>
            this._beforeCalendarName;

      public string afterCalendarName =>
            this._afterCalendarName;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CalendarAssigmentRevisedRootNodeDataContext))]
      public CalendarAssigmentRevisedRootNodeDataContext(object activityView, string beforeCalendarName, string afterCalendarName) {
        this._activityView = activityView;
        this._beforeCalendarName = beforeCalendarName;
        this._afterCalendarName = afterCalendarName;
      }

      public override string ToString() =>
           PrintFormatToString(
        new PrintfFormat<FSharpFunc<CalendarAssigmentRevisedRootNodeDataContext, string>, Unit, string, string, CalendarAssigmentRevisedRootNodeDataContext>(
          "%+A")).Invoke(this);

      /// <summary>
      /// Mixes afterCalendarName first, then beforeCalendarName, then activityView, which is the
      /// reverse of declaration order. String hashes on .NET Core are randomized per process, so
      /// this value is not stable across runs.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        if (this != null) {
          int result;
          int hash;
          hash = 0;
          var afterName = this._afterCalendarName;
          int afterHash;
          // A null name contributes 0, so null and a string whose hash happens to be 0 cannot be
          // told apart here. Equality still tells them apart.
          afterHash = afterName != null
            ? afterName.GetHashCode()
            : 0;
          hash = -1640531527 + (afterHash + ((hash << 6) + (hash >> 2)));
          var beforeName = this._beforeCalendarName;
          int beforeHash;
          beforeHash = beforeName != null
            ? beforeName.GetHashCode()
            : 0;
          hash = -1640531527 + (beforeHash + ((hash << 6) + (hash >> 2)));
          hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, this._activityView) + ((hash << 6) + (hash >> 2)));
          result = hash;
          return result;
        }
        else {
          return 0;
        }

      }

      public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// activityView goes through the caller's comparer. Both names use ordinal, null-tolerant
      /// string.Equals.
      /// </summary>
      public bool Equals(CalendarAssigmentRevisedRootNodeDataContext obj, IEqualityComparer comp) {
        if (this != null) {
          if (obj != null) {
            return
             LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object>(comp, this._activityView, obj._activityView) &&
             string.Equals(this._beforeCalendarName, obj._beforeCalendarName) &&
             string.Equals(this._afterCalendarName, obj._afterCalendarName);
          }
          else {
            return false;
          }
        }
        else {
          return obj == null;
        }
      }

      public bool Equals(object obj, IEqualityComparer comp) {
        var self = this;
        var other = obj as CalendarAssigmentRevisedRootNodeDataContext;
        if (other != null) {
          return self.Equals(other, comp);
        }
        return false;
      }

      /// <summary>
      /// Uses the same name checks as the comparer overload, but compares activityView with F#
      /// generic equality and no external comparer.
      /// </summary>
      public bool Equals(CalendarAssigmentRevisedRootNodeDataContext obj) {
        if (this != null) {
          if (obj != null) {
            return
             LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._activityView, obj._activityView) &&
             string.Equals(this._beforeCalendarName, obj._beforeCalendarName) &&
             string.Equals(this._afterCalendarName, obj._afterCalendarName);
          }
          else {
            return false;
          }
        }
        else {
          return obj == null;
        }
      }

      public sealed override bool Equals(object obj) {
        var other = obj as CalendarAssigmentRevisedRootNodeDataContext;
        if (other != null) {
          return Equals(other);
        }
        return false;
      }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType | SourceConstructFlags.NonPublicRepresentation)]
    internal partial struct DiffType : IEquatable<DiffType>, IStructuralEquatable, IComparable<DiffType>, IComparable, IStructuralComparable {
      /// <summary>
      /// Case number: 0 means Addition and 1 means Removal. A default(DiffType) therefore reads as
      /// Addition.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _tag;
      /// <summary>
      /// Each read returns a new value with tag 0. IsAddition checks the same number through Tag.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static DiffType Addition {
        [DebuggerNonUserCode]
        get => new DiffType(0);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool IsAddition => Tag == 0;

      /// <summary>
      /// Each read returns a new value with tag 1, which IsRemoval checks for.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static DiffType Removal {
        [DebuggerNonUserCode]
        get => new DiffType(1);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool IsRemoval => Tag == 1;

      /// <summary>
      /// Stores the tag exactly as given. The two case properties pass 0 and 1.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DiffType))]
      [DebuggerNonUserCode]
      internal DiffType(int _tag) {
        this._tag = _tag;
      }

      /// <summary>
      /// Read-only view of _tag, used by IsAddition and IsRemoval.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int Tag {
        [DebuggerNonUserCode]
        get => _tag;
      }


      /// <summary>
      /// Supplies the text for the DebuggerDisplay attribute above, where nq shows it without
      /// surrounding quotes. The text comes from FSharp.Core %A formatting of this struct.
      /// </summary>
      [System.Runtime.CompilerServices.SpecialName]
      [DebuggerNonUserCode]
      internal object __DebugDisplay() =>       PrintFormatToString(
          new PrintfFormat<FSharpFunc<DiffType, string>, Unit, string, string, string>(
            "%+0.8A")).Invoke(this);
    }
  }

}
