/*
 * Turns each reporting period's revision events into per-category row tables for a revision
 * report, and writes hyperlink and label cells into EPPlus worksheets. For each period,
 * prepareRevisionTableInfo reads the last simulation event of that period's diff and groups its
 * annotated events by kind. It then fills a dictionary keyed by RevisionTable through the add…Row
 * helpers, which create a row list on first use and append to it afterwards. Structure changes
 * become activity and relation rows numbered by batch, calendar edits are diffed shift by shift,
 * exception by exception and factor by factor, and the other kinds are copied one event per row.
 * RevisionTable's value equality and hashing are what let freshly built keys find entries already
 * in the dictionary.
 */
using Microsoft.FSharp.Core;
using OfficeOpenXml;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using static Da.Report.Core;
using UtilFs;
using static Da.Simulation;
using static Da.Customization;
using static Da.DelayCalculation;
using OfficeOpenXml.Style;
using static Da.ScheduleStructure;

namespace Da {
    public static partial class ReportUtils {

        /// <summary>
        /// Writes a HYPERLINK formula into one cell that jumps to cell A1 of the sheet named
        /// "P{periodNumber} - {text}" in workbook path, shows the revision count as the link text,
        /// then styles the cell underlined, coloured and centred. TPath and TText only pass through
        /// string.Format, so any type whose ToString gives the wanted file path or sheet suffix
        /// works. Example: path "Rev.xlsx", periodNumber 3, text "Added" and numRevs 1234 give
        /// HYPERLINK("[Rev.xlsx]'P3 - Added'!A1","1,234").
        /// </summary>
        public static void addRevisionsLink<TPath, TText>(ExcelWorksheet ws, TPath path, TText text, int numRevs, int row, int col, int periodNumber) {
            var range = ws.Cells[row, col];
            // The custom format "#,###" inserts group separators and has no zero placeholder, so 0
            // renders as an empty string and a zero count gives a link with no visible text.
            var formattedNumRev = numRevs.ToString("#,###");
            // The sheet part is wrapped in single quotes so the spaces and dash in the name are
            // allowed; a sheet with exactly this name must exist in the target workbook for the
            // link to resolve when clicked.
            range.Formula = string.Format("HYPERLINK(\"[{0}]'P{1} - {2}'!A1\",\"{3}\")", path, periodNumber, text, formattedNumRev);
            range.Style.Font.UnderLine = true;
            range.Style.Font.Color.SetColor(Color.FromArgb(0x33, 0x66, 0x99));
            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
        }

        /// <summary>
        /// Stores text as an int when Int32.TryParse accepts it, so counts stay numeric in the
        /// sheet and can be summed or sorted. Any other text is stored as a string and greyed out.
        /// Null or empty text fails the parse and takes the grey branch.
        /// </summary>
        public static void addRevisionsLabel(ExcelWorksheet ws, string text, int row, int col) {
            int x;
            if (Int32.TryParse(text, out x)) {
                ws.SetValue(row, col, x);
            } else {
                ws.SetValue(row, col, text);
                var range = ws.Cells[row, col];
                range.Style.Font.Color.SetColor(Color.FromArgb(0xA6, 0xA6, 0xA6));
            }
        }

        /// <summary>
        /// Appends one activity or relation row to either the ActRelAdditions or the ActRelRemovals
        /// list, creating that list on first use. The choice goes through the tag-based generic
        /// equality of AddOrRemove, so any value with tag 0 counts as Add and every other value
        /// falls into the Remove branch.
        /// </summary>
        internal static void addActRelRow(Dictionary<RevisionTable, List<RevisionTableRow>> revisionDictionary, AddOrRemove addOrRm, AddRemoveInput r) {
            FSharpValueOption<List<RevisionTableRow>> bind;
            List<RevisionTableRow> makeTable;
            if (addOrRm.Equals(AddOrRemove.Add, LanguagePrimitives.GenericEqualityComparer)) {
                bind = General.getValFromDictionary(revisionDictionary, RevisionTable.ActRelAdditions);
                // On a miss the list is created with its first row and then inserted. Later calls
                // find it again because the fixed keys are shared instances that also compare
                // equal by tag.
                if (bind.IsNone) {
                    makeTable = new List<RevisionTableRow>();
                    makeTable.Add(RevisionTableRow.NewAddRemoveType(r));
                    revisionDictionary.Add(RevisionTable.ActRelAdditions, makeTable);
                }
                else {
                    bind.Item.Add(RevisionTableRow.NewAddRemoveType(r));
                }
            }
            else {
                bind = General.getValFromDictionary(revisionDictionary, RevisionTable.ActRelRemovals);
                if (bind.IsNone) {
                    makeTable = new List<RevisionTableRow>();
                    makeTable.Add(RevisionTableRow.NewAddRemoveType(r));
                    revisionDictionary.Add(RevisionTable.ActRelRemovals, makeTable);
                }
                else {
                    bind.Item.Add(RevisionTableRow.NewAddRemoveType(r));
                }
            }
        }

        /// <summary>
        /// Appends a calendar-edit row to the CalendarEditedKind event table, creating the list on
        /// first use. A new EventKindTable key object is built on each call, and the lookup still
        /// finds the earlier list because RevisionTable equality and hashing compare the wrapped
        /// kind rather than the reference.
        /// </summary>
        internal static void addCalendarEditRow(Dictionary<RevisionTable, List<RevisionTableRow>> revisionDictionary, CalendarEditedInput editType) {
            var bind = General.getValFromDictionary(revisionDictionary, RevisionTable.NewEventKindTable(SyntheticEventKind.CalendarEditedKind));
            if (bind.IsNone) {
                var makeTable = new List<RevisionTableRow>();
                makeTable.Add(RevisionTableRow.NewCalendarEdited(editType));
                revisionDictionary.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.CalendarEditedKind), makeTable);
            }
            else {
                bind.Item.Add(RevisionTableRow.NewCalendarEdited(editType));
            }
        }

        /// <summary>
        /// Same get-or-create pattern for the CalendarReassignedKind table, storing only the
        /// activity id. No duplicate check is made, so adding the same id twice gives two rows.
        /// </summary>
        internal static void addCalendarReassignRow(Dictionary<RevisionTable, List<RevisionTableRow>> revisionDictionary, int actId) {
            var bind = General.getValFromDictionary(revisionDictionary, RevisionTable.NewEventKindTable(SyntheticEventKind.CalendarReassignedKind));
            if (bind.IsNone) {
                var makeTable = new List<RevisionTableRow>();
                makeTable.Add(RevisionTableRow.NewCalendarReassigned(actId));
                revisionDictionary.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.CalendarReassignedKind), makeTable);
            }
            else {
                bind.Item.Add(RevisionTableRow.NewCalendarReassigned(actId));
            }
        }

        /// <summary>
        /// Generic form for the remaining event kinds. Each row wraps the annotated event
        /// unchanged. The table is chosen by the kind argument, not by the event's own kind, so
        /// callers must pass the kind the event was grouped under.
        /// </summary>
        internal static void addEventRow(Dictionary<RevisionTable, List<RevisionTableRow>> revisionDictionary, AnnotatedSyntheticEvent evt, SyntheticEventKind kind) {
            var bind = General.getValFromDictionary(revisionDictionary, RevisionTable.NewEventKindTable(kind));
            if (bind.IsNone) {
                var makeTable = new List<RevisionTableRow>();
                makeTable.Add(RevisionTableRow.NewAnnotatedSyntheticEvent(evt));
                revisionDictionary.Add(RevisionTable.NewEventKindTable(kind), makeTable);
            }
            else {
                bind.Item.Add(RevisionTableRow.NewAnnotatedSyntheticEvent(evt));
            }
        }

        /// <summary>
        /// Builds one PeriodRevisionInfo per entry of reportData.periods, in the same order. Each
        /// period's diffId selects both its customization diff and its simulation, so the diffs and
        /// simulations arrays must each be indexable by every diffId in use. Tables are appended in
        /// a fixed sequence, and a kind with no events receives an empty table at the point where
        /// the code checks that kind.
        /// </summary>
        public static List<PeriodRevisionInfo> prepareRevisionTableInfo(PartitionedDataset partitioned, ReportData reportData) {
            var allInfo = new List<PeriodRevisionInfo>();
            for (var periodIdx = 0; periodIdx <= reportData.periods.rawArrayUnsafe.Length - 1; periodIdx += 1) {
                var period = reportData.periods.rawArrayUnsafe[periodIdx];
                // The diff's after-state supplies the activity-to-calendar map used later to find
                // activities that are implicitly affected by a calendar edit.
                var customDiff = partitioned.customized.diffs.rawArrayUnsafe[period.diffId];
                var activityCalendars = customDiff.after.activityCalendarId;
                // periodDict is this period's output. eventDict is a scratch grouping of the
                // revision's events by kind and is not returned.
                var periodDict = new Dictionary<RevisionTable, List<RevisionTableRow>>();
                var eventDict = new Dictionary<SyntheticEventKind, List<AnnotatedSyntheticEvent>>();

                var numRevs = 0;
                var simEvents = partitioned.simulated.simulations.rawArrayUnsafe[period.diffId].events;
                // The last event of the period's simulation must carry the revision details. An
                // empty events array makes this index -1 and throws, and any other detail type
                // reaches the exception below.
                var simDetail = simEvents.rawArrayUnsafe[simEvents.rawArrayUnsafe.Length - 0 - 1].detail;
                if (simDetail is SimulationEventDetail.Revision revision) {
                    // Every annotated event is counted before grouping, so events that are merged
                    // into another bucket or get no table of their own still add to numRevs.
                    foreach (var evt in revision.Item.annotatedEvents) {
                        numRevs += 1;
                        var rawKind = AnnotatedSyntheticEventModule.getKind(evt);
                        // Inverted structure events share the StructureChanged bucket, so one pass
                        // below handles both and its switch tells them apart by case type.
                        var kind = rawKind.Equals(SyntheticEventKind.StructureChangedKind) || rawKind.Equals(SyntheticEventKind.StructureInvertedKind) ? SyntheticEventKind.StructureChangedKind : rawKind; //Just dump these into one
                        var bind = General.getValFromDictionary(eventDict, kind);
                        if (bind.IsNone) {
                            var makeEvt = new List<AnnotatedSyntheticEvent>();
                            makeEvt.Add(evt);
                            eventDict.Add(kind, makeEvt);
                        }
                        else {
                            bind.Item.Add(evt);
                        }
                    }
                }
                else {
                    throw new Exception("impossible");
                }

                // Structure events are walked up to three times. The first pass only decides
                // whether any additions or removals exist, so that an empty table can be added for
                // a side that has none.
                var found = General.getValFromDictionary(eventDict, SyntheticEventKind.StructureChangedKind);
                if (found.IsSome) {
                    var evtList = found.Item;
                    var hasAdditions = false;
                    var hasRemovals = false;
                    // The grouping step puts only events of the two structure kinds into this
                    // bucket, and the switch expects each of them to be one of the two matching
                    // cases.
                    foreach (var e in evtList) {
                        switch (e) {
                            case AnnotatedSyntheticEvent.AnnotatedStructureChanged changed: {
                                // A changed event carries one batch. An inverted event carries
                                // several, and each is checked with the same test.
                                var batch = changed.Item.@event.batch;
                                if (batch.addedFragnets.Length > 0 || batch.addedSingleRelationships.Length > 0) {
                                    hasAdditions = true;
                                }
                                if (batch.removedFragnets.Length > 0 || batch.removedSingleRelationships.Length > 0) {
                                    hasRemovals = true;
                                }
                                break;
                            }
                            case AnnotatedSyntheticEvent.AnnotatedStructureInverted inverted: {
                                foreach (var batch in inverted.Item.@event.batches) {
                                    if (batch.addedFragnets.Length > 0 || batch.addedSingleRelationships.Length > 0) {
                                        hasAdditions = true;
                                    }
                                    if (batch.removedFragnets.Length > 0 || batch.removedSingleRelationships.Length > 0) {
                                        hasRemovals = true;
                                    }
                                }
                                break;
                            }
                            default:
                                throw new Exception("impossible");
                        }
                    }
                    // batchNum numbers batches across all structure events of the period in list
                    // order: a changed event takes one number, an inverted event takes one per
                    // batch. Example: a list of a changed event followed by an inverted event with
                    // 2 batches gives batch numbers 0, 1 and 2. A batch with nothing added still
                    // uses up its number.
                    if (hasAdditions) {
                        var batchNum = 0;
                        foreach (var evt in evtList) {
                            switch (evt) {
                                case AnnotatedSyntheticEvent.AnnotatedStructureChanged changed: {
                                    var batch = changed.Item.@event.batch;
                                    // Each added fragnet contributes its activities as Activity
                                    // rows, then its internal, external-predecessor and
                                    // external-successor relationships as Relation rows, all
                                    // tagged with the current batch number.
                                    foreach (var fragnet in batch.addedFragnets) {
                                        foreach (var actId in fragnet.activities) {
                                            addActRelRow(periodDict, AddOrRemove.Add, new AddRemoveInput(ActivityOrRelation.Activity, batchNum, actId));
                                        }
                                        foreach (var relId in fragnet.internalRelationships) {
                                            addActRelRow(periodDict, AddOrRemove.Add, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                        }
                                        foreach (var relId in fragnet.externalPredRelationships) {
                                            addActRelRow(periodDict, AddOrRemove.Add, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                        }
                                        foreach (var relId in fragnet.externalSuccRelationships) {
                                            addActRelRow(periodDict, AddOrRemove.Add, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                        }
                                    }
                                    // Relationships added outside any fragnet follow the fragnet
                                    // rows of the same batch.
                                    foreach (var relId in batch.addedSingleRelationships) {
                                        addActRelRow(periodDict, AddOrRemove.Add, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                    }
                                    batchNum += 1;
                                    break;
                                }
                                case AnnotatedSyntheticEvent.AnnotatedStructureInverted inverted: {
                                    // Each batch of an inverted event is expanded exactly like the
                                    // single batch of a changed event, then receives its own
                                    // number.
                                    foreach (var batch in inverted.Item.@event.batches) {
                                        foreach (var fragnet in batch.addedFragnets) {
                                            foreach (var actId in fragnet.activities) {
                                                addActRelRow(periodDict, AddOrRemove.Add, new AddRemoveInput(ActivityOrRelation.Activity, batchNum, actId));
                                            }
                                            foreach (var relId in fragnet.internalRelationships) {
                                                addActRelRow(periodDict, AddOrRemove.Add, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                            }
                                            foreach (var relId in fragnet.externalPredRelationships) {
                                                addActRelRow(periodDict, AddOrRemove.Add, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                            }
                                            foreach (var relId in fragnet.externalSuccRelationships) {
                                                addActRelRow(periodDict, AddOrRemove.Add, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                            }
                                        }
                                        foreach (var relId in batch.addedSingleRelationships) {
                                            addActRelRow(periodDict, AddOrRemove.Add, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                        }
                                        batchNum += 1;
                                    }
                                    break;
                                }
                                default:
                                    throw new Exception("impossible");
                            }
                        }
                    }
                    else {
                        // Dictionary.Add throws on a duplicate key. Here no addition row has been
                        // written, so the key cannot already be present.
                        periodDict.Add(RevisionTable.ActRelAdditions, new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                    }
                    // The removal pass mirrors the addition pass and restarts batchNum at 0 over
                    // the same event list. As a result, a batch's additions and removals carry the
                    // same number.
                    if (hasRemovals) {
                        var batchNum = 0;
                        foreach (var evt in evtList) {
                            switch (evt) {
                                case AnnotatedSyntheticEvent.AnnotatedStructureChanged changed: {
                                    var batch = changed.Item.@event.batch;
                                    foreach (var fragnet in batch.removedFragnets) {
                                        foreach (var actId in fragnet.activities) {
                                            addActRelRow(periodDict, AddOrRemove.Remove, new AddRemoveInput(ActivityOrRelation.Activity, batchNum, actId));
                                        }
                                        foreach (var relId in fragnet.internalRelationships) {
                                            addActRelRow(periodDict, AddOrRemove.Remove, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                        }
                                        foreach (var relId in fragnet.externalPredRelationships) {
                                            addActRelRow(periodDict, AddOrRemove.Remove, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                        }
                                        foreach (var relId in fragnet.externalSuccRelationships) {
                                            addActRelRow(periodDict, AddOrRemove.Remove, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                        }
                                    }
                                    foreach (var relId in batch.removedSingleRelationships) {
                                        addActRelRow(periodDict, AddOrRemove.Remove, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                    }
                                    batchNum += 1;
                                    break;
                                }
                                case AnnotatedSyntheticEvent.AnnotatedStructureInverted inverted: {
                                    foreach (var batch in inverted.Item.@event.batches) {
                                        foreach (var fragnet in batch.removedFragnets) {
                                            foreach (var actId in fragnet.activities) {
                                                addActRelRow(periodDict, AddOrRemove.Remove, new AddRemoveInput(ActivityOrRelation.Activity, batchNum, actId));
                                            }
                                            foreach (var relId in fragnet.internalRelationships) {
                                                addActRelRow(periodDict, AddOrRemove.Remove, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                            }
                                            foreach (var relId in fragnet.externalPredRelationships) {
                                                addActRelRow(periodDict, AddOrRemove.Remove, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                            }
                                            foreach (var relId in fragnet.externalSuccRelationships) {
                                                addActRelRow(periodDict, AddOrRemove.Remove, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                            }
                                        }
                                        foreach (var relId in batch.removedSingleRelationships) {
                                            addActRelRow(periodDict, AddOrRemove.Remove, new AddRemoveInput(ActivityOrRelation.Relation, batchNum, relId));
                                        }
                                        batchNum += 1;
                                    }
                                    break;
                                }
                                default:
                                    throw new Exception("impossible");
                            }
                        }
                    }
                    else {
                        periodDict.Add(RevisionTable.ActRelRemovals, new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                    }
                }
                else {
                    // With no structure events at all, both activity/relation tables are added
                    // empty.
                    periodDict.Add(RevisionTable.ActRelAdditions, new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                    periodDict.Add(RevisionTable.ActRelRemovals, new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }

                // Calendar edits: an absent bucket gets an empty table. Otherwise each edit is
                // diffed between its before and after processed calendars.
                found = General.getValFromDictionary(eventDict, SyntheticEventKind.CalendarEditedKind);
                if (found.IsNone) {
                    periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.CalendarEditedKind), new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }
                else {
                    var evtList = found.Item;
                    // Calendars are looked up by processed id and versions by version id. Both ids
                    // come from the edit event, so they must be valid indices into these arrays.
                    var allCalendars = partitioned.unified.schedule.Definitions.processedCalendars;
                    var allVersions = partitioned.unified.schedule.Definitions.versions;
                    foreach (var revEvtBase in evtList) {
                        // Events in this bucket are expected to be calendar edits, and any other
                        // case throws.
                        if (revEvtBase is AnnotatedSyntheticEvent.AnnotatedCalendarEdited calendarEdited) {
                            var item = calendarEdited.Item;
                            var befCalendar = allCalendars.rawArrayUnsafe[item.@event.beforeProcessedId].SourceCalendar;
                            var aftCalendar = allCalendars.rawArrayUnsafe[item.@event.afterProcessedId].SourceCalendar;
                            // Compares the weekly standard shifts for day indices 0 to 6. The same
                            // arrays are indexed below with (int)DayOfWeek, so index 0 is Sunday.
                            // Two days match only if they have the same number of shifts and each
                            // pair, taken in order, has equal StartMinute and FinishMinute, so
                            // reordered but otherwise identical shifts count as a change. One row
                            // is written per differing weekday.
                            for (var i = 0; i <= 6; i += 1) {
                                var befSpan = befCalendar.StandardShifts[i];
                                var aftSpan = aftCalendar.StandardShifts[i];
                                var sameShifts = befSpan.Length == aftSpan.Length;
                                if (sameShifts) {
                                    for (var j = 0; j <= befSpan.Length - 1; j += 1) {
                                        if (befSpan[j].StartMinute != aftSpan[j].StartMinute || befSpan[j].FinishMinute != aftSpan[j].FinishMinute) {
                                            sameShifts = false;
                                        }
                                    }
                                }
                                if (!sameShifts) {
                                    // The row keeps both complete shift arrays for the day, not
                                    // just the entries that differ.
                                    var buf = new ShiftsNotEqualInfo(i, befCalendar.StandardShifts[i], aftCalendar.StandardShifts[i], item.@event.calId);
                                    addCalendarEditRow(periodDict, new CalendarEditedInput(CalendarEditType.NewShiftsNotEqual(buf)));
                                }
                            }

                            // Exceptions are merged like two sorted lists: the walk assumes both
                            // arrays are in ascending date order and gives an exhausted side the
                            // date DateTime.MaxValue so the other side drains. Example: before
                            // dates d1 and d3 and after dates d3 and d5, where d1<d3<d5, give d1
                            // as deleted (-1), d3 as changed (0) only if its shifts differ, and d5
                            // as added (1).
                            var bifCalAct = befCalendar.Exceptions;
                            var aftCalAct = aftCalendar.Exceptions;
                            int bifIdx = 0;
                            int aftIdx = 0;
                            // The loop runs until both arrays are consumed. Each step advances at
                            // least one index, so it ends after at most the sum of both lengths.
                            while (bifIdx < bifCalAct.Length || aftIdx < aftCalAct.Length) {
                                var bif = bifIdx < bifCalAct.Length ? bifCalAct[bifIdx].Date : DateTime.MaxValue;
                                var aft = aftIdx < aftCalAct.Length ? aftCalAct[aftIdx].Date : DateTime.MaxValue;
                                if (DateTime.Compare(bif, aft) < 0) {
                                    // A date found only in the before calendar is a deleted
                                    // exception. Its after-shifts are the after calendar's
                                    // standard shifts for that weekday, which is what the day
                                    // falls back to.
                                    var buf = new CalendarExceptionInfo(bif, bifCalAct[bifIdx].Shifts, aftCalendar.StandardShifts[(int)bif.DayOfWeek], -1, item.@event.calId);
                                    addCalendarEditRow(periodDict, new CalendarEditedInput(CalendarEditType.NewException(buf)));
                                    bifIdx += 1;
                                }
                                else if (DateTime.Compare(aft, bif) < 0) {
                                    // A date found only in the after calendar is an added
                                    // exception. Its before-shifts are the before calendar's
                                    // standard shifts for that weekday.
                                    var buf = new CalendarExceptionInfo(aft, befCalendar.StandardShifts[(int)aft.DayOfWeek], aftCalAct[aftIdx].Shifts, 1, item.@event.calId);
                                    addCalendarEditRow(periodDict, new CalendarEditedInput(CalendarEditType.NewException(buf)));
                                    aftIdx += 1;
                                }
                                else {
                                    // When both sides have the same date, the shifts are compared
                                    // with the same ordered rule as the weekly shifts.
                                    var shiftsBif = bifCalAct[bifIdx].Shifts;
                                    var shiftsAft = aftCalAct[aftIdx].Shifts;
                                    var sameShifts = shiftsBif.Length == shiftsAft.Length;
                                    if (sameShifts) {
                                        for (var j = 0; j <= shiftsBif.Length - 1; j += 1) {
                                            if (shiftsBif[j].StartMinute != shiftsAft[j].StartMinute || shiftsBif[j].FinishMinute != shiftsAft[j].FinishMinute) {
                                                sameShifts = false;
                                            }
                                        }
                                    }
                                    if (!sameShifts) {
                                        // A changed date is recorded under aft, which equals bif
                                        // in this branch.
                                        var buf = new CalendarExceptionInfo(aft, bifCalAct[bifIdx].Shifts, aftCalAct[aftIdx].Shifts, 0, item.@event.calId);
                                        addCalendarEditRow(periodDict, new CalendarEditedInput(CalendarEditType.NewException(buf)));
                                    }
                                    // Both indices advance whether or not a row was written, so
                                    // matching dates are consumed together.
                                    bifIdx += 1;
                                    aftIdx += 1;
                                }
                            }

                            // Conversion factors come from the schedule versions before and after
                            // the edit. Each of hours per day, week, month and year that differs
                            // gets its own row, indexed 0, 1, 2 and 3 in that order.
                            var verbefId = item.@event.beforeVersionId;
                            var verbef = allVersions.rawArrayUnsafe[verbefId];
                            var veraftId = item.@event.afterVersionId;
                            var veraft = allVersions.rawArrayUnsafe[veraftId];
                            // Plain != on doubles, so any difference, however small, counts as a
                            // change.
                            if (verbef.conversionFactors.HoursPerDay != veraft.conversionFactors.HoursPerDay) {
                                var buf = new ConversionFactorInfo(0, verbef.conversionFactors.HoursPerDay, veraft.conversionFactors.HoursPerDay, item.@event.calId);
                                addCalendarEditRow(periodDict, new CalendarEditedInput(CalendarEditType.NewConversionFactors(buf)));
                            }
                            if (verbef.conversionFactors.HoursPerWeek != veraft.conversionFactors.HoursPerWeek) {
                                var buf = new ConversionFactorInfo(1, verbef.conversionFactors.HoursPerWeek, veraft.conversionFactors.HoursPerWeek, item.@event.calId);
                                addCalendarEditRow(periodDict, new CalendarEditedInput(CalendarEditType.NewConversionFactors(buf)));
                            }
                            if (verbef.conversionFactors.HoursPerMonth != veraft.conversionFactors.HoursPerMonth) {
                                var buf = new ConversionFactorInfo(2, verbef.conversionFactors.HoursPerMonth, veraft.conversionFactors.HoursPerMonth, item.@event.calId);
                                addCalendarEditRow(periodDict, new CalendarEditedInput(CalendarEditType.NewConversionFactors(buf)));
                            }
                            if (verbef.conversionFactors.HoursPerYear != veraft.conversionFactors.HoursPerYear) {
                                var buf = new ConversionFactorInfo(3, verbef.conversionFactors.HoursPerYear, veraft.conversionFactors.HoursPerYear, item.@event.calId);
                                addCalendarEditRow(periodDict, new CalendarEditedInput(CalendarEditType.NewConversionFactors(buf)));
                            }
                        }
                        else {
                            throw new Exception("impossible");
                        }
                    }
                    // An edit that yields no differing shift, exception or factor writes no row,
                    // so the table may still be missing at this point. This check adds it empty.
                    if (!(periodDict.ContainsKey(RevisionTable.NewEventKindTable(SyntheticEventKind.CalendarEditedKind)))) {
                        periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.CalendarEditedKind), new List<RevisionTableRow>());
                    }
                }

                // The reassignment list first holds every activity named by an explicit
                // reassignment event, once per event and in event order. It then holds activities
                // implicitly affected by an edit of their calendar. The set only keeps explicitly
                // reassigned activities from being added a second time by the implicit pass.
                var reassignedActivities = new HashSet<int>();
                var reassignList = new List<int>();
                found = General.getValFromDictionary(eventDict, SyntheticEventKind.CalendarReassignedKind);
                if (found.IsSome) {
                    foreach (var revEvtBase in found.Item) {
                        // Events of any other case in this bucket are skipped without error.
                        if (revEvtBase is AnnotatedSyntheticEvent.AnnotatedCalendarReassigned reassigned) {
                            var evt = reassigned.Item;
                            reassignedActivities.Add(evt.@event.actId);
                            reassignList.Add(evt.@event.actId);
                        }
                    }
                }
                // Collects every calendar id edited in this period, including edits that produced
                // no row above.
                found = General.getValFromDictionary(eventDict, SyntheticEventKind.CalendarEditedKind);
                if (found.IsSome) {
                    var editedCalendars = new HashSet<int>();
                    foreach (var revEvtBase in found.Item) {
                        if (revEvtBase is AnnotatedSyntheticEvent.AnnotatedCalendarEdited calendarEdited) {
                            editedCalendars.Add(calendarEdited.Item.@event.calId);
                        }
                    }
                    // activityCalendars is indexed by activity id and holds each activity's
                    // calendar id after this period's changes. Example: entries [4, 7, 4],
                    // calendar 4 edited and activity 2 explicitly reassigned add only activity 0,
                    // since activity 1 is on an unedited calendar and activity 2 is already
                    // listed.
                    for (var i = 0; i <= activityCalendars.rawArrayUnsafe.Length - 1; i += 1) {
                        var actId = i;
                        var calId = activityCalendars.rawArrayUnsafe[i];
                        if (editedCalendars.Contains(calId) && !(reassignedActivities.Contains(actId))) {
                            reassignList.Add(actId);
                        }
                    }
                }
                // An empty list still produces an empty table, so the reassignment key is present.
                if (reassignList.Count > 0) {
                    foreach (var x in reassignList) {
                        addCalendarReassignRow(periodDict, x);
                    }
                }
                else {
                    periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.CalendarReassignedKind), new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }

                // The remaining kinds are copied one event per row into their own tables, and a
                // kind with no events gets an empty table. Every block has the same shape, so a
                // new kind needs its own block here to get a table at all.
                found = General.getValFromDictionary(eventDict, SyntheticEventKind.ActivityTypeChangedKind);
                if (found.IsSome) {
                    foreach (var revEvtBase in found.Item) {
                        addEventRow(periodDict, revEvtBase, SyntheticEventKind.ActivityTypeChangedKind);
                    }
                }
                else {
                    periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.ActivityTypeChangedKind), new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }

                found = General.getValFromDictionary(eventDict, SyntheticEventKind.ConstraintChangedKind);
                if (found.IsSome) {
                    foreach (var revEvtBase in found.Item) {
                        addEventRow(periodDict, revEvtBase, SyntheticEventKind.ConstraintChangedKind);
                    }
                }
                else {
                    periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.ConstraintChangedKind), new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }

                found = General.getValFromDictionary(eventDict, SyntheticEventKind.ActualStartImproperlyChangedKind);
                if (found.IsSome) {
                    foreach (var revEvtBase in found.Item) {
                        addEventRow(periodDict, revEvtBase, SyntheticEventKind.ActualStartImproperlyChangedKind);
                    }
                }
                else {
                    periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.ActualStartImproperlyChangedKind), new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }

                found = General.getValFromDictionary(eventDict, SyntheticEventKind.ActualFinishImproperlyChangedKind);
                if (found.IsSome) {
                    foreach (var revEvtBase in found.Item) {
                        addEventRow(periodDict, revEvtBase, SyntheticEventKind.ActualFinishImproperlyChangedKind);
                    }
                }
                else {
                    periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.ActualFinishImproperlyChangedKind), new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }

                found = General.getValFromDictionary(eventDict, SyntheticEventKind.ForecastDurationChangedKind);
                if (found.IsSome) {
                    foreach (var revEvtBase in found.Item) {
                        addEventRow(periodDict, revEvtBase, SyntheticEventKind.ForecastDurationChangedKind);
                    }
                }
                else {
                    periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.ForecastDurationChangedKind), new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }

                found = General.getValFromDictionary(eventDict, SyntheticEventKind.SuspendResumeChangedKind);
                if (found.IsSome) {
                    foreach (var revEvtBase in found.Item) {
                        addEventRow(periodDict, revEvtBase, SyntheticEventKind.SuspendResumeChangedKind);
                    }
                }
                else {
                    periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.SuspendResumeChangedKind), new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }

                found = General.getValFromDictionary(eventDict, SyntheticEventKind.ActivityWbsNodeChangedKind);
                if (found.IsSome) {
                    foreach (var revEvtBase in found.Item) {
                        addEventRow(periodDict, revEvtBase, SyntheticEventKind.ActivityWbsNodeChangedKind);
                    }
                }
                else {
                    periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.ActivityWbsNodeChangedKind), new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }

                found = General.getValFromDictionary(eventDict, SyntheticEventKind.ActivityNameChangedKind);
                if (found.IsSome) {
                    foreach (var revEvtBase in found.Item) {
                        addEventRow(periodDict, revEvtBase, SyntheticEventKind.ActivityNameChangedKind);
                    }
                }
                else {
                    periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.ActivityNameChangedKind), new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }

                found = General.getValFromDictionary(eventDict, SyntheticEventKind.ActivityExternalEarlyStartChangedKind);
                if (found.IsSome) {
                    foreach (var revEvtBase in found.Item) {
                        addEventRow(periodDict, revEvtBase, SyntheticEventKind.ActivityExternalEarlyStartChangedKind);
                    }
                }
                else {
                    periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.ActivityExternalEarlyStartChangedKind), new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }

                found = General.getValFromDictionary(eventDict, SyntheticEventKind.LagChangedKind);
                if (found.IsSome) {
                    foreach (var revEvtBase in found.Item) {
                        addEventRow(periodDict, revEvtBase, SyntheticEventKind.LagChangedKind);
                    }
                }
                else {
                    periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.LagChangedKind), new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }

                found = General.getValFromDictionary(eventDict, SyntheticEventKind.WbsNodeAddedOrRemovedKind);
                if (found.IsSome) {
                    foreach (var revEvtBase in found.Item) {
                        addEventRow(periodDict, revEvtBase, SyntheticEventKind.WbsNodeAddedOrRemovedKind);
                    }
                }
                else {
                    periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.WbsNodeAddedOrRemovedKind), new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }

                found = General.getValFromDictionary(eventDict, SyntheticEventKind.WbsNodeNameChangedKind);
                if (found.IsSome) {
                    foreach (var revEvtBase in found.Item) {
                        addEventRow(periodDict, revEvtBase, SyntheticEventKind.WbsNodeNameChangedKind);
                    }
                }
                else {
                    periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.WbsNodeNameChangedKind), new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }

                found = General.getValFromDictionary(eventDict, SyntheticEventKind.SchedulingOptionChangedKind);
                if (found.IsSome) {
                    foreach (var revEvtBase in found.Item) {
                        addEventRow(periodDict, revEvtBase, SyntheticEventKind.SchedulingOptionChangedKind);
                    }
                }
                else {
                    periodDict.Add(RevisionTable.NewEventKindTable(SyntheticEventKind.SchedulingOptionChangedKind), new List<RevisionTableRow>()); //Add empty table for no revisions of this type
                }

                // numRevs is the raw event count, not the number of rows written: one structure
                // event can yield many rows, and a calendar edit can yield none.
                allInfo.Add(new PeriodRevisionInfo(numRevs, periodDict));
            }
            return allInfo;
        }

        /// <summary>
        /// Key for a period's revision tables, with three cases: a fixed table for
        /// activity/relation additions, one for removals, and one table per SyntheticEventKind. The
        /// two fixed cases are shared instances, but each NewEventKindTable call makes a fresh
        /// object. Dictionary lookups therefore depend on the value equality and hashing defined
        /// below. Tags are 0 for additions, 1 for removals and 2 for event-kind tables.
        /// </summary>
        [Serializable]
        public abstract class RevisionTable : IEquatable<RevisionTable>, IStructuralEquatable, IComparable<RevisionTable>, IComparable, IStructuralComparable {
            internal static readonly RevisionTable _unique_ActRelAdditions = new _ActRelAdditions();
            internal static readonly RevisionTable _unique_ActRelRemovals = new _ActRelRemovals();

            internal RevisionTable() {
            }

            public static RevisionTable ActRelAdditions {
                get {
                    return _unique_ActRelAdditions;
                }
            }

            public bool IsActRelAdditions {
                get {
                    return this is RevisionTable._ActRelAdditions;
                }
            }

            public static RevisionTable ActRelRemovals {
                get {
                    return _unique_ActRelRemovals;
                }
            }

            public bool IsActRelRemovals {
                get {
                    return this is RevisionTable._ActRelRemovals;
                }
            }

            /// <summary>
            /// Makes a new key on every call. Two keys built from the same kind are equal and hash
            /// alike, so either one finds the same dictionary entry.
            /// </summary>
            public static RevisionTable NewEventKindTable(SyntheticEventKind item) {
                return new RevisionTable.EventKindTable(item);
            }

            public bool IsEventKindTable {
                get {
                    return this is RevisionTable.EventKindTable;
                }
            }

            public int Tag {
                get {
                    // Computed from the runtime subclass, not read from a stored field.
                    int tmpResult = this is RevisionTable.EventKindTable ? 2 : (this is RevisionTable._ActRelRemovals ? 1 : 0);
                    return tmpResult;
                }
            }

            /// <summary>
            /// Orders by tag, so additions sort before removals and both sort before event-kind
            /// tables. Two event-kind tables are ordered by their kinds under the F# generic
            /// comparer. A null argument sorts below any instance.
            /// </summary>
            public int CompareTo(RevisionTable obj) {
                if (this != null) {
                    if (obj != null) {
                        int objTag = this is RevisionTable.EventKindTable ? 2 : (this is RevisionTable._ActRelRemovals ? 1 : 0);
                        int targetTag = obj is RevisionTable.EventKindTable ? 2 : (obj is RevisionTable._ActRelRemovals ? 1 : 0);

                        if (objTag == targetTag) {
                            return this is RevisionTable.EventKindTable ? ((RevisionTable.EventKindTable)this).item.CompareTo(((RevisionTable.EventKindTable)obj).item, LanguagePrimitives.GenericComparer) : 0;
                        }

                        return objTag - targetTag;
                    } else {
                        return 1;
                    }

                }

                if (obj != null) {
                    return -1;
                }

                return 0;
            }

            /// <summary>
            /// Casts before comparing, so an argument that is not a RevisionTable throws
            /// InvalidCastException. A null argument passes the cast and sorts lowest.
            /// </summary>
            public int CompareTo(object obj) {
                return CompareTo((RevisionTable)obj);
            }

            /// <summary>
            /// Same ordering as the typed overload, except that event kinds are compared with the
            /// supplied comparer.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                RevisionTable revisionTable = (RevisionTable)obj;

                if (this != null) {
                    if ((RevisionTable)obj != null) {
                        int objTag = this is RevisionTable.EventKindTable ? 2 : (this is RevisionTable._ActRelRemovals ? 1 : 0);
                        int targetTag = revisionTable is RevisionTable.EventKindTable ? 2 : (revisionTable is RevisionTable._ActRelRemovals ? 1 : 0);

                        if (objTag == targetTag) {
                            return this is RevisionTable.EventKindTable ? ((RevisionTable.EventKindTable)this).item.CompareTo(((RevisionTable.EventKindTable)revisionTable).item, comp) : 0;
                        }

                        return objTag - targetTag;
                    }
                    return 1;
                }

                if ((RevisionTable)obj != null) {
                    return -1;
                }

                return 0;
            }

            /// <summary>
            /// An event-kind table mixes its kind's hash with its tag through a shift-and-add step.
            /// The two fixed tables hash to their tag, 0 or 1. Keys that are equal get equal
            /// hashes, which Dictionary relies on.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    int hashTag = 0;

                    if (this is RevisionTable.EventKindTable) {
                        var item = ((RevisionTable.EventKindTable)this).item;
                        hashTag = 2;
                        var num2 = -1640531527 + item.GetHashCode(comp) + ((hashTag << 6) + (hashTag >> 2));
                        return num2;
                    }

                    int tagHash = this is RevisionTable.EventKindTable ? 2 : (this is RevisionTable._ActRelRemovals ? 1 : 0);
                    int objres = tagHash;

                    return objres;
                }

                return 0;
            }

            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equal when the tags match and, for event-kind tables, the kinds are equal under
            /// comp. Either fixed case equals any instance of the same case.
            /// </summary>
            public bool Equals(RevisionTable obj, IEqualityComparer comp) {
                if (this != null) {
                    if (obj != null) {
                        int objTag = this is RevisionTable.EventKindTable ? 2 : (this is RevisionTable._ActRelRemovals ? 1 : 0);
                        int targetTag = obj is RevisionTable.EventKindTable ? 2 : (obj is RevisionTable._ActRelRemovals ? 1 : 0);

                        if (objTag == targetTag) {
                            return this is RevisionTable.EventKindTable ? ((RevisionTable.EventKindTable)this).item.Equals(((RevisionTable.EventKindTable)obj).item, comp) : true;
                        }

                        return false;
                    }

                    return false;
                }

                return obj != null ? false : true;
            }

            /// <summary>
            /// Any argument that is not a RevisionTable, including null, is unequal.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                RevisionTable @this = this;
                RevisionTable revisionTable = obj as RevisionTable;

                return revisionTable != null && @this.Equals(revisionTable, comp);
            }

            /// <summary>
            /// The comparer-free path, which Dictionary reaches through IEquatable. Kinds are
            /// compared with their own Equals.
            /// </summary>
            public bool Equals(RevisionTable obj) {
                if (this != null) {
                    if (obj != null) {
                        int objTag = this is RevisionTable.EventKindTable ? 2 : (this is RevisionTable._ActRelRemovals ? 1 : 0);
                        int targetTag = obj is RevisionTable.EventKindTable ? 2 : (obj is RevisionTable._ActRelRemovals ? 1 : 0);

                        if (objTag == targetTag) {
                            return this is RevisionTable.EventKindTable ? ((RevisionTable.EventKindTable)this).item.Equals(((RevisionTable.EventKindTable)obj).item) : true;
                        }

                        return false;
                    }

                    return false;
                }

                return obj != null ? false : true;
            }

            public sealed override bool Equals(object obj) {
                RevisionTable revisionTable = obj as RevisionTable;

                return revisionTable != null ? Equals(revisionTable) : false;
            }

            [Serializable]
            internal class _ActRelAdditions : RevisionTable {
                internal _ActRelAdditions() {
                }
            }

            [Serializable]
            internal class _ActRelRemovals : RevisionTable {
                internal _ActRelRemovals() {
                }
            }

            /// <summary>
            /// Carries the SyntheticEventKind that selects which event table this key names.
            /// </summary>
            [Serializable]
            public class EventKindTable : RevisionTable {
                internal readonly SyntheticEventKind item;

                internal EventKindTable(SyntheticEventKind item)
                    : base() {
                    this.item = item;
                }

                public SyntheticEventKind Item {
                    get {
                        return item;
                    }
                }
            }
        }

        /// <summary>
        /// Two-case flag telling addActRelRow which table receives a row. Add has tag 0 and Remove
        /// has tag 1, and both are shared instances. Equality, ordering and hashing all use only
        /// the tag, so separately built instances with the same tag behave alike.
        /// </summary>
        [Serializable]
        public sealed class AddOrRemove : IEquatable<AddOrRemove>, IStructuralEquatable, IComparable<AddOrRemove>, IComparable, IStructuralComparable {
            internal readonly int _tag;
            internal static readonly AddOrRemove _unique_Add = new AddOrRemove(0);
            internal static readonly AddOrRemove _unique_Remove = new AddOrRemove(1);

            internal AddOrRemove(int _tag) {
                this._tag = _tag;
            }

            public static AddOrRemove Add {
                get {
                    return _unique_Add;
                }
            }

            public bool IsAdd {
                get {
                    return Tag == 0;
                }
            }

            public static AddOrRemove Remove {
                get {
                    return _unique_Remove;
                }
            }

            public bool IsRemove {
                get {
                    return Tag == 1;
                }
            }

            public int Tag {
                get {
                    return _tag;
                }
            }

            /// <summary>
            /// Ordered by tag: Add sorts before Remove, and a null argument sorts first.
            /// </summary>
            public int CompareTo(AddOrRemove obj) {
                if (this != null) {
                    if (obj != null) {
                        int objTag = _tag;

                        int targetTag = obj._tag;

                        if (objTag == targetTag) {
                            return 0;
                        }

                        return objTag - targetTag;
                    } else {
                        return 1;
                    }
                }

                if (obj != null) {
                    return -1;
                }

                return 0;
            }

            public int CompareTo(object obj) {
                return CompareTo((AddOrRemove)obj);
            }

            /// <summary>
            /// Same tag ordering as the typed overload; the comparer argument plays no part.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                AddOrRemove addOrRemove = (AddOrRemove)obj;

                if (this != null) {
                    if ((AddOrRemove)obj != null) {
                        int objTag = _tag;

                        int targetTag = addOrRemove._tag;

                        if (objTag == targetTag) {
                            return 0;
                        }

                        return objTag - targetTag;
                    }

                    return 1;
                }

                if ((AddOrRemove)obj != null) {
                    return -1;
                }

                return 0;
            }

            /// <summary>
            /// The hash is the tag itself, 0 or 1.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    return _tag;
                }

                return 0;
            }

            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equal exactly when the tags match. The comparer is ignored, since a tag is a plain
            /// int.
            /// </summary>
            public bool Equals(AddOrRemove obj, IEqualityComparer comp) {
                if (this != null) {
                    if (obj != null) {
                        int objTag = _tag;

                        int targetTag = obj._tag;

                        if (objTag == targetTag) {
                            return true;
                        }

                        return false;
                    }

                    return false;
                }

                return obj != null ? false : true;
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                AddOrRemove @this = this;
                AddOrRemove addOrRemove = obj as AddOrRemove;

                return addOrRemove != null && @this.Equals(addOrRemove, comp);
            }

            public bool Equals(AddOrRemove obj) {
                if (this != null) {
                    if (obj != null) {
                        int objTag = _tag;

                        int targetTag = obj._tag;

                        if (objTag == targetTag) {
                            return true;
                        }

                        return false;
                    }

                    return false;
                }

                return obj != null ? false : true;
            }

            public sealed override bool Equals(object obj) {
                AddOrRemove addOrRemove = obj as AddOrRemove;

                return addOrRemove != null ? Equals(addOrRemove) : false;
            }
        }

        /// <summary>
        /// Two-case flag marking whether an AddRemoveInput id refers to an activity (tag 0) or a
        /// relation (tag 1). Equality, ordering and hashing use only the tag, as in AddOrRemove.
        /// </summary>
        [Serializable]
        public sealed class ActivityOrRelation : IEquatable<ActivityOrRelation>, IStructuralEquatable, IComparable<ActivityOrRelation>, IComparable, IStructuralComparable {
            internal readonly int _tag;
            internal static readonly ActivityOrRelation _unique_Activity = new ActivityOrRelation(0);
            internal static readonly ActivityOrRelation _unique_Relation = new ActivityOrRelation(1);

            internal ActivityOrRelation(int _tag) {
                this._tag = _tag;
            }

            public static ActivityOrRelation Activity {
                get {
                    return _unique_Activity;
                }
            }

            public bool IsActivity {
                get {
                    return Tag == 0;
                }
            }

            public static ActivityOrRelation Relation {
                get {
                    return _unique_Relation;
                }
            }

            public bool IsRelation {
                get {
                    return Tag == 1;
                }
            }

            public int Tag {
                get {
                    return _tag;
                }
            }

            /// <summary>
            /// Activity sorts before Relation. This is what groups activity rows ahead of relation
            /// rows when AddRemoveInput values are sorted.
            /// </summary>
            public int CompareTo(ActivityOrRelation obj) {
                if (this != null) {
                    if (obj != null) {
                        int objTag = _tag;

                        int targetTag = obj._tag;

                        if (objTag == targetTag) {
                            return 0;
                        }

                        return objTag - targetTag;
                    } else {
                        return 1;
                    }
                }

                if (obj != null) {
                    return -1;
                }

                return 0;
            }

            public int CompareTo(object obj) {
                return CompareTo((ActivityOrRelation)obj);
            }

            public int CompareTo(object obj, IComparer comp) {
                ActivityOrRelation activityOrRelation = (ActivityOrRelation)obj;

                if (this != null) {
                    if ((ActivityOrRelation)obj != null) {
                        int objTag = _tag;

                        int targetTag = activityOrRelation._tag;

                        if (objTag == targetTag) {
                            return 0;
                        }

                        return objTag - targetTag;
                    }

                    return 1;
                }

                if ((ActivityOrRelation)obj != null) {
                    return -1;
                }

                return 0;
            }

            /// <summary>
            /// The hash is the tag, 0 or 1.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    return _tag;
                }

                return 0;
            }

            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(ActivityOrRelation obj, IEqualityComparer comp) {
                if (this != null) {
                    if (obj != null) {
                        int objTag = _tag;

                        int targetTag = obj._tag;

                        if (objTag == targetTag) {
                            return true;
                        }

                        return false;
                    }

                    return false;
                }

                return obj != null ? false : true;
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                ActivityOrRelation @this = this;
                ActivityOrRelation activityOrRelation = obj as ActivityOrRelation;

                return activityOrRelation != null && @this.Equals(activityOrRelation, comp);
            }

            public bool Equals(ActivityOrRelation obj) {
                if (this != null) {
                    if (obj != null) {
                        int objTag = _tag;

                        int targetTag = obj._tag;

                        if (objTag == targetTag) {
                            return true;
                        }

                        return false;
                    }

                    return false;
                }

                return obj != null ? false : true;
            }

            public sealed override bool Equals(object obj) {
                ActivityOrRelation activityOrRelation = obj as ActivityOrRelation;

                return activityOrRelation != null ? Equals(activityOrRelation) : false;
            }
        }

        /// <summary>
        /// One row of an additions or removals table: whether the id is an activity or a relation,
        /// the period-wide batch number it came from, and the id itself. Two inputs are equal only
        /// when all three fields match.
        /// </summary>
        [Serializable]
        public sealed class AddRemoveInput : IEquatable<AddRemoveInput>, IStructuralEquatable, IComparable<AddRemoveInput>, IComparable, IStructuralComparable {
            internal ActivityOrRelation _changeType;
            internal int _batchNum;
            internal int _id;

            public ActivityOrRelation changeType {
                get {
                    return _changeType;
                }
            }

            public int batchNum {
                get {
                    return _batchNum;
                }
            }

            public int id {
                get {
                    return _id;
                }
            }

            /// <summary>
            /// No check is made that id or batchNum is in range; prepareRevisionTableInfo supplies
            /// batch numbers counting up from 0.
            /// </summary>
            public AddRemoveInput(ActivityOrRelation changeType, int batchNum, int id) {
                _changeType = changeType;
                _batchNum = batchNum;
                _id = id;
            }

            /// <summary>
            /// Lexicographic order: change type first, so Activity rows come before Relation rows,
            /// then batch number, then id. Example: (Relation, 0, 5) sorts after (Activity, 3, 9)
            /// because the change type is decided before the batch is looked at.
            /// </summary>
            public int CompareTo(AddRemoveInput obj) {
                if (this != null) {
                    if (obj != null) {
                        int i_changeType = _changeType.CompareTo(obj._changeType, LanguagePrimitives.GenericComparer);

                        if (i_changeType < 0) {
                            return i_changeType;
                        }

                        if (i_changeType > 0) {
                            return i_changeType;
                        }

                        int i_batchNum = _batchNum.CompareTo(obj._batchNum);

                        if (i_batchNum < 0) {
                            return i_batchNum;
                        }

                        if (i_batchNum > 0) {
                            return i_batchNum;
                        }

                        int i_id = _id.CompareTo(obj._id);

                        return i_id;
                    }

                    return 1;
                }

                if (obj != null) {
                    return -1;
                }

                return 0;
            }

            public int CompareTo(object obj) {
                return CompareTo((AddRemoveInput)obj);
            }

            /// <summary>
            /// Same field order as the typed overload; the comparer is passed on only to the
            /// change-type comparison.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                AddRemoveInput addRemoveInput = (AddRemoveInput)obj;

                if (this != null) {
                    if ((AddRemoveInput)obj != null) {
                        int i_changeType = _changeType.CompareTo(addRemoveInput._changeType, comp);

                        if (i_changeType < 0) {
                            return i_changeType;
                        }

                        if (i_changeType > 0) {
                            return i_changeType;
                        }

                        int i_batchNum = _batchNum.CompareTo(addRemoveInput._batchNum);

                        if (i_batchNum < 0) {
                            return i_batchNum;
                        }

                        if (i_batchNum > 0) {
                            return i_batchNum;
                        }

                        int i_id = _id.CompareTo(addRemoveInput._id);

                        return i_id;
                    }

                    return 1;
                }

                if ((AddRemoveInput)obj != null) {
                    return -1;
                }

                return 0;
            }

            /// <summary>
            /// Folds id, then batchNum, then the change type's hash into one value with the same
            /// shift-and-add step used by the other types here. The folding order changes the hash
            /// value but not which inputs are equal.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    int tmpHash = 0;

                    var num2 = -1640531527 + _id + ((tmpHash << 6) + (tmpHash >> 2));
                    var num3 = -1640531527 + _batchNum + ((num2 << 6) + (num2 >> 2));

                    return -1640531527 + _changeType.GetHashCode(comp) + ((num3 << 6) + (num3 >> 2));
                }

                return 0;
            }

            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(AddRemoveInput obj, IEqualityComparer comp) {
                if (this != null) {
                    if (obj != null) {
                        // Short-circuits at the first differing field, checked in the order change
                        // type, batch number, id.
                        return _changeType.Equals(obj._changeType, comp) ? _batchNum == obj._batchNum ? _id == obj._id : false : false;
                    }

                    return false;
                }

                return obj != null ? false : true;
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                AddRemoveInput @this = this;
                AddRemoveInput addRemoveInput = obj as AddRemoveInput;

                return addRemoveInput != null && @this.Equals(addRemoveInput, comp);
            }

            public bool Equals(AddRemoveInput obj) {
                if (this != null) {
                    if (obj != null) {
                        return _changeType.Equals(obj._changeType) ? _batchNum == obj._batchNum ? _id == obj._id : false : false;
                    }

                    return false;
                }

                return obj != null ? false : true;
            }

            public sealed override bool Equals(object obj) {
                AddRemoveInput addRemoveInput = obj as AddRemoveInput;

                return addRemoveInput != null ? Equals(addRemoveInput) : false;
            }
        }

        /// <summary>
        /// Details of one weekday whose standard shifts differ between the before and after
        /// calendar. dayOfWeek is the 0 to 6 index written by prepareRevisionTableInfo, matching
        /// DayOfWeek numbering, and calId is the edited calendar. No equality is overridden, so
        /// instances compare by reference.
        /// </summary>
        [Serializable]
        public sealed class ShiftsNotEqualInfo {
            internal int _dayOfWeek;
            internal Drarotro.WorkShift[] _beforeShifts;
            internal Drarotro.WorkShift[] _afterShifts;
            internal int _calId;

            public int dayOfWeek {
                get {
                    return _dayOfWeek;
                }
            }

            public Drarotro.WorkShift[] beforeShifts {
                get {
                    return _beforeShifts;
                }
            }

            public Drarotro.WorkShift[] afterShifts {
                get {
                    return _afterShifts;
                }
            }

            public int calId {
                get {
                    return _calId;
                }
            }

            public ShiftsNotEqualInfo(int dayOfWeek, Drarotro.WorkShift[] beforeShifts, Drarotro.WorkShift[] afterShifts, int calId) {
                _dayOfWeek = dayOfWeek;
                _beforeShifts = beforeShifts;
                _afterShifts = afterShifts;
                _calId = calId;
            }
        }

        //revType: 0 = Changed, -1 = Deleted, 1 = Added
        [Serializable]
        public sealed class CalendarExceptionInfo {
            /// <summary>
            /// Record for one exception date that was added, deleted or changed. For added and
            /// deleted dates, the side without an exception holds that calendar's standard shifts
            /// for the weekday, so both sides carry shifts to show.
            /// </summary>
            internal DateTime _date;
            internal Drarotro.WorkShift[] _beforeShifts;
            internal Drarotro.WorkShift[] _afterShifts;
            internal int _revType;
            internal int _calId;

            public DateTime date {
                get {
                    return _date;
                }
            }

            public Drarotro.WorkShift[] beforeShifts {
                get {
                    return _beforeShifts;
                }
            }

            public Drarotro.WorkShift[] afterShifts {
                get {
                    return _afterShifts;
                }
            }

            public int revType {
                get {
                    return _revType;
                }
            }

            public int calId {
                get {
                    return _calId;
                }
            }

            public CalendarExceptionInfo(DateTime date, Drarotro.WorkShift[] beforeShifts, Drarotro.WorkShift[] afterShifts, int revType, int calId) {
                _date = date;
                _beforeShifts = beforeShifts;
                _afterShifts = afterShifts;
                _revType = revType;
                _calId = calId;
            }
        }

        /// <summary>
        /// A conversion-factor change for one calendar edit. convFactorIdx 0 to 3 stands for hours
        /// per day, week, month and year as written by prepareRevisionTableInfo, alongside the
        /// value before and after the edit.
        /// </summary>
        [Serializable]
        public sealed class ConversionFactorInfo : IEquatable<ConversionFactorInfo>, IStructuralEquatable, IComparable<ConversionFactorInfo>, IComparable, IStructuralComparable {
            internal int _convFactorIdx;
            internal double _beforeFactor;
            internal double _afterFactor;
            internal int _calId;

            public int convFactorIdx {
                get {
                    return _convFactorIdx;
                }
            }

            public double beforeFactor {
                get {
                    return _beforeFactor;
                }
            }

            public double afterFactor {
                get {
                    return _afterFactor;
                }
            }

            public int calId {
                get {
                    return _calId;
                }
            }

            public ConversionFactorInfo(int convFactorIdx, double beforeFactor, double afterFactor, int calId) {
                _convFactorIdx = convFactorIdx;
                _beforeFactor = beforeFactor;
                _afterFactor = afterFactor;
                _calId = calId;
            }

            /// <summary>
            /// Orders by factor index first. Ties are handed to CompareConversionFactorsAfterIndex,
            /// another member of this partial class, with a null third argument.
            /// </summary>
            public int CompareTo(ConversionFactorInfo obj) {
                if (this != null) {
                    if (obj != null) {
                        int i_convFactorIdx = _convFactorIdx.CompareTo(obj._convFactorIdx);

                        if (i_convFactorIdx < 0) {
                            return i_convFactorIdx;
                        }

                        if (i_convFactorIdx > 0) {
                            return i_convFactorIdx;
                        }

                        return ReportUtils.CompareConversionFactorsAfterIndex(this, obj, null);
                    }

                    return 1;
                }

                if (obj != null) {
                    return -1;
                }

                return 0;
            }

            public int CompareTo(object obj) {
                return CompareTo((ConversionFactorInfo)obj);
            }

            /// <summary>
            /// Same index-first ordering; ties go to the comparer-aware helper together with comp.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                ConversionFactorInfo conversionFactorInfo = (ConversionFactorInfo)obj;

                if (this != null) {
                    if ((ConversionFactorInfo)obj != null) {
                        int i_convFactorIdx = _convFactorIdx.CompareTo(conversionFactorInfo._convFactorIdx);

                        if (i_convFactorIdx < 0) {
                            return i_convFactorIdx;
                        }

                        if (i_convFactorIdx > 0) {
                            return i_convFactorIdx;
                        }

                        return ReportUtils.CompareConversionFactorsAfterIndexWith(comp, this, conversionFactorInfo, null);
                    }

                    return 1;
                }

                if ((ConversionFactorInfo)obj != null) {
                    return -1;
                }

                return 0;
            }

            /// <summary>
            /// Folds calId, afterFactor, beforeFactor and convFactorIdx in that order. The doubles
            /// are hashed through the F# generic hashing under comp.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    int tmpHash = 0;

                    var num2 = -1640531527 + _calId + ((tmpHash << 6) + (tmpHash >> 2));
                    var num3 = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _afterFactor) + ((num2 << 6) + (num2 >> 2));
                    var num4 = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _beforeFactor) + ((num3 << 6) + (num3 >> 2));

                    return -1640531527 + _convFactorIdx + ((num4 << 6) + (num4 >> 2));
                }

                return 0;
            }

            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Comparer overload: fields are compared with == in the order index, before, after,
            /// calId, stopping at the first mismatch. The comparer is not consulted.
            /// </summary>
            public bool Equals(ConversionFactorInfo obj, IEqualityComparer comp) {
                if (this != null) {
                    if (obj != null) {
                        return _convFactorIdx == obj._convFactorIdx ? _beforeFactor == obj._beforeFactor ? _afterFactor == obj._afterFactor ? _calId == obj._calId : false : false : false;
                    }

                    return false;
                }

                return obj != null ? false : true;
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                ConversionFactorInfo @this = this;
                ConversionFactorInfo conversionFactorInfo = obj as ConversionFactorInfo;

                return conversionFactorInfo != null && @this.Equals(conversionFactorInfo, comp);
            }

            /// <summary>
            /// Plain overload: follows the same field order, but two NaN factors count as equal
            /// here, so a NaN value still matches itself.
            /// </summary>
            public bool Equals(ConversionFactorInfo obj) {
                if (this != null) {
                    if (obj != null) {
                        if (_convFactorIdx != obj._convFactorIdx) {
                            return false;
                        }
                        var sameBefore = _beforeFactor == obj._beforeFactor || (double.IsNaN(_beforeFactor) && double.IsNaN(obj._beforeFactor));
                        if (!sameBefore) {
                            return false;
                        }
                        var sameAfter = _afterFactor == obj._afterFactor || (double.IsNaN(_afterFactor) && double.IsNaN(obj._afterFactor));
                        if (!sameAfter) {
                            return false;
                        }
                        return _calId == obj._calId;
                    }

                    return false;
                }

                return obj != null ? false : true;
            }

            public sealed override bool Equals(object obj) {
                ConversionFactorInfo conversionFactorInfo = obj as ConversionFactorInfo;

                return conversionFactorInfo != null ? Equals(conversionFactorInfo) : false;
            }
        }

        /// <summary>
        /// The three kinds of calendar difference a CalendarEdited row can carry: a weekday's
        /// standard shifts (tag 0), an exception date (tag 1) or a conversion factor (tag 2). The
        /// tag is computed from the runtime subclass. Inside this class the nested name Exception
        /// means the exception-date case, not System.Exception.
        /// </summary>
        [Serializable]
        public abstract class CalendarEditType {
            internal CalendarEditType() {
            }

            /// <summary>
            /// Each factory call makes a new case object. No equality is overridden, so two edits
            /// with the same payload are distinct objects.
            /// </summary>
            public static CalendarEditType NewShiftsNotEqual(ShiftsNotEqualInfo item) {
                return new CalendarEditType.ShiftsNotEqual(item);
            }

            public bool IsShiftsNotEqual {
                get {
                    return this is CalendarEditType.ShiftsNotEqual;
                }
            }

            public static CalendarEditType NewException(CalendarExceptionInfo item) {
                return new CalendarEditType.Exception(item);
            }

            public bool IsException {
                get {
                    return this is CalendarEditType.Exception;
                }
            }

            public static CalendarEditType NewConversionFactors(ConversionFactorInfo item) {
                return new CalendarEditType.ConversionFactors(item);
            }

            public bool IsConversionFactors {
                get {
                    return this is CalendarEditType.ConversionFactors;
                }
            }

            public int Tag {
                get {
                    int tmpResult = this is CalendarEditType.ConversionFactors ? 2 : (this is CalendarEditType.Exception ? 1 : 0);
                    return tmpResult;
                }
            }

            [Serializable]
            public class ShiftsNotEqual : CalendarEditType {
                internal readonly ShiftsNotEqualInfo item;

                internal ShiftsNotEqual(ShiftsNotEqualInfo item) : base() {
                    this.item = item;
                }

                public ShiftsNotEqualInfo Item {
                    get {
                        return item;
                    }
                }
            }

            [Serializable]
            public class Exception : CalendarEditType {
                internal readonly CalendarExceptionInfo item;

                internal Exception(CalendarExceptionInfo item) : base() {
                    this.item = item;
                }

                public CalendarExceptionInfo Item {
                    get {
                        return item;
                    }
                }
            }

            [Serializable]
            public class ConversionFactors : CalendarEditType {
                internal readonly ConversionFactorInfo item;

                internal ConversionFactors(ConversionFactorInfo item) : base() {
                    this.item = item;
                }

                public ConversionFactorInfo Item {
                    get {
                        return item;
                    }
                }
            }
        }

        [Serializable]
        public sealed class CalendarEditedInput {
            internal CalendarEditType _calEdit;

            public CalendarEditType calEdit {
                get {
                    return _calEdit;
                }
            }

            /// <summary>
            /// Wraps one CalendarEditType as the payload of a CalendarEdited row; the edit is
            /// stored as passed.
            /// </summary>
            public CalendarEditedInput(CalendarEditType calEdit) {
                _calEdit = calEdit;
            }
        }

        /// <summary>
        /// One row of a revision table. The tag is fixed by each subclass constructor: 0 for an
        /// activity/relation add or remove, 1 for a calendar edit, 2 for a calendar reassignment
        /// holding an activity id, and 3 for an annotated event of another kind. The Is properties
        /// test the tag, so they stay correct only while the constructors pass these numbers. No
        /// equality is overridden, so rows compare by reference.
        /// </summary>
        [Serializable]
        public abstract class RevisionTableRow {
            internal readonly int _tag;

            internal RevisionTableRow(int _tag) {
                this._tag = _tag;
            }

            public static RevisionTableRow NewAddRemoveType(AddRemoveInput item) {
                return new RevisionTableRow.AddRemoveType(item);
            }

            public bool IsAddRemoveType {
                get {
                    return Tag == 0;
                }
            }

            public static RevisionTableRow NewCalendarEdited(CalendarEditedInput item) {
                return new RevisionTableRow.CalendarEdited(item);
            }

            public bool IsCalendarEdited {
                get {
                    return Tag == 1;
                }
            }

            /// <summary>
            /// The payload is the reassigned activity's id, the same index used into the
            /// activity-to-calendar map.
            /// </summary>
            public static RevisionTableRow NewCalendarReassigned(int item) {
                return new RevisionTableRow.CalendarReassigned(item);
            }

            public bool IsCalendarReassigned {
                get {
                    return Tag == 2;
                }
            }

            public static RevisionTableRow NewAnnotatedSyntheticEvent(Da.AnnotatedSyntheticEvent item) {
                return new RevisionTableRow.AnnotatedSyntheticEvent(item);
            }

            public bool IsAnnotatedSyntheticEvent {
                get {
                    return Tag == 3;
                }
            }

            public int Tag {
                get {
                    return _tag;
                }
            }

            [Serializable]
            public class AddRemoveType : RevisionTableRow {
                internal readonly AddRemoveInput item;

                internal AddRemoveType(AddRemoveInput item) : base(0) {
                    this.item = item;
                }

                public AddRemoveInput Item {
                    get {
                        return item;
                    }
                }
            }

            [Serializable]
            public class CalendarEdited : RevisionTableRow {
                internal readonly CalendarEditedInput item;

                internal CalendarEdited(CalendarEditedInput item) : base(1) {
                    this.item = item;
                }

                public CalendarEditedInput Item {
                    get {
                        return item;
                    }
                }
            }

            [Serializable]
            public class CalendarReassigned : RevisionTableRow {
                internal readonly int item;

                internal CalendarReassigned(int item) : base(2) {
                    this.item = item;
                }

                public int Item {
                    get {
                        return item;
                    }
                }
            }

            /// <summary>
            /// This case's name hides Da.AnnotatedSyntheticEvent inside RevisionTableRow, which is
            /// why the payload type is written fully qualified.
            /// </summary>
            [Serializable]
            public class AnnotatedSyntheticEvent : RevisionTableRow {
                internal readonly Da.AnnotatedSyntheticEvent item;

                internal AnnotatedSyntheticEvent(Da.AnnotatedSyntheticEvent item) : base(3) {
                    this.item = item;
                }

                public Da.AnnotatedSyntheticEvent Item {
                    get {
                        return item;
                    }
                }
            }
        }

        /// <summary>
        /// Result for one period: the raw count of annotated revision events and the tables keyed
        /// by RevisionTable. The dictionary reference is stored as passed, so later changes to it
        /// through any holder show up here.
        /// </summary>
        [Serializable]
        public sealed class PeriodRevisionInfo : IEquatable<PeriodRevisionInfo>, IStructuralEquatable {
            internal int _numNominalRevisions;
            internal Dictionary<RevisionTable, List<RevisionTableRow>> _tables;

            public int numNominalRevisions {
                get {
                    return _numNominalRevisions;
                }
            }

            public Dictionary<RevisionTable, List<RevisionTableRow>> tables {
                get {
                    return _tables;
                }
            }

            public PeriodRevisionInfo(int numNominalRevisions, Dictionary<RevisionTable, List<RevisionTableRow>> tables) {
                _numNominalRevisions = numNominalRevisions;
                _tables = tables;
            }

            /// <summary>
            /// Mixes the generic hash of the tables dictionary with the count. How the dictionary
            /// itself hashes is left to the F# generic hashing.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    int tmpHash = 0;

                    var num2 = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _tables) + ((tmpHash << 6) + (tmpHash >> 2));

                    return -1640531527 + _numNominalRevisions + ((num2 << 6) + (num2 >> 2));
                }

                return 0;
            }

            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equal only when the counts match and the table dictionaries are equal under the F#
            /// generic equality with comp. The count is checked first, so that cheaper test can end
            /// the comparison early.
            /// </summary>
            public bool Equals(PeriodRevisionInfo obj, IEqualityComparer comp) {
                if (this != null) {
                    if (obj != null) {
                        return _numNominalRevisions == obj._numNominalRevisions ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _tables, obj._tables) : false;
                    }

                    return false;
                }

                return obj != null ? false : true;
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                PeriodRevisionInfo periodRevisionInfo = obj as PeriodRevisionInfo;

                return periodRevisionInfo != null && Equals(periodRevisionInfo, comp);
            }

            public bool Equals(PeriodRevisionInfo obj) {
                if (this != null) {
                    if (obj != null) {
                        return _numNominalRevisions == obj._numNominalRevisions ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_tables, obj._tables) : false;
                    }

                    return false;
                }

                return obj != null ? false : true;
            }

            public sealed override bool Equals(object obj) {
                PeriodRevisionInfo periodRevisionInfo = obj as PeriodRevisionInfo;

                return periodRevisionInfo != null ? Equals(periodRevisionInfo) : false;
            }
        }
    }
}
