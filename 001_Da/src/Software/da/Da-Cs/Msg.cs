using System;

namespace Da
{
    public static partial class Program
    {
        public partial record Msg
        {
            public sealed partial record DatasetManagement(Da.DatasetManagement.Msg Item) : Msg(4) { }

            public sealed partial record NewVersionDetected(string Item) : Msg(5) { }

            public sealed partial record GoToVersionsWebpage(bool highlightCurrentVersion) : Msg(6) { }

            public sealed partial record GoToUrl(string url) : Msg(7) { }

            public sealed partial record DatasetInitialized(
                TimeSpan Item1,
                Guid Item2,
                string Item3,
                DelayCalculation.ScheduleInputsOutputsCache Item4,
                DelayCalculation.PartitionedDataset Item5) : Msg(8) { }
        }
    }
}
