/*
 * Defines two immutable record types that hold scheduling adjustment data and give them value
 * semantics. DurationAdjustmentsProps groups a timeline event index, column header node id, period
 * id and adjustment count with a description, simulation partition, target finish stats and
 * push/pull summary. DurationAdjustmentProps holds one activity's id, before and after durations,
 * code, name, before and after floats, and an impact flag. Each type sets every field once in its
 * constructor, then uses those fields for equality, hashing, ordering and "%+A" text formatting,
 * so two instances with the same field values count as equal.
 */
namespace Da;

using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Microsoft.FSharp.Core;




/// <summary>
/// Immutable record marked as an F# record type through CompilationMapping. The field indices 0 to
/// 7 on its properties follow constructor order, and Equals, CompareTo and GetHashCode all work
/// over these same eight fields.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class DurationAdjustmentsProps : IEquatable<DurationAdjustmentsProps>, IStructuralEquatable, IComparable<DurationAdjustmentsProps>, IComparable, IStructuralComparable
{

    public override string ToString()
    {
        // Formats through FSharp.Core's "%+A" structured printer, so the text lists each property
        // with its value, including nested records.
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DurationAdjustmentsProps, string>, Unit, string, string, DurationAdjustmentsProps>("%+A")).Invoke(this);
    }



    public int CompareTo(DurationAdjustmentsProps obj)
    {
        // A null argument sorts before this instance and gives 1; otherwise the work goes to the
        // comparer-based overload with LanguagePrimitives.GenericComparer.
        return (this == null) ? ((!(obj == null)) ? (-1) : 0) : ((!(obj == null)) ? this.CompareTo((object)obj, LanguagePrimitives.GenericComparer) : 1);
    }

    public int CompareTo(object obj)
    {
        // The cast throws InvalidCastException when obj is some other type; a null obj casts to
        // null, and the result is 1.
        return this.CompareTo((DurationAdjustmentsProps)obj);
    }

    /// <summary>
    /// Orders lexicographically by field: the first field that differs decides, in declaration
    /// order. The four int fields come first, then the four nested values, which get comp. Example:
    /// timelineEventIdx 3 against 5 returns a negative value and the other fields are never read.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        DurationAdjustmentsProps durationAdjustmentsProps = (DurationAdjustmentsProps)obj;
        if (this == null)
        {
            return ((DurationAdjustmentsProps)obj != null) ? (-1) : 0;
        }

        if (durationAdjustmentsProps == null)
        {
            return 1;
        }

        int num = this.timelineEventIdx.CompareTo(durationAdjustmentsProps.timelineEventIdx);
        if (num != 0)
        {
            return num;
        }

        num = this.columnHeaderNodeId.CompareTo(durationAdjustmentsProps.columnHeaderNodeId);
        if (num != 0)
        {
            return num;
        }

        num = this.periodId.CompareTo(durationAdjustmentsProps.periodId);
        if (num != 0)
        {
            return num;
        }

        num = this.numAdjustments.CompareTo(durationAdjustmentsProps.numAdjustments);
        if (num != 0)
        {
            return num;
        }

        // From here on, comparison goes to each nested value's own CompareTo(object, IComparer),
        // so those types decide how their parts are ordered.
        num = this.description.CompareTo((object)durationAdjustmentsProps.description, comp);
        if (num != 0)
        {
            return num;
        }

        num = this.simulationPartition.CompareTo((object)durationAdjustmentsProps.simulationPartition, comp);
        if (num != 0)
        {
            return num;
        }

        num = this.targetFinishStats.CompareTo((object)durationAdjustmentsProps.targetFinishStats, comp);
        if (num != 0)
        {
            return num;
        }

        return this.pushPullSummary.CompareTo((object)durationAdjustmentsProps.pushPullSummary, comp);
    }

    /// <summary>
    /// Folds the eight fields into one int, in reverse declaration order, ending with
    /// timelineEventIdx. Each step adds a fixed constant, the field's hash and a shifted copy of
    /// the running value. The unchecked context lets the sum wrap on overflow instead of throwing.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            int num = 0;
            // With num at 0 the shift term is 0, so the first result is just the constant plus
            // pushPullSummary's hash under comp.
            num = unchecked(-1640531527 + this.pushPullSummary.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = unchecked(-1640531527 + this.targetFinishStats.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = unchecked(-1640531527 + this.simulationPartition.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = unchecked(-1640531527 + this.description.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            // The int fields go into the sum as their own values, with no separate hash call.
            num = unchecked(-1640531527 + this.numAdjustments + ((num << 6) + (num >> 2)));
            num = unchecked(-1640531527 + this.periodId + ((num << 6) + (num >> 2)));
            num = unchecked(-1640531527 + this.columnHeaderNodeId + ((num << 6) + (num >> 2)));
            return unchecked(-1640531527 + this.timelineEventIdx + ((num << 6) + (num >> 2)));
        }

        return 0;
    }

    public sealed override int GetHashCode()
    {
        // Uses F#'s generic equality comparer, so the hash agrees with the structural Equals
        // overloads.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks the cheap int fields first and returns false at the first mismatch. Only then does it
    /// compare the nested values, each with comp.
    /// </summary>
    public bool Equals(DurationAdjustmentsProps obj, IEqualityComparer comp)
    {
        if (this == null)
        {
            return obj == null;
        }

        if (obj == null)
        {
            return false;
        }

        if (this.timelineEventIdx != obj.timelineEventIdx)
        {
            return false;
        }

        if (this.columnHeaderNodeId != obj.columnHeaderNodeId)
        {
            return false;
        }

        if (this.periodId != obj.periodId)
        {
            return false;
        }

        if (this.numAdjustments != obj.numAdjustments)
        {
            return false;
        }

        if (!this.description.Equals(obj.description, comp))
        {
            return false;
        }

        if (!this.simulationPartition.Equals(obj.simulationPartition, comp))
        {
            return false;
        }

        // pushPullSummary is cast to object so that the Equals(object, IEqualityComparer) overload
        // is chosen.
        return this.targetFinishStats.Equals(obj.targetFinishStats, comp) && this.pushPullSummary.Equals((object)obj.pushPullSummary, comp);
    }


    /// <summary>
    /// Any argument that is not a DurationAdjustmentsProps, null included, gives false without any
    /// field being compared.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is DurationAdjustmentsProps other)
        {
            return this.Equals(other, comp);
        }
        return false;
    }


    /// <summary>
    /// A constant false that does not depend on any field value.
    /// </summary>
    public bool IsSortable => false;


    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int timelineEventIdx
    {
        [DebuggerNonUserCode]
        get
        {
            return this._timelineEventIdx;
        }
    }


    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int columnHeaderNodeId
    {
        [DebuggerNonUserCode]
        get
        {
            return this._columnHeaderNodeId;
        }
    }


    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int periodId
    {
        [DebuggerNonUserCode]
        get
        {
            return this._periodId;
        }
    }


    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int numAdjustments
    {
        [DebuggerNonUserCode]
        get
        {
            return this._numAdjustments;
        }
    }


    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public TimelineNodeDescription description
    {
        [DebuggerNonUserCode]
        get
        {
            return this._description;
        }
    }


    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public SimulationEventPartition simulationPartition
    {
        [DebuggerNonUserCode]
        get
        {
            return this._simulationPartition;
        }
    }


    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public TargetFinishStats targetFinishStats
    {
        [DebuggerNonUserCode]
        get
        {
            return this._targetFinishStats;
        }
    }


    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public Da.Shared.PushPullSummary pushPullSummary
    {
        [DebuggerNonUserCode]
        get
        {
            return this._pushPullSummary;
        }
    }



    /// <summary>
    /// DynamicDependency tells the .NET trimmer to keep this type's fields and properties, which
    /// the "%+A" printer reads through reflection.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DurationAdjustmentsProps))]
    public DurationAdjustmentsProps(int timelineEventIdx, int columnHeaderNodeId, int periodId, int numAdjustments, TimelineNodeDescription description, SimulationEventPartition simulationPartition, TargetFinishStats targetFinishStats, Da.Shared.PushPullSummary pushPullSummary)
    {
        this._timelineEventIdx = timelineEventIdx;
        this._columnHeaderNodeId = columnHeaderNodeId;
        this._periodId = periodId;
        this._numAdjustments = numAdjustments;
        this._description = description;
        this._simulationPartition = simulationPartition;
        this._targetFinishStats = targetFinishStats;
        this._pushPullSummary = pushPullSummary;
    }


    /// <summary>
    /// The backing fields are readonly, so an instance's hash and ordering stay the same for its
    /// whole life.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _timelineEventIdx;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _columnHeaderNodeId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _periodId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _numAdjustments;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly TimelineNodeDescription _description;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly SimulationEventPartition _simulationPartition;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly TargetFinishStats _targetFinishStats;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Da.Shared.PushPullSummary _pushPullSummary;

    /// <summary>
    /// Same field order and early exits as the comparer overload, but the nested values use their
    /// default Equals instead of a supplied comparer.
    /// </summary>
    public bool Equals(DurationAdjustmentsProps obj)
    {
        if (this == null)
        {
            return obj == null;
        }

        if (obj == null)
        {
            return false;
        }

        if (this.timelineEventIdx != obj.timelineEventIdx)
        {
            return false;
        }

        if (this.columnHeaderNodeId != obj.columnHeaderNodeId)
        {
            return false;
        }

        if (this.periodId != obj.periodId)
        {
            return false;
        }

        if (this.numAdjustments != obj.numAdjustments)
        {
            return false;
        }

        if (!this.description.Equals(obj.description))
        {
            return false;
        }

        if (!this.simulationPartition.Equals(obj.simulationPartition))
        {
            return false;
        }

        return this.targetFinishStats.Equals(obj.targetFinishStats) && this.pushPullSummary.Equals(obj.pushPullSummary);
    }

    /// <summary>
    /// Takes the typed path only when obj is a DurationAdjustmentsProps; any other object, or null,
    /// gives false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        if (obj is DurationAdjustmentsProps other)
        {
            return this.Equals(other);
        }
        return false;
    }
}

/// <summary>
/// Immutable record for one activity's adjustment, marked as an F# record type; the field indices 0
/// to 7 follow constructor order.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class DurationAdjustmentProps : IEquatable<DurationAdjustmentProps>, IStructuralEquatable, IComparable<DurationAdjustmentProps>, IComparable, IStructuralComparable
{

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DurationAdjustmentProps, string>, Unit, string, string, DurationAdjustmentProps>("%+A")).Invoke(this);
    }

    /// <summary>
    /// As in the first record: a null argument gives 1; otherwise the comparer-based overload runs
    /// with GenericComparer.
    /// </summary>
    public int CompareTo(DurationAdjustmentProps obj)
    {
        return (this == null) ? ((!(obj == null)) ? (-1) : 0) : ((!(obj == null)) ? this.CompareTo((object)obj, LanguagePrimitives.GenericComparer) : 1);
    }

    public int CompareTo(object obj)
    {
        return this.CompareTo((DurationAdjustmentProps)obj);
    }

    /// <summary>
    /// Orders by actId, then beforeDuration, then afterDuration. When all three match,
    /// DurationAdjustmentPropsOps.CompareRemainingFields decides the result. Example: two
    /// activities with actId 7 and beforeDuration 10 against 12 return a negative value from the
    /// second step.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        DurationAdjustmentProps dap = (DurationAdjustmentProps)obj;
        if (this == null)
        {
            return ((DurationAdjustmentProps)obj != null) ? (-1) : 0;
        }

        if ((DurationAdjustmentProps)obj == null)
        {
            return 1;
        }

        int num = this.actId.CompareTo(dap.actId);
        if (num != 0)
        {
            return num;
        }

        num = this.beforeDuration.CompareTo(dap.beforeDuration);
        if (num != 0)
        {
            return num;
        }

        num = this.afterDuration.CompareTo(dap.afterDuration);
        if (num != 0)
        {
            return num;
        }

        return DurationAdjustmentPropsOps.CompareRemainingFields(this, dap, null);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        // The hash is computed entirely in DurationAdjustmentPropsOps.HashFields.
        return (this == null) ? 0 : DurationAdjustmentPropsOps.HashFields(this, null);
    }

    public sealed override int GetHashCode()
    {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares the three int fields first, then actCode, then actName, the floats and hasImpact.
    /// Strings use the static string.Equals, which is ordinal and counts two nulls as equal. The
    /// result depends only on the fields, not on comp.
    /// </summary>
    public bool Equals(DurationAdjustmentProps obj, IEqualityComparer comp)
    {
        if (this == null)
        {
            return obj == null;
        }

        if (obj == null)
        {
            return false;
        }

        if (this.actId != obj.actId)
        {
            return false;
        }


        if (this.beforeDuration != obj.beforeDuration)
        {
            return false;
        }
        if (this.afterDuration != obj.afterDuration)
        {
            return false;
        }
        // If the codes differ, the remaining checks are skipped and the method returns false.
        if (string.Equals(actCode, obj.actCode))
        {
            return string.Equals(actName, obj.actName)
           && beforeFloat == obj.beforeFloat
           && afterFloat == obj.afterFloat
           && hasImpact == obj.hasImpact;
        }
        return false;
    }

    /// <summary>
    /// A non-matching type or null gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is DurationAdjustmentProps other)
        {
            return this.Equals(other, comp);
        }
        return false;
    }

    /// <summary>
    /// Code and Name return actCode and actName unchanged.
    /// </summary>
    public string Code => this.actCode;

    public string Name => this.actName;


    /// <summary>
    /// Returns beforeFloat; Column1 below returns afterFloat.
    /// </summary>
    public int Column0 => this.beforeFloat;


    public int Column1 => this.afterFloat;



    /// <summary>
    /// The trimmer hint keeps fields and properties available to the reflection-based "%+A"
    /// formatting.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DurationAdjustmentProps))]
    public DurationAdjustmentProps(int actId, int beforeDuration, int afterDuration, string actCode, string actName, int beforeFloat, int afterFloat, bool hasImpact)
    {
        this._actId = actId;
        this._beforeDuration = beforeDuration;
        this._afterDuration = afterDuration;
        this._actCode = actCode;
        this._actName = actName;
        this._beforeFloat = beforeFloat;
        this._afterFloat = afterFloat;
        this._hasImpact = hasImpact;
    }


    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int actId
    {
        [DebuggerNonUserCode]
        get
        {
            return this._actId;
        }
    }


    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int beforeDuration
    {
        [DebuggerNonUserCode]
        get
        {
            return this._beforeDuration;
        }
    }


    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int afterDuration
    {
        [DebuggerNonUserCode]
        get
        {
            return this._afterDuration;
        }
    }


    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public string actCode
    {
        [DebuggerNonUserCode]
        get
        {
            return this._actCode;
        }
    }


    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public string actName
    {
        [DebuggerNonUserCode]
        get
        {
            return this._actName;
        }
    }


    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public int beforeFloat
    {
        [DebuggerNonUserCode]
        get
        {
            return this._beforeFloat;
        }
    }


    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public int afterFloat
    {
        [DebuggerNonUserCode]
        get
        {
            return this._afterFloat;
        }
    }


    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public bool hasImpact
    {
        [DebuggerNonUserCode]
        get
        {
            return this._hasImpact;
        }
    }


    /// <summary>
    /// All eight backing fields are readonly and set only in the constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _actId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _beforeDuration;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _afterDuration;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string _actCode;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string _actName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _beforeFloat;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _afterFloat;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool _hasImpact;

    /// <summary>
    /// Same checks and order as the comparer overload: ints first, then ordinal, null-tolerant
    /// string checks, then the floats and the flag.
    /// </summary>
    public bool Equals(DurationAdjustmentProps obj)
    {
        if (this == null)
        {
            return obj == null;
        }

        if (obj == null)
        {
            return false;
        }

        if (this.actId != obj.actId)
        {
            return false;
        }


        if (this.beforeDuration != obj.beforeDuration)
        {
            return false;
        }
        if (this.afterDuration != obj.afterDuration)
        {
            return false;
        }
        if (string.Equals(actCode, obj.actCode))
        {
            return string.Equals(actName, obj.actName)
           && beforeFloat == obj.beforeFloat
           && afterFloat == obj.afterFloat
           && hasImpact == obj.hasImpact;
        }
        return false;
    }

    /// <summary>
    /// Non-matching types and null give false; a matching type goes to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        if (obj is DurationAdjustmentProps other)
        {
            return this.Equals(other);
        }
        return false;
    }
}
