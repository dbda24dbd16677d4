// Revisions: the report export's precomputed table metadata (Da/Report.Export/Export.cs computes it once before the
// workbooks are written and hands it to every period writer).
using System.Collections.Generic;
using Da.Report;

namespace Da
{
    public static partial class Revisions
    {
        /// What the export's tables need from the whole dataset, computed once: each period's revision tables
        /// (ReportUtils.prepareRevisionTableInfo, in period order).
        public sealed class PrecomputedMetadata
        {
            public PrecomputedMetadata(List<ReportUtils.PeriodRevisionInfo> revisionOutputs)
            {
                this.revisionOutputs = revisionOutputs;
            }

            public List<ReportUtils.PeriodRevisionInfo> revisionOutputs { get; }
        }

        /// Computes the tables' metadata of the report (called by Main.export before the workbooks are written).
        public static PrecomputedMetadata precomputeTableMetadata(DelayCalculation.PartitionedDataset partitioned, Core.ReportData reportData,
            DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache) =>
            new PrecomputedMetadata(ReportUtils.prepareRevisionTableInfo(partitioned, reportData));
    }
}
