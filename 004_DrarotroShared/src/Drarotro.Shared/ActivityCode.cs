using System;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Drarotro
{
  /// <summary>Where an activity code is defined (P6's actv_code_type_scope).</summary>
  [Serializable]
  public enum ActivityCodeScope : int
  {
    Global = 0,
    Enterprise = 1,
    Project = 2
  }

  [Serializable]
  [ReferenceEquality]
  [NoComparison]
  public sealed class ActivityCodeValue
  {
    internal readonly int ValueNumber;
    internal readonly FSharpValueOption<int> ParentValueNumber;
    internal readonly string CodeText;
    internal readonly string DescriptionText;
    internal readonly int ActivityCodeNumber;
    internal readonly int SequenceNumber;

    public int Id => this.ValueNumber;
    public FSharpValueOption<int> ParentId => this.ParentValueNumber;
    public string Code => this.CodeText;
    public string Description => this.DescriptionText;
    public int ActivityCodeId => this.ActivityCodeNumber;
    public int SeqNum => this.SequenceNumber;

    public ActivityCodeValue(int id, FSharpValueOption<int> parentId, string code, string description, int activityCodeId, int seqNum)
    {
      this.ValueNumber = id;
      this.ParentValueNumber = parentId;
      this.CodeText = code;
      this.DescriptionText = description;
      this.ActivityCodeNumber = activityCodeId;
      this.SequenceNumber = seqNum;
    }
  }

  [Serializable]
  [ReferenceEquality]
  [NoComparison]
  public sealed class ActivityCode
  {
    internal readonly int ActivityCodeNumber;
    internal readonly ActivityCodeScope ScopeValue;
    internal readonly string NameText;
    internal readonly TypedIndexArray<ActivityCodeValue> ValuesArray;

    public int Id => this.ActivityCodeNumber;
    public ActivityCodeScope Scope => this.ScopeValue;
    public string Name => this.NameText;
    public TypedIndexArray<ActivityCodeValue> Values => this.ValuesArray;

    public ActivityCode(int id, ActivityCodeScope scope, string name, TypedIndexArray<ActivityCodeValue> values)
    {
      this.ActivityCodeNumber = id;
      this.ScopeValue = scope;
      this.NameText = name;
      this.ValuesArray = values;
    }
  }
}
