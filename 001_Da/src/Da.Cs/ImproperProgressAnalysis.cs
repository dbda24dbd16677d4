/*
 * Holds the results of an improper-progress analysis as two record-like classes: a group summary,
 * and a single actual with its before and after dates and floats. Both classes give structural
 * equality, ordering and hashing field by field, and format themselves with the F# "%+A" printer.
 * The group class does each comparison inline. The actual class checks its first one or two fields
 * itself and passes the rest to ImproperProgressActualPropsOps with a null comparer. Values are
 * set only through the constructors, but the fields are internal and not readonly, so any code in
 * the same assembly can still change them.
 */
namespace Da;
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using static Da.Simulation;

/// <summary>
/// Improper progress actuals group props.
/// </summary>
[Serializable]
public sealed class ImproperProgressActualsGroupProps : IEquatable<ImproperProgressActualsGroupProps>, IStructuralEquatable, IComparable<ImproperProgressActualsGroupProps>, IComparable, IStructuralComparable
{
    /// <summary>
    /// These back the read-only properties below. Changing a field after the instance is placed in
    /// a hashed set or dictionary changes its hash and ordering, so the instance can no longer be
    /// found there.
    /// </summary>
    internal int _columnHeaderNodeId;
    internal int _periodId;
    internal IrregularActualsPhase _phase;
    internal bool _isStartKind;
    internal int _numActuals;
    internal TimelineNodeDescription _description;

    /// <summary>
    /// Column header as node id.
    /// </summary>
    public int columnHeaderNodeId => _columnHeaderNodeId;

    /// <summary>
    /// Period id.
    /// </summary>
    public int periodId => _periodId;

    /// <summary>
    /// Phase.
    /// </summary>
    public IrregularActualsPhase phase => _phase;

    /// <summary>
    /// Is a start kind phase. Otherwise, it is a finish kind phase.
    /// </summary>
    public bool isStartKind => _isStartKind;

    /// <summary>
    /// Number of acts in the group.
    /// </summary>
    public int numActuals => _numActuals;

    /// <summary>
    /// Either the start or end name of this column.
    /// </summary>
    public TimelineNodeDescription description => _description;

    /// <summary>
    /// Creates improper progress actual group props.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ImproperProgressActualsGroupProps))]
    public ImproperProgressActualsGroupProps(int columnHeaderNodeId, int periodId, IrregularActualsPhase phase, bool isStartKind, int numActuals, TimelineNodeDescription description)
    {
        // Arguments are stored as given, with no range or null checks, so numActuals may be zero
        // or negative.
        _columnHeaderNodeId = columnHeaderNodeId;
        _periodId = periodId;
        _phase = phase;
        _isStartKind = isStartKind;
        _numActuals = numActuals;
        _description = description;
    }

    public override string ToString()
    {
        // Uses the F# printf engine with the structured "%+A" specifier, so the text layout comes
        // from FSharp.Core and not from any code here.
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ImproperProgressActualsGroupProps, string>, Unit, string, string, ImproperProgressActualsGroupProps>("%+A")).Invoke(this);
    }

    public int CompareTo(ImproperProgressActualsGroupProps obj)
    {
        // Uses F#'s generic comparer for the two non-primitive fields, phase and description.
        return CompareTo(obj, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object? obj)
    {
        // The cast throws InvalidCastException for an object of another type; a null argument
        // passes through and compares as smaller.
        return CompareTo((ImproperProgressActualsGroupProps)obj);
    }

    public int CompareTo(object? obj, IComparer comp)
    {
        // A null other returns 1, so null sorts before every instance.
        var other = (ImproperProgressActualsGroupProps?)obj;
        if (other == null)
        {
            return 1;
        }

        // Orders fields in this sequence: column header node, period, phase, start kind (false
        // before true), number of actuals, then description. For example, with equal node ids and
        // periods 3 and 5, the result is negative at the period step and later fields are never
        // read.
        var result = _columnHeaderNodeId.CompareTo(other._columnHeaderNodeId);
        if (result != 0)
        {
            return result;
        }

        result = _periodId.CompareTo(other._periodId);
        if (result != 0)
        {
            return result;
        }

        result = _phase.CompareTo(other._phase, comp);
        if (result != 0)
        {
            return result;
        }

        result = _isStartKind.CompareTo(other._isStartKind);
        if (result != 0)
        {
            return result;
        }

        result = _numActuals.CompareTo(other._numActuals);
        if (result != 0)
        {
            return result;
        }

        return _description.CompareTo(other._description, comp);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        // Folds the fields in reverse declaration order, each step computing seed + field + (hash
        // << 6) + (hash >> 2). The first step starts from hash 0, so it yields seed + description
        // hash. Arithmetic wraps silently in the default unchecked context. The same six fields
        // feed Equals, so equal instances hash alike.
        const int seed = -1640531527;
        var hash = 0;
        hash = seed + (_description.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = seed + (_numActuals + ((hash << 6) + (hash >> 2)));
        hash = seed + ((_isStartKind ? 1 : 0) + ((hash << 6) + (hash >> 2)));
        hash = seed + (_phase.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = seed + (_periodId + ((hash << 6) + (hash >> 2)));
        return seed + (_columnHeaderNodeId + ((hash << 6) + (hash >> 2)));
    }

    public sealed override int GetHashCode()
    {
        // The parameterless hash goes through F#'s generic equality comparer so that it matches
        // the comparer-based Equals.
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(ImproperProgressActualsGroupProps obj, IEqualityComparer comp)
    {
        // Only phase and description use the supplied comparer; the int and bool fields are
        // compared directly.
        return obj != null
            && _columnHeaderNodeId == obj._columnHeaderNodeId
            && _periodId == obj._periodId
            && _phase.Equals(obj._phase, comp)
            && _isStartKind == obj._isStartKind
            && _numActuals == obj._numActuals
            && _description.Equals(obj._description, comp);
    }

    public bool Equals(object? obj, IEqualityComparer comp)
    {
        return obj is ImproperProgressActualsGroupProps other && Equals(other, comp);
    }

    public bool IsSortable => false;

    /// <summary>
    /// This overload uses the phase and description types' own Equals instead of an F# comparer.
    /// </summary>
    public bool Equals(ImproperProgressActualsGroupProps obj)
    {
        return obj != null
            && _columnHeaderNodeId == obj._columnHeaderNodeId
            && _periodId == obj._periodId
            && _phase.Equals(obj._phase)
            && _isStartKind == obj._isStartKind
            && _numActuals == obj._numActuals
            && _description.Equals(obj._description);
    }

    public sealed override bool Equals(object? obj)
    {
        return obj is ImproperProgressActualsGroupProps other && Equals(other);
    }
}

/// <summary>
/// Single improper progress actual.
/// </summary>
[Serializable]
public sealed class ImproperProgressActualProps : IEquatable<ImproperProgressActualProps>, IStructuralEquatable, IComparable<ImproperProgressActualProps>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Code, Name, Column0 and Column1 further down are display aliases for actCode, actName,
    /// beforeFloat and afterFloat, reading the same fields.
    /// </summary>
    internal bool _isStart;
    internal int _actId;
    internal int _beforeDate;
    internal int _trueBeforeDate;
    internal int _afterDate;
    internal string _actCode;
    internal string _actName;
    internal int _beforeFloat;
    internal int _afterFloat;
    internal bool _hasImpact;

    /// <summary>
    /// TRUE if it is a start-type actual.
    /// </summary>
    public bool isStart => _isStart;

    /// <summary>
    /// The actual's ID.
    /// </summary>
    public int actId => _actId;

    /// <summary>
    /// The before date of the (start/finish) actual.
    /// </summary>
    public int beforeDate => _beforeDate;

    /// <summary>
    /// The true before date of the (start/finish) actual.
    /// </summary>
    public int trueBeforeDate => _trueBeforeDate;

    /// <summary>
    /// The after date of the (start/finish) actual.
    /// </summary>
    public int afterDate => _afterDate;

    /// <summary>
    /// The actual's activity code.
    /// </summary>
    public string actCode => _actCode;

    /// <summary>
    /// The actual's name.
    /// </summary>
    public string actName => _actName;

    /// <summary>
    /// The actual's before float.
    /// </summary>
    public int beforeFloat => _beforeFloat;

    /// <summary>
    /// The actual's after float.
    /// </summary>
    public int afterFloat => _afterFloat;

    /// <summary>
    /// TRUE if the act has progress impact - otherwise FALSE.
    /// </summary>
    public bool hasImpact => _hasImpact;

    /// <summary>
    /// Creates an improper actual.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ImproperProgressActualProps))]
    public ImproperProgressActualProps(bool isStart, int actId, int beforeDate, int trueBeforeDate, int afterDate, string actCode, string actName, int beforeFloat, int afterFloat, bool hasImpact)
    {
        // The strings are stored without null checks, so actCode and actName, and the Code and
        // Name aliases, may be null.
        _isStart = isStart;
        _actId = actId;
        _beforeDate = beforeDate;
        _trueBeforeDate = trueBeforeDate;
        _afterDate = afterDate;
        _actCode = actCode;
        _actName = actName;
        _beforeFloat = beforeFloat;
        _afterFloat = afterFloat;
        _hasImpact = hasImpact;
    }

    public override string ToString()
    {
        // Formatted the same way as the group type, through the F# "%+A" structured printer.
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ImproperProgressActualProps, string>, Unit, string, string, ImproperProgressActualProps>("%+A")).Invoke(this);
    }

    public int CompareTo(ImproperProgressActualProps obj)
    {
        // Orders by isStart first (false before true), then by actId, and leaves the remaining
        // fields to CompareAfterActId. A null argument sorts as smaller and returns 1.
        if (obj == null)
        {
            return 1;
        }

        var result = _isStart.CompareTo(obj._isStart);
        if (result != 0)
        {
            return result;
        }

        result = _actId.CompareTo(obj._actId);
        if (result != 0)
        {
            return result;
        }

        return ImproperProgressActualPropsOps.CompareAfterActId(this, obj, null);
    }

    public int CompareTo(object? obj)
    {
        // A non-matching type makes this cast throw; null reaches the typed overload and returns
        // 1.
        return CompareTo((ImproperProgressActualProps)obj);
    }

    public int CompareTo(object? obj, IComparer comp)
    {
        // Here only isStart is compared locally; actId and everything after it go to
        // CompareAfterIsStart, which receives null and not comp.
        var other = (ImproperProgressActualProps?)obj;
        if (other == null)
        {
            return 1;
        }

        var result = _isStart.CompareTo(other._isStart);
        if (result != 0)
        {
            return result;
        }

        return ImproperProgressActualPropsOps.CompareAfterIsStart(this, other, null);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        // The comparer argument is not forwarded; HashFields gets null, so this and the
        // parameterless GetHashCode produce the same value.
        return ImproperProgressActualPropsOps.HashFields(this, null);
    }

    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(ImproperProgressActualProps obj, IEqualityComparer comp)
    {
        // isStart is checked here before the helper looks at the rest of the fields.
        return obj != null
            && _isStart == obj._isStart
            && ImproperProgressActualPropsOps.EqualsAfterIsStart(this, obj, null);
    }

    public bool Equals(object? obj, IEqualityComparer comp)
    {
        return obj is ImproperProgressActualProps other && Equals(other, comp);
    }

    /// <summary>
    /// Display Code property for widgetry.
    /// </summary>
    public string Code => _actCode;

    /// <summary>
    /// Display Name property for widgetry.
    /// </summary>
    public string Name => _actName;

    /// <summary>
    /// Display Column0 property for widgetry.
    /// </summary>
    public int Column0 => _beforeFloat;

    /// <summary>
    /// Display Column1 property for widgetry.
    /// </summary>
    public int Column1 => _afterFloat;

    public bool Equals(ImproperProgressActualProps obj)
    {
        // This overload compares isStart inside EqualsAllFields instead of checking it first, as
        // the comparer overload above does.
        return obj != null && ImproperProgressActualPropsOps.EqualsAllFields(this, obj, null);
    }

    public sealed override bool Equals(object? obj)
    {
        return obj is ImproperProgressActualProps other && Equals(other);
    }
}
