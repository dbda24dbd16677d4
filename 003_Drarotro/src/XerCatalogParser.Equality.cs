using System;
using System.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace Drarotro;

/// <summary>The structural equality and comparison members of the catalogue types that their files lack.</summary>
public static partial class XerCatalogParser
{
    /// <summary>
    /// The order here fixes both hash and equality; xerId must stay first, as
    /// equalsCatalogProjectAfterXerId skips index 0.
    /// </summary>
    static object[] fieldsOf(CatalogProject p) =>
        new object[] { p.xerId, p.containingFile, p.projectId, p.projectName, p.dataDate, p.rawDataDate, p.plannedStart, p.currentFinish,
            p.mustFinishBy, p.isExternalStub, p.origProjectId, p.numActivities, p.lastActivities, p.selectedActivityDates, p.externals, p.createDate };

    static object[] fieldsOf(CatalogProject2 p) =>
        new object[] { p._xerId, p._containingFile, p._projectId, p._projectName, p._dataDate, p._rawDataDate, p._plannedStart, p._currentFinish, p._mustFinishBy, p._isExternalStub, p._baseDate, p._calendars, p._activities, p._activityIdNameIndices, p._externalRelationshipProjects };

    static int hashFields(IEqualityComparer comp, object[] fields)
    {
        int num = 0;
        // Fields are folded from last to first, each step mixing the running value by shifts, so
        // reordering fieldsOf changes every hash; the sums wrap on overflow.
        for (int i = fields.Length - 1; i >= 0; i--)
            num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, fields[i]) + ((num << 6) + (num >> 2)));
        return num;
    }

    /// <summary>Fields <paramref name="from"/> on are equal, with <paramref name="comp"/>, or by F#'s = when it is null.</summary>
    static bool fieldsEqual(object[] x, object[] y, int from, IEqualityComparer comp)
    {
        // x and y come from the same fieldsOf overload, so their lengths match.
        for (int i = from; i < x.Length; i++)
            if (!(comp == null ? HashCompare.GenericEqualityERIntrinsic(x[i], y[i]) : HashCompare.GenericEqualityWithComparerIntrinsic(comp, x[i], y[i])))
                return false;
        return true;
    }

    /// <summary>CatalogProject's hash.</summary>
    internal static int hashCatalogProject(IEqualityComparer comp, CatalogProject @this, Unit unitVar) => hashFields(comp, fieldsOf(@this));

    /// <summary>CatalogProject's fields after xerId are equal.</summary>
    internal static bool equalsCatalogProjectAfterXerId(CatalogProject @this, CatalogProject obj, IEqualityComparer comp, Unit unitVar) =>
        fieldsEqual(fieldsOf(@this), fieldsOf(obj), 1, comp);

    /// <summary>CatalogProject's equality.</summary>
    internal static bool equalsCatalogProject(CatalogProject @this, CatalogProject obj, Unit unitVar) =>
        obj != null && fieldsEqual(fieldsOf(@this), fieldsOf(obj), 0, null);

    public sealed partial class CatalogProject2
    {
        public int GetHashCode(IEqualityComparer comp) => hashFields(comp, fieldsOf(this));

        public override int GetHashCode() => GetHashCode(GenericEqualityComparer);

        public bool Equals(object obj, IEqualityComparer comp) => obj is CatalogProject2 other && fieldsEqual(fieldsOf(this), fieldsOf(other), 0, comp);

        public bool Equals(CatalogProject2 obj) => obj != null && fieldsEqual(fieldsOf(this), fieldsOf(obj), 0, null);

        /// <summary>
        /// A non-CatalogProject2 becomes null here and so compares unequal.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as CatalogProject2);
    }

    public partial class ParseFileCatalogError
    {
        /// <summary>
        /// Cases that carry no item give null, so their hash and equality rest on _tag alone.
        /// </summary>
        object caseItem => this switch
        {
            FileNotFound e => e.item,
            MissingTable e => e._tableName,
            TableMissingFieldsLine e => e._tableName,
            TableIsMissingFields e => e._tableName,
            FileOpenUnknown e => e.item,
            Unknown e => e.item,
            _ => null
        };

        /// <summary>
        /// Same mixing as hashFields for one field, but seeded with _tag so equal items under
        /// different cases hash apart.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, caseItem) + ((_tag << 6) + (_tag >> 2)));

        public override int GetHashCode() => GetHashCode(GenericEqualityComparer);

        public bool Equals(object obj, IEqualityComparer comp) =>
            obj is ParseFileCatalogError other && _tag == other._tag && HashCompare.GenericEqualityWithComparerIntrinsic(comp, caseItem, other.caseItem);

        public bool Equals(ParseFileCatalogError obj) => obj != null && _tag == obj._tag && HashCompare.GenericEqualityERIntrinsic(caseItem, obj.caseItem);

        public override bool Equals(object obj) => Equals(obj as ParseFileCatalogError);
    }

    public abstract partial class ActualLastActivitiesResult
    {
        /// <summary>
        /// The comparer is ignored; the hash is the plain GetHashCode.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => GetHashCode();

        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as ActualLastActivitiesResult);

        /// <summary>
        /// An argument of another type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) => CompareTo((ActualLastActivitiesResult)obj);
    }
}
