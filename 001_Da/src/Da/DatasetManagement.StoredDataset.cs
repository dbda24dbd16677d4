using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    // The stored sets' equality, info file name and required data, the NodeStats comparison and the set folder's file names.
    public static partial class DatasetManagement
    {
        public static partial class Persistence
        {
            public sealed partial class SerializedDataset
            {
                public bool Equals(SerializedDataset obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

                public sealed override bool Equals(object obj) => obj is SerializedDataset other && Equals(other);
            }
        }

        public sealed partial class StoredDataset
        {
            /// The name of the file, in the stored set's folder, that holds its SerializedDatasetInfo
            /// (`Persistence.loadAllStoredDatasets` reads it back).
            public string DatasetInfoFileName => UiGlobals.savedDatasetMetaFileName;

            /// Whether the set lacks what its info file must hold (as `SerializedDatasetInfo.IsMissingRequiredData`:
            /// the dates and id are always set here, so only the name can be missing).
            public bool IsMissingRequiredData => name == null;
        }

        /// The NodeStats fields after the first, compared in order (NodeStats.CompareTo compares the first).
        internal static int CompareNodeStatsFields(NodeStats a, NodeStats b, IComparer comp)
        {
            int c = a._numActiveNodesWithStorageErrors.CompareTo(b._numActiveNodesWithStorageErrors);
            if (c != 0) return c;
            c = a._numActiveSnapshotsWithDataErrors.CompareTo(b._numActiveSnapshotsWithDataErrors);
            if (c != 0) return c;
            c = ((IComparable)a._snapshotsWithDuplicateDataDates).CompareTo(b._snapshotsWithDuplicateDataDates);
            if (c != 0) return c;
            c = ((IComparable)a._removableNodes).CompareTo(b._removableNodes);
            if (c != 0) return c;
            return string.CompareOrdinal(a._nameSuggestion, b._nameSuggestion);
        }

        internal static int CompareNodeStatsFieldsWith(IComparer comp, NodeStats a, NodeStats b, IComparer _) =>
            CompareNodeStatsFields(a, b, comp);
    }

    /// The file names of a stored analysis set's folder.
    internal static class UiGlobals
    {
        /// The stored set's tree of folders and XER files, with its snapshots (`Persistence.saveDataset`).
        internal const string savedDatasetFileName = "dataset";
        /// The stored set's name, encoding and dates (`Persistence.loadAllStoredDatasets` reads "info").
        internal const string savedDatasetMetaFileName = "info";
    }
}
