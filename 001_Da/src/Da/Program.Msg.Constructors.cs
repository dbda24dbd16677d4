/*
 * Defines part of a tagged message type whose cases are told apart by an integer Tag, here
 * covering the values 51 through 79. Each Is property compares Tag with one fixed number. Cases
 * without data are exposed as static properties that return a single shared instance from a
 * _unique_ field, so repeated requests give back the same object. Cases with data are built by the
 * New factory methods, each of which constructs the matching nested subclass from its arguments. A
 * consumer branches on an Is property (or on Tag) and then reads the fields of that nested
 * subclass.
 */
using static Da.DelayCalculation;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Da;

public static partial class Program
{
    public partial class Msg
    {
        /// <summary>
        /// A Tag test for a case that carries data; there is no static property for it, so
        /// instances come from NewSetActivityToFind.
        /// </summary>
        public bool IsSetActivityToFind => this.Tag == 51;

        public bool IsSetTargetActivityView => this.Tag == 52;

        /// <summary>
        /// Returns the shared instance rather than a new object, so two reads compare equal by
        /// reference and IsStartNearCriticalEdit (Tag 53) holds for both.
        /// </summary>
        public static Msg StartNearCriticalEdit
        {
            get
            {
                return _unique_StartNearCriticalEdit;
            }
        }

        /// <summary>
        /// The tag numbers run on consecutively whether or not a case has a payload: 53 has none,
        /// 54 carries a double through NewEditNearCritical, and 55 has none again.
        /// </summary>
        public bool IsStartNearCriticalEdit => this.Tag == 53;

        public bool IsEditNearCritical => this.Tag == 54;

        public static Msg CancelNearCriticalEdit
        {
            get
            {
                return _unique_CancelNearCriticalEdit;
            }
        }

        public bool IsCancelNearCriticalEdit => this.Tag == 55;

        public static Msg SubmitNearCriticalEdit
        {
            get
            {
                return _unique_SubmitNearCriticalEdit;
            }
        }

        public bool IsSubmitNearCriticalEdit => this.Tag == 56;

        public static Msg ClearNearCritical
        {
            get
            {
                return _unique_ClearNearCritical;
            }
        }

        public bool IsClearNearCritical => this.Tag == 57;

        public static Msg OpenAnalysisSettings
        {
            get
            {
                return _unique_OpenAnalysisSettings;
            }
        }

        public bool IsOpenAnalysisSettings => this.Tag == 58;

        public static Msg CloseAnalysisSettings
        {
            get
            {
                return _unique_CloseAnalysisSettings;
            }
        }

        public bool IsCloseAnalysisSettings => this.Tag == 59;

        public static Msg UpdateAnalysisSettings
        {
            get
            {
                return _unique_UpdateAnalysisSettings;
            }
        }

        public bool IsUpdateAnalysisSettings => this.Tag == 60;

        /// <summary>
        /// Tags 61 through 67 all belong to cases that carry data, so each one is created only
        /// through its New factory below.
        /// </summary>
        public bool IsUpdatePanes => this.Tag == 61;

        public bool IsUpdateGanttColumns => this.Tag == 62;

        /// <summary>
        /// The three reanalysis cases all carry a PartitionedDataset and differ only in Tag (63,
        /// 64, 65), so the tag is what tells a handler which change led to the new dataset.
        /// </summary>
        public bool IsReanalysisCompletedAfterTargetChanged => this.Tag == 63;

        public bool IsReanalysisCompletedAfterNearCriticalEdit => this.Tag == 64;

        public bool IsReanalysisCompletedAfterAnalysisSettingsUpdated => this.Tag == 65;

        public bool IsSelectNetworkNode => this.Tag == 66;

        public bool IsSetAnnotationPages => this.Tag == 67;

        /// <summary>
        /// The previous and next page moves carry no data and are shared instances, tested by Tag
        /// 68 and 69.
        /// </summary>
        public static Msg PrevAnnotationPage
        {
            get
            {
                return _unique_PrevAnnotationPage;
            }
        }

        public bool IsPrevAnnotationPage => this.Tag == 68;

        public static Msg NextAnnotationPage
        {
            get
            {
                return _unique_NextAnnotationPage;
            }
        }

        public bool IsNextAnnotationPage => this.Tag == 69;

        public bool IsGoToNetworkActivity => this.Tag == 70;

        public bool IsGoToGanttActivity => this.Tag == 71;

        public bool IsChangeRevisionSortKey => this.Tag == 72;

        public bool IsChangeRevisionSortKeyDirection => this.Tag == 73;

        public static Msg FlushLogs
        {
            get
            {
                return _unique_FlushLogs;
            }
        }

        public bool IsFlushLogs => this.Tag == 74;

        /// <summary>
        /// The completion of a log flush has its own tag (75), separate from the request to flush
        /// (74), so the two can be handled as distinct steps.
        /// </summary>
        public static Msg FlushLogsCompleted
        {
            get
            {
                return _unique_FlushLogsCompleted;
            }
        }

        public bool IsFlushLogsCompleted => this.Tag == 75;

        public static Msg Exit
        {
            get
            {
                return _unique_Exit;
            }
        }

        public bool IsExit => this.Tag == 76;

        public static Msg ShutDown
        {
            get
            {
                return _unique_ShutDown;
            }
        }

        public bool IsShutDown => this.Tag == 77;

        public bool IsErrorOccurred => this.Tag == 78;

        /// <summary>
        /// Tag 79 is the highest value tested in this part.
        /// </summary>
        public bool IsCompoundMsg => this.Tag == 79;

        /// <summary>
        /// Accepts ValueNone for the element handle, and the focus flag goes to the constructor as
        /// the second argument.
        /// </summary>
        public static Msg NewSetActivityToFind(Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.ElementHandle> item1, bool _focusOnActivity)
        {
            return new Msg.SetActivityToFind(item1, _focusOnActivity);
        }

        public static Msg NewSetTargetActivityView(global::Da.Shared.ElementHandle item)
        {
            return new Msg.SetTargetActivityView(item);
        }

        public static Msg NewEditNearCritical(double item)
        {
            return new Msg.EditNearCritical(item);
        }

        /// <summary>
        /// Passes the pane states, the setting string and the screen pane state to the constructor
        /// in that order.
        /// </summary>
        public static Msg NewUpdatePanes(Program.PaneStates item1, string _setting, Da.Shared.ScreenPaneState _state)
        {
            return new Msg.UpdatePanes(item1, _setting, _state);
        }

        public static Msg NewUpdateGanttColumns(Da.Shared.GanttColumn[] item)
        {
            return new Msg.UpdateGanttColumns(item);
        }

        public static Msg NewReanalysisCompletedAfterTargetChanged(PartitionedDataset item)
        {
            return new Msg.ReanalysisCompletedAfterTargetChanged(item);
        }

        public static Msg NewReanalysisCompletedAfterNearCriticalEdit(PartitionedDataset item)
        {
            return new Msg.ReanalysisCompletedAfterNearCriticalEdit(item);
        }

        public static Msg NewReanalysisCompletedAfterAnalysisSettingsUpdated(PartitionedDataset item)
        {
            return new Msg.ReanalysisCompletedAfterAnalysisSettingsUpdated(item);
        }

        public static Msg NewSelectNetworkNode(Da.Shared.NodeClickType item1, int item2)
        {
            return new Msg.SelectNetworkNode(item1, item2);
        }

        public static Msg NewSetAnnotationPages(Da.Shared.AnnotationPage[] item)
        {
            return new Msg.SetAnnotationPages(item);
        }

        /// <summary>
        /// A ValueNone argument is accepted here as well as an activity number.
        /// </summary>
        public static Msg NewGoToNetworkActivity(Microsoft.FSharp.Core.FSharpValueOption<int> item)
        {
            return new Msg.GoToNetworkActivity(item);
        }

        /// <summary>
        /// The focus behaviour is passed beside the optional activity number.
        /// </summary>
        public static Msg NewGoToGanttActivity(Microsoft.FSharp.Core.FSharpValueOption<int> item1, Da.Shared.ActivityFocusBehavior _focusBehvaior)
        {
            return new Msg.GoToGanttActivity(item1, _focusBehvaior);
        }

        /// <summary>
        /// The key number sits between the event kind and the revision key, and the direction
        /// variant below takes the same order with a direction in place of the key.
        /// </summary>
        public static Msg NewChangeRevisionSortKey(SyntheticEventKind item1, int _keyNumber, Da.Shared.RevisionKey item3)
        {
            return new Msg.ChangeRevisionSortKey(item1, _keyNumber, item3);
        }

        public static Msg NewChangeRevisionSortKeyDirection(SyntheticEventKind item1, int _keyNumber, Da.Shared.RevisionKeyDirection item3)
        {
            return new Msg.ChangeRevisionSortKeyDirection(item1, _keyNumber, item3);
        }

        public static Msg NewErrorOccurred(System.Exception item)
        {
            return new Msg.ErrorOccurred(item);
        }

        /// <summary>
        /// The message wraps a sequence of other messages, and any of them may itself be a
        /// CompoundMsg.
        /// </summary>
        public static Msg NewCompoundMsg(System.Collections.Generic.IEnumerable<Msg> item)
        {
            return new Msg.CompoundMsg(item);
        }
    }
}
