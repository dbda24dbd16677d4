using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Da.Shared;

namespace Da
{
    public static partial class TimelineModule
    {
        internal static List<(RevisionKey, RevisionKeyDirection)> getKeyArray(
            SyntheticEventKind kind,
            RevisionSortKeys sortKeys)
        {
            var keyArray = new List<(RevisionKey, RevisionKeyDirection)>();

            switch (kind.Tag)
            {
                case 0: // StructureChanged
                case 1: // StructureInverted
                    keyArray.Add(sortKeys.fkn);
                    keyArray.Add(sortKeys.fko);
                    keyArray.Add(sortKeys.fkp);
                    break;
                case 2: // CalendarEdited
                    keyArray.Add(sortKeys.fkq);
                    break;
                case 3: // CalendarReassigned
                    keyArray.Add(sortKeys.fkr);
                    keyArray.Add(sortKeys.fks);
                    break;
                case 4: // ActivityTypeChanged
                    keyArray.Add(sortKeys.fkt);
                    keyArray.Add(sortKeys.fku);
                    break;
                case 5: // ConstraintChanged
                    keyArray.Add(sortKeys.fkv);
                    keyArray.Add(sortKeys.fkw);
                    break;
                case 6: // ActualStartImproperlyChanged
                    keyArray.Add(sortKeys.fkx);
                    keyArray.Add(sortKeys.fky);
                    break;
                case 7: // ActualFinishImproperlyChanged
                    keyArray.Add(sortKeys.fkz);
                    keyArray.Add(sortKeys.fla);
                    break;
                case 8: // ForecastDurationChanged
                    keyArray.Add(sortKeys.flb);
                    keyArray.Add(sortKeys.flc);
                    keyArray.Add(sortKeys.fle);
                    break;
                case 9: // SuspendResumeChanged
                    keyArray.Add(sortKeys.flf);
                    keyArray.Add(sortKeys.flg);
                    break;
                case 12: // ActivityExternalEarlyStartChanged
                    keyArray.Add(sortKeys.flh);
                    keyArray.Add(sortKeys.fli);
                    break;
                case 13: // ActivityExternalPredecessorModified
                    keyArray.Add(sortKeys.flj);
                    keyArray.Add(sortKeys.flk);
                    break;
                case 10: // ActivityWbsNodeChanged
                    keyArray.Add(sortKeys.fll);
                    keyArray.Add(sortKeys.flm);
                    break;
                case 11: // ActivityNameChanged
                    keyArray.Add(sortKeys.fln);
                    keyArray.Add(sortKeys.flo);
                    break;
                case 14: // LagChanged
                    keyArray.Add(sortKeys.flp);
                    keyArray.Add(sortKeys.flq);
                    keyArray.Add(sortKeys.flr);
                    break;
                default:
                    break;
            }

            return keyArray;
        }

        internal static RevisionSortKeys setKeyArray(
            SyntheticEventKind kind,
            List<(RevisionKey, RevisionKeyDirection)> keyArray,
            RevisionSortKeys sortKeys)
        {
            switch (kind.Tag)
            {
                case 0: // StructureChanged
                case 1: // StructureInverted
                    return new RevisionSortKeys(
                        keyArray[0], keyArray[1], keyArray[2], //unchanged activity
                        sortKeys.fkq,
                        sortKeys.fkr, sortKeys.fks,
                        sortKeys.fkt, sortKeys.fku,
                        sortKeys.fkv, sortKeys.fkw,
                        sortKeys.fkx, sortKeys.fky,
                        sortKeys.fkz, sortKeys.fla,
                        sortKeys.flb, sortKeys.flc, sortKeys.fle,
                        sortKeys.flf, sortKeys.flg,
                        sortKeys.flh, sortKeys.fli,
                        sortKeys.flj, sortKeys.flk,
                        sortKeys.fll, sortKeys.flm,
                        sortKeys.fln, sortKeys.flo,
                        sortKeys.flp, sortKeys.flq, sortKeys.flr);
                case 2: // CalendarEdited
                    return new RevisionSortKeys(
                        sortKeys.fkn, sortKeys.fko, sortKeys.fkp,
                        keyArray[0], //additions
                        sortKeys.fkr, sortKeys.fks,
                        sortKeys.fkt, sortKeys.fku,
                        sortKeys.fkv, sortKeys.fkw,
                        sortKeys.fkx, sortKeys.fky,
                        sortKeys.fkz, sortKeys.fla,
                        sortKeys.flb, sortKeys.flc, sortKeys.fle,
                        sortKeys.flf, sortKeys.flg,
                        sortKeys.flh, sortKeys.fli,
                        sortKeys.flj, sortKeys.flk,
                        sortKeys.fll, sortKeys.flm,
                        sortKeys.fln, sortKeys.flo,
                        sortKeys.flp, sortKeys.flq, sortKeys.flr);
                case 3: // CalendarReassigned
                    return new RevisionSortKeys(
                        sortKeys.fkn, sortKeys.fko, sortKeys.fkp,
                        sortKeys.fkq, //deletions inline
                        keyArray[0], keyArray[1],
                        sortKeys.fkt, sortKeys.fku,
                        sortKeys.fkv, sortKeys.fkw,
                        sortKeys.fkx, sortKeys.fky,
                        sortKeys.fkz, sortKeys.fla,
                        sortKeys.flb, sortKeys.flc, sortKeys.fle,
                        sortKeys.flf, sortKeys.flg,
                        sortKeys.flh, sortKeys.fli,
                        sortKeys.flj, sortKeys.flk,
                        sortKeys.fll, sortKeys.flm,
                        sortKeys.fln, sortKeys.flo,
                        sortKeys.flp, sortKeys.flq, sortKeys.flr);
                case 4: // ActivityTypeChanged
                    return new RevisionSortKeys(
                        sortKeys.fkn, sortKeys.fko, sortKeys.fkp,
                        sortKeys.fkq,
                        sortKeys.fkr, sortKeys.fks,
                        keyArray[0], keyArray[1],
                        sortKeys.fkv, sortKeys.fkw,
                        sortKeys.fkx, sortKeys.fky,
                        sortKeys.fkz, sortKeys.fla,
                        sortKeys.flb, sortKeys.flc, sortKeys.fle,
                        sortKeys.flf, sortKeys.flg,
                        sortKeys.flh, sortKeys.fli,
                        sortKeys.flj, sortKeys.flk,
                        sortKeys.fll, sortKeys.flm,
                        sortKeys.fln, sortKeys.flo,
                        sortKeys.flp, sortKeys.flq, sortKeys.flr);
                case 5: // ConstraintChanged
                    return new RevisionSortKeys(
                        sortKeys.fkn, sortKeys.fko, sortKeys.fkp,
                        sortKeys.fkq,
                        sortKeys.fkr, sortKeys.fks,
                        sortKeys.fkt, sortKeys.fku,
                        keyArray[0], keyArray[1],
                        sortKeys.fkx, sortKeys.fky,
                        sortKeys.fkz, sortKeys.fla,
                        sortKeys.flb, sortKeys.flc, sortKeys.fle,
                        sortKeys.flf, sortKeys.flg,
                        sortKeys.flh, sortKeys.fli,
                        sortKeys.flj, sortKeys.flk,
                        sortKeys.fll, sortKeys.flm,
                        sortKeys.fln, sortKeys.flo,
                        sortKeys.flp, sortKeys.flq, sortKeys.flr);
                case 6: // ActualStartImproperlyChanged
                    return new RevisionSortKeys(
                        sortKeys.fkn, sortKeys.fko, sortKeys.fkp,
                        sortKeys.fkq,
                        sortKeys.fkr, sortKeys.fks,
                        sortKeys.fkt, sortKeys.fku,
                        sortKeys.fkv, sortKeys.fkw,
                        keyArray[0], keyArray[1],
                        sortKeys.fkz, sortKeys.fla,
                        sortKeys.flb, sortKeys.flc, sortKeys.fle,
                        sortKeys.flf, sortKeys.flg,
                        sortKeys.flh, sortKeys.fli,
                        sortKeys.flj, sortKeys.flk,
                        sortKeys.fll, sortKeys.flm,
                        sortKeys.fln, sortKeys.flo,
                        sortKeys.flp, sortKeys.flq, sortKeys.flr);
                case 7: // ActualFinishImproperlyChanged
                    return new RevisionSortKeys(
                        sortKeys.fkn, sortKeys.fko, sortKeys.fkp,
                        sortKeys.fkq,
                        sortKeys.fkr, sortKeys.fks,
                        sortKeys.fkt, sortKeys.fku,
                        sortKeys.fkv, sortKeys.fkw,
                        sortKeys.fkx, sortKeys.fky,
                        keyArray[0], keyArray[1],
                        sortKeys.flb, sortKeys.flc, sortKeys.fle,
                        sortKeys.flf, sortKeys.flg,
                        sortKeys.flh, sortKeys.fli,
                        sortKeys.flj, sortKeys.flk,
                        sortKeys.fll, sortKeys.flm,
                        sortKeys.fln, sortKeys.flo,
                        sortKeys.flp, sortKeys.flq, sortKeys.flr);
                case 8: // ForecastDurationChanged
                    return new RevisionSortKeys(
                        sortKeys.fkn, sortKeys.fko, sortKeys.fkp,
                        sortKeys.fkq,
                        sortKeys.fkr, sortKeys.fks,
                        sortKeys.fkt, sortKeys.fku,
                        sortKeys.fkv, sortKeys.fkw,
                        sortKeys.fkx, sortKeys.fky,
                        sortKeys.fkz, sortKeys.fla,
                        keyArray[0], keyArray[1], keyArray[2],
                        sortKeys.flf, sortKeys.flg,
                        sortKeys.flh, sortKeys.fli,
                        sortKeys.flj, sortKeys.flk,
                        sortKeys.fll, sortKeys.flm,
                        sortKeys.fln, sortKeys.flo,
                        sortKeys.flp, sortKeys.flq, sortKeys.flr);
                case 9: // SuspendResumeChanged
                    return new RevisionSortKeys(
                        sortKeys.fkn, sortKeys.fko, sortKeys.fkp,
                        sortKeys.fkq,
                        sortKeys.fkr, sortKeys.fks,
                        sortKeys.fkt, sortKeys.fku,
                        sortKeys.fkv, sortKeys.fkw,
                        sortKeys.fkx, sortKeys.fky,
                        sortKeys.fkz, sortKeys.fla,
                        sortKeys.flb, sortKeys.flc, sortKeys.fle,
                        keyArray[0], keyArray[1],
                        sortKeys.flh, sortKeys.fli,
                        sortKeys.flj, sortKeys.flk,
                        sortKeys.fll, sortKeys.flm,
                        sortKeys.fln, sortKeys.flo,
                        sortKeys.flp, sortKeys.flq, sortKeys.flr);
                case 12: // ActivityExternalEarlyStartChanged
                    return new RevisionSortKeys(
                        sortKeys.fkn, sortKeys.fko, sortKeys.fkp,
                        sortKeys.fkq,
                        sortKeys.fkr, sortKeys.fks,
                        sortKeys.fkt, sortKeys.fku,
                        sortKeys.fkv, sortKeys.fkw,
                        sortKeys.fkx, sortKeys.fky,
                        sortKeys.fkz, sortKeys.fla,
                        sortKeys.flb, sortKeys.flc, sortKeys.fle,
                        sortKeys.flf, sortKeys.flg,
                        keyArray[0], keyArray[1],
                        sortKeys.flj, sortKeys.flk,
                        sortKeys.fll, sortKeys.flm,
                        sortKeys.fln, sortKeys.flo,
                        sortKeys.flp, sortKeys.flq, sortKeys.flr);
                case 13: // ActivityExternalPredecessorModified
                    return new RevisionSortKeys(
                        sortKeys.fkn, sortKeys.fko, sortKeys.fkp,
                        sortKeys.fkq,
                        sortKeys.fkr, sortKeys.fks,
                        sortKeys.fkt, sortKeys.fku,
                        sortKeys.fkv, sortKeys.fkw,
                        sortKeys.fkx, sortKeys.fky,
                        sortKeys.fkz, sortKeys.fla,
                        sortKeys.flb, sortKeys.flc, sortKeys.fle,
                        sortKeys.flf, sortKeys.flg,
                        sortKeys.flh, sortKeys.fli,
                        keyArray[0], keyArray[1],
                        sortKeys.fll, sortKeys.flm,
                        sortKeys.fln, sortKeys.flo,
                        sortKeys.flp, sortKeys.flq, sortKeys.flr);
                case 10: // ActivityWbsNodeChanged
                    return new RevisionSortKeys(
                        sortKeys.fkn, sortKeys.fko, sortKeys.fkp,
                        sortKeys.fkq,
                        sortKeys.fkr, sortKeys.fks,
                        sortKeys.fkt, sortKeys.fku,
                        sortKeys.fkv, sortKeys.fkw,
                        sortKeys.fkx, sortKeys.fky,
                        sortKeys.fkz, sortKeys.fla,
                        sortKeys.flb, sortKeys.flc, sortKeys.fle,
                        sortKeys.flf, sortKeys.flg,
                        sortKeys.flh, sortKeys.fli,
                        sortKeys.flj, sortKeys.flk,
                        keyArray[0], keyArray[1],
                        sortKeys.fln, sortKeys.flo,
                        sortKeys.flp, sortKeys.flq, sortKeys.flr);
                case 11: // ActivityNameChanged
                    return new RevisionSortKeys(
                        sortKeys.fkn, sortKeys.fko, sortKeys.fkp,
                        sortKeys.fkq,
                        sortKeys.fkr, sortKeys.fks,
                        sortKeys.fkt, sortKeys.fku,
                        sortKeys.fkv, sortKeys.fkw,
                        sortKeys.fkx, sortKeys.fky,
                        sortKeys.fkz, sortKeys.fla,
                        sortKeys.flb, sortKeys.flc, sortKeys.fle,
                        sortKeys.flf, sortKeys.flg,
                        sortKeys.flh, sortKeys.fli,
                        sortKeys.flj, sortKeys.flk,
                        sortKeys.fll, sortKeys.flm,
                        keyArray[0], keyArray[1],
                        sortKeys.flp, sortKeys.flq, sortKeys.flr);
                case 14: // LagChanged
                    return new RevisionSortKeys(
                        sortKeys.fkn, sortKeys.fko, sortKeys.fkp,
                        sortKeys.fkq,
                        sortKeys.fkr, sortKeys.fks,
                        sortKeys.fkt, sortKeys.fku,
                        sortKeys.fkv, sortKeys.fkw,
                        sortKeys.fkx, sortKeys.fky,
                        sortKeys.fkz, sortKeys.fla,
                        sortKeys.flb, sortKeys.flc, sortKeys.fle,
                        sortKeys.flf, sortKeys.flg,
                        sortKeys.flh, sortKeys.fli,
                        sortKeys.flj, sortKeys.flk,
                        sortKeys.fll, sortKeys.flm,
                        sortKeys.fln, sortKeys.flo,
                        keyArray[0], keyArray[1], keyArray[2]);
                default:
                    return sortKeys;
            }
        }

        internal static int compareBeforeFloat(
            ScheduleRevisionProps revisionProps1,
            ScheduleRevisionProps revisionProps2,
            Unit unitVar)
        {
            switch (revisionProps1.revision)
            {
                case AnnotatedSyntheticEvent.AnnotatedStructureChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedStructureChanged newEvent1
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent1.item.beforeFloat)
                        : 0;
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
                case AnnotatedSyntheticEvent.AnnotatedLagChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedLagChanged newEvent11
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent11.item.beforeFloat)
                        : 0;
                //should not fail, EventFactory should not pass along what is clearly not
                //being handled in UI->UX
                default:
                    return 0;
            }
        }

        internal static int compareAfterFloat(
            ScheduleRevisionProps revisionProps1,
            ScheduleRevisionProps revisionProps2,
            Unit unitVar)
        {
            switch (revisionProps1.revision)
            {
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
                case AnnotatedSyntheticEvent.AnnotatedLagChanged oldEvent:
                    return revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedLagChanged newEvent22
                        ? oldEvent.item.afterFloat.CompareTo(newEvent22.item.afterFloat)
                        : 0;
                //should not fail, EventFactory should not pass along what is clearly not
                //being handled in UI->UX
                default:
                    return 0;
            }
        }
    }
}
