/*
 * Defines RestorationStep, a value type with four cases that is compared, hashed and ordered by
 * content. RestorePrevTitle carries a string, RestoreBackwardPassTarget carries a
 * BackwardPassTarget paired with an ElementHandle, and RestoreNearCriticalMax and
 * RestoreAnalysisSettings carry nothing and are handed out as shared instances. Each case is
 * identified by an integer tag from 1 to 4 that the Is* properties, CompareTo, GetHashCode and
 * Equals all switch on, so the tag each case constructor passes to the base must stay in step with
 * those switches. Values order first by tag, then by payload fields in declaration order. Debugger
 * proxies surface the hidden payload fields, and the file ends with the tag field of a separate
 * Msg union.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Da;

public static partial class Program
{
  public partial class RestorationStep : global::System.IEquatable<global::Da.Program.RestorationStep>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Da.Program.RestorationStep>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Builds a RestorePrevTitle case storing the string as given; a null string is accepted,
    /// hashes to 0, equals only another null and sorts before any non-null string under ordinal
    /// comparison.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static global::Da.Program.RestorationStep NewRestorePrevTitle(string item)
    {
      return new global::Da.Program.RestorationStep.RestorePrevTitle(item);
    }
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsRestorePrevTitle
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        // True for values built through RestorePrevTitle, whose constructor passes tag 1 to the
        // base.
        return this.Tag == 1;
      }
    }
    /// <summary>
    /// Builds a RestoreBackwardPassTarget case; the argument order matters because item1 is the
    /// primary sort key and item2 only breaks ties.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static global::Da.Program.RestorationStep NewRestoreBackwardPassTarget(global::Drarotro.Scheduling.Engine.BackwardPassTarget item1, global::Da.Shared.ElementHandle item2)
    {
      return new global::Da.Program.RestorationStep.RestoreBackwardPassTarget(item1, item2);
    }
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsRestoreBackwardPassTarget
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this.Tag == 2;
      }
    }
    /// <summary>
    /// Returns the instance held in _unique_RestoreNearCriticalMax instead of allocating; since
    /// this case has no payload, Equals treats any two values with tag 3 as equal regardless of
    /// reference.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static global::Da.Program.RestorationStep RestoreNearCriticalMax
    {
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return global::Da.Program.RestorationStep._unique_RestoreNearCriticalMax;
      }
    }
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsRestoreNearCriticalMax
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this.Tag == 3;
      }
    }
    /// <summary>
    /// Same pattern as RestoreNearCriticalMax, with tag 4 and the _unique_RestoreAnalysisSettings
    /// instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static global::Da.Program.RestorationStep RestoreAnalysisSettings
    {
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return global::Da.Program.RestorationStep._unique_RestoreAnalysisSettings;
      }
    }
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsRestoreAnalysisSettings
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this.Tag == 4;
      }
    }
    /// <summary>
    /// The discriminator every switch in this type reads: 1 RestorePrevTitle, 2
    /// RestoreBackwardPassTarget, 3 RestoreNearCriticalMax, 4 RestoreAnalysisSettings, matching the
    /// UnionCase indices in the mapping attributes.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Tag
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this._tag;
      }
    }
    /// <summary>
    /// Backs the DebuggerDisplay attribute "{__DebugDisplay(),nq}" on the case classes, using F#
    /// structured %A printing so the debugger shows the case and its payload instead of the type
    /// name.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal object __DebugDisplay()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.RestorationStep, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.RestorationStep, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    
    /// <summary>
    /// Uses F# structured %+A printing, so the text names the case and its payload fields rather
    /// than just the class name.
    /// </summary>
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.RestorationStep, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.RestorationStep, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Da.Program.RestorationStep>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Orders by tag first, then by payload. With differing tags the result is the tag difference:
    /// RestorePrevTitle (1) against RestoreAnalysisSettings (4) gives 1 - 4 = -3, so callers should
    /// test only the sign. A non-null receiver against a null argument gives 1, so null sorts
    /// lowest.
    /// </summary>
    public int CompareTo(global::Da.Program.RestorationStep obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          global::Da.Program.RestorationStep obj2 = (global::Da.Program.RestorationStep)obj;
          int num = this._tag;
          int num2 = obj2._tag;
          // Payloads are compared only when both values are the same case; otherwise the tag gap
          // alone decides.
          if (num == num2)
          {
            switch (this.Tag)
            {
              case 1:
                {
                  global::Da.Program.RestorationStep.RestorePrevTitle restorePrevTitle = (global::Da.Program.RestorationStep.RestorePrevTitle)this;
                  global::Da.Program.RestorationStep.RestorePrevTitle restorePrevTitle2 = (global::Da.Program.RestorationStep.RestorePrevTitle)obj2;
                  // Ordinal comparison is culture-insensitive and case-sensitive, so "B" sorts
                  // before "a" because 0x42 is less than 0x61.
                  return string.CompareOrdinal(restorePrevTitle.item, restorePrevTitle2.item);
                }
              case 2:
                {
                  global::Da.Program.RestorationStep.RestoreBackwardPassTarget restoreBackwardPassTarget = (global::Da.Program.RestorationStep.RestoreBackwardPassTarget)this;
                  global::Da.Program.RestorationStep.RestoreBackwardPassTarget restoreBackwardPassTarget2 = (global::Da.Program.RestorationStep.RestoreBackwardPassTarget)obj2;
                  // This overload has no comparer parameter, so the F# generic comparer is
                  // supplied for the payload fields.
                  System.Collections.IComparer genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                  int i;
                  global::Drarotro.Scheduling.Engine.BackwardPassTarget item1 = restoreBackwardPassTarget.item1;
                  global::Drarotro.Scheduling.Engine.BackwardPassTarget item2 = restoreBackwardPassTarget2.item1;
                  // Lexicographic order: any non-zero result from item1 decides, and item2 is
                  // consulted only when item1 ties.
                  i = item1.CompareTo(item2, genericComparer);
                  if (i < 0) { return i; }
                  else if (i > 0) { return i; }

                  global::Da.Shared.ElementHandle item3 = restoreBackwardPassTarget.item2;
                  global::Da.Shared.ElementHandle item4 = restoreBackwardPassTarget2.item2;
                  return item3.CompareTo(item4, genericComparer);
                }
            }
            // Reached for tags 3 and 4, whose cases carry no payload, so two values of the same
            // such case compare as equal.
            return 0;
          }
          // Only the sign carries meaning; the magnitude is the distance between the two tags.
          return num - num2;
        }
        return 1;
      }
      // Null against null compares as 0 and null against a value as -1, the mirror of the branch
      // above.
      if (obj != null)
      {
        return -1;
      }
      return 0;
    }
    
    /// <summary>
    /// The explicit cast throws InvalidCastException for an object of another type; a null argument
    /// passes the cast and reaches the typed overload, giving 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((global::Da.Program.RestorationStep)obj);
    }
    
    /// <summary>
    /// Same ordering as the typed overload, except that the caller's comparer is passed down to
    /// both RestoreBackwardPassTarget fields.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      // Casting before any null check means a non-RestorationStep argument throws here rather than
      // returning a result.
      global::Da.Program.RestorationStep obj2 = (global::Da.Program.RestorationStep)obj;
      if (this != null)
      {
        if ((global::Da.Program.RestorationStep)obj != null)
        {
          int num = this._tag;
          int num2 = obj2._tag;
          if (num == num2)
          {
            switch (this.Tag)
            {
              case 1:
                {
                  global::Da.Program.RestorationStep.RestorePrevTitle restorePrevTitle = (global::Da.Program.RestorationStep.RestorePrevTitle)this;
                  global::Da.Program.RestorationStep.RestorePrevTitle restorePrevTitle2 = (global::Da.Program.RestorationStep.RestorePrevTitle)obj2;
                  // The string case keeps ordinal comparison and ignores comp, so a custom
                  // comparer cannot change how titles sort.
                  return string.CompareOrdinal(restorePrevTitle.item, restorePrevTitle2.item);
                }
              case 2:
                {
                  global::Da.Program.RestorationStep.RestoreBackwardPassTarget restoreBackwardPassTarget = (global::Da.Program.RestorationStep.RestoreBackwardPassTarget)this;
                  global::Da.Program.RestorationStep.RestoreBackwardPassTarget restoreBackwardPassTarget2 = (global::Da.Program.RestorationStep.RestoreBackwardPassTarget)obj2;
                  int num3;
                  global::Drarotro.Scheduling.Engine.BackwardPassTarget item = restoreBackwardPassTarget.item1;
                  global::Drarotro.Scheduling.Engine.BackwardPassTarget item2 = restoreBackwardPassTarget2.item1;
                  // comp reaches BackwardPassTarget's structural comparison, so nested values
                  // inside the target follow the caller's ordering.
                  num3 = item.CompareTo(item2, comp);
                  if (num3 < 0) { return num3; }
                  else if (num3 > 0) { return num3; }

                  global::Da.Shared.ElementHandle item3 = restoreBackwardPassTarget.item2;
                  global::Da.Shared.ElementHandle item4 = restoreBackwardPassTarget2.item2;
                  return item3.CompareTo(item4, comp);
                }
            }
            return 0;
          }
          return num - num2;
        }
        return 1;
      }
      if ((global::Da.Program.RestorationStep)obj != null)
      {
        return -1;
      }
      return 0;
    }
    
    /// <summary>
    /// Each fold step computes -1640531527 + (fieldHash + ((acc &lt;&lt; 6) + (acc &gt;&gt; 2))),
    /// seeded with the tag. For RestorePrevTitle with a null string, acc is 1, (1 &lt;&lt; 6) + (1
    /// &gt;&gt; 2) = 64, so the result is -1640531527 + 0 + 64 = -1640531463.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        switch (this.Tag)
        {
          case 1:
            {
              global::Da.Program.RestorationStep.RestorePrevTitle restorePrevTitle = (global::Da.Program.RestorationStep.RestorePrevTitle)this;
              num = 1;
              int num2 = -1640531527;
              string item = restorePrevTitle.item;
              int num3;
              // A null title contributes 0 instead of calling GetHashCode on null, so null
              // payloads hash without throwing.
              if (item == null)
              {
                num3 = 0;
              }
              else
              {
                // The string's own hash is used and comp is ignored, matching Equals, which also
                // compares titles with string.Equals and not with comp.
                num3 = item.GetHashCode();
              }
              num = num2 + (num3 + ((num << 6) + (num >> 2)));
              return num;
            }
          case 2:
            {
              global::Da.Program.RestorationStep.RestoreBackwardPassTarget restoreBackwardPassTarget = (global::Da.Program.RestorationStep.RestoreBackwardPassTarget)this;
              // Seeded with tag 2, so the first mixing term is (2 << 6) + (2 >> 2) = 128 + 0 =
              // 128. item2 is folded in before item1, the reverse of the comparison order, which
              // is harmless because hash order only has to be consistent with itself.
              num = 2;
              int num4 = -1640531527;
              global::Da.Shared.ElementHandle item2 = restoreBackwardPassTarget.item2;
              num = num4 + (item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
              // The second step mixes the already-combined value, so swapping item1 and item2
              // between two values generally changes the hash.
              num = -1640531527 + (restoreBackwardPassTarget.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
              return num;
            }
          default:
            // Payload-free cases hash to their tag, 3 or 4, which agrees with Equals treating any
            // two values of the same such case as equal.
            return this._tag;
        }
      }
      return 0;
    }
    
    /// <summary>
    /// Uses the F# generic equality comparer, keeping the plain hash consistent with structural
    /// equality under that comparer for dictionaries and hash sets.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Tags must match before payloads are examined. For RestoreBackwardPassTarget both fields are
    /// checked with comp, and item2 is checked only when item1 is already equal.
    /// </summary>
    public bool Equals(global::Da.Program.RestorationStep obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          global::Da.Program.RestorationStep obj2 = (global::Da.Program.RestorationStep)obj;
          int num = this._tag;
          int num2 = obj2._tag;
          if (num == num2)
          {
            switch (this.Tag)
            {
              case 1:
                {
                  global::Da.Program.RestorationStep.RestorePrevTitle restorePrevTitle = (global::Da.Program.RestorationStep.RestorePrevTitle)this;
                  global::Da.Program.RestorationStep.RestorePrevTitle restorePrevTitle2 = (global::Da.Program.RestorationStep.RestorePrevTitle)obj2;
                  // string.Equals is ordinal and case-sensitive: "Title" and "title" are
                  // different, and two nulls are equal.
                  return string.Equals(restorePrevTitle.item, restorePrevTitle2.item);
                }
              case 2:
                {
                  global::Da.Program.RestorationStep.RestoreBackwardPassTarget restoreBackwardPassTarget = (global::Da.Program.RestorationStep.RestoreBackwardPassTarget)this;
                  global::Da.Program.RestorationStep.RestoreBackwardPassTarget restoreBackwardPassTarget2 = (global::Da.Program.RestorationStep.RestoreBackwardPassTarget)obj2;
                  global::Drarotro.Scheduling.Engine.BackwardPassTarget item = restoreBackwardPassTarget.item1;
                  global::Drarotro.Scheduling.Engine.BackwardPassTarget item2 = restoreBackwardPassTarget2.item1;
                  if (item.Equals(item2, comp))
                  {
                    global::Da.Shared.ElementHandle item3 = restoreBackwardPassTarget.item2;
                    global::Da.Shared.ElementHandle item4 = restoreBackwardPassTarget2.item2;
                    return item3.Equals(item4, comp);
                  }
                  return false;
                }
              default:
                // Tags 3 and 4 carry no payload, so matching tags alone make the values equal.
                return true;
            }
          }
          // Different cases are never equal, even when their payloads would print the same.
          return false;
        }
        return false;
      }
      // A null receiver equals only a null argument.
      return obj == null;
    }
    
    /// <summary>
    /// Unlike CompareTo(object), an object of another type, or null, returns false instead of
    /// throwing.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      Da.Program.RestorationStep instance = this;
      global::Da.Program.RestorationStep t = obj as global::Da.Program.RestorationStep;
      if (t != null)
      {
        return instance.Equals(t, comp);
      }
      return false;
    }
    
    /// <summary>
    /// The IEquatable path follows the same tag-then-payload rule as the comparer overload, but the
    /// RestoreBackwardPassTarget fields use their own parameterless Equals.
    /// </summary>
    public bool Equals(global::Da.Program.RestorationStep obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          global::Da.Program.RestorationStep obj2 = (global::Da.Program.RestorationStep)obj;
          int num = this._tag;
          int num2 = obj2._tag;
          if (num == num2)
          {
            switch (this.Tag)
            {
              case 1:
                {
                  global::Da.Program.RestorationStep.RestorePrevTitle restorePrevTitle = (global::Da.Program.RestorationStep.RestorePrevTitle)this;
                  global::Da.Program.RestorationStep.RestorePrevTitle restorePrevTitle2 = (global::Da.Program.RestorationStep.RestorePrevTitle)obj2;
                  return string.Equals(restorePrevTitle.item, restorePrevTitle2.item);
                }
              case 2:
                {
                  global::Da.Program.RestorationStep.RestoreBackwardPassTarget restoreBackwardPassTarget = (global::Da.Program.RestorationStep.RestoreBackwardPassTarget)this;
                  global::Da.Program.RestorationStep.RestoreBackwardPassTarget restoreBackwardPassTarget2 = (global::Da.Program.RestorationStep.RestoreBackwardPassTarget)obj2;
                  if (restoreBackwardPassTarget.item1.Equals(restoreBackwardPassTarget2.item1))
                  {
                    global::Da.Shared.ElementHandle item = restoreBackwardPassTarget.item2;
                    return item.Equals(restoreBackwardPassTarget2.item2);
                  }
                  return false;
                }
              default:
                return true;
            }
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }
    
    /// <summary>
    /// Sealed, like GetHashCode, so case subclasses cannot override it and break the pairing
    /// between equality and hashing.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      global::Da.Program.RestorationStep restorationStep = obj as global::Da.Program.RestorationStep;
      if (restorationStep != null)
      {
        return this.Equals(restorationStep);
      }
      return false;
    }
    
    /// <summary>
    /// Case 1, holding one string. Its constructor is internal, so code in other assemblies creates
    /// it through NewRestorePrevTitle.
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    [global::System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(global::Da.Program.RestorationStep.RestorePrevTitleDebugProxy))]
    public class RestorePrevTitle : global::Da.Program.RestorationStep
    {
      /// <summary>
      /// Hidden from the debugger; Item and RestorePrevTitleDebugProxy show it instead.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly string item;
      /// <summary>
      /// Tells the trimmer to keep RestorationStep's public and non-public fields and properties
      /// whenever this constructor is kept, so reflection over the case still finds them.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.Program.RestorationStep))]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal RestorePrevTitle(string item) : base(1)
      {
        // The tag 1 passed to base must match case 1 in every switch and the UnionCase index on
        // NewRestorePrevTitle.
        this.item = item;
      }
      
      /// <summary>
      /// Marks this as field 0 of case 1, which F# reflection and printing use to locate the
      /// payload.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public string Item
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case 2, holding a BackwardPassTarget and an ElementHandle; like case 1 it can only be
    /// created through its factory from outside the assembly.
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    [global::System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(global::Da.Program.RestorationStep.RestoreBackwardPassTargetDebugProxy))]
    public class RestoreBackwardPassTarget : global::Da.Program.RestorationStep
    {

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::Drarotro.Scheduling.Engine.BackwardPassTarget item1;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::Da.Shared.ElementHandle item2;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.Program.RestorationStep))]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal RestoreBackwardPassTarget(global::Drarotro.Scheduling.Engine.BackwardPassTarget item1, global::Da.Shared.ElementHandle item2) : base(2)
      {
        // Paired with base(2) above: the tag must match case 2 in the switches, and the field
        // order here sets item1 as the primary sort key.
        this.item1 = item1;
        this.item2 = item2;
      }

      /// <summary>
      /// Field 0 of case 2, the value that decides the order first.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public global::Drarotro.Scheduling.Engine.BackwardPassTarget Item1
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.item1;
        }
      }

      /// <summary>
      /// Field 1 of case 2, compared only when the Item1 values tie.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public global::Da.Shared.ElementHandle Item2
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.item2;
        }
      }
    }
    /// <summary>
    /// The debugger shows this proxy in place of a RestorePrevTitle because of its
    /// DebuggerTypeProxy attribute, exposing the hidden field under the name Item.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class RestorePrevTitleDebugProxy
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Da.Program.RestorationStep.RestorePrevTitle  _obj;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.Program.RestorationStep))]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public RestorePrevTitleDebugProxy(global::Da.Program.RestorationStep.RestorePrevTitle obj)
      {
        // Holds the inspected case so each property reads through to its live field.
        this._obj = obj;
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public string Item
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this._obj.item;
        }
      }
    }
    /// <summary>
    /// Proxy for RestoreBackwardPassTarget that exposes both hidden fields as Item1 and Item2 in
    /// the debugger.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class RestoreBackwardPassTargetDebugProxy
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Da.Program.RestorationStep.RestoreBackwardPassTarget  _obj;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.Program.RestorationStep))]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public RestoreBackwardPassTargetDebugProxy(global::Da.Program.RestorationStep.RestoreBackwardPassTarget obj)
      {
        // Holds the inspected case; Item1 and Item2 read through to its fields.
        this._obj = obj;
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public global::Drarotro.Scheduling.Engine.BackwardPassTarget Item1
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this._obj.item1;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public global::Da.Shared.ElementHandle Item2
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this._obj.item2;
        }
      }
    }
  }

  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet=global::System.Runtime.InteropServices.CharSet.Auto)]
  public partial class Msg : global::System.IEquatable<global::Da.Program.Msg>, global::System.Collections.IStructuralEquatable
  {
    /// <summary>
    /// Msg's case tag, readonly so it is fixed at construction. Msg declares IEquatable&lt;Msg&gt;
    /// and IStructuralEquatable but no IComparable, so this declaration supports equality checks
    /// but no ordering.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;
  }
}
