/*
 * Converts a SyntheticEventKind into the RevisionKind enum from Da.Shared by switching on the
 * kind's case number.
 */
namespace Da;

using Microsoft.FSharp.Core;

using Da.Shared;

[global::Microsoft.FSharp.Core.CompilationMappingAttribute(((global::Microsoft.FSharp.Core.SourceConstructFlags)7))]
public static class SyntheticEventKindModule{
  /// <summary>
  /// Reads the kind's own case number, not an event's; tag 17 gives SchedulingOptionChanged, and
  /// each of tags 1 to 16 gives its own RevisionKind.
  /// </summary>
  public static RevisionKind toSharedEnum(SyntheticEventKind kind){
    switch(kind.Tag){
      case 1:
        return RevisionKind.StructureInverted;
      case 2:
        return RevisionKind.CalendarEdited;
      case 3:
        return RevisionKind.CalendarReassigned;
      case 4:
        return RevisionKind.ActivityTypeChanged;
      case 5:
        return RevisionKind.ConstraintChanged;
      case 6:
        return RevisionKind.ActualStartImproperlyChanged;
      case 7:
        return RevisionKind.ActualFinishImproperlyChanged;
      case 8:
        return RevisionKind.ForecastDurationChanged;
      case 9:
        return RevisionKind.SuspendResumeChanged;
      case 10:
        return RevisionKind.ActivityWbsNodeChanged;
      case 11:
        return RevisionKind.ActivityNameChanged;
      case 12:
        return RevisionKind.ActivityExternalEarlyStartChanged;
      case 13:
        return RevisionKind.ActivityExternalPredecessorModified;
      case 14:
        return RevisionKind.LagChanged;
      case 15:
        return RevisionKind.WbsNodeAddedOrRemoved;
      case 16:
        return RevisionKind.WbsNodeNameChanged;
      case 17:
        return RevisionKind.SchedulingOptionChanged;
      // Case 0 and any unlisted number map to StructureChanged, so a kind without its own branch
      // is reported as a structure change rather than raising an error.
      default:
        return RevisionKind.StructureChanged;
    }
  }
}
