using System;
using Microsoft.FSharp.Core;

namespace Drarotro
{
  [Serializable]
  [ReferenceEquality]
  [NoComparison]
  public sealed class WbsNode
  {
    internal readonly int WbsNumber;
    internal readonly int ProjectNumber;
    internal readonly FSharpValueOption<int> ParentWbsNumber;
    internal readonly string CodeText;
    internal readonly string NameText;
    internal readonly int SequenceNumber;

    public int Id => this.WbsNumber;
    public int ProjectId => this.ProjectNumber;
    public FSharpValueOption<int> ParentId => this.ParentWbsNumber;
    public string Code => this.CodeText;
    public string Name => this.NameText;
    public int SeqNum => this.SequenceNumber;

    public WbsNode(int id, int projectId, FSharpValueOption<int> parentId, string code, string name, int seqNum)
    {
      this.WbsNumber = id;
      this.ProjectNumber = projectId;
      this.ParentWbsNumber = parentId;
      this.CodeText = code;
      this.NameText = name;
      this.SequenceNumber = seqNum;
    }
  }
}
