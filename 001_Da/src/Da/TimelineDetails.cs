/*
 * Turns annotated schedule-revision events into timeline detail objects, one builder per event
 * kind: suspend/resume, external predecessor, WBS assignment and lag changes. Each builder casts
 * the event to its expected case and wraps the affected activity view in a
 * NetworkRevisionDetailActivityDataContext. It then derives before/after values (dates from
 * baseDate, WBS names through the diff's name tables, lag hours and work days from the
 * predecessor's calendar) and builds a text summary. That text feeds an optional geometry callout,
 * which is left as GeometryCalloutDataModule.empty when no geometry lookup or visual structure is
 * supplied. getLagRevisedDetails checks for a visual structure before it calls getLagCalloutData,
 * which reads that structure without checking.
 */
using Da.Shared;
using Microsoft.FSharp.Core;
using Drarotro;
using Drarotro.Scheduling;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Da
{
  public static partial class TimelineDetails
  {

    /// <summary>
    /// Builds the details for a suspend/resume change. The callout text covers only the fields
    /// whose before and after values differ, and an absent value prints as "N/A".
    /// </summary>
    internal static ITimelineNodeDetails getSuspendResumeRevisedDetails(Annotations.ScheduleElementViews views, Guid annotationSetId, NetworkRenderInputs rendering, DateTime baseDate, double calloutBarScalar, FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup, int calloutId, AnnotatedSyntheticEvent matchValue, Unit unitVar)
    {
      // The cast throws InvalidCastException for any other event case, so the caller must dispatch
      // only AnnotatedSuspendResumeChanged events here.
      AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged annotatedSuspendResumeChanged = (AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged)matchValue;
      EventTriple<int, int, SuspendResumeChangedEvent> props = annotatedSuspendResumeChanged.item;
      // The activity context uses the default IconMode and RelationshipType because a single
      // activity is shown here, not one end of a relationship.
      TimelineDetails.NetworkRevisionDetailActivityDataContext dataContext = new TimelineDetails.NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(props.@event.actId)), default(IconMode), default(RelationshipType));
      string item;
      FSharpValueOption<string> fsharpValueOption1;
      // F# generic equality compares the two value options structurally, so two ValueNone values
      // or two equal ValueSome values count as unchanged and produce no suspend text.
      if (props.@event.beforeSuspend.Equals((object)props.@event.afterSuspend, LanguagePrimitives.GenericEqualityComparer))
      {
        fsharpValueOption1 = FSharpValueOption<string>.ValueNone;
      }
      else
      {
        // Each int is mapped through a MinToNiceString closure built on baseDate; a ValueNone side
        // falls back to "N/A", e.g. "Suspend: N/A → <date>".
        string oldSuspend = UtilFs.ValueOption.getOrElse<string>("N/A", ValueOption.Map<int, string>(new TimelineDetails.MinToNiceString1(baseDate), props.@event.beforeSuspend));
        string newSuspend = UtilFs.ValueOption.getOrElse<string>("N/A", ValueOption.Map<int, string>(new TimelineDetails.MinToNiceString2(baseDate), props.@event.afterSuspend));
        // The curried printf format is applied to both strings at once through InvokeFast.
        FSharpFunc<string, FSharpFunc<string, string>> suspendFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("Suspend: %s → %s"));
        fsharpValueOption1 = FSharpValueOption<string>.NewValueSome(FSharpFunc<string, string>.InvokeFast<string>(suspendFormat, oldSuspend, newSuspend));
      }
      FSharpValueOption<string> fsharpValueOption2;
      // Same unchanged test as for suspend, applied to the resume pair.
      if (props.@event.beforeResume.Equals((object)props.@event.afterResume, LanguagePrimitives.GenericEqualityComparer))
      {
        fsharpValueOption2 = FSharpValueOption<string>.ValueNone;
      }
      else
      {
        string oldResume = UtilFs.ValueOption.getOrElse<string>("N/A", ValueOption.Map<int, string>(new TimelineDetails.MinToNiceString3(baseDate), props.@event.beforeResume));
        string newResume = UtilFs.ValueOption.getOrElse<string>("N/A", ValueOption.Map<int, string>(new TimelineDetails.MinToNiceString4(baseDate), props.@event.afterResume));
        FSharpFunc<string, FSharpFunc<string, string>> resumeFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("Resume: %s → %s"));
        fsharpValueOption2 = FSharpValueOption<string>.NewValueSome(FSharpFunc<string, string>.InvokeFast<string>(resumeFormat, oldResume, newResume));
      }
      FSharpValueOption<string> fsharpValueOption3 = fsharpValueOption2;
      // Tag 0 is ValueNone and Tag 1 is ValueSome. When suspend is unchanged, resume must have
      // changed; if both are unchanged the method throws, so callers must pass only events where
      // at least one field differs.
      if (fsharpValueOption1.Tag == 0)
      {
        if (fsharpValueOption3.Tag != 1)
          throw new Exception("impossible");
        item = fsharpValueOption3.Item;
      }
      else if (fsharpValueOption3.Tag == 1)
      {
        // When both fields changed they are joined, e.g. "Suspend: a → b, Resume: c → d".
        item = fsharpValueOption1.Item + ", " + fsharpValueOption3.Item;
      }
      else
      {
        item = fsharpValueOption1.Item;
      }
      string str = item;
      TimelineDetails.NetworkRevisionDetailActivityDataContext activityContext = dataContext;
      // The four raw values become nullable DateTimes through the MinToDate closures on baseDate;
      // a ValueNone side becomes null rather than a default date.
      DateTime? nullable3 = ValueOption.ToNullable<DateTime>(ValueOption.Map<int, DateTime>(new TimelineDetails.MinToDate5(baseDate), props.@event.beforeSuspend));
      DateTime? nullable4 = ValueOption.ToNullable<DateTime>(ValueOption.Map<int, DateTime>(new TimelineDetails.MinToDate6(baseDate), props.@event.afterSuspend));
      DateTime? nullable5 = ValueOption.ToNullable<DateTime>(ValueOption.Map<int, DateTime>(new TimelineDetails.MinToDate7(baseDate), props.@event.beforeResume));
      DateTime? nullable6 = ValueOption.ToNullable<DateTime>(ValueOption.Map<int, DateTime>(new TimelineDetails.MinToDate8(baseDate), props.@event.afterResume));
      GeometryCalloutData simpleActivityCalloutData;
      // Without a geometry lookup the callout is empty. Otherwise the dictionary indexer throws
      // KeyNotFoundException if the activity id has no geometry entry.
      if (activityGeometryLookup.Tag == 0)
      {
        simpleActivityCalloutData = GeometryCalloutDataModule.empty;
      }
      else
      {
        Dictionary<int, Trees.ActivityGeometry> dictionary = activityGeometryLookup.Item;
        simpleActivityCalloutData = TimelineDetails.getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, dictionary[annotatedSuspendResumeChanged.item.@event.actId].box, calloutBarScalar, activityContext.activityView, str);
      }
      return new SuspendResumeRevisedDetails((object)activityContext, nullable3, nullable4, nullable5, nullable6, simpleActivityCalloutData);
    }

    /// <summary>
    /// Builds the details for an added, removed or modified external predecessor. The before and
    /// after relationship details are null on the side that does not exist.
    /// </summary>
    internal static ITimelineNodeDetails getExternalPredecessorModifiedDetails(Annotations.ScheduleElementViews views, DelayCalculation.PartitionedDataset partitioned, Guid annotationSetId, NetworkRenderInputs rendering, DateTime baseDate, double calloutBarScalar, FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup, int calloutId, AnnotatedSyntheticEvent matchValue, Unit unitVar)
    {
      AnnotatedSyntheticEvent.AnnotatedActivityExternalPredecessorModified predecessorModified = (AnnotatedSyntheticEvent.AnnotatedActivityExternalPredecessorModified)matchValue;
      EventTriple<int, int, ActivityExternalPredecessorModifiedEvent> props = predecessorModified.item;
      TimelineDetails.NetworkRevisionDetailActivityDataContext dataContext = new TimelineDetails.NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(props.@event.actId)), default(IconMode), default(RelationshipType));
      ValueTuple<ExternalRelationshipDetails, ExternalRelationshipDetails, string> valueTuple;
      // The branches test for Removed, then Modified. Everything else is cast to ExternalRelAdded,
      // which throws InvalidCastException for any other case.
      if (props.@event.change is ExternalRelationshipChange.ExternalRelRemoved)
      {
        // The details are mapped against the unified schedule from the partitioned dataset, with
        // ProcessedCalendar as the calendar type.
        ExternalRelationshipDetails removedDetails = TimelineDetails.mapExternalRelationshipDetails<Drarotro.Scheduling.Calendars.ProcessedCalendar>(partitioned._unified._schedule, ((ExternalRelationshipChange.ExternalRelRemoved)props.@event.change).item);
        valueTuple = new ValueTuple<ExternalRelationshipDetails, ExternalRelationshipDetails, string>(removedDetails, null, "External Predecessor Removed");
      }
      else if (props.@event.change is ExternalRelationshipChange.ExternalRelModified)
      {
        OldNew<Types.ExternalRelationshipWithDrivingDate, Types.ExternalRelationshipWithDrivingDate> bpgVar = ((ExternalRelationshipChange.ExternalRelModified)props.@event.change).item;
        valueTuple = new ValueTuple<ExternalRelationshipDetails, ExternalRelationshipDetails, string>(TimelineDetails.mapExternalRelationshipDetails<Drarotro.Scheduling.Calendars.ProcessedCalendar>(partitioned._unified._schedule, bpgVar.before), TimelineDetails.mapExternalRelationshipDetails<Drarotro.Scheduling.Calendars.ProcessedCalendar>(partitioned._unified._schedule, bpgVar.after), "External Predecessor Modified");
      }
      else
      {
        ExternalRelationshipDetails addedDetails = TimelineDetails.mapExternalRelationshipDetails<Drarotro.Scheduling.Calendars.ProcessedCalendar>(partitioned._unified._schedule, ((ExternalRelationshipChange.ExternalRelAdded)props.@event.change).item);
        valueTuple = new ValueTuple<ExternalRelationshipDetails, ExternalRelationshipDetails, string>(null, addedDetails, "External Predecessor Added");
      }
      // Only the note string (Item3) is read from this tuple; it becomes the callout text.
      ValueTuple<ExternalRelationshipDetails, ExternalRelationshipDetails, string> tuple1 = valueTuple;
      string notes = tuple1.Item3;
      ValueTuple<ExternalRelationshipDetails, ExternalRelationshipDetails> tuple2;
      // The same case split builds the before/after pair handed to the result: removed yields
      // (old, null), added yields (null, new) and modified yields both.
      if (props.@event.change is ExternalRelationshipChange.ExternalRelRemoved)
      {
        ExternalRelationshipDetails removedDetails = TimelineDetails.mapExternalRelationshipDetails<Drarotro.Scheduling.Calendars.ProcessedCalendar>(partitioned._unified._schedule, ((ExternalRelationshipChange.ExternalRelRemoved)props.@event.change).item);
        tuple2 = new ValueTuple<ExternalRelationshipDetails, ExternalRelationshipDetails>(removedDetails, null);
      }
      else if (props.@event.change is ExternalRelationshipChange.ExternalRelModified)
      {
        OldNew<Types.ExternalRelationshipWithDrivingDate, Types.ExternalRelationshipWithDrivingDate> bpgVar = ((ExternalRelationshipChange.ExternalRelModified)props.@event.change).item;
        tuple2 = new ValueTuple<ExternalRelationshipDetails, ExternalRelationshipDetails>(TimelineDetails.mapExternalRelationshipDetails<Drarotro.Scheduling.Calendars.ProcessedCalendar>(partitioned._unified._schedule, bpgVar.before), TimelineDetails.mapExternalRelationshipDetails<Drarotro.Scheduling.Calendars.ProcessedCalendar>(partitioned._unified._schedule, bpgVar.after));
      }
      else
      {
        ExternalRelationshipDetails addedDetails = TimelineDetails.mapExternalRelationshipDetails<Drarotro.Scheduling.Calendars.ProcessedCalendar>(partitioned._unified._schedule, ((ExternalRelationshipChange.ExternalRelAdded)props.@event.change).item);
        tuple2 = new ValueTuple<ExternalRelationshipDetails, ExternalRelationshipDetails>(null, addedDetails);
      }
      ValueTuple<ExternalRelationshipDetails, ExternalRelationshipDetails> tuple3 = tuple2;
      ExternalRelationshipDetails before = tuple3.Item1;
      ExternalRelationshipDetails after = tuple3.Item2;
      TimelineDetails.NetworkRevisionDetailActivityDataContext activityContext = dataContext;
      ExternalRelationshipDetails externalRelationshipDetails1 = before;
      ExternalRelationshipDetails externalRelationshipDetails2 = after;
      // The early start values become nullable DateTimes via closures on baseDate; ValueNone
      // becomes null.
      DateTime? nullable1 = ValueOption.ToNullable<DateTime>(ValueOption.Map<int, DateTime>(new TimelineDetails.OldExternalEarlyStartDate(baseDate), props.@event.oldExternalEarlyStart));
      DateTime? nullable2 = ValueOption.ToNullable<DateTime>(ValueOption.Map<int, DateTime>(new TimelineDetails.NewExternalEarlyStartDate(baseDate), props.@event.newExternalEarlyStart));
      bool isExternal = props.@event.isExternal;
      GeometryCalloutData simpleActivityCalloutData;
      // The same geometry rule as the other builders: the callout is empty without a lookup, and
      // the lookup throws if the activity id is missing.
      if (activityGeometryLookup.Tag == 0)
      {
        simpleActivityCalloutData = GeometryCalloutDataModule.empty;
      }
      else
      {
        Dictionary<int, Trees.ActivityGeometry> dictionary = activityGeometryLookup.Item;
        simpleActivityCalloutData = TimelineDetails.getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, dictionary[predecessorModified.item.@event.actId].box, calloutBarScalar, activityContext.activityView, notes);
      }
      return new ExternalPredecessorModifiedDetails((object)activityContext, externalRelationshipDetails1, externalRelationshipDetails2, nullable1, nullable2, isExternal, simpleActivityCalloutData);
    }

    /// <summary>
    /// Builds the details for an activity that moved between WBS nodes. Names are resolved through
    /// the diff's before and after name-index tables rather than directly from the node.
    /// </summary>
    internal static ITimelineNodeDetails getWbsAssignmentRevisedDetails(Annotations.ScheduleElementViews views, DelayCalculation.PartitionedDataset partitioned, Guid annotationSetId, NetworkRenderInputs rendering, Customization.CustomizedDiff diff, double calloutBarScalar, FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup, int calloutId, AnnotatedSyntheticEvent matchValue, Unit unitVar)
    {
      AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged wbsNodeChanged = (AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged)matchValue;
      EventTriple<int, int, ActivityWbsNodeChangedEvent> props = wbsNodeChanged.item;
      TimelineDetails.NetworkRevisionDetailActivityDataContext dataContext = new TimelineDetails.NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(props.@event.actId)), default(IconMode), default(RelationshipType));
      // beforeNode and afterNode index the unified WBS node array directly; no bounds check
      // happens here.
      Types.UnifiedWbsNode unifiedWbsNode1 = partitioned._unified._schedule._wbs.nodes.rawArrayUnsafe[props.@event.beforeNode];
      UtilFs.Collections.TypedIndexArray<Types.UnifiedWbsNode> typedIndexArray = partitioned._unified._schedule._wbs.nodes;
      int index = props.@event.afterNode;
      Types.UnifiedWbsNode unifiedWbsNode2 = typedIndexArray.rawArrayUnsafe[index];
      // A name takes two lookups. The node's _id indexes diff.before.wbsNodeName (or diff.after
      // for the new node) to get a name index, and that index picks the string from nodeNames. For
      // example, _id 3 → wbsNodeName[3] = 7 → nodeNames[7].
      UtilFs.Collections.TypedIndexArray<string> gfe1 = partitioned._unified._schedule._wbs.nodeNames;
      UtilFs.Collections.TypedIndexArray<int> ggu1 = diff.before.wbsNodeName;
      index = (int)unifiedWbsNode1._id;
      int index1 = ggu1.rawArrayUnsafe[index];
      string name1 = gfe1.rawArrayUnsafe[index1];
      UtilFs.Collections.TypedIndexArray<string> gfe2 = partitioned._unified._schedule._wbs.nodeNames;
      UtilFs.Collections.TypedIndexArray<int> ggu2 = diff.after.wbsNodeName;
      index = (int)unifiedWbsNode2._id;
      int index2 = ggu2.rawArrayUnsafe[index];
      string name2 = gfe2.rawArrayUnsafe[index2];
      // The text is "WBS: <old name> → <new name>" and is used only as the callout text.
      string str = "WBS: " + name1 + " → " + name2;
      TimelineDetails.NetworkRevisionDetailActivityDataContext activityContext = dataContext;
      // name3 and name4 repeat the lookups above, so they equal name1 and name2. They are passed
      // to the result together with each node's _fullCode.
      string code1 = unifiedWbsNode1._fullCode;
      UtilFs.Collections.TypedIndexArray<string> gfe3 = partitioned._unified._schedule._wbs.nodeNames;
      UtilFs.Collections.TypedIndexArray<int> ggu3 = diff.before.wbsNodeName;
      index = (int)unifiedWbsNode1._id;
      int index3 = ggu3.rawArrayUnsafe[index];
      string name3 = gfe3.rawArrayUnsafe[index3];
      string code2 = unifiedWbsNode2._fullCode;
      UtilFs.Collections.TypedIndexArray<string> gfe4 = partitioned._unified._schedule._wbs.nodeNames;
      UtilFs.Collections.TypedIndexArray<int> ggu4 = diff.after.wbsNodeName;
      index = (int)unifiedWbsNode2._id;
      int index4 = ggu4.rawArrayUnsafe[index];
      string name4 = gfe4.rawArrayUnsafe[index4];
      // The same geometry rule as the other builders: the callout is empty without a lookup, and
      // the lookup throws if the activity id is missing.
      GeometryCalloutData simpleActivityCalloutData;
      if (activityGeometryLookup.Tag == 0)
      {
        simpleActivityCalloutData = GeometryCalloutDataModule.empty;
      }
      else
      {
        Dictionary<int, Trees.ActivityGeometry> dictionary = activityGeometryLookup.Item;
        simpleActivityCalloutData = TimelineDetails.getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, dictionary[wbsNodeChanged.item.@event.actId].box, calloutBarScalar, activityContext.activityView, str);
      }
      return new WbsAssignmentRevisedDetails((object)activityContext, code1, name3, code2, name4, simpleActivityCalloutData);
    }

    /// <summary>
    /// Reads visualStructure.Item without checking its Tag, so callers must pass ValueSome;
    /// getLagRevisedDetails does that check.
    /// </summary>
    internal static GeometryCalloutData getLagCalloutData(Guid annotationSetId, NetworkRenderInputs rendering, TimelineNode node, double calloutBarScalar, FSharpValueOption<ScheduleStructure.VisualStructure> visualStructure, EventTriple<int, int, LagChangedEvent> props, RelationshipType relType, TimelineDetails.NetworkRevisionDetailActivityDataContext predView, TimelineDetails.NetworkRevisionDetailActivityDataContext succView, double beforeLagHours, double beforeLagWorkDays, double afterLagHours, double afterLagWorkDays, Unit unitVar)
    {
      ScheduleStructure.VisualStructure visualStructure1 = visualStructure.Item;
      Dictionary<int, Trees.RelationshipGeometry> relationshipGeometryLookup = visualStructure1.tree.relationshipGeometries;
      // The indexer throws KeyNotFoundException if the relationship id has no geometry entry in
      // the visual tree.
      Trees.RelationshipGeometry relationshipGeometry1 = relationshipGeometryLookup[props.@event.relId];
      Trees.RelationshipGeometry relationshipGeometry2 = relationshipGeometry1;
      int num;
      ValueTuple<int, GeometryType, Point> valueTuple;
      // Tree and non-tree edges are both annotated as an Edge, placed by getEdgeAnnotationPosition
      // from the predecessor and successor geometries; only the id field read differs.
      if (relationshipGeometry2 is Trees.RelationshipGeometry.TreeEdge)
      {
        num = ((Trees.RelationshipGeometry.TreeEdge)relationshipGeometry1)._treeEdgeId;
        valueTuple = new ValueTuple<int, GeometryType, Point>(num, GeometryType.Edge, TimelineDetails.getEdgeAnnotationPosition(rendering, TimelineDetails.activityGeometries(visualStructure1.tree), props.@event.predId, props.@event.succId));
      }
      else if (relationshipGeometry2 is Trees.RelationshipGeometry.NonTreeEdge)
      {
        num = ((Trees.RelationshipGeometry.NonTreeEdge)relationshipGeometry1)._nonTreeEdgeId;
        valueTuple = new ValueTuple<int, GeometryType, Point>(num, GeometryType.Edge, TimelineDetails.getEdgeAnnotationPosition(rendering, TimelineDetails.activityGeometries(visualStructure1.tree), props.@event.predId, props.@event.succId));
      }
      else
      {
        // Any other geometry is cast to Collapsed, which throws InvalidCastException for an
        // unexpected case. A collapsed relationship is annotated on its node, at that vertex's
        // center from the render data.
        num = ((Trees.RelationshipGeometry.Collapsed)relationshipGeometry1)._nodeId;
        valueTuple = new ValueTuple<int, GeometryType, Point>(num, GeometryType.Node, rendering.VertexData[num].center);
      }
      ValueTuple<int, GeometryType, Point> valueTuple1 = valueTuple;
      Point position = valueTuple1.Item3;
      int annotationId = valueTuple1.Item1;
      GeometryType annotationType = valueTuple1.Item2;
      // Each value is formatted with "0.#", which keeps at most one decimal. For example, 540 with
      // 8 hours per day gives 1.125 wd and 9 h, printed "1.1 wd (9 h)".
      string formattedIndices = PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, Tuple<string, string, string, string>>("Lag: %P() wd (%P() h) → %P() wd (%P() h)", new object[4]{ (object)(beforeLagWorkDays.ToString("0.#")), (object)(beforeLagHours.ToString("0.#")), (object)(afterLagWorkDays.ToString("0.#")), (object)(afterLagHours.ToString("0.#")) }, (Type[])null));
      FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> codeFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>, Unit, string, string, Tuple<string, string, string>>("%s ⮞ %s ⮞ %s"));
      // The code line reads predecessor code, relationship-type abbreviation, successor code,
      // separated by ⮞. The name line on the next statement pairs the two activity names.
      string codes = FSharpFunc<string, string>.InvokeFast<string, string>(codeFormat, predView.activityView.code, Helpers.printRelTypeAbbrev(relType), succView.activityView.code);
      FSharpFunc<string, FSharpFunc<string, string>> nameFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("%s ⮞ %s"));
      // The subannotation holds one item, whose measurement is a contribution of 0.
      GeometrySubannotation subannotation = new GeometrySubannotation(codes, FSharpFunc<string, string>.InvokeFast<string>(nameFormat, predView.activityView.name, succView.activityView.name), default(GeometrySubannotationIcon), new GeometrySubannotationItem[1]
      {
        new GeometrySubannotationItem(formattedIndices, GeometrySubannotationMeasurement.NewContribution(0))
      });
      GeometryAnnotation annotation = new GeometryAnnotation(annotationId, annotationType, position, new GeometrySubannotation[1]
      {
        subannotation
      });
      // The callout has exactly one annotation and is keyed by the rendering id, the annotation
      // set and this timeline node's id.
      return new GeometryCalloutData(rendering.Id, annotationSetId, node.id, calloutBarScalar, new GeometryAnnotation[1]
      {
        annotation
      });
    }

    /// <summary>
    /// Builds the details for a changed relationship lag: lag in hours and work days before and
    /// after, a context for each end of the relationship, and an optional edge callout.
    /// </summary>
    internal static ITimelineNodeDetails getLagRevisedDetails(Annotations.ScheduleElementViews views, DelayCalculation.PartitionedDataset partitioned, Guid annotationSetId, NetworkRenderInputs rendering, ScheduleInputs<Types.UnifiedCalendarVersion> inputs, TimelineNode node, double calloutBarScalar, FSharpValueOption<ScheduleStructure.VisualStructure> visualStructure, AnnotatedSyntheticEvent matchValue, Unit unitVar)
    {
      AnnotatedSyntheticEvent.AnnotatedLagChanged annotatedLagChanged = (AnnotatedSyntheticEvent.AnnotatedLagChanged)matchValue;
      EventTriple<int, int, LagChangedEvent> props = annotatedLagChanged.item;
      // Work days are measured with the predecessor activity's calendar. Its calendarId indexes
      // the calendar array, and HoursPerDay comes from that calendar's conversion factors.
      TimeConversionFactors conversionFactors = inputs.calendars.rawArrayUnsafe[inputs.activities.rawArrayUnsafe[props.@event.predId].calendarId].SourceCalendar.ConversionFactors;
      RelationshipType relType = partitioned._unified._schedule._revisionData._relationships.rawArrayUnsafe[props.@event.relId].relType;
      // The predecessor context keeps the default icon mode. The successor context below gets
      // IconMode.Successor and the relationship type, which is read again from the same
      // relationship entry.
      TimelineDetails.NetworkRevisionDetailActivityDataContext dataContext1 = new TimelineDetails.NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(props.@event.predId)), default(IconMode), default(RelationshipType));
      Types.GlobalActivityView activityView = views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(props.@event.succId));
      IconMode iconMode = IconMode.Successor;
      Types.UnifiedRel unifiedRel = partitioned._unified._schedule._revisionData._relationships.rawArrayUnsafe[props.@event.relId];
      TimelineDetails.NetworkRevisionDetailActivityDataContext activityContext = new TimelineDetails.NetworkRevisionDetailActivityDataContext(activityView, iconMode, unifiedRel.relType);
      // The lag is divided by 60 for hours and by HoursPerDay × 60 for work days. For example, 960
      // at 8 hours per day gives 16 h and 2 wd. If HoursPerDay is 0, the double division yields
      // Infinity, or NaN for a zero lag.
      double beforeLagHours = (double)props.@event.beforeLag / 60.0;
      double beforeLagWorkDays = (double)props.@event.beforeLag / ((double)conversionFactors.HoursPerDay * 60.0);
      double afterLagHours = (double)props.@event.afterLag / 60.0;
      double afterLagWorkDays = (double)props.@event.afterLag / ((double)conversionFactors.HoursPerDay * 60.0);
      GeometryCalloutData geometryCalloutData;
      // This guard ensures getLagCalloutData only ever receives ValueSome; without a visual
      // structure the callout is empty.
      if (visualStructure.Tag == 0)
      {
        geometryCalloutData = GeometryCalloutDataModule.empty;
      }
      else
      {
        TimelineDetails.NetworkRevisionDetailActivityDataContext predView = dataContext1;
        TimelineDetails.NetworkRevisionDetailActivityDataContext succView = activityContext;
        // The final null argument fills the F# Unit parameter.
        geometryCalloutData = TimelineDetails.getLagCalloutData(annotationSetId, rendering, node, calloutBarScalar, visualStructure, props, relType, predView, succView, beforeLagHours, beforeLagWorkDays, afterLagHours, afterLagWorkDays, null);
      }
      GeometryCalloutData calloutData = geometryCalloutData;
      // Both contexts are passed boxed as object, predecessor first, then successor.
      return new LagRevisedDetails(beforeLagHours, beforeLagWorkDays, afterLagHours, afterLagWorkDays, (object)dataContext1, (object)activityContext, calloutData);
    }
  }
}
