/*
 * Defines an exception that carries an array of Drarotro.Activity values, and a three-case value
 * type, both with structural equality and hashing built on FSharp.Core helpers. The exception's
 * equality and hash depend only on its stored array, which is compared through the given comparer
 * or through FSharp generic equality. The struct holds only an integer tag of 0, 1 or 2, so its
 * equality, hashing and ordering all reduce to comparing that tag. The two types share no state
 * and need no order of calls.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace Drarotro.Scheduling {
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class EngineHelpers
  {
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class CycleDetectedExn: Exception, System.Collections.IStructuralEquatable
    {
      /// <summary>
      /// Keeps the array reference it is given in cp, and this code makes no copy, so a caller that
      /// changes the array later also changes what Data0, Message and equality see.
      /// </summary>
      public CycleDetectedExn(Drarotro.Activity[] data0)
      {
        this.cp = data0;
      }
      /// <summary>
      /// Leaves cp null, so Data0 returns null for exceptions built this way.
      /// </summary>
      public CycleDetectedExn()
      {
      }
      /// <summary>
      /// Restores only the base Exception state from serialization data; cp is not read here and
      /// stays null.
      /// </summary>
      protected CycleDetectedExn(System.Runtime.Serialization.SerializationInfo info, 
      System.Runtime.Serialization.StreamingContext context):base(info, context)
      {
      }
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public Drarotro.Activity[] Data0
      {
        get
        {
          return this.cp;
        }
      }
      public override string Message
      {
        get
        {
          // Builds the message with the %+A format, so the text comes from FSharp structured
          // printing of the whole exception, including its Data0 array.
          return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EngineHelpers.CycleDetectedExn, string>>(new PrintfFormat<FSharpFunc<EngineHelpers.CycleDetectedExn, string>, Unit, string, string, EngineHelpers.CycleDetectedExn>("%+A")).Invoke(this);
        }
      }
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          int num = 0;
          // With num starting at 0, the shift terms add nothing, so the result is the constant
          // plus the array's hash, wrapping on overflow; an array hashing to 5 gives -1640531522.
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Drarotro.Activity[]>(comp, ((EngineHelpers.CycleDetectedExn)this).Data0) + ((num << 6) + (num >> 2)));
          return num;
        }
        return 0;
      }
      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      public bool Equals(Exception obj, IEqualityComparer comp)
      {
        // Returns true only when obj is also a CycleDetectedExn whose array equals this one under
        // comp, so any other Exception type gives false even if it carries the same data.
        return this != null ? (obj != null ? obj is EngineHelpers.CycleDetectedExn ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Drarotro.Activity[]>(comp, ((EngineHelpers.CycleDetectedExn)this).Data0, ((EngineHelpers.CycleDetectedExn)obj).Data0) : false : false) : obj == null;
      }
      public bool Equals(object obj, IEqualityComparer comp)
      {
        // A non-Exception argument, including null, becomes null through the as-cast and returns
        // false without reaching the typed overload.
        Exception exception = obj as Exception;
        return exception != null && this.Equals(exception, comp);
      }
      public bool Equals(Exception obj)
      {
        // Same test as the comparer overload, but the arrays are compared with FSharp generic
        // equality and no outside comparer.
        return this != null ? (obj != null ? obj is EngineHelpers.CycleDetectedExn ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Drarotro.Activity[]>(((EngineHelpers.CycleDetectedExn)this).Data0, ((EngineHelpers.CycleDetectedExn)obj).Data0) : false : false) : obj == null;
      }
      public override bool Equals(object obj)
      {
        Exception exception = obj as Exception;
        return exception != null && this.Equals(exception);
      }
      internal Drarotro.Activity[] cp;
    }

    /// <summary>
    /// Because the only field is an int, default(VisitState) has tag 0 and so equals NotVisited.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.SumType)]
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Size = 1, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public struct VisitState: IEquatable<EngineHelpers.VisitState>, System.Collections.IStructuralEquatable, IComparable<EngineHelpers.VisitState>, IComparable, System.Collections.IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _tag;
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static EngineHelpers.VisitState NotVisited
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        get
        {
          // Each access builds a fresh value, but since equality uses only the tag, every
          // NotVisited equals every other.
          return new EngineHelpers.VisitState(0);
        }
      }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNotVisited
      {
        [DebuggerNonUserCode]
        get
        {
          return this._tag == 0;
        }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static EngineHelpers.VisitState Visiting
      {
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        get
        {
          return new EngineHelpers.VisitState(1);
        }
      }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsVisiting
      {
        [DebuggerNonUserCode]
        get
        {
          return this._tag == 1;
        }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static EngineHelpers.VisitState Visited
      {
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        get
        {
          return new EngineHelpers.VisitState(2);
        }
      }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsVisited
      {
        [DebuggerNonUserCode]
        get
        {
          return this._tag == 2;
        }
      }
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(VisitState))]
      [DebuggerNonUserCode]
      internal VisitState(int _tag)
      {
        this._tag = _tag;
      }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag
      {
        [DebuggerNonUserCode]
        get
        {
          return this._tag;
        }
      }
      [DebuggerNonUserCode]
      [SpecialName]
      internal object __DebugDisplay()
      {
        // Debugger text uses the %+0.8A format, while ToString uses plain %+A.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EngineHelpers.VisitState, string>>(new PrintfFormat<FSharpFunc<EngineHelpers.VisitState, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EngineHelpers.VisitState, string>>(new PrintfFormat<FSharpFunc<EngineHelpers.VisitState, string>, Unit, string, string, EngineHelpers.VisitState>("%+A")).Invoke(this);
      }
      public int CompareTo(EngineHelpers.VisitState obj)
      {
        int tag = this._tag;
        int tag2 = obj._tag;
        if (tag == tag2)
        {
          return 0;
        }
        // Returns the tag difference, which orders NotVisited before Visiting before Visited;
        // comparing Visiting with Visited gives 1 - 2 = -1, and tags 0 to 2 cannot overflow.
        return tag - tag2;
      }
      public int CompareTo(object obj)
      {
        // The unboxing cast throws InvalidCastException for another type and
        // NullReferenceException for null, unlike Equals(object), which returns false.
        return this.CompareTo((EngineHelpers.VisitState)obj);
      }
      public int CompareTo(object obj, IComparer comp)
      {
        // The comparer is ignored; the result is the same tag difference as CompareTo(VisitState).
        EngineHelpers.VisitState visitState = (EngineHelpers.VisitState)obj;
        int tag = this._tag;
        int tag2 = visitState._tag;
        if (tag == tag2)
        {
          return 0;
        }
        return tag - tag2;
      }
      public int GetHashCode(IEqualityComparer comp)
      {
        // The hash is the tag itself, so the three cases hash to 0, 1 and 2, and comp is unused.
        return this._tag;
      }
      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      public bool Equals(EngineHelpers.VisitState obj, IEqualityComparer comp)
      {
        EngineHelpers.VisitState visitState = obj;
        int tag = this._tag;
        int tag2 = visitState._tag;
        return tag == tag2;
      }
      public bool Equals(object obj, IEqualityComparer comp)
      {
        // Any argument that is not a boxed VisitState, null included, returns false instead of
        // throwing.
        return obj is EngineHelpers.VisitState && this.Equals((EngineHelpers.VisitState)obj, comp);
      }
      public bool Equals(EngineHelpers.VisitState obj)
      {
        EngineHelpers.VisitState visitState = obj;
        int tag = this._tag;
        int tag2 = visitState._tag;
        return tag == tag2;
      }
      public override bool Equals(object obj)
      {
        return obj is EngineHelpers.VisitState && this.Equals((EngineHelpers.VisitState)obj);
      }
    }
  }
}
