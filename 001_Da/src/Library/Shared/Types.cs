/*
 * Defines immutable data types for a work breakdown tree and an activity network, with F#
 * structural equality and hashing throughout. The two structs can also be ordered. UnifiedWbsNode
 * holds one tree node with an optional parent and a list of children, and UnifiedWbs groups a node
 * array, an int array of node ids, the root node and a name table. RelsHandle is an offset and
 * count pair, and UnifiedNetwork keeps one per entry in its predecessor and successor handle
 * arrays. UnifiedRel is a typed link from a predecessor activity id to a successor activity id.
 * UnifiedNetwork stores those links alongside activity codes, a code-to-id dictionary and string
 * tables in parallel indexed arrays.
 */
using LanguagePrimitives=Microsoft.FSharp.Core.LanguagePrimitives;
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Diagnostics.CodeAnalysis;

namespace Da
{
  public static partial class Types
  {
    public sealed partial class UnifiedWbsNode : System.IEquatable<UnifiedWbsNode>, System.Collections.IStructuralEquatable
    {
      /// <summary>
      /// DynamicDependency keeps every field and property of the type from being trimmed away,
      /// because the %+A printer in ToString reads them through reflection.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.Types.UnifiedWbsNode))]
      public UnifiedWbsNode(int id, string code, string fullCode, int initialName, int depth, FSharpValueOption<UnifiedWbsNode> parent, System.Collections.Generic.IReadOnlyList<UnifiedWbsNode> children)
      {
        // Arguments are stored as given with no checks, and the children list reference is kept
        // rather than copied, so a caller that later mutates that list changes this node.
        _id = id;
        _code = code;
        _fullCode = fullCode;
        _initialName = initialName;
        _depth = depth;
        _parent = parent;
        _children = children;
      }

      /// <summary>
      /// Formats the whole record with the F# %+A structured printer, which also lists non-public
      /// members and walks into parent and children.
      /// </summary>
      public override string ToString() => Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<UnifiedWbsNode, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<UnifiedWbsNode, string>, Microsoft.FSharp.Core.Unit, string, string, UnifiedWbsNode>("%+A")).Invoke(this);

      /// <summary>
      /// Hashing is handed to Types.hashUnifiedWbsNode with the caller's comparer; the this == null
      /// guard returns 0 only when the method is reached without a null check on the receiver.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) => this == null ? 0 : Types.hashUnifiedWbsNode(comp, this, null);

      /// <summary>
      /// Uses the F# generic equality comparer so the plain hash matches the one used by the
      /// IStructuralEquatable path.
      /// </summary>
      public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Compares fields in a fixed order (id, code, fullCode, initialName, depth, parent,
      /// children) and returns false at the first mismatch, so cheap int and string tests run
      /// before the recursive ones.
      /// </summary>
      public bool Equals(UnifiedWbsNode obj, IEqualityComparer comp)
      {
        if (this == null) return obj == null;
        else if (!(obj is null))
        {
          if (this.id == (obj.id))
          {
            // string.Equals with two arguments is an ordinal, case-sensitive comparison, and two
            // null codes count as equal.
            if (string.Equals(this.code, obj.code))
            {
              if (string.Equals(this.fullCode, obj.fullCode))
              {
                if (this.initialName == (obj.initialName))
                {
                  if (this.depth == (obj.depth))
                  {
                    var a = this.parent;
                    var b = obj.parent;
                    // Both parents are value options, so this call also covers the case where both
                    // are empty; when both hold nodes it recurses into the parent nodes with the
                    // same comparer.
                    if (a.Equals(b, comp))
                    {
                      // Children are compared through F# generic equality with the supplied
                      // comparer, which decides the result only once every scalar field has
                      // matched.
                      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.children, obj.children);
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
            return false;
          }
        }
        else
        {
          // A null obj falls through to here, so a non-null node never equals null.
          return false;
        }
      }

      /// <summary>
      /// Any argument that is null or not a UnifiedWbsNode yields false; otherwise the typed
      /// overload runs with the same comparer.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        var v = obj as UnifiedWbsNode;
        if (v is null)
        {
          return false;
        }
        else
        {
          return Equals(v, comp);
        }
      }

      /// <summary>
      /// Same field order as the comparer overload, but parent and children go through F#
      /// equivalence-relation equality instead of a supplied comparer.
      /// </summary>
      public bool Equals(UnifiedWbsNode obj)
      {
        if (this == null) return obj == null;
        else if (!(obj is null))
        {
          if (this.id == (obj.id))
          {
            if (string.Equals(this.code, obj.code))
            {
              if (string.Equals(this.fullCode, obj.fullCode))
              {
                if (this.initialName == (obj.initialName))
                {
                  if (this.depth == (obj.depth))
                  {
                    // Parent options are compared structurally: two empty options are equal, and
                    // two filled options are equal only if their nodes are.
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<UnifiedWbsNode>>(this.parent, obj.parent))
                    {
                      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Collections.Generic.IReadOnlyList<UnifiedWbsNode>>(this.children, obj.children);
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
            return false;
          }
        }
        else
        {
          return false;
        }
      }

      /// <summary>
      /// Used by Dictionary and similar collections; it narrows to the typed IEquatable overload,
      /// so both give the same answer.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        var v = obj as UnifiedWbsNode;
        if (v is null)
        {
          return false;
        }
        else
        {
          return Equals(v);
        }
      }
    }

    /// <summary>
    /// A record of the whole tree, whose fields are set once in the constructor; nodes and
    /// nodeNames are TypedIndexArray instances and postorderedNodes is a plain int array.
    /// </summary>
    [System.Serializable]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class UnifiedWbs : System.IEquatable<UnifiedWbs>, System.Collections.IStructuralEquatable
    {
      /// <summary>
      /// The Field index on each property records declaration order, which F# reflection and the %A
      /// printer follow.
      /// </summary>
      [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public UtilFs.Collections.TypedIndexArray<UnifiedWbsNode> nodes { get; }
      [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public int[] postorderedNodes { get; }
      [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public UnifiedWbsNode rootNode { get; }
      [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
      public UtilFs.Collections.TypedIndexArray<string> nodeNames { get; }
      /// <summary>
      /// Stores the four references without checking that rootNode, nodes, postorderedNodes and
      /// nodeNames agree with each other; keeping them consistent is up to the caller.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.Types.UnifiedWbs))]
      public UnifiedWbs(UtilFs.Collections.TypedIndexArray<UnifiedWbsNode> nodes, int[] postorderedNodes, UnifiedWbsNode rootNode, UtilFs.Collections.TypedIndexArray<string> nodeNames)
      {
        this.nodes = nodes;
        this.postorderedNodes = postorderedNodes;
        this.rootNode = rootNode;
        this.nodeNames = nodeNames;
      }

      public override string ToString() => Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<UnifiedWbs, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<UnifiedWbs, string>, Microsoft.FSharp.Core.Unit, string, string, UnifiedWbs>("%+A")).Invoke(this);

      /// <summary>
      /// Folds field hashes starting from a fixed seed, in the order nodeNames, rootNode,
      /// postorderedNodes, nodes: with seed s and field hashes h1 to h4 the result is (((s + h1) *
      /// 31 + h2) * 31 + h3) * 31 + h4, wrapping on overflow. rootNode must be non-null here, since
      /// its hash is read through an instance call.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) => this == null ? 0 : (((-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.nodeNames))) * 31 + (this.rootNode.GetHashCode(comp))) * 31 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.postorderedNodes))) * 31 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.nodes));

      public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Checks nodes, then postorderedNodes, then rootNode, then nodeNames. The order differs from
      /// the hash order, but both cover the same four fields, so equal records still hash equally.
      /// </summary>
      public bool Equals(UnifiedWbs obj, IEqualityComparer comp)
      {
        if (this == null) return obj == null;
        else if (!(obj is null))
        {
          // F# generic equality compares arrays element by element, so two distinct arrays with
          // the same contents are equal.
          if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.nodes, obj.nodes))
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.postorderedNodes, obj.postorderedNodes))
            {
              var a = this.rootNode;
              var b = obj.rootNode;
              // Calls an instance method on this record's rootNode, so a null root here throws
              // instead of returning false.
              if (a.Equals(b, comp))
              {
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.nodeNames, obj.nodeNames);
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

      public bool Equals(object obj, IEqualityComparer comp)
      {
        var v = obj as UnifiedWbs;
        if (v is null)
        {
          return false;
        }
        else
        {
          return Equals(v, comp);
        }
      }

      /// <summary>
      /// Equivalence-relation variant used by IEquatable; it follows the same field order as the
      /// comparer overload.
      /// </summary>
      public bool Equals(UnifiedWbs obj)
      {
        if (this == null) return obj == null;
        else if (!(obj is null))
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.nodes, obj.nodes))
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.postorderedNodes, obj.postorderedNodes))
            {
              if (this.rootNode.Equals(obj.rootNode))
              {
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.nodeNames, obj.nodeNames);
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

      /// <summary>
      /// A null obj or one of another type returns false before the typed comparison runs.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        var v = obj as UnifiedWbs;
        if (v is null)
        {
          return false;
        }
        else
        {
          return Equals(v);
        }
      }
    }

    /// <summary>
    /// A small value type holding an offset and a count, with equality, hashing and ordering over
    /// both fields.
    /// </summary>
    [System.Serializable]
    [Microsoft.FSharp.Core.StructAttribute()]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public readonly struct RelsHandle : System.IEquatable<RelsHandle>, System.Collections.IStructuralEquatable, System.IComparable<RelsHandle>, System.IComparable, System.Collections.IStructuralComparable
    {
      [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public int offset { get; }
      [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public int count { get; }
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.Types.RelsHandle))]
      public RelsHandle(int offset, int count)
      {
        this.offset = offset;
        this.count = count;
      }

      public override string ToString() => Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<RelsHandle, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<RelsHandle, string>, Microsoft.FSharp.Core.Unit, string, string, RelsHandle>("%+A")).Invoke(this);

      /// <summary>
      /// Orders by offset first, then by count, for example (4,2) before (4,5) before (5,0).
      /// </summary>
      public int CompareTo(RelsHandle obj)
      {
        var result = this.offset.CompareTo(obj.offset);
        if (result != 0) return result;
        return this.count.CompareTo(obj.count);
      }

      /// <summary>
      /// The unboxing cast throws InvalidCastException for a value of another type and
      /// NullReferenceException for null, so mixed or null inputs fail here instead of returning an
      /// order.
      /// </summary>
      public int CompareTo(object obj) => this.CompareTo((RelsHandle) obj);

      /// <summary>
      /// The supplied comparer is ignored, because both fields are ints and compare directly.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) => this.CompareTo((RelsHandle) obj);

      /// <summary>
      /// Mixes count first and then offset. Starting from 0, the first step gives C + count, where
      /// C is the constant. The second step gives C + offset + (h &lt;&lt; 6) + (h &gt;&gt; 2),
      /// where h is that first result. Because the earlier field is shifted, (count 1, offset 0)
      /// and (count 0, offset 1) generally hash differently.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        var hash = 0;
        hash = -1640531527 + (this.count + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.offset + ((hash << 6) + (hash >> 2)));
        return hash;
      }

      public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Field-wise equality that ignores the comparer, since both fields are plain ints.
      /// </summary>
      public bool Equals(RelsHandle obj, IEqualityComparer comp) => this.offset == obj.offset && this.count == obj.count;

      /// <summary>
      /// Returns false for null or for a boxed value of another type before unboxing, so this
      /// overload never throws.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) => !(obj is null) && (obj is RelsHandle && (!(this.offset == ((RelsHandle) obj).offset) ? false : this.count == ((RelsHandle) obj).count));

      public bool Equals(RelsHandle obj) => this.offset == obj.offset && this.count == obj.count;

      public override bool Equals(object obj) => !(obj is null) && obj is RelsHandle && (this.offset == ((RelsHandle) obj).offset && this.count == ((RelsHandle) obj).count);
    }

    /// <summary>
    /// One relationship from predActId to succActId with a Drarotro.RelationshipType, plus its own
    /// id; all four fields take part in equality, hashing and ordering.
    /// </summary>
    [System.Serializable]
    [Microsoft.FSharp.Core.StructAttribute()]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public readonly struct UnifiedRel : System.IEquatable<UnifiedRel>, System.Collections.IStructuralEquatable, System.IComparable<UnifiedRel>, System.IComparable, System.Collections.IStructuralComparable
    {
      [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public int id { get; }
      [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public int predActId { get; }
      [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public int succActId { get; }
      [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
      public Drarotro.RelationshipType relType { get; }
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.Types.UnifiedRel))]
      public UnifiedRel(int id, int predActId, int succActId, Drarotro.RelationshipType relType)
      {
        this.id = id;
        this.predActId = predActId;
        this.succActId = succActId;
        this.relType = relType;
      }

      public override string ToString() => Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<UnifiedRel, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<UnifiedRel, string>, Microsoft.FSharp.Core.Unit, string, string, UnifiedRel>("%+A")).Invoke(this);

      /// <summary>
      /// Orders by id, then predActId, then succActId, then relType as an int. For example, two
      /// relations with id 7 and predecessors 3 and 5 compare negative on predActId without looking
      /// at the later fields.
      /// </summary>
      public int CompareTo(UnifiedRel obj)
      {
        var result = this.id.CompareTo(obj.id);
        if (result != 0) return result;
        result = this.predActId.CompareTo(obj.predActId);
        if (result != 0) return result;
        result = this.succActId.CompareTo(obj.succActId);
        if (result != 0) return result;
        // The enum is cast to int, so relationship types sort by their numeric values, not their
        // names.
        return ((int) this.relType).CompareTo((int) obj.relType);
      }

      public int CompareTo(object obj) => this.CompareTo((UnifiedRel) obj);

      public int CompareTo(object obj, IComparer comp) => this.CompareTo((UnifiedRel) obj);

      /// <summary>
      /// Same mixing step as RelsHandle, applied from the last field (relType) back to the first
      /// (id), so id enters last and is shifted least.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        var hash = 0;
        hash = -1640531527 + (((int) this.relType) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.succActId + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.predActId + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.id + ((hash << 6) + (hash >> 2)));
        return hash;
      }

      public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      public bool Equals(UnifiedRel obj, IEqualityComparer comp) => this.id == obj.id && (this.predActId == obj.predActId && (this.succActId == obj.succActId && this.relType == (obj.relType)));

      /// <summary>
      /// Type-checked before each unbox, so null or a foreign value returns false instead of
      /// throwing.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) => !(obj is null) && (obj is UnifiedRel && (!(this.id == (((UnifiedRel) obj).id)) ? false : (!(this.predActId == (((UnifiedRel) obj).predActId)) ? false : (!(this.succActId == (((UnifiedRel) obj).succActId)) ? false : this.relType == (((UnifiedRel) obj).relType)))));

      public bool Equals(UnifiedRel obj) => this.id == obj.id && (this.predActId == obj.predActId && (this.succActId == obj.succActId && this.relType == (obj.relType)));

      /// <summary>
      /// Delegates to the typed overload once obj is known to be a boxed UnifiedRel.
      /// </summary>
      public override bool Equals(object obj) => !(obj is null) && obj is UnifiedRel && this.Equals((UnifiedRel) obj);
    }

    [System.Serializable]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed partial class UnifiedNetwork : System.IEquatable<UnifiedNetwork>, System.Collections.IStructuralEquatable
    {
      /// <summary>
      /// Internal backing field for numActivities; being internal, any code in the assembly can
      /// assign it, so its agreement with the array lengths depends on the code that fills these
      /// fields.
      /// </summary>
      internal int _numActivities;
      internal int _numRelationships;
      /// <summary>
      /// The relationships stored as UnifiedRel values in a TypedIndexArray.
      /// </summary>
      internal UtilFs.Collections.TypedIndexArray<UnifiedRel> _relationships;
      /// <summary>
      /// A TypedIndexArray of relations for predecessors, while the successor relations in the next
      /// field are a plain array.
      /// </summary>
      internal UtilFs.Collections.TypedIndexArray<UnifiedRel> _predecessorRels;
      internal UnifiedRel[] _successorRels;
      /// <summary>
      /// TypedIndexArray of ints kept alongside the successor relations; the shown code does not
      /// read it.
      /// </summary>
      internal UtilFs.Collections.TypedIndexArray<int> _successorRelIndices;
      /// <summary>
      /// One (offset, count) handle per entry for predecessors; the successor handles on the next
      /// line have the same form.
      /// </summary>
      internal UtilFs.Collections.TypedIndexArray<RelsHandle> _predecessorHandles;
      internal UtilFs.Collections.TypedIndexArray<RelsHandle> _successorHandles;
      /// <summary>
      /// Per-entry activity codes; the dictionary below maps a code string back to an int id.
      /// </summary>
      internal UtilFs.Collections.TypedIndexArray<string> _activityCodes;
      /// <summary>
      /// Uses the default string comparer, so lookups by activity code are ordinal and
      /// case-sensitive.
      /// </summary>
      internal Dictionary<string, int> _activityIdsByCode;
      internal UtilFs.Collections.TypedIndexArray<string> _strings;
      /// <summary>
      /// One int per entry, the same type as UnifiedWbsNode.initialName.
      /// </summary>
      internal UtilFs.Collections.TypedIndexArray<int> _activityInitialNames;

      /// <summary>
      /// Read-only view of _numActivities, marked as the first record field for F# reflection and
      /// printing; numRelationships below is the second.
      /// </summary>
      [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public int numActivities => _numActivities;
      [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public int numRelationships => _numRelationships;
    }
  }
}
