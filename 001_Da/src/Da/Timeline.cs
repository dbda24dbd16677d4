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
                case SyntheticEventKind.Tags.UnchangedActivity:
                    keyArray.Add(sortKeys.fkn);
                    keyArray.Add(sortKeys.fko);
                    keyArray.Add(sortKeys.fkp);
                    break;
                case SyntheticEventKind.Tags.Addition:
                    keyArray.Add(sortKeys.fkq);
                    break;
                case SyntheticEventKind.Tags.Deletion:
                    keyArray.Add(sortKeys.fkr);
                    keyArray.Add(sortKeys.fks);
                    break;
                case SyntheticEventKind.Tags.ActivityStructure:
                    keyArray.Add(sortKeys.fkt);
                    keyArray.Add(sortKeys.fku);
                    break;
                case SyntheticEventKind.Tags.Calendar:
                    keyArray.Add(sortKeys.fkv);
                    keyArray.Add(sortKeys.fkw);
                    break;
                case SyntheticEventKind.Tags.Type:
                    keyArray.Add(sortKeys.fkx);
                    keyArray.Add(sortKeys.fky);
                    break;
                case SyntheticEventKind.Tags.Constraint:
                    keyArray.Add(sortKeys.fkz);
                    keyArray.Add(sortKeys.fla);
                    break;
                case SyntheticEventKind.Tags.TotalFloat:
                    keyArray.Add(sortKeys.flb);
                    keyArray.Add(sortKeys.flc);
                    keyArray.Add(sortKeys.fle);
                    break;
                case SyntheticEventKind.Tags.ActualStart:
                    keyArray.Add(sortKeys.flf);
                    keyArray.Add(sortKeys.flg);
                    break;
                case SyntheticEventKind.Tags.ActualFinish:
                    keyArray.Add(sortKeys.flh);
                    keyArray.Add(sortKeys.fli);
                    break;
                case SyntheticEventKind.Tags.Duration:
                    keyArray.Add(sortKeys.flj);
                    keyArray.Add(sortKeys.flk);
                    break;
                case SyntheticEventKind.Tags.SuspendResume:
                    keyArray.Add(sortKeys.fll);
                    keyArray.Add(sortKeys.flm);
                    break;
                case SyntheticEventKind.Tags.WbsNode:
                    keyArray.Add(sortKeys.fln);
                    keyArray.Add(sortKeys.flo);
                    break;
                case SyntheticEventKind.Tags.Name:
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
                case SyntheticEventKind.Tags.UnchangedActivity:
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
                case SyntheticEventKind.Tags.Addition:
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
                case SyntheticEventKind.Tags.Deletion:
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
                case SyntheticEventKind.Tags.ActivityStructure:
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
                case SyntheticEventKind.Tags.Calendar:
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
                case SyntheticEventKind.Tags.Type:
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
                case SyntheticEventKind.Tags.Constraint:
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
                case SyntheticEventKind.Tags.TotalFloat:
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
                case SyntheticEventKind.Tags.ActualStart:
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
                case SyntheticEventKind.Tags.ActualFinish:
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
                case SyntheticEventKind.Tags.Duration:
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
                case SyntheticEventKind.Tags.SuspendResume:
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
                case SyntheticEventKind.Tags.WbsNode:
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
                case SyntheticEventKind.Tags.Name:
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
            switch (revisionProps1.bza)
            {
                case AnnotatedSyntheticEvent.AnnotatedStructureChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedStructureChanged newEvent
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedCalendarReassigned oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedCalendarReassigned newEvent
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged newEvent
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedConstraintChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedConstraintChanged newEvent
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged newEvent
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged newEvent
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged newEvent
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged newEvent
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged newEvent
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActivityNameChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedActivityNameChanged newEvent
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent.item.beforeFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedLagChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedLagChanged newEvent
                        ? oldEvent.item.beforeFloat.CompareTo(newEvent.item.beforeFloat)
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
            switch (revisionProps1.bza)
            {
                case AnnotatedSyntheticEvent.AnnotatedStructureChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedStructureChanged newEvent
                        ? oldEvent.item.afterFloat.CompareTo(newEvent.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedCalendarReassigned oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedCalendarReassigned newEvent
                        ? oldEvent.item.afterFloat.CompareTo(newEvent.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged newEvent
                        ? oldEvent.item.afterFloat.CompareTo(newEvent.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedConstraintChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedConstraintChanged newEvent
                        ? oldEvent.item.afterFloat.CompareTo(newEvent.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged newEvent
                        ? oldEvent.item.afterFloat.CompareTo(newEvent.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged newEvent
                        ? oldEvent.item.afterFloat.CompareTo(newEvent.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged newEvent
                        ? oldEvent.item.afterFloat.CompareTo(newEvent.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged newEvent
                        ? oldEvent.item.afterFloat.CompareTo(newEvent.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged newEvent
                        ? oldEvent.item.afterFloat.CompareTo(newEvent.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedActivityNameChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedActivityNameChanged newEvent
                        ? oldEvent.item.afterFloat.CompareTo(newEvent.item.afterFloat)
                        : 0;
                case AnnotatedSyntheticEvent.AnnotatedLagChanged oldEvent:
                    return revisionProps2.bza is AnnotatedSyntheticEvent.AnnotatedLagChanged newEvent
                        ? oldEvent.item.afterFloat.CompareTo(newEvent.item.afterFloat)
                        : 0;
                //should not fail, EventFactory should not pass along what is clearly not
                //being handled in UI->UX
                default:
                    return 0;
            }
        }
    }
}
