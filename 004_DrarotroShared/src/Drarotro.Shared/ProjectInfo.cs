using System;
using System.Text;
using Microsoft.FSharp.Core;

namespace Drarotro
{
  /// <summary>A project of an XER file, as its PROJECT row and its root WBS node describe it.</summary>
  [Serializable]
  [ReferenceEquality]
  [NoComparison]
  public sealed class ProjectInfo
  {
    internal readonly int ProjectNumber;
    internal readonly string ContainingFileValue;
    internal readonly Encoding FileEncodingValue;
    internal readonly string ProjectCode;
    internal readonly string ProjectNameText;
    internal readonly FSharpValueOption<DateTime> DataDateValue;
    internal readonly FSharpValueOption<DateTime> RawDataDateValue;
    internal readonly FSharpValueOption<DateTime> PlanStart;
    internal readonly FSharpValueOption<DateTime> ScheduledFinish;
    internal readonly FSharpValueOption<DateTime> MustFinishByValue;
    internal readonly FSharpValueOption<int> DefaultCalendarNumber;
    internal readonly CriticalPathType CriticalPathKind;
    internal readonly bool IsExternalStubValue;
    internal readonly bool IsInMergeModeValue;

    /// <summary>The project's id in the file (proj_id).</summary>
    public int XerId => this.ProjectNumber;
    public string ContainingFile => this.ContainingFileValue;
    public Encoding FileEncoding => this.FileEncodingValue;
    /// <summary>The project's short name (proj_short_name).</summary>
    public string ProjectId => this.ProjectCode;
    public string ProjectName => this.ProjectNameText;
    /// <summary>The data date the calculation uses.</summary>
    public FSharpValueOption<DateTime> DataDate => this.DataDateValue;
    /// <summary>The data date as the file holds it.</summary>
    public FSharpValueOption<DateTime> RawDataDate => this.RawDataDateValue;
    public FSharpValueOption<DateTime> PlannedStart => this.PlanStart;
    public FSharpValueOption<DateTime> CurrentFinish => this.ScheduledFinish;
    public FSharpValueOption<DateTime> MustFinishBy => this.MustFinishByValue;
    public FSharpValueOption<int> DefaultCalendarXerId => this.DefaultCalendarNumber;
    public CriticalPathType CriticalPathType => this.CriticalPathKind;
    /// <summary>The project is in the file only as the other end of external relationships.</summary>
    public bool IsExternalStub => this.IsExternalStubValue;
    public bool IsInMergeMode => this.IsInMergeModeValue;

    public ProjectInfo(int xerId, string containingFile, Encoding fileEncoding, string projectId, string projectName,
      FSharpValueOption<DateTime> dataDate, FSharpValueOption<DateTime> rawDataDate, FSharpValueOption<DateTime> plannedStart,
      FSharpValueOption<DateTime> currentFinish, FSharpValueOption<DateTime> mustFinishBy, FSharpValueOption<int> defaultCalendarXerId,
      CriticalPathType criticalPathType, bool isExternalStub, bool isInMergeMode)
    {
      this.ProjectNumber = xerId;
      this.ContainingFileValue = containingFile;
      this.FileEncodingValue = fileEncoding;
      this.ProjectCode = projectId;
      this.ProjectNameText = projectName;
      this.DataDateValue = dataDate;
      this.RawDataDateValue = rawDataDate;
      this.PlanStart = plannedStart;
      this.ScheduledFinish = currentFinish;
      this.MustFinishByValue = mustFinishBy;
      this.DefaultCalendarNumber = defaultCalendarXerId;
      this.CriticalPathKind = criticalPathType;
      this.IsExternalStubValue = isExternalStub;
      this.IsInMergeModeValue = isInMergeMode;
    }
  }
}
