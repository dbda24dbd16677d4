using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Drarotro.Scheduling;

public static partial class Engine
{
    /// <summary>The instant <paramref name="lag"/> working minutes of the calendar after <paramref name="date"/>, the end of the lag as a finish.</summary>
    internal static int applyLagWithFinishEndpoint(int date, int lag, Calendars.ProcessedCalendar calendar) =>
        calendar.ToRealTimeFinishForPotentialNegative(calendar.ToWorkingTimeForPotentialNegative(date) + lag);

    /// <summary>The instant <paramref name="lag"/> working minutes of the calendar after <paramref name="date"/>, the end of the lag as a start.</summary>
    internal static int applyLagWithStartEndpoint(int date, int lag, Calendars.ProcessedCalendar calendar) =>
        calendar.ToRealTimeStartForPotentialNegative(calendar.ToWorkingTimeForPotentialNegative(date) + lag);

    /// <summary>A lag moving forward ends on a finish; one moving backward ends on a start.</summary>
    internal static int applyLag(int date, int lag, Calendars.ProcessedCalendar calendar) =>
        lag >= 0 ? applyLagWithFinishEndpoint(date, lag, calendar) : applyLagWithStartEndpoint(date, lag, calendar);

    /// <summary>The lag that remains at the data date of an FF, SS or SF relationship: an FF lag runs from the predecessor's actual finish, an SS or SF lag from its actual start.</summary>
    internal static int computeRemainingLagForOtherRelType<T>(ScheduleInputs<T> schedule, ActivityInputs activity, int lag, ActivityInputs predActivity, Calendars.ProcessedCalendar predCalendar, RelationshipType relType, Unit unitVar)
    {
        int predActual = relType == RelationshipType.FF ? predActivity.actualFinishR : predActivity.actualStartR;
        if (activity.actualFinishR < int.MaxValue && predActual < int.MaxValue)
        {
            return 0;
        }
        if (predActual <= schedule.dataDate)
        {
            int remaining = lag - predCalendar.GetWorkingMinutesBetween(predActual, schedule.dataDate);
            return remaining > 0 ? remaining : 0;
        }
        return lag;
    }

    /// <summary>The backward pass towards a target activity: the target's late dates are its early dates, with no float.</summary>
    internal static void db(ForwardPassOutput forwardOutput, ActivityInputs activity, TypedIndexArray<InstantWithStability> remLateStarts, TypedIndexArray<InstantWithStability> remLateFinishes, TypedIndexArray<bool> actTotalFloatDrivenByProjectFinish, TypedIndexArray<int> actStartTotalFloats, TypedIndexArray<int> actFinishTotalFloats, TypedIndexArray<WeakCriticality> actWeakCriticality, Calendars.ProcessedCalendar calendar, int remStart, Unit unitVar)
    {
        ValueTuple<InstantWithStability, InstantWithStability> lateDates = getPredecessorActivityRemainingLateDates(forwardOutput, activity, calendar, remStart, null);
        remLateStarts.rawArrayUnsafe[activity.id] = lateDates.Item1;
        remLateFinishes.rawArrayUnsafe[activity.id] = lateDates.Item2;
        actTotalFloatDrivenByProjectFinish.rawArrayUnsafe[activity.id] = false;
        actStartTotalFloats.rawArrayUnsafe[activity.id] = 0;
        actFinishTotalFloats.rawArrayUnsafe[activity.id] = 0;
        actWeakCriticality.rawArrayUnsafe[activity.id] = new WeakCriticality(true, true, true, true);
    }

    /// <summary>
    /// The SDA backward pass of one activity under retained logic: the late dates and floats as under P6's retained logic;
    /// an as-late-as-possible activity that the pass shifts is recorded as pseudo-shifting on a forward impulse.
    /// </summary>
    internal static void backwardPassProcessActivitySDARetainedLogic<T>(FSharpValueOption<int> targetActivity, ScheduleInputs<T> schedule, ScheduleCalculationBuffers buffers, bool isForwardImpulse, HashSet<int> pseudoShiftingALAPActsOutput, ForwardPassOutput forwardOutput, BackwardPassOutput output, ActivityInputs activity) =>
        backwardPassProcessActivityProgressOverride(targetActivity, schedule, isForwardImpulse, pseudoShiftingALAPActsOutput, forwardOutput, output, activity);

    /// <summary>The backward pass of one activity under progress override; the late dates come from the successors as under retained logic.</summary>
    internal static void backwardPassProcessActivityProgressOverride<T>(FSharpValueOption<int> targetActivity, ScheduleInputs<T> schedule, bool isFinishImpulse, HashSet<int> pseudoShiftingALAPActsOutput, ForwardPassOutput forwardOutput, BackwardPassOutput output, ActivityInputs activity)
    {
        int remStartBefore = forwardOutput.actRemEarlyStarts.rawArrayUnsafe[activity.id];
        backwardPassProcessActivityP6RetainedLogic(targetActivity, schedule, forwardOutput, output, activity);
        if (isFinishImpulse && forwardOutput.actRemEarlyStarts.rawArrayUnsafe[activity.id] != remStartBefore)
        {
            pseudoShiftingALAPActsOutput.Add(activity.id);
        }
    }

    /// <summary>Shifts the as-late-as-possible activities of the SDA retained-logic forward pass into their float.</summary>
    internal static void doALAPFinalizationSDARetainedLogic<a>(ScheduleInputs<a> schedule, bool isForwardImpulse, HashSet<int> pseudoShiftingActsOutput, ScheduleCalculationBuffers buffers, ForwardPassOutput output) =>
        doALAPFinalizationAlternate(schedule, isForwardImpulse, pseudoShiftingActsOutput, output);

    internal static int impulseDataGetHashCode(IEqualityComparer comp, ImpulseData data, Unit unitVar)
    {
        int hash = 0;
        hash = -1640531527 + (comp.GetHashCode(data.stableOnFinishMinuteSwitchbacksField) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (comp.GetHashCode(data.pseudoShiftingALAPActsOutputField) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (comp.GetHashCode(data.actMinRemainingBeforeStallField) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (data.minUntilNextFinishJumpField + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (data.minUntilNextStartJumpField + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (data.minUntilNextPotentialIsShiftingChangeField + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    internal static bool impulseDataEqualsWithComparer(ImpulseData data, ImpulseData obj, IEqualityComparer comp, Unit unitVar) =>
        data.minUntilNextPotentialIsShiftingChangeField == obj.minUntilNextPotentialIsShiftingChangeField
        && data.minUntilNextStartJumpField == obj.minUntilNextStartJumpField
        && data.minUntilNextFinishJumpField == obj.minUntilNextFinishJumpField
        && comp.Equals(data.actMinRemainingBeforeStallField, obj.actMinRemainingBeforeStallField)
        && comp.Equals(data.eligibleForFinishImpulseOutputField.rawArrayUnsafe, obj.eligibleForFinishImpulseOutputField.rawArrayUnsafe)
        && comp.Equals(data.actIsBeingPushedOutputField.rawArrayUnsafe, obj.actIsBeingPushedOutputField.rawArrayUnsafe)
        && comp.Equals(data.actIsShiftingOutputField.rawArrayUnsafe, obj.actIsShiftingOutputField.rawArrayUnsafe)
        && comp.Equals(data.pseudoShiftingALAPActsOutputField, obj.pseudoShiftingALAPActsOutputField)
        && comp.Equals(data.stableOnFinishMinuteSwitchbacksField, obj.stableOnFinishMinuteSwitchbacksField);

    internal static bool impulseDataEquals(ImpulseData data, ImpulseData obj, Unit unitVar) =>
        obj != null && impulseDataEqualsWithComparer(data, obj, LanguagePrimitives.GenericEqualityERComparer, null);
}
