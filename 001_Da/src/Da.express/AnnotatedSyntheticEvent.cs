/*
 * Classifies and compares annotated synthetic events by their union case number (Tag) and, where a
 * case carries one, by the id of what it changed. getKind maps each case to a SyntheticEventKind;
 * cases 17, 18 and 19 fold into one scheduling-option kind, and case 0 or any unlisted number
 * falls to the structure-changed kind. areSameEventType compares only case numbers.
 * haveSameKindAndTarget also requires a matching calId, actId, relId, wbsNodeId, inputDataIndex or
 * batch id. The functions share no state and can be called in any order.
 */
namespace Da;

using Microsoft.FSharp.Core;


[global::Microsoft.FSharp.Core.CompilationMappingAttribute(((global::Microsoft.FSharp.Core.SourceConstructFlags)7))]
public static class AnnotatedSyntheticEventModule{
  /// <summary>
  /// Checks only that both events are the same case, ignoring targets; because it compares case
  /// numbers rather than getKind results, a case 17 event and a case 18 event differ here even
  /// though getKind gives both SchedulingOptionChangedKind.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{1, 1})]
  public static bool areSameEventType(AnnotatedSyntheticEvent event1, AnnotatedSyntheticEvent event2){
    return event1.Tag == event2.Tag;
  }

  /// <summary>
  /// SyntheticEventModule.getKind applies the same case-to-kind table to plain SyntheticEvent
  /// values, so editing one table without the other makes the two event forms classify differently.
  /// </summary>
  public static SyntheticEventKind getKind(AnnotatedSyntheticEvent syntheticEvent){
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
      // Three distinct cases share one kind, so the kind alone cannot tell them apart; use Tag or
      // areSameEventType when that matters.
      case 17:
      case 18:
      case 19:
        return SyntheticEventKind.SchedulingOptionChangedKind;
      // Case 0 and any number not listed above land here.
      default:
        return SyntheticEventKind.StructureChangedKind;
    }
  }

  /// <summary>
  /// Each targeted branch pattern-matches both events to that case's type, so a second event of
  /// another case yields false before any id is read; e.g. event1 case 5 with actId 7 against
  /// event2 case 6 with actId 7 gives false, while two case 5 events with actId 7 give true.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{1, 1})]
  public static bool haveSameKindAndTarget(AnnotatedSyntheticEvent event1, AnnotatedSyntheticEvent event2){
    switch(event1.Tag){
      // These cases have no target id checked here, so equal case numbers are enough; 17 against
      // 18 is still false.
      case 1:
      case 17:
      case 18:
      case 19:
        return event2.Tag == event1.Tag;
      // Calendar edits are matched on calId rather than actId.
      case 2:
        return event1 is AnnotatedSyntheticEvent.AnnotatedCalendarEdited calendarEdited1
          && event2 is AnnotatedSyntheticEvent.AnnotatedCalendarEdited calendarEdited2
          && calendarEdited1.item.@event.calId == calendarEdited2.item.@event.calId;
      // Cases 3 to 13 all match on the actId of the wrapped event.
      case 3:
        return event1 is AnnotatedSyntheticEvent.AnnotatedCalendarReassigned calendarReassigned1
          && event2 is AnnotatedSyntheticEvent.AnnotatedCalendarReassigned calendarReassigned2
          && calendarReassigned1.item.@event.actId == calendarReassigned2.item.@event.actId;
      case 4:
        return event1 is AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged activityTypeChanged1
          && event2 is AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged activityTypeChanged2
          && activityTypeChanged1.item.@event.actId == activityTypeChanged2.item.@event.actId;
      case 5:
        return event1 is AnnotatedSyntheticEvent.AnnotatedConstraintChanged constraintChanged1
          && event2 is AnnotatedSyntheticEvent.AnnotatedConstraintChanged constraintChanged2
          && constraintChanged1.item.@event.actId == constraintChanged2.item.@event.actId;
      case 6:
        return event1 is AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged actualStartChanged1
          && event2 is AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged actualStartChanged2
          && actualStartChanged1.item.@event.actId == actualStartChanged2.item.@event.actId;
      case 7:
        return event1 is AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged actualFinishChanged1
          && event2 is AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged actualFinishChanged2
          && actualFinishChanged1.item.@event.actId == actualFinishChanged2.item.@event.actId;
      case 8:
        return event1 is AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged forecastDurationChanged1
          && event2 is AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged forecastDurationChanged2
          && forecastDurationChanged1.item.@event.actId == forecastDurationChanged2.item.@event.actId;
      case 9:
        return event1 is AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged suspendResumeChanged1
          && event2 is AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged suspendResumeChanged2
          && suspendResumeChanged1.item.@event.actId == suspendResumeChanged2.item.@event.actId;
      case 10:
        return event1 is AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged activityWbsNodeChanged1
          && event2 is AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged activityWbsNodeChanged2
          && activityWbsNodeChanged1.item.@event.actId == activityWbsNodeChanged2.item.@event.actId;
      case 11:
        return event1 is AnnotatedSyntheticEvent.AnnotatedActivityNameChanged activityNameChanged1
          && event2 is AnnotatedSyntheticEvent.AnnotatedActivityNameChanged activityNameChanged2
          && activityNameChanged1.item.@event.actId == activityNameChanged2.item.@event.actId;
      case 12:
        return event1 is AnnotatedSyntheticEvent.AnnotatedActivityExternalEarlyStartChanged earlyStartChanged1
          && event2 is AnnotatedSyntheticEvent.AnnotatedActivityExternalEarlyStartChanged earlyStartChanged2
          && earlyStartChanged1.item.@event.actId == earlyStartChanged2.item.@event.actId;
      case 13:
        return event1 is AnnotatedSyntheticEvent.AnnotatedActivityExternalPredecessorModified predecessorModified1
          && event2 is AnnotatedSyntheticEvent.AnnotatedActivityExternalPredecessorModified predecessorModified2
          && predecessorModified1.item.@event.actId == predecessorModified2.item.@event.actId;
      // Lag changes are matched on relId.
      case 14:
        return event1 is AnnotatedSyntheticEvent.AnnotatedLagChanged lagChanged1
          && event2 is AnnotatedSyntheticEvent.AnnotatedLagChanged lagChanged2
          && lagChanged1.item.@event.relId == lagChanged2.item.@event.relId;
      // Unlike the other cases, the id is read from the item itself, not from its wrapped event.
      case 15:
        return event1 is AnnotatedSyntheticEvent.AnnotatedWbsNodeAddedOrRemoved wbsNodeAddedOrRemoved1
          && event2 is AnnotatedSyntheticEvent.AnnotatedWbsNodeAddedOrRemoved wbsNodeAddedOrRemoved2
          && wbsNodeAddedOrRemoved1.item.wbsNodeId == wbsNodeAddedOrRemoved2.item.wbsNodeId;
      // Matched on inputDataIndex, so two events with the same index count as the same target.
      case 16:
        return event1 is AnnotatedSyntheticEvent.AnnotatedWbsNodeNameChanged wbsNodeNameChanged1
          && event2 is AnnotatedSyntheticEvent.AnnotatedWbsNodeNameChanged wbsNodeNameChanged2
          && wbsNodeNameChanged1.item.inputDataIndex == wbsNodeNameChanged2.item.inputDataIndex;
      // Covers case 0 and any unlisted number; true only when both events are structure-changed
      // events whose batch ids are equal, so any other event1 reaching here yields false.
      default:
        return event1 is AnnotatedSyntheticEvent.AnnotatedStructureChanged structureChanged1
          && event2 is AnnotatedSyntheticEvent.AnnotatedStructureChanged structureChanged2
          && structureChanged1.item.@event.batch.id == structureChanged2.item.@event.batch.id;
    }
  }
}
