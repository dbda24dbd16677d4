/*
 * Defines two immutable event records, each holding an activity id plus a before value and an
 * after value, one for a WBS node change and one for a name change. Both have value semantics:
 * equality, hashing and ordering all use the three int fields, and ordering checks actId first,
 * then the before value, then the after value. Text output goes through F# structured printing,
 * and the structural interfaces let F# comparison and collections treat these events like F#
 * records.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Da;

[Serializable]
public sealed class ActivityWbsNodeChangedEvent :
    IEquatable<ActivityWbsNodeChangedEvent>,
    IStructuralEquatable,
    IComparable<ActivityWbsNodeChangedEvent>,
    IComparable,
    IStructuralComparable
{
    /// <summary>
    /// Backing fields are assigned in the constructor, and nothing shown writes them afterwards;
    /// CompareTo and Equals read the other instance's fields directly.
    /// </summary>
    internal int actIdField;
    internal int beforeNodeField;
    internal int afterNodeField;

    public int actId => this.actIdField;
    public int beforeNode => this.beforeNodeField;
    public int afterNode => this.afterNodeField;

    /// <summary>
    /// DynamicDependency keeps this type's fields and properties when the app is trimmed, so
    /// reflection over them, as in %A printing, still finds them.
    /// </summary>
    [DynamicDependency(
        DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
        DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(ActivityWbsNodeChangedEvent))]
    public ActivityWbsNodeChangedEvent(int actId, int beforeNode, int afterNode)
    {
        this.actIdField = actId;
        this.beforeNodeField = beforeNode;
        this.afterNodeField = afterNode;
    }

    /// <summary>
    /// %+A prints the record with its field names and values, using F# reflection-based formatting.
    /// </summary>
    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActivityWbsNodeChangedEvent, string>>(
            new PrintfFormat<FSharpFunc<ActivityWbsNodeChangedEvent, string>, Unit, string, string, ActivityWbsNodeChangedEvent>("%+A"))
        .Invoke(this);

    /// <summary>
    /// Lexicographic order: actId decides, ties fall to beforeNode, then to afterNode. For example,
    /// (1,5,2) sorts before (1,6,0) because 5 &lt; 6. A null argument counts as smaller, so the
    /// result is 1.
    /// </summary>
    public int CompareTo(ActivityWbsNodeChangedEvent obj)
    {
        if (obj == null) { return 1; }
        int result = this.actIdField.CompareTo(obj.actIdField);
        if (result != 0) { return result; }
        result = this.beforeNodeField.CompareTo(obj.beforeNodeField);
        if (result != 0) { return result; }
        return this.afterNodeField.CompareTo(obj.afterNodeField);
    }

    /// <summary>
    /// The cast throws InvalidCastException for any other type, while null passes the cast and
    /// reaches the null branch.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((ActivityWbsNodeChangedEvent)obj);

    /// <summary>
    /// The supplied comparer is not used; ordering is always the typed comparison above.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((ActivityWbsNodeChangedEvent)obj);

    /// <summary>
    /// Folds afterNode, beforeNode and actId in that order, mixing the running hash with shifts
    /// before adding each field; the comparer is not used. Starting from 0 the shift terms are
    /// zero, so the first step gives -1640531527 + afterNode.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        hash = -1640531527 + (this.afterNodeField + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.beforeNodeField + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.actIdField + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The comparer is ignored, so equality is exactly the field-by-field check below.
    /// </summary>
    public bool Equals(ActivityWbsNodeChangedEvent obj, IEqualityComparer comp) => Equals(obj);

    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is ActivityWbsNodeChangedEvent other && Equals(other, comp);

    /// <summary>
    /// obj != null is a reference check, since the type defines no == operator. Two events are
    /// equal when all three ints match.
    /// </summary>
    public bool Equals(ActivityWbsNodeChangedEvent obj) =>
        obj != null &&
        this.actIdField == obj.actIdField &&
        this.beforeNodeField == obj.beforeNodeField &&
        this.afterNodeField == obj.afterNodeField;

    public override bool Equals(object obj) =>
        obj is ActivityWbsNodeChangedEvent other && Equals(other);
}

/// <summary>
/// Same shape as the WBS event, with beforeName and afterName held as ints in the same roles for
/// ordering, hashing and equality.
/// </summary>
[Serializable]
public sealed class ActivityNameChangedEvent :
    IEquatable<ActivityNameChangedEvent>,
    IStructuralEquatable,
    IComparable<ActivityNameChangedEvent>,
    IComparable,
    IStructuralComparable
{
    internal int actIdField;
    internal int beforeNameField;
    internal int afterNameField;

    public int actId => this.actIdField;
    public int beforeName => this.beforeNameField;
    public int afterName => this.afterNameField;

    [DynamicDependency(
        DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
        DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(ActivityNameChangedEvent))]
    public ActivityNameChangedEvent(int actId, int beforeName, int afterName)
    {
        this.actIdField = actId;
        this.beforeNameField = beforeName;
        this.afterNameField = afterName;
    }

    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActivityNameChangedEvent, string>>(
            new PrintfFormat<FSharpFunc<ActivityNameChangedEvent, string>, Unit, string, string, ActivityNameChangedEvent>("%+A"))
        .Invoke(this);

    /// <summary>
    /// Orders by actId, then beforeName, then afterName; a null argument gives 1.
    /// </summary>
    public int CompareTo(ActivityNameChangedEvent obj)
    {
        if (obj == null) { return 1; }
        int result = this.actIdField.CompareTo(obj.actIdField);
        if (result != 0) { return result; }
        result = this.beforeNameField.CompareTo(obj.beforeNameField);
        if (result != 0) { return result; }
        return this.afterNameField.CompareTo(obj.afterNameField);
    }

    public int CompareTo(object obj) => CompareTo((ActivityNameChangedEvent)obj);

    public int CompareTo(object obj, IComparer comp) => CompareTo((ActivityNameChangedEvent)obj);

    /// <summary>
    /// Same fold as the WBS event, in the order afterName, beforeName, actId. An event here and a
    /// WBS event with the same three ints therefore hash alike.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        hash = -1640531527 + (this.afterNameField + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.beforeNameField + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.actIdField + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(ActivityNameChangedEvent obj, IEqualityComparer comp) => Equals(obj);

    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is ActivityNameChangedEvent other && Equals(other, comp);

    public bool Equals(ActivityNameChangedEvent obj) =>
        obj != null &&
        this.actIdField == obj.actIdField &&
        this.beforeNameField == obj.beforeNameField &&
        this.afterNameField == obj.afterNameField;

    /// <summary>
    /// The type test means a WBS event with the same numbers is never equal to this one.
    /// </summary>
    public override bool Equals(object obj) =>
        obj is ActivityNameChangedEvent other && Equals(other);
}
