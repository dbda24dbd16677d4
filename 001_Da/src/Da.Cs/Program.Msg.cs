/*
 * Wraps cases of the nested Msg type in small viewer classes, one per case. Each class takes the
 * case instance in its constructor, keeps it in an internal _obj field and republishes that case's
 * payload fields as read-only properties. The classes hold no other state, so each property always
 * shows the current contents of the wrapped message. Property names follow the case's field names:
 * positional payloads appear as Item, Item1 and Item2, and named payloads keep their own names.
 */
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
            internal partial class OnGanttExportCompleteDebugTypeProxy
            {
                /// <summary>
                /// DebuggerNonUserCode marks the property so the debugger treats it as non-user
                /// code and steps over it. The other members in this file carry the same attribute
                /// for the same reason.
                /// </summary>
                [DebuggerNonUserCode]
                public Cancellable<FSharpValueOption<ExportError>> Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // Returns the case's single payload as stored: a Cancellable over an
                        // optional ExportError. No unwrapping or cancellation check happens here,
                        // so a viewer sees the wrapper itself.
                        return _obj.item;
                    }
                }
            }

            /// <summary>
            /// Viewer for the SetLabelsMode case, whose only payload is a LabelsMode value exposed
            /// as Item. The same structure of constructor, _obj field and getters repeats in each
            /// class below.
            /// </summary>
            internal class SetLabelsModeDebugTypeProxy
            {
                /// <summary>
                /// Assigned only by the constructor and never reassigned in this class. Every
                /// getter dereferences it, so a proxy built with null fails with
                /// NullReferenceException on the first property read rather than at construction.
                /// </summary>
                internal Msg.SetLabelsMode _obj;

                /// <summary>
                /// DynamicDependency tells the trimmer that whenever this constructor is kept, it
                /// must also keep every public and non-public field and property of Msg, not only
                /// the fields the getters name directly. Removing it would let trimming drop
                /// members that are reached only by reflection over Msg.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public SetLabelsModeDebugTypeProxy(Msg.SetLabelsMode obj)
                {
                    // Stores the reference without copying or validating it, so the proxy always
                    // mirrors the live message object.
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

            /// <summary>
            /// Viewer for SetColorsMode, exposing its ColorsMode payload as Item with the same
            /// structure as the labels-mode proxy above.
            /// </summary>
            internal class SetColorsModeDebugTypeProxy
            {
                internal Msg.SetColorsMode _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public SetColorsModeDebugTypeProxy(Msg.SetColorsMode obj)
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

            /// <summary>
            /// Viewer for SetIsLegendPaneExpanded, whose payload is a single boolean flag.
            /// </summary>
            internal class SetIsLegendPaneExpandedDebugTypeProxy
            {
                internal Msg.SetIsLegendPaneExpanded _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public SetIsLegendPaneExpandedDebugTypeProxy(Msg.SetIsLegendPaneExpanded obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public bool Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // bool is a value type, so the getter hands back a copy and nothing done
                        // with the result can change the message.
                        return _obj.item;
                    }
                }
            }

            /// <summary>
            /// Viewer for SetPartitionScheme, exposing the TimelinePartitionScheme it carries.
            /// </summary>
            internal class SetPartitionSchemeDebugTypeProxy
            {
                internal Msg.SetPartitionScheme _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public SetPartitionSchemeDebugTypeProxy(Msg.SetPartitionScheme obj)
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

            /// <summary>
            /// Viewer for SetShowDelayAnnotations, whose payload is again one boolean read straight
            /// from the case's item field.
            /// </summary>
            internal class SetShowDelayAnnotationsDebugTypeProxy
            {
                internal Msg.SetShowDelayAnnotations _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public SetShowDelayAnnotationsDebugTypeProxy(Msg.SetShowDelayAnnotations obj)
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

            /// <summary>
            /// Wraps SetNodeExpansion, which carries two positional values. The int goes to Item1
            /// and the bool to Item2, matching the case's item1 and item2 fields in that order.
            /// </summary>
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
                        // Reads the first positional field. Swapping the getters here would show
                        // the int and bool under the wrong labels, because the types line up with
                        // item1 and item2 only in this order.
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

            /// <summary>
            /// Wraps SetIsFindActive. Its two boolean fields are named rather than positional, so
            /// the getters read the underscore-prefixed fields and the properties keep the
            /// lower-case names isActive and openSearchAutomatically.
            /// </summary>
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
                        // The second named flag is read independently of the first. The wrapper
                        // does not enforce any combination, so any pairing of true and false
                        // stored in the message is shown as is.
                        return _obj._openSearchAutomatically;
                    }
                }
            }

            /// <summary>
            /// Wraps SetActivityToFind, which mixes both field styles. The first payload is
            /// positional (item1) and the second is named (_focusOnActivity).
            /// </summary>
            internal class SetActivityToFindDebugTypeProxy
            {
                internal Msg.SetActivityToFind _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public SetActivityToFindDebugTypeProxy(Msg.SetActivityToFind obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public FSharpValueOption<ElementHandle> Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // FSharpValueOption is a struct, so this returns a copy of the optional
                        // ElementHandle. The copy may be ValueNone, and callers must check that
                        // before reading a value.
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

            /// <summary>
            /// Viewer for SetTargetActivityView. Unlike SetActivityToFind, its ElementHandle
            /// payload is not optional, so Item is the handle itself.
            /// </summary>
            internal class SetTargetActivityViewDebugTypeProxy
            {
                internal Msg.SetTargetActivityView _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public SetTargetActivityViewDebugTypeProxy(Msg.SetTargetActivityView obj)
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

            /// <summary>
            /// Viewer for EditNearCritical, exposing its double payload unchanged. No rounding or
            /// range check happens here, so values such as NaN or negatives appear exactly as
            /// stored.
            /// </summary>
            internal class EditNearCriticalDebugTypeProxy
            {
                internal Msg.EditNearCritical _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public EditNearCriticalDebugTypeProxy(Msg.EditNearCritical obj)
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

            /// <summary>
            /// Wraps UpdatePanes, which has three fields: a positional PaneStates in item1, plus
            /// the named fields _setting (a string) and _state (a ScreenPaneState).
            /// </summary>
            internal class UpdatePanesDebugTypeProxy
            {
                internal Msg.UpdatePanes _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public UpdatePanesDebugTypeProxy(Msg.UpdatePanes obj)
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
                        // Returns the string reference held by the message without checking it, so
                        // whatever the message stores, including null, is what this property
                        // yields.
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

            /// <summary>
            /// Viewer for UpdateGanttColumns, whose payload is an array of GanttColumn.
            /// </summary>
            internal class UpdateGanttColumnsDebugTypeProxy
            {
                internal Msg.UpdateGanttColumns _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public UpdateGanttColumnsDebugTypeProxy(Msg.UpdateGanttColumns obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public GanttColumn[] Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // Returns the same array instance the message holds, not a copy. Anything
                        // that writes into the returned array changes the column list stored in
                        // the message.
                        return _obj.item;
                    }
                }
            }

            /// <summary>
            /// Viewer for ReanalysisCompletedAfterTargetChanged. This proxy and the two after it
            /// have the same shape, each exposing one PartitionedDataset as Item.
            /// </summary>
            internal class ReanalysisCompletedAfterTargetChangedDebugTypeProxy
            {
                internal Msg.ReanalysisCompletedAfterTargetChanged _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public ReanalysisCompletedAfterTargetChangedDebugTypeProxy(Msg.ReanalysisCompletedAfterTargetChanged obj)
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

            /// <summary>
            /// Viewer for ReanalysisCompletedAfterNearCriticalEdit. Its structure matches the other
            /// reanalysis proxies; only the wrapped case type differs.
            /// </summary>
            internal class ReanalysisCompletedAfterNearCriticalEditDebugTypeProxy
            {
                internal Msg.ReanalysisCompletedAfterNearCriticalEdit _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public ReanalysisCompletedAfterNearCriticalEditDebugTypeProxy(Msg.ReanalysisCompletedAfterNearCriticalEdit obj)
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

            /// <summary>
            /// Viewer for ReanalysisCompletedAfterAnalysisSettingsUpdated, again with one
            /// PartitionedDataset payload.
            /// </summary>
            internal class ReanalysisCompletedAfterAnalysisSettingsUpdatedDebugTypeProxy
            {
                internal Msg.ReanalysisCompletedAfterAnalysisSettingsUpdated _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public ReanalysisCompletedAfterAnalysisSettingsUpdatedDebugTypeProxy(Msg.ReanalysisCompletedAfterAnalysisSettingsUpdated obj)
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

            /// <summary>
            /// Wraps SelectNetworkNode, which carries a NodeClickType in item1 and an int in item2.
            /// Both are exposed positionally.
            /// </summary>
            internal class SelectNetworkNodeDebugTypeProxy
            {
                internal Msg.SelectNetworkNode _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public SelectNetworkNodeDebugTypeProxy(Msg.SelectNetworkNode obj)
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

            /// <summary>
            /// Viewer for SetAnnotationPages, whose payload is an AnnotationPage array.
            /// </summary>
            internal class SetAnnotationPagesDebugTypeProxy
            {
                internal Msg.SetAnnotationPages _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public SetAnnotationPagesDebugTypeProxy(Msg.SetAnnotationPages obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public AnnotationPage[] Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // As with the Gantt columns, this hands out the message's own array
                        // reference, so changes to its elements are visible through the message.
                        return _obj.item;
                    }
                }
            }

            /// <summary>
            /// Viewer for GoToNetworkActivity. Its payload is an optional int rather than a plain
            /// int, so the getter can yield ValueNone.
            /// </summary>
            internal class GoToNetworkActivityDebugTypeProxy
            {
                internal Msg.GoToNetworkActivity _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public GoToNetworkActivityDebugTypeProxy(Msg.GoToNetworkActivity obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public FSharpValueOption<int> Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // Returns a copy of the struct FSharpValueOption<int>. Reading Value on a
                        // ValueNone result throws, so callers should test IsSome first.
                        return _obj.item;
                    }
                }
            }

            /// <summary>
            /// Wraps GoToGanttActivity, which pairs a positional optional int (item1) with a named
            /// ActivityFocusBehavior field.
            /// </summary>
            internal class GoToGanttActivityDebugTypeProxy
            {
                internal Msg.GoToGanttActivity _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public GoToGanttActivityDebugTypeProxy(Msg.GoToGanttActivity obj)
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

                /// <summary>
                /// The property keeps the case field's spelling, focusBehvaior, and reads
                /// _focusBehvaior. If the case field is renamed, this getter has to change with it.
                /// </summary>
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

            internal partial class ChangeRevisionSortKeyDebugTypeProxy
            {
                /// <summary>
                /// Wraps ChangeRevisionSortKey. As in the other proxies, this reference is set once
                /// by the constructor below and read by the getter.
                /// </summary>
                internal Msg.ChangeRevisionSortKey _obj;

                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                public ChangeRevisionSortKeyDebugTypeProxy(Msg.ChangeRevisionSortKey obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Named Item1 even though it is this proxy's only property, because it mirrors the
                /// case's item1 field; it returns a SyntheticEventKind.
                /// </summary>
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
