using Da.Shared;
using static Da.DelayCalculation;
using static Da.Gantt;
using Microsoft.FSharp.Core;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using static Da.Types;

namespace Da
{
    using Msg = Program.Msg;

    public static partial class Program
    {
        public partial class Msg
        {
            internal partial class dq
            {
                [DebuggerNonUserCode]
                public Cancellable<FSharpValueOption<ExportError>> Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            internal class dr
            {
                internal Msg.SetLabelsMode _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public dr(Msg.SetLabelsMode obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public LabelsMode Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            internal class ds
            {
                internal Msg.SetColorsMode _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public ds(Msg.SetColorsMode obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public ColorsMode Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            internal class du
            {
                internal Msg.SetIsLegendPaneExpanded _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public du(Msg.SetIsLegendPaneExpanded obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public bool Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            internal class dv
            {
                internal Msg.SetPartitionScheme _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public dv(Msg.SetPartitionScheme obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public TimelinePartitionScheme Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            internal class dw
            {
                internal Msg.SetShowDelayAnnotations _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public dw(Msg.SetShowDelayAnnotations obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public bool Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            internal class dx
            {
                internal Msg.SetNodeExpansion _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public dx(Msg.SetNodeExpansion obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public int Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public bool Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item2;
                    }
                }
            }

            internal class dy
            {
                internal Msg.SetIsFindActive _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public dy(Msg.SetIsFindActive obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public bool isActive
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj._isActive;
                    }
                }

                [DebuggerNonUserCode]
                public bool openSearchAutomatically
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj._openSearchAutomatically;
                    }
                }
            }

            internal class dz
            {
                internal Msg.SetActivityToFind _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public dz(Msg.SetActivityToFind obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public FSharpValueOption<ElementHandle> Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public bool focusOnActivity
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj._focusOnActivity;
                    }
                }
            }

            internal class ea
            {
                internal Msg.SetTargetActivityView _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public ea(Msg.SetTargetActivityView obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public ElementHandle Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            internal class eb
            {
                internal Msg.EditNearCritical _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public eb(Msg.EditNearCritical obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public double Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            internal class ec
            {
                internal Msg.UpdatePanes _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public ec(Msg.UpdatePanes obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public PaneStates Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public string setting
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj._setting;
                    }
                }

                [DebuggerNonUserCode]
                public ScreenPaneState state
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj._state;
                    }
                }
            }

            internal class ed
            {
                internal Msg.UpdateGanttColumns _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public ed(Msg.UpdateGanttColumns obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public GanttColumn[] Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            internal class ee
            {
                internal Msg.ReanalysisCompletedAfterTargetChanged _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public ee(Msg.ReanalysisCompletedAfterTargetChanged obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public PartitionedDataset Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            internal class ef
            {
                internal Msg.ReanalysisCompletedAfterNearCriticalEdit _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public ef(Msg.ReanalysisCompletedAfterNearCriticalEdit obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public PartitionedDataset Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            internal class eg
            {
                internal Msg.ReanalysisCompletedAfterAnalysisSettingsUpdated _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public eg(Msg.ReanalysisCompletedAfterAnalysisSettingsUpdated obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public PartitionedDataset Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            internal class eh
            {
                internal Msg.SelectNetworkNode _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public eh(Msg.SelectNetworkNode obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public NodeClickType Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public int Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item2;
                    }
                }
            }

            internal class ei
            {
                internal Msg.SetAnnotationPages _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public ei(Msg.SetAnnotationPages obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public AnnotationPage[] Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            internal class ej
            {
                internal Msg.GoToNetworkActivity _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public ej(Msg.GoToNetworkActivity obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public FSharpValueOption<int> Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            internal class ek
            {
                internal Msg.GoToGanttActivity _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public ek(Msg.GoToGanttActivity obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public FSharpValueOption<int> Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public ActivityFocusBehavior focusBehvaior
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj._focusBehvaior;
                    }
                }
            }

            internal partial class el
            {
                internal Msg.ChangeRevisionSortKey _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public el(Msg.ChangeRevisionSortKey obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public SyntheticEventKind Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item1;
                    }
                }
            }
        }
    }
}
