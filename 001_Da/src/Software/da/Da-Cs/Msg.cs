/*
 * Defines message cases that each derive from Msg, keep readonly values set once by an internal
 * constructor, and expose them through read-only properties. Each constructor passes its own
 * integer, 4 through 8, to the Msg base constructor, so a case can be identified by that number as
 * well as by its type.
 */
using System;

namespace Da
{
    public static partial class Program
    {
        public partial class Msg
        {
            [Serializable]
            public sealed partial class DatasetManagement : Msg
            {
                internal readonly Da.DatasetManagement.Msg item;
                /// <summary>
                /// The wrapped message is stored as given, with no null check.
                /// </summary>
                internal DatasetManagement(Da.DatasetManagement.Msg item) : base(4) { this.item = item; }
                public Da.DatasetManagement.Msg Item => item;
            }

            [Serializable]
            public sealed partial class NewVersionDetected : Msg
            {
                internal readonly string item;
                internal NewVersionDetected(string item) : base(5) { this.item = item; }
                public string Item => item;
            }

            [Serializable]
            public sealed partial class GoToVersionsWebpage : Msg
            {
                internal readonly bool _highlightCurrentVersion;
                /// <summary>
                /// The flag is only stored; callers read it through the lowercase property.
                /// </summary>
                internal GoToVersionsWebpage(bool highlightCurrentVersion) : base(6) { _highlightCurrentVersion = highlightCurrentVersion; }
                public bool highlightCurrentVersion => _highlightCurrentVersion;
            }

            [Serializable]
            public sealed partial class GoToUrl : Msg
            {
                internal readonly string _url;
                /// <summary>
                /// The url string is kept as given; nothing here validates it.
                /// </summary>
                internal GoToUrl(string url) : base(7) { _url = url; }
                public string url => _url;
            }

            public partial class DatasetInitialized : Msg
            {
                internal readonly TimeSpan item1;
                /// <summary>
                /// The base receives 8 before the body assigns all five arguments; this declaration
                /// exposes Item1 through a property.
                /// </summary>
                internal DatasetInitialized(
                TimeSpan Item1,
                Guid Item2,
                string Item3,
                DelayCalculation.ScheduleInputsOutputsCache Item4,
                DelayCalculation.PartitionedDataset Item5) : base(8) { item1 = Item1; item2 = Item2; item3 = Item3; item4 = Item4; item5 = Item5; }
                public TimeSpan Item1 => item1;
            }
        }
    }
}
