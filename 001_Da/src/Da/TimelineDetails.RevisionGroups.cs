/*
 * Builds the detail view models shown for timeline nodes that summarise schedule revisions.
 * scheduleRevisionGroupDetails maps a revision group's kind tag to a matching details object. For
 * the two network kinds it sums structure counts over the node's children; for the others it
 * passes on the revision count. calendarEditedDetails compares the before and after versions of
 * one edited calendar: it lists the activities that use that calendar, compares the seven standard
 * week days, then merge-walks the two exception lists into removed, added, updated and unchanged
 * groups. It reuses the class's shared buffers (calendarDiffBuf and the exception index lists) and
 * returns a flat item list whose third constructor argument points back to an enclosing item's
 * index.
 */
using Controls;
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Drarotro;
using Drarotro.Scheduling;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Da
{
    public static partial class TimelineDetails
    {
        internal static ITimelineNodeDetails scheduleRevisionGroupDetails(
            TimelineNode node, int periodNum, Customization.CustomizedDiff diff,
            TimelineNodeType matchValue, Unit unitVar)
        {
            // The cast throws InvalidCastException unless the caller has already matched a
            // ScheduleRevisionGroup node type.
            var revisionGroup = (TimelineNodeType.ScheduleRevisionGroup)matchValue;
            ScheduleRevisionGroupProps sigma = revisionGroup.item;
            // Each tag from 0 to 17 selects its own details type; any tag outside that range falls
            // into the branch shared with tag 0.
            switch (sigma.revisionKind.Tag)
            {
                case 0:
                // Aggregate has no seed, so a node with no children makes it throw
                // InvalidOperationException; with children it folds the per-child 4-tuples
                // pairwise through AddStructureCounts1.
                default:
                    {
                        (int, int, int, int) tuple =
                            node.childNodes
                            .Select(n => TimelineDetails.StructureCountsOf1.Instance.Invoke(n))
                            .Aggregate((acc, n) => TimelineDetails.AddStructureCounts1.Instance.Invoke(acc).Invoke(n));
                        // The locals are numbered in reverse, so item4 holds Item1 and item holds
                        // Item4; the constructor still receives the tuple fields in their own
                        // order, Item1 to Item4.
                        int item = tuple.Item4;
                        int item2 = tuple.Item3;
                        int item3 = tuple.Item2;
                        int item4 = tuple.Item1;
                        return
                            new NetworkRevisedGroupDetails(
                                periodNum, item4, item3, item2, item, sigma.numRevisions);
                    }

                // Same fold as tag 0, including the need for at least one child, but through the
                // second pair of count helpers, and this details type takes no revision count.
                case 1:
                    {
                        (int, int, int, int) tuple =
                            node.childNodes
                            .Select(n => TimelineDetails.StructureCountsOf2.Instance.Invoke(n))
                            .Aggregate((acc, n) => TimelineDetails.AddStructureCounts2.Instance.Invoke(acc).Invoke(n));
                        int item = tuple.Item4;
                        int item2 = tuple.Item3;
                        int item3 = tuple.Item2;
                        int item4 = tuple.Item1;
                        return
                            new NetworkRevisedWithInversionGroupDetails(
                                periodNum, item4, item3, item2, item);
                    }

                // Tags 2 to 17 carry only sigma.numRevisions into their details type; case order
                // in a switch does not matter, so listing tags 12 and 13 before 10 and 11 changes
                // nothing.
                case 2:
                    return
                        new CalendarDefinitionRevisedGroupDetails(
                            sigma.numRevisions);

                case 3:
                    return
                        new CalendarAssignmentRevisedGroupDetails(
                            sigma.numRevisions);

                case 4:
                    return
                        new ActivityTypeRevisedGroupDetails(
                            sigma.numRevisions);

                case 5:
                    return
                        new ConstraintRevisedGroupDetails(
                            sigma.numRevisions);

                case 6:
                    return
                        new ActualStartRevisedGroupDetails(
                            sigma.numRevisions);

                case 7:
                    return
                        new ActualFinishRevisedGroupDetails(
                            sigma.numRevisions);

                case 8:
                    return
                        new RemainingDurationRevisedGroupDetails(
                            sigma.numRevisions);

                case 9:
                    return
                        new SuspendResumeRevisedGroupDetails(
                            sigma.numRevisions);

                // Only this kind also reads the customization diff, passing the after side's
                // ignoreExternalRelationships flag along with the count.
                case 12:
                    return
                        new ExternalEarlyStartRevisedGroupDetails(
                            sigma.numRevisions, diff.after.ignoreExternalRelationships);

                case 13:
                    return
                        new ExternalPredecessorModifiedGroupDetails(
                            sigma.numRevisions);

                case 10:
                    return
                        new WbsAssignmentRevisedGroupDetails(
                            sigma.numRevisions);

                case 11:
                    return
                        new ActivityNameRevisedGroupDetails(
                            sigma.numRevisions);

                case 14:
                    return
                        new LagRevisedGroupDetails(
                            sigma.numRevisions);

                case 15:
                    return
                        new WbsNodeAddedOrRemovedGroupDetails(
                            sigma.numRevisions);

                case 16:
                    return
                        new WbsNodeNameRevisedGroupDetails(
                            sigma.numRevisions);

                case 17:
                    return
                        new SchedulingOptionChangedGroupDetails(
                            sigma.numRevisions);
            }
        }

        /// <summary>
        /// Builds the details for one calendar-edited event: a list of affected activities plus a
        /// tree of rows comparing the calendar's standard week and its exceptions, returned with
        /// the added, removed and edited counts.
        /// </summary>
        internal static ITimelineNodeDetails calendarEditedDetails(
            Annotations.ScheduleElementViews views,
            DelayCalculation.PartitionedDataset partitioned,
            ScheduleInputs<Types.UnifiedCalendarVersion> inputs,
            AnnotatedSyntheticEvent matchValue, Unit unitVar)
        {
            // The cast assumes the caller has already matched the calendar-edited case; any other
            // AnnotatedSyntheticEvent throws InvalidCastException here.
            AnnotatedSyntheticEvent.AnnotatedCalendarEdited sigma = (AnnotatedSyntheticEvent.AnnotatedCalendarEdited)matchValue;
            EventPair<CalendarEditedEvent, int> item = sigma.item;
            CalendarEditedEvent @event = item.@event;
            {
                int modifiedCalendarId = @event.calId;
                var affectedItems = new List<SuperListBoxItem>();

                // curActivityIdx advances for every activity, matching or not, so curActivityIdx_
                // is the activity's position in the raw array and serves both to fetch its view
                // and as the item key.
                int curActivityIdx = 0;
                foreach (ActivityInputs curActivity in inputs.activities.rawArrayUnsafe)
                {
                    int curActivityIdx_ = curActivityIdx++;
                    // An activity is listed only when the highest bit (the int.MinValue mask) of
                    // exists_activityConstraint is set and it runs on the edited calendar.
                    if ((curActivity.exists_activityConstraint & int.MinValue) != 0
                        && curActivity.calendarId == modifiedCalendarId)
                    {
                        var viaModifiedCalendar = new NetworkRevisionDetailActivityDataContext(
                            views.activityViews.GetActivityView(
                                FSharpValueOption<int>.NewValueSome(curActivityIdx_))
                            , IconMode.Alert, RelationshipType.FF);

                        // Each affected activity becomes a top-level item, with -1 in the third
                        // argument, keyed by its activity index.
                        affectedItems.Add(
                            new SuperListBoxItem(curActivityIdx_, viaModifiedCalendar, -1, 0, false, false, false, false, false));
                    }
                }

                // logicItems is the same list object as affectedItems, not a copy, so both places
                // in the returned details refer to one list.
                List<SuperListBoxItem> logicItems = affectedItems;
                var calendarTables = partitioned._unified._schedule._definitions;
                var eventCalendar = calendarTables.calendars.rawArrayUnsafe[modifiedCalendarId];
                // The event's before and after version ids select two versions of the same
                // calendar. Each version's processedId leads to a processed calendar, whose
                // SourceCalendar supplies the standard shifts and exceptions compared below.
                var oldVersion = calendarTables.versions.rawArrayUnsafe[@event.beforeVersionId];
                var newVersion = calendarTables.versions.rawArrayUnsafe[@event.afterVersionId];
                Calendar unprocessedOldCalendar = calendarTables.processedCalendars.rawArrayUnsafe[oldVersion.processedId].SourceCalendar;
                Calendar unprocessedNewCalendar = calendarTables.processedCalendars.rawArrayUnsafe[newVersion.processedId].SourceCalendar;
                // baseItems is a flat list: each item's first argument is its own index and the
                // third names the item it sits under (-1 at the top). Children are appended after
                // their group, so list order follows the tree.
                var baseItems = new List<SuperListBoxItem>();

                // Counts of week days whose shifts were added, removed or edited; the day loop
                // fills them and they are returned in the details.
                int numWeekShiftsAdded = 0;
                int numWeekShiftsRemoved = 0;
                int numWeekShiftsEdited = 0;

                int expBaseIdx = baseItems.Count;
                // The calendar's name is the root item; the week group and the exception group
                // both point back to expBaseIdx.
                baseItems.Add(new SuperListBoxItem(expBaseIdx, eventCalendar.name, -1, 0, false, false, false, false, false));

                /* an extra sub-node to help group week day diffs */
                int weekGroupIdx = baseItems.Count;
                // Reserves the week group's slot with null content so the day items appended next
                // can refer to its index; the slot is overwritten after the loop, once the change
                // count is known.
                baseItems.Add(new SuperListBoxItem(weekGroupIdx, null, -1, 0, false, false, false, false, false));

                // Walks day indexes 0 to 6. StandardShifts and AbbreviatedDayNames are both
                // indexed this way, and the DayOfWeek casts further down use the same numbering,
                // in which .NET puts Sunday at 0.
                int curWeekDayIdx = 0;
                while (curWeekDayIdx < 7)
                {
                    int i = curWeekDayIdx;
                    curWeekDayIdx = curWeekDayIdx + 1;
                    WorkShift[] oldWeekShifts =
                        unprocessedOldCalendar.StandardShifts[i];
                    WorkShift[] newWeekShifts =
                        unprocessedNewCalendar.StandardShifts[i];
                    // The day label is the current culture's abbreviated day name, so its text
                    // depends on the user's locale.
                    string calendarDayName =
                        System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[i];

                    /* reusing a general function that also operates on
                     * exceptions. this code block is exclusively for week
                     * shifts*/
                    createItemsForCalendarDay(true,
                        oldWeekShifts, FSharpValueOption<string>.ValueNone,
                        newWeekShifts, FSharpValueOption<string>.ValueNone,
                        calendarDayName, 20d, weekGroupIdx, 40d, baseItems);

                    /* extra diff-tracking */
                    if (calendarDiffBuf.Count > 0)
                    {
                        // A day counts as changed when calendarDiffBuf is non-empty after
                        // createItemsForCalendarDay, and it is then classed by which side is
                        // empty. For example, a day with shifts before and none after adds one to
                        // numWeekShiftsRemoved, and a day with shifts on both sides adds one to
                        // numWeekShiftsEdited.
                        if (newWeekShifts.Length == 0)
                        {
                            numWeekShiftsRemoved = numWeekShiftsRemoved + 1;
                        }
                        else if (oldWeekShifts.Length == 0)
                        {
                            numWeekShiftsAdded = numWeekShiftsAdded + 1;
                        }
                        else
                        {
                            numWeekShiftsEdited = numWeekShiftsEdited + 1;
                        }
                    }
                }

                // Each changed day lands in exactly one of the three counters, so this total is
                // the number of week days that differ, from 0 to 7.
                int numWeekShiftsChanged =
                    numWeekShiftsAdded + numWeekShiftsRemoved + numWeekShiftsEdited
                ;

                string weekGroupText;
                // The wording depends on the count: 0 gives "no changes", 1 gives the singular
                // phrase, and 3 gives "3 week days edited", formatted with the invariant culture.
                if (numWeekShiftsChanged == 0)
                {
                    weekGroupText = "no changes";
                }
                else if (numWeekShiftsChanged == 1)
                {
                    weekGroupText = "one week day edited";
                }
                else
                {
                    weekGroupText =
                        System.FormattableString.Invariant(
                            $"{numWeekShiftsChanged} week days edited");
                }

                var weekGroup = new CalendarDiffLabeledShiftsDataContext(
                    "Standard Week", false, 89d, numWeekShiftsChanged > 0
                    , SeqModule.Singleton(new CalendarDiffShiftLabel(
                        CalendarDiffShiftLabelType.SecondaryText, weekGroupText))
                    , false, 20d);

                // Replaces the placeholder at the reserved index; the item sits under the calendar
                // root, and its eighth flag is set exactly when no week day changed.
                baseItems[weekGroupIdx] =
                    new SuperListBoxItem(weekGroupIdx, weekGroup, expBaseIdx, 3, false,
                    false, false, numWeekShiftsChanged == 0, false);

                // These index collections are fields of the static class and still hold the
                // previous call's contents, so they are emptied before the exception merge refills
                // them.
                removedExceptionIdxs.Clear();
                addedExceptionIdxs.Clear();
                retainedExceptionIdxPairs.Clear();
                unchangedExceptionAfterIdxs.Clear();

                CalendarException[] beforeExceptions =
                    unprocessedOldCalendar.Exceptions;
                CalendarException[] afterExceptions =
                    unprocessedNewCalendar.Exceptions;

                // A two-pointer merge over the exception arrays, which must each be sorted by Date
                // ascending for matching dates to meet. A side that runs out reports
                // DateTime.MaxValue, so the other side's remaining entries drain.
                int oldIdx = 0;
                int newIdx = 0;

                while (oldIdx < beforeExceptions.Length || newIdx < afterExceptions.Length)
                {
                    DateTime beforeExceptionDate =
                        oldIdx < beforeExceptions.Length
                        ? beforeExceptions[oldIdx].Date : DateTime.MaxValue;

                    DateTime afterExceptinDate =
                        newIdx < afterExceptions.Length
                        ? afterExceptions[newIdx].Date : DateTime.MaxValue;

                    int compareDates =
                        DateTime.Compare(beforeExceptionDate, afterExceptinDate);

                    // Worked example with day numbers: before holds d1 and d5, after holds d5 and
                    // d9. d1 < d5 records before index 0 as removed; d5 == d5 pairs (1, 0) as
                    // retained; before is then exhausted, so MaxValue > d9 records after index 1
                    // as added.
                    if (compareDates < 0)
                    {
                        removedExceptionIdxs.Add(oldIdx);
                        oldIdx = oldIdx + 1;
                    }
                    else if (compareDates > 0)
                    {
                        addedExceptionIdxs.Add(newIdx);
                        newIdx = newIdx + 1;
                    }
                    else
                    {
                        // Equal dates are only paired here; whether their shifts differ is decided
                        // later, in the retained-pair loop.
                        retainedExceptionIdxPairs.Add((oldIdx, newIdx));
                        oldIdx = oldIdx + 1;
                        newIdx = newIdx + 1;
                    }
                }

                // Reserves the exception group's slot, which is filled in after every subgroup has
                // been counted.
                int exceptionGroupIdx = baseItems.Count;
                baseItems.Add(new SuperListBoxItem(exceptionGroupIdx, null, -1, 0, false, false, false, false, false));

                /* in this sub-group, show items for dates on which exceptions
                 * were deleted */
                {
                    // The header shows "none" for zero and otherwise the count with a plural noun,
                    // even when the count is one.
                    CalendarDiffShiftLabel item2 =
                        (0 == removedExceptionIdxs.Count)
                        ? new CalendarDiffShiftLabel(
                            CalendarDiffShiftLabelType.SecondaryText, "none")
                        : new CalendarDiffShiftLabel(
                            CalendarDiffShiftLabelType.SecondaryText,
                            System.FormattableString.Invariant(
                                $"{removedExceptionIdxs.Count} exceptions removed"));

                    var removalGroup = new CalendarDiffLabeledShiftsDataContext(
                        "Removed", false, 62d, removedExceptionIdxs.Count > 0,
                        SeqModule.Singleton(item2), false, 40d);

                    // The removal subgroup can be appended at once because its count is already
                    // known; the removed exception items follow it in the list.
                    int removalGroupIdx = baseItems.Count;
                    baseItems.Add(new SuperListBoxItem(removalGroupIdx, removalGroup,
                        exceptionGroupIdx, 3, false, false, false,
                        (removedExceptionIdxs.Count == 0), false));

                    foreach (int removedExceptionIdx in removedExceptionIdxs)
                    {
                        CalendarException removedException =
                            beforeExceptions[removedExceptionIdx];
                        // The custom pattern fixes the layout (abbreviated weekday, day, month,
                        // two-digit year), but day and month names still come from the current
                        // culture.
                        string textValue =
                            removedException.Date.ToString("ddd, d-MMM-yy");
                        // A removed exception is compared against the new calendar's standard
                        // shifts for the same weekday, which are tagged "(std.)" and stand as the
                        // after side.
                        createItemsForCalendarDay(true,
                            removedException.Shifts, FSharpValueOption<string>.ValueNone,
                            unprocessedNewCalendar.StandardShifts[
                                (int)(removedException.Date.DayOfWeek)],
                            FSharpValueOption<string>.NewValueSome("(std.)"),
                            textValue, 88d, removalGroupIdx, 60d, baseItems);
                    }
                }

                /* in this sub-group, show items for dates on which exceptions
                 * were added */
                {
                    CalendarDiffShiftLabel item2 =
                        (0 == addedExceptionIdxs.Count)
                        ? new CalendarDiffShiftLabel(
                            CalendarDiffShiftLabelType.SecondaryText, "none")
                        : new CalendarDiffShiftLabel(
                            CalendarDiffShiftLabelType.SecondaryText,
                            System.FormattableString.Invariant(
                                $"{addedExceptionIdxs.Count} exceptions added"));

                    var additionGroup = new CalendarDiffLabeledShiftsDataContext(
                        "Added", false, 62d, addedExceptionIdxs.Count > 0,
                        SeqModule.Singleton(item2), false, 40d);

                    int additionGroupIdx = baseItems.Count;
                    baseItems.Add(new SuperListBoxItem(additionGroupIdx, additionGroup,
                        exceptionGroupIdx, 3, false, false, false,
                        (addedExceptionIdxs.Count == 0), false));

                    foreach (int addedExceptionIdx in addedExceptionIdxs)
                    {
                        CalendarException addedException =
                            afterExceptions[addedExceptionIdx];
                        string textValue =
                            addedException.Date.ToString("ddd, d-MMM-yy");
                        // Mirror of the removed case: the old calendar's standard shifts for the
                        // weekday, tagged "(std.)", stand as the before side, and the added
                        // exception's shifts are the after side.
                        createItemsForCalendarDay(true,
                            unprocessedOldCalendar.StandardShifts[
                                (int)(addedException.Date.DayOfWeek)],
                            FSharpValueOption<string>.NewValueSome("(std.)"),
                            addedException.Shifts,
                            FSharpValueOption<string>.ValueNone,
                            textValue, 88d, additionGroupIdx, 60d, baseItems);
                    }
                }

                // Counters for retained date pairs, split by whether diffShifts finds any
                // difference between their shifts.
                int numExceptionsEdited = 0;
                int numExceptionsUnchanged = 0;

                /* in this sub-group, show items for dates on which exceptions
                 * were edited */

                /* add a sub-group in which to put edited and unchanged
                 * exceptions */
                int exceptionEditAndRetainGroupIdx = baseItems.Count;
                // Placeholder slot for the Updated subgroup, reserved before the loop so the
                // edited exception items appended inside it land directly beneath it.
                baseItems.Add(new SuperListBoxItem(exceptionEditAndRetainGroupIdx, null, -1, 0, false, false, false, false, false));
                foreach (ValueTuple<int, int> pairTuple in retainedExceptionIdxPairs)
                {
                    (int, int) item2 = pairTuple;
                    int first = item2.Item1;
                    int second = item2.Item2;

                    /* first, do the minimum diffing effort to detect if there are
                     * any edits */
                    calendarDiffBuf.Clear();
                    WorkShift[] firstShifts = beforeExceptions[first].Shifts;
                    WorkShift[] secondShifts = afterExceptions[second].Shifts;
                    // calendarDiffBuf is cleared and refilled by diffShifts for each pair, so its
                    // count reflects only this pair; zero entries means the two exceptions' shifts
                    // are identical.
                    diffShifts(firstShifts, secondShifts, calendarDiffBuf);

                    if (calendarDiffBuf.Count == 0)
                    {
                        // An unchanged exception is only recorded by its after index here. Its
                        // items are built after the Unchanged header is appended, which keeps them
                        // out of the Updated subgroup's run of items.
                        numExceptionsUnchanged = numExceptionsUnchanged + 1;
                        /* the simplest way i can think of to defer showing
                         * unchanged exceptions until later */
                        unchangedExceptionAfterIdxs.Add(second);
                        continue;
                    }

                    numExceptionsEdited = numExceptionsEdited + 1;
                    // The date text comes from the before exception; a retained pair shares one
                    // date, so either side would give the same text.
                    string text = beforeExceptions[first].Date.ToString("ddd, d-MMM-yy");
                    createItemsForCalendarDay(false, firstShifts,
                        FSharpValueOption<string>.ValueNone, secondShifts,
                        FSharpValueOption<string>.ValueNone, text, 88d,
                        exceptionEditAndRetainGroupIdx, 60d, baseItems);
                }

                /* add a sub-header for the sub-group in which edited exceptions
                 * are shown */
                CalendarDiffShiftLabel text2 =
                    (numExceptionsEdited == 0)
                    ? new CalendarDiffShiftLabel(
                        CalendarDiffShiftLabelType.SecondaryText, "none")
                    : new CalendarDiffShiftLabel(
                        CalendarDiffShiftLabelType.SecondaryText,
                        System.FormattableString.Invariant(
                            $"{numExceptionsEdited} exceptions updated"));
       
                var item4 = new CalendarDiffLabeledShiftsDataContext(
                    "Updated", false, 62d, numExceptionsEdited > 0
                    , SeqModule.Singleton(text2)
                    , false, 40d);
       
                // Fills the Updated placeholder now that numExceptionsEdited is final, attaching
                // it under the exception group.
                baseItems[exceptionEditAndRetainGroupIdx] =
                    new SuperListBoxItem(exceptionEditAndRetainGroupIdx, item4,
                    exceptionGroupIdx, 3, false, false, false,
                    numExceptionsEdited == 0, false);

                CalendarDiffShiftLabel unchangedLabel =
                    (0 == numExceptionsUnchanged)
                    ? new CalendarDiffShiftLabel(
                        CalendarDiffShiftLabelType.SecondaryText, "none")
                    : new CalendarDiffShiftLabel(
                        CalendarDiffShiftLabelType.SecondaryText,
                        System.FormattableString.Invariant(
                            $"{numExceptionsUnchanged} exceptions unchanged"));

                // Unlike the other subgroup headers, Unchanged passes false where they pass a
                // has-changes flag, and it always sets the eighth flag.
                var item5 = new CalendarDiffLabeledShiftsDataContext(
                    "Unchanged", false, 62d, false, SeqModule.Singleton(unchangedLabel), false, 40d);

                int exceptionUnchangedIdx = baseItems.Count;
                baseItems.Add(new SuperListBoxItem(exceptionUnchangedIdx, item5,
                    exceptionGroupIdx, 3, false, false, false, true, false));

                /* show items for dates on which exceptions were unchanged */
                calendarDiffBuf.Clear();
                // The buffer was cleared just before, so nothing from the last edited pair remains
                // while these rows are built. Each unchanged exception is passed as both its
                // before and its after shifts.
                foreach (int exceptionIdx in unchangedExceptionAfterIdxs)
                {
                    CalendarException unchangedException =
                        afterExceptions[exceptionIdx];
                    createItemsForCalendarDay(false, unchangedException.Shifts,
                        FSharpValueOption<string>.ValueNone, unchangedException.Shifts,
                        FSharpValueOption<string>.ValueNone,
                        unchangedException.Date.ToString("ddd, d-MMM-yy"), 88d,
                        exceptionUnchangedIdx, 60d, baseItems);
                }

                // Unchanged exceptions are not counted; for example, 2 removed, 0 added and 1
                // edited gives 3 and the text "3 exceptions edited".
                int numExceptionsChanged =
                    removedExceptionIdxs.Count + addedExceptionIdxs.Count + numExceptionsEdited
                ;

                string text3;
                if (numExceptionsChanged == 0)
                {
                    text3 = "no changes";
                }
                else if (numExceptionsChanged == 1)
                {
                    text3 = "one exception edited";
                }
                else
                {
                    text3 =
                        System.FormattableString.Invariant(
                            $"{numExceptionsChanged} exceptions edited");
                }

                var exceptionGroup = new CalendarDiffLabeledShiftsDataContext(
                    "Exceptions", false, 89d, numExceptionsChanged > 0
                    , SeqModule.Singleton(new CalendarDiffShiftLabel(
                        CalendarDiffShiftLabelType.SecondaryText, text3))
                    , false, 20d);

                // Fills the exception group placeholder under the calendar root, with the eighth
                // flag set when no exception was added, removed or edited.
                baseItems[exceptionGroupIdx] =
                    new SuperListBoxItem(exceptionGroupIdx, exceptionGroup, expBaseIdx, 3, false,
                    false, false, numExceptionsChanged == 0, false);

                // Reads the same definitions table as calendarTables, so the returned name equals
                // eventCalendar.name.
                var finalCalendarTables = partitioned._unified._schedule._definitions;
                // Returns the week and exception counts, the full item list, and the
                // affected-activity count together with that same activity list. The exception
                // index lists stay in the shared fields after the method returns.
                return
                    new CalendarDefinitionRevisedDetails(
                        finalCalendarTables.calendars.rawArrayUnsafe[modifiedCalendarId].name
                        , numWeekShiftsAdded
                        , numWeekShiftsRemoved, numWeekShiftsEdited
                        , addedExceptionIdxs.Count, removedExceptionIdxs.Count
                        , numExceptionsEdited, baseItems
                        , affectedItems.Count, logicItems);
            }
        }
    }
}
