using System;
using System.IO;
using System.Threading.Tasks;

namespace Da
{
    public static partial class DatasetManagement
    {
        public static partial class Persistence
        {
            /// <Summary>
            /// Archives the stored dataset at the given index of the given merge set into the persistence root and
            /// returns that index once archiving has finished.
            /// </Summary>
            public static async Task<int> autoArchive(string persistenceRoot, int mergeSetIdx, int idx)
            {
                var openProjectModel = mergeSetList[mergeSetIdx];
                var osd = openProjectModel.storedDatasets[idx];
                var target = Path.Combine(persistenceRoot, $@"archive_{osd.datasetId.ToString()}");
                await Task.Run(() => osd.maybeUpdate(target));
                return idx;
            }
        }
    }
}
