using System.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da
{
    // The bodies of the records' structural hashing and equality, which their classes call by these names.
    public static partial class Types
    {
        /// <summary>
        /// Folds the fields from last to first, so the hash depends on their order. The arithmetic
        /// wraps on overflow, and an empty field array gives 0.
        /// </summary>
        static int hashFields(IEqualityComparer comp, object[] fields)
        {
            int hash = 0;
            for (int i = fields.Length - 1; i >= 0; i--)
                hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, fields[i]) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// The order is part of the contract. equalsProjectInfoAfterName slices from index 5
        /// (_dataDate onward, 10 of the 15 fields), so a field inserted before _dataDate changes
        /// what it compares.
        /// </summary>
        static object[] fields(ProjectInfoSDA x) => new object[]
        {
            x._xerId, x._containingFile, x._fileEncoding, x._projectId, x._projectName, x._dataDate, x._rawDataDate, x._plannedStart,
            x._currentFinish, x._mustFinishBy, x._defaultCalendarXerId, x._criticalPathType, x._isExternalStub, x._isInMergeMode, x._allFileProjects
        };

        /// <summary>ProjectInfoSDA's hash.</summary>
        internal static int hashProjectInfo(IEqualityComparer comp, ProjectInfoSDA x, Unit unitVar) => hashFields(comp, fields(x));

        /// <summary>ProjectInfoSDA's equality with a comparer.</summary>
        internal static bool equalsProjectInfo(ProjectInfoSDA x, ProjectInfoSDA y, IEqualityComparer comp, Unit unitVar) =>
            GenericEqualityWithComparerIntrinsic(comp, fields(x), fields(y));

        /// <summary>ProjectInfoSDA's equality of the fields after the project's name.</summary>
        internal static bool equalsProjectInfoAfterName(ProjectInfoSDA x, ProjectInfoSDA y, Unit unitVar) =>
            GenericEqualityERIntrinsic(fields(x)[5..], fields(y)[5..]);

        /// <summary>UnifiedCalendarVersion's hash.</summary>
        internal static int hashUnifiedCalendarVersion(IEqualityComparer comp, UnifiedCalendarVersion x, Unit unitVar) =>
            hashFields(comp, new object[] { x._id, x._calId, x._processedId, x._verName, x._calName, x._conversionFactors, x._firstProject });

        /// <summary>UnifiedWbsNode's hash, over its own fields: its parent and children lead back to it.</summary>
        internal static int hashUnifiedWbsNode(IEqualityComparer comp, UnifiedWbsNode x, Unit unitVar) =>
            hashFields(comp, new object[] { x._id, x._code, x._fullCode, x._initialName, x._depth });
    }
}
