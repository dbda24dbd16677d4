// The Program.Msg data cases as classes (the factories in App.cs and
// Da/Program.Msg.Constructors.cs build them, Da/Program.Msg.Comparison.cs compares them, Da/Program.Update.cs reads them):
// written in the shape of their neighbours in Da/Program.Msg.CaseTypes.cs, with the field names their readers use.
using System;
using Da.Shared;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Program
    {
        public partial class Msg
        {
            /// <summary>
            /// The tags continue from 44. The gaps (53, 55 to 60) belong to cases declared
            /// elsewhere, and none of these numbers may be reused.
            /// </summary>
            [Serializable]
            public class SetLabelsMode : Msg
            {
                internal readonly LabelsMode item;
                internal SetLabelsMode(LabelsMode item) : base(44) { this.item = item; }
                public LabelsMode Item => item;
            }

            [Serializable]
            public class SetColorsMode : Msg
            {
                internal readonly ColorsMode item;
                internal SetColorsMode(ColorsMode item) : base(45) { this.item = item; }
                public ColorsMode Item => item;
            }

            [Serializable]
            public class SetIsLegendPaneExpanded : Msg
            {
                internal readonly bool item;
                internal SetIsLegendPaneExpanded(bool item) : base(46) { this.item = item; }
                public bool Item => item;
            }

            [Serializable]
            public class SetPartitionScheme : Msg
            {
                internal readonly TimelinePartitionScheme item;
                internal SetPartitionScheme(TimelinePartitionScheme item) : base(47) { this.item = item; }
                public TimelinePartitionScheme Item => item;
            }

            [Serializable]
            public class SetShowDelayAnnotations : Msg
            {
                internal readonly bool item;
                internal SetShowDelayAnnotations(bool item) : base(48) { this.item = item; }
                public bool Item => item;
            }

            [Serializable]
            public class SetNodeExpansion : Msg
            {
                internal readonly int item1;
                internal readonly bool item2;
                /// <summary>
                /// Both fields are unnamed, so they are read by position as Item1 and Item2.
                /// </summary>
                internal SetNodeExpansion(int item1, bool item2) : base(49) { this.item1 = item1; this.item2 = item2; }
                public int Item1 => item1;
                public bool Item2 => item2;
            }

            [Serializable]
            public class SetIsFindActive : Msg
            {
                internal readonly bool _isActive;
                internal readonly bool _openSearchAutomatically;
                /// <summary>
                /// Named fields keep the underscore on the backing field and the lower-case
                /// accessor name their readers use.
                /// </summary>
                internal SetIsFindActive(bool isActive, bool openSearchAutomatically) : base(50) { _isActive = isActive; _openSearchAutomatically = openSearchAutomatically; }
                public bool isActive => _isActive;
                public bool openSearchAutomatically => _openSearchAutomatically;
            }

            [Serializable]
            public class SetActivityToFind : Msg
            {
                internal readonly FSharpValueOption<ElementHandle> item1;
                internal readonly bool _focusOnActivity;
                /// <summary>
                /// The first field is positional (Item1) and the second is named (focusOnActivity),
                /// so both accessor styles appear in one case.
                /// </summary>
                internal SetActivityToFind(FSharpValueOption<ElementHandle> item1, bool focusOnActivity) : base(51) { this.item1 = item1; _focusOnActivity = focusOnActivity; }
                public FSharpValueOption<ElementHandle> Item1 => item1;
                public bool focusOnActivity => _focusOnActivity;
            }

            [Serializable]
            public class SetTargetActivityView : Msg
            {
                internal readonly ElementHandle item;
                internal SetTargetActivityView(ElementHandle item) : base(52) { this.item = item; }
                public ElementHandle Item => item;
            }

            [Serializable]
            public class EditNearCritical : Msg
            {
                internal readonly double item;
                internal EditNearCritical(double item) : base(54) { this.item = item; }
                public double Item => item;
            }

            [Serializable]
            public class UpdatePanes : Msg
            {
                internal readonly PaneStates item1;
                internal readonly string _setting;
                internal readonly ScreenPaneState _state;
                /// <summary>
                /// A positional PaneStates is carried alongside the named setting and state.
                /// </summary>
                internal UpdatePanes(PaneStates item1, string setting, ScreenPaneState state) : base(61) { this.item1 = item1; _setting = setting; _state = state; }
                public PaneStates Item1 => item1;
                public string setting => _setting;
                public ScreenPaneState state => _state;
            }
        }
    }
}

namespace Da
{
    public static partial class Program
    {
        public partial class Msg
        {
            // The constructor and accessor of the case whose field is in Da/Program.Msg.CaseTypes.cs.
            public partial class SetGanttIsFilteringEnabled
            {
                /// <summary>
                /// Tag 32 follows SetGanttIsGroupedByWbs's 31.
                /// </summary>
                internal SetGanttIsFilteringEnabled(bool item) : base(32) { this.item = item; }
                public bool Item => item;
            }

            // The field and constructor of the case whose accessor is in Da/Program.Msg.ReanalysisCases.cs.
            public partial class UpdateGanttColumns
            {
                internal readonly GanttColumn[] item;
                /// <summary>
                /// The array is stored as given and not copied, so a caller who later mutates it
                /// changes what this message holds.
                /// </summary>
                internal UpdateGanttColumns(GanttColumn[] item) : base(62) { this.item = item; }
            }

            // The target and constructor of the OnGanttExportComplete debug view whose accessor is in Da.Cs/Program.Msg.cs.
            internal partial class OnGanttExportCompleteDebugTypeProxy
            {
                internal Msg.OnGanttExportComplete _obj;
                /// <summary>
                /// The proxy keeps the case it shows in _obj; the debug view's accessor reads it
                /// from there.
                /// </summary>
                public OnGanttExportCompleteDebugTypeProxy(Msg.OnGanttExportComplete obj) { _obj = obj; }
            }
        }
    }
}
