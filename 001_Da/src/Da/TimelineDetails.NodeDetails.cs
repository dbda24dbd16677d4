/*
 * Builds detail views for three kinds of annotated schedule revision: an activity's calendar being
 * reassigned, an actual finish changed, and a remaining duration changed. Each method casts the
 * incoming event to the one case it handles and looks up the activity's view. It then builds a
 * details object, plus a callout placed on the activity's box with a one-line "before → after"
 * text when a geometry lookup is supplied. The calendar method builds a flat, index-linked list of
 * rows comparing the two calendars' standard week and exceptions. It reuses static buffers of
 * TimelineDetails (calendarDiffBuf and the exception index lists), so its calls must not overlap
 * with other users of those buffers. Durations arrive in minutes and are shown in hours and work
 * days, using the activity calendar's hours per day.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Controls;
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Drarotro;
using Drarotro.Scheduling;
using static Drarotro.Scheduling.Calendars;
using static Trees;
using UtilFs;
using UtilFs.Collections;

namespace Da
{
    public static partial class TimelineDetails
    {
        #region Calendar Assignment Revised
        /// <summary>
        /// Throws InvalidCastException unless matchValue is the calendar-reassigned case. Rows go
        /// into one flat list; each item's first argument is its own index, and rows refer to a
        /// parent row by its index, so every header is placed in the list before the rows under it.
        /// </summary>
        internal static ITimelineNodeDetails getCalendarAssignmentRevisedDetails(
            Annotations.ScheduleElementViews views,
            DelayCalculation.PartitionedDataset partitioned,
            Guid annotationSetId,
            NetworkRenderInputs rendering,
            Customization.CustomizedDiff diff,
            double calloutBarScalar,
            FSharpValueOption<Dictionary<int, ActivityGeometry>> activityGeometryLookup,
            int calloutId,
            AnnotatedSyntheticEvent matchValue,
            Unit unitVar)
        {
            var x = ((AnnotatedSyntheticEvent.AnnotatedCalendarReassigned)matchValue).item;
            // beforeCal indexes the before diff's calendar versions and afterCal the after diff's.
            // Both then resolve through the unified schedule's processed calendars to the source
            // calendars whose shifts are compared.
            Types.UnifiedCalendarVersion unifiedCalendarVersion = diff.before.calendarVersion.rawArrayUnsafe[x.@event.beforeCal];
            Types.UnifiedCalendarVersion unifiedCalendarVersion2 = diff.after.calendarVersion.rawArrayUnsafe[x.@event.afterCal];
            Drarotro.Calendar sourceCalendar = partitioned.unified.schedule.Definitions.processedCalendars.rawArrayUnsafe[unifiedCalendarVersion.processedId].SourceCalendar;
            Drarotro.Calendar sourceCalendar2 = partitioned.unified.schedule.Definitions.processedCalendars.rawArrayUnsafe[unifiedCalendarVersion2.processedId].SourceCalendar;
            // Rows end up in this order: the root, the Standard Week header and its day rows, the
            // Exceptions header, then the Removed, Added, Updated and Unchanged headers, each
            // followed by its date rows.
            List<SuperListBoxItem> list = new List<SuperListBoxItem>();
            // Standard week counters: num counts days that had no shifts before, num2 days that
            // have no shifts after, and num3 other changed days. They are passed to the result in
            // that order.
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            NetworkRevisionDetailActivityDataContext network = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(x.@event.actId)), default(IconMode), default(RelationshipType));
            CalendarAssigmentRevisedRootNodeDataContext value = new CalendarAssigmentRevisedRootNodeDataContext(network, unifiedCalendarVersion.calName, unifiedCalendarVersion2.calName);
            // The root row sits at index count (0 here), and the group headers refer to it.
            int count = list.Count;
            list.Add(new SuperListBoxItem(count, value, -1, 0, false, false, false, false, false));
            // Reserves a slot for the Standard Week header. Its summary depends on counts gathered
            // while the day rows are added below, so the header is written into this index
            // afterwards while still staying ahead of its children.
            int count2 = list.Count;
            list.Add(new SuperListBoxItem(count2, null, -1, 0, false, false, false, false, false));
            // Index i runs 0..6 over both StandardShifts and AbbreviatedDayNames. The .NET
            // day-name array starts at Sunday, matching the (int)DayOfWeek indexing used for
            // exceptions further down.
            for (int i = 0; i < 7; i++)
            {
                WorkShift[] arg = sourceCalendar.StandardShifts[i];
                WorkShift[] arg2 = sourceCalendar2.StandardShifts[i];
                string text = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[i];
                // Rows are created for every weekday, changed or not; only the counting below
                // depends on what this call leaves in calendarDiffBuf.
                TimelineDetails.createItemsForCalendarDay(true, arg, FSharpValueOption<string>.ValueNone, arg2, FSharpValueOption<string>.ValueNone, text, 20.0, count2, 40.0, list);
                // A day counts as changed only when calendarDiffBuf is non-empty right after
                // createItemsForCalendarDay, so this check must stay directly after that call. For
                // example, a day going from no shifts to some shifts increments num, while a day
                // with shifts on both sides increments num3.
                if (TimelineDetails.calendarDiffBuf.Count > 0)
                {
                    if (arg2.Length == 0)
                    {
                        num2++;
                    }
                    else if (arg.Length == 0)
                    {
                        num++;
                    }
                    else
                    {
                        num3++;
                    }
                }
            }
            // For example, one day gaining work plus two days edited gives 3 and the text "3 week
            // days edited"; totals of 0 and 1 get fixed wording.
            int num4 = num + num2 + num3;
            string Item;
            if (num4 == 0)
            {
                Item = "no changes";
            }
            else if (num4 == 1)
            {
                Item = "one week day edited";
            }
            else
            {
                Item = PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("%P() week days edited", new object[]
                {
                    num4
                }, null));
            }
            string text2 = Item;
            CalendarDiffLabeledShiftsDataContext value2 = new CalendarDiffLabeledShiftsDataContext("Standard Week", false, 89.0, num4 > 0, SeqModule.Singleton<CalendarDiffShiftLabel>(new CalendarDiffShiftLabel(default(CalendarDiffShiftLabelType), text2)), false, 20.0);
            // Overwrites the reserved slot with the real header, linked to the root index count.
            // The eighth flag is set only when no weekday changed.
            list[count2] = new SuperListBoxItem(count2, value2, count, 3, false, false, false, num4 == 0, false);
            // These lists are static and shared; clearing them first keeps indexes from an earlier
            // call out of this call's counts and rows.
            TimelineDetails.removedExceptionIdxs.Clear();
            TimelineDetails.addedExceptionIdxs.Clear();
            TimelineDetails.retainedExceptionIdxPairs.Clear();
            TimelineDetails.unchangedExceptionAfterIdxs.Clear();
            CalendarException[] exceptions = sourceCalendar.Exceptions;
            CalendarException[] exceptions2 = sourceCalendar2.Exceptions;
            int num5 = 0;
            int num6 = 0;
            // Merge walk over both exception arrays by date, which pairs correctly only if each
            // array is sorted by ascending date. An exhausted side reads as DateTime.MaxValue so
            // the other side drains. For example, with before dates [d1, d5] and after dates [d5,
            // d9]: d1 < d5 marks before[0] removed, the equal d5 dates pair as (1, 0), then d9
            // marks after[1] added.
            while (num5 < exceptions.Length || num6 < exceptions2.Length)
            {
                DateTime date = (num5 >= exceptions.Length) ? DateTime.MaxValue : exceptions[num5].Date;
                DateTime date2 = (num6 >= exceptions2.Length) ? DateTime.MaxValue : exceptions2[num6].Date;
                if (DateTime.Compare(date, date2) < 0)
                {
                    TimelineDetails.removedExceptionIdxs.Add(num5);
                    num5++;
                }
                else if (DateTime.Compare(date2, date) < 0)
                {
                    TimelineDetails.addedExceptionIdxs.Add(num6);
                    num6++;
                }
                else
                {
                    TimelineDetails.retainedExceptionIdxPairs.Add(new ValueTuple<int, int>(num5, num6));
                    num5++;
                    num6++;
                }
            }
            // Reserves the Exceptions group slot. Its summary needs the updated count, which is
            // known only after the retained pairs are diffed, so the slot is overwritten near the
            // end.
            int count3 = list.Count;
            list.Add(new SuperListBoxItem(count3, null, -1, 0, false, false, false, false, false));
            CalendarDiffShiftLabel header = (TimelineDetails.removedExceptionIdxs.Count == 0) ? new CalendarDiffShiftLabel(default(CalendarDiffShiftLabelType), "none") : new CalendarDiffShiftLabel(default(CalendarDiffShiftLabelType), PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("%P() exceptions removed", new object[]
            {
                TimelineDetails.removedExceptionIdxs.Count
            }, null)));
            CalendarDiffLabeledShiftsDataContext value3 = new CalendarDiffLabeledShiftsDataContext("Removed", false, 62.0, TimelineDetails.removedExceptionIdxs.Count > 0, SeqModule.Singleton<CalendarDiffShiftLabel>(header), false, 40.0);
            int count4 = list.Count;
            list.Add(new SuperListBoxItem(count4, value3, count3, 3, false, false, false, TimelineDetails.removedExceptionIdxs.Count == 0, false));
            foreach (int index in TimelineDetails.removedExceptionIdxs)
            {
                CalendarException c = exceptions[index];
                DateTime date = c.Date;
                string text = date.ToString("ddd, d-MMM-yy");
                // The removed exception's shifts form the before side. The after side is the new
                // calendar's standard shifts for the same weekday, suffixed "(std.)".
                TimelineDetails.createItemsForCalendarDay(true, c.Shifts, FSharpValueOption<string>.ValueNone, sourceCalendar2.StandardShifts[(int)c.Date.DayOfWeek], FSharpValueOption<string>.NewValueSome("(std.)"), text, 88.0, count4, 60.0, list);
            }
            CalendarDiffShiftLabel header2 = (TimelineDetails.addedExceptionIdxs.Count == 0) ? new CalendarDiffShiftLabel(default(CalendarDiffShiftLabelType), "none") : new CalendarDiffShiftLabel(default(CalendarDiffShiftLabelType), PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("%P() exceptions added", new object[]
            {
                TimelineDetails.addedExceptionIdxs.Count
            }, null)));
            CalendarDiffLabeledShiftsDataContext value4 = new CalendarDiffLabeledShiftsDataContext("Added", false, 62.0, TimelineDetails.addedExceptionIdxs.Count > 0, SeqModule.Singleton<CalendarDiffShiftLabel>(header2), false, 40.0);
            int count5 = list.Count;
            list.Add(new SuperListBoxItem(count5, value4, count3, 3, false, false, false, TimelineDetails.addedExceptionIdxs.Count == 0, false));
            foreach (int index2 in TimelineDetails.addedExceptionIdxs)
            {
                CalendarException c2 = exceptions2[index2];
                DateTime date2 = c2.Date;
                string text = date2.ToString("ddd, d-MMM-yy");
                // Mirror of the removed case: the old calendar's standard shifts for that weekday
                // form the before side, and the added exception's shifts the after side.
                TimelineDetails.createItemsForCalendarDay(true, sourceCalendar.StandardShifts[(int)c2.Date.DayOfWeek], FSharpValueOption<string>.NewValueSome("(std.)"), c2.Shifts, FSharpValueOption<string>.ValueNone, text, 88.0, count5, 60.0, list);
            }
            // num7 counts retained dates whose shifts differ (updated); num8 counts those whose
            // shifts match (unchanged).
            int num7 = 0;
            int num8 = 0;
            int count6 = list.Count;
            // Placeholder for the Updated header, overwritten once num7 is known; the updated rows
            // are added beneath it in the loop.
            list.Add(new SuperListBoxItem(count6, null, -1, 0, false, false, false, false, false));
            using (List<ValueTuple<int, int>>.Enumerator enumerator3 = TimelineDetails.retainedExceptionIdxPairs.GetEnumerator())
            {
                while (enumerator3.MoveNext())
                {
                    ValueTuple<int, int> valueTuple = enumerator3.Current;
                    int item2 = valueTuple.Item1;
                    int item3 = valueTuple.Item2;
                    // calendarDiffBuf is cleared before each diffShifts call so the emptiness test
                    // reflects only this pair.
                    TimelineDetails.calendarDiffBuf.Clear();
                    WorkShift[] shifts = exceptions[item2].Shifts;
                    WorkShift[] shifts2 = exceptions2[item3].Shifts;
                    TimelineDetails.diffShifts(shifts, shifts2, TimelineDetails.calendarDiffBuf);
                    if (TimelineDetails.calendarDiffBuf.Count == 0)
                    {
                        num8++;
                        // The after-side index is kept so the unchanged rows can be drawn later,
                        // once the Unchanged header exists.
                        TimelineDetails.unchangedExceptionAfterIdxs.Add(item3);
                    }
                    else
                    {
                        num7++;
                        bool showWeekDayLetters = false;
                        WorkShift[] before = shifts;
                        FSharpValueOption<string> befroeSuffix = FSharpValueOption<string>.ValueNone;
                        WorkShift[] after = shifts2;
                        FSharpValueOption<string> afterSuffix = FSharpValueOption<string>.ValueNone;
                        DateTime date = exceptions[item2].Date;
                        TimelineDetails.createItemsForCalendarDay(showWeekDayLetters, before, befroeSuffix, after, afterSuffix, date.ToString("ddd, d-MMM-yy"), 88.0, count6, 60.0, list);
                    }
                }
            }
            CalendarDiffShiftLabel header3 = (num7 == 0) ? new CalendarDiffShiftLabel(default(CalendarDiffShiftLabelType), "none") : new CalendarDiffShiftLabel(default(CalendarDiffShiftLabelType), PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("%P() exceptions updated", new object[]
            {
                num7
            }, null)));
            CalendarDiffLabeledShiftsDataContext value5 = new CalendarDiffLabeledShiftsDataContext("Updated", false, 62.0, num7 > 0, SeqModule.Singleton<CalendarDiffShiftLabel>(header3), false, 40.0);
            list[count6] = new SuperListBoxItem(count6, value5, count3, 3, false, false, false, num7 == 0, false);
            CalendarDiffShiftLabel header4 = (num8 == 0) ? new CalendarDiffShiftLabel(default(CalendarDiffShiftLabelType), "none") : new CalendarDiffShiftLabel(default(CalendarDiffShiftLabelType), PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("%P() exceptions unchanged", new object[]
            {
                num8
            }, null)));
            // Unlike the other groups, the Unchanged header's fourth argument is fixed at false
            // and its eighth flag fixed at true, whatever num8 is.
            CalendarDiffLabeledShiftsDataContext value6 = new CalendarDiffLabeledShiftsDataContext("Unchanged", false, 62.0, false, SeqModule.Singleton<CalendarDiffShiftLabel>(header4), false, 40.0);
            int count7 = list.Count;
            list.Add(new SuperListBoxItem(count7, value6, count3, 3, false, false, false, true, false));
            TimelineDetails.calendarDiffBuf.Clear();
            // Each unchanged exception is shown with the same shifts on both sides.
            foreach (int index3 in TimelineDetails.unchangedExceptionAfterIdxs)
            {
                CalendarException c3 = exceptions2[index3];
                bool showWeekDayLetters = false;
                WorkShift[] before = c3.Shifts;
                FSharpValueOption<string> befroeSuffix = FSharpValueOption<string>.ValueNone;
                WorkShift[] after = c3.Shifts;
                FSharpValueOption<string> afterSuffix = FSharpValueOption<string>.ValueNone;
                DateTime date = c3.Date;
                TimelineDetails.createItemsForCalendarDay(showWeekDayLetters, before, befroeSuffix, after, afterSuffix, date.ToString("ddd, d-MMM-yy"), 88.0, count7, 60.0, list);
            }
            // Unchanged exceptions are left out of the total. For example, 1 removed, 0 added and
            // 2 updated gives "3 exceptions edited".
            int num9 = TimelineDetails.removedExceptionIdxs.Count + TimelineDetails.addedExceptionIdxs.Count + num7;
            string Item2;
            if (num9 == 0)
            {
                Item2 = "no changes";
            }
            else if (num9 == 1)
            {
                Item2 = "one exception edited";
            }
            else
            {
                Item2 = PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("%P() exceptions edited", new object[]
                {
                    num9
                }, null));
            }
            text2 = Item2;
            CalendarDiffLabeledShiftsDataContext value7 = new CalendarDiffLabeledShiftsDataContext("Exceptions", false, 89.0, num9 > 0, SeqModule.Singleton<CalendarDiffShiftLabel>(new CalendarDiffShiftLabel(default(CalendarDiffShiftLabelType), text2)), false, 20.0);
            // Fills the reserved Exceptions group slot, placing it under the root row.
            list[count3] = new SuperListBoxItem(count3, value7, count, 3, false, false, false, num9 == 0, false);
            string callout = "Assigned Calendar: " + value.beforeCalendarName + " → " + value.afterCalendarName;
            ActivityGeometry activityGeometry;
            GeometryCalloutData geometryCalloutData;
            // Without a geometry lookup, no callout is placed. With one, the activity id must be a
            // key, since the Dictionary indexer throws KeyNotFoundException for a missing key.
            if (activityGeometryLookup.IsNone)
            {
                geometryCalloutData = GeometryCalloutDataModule.empty;
            }
            else
            {
                Dictionary<int, ActivityGeometry> item4 = activityGeometryLookup.Value;
                activityGeometry = item4[x.@event.actId];
                geometryCalloutData = getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometry.box, calloutBarScalar, network.activityView, callout);
            }
            // Counts are passed as num, num2 and num3, then added, removed and updated exceptions;
            // the unchanged count is not passed.
            return new CalendarAssignmentRevisedDetails(value.activityView, value.beforeCalendarName, value.afterCalendarName, num, num2, num3, TimelineDetails.addedExceptionIdxs.Count, TimelineDetails.removedExceptionIdxs.Count, num7, list, geometryCalloutData);
        }
        #endregion

        #region Data Dates
        /// <summary>
        /// Throws InvalidCastException unless matchValue is the actual-finish-improperly-changed
        /// case. beforeDate and afterDate go unchanged into the description object.
        /// </summary>
        internal static ITimelineNodeDetails dto(
            Annotations.ScheduleElementViews views,
            Guid annotationSetId,
            NetworkRenderInputs rendering,
            DateTime baseDate,
            DateTime beforeDate,
            DateTime afterDate,
            double calloutBarScalar,
            FSharpValueOption<Dictionary<int, ActivityGeometry>> activityGeometryLookup,
            int calloutId,
            AnnotatedSyntheticEvent matchValue,
            Unit unitVar)
        {
            var x = ((AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged)matchValue).item;
            NetworkRevisionDetailActivityDataContext network = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(x.@event.actId)), default(IconMode), default(RelationshipType));
            DateTime? dateTime;
            // The event's actual finishes are day offsets from baseDate; for example, an offset of
            // 3 gives baseDate plus three days. A missing value becomes null.
            if (x.@event.beforeActualFinish.IsSome)
            {
                dateTime = new DateTime?(baseDate.AddDays(x.@event.beforeActualFinish.Value));
            }
            else
            {
                dateTime = null;
            }
            DateTime? dateTime2;
            if (x.@event.afterActualFinish.IsSome)
            {
                dateTime2 = new DateTime?(baseDate.AddDays(x.@event.afterActualFinish.Value));
            }
            else
            {
                dateTime2 = null;
            }
            // The before/after dates used for the callout and the result are read back from this
            // description, not from the locals.
            ActualDateImproperlyChangedDescription actualDateImproperlyChangedDescription = new ActualDateImproperlyChangedDescription(false, dateTime, dateTime2, beforeDate, afterDate);
            DateTime value;
            Nullable<DateTime> on2 = actualDateImproperlyChangedDescription.beforeDate;
            string str;
            // A null date prints as "N/A"; any other date uses DateTime.ToString(), which follows
            // the current culture's default date and time format.
            if (on2 == null)
            {
                str = "N/A";
            }
            else
            {
                value = on2.GetValueOrDefault();
                str = value.ToString();
            }
            on2 = actualDateImproperlyChangedDescription.afterDate;
            string str2;
            if (on2 == null)
            {
                str2 = "N/A";
            }
            else
            {
                value = on2.GetValueOrDefault();
                str2 = value.ToString();
            }
            string text = "Actual Finish: " + str + " → " + str2;
            GeometryCalloutData geometryCalloutData;
            // Same callout rule as the calendar case: the activity id must be a key in the lookup.
            if (activityGeometryLookup.IsSome)
            {
                Dictionary<int, ActivityGeometry> value2 = activityGeometryLookup.Value;
                var geometry = value2[x.@event.actId].box;
                geometryCalloutData = getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, geometry, calloutBarScalar, network.activityView, text);
            }
            else
            {
                geometryCalloutData = GeometryCalloutDataModule.empty;
            }
            return new ActualFinishRevisedDetails(network, actualDateImproperlyChangedDescription.beforeDate, actualDateImproperlyChangedDescription.afterDate, actualDateImproperlyChangedDescription, geometryCalloutData);
        }


        #endregion

        #region Remaining Duration Revised
        /// <summary>
        /// Throws InvalidCastException unless matchValue is the forecast-duration-changed case.
        /// Durations are in minutes and are converted with the activity's calendar taken from
        /// inputs, using the same factors for the before, after and original figures.
        /// </summary>
        internal static ITimelineNodeDetails getRemainingDurationRevisedDetails(
            Annotations.ScheduleElementViews views,
            Guid annotationSetId,
            NetworkRenderInputs rendering,
            ScheduleInputs<Types.UnifiedCalendarVersion> inputs,
            int periodNum,
            Customization.CustomizedDiff diff,
            DateTime beforeDate,
            DateTime afterDate,
            double calloutBarScalar,
            FSharpValueOption<Dictionary<int, ActivityGeometry>> activityGeometryLookup,
            int calloutId,
            AnnotatedSyntheticEvent matchValue,
            Unit unitVar)
        {
            var ev = ((AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged)matchValue).item;
            int item = ev.@event.actId;
            // calendarId indexes inputs.calendars directly. Its ConversionFactors.HoursPerDay
            // drives every work-day figure in this method.
            int calendarId = inputs.activities.rawArrayUnsafe[item].calendarId;
            TimeConversionFactors conversionFactors = inputs.calendars.rawArrayUnsafe[calendarId].SourceCalendar.ConversionFactors;
            // The after-side value for the change y comes from the after diff's remaining
            // duration, not from the event's afterRemDur, which is used only in the callout text.
            int num = diff.after.activityRemainingDuration.rawArrayUnsafe[item];
            int y = num - ev.@event.beforeRemDur;
            NetworkRevisionDetailActivityDataContext network = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(item)), default(IconMode), default(RelationshipType));
            int minutes = ev.@event.beforeRemDur;
            // Hours are minutes / 60 and work days are minutes / (HoursPerDay × 60). For example,
            // 960 minutes at 8 hours per day gives 16 h and 2 wd. Because this is double division,
            // a HoursPerDay of zero yields Infinity or NaN rather than an exception.
            double num2 = (double)minutes / 60.0;
            minutes = ev.@event.beforeRemDur;
            double num3 = (double)minutes / (conversionFactors.HoursPerDay * 60.0);
            minutes = ev.@event.afterRemDur;
            double num4 = (double)minutes / 60.0;
            minutes = ev.@event.afterRemDur;
            double num5 = (double)minutes / (conversionFactors.HoursPerDay * 60.0);
            // The "0.#" format keeps at most one decimal and drops a trailing zero, so 2.0 prints
            // "2" and 16.666… prints "16.7".
            string text = PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, Tuple<string, string, string, string>>("Rem. Duration: %P() wd (%P() h) → %P() wd (%P() h)", new object[]
            {
                num3.ToString("0.#"),
                num2.ToString("0.#"),
                num5.ToString("0.#"),
                num4.ToString("0.#")
            }, null));
            bool flag = false;
            // The first flag checks the before diff when the activity's actual start was revised,
            // and the after diff otherwise. It is true only when the stored value is below
            // int.MaxValue (2147483647).
            if (diff.actsWithActualStartRevisions.Contains(item))
            {
                flag = (diff.before.activityActualStart.rawArrayUnsafe[item] < 2147483647);
            }
            else
            {
                flag = (diff.after.activityActualStart.rawArrayUnsafe[item] < 2147483647);
            }
            bool arg = flag;
            // The second flag can be true only when the first is false and the after value is
            // below int.MaxValue. A non-revised activity has already tested that same after value,
            // so this happens only for activities in actsWithActualStartRevisions; at most one of
            // the two flags is true.
            bool arg2;
            if (!flag)
            {
                arg2 = (diff.after.activityActualStart.rawArrayUnsafe[item] < 2147483647);
            }
            else
            {
                arg2 = false;
            }
            int arg3 = periodNum;
            DateTime arg4 = beforeDate;
            DateTime arg5 = afterDate;
            double arg6 = (double)num / 60.0;
            double arg7 = (double)num / (conversionFactors.HoursPerDay * 60.0);
            double arg8 = num2;
            double arg9 = num3;
            double arg10 = num4;
            double arg11 = num5;
            // The original duration comes from the before diff and is converted the same way as
            // the remaining durations.
            minutes = diff.before.activityOriginalDuration.rawArrayUnsafe[item];
            double arg12 = (double)minutes / 60.0;
            minutes = diff.before.activityOriginalDuration.rawArrayUnsafe[item];
            double arg13 = (double)minutes / (conversionFactors.HoursPerDay * 60.0);
            GeometryCalloutData geometryCalloutData;
            if (activityGeometryLookup.IsSome)
            {
                Dictionary<int, ActivityGeometry> value = activityGeometryLookup.Value;
                var geometry = value[item].box;
                geometryCalloutData = getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, geometry, calloutBarScalar, network.activityView, text);
            }
            else
            {
                geometryCalloutData = GeometryCalloutDataModule.empty;
            }
            // The last two numbers are the change y in hours and in work days. For example, 480
            // minutes before and 960 after, at 8 hours per day, gives 8 h and 1 wd.
            return new RemainingDurationRevisedDetails(arg, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11, arg12, arg13, (double)y / 60.0, (double)y / (conversionFactors.HoursPerDay * 60.0), network, geometryCalloutData);
        }

        #endregion

    }
}
