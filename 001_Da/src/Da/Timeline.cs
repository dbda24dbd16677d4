/*
 * Maps each synthetic event kind to its own group of fields in a RevisionSortKeys record, and
 * compares two schedule revisions by the float values their annotated events carry. getKeyArray
 * copies the group for one kind's tag into a new list of key/direction pairs. setKeyArray builds a
 * new record with that group replaced from such a list, copying every other field, so a caller can
 * read a group, reorder or edit the list, and write it back without touching other kinds' keys.
 * The two methods must stay aligned field for field and in the same order, because setKeyArray
 * reads the list by position. compareBeforeFloat and compareAfterFloat return CompareTo's sign,
 * and give a nonzero result only when both revisions hold the same annotated event variant.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Da.Shared;

namespace Da
{
    public static partial class TimelineModule
    {
        /// <summary>
        /// Returns the fields of sortKeys that belong to the kind's tag, in field order, so index 0
        /// is always the first numbered field of that group. Tags 0 and 1 share the three network
        /// fields. Tag 2 yields one entry, tags 8 and 14 yield three, and the remaining tags from 3
        /// to 13 yield two each. Any tag outside 0 to 14 yields an empty list. Adding, removing or
        /// replacing entries in the returned list does not change sortKeys itself; the changes only
        /// take effect when the list is passed to setKeyArray.
        /// </summary>
        internal static List<(RevisionKey, RevisionKeyDirection)> getKeyArray(
            SyntheticEventKind kind,
            RevisionSortKeys sortKeys)
        {
            // A new list on each call. Its count, from 0 to 3, is exactly how many entries
            // setKeyArray will index for the same tag, so a list taken from here can be passed
            // back there without running short.
            var keyArray = new List<(RevisionKey, RevisionKeyDirection)>();

            // Switches on the F# union's numeric Tag rather than on type tests. Tag is the
            // zero-based position of the case in the union declaration, so these numbers must
            // track that declaration's order for each branch to pick the intended fields.
            switch (kind.Tag)
            {
                // Tags 0 and 1 fall through to one branch and read the same three network fields.
                // The same sharing holds in setKeyArray, so reordering the list obtained for one
                // of these kinds reorders the keys used by the other as well.
                case 0: // StructureChanged
                case 1: // StructureInverted
                    keyArray.Add(sortKeys.networkRevised1);
                    keyArray.Add(sortKeys.networkRevised2);
                    keyArray.Add(sortKeys.networkRevised3);
                    break;
                // This kind owns a single field, so the list has one entry, and setKeyArray reads
                // only keyArray[0] when writing it back.
                case 2: // CalendarEdited
                    keyArray.Add(sortKeys.calendarDefinitionRevised1);
                    break;
                // Two calendar assignment fields, in numbered order, so index 0 maps back to
                // calendarAssignmentRevised1 and index 1 to calendarAssignmentRevised2.
                case 3: // CalendarReassigned
                    keyArray.Add(sortKeys.calendarAssignmentRevised1);
                    keyArray.Add(sortKeys.calendarAssignmentRevised2);
                    break;
                case 4: // ActivityTypeChanged
                    keyArray.Add(sortKeys.activityTypeRevised1);
                    keyArray.Add(sortKeys.activityTypeRevised2);
                    break;
                case 5: // ConstraintChanged
                    keyArray.Add(sortKeys.constraintRevised1);
                    keyArray.Add(sortKeys.constraintRevised2);
                    break;
                case 6: // ActualStartImproperlyChanged
                    keyArray.Add(sortKeys.actualStartRevised1);
                    keyArray.Add(sortKeys.actualStartRevised2);
                    break;
                case 7: // ActualFinishImproperlyChanged
                    keyArray.Add(sortKeys.actualFinishRevised1);
                    keyArray.Add(sortKeys.actualFinishRevised2);
                    break;
                // One of the three kinds with a three-field group. Together with tags 0, 1 and 14
                // these are the only tags whose lists reach index 2.
                case 8: // ForecastDurationChanged
                    keyArray.Add(sortKeys.remainingDurationRevised1);
                    keyArray.Add(sortKeys.remainingDurationRevised2);
                    keyArray.Add(sortKeys.remainingDurationRevised3);
                    break;
                case 9: // SuspendResumeChanged
                    keyArray.Add(sortKeys.suspendResumeRevised1);
                    keyArray.Add(sortKeys.suspendResumeRevised2);
                    break;
                // Tags 12 and 13 are listed before 10 and 11. Case order in a C# switch does not
                // change which branch a tag reaches, so only the tag values matter here and in
                // setKeyArray.
                case 12: // ActivityExternalEarlyStartChanged
                    keyArray.Add(sortKeys.externalEarlyStartRevised1);
                    keyArray.Add(sortKeys.externalEarlyStartRevised2);
                    break;
                case 13: // ActivityExternalPredecessorModified
                    keyArray.Add(sortKeys.externalPredModified1);
                    keyArray.Add(sortKeys.externalPredModified2);
                    break;
                case 10: // ActivityWbsNodeChanged
                    keyArray.Add(sortKeys.wbsAssignmentRevised1);
                    keyArray.Add(sortKeys.wbsAssignmentRevised2);
                    break;
                case 11: // ActivityNameChanged
                    keyArray.Add(sortKeys.activityRenamed1);
                    keyArray.Add(sortKeys.activityRenamed2);
                    break;
                // Three lag fields. setKeyArray writes them back from keyArray[0] to keyArray[2]
                // into the last three constructor positions, 28 to 30.
                case 14: // LagChanged
                    keyArray.Add(sortKeys.lagRevised1);
                    keyArray.Add(sortKeys.lagRevised2);
                    keyArray.Add(sortKeys.lagRevised3);
                    break;
                // Any tag not listed returns the empty list. setKeyArray's default branch leaves
                // sortKeys unchanged for such a tag, so a read, edit and write cycle on it does
                // nothing and never indexes the empty list.
                default:
                    break;
            }

            return keyArray;
        }

        /// <summary>
        /// Returns a new RevisionSortKeys in which only the group for the kind's tag comes from
        /// keyArray, taken by position, and the other fields are copied from sortKeys. keyArray
        /// must hold at least as many entries as getKeyArray returns for the same tag: three for
        /// tags 0, 1, 8 and 14, one for tag 2, and two for the rest. A shorter list makes the List
        /// indexer throw ArgumentOutOfRangeException. Extra entries are ignored. For an unlisted
        /// tag, keyArray is not read at all and sortKeys comes back as passed.
        /// </summary>
        internal static RevisionSortKeys setKeyArray(
            SyntheticEventKind kind,
            List<(RevisionKey, RevisionKeyDirection)> keyArray,
            RevisionSortKeys sortKeys)
        {
            // Each branch passes all 30 constructor arguments by position. Every field also
            // appears in getKeyArray's lists, so all 30 have the same tuple type. Swapping two
            // arguments therefore still compiles and silently moves a key into another field.
            // Edits must keep the order of network (1 to 3), calendar definition (4), calendar
            // assignment (5 to 6), type (7 to 8), constraint (9 to 10), actual start (11 to 12),
            // actual finish (13 to 14), remaining duration (15 to 17), suspend/resume (18 to 19),
            // external early start (20 to 21), external predecessor (22 to 23), WBS (24 to 25),
            // rename (26 to 27) and lag (28 to 30).
            switch (kind.Tag)
            {
                // Tags 0 and 1 write the same three network positions from keyArray[0] to
                // keyArray[2]. Calling this with either tag and the same list gives identical
                // records.
                case 0: // StructureChanged
                case 1: // StructureInverted
                    return new RevisionSortKeys(
                        keyArray[0], keyArray[1], keyArray[2], //unchanged activity
                        sortKeys.calendarDefinitionRevised1,
                        sortKeys.calendarAssignmentRevised1, sortKeys.calendarAssignmentRevised2,
                        sortKeys.activityTypeRevised1, sortKeys.activityTypeRevised2,
                        sortKeys.constraintRevised1, sortKeys.constraintRevised2,
                        sortKeys.actualStartRevised1, sortKeys.actualStartRevised2,
                        sortKeys.actualFinishRevised1, sortKeys.actualFinishRevised2,
                        sortKeys.remainingDurationRevised1, sortKeys.remainingDurationRevised2, sortKeys.remainingDurationRevised3,
                        sortKeys.suspendResumeRevised1, sortKeys.suspendResumeRevised2,
                        sortKeys.externalEarlyStartRevised1, sortKeys.externalEarlyStartRevised2,
                        sortKeys.externalPredModified1, sortKeys.externalPredModified2,
                        sortKeys.wbsAssignmentRevised1, sortKeys.wbsAssignmentRevised2,
                        sortKeys.activityRenamed1, sortKeys.activityRenamed2,
                        sortKeys.lagRevised1, sortKeys.lagRevised2, sortKeys.lagRevised3);
                // Only position 4 comes from the list, so keyArray[1] and beyond are never read
                // and the one-entry list from getKeyArray is enough. An empty list would throw on
                // keyArray[0].
                case 2: // CalendarEdited
                    return new RevisionSortKeys(
                        sortKeys.networkRevised1, sortKeys.networkRevised2, sortKeys.networkRevised3,
                        keyArray[0], //additions
                        sortKeys.calendarAssignmentRevised1, sortKeys.calendarAssignmentRevised2,
                        sortKeys.activityTypeRevised1, sortKeys.activityTypeRevised2,
                        sortKeys.constraintRevised1, sortKeys.constraintRevised2,
                        sortKeys.actualStartRevised1, sortKeys.actualStartRevised2,
                        sortKeys.actualFinishRevised1, sortKeys.actualFinishRevised2,
                        sortKeys.remainingDurationRevised1, sortKeys.remainingDurationRevised2, sortKeys.remainingDurationRevised3,
                        sortKeys.suspendResumeRevised1, sortKeys.suspendResumeRevised2,
                        sortKeys.externalEarlyStartRevised1, sortKeys.externalEarlyStartRevised2,
                        sortKeys.externalPredModified1, sortKeys.externalPredModified2,
                        sortKeys.wbsAssignmentRevised1, sortKeys.wbsAssignmentRevised2,
                        sortKeys.activityRenamed1, sortKeys.activityRenamed2,
                        sortKeys.lagRevised1, sortKeys.lagRevised2, sortKeys.lagRevised3);
                // keyArray[0] and keyArray[1] fill positions 5 and 6. All 28 other fields are
                // copied unchanged from sortKeys.
                case 3: // CalendarReassigned
                    return new RevisionSortKeys(
                        sortKeys.networkRevised1, sortKeys.networkRevised2, sortKeys.networkRevised3,
                        sortKeys.calendarDefinitionRevised1, //deletions inline
                        keyArray[0], keyArray[1],
                        sortKeys.activityTypeRevised1, sortKeys.activityTypeRevised2,
                        sortKeys.constraintRevised1, sortKeys.constraintRevised2,
                        sortKeys.actualStartRevised1, sortKeys.actualStartRevised2,
                        sortKeys.actualFinishRevised1, sortKeys.actualFinishRevised2,
                        sortKeys.remainingDurationRevised1, sortKeys.remainingDurationRevised2, sortKeys.remainingDurationRevised3,
                        sortKeys.suspendResumeRevised1, sortKeys.suspendResumeRevised2,
                        sortKeys.externalEarlyStartRevised1, sortKeys.externalEarlyStartRevised2,
                        sortKeys.externalPredModified1, sortKeys.externalPredModified2,
                        sortKeys.wbsAssignmentRevised1, sortKeys.wbsAssignmentRevised2,
                        sortKeys.activityRenamed1, sortKeys.activityRenamed2,
                        sortKeys.lagRevised1, sortKeys.lagRevised2, sortKeys.lagRevised3);
                // Positions 7 and 8 come from the list. For example, if a caller takes
                // [typeRevised1, typeRevised2] from getKeyArray with tag 4, swaps the two entries
                // and passes the list back, the result has the two activity type fields exchanged
                // and nothing else changed.
                case 4: // ActivityTypeChanged
                    return new RevisionSortKeys(
                        sortKeys.networkRevised1, sortKeys.networkRevised2, sortKeys.networkRevised3,
                        sortKeys.calendarDefinitionRevised1,
                        sortKeys.calendarAssignmentRevised1, sortKeys.calendarAssignmentRevised2,
                        keyArray[0], keyArray[1],
                        sortKeys.constraintRevised1, sortKeys.constraintRevised2,
                        sortKeys.actualStartRevised1, sortKeys.actualStartRevised2,
                        sortKeys.actualFinishRevised1, sortKeys.actualFinishRevised2,
                        sortKeys.remainingDurationRevised1, sortKeys.remainingDurationRevised2, sortKeys.remainingDurationRevised3,
                        sortKeys.suspendResumeRevised1, sortKeys.suspendResumeRevised2,
                        sortKeys.externalEarlyStartRevised1, sortKeys.externalEarlyStartRevised2,
                        sortKeys.externalPredModified1, sortKeys.externalPredModified2,
                        sortKeys.wbsAssignmentRevised1, sortKeys.wbsAssignmentRevised2,
                        sortKeys.activityRenamed1, sortKeys.activityRenamed2,
                        sortKeys.lagRevised1, sortKeys.lagRevised2, sortKeys.lagRevised3);
                // Positions 9 and 10, the two constraint fields, come from keyArray. Everything
                // before and after them is copied from sortKeys.
                case 5: // ConstraintChanged
                    return new RevisionSortKeys(
                        sortKeys.networkRevised1, sortKeys.networkRevised2, sortKeys.networkRevised3,
                        sortKeys.calendarDefinitionRevised1,
                        sortKeys.calendarAssignmentRevised1, sortKeys.calendarAssignmentRevised2,
                        sortKeys.activityTypeRevised1, sortKeys.activityTypeRevised2,
                        keyArray[0], keyArray[1],
                        sortKeys.actualStartRevised1, sortKeys.actualStartRevised2,
                        sortKeys.actualFinishRevised1, sortKeys.actualFinishRevised2,
                        sortKeys.remainingDurationRevised1, sortKeys.remainingDurationRevised2, sortKeys.remainingDurationRevised3,
                        sortKeys.suspendResumeRevised1, sortKeys.suspendResumeRevised2,
                        sortKeys.externalEarlyStartRevised1, sortKeys.externalEarlyStartRevised2,
                        sortKeys.externalPredModified1, sortKeys.externalPredModified2,
                        sortKeys.wbsAssignmentRevised1, sortKeys.wbsAssignmentRevised2,
                        sortKeys.activityRenamed1, sortKeys.activityRenamed2,
                        sortKeys.lagRevised1, sortKeys.lagRevised2, sortKeys.lagRevised3);
                // Positions 11 and 12 take the list entries. This branch and tag 7's branch differ
                // only in which adjacent pair of positions is replaced.
                case 6: // ActualStartImproperlyChanged
                    return new RevisionSortKeys(
                        sortKeys.networkRevised1, sortKeys.networkRevised2, sortKeys.networkRevised3,
                        sortKeys.calendarDefinitionRevised1,
                        sortKeys.calendarAssignmentRevised1, sortKeys.calendarAssignmentRevised2,
                        sortKeys.activityTypeRevised1, sortKeys.activityTypeRevised2,
                        sortKeys.constraintRevised1, sortKeys.constraintRevised2,
                        keyArray[0], keyArray[1],
                        sortKeys.actualFinishRevised1, sortKeys.actualFinishRevised2,
                        sortKeys.remainingDurationRevised1, sortKeys.remainingDurationRevised2, sortKeys.remainingDurationRevised3,
                        sortKeys.suspendResumeRevised1, sortKeys.suspendResumeRevised2,
                        sortKeys.externalEarlyStartRevised1, sortKeys.externalEarlyStartRevised2,
                        sortKeys.externalPredModified1, sortKeys.externalPredModified2,
                        sortKeys.wbsAssignmentRevised1, sortKeys.wbsAssignmentRevised2,
                        sortKeys.activityRenamed1, sortKeys.activityRenamed2,
                        sortKeys.lagRevised1, sortKeys.lagRevised2, sortKeys.lagRevised3);
                // Positions 13 and 14, the actual finish pair, come from keyArray[0] and
                // keyArray[1].
                case 7: // ActualFinishImproperlyChanged
                    return new RevisionSortKeys(
                        sortKeys.networkRevised1, sortKeys.networkRevised2, sortKeys.networkRevised3,
                        sortKeys.calendarDefinitionRevised1,
                        sortKeys.calendarAssignmentRevised1, sortKeys.calendarAssignmentRevised2,
                        sortKeys.activityTypeRevised1, sortKeys.activityTypeRevised2,
                        sortKeys.constraintRevised1, sortKeys.constraintRevised2,
                        sortKeys.actualStartRevised1, sortKeys.actualStartRevised2,
                        keyArray[0], keyArray[1],
                        sortKeys.remainingDurationRevised1, sortKeys.remainingDurationRevised2, sortKeys.remainingDurationRevised3,
                        sortKeys.suspendResumeRevised1, sortKeys.suspendResumeRevised2,
                        sortKeys.externalEarlyStartRevised1, sortKeys.externalEarlyStartRevised2,
                        sortKeys.externalPredModified1, sortKeys.externalPredModified2,
                        sortKeys.wbsAssignmentRevised1, sortKeys.wbsAssignmentRevised2,
                        sortKeys.activityRenamed1, sortKeys.activityRenamed2,
                        sortKeys.lagRevised1, sortKeys.lagRevised2, sortKeys.lagRevised3);
                // One of the three-entry cases: keyArray[0] to keyArray[2] become
                // remainingDurationRevised1 to remainingDurationRevised3 at positions 15 to 17.
                // With a list [a, b, c], those three fields become a, b and c, and the other 27
                // arguments come from sortKeys. A two-entry list throws on keyArray[2].
                case 8: // ForecastDurationChanged
                    return new RevisionSortKeys(
                        sortKeys.networkRevised1, sortKeys.networkRevised2, sortKeys.networkRevised3,
                        sortKeys.calendarDefinitionRevised1,
                        sortKeys.calendarAssignmentRevised1, sortKeys.calendarAssignmentRevised2,
                        sortKeys.activityTypeRevised1, sortKeys.activityTypeRevised2,
                        sortKeys.constraintRevised1, sortKeys.constraintRevised2,
                        sortKeys.actualStartRevised1, sortKeys.actualStartRevised2,
                        sortKeys.actualFinishRevised1, sortKeys.actualFinishRevised2,
                        keyArray[0], keyArray[1], keyArray[2],
                        sortKeys.suspendResumeRevised1, sortKeys.suspendResumeRevised2,
                        sortKeys.externalEarlyStartRevised1, sortKeys.externalEarlyStartRevised2,
                        sortKeys.externalPredModified1, sortKeys.externalPredModified2,
                        sortKeys.wbsAssignmentRevised1, sortKeys.wbsAssignmentRevised2,
                        sortKeys.activityRenamed1, sortKeys.activityRenamed2,
                        sortKeys.lagRevised1, sortKeys.lagRevised2, sortKeys.lagRevised3);
                // Positions 18 and 19, the suspend/resume pair, come from the list.
                case 9: // SuspendResumeChanged
                    return new RevisionSortKeys(
                        sortKeys.networkRevised1, sortKeys.networkRevised2, sortKeys.networkRevised3,
                        sortKeys.calendarDefinitionRevised1,
                        sortKeys.calendarAssignmentRevised1, sortKeys.calendarAssignmentRevised2,
                        sortKeys.activityTypeRevised1, sortKeys.activityTypeRevised2,
                        sortKeys.constraintRevised1, sortKeys.constraintRevised2,
                        sortKeys.actualStartRevised1, sortKeys.actualStartRevised2,
                        sortKeys.actualFinishRevised1, sortKeys.actualFinishRevised2,
                        sortKeys.remainingDurationRevised1, sortKeys.remainingDurationRevised2, sortKeys.remainingDurationRevised3,
                        keyArray[0], keyArray[1],
                        sortKeys.externalEarlyStartRevised1, sortKeys.externalEarlyStartRevised2,
                        sortKeys.externalPredModified1, sortKeys.externalPredModified2,
                        sortKeys.wbsAssignmentRevised1, sortKeys.wbsAssignmentRevised2,
                        sortKeys.activityRenamed1, sortKeys.activityRenamed2,
                        sortKeys.lagRevised1, sortKeys.lagRevised2, sortKeys.lagRevised3);
                // Positions 20 and 21 take the list entries. The record layout places this group
                // before the external predecessor group, even though the switch lists tag 12
                // before tags 10 and 11.
                case 12: // ActivityExternalEarlyStartChanged
                    return new RevisionSortKeys(
                        sortKeys.networkRevised1, sortKeys.networkRevised2, sortKeys.networkRevised3,
                        sortKeys.calendarDefinitionRevised1,
                        sortKeys.calendarAssignmentRevised1, sortKeys.calendarAssignmentRevised2,
                        sortKeys.activityTypeRevised1, sortKeys.activityTypeRevised2,
                        sortKeys.constraintRevised1, sortKeys.constraintRevised2,
                        sortKeys.actualStartRevised1, sortKeys.actualStartRevised2,
                        sortKeys.actualFinishRevised1, sortKeys.actualFinishRevised2,
                        sortKeys.remainingDurationRevised1, sortKeys.remainingDurationRevised2, sortKeys.remainingDurationRevised3,
                        sortKeys.suspendResumeRevised1, sortKeys.suspendResumeRevised2,
                        keyArray[0], keyArray[1],
                        sortKeys.externalPredModified1, sortKeys.externalPredModified2,
                        sortKeys.wbsAssignmentRevised1, sortKeys.wbsAssignmentRevised2,
                        sortKeys.activityRenamed1, sortKeys.activityRenamed2,
                        sortKeys.lagRevised1, sortKeys.lagRevised2, sortKeys.lagRevised3);
                // Positions 22 and 23, the external predecessor pair, come from keyArray.
                case 13: // ActivityExternalPredecessorModified
                    return new RevisionSortKeys(
                        sortKeys.networkRevised1, sortKeys.networkRevised2, sortKeys.networkRevised3,
                        sortKeys.calendarDefinitionRevised1,
                        sortKeys.calendarAssignmentRevised1, sortKeys.calendarAssignmentRevised2,
                        sortKeys.activityTypeRevised1, sortKeys.activityTypeRevised2,
                        sortKeys.constraintRevised1, sortKeys.constraintRevised2,
                        sortKeys.actualStartRevised1, sortKeys.actualStartRevised2,
                        sortKeys.actualFinishRevised1, sortKeys.actualFinishRevised2,
                        sortKeys.remainingDurationRevised1, sortKeys.remainingDurationRevised2, sortKeys.remainingDurationRevised3,
                        sortKeys.suspendResumeRevised1, sortKeys.suspendResumeRevised2,
                        sortKeys.externalEarlyStartRevised1, sortKeys.externalEarlyStartRevised2,
                        keyArray[0], keyArray[1],
                        sortKeys.wbsAssignmentRevised1, sortKeys.wbsAssignmentRevised2,
                        sortKeys.activityRenamed1, sortKeys.activityRenamed2,
                        sortKeys.lagRevised1, sortKeys.lagRevised2, sortKeys.lagRevised3);
                // Tag 10 writes positions 24 and 25, the WBS assignment pair. The tag number and
                // the record position do not follow the same order, so branches must be matched by
                // field name, not by where they sit in the switch.
                case 10: // ActivityWbsNodeChanged
                    return new RevisionSortKeys(
                        sortKeys.networkRevised1, sortKeys.networkRevised2, sortKeys.networkRevised3,
                        sortKeys.calendarDefinitionRevised1,
                        sortKeys.calendarAssignmentRevised1, sortKeys.calendarAssignmentRevised2,
                        sortKeys.activityTypeRevised1, sortKeys.activityTypeRevised2,
                        sortKeys.constraintRevised1, sortKeys.constraintRevised2,
                        sortKeys.actualStartRevised1, sortKeys.actualStartRevised2,
                        sortKeys.actualFinishRevised1, sortKeys.actualFinishRevised2,
                        sortKeys.remainingDurationRevised1, sortKeys.remainingDurationRevised2, sortKeys.remainingDurationRevised3,
                        sortKeys.suspendResumeRevised1, sortKeys.suspendResumeRevised2,
                        sortKeys.externalEarlyStartRevised1, sortKeys.externalEarlyStartRevised2,
                        sortKeys.externalPredModified1, sortKeys.externalPredModified2,
                        keyArray[0], keyArray[1],
                        sortKeys.activityRenamed1, sortKeys.activityRenamed2,
                        sortKeys.lagRevised1, sortKeys.lagRevised2, sortKeys.lagRevised3);
                // Positions 26 and 27, the rename pair, come from the list. The lag group after it
                // is still copied from sortKeys.
                case 11: // ActivityNameChanged
                    return new RevisionSortKeys(
                        sortKeys.networkRevised1, sortKeys.networkRevised2, sortKeys.networkRevised3,
                        sortKeys.calendarDefinitionRevised1,
                        sortKeys.calendarAssignmentRevised1, sortKeys.calendarAssignmentRevised2,
                        sortKeys.activityTypeRevised1, sortKeys.activityTypeRevised2,
                        sortKeys.constraintRevised1, sortKeys.constraintRevised2,
                        sortKeys.actualStartRevised1, sortKeys.actualStartRevised2,
                        sortKeys.actualFinishRevised1, sortKeys.actualFinishRevised2,
                        sortKeys.remainingDurationRevised1, sortKeys.remainingDurationRevised2, sortKeys.remainingDurationRevised3,
                        sortKeys.suspendResumeRevised1, sortKeys.suspendResumeRevised2,
                        sortKeys.externalEarlyStartRevised1, sortKeys.externalEarlyStartRevised2,
                        sortKeys.externalPredModified1, sortKeys.externalPredModified2,
                        sortKeys.wbsAssignmentRevised1, sortKeys.wbsAssignmentRevised2,
                        keyArray[0], keyArray[1],
                        sortKeys.lagRevised1, sortKeys.lagRevised2, sortKeys.lagRevised3);
                // The last three arguments, positions 28 to 30, come from keyArray[0] to
                // keyArray[2]. A list shorter than three throws here.
                case 14: // LagChanged
                    return new RevisionSortKeys(
                        sortKeys.networkRevised1, sortKeys.networkRevised2, sortKeys.networkRevised3,
                        sortKeys.calendarDefinitionRevised1,
                        sortKeys.calendarAssignmentRevised1, sortKeys.calendarAssignmentRevised2,
                        sortKeys.activityTypeRevised1, sortKeys.activityTypeRevised2,
                        sortKeys.constraintRevised1, sortKeys.constraintRevised2,
                        sortKeys.actualStartRevised1, sortKeys.actualStartRevised2,
                        sortKeys.actualFinishRevised1, sortKeys.actualFinishRevised2,
                        sortKeys.remainingDurationRevised1, sortKeys.remainingDurationRevised2, sortKeys.remainingDurationRevised3,
                        sortKeys.suspendResumeRevised1, sortKeys.suspendResumeRevised2,
                        sortKeys.externalEarlyStartRevised1, sortKeys.externalEarlyStartRevised2,
                        sortKeys.externalPredModified1, sortKeys.externalPredModified2,
                        sortKeys.wbsAssignmentRevised1, sortKeys.wbsAssignmentRevised2,
                        sortKeys.activityRenamed1, sortKeys.activityRenamed2,
                        keyArray[0], keyArray[1], keyArray[2]);
                // Tags with no branch return the same sortKeys value that was passed in, not a
                // rebuilt record, and keyArray is ignored, so even a null or empty list is
                // harmless on this path.
                default:
                    return sortKeys;
            }
        }

        /// <summary>
        /// Orders two revisions by the beforeFloat of their annotated events and returns
        /// CompareTo's sign: negative when revisionProps1's value is smaller, positive when it is
        /// larger, zero when equal. A nonzero result needs both revisions to be the same variant. A
        /// mismatched pair, or a variant with no branch below, returns 0 and so ties on this key.
        /// For example, two lag changes with beforeFloat 3 and 5 give a negative result, while a
        /// lag change against a name change gives 0 whatever their floats are.
        /// </summary>
        internal static int compareBeforeFloat(
            ScheduleRevisionProps revisionProps1,
            ScheduleRevisionProps revisionProps2,
            Unit unitVar)
        {
            // revisionProps1 selects the branch by its runtime union case, and revisionProps2 must
            // then pass an `is` test for the same case. A null revision in revisionProps1 matches
            // no type pattern and reaches the default branch. A null in revisionProps2 fails the
            // `is` test. Both yield 0.
            switch (revisionProps1.revision)
            {
                // Each variant carries its own item, so beforeFloat is read only after both sides
                // are matched to the same case. That is why every branch repeats the same
                // test-then-compare shape instead of sharing one line.
                case AnnotatedSyntheticEvent.AnnotatedStructureChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedStructureChanged newEvent1
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent1.item.beforeFloat)
                        : 0;
                // Both calendar reassignments are compared on beforeFloat. A calendar reassignment
                // paired with any other variant ties at 0.
                case AnnotatedSyntheticEvent.AnnotatedCalendarReassigned oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedCalendarReassigned newEvent2
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent2.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged newEvent3
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent3.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedConstraintChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedConstraintChanged newEvent4
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent4.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged newEvent5
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent5.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged newEvent6
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent6.item.beforeFloat)
                        : 0;
                // The result is antisymmetric within a variant: swapping the two arguments flips
                // the sign of CompareTo's result. Across variants the result is 0 in both orders.
                case AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged newEvent7
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent7.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged newEvent8
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent8.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged newEvent9
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent9.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActivityNameChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedActivityNameChanged newEvent10
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent10.item.beforeFloat)
                        : 0;
                // Last listed variant. Variants absent from this switch never reach a CompareTo
                // call.
                case AnnotatedSyntheticEvent.AnnotatedLagChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedLagChanged newEvent11
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent11.item.beforeFloat)
                        : 0;
                //should not fail, EventFactory should not pass along what is clearly not
                //being handled in UI->UX
                default:
                    // Variants without a branch rank as equal to everything on this key. This
                    // comparer therefore gives them no order, and whatever order they end up in
                    // comes from outside this method.
                    return 0;
            }
        }

        /// <summary>
        /// Mirrors compareBeforeFloat branch for branch but reads afterFloat, so the same rules
        /// hold: both sides must be the same variant for a nonzero result, and null or unmatched
        /// revisions give 0. For example, two structure changes with afterFloat 10 and 4 return a
        /// positive value, which places revisionProps1 after revisionProps2 in an ascending sort.
        /// </summary>
        internal static int compareAfterFloat(
            ScheduleRevisionProps revisionProps1,
            ScheduleRevisionProps revisionProps2,
            Unit unitVar)
        {
            // Branch selection depends only on revisionProps1's case. revisionProps2 merely has to
            // match it, exactly as in compareBeforeFloat, so the two methods agree on which pairs
            // tie.
            switch (revisionProps1.revision)
            {
                // Only the afterFloat values of the two structure-changed items are compared.
                // Their beforeFloat values play no part in this result.
                case AnnotatedSyntheticEvent.AnnotatedStructureChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedStructureChanged newEvent12
                        ? oldEvent.item.afterFloat.CompareTo(newEvent12.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedCalendarReassigned oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedCalendarReassigned newEvent13
                        ? oldEvent.item.afterFloat.CompareTo(newEvent13.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged newEvent14
                        ? oldEvent.item.afterFloat.CompareTo(newEvent14.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedConstraintChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedConstraintChanged newEvent15
                        ? oldEvent.item.afterFloat.CompareTo(newEvent15.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged newEvent16
                        ? oldEvent.item.afterFloat.CompareTo(newEvent16.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged newEvent17
                        ? oldEvent.item.afterFloat.CompareTo(newEvent17.item.afterFloat)
                        : 0;
                // Forecast duration changes compare on afterFloat here, while the same pair
                // compared by compareBeforeFloat may order differently, since the two methods read
                // different fields.
                case AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged newEvent18
                        ? oldEvent.item.afterFloat.CompareTo(newEvent18.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged newEvent19
                        ? oldEvent.item.afterFloat.CompareTo(newEvent19.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged newEvent20
                        ? oldEvent.item.afterFloat.CompareTo(newEvent20.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActivityNameChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedActivityNameChanged newEvent21
                        ? oldEvent.item.afterFloat.CompareTo(newEvent21.item.afterFloat)
                        : 0;
                // Lag changes are the final listed case. Adding a new variant to the ordering
                // means adding a branch here and a matching one in compareBeforeFloat, or that
                // variant keeps tying at 0 in one method.
                case AnnotatedSyntheticEvent.AnnotatedLagChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedLagChanged newEvent22
                        ? oldEvent.item.afterFloat.CompareTo(newEvent22.item.afterFloat)
                        : 0;
                //should not fail, EventFactory should not pass along what is clearly not
                //being handled in UI->UX
                default:
                    // Returns 0 both for unlisted variants and for a null revision on the first
                    // side, so pairs without a matching branch never order on afterFloat.
                    return 0;
            }
        }
    }
}
