/*
 * Defines the message cases built on the nested Msg base: each case is an immutable subclass that
 * carries one payload (or, for DatasetInitialized, four) and passes a fixed integer to the Msg
 * base constructor. The integers shown here are 9 to 18, 21, 24 and 27 to 31, and no two cases
 * share one. Each payload lives in an internal readonly field and is read only through a getter
 * property. The constructors are internal, so only code in this assembly can create these
 * messages, and a message cannot change once built.
 */
using System;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Program
    {
        public partial class Msg
        {
            public partial class DatasetInitialized : Msg
            {
                /// <summary>
                /// The four payload values sit in internal readonly fields, so after construction
                /// they can only be read, through Item2 to Item5, never replaced.
                /// </summary>
                internal readonly Guid item2;
                internal readonly string item3;
                internal readonly DelayCalculation.ScheduleInputsOutputsCache item4;
                internal readonly DelayCalculation.PartitionedDataset item5;

                /// <summary>
                /// Each getter returns its field unchanged; none of Item2 to Item5 does any
                /// checking, copying or conversion.
                /// </summary>
                public Guid Item2
                {
                    get { return item2; }
                }

                public string Item3
                {
                    get { return item3; }
                }

                public DelayCalculation.ScheduleInputsOutputsCache Item4
                {
                    get { return item4; }
                }

                public DelayCalculation.PartitionedDataset Item5
                {
                    get { return item5; }
                }
            }

            /// <summary>
            /// [Serializable] lets .NET runtime serialization write out this case's fields,
            /// including the readonly payload.
            /// </summary>
            [Serializable]
            public class CancelDatasetProcessing : Msg
            {
                /// <summary>
                /// Set only by the constructor below, so the step this message names is fixed once
                /// the message exists.
                /// </summary>
                internal readonly RestorationStep item;

                /// <summary>
                /// The base(9) argument is this case's number among the Msg cases; a new case needs
                /// a number that no case here already uses.
                /// </summary>
                internal CancelDatasetProcessing(RestorationStep item) : base(9)
                {
                    this.item = item;
                }

                public RestorationStep Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            public class SelectTimelineNode : Msg
            {
                /// <summary>
                /// The whole payload is a value option, so the message can carry no value at all
                /// (ValueNone). When present, it is a struct tuple of an optional int, a bool, an
                /// int and a SuperListBoxSelectionOffsetMode. Because the tuple is a struct,
                /// reading the property gives a copy, not a shared reference.
                /// </summary>
                internal readonly FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>> item;

                /// <summary>
                /// Stores the option as given, with no check on its contents, so ValueNone and any
                /// inner values are passed through unchanged.
                /// </summary>
                internal SelectTimelineNode(FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>> item) : base(10)
                {
                    this.item = item;
                }

                public FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>> Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            public class SelectActivity : Msg
            {
                internal readonly Da.Shared.SelectActivityArgs item;

                /// <summary>
                /// Same shape as the other single-payload cases: store the argument, pass this
                /// case's number (11) to the base.
                /// </summary>
                internal SelectActivity(Da.Shared.SelectActivityArgs item) : base(11)
                {
                    this.item = item;
                }

                public Da.Shared.SelectActivityArgs Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            public class FindActivity : Msg
            {
                internal readonly Da.Shared.FindActivityArgs item;

                internal FindActivity(Da.Shared.FindActivityArgs item) : base(12)
                {
                    this.item = item;
                }

                public Da.Shared.FindActivityArgs Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Carries a Da.Shared.Screen value, stored as given and readable through Item.
            /// </summary>
            [Serializable]
            public class SelectScreen : Msg
            {
                internal readonly Da.Shared.Screen item;

                internal SelectScreen(Da.Shared.Screen item) : base(13)
                {
                    this.item = item;
                }

                public Da.Shared.Screen Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            public class GoToReportSection : Msg
            {
                /// <summary>
                /// Unlike the other cases, the field is _sectionId and the getter is the lowercase
                /// sectionId, not Item. Code reading this case has to use that name.
                /// </summary>
                internal readonly int _sectionId;

                /// <summary>
                /// Any int is accepted; the section id is not checked for range or sign.
                /// </summary>
                internal GoToReportSection(int _sectionId) : base(14)
                {
                    this._sectionId = _sectionId;
                }

                public int sectionId
                {
                    get { return _sectionId; }
                }
            }

            [Serializable]
            public class SetProjectFinishChartSeriesMode : Msg
            {
                internal readonly Da.Shared.CurCumChartSeriesMode item;

                /// <summary>
                /// This case and SetProjectRemDurChartSeriesMode hold the same
                /// CurCumChartSeriesMode type. Only the class, with its base number 15 versus 17,
                /// tells which chart the mode belongs to.
                /// </summary>
                internal SetProjectFinishChartSeriesMode(Da.Shared.CurCumChartSeriesMode item) : base(15)
                {
                    this.item = item;
                }

                public Da.Shared.CurCumChartSeriesMode Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            public class SetProjectFinishChartXAxisMode : Msg
            {
                internal readonly Da.Shared.CurCumChartXAxisMode item;

                /// <summary>
                /// Likewise, this case (16) and SetProjectRemDurChartXAxisMode (18) share the
                /// CurCumChartXAxisMode payload type and differ only in class and number.
                /// </summary>
                internal SetProjectFinishChartXAxisMode(Da.Shared.CurCumChartXAxisMode item) : base(16)
                {
                    this.item = item;
                }

                public Da.Shared.CurCumChartXAxisMode Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            public class SetProjectRemDurChartSeriesMode : Msg
            {
                internal readonly Da.Shared.CurCumChartSeriesMode item;

                internal SetProjectRemDurChartSeriesMode(Da.Shared.CurCumChartSeriesMode item) : base(17)
                {
                    this.item = item;
                }

                public Da.Shared.CurCumChartSeriesMode Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            public class SetProjectRemDurChartXAxisMode : Msg
            {
                internal readonly Da.Shared.CurCumChartXAxisMode item;

                internal SetProjectRemDurChartXAxisMode(Da.Shared.CurCumChartXAxisMode item) : base(18)
                {
                    this.item = item;
                }

                public Da.Shared.CurCumChartXAxisMode Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            public class OnReportExportComplete : Msg
            {
                /// <summary>
                /// The payload nests a Cancellable around an optional ExportError, so it can hold
                /// an ExportError value or ValueNone inside that wrapper.
                /// </summary>
                internal readonly Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>> item;

                internal OnReportExportComplete(Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>> item) : base(21)
                {
                    this.item = item;
                }

                public Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>> Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            public class GanttSelectRow : Msg
            {
                /// <summary>
                /// The row is a value option: ValueNone is a possible payload as well as ValueSome
                /// with an int.
                /// </summary>
                internal readonly FSharpValueOption<int> item;

                /// <summary>
                /// Passes number 24 to the base and stores the optional row index without checking
                /// its range.
                /// </summary>
                internal GanttSelectRow(FSharpValueOption<int> item) : base(24)
                {
                    this.item = item;
                }

                public FSharpValueOption<int> Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            public class GanttChangeSelectedActivitySubView : Msg
            {
                /// <summary>
                /// Holds which SelectedActivityDetailsSubView to switch to; stored as given under
                /// number 27.
                /// </summary>
                internal readonly Da.Shared.SelectedActivityDetailsSubView item;

                internal GanttChangeSelectedActivitySubView(Da.Shared.SelectedActivityDetailsSubView item) : base(27)
                {
                    this.item = item;
                }

                public Da.Shared.SelectedActivityDetailsSubView Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            public class SetGanttLock : Msg
            {
                /// <summary>
                /// SetGanttLock, SetGanttSortFieldIsAscending, SetGanttIsGroupedByWbs and
                /// SetGanttIsFilteringEnabled all carry a single bool. They are told apart only by
                /// class and base number, not by payload type.
                /// </summary>
                internal readonly bool item;

                internal SetGanttLock(bool item) : base(28)
                {
                    this.item = item;
                }

                public bool Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            public class SetGanttSortField : Msg
            {
                internal readonly Da.Shared.ActivitySortField item;

                /// <summary>
                /// The sort field (number 29) and its direction (SetGanttSortFieldIsAscending,
                /// number 30) are separate messages, so each one carries only its own setting.
                /// </summary>
                internal SetGanttSortField(Da.Shared.ActivitySortField item) : base(29)
                {
                    this.item = item;
                }

                public Da.Shared.ActivitySortField Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            public class SetGanttSortFieldIsAscending : Msg
            {
                internal readonly bool item;

                internal SetGanttSortFieldIsAscending(bool item) : base(30)
                {
                    this.item = item;
                }

                public bool Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            public class SetGanttIsGroupedByWbs : Msg
            {
                internal readonly bool item;

                internal SetGanttIsGroupedByWbs(bool item) : base(31)
                {
                    this.item = item;
                }

                public bool Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            public partial class SetGanttIsFilteringEnabled : Msg
            {
                /// <summary>
                /// Like the other cases, the flag is an internal readonly field, so it cannot
                /// change once the message is built.
                /// </summary>
                internal readonly bool item;
            }
        }
    }
}
