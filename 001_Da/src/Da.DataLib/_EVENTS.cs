/*
 * Defines three immutable F# record event types that carry integer identifiers and change details:
 * one for an activity's external successor, one for a relationship lag, and one for a WBS node.
 * The constructor sets each type's values once in readonly fields, and read-only properties expose
 * them. Equality, hashing and ordering are structural. Ordering starts with the first field and
 * moves to the next only on a tie, equality checks the fields in the same order, and hashing folds
 * them from last to first. The comparer-taking overloads serve IStructuralComparable and
 * IStructuralEquatable, and the parameterless ones serve the generic interfaces and the object
 * overrides.
 */
namespace Da;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;


/// <summary>F# record ActivityExternalSuccessorModifiedEvent</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ActivityExternalSuccessorModifiedEvent : IEquatable<ActivityExternalSuccessorModifiedEvent>, IStructuralEquatable, IComparable<ActivityExternalSuccessorModifiedEvent>, IComparable, IStructuralComparable
{
  /// <summary>
  /// Backing field for actId. It is hidden from the debugger's variable view because the actId
  /// property already shows the value.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly int _actId;

  /// <summary>
  /// Comparison, hashing and equality for this field are delegated to ExternalRelationshipChange's
  /// own members, so its rules decide the order whenever actId ties.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly ExternalRelationshipChange _modification;

  /// <summary>
  /// Last tiebreaker in CompareTo. As a bool, false orders before true.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly bool _afterAreExternalRelsActive;

  /// <summary>Represents a F# expression which evaluates to a function that reads the property "actId"</summary>
  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public int actId => this._actId;

  /// <summary>Represents a F# expression which evaluates to a function that reads the property "modification"</summary>
  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public ExternalRelationshipChange modification => this._modification;

  /// <summary>Represents a F# expression which evaluates to a function that reads the property "afterAreExternalRelsActive"</summary>
  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public bool afterAreExternalRelsActive => this._afterAreExternalRelsActive;

  /// <summary>
  /// DynamicDependency tells the trimmer to keep every public and non-public field and property of
  /// this type whenever this constructor is kept, so reflection-based formatting such as %+A in
  /// ToString can still find them.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ActivityExternalSuccessorModifiedEvent))]
  public ActivityExternalSuccessorModifiedEvent(int actId, ExternalRelationshipChange modification, bool afterAreExternalRelsActive)
  {
    // Fields are assigned only here, so an instance's hash code and ordering cannot change while
    // it sits in a set or dictionary.
    this._actId = actId;
    this._modification = modification;
    this._afterAreExternalRelsActive = afterAreExternalRelsActive;
  }

  /// <summary>
  /// Formats with F# structured printing ("%+A"), which lays out the record with its field names. A
  /// new format object is built on every call.
  /// </summary>
  public override string ToString() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActivityExternalSuccessorModifiedEvent, string>>(new PrintfFormat<FSharpFunc<ActivityExternalSuccessorModifiedEvent, string>, Unit, string, string, ActivityExternalSuccessorModifiedEvent>("%+A")).Invoke(this); }

  /// <summary>
  /// Orders by actId, then modification, then afterAreExternalRelsActive, and returns at the first
  /// nonzero result. A null argument ranks below any instance, so a non-null this returns 1.
  /// </summary>
  public int CompareTo(ActivityExternalSuccessorModifiedEvent obj)
  {
    if ((this) != null)
    {
      if (obj != null)
      {
        int num;
        IComparer genericComparer = LanguagePrimitives.GenericComparer;
        // Produces -1, 0 or 1 from two comparisons instead of a subtraction, which could overflow
        // for far-apart ints. For example, actId 5 against 9 gives 0 - 1 = -1.
        num = ((this._actId > obj._actId) ? 1 : 0) - ((this._actId < obj._actId) ? 1 : 0);
        if (num < 0)
          return num;
        else if (num > 0)
          return num;
        genericComparer = LanguagePrimitives.GenericComparer;
        // A tie on actId falls to the modification's structural comparison, using F#'s generic
        // comparer.
        num = this._modification.CompareTo(obj._modification, genericComparer);
        if (num < 0)
          return num;
        else if (num > 0)
          return num;
        genericComparer = LanguagePrimitives.GenericComparer;
        // bool.CompareTo puts false before true, so when all earlier fields are equal, the event
        // whose flag is false sorts first.
        return (this._afterAreExternalRelsActive).CompareTo(obj._afterAreExternalRelsActive);
      }
      else
      {
        return 1;
      }
    }
    else
    {
      // The null-this branch mirrors the other branch: null against null gives 0, and null against
      // an instance gives -1.
      if (obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }

    }
  }

  /// <summary>
  /// The cast throws InvalidCastException when obj is another type. A null obj passes the cast and
  /// reaches the typed overload, which returns 1.
  /// </summary>
  public int CompareTo(object obj) { return CompareTo((ActivityExternalSuccessorModifiedEvent)obj); }

  /// <summary>
  /// Uses the same field order as the typed overload, but forwards the caller's comparer to the
  /// modification comparison, so a supplied IComparer can change how modification values rank.
  /// </summary>
  public int CompareTo(object obj, System.Collections.IComparer comp)
  {
    // The cast comes first, so an object of another type throws InvalidCastException before any
    // field is read.
    var objTyped = (ActivityExternalSuccessorModifiedEvent)obj;
    if ((this) != null)
    {
      if ((ActivityExternalSuccessorModifiedEvent)obj != null)
      {
        int num;
        num = ((this._actId > objTyped._actId) ? 1 : 0) - ((this._actId < objTyped._actId) ? 1 : 0);
        if (num < 0)
          return num;
        else if (num > 0)
          return num;
        num = this._modification.CompareTo(objTyped._modification, comp);
        if (num < 0)
          return num;
        else if (num > 0)
          return num;
        return (this._afterAreExternalRelsActive).CompareTo(objTyped._afterAreExternalRelsActive);
      }
      else
      {
        return 1;
      }
    }
    else
    {
      if ((ActivityExternalSuccessorModifiedEvent)obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }

    }
  }

  /// <summary>
  /// Folds the fields from last to first. Each step adds the field's value to the running value
  /// shifted left by 6 plus the running value shifted right by 2, then adds -1640531527. With the
  /// flag false, the first step gives -1640531527 + (0 + 0 + 0) = -1640531527.
  /// </summary>
  public int GetHashCode(System.Collections.IEqualityComparer comp)
  {
    if ((this) != null)
    {
      int num = 0;
      // The flag contributes 1 or 0.
      num = -1640531527 + ((this._afterAreExternalRelsActive ? 1 : 0) + ((num << 6) + (num >> 2)));
      // The comparer goes to modification so that this hash follows the same comparer as the
      // Equals(obj, comp) overload.
      num = -1640531527 + (this._modification.GetHashCode(comp) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (this._actId + ((num << 6) + (num >> 2)));
      return num;
    }
    return 0;
  }

  /// <summary>
  /// Routes through the structural hash with F#'s generic equality comparer, so the override and
  /// the IStructuralEquatable form agree when given that comparer.
  /// </summary>
  public override int GetHashCode() { return ((IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer); }
  /// <summary>
  /// The is pattern fails for null and for other types, so both return false instead of throwing.
  /// </summary>
  public bool Equals(object obj, System.Collections.IEqualityComparer comp) { return obj is ActivityExternalSuccessorModifiedEvent objTyped ? this.Equals(objTyped, comp) : false; }
  /// <summary>
  /// Checks actId, then modification with the supplied comparer, then the flag. The first mismatch
  /// returns false.
  /// </summary>
  public bool Equals(ActivityExternalSuccessorModifiedEvent obj, System.Collections.IEqualityComparer comp)
  {
    if ((this) != null)
    {
      if (obj != null)
      {
        if (this._actId == obj._actId)
        {
          if (this._modification.Equals(obj._modification, comp))
          {
            return this._afterAreExternalRelsActive == obj._afterAreExternalRelsActive;
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    else
    {
      // A null this equals only null.
      return (obj == null);
    }
  }

  /// <summary>
  /// Delegates to the typed Equals, which checks modification with its own Equals rather than with
  /// a supplied comparer.
  /// </summary>
  public override bool Equals(object obj) { return obj is ActivityExternalSuccessorModifiedEvent objTyped ? ((this).Equals(objTyped)) : (false); }
  public bool Equals(ActivityExternalSuccessorModifiedEvent obj)
  {
    if ((this) != null)
    {
      if (obj != null)
      {
        if (this._actId == obj._actId)
        {
          // Unlike the comparer overload, this check calls modification's Equals without a
          // comparer.
          if (this._modification.Equals(obj._modification))
          {
            return this._afterAreExternalRelsActive == obj._afterAreExternalRelsActive;
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    else
    {
      return (obj == null);
    }
  }
}

/// <summary>F# record LagChangedEvent</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class LagChangedEvent : IEquatable<LagChangedEvent>, IStructuralEquatable, IComparable<LagChangedEvent>, IComparable, IStructuralComparable
{
  /// <summary>
  /// relId is the first sort key. After a relId tie, LagChangedEventOrder decides the order.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly int _relId;

  /// <summary>
  /// predId and succId take part in equality and hashing alongside relId.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly int _predId;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly int _succId;

  /// <summary>
  /// beforeLag and afterLag feed Delta, which subtracts beforeLag from afterLag. For example,
  /// beforeLag 5 and afterLag 2 give Delta -3.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly int _beforeLag;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly int _afterLag;

  /// <summary>Represents a F# expression which evaluates to a function that reads the property "relId"</summary>
  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public int relId => this._relId;

  /// <summary>Represents a F# expression which evaluates to a function that reads the property "predId"</summary>
  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public int predId => this._predId;

  /// <summary>Represents a F# expression which evaluates to a function that reads the property "succId"</summary>
  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public int succId => this._succId;

  /// <summary>Represents a F# expression which evaluates to a function that reads the property "beforeLag"</summary>
  [CompilationMapping(SourceConstructFlags.Field, 3)]
  public int beforeLag => this._beforeLag;

  /// <summary>Represents a F# expression which evaluates to a function that reads the property "afterLag"</summary>
  [CompilationMapping(SourceConstructFlags.Field, 4)]
  public int afterLag => this._afterLag;

  /// <summary>
  /// Keeps all fields and properties of this type for reflection whenever the trimmer keeps this
  /// constructor.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LagChangedEvent))]
  public LagChangedEvent(int relId, int predId, int succId, int beforeLag, int afterLag)
  {
    // Assigned only here, so hash and ordering stay fixed for the life of the instance.
    this._relId = relId;
    this._predId = predId;
    this._succId = succId;
    this._beforeLag = beforeLag;
    this._afterLag = afterLag;
  }

  /// <summary>
  /// Prints the record through F# "%+A" structured formatting.
  /// </summary>
  public override string ToString() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LagChangedEvent, string>>(new PrintfFormat<FSharpFunc<LagChangedEvent, string>, Unit, string, string, LagChangedEvent>("%+A")).Invoke(this); }

  /// <summary>
  /// Compares relId with the same -1/0/1 test. On a tie, the decision passes to
  /// LagChangedEventOrder.CompareRemaining.
  /// </summary>
  public int CompareTo(LagChangedEvent obj)
  {
    if ((this) != null)
    {
      if (obj != null)
      {
        int num;
        IComparer genericComparer = LanguagePrimitives.GenericComparer;
        num = ((this._relId > obj._relId) ? 1 : 0) - ((this._relId < obj._relId) ? 1 : 0);
        if (num < 0)
          return num;
        else if (num > 0)
          return num;
        // The third argument is null, so no comparer is supplied to the remaining comparison.
        return LagChangedEventOrder.CompareRemaining(this, obj, null);
      }
      else
      {
        return 1;
      }
    }
    else
    {
      if (obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }

    }
  }

  /// <summary>
  /// Throws InvalidCastException for another type. A null obj reaches the typed overload and gives
  /// 1.
  /// </summary>
  public int CompareTo(object obj) { return CompareTo((LagChangedEvent)obj); }

  /// <summary>
  /// Compares relId locally, then hands ties to LagChangedEventOrder.CompareRemainingStructural.
  /// The comp parameter is not passed on; that call receives null.
  /// </summary>
  public int CompareTo(object obj, System.Collections.IComparer comp)
  {
    // The cast runs before any field access, so a wrong type throws at once.
    var objTyped = (LagChangedEvent)obj;
    if ((this) != null)
    {
      if ((LagChangedEvent)obj != null)
      {
        int num;
        num = ((this._relId > objTyped._relId) ? 1 : 0) - ((this._relId < objTyped._relId) ? 1 : 0);
        if (num < 0)
          return num;
        else if (num > 0)
          return num;
        return LagChangedEventOrder.CompareRemainingStructural(this, objTyped, null);
      }
      else
      {
        return 1;
      }
    }
    else
    {
      if ((LagChangedEvent)obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }

    }
  }

  /// <summary>
  /// Folds afterLag, beforeLag, succId, predId and relId in that order. comp is unused because
  /// every field is an int. With afterLag 0, the first step yields -1640531527.
  /// </summary>
  public int GetHashCode(System.Collections.IEqualityComparer comp)
  {
    if ((this) != null)
    {
      int num = 0;
      num = -1640531527 + (this._afterLag + ((num << 6) + (num >> 2)));
      num = -1640531527 + (this._beforeLag + ((num << 6) + (num >> 2)));
      num = -1640531527 + (this._succId + ((num << 6) + (num >> 2)));
      num = -1640531527 + (this._predId + ((num << 6) + (num >> 2)));
      num = -1640531527 + (this._relId + ((num << 6) + (num >> 2)));
      return num;
    }
    return 0;
  }

  /// <summary>
  /// Goes through the structural hash with F#'s generic equality comparer, so both hash entry
  /// points give the same number here.
  /// </summary>
  public override int GetHashCode() { return ((IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer); }
  /// <summary>
  /// Returns false for null or any other type.
  /// </summary>
  public bool Equals(object obj, System.Collections.IEqualityComparer comp) { return obj is LagChangedEvent objTyped ? this.Equals(objTyped, comp) : false; }
  /// <summary>
  /// Checks relId, predId, succId, beforeLag and afterLag in turn. All five must match.
  /// </summary>
  public bool Equals(LagChangedEvent obj, System.Collections.IEqualityComparer comp)
  {
    if ((this) != null)
    {
      if (obj != null)
      {
        if (this._relId == obj._relId)
        {
          if (this._predId == obj._predId)
          {
            if (this._succId == obj._succId)
            {
              if (this._beforeLag == obj._beforeLag)
              {
                return this._afterLag == obj._afterLag;
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    else
    {
      // A null this equals only null.
      return (obj == null);
    }
  }

  /// <summary>Event Delta = AfterLag - BeforeLag, can be negative if the lag decreased.</summary>
  public int Delta => this._afterLag - this._beforeLag;
  /// <summary>
  /// Delegates to the typed Equals, and returns false for null or a foreign type.
  /// </summary>
  public override bool Equals(object obj) { return obj is LagChangedEvent objTyped ? ((this).Equals(objTyped)) : (false); }
  /// <summary>
  /// Uses the same five checks as the comparer overload. A comparer would change nothing here,
  /// since every field is an int.
  /// </summary>
  public bool Equals(LagChangedEvent obj)
  {
    if ((this) != null)
    {
      if (obj != null)
      {
        if (this._relId == obj._relId)
        {
          if (this._predId == obj._predId)
          {
            if (this._succId == obj._succId)
            {
              if (this._beforeLag == obj._beforeLag)
              {
                return this._afterLag == obj._afterLag;
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    else
    {
      return (obj == null);
    }
  }
}

/// <summary>F# record WbsNodeAddedOrRemovedEvent</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WbsNodeAddedOrRemovedEvent : IEquatable<WbsNodeAddedOrRemovedEvent>, IStructuralEquatable, IComparable<WbsNodeAddedOrRemovedEvent>, IComparable, IStructuralComparable
{
  /// <summary>
  /// wbsNodeId is the primary sort key and the last field folded into the hash.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly int _wbsNodeId;

  /// <summary>
  /// sourceProject is the second sort key, used only when wbsNodeId ties.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly int _sourceProject;

  /// <summary>
  /// isAdded is the final tiebreaker. It orders false before true and hashes as 1 or 0.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly bool _isAdded;

  /// <summary>Represents a F# expression which evaluates to a function that reads the property "wbsNodeId"</summary>
  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public int wbsNodeId => this._wbsNodeId;

  /// <summary>Represents a F# expression which evaluates to a function that reads the property "sourceProject"</summary>
  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public int sourceProject => this._sourceProject;

  /// <summary>Represents a F# expression which evaluates to a function that reads the property "isAdded"</summary>
  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public bool isAdded => this._isAdded;

  /// <summary>
  /// Keeps all fields and properties of this type for reflection whenever the trimmer keeps this
  /// constructor.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WbsNodeAddedOrRemovedEvent))]
  public WbsNodeAddedOrRemovedEvent(int wbsNodeId, int sourceProject, bool isAdded)
  {
    // Assigned only here, so the ordering and hash of an instance never change.
    this._wbsNodeId = wbsNodeId;
    this._sourceProject = sourceProject;
    this._isAdded = isAdded;
  }

  /// <summary>
  /// Prints the record through F# "%+A" structured formatting.
  /// </summary>
  public override string ToString() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WbsNodeAddedOrRemovedEvent, string>>(new PrintfFormat<FSharpFunc<WbsNodeAddedOrRemovedEvent, string>, Unit, string, string, WbsNodeAddedOrRemovedEvent>("%+A")).Invoke(this); }

  /// <summary>
  /// Orders by wbsNodeId, then sourceProject, then isAdded. For example, two events for node 7 in
  /// project 2 that differ only in isAdded put the one with isAdded false first.
  /// </summary>
  public int CompareTo(WbsNodeAddedOrRemovedEvent obj)
  {
    if ((this) != null)
    {
      if (obj != null)
      {
        int num;
        IComparer genericComparer = LanguagePrimitives.GenericComparer;
        // The two comparisons give -1, 0 or 1 without subtracting, so far-apart ids cannot
        // overflow.
        num = ((this._wbsNodeId > obj._wbsNodeId) ? 1 : 0) - ((this._wbsNodeId < obj._wbsNodeId) ? 1 : 0);
        if (num < 0)
          return num;
        else if (num > 0)
          return num;
        genericComparer = LanguagePrimitives.GenericComparer;
        num = ((this._sourceProject > obj._sourceProject) ? 1 : 0) - ((this._sourceProject < obj._sourceProject) ? 1 : 0);
        if (num < 0)
          return num;
        else if (num > 0)
          return num;
        genericComparer = LanguagePrimitives.GenericComparer;
        return (this._isAdded).CompareTo(obj._isAdded);
      }
      else
      {
        return 1;
      }
    }
    else
    {
      if (obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }

    }
  }

  /// <summary>
  /// Throws InvalidCastException for another type. A null obj reaches the typed overload and gives
  /// 1.
  /// </summary>
  public int CompareTo(object obj) { return CompareTo((WbsNodeAddedOrRemovedEvent)obj); }

  /// <summary>
  /// comp goes unused, since the int and bool fields compare directly. The result therefore matches
  /// the typed overload.
  /// </summary>
  public int CompareTo(object obj, System.Collections.IComparer comp)
  {
    var objTyped = (WbsNodeAddedOrRemovedEvent)obj;
    if ((this) != null)
    {
      if ((WbsNodeAddedOrRemovedEvent)obj != null)
      {
        int num;
        num = ((this._wbsNodeId > objTyped._wbsNodeId) ? 1 : 0) - ((this._wbsNodeId < objTyped._wbsNodeId) ? 1 : 0);
        if (num < 0)
          return num;
        else if (num > 0)
          return num;
        num = ((this._sourceProject > objTyped._sourceProject) ? 1 : 0) - ((this._sourceProject < objTyped._sourceProject) ? 1 : 0);
        if (num < 0)
          return num;
        else if (num > 0)
          return num;
        return (this._isAdded).CompareTo(objTyped._isAdded);
      }
      else
      {
        return 1;
      }
    }
    else
    {
      if ((WbsNodeAddedOrRemovedEvent)obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }

    }
  }

  /// <summary>
  /// Folds isAdded, sourceProject and wbsNodeId in that order. With isAdded false, the first step
  /// gives -1640531527 + (0 + 0 + 0) = -1640531527.
  /// </summary>
  public int GetHashCode(System.Collections.IEqualityComparer comp)
  {
    if ((this) != null)
    {
      int num = 0;
      num = -1640531527 + ((this._isAdded ? 1 : 0) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (this._sourceProject + ((num << 6) + (num >> 2)));
      num = -1640531527 + (this._wbsNodeId + ((num << 6) + (num >> 2)));
      return num;
    }
    return 0;
  }

  /// <summary>
  /// Goes through the structural hash with F#'s generic equality comparer, so both hash entry
  /// points agree.
  /// </summary>
  public override int GetHashCode() { return ((IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer); }
  /// <summary>
  /// The is pattern returns false for null and for other types.
  /// </summary>
  public bool Equals(object obj, System.Collections.IEqualityComparer comp) { return obj is WbsNodeAddedOrRemovedEvent objTyped ? this.Equals(objTyped, comp) : false; }
  /// <summary>
  /// Checks wbsNodeId, then sourceProject, then isAdded. comp is not needed for these field types.
  /// </summary>
  public bool Equals(WbsNodeAddedOrRemovedEvent obj, System.Collections.IEqualityComparer comp)
  {
    if ((this) != null)
    {
      if (obj != null)
      {
        if (this._wbsNodeId == obj._wbsNodeId)
        {
          if (this._sourceProject == obj._sourceProject)
          {
            return this._isAdded == obj._isAdded;
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    else
    {
      // A null this equals only null.
      return (obj == null);
    }
  }

  /// <summary>
  /// Delegates to the typed Equals, and returns false for null or a foreign type.
  /// </summary>
  public override bool Equals(object obj) { return obj is WbsNodeAddedOrRemovedEvent objTyped ? ((this).Equals(objTyped)) : (false); }
  /// <summary>
  /// Uses the same three checks as the comparer overload, so both equality paths agree.
  /// </summary>
  public bool Equals(WbsNodeAddedOrRemovedEvent obj)
  {
    if ((this) != null)
    {
      if (obj != null)
      {
        if (this._wbsNodeId == obj._wbsNodeId)
        {
          if (this._sourceProject == obj._sourceProject)
          {
            return this._isAdded == obj._isAdded;
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    else
    {
      return (obj == null);
    }
  }
}
