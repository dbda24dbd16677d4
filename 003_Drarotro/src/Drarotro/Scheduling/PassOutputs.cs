using System;
using System.Collections.Generic;
using UtilFs.Collections;

namespace Drarotro.Scheduling;

/// <summary>Which of an activity's retained-logic ancestors drive it: bit 0 any, bit 1 through its start.</summary>
public readonly struct ActivityRetainedAncestorFlags
{
    public readonly byte flags;

    public ActivityRetainedAncestorFlags(byte flags) { this.flags = flags; }

    public bool HasRetainedFinishPred => (flags & 1) != 0;
    public bool HasRetainedStartPred => (flags & 2) != 0;
}

/// <summary>
/// How an activity's total float is driven, as bits of <see cref="data"/>: 1 by strong logic, 2 by itself or a strong
/// pointer; 4 and 8 the same as tried.
/// </summary>
public readonly struct WeakCriticality
{
    public readonly byte data;

    public WeakCriticality(bool hasTotalFloatDrivenByStrongLogic, bool hasTotalFloatDrivenBySelfOrStrongPtr, bool hasTotalFloatDrivenByStrongLogicTmp, bool hasTotalFloatDrivenBySelfOrStrongPtrTmp)
    {
        data = (byte)((hasTotalFloatDrivenByStrongLogic ? 1 : 0) | (hasTotalFloatDrivenBySelfOrStrongPtr ? 2 : 0)
            | (hasTotalFloatDrivenByStrongLogicTmp ? 4 : 0) | (hasTotalFloatDrivenBySelfOrStrongPtrTmp ? 8 : 0));
    }
}

/// <summary>An activity whose finish, on the data date, stays on a finish minute.</summary>
public readonly struct StableOnFinishMinuteSwitchback
{
    public readonly int dataDate;
    public readonly int actId;

    public StableOnFinishMinuteSwitchback(int dataDate, int actId)
    {
        this.dataDate = dataDate;
        this.actId = actId;
    }
}

/// <summary>What the forward pass works out, by activity and by relationship id.</summary>
public sealed class ForwardPassOutput
{
    public int inputDataDate;
    public TypedIndexArray<ActivityStatus> actStatuses;
    public TypedIndexArray<ActivityRetainedAncestorFlags> actRetainedAncestorFlags;
    public TypedIndexArray<int> relDrivingDates;
    public TypedIndexArray<bool> relDrivingDateIsActive;
    public TypedIndexArray<int> actRemEarlyStarts;
    public TypedIndexArray<int> actRemEarlyFinishes;
    public TypedIndexArray<int> actLogicalEarlyStarts;
    public TypedIndexArray<int> actLogicalEarlyFinishes;
    /// <summary>Finishes that P6 reports otherwise than it schedules the successors from.</summary>
    public Dictionary<int, int> trueRemFinishesForActivitiesAffectedByP6Bug;
    public int projectFinish;
    public int postALAPProjectFinish;

    public ForwardPassOutput(int numActivities, int numRelationships)
    {
        actStatuses = new TypedIndexArray<ActivityStatus>(new ActivityStatus[numActivities]);
        actRetainedAncestorFlags = new TypedIndexArray<ActivityRetainedAncestorFlags>(new ActivityRetainedAncestorFlags[numActivities]);
        relDrivingDates = new TypedIndexArray<int>(new int[numRelationships]);
        relDrivingDateIsActive = new TypedIndexArray<bool>(new bool[numRelationships]);
        actRemEarlyStarts = new TypedIndexArray<int>(new int[numActivities]);
        actRemEarlyFinishes = new TypedIndexArray<int>(new int[numActivities]);
        actLogicalEarlyStarts = new TypedIndexArray<int>(new int[numActivities]);
        actLogicalEarlyFinishes = new TypedIndexArray<int>(new int[numActivities]);
        trueRemFinishesForActivitiesAffectedByP6Bug = new Dictionary<int, int>();
    }
}

/// <summary>What the backward pass works out, by activity and by relationship id.</summary>
public sealed class BackwardPassOutput
{
    public int inputDataDate;
    public TypedIndexArray<int> actStartTotalFloats;
    public TypedIndexArray<int> actFinishTotalFloats;
    public TypedIndexArray<InstantWithStability> actRemLateStarts;
    public TypedIndexArray<InstantWithStability> actRemLateFinishes;
    public TypedIndexArray<InstantWithStability> actLogicalLateStarts;
    public TypedIndexArray<bool> actTotalFloatDrivenByProjectFinish;
    public TypedIndexArray<int> actStartWeakCriticalityCutoff;
    public TypedIndexArray<WeakCriticality> actWeakCriticality;
    public TypedIndexArray<bool> relIsDriving;
    public TypedIndexArray<int> relTotalFloat;

    public BackwardPassOutput(int numActivities, int numRelationships)
    {
        actStartTotalFloats = new TypedIndexArray<int>(new int[numActivities]);
        actFinishTotalFloats = new TypedIndexArray<int>(new int[numActivities]);
        actRemLateStarts = new TypedIndexArray<InstantWithStability>(new InstantWithStability[numActivities]);
        actRemLateFinishes = new TypedIndexArray<InstantWithStability>(new InstantWithStability[numActivities]);
        actLogicalLateStarts = new TypedIndexArray<InstantWithStability>(new InstantWithStability[numActivities]);
        actTotalFloatDrivenByProjectFinish = new TypedIndexArray<bool>(new bool[numActivities]);
        actStartWeakCriticalityCutoff = new TypedIndexArray<int>(new int[numActivities]);
        actWeakCriticality = new TypedIndexArray<WeakCriticality>(new WeakCriticality[numActivities]);
        relIsDriving = new TypedIndexArray<bool>(new bool[numRelationships]);
        relTotalFloat = new TypedIndexArray<int>(new int[numRelationships]);
    }
}

/// <summary>Working storage of the engine, kept between calculations.</summary>
public sealed class ScheduleCalculationBuffers
{
    public TypedIndexArray<int> actBackwardRemStarts;
    public HashSet<int> logicSourceIds;
    public Stack<int> criticalSetVisitationStack;

    public ScheduleCalculationBuffers(int numActivities)
    {
        actBackwardRemStarts = new TypedIndexArray<int>(new int[numActivities]);
        logicSourceIds = new HashSet<int>();
        criticalSetVisitationStack = new Stack<int>();
    }
}

/// <summary>The outputs of one calculation (both passes) with the working storage that produced them.</summary>
public sealed class ScheduleCalculationOutputs
{
    public ScheduleCalculationBuffers buffers;
    public ForwardPassOutput forwardPass;
    public BackwardPassOutput backwardPass;

    public ScheduleCalculationOutputs(int numActivities, int numRelationships)
    {
        buffers = new ScheduleCalculationBuffers(numActivities);
        forwardPass = new ForwardPassOutput(numActivities, numRelationships);
        backwardPass = new BackwardPassOutput(numActivities, numRelationships);
    }
}
