/*
 * Maps a plain synthetic event to its SyntheticEventKind by case number, using the same table as
 * AnnotatedSyntheticEventModule.getKind: cases 1 to 16 each get their own kind, 17 to 19 share the
 * scheduling-option kind, and anything else falls to the structure-changed kind.
 */
namespace Da;

using Microsoft.FSharp.Core;

using Da.Shared;


[global::Microsoft.FSharp.Core.CompilationMappingAttribute(((global::Microsoft.FSharp.Core.SourceConstructFlags)7))]
public static class SyntheticEventModule{
  /// <summary>
  /// A pure lookup on Tag with no other input, so equal case numbers always give equal kinds.
  /// </summary>
  public static SyntheticEventKind getKind(SyntheticEvent syntheticEvent){
    switch(syntheticEvent.Tag){
      case 1:
        return SyntheticEventKind.StructureInvertedKind;
      case 2:
        return SyntheticEventKind.CalendarEditedKind;
      case 3:
        return SyntheticEventKind.CalendarReassignedKind;
      case 4:
        return SyntheticEventKind.ActivityTypeChangedKind;
      case 5:
        return SyntheticEventKind.ConstraintChangedKind;
      case 6:
        return SyntheticEventKind.ActualStartImproperlyChangedKind;
      case 7:
        return SyntheticEventKind.ActualFinishImproperlyChangedKind;
      case 8:
        return SyntheticEventKind.ForecastDurationChangedKind;
      case 9:
        return SyntheticEventKind.SuspendResumeChangedKind;
      case 10:
        return SyntheticEventKind.ActivityWbsNodeChangedKind;
      case 11:
        return SyntheticEventKind.ActivityNameChangedKind;
      case 12:
        return SyntheticEventKind.ActivityExternalEarlyStartChangedKind;
      case 13:
        return SyntheticEventKind.ActivityExternalPredecessorModifiedKind;
      case 14:
        return SyntheticEventKind.LagChangedKind;
      case 15:
        return SyntheticEventKind.WbsNodeAddedOrRemovedKind;
      case 16:
        return SyntheticEventKind.WbsNodeNameChangedKind;
      // Three cases collapse into one kind, so the original case cannot be recovered from the
      // result.
      case 17:
      case 18:
      case 19:
        return SyntheticEventKind.SchedulingOptionChangedKind;
      // Case 0 and any other unlisted number.
      default:
        return SyntheticEventKind.StructureChangedKind;
    }
  }
}
