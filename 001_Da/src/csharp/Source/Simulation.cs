/*
 * Defines the settings that drive a schedule simulation, together with the value semantics they
 * need to act as keys and to be sorted. ActivityProgressMode is a closed set of three cases, each
 * backed by one shared instance and an integer tag that decides equality, order and hash.
 * SimulationParameters bundles a BackwardPassTarget, a near-critical limit, a progress mode and
 * two flags. It compares, equates and hashes those values field by field, in a fixed order.
 * DiffSimulation pairs a customized diff with one SimulationParameters and carries internal arrays
 * and counters, and CachedGo's object-level equality hands off to its typed overload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Drarotro.Scheduling;
using static Drarotro.Scheduling.Engine;
using UtilFs.Collections;

namespace Da
{
public static partial class Simulation
{

/// <summary>
/// A three-valued mode whose only identity is _tag (0, 1 or 2). The static properties hand out
/// shared instances, and all comparison members look at the tag alone, never at object identity.
/// </summary>
[Serializable]
[CompilationMapping (SourceConstructFlags.SumType)]
[DebuggerDisplay ("{__DebugDisplay(),nq}")]
[StructLayout (LayoutKind.Auto, CharSet = CharSet.Auto)]
public sealed class ActivityProgressMode : IEquatable<ActivityProgressMode>,
                                          IStructuralEquatable, 
                                          IComparable<ActivityProgressMode>, 
                                          IComparable, 
                                          IStructuralComparable
{
  /// <summary>
  /// Fixed per instance by the constructor. The Is properties, CompareTo, GetHashCode and Equals
  /// all read it, so the numbering 0, 1, 2 sets the sort order of the cases.
  /// </summary>
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal readonly int _tag;

  /// <summary>
  /// Every read of AllRDChanges returns this one object, so the case costs no allocation per use.
  /// Equality still goes through the tag rather than the reference.
  /// </summary>
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal static readonly ActivityProgressMode _unique_AllRDChanges = new ActivityProgressMode (0);

  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal static readonly ActivityProgressMode _unique_RDReductions = new ActivityProgressMode (1);

  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal static readonly ActivityProgressMode _unique_CappedRDReductions = new ActivityProgressMode (2);

  /// <summary>
  /// Internal, so code outside the assembly can only reach the three shared instances. Any new tag
  /// value passed here would sort and hash by its number but satisfy none of the Is properties.
  /// </summary>
  [DynamicDependency (DynamicallyAccessedMemberTypes.PublicFields |
                           DynamicallyAccessedMemberTypes.NonPublicFields |
                           DynamicallyAccessedMemberTypes.PublicNestedTypes |
                           DynamicallyAccessedMemberTypes.NonPublicNestedTypes |
                           DynamicallyAccessedMemberTypes.PublicProperties |
                           DynamicallyAccessedMemberTypes.NonPublicProperties, 
                      typeof (ActivityProgressMode))]
  [DebuggerNonUserCode]
  internal ActivityProgressMode (int _tag)
  {
    this._tag = _tag;
  }

  [DebuggerNonUserCode]
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  public static ActivityProgressMode AllRDChanges {
    [CompilationMapping (SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    get {
      return _unique_AllRDChanges;
    }
  }

  [DebuggerNonUserCode]
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  public bool IsAllRDChanges {
    [DebuggerNonUserCode]
    get {
      // A tag test rather than a reference test, so it also holds for any other instance built
      // with tag 0.
      return Tag == 0;
    }
  }

  [DebuggerNonUserCode]
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  public static ActivityProgressMode RDReductions {
    [CompilationMapping (SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    get {
      return _unique_RDReductions;
    }
  }

  [DebuggerNonUserCode]
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  public bool IsRDReductions {
    [DebuggerNonUserCode]
    get {
      return Tag == 1;
    }
  }

  [DebuggerNonUserCode]
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  public static ActivityProgressMode CappedRDReductions {
    [CompilationMapping (SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    get {
      return _unique_CappedRDReductions;
    }
  }

  [DebuggerNonUserCode]
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  public bool IsCappedRDReductions {
    [DebuggerNonUserCode]
    get {
      return Tag == 2;
    }
  }

  /// <summary>
  /// The raw case number, which is the same value CompareTo subtracts and GetHashCode returns.
  /// </summary>
  [DebuggerNonUserCode]
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  public int Tag {
    [DebuggerNonUserCode]
    get {
      return _tag;
    }
  }

  /// <summary>
  /// Feeds the DebuggerDisplay attribute on the class. It formats the case with FSharp.Core's
  /// structured printf, so the debugger shows the case name instead of the type name.
  /// </summary>
  [SpecialName]
  [DebuggerNonUserCode]
  internal object __DebugDisplay ()
  {
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActivityProgressMode, string>> (
      new PrintfFormat<FSharpFunc<ActivityProgressMode, string>, Unit, string, string, string> ("%+0.8A")).Invoke (this);
  }
  
   /// <summary>
   /// Uses FSharp.Core's structured "%+A" formatting, which prints the case name for each of the
   /// three modes.
   /// </summary>
   public override string ToString ()
   {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActivityProgressMode, string>> (
                 new PrintfFormat<FSharpFunc<ActivityProgressMode, string>, Unit, string, string, ActivityProgressMode> ("%+A")).Invoke (this);
   }

   /// <summary>
   /// Orders by tag, so AllRDChanges &lt; RDReductions &lt; CappedRDReductions. A null argument
   /// sorts below any instance, so the method returns 1.
   /// </summary>
   public int CompareTo (ActivityProgressMode obj) 
   {
      if (this != null) { 
         if (obj != null) {
            int a; 
            int b_tag; 
            int a_tag; 
            b_tag = _tag; 
            a_tag = obj._tag; 
            // b_tag is this instance's tag and a_tag is the argument's. For
            // CappedRDReductions.CompareTo(AllRDChanges), that gives 2 - 0 = 2. The result is a
            // tag difference rather than -1/0/1, so callers should test only its sign.
            if (b_tag == a_tag) { a = 0;} else { a = b_tag - a_tag; }
            {return a;}
            }
         else
            {
              {return 1;}
            }
         }
      else
         {
            if (obj != null) {
                  {return -1;}
                  }
               else
                  {
                     {return 0;}
                  }
         }
    }

   /// <summary>
   /// The direct cast throws InvalidCastException for a non-ActivityProgressMode argument. A null
   /// argument passes the cast and then compares as 1.
   /// </summary>
   public int CompareTo (object obj)
   {
      ActivityProgressMode a; 
      a = (ActivityProgressMode)obj;
      return CompareTo (a);
   }

   /// <summary>
   /// The comparer is not consulted: two integer tags need no custom comparison. The result matches
   /// CompareTo(ActivityProgressMode), including the null cases.
   /// </summary>
   public int CompareTo (object obj, IComparer comp) 
   {
      ActivityProgressMode other = (ActivityProgressMode)obj;
      if (this != null) { 
         if (other != null) 
            {  
            int a, b, c; 
            a = _tag; 
            b = other._tag; 
            if (a == b) { c = 0; } else { c = a - b; }
            {return c;}
            }
         else
            {
              {return 1;}
            }
         }
      else
         { 
            if (other != null) {
                  {return -1;}
                  }
               else
                  {
                     {return 0;}
                  }
         }
      }
 
   /// <summary>
   /// The hash is the tag itself, 0, 1 or 2, and the comparer argument is ignored. This stays
   /// consistent with Equals, which also compares only tags.
   /// </summary>
   public int GetHashCode (IEqualityComparer comp)
   {
      if (this != null) {
         {return _tag;}
      }
      else
         {
            {return 0;}
         }
   }

   /// <summary>
   /// Routes through the comparer overload, which gives the same tag-valued hash.
   /// </summary>
   public sealed override int GetHashCode ()
   {
      return GetHashCode (LanguagePrimitives.GenericEqualityComparer);
   }

   /// <summary>
   /// Equal exactly when the tags match. The comparer is unused, and a null argument yields false.
   /// </summary>
   public bool Equals (ActivityProgressMode obj, IEqualityComparer comp)
   {
      if (this != null) { 
         if (obj != null) 
            { 
            int a, b;
            a = _tag; 
            b = obj._tag; 
            {return a == b;} 
            }
         else
            {
              {return false;}
            }
         }
      else
         { 
            {return !(obj != null);}
         }
   }
  
   /// <summary>
   /// The "as" conversion turns a null or differently typed argument into a plain false instead of
   /// an exception.
   /// </summary>
   public bool Equals (object obj, IEqualityComparer comp)
   {
      ActivityProgressMode y; 
      ActivityProgressMode x; 
      x = this;
      y = obj as ActivityProgressMode;
      if (y != null) {
            {return x.Equals (y, comp);}
            }
         else
            {
               {return false;}
            }
   }

   /// <summary>
   /// Same tag test as the comparer overload. This is the IEquatable path used by generic
   /// collections.
   /// </summary>
   public bool Equals (ActivityProgressMode obj)
   {
      if (this != null) { 
         if (obj != null) 
            { 
            int a, b;
            a = _tag; 
            b = obj._tag; 
            {return a == b;} 
            }
         else
            {
              {return false;}
            }
         }
      else
         { 
            {return !(obj != null);}
         }
   }
   
   /// <summary>
   /// Gives false for null or any other type; otherwise defers to the typed Equals, keeping object
   /// equality in line with the tag-based hash.
   /// </summary>
   public sealed override bool Equals (object obj)
   {
      ActivityProgressMode y;
      y = obj as ActivityProgressMode;
      if (y != null) {
            {return Equals (y);}
            }
         else
            {
               {return false;}
            }
   }
}

/// <summary>
/// An immutable-by-interface record of five simulation settings. Its equality, ordering and hashing
/// are structural over all five fields, so two separately built instances with the same values are
/// interchangeable as dictionary keys.
/// </summary>
[Serializable]
[CompilationMapping (SourceConstructFlags.RecordType)]
public sealed class SimulationParameters : IEquatable<SimulationParameters>, 
                                           IStructuralEquatable, 
                                           IComparable<SimulationParameters>, 
                                           IComparable, 
                                           IStructuralComparable
{
   /// <summary>
   /// Passed in unchecked, yet comparison, equality and hashing all call methods on it. The value
   /// therefore needs to be non-null for those members to work.
   /// </summary>
   [CompilationMapping (SourceConstructFlags.Field, 0)]
   public BackwardPassTarget target {
      [DebuggerNonUserCode]
      get {
         return _target;
      }
   }

   /// <summary>
   /// Stored as given, with no range check; the constructor accepts negative or zero values.
   /// </summary>
   [CompilationMapping (SourceConstructFlags.Field, 1)]
   public int nearCriticalMax {
      [DebuggerNonUserCode]
      get {
         return _nearCriticalMax;
      }
   }

   /// <summary>
   /// Must be non-null for the same reason as target: CompareTo, Equals and GetHashCode call into
   /// it.
   /// </summary>
   [CompilationMapping (SourceConstructFlags.Field, 2)]
   public ActivityProgressMode progressMode {
      [DebuggerNonUserCode]
      get {
         return _progressMode;
      }
   }

   [CompilationMapping (SourceConstructFlags.Field, 3)]
   public bool treatIrregularActualsAsProgress {
      [DebuggerNonUserCode]
      get {
         return _treatIrregularActualsAsProgress;
      }
   }

   [CompilationMapping (SourceConstructFlags.Field, 4)]
   public bool createSyntheticActuals {
      [DebuggerNonUserCode]
      get {
         return _createSyntheticActuals;
      }
   }
   
   /// <summary>
   /// The backing fields are internal and not readonly, so code in the same assembly can change
   /// them. Doing that on an instance already used as a hash key would move it to a different
   /// bucket.
   /// </summary>
   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal BackwardPassTarget _target;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _nearCriticalMax;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal ActivityProgressMode _progressMode;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal bool _treatIrregularActualsAsProgress;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal bool _createSyntheticActuals;

   /// <summary>
   /// Copies each argument into its backing field, without validation or defaulting.
   /// </summary>
   [DynamicDependency (DynamicallyAccessedMemberTypes.PublicFields | 
                        DynamicallyAccessedMemberTypes.NonPublicFields |
                        DynamicallyAccessedMemberTypes.PublicProperties |
                        DynamicallyAccessedMemberTypes.NonPublicProperties, 
                       typeof (SimulationParameters))]
   public SimulationParameters (BackwardPassTarget target, int nearCriticalMax, 
      ActivityProgressMode progressMode, 
      bool treatIrregularActualsAsProgress, bool createSyntheticActuals)
   {
      _target = target;
      _nearCriticalMax = nearCriticalMax;
      _progressMode = progressMode;
      _treatIrregularActualsAsProgress = treatIrregularActualsAsProgress;
      _createSyntheticActuals = createSyntheticActuals;
   }

   public override string ToString ()
   {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SimulationParameters, string>> (
        new PrintfFormat<FSharpFunc<SimulationParameters, string>, Unit, string, string, SimulationParameters> ("%+A")).Invoke (this);
   }

   /// <summary>
   /// Lexicographic order over target, nearCriticalMax, progressMode,
   /// treatIrregularActualsAsProgress and createSyntheticActuals. Each later field is consulted
   /// only when all earlier ones tie.
   /// </summary>
   public int CompareTo (SimulationParameters obj)
   { 
      if (this != null) { 
         if (obj != null) 
            { 
            int a, b, c, d, e, f;
            IComparer comp; 
            comp = LanguagePrimitives.GenericComparer; 
            a = _target.CompareTo (obj._target, comp); 
            if (a == 0) 
               {
               comp = LanguagePrimitives.GenericComparer; 
               b = _nearCriticalMax; 
               c = obj._nearCriticalMax; 
               // Produces -1, 0 or 1 without subtracting. Unlike b - c, this cannot overflow for
               // extreme ints. For example, b = 3, c = 7 gives 0 - 1 = -1.
               d = (b > c ? 1 : 0) - (b < c ? 1 : 0);
               if (d == 0) { 
                  comp = LanguagePrimitives.GenericComparer; 
                  e = _progressMode.CompareTo (obj._progressMode, comp); 
                  if (e == 0) { 
                     comp = LanguagePrimitives.GenericComparer; 
                     // Treats false as 0 and true as 1, so false sorts first. For example, false
                     // against true gives 0 - 1 = -1.
                     f = (_treatIrregularActualsAsProgress ? 1 : 0) - (obj._treatIrregularActualsAsProgress ? 1 : 0);
                     if (f == 0) { 
                        comp = LanguagePrimitives.GenericComparer;
                        {return (_createSyntheticActuals ? 1 : 0) - (obj._createSyntheticActuals ? 1 : 0);}
                        }
                     else
                        {
                           {return f;}
                        }
                     }
                  else
                     {
                        {return e;}
                     }
                  } 
               else
                  {
                     {return d;}
                  }
               }
            else
               {
                  {return a;}
               }
            }
         else
            {
              {return 1;}
            }
         }
      else
         {
            if (obj != null) {
                  {return -1;}
                  }
               else
                  {
                     {return 0;}
                  }
         }
   }

   /// <summary>
   /// The direct cast throws InvalidCastException on a foreign type. A null argument reaches the
   /// typed overload and returns 1.
   /// </summary>
   public int CompareTo (object obj)
   {
      SimulationParameters x;
      x = (SimulationParameters)obj;
      return CompareTo (x);
   }

   /// <summary>
   /// Same field order and tie-breaking as CompareTo(SimulationParameters). The difference is that
   /// the caller's comparer, not GenericComparer, goes to target and progressMode.
   /// </summary>
   public int CompareTo (object obj, IComparer comp)
   { 
      SimulationParameters other = (SimulationParameters)obj;
      if (this != null) { 
         if (other != null) 
            {  
            int a, b, c, d, e;
            a = _target.CompareTo (other._target, comp); 
            if (a == 0) 
               {
               b = _nearCriticalMax; 
               c = other._nearCriticalMax; 
               d = (b > c ? 1 : 0) - (b < c ? 1 : 0);
               if (d == 0) { 
                  e = _progressMode.CompareTo (other._progressMode, comp); 
                  if (e == 0) { 
                     int a_1, b_1;
                     a_1 = (_treatIrregularActualsAsProgress ? 1 : 0) - (other._treatIrregularActualsAsProgress ? 1 : 0);
                     if (a_1 == 0) { 
                        b_1 = (_createSyntheticActuals ? 1 : 0) - (other._createSyntheticActuals ? 1 : 0);
                        {return b_1;}
                        }
                     else
                        {
                           {return a_1;}
                        }
                     }
                  else
                     {
                        {return e;}
                     }
                  } 
               else
                  {
                     {return d;}
                  }
               }
            else
               {
                  {return a;}
               }
            }
         else
            {
              {return 1;}
            }
         }
      else
         { 
            if (other != null) {
                  {return -1;}
                  }
               else
                  {
                     {return 0;}
                  }
         }
      }
   
   /// <summary>
   /// Folds the five fields into one int, starting from createSyntheticActuals and ending with
   /// target. Each step mixes the running value with its left and right shifts, so the hash depends
   /// on both the values and their positions.
   /// </summary>
   public int GetHashCode (IEqualityComparer comp)
   {
      if (this != null) {
         int e;
         e = 0;
         // With e = 0 and createSyntheticActuals true, this step gives -1640531527 + (1 + 0) =
         // -1640531526. If the flag is false, the result is -1640531527.
         e = -1640531527 + ((_createSyntheticActuals ? 1 : 0) + ((e << 6) + (e >> 2)));
         e = -1640531527 + ((_treatIrregularActualsAsProgress ? 1 : 0) + ((e << 6) + (e >> 2)));
         e = -1640531527 + (_progressMode.GetHashCode (comp) + ((e << 6) + (e >> 2)));
         e = -1640531527 + (_nearCriticalMax + ((e << 6) + (e >> 2)));
         e = -1640531527 + (_target.GetHashCode (comp) + ((e << 6) + (e >> 2)));
         {return e;}
         }
      else
         {
            {return 0;}
         }
   }
   
   /// <summary>
   /// Uses FSharp.Core's generic equality comparer so the parameterless hash agrees with the
   /// structural one.
   /// </summary>
   public sealed override int GetHashCode ()
   {
      return GetHashCode (LanguagePrimitives.GenericEqualityComparer);
   }

   /// <summary>
   /// Short-circuits at the first differing field, in the same order CompareTo uses, and passes the
   /// comparer to target and progressMode. A null argument yields false.
   /// </summary>
   public bool Equals (SimulationParameters obj, IEqualityComparer comp)
   {
      if (this != null) { 
         if (obj != null) 
            { 
            if (_target.Equals (obj._target, comp)) { 
               if (_nearCriticalMax == obj._nearCriticalMax) { 
                  if (_progressMode.Equals (obj._progressMode, comp)) { 
                     if (_treatIrregularActualsAsProgress == obj._treatIrregularActualsAsProgress) {
                        {return _createSyntheticActuals == obj._createSyntheticActuals;}
                        }
                     else
                        {
                           {return false;}
                        }
                     }
                  else
                     {
                        {return false;}
                     }
                  }
               else
                  {
                     {return false;}
                  }
               }
            else
               {
                  {return false;}
               }
            }
         else
            {
              {return false;}
            }
         }
      else
         { 
            {return !(obj != null);}
         }
   }

   /// <summary>
   /// Returns false when the argument is null or not a SimulationParameters; otherwise applies the
   /// comparer-based field checks.
   /// </summary>
   public bool Equals (object obj, IEqualityComparer comp)
   {
      SimulationParameters y; 
      SimulationParameters x;
      x = this;
      y = obj as SimulationParameters; 
      if (y != null) { 
         {return x.Equals (y, comp);}
         }
      else
         {
            {return false;}
         }
   }

   /// <summary>
   /// Same field order as the comparer overload, but target and progressMode use their own
   /// parameterless Equals.
   /// </summary>
   public bool Equals (SimulationParameters obj)
   {
      if (this != null) { 
         if (obj != null) 
            { 
            if (_target.Equals (obj._target)) { 
               if (_nearCriticalMax == obj._nearCriticalMax) { 
                  if (_progressMode.Equals (obj._progressMode)) { 
                     if (_treatIrregularActualsAsProgress == obj._treatIrregularActualsAsProgress) {
                        {return _createSyntheticActuals == obj._createSyntheticActuals;}
                        }
                     else
                        {
                           {return false;}
                        }
                     }
                  else
                     {
                        {return false;}
                     }
                  }
               else
                  {
                     {return false;}
                  }
               }
            else
               {
                  {return false;}
               }
            }
         else
            {
              {return false;}
            }
         }
      else
         { 
            {return !(obj != null);}
         }
   }
   
   /// <summary>
   /// Gives false for null or other types and otherwise uses the typed field-by-field Equals, which
   /// keeps it consistent with GetHashCode.
   /// </summary>
   public sealed override bool Equals (object obj)
   {
      SimulationParameters y; 
      y = obj as SimulationParameters;
      if (y != null) {
            {return Equals (y);}
            }
         else
            {
               {return false;}
            }
   }
}

[Serializable]
[ReferenceEquality]
[CompilationMapping (SourceConstructFlags.RecordType)]
public sealed partial class DiffSimulation
{
   /// <summary>
   /// DiffSimulation is marked ReferenceEquality, so two instances are equal only when they are the
   /// same object, even if diff and parameters match. Only diff and parameters are public; every
   /// other field is internal to the assembly.
   /// </summary>
   [CompilationMapping (SourceConstructFlags.Field, 0)]
   public Customization.CustomizedDiff diff {
      [DebuggerNonUserCode]
      get {
         return _diff;
      }
   }

   /// <summary>
   /// The settings record described above. Its structural equality does not carry over to
   /// DiffSimulation, which compares by reference.
   /// </summary>
   [CompilationMapping (SourceConstructFlags.Field, 1)]
   public SimulationParameters parameters {
      [DebuggerNonUserCode]
      get {
         return _parameters;
      }
   }

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal Customization.CustomizedDiff _diff;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal SimulationParameters _parameters;

   /// <summary>
   /// A growable list of int pairs, the only List-typed field here; the other collections are fixed
   /// arrays or typed index arrays.
   /// </summary>
   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal List<(int, int)> _indexPairs;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal TypedIndexArray<SimulationEvent> _events;

   /// <summary>
   /// _count1 through _count17 are plain mutable ints with no public accessor. They can be read or
   /// changed only from within the assembly.
   /// </summary>
   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count1;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count2;

   /// <summary>
   /// Each entry pairs an int with a ScheduleRevisionBatch in a value tuple.
   /// </summary>
   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal (int, ScheduleRevisionBatch)[] _revisionBatches;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal TypedIndexArray<int[]> _indexLists;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal DrivingPathsInterval[] _drivingPathsIntervals;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal PostprocessedDrivingPathsInterval[] _postprocessedDrivingPathsIntervals;

   /// <summary>
   /// A set of ints, so adding an index that is already present leaves it unchanged.
   /// </summary>
   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal HashSet<int> _indexSet;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal ActivityStartedEvent[] _activityStartedEvents;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal ActivityFinishedEvent[] _activityFinishedEvents;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count3;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count4;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count5;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count6;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count7;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count8;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count9;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count10;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count11;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count12;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count13;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count14;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count15;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count16;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal int _count17;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal DurationConsumptionInterval[] _durationConsumptionIntervals;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal OutOfBandDurationConsumptionInstant[] _outOfBandDurationConsumptionInstants;

   [DebuggerBrowsable (DebuggerBrowsableState.Never)]
   internal StableOnFinishMinuteSwitchback[] _stableOnFinishMinuteSwitchbacks;
}

public sealed partial class CachedGo : IEquatable<CachedGo>, IStructuralEquatable
{
   /// <summary>
   /// Returns false for null or a non-CachedGo argument; otherwise it delegates to the
   /// IEquatable&lt;CachedGo&gt; overload, which decides equality.
   /// </summary>
   public sealed override bool Equals (object obj)
   {
      CachedGo y; 
      y = obj as CachedGo;
      if (y != null) {
            {return Equals (y);}
            }
         else
            {
               {return false;}
            }
   }
}
}
}
